/*
 * Saves a sales invoice to the server and loads the lookup data the invoice page needs.
 * FaturaKaydet commits any open grid edit and validates the document. It then copies the header
 * (SFat, SFatCari, Tevkifat), EBelge, NumSablon and every line with a stock id into a FaturaModel.
 * A new invoice (a_id == 0) is inserted. An existing one first has its removed lines deleted and
 * is then updated. A confirmed save updates PageParameters, re-initialises FaturaKapat and can
 * close the tab. FaturaHazirlikBilgileriniYukle fetches the preparation lists for an invoice type,
 * fills in missing XSLT defaults, runs MukellefSorgula and, for an existing invoice, loads its
 * e-document details.
 */
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Utilities;
using Client.Models;
using QUAVINEXModels.Enums;
using Client.Models.Results;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Blazor.Popup;
using DevExpress.Xpo;
using QUAVINEXModels.Common;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using DevExpress.Xpo.DB.Helpers;
using QUAVINEXModels.Models;
using System.Data;

namespace Client.Pages.SatisDagitim.Fatura
{
    public partial class SatisFaturasiYeni : ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Returns true only when the server confirms the insert or update (kaydedildi); every
        /// validation failure or server error returns false, usually after a toast. sayfayiKapat
        /// closes the tab only after a confirmed save.
        /// </summary>
        protected virtual async Task<bool> FaturaKaydet(bool sayfayiKapat)
        {
            // Looked up by the selected e-document type id; null when no entry matches. It is only
            // used in the insert path, where a null match makes the e-document flag 0.
            var eBelgeTur = EBelgeList.ebelge_tip_list.FirstOrDefault(l => l.id == EBelge.ebelge_tip);
            // Commits an open new-row or edit-row edit first, so the values being typed are in
            // FaturaDetDataSource before it is filtered and copied.
            if ( FaturaGrid.IsEditingNewRow() || FaturaGrid.IsEditing())
            {
                await FaturaGrid.SaveChangesAsync();
            }
            // An approved document cannot be saved from here; the user must clear BelgeOnay first.
            if(BelgeOnay)
            {
                Toast?.ShowError("Belgeyi düzenlemek için onayını kaldırınız.");
                return false;
            }
            FaturaSiraDuzelt();
            if (!await LocalBelgeDogrulaDongusu())
                return false;
            // Lines without a stock id (sid) are dropped from the page's own list, not just from
            // the request. For example, three rows where one has a null sid leave two rows on
            // screen and in the model.
            FaturaDetDataSource = FaturaDetDataSource.Where(x => x.sid.HasValue).ToList();
            bool kaydedildi = false;
            // Checked after the filter, so a grid whose rows all lack a stock id counts as empty.
            if (FaturaDetDataSource.Count == 0)
            {
                Toast?.ShowError(Localizer["satirlariolmayanbelgeeklenemez"]);
                return false;
            }
            if (!await LocalBelgeDogrulaDongusu())
                return false;
            // Asks the user before saving an approved document whose grand total is zero;
            // answering NO stops the save.
            if(BelgeOnay && geneltoplam == 0)
            {
                var dialogResult = await MessageBox?.ShowQuestion(Localizer["tutari0olanbelgeyionaylamakistiyormusunuz"], "Soru");
                if(dialogResult == DialogResult.NO)
                {
                    return false;
                }
            }
            FaturaModel faturaModel = new FaturaModel();
            faturaModel.onaylı = BelgeOnay;
            // Header fields come from SFat except a_cari_id, which is taken from SFatCari.id, and
            // a_tevtur, which is taken from Tevkifat.id. A null ozelkod1 to ozelkod4 is sent as 0.
            faturaModel.faturaBaslik = new FaturaMasterModel
                {
                    a_tur = SFat.a_tur,
                    a_id = SFat.a_id,
                    a_kod = SFat.a_kod,
                    a_bno = SFat.a_bno,
                    a_ack = SFat.a_ack,
                    a_tarih = SFat.a_tarih,
                    a_saat = SFat.a_saat,
                    a_irsaliye = SFat.a_irsaliye,
                    a_irsaliyetar = SFat.a_irsaliyetar,
                    a_vadetarihi = SFat.a_vadetarihi,
                    a_cari_id = SFatCari.id,
                    a_ambar_id = SFat.a_ambar_id,
                    a_oplan_id = SFat.a_oplan_id,
                    a_giskonto = SFat.a_giskonto,
                    a_bloke = SFat.a_bloke,
                    a_ciktur = SFat.a_ciktur,
                    a_fcari = SFat.a_fcari,
                    a_fadres1 = SFat.a_fadres1,
                    a_fadres2 = SFat.a_fadres2,
                    a_fvno = SFat.a_fvno,
                    a_fvda = SFat.a_fvda,
                    a_ka = SFat.a_ka,
                    a_personel = SFat.a_personel,
                    a_fattur = SFat.a_fattur,
                    a_katur = SFat.a_katur,
                    a_kayer = SFat.a_kayer,
                    a_taksay = SFat.a_taksay,
                    a_komtut = SFat.a_komtut,
                    a_dkatur = SFat.a_dkatur,
                    a_dkayer = SFat.a_dkayer,
                    a_dtaksay = SFat.a_dtaksay,
                    a_kdvtevora = SFat.a_kdvtevora,
                    a_yer = SFat.a_yer,
                    a_yerid = SFat.a_yerid,
                    a_yertur = SFat.a_yertur,
                    a_adresid = SFat.a_adresid,
                    a_sipno = SFat.a_sipno,
                    a_did = SFat.a_did,
                    a_dkur = SFat.a_dkur,
                    a_sube_id = SFat.a_sube_id,
                    a_var_id = SFat.a_var_id,
                    a_fl_id = SFat.a_fl_id,
                    a_yurtdisi = SFat.a_yurtdisi,
                    a_ekverora = SFat.a_ekverora,
                    a_femail = SFat.a_femail,
                    a_ftel = SFat.a_ftel,
                    a_filce = SFat.a_filce,
                    a_fsehir = SFat.a_fsehir,
                    a_tevtur = Tevkifat.id,
                    ozelkod1 = SFat.ozelkod1 ?? 0,
                    ozelkod2 = SFat.ozelkod2 ?? 0,
                    ozelkod3 = SFat.ozelkod3 ?? 0,
                    ozelkod4 = SFat.ozelkod4 ?? 0,
                    a_proje = SFat.a_proje,
                    a_fpkod = SFat.a_fpkod,
                    a_ithihr = SFat.a_ithihr,
                    a_sevkbilgi = SFat.a_sevkbilgi,
                };
            faturaModel.ebelgeDetay = EBelge;
            faturaModel.numarator_id = NumSablon;
            // Each remaining row becomes one FaturaDetayModel; the grid's field names (sid, smik,
            // sbrmfiy, skdvo and so on) are mapped onto the a_ fields the API expects.
            FaturaDetDataSource.ForEach(detay =>
            {
                faturaModel.faturaDetay.Add(new FaturaDetayModel()
                {
                    a_sira = detay.sira,
                    a_sirano = detay.sirano,
                    a_stok_id = detay.sid,
                    a_ambar_id = detay.a_ambar_id,
                    a_mik = detay.smik,
                    a_brmfiy = detay.sbrmfiy,
                    a_kdv = detay.skdvo,
                    a_isk = detay.sisko,
                    a_isk1 = detay.sisko1,
                    a_isk2 = detay.sisko2,
                    a_otv = detay.otvy,
                    a_otvtut = detay.otvt,
                    a_ack = detay.sack,
                    a_perid = detay.per_id,
                    a_sbrm = detay.sabirim,
                    a_did = detay.sdovtur,
                    a_dkur = detay.sdovkur,
                    a_indirim = detay.a_indirim,
                    a_isk3 = detay.sisko3,
                    a_isk4 = detay.sisko4,
                    a_fatfiyat = detay.a_fatfiyat,
                    a_sbrmcrp = detay.sbrmcarp,
                    a_sbrmmik = detay.sbrmmik,
                    a_sbrmfiy = detay.sbrmfiy,
                    a_oivy = detay.oivy,
                    a_gsisko = detay.a_gsisko,
                    a_gsiskt = detay.a_gsiskt,
                    a_asorti_id = detay.a_asorti_id,
                    a_barkod = detay.a_barkod,
                    a_gtip = detay.a_gtip,
                    a_gnsekil = detay.a_gnsekil,
                    a_gndetay = detay.a_gndetay,
                    a_tesyer = detay.a_tesyer,
                    a_gtno = detay.a_gtno,
                    a_kdvtevora = detay.a_kdvtevora,
                    a_proje = detay.proje,
                    a_kdvtevtur = detay.a_kdvtevtur,
                    a_stpj = detay.a_stpj,
                    a_stpjtur = detay.a_stpjtur,
                    a_stpjtut = detay.a_stpjtut,
                    a_kaptur = detay.a_kaptur,
                    a_tastur = detay.a_tastur,
                    a_kargono = detay.a_kargono,
                    a_kapadet = detay.a_kapadet,
                    a_navtut = detay.a_navtut,
                    a_sgtut = detay.a_sgtut,
                    a_netagr = detay.a_netagr,
                    a_brutagr = detay.a_brutagr
                });
            });
            // a_id 0 marks an invoice the server has not stored yet, so it is inserted; any other
            // id is updated.
            if (SFat.a_id == 0)
            {
                // For inserts, the e-document flag is taken from the e-document type selected on
                // the screen.
                faturaModel.ebelgeDetay.ebelge = eBelgeTur?.etur ?? 0;
                // Api gets the page's MessageBox so SendWithQuestion can show the user a question
                // during the insert call.
                Api.MessageBox = MessageBox;
                var result = await Api.SendWithQuestion<int>(EndPoints.InsertFatura, faturaModel);
                // Success needs both HTTP OK and a DURUM equal to the message for
                // NUMARATOR.BASARILI; ICERIK carries the new invoice id.
                if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                {
                    // A successful status with id 0 is reported as not done. The code below then
                    // skips storing the id, so the method returns false.
                    if (result.Response.ICERIK == 0)
                    {
                        Toast?.ShowError(Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
                    }
                    // The new id is stored and the save counts as done only when the server
                    // returned an id and a tab layout exists. Without one, kaydedildi stays false
                    // even though the insert succeeded.
                    TabPageLayout? tabLayout = TabPageManager.GetTabLayout();
                    // The id and invoice type are written back to PageParameters, replacing the
                    // old entries, so the page now refers to the stored invoice.
                    if (tabLayout != null && result.Response.ICERIK != 0)
                    {
                        SFat.a_id = result.Response.ICERIK;
                        PageParameters?.Remove("id");
                        PageParameters?.Remove("tur");
                        PageParameters?.Add("id", result.Response.ICERIK);
                        PageParameters?.Add("tur", SFat.a_tur);
                        kaydedildi = true;
                    }
                }
                else if (result.Response != null && result.Response.ICERIK != 0)
                {
                    SFat.a_id = result.Response.ICERIK;
                    PageParameters?.Remove("id");
                    PageParameters?.Remove("tur");
                    PageParameters?.Add("id", result.Response.ICERIK);
                    PageParameters?.Add("tur", SFat.a_tur);
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
                }
                else
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
            }
            else
            {
                // Update path: the removed lines are sent first by their sira values, together
                // with the invoice id and type, as one ABC payload.
                if (SFatSilinenler.Count > 0)
                {
                    List<int> siraNolar = SFatSilinenler.Select(l => l.sira).ToList();
                    ABC<int, int, List<int>> abc = new ABC<int, int, List<int>>(SFat.a_id, SFat.a_tur, siraNolar);
                    var delResult = Api.Send<int>(EndPoints.DeleteFaturaSatirlari, abc);
                    // A non-OK status or a failing DURUM stops the save before the update is sent.
                    // A deleted count that differs from the requested count only shows a toast.
                    if (delResult.Status == System.Net.HttpStatusCode.OK)
                    {
                        if (delResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                        {
                            var silinenSayisi = delResult.Response.ICERIK;
                            if (silinenSayisi != SFatSilinenler.Count)
                            {
                                Toast?.ShowError(Localizer["faturasatirlarisilinirkenbbirhataolustu"]);
                            }
                        }
                        else
                        {
                            Toast?.ShowError(delResult.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
                            return false;
                        }
                    }
                    else
                    {
                        Toast?.ShowError(delResult.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
                        return false;
                    }
                }
                // The update is sent even when deleting lines removed fewer lines than
                // requested.
                var result = Api.Send<bool>(EndPoints.UpdateFatura, faturaModel);
                if (result.Status == System.Net.HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                    {
                        if (!result.Response.ICERIK)
                        {
                            Toast?.ShowError(Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
                        }
                        else
                        {
                            kaydedildi = true;
                        }
                    }
                    else
                        Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
                }
                else
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
            }
            // After a confirmed save, FaturaKapat gets the document number and MaxId.Adi, then is
            // re-initialised with the stored id and type.
            if (kaydedildi && FaturaKapat != null)
            {
                FaturaKapat.bno = SFat.a_bno;
                FaturaKapat.maxid_adi = MaxId.Adi;
                FaturaKapat?.Init(SFat.a_id, SFat.a_tur);
            }
            // When closing is requested, an open SatisFaturasi page is brought to the front before
            // this page is closed, so focus lands on that page.
            if (kaydedildi && sayfayiKapat)
            {
                var tabPageLayout = TabPageManager.GetTabLayout();
                if(tabPageLayout != null)
                {
                    if(await tabPageLayout.IsOpen<SatisFaturasi>())
                    {
                        await tabPageLayout.OpenPage<SatisFaturasi>();

                    }
                    await tabPageLayout.ClosePage(this, false);
                }
                
            }
            // Re-renders after every path that reaches this point, successful or not; the early
            // returns above skip it.
            await InvokeAsync(StateHasChanged);
            return kaydedildi;
        }

        /// <summary>
        /// tur is sent to PrepFatura as the only query parameter. id selects new (0) or existing
        /// handling after the lists are loaded.
        /// </summary>
        private async Task FaturaHazirlikBilgileriniYukle(int tur, long id)
        {
            var result = Api.Send<FaturaPreperationResponseModel>(EndPoints.PrepFatura, new (string, string)[]
            {
                ("tur", tur.ToString())
            });
            // HTTP OK, a successful DURUM and a non-null ICERIK are all required; otherwise only
            // an error toast is shown and no list is replaced.
            if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && result.Response.ICERIK != null)
            {
                var prepBilgileri = result.Response.ICERIK;
                // Each list and value from the reply replaces the page's current one, including
                // EBelgeList, which FaturaKaydet later uses to resolve the e-document type.
                MaxId = prepBilgileri.max_id;
                Firma = prepBilgileri.firma;
                EBelgeList = prepBilgileri.ebelge_list;
                MuafiyetList = prepBilgileri.muafiyet_list;
                _XsltList = prepBilgileri.xslt_list;
                TevkifatList = prepBilgileri.tevkifat_list;
                EBelgeTeslimSartiList = prepBilgileri.teslim_sarti_list;
                EBelgeTeslimSekliList = prepBilgileri.teslim_sekli_list;
                EBelgeKapTurList = prepBilgileri.kap_tur_list;
                EBelgeTasimaAracTurList = prepBilgileri.tasima_arac_list;
                EBelgeStopajList = prepBilgileri.stopaj_list;
                //XSLT list'e eksik gelenleri tamamlıyoruz
                if (_XsltList.Where(l => l.documentType == "EFATURA").Count() == 0)
                    _XsltList.Add(new XsltPayloadList()
                    {
                        documentType = "EFATURA",
                        isDefault = true,
                        xsltId = "GENERAL",
                        xsltName = "GENERAL"
                    });
                // Same default as above for the EARSIV document type, added only when the server
                // sent none.
                if (_XsltList.Where(l => l.documentType == "EARSIV").Count() == 0)
                    _XsltList.Add(new XsltPayloadList()
                    {
                        documentType = "EARSIV",
                        isDefault = true,
                        xsltId = "GENERAL",
                        xsltName = "GENERAL"
                    });

                
                // The argument is true only for a new invoice (id 0). The page is re-rendered once
                // the lists are in place, before any e-document details are fetched.
                await MukellefSorgula(id == 0);
                await InvokeAsync(StateHasChanged);
                //Belge detayları alınıyor
                if (id != 0)
                {
                    // The request uses SFat.a_id and SFat.a_tur rather than the parameters, so
                    // SFat must already hold the invoice being opened.
                    var ebelgeResult = Api.Send<EBelgeModel>(EndPoints.GetFaturaEBelge, new (string, string)[]
                    {
                        ("id", SFat.a_id.ToString()),
                        ("tur", SFat.a_tur.ToString())
                    });
                    if (ebelgeResult.Status == System.Net.HttpStatusCode.OK && ebelgeResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && ebelgeResult.Response.ICERIK != null)
                    {
                        // The assignment runs through InvokeAsync without being awaited, so the
                        // method can finish before EBelge and the flags are set.
                        _ = InvokeAsync(() =>
                        {
                            EBelge = ebelgeResult.Response.ICERIK;
                            EBelgeDurum = true;
                            // The e-document flag is re-derived from the loaded type list, not
                            // taken from the server. A type whose etur is 1 sets EFaturaDurum
                            // true; any other value, or no matching type (0), sets it false.
                            EBelge.ebelge = EBelgeList.ebelge_tip_list.Where(l => l.id == EBelge.ebelge_tip).FirstOrDefault()?.etur ?? 0;
                            if(EBelge.ebelge == 1)
                            {
                                EFaturaDurum = true;
                            }
                            else
                            {
                                EFaturaDurum = false;
                            }
                            StateHasChanged();
                        });
                    }
                    else
                    {
                        // When the e-document details cannot be loaded, MukellefSorgula(true) is
                        // queued instead, the same call made for a new invoice; its task is not
                        // awaited.
                        _ = InvokeAsync(() => { MukellefSorgula(true); });
                    }
                }
            }
            else
                Toast?.ShowError(Localizer["faturaturbilgisineerisilemedi"]);
        }
    }
}
