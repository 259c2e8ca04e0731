/*
 * Sends the document held in Irsaliye, together with its grid rows, to the server, and switches
 * its approval state. FaturaKaydet commits any grid edit in progress and trims the rows. It builds
 * a FaturaModel from the header, the shipment info, EBelge and the rows. It then inserts the model
 * when a_id is 0 and updates it otherwise; after an insert it writes the new id into Irsaliye and
 * PageParameters. FaturaOnayIslem reads BelgeOnay to choose a path: cancel approval directly, or
 * save through FaturaKaydet(false) and then request approval. After server success either path
 * rebuilds the page with OnCreatingPage and refreshes the active tab.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data;
using DevExpress.DataAccess.Native.Sql;
using DevExpress.Xpo;
using Microsoft.AspNetCore.Components;
using System.Net;

namespace Client.Pages.SatinAlma.İrsaliye
{
    public partial class AlisIrsaliyesiYeni : ITabLayoutPage
    {
        /// <summary>
        /// Returns true only when the server reports success with a usable result: a nonzero id for
        /// an insert, or true for an update. If sayfayiKapat is also true, this tab is closed after
        /// success; on any failure an error toast is shown and the tab stays open.
        /// </summary>
        public async Task<bool> FaturaKaydet(bool sayfayiKapat)
        {
            // A row still being edited in the grid is saved first so that it is part of
            // IrsaliyeDetDataSource before the rows are filtered and copied; without this the edit
            // would not be sent.
            if (IrsaliyeGrid.IsEditingNewRow() || IrsaliyeGrid.IsEditing())
            {
                await IrsaliyeGrid.SaveChangesAsync();
            }

            FaturaSiraDuzelt();

            // Rows without an sid are dropped, and the filtered list replaces the page's source.
            // The removal therefore stays in place even when the save below fails.
            IrsaliyeDetDataSource = IrsaliyeDetDataSource.Where(x => x.sid != null).ToList();
            bool faturaKontrolSonuc = false;
            // With no rows left, nothing is sent to the server and the method returns false.
            if (IrsaliyeDetDataSource.Count == 0)
            {
                Toast?.ShowError(Localizer["satirlariolmayanbelgeeklenemez"].Value);

                return false;
            }

            // A confirmation is asked only when saving as approved with geneltoplam exactly 0;
            // answering No aborts, and any other answer continues to the save.
            if (BelgeOnay && geneltoplam == 0)
            {
                var cevap = await MessageBox?.ShowQuestion(Localizer["tutari0olanbelgeyionaylamakistiyormusunuz"].Value, "Soru");
                if (cevap == DialogResult.No)
                {
                    return false;
                }
            }

            // The approval flag and numerator template travel with the model, so the server
            // receives them in the same request as the data.
            var faturaModel = new FaturaModel();
            faturaModel.onaylı = BelgeOnay;
            faturaModel.numarator_id = NumSablon;
            // Header fields are copied one to one from Irsaliye; only the four ozelkod values are
            // normalised, with null becoming 0.
            faturaModel.faturaBaslik = new FaturaMasterModel
            {
                a_tur = Irsaliye.a_tur,
                a_id = Irsaliye.a_id,
                a_kod = Irsaliye.a_kod,
                a_bno = Irsaliye.a_bno,
                a_ack = Irsaliye.a_ack,
                a_tarih = Irsaliye.a_tarih,
                a_irsaliye = Irsaliye.a_irsaliye,
                a_irsaliyetar = Irsaliye.a_irsaliyetar,
                a_vadetarihi = Irsaliye.a_vadetarihi,
                a_cari_id = Irsaliye.a_cari_id,
                a_ambar_id = Irsaliye.a_ambar_id,
                a_oplan_id = Irsaliye.a_oplan_id,
                a_giskonto = Irsaliye.a_giskonto,
                a_bloke = Irsaliye.a_bloke,
                a_ciktur = Irsaliye.a_ciktur,
                a_fcari = Irsaliye.a_fcari,
                a_fadres1 = Irsaliye.a_fadres1,
                a_fadres2 = Irsaliye.a_fadres2,
                a_fvno = Irsaliye.a_fvno,
                a_fvda = Irsaliye.a_fvda,
                a_ka = Irsaliye.a_ka,
                a_personel = Irsaliye.a_personel,
                a_fattur = Irsaliye.a_fattur,
                a_katur = Irsaliye.a_katur,
                a_kayer = Irsaliye.a_kayer,
                a_taksay = Irsaliye.a_taksay,
                a_komtut = Irsaliye.a_komtut,
                a_dkatur = Irsaliye.a_dkatur,
                a_dkayer = Irsaliye.a_dkayer,
                a_dtaksay = Irsaliye.a_dtaksay,
                a_kdvtevora = Irsaliye.a_kdvtevora,
                a_yer = Irsaliye.a_yer,
                a_yerid = Irsaliye.a_yerid,
                a_yertur = Irsaliye.a_yertur,
                a_adresid = Irsaliye.a_adresid,
                a_sipno = Irsaliye.a_sipno,
                a_did = Irsaliye.a_did,
                a_dkur = Irsaliye.a_dkur,
                a_sube_id = Irsaliye.a_sube_id,
                a_var_id = Irsaliye.a_var_id,
                a_fl_id = Irsaliye.a_fl_id,
                a_yurtdisi = Irsaliye.a_yurtdisi,
                a_ekverora = Irsaliye.a_ekverora,
                a_femail = Irsaliye.a_femail,
                a_ftel = Irsaliye.a_ftel,
                a_filce = Irsaliye.a_filce,
                a_fsehir = Irsaliye.a_fsehir,
                a_tevtur = Irsaliye.a_tevtur,
                a_ithihr = Irsaliye.a_ithihr,
                a_sevkbilgi = Irsaliye.a_sevkbilgi,
                a_ilgili = Irsaliye.a_ilgili,
                a_proje = Irsaliye.a_proje,
                ozelkod1 = Irsaliye.ozelkod1 ?? 0,
                ozelkod2 = Irsaliye.ozelkod2 ?? 0,
                ozelkod3 = Irsaliye.ozelkod3 ?? 0,
                ozelkod4 = Irsaliye.ozelkod4 ?? 0,
                a_fpkod = Irsaliye.a_fpkod
            };

            // The shipment info and EBelge are attached as they are, without any copying or
            // checks.
            faturaModel.irsaliyeDetay = Irsaliye.irsaliyeSevkBilgi;



            faturaModel.ebelgeDetay = EBelge;

            // Each remaining row becomes one FaturaDetayModel. Nullable numbers default to 0,
            // except s_dfiyat, which defaults to 2, and s_kur and s_dkur, which default to 1. smik
            // is sent as text in the invariant culture, so a quantity of two and a half is sent as
            // "2.5" whatever the user's culture is.
            IrsaliyeDetDataSource.ForEach(fat =>
            {
                faturaModel.faturaDetay.Add(new FaturaDetayModel
                {
                    Selected = fat.Selected,
                    sid = fat.sid ?? 0,
                    s_hareket_id = fat.s_hareket_id ?? 0,
                    s_kid = fat.s_kid ?? 0,
                    s_kkod = fat.s_kkod,
                    s_kack = fat.s_kack,
                    s_ambar_id = fat.s_ambar_id ?? 0,
                    s_muh_kod = fat.s_muh_kod,
                    s_kalan = fat.s_kalan ?? 0,
                    s_miktar = fat.smik.ToString(System.Globalization.CultureInfo.InvariantCulture),
                    s_fiyat = fat.sfiyat,
                    s_dfiyat = fat.s_dfiyat ?? 2,
                    s_kur = fat.s_kur ?? 1,
                    s_birim1 = fat.s_birim1 ?? 0,
                    s_birim2 = fat.s_birim2 ?? 0,
                    s_birim3 = fat.s_birim3 ?? 0,
                    s_birim4 = fat.s_birim4 ?? 0,
                    s_nettutar = fat.s_nettutar ?? 0,
                    s_isktop = fat.s_isktop ?? 0,
                    s_iskyuz = fat.s_iskyuz ?? 0,
                    s_iskoran = fat.s_iskoran ?? 0,
                    s_silindi = fat.s_silindi,
                    s_aciklama = fat.s_aciklama,
                    s_varyanid = fat.s_varyanid ?? 0,
                    s_enikodu = fat.s_enikodu,
                    s_kdv1 = fat.s_kdv1 ?? 0,
                    s_kdv2 = fat.s_kdv2 ?? 0,
                    s_kdv3 = fat.s_kdv3 ?? 0,
                    s_kdv4 = fat.s_kdv4 ?? 0,
                    s_dkalan = fat.s_dkalan ?? 0,
                    s_dkur = fat.s_dkur ?? 1,
                    s_k_did = fat.s_k_did ?? 0,
                    s_mustahid = fat.s_mustahid ?? 0,
                    s_ooran = fat.s_ooran ?? 0,
                    s_igtop = fat.s_igtop ?? 0,
                    s_trh_map_id = fat.s_trh_map_id ?? 0,
                    s_pbu_id = fat.s_pbu_id ?? 0,
                    s_sip_id = fat.s_sip_id ?? 0,
                    s_tip_id = fat.s_tip_id ?? 0,
                    s_maliyet = fat.s_maliyet ?? 0,
                    s_ekstra0 = fat.s_ekstra0,
                    s_ekstra1 = fat.s_ekstra1,
                    s_ekstra2 = fat.s_ekstra2,
                    s_ekstra3 = fat.s_ekstra3,
                    s_ekstra4 = fat.s_ekstra4,


                });
            });

            RequestResultModel<int> result = new();
            RequestResultModel<bool> resultUpdate = new();
            // An a_id of 0 means the record has no server id yet, so it is inserted; any other
            // value sends an update for that id.
            if (Irsaliye.a_id == 0)
            {
                result = Api.Send<int>(EndPoints.InsertIrsaliye, faturaModel);
                // Success needs both HTTP 200 and a DURUM equal to the message for
                // NUMARATOR.BASARILI; for an insert, ICERIK carries the new record id.
                if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                {
                    // A success status with ICERIK 0 still counts as failure, because there is no
                    // id to keep.
                    if (result.Response.ICERIK == 0)
                    {
                        Toast?.ShowError(Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"].Value);
                        return false;
                    }
                    // The new id is stored so the next save takes the update path. The id and tur
                    // parameters are removed and added again, keeping one current entry each for
                    // when the page is rebuilt.
                    Irsaliye.a_id = result.Response.ICERIK;
                    PageParameters?.Remove("id");
                    PageParameters?.Remove("tur");
                    PageParameters?.Add("id", result.Response.ICERIK);
                    PageParameters?.Add("tur", Irsaliye.a_tur);
                    faturaKontrolSonuc = true;
                }
                else
                {
                    // Even on failure, a nonzero id in the response is adopted, so a retry updates
                    // that record instead of inserting a second one; faturaKontrolSonuc stays
                    // false.
                    if (result.Response != null && result.Response.ICERIK != 0)
                    {
                        Irsaliye.a_id = result.Response.ICERIK;
                        PageParameters?.Remove("id");
                        PageParameters?.Remove("tur");
                        PageParameters?.Add("id", result.Response.ICERIK);
                        PageParameters?.Add("tur", Irsaliye.a_tur);
                    }
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"].Value);
                }
            }


            else
            {
                // An update counts as successful only with HTTP 200, a success DURUM and ICERIK
                // true. Each of the three other outcomes shows its own error toast.
                resultUpdate = Api.Send<bool>(EndPoints.UpdateIrsaliye, faturaModel);
                if (resultUpdate.Status == HttpStatusCode.OK)
                {
                    if (resultUpdate.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                    {
                        if (resultUpdate.Response.ICERIK == false)
                        {
                            Toast?.ShowError(Localizer["isleminizgerceklestirilemedilutfentekrardeneyiniz"].Value);
                        }
                        else
                        {
                            faturaKontrolSonuc = true;
                        }


                    }
                    else
                    {
                        Toast?.ShowError(resultUpdate.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"].Value);
                    }
                }
                else
                {
                    Toast?.ShowError(resultUpdate.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"].Value);
                }
            }

            // FaturaOnayIslem calls this method with false, so on that path the tab stays open for
            // the approval step.
            if (faturaKontrolSonuc && sayfayiKapat)
            {
                var page = TabPageManager.GetTabLayout();
                if (page != null)
                {
                    // If an AlisIrsaliyesi page is already open, OpenPage is called on it before
                    // this tab is closed.
                    if (await page.IsOpen<AlisIrsaliyesi>())
                    {
                        await page.OpenPage<AlisIrsaliyesi>();
                    }
                    await page.ClosePage(this);
                }
            }
            return faturaKontrolSonuc;
        }

        /// <summary>
        /// When BelgeOnay is set, approval is cancelled on the server without saving the grid
        /// again. Otherwise the document is saved first, and approval is requested only if that
        /// save succeeds. A loading panel is shown for the whole operation.
        /// </summary>
        public async Task FaturaOnayIslem()
        {
            if (IrsaliyeGrid.IsEditingNewRow() || IrsaliyeGrid.IsEditing())
            {
                await IrsaliyeGrid.SaveChangesAsync();
            }
            // StateHasChanged followed by a 1 ms delay yields to the renderer, so the loading
            // panel is drawn before the following work runs.
            LoadingPanelVisible = true;
            StateHasChanged();
            await Task.Delay(1);
            FaturaSiraDuzelt();
            IrsaliyeDetDataSource = IrsaliyeDetDataSource.Where(x => x.sid != null).ToList();
            // On this path the grid contents are not sent to the server; only the id and tur of
            // the stored record go with the cancel request.
            if (BelgeOnay)
            {
                // SendWithQuestion gets the page's MessageBox through Api, so the question it asks
                // appears on this page.
                Api.MessageBox = MessageBox;
                var result = await Api.SendWithQuestion<bool>(EndPoints.FaturaOnayIptal, ("id", Irsaliye.a_id.ToString()), ("tur", Irsaliye.a_tur.ToString()));
                if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                {
                    if (result.Response.ICERIK == false)
                    {
                        Toast?.ShowError(Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"].Value);
                    }
                    else
                    {
                        Toast?.ShowSuccess(Localizer["islembasariylagerceklestirildi"].Value);
                        var page = TabPageManager.GetTabLayout();
                        if (page != null)
                        {
                            // The lock flag is reset and set again only for a record that has an
                            // id, before the page is rebuilt with these parameters.
                            PageParameters.Remove("lock");
                            if (Irsaliye.a_id != 0)
                            {
                                PageParameters.Add("lock", true);
                            }
                            // The page is recreated with the same GUID, parameters and parent,
                            // which reloads it in its new state; the active tab is then refreshed.
                            await OnCreatingPage(new TabLayoutCreatingPageEventArgs(page)
                            {
                                GUID = GUID,
                                Parameters = PageParameters,
                                Parent = Parent
                            });
                            StateHasChanged();
                            var guidPage = page.GetActivePage();
                            if (guidPage != null)
                            {
                                await page.RefreshPage(guidPage);
                            }
                        }
                    }

                }
                else
                {
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"].Value);
                }

            }
            else
            {
                // The lock flag is set from a_id as it is before saving, so a record that has not
                // been inserted yet gets no lock entry here.
                PageParameters.Remove("lock");
                if (Irsaliye.a_id != 0)
                {
                    PageParameters.Add("lock", true);
                }

                // After a successful insert, Irsaliye.a_id now holds the new id, and that id is
                // the one sent in the approval request below.
                var sonuc = await FaturaKaydet(false);
                if (sonuc)
                {
                    Api.MessageBox = MessageBox;
                    // The approval request sends the same id and tur pair as the cancel path, but
                    // to the FaturaOnay endpoint.
                    var result = await Api.SendWithQuestion<bool>(EndPoints.FaturaOnay, ("id", Irsaliye.a_id.ToString()), ("tur", Irsaliye.a_tur.ToString()));
                    if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                    {
                        if (result.Response.ICERIK == false)
                        {
                            Toast?.ShowError(Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"].Value);
                        }
                        else
                        {
                            Toast?.ShowSuccess(Localizer["islembasariylagerceklestirildi"].Value);
                            var page = TabPageManager.GetTabLayout();
                            if (page != null)
                            {

                                // As on the cancel path, the page is rebuilt with OnCreatingPage
                                // and the active tab is refreshed, so the screen shows the
                                // approved state.
                                await OnCreatingPage(new TabLayoutCreatingPageEventArgs(page)
                                {
                                    GUID = GUID,
                                    Parameters = PageParameters,
                                    Parent = Parent
                                });
                                StateHasChanged();
                                var guidPage = page.GetActivePage();
                                if (guidPage != null)
                                {
                                    await page.RefreshPage(guidPage);
                                }
                            }
                        }

                    }
                    else
                    {
                        Toast?.ShowError(result.Response?.MESAJ ?? Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"].Value);
                    }
                }
            }

            // The loading panel is hidden on every path that reaches this point, whether the
            // operation succeeded or ended with an error toast.
            LoadingPanelVisible = false;
            StateHasChanged();
        }
    }
}
