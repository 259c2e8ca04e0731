/*
 * Validates, saves and approves a purchase invoice held in AFat, whose lines are in
 * FaturaDetDataSource. BelgeDogrula and LocalBelgeDogrula return a (code, message) pair: 0 is a
 * blocking error, 2 is a warning the user may confirm, and 1 means every check passed. Callers
 * keep a list of confirmed warning texts and re-run the check until it returns 0 or 1, so each
 * warning is asked at most once per run. FaturaOnayIslem uses BelgeDogrula before it sends
 * approval to the server, while FaturaKaydet runs its own checks, treats every warning as blocking
 * and then hands off to BelgeKaydet. BelgeNoGetir fetches document numbers in the background, and
 * GenelIskontoUygula spreads one general discount over every line.
 */
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.BaseBussinesModels;
using QUAVINEXModels.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Localization;
using System.Net;
using System.Text.Json;
using static QUAVINEXModels.Enums.FrmGenelIslemTur;

namespace Client.Pages.SatinAlma.Fatura
{
    public partial class AlisFaturasiKayit : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region CrudFonksiyonlari

        /// <summary>
        /// Runs the checks in a fixed order and returns at the first failure, so later checks run
        /// only once earlier ones pass or are confirmed. A warning is skipped only when its exact
        /// text is already in onaylanmisHatalar, so each message must be built the same way on
        /// every run. It also calls DepoGuncelle, which can show its own dialog and rewrite line
        /// depots.
        /// </summary>
        protected virtual async Task<(int, string)> BelgeDogrula(List<string> onaylanmisHatalar)
        {
            // The accounting period bounds used below come from the user form on the custom auth
            // provider.
            UserFrmModel userForm = ((CustomAuthStateProvider)authProvider).UserFrm;

            if (AFat.a_kod == null || AFat.a_kod.Trim().Length == 0) return (0, Localizer["islemnumarasieksik"]);
            if (AFat.a_bno == null || AFat.a_bno.Trim().Length == 0) return (0, Localizer["belgenumarasieksik"]);
            if (FaturaDetDataSource.Count == 0) return (0, Localizer["faturasatirlarieksik"]);
            if (FaturaDetDataSource.Where(l => l.smik == 0).Any()) return (0, Localizer["evraktamiktariolmayanurunlervar"]);

            //*********Zorunlu Alan Kontrolleri***********
            if (parametreler.GetFaturaSubeSecimi() == 1 && (AFat.a_sube_id == null || AFatSube.kod == null)) return (0, Localizer["subesecimizorunludur"]);
            if (AFatCari.kod == null || AFatCari.kod.Trim().Length == 0) return (0, Localizer["carihesapkoduhatali"]);
            if (AFatAmbar.kod == null || AFatAmbar.kod.Trim().Length == 0) return (0, Localizer["depokoduhatali"]);

            DateTime Ilk = userForm.Peryot_Btar;
            // a_tarih is nullable, so the difference is nullable too; when there is no date, the
            // current time is compared with the period start instead. A document date one day
            // before Peryot_Btar gives TotalDays of -1 and is rejected.
            TimeSpan fark = AFat.a_tarih - Ilk ?? DateTime.Now - userForm.Peryot_Btar;

            if (fark.TotalDays < 0) return (0, Localizer["kayitmalidonemdisinda(kucuk)"]);

            // Peryot_Star serves as the upper bound: any positive difference, even part of a day,
            // rejects the document.
            fark = AFat.a_tarih - userForm.Peryot_Star ?? DateTime.Now - userForm.Peryot_Star;
            if (fark.TotalDays > 0) return (0, Localizer["kayitmalidonemdisinda(buyuk)"]);


            //**************Kilitli Tarih Kontrolü*************
            if (MaxId.evrak_kesin.tarih!=null)
            {
                // When a lock date is set, a document dated before it is blocked; a document dated
                // exactly on the lock date passes, because Compare returns 0.
                DateTime KilitliTarih = (DateTime)MaxId.evrak_kesin.tarih;
                if (DateTime.Compare(KilitliTarih, (DateTime)(AFat.a_tarih)) > 0) return (0, $"{Localizer["belgeislemi"]} {KilitliTarih.ToShortDateString()} {Localizer["tarihindenoncekiislemlericinkilitlidir"]}");
            }


            //**********Kullanıcı Onaylarının Kontrolü**********

            #region Alanlar
            string onay;

            // When this parameter is 1, any line with a zero unit price raises a warning the user
            // can confirm.
            if (parametreler.GetSatisFaturasiBirimFiyat0Kontrolu() == 1)
            {
                if (FaturaDetDataSource.Where(l => l.sbrmfiy == 0).Any())
                {
                    onay = Localizer["birimfiyatisifirolanurunlervar"] + " <br> " + Localizer["devamedilsinmi"];

                    if (!onaylanmisHatalar.Contains(onay)) return (2, onay);
                }
            }
            // A zero grand total is a warning the user can confirm, not a blocking error.
            if (geneltoplam == 0)
            {
                onay = Localizer["tutarisifirolanelgeyionaylamakistiyormusunuz"];

                if (!onaylanmisHatalar.Contains(onay)) return (2, onay);
            }

            //**********Ürünlerin Alış Fiyatlarını Kontrolleri***********
            List<DepoMiktarRequestModel> stokDepoRequestModel = FaturaDetDataSource.Where(l => l.sstur != "5" && l.sstur != "6" && l.sstur != "7").Select(l => new DepoMiktarRequestModel { stokId = l.sid ?? 0, depoId = l.a_ambar_id ?? 0 }).ToList();
            // Lines with sstur 5, 6 or 7 are left out of this stock query, and a null stock or
            // depot id is sent as 0.
            RequestResultModel<List<StokMiktarModel>?> stokMiktarResponse = Api.Send<List<StokMiktarModel>?>(EndPoints.GetStokDepoMiktarList, stokDepoRequestModel);
            // The price check runs only on an OK status with a success DURUM; any other reply
            // skips it without a message.
            if (stokMiktarResponse.Status == HttpStatusCode.OK && stokMiktarResponse.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.ISLEMBASARILI) )
            {
                foreach (var item in FaturaDetDataSource)
                {
                    // A stock record matches a line by stock id and by its id being equal to the
                    // line's depot id.
                    StokMiktarModel? stok = stokMiktarResponse.Response.ICERIK?.Where(l => l.stokId == item.sid && l.id == item.a_ambar_id).FirstOrDefault();
                    if (stok != null)
                    {
                        // A unit price above the stock's satis_fiyati raises a warning. The
                        // message carries the row number, so each such row needs its own
                        // confirmation, one per re-run.
                        if (item.sbrmfiy > stok.satis_fiyati)
                        {
                            //Birim fiyat asında alış yapılan ürünlerin konrolü eklenmiştir
                            onay = $"S{Localizer["stokalisfiyatindabuyukdegertespitedildidevametmekistiyormusunuz"]} <br>{Localizer["satirno"]}: {item.sira}";
                            if (!onaylanmisHatalar.Contains(onay)) return (2, onay);
                        }                         
                    }
                }


            }
            #endregion

            //***********Ambar Uyuşmazlığı Kontrolü***************
            await DepoGuncelle();


            //***********Kredili alışveriş Modül Uyuşmazlığı Kontrolü***************
            if (AFat.a_cari_id != AFatCari.id)
            {
                // Runs only when the selected account differs from the one stored on the invoice.
                // A success DURUM here means installment records exist, which blocks the change of
                // account.
                RequestResultModel<CariTaksitModel>? cariTaksitResult = Api.Send<CariTaksitModel>(EndPoints.CariTaksitGet, ("tur", AFat.a_tur.ToString()), ("id", AFat.a_id.ToString()));
                if (cariTaksitResult.Status == HttpStatusCode.OK)
                {
                    if (cariTaksitResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.ISLEMBASARILI))
                    {
                        return (0, Localizer["kredilisatishareketleriolanfiscarisidegistirilemez"]);
                    }
                }

                // Likewise, a success DURUM here means closing records are linked to the invoice,
                // which also blocks the change of account.
                RequestResultModel<CariTaksitModel>? fisKapatResult = Api.Send<CariTaksitModel>(EndPoints.FaturaKapatGet, ("ftur", AFat.a_tur.ToString()), ("fid", AFat.a_id.ToString()));
                if (fisKapatResult.Status == HttpStatusCode.OK)
                {
                    if (fisKapatResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.ISLEMBASARILI))
                    {
                        return (0, Localizer["faturayabaglikapatmahareketlerivarfiscarisidegistirilemez"]);
                    }
                }
            }

            //***********Minimum Seviye Kontrolü****************
            List<DepoMiktarRequestModel> depoMiktarRequestModel1 = FaturaDetDataSource.Select(l => new DepoMiktarRequestModel { stokId = l.sid ?? 0, depoId = l.a_ambar_id ?? 0 }).ToList();
            // This second stock query covers every line, including the sstur 5, 6 and 7 lines left
            // out of the price check.
            RequestResultModel<List<StokMiktarModel>?> stokMiktarResult1 = Api.Send<List<StokMiktarModel>?>(EndPoints.GetStokDepoMiktarList, depoMiktarRequestModel1);
            if (stokMiktarResult1.Status == HttpStatusCode.OK)
            {
                if (stokMiktarResult1.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.ISLEMBASARILI))
                {
                    string stoklot = "";
                    foreach (var item in FaturaDetDataSource)
                    {
                        StokMiktarModel? stok = stokMiktarResult1.Response.ICERIK?.Where(l => l.stokId == item.sid && l.id == item.a_ambar_id).FirstOrDefault();

                        // MMSEV is recomputed on every line for each run. Lines with no stock
                        // record or with min_stok 0 are cleared.
                        if (stok == null) item.MMSEV = 0;
                        else
                        {
                            if (stok.min_stok == 0) item.MMSEV = 0;
                            else {
                                // Flags the line when the remaining stock minus the line quantity
                                // is at or under the minimum. For example, kalan 10, smik 4 and
                                // min_stok 6 give 6, which is not above 6, so MMSEV becomes 1.
                                double miktar = stok.kalan;
                                miktar = miktar - item.smik;
                                if (miktar <= stok.min_stok) item.MMSEV = 1;
                                else item.MMSEV = 0;
                            }
                        }

                        // A lot-tracked line (a_selo set, not 0) must have a lot quantity equal to
                        // its line quantity.
                        if ((item.a_selo ?? 0) != 0 && item.stokparti_cikan != item.smik)
                        {
                            // Collects every lot mismatch so the error lists all affected codes at
                            // once instead of stopping at the first.
                            stoklot += $"Kod: {item.skod}, lot adeti: {item.stokparti_cikan}<br>";
                        }
                    }

                    // A lot mismatch is a blocking error and is checked before the minimum-level
                    // warning, so that warning is never shown while a mismatch remains.
                    if (stoklot.Length > 0) return (0, $"{Localizer["lotuyumsuzlugu"]}<br>" + stoklot);
                    // One confirmation covers all flagged lines, because the message does not name
                    // any line.
                    if (FaturaDetDataSource.Where(l => l.MMSEV == 1).Any())    //SEV Kontrolü yapılıyor.
                    {

                        
                        onay = $"{Localizer["minimumseviyealtinadusenstoklarvar"]}<br>{Localizer["devametmekistiyormusunuz"]}";
                        if (!onaylanmisHatalar.Contains(onay)) return (2, onay);
                    }
                }
            }



            // Reached only after every blocking check passed and every warning raised was found in
            // the confirmed list.
            return (1, "");
        }

        /// <summary>
        /// A lighter version of BelgeDogrula. It makes no server calls and does not call
        /// DepoGuncelle, and it checks the accounting period only when GetMaliDonemKontrolu is 1.
        /// Some of its message keys differ from BelgeDogrula's, so confirmations collected by one
        /// method are not recognized by the other.
        /// </summary>
        protected virtual async Task<(int, string)> LocalBelgeDogrula(List<string> onaylanmisHatalar)
        {
            UserFrmModel userForm = ((CustomAuthStateProvider)authProvider).UserFrm;

            if (AFat.a_kod == null || AFat.a_kod.Trim().Length == 0) return (0, Localizer["islemnumarasieksik"]);
            if (AFat.a_bno == null || AFat.a_bno.Trim().Length == 0) return (0, Localizer["belgenumarasieksik"]);
            if (FaturaDetDataSource.Count == 0) return (0, Localizer["faturasatirlarieksik"]);
            if (FaturaDetDataSource.Where(l => l.smik == 0).Any()) return (0, Localizer["evraktamiktariolmayanurunlervar"]);

            //*********Zorunlu Alan Kontrolleri***********
            if (parametreler.GetFaturaSubeSecimi() == 1 && (AFat.a_sube_id == null || AFatSube.kod == null)) return (0, Localizer["subesecimizorunludur"]);
            if (AFatCari.kod == null || AFatCari.kod.Trim().Length == 0) return (0, Localizer["carihesapkoduhatali"]);
            if (AFatAmbar.kod == null || AFatAmbar.kod.Trim().Length == 0) return (0, Localizer["depokoduhatali"]);

            if (parametreler.GetMaliDonemKontrolu() == 1)
            {
                DateTime Ilk = userForm.Peryot_Btar;
                
                TimeSpan fark = AFat.a_tarih - Ilk ?? DateTime.Now - userForm.Peryot_Btar;

                if (fark.TotalDays < 0) return (0, Localizer["kayitmalidonemindisinda(kucuk)"]);

                fark = AFat.a_tarih - userForm.Peryot_Star ?? DateTime.Now - userForm.Peryot_Star;
                // Same bound logic as in BelgeDogrula: a positive difference from Peryot_Star
                // means the date falls after the period.
                if (fark.TotalDays > 0) return (0, Localizer["kayitalidonemindisnda(buyuk)"]);
            }
            //**************Kilitli Tarih Kontrolü*************
            if (MaxId.evrak_kesin.tarih != null)
            {
                DateTime KilitliTarih = (DateTime)MaxId.evrak_kesin.tarih;
                if (DateTime.Compare(KilitliTarih, (DateTime)(AFat.a_tarih)) > 0) return (0, $"{Localizer["belgeislemi"]} {KilitliTarih.ToShortDateString()} {Localizer["tarihindenoncekiislemlericinkilitlidir"]}");
            }
            //**********Kullanıcı Onaylarının Kontrolü**********

            #region Alanlar
            string onay;

            if (parametreler.GetSatisFaturasiBirimFiyat0Kontrolu() == 1)
            {
                if (FaturaDetDataSource.Where(l => l.sbrmfiy == 0).Any())
                {
                    // Confirmation depends on this exact formatted text, so it must stay identical
                    // on every call within one loop.
                    onay = $"{Localizer["birimfiyatisifirolanurunlervardir"]}<br>{Localizer["devamedilsinmi"]}";

                    if (!onaylanmisHatalar.Contains(onay)) return (2, onay);
                }
            }
            if (geneltoplam == 0)
            {
                onay = Localizer["tutarisifirolanbelgeyionaylamakistiyormusunuz"];
                if (!onaylanmisHatalar.Contains(onay)) return (2, onay);
            }
            #endregion

            return (1, "");
        }

        /// <summary>
        /// Drives LocalBelgeDogrula until it passes, fails or the user declines. It returns true
        /// only on a code of 1. A code of 0 shows the message as an error toast and returns false,
        /// and any answer other than Yes to a warning also returns false.
        /// </summary>
        protected virtual async Task<bool> LocalBelgeDogrulaDongusu()
        {
            // A new list on each call means warnings confirmed in earlier calls are asked again.
            List<string> onaylanmisHatalar = new List<string>();
            bool sonuc = false;

            while (true)
            {
                (int, string) res = await LocalBelgeDogrula(onaylanmisHatalar);
                if (res.Item1 == 1)
                {
                    sonuc = true;

                    break;
                }
                else if (res.Item1 == 2)
                {
                    // On Yes the message is recorded and the loop re-runs the whole check, which
                    // then moves on to the next warning.
                    var result = await MessageBox?.ShowQuestion(res.Item2, "Soru");
                    if (result != DialogResult.Yes)
                        break;
                    else
                        onaylanmisHatalar.Add(res.Item2);
                }
                else { Toast?.ShowError(res.Item2); break; }
            }
            return sonuc;
        }
        /// <summary>
        /// Compares each line's depot with the invoice depot and, if any differs, asks whether
        /// every line should take the invoice depot. Lines whose depot id is 0 do not count as
        /// differing, yet on Yes they are overwritten too.
        /// </summary>
        protected virtual async Task DepoGuncelle()
        {

            bool hasFarkliDepo = false;


            foreach (var item in FaturaDetDataSource)
            {
                // A null depot id is not equal to 0, so such a line goes on to the comparison with
                // the invoice depot.
                if (item.a_ambar_id != 0)
                {
                    if (item.a_ambar_id != AFatAmbar.id)
                        hasFarkliDepo = true;
                }
            }
            if (hasFarkliDepo)
            {
                var result = await MessageBox?.ShowQuestion($"{Localizer["fisdeposuilesatirdeposuarasindafarkliliklarvar"]}<br>{Localizer["satirdepolariguncellensinmi"]}", "Soru");
                // Any answer other than Yes leaves the lines as they are, so BelgeDogrula will ask
                // again on its next run.
                if (result == DialogResult.Yes)
                {
                    foreach (var item in FaturaDetDataSource)
                    {
                        item.a_ambar_id = AFatAmbar.id;
                    }
                }
            }
            // Re-renders whether or not any depot changed.
            StateHasChanged();
        }

        /// <summary>
        /// Toggles approval. Approving repeats BelgeDogrula and adds each confirmed warning to the
        /// list, so every check runs before the server call. Reversing runs no validation.
        /// </summary>
        protected virtual async Task FaturaOnayIslem()
        {
            RequestResultModel<JsonElement?> devirResult;

            // Approves when a_onay is anything other than 1, including 0 or another value; only a
            // value of exactly 1 takes the reversal branch.
            if (AFat.a_onay != 1)
            {
                List<string> onaylanmisHatalar = new List<string>();
                (int, string) onayResult = await BelgeDogrula(onaylanmisHatalar);

                while (onayResult.Item1 != 1)
                {
                    if (onayResult.Item1 == 2)
                    {
                        var result = await MessageBox?.ShowQuestion(onayResult.Item2, Localizer["question"]);
                        // Declining a warning ends the action without any message or server call.
                        if (result != DialogResult.Yes) return;
                        onaylanmisHatalar.Add(onayResult.Item2);
                        onayResult = await BelgeDogrula(onaylanmisHatalar);
                    }
                    else
                    {
                        // A blocking error is shown here as a warning toast, not as an error.
                        Toast?.ShowWarning(onayResult.Item2);
                        return;
                    }
                }

                // The invoice id is sent twice, as id and as fid, and a_mkodu is sent as fbarkod.
                // fonaydurum 1 asks the server to approve.
                devirResult = Api.Send<JsonElement?>(EndPoints.AlisFaturasiOnayDevirGet, ("ftur", AFat.a_tur.ToString()), ("id", AFat.a_id.ToString()), ("fbno", AFat.a_bno), ("fseri", AFat.a_seri), ("fbarkod", AFat.a_mkodu), ("fid", AFat.a_id.ToString()), ("fonaydurum", "1"));
                if (devirResult.Status != HttpStatusCode.OK)
                {
                    // On failure, the local flags keep their old values.
                    Toast?.ShowError(devirResult.ErrorResult.Title);
                    return;
                }
                else
                {
                    Toast?.ShowSuccess(Localizer["islemBasarili"]);
                    // Approval also sets a_kapat, and only after the server replied OK.
                    AFat.a_onay = 1;
                    AFat.a_kapat = 1;
                    StateHasChanged();
                }
            }
            else if (AFat.a_onay == 1)
            {
                // fonaydurum 0 asks the server to reverse the approval; on success both a_onay and
                // a_kapat return to 0.
                devirResult = Api.Send<JsonElement?>(EndPoints.AlisFaturasiOnayDevirGet, ("ftur", AFat.a_tur.ToString()), ("id", AFat.a_id.ToString()), ("fbno", AFat.a_bno), ("fseri", AFat.a_seri), ("fbarkod", AFat.a_mkodu), ("fid", AFat.a_id.ToString()), ("fonaydurum", "0"));

                if (devirResult.Status != HttpStatusCode.OK)
                {
                    Toast?.ShowError(devirResult.ErrorResult.Title);
                    return;
                }
                else
                {
                    Toast?.ShowSuccess(Localizer["islemBasarili"]);
                    AFat.a_onay = 0;
                    AFat.a_kapat = 0;
                    StateHasChanged();
                }
            }
        }

        /// <summary>
        /// Runs its own checks instead of calling BelgeDogrula. There are no confirmations here: a
        /// zero unit price or a zero total stops the save with a toast. It also adds a check for
        /// lines whose stock has been ended. It returns BelgeKaydet's result, or false when any
        /// check fails.
        /// </summary>
        protected virtual async Task<bool> FaturaKaydet(bool sayfayiKapat = true)
        {
            bool sonuc = false;

            // Provides the period bounds used when GetMaliDonemKontrolu is 1.
            UserFrmModel userForm = ((CustomAuthStateProvider)authProvider).UserFrm;

            if (AFat.a_kod == null || AFat.a_kod.Trim().Length == 0)
            {
                Toast.ShowError(Localizer["islemnumarasieksik"]);
                return false;
            }

            if (AFat.a_bno == null || AFat.a_bno.Trim().Length == 0)
            {
                Toast.ShowError(Localizer["belgenumarasieksik"]);
                return false;
            }

            if (FaturaDetDataSource.Count == 0)
            {
                Toast.ShowError(Localizer["faturasatirlarieksik"]);
                return false;
            }

            if (FaturaDetDataSource.Where(l => l.smik == 0).Any())
            {
                Toast.ShowError(Localizer["evraktamiktariolmayanurunlervar"]);
                return false;
            }

            {
                //*********Zorunlu Alan Kontrolleri***********
                if (parametreler.GetFaturaSubeSecimi() == 1 && (AFat.a_sube_id == null || AFatSube.kod == null))
                {
                    Toast.ShowError(Localizer["subesecimizorunludur"]);
                    return false;
                }

                if (AFatCari.kod == null || AFatCari.kod.Trim().Length == 0)
                {
                    Toast.ShowError(Localizer["carihesapkoduhatali"]);
                    return false;
                }

                if (AFatAmbar.kod == null || AFatAmbar.kod.Trim().Length == 0)
                {
                    Toast.ShowError(Localizer["depokoduhatali"]);
                    return false;
                }

                if (parametreler.GetMaliDonemKontrolu() == 1)
                {
                    DateTime Ilk = userForm.Peryot_Btar;

                    TimeSpan fark = AFat.a_tarih - Ilk ?? DateTime.Now - userForm.Peryot_Btar;

                    if (fark.TotalDays < 0)
                    {
                        Toast.ShowError(Localizer["kayitmalidonemindisinda(kucuk)"]);
                        return false;
                    }

                    fark = AFat.a_tarih - userForm.Peryot_Star ?? DateTime.Now - userForm.Peryot_Star;

                    if (fark.TotalDays > 0)
                    {
                        Toast.ShowError(Localizer["kayitalidonemindisnda(buyuk)"]);
                        return false;
                    }
                }
                //**************Kilitli Tarih Kontrolü*************
                if (MaxId.evrak_kesin.tarih != null)
                {
                    DateTime KilitliTarih = (DateTime)MaxId.evrak_kesin.tarih;
                    if (DateTime.Compare(KilitliTarih, (DateTime)(AFat.a_tarih)) > 0)
                    {
                        // The lock-date failure uses a warning toast, unlike the field checks
                        // above, which use error toasts.
                        Toast.ShowWarning($"{Localizer["belgeislemi"]} {KilitliTarih.ToShortDateString()} {Localizer["tarihindenoncekiislemlericinkilitlidir"]}");
                        return false;
                    }
                }
                if (parametreler.GetSatisFaturasiBirimFiyat0Kontrolu() == 1)
                {
                    if (FaturaDetDataSource.Where(l => l.sbrmfiy == 0).Any())
                    {
                        // This message asks whether to continue, but no dialog is shown; the save
                        // simply returns false.
                        Toast.ShowWarning($"{Localizer["birimfiyatisifirolanurunlervardir"]}<br>{Localizer["devamedilsinmi"]}");
                        return false;
                    }
                }

                if (geneltoplam == 0)
                {
                    Toast.ShowWarning($"{Localizer["tutarisifirolanbelgeyionaylamakistiyormusunuz"]}");
                    return false;
                }


                //**********Stok Sonlandı kontrolü***********
                foreach (var item in FaturaDetDataSource)
                {

                    // A line blocks the save only when s_sonlandi is 1 and its note is not empty;
                    // a flagged line with an empty note passes.
                    if (item.s_sonlandi == 1 && string.IsNullOrEmpty(item.s_sonlandi_nott) == false)
                    {
                        // The message names the line by skod and snot, and stops at the first
                        // blocked line found.
                        Toast.ShowWarning($"{Localizer["stokbilgiekranindasonlandirilmistir"]} <br>{item.skod} <br>{item.snot} <br>{Localizer["islemyapilamaz"]}");
                        return false;

                    }
                }

                sonuc = true;
            }

            if (sonuc)
            {
                // sayfayiKapat is passed through to BelgeKaydet as it is.
                sonuc = await BelgeKaydet(sayfayiKapat);
            }

            return sonuc;
        }

        /// <summary>
        /// Returns right away: the number fetch runs inside Task.Run, and its results land in AFat
        /// later, followed by a re-render.
        /// </summary>
        protected virtual void BelgeNoGetir()
        {
            Task.Run(async () =>
            {
                // Runs only when the FATURABELGENO value is a string other than "0"; any other
                // value leaves the numbers unchanged.
                if (parametreler.GetValue("FATURABELGENO") is string faturaBelgeNoValue)
                {
                    if (faturaBelgeNoValue != "0")
                    {
                        // The string result becomes both a_bno and a_mkodu. The plasiyer id is
                        // sent both as plasiyerId and as branchId.
                        RequestResultModel<string?> result1 = Api.Send<string?>(EndPoints.MaxIdGetirGet, ("tablo", "SysIslemKod"), ("d_kod", AFat.a_kod), ("subeId", AFat.a_sube_id.ToString()), ("plasiyerId", AFat.a_plasiyer_id.ToString()), ("branchId", AFat.a_plasiyer_id.ToString()));
                        // The integer result is requested for the year of the invoice date and
                        // becomes a_id.
                        RequestResultModel<int> result2 = Api.Send<int>(EndPoints.MaxIdGetirGet, ("tablo", "SysIslemKod"), ("kod", "max"), ("year", AFat.a_tarih?.Year.ToString()));
                        if (result1.Status != HttpStatusCode.OK || result2.Status != HttpStatusCode.OK)
                        {
                            // The toast shows the error title from the first request, whichever
                            // request failed.
                            Toast.ShowError($"{Localizer["belgenogetirilemedi"]} {result1.ErrorResult.Title}");
                            return;
                        }
                        AFat.a_bno = result1.Response?.ICERIK;
                        AFat.a_mkodu = result1.Response?.ICERIK;
                        AFat.a_id = result2.Response.ICERIK;
                        // Sets the next id for MaxId.evrak_ara to one more than the id just
                        // assigned.
                        MaxId.evrak_ara.id = result2.Response.ICERIK + 1;
                        StateHasChanged();
                    }
                }
            });
        }

        /// <summary>
        /// Sets one general discount on every line through a_gsisko. An isktur of 1 means val is a
        /// percentage, capped at 100. An isktur of 2 or 3 means val is an amount that is turned
        /// into a percentage. Any other isktur leaves every line at 0 while still storing val in
        /// a_giskonto.
        /// </summary>
        protected virtual void GenelIskontoUygula(double val, int isktur)
        {
            // Genel İskonto Uygula
            AFat.a_giskonto = val;
            // Clears each line's general discount and recalculates it first, so the totals summed
            // below do not include an earlier general discount.
            foreach (var item in FaturaDetDataSource)
            {
                item.a_gsisko = 0;
                KalemHesapla(item);
            }

            // gIskontoTutari keeps the raw amount for the type 2 and 3 formulas, since val itself
            // may be capped below.
            double malTutari = 0, kdvTutari = 0, iskontoTutari = 0, gIskonto = 0, gIskontoTutari = val;
            if (isktur == 1)
            {
                // The cap at 100 changes both the stored value and val, which is then applied to
                // every line.
                if (AFat.a_giskonto > 100)
                {
                    AFat.a_giskonto = 100;
                    val = 100;
                }
                foreach (var item in FaturaDetDataSource)
                {
                    item.a_gsisko = val;
                    KalemHesapla(item);
                }
            }

            if (isktur == 2 || isktur == 3)
            {
                foreach (var item in FaturaDetDataSource)
                {
                    malTutari += item.stutar;
                    kdvTutari += item.tut_kdv;
                    iskontoTutari += item.tut_isk;
                }

                // With no goods total the amount cannot be spread, so every line keeps a general
                // discount of 0.
                if (malTutari > 0)
                {
                    if (isktur == 2)
                    {
                        // The rate is the amount over the net of line discounts. For example, an
                        // amount of 50 on goods of 1000 with 0 line discount gives 5 percent on
                        // each line.
                        gIskonto = (gIskontoTutari * 100) / (malTutari - iskontoTutari);

                    }
                    else if (isktur == 3)
                    {
                        // The rate here also counts the tax. For example, an amount of 60 on goods
                        // of 1000 with 200 tax and 0 line discount gives 60 × 100 / 1200, which is
                        // 5 percent.
                        gIskonto = (gIskontoTutari * 100) / ((malTutari + kdvTutari) - iskontoTutari);

                    }


                    // A zero or negative rate is not applied, so every line stays at the 0 set
                    // above.
                    if (gIskonto > 0)
                    {
                        foreach (var item in FaturaDetDataSource)
                        {
                            item.a_gsisko = gIskonto;
                            KalemHesapla(item);
                        }
                    }
                }
            }
            // Re-renders after the line totals have been recalculated.
            StateHasChanged();
        }

        #endregion

    }
}
