/*
 * Loads the lookup data a purchase invoice form needs and saves the invoice back to the server.
 * OnBaslik requests the lists for the invoice kind in tur and fills the page's lists. It then runs
 * MukellefSorgula and, for an existing record, loads the record's stored e-document details.
 * BelgeKaydet commits pending grid edits and drops rows without a stock id. It then copies AFat's
 * header fields and each detail row into a FaturaModel and inserts it when AFat.a_id is 0, or
 * deletes removed rows and then updates it otherwise. After a successful save it can close this
 * tab.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.Extensions.Localization;
using System.Collections.Concurrent;
using System.Net;
using DevExpress.Blazor.Popup;

using DevExpress.Xpo;

namespace Client.Pages.SatinAlma.Fatura;

public partial class AlisFaturasiKayit : ComponentBase, ITabLayoutPage, IDisposable
{
    private async Task OnBaslik()
    {
        // Api.Send hands back its result directly here without await, so the reply is read on the
        // next line.
        var result = Api.Send<FaturaPreperationResponseModel>(EndPoints.PrepFatura, ("tur", tur.ToString()));

        // Success needs three things: an OK status, a DURUM equal to the INFORMING message, and a
        // non-null ICERIK. Any other reply shows an error and returns before the taxpayer query or
        // e-document load runs.
        if ((result.Status == HttpStatusCode.OK) && (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.INFORMING)) && result.Response?.ICERIK is not null)
        {
            var response = result.Response.ICERIK;

            MaxId = response.max_id;
            Firma = response.firma;

            EBelgeList = response.ebelge_list;
            MuafiyetList = response.muafiyet_list;
            _XsltList = response.xslt_list;

            TevkifatList = response.tevkifat_list;

            EBelgeTeslimSartiList = response.teslim_sarti_list;
            EBelgeTeslimSekliList = response.teslim_sekli_list;
            EBelgeKapTurList = response.kap_tur_list;
            EBelgeTasimaAracTurList = response.tasima_arac_list;
            EBelgeStopajList = response.stopaj_list;

            // When the server sent no XSLT template for EFATURA, a default entry named GENERAL is
            // added. The next line does the same for EARSIV, so both document types end up with at
            // least one default choice.
            if (_XsltList.Where(l => l.documentType == "EFATURA").Count() == 0) _XsltList.Add(new XsltPayloadList { documentType = "EFATURA", isDefault = true, xsltId = "GENERAL", xsltName = "GENERAL" });
            if (_XsltList.Where(l => l.documentType == "EARSIV").Count() == 0) _XsltList.Add(new XsltPayloadList { documentType = "EARSIV", isDefault = true, xsltId = "GENERAL", xsltName = "GENERAL" });
        }
        else
        {
            Toast?.ShowError(Localizer["faturaturbilgisineerisilemedi"]);
            return;
        }

        await MukellefSorgula(id == 0);

        await InvokeAsync(StateHasChanged);

        if (id != 0)
        {
            // For an existing invoice this reads the stored e-document by AFat's id and type, so
            // AFat must already hold the loaded record at this point.
            var ebelgeResult = Api.Send<EBelgeModel>(EndPoints.GetFaturaEBelge, ("id", AFat.a_id.ToString()), ("tur", AFat.a_tur.ToString()));

            if (ebelgeResult.Status == HttpStatusCode.OK && ebelgeResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.INFORMING) && ebelgeResult.Response.ICERIK is not null)
            {
                _ = InvokeAsync(() =>
                {
                    EBelge = ebelgeResult.Response.ICERIK;
                    EBelgeDurum = true;
                    // The saved e-document type is kept only if it appears in ebelge_tip_list, and
                    // an unknown type becomes 0. For example, a stored type missing from the list
                    // yields 0, and the next line then sets EFaturaDurum to false.
                    EBelge.ebelge = EBelgeList.ebelge_tip_list.Where(x => x.etur == EBelge.ebelge).FirstOrDefault()?.etur ?? 0; // E-Fatura - E-Arşiv
                    if (EBelge.ebelge == (int)EBelgeTur.EFATURA) EFaturaDurum = true;
                    else EFaturaDurum = false;
                    StateHasChanged();
                });
            }
            else
            {
                _ = InvokeAsync(() => { MukellefSorgula(true); });
            }
        }
    }

    /// <summary>
    /// Returns true only when the insert or update succeeded. When sayfayiKapat is true, a
    /// successful save also closes this tab.
    /// </summary>
    private async Task<bool> BelgeKaydet(bool sayfayiKapat)
    {
        // Commits a row still open in the grid editor, so its values are in FaturaDetDataSource
        // before the list is filtered and copied.
        if (FaturaGrid.IsEditingNewRow() || FaturaGrid.IsEditing()) await FaturaGrid.SaveChangesAsync();

        FaturaSiraDuzelt();

        // Rows with a null stock id are removed from the data source itself, not just left out of
        // the payload.
        FaturaDetDataSource = FaturaDetDataSource.Where(x => x.sid != null).ToList();

        bool basarili = false;

        // With no rows left, nothing is sent to the server.
        if (FaturaDetDataSource.Count == 0)
        {
            Toast?.ShowError(Localizer["satirlariolmayanbelgeguncellenemez"]);

            return false;
        }

        // A confirmed document whose grand total is zero needs the user's explicit consent, and
        // dismissing the question cancels the save.
        if (BelgeOnay && geneltoplam == 0)
        {
            var responseResult = await MessageBox?.ShowQuestion(Localizer["tutarisifirolanbelgeyionaylamakistiyormusunuz"], "Soru")!;

            if (responseResult == DialogResult.Dismiss) return false;
        }

        var faturaModel = new FaturaModel();

        faturaModel.onaylı = BelgeOnay;

        // The header is copied field by field from AFat. The supplier id comes from AFatCari, the
        // withholding type comes from Tevkifat, and null special codes are sent as 0.
        faturaModel.faturaBaslik = new FaturaMasterModel()
        {
            a_tur = AFat.a_tur,
            a_id = AFat.a_id,
            a_kod = AFat.a_kod,
            a_bno = AFat.a_bno,
            a_ack = AFat.a_ack,
            a_tarih = AFat.a_tarih,
            a_irsaliye = AFat.a_irsaliye,
            a_irsaliyetar = AFat.a_irsaliyetar,
            a_vadetarihi = AFat.a_vadetarihi,
            a_cari_id = AFatCari.id,
            a_ambar_id = AFat.a_ambar_id,
            a_oplan_id = AFat.a_oplan_id,
            a_giskonto = AFat.a_giskonto,
            a_bloke = AFat.a_bloke,
            a_ciktur = AFat.a_ciktur,
            a_fcari = AFat.a_fcari,
            a_fadres1 = AFat.a_fadres1,
            a_fadres2 = AFat.a_fadres2,
            a_fvno = AFat.a_fvno,
            a_fvda = AFat.a_fvda,
            a_ka = AFat.a_ka,
            a_personel = AFat.a_personel,
            a_fattur = AFat.a_fattur,
            a_katur = AFat.a_katur,
            a_kayer = AFat.a_kayer,
            a_taksay = AFat.a_taksay,
            a_komtut = AFat.a_komtut,
            a_dkatur = AFat.a_dkatur,
            a_dkayer = AFat.a_dkayer,
            a_dtaksay = AFat.a_dtaksay,
            a_kdvtevora = AFat.a_kdvtevora,
            a_yer = AFat.a_yer,
            a_yerid = AFat.a_yerid,
            a_yertur = AFat.a_yertur,
            a_adresid = AFat.a_adresid,
            a_sipno = AFat.a_sipno,
            a_did = AFat.a_did,
            a_dkur = AFat.a_dkur,
            a_sube_id = AFat.a_sube_id,
            a_var_id = AFat.a_var_id,
            a_fl_id = AFat.a_fl_id,
            a_yurtdisi = AFat.a_yurtdisi,
            ozelkod1 = AFat.ozelkod1 ?? 0,
            ozelkod2 = AFat.ozelkod2 ?? 0,
            ozelkod3 = AFat.ozelkod3 ?? 0,
            ozelkod4 = AFat.ozelkod4 ?? 0,
            a_ekverora = AFat.a_ekverora,
            a_femail = AFat.a_femail,
            a_ftel = AFat.a_ftel,
            a_proje = AFat.a_proje,
            a_filce = AFat.a_filce,
            a_fsehir = AFat.a_fsehir,
            a_fpkod = AFat.a_fpkod,
            a_tevtur = Tevkifat.id,
            a_ithihr = AFat.a_ithihr,
            a_sevkbilgi = AFat.a_sevkbilgi
        };

        faturaModel.ebelgeDetay = EBelge;

        faturaModel.numarator_id = NumSablon;

        // Each remaining row becomes one FaturaDetayModel in list order. Field names differ
        // between the grid row and the API model; for example, smik becomes a_mik and sbrmfiy
        // becomes a_brmfiy.
        FaturaDetDataSource.ForEach(detay =>
        {
            faturaModel.faturaDetay.Add(new FaturaDetayModel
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

                a_sgtut = detay.a_sgtut,
                a_netagr = detay.a_netagr,
                a_brutagr = detay.a_brutagr,
            });
        });

        // An a_id of 0 marks an invoice not yet stored, which takes the insert path. Any other
        // value takes the update path.
        if (AFat.a_id == 0)
        {
            // A new invoice is always sent with the e-document type set to EFATURA, overwriting
            // whatever ebelgeDetay held.
            faturaModel.ebelgeDetay!.ebelge = (int)EBelgeTur.EFATURA;

            // SendWithQuestion is given the page's MessageBox first. It is the only server call in
            // this method that is awaited.
            Api.MessageBox = MessageBox;

            var result = await Api.SendWithQuestion<int>(EndPoints.InsertFatura, faturaModel);

            if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.INFORMING))
            {
                // A successful reply whose new id is 0 is still treated as a failure.
                if (result.Response.ICERIK == 0)
                {
                    Toast?.ShowError(Localizer["isleminizgerceklestirilemedilutfentekrardeneyiniz"]);

                    return false;
                }

                // The new id is written to AFat and to PageParameters, replacing id and tur, only
                // when a tab layout exists. Without one, basarili stays false even though the
                // insert returned an id.
                var tabLayout = TabPageManager.GetTabLayout();

                if (tabLayout is not null)
                {
                    AFat.a_id = result.Response.ICERIK;

                    PageParameters?.Remove("id");
                    PageParameters?.Remove("tur");

                    PageParameters?.Add("id", result.Response.ICERIK);
                    PageParameters?.Add("tur", AFat.a_tur);

                    basarili = true;
                }
            }
            else if (result.Response is not null && result.Response.ICERIK != 0)
            {
                // A failed reply that still carries a nonzero id stores that id on AFat. A later
                // save then takes the update path instead of inserting again, while the server's
                // message is still shown.
                AFat.a_id = result.Response.ICERIK;
                Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
            }
            else
            {
                Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
            }
        }
        else
        {
            // Rows removed in the grid are deleted by their sira values before the update is sent.
            if (AFatSilinenler.Count > 0)
            {
                var silinenler = AFatSilinenler.Select(l => l.sira).ToList();

                listeParametre<int, int, List<int>> model = new listeParametre<int, int, List<int>>(AFat.a_id, AFat.a_tur, silinenler);

                var resultSil = Api.Send<int>(EndPoints.DeleteFaturaSatirlari, model);

                if (resultSil.Status == HttpStatusCode.OK)
                {
                    if (resultSil.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.INFORMING))
                    {
                        var response = resultSil.Response.ICERIK;

                        // The deletion is judged by comparing the returned count with the number
                        // of rows requested. A mismatch only shows an error and does not stop the
                        // update below.
                        if (response != AFatSilinenler.Count)
                        {
                            Toast?.ShowError(Localizer["faturasatirlarisilinirkenhataolustu"]);
                        }
                    }
                }
                else
                {
                    Toast?.ShowError(Localizer["faturasatirlarisilinirkenhataolustu"]);
                }
            }

            // The update is sent even when the row deletion above reported an error.
            var result = Api.Send<bool>(EndPoints.UpdateFatura, faturaModel);

            if ((result.Status == HttpStatusCode.OK) && (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.INFORMING)))
            {
                // An INFORMING reply with ICERIK false counts as a failed update.
                if (result.Response.ICERIK == false)
                {
                    Toast?.ShowError(Localizer["isleminizgerceklestirilemedilutfentekrardeneyiniz"]);
                }
                else
                {
                    basarili = true;
                }
            }
            else
            {
                Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
            }
        }

        // The tab closes only after a successful save, and only when the caller asked for it.
        if (basarili && sayfayiKapat)
        {
            var tabLayout = TabPageManager.GetTabLayout();

            if (tabLayout is not null)
            {
                // When the AlisFaturası tab is already open, OpenPage is called for it before this
                // tab is closed with ClosePage.
                if (await tabLayout.IsOpen<AlisFaturası>())
                {
                    await tabLayout.OpenPage<AlisFaturası>();
                }

                await tabLayout.ClosePage(this, false);
            }
        }

        // The view is refreshed on every path that reaches here, whether the save succeeded or
        // failed.
        await InvokeAsync(StateHasChanged);

        return basarili;
    }
}
