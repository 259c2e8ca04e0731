/*
 * Validates a sales invoice before it is saved and returns a status from GecerlilikDurum with a
 * message that is either localized or literal. BelgeDogrula runs the full set of checks, several
 * of them through Api.Send calls. LocalBelgeDogrula runs a shorter set that makes no server calls.
 * Both read the same page state (SFat, SFatCari, SFatAmbar, SFatSube, FaturaDetDataSource,
 * geneltoplam, MaxId, parametreler) and stop at the first failing check. A confirmable warning
 * returns Beklemede with its question text; when the caller passes that text back in
 * onaylanmisHatalar, the next run skips the warning, so a document can take several rounds to
 * reach Gecerli.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.JSInterop;
using Microsoft.Extensions.Localization;
using Client.Models;
using Client.Models.Results;
using Client.Utilities;
using System.Net;
using Client.Providers;
using QUAVINEXModels.Utilities;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.BaseBussinesModels;
using QUAVINEXModels.Models.Components;
using QUAVINEXModels.Enums;
using System.Linq.Expressions;
using System.Transactions;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Client.Components.Interface;
using Client.Components.Resources;


namespace Client.Pages.SatisDagitim.Fatura
{
    public partial class SatisFaturasiYeni : ITabLayoutPage
    {
        /// <summary>
        /// Checks run in a fixed order: header fields, floor prices, customer change,
        /// document-number reuse, fiscal period, lock date, stock quantities, warnings, credit
        /// risk, and lot and minimum levels. BelgeDogrula also writes MMSEV on every line as a side
        /// effect.
        /// </summary>
        protected virtual async Task<(int, string)> BelgeDogrula(List<string> onaylanmisHatalar)
        {
            // The user model supplies the fiscal-period bounds Peryot_Btar and Peryot_Star that
            // the date checks below use.
            UserFrmModel sendFrmUser = ((CustomAuthStateProvider)authProvider).UserFrm;

            // A code that is null or only whitespace counts as missing.
            if (SFat.a_kod == null || SFat.a_kod.Trim().Length == 0)
            {
                return (GecerlilikDurum.Gecersiz, Localizer["islemnumarasieksik"]);
            }

            if (SFat.a_bno == null || SFat.a_bno.Trim().Length == 0)
            {
                return (GecerlilikDurum.Gecersiz, Localizer["belgenumarasieksik"]);
            }

            if (FaturaDetDataSource.Count == 0)
            {
                return (GecerlilikDurum.Gecersiz, Localizer["faturasatirlarieksik"]);
            }

            // One line with zero quantity rejects the whole document. This check also guarantees
            // that smik is non-zero for the per-unit division in the floor-price check.
            if (FaturaDetDataSource.Where(l => l.smik == 0).Any())
            {
                return (GecerlilikDurum.Gecersiz, Localizer["evraktamiktariolmayanurunlervar"]);
            }
            // This result is declared here but assigned only near the end, after all other checks
            // have passed.
            RequestResultModel<List<StokMiktarModel>> faturaStokMiktarlariRes;
            DovizResultModel? dovBak;
            // When branch selection is enforced, the document needs both a branch id and a branch
            // record with a code.
            if (parametreler.GetFaturaSubeSecimi() == 1)
            {
                if(!SFat.a_sube_id.HasValue || SFatSube.kod == null)
                {
                    return (GecerlilikDurum.Gecersiz, Localizer["subesecimizorunludur"]);
                }
            }

            // The floor-price check asks the server for the user's group type. ICERIK equal to 1
            // skips the check. A non-OK HTTP status or DURUM blocks the document with a literal
            // system-error message.
            if (parametreler.GetSatisDipFiyatKontrolu() == 1)
            {
                RequestResultModel<int> resTip = Api.Send<int>(EndPoints.KullaniciGrupTur, null);
                if (resTip.Status == HttpStatusCode.OK)
                {
                    if (resTip.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK))
                    {
                        if (resTip.Response.ICERIK != 1)
                        {
                            foreach (SatisFaturasiDetayModel item in FaturaDetDataSource)
                            {
                                double siparisFaturaFiyati = 0;
                                // The conversion rate defaults to the document currency. When a
                                // line's currency differs from the document currency's id (0 if
                                // Doviz is null), the currency named by stok_dip_doviz is fetched
                                // instead. If that fetch fails, the document currency's rate is
                                // kept.
                                dovBak = Doviz;
                                if (item.sdovtur != (Doviz?.id ?? 0))
                                {
                                    RequestResultModel<DovizResultModel> resDvz = Api.Send<DovizResultModel>(EndPoints.DovizGet, ("id", item.stok_dip_doviz));
                                    if (resDvz.Status == HttpStatusCode.OK)
                                    {
                                        if (resDvz.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK))
                                        {
                                            dovBak = resDvz.Response.ICERIK;
                                        }
                                    }
                                }
                                // The floor price is converted with the mbsatis rate, for example
                                // a floor of 100 at rate 2 gives 50. A null result becomes 0, and
                                // a floor of 0 never rejects a line.
                                siparisFaturaFiyati = (item.stok_dip_fiyat / dovBak.mbsatis).GetValueOrDefault();
                                // Type 10 compares the floor with the gross unit price sbrmfiy.
                                // Other types compare it with the net unit price: stutar 1000,
                                // tut_isk 100 and smik 10 give 90, so a floor of 95 rejects that
                                // row.
                                if (SFat.a_tur == 10)
                                {
                                    if (siparisFaturaFiyati > item.sbrmfiy)
                                    {
                                        return (GecerlilikDurum.Gecersiz, "Dip fiyatın altında fiyat girilmiştir.<br>Satır No: " + item.sira);
                                    }
                                }
                                else
                                {
                                    if (siparisFaturaFiyati > ((item.stutar - item.tut_isk) / item.smik))
                                    {
                                        return (GecerlilikDurum.Gecersiz, "Dip fiyatın altında fiyat girilmiştir.<br>Satır No: " + item.sira);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        return (GecerlilikDurum.Gecersiz, "Sistem hatası.");
                    }
                }
                else
                {
                    return (GecerlilikDurum.Gecersiz, "Sistem hatası.");
                }
            }



            // The customer on the form differs from the one stored on the document. The change is
            // refused if an installment record or an invoice-closing record exists. A failed
            // lookup does not block the change.
            if (SFat.a_cari_id != SFatCari.id)
            {
                RequestResultModel<CariTaksitModel> resTak = Api.Send<CariTaksitModel>(EndPoints.CariTaksitGet, ("tur", SFat.a_tur.ToString()), ("id", SFat.a_id.ToString()));
                if (resTak.Status == HttpStatusCode.OK)
                {
                    if (resTak.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK))
                    {
                        return (GecerlilikDurum.Gecersiz, "Kredili satış hareketleri olan fiş carisi değiştirilemez.");
                    }
                }
                RequestResultModel<CariTaksitModel> resKapama = Api.Send<CariTaksitModel>(EndPoints.FaturaKapatGet, ("ftur", SFat.a_tur.ToString()), ("fid", SFat.a_id.ToString()));
                if (resKapama.Status == HttpStatusCode.OK)
                {
                    if (resKapama.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK))
                    {
                        return (GecerlilikDurum.Gecersiz, "Faturaya bağlı kapatma hareketleri var, cari hesap değiştirilemez.");
                    }
                }
            }
            // The parameter is compared with the string "Evet". Types 12, 13 and 70 are never
            // checked for a reused number, and an OK DURUM from the server rejects the number.
            if (parametreler.GetSatisFaturasiBnoTekrarKontrol() == "Evet")
            {
                if (SFat.a_tur != 12 && SFat.a_tur != 13 && SFat.a_tur != 70)
                {
                    RequestResultModel<FaturaBilgiMasterModel> resBno = Api.Send<FaturaBilgiMasterModel>(EndPoints.FaturaBnoKontrol, ("bno", SFat.a_bno), ("tur", SFat.a_tur.ToString()), ("id", SFat.a_id.ToString()));
                    if (resBno.Status == HttpStatusCode.OK)
                    {
                        if (resBno.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK))
                        {
                            return (GecerlilikDurum.Gecersiz, Localizer["bubelgenumarasibaskabirevraktakullanilmis"]);
                        }
                    }
                }
            }
            if (SFatCari.kod == null || SFatCari.kod.Trim().Length == 0)
            {
                return (GecerlilikDurum.Gecersiz, Localizer["carihesapkoduhatali"]);
            }

            if (SFatAmbar.kod == null || SFatAmbar.kod.Trim().Length == 0)
            {
                return (GecerlilikDurum.Gecersiz, Localizer["depokoduhatali"]);
            }

            // Because ?? binds looser than subtraction, a missing document date falls back to the
            // current time. A date before Peryot_Btar is rejected here, and a date after
            // Peryot_Star is rejected by the next check.
            if ((SFat.a_tarih - sendFrmUser.Peryot_Btar ?? DateTime.Now - sendFrmUser.Peryot_Btar).TotalDays < 0)
            {
                return (GecerlilikDurum.Gecersiz, Localizer["kayitmalidonemdisindakucuk"]);
            }

            if ((SFat.a_tarih - sendFrmUser.Peryot_Star ?? DateTime.Now - sendFrmUser.Peryot_Star).TotalDays > 0)
            {
                return (GecerlilikDurum.Gecersiz, Localizer["kayitmalidonemdisindabuyuk"]);
            }



            // Documents dated before the lock date are refused, while a date equal to the lock
            // date passes because the comparison is strict. A missing document date is compared as
            // now.
            if (MaxId.evrak_kesin.tarih != null)
            {
                DateTime kesinTar = (DateTime)MaxId.evrak_kesin.tarih;
                if (DateTime.Compare(kesinTar, SFat.a_tarih ?? DateTime.Now) > 0)
                {
                    return (GecerlilikDurum.Gecersiz, Localizer["belgeislemi"] + " " + kesinTar.ToShortDateString() + " " + Localizer["tarihindenoncekiislemlericinkilitlidir"]);
                }
            }

            // Types 12 and 13 skip the stock check. Lines with sstur 5, 6 or 7 are left out of the
            // request and skipped in the loop. A null sid is sent as stock id 0.
            if (parametreler.GetFaturaStokMiktarKontrolu() == 1)
            {
                if (SFat.a_tur != 12 && SFat.a_tur != 13)
                {
                    List<DepoMiktarRequestModel> req = FaturaDetDataSource.Where(l => l.sstur != "5" && l.sstur != "6" && l.sstur != "7").Select(l => new DepoMiktarRequestModel { stokId = l.sid.GetValueOrDefault(), depoId = l.a_ambar_id }).ToList();
                    RequestResultModel<List<StokMiktarModel>> depoStoklari = Api.Send<List<StokMiktarModel>>(EndPoints.GetStokDepoMiktarList, req);
                    if (depoStoklari.Status == HttpStatusCode.OK)
                    {
                        if (depoStoklari.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK))
                        {
                            foreach (SatisFaturasiDetayModel item in FaturaDetDataSource)
                            {
                                if (item.sstur == "5" || item.sstur == "6" || item.sstur == "7")
                                {
                                    continue;
                                }
                                // The row is matched on stock id and on warehouse id (field id). A
                                // line with no matching row passes; otherwise, for example, kalan
                                // 5 with smik 6 rejects it.
                                var stokDepo = depoStoklari.Response.ICERIK?.Where(l => l.stokId == item.sid && l.id == item.a_ambar_id).FirstOrDefault();
                                if (stokDepo != null && item.smik > stokDepo.kalan)
                                {
                                    return (GecerlilikDurum.Gecersiz, Localizer["negatifedusensatirlarvardir"] + "<br>" + Localizer["satirno"] + ": " + item.sira);
                                }
                            }
                        }
                    }
                }
            }
            // This warning fires once for all zero-priced lines and is skipped after the user
            // confirms it.
            if (parametreler.GetSatisFaturasiBirimFiyat0Kontrolu() == 1)
            {
                if (FaturaDetDataSource.Where(l => l.sbrmfiy == 0).Any())
                {
                    var soru = Localizer["birimfiyati0olanurunlervardevamedilsinmi"];
                    if (!onaylanmisHatalar.Contains(soru))
                    {
                        return (GecerlilikDurum.Beklemede, soru);
                    }
                }
            }
            // The credit-risk check is skipped for types 12, 13 and 15 and for customers with risk
            // 0. Risk 1 gives a confirmable warning and risk 2 a hard stop; any other value
            // passes.
            if (SFat.a_tur != 12 && SFat.a_tur != 13 && SFat.a_tur != 15)
            {
                if (SFatCari.risk != 0)
                {
                    double satisIada = 0;
                    // When the parameter is "Evet", the customer's portfolio cheques and notes are
                    // subtracted from the risk limit. A failed call leaves the deduction at 0.
                    if (parametreler.GetCariRiskLimitineCekSenetDahilMi() == "Evet")
                    {
                        RequestResultModel<double> resDaGS = Api.Send<double>(EndPoints.CariPortfoydekiCekSenetTutari, ("cariId", SFatCari.id.ToString()));
                        if (resDaGS.Status == HttpStatusCode.OK)
                        {
                            if (resDaGS.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK))
                            {
                                satisIada = resDaGS.Response.ICERIK;
                            }
                            else
                            {
                                satisIada = 0;
                            }
                        }
                        else
                        {
                            satisIada = 0;
                        }
                    }
                        // For balance type B or empty, the new total is added to the balance.
                        // Balance 800, total 300, limit 1000 and deduction 0 give 1100 ≥ 1000, so
                        // the check triggers.
                        if (SFatCari.bakiyetur == "B" || SFatCari.bakiyetur == "")
                        {
                            if ((SFatCari.bakiye + geneltoplam) >= (SFatCari.risklim - satisIada))
                            {
                                if (SFatCari.risk == 1)
                                {
                                    var soru = Localizer["caririsklimitiniasiyorislemecontinumsinmi"];
                                    if (!onaylanmisHatalar.Contains(soru))
                                    {
                                        return (GecerlilikDurum.Beklemede, soru);
                                    }
                                }
                                else if (SFatCari.risk == 2)
                                {
                                    return (GecerlilikDurum.Gecersiz, Localizer["caririsklimitiniasiyorislemdurduruldu"]);
                                }
                            }

                        }
                        // For balance type A, the balance is subtracted from the total instead.
                        // Total 900, balance 200, limit 1000 and deduction 300 give 700 ≥ 700, so
                        // the check triggers. Balance types other than A, B or empty skip both
                        // comparisons.
                        if (SFatCari.bakiyetur == "A")
                        {
                            if ((geneltoplam - SFatCari.bakiye) >= (SFatCari.risklim - satisIada))
                            {
                                if (SFatCari.risk == 1)
                                {
                                    var soru = Localizer["caririsklimitiniasiyorislemecontinumsinmi"];
                                    if (!onaylanmisHatalar.Contains(soru))
                                    {
                                        return (GecerlilikDurum.Beklemede, soru);
                                    }
                                }
                                else if (SFatCari.risk == 2)
                                {
                                    return (GecerlilikDurum.Gecersiz, Localizer["caririsklimitiniasiyorislemdurduruldu"]);
                                }
                            }
                        }
                }
            }

            // A zero grand total needs explicit confirmation before the document can pass.
            if (geneltoplam == 0)
            {
                var soru = Localizer["tutarisifir0olanbelgeyionaylamakistiyorusmusunuz"];
                if (!onaylanmisHatalar.Contains(soru))
                {
                    return (GecerlilikDurum.Beklemede, soru);
                }
            }


            DepoGuncelle();
            // Unlike the earlier stock request, this one includes every line, service types too,
            // because the loop below sets MMSEV on all lines.
            List<DepoMiktarRequestModel> reqMiktar = FaturaDetDataSource.Select(l => new DepoMiktarRequestModel { stokId = l.sid.GetValueOrDefault(), depoId = l.a_ambar_id }).ToList();
            faturaStokMiktarlariRes = Api.Send<List<StokMiktarModel>>(EndPoints.GetStokDepoMiktarList, reqMiktar);
            // If this request fails, the lot and minimum-level checks are skipped and the document
            // is reported valid.
            if (faturaStokMiktarlariRes.Status == HttpStatusCode.OK)
            {
                if (faturaStokMiktarlariRes.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK))
                {
                    string beyaz = "";
                    foreach (SatisFaturasiDetayModel item in FaturaDetDataSource)
                    {
                        // MMSEV is 0 when no stock row exists or min_stok is 0. Otherwise it is 1
                        // when kalan minus smik is at or below min_stok: kalan 20, smik 15 and
                        // min_stok 5 leave 5, so the flag is 1.
                        var stokDepo = faturaStokMiktarlariRes.Response.ICERIK?.Where(l => l.stokId == item.sid && l.id == item.a_ambar_id).FirstOrDefault();
                        if (stokDepo == null)
                        {
                            item.MMSEV = 0;
                        }
                        else
                        {
                            if (stokDepo.min_stok == 0)
                            {
                                item.MMSEV = 0;
                            }
                            else
                            {
                                double miktar = stokDepo.kalan;
                                miktar -= item.smik;
                                if (miktar <= stokDepo.min_stok)
                                {
                                    item.MMSEV = 1;
                                }
                                else
                                {
                                    item.MMSEV = 0;
                                }
                            }
                        }
                                // Lot kontrol
                                if (SFat.a_tur != 12 && SFat.a_tur != 13)
                                {
                                    // For types other than 12 and 13, a line with a nonzero a_selo
                                    // must have a lot quantity stokparti_cikan equal to smik.
                                    // Every mismatch is collected, so all of them are reported in
                                    // one message.
                                    if (item.a_selo != 0 && item.stokparti_cikan != item.smik)
                                    {
                                        beyaz += "Kod: " + item.skod + ", lot adeti: " + item.stokparti_cikan + "<br>";
                                    }
                                }

                    }

                    // A lot mismatch is a hard failure and is reported before the minimum-level
                    // warning is considered.
                    if (beyaz.Length > 0)
                    {
                        return (GecerlilikDurum.Gecersiz, Localizer["lotuyumsuzlugu"] + beyaz);
                    }

                    // The flags set above drive this single warning for all lines that fall to or
                    // below their minimum level.
                    if (FaturaDetDataSource.Where(l => l.MMSEV == 1).Any())
                    {
                        var soru = Localizer["minimumseviyealtinadusenstoklarvardevametekistiyorusmusunuz"];
                        if (!onaylanmisHatalar.Contains(soru))
                        {
                            return (GecerlilikDurum.Beklemede, soru);
                        }
                    }
                }
            }

            // Reaching this line means every hard check passed and every warning was either absent
            // or already confirmed.
            return (GecerlilikDurum.Gecerli, "");
        }



        /// <summary>
        /// Repeats the header, line, branch, customer, warehouse, date, lock, zero-price and
        /// zero-total checks of BelgeDogrula without any Api.Send calls, so the floor-price,
        /// number-reuse, stock, risk, lot and minimum-level checks do not run. Some resource keys
        /// differ from those used in BelgeDogrula.
        /// </summary>
        protected virtual async Task<(int, string)> LocalBelgeDogrula(List<string> onaylanmisHatalar)
        {
            UserFrmModel sendFrmUser = ((CustomAuthStateProvider)authProvider).UserFrm;

            if (SFat.a_kod == null || SFat.a_kod.Trim().Length == 0)
            {
                return (GecerlilikDurum.Gecersiz, Localizer["islemnumarasieksik"]);
            }

            if (SFat.a_bno == null || SFat.a_bno.Trim().Length == 0)
            {
                return (GecerlilikDurum.Gecersiz, Localizer["belgenumerasieksik"]);
            }

            if (FaturaDetDataSource.Count == 0)
            {
                return (GecerlilikDurum.Gecersiz, Localizer["faturasatirlarieksik"]);
            }

            if (FaturaDetDataSource.Where(l => l.smik == 0).Any())
            {
                return (GecerlilikDurum.Gecersiz, Localizer["evraktamiktarionurunlervar"]);
            }

            if (parametreler.GetFaturaSubeSecimi() == 1)
            {
                if (!SFat.a_sube_id.HasValue || SFatSube.kod == null)
                {
                    return (GecerlilikDurum.Gecersiz, Localizer["subesecimizorunludur"]);
                }
            }

            if (SFatCari.kod == null || SFatCari.kod.Trim().Length == 0)
            {
                return (GecerlilikDurum.Gecersiz, Localizer["carihesapkoduhatali"]);
            }

            if (SFatAmbar.kod == null || SFatAmbar.kod.Trim().Length == 0)
            {
                return (GecerlilikDurum.Gecersiz, Localizer["depokoduhatali"]);
            }

            // Here the fiscal-period check runs only when the GetMaliDonemKontrolu parameter is 1;
            // BelgeDogrula always applies it.
            if (parametreler.GetMaliDonemKontrolu() == 1)
            {
                if ((SFat.a_tarih - sendFrmUser.Peryot_Btar ?? DateTime.Now - sendFrmUser.Peryot_Btar).TotalDays < 0)
                {
                    return (GecerlilikDurum.Gecersiz, Localizer["kayitmalidonemdisindaKucuk"]);
                }

                if ((SFat.a_tarih - sendFrmUser.Peryot_Star ?? DateTime.Now - sendFrmUser.Peryot_Star).TotalDays > 0)
                {
                    return (GecerlilikDurum.Gecersiz, Localizer["kayitmalidonemdisindaBuyuk"]);
                }
            }



            if (MaxId.evrak_kesin.tarih != null)
            {
                DateTime kesinTar = (DateTime)MaxId.evrak_kesin.tarih;
                // The cast expects a_tarih to be set; unlike BelgeDogrula, there is no fallback to
                // the current time.
                if (DateTime.Compare(kesinTar, (DateTime)SFat.a_tarih) > 0)
                {
                    // The lock date is inserted into a single resource string through
                    // string.Format rather than joined from two keys.
                    return (GecerlilikDurum.Gecersiz, string.Format(Localizer["belgeIslemiKilitli"], kesinTar.ToShortDateString()));
                }
            }

            // This works like the zero-price warning in BelgeDogrula but uses a different resource
            // key, so the text confirmed for one method does not satisfy the other.
            if (parametreler.GetSatisFaturasiBirimFiyat0Kontrolu() == 1)
            {
                if (FaturaDetDataSource.Where(l => l.sbrmfiy == 0).Any())
                {
                    var soru = Localizer["birimFiyati0Urunler"];
                    if (!onaylanmisHatalar.Contains(soru))
                    {
                        return (GecerlilikDurum.Beklemede, soru);
                    }
                }
            }

            // This zero-total confirmation also uses its own key, so it is tracked separately from
            // the BelgeDogrula one.
            if (geneltoplam == 0)
            {
                var soru = Localizer["tutari0OlanBelgeOnaylanacak"];
                if (!onaylanmisHatalar.Contains(soru))
                {
                    return (GecerlilikDurum.Beklemede, soru);
                }
            }
            return (GecerlilikDurum.Gecerli, "");
        }


    }
}
