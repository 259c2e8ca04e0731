/*
 * Saves the offer being edited to the API. It first commits any open grid edit, drops detail rows
 * without an sid, and asks for confirmation when an approved document totals zero. It then copies
 * the header and each remaining row into a TeklifModel. A zero a_id sends an insert and any other
 * value sends an update. A successful insert writes the returned id back to Teklif.a_id and the
 * page parameters, so a later save from the same page takes the update path. The method returns
 * true only when the API reports success with a usable result.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using System.Net;

namespace Client.Pages.SatisDagitim.Teklifler;

public partial class VerilenTeklifYeni : ITabLayoutPage
{
    /// <summary>
    /// Belge Eklenir.
    /// </summary>
    /// <param name="ekraniKapat">Kayıt sonrası ekran kapatılsın mı</param>
    public async Task<bool> TeklifKaydet(bool ekraniKapat)
    {
        // A row still being added or edited in the grid must be committed first, otherwise its
        // values would be missing from TeklifDetDataSource and would not be saved.
        if (TeklifGrid.IsEditingNewRow() || TeklifGrid.IsEditing())
        {
            await TeklifGrid.SaveChangesAsync();
        }

        // This runs before the sid filter below, so it still sees every row, including those that
        // are about to be dropped.
        TeklifSiraDuzelt();
        // The list is replaced rather than copied, so the page's own data source also loses rows
        // whose sid is null. For example, three rows with one null sid leave two rows, both here
        // and in the payload.
        TeklifDetDataSource = TeklifDetDataSource
        .Where(x => x.sid != null)
        .ToList();

        // With no rows left the API is never called and the method returns false.
        if (TeklifDetDataSource.Count == 0)
        {
            Toast?.ShowError(Localizer["satirlariolmayanbelgeeklenemez"]);
            return false;
        }

        // Only an approved document with a zero grand total asks for confirmation. Answering No
        // aborts the save, and any other answer continues.
        if (BelgeOnay && geneltoplam == 0)
        {
            var result = await MessageBox?.ShowQuestion(Localizer["tutari0olanbelgeyonaylamakistiyorumusunuz"], "Soru")!;
            if (result == DialogResult.No)
            {
                return false;
            }
        }

        // onaylı and numarator_id come from the page's BelgeOnay and NumSablon rather than from
        // Teklif. Every other header field is copied one to one, except the customer id.
        var teklif = new TeklifModel()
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
                a_cari_id = TeklifCari.id,//Api de kontrol ederken cari.id bakar ama Fatura başlığında a_cari.id diye kullanılıyor.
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

        // Each remaining row becomes one detail entry, in list order. The row's sid is sent as the
        // detail's a_id.
        TeklifDetDataSource.ForEach(x =>
        {
            teklif.teklifBaslik.detaylar.Add(new TeklifDetayModel
            {
                a_id = x.sid,
                a_miktar = x.a_miktar,
                a_ack = x.a_ack,
                a_chk = x.a_chk,
                a_did = x.a_did,
                a_dkur = x.a_dkur,
                a_dtut = x.a_dtut,
                a_dvade = x.a_dvade,
                a_fatmik = x.a_fatmik,
                a_fiytop = x.a_fiytop,
                a_has = x.a_has,
                a_iade = x.a_iade,
                a_iskyuz = x.a_iskyuz,
                a_kdvtevkod = x.a_kdvtevkod,
                a_kdvtev = x.a_kdvtev,
                a_kdvtevtut = x.a_kdvtevtut,
                a_kdvyuz = x.a_kdvyuz,
                a_olcu = x.a_olcu,
                a_prec = x.a_prec,
                a_tartip = x.a_tartip,
                a_tarih = x.a_tarih,
                a_toplam = x.a_toplam,
                a_tuttop = x.a_tuttop,
                a_tuttur = x.a_tuttur,
                ozelkod1 = x.ozelkod1,
                ozelkod2 = x.ozelkod2,
                ozelkod3 = x.ozelkod3,
                ozelkod4 = x.ozelkod4,
                ozelkod5 = x.ozelkod5,
                ozelkod6 = x.ozelkod6,
                ozelkod7 = x.ozelkod7,
                ozelkod8 = x.ozelkod8
            });
        });

        // An a_id of zero means the offer has not been stored yet, so it is inserted. Any other
        // value updates the existing record.
        if (Teklif.a_id == 0)
        {
            // Success needs both HTTP 200 and a DURUM equal to the OK status message. ICERIK
            // carries the new record's id.
            var addResult = Api.Send<int>(EndPoints.InsertTeklif, teklif);
            if (addResult.Status == HttpStatusCode.OK && addResult.Response?.DURUM == EnumsHelper.GetMessage(ResultStatu.OK))
            {
                // A zero id is treated as a failure even though the call itself reported OK.
                if (addResult.Response.ICERIK == 0)
                {
                    Toast?.ShowError(Localizer["isleminizgerceklestirilemedilutfentekrardeneyiniz"]);
                    return false;
                }
                // The new id is stored here so that a second save on this page sends an update
                // instead of inserting a duplicate.
                Teklif.a_id = addResult.Response.ICERIK;
                // Old entries are removed before adding, so the parameters hold only the new id
                // and type.
                PageParameters?.Remove("id");
                PageParameters?.Remove("tur");
                PageParameters?.Add("id", addResult.Response.ICERIK);
                PageParameters?.Add("tur", Teklif.a_tur);

                if (ekraniKapat)
                {
                    // If no tab layout is found, nothing is closed, but the save still counts as
                    // successful.
                    var tabLayout = TabPageManager.GetTabLayout();
                    if (tabLayout != null)
                    {
                        // The list tab is only brought forward when it is already open; it is
                        // never opened here.
                        var isOpenToTeklifHareketListesiPage = await tabLayout.IsOpen<VerilenTeklifler>();
                        if (isOpenToTeklifHareketListesiPage)
                        {
                            await tabLayout.OpenPage<VerilenTeklifler>();
                        }

                        await tabLayout.ClosePage(this, false);
                    }
                }
                else
                    Teklif.a_id = addResult.Response.ICERIK;
                // Reached after any successful insert, whether or not the tab was closed.
                return true;
            }
            else
                Toast?.ShowError(addResult.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonradeneyiniz"]);
        }
        else
        {
            // For an update, ICERIK is a flag. A false value means the server did not apply the
            // change, even though the call succeeded.
            var result = Api.Send<bool>(EndPoints.UpdateTeklif, teklif);
            if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(ResultStatu.OK))
            {
                if (!result.Response.ICERIK)
                {
                    Toast?.ShowError(Localizer["isleminizgerceklestirilemedilutfentekrardeneniyiniz"]);
                    return false;
                }
                else
                {
                    // Closing follows the same steps as after an insert: bring forward the open
                    // list tab, then close this one.
                    if (ekraniKapat)
                    {
                        var tabLayout = TabPageManager.GetTabLayout();
                        if (tabLayout != null)
                        {
                            var isOpenToTeklifHareketListesiPage = await tabLayout.IsOpen<VerilenTeklifler>();
                            if (isOpenToTeklifHareketListesiPage)
                            {
                                await tabLayout.OpenPage<VerilenTeklifler>();
                            }

                            await tabLayout.ClosePage(this, false);
                        }
                    }
                }
                // Returned on a successful update whether or not the tab was closed.
                return true;
            }
            else
                Toast?.ShowError(result.Response?.MESAJ ?? Localizer["bihatailekarsilastimlutfentekrardeneniyiniz"]);
        }

        // Reached only after a failed insert or update call, once the error toast has been shown.
        return false;
    }
}
