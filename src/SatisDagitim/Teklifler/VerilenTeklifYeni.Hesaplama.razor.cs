/*
 * Turns stock, unit and account selections into quote detail rows and header fields, computes each
 * row's amounts, and rolls the rows up into the header totals. A grid edit goes through
 * ChangeRowField, which derives the base inputs from the edited field. KalemHesapla computes the
 * row's discounts, VAT, withholding and currency amounts and then calls ToplamHesapla.
 * ToplamHesapla sums the rows into the page totals and into Teklif. TeklifDetDataSource, Teklif,
 * TeklifGrid and TeklifCari form the shared state. GenelIskontoUygula and MasterTevkifatSelected
 * set general discount or withholding on many rows at once and recompute each of them.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Results;
using QUAVINEXModels.Utilities;
using Client.Components.Interface;
using Client.Pages.FinansYonetimi.Cari;
using Client.Pages.SatisDagitim.Components;
using Client.Pages.Stok;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using System.Net;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using DevExpress.Blazor;
using ClosedXML.Excel;
using Microsoft.AspNetCore.Components.Web;

namespace Client.Pages.SatisDagitim.Teklifler
{
    public partial class VerilenTeklifYeni : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Takes the stock items picked for a grid row. One item fills that row directly; with
        /// several, the first fills the row and each other item gets a new row of its own, all with
        /// the same unit quantity.
        /// </summary>
        protected virtual void StokSelected(List<StokModel> list, VerilenTeklifDetayResultModel model)
        {
            if (list.Count == 1)
            {
                // A unit quantity that is null, zero or less becomes 1.
                stok_func(list.First(), model, model.sbrmmik <= 0 ? 1 : model.sbrmmik ?? 1);
            }
            else
            {
                for (var index = 0; index < list.Count; index++)
                {
                    var stokKarti = list[index];

                    var yeniRow = new VerilenTeklifDetayResultModel();

                    // expirarSira becomes the next visible line number (sirano) and expirarrSira
                    // the next internal sira key; both are recomputed for each item.
                    var expirarSira = 0;
                    var expirarrSira = 0;

                    // Numbers are recomputed on every pass, so a row appended in an earlier pass
                    // counts. sira also goes past the row being edited: a new line holds the next
                    // sira before it is in the list. An empty list gives sirano 1.
                    if (TeklifDetDataSource.Count > 0)
                        expirarSira = TeklifDetDataSource.Select(p => p.sirano ?? 0).Max();
                    expirarSira++;
                    if (TeklifDetDataSource.Count > 0)
                        expirarrSira = TeklifDetDataSource.Select(p => p.sira).Max();
                    expirarrSira = Math.Max(expirarrSira, model.sira) + 1;

                    yeniRow.sira = expirarrSira;
                    yeniRow.sirano = expirarSira;
                    // The first item reuses the row being edited, so the numbers computed above
                    // are dropped for it. Every later item gets a fresh row, appended before
                    // stok_func fills it.
                    if (index == 0)
                        yeniRow = model;
                    else
                        TeklifDetDataSource.Add(yeniRow);


                    stok_func(stokKarti, yeniRow, model.sbrmmik <= 0 ? 1 : model.sbrmmik ?? 1);
                }

                // Appending can leave gaps in sirano, so all rows are renumbered in list order
                // before the grid is reloaded and refreshed.
                TeklifSiraDuzelt(null);

                TeklifGrid?.Reload();
                TeklifGrid?.RefreshGrid();
            }
        }


        /// <summary>
        /// Renumbers sirano as 1..n in list order. A row not yet in the list, such as a new row
        /// being edited, gets n+1: with three rows they get 1, 2 and 3, and the row gets 4.
        /// </summary>
        protected virtual void TeklifSiraDuzelt(VerilenTeklifDetayResultModel row)
        {
            var i = 1;
            foreach (var teklifDetDatum in TeklifDetDataSource)
            {
                teklifDetDatum.sirano = i++;
            }

            if (row != null)
                row.sirano = i++;
        }

        protected virtual void KalemHesapla(VerilenTeklifDetayResultModel row)
        {
            // Rows without a positive stock id are left untouched, and no totals are recomputed
            // for them.
            if (row.sid > 0)
            {
                double smik, sfiyat, skdvo, sisko, sisko1, sisko2, sisko3, sisko4, sisko5, a_indirim, gsiskont, sutar, stutar, tutoplam,
                    tutkdv, tutisk, gtutisk, a_kdvtevora;

                if (row.sid == 0)
                {
                    row.stutar = 0;
                    row.tut_kdv = 0;
                    row.tut_isk = 0;
                    row.tut_top = 0;
                    row.smik = 0;
                    row.sfiyat = 0;
                    row.skdvo = 0;
                    row.sisko = 0;
                    row.sbrmmik = 0;
                    row.sbrmcarp = 0;
                    row.sbrmfiy = 0;
                    row.a_indirim = 0;
                    row.sdovtur = 0;
                    row.sdovtut = 0;
                    row.sdovkur = 1;
                    row.a_kdvtevora = 0;
                    row.a_kdvtevtut = 0;
                }
                // A zero exchange rate becomes 1 so the currency divisions further down never
                // divide by zero.
                if (row.sdovkur == 0)
                {
                    row.sdovkur = 1;
                }

                // Converts the selling unit to the base unit: 2 units with a multiplier of 12 at a
                // unit price of 120 give smik 24 and sfiyat 10.
                row.smik = row.sbrmmik * row.sbrmcarp;
                row.sfiyat = row.sbrmfiy / row.sbrmcarp;
                row.sbrmfiy = (row.sbrmfiy ?? 0).Kurus(BASAMAK);

                smik = row.smik.GetValueOrDefault();
                sfiyat = row.sfiyat.GetValueOrDefault();
                skdvo = row.skdvo;
                sisko = row.sisko.GetValueOrDefault();
                sisko1 = row.sisko1.GetValueOrDefault();
                sisko2 = row.sisko2.GetValueOrDefault();
                sisko3 = row.sisko3.GetValueOrDefault();
                sisko4 = row.sisko4.GetValueOrDefault();
                sisko5 = row.sisko5.GetValueOrDefault();

                a_indirim = row.a_indirim.GetValueOrDefault();
                gsiskont = row.a_gsisko.GetValueOrDefault();

                a_kdvtevora = row.a_kdvtevora.GetValueOrDefault();

                // stutar keeps the amount from before Kurus, and the VAT base further down is
                // computed from it; sutar keeps the value after Kurus.
                sutar = smik * sfiyat;
                stutar = sutar;

                sutar = sutar.Kurus(KBS);
                // The first discount applies to the gross amount, and each of sisko1..sisko5
                // applies to what remains after the earlier ones. With 1000, sisko 10 and sisko1
                // 10, tutisk goes 100 then 100 + 900 × 10% = 190, leaving 810.
                tutisk = sutar / 100 * sisko;

                tutisk = tutisk.Kurus(KBS);
                tutoplam = sutar - tutisk;
                tutisk = tutisk + (tutoplam / 100 * sisko1);

                tutisk = tutisk.Kurus(KBS);
                tutoplam = sutar - tutisk;
                tutisk = tutisk + (tutoplam / 100 * sisko2);

                tutisk = tutisk.Kurus(KBS);
                tutoplam = sutar - tutisk;
                tutisk = tutisk + (tutoplam / 100 * sisko3);

                tutisk = tutisk.Kurus(KBS);
                tutoplam = sutar - tutisk;
                tutisk = tutisk + (tutoplam / 100 * sisko4);

                tutisk = tutisk.Kurus(KBS);
                tutoplam = sutar - tutisk;
                tutisk = tutisk + (tutoplam / 100 * sisko5);

                tutisk = tutisk.Kurus(KBS);
                tutoplam = sutar - tutisk;

                // The general discount percentage applies to the amount left after all line
                // discounts, and its amount is stored separately in a_gsiskt.
                if (gsiskont != 0)
                {
                    gtutisk = tutoplam / 100 * gsiskont;
                    gtutisk = gtutisk.Kurus(KBS);
                    row.a_gsiskt = gtutisk;
                }
                else
                {
                    gtutisk = 0;
                    row.a_gsiskt = 0;
                }

                tutoplam = (sutar - (tutisk + gtutisk));

                // VAT is taken on the discounted amount. Example: 1000 gross, 100 discount, 20%
                // VAT gives tutkdv 180 and tutoplam 1000 + 180 - 100 = 1080.
                tutkdv = (stutar - (tutisk + gtutisk)) / 100 * skdvo;
                tutkdv = tutkdv.Kurus(KBS);
                tutoplam = sutar + tutkdv - (tutisk + gtutisk);

                var tutkdvsiz = tutoplam - tutkdv;

                // The withheld part of VAT is taken off the total. With a_kdvtevora 50 on VAT of
                // 180, kdvtevtut is 90 and tut_top becomes 990.
                var kdvtevtut = tutkdv / 100 * a_kdvtevora;
                tutoplam = (tutoplam - kdvtevtut);

                row.stutar = sutar;
                row.tut_kdv = tutkdv;
                row.tut_isk = tutisk + gtutisk;
                row.tut_top = tutoplam;
                // Worked on the same figures, 990 - 180 gives a_kdvsiztut 810.
                row.a_kdvsiztut = tutoplam - tutkdv;

                // Unit price including VAT, e.g. 100 at 20% gives 120; it is 0 when the quantity
                // is 0.
                if (smik == 0)
                    row.sbrmfykdv = 0;
                else
                    row.sbrmfykdv = (row.sbrmfiy.GetValueOrDefault() * (1 + (row.skdvo / 100))).Kurus(BASAMAK);

                // Currency amounts divide by sdovkur, which the step above keeps nonzero.
                row.sdovtutharic = row.sbrmfiy / row.sdovkur;
                row.sdovtutharic = row.sdovtutharic.GetValueOrDefault().Kurus(KBS);

                row.sdovtut = tutoplam / row.sdovkur;
                row.sdovtut = row.sdovtut.GetValueOrDefault().Kurus(KBS);

                tutkdvsiz = tutoplam - tutkdv;
                row.sataratop = tutkdvsiz;

                // netbrmfiyat is per selling unit (sbrmmik), while a_brmnetfiy below is per base
                // unit (smik) and falls back to 0 when smik is 0.
                row.netbrmfiyat = tutkdvsiz / row.sbrmmik;
                row.a_kdvtevtut = kdvtevtut;

                if (smik == 0)
                    row.a_brmnetfiy = 0;
                else
                    row.a_brmnetfiy = tutoplam / smik;
                row.dovtutharic_top = ((tutoplam - tutkdv) / row.sdovkur) ?? 0;


                // Passing the row lets the totals include it even while it is still being edited
                // in the grid and not yet in the list.
                StateHasChanged();
                ToplamHesapla(row);
            }
        }


        /// <summary>
        /// Sums the rows into the page totals and copies them onto Teklif. currentRow, when given
        /// during a grid edit, stands in for the list row with the same sira, or is added if no
        /// such row exists.
        /// </summary>
        protected virtual void ToplamHesapla(VerilenTeklifDetayResultModel currentRow = null)
        {
            double kdvteftut = 0, kdvtophes = 0, isktophes = 0, gensktophes = 0, geneltop = 0, geneltop_ara = 0;

            // A copy is used so the edited row can be swapped in or appended without changing
            // TeklifDetDataSource itself.
            var TeklifDetDataSourceTemp = TeklifDetDataSource.ToList();

            if (TeklifGrid.IsEditingNewRow() || TeklifGrid.IsEditing())
            {
                if (currentRow != null)
                {
                    if (TeklifDetDataSourceTemp.Where(l => l.sira == currentRow.sira).Any())
                    {
                        TeklifDetDataSourceTemp.Remove(TeklifDetDataSourceTemp.Where(l => l.sira == currentRow.sira).First());

                        TeklifDetDataSourceTemp = TeklifDetDataSourceTemp.Append(currentRow).ToList();
                    }
                    else
                    {
                        if (currentRow != null)
                            TeklifDetDataSourceTemp = TeklifDetDataSourceTemp.Append(currentRow).ToList();
                    }
                }
            }

            foreach (var item in TeklifDetDataSourceTemp)
            {
                // Rows whose sid is 0 add nothing to the totals.
                if (item.sid != 0)
                {
                    kdvtophes += item.tut_kdv ?? 0;
                    isktophes += item.tut_isk ?? 0;
                    geneltop += item.tut_top ?? 0;
                    // skalan is updated as a side effect of summing: the row's quantity minus
                    // skar.
                    item.skalan = item.smik - item.skar;
                    gensktophes += item.a_gsiskt ?? 0;
                    kdvteftut += item.a_kdvtevtut ?? 0;
                }
            }


            // VAT total net of withholding. With the example row (VAT 180, withheld 90, total
            // 990), kdvtophes is 90 and the subtotal 900.
            kdvtophes -= kdvteftut;
            geneltop_ara = geneltop - kdvtophes;

            // tut_isk includes the general discount, so subtracting gensktophes leaves the line
            // discounts only.
            kiskontotoplam = isktophes.Kurus(KBS) - gensktophes;
            kdvtoplami = kdvtophes.Kurus(KBS);
            geneltoplam = geneltop.Kurus(KBS);
            aratoplam = geneltop_ara.Kurus(KBS);

            // A null or zero a_dkur gives a currency total of 0.
            var doviztop = Teklif.a_dkur == 0 ? 0 : (geneltoplam / Teklif.a_dkur);

            this.doviztop = doviztop ?? 0;

            // Discounts are added back onto the subtotal to give the amount before discount, e.g.
            // 100 + 900 = 1000.
            toplam = isktophes.Kurus(KBS) + aratoplam;
            giskontotoplam = gensktophes;
            tevkifattutari = kdvteftut;

            Teklif.a_isktop = kiskontotoplam;
            Teklif.a_kdvtop = kdvtoplami;
            Teklif.a_tuttop = geneltoplam;
            Teklif.a_kdvtevtut = tevkifattutari;
            Teklif.a_dtut = this.doviztop;

            StateHasChanged();
        }

        /// <summary>
        /// Copies the chosen account onto the header. Clearing the selection sets every copied
        /// field to null and TeklifCari to an empty model.
        /// </summary>
        protected virtual async void CariSelected(SelectBoxSelectingEventArgs<CariModel> cari)
        {
            TeklifCari = cari.Model ?? new CariModel();

            Teklif.a_cari_id = cari.Model?.id;
            Teklif.a_fcari = cari.Model?.adi;
            Teklif.a_fadres1 = cari.Model?.fadres1;
            Teklif.a_fadres2 = cari.Model?.fadres2;
            Teklif.a_fvno = cari.Model?.vn;
            Teklif.a_fvda = cari.Model?.vd;
            Teklif.a_femail = cari.Model?.femail;
            Teklif.a_ftel = cari.Model?.ftel;
            Teklif.a_fsehir = cari.Model?.fsehir;
            Teklif.a_filce = cari.Model?.filce;
            Teklif.a_ilgili = cari.Model?.ilgili;
            Teklif.a_fpkod = cari.Model?.fpkod;

            StateHasChanged();
        }

        /// <summary>
        /// Derives the base inputs from the field the user edited, then runs KalemHesapla, which
        /// recomputes the rest of the row and the totals.
        /// </summary>
        protected virtual async Task ChangeRowField(VerilenTeklifDetayResultModel row, string fieldName)
        {
            if (fieldName == "sabirim")
            {
                // A row without a stock id ends the whole method, so KalemHesapla is not run for
                // it.
                if (row.sid == null) return;
                {
                    // The unit list comes from the API. If it has no entry matching the chosen
                    // unit, the row's unit values stay as they were.
                    var birimler = GetBirimler(row.sid).ToList();

                    if (birimler.Any(l => l.a_1birim == row.sabirim))
                    {
                        var birim = birimler.First(l => l.a_1birim == row.sabirim);
                        row.sabirim = birim.a_1birim ?? "";
                        row.sbrmcarp = Convert.ToDouble(birim.a_1brmcar);
                        row.sbrmfiy = birim.a_sfiyat;
                        row.sbrmmik = row.sbrmmik;
                        row.smik = row.sbrmfiy * row.sbrmcarp;
                        row.stutar = row.sbrmfiy * row.smik;

                        StateHasChanged();
                    }
                }
            }

            // A VAT-inclusive unit price is turned back into the net price: 120 at 20% gives 100.
            if (fieldName == "sbrmfykdv")
            {
                var kdv = row.skdvo;
                row.sbrmfiy = row.sbrmfykdv / (1 + (kdv / 100));
            }

            // A currency unit price is converted at the row rate: 10 at a rate of 30 gives 300.
            if (fieldName == "sdovtutharic")
            {
                var kuru = row.sdovkur;
                var dovtut = row.sdovtut;

                row.sbrmfiy = row.sdovtutharic * kuru;
            }

            // A discount amount becomes the first discount percentage of stutar, at most 100: 150
            // on 1000 gives sisko 15. sisko1..sisko5 keep their values.
            if (fieldName == "tut_isk")
            {
                var iskeskis = ((row.tut_isk ?? 0) / (row.stutar ?? 0)) * 100;
                if (iskeskis > 100) iskeskis = 100;
                row.sisko = iskeskis;
            }

            KalemHesapla(row);
        }
        /// <summary>
        /// Reads the unit entries of a stock item from the API. A null id, a non-OK status or any
        /// other DURUM value gives an empty list.
        /// </summary>
        protected virtual List<StoklotNewModel> GetBirimler(int? stokId)
        {
            if (stokId != null)
            {
                var result =
                    Api.Send<List<StoklotNewModel>>(EndPoints.StokLotGetListNew, ("stokId", stokId.ToString()));
                if (result.Status == HttpStatusCode.OK)
                    if (result.Response?.DURUM ==
                        EnumsHelper.GetMessage(NUMARATOR.KART))
                        return result.Response?.ICERIK?.ToList() ?? new();
            }

            return new List<StoklotNewModel>();
        }

        protected virtual async Task CariBilgisiDoldur()
        {
            // Does nothing unless an account with an id is selected; the copied values are
            // trimmed.
            if (TeklifCari == null || TeklifCari.id == null) return;

            Teklif.a_fcari = TeklifCari.adi?.Trim();
            Teklif.a_fadres1 = TeklifCari.fadres1?.Trim();
            Teklif.a_fadres2 = TeklifCari.fadres2?.Trim();
            Teklif.a_fvno = TeklifCari.vn?.Trim();
            Teklif.a_fvda = TeklifCari.vd?.Trim();
            Teklif.a_femail = TeklifCari.femail?.Trim();
            Teklif.a_ftel = TeklifCari.ftel?.Trim();
            Teklif.a_fsehir = TeklifCari.fsehir?.Trim();
            Teklif.a_filce = TeklifCari.filce?.Trim();
            Teklif.a_ilgili = TeklifCari.ilgili?.Trim();
            Teklif.a_fpkod = TeklifCari.fpkod?.Trim();

            StateHasChanged();
        }

        /// <summary>
        /// Spreads a general discount over every row as a percentage. isktur 1 treats val as a
        /// percentage capped at 100; isktur 2 and 3 treat it as an amount. Any other isktur leaves
        /// every row without a general discount.
        /// </summary>
        protected virtual void GenelIskontoUygula(double val, int isktur)
        {
            double aratop, kdvtop, iskonto, orntisk;
            Teklif.a_giskonto = val;
            // Clearing the general discount first makes the sums below reflect line discounts
            // only.
            foreach (var item in TeklifDetDataSource)
            {
                item.a_gsisko = 0;
                KalemHesapla(item);
            }

            aratop = 0;
            kdvtop = 0;
            iskonto = 0;
            orntisk = 0;
            orntisk = val;

            if (isktur == 1)
            {
                if (Teklif.a_giskonto > 100)
                {
                    Teklif.a_giskonto = 100;
                    val = 100;
                }

                foreach (var item in TeklifDetDataSource)
                {
                    item.a_gsisko = val;
                    KalemHesapla(item);
                }
            }

            if (isktur is 2 or 3)
            {
                foreach (var item in TeklifDetDataSource)
                {
                    aratop += item.stutar ?? 0; // mal tutari
                    kdvtop += item.tut_kdv ?? 0;
                    iskonto += item.tut_isk ?? 0;
                }

                // Example for isktur 2: goods 1000, line discounts 100 and val 90 give 90 × 100 /
                // 900 = 10% on each row. Isktur 3 also adds the VAT to the base.
                if (aratop > 0)
                {
                    if (isktur == 2)
                    {
                        orntisk = orntisk * 100 / (aratop - iskonto); // kdv haric
                    }
                    else if (isktur == 3)
                    {
                        orntisk = orntisk * 100 / (aratop + kdvtop - iskonto); // kdv dahil
                    }

                    // With no goods amount, or a percentage that is not positive, the rows keep a
                    // general discount of 0.
                    if (orntisk > 0)
                    {
                        foreach (var item in TeklifDetDataSource)
                        {
                            item.a_gsisko = orntisk;
                            KalemHesapla(item);
                        }
                    }
                }
            }

            StateHasChanged();
        }


        /// <summary>
        /// After the user confirms, puts the selected withholding ratio on rows that already carry
        /// a withholding. Rows with 0 keep 0.
        /// </summary>
        protected virtual async Task MasterTevkifatSelected()
        {
            var response = await MessageBox?.ShowQuestion(Localizer["uygunfissatirlarinatevkifattanimlaniyordevametmekistiyormusunuz"], "Soru");

            if (response == DialogResult.Yes)
            {
                // A pending grid edit is saved first so that the edited row is part of
                // TeklifDetDataSource when it is looped over.
                if (TeklifGrid.IsEditingNewRow() || TeklifGrid.IsEditing())
                {
                    await TeklifGrid?.SaveChangesAsync();
                }

                foreach (var item in TeklifDetDataSource)
                {
                    if (item.a_kdvtevora > 0)
                    {
                        // The ratio is pay times 10, so a pay of 5 gives a_kdvtevora 50, and half
                        // of the row's VAT is withheld.
                        item.a_kdvtevora = (Tevkifat.pay * 10) ?? 0;
                        KalemHesapla(item);
                    }
                }

                ToplamHesapla();
            }
        }

        /// <summary>
        /// F3 in the account field opens the account picker.
        /// </summary>
        protected virtual async Task Cari_OnKeyUp(KeyboardEventArgs key)
        {
            if (key.Key == "F3")
                cariSecimi?.TriggerButtonClick();
        }
        /// <summary>
        /// Grid shortcuts act on the row being edited: F7 and F5 need a stock id on it, and F3
        /// opens the stock picker.
        /// </summary>
        protected virtual async Task Grid_Stok_OnKeyUp(KeyboardEventArgs key)
        {
            var edit = TeklifGrid?.GetEditContext();
            var detay = edit?.Model as VerilenTeklifDetayResultModel;

            if (key.Key == "F7")
            {
                if (detay == null || detay.sid == null) return;
                await DepoSubeBazindaStokMiktariPopup?.SetStok((int)detay.sid);
            }

            if (key.Key == "F3")
                stokSecimi?.TriggerButtonClick();

            // F5 opens the movement records for the row's stock, the selected account (0 if it has
            // none) and the header's a_tur.
            if (key.Key == "F5")
            {
                if (detay == null || detay.sid == null) return;
                StokHareketKayitlariPopup?.Init(detay.sid, TeklifCari.id ?? 0, Teklif.a_tur);
            }
        }

    }
}
