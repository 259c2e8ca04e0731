/*
 * Saves the order being edited on this page by turning the header object and the non-empty grid
 * rows into one SiparisModel and sending it to the server. A zero a_id means the order is new and
 * goes to the insert endpoint, and the returned id is written back to the header and the page
 * parameters. Any other a_id sends a request for the removed rows' Sira values first and then the
 * update endpoint. Every server reply counts as successful only when the HTTP status is OK and
 * DURUM matches the message for NUMARATOR.TAMAM. After a successful save the caller can also close
 * this tab and bring the order list tab forward.
 */
using QUAVINEXModels.Attributes;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Classes;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Utilities;
using Client.Models;
using Client.Models.Results;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Blazor.Internal;
using DevExpress.DataAccess.Native.Data;
using DevExpress.Office.History;
using DevExpress.Utils;
using DevExpress.XtraRichEdit.Model;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Server.Circuits;
using Microsoft.Extensions.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace Client.Pages.SatinAlma.Siparis
{
    public partial class VerilenSiparislerYeni : ITabLayoutPage
    {
        /// <summary>
        /// Returns true only when the server accepted the insert or update. Every early exit
        /// returns false after showing a toast or after the user declines. The ekraniKapat flag
        /// only decides whether the tab is closed after a successful save.
        /// </summary>
        protected async Task<bool> SiparisKaydet(bool ekraniKapat)
        {
            // A row still open in the grid editor is committed first, so that its values are part
            // of the detail list read below.
            if (SiparisGrid.IsEditingNewRow() || SiparisGrid.IsEditing())
            {
                await SiparisGrid.SaveChangesAsync();
            }
            // Runs before the rows are filtered and copied, so each line's Sira value is whatever
            // this call leaves it as.
            SiparisSiraDuzelt();
            // Rows without a stock id are dropped from the bound list itself, not from a copy, so
            // the grid also loses them even if the save fails later.
            SiparisDetDataSource = SiparisDetDataSource.Where(x => x.StokId != null).ToList();
            // An order left with no stock lines is never sent to either endpoint.
            if (SiparisDetDataSource.Count == 0)
            {
                Toast?.ShowError(Localizer["satirlariolmayanbelgesilinemez"]);
                return false;
            }
            // Only an approved document with a grand total of exactly zero triggers the
            // confirmation. Unapproved documents and non-zero totals skip it.
            if (BelgeOnay == true && geneltoplam == 0)
            {
                // Any answer other than No lets the save continue.
                var result = await MessageBox?.ShowQuestion(Localizer["tutarisifirolanbelgeyionaylamakistiyormusunuz"], "Soru");
                if (result == DialogResult.No)
                    return false;
            }
            // The approval flag and the numbering template travel with the order model next to its
            // header and lines.
            var siparisModel = new SiparisModel();
            siparisModel.onaylı = BelgeOnay;
            siparisModel.numarator_id = NumSablon;
            // Header fields are copied one to one from Siparis, except the four ozelkod values,
            // where null becomes 0.
            siparisModel.siparisBaslik = new SiparisMasterModel()
            {
                a_tur = Siparis.a_tur,
                a_id = Siparis.a_id,
                a_kod = Siparis.a_kod,
                a_bno = Siparis.a_bno,
                a_ack = Siparis.a_ack,
                a_tarih = Siparis.a_tarih,
                a_vadetarihi = Siparis.a_vadetarihi,
                a_cari_id = Siparis.a_cari_id,
                a_ambar_id = Siparis.a_ambar_id,
                a_giskonto = Siparis.a_giskonto,
                a_bloke = Siparis.a_bloke,
                a_fcari = Siparis.a_fcari,
                a_fadres1 = Siparis.a_fadres1,
                a_fadres2 = Siparis.a_fadres2,
                a_fvno = Siparis.a_fvno,
                a_fvda = Siparis.a_fvda,
                a_kdvtevora = Siparis.a_kdvtevora,
                a_yer = Siparis.a_yer,
                a_yerid = Siparis.a_yerid,
                a_yertur = Siparis.a_yertur,
                a_adresid = Siparis.a_adresid,
                a_did = Siparis.a_did,
                a_dkur = Siparis.a_dkur,
                a_sube_id = Siparis.a_sube_id,
                a_fl_id = Siparis.a_fl_id,
                a_femail = Siparis.a_femail,
                a_ftel = Siparis.a_ftel,
                a_filce = Siparis.a_filce,
                a_fsehir = Siparis.a_fsehir,
                a_cambar_id = Siparis.a_cambar_id,
                a_cyansit = Siparis.a_cyansit,
                a_gelsip = Siparis.a_gelsip,
                a_is_ambsek = Siparis.a_is_ambsek,
                a_is_naksek = Siparis.a_is_naksek,
                a_is_odesek = Siparis.a_is_odesek,
                a_is_sevsek = Siparis.a_is_sevsek,
                a_kapat = Siparis.a_kapat,
                a_sadres1 = Siparis.a_sadres1,
                a_sadres2 = Siparis.a_sadres2,
                a_scari = Siparis.a_scari,
                a_sipaltur = Siparis.a_sipaltur,
                a_sipkanal = Siparis.a_sipkanal,
                a_svda = Siparis.a_svda,
                a_svno = Siparis.a_svno,
                a_syansit = Siparis.a_syansit,
                a_tah_bnk = Siparis.a_tah_bnk,
                a_tah_kup = Siparis.a_tah_kup,
                a_tah_tak = Siparis.a_tah_tak,
                a_tah_tur = Siparis.a_tah_tur,
                a_tah_tut = Siparis.a_tah_tut,
                a_teslim = Siparis.a_teslim,
                a_webonay = Siparis.a_webonay,
                a_websipid = Siparis.a_websipid,
                a_personel = Siparis.a_personel,
                a_proje = Siparis.a_proje,
                ozelkod1 = Siparis.ozelkod1 ?? 0,
                ozelkod2 = Siparis.ozelkod2 ?? 0,
                ozelkod3 = Siparis.ozelkod3 ?? 0, ozelkod4 = Siparis.ozelkod4 ?? 0,
                a_msipno = Siparis.a_msipno,
                a_fpkod = Siparis.a_fpkod,

            };
            // Each remaining grid row becomes one line in the model, in the list's current order.
            SiparisDetDataSource.ForEach(siparisDetModel => {
                
                // Every line gets its a_tur and a_id from the header rather than from the row, so
                // a new order's lines carry id 0 until the server assigns one.
                siparisModel.siparisSatir.Add(new SiparisDetaySatirModel()
                {
                    a_tur = Siparis.a_tur,
                    a_id = Siparis.a_id,
                    a_edepke = siparisDetModel.DepKe,
                    a_esat = siparisDetModel.Esat,
                    a_fiyat = siparisDetModel.SatirBirimFiyat,
                    a_miktar = siparisDetModel.SatirBirimMiktar,
                    a_fk_yekod = siparisDetModel.SatirBirim,
                    a_ftur = siparisDetModel.KassaTur,
                    a_iskpp = siparisDetModel.Iskpp,
                    a_iskv1 = siparisDetModel.Iskv1,
                    a_iskv2 = siparisDetModel.Iskv2,
                    a_iskv3 = siparisDetModel.Iskv3,
                    a_iskv4 = siparisDetModel.Iskv4,
                    a_iskv5 = siparisDetModel.Iskv5,
                    a_kok = siparisDetModel.Koi,
                    a_kur = siparisDetModel.Kur,
                    a_marka = siparisDetModel.Marka,
                    a_msatir = siparisDetModel.Msatir,
                    a_msgkod = siparisDetModel.MsgKod,
                    a_pb_id = siparisDetModel.PbId,
                    a_promosyon = siparisDetModel.Promosyon,
                    a_sira = siparisDetModel.Sira,
                    a_sip_id = siparisDetModel.SipId,
                    a_sipkno = siparisDetModel.Sipkno,
                    a_sipsat = siparisDetModel.Sipsat,
                    a_sipsno = siparisDetModel.Sipsno,
                    a_skod = siparisDetModel.Skod,
                    a_sonkdv = siparisDetModel.Sonkdv,
                    a_sonmas = siparisDetModel.Sonmas,
                    a_sonras = siparisDetModel.Sonras,
                    a_sontutar = siparisDetModel.Sontutar,
                    a_stgc = siparisDetModel.Stgc,
                    a_stok_id = siparisDetModel.StokId,
                    a_web = siparisDetModel.Web,k12704 = siparisDetModel.k12704
                });
            });
         
            //savefunction
            if (Siparis.a_id == 0)
            {

                // Api.Send is called without await, so the reply is read straight from the
                // returned object.
                var result = Api.Send<int>(EndPoints.InsertSiparis, siparisModel);
                if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.TAMAM))
                {

                    // An OK reply whose content is 0 is treated as a failed insert, because no
                    // order id was produced.
                    if (result.Response.ICERIK == 0)
                    {
                        Toast?.ShowError(Localizer["isleminizgerceklestirilemedilutfentekrardeneyiniz"]);
                        return false;
                    }
                    else
                    {
                        // Storing the new id makes the next call on this page take the update
                        // branch instead of inserting a second order.
                        Siparis.a_id = result.Response.ICERIK;
                        // Both keys are removed before being added again, so the parameters
                        // describe the saved order. For example, a new order saved as id 57 ends
                        // up with id 57 and the header's tur.
                        PageParameters?.Remove("id");
                        PageParameters?.Remove("tur");
                        PageParameters?.Add("id", result.Response.ICERIK);
                        PageParameters?.Add("tur", Siparis.a_tur);

                        //tab listele siparisleriactigin tabtan acildiysa closetab işlemini de yap
                        if (ekraniKapat)
                        {
                            var activeTab = TabPageManager.GetTabLayout();
                            if (activeTab is not null)
                            {
                                // If the order list tab is open it is brought forward before this
                                // tab closes, so the user lands on the list. Otherwise this tab
                                // just closes.
                                if (await activeTab.IsOpen<VerilenSiparisler>())
                                    await activeTab.OpenPage<VerilenSiparisler>();
                                await activeTab.ClosePage(this);
                            }
                        }
                        else
                            Siparis.a_id = result.Response.ICERIK;

                        return true;
                    }
                   
                }
                else
                {
                    // The server's own message is shown when it sent one. A failed call without a
                    // response falls back to the generic localized text.
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
                    return false;
                }

            }
            else
            {
                // Rows removed from an existing order are only sent for deletion when there are
                // any. A new order never sends a delete request.
                if (SiparisSilinenler.Count > 0)
                {
                    // Rows are identified to the server by their Sira value, together with the
                    // order's id and type.
                    var silinenFaAtIds = SiparisSilinenler.Select(l => l.Sira).ToList();
                    listeParametre<int, int, List<int>> item = new(Siparis.a_id, Siparis.a_tur, silinenFaAtIds);
                    var delete = Api.Send<int>(EndPoints.DeleteSiparisSatirlari, item);
                    // A rejected delete stops the save before the update is sent.
                    if (delete.Status != HttpStatusCode.OK || delete.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.TAMAM))
                    {
                        Toast?.ShowError(delete.Response?.MESAJ ?? Localizer["faturasatirlarisilinirkenbbirhataolustu"]);
                        return false;
                    }
                    if (delete.Status == HttpStatusCode.OK)
                    {
                        if (delete.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.TAMAM))
                        {
                            var silincekvarmi = delete.Response.ICERIK;
                            // The number of rows the server reports as deleted is compared with
                            // the number requested. For example, 3 requested and 2 reported shows
                            // an error, but the update below is still sent.
                            if (silincekvarmi != SiparisSilinenler.Count)
                            {
                                Toast?.ShowError(Localizer["faturasatirlarisilinirkenbbirhataolustu"]);
                            }
                        }
                    }
                }
                   
                // The update is sent only after any line deletion request has been accepted.
                var result = Api.Send<bool>(EndPoints.UpdateSiparis, siparisModel);
                // Uses the same acceptance rule as the insert path. Here the content is a bool
                // instead of a new id.
                if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.TAMAM))
                {
                    // An OK reply carrying false still counts as a failed update.
                    if (!result.Response.ICERIK)
                    {
                        Toast?.ShowError(Localizer["isleminizgerceklestirilemedilutfentekrardeneyiniz"]);
                        return false;
                    }
                    else
                    {
                        // Same tab handling as after an insert. It runs only when the caller asked
                        // for the page to close.
                        if (ekraniKapat)
                        {
                            var activeTab = TabPageManager.GetTabLayout();
                            if (activeTab is not null)
                            {
                                if (await activeTab.IsOpen<VerilenSiparisler>())
                                    await activeTab.OpenPage<VerilenSiparisler>();
                                await activeTab.ClosePage(this);
                            }
                        }
                        // The update path does not touch the page parameters, because the order
                        // already has its id.
                        return true;
                    }
                  
                }
                else
                {
                    // Uses the same fallback as the insert path: the server message if one came
                    // back, otherwise the generic localized error.
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
                    return false;
                }
            }

        }

    }
}
