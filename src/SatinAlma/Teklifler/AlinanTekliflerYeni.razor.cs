/*
 * Saves and approves a received purchase offer, or withdraws its approval, from an editable page
 * whose line items sit in TeklifGrid. TeklifKaydet commits any pending grid edit, drops lines
 * without an sid, copies the header and lines into a TeklifModel, and sends an insert or an update
 * depending on whether the offer already has an id. BelgeOnayaGonderClicked uses BelgeOnay to
 * choose a direction: for an unapproved offer it saves through TeklifKaydet and then requests
 * approval, and for an approved one it collects a revision note and requests cancellation. After
 * either request succeeds, the page is rebuilt in place through OnCreatingPage and the active tab
 * is refreshed.
 */
using QUAVINEXModels.Models.Users;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using QUAVINEXModels.Models.Api;
using DevExpress.Blazor.Menu;
using System.Net;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using QUAVINEXModels.Models.FiyatTeklifleri;
using QUAVINEXModels.Enums;
using DocumentFormat.OpenXml.Presentation;
using DevExpress.Utils;
using DevExpress.XtraRichEdit.Model;
using System.Linq;
using DevExpress.Blazor.RichEdit;
using DevExpress.Blazor;
using DevExpress.XtraCharts.Designer.Native;
using Client.Components.Utilities;
using QUAVINEXModels.Models.Tanimlar;
using DevExpress.XtraCharts;
using QUAVINEXModels.Utilities;
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit.Layout;

namespace Client.Pages.SatinAlma.Teklifler
{
    public partial class AlinanTekliflerYeni : ComponentBase, ITabLayoutPage
    {
        /// <summary>
        /// Returns true only when the server reports success; every validation stop, declined
        /// question or failed response returns false. With ekraniKapat set, a successful save also
        /// closes this tab.
        /// </summary>
        protected async Task<bool> TeklifKaydet(bool ekraniKapat = false)
        {
            // A row still open in the grid editor is not yet in TeklifDetDataSource, so it is
            // committed first or its values would be missing from the request.
            if (TeklifGrid.IsEditingNewRow() || TeklifGrid.IsEditing()) await TeklifGrid.SaveChangesAsync();

            TeklifSiraDuzelt();

            // Lines whose sid is null are dropped, and the filtered list replaces the data source,
            // so the grid loses those rows even if the save later fails.
            TeklifDetDataSource = TeklifDetDataSource.Where(x => x.sid != null).ToList();

            // An offer with no remaining lines is rejected on the client before any request is
            // built.
            if (TeklifDetDataSource.Count == 0)
            {
                {
                    Toast?.ShowError(Localizer["satirlariolmayanbelgeeklenemez"]);
                    return false;
                }
            }
            else
            {
                // A zero grand total is allowed only when the document is not being approved, or
                // when the user confirms the question; Cancel aborts the save.
                if (BelgeOnay && geneltoplam == 0)
                {
                    var result = await MessageBox?.ShowQuestion(Localizer["tutari0olanbelgeyonaylamakistiyorumusunuz"], "Soru");
                    if (result == DialogResult.Cancel)
                    {
                        return false;
                    }
                }

                // The request carries the approval flag and the chosen numbering template next to
                // the header. Every header field comes from Teklif except the account id, which
                // comes from the selected TeklifCari.
                TeklifModel teklifModel = new TeklifModel
                {
                    onaylı = BelgeOnay,
                    numarator_id = NumSablon,
                    teklifBaslik = new TeklifBilgiMasterModel
                    {
                        a_tur = Teklif.a_tur,
                        a_id = Teklif.a_id,

                        a_kod = Teklif.a_kod,
                        a_bno = Teklif.a_bno,

                        a_ack = Teklif.a_ack,

                        a_tarih = Teklif.a_tarih,

                        a_cari_id = TeklifCari.id,

                        a_ambar_id = Teklif.a_ambar_id,

                        a_giskonto = Teklif.a_giskonto,
                        a_bloke = Teklif.a_bloke,
                        a_fcari = Teklif.a_fcari,
                        a_fadres1 = Teklif.a_fadres1,
                        a_fadres2 = Teklif.a_fadres2,
                        a_fvno = Teklif.a_fvno,
                        a_fvda = Teklif.a_fvda,
                        a_kdvtevora = Teklif.a_kdvtevora,
                        a_did = Teklif.a_did,
                        a_dkur = Teklif.a_dkur,
                        a_sube_id = Teklif.a_sube_id,
                        a_fl_id = Teklif.a_fl_id,
                        a_femail = Teklif.a_femail,
                        a_ftel = Teklif.a_ftel,
                        a_filce = Teklif.a_filce,
                        a_fsehir = Teklif.a_fsehir,
                        a_is_ambsek = Teklif.a_is_ambsek,
                        a_is_naksek = Teklif.a_is_naksek,
                        a_is_odesek = Teklif.a_is_odesek,
                        a_is_sevsek = Teklif.a_is_sevsek,
                        a_arfadres1 = Teklif.a_arfadres1,
                        a_arfadres2 = Teklif.a_arfadres2,
                        a_arfcari = Teklif.a_arfcari,
                        a_arftelefon = Teklif.a_arftelefon,
                        a_arfvda = Teklif.a_arfvda,
                        a_arfvno = Teklif.a_arfvno,
                        a_asfadres1 = Teklif.a_asfadres1,
                        a_asfadres2 = Teklif.a_asfadres2,
                        a_asfcari = Teklif.a_asfcari,
                        a_asftelefon = Teklif.a_asftelefon,
                        a_asfvda = Teklif.a_asfvda,
                        a_asfvno = Teklif.a_asfvno,

                        a_cdate = Teklif.a_cdate,
                        a_ctime = Teklif.a_ctime,
                        a_cuser = Teklif.a_cuser,
                        a_dtut = Teklif.a_dtut,
                        a_durum = Teklif.a_durum,
                        a_ilgili = Teklif.a_ilgili,
                        a_isktop = Teklif.a_isktop,
                        a_kdvtevtut = Teklif.a_kdvtevtut,
                        a_kdvtop = Teklif.a_kdvtop,
                        a_kesin = Teklif.a_kesin,
                        a_mdate = Teklif.a_mdate,
                        a_mtime = Teklif.a_mtime,
                        a_muser = Teklif.a_muser,
                        a_personel = Teklif.a_personel,
                        a_proje = Teklif.a_proje,
                        a_teslim = Teklif.a_teslim,
                        a_tevtur = Teklif.a_tevtur,
                        a_tuttop = Teklif.a_tuttop,
                        a_ustyazi = Teklif.a_ustyazi,
                        ozelkod1 = Teklif.ozelkod1,
                        ozelkod2 = Teklif.ozelkod2,
                        ozelkod3 = Teklif.ozelkod3,
                        ozelkod4 = Teklif.ozelkod4,
                        a_fpkod = Teklif.a_fpkod

                    }
                };

                // Each remaining grid row becomes one detail line. Quantity and price are taken
                // from the grid's smik and sfiyat columns, not from a_miktar and a_fiyat on the
                // row.
                TeklifDetDataSource.ForEach(x => {
                    teklifModel.teklifBaslik.teklifDetay.Add(new TeklifDetayModel
                    {
                        a_id = x.a_id,
                        a_tur = x.a_tur,
                        a_cid = x.a_cid,
                        a_stok_id = x.a_stok_id,
                        a_miktar = x.smik,
                        a_isk1 = x.a_isk1,
                        a_isk2 = x.a_isk2,
                        a_isk3 = x.a_isk3,
                        a_isk4 = x.a_isk4,
                        a_isk5 = x.a_isk5,
                        a_isk6 = x.a_isk6,
                        a_brut = x.a_brut,
                        a_kdv = x.a_kdv,
                        a_sirano = x.a_sirano,
                        a_stok_kod = x.a_stok_kod,
                        aciklama = x.aciklama,
                        a_ambar = x.a_ambar,
                        a_did = x.a_did,
                        a_dkur = x.a_dkur,
                        a_dtutar = x.a_dtutar,
                        a_evrak_tarih = x.a_evrak_tarih,
                        a_evrak_seri = x.a_evrak_seri,
                        a_evrak_sira = x.a_evrak_sira,
                        a_fiyat = x.sfiyat,
                        a_net = x.a_net,
                        garanti = x.garanti,
                        a_cdate = x.a_cdate,
                        a_ctime = x.a_ctime,
                        a_cuser = x.a_cuser,
                        a_mdate = x.a_mdate,
                        a_mtime = x.a_mtime,
                        a_muser = x.a_muser,
                        a_aciklama = x.a_aciklama,
                        a_aciklama2 = x.a_aciklama2,
                        a_doviz_tutar = x.a_doviz_tutar,
                        seri_cikis = x.seri_cikis,
                        seri_giris = x.seri_giris,
                        stokTakip = x.stokTakip
                    });
                });

                // An id of 0 marks an offer that has not been stored yet, so it is inserted; any
                // other id updates the existing record.
                if (Teklif.a_id == 0)
                {
                    // Send is called without await and its result is read directly. Success
                    // requires HTTP 200 and a DURUM equal to the message text of NUMARATOR.OK.
                    var response = Api.Send<int>(EndPoints.InsertTeklif, teklifModel);
                    if (response.Status == HttpStatusCode.OK && response.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(NUMARATOR.OK))
                    {
                        // A successful status with an ICERIK of 0 still counts as failure, because
                        // the returned value is used as the new offer's id.
                        if (response.Response.ICERIK == 0)
                        {
                            Toast?.ShowError(Localizer["isleminizgerceklestirilemedilutfentekrardeneyiniz"]);
                            return false;
                        }

                        // The new id is written back to Teklif, so a later save from this page
                        // takes the update branch instead of inserting again.
                        Teklif.a_id = response.Response.ICERIK;
                        // The id and tur parameters are removed and then added with the new
                        // values, so a rebuild or refresh of this page loads the stored offer
                        // rather than a blank one.
                        this.PageParameters?.Remove("id");
                        this.PageParameters?.Remove("tur");

                        this.PageParameters?.Add("id", response.Response.ICERIK);
                        this.PageParameters?.Add("tur", Teklif.a_tur);

                        if (ekraniKapat)
                        {
                            // When the page is closed after saving, an already open offer list tab
                            // is activated first, so focus lands there once this tab is closed.
                            var tabPage = TabPageManager.GetTabLayout();

                            if (tabPage is not null)
                            {
                                if (await tabPage.IsOpen<AlinanTeklifler>())
                                {
                                    await tabPage.OpenPage<AlinanTeklifler>();
                                }

                                await tabPage.ClosePage(this, false);
                            }
                        }
                        else
                        {
                            Teklif.a_id = response.Response.ICERIK;
                        }

                        return true;
                    }
                    else
                    {
                        // The server's MESAJ is shown when present; otherwise a generic localized
                        // error is shown.
                        if (Toast is not null)
                            Toast.ShowError(response.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonradeneyiniz"]);
                    }
                }
                else
                {
                    // The update endpoint returns a bool. ICERIK must be true as well as the
                    // status being OK, otherwise a localized error is shown.
                    var response = Api.Send<bool>(EndPoints.UpdateTeklif, teklifModel);
                    if (response.Status == HttpStatusCode.OK && response.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(NUMARATOR.OK))
                    {
                        if (response.Response.ICERIK)
                        {
                            // Same close sequence as after an insert; the id and page parameters
                            // are not changed because the offer already has them.
                            if (ekraniKapat)
                            {
                                var tabPage = TabPageManager.GetTabLayout();

                                if (tabPage is not null)
                                {
                                    if (await tabPage.IsOpen<AlinanTeklifler>())
                                    {
                                        await tabPage.OpenPage<AlinanTeklifler>();
                                    }

                                    await tabPage.ClosePage(this, false);
                                }
                            }

                            return true;
                        }
                        else
                        {
                            Toast?.ShowError(Localizer["isleminizgerceklestirilemedilutfentekrardeneniyiniz"]);
                        }
                    }
                    else
                    {
                        Toast?.ShowError(response.Response?.MESAJ ?? Localizer["bihatailekarsilastimlutfentekrardeneniyiniz"]);
                    }
                }

                // Reached after every failed insert or update response, after its error toast.
                return false;
            }
        }

        /// <summary>
        /// Toggles approval for the current offer. BelgeOnay true means it is already approved, so
        /// this withdraws approval; false means it saves and then approves. The loading panel stays
        /// visible for the whole sequence and is hidden at the end on every branch, because none of
        /// them returns early.
        /// </summary>
        async Task BelgeOnayaGonderClicked()
        {
            // Commits an open grid edit before the lines are used, the same as at the start of
            // TeklifKaydet.
            if (TeklifGrid.IsEditingNewRow() || TeklifGrid.IsEditing()) await TeklifGrid.SaveChangesAsync();

            // The short delay yields so the loading panel can render before the remaining work
            // runs.
            LoadingPanelVisible = true;
            StateHasChanged();
            await Task.Delay(1);

            TeklifSiraDuzelt();

            // Rows without an sid are removed here too. In the approval branch TeklifKaydet
            // filters again, which leaves the same list.
            TeklifDetDataSource = TeklifDetDataSource.Where(x => x.sid != null).ToList();

            if (BelgeOnay)
            {
                // The revision dialog's result is turned into text and sent as the revack
                // parameter of the cancellation request.
                var revizyonDialogResult = await TeklifRevizyonDialog?.Init()!;

                // SendWithQuestion is given this page's message box before each call, so the
                // request can put a confirmation question to the user.
                Api.MessageBox = MessageBox;
                // Cancellation sends only id and tur as query values; the grid lines are not saved
                // in this branch.
                var response = await Api.SendWithQuestion<bool>(EndPoints.TeklifOnayIptal, ("id", Teklif.a_id.ToString()), ("tur", Teklif.a_tur.ToString()), ("revack", revizyonDialogResult.ToString()));
                if (response.Status == HttpStatusCode.OK && response.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(NUMARATOR.OK))
                {
                    if (response.Response.ICERIK)
                    {
                        Toast?.ShowSuccess(Localizer["islembasariylagerceklestirildi"]);
                        var tabPage = TabPageManager.GetTabLayout();
                        if (tabPage is not null)
                        {
                            // The lock parameter is removed and then set again only for an offer
                            // that has an id, so the rebuilt page reopens locked.
                            PageParameters.Remove("lock");

                            if (Teklif.a_id != 0)
                                PageParameters.Add("lock", true);

                            // The page is rebuilt in place with the same GUID, parameters and
                            // parent, which reloads the offer and its new approval state into this
                            // tab.
                            await OnCreatingPage(new TabLayoutCreatingPageEventArgs(tabPage)
                            {
                                GUID = this.GUID,
                                Parameters = PageParameters,
                                Parent = this.Parent
                            });

                            StateHasChanged();

                            // After the rebuild, whichever tab is currently active is refreshed,
                            // and only if there is one.
                            var activePage = tabPage.GetActivePage();

                            if (activePage is not null)
                            {
                                await tabPage.RefreshPage(activePage);
                            }
                        }
                    }
                    else
                    {
                        // A successful HTTP response whose ICERIK is false is reported with a
                        // localized error instead of the server message.
                        Toast?.ShowError(Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
                    }
                }
                else
                {
                    Toast?.ShowError(response.Response?.MESAJ ?? Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
                }
            }
            else
            {
                // Here lock depends on a_id before the save runs. For a new offer (a_id 0) no lock
                // is added, even though TeklifKaydet then assigns an id.
                PageParameters.Remove("lock");

                if (Teklif.a_id != 0)
                    PageParameters.Add("lock", true);

                // Approval is requested only after the save succeeds, so the server approves the
                // lines just sent. A failed save ends the branch after TeklifKaydet's own
                // messages.
                if (await TeklifKaydet(false))
                {
                    Api.MessageBox = MessageBox;
                    // The id sent here is the one TeklifKaydet stored in Teklif.a_id, which for a
                    // new offer is the id the insert just returned.
                    var response = await Api.SendWithQuestion<bool>(EndPoints.TeklifOnay, ("id", Teklif.a_id.ToString()), ("tur", Teklif.a_tur.ToString()));
                    if (response.Status == HttpStatusCode.OK && response.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(NUMARATOR.OK))
                    {
                        if (response.Response.ICERIK)
                        {
                            Toast?.ShowSuccess(Localizer["islembasariylagerceklestirildi"]);
                            var tabPage = TabPageManager.GetTabLayout();
                            if (tabPage is not null)
                            {
                                // The page is rebuilt and refreshed the same way as after a
                                // cancellation, with the lock parameter prepared before the save.
                                await OnCreatingPage(new TabLayoutCreatingPageEventArgs(tabPage)
                                {
                                    GUID = this.GUID,
                                    Parameters = PageParameters,
                                    Parent = this.Parent
                                });

                                StateHasChanged();

                                var activePage = tabPage.GetActivePage();

                                if (activePage is not null)
                                {
                                    await tabPage.RefreshPage(activePage);
                                }
                            }
                        }
                        else
                        {
                            Toast?.ShowError(Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
                        }
                    }
                    else
                    {
                        Toast?.ShowError(response.Response?.MESAJ ?? Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
                    }
                }
            }

            // Hides the loading panel on the success and failure paths alike and re-renders the
            // page.
            LoadingPanelVisible = false;
            StateHasChanged();
        }
    }
}
