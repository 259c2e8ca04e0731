/*
 * Saves and approves a purchase request (Talep) document that is edited in a DevExpress grid.
 * TalepKaydet commits any open grid edit, renumbers the lines and drops those without an sid. It
 * then copies the header and lines into a TalepModel and sends it to the insert or update
 * endpoint, chosen by whether Talep.a_id is still 0. OnayIslem either calls the TalepOnayIptal
 * endpoint or saves through TalepKaydet and then calls TalepOnay; after success it rebuilds the
 * tab with a "lock" parameter and refreshes the active page. GridPopUpShowOptions prunes zero-id
 * rows from a lookup list, opens a cell editor and recomputes totals.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.Extensions.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;

namespace Client.Pages.SatinAlma.Talep
{
    public partial class TalepKayit : ITabLayoutPage
    {
        /// <summary>
        /// Returns true only when the server reports success with a nonzero new id on insert, or
        /// with true on update. It returns false on no usable lines, a declined zero-total question
        /// or any server failure. With ekraniKapat set, the tab is closed after a successful save.
        /// </summary>
        private async Task<bool> TalepKaydet(bool ekraniKapat)
        {
#pragma warning disable BL0005
            // The row still being typed must be written into TalepDetDataSource first, or it would
            // be missing from the request.
            if (TalepGrid.IsEditingNewRow() || TalepGrid.IsEditing())
                await TalepGrid.SaveChangesAsync();
#pragma warning restore BL0005 

            TalepSiraDuzelt();
            // Lines with no sid are discarded, and the field itself is reassigned to the filtered
            // list, so they are gone from the page as well, not only from the request.
            TalepDetDataSource = TalepDetDataSource.Where(x => x.sid != null).ToList();

            // After filtering, a document with no lines is refused before any request is made.
            if (TalepDetDataSource.Count == 0)
            {
                Toast?.ShowError(Localizer["satirlariolmayanbelgeeklenemez"]);
                return false;
            }

            // Saving as approved with a zero grand total needs explicit confirmation; answering No
            // aborts the save and leaves the page as it is.
            if (BelgeOnay && geneltoplam == 0)
            {
                var result = await MessageBox?.ShowQuestion(Localizer["tutari0olanbelgeyonaylamakistiyorumusunuz"], "Soru");
                if (result == DialogResult.No)
                    return false;
            }

            // The header is copied field by field into a new object, so the request carries its
            // own header instance rather than Talep.
            TalepModel talepModel = new()
            {
                onaylı = BelgeOnay,
                numarator_id = NumSablon,
                talepBaslik = new()
                {
                    a_tur = Talep.a_tur,
                    a_id = Talep.a_id,
                    a_kod = Talep.a_kod,
                    a_bno = Talep.a_bno,
                    a_ack = Talep.a_ack,
                    a_tarih = Talep.a_tarih,
                    a_ambar_id = Talep.a_ambar_id,
                    a_giskonto = Talep.a_giskonto,
                    a_kdvtevora = Talep.a_kdvtevora,
                    a_did = Talep.a_did,
                    a_dkur = Talep.a_dkur,
                    a_sube_id = Talep.a_sube_id,
                    a_cdate = Talep.a_cdate,
                    a_ctime = Talep.a_ctime,
                    a_cuser = Talep.a_cuser,
                    a_dtut = Talep.a_dtut,
                    a_isktop = Talep.a_isktop,
                    a_kdvtevtut = Talep.a_kdvtevtut,
                    a_kdvtop = Talep.a_kdvtop,
                    a_kesin = Talep.a_kesin,
                    a_mdate = Talep.a_mdate,
                    a_mtime = Talep.a_mtime,
                    a_muser = Talep.a_muser,
                    a_proje = Talep.a_proje,
                    a_tevtur = Talep.a_tevtur,
                    a_tuttop = Talep.a_tuttop,
                    ozelkod1 = Talep.ozelkod1,
                    ozelkod2 = Talep.ozelkod2,
                    ozelkod3 = Talep.ozelkod3,
                    ozelkod4 = Talep.ozelkod4,
                    a_ihtiyactarihi = Talep.a_ihtiyactarihi,
                    a_kapat = Talep.a_kapat
                }
            };

            // Each remaining line becomes one talepSatir entry, in the list's current order.
            TalepDetDataSource.ForEach(x => talepModel.talepSatir.Add(new()
            {
                a_id = x.a_id,
                a_ack = x.a_ack,
                a_anaref = x.a_anaref,
                a_anaref_tip = x.a_anaref_tip,
                a_aref = x.a_aref,
                a_giskonto = x.a_giskonto,
                a_kdvleddurum = x.a_kdvleddurum,
                a_kdvplevel = x.a_kdvplevel,
                a_kdvyuzde = x.a_kdvyuzde,
                a_miktar = x.a_miktar,
                a_sid = x.a_sid,
                a_sira = x.a_sira,
                a_siri = x.a_siri,
                a_sirno = x.a_sirno,
                a_skt = x.a_skt,
                a_tarih = x.a_tarih,
                a_bfkod = x.a_bfkod,
                a_belge_stra_no = x.a_belge_stra_no,
                a_cdate = x.a_cdate,
                a_ctime = x.a_ctime,
                a_cuser = x.a_cuser,
                a_iad = x.a_iad,
                a_isktop = x.a_isktop,
                a_kdvtop = x.a_kdvtop,
                a_kdvtutkdv = x.a_kdvtutkdv,
                a_kdvtutucr = x.a_kdvtutucr,
                a_lotno = x.a_lotno,
                a_mdate = x.a_mdate,
                a_mtime = x.a_mtime,
                a_muser = x.a_muser,
                a_teslim_id = x.a_teslim_id,
                a_talep_id = x.a_talep_id,
                a_tarih_time = x.a_tarih_time,
                a_tipi = x.a_tipi,
                a_tuttop = x.a_tuttop,
                ozel_kod_1 = x.ozel_kod_1,
                ozel_kod_2 = x.ozel_kod_2,
                ozel_kod_3 = x.ozel_kod_3,
                ozel_kod_4 = x.ozel_kod_4,
                ozel_kod_5 = x.ozel_kod_5,
                // The grid edits and KalemEkle fills the line under these names.
                a_tur = x.a_tur, sid = x.sid, skod = x.skod, sadi = x.sadi, sira = x.sira, sirano = x.sirano,
                smik = x.smik, sbrm = x.sbrm, sfiyat = x.sfiyat, sbrmmik = x.sbrmmik, sabirim = x.sabirim, sbrmfiy = x.sbrmfiy, sbrmcarp = x.sbrmcarp,
                skdvo = x.skdvo, sisko = x.sisko, sisko1 = x.sisko1, sisko2 = x.sisko2, sisko3 = x.sisko3, sisko4 = x.sisko4, sisko5 = x.sisko5,
                a_indirim = x.a_indirim, a_kdvtevora = x.a_kdvtevora, a_acik = x.a_acik, stutar = x.stutar,
                sdovtur = x.sdovtur, sdovadi = x.sdovadi, sdovkur = x.sdovkur, sdovtutharic = x.sdovtutharic,
                proje = x.proje, proje_kod = x.proje_kod, proje_aciklama = x.proje_aciklama
            }));

            // An a_id of 0 marks a document that has never been stored, so it is inserted; any
            // other id is updated in place.
            if (Talep.a_id == 0)
            {
                var result = Api.Send<int>(EndPoints.InsertTalep, talepModel);

                // Success needs both HTTP 200 and a DURUM equal to the message text of
                // NUMARATOR.Basarılı. A 200 with any other DURUM shows the server's MESAJ instead.
                if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarılı))
                {
                    // ICERIK carries the id assigned by the server; 0 is treated as a failed
                    // insert.
                    if (result.Response.ICERIK != 0)
                    {
                        Talep.a_id = result.Response.ICERIK;

                        // The old keys are removed first so the Add calls don't meet an existing
                        // key. Afterwards the page parameters name the stored record, e.g. id 57
                        // with the document's a_tur.
                        PageParameters?.Remove("id");
                        PageParameters?.Remove("tur");

                        PageParameters?.Add("id", result.Response.ICERIK);
                        PageParameters?.Add("tur", Talep.a_tur);

                        if (ekraniKapat)
                        {
                            var pageClose = TabPageManager.GetTabLayout();

                            // ClosePage is called with false as its second argument.
                            if (pageClose != null)
                                await pageClose.ClosePage(this, false);
                        }
                        else
                        {
                            Talep.a_id = result.Response.ICERIK;
                        }

                        return true;
                    }
                    else
                    {
                        Toast?.ShowError(Localizer["isleminizgerceklestirilemedilutfentekrardeneyiniz"]);
                        return false;
                    }

                }
                else
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonradeneyiniz"]);
            }
            else
            {
                // The update reply's ICERIK is a bool; false is handled as failure, the same way
                // as a zero id on insert.
                var result = Api.Send<bool>(EndPoints.UpdateTalep, talepModel);

                if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarılı))
                {
                    if (result.Response.ICERIK)
                    {
                        if (ekraniKapat)
                        {
                            var pageClose = TabPageManager.GetTabLayout();

                            if (pageClose != null)
                                await pageClose.ClosePage(this, false);
                        }

                        return true;
                    }
                    else
                    {
                        Toast?.ShowError(Localizer["isleminizgerceklestirilemedilutfentekrardeneniyiniz"]);
                        return false;
                    }
                }
                else
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["bihatailekarsilastimlutfentekrardeneniyiniz"]);
            }

            // Reached only after a non-success response has already been reported in a toast.
            return false;
        }

        /// <summary>
        /// Shows the loading panel, then branches on BelgeOnay. True calls TalepOnayIptal for the
        /// stored id; false saves first and calls TalepOnay only if the save succeeded. Either path
        /// reloads the tab on success.
        /// </summary>
        private async Task OnayIslem()
        {
            if (TalepGrid.IsEditingNewRow() || TalepGrid.IsEditing())
                await TalepGrid.SaveChangesAsync();

            LoadingPanelVisible = true;
            StateHasChanged();

            // The one-millisecond delay yields, letting the render with the visible loading panel
            // happen before the remaining work starts.
            await Task.Delay(1);
            TalepSiraDuzelt();
            TalepDetDataSource = TalepDetDataSource.Where(x => x.sid != null).ToList();

            // In this branch the lines are filtered but not saved; only the id and type are sent,
            // as the "id" and "tur" pairs.
            if (BelgeOnay == true)
            {
                // SendWithQuestion is given this page's MessageBox through Api.MessageBox before
                // it is called.
                Api.MessageBox = MessageBox;
                var result = await Api.SendWithQuestion<bool>(EndPoints.TalepOnayIptal, ("id", Talep.a_id.ToString()), ("tur", Talep.a_tur.ToString()));

                if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarılı))
                {
                    
                    if (!result.Response.ICERIK)
                    {
                        Toast?.ShowError(Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
                    }
                    else
                    {
                        Toast?.ShowSuccess(Localizer["islembasariylagerceklestirildi"]);

                        var pageClose = TabPageManager.GetTabLayout();

                        if (pageClose != null)
                        {
                            // "lock" is refreshed rather than added twice, and set only for a
                            // stored record.
                            PageParameters.Remove("lock");

                            if (Talep.a_id != 0)
                                PageParameters.Add("lock", true);

                            // The page is rebuilt with the same GUID, parameters and parent, and
                            // the tab layout's active page is then refreshed.
                            await OnCreatingPage(new TabLayoutCreatingPageEventArgs(pageClose)
                            {
                                GUID = GUID,
                                Parameters = PageParameters,
                                Parent = Parent
                            });

                            StateHasChanged();
                            
                            var refrechPage = pageClose.GetActivePage();

                            if (refrechPage != null)
                                await pageClose.RefreshPage(refrechPage);
                        }
                    }
                }
                else
                {
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
                }
            }
            else
            {
                // "lock" is decided before saving, while a_id still holds its old value. A
                // brand-new document has a_id 0 here, so it gets no "lock" even though TalepKaydet
                // then stores it and the approval call uses the new id.
                PageParameters.Remove("lock");

                if (Talep.a_id != 0)
                    PageParameters.Add("lock", true);

                // The save runs with ekraniKapat false so the tab stays open for the approval. A
                // failed save has already shown its own toast, so nothing more is done.
                var result = await TalepKaydet(false);

                if (result == true)
                {
                    Api.MessageBox = MessageBox;
                    var onay = await Api.SendWithQuestion<bool>(EndPoints.TalepOnay, ("id", Talep.a_id.ToString()), ("tur", Talep.a_tur.ToString()));

                    if (onay.Status == HttpStatusCode.OK && onay.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarılı))
                    {
                        if (!onay.Response.ICERIK)
                        {
                            Toast?.ShowError(Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
                        }
                        else
                        {
                            Toast?.ShowSuccess(Localizer["islembasariylagerceklestirildi"]);

                            var pageClose = TabPageManager.GetTabLayout();

                            if (pageClose != null)
                            {
                                await OnCreatingPage(new TabLayoutCreatingPageEventArgs(pageClose)
                                {
                                    GUID = GUID,
                                    Parameters = PageParameters,
                                    Parent = Parent
                                });

                                StateHasChanged();

                                var refrechPage = pageClose.GetActivePage();

                                if (refrechPage != null)
                                    await pageClose.RefreshPage(refrechPage);
                            }
                        }
                    }
                    else
                    {
                        Toast?.ShowError(onay.Response?.MESAJ ?? Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
                    }
                }
            }

            // Hiding the panel here covers every branch above that returns normally.
            LoadingPanelVisible = false;
            StateHasChanged();
        }

        /// <summary>
        /// Does nothing when no grid is passed or the document is locked (BelgeKilit).
        /// </summary>
        private async Task GridPopUpShowOptions<TList>(string fieldName, int visibleIndex, string idPropertyName, List<TList> dataSource, Type type, GridView grid = null)
        {
            if (grid == null || BelgeKilit)
                return;

            try
            {
                // The id property is found by name among public instance properties of TList; an
                // unknown name skips all the work below, including the total recalculation.
                var property = typeof(TList).GetProperty(idPropertyName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
                if (property != null)
                {
                    // Equals(0) compares with a boxed int, so only int-typed zeros match. A long
                    // or decimal id of 0 stays in the list, and a null id is never removed.
                    // Matches are collected first and removed afterwards, so dataSource is not
                    // changed while it is being enumerated; the caller's list is modified in
                    // place.
                    var itemsToRemove = dataSource.Where(item => property.GetValue(item)?.Equals(0) == true).ToList();
                    foreach (var item in itemsToRemove)
                    {
                        dataSource.Remove(item);
                    }
                    var column = grid?.GetDataColumns().Where(x => x.FieldName == fieldName).FirstOrDefault();
                    // Editing starts only when the column with that FieldName exists and shows a
                    // row editor; otherwise just the pruning and recalculation happen.
                    if (column != null && column.DataRowEditorVisible)
                        await grid?.StartEditRowAsync(visibleIndex, fieldName);

                    // Totals are recomputed after the pruning, whether or not an editor was
                    // opened.
                    ToplamHesapla(null);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from reflection or the grid, is written to the
                // console and swallowed, so the caller never sees it.
                Console.WriteLine("An error occurred: " + ex.Message);
            }
        }
    }
}
