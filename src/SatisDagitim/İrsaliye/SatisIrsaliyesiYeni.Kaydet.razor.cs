/*
 * Saves a sales dispatch note and moves it into or out of the approved state. It copies the header
 * in Irsaliye and the grid rows in IrsaliyeDetDataSource into one FaturaModel. That model goes to
 * the insert endpoint when Irsaliye.a_id is zero and to the update endpoint otherwise; before an
 * update, rows listed in IrsaliyeSilinenler are deleted on the server by their sira. OnayaGonder
 * either cancels approval or calls FaturaKaydet(false) and then approves, after which it re-runs
 * OnCreatingPage and refreshes the active tab. Both methods first commit any open grid edit, so
 * that the row being typed is part of the data they read.
 */
using System.Net;
using QUAVINEXModels.Attributes;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.SatisDagitim.İrsaliye;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Blazor.Popups;
using DevExpress.Blazor.Reporting.Models;
using DevExpress.XtraReports.UI;
using Microsoft.AspNetCore.Components;
using Environment = System.Environment;
using LoadCompletedEventArgs = Client.Components.General.LoadCompletedEventArgs;


namespace Client.Pages.SatisDagitim.İrsaliye
{
    public partial class SatisIrsaliyesiYeni : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Returns true only when the server confirms the insert or update; when sayfayiKapat is
        /// also true, it closes this tab afterwards. It returns false early when no rows remain,
        /// when the user declines a zero-total approval, or when deleting removed rows fails.
        /// </summary>
        private async Task<bool> KapatmadanOnceKaydet(bool sayfayiKapat)
        {
            // Commits the row still being edited, so that it is in IrsaliyeDetDataSource before
            // the list is filtered and copied.
            if (IrsaliyeGrid.IsEditingNewRow() || IrsaliyeGrid.IsEditing())
            {
                await IrsaliyeGrid.SaveChangesAsync();
            }
            // Called before the filter below, so it still sees rows that have no sid.
            FaturaSiraDuzelt(null);

            // Rows without a sid are dropped, and the field itself is reassigned, so all later
            // code in this file works on the filtered list.
            IrsaliyeDetDataSource = IrsaliyeDetDataSource.Where(x => x.sid.HasValue).ToList();
            var kaydet = false;
            // Example: a grid with three rows, none of which has a sid, filters down to zero rows;
            // an error toast is shown and nothing is sent to the server.
            if (IrsaliyeDetDataSource.Count == 0)
            {
                Toast?.ShowError(Localizer["satirlariolmayanbelgeeklenemez"]);
                return false;
            }

            // Asks only when saving as approved with a total of exactly zero; an unapproved
            // zero-total document is saved without a question.
            if (BelgeOnay && ((geneltoplam) == 0))
            {
                var onay = await MessageBox?.ShowQuestion(Localizer["tutari0olanbelgeyionaylamakistiyormusunuz"],
                    "Soru");
                // Only an explicit No stops the save; any other answer continues.
                if (onay == DialogResult.No)
                {
                    return false;
                }
            }

            // onaylı carries the BelgeOnay flag, so the same request both saves the document and
            // sets its approval state.
            FaturaModel faturaModel = new FaturaModel();
            faturaModel.onaylı = BelgeOnay;
            faturaModel.numarator_id = NumSablon;
            // Header fields are copied one by one from Irsaliye; only ozelkod1 to ozelkod4 are
            // changed, turning null into 0.
            faturaModel.faturaBaslik = new FaturaMasterModel()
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
                ozelkod1 = Irsaliye.ozelkod1 ?? 0,
                ozelkod2 = Irsaliye.ozelkod2 ?? 0,
                ozelkod3 = Irsaliye.ozelkod3 ?? 0,
                ozelkod4 = Irsaliye.ozelkod4 ?? 0,
                a_ilgili = Irsaliye.a_ilgili,
                a_proje = Irsaliye.a_proje,
                a_fpkod = Irsaliye.a_fpkod
            };
            // The e-document details and the shipment info are attached as they are.
            faturaModel.ebelgeDetay = EBelge;
            faturaModel.irsaliyeDetay = Irsaliye.irsaliyeSevkBilgi;
            // Each remaining row becomes one FaturaDetayModel; because of faturaDetay?.Add, rows
            // are not added if faturaDetay is null.
            IrsaliyeDetDataSource.ForEach(x =>
            {
                // sid is sent as a string, and smik is formatted with the invariant culture, so a
                // quantity of 2.5 is sent as "2.5" whatever the user's culture.
                faturaModel.faturaDetay?.Add(new FaturaDetayModel()
                {
                    s_tur = x.s_tur,
                    s_sid = x.sid?.ToString(),
                    s_iskonto = x.s_iskonto,
                    s_iskonto2 = x.s_iskonto2,
                    s_iskonto3 = x.s_iskonto3,
                    s_iskonto4 = x.s_iskonto4,
                    s_iskonto5 = x.s_iskonto5,
                    s_iskonto6 = x.s_iskonto6,
                    s_isktut = x.s_isktut,
                    s_isktut2 = x.s_isktut2,
                    s_skonto = x.s_skonto,
                    s_ack = x.s_ack,
                    s_miktar = x.smik.ToString(System.Globalization.CultureInfo.InvariantCulture),
                    s_malkod = x.s_malkod,
                    s_fiyat = x.sfiyat,
                    s_fyt_id = x.s_fyt_id,
                    s_mustkdvdahil = x.s_mustkdvdahil,
                    s_malbirimad = x.s_malbirimad,
                    s_ebelgeack = x.s_ebelgeack,
                    s_nitelik = x.s_nitelik,
                    s_acik_aciklama = x.s_acik_aciklama,
                    s_tutar = x.s_tutar,
                    sira = x.sira,
                    s_blm = x.s_blm,
                    a_id = x.a_id,
                    s_seri = x.s_seri,
                    s_parti = x.s_parti,
                    s_lot = x.s_lot,
                    s_mkod = x.s_mkod,
                    s_e_adet = x.s_e_adet,
                    s_paket = x.s_paket,
                    k1_1 = x.k1_1,
                    k1_2 = x.k1_2,
                    k1_3 = x.k1_3,
                    k1_4 = x.k1_4,
                    k1_5 = x.k1_5,
                    k1_6 = x.k1_6,
                    k2_1 = x.k2_1,
                    k2_2 = x.k2_2,
                    k2_3 = x.k2_3,
                    k2_4 = x.k2_4,
                    k2_5 = x.k2_5,
                    k2_6 = x.k2_6,
                    k3_1 = x.k3_1,
                    k3_2 = x.k3_2,
                    k3_3 = x.k3_3,
                    k3_4 = x.k3_4,
                    k3_5 = x.k3_5,
                    k3_6 = x.k3_6,
                    k4_1 = x.k4_1,
                    k4_2 = x.k4_2,
                    k4_3 = x.k4_3,
                    k4_4 = x.k4_4,
                    k4_5 = x.k4_5,
                    k4_6 = x.k4_6,
                    s_varyantkod = x.s_varyantkod,
                    s_giren = x.s_giren,
                    s_cikan = x.s_cikan,
                    s_stok_id = x.s_stok_id,
                    s_okutulan_barkod = x.s_okutulan_barkod,
                    s_pesin_sermaye = x.s_pesin_sermaye,
                    s_paket_kod = x.s_paket_kod
                });
            });
            // An a_id of zero means the document has not been stored yet, so it is inserted; any
            // other value means an update.
            if (Irsaliye.a_id == 0)
            {
                // Api.Send is not awaited; its Status and Response are read directly.
                var fatseriInsert = Api.Send<int>(EndPoints.InsertIrsaliye, faturaModel);
                // Success needs both HTTP 200 and a DURUM that equals the message of
                // NUMARATOR.Basarili.
                if (fatseriInsert.Status == HttpStatusCode.OK &&
                    fatseriInsert.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    // ICERIK is the new record id, and zero is treated as a failed insert.
                    if (fatseriInsert.Response.ICERIK == 0)
                    {
                        Toast?.ShowError(Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
                        return false;
                    }

                    // Keeping the new id makes the next save take the update branch. The id and
                    // tur parameters are removed before they are added, so each key holds only the
                    // latest value.
                    Irsaliye.a_id = fatseriInsert.Response.ICERIK;
                    PageParameters?.Remove("id");
                    PageParameters?.Remove("tur");
                    PageParameters?.Add("id", fatseriInsert.Response.ICERIK);
                    PageParameters?.Add("tur", Irsaliye.a_tur);
                    kaydet = true;
                }
                else
                {
                    // A failed response that still carries a nonzero id is adopted, so a later
                    // save updates that record rather than inserting it again. kaydet stays false
                    // here, so the method still reports failure and does not close the page.
                    if (fatseriInsert.Response != null && fatseriInsert.Response.ICERIK != 0)
                    {
                        Irsaliye.a_id = fatseriInsert.Response.ICERIK;
                        PageParameters?.Remove("id");
                        PageParameters?.Remove("tur");
                        PageParameters?.Add("id", fatseriInsert.Response.ICERIK);
                        PageParameters?.Add("tur", Irsaliye.a_tur);
                        Toast?.ShowError(fatseriInsert.Response?.MESAJ ??
                                         Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
                    }
                    else
                    {
                        // With no id returned, only the server message, or a generic one, is
                        // shown.
                        Toast?.ShowError(fatseriInsert.Response?.MESAJ ??
                                         Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
                    }
                }
            }
            else
            {
                // Removed rows are deleted before the update is sent, and they are identified by
                // their sira values.
                if (IrsaliyeSilinenler.Count > 0)
                {
                    var silinenFaturaSira = IrsaliyeSilinenler.Select(l => l.sira).ToList();
                    var fatseriSilFaturaSatir = new { faturaId = Irsaliye.a_id, tur = Irsaliye.a_tur, silinecekSiralar = silinenFaturaSira };
                    var fatseriSilint = Api.Send<int>(EndPoints.DeleteFaturaSatirlari, fatseriSilFaturaSatir);
                    if (fatseriSilint.Status == HttpStatusCode.OK)
                    {
                        if (fatseriSilint.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                        {
                            // ICERIK is the number of rows the server deleted. Example: three rows
                            // removed but two reported deleted shows an error, yet the update
                            // below still runs.
                            var silinenRt = fatseriSilint.Response.ICERIK;
                            if (silinenRt != IrsaliyeSilinenler.Count)
                            {
                                Toast?.ShowError(Localizer["irsaliyesatirlarisilinirkenbirhataolustu"]);
                            }
                        }
                        else
                        {
                            Toast?.ShowError(fatseriSilint.Response?.MESAJ ??
                                             Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
                            // A failed delete stops the method before the update, so no header or
                            // row changes are sent.
                            return false;
                        }
                    }
                    else
                    {
                        Toast?.ShowError(fatseriSilint.Response?.MESAJ ??
                                         Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
                        return false;
                    }
                }

                // The update carries the full row list built above, not just the changed rows.
                var fatseriUpdate = Api.Send<bool>(EndPoints.UpdateIrsaliye, faturaModel);
                if (fatseriUpdate.Status == HttpStatusCode.OK &&
                    fatseriUpdate.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    // A successful status with ICERIK false means the server did not apply the
                    // update.
                    if (!fatseriUpdate.Response.ICERIK) Toast?.ShowError(Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
                    else kaydet = true;
                }
                else
                {
                    Toast?.ShowError(fatseriUpdate.Response?.MESAJ ??
                                     Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
                }
            }

            // The tab is closed only after a confirmed save; on failure the user stays on the page
            // with the toast.
            if (kaydet && sayfayiKapat)
            {
                var l = TabPageManager.GetTabLayout();
                if (l is not null)
                {
                    // When the list page Satisİrsaliyesi is open, OpenPage is called on it before
                    // this tab is closed.
                    if (await l.IsOpen<Satisİrsaliyesi>())
                    {
                        await l.OpenPage<Satisİrsaliyesi>();
                    }

                    // Closes this page; false is passed as ClosePage's second argument.
                    await l.ClosePage(this, false);
                }
            }

            return kaydet;
        }

        /// <summary>
        /// BelgeOnay true means the document is approved, so this sends an approval cancel;
        /// otherwise it saves the document and then requests approval.
        /// </summary>
        private async Task OnayaGonder()
        {
            if (IrsaliyeGrid.IsEditingNewRow() || IrsaliyeGrid.IsEditing())
            {
                await IrsaliyeGrid.SaveChangesAsync();
            }

            // StateHasChanged followed by a one-millisecond delay yields control so that the
            // loading panel can render before the work starts.
            LoadingPanelVisible = true;
            StateHasChanged();
            await Task.Delay(1);
            FaturaSiraDuzelt(null);

            // Same filtering as in KapatmadanOnceKaydet: rows without a sid are removed from the
            // field.
            IrsaliyeDetDataSource = IrsaliyeDetDataSource.Where(x => x.sid.HasValue).ToList();
            if (BelgeOnay)
            {
                // SendWithQuestion is handed this page's MessageBox so that it can ask the user
                // before sending.
                Api.MessageBox = MessageBox;
                // The id and type are passed as string name/value pairs.
                var result = await Api.SendWithQuestion<bool>(EndPoints.FaturaOnayIptal,
                    ("id", Irsaliye.a_id.ToString()), ("tur", Irsaliye.a_tur.ToString()));
                if (result.Status == HttpStatusCode.OK &&
                    result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    if (result.Response.ICERIK)
                    {
                        Toast?.ShowSuccess(Localizer["islembasariylagerceklestirildi"]);
                        var k = TabPageManager.GetTabLayout();
                        if (k is not null)
                        {
                            // The lock parameter is cleared and set again only for a stored
                            // document, so a new document is never locked.
                            PageParameters.Remove("lock");
                            if (Irsaliye.a_id != 0)
                            {
                                PageParameters.Add("lock", true);
                            }

                            // Re-runs page creation with the same GUID, PageParameters and Parent,
                            // then refreshes whichever tab is active.
                            await OnCreatingPage(new(k)
                            {
                                GUID = GUID,
                                Parameters = PageParameters,
                                Parent = Parent
                            });
                            StateHasChanged();
                            if (k.GetActivePage() is { } currentPage)
                            {
                                await k.RefreshPage(currentPage);
                            }
                        }
                    }
                    else Toast?.ShowError(Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
                }
                else
                    Toast?.ShowError(result.Response?.MESAJ ??
                                     Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
            }
            else
            {
                // The lock is decided before FaturaKaydet runs. A new document with a_id 0
                // therefore gets no lock on this pass, even if the save assigns it an id.
                PageParameters.Remove("lock");
                if (Irsaliye.a_id != 0)
                {
                    PageParameters.Add("lock", true);
                }

                // Approval is requested only when FaturaKaydet(false) returns true; otherwise the
                // method goes straight on to hide the loading panel.
                var kaydet = await FaturaKaydet(false);
                if (kaydet)
                {
                    Api.MessageBox = MessageBox;
                    // Uses the id from Irsaliye.a_id as it stands after the save.
                    var result = await Api.SendWithQuestion<bool>(EndPoints.FaturaOnay, ("id", Irsaliye.a_id.ToString()),
                        ("tur", Irsaliye.a_tur.ToString()));

                    if (result.Status == HttpStatusCode.OK &&
                        result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                    {
                        if (result.Response.ICERIK)
                        {
                            Toast?.ShowSuccess(Localizer["islembasariylagerceklestirildi"]);
                            var k = TabPageManager.GetTabLayout();
                            if (k is not null)
                            {
                                // Same page re-creation and refresh as in the cancel branch, using
                                // the lock value chosen above.
                                await OnCreatingPage(new(k)
                                {
                                    GUID = GUID,
                                    Parameters = PageParameters,
                                    Parent = Parent
                                });
                                StateHasChanged();
                                if (k.GetActivePage() is { } currentPage)
                                {
                                    await k.RefreshPage(currentPage);
                                }
                            }
                        }
                        else Toast?.ShowError(Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
                    }
                    else Toast?.ShowError(result.Response?.MESAJ ?? Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
                }
            }

            // Reached on every branch that does not throw, so the loading panel is hidden whether
            // the request succeeded or failed.
            LoadingPanelVisible = false;
            StateHasChanged();
        }
    }
}
