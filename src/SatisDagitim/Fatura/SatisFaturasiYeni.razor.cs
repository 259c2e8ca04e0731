/*
 * Holds the line, totals and validation logic of the sales invoice entry page. A line changes
 * through ChangeRowField or StokSelected and is recomputed by KalemHesapla. KalemHesapla then
 * calls ToplamHesapla, which adds up all lines into the page totals and sets the e-document type.
 * GetFaturaDetay loads saved lines, normalises their unit and currency fields and runs
 * KalemHesapla on each. LocalBelgeDogrulaDongusu runs document validation and asks the user about
 * each warning before saving can go on. Shared state lives in FaturaDetDataSource, SFat, EBelge
 * and the page total fields.
 */
using Client.Components.Utilities;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Utilities;
using System.Net;
using Enums = QUAVINEXModels.Enums;

namespace Client.Pages.SatisDagitim.Fatura;

public partial class SatisFaturasiYeni
{
    #region methods
    /// <summary>
    /// Repeats validation until it ends. Each warning the user accepts is added to
    /// onaylanmisHatalar and passed back to LocalBelgeDogrula on the next pass. Answering No to a
    /// warning, or any Gecersiz result, returns false. Only a Gecerli result returns true.
    /// </summary>
    protected virtual async Task<bool> LocalBelgeDogrulaDongusu()
    {
        List<string> onaylanmisHatalar = new List<string>();
        bool sonuc = false;

        while (true)
        {
            var (durum, hataMesaji) = await LocalBelgeDogrula(onaylanmisHatalar);

            if (durum == GecerlilikDurum.Gecerli)
            {
                sonuc = true;
                break;
            }
            else if (durum == GecerlilikDurum.Beklemede)
            {
                // The user's answer decides between another validation pass with this message
                // marked as accepted and stopping with false.
                var response = await MessageBox?.ShowQuestion(hataMesaji, "Soru");

                if (response == DialogResult.Yes)
                {
                    onaylanmisHatalar.Add(hataMesaji);
                    continue;
                }
                else
                    break;
            }
            else // Gecersiz
            {
                Toast?.ShowError(hataMesaji);
                break;
            }
        }

        return sonuc;
    }

    /// <summary>
    /// Compares each line's warehouse with the header warehouse SFatAmbar. A line of the header
    /// type FaturaTur with a different nonzero warehouse sets the flag. A nonzero-warehouse line of
    /// another type clears it, so the order of lines affects the outcome. If the flag ends up set
    /// and the user agrees, every line, whatever its type, gets the header warehouse.
    /// </summary>
    protected virtual async Task DepoGuncelle()
    {
        bool depoGuncelle = false;

        foreach (var item in FaturaDetDataSource)
        {
            if (item.a_ambar_id != 0)
            {
                if (FaturaTur.id == item.itur)
                {
                    if (item.a_ambar_id != SFatAmbar.id)
                    {
                        depoGuncelle = true;
                    }
                }
                else
                {
                    depoGuncelle = false;
                }
            }
        }

        if (depoGuncelle)
        {
            var response = await MessageBox?.ShowQuestion(Localizer["fisdeposuilesatirdeposuarsindafarkliliklarvarsatirdepolariguncellensinmi"], "Soru");

            if (response == DialogResult.Yes)
            {
                foreach (var item in FaturaDetDataSource)
                {
                    item.a_ambar_id = SFatAmbar.id;
                }
            }
        }

        StateHasChanged();
    }

    /// <summary>
    /// Reacts to an edit of one field by deriving the related fields of the same row. It then
    /// always recomputes the row through KalemHesapla, except when a unit change happens on a row
    /// without a stock id.
    /// </summary>
    protected virtual async Task ChangeRowField(SatisFaturasiDetayModel row, string fieldName)
    {
        if (fieldName == "sabirim")
        {
            if (!row.sid.HasValue)
                return;

            List<StoklotNewModel> liste = GetBirimler(row.sid).ToList();
            // When no unit is chosen, the first unit from the stock's unit list is used, or an
            // empty string if the list is empty.
            if (string.IsNullOrEmpty(row.sabirim))
            {
                row.sabirim = liste.FirstOrDefault()?.a_1birim ?? "";
            }

            // Only a unit that exists in the list copies its conversion factor and price onto the
            // row.
            if (liste.Any(l => l.a_1birim == row.sabirim))
            {
                var satir = liste.First(l => l.a_1birim == row.sabirim);
                row.sabirim = satir.a_1birim ?? "";
                row.sbrmcarp = Convert.ToDouble(satir.a_1brmcar);
                row.sbrmfiy = satir.a_sfiyat;
                row.sbrmmik = row.sbrmmik;
                row.smik = row.sbrmfiy * row.sbrmcarp;
                row.stutar = row.sbrmfiy * row.smik;
                StateHasChanged();
            }
        }

        else if (fieldName == "sbrmfykdv")
        {
            double _kdv = row.skdvo;
            // Turns a VAT-inclusive unit price back into a net price. For example, 118 at 18% VAT
            // gives 118 / 1.18 = 100.
            row.sbrmfiy = row.sbrmfykdv / (1 + _kdv / 100);
        }

        else if (fieldName == "sdovtutharic")
        {
            double _doviz = row.sdovkur;
            double tutarsiz = row.sdovtut;
            // Converts the foreign-currency net unit price into local currency. For example, 10 at
            // rate 30 gives 300.
            row.sbrmfiy = row.sdovtutharic * _doviz;
        }
        else if (fieldName == "sdovtur")
        {

        }
        else if (fieldName == "a_kdvtevtur")
        {
            if (row.a_kdvtevtur > 0)
            {
                try
                {
                    // Looks up the withholding rate of the chosen type in TevkifatList. A missing
                    // entry yields "0", and a rate text that Convert.ToInt32 cannot parse also
                    // ends as 0 through the catch.
                    row.a_kdvtevora = Convert.ToInt32(TevkifatList.FirstOrDefault(l => l.id == row.a_kdvtevtur)?.oran ?? "0");
                }
                catch (Exception ex)
                {
                    row.a_kdvtevora = 0;
                }
            }
        }
        else if (fieldName == "a_kdvtevora")
        {
            // A zero withholding rate clears the withholding type, so the two fields stay
            // consistent.
            if (row.a_kdvtevora == 0)
            {
                row.a_kdvtevtur = 0;
            }
        }

        else if (fieldName == "a_stpjtut")
        {
            // The withholding base is the line amount minus the line discounts that are not the
            // general discount. For example, a base of 1000 with a withholding amount of 200
            // stores a rate of 20. A non-positive base stores 0.
            double _stpj = row.stutar - (row.sisktut - row.a_gsiskt);
            if (_stpj > 0)
            {
                row.a_stpj = row.a_stpjtut / _stpj * 100;
            }
            else
            {
                row.a_stpj = 0;
            }
            if (row.a_kdvtevora == 0)
            {
                row.a_kdvtevtur = 0;
            }
        }
        else if (fieldName == "tut_isk")
        {
            // Turns a discount amount into a percentage of the line amount, capped at 100. For
            // example, 50 off 200 gives 25.
            double _deger = row.tut_isk / row.stutar * 100;
            if (_deger > 100)
            {
                _deger = 100;
            }
            row.sisko = _deger;
        }

        KalemHesapla(row);
    }

    /// <summary>
    /// Additional notes can only be opened once the document has an id and a type, which means it
    /// has been saved.
    /// </summary>
    protected virtual void EkNotlarAc()
    {
        if (SFat.a_id != 0 && SFat.a_tur != 0)
            EkNotlar?.Init(SFat.a_id, SFat.a_tur);
        else
            Toast?.ShowError(Localizer["belgeyikaydediniz"]);
    }
    /// <summary>
    /// Loads the saved lines synchronously. It needs both HTTP OK and a TAMAM status with content;
    /// any other outcome leaves the list untouched and shows an error toast.
    /// </summary>
    protected void GetFaturaDetay()
    {
        var Req = Api.Send<List<SatisFaturasiDetayModel>>(EndPoints.GetSatisFaturasiDetay, new
        {
            SFat.a_id,
            SFat.a_tur
        });

        if (Req.Status == HttpStatusCode.OK)
        {
            if (Req.Response?.DURUM == EnumsHelper.GetMessage(Enums.NUMARATOR.TAMAM) && Req.Response.ICERIK != null)
            {
                FaturaDetDataSource = Req.Response.ICERIK;
                FaturaDetDataSource.ForEach(item =>
                {
                    item.stutar = item.smik * item.sfiyat;
                    // Derives the net foreign unit price from the VAT-inclusive foreign amount.
                    // For example, sdovtut 120, VAT 20 and quantity 10 give 120 / 1.2 / 10 = 10. A
                    // zero quantity gives 0.
                    item.sdovtutharic = item.smik == 0 ? 0 : item.sdovtut / (1 + item.skdvo / 100) / item.smik;
                    item.sdovtutharic = item.sdovtutharic.Kurus(KBS);
                    if (item.sabirim != "")
                    {
                        item.sabirim = item.sabirim.Trim();
                    }
                    else
                    {
                        // Lines saved without a sales unit fall back to the base unit with a
                        // factor of 1.
                        item.sabirim = item.sbrm.Trim();
                        item.sbrmcarp = 1;
                    }

                    if (item.smik == 0)
                    {
                        item.sbrmfykdv = 0;
                    }
                    else
                    {
                        item.sbrmfykdv = item.sbrmfiy * (1 + item.skdvo / 100);
                    }
                    if (item.smik == 0)
                    {
                        item.a_brmnetfiy = 0;
                    }
                    var siyah = item.sdovtur;
                    // Currency type 0 means local currency: the rate is set to 1 and the foreign
                    // amount to the line amount. Foreign lines get a rate of 1 if none is stored,
                    // and an amount derived from the rate if none is stored. This keeps later
                    // divisions by sdovkur in KalemHesapla away from zero.
                    if (siyah == 0)
                    {
                        item.sdovadi = Doviz?.kod ?? "";
                        item.sdovtut = item.stutar;
                        item.sdovkur = 1;
                    }
                    else
                    {
                        if (item.sdovkur == 0)
                        {
                            item.sdovkur = 1;
                        }
                        if (item.sdovtut == 0)
                        {
                            item.sdovtut = item.stutar / item.sdovkur;
                        }
                    }
                    // Each loaded line is recomputed on the component's dispatcher, so the derived
                    // tax and total fields match the current calculation rules.
                    InvokeAsync(() => { KalemHesapla(item); });
                });
                return;
            }
        }

        Toast?.ShowError(Localizer["faturadetaybilgilerineerisilemedi"]);
    }
    /// <summary>
    /// A single selection fills the given row. With several selections, the first stock also goes
    /// into the given row, and each further stock gets a new row appended to FaturaDetDataSource.
    /// Every row uses the given row's quantity, or 1 when that is not positive.
    /// </summary>
    public virtual void StokSelected(List<StokModel> list, SatisFaturasiDetayModel model)
    {
        if (list.Count == 1)
        {
            var stok = list.First();
            KalemEkle(model, stok, model.sbrmmik <= 0 ? 1 : model.sbrmmik);
        }
        else
        {
            for (int i = 0; i < list.Count; i++)
            {
                var stok = list[i];
                var row = new SatisFaturasiDetayModel();

                int a_sirano = 0, a_sira = 0;

                if (FaturaDetDataSource.Count > 0)
                {
                    // Takes the current maximum numbers before each append, so each new row gets
                    // the next free sirano and sira, one above the highest.
                    a_sirano = FaturaDetDataSource.Select(p => p.sirano).Max();
                }

                a_sirano++;

                if (FaturaDetDataSource.Count > 0)
                {

                    a_sira = FaturaDetDataSource.Select(p => p.sira).Max();
                }

                a_sira++;

                row.sira = a_sira;
                row.sirano = a_sirano;

                if (i == 0)
                {
                    // For the first stock, the given row replaces the new one, so the numbers just
                    // computed are discarded and the given row keeps its own.
                    row = model;
                }
                else
                {
                    FaturaDetDataSource.Add(row);
                }
                KalemEkle(row, stok, model.sbrmmik <= 0 ? 1 : model.sbrmmik);
            }

            // After a multi-selection, FaturaSiraDuzelt runs and the grid reloads and refreshes to
            // show the added rows.
            FaturaSiraDuzelt(null);
            FaturaGrid?.Reload();
            FaturaGrid?.RefreshGrid();

        }
    }

    protected virtual async void TaliKalemEkle(SatisFaturasiDetayModel row, StokModel taliStok, long anaStok)
    {
    }

    /// <summary>
    /// Recomputes every derived amount of one line in order: quantity and price, gross amount,
    /// chained discounts, general discount, ÖTV, withholding tax, ÖİV, VAT, VAT withholding and net
    /// figures. It then refreshes the page totals. Lines without a stock id are skipped. For
    /// example, 2 units with factor 12 at unit price 120 give smik 24, sfiyat 10 and stutar 240.
    /// With discounts of 10% and 5% and VAT of 20%, the discount is 24 + 10.8 = 34.8, the VAT is
    /// 205.2 × 0.2 = 41.04 and the total is 246.24.
    /// </summary>
    protected virtual void KalemHesapla(SatisFaturasiDetayModel row)
    {
        if (row.sid > 0)
        {
            double miktar = 0;
            double fiyat = 0;
            double kdvDegeri = 0;
            double stutar = 0;
            double stutar_ = 0;
            double iskontoToplam = 0;
            double iskontoluTutar = 0;
            double a_gsisktutar = 0;
            double a_otvtop = 0;
            double a_oivtop = 0;
            double a_kdvpara = 0;
            double a_kdvtevtutar = 0;
            double a_iskontotoplami = 0;
            double satirAraToplam = 0;
            double odenecekkdv = 0;

            row.smik = row.sbrmmik * row.sbrmcarp;
            // The unit price is first adjusted to BRF_BASAMAK digits, then divided by the unit
            // factor to get the price per base unit.
            row.sfiyat = Extensions.BasamakDuzelt(row.sbrmfiy, BRF_BASAMAK) / row.sbrmcarp;
            row.sbrmfiy = Extensions.BasamakDuzelt(row.sbrmfiy, BRF_BASAMAK);

            miktar = row.smik;
            fiyat = row.sfiyat;

            // For an invoice with a_yurtdisi = 1, the VAT, ÖTV and ÖİV rates are forced to 0 on
            // the row before any amount is computed.
            if (SFat.a_yurtdisi == 1)
            {

                row.skdvo = 0;
                row.otvy = 0;
                row.oivy = 0;

            }

            double a_kdvoran = row.skdvo;
            double a_isko = row.sisko;
            double a_isko1 = row.sisko1;
            double a_isko2 = row.sisko2;
            double a_isko3 = row.sisko3;
            double a_isko4 = row.sisko4;
            double a_isko5 = row.sisko5;
            double otvyuzde = row.otvy;
            double a_oivyuzde = row.oivy;
            double a_indirim = row.a_indirim;
            double a_gsiskoran = row.a_gsisko;
            double a_navtutar = row.a_navtut;
            double a_sgtutar = row.a_sgtut;
            double a_ziade = (a_navtutar + a_sgtutar);
            double a_stpjoran = row.a_stpj;
            double a_kdvtevoran = row.a_kdvtevora;

            // Document types 10 and 12 treat the entered price as including VAT and ÖİV. For
            // example, 10 × 12 with 20% VAT gives 120 / 1.2 = 100 net and a net unit price of 10.
            if (SFat.a_tur == 10 || SFat.a_tur == 12)
            {
                kdvDegeri = 1 + (a_kdvoran + a_oivyuzde) / 100;
                stutar = fiyat * miktar;
                stutar = Extensions.Kurus(stutar, 2);
                stutar = stutar / kdvDegeri;
                if (miktar != 0)
                {
                    fiyat = stutar / miktar;
                }
            }

            stutar = miktar * fiyat;
            stutar_ = stutar;
            stutar = Extensions.Kurus(stutar, KBS);

            // A nonzero absolute discount a_indirim is turned into the first discount percentage
            // and stored in sisko. a_indirim is then reset to 0, so later recalculations keep the
            // percentage. For example, 24 off 240 gives 10%. For types 10 and 12 the base also
            // includes VAT.
            if (a_indirim == 0)
            {
                iskontoToplam = stutar / 100 * a_isko;
                iskontoToplam = Extensions.Kurus(iskontoToplam, KBS);
                iskontoluTutar = stutar - iskontoToplam;
            }
            else
            {
                if (SFat.a_tur == 10 || SFat.a_tur == 12)
                {
                    a_isko = a_indirim / (stutar * kdvDegeri / 100);
                }
                else
                {
                    a_isko = a_indirim / (stutar / 100);
                }
                iskontoToplam = stutar / 100 * a_isko;
                iskontoToplam = Extensions.Kurus(iskontoToplam, KBS);
                iskontoluTutar = stutar - iskontoToplam;
                row.a_indirim = 0;
                row.sisko = a_isko;
            }

            // The five further discounts are chained: each applies to the amount left after the
            // previous ones, and the running total is rounded each time.
            iskontoToplam += iskontoluTutar / 100 * a_isko1;
            iskontoToplam = Extensions.Kurus(iskontoToplam, KBS);
            iskontoluTutar = stutar - iskontoToplam;

            iskontoToplam += iskontoluTutar / 100 * a_isko2;
            iskontoToplam = Extensions.Kurus(iskontoToplam, KBS);
            iskontoluTutar = stutar - iskontoToplam;

            iskontoToplam += iskontoluTutar / 100 * a_isko3;
            iskontoToplam = Extensions.Kurus(iskontoToplam, KBS);
            iskontoluTutar = stutar - iskontoToplam;

            iskontoToplam += iskontoluTutar / 100 * a_isko4;
            iskontoToplam = Extensions.Kurus(iskontoToplam, KBS);
            iskontoluTutar = stutar - iskontoToplam;

            iskontoToplam += iskontoluTutar / 100 * a_isko5;
            iskontoToplam = Extensions.Kurus(iskontoToplam, KBS);
            iskontoluTutar = stutar - iskontoToplam;

            if (a_gsiskoran != 0)
            {
                // The general discount is applied last, to the amount left after all line
                // discounts.
                a_gsisktutar = iskontoluTutar / 100 * a_gsiskoran;
                a_gsisktutar = Extensions.Kurus(a_gsisktutar, KBS);
                row.a_gsiskt = a_gsisktutar;
            }
            else
            {
                a_gsisktutar = 0;
                row.a_gsiskt = 0;
            }

            iskontoluTutar = stutar - (iskontoToplam + a_gsisktutar);

            if (SFat.a_yurtdisi == 1)
            {
                a_otvtop = 0;
                otvyuzde = 0;
                row.otvt = 0;
                row.otvy = 0;
            }
            else if (row.a_otvturu != "Fiyat")
            {
                a_otvtop = (stutar - (iskontoToplam + a_gsisktutar)) / 100 * otvyuzde;
                a_otvtop = Extensions.Kurus(a_otvtop, KBS);
            }

            double a_stpjtutar = (stutar - (iskontoToplam + a_gsisktutar)) * (a_stpjoran / 100);
            a_stpjtutar = Extensions.Kurus(a_stpjtutar, KBS);
            row.a_stpjtut = a_stpjtutar;

            a_oivtop = (stutar - (iskontoToplam + a_gsisktutar)) / 100 * a_oivyuzde;
            a_oivtop = Extensions.Kurus(a_oivtop, KBS);

            // ÖTV is added to both the rounded and the unrounded gross amount, so VAT is also
            // charged on the ÖTV.
            stutar += a_otvtop;
            stutar_ += a_otvtop;

            a_kdvpara = (stutar_ - (iskontoToplam + a_gsisktutar)) / 100 * a_kdvoran;
            a_kdvpara = Extensions.Kurus(a_kdvpara, KBS);

            // Line total: gross plus VAT, ÖİV and the navlun and sigorta amounts, minus all
            // discounts and the withholding tax. The VAT withholding is subtracted next.
            a_iskontotoplami = stutar + a_kdvpara + a_oivtop + a_ziade - (iskontoToplam + a_gsisktutar + a_stpjtutar);

            a_kdvtevtutar = a_kdvpara / 100 * a_kdvtevoran;
            a_iskontotoplami -= a_kdvtevtutar;

            row.stutar = stutar;
            row.tut_kdv = a_kdvpara;
            row.tut_isk = iskontoToplam + a_gsisktutar;
            row.tut_top = a_iskontotoplami;

            if (miktar == 0)
            {
                row.sbrmfykdv = 0;
            }
            else
            {
                // For type 10 the VAT-inclusive unit price equals the unit price, because the
                // entered price already includes VAT.
                row.sbrmfykdv = Extensions.Kurus(row.sbrmfiy * (1 + row.skdvo / 100), BASAMAK);
                if (SFat.a_tur == 10)
                {
                    row.sbrmfykdv = row.sbrmfiy;
                }
            }

            row.otvt = a_otvtop;
            row.oivt = a_oivtop;
            // Foreign-currency figures divide by sdovkur, which relies on a nonzero rate.
            row.sdovtut = Extensions.Kurus(a_iskontotoplami / row.sdovkur, KBS);
            row.sdovtutharic = Extensions.BasamakDuzelt(row.sbrmfiy / row.sdovkur, BRF_BASAMAK);
            row.a_kdvtevtut = a_kdvtevtutar;

            satirAraToplam = a_iskontotoplami - a_kdvpara;
            row.sataratop = satirAraToplam;

            if (row.sbrmmik == 0)
            {
                row.netbrmfiyat = 0;
                row.a_brmnetfiy = 0;
            }
            else
            {
                row.netbrmfiyat = (satirAraToplam - odenecekkdv) / row.sbrmmik;
                row.a_brmnetfiy = (a_iskontotoplami - odenecekkdv) / row.sbrmmik;
            }

            row.dovtutharic_top = (a_iskontotoplami - a_kdvpara - odenecekkdv) / row.sdovkur;

            InvokeAsync(StateHasChanged);
            ToplamHesapla(row);
        }
    }
    /// <summary>
    /// Adds up all lines into the page totals. The row being edited in the grid replaces its
    /// committed copy with the same sira, or is appended if it has none, so totals show uncommitted
    /// edits. It also sets the average due date and the e-document type.
    /// </summary>
    protected virtual async Task ToplamHesapla(SatisFaturasiDetayModel? currentRow = null)
    {
        double a_kdvtop = 0;
        double iskontoToplam = 0;
        double otvToplam = 0;
        double oivToplam = 0;
        double genelToplam = 0;
        double gIskontoToplam = 0;
        double tevktoplam = 0;
        double stopaj = 0;
        double ekVergiToplam = 0;
        bool vergiary = false;

        List<SatisFaturasiDetayModel> fatList = FaturaDetDataSource.ToList();
        if (FaturaGrid is not null)
        {
            if (FaturaGrid.IsEditingNewRow() || FaturaGrid.IsEditing())
            {
                if (currentRow != null && fatList.Where(l => l.sira == currentRow.sira).Any())
                {
                    fatList.Remove(fatList.Where(l => l.sira == currentRow.sira).First());
                    fatList = fatList.Append(currentRow).ToList();
                }
                else if (currentRow != null)
                {
                    fatList = fatList.Append(currentRow).ToList();
                }
            }
        }
        foreach (var item in fatList)
        {
            // For an invoice with a_yurtdisi = 1, only the discount, general discount and total
            // columns are added up; the tax columns stay 0.
            if (SFat.a_yurtdisi == 1)
            {
                iskontoToplam += item.tut_isk;
                genelToplam += item.tut_top;
                gIskontoToplam += item.a_gsiskt;
            }
            else
            {
                a_kdvtop += item.tut_kdv;
                iskontoToplam += item.tut_isk;
                genelToplam += item.tut_top;
                otvToplam += item.otvt;
                oivToplam += item.oivt;
                gIskontoToplam += item.a_gsiskt;
                tevktoplam += item.a_kdvtevtut;
                stopaj += item.a_stpjtut;
            }
            ekVergiToplam += item.a_ekvertut;

            // Any line with zero VAT sets vergiary, which later overrides the e-document type.
            if (item.tut_kdv == 0)
            {
                vergiary = true;
            }
        }

        // With this parameter at "0", the VAT rounding difference is recomputed from the lines. It
        // is added to both the VAT total and the grand total.
        if (parametreler.GetKdvYuvarlamaFarki() == "0")
        {
            SFat.a_kdvyuv = KDV_Yuvarlama_Farki();
        }

        a_kdvtop += SFat.a_kdvyuv.GetValueOrDefault();
        genelToplam += SFat.a_kdvyuv.GetValueOrDefault();

        // The subtotal before taxes adds back the VAT withholding, because each line total already
        // had it subtracted.
        double a_fistoplam = genelToplam - a_kdvtop + tevktoplam - oivToplam;

        tevktoplam = Extensions.Kurus(tevktoplam, KBS);
        a_kdvtop = Extensions.Kurus(a_kdvtop, KBS);
        genelToplam = Extensions.Kurus(genelToplam, KBS);
        a_fistoplam = Extensions.Kurus(a_fistoplam, KBS);
        iskontoToplam = Extensions.Kurus(iskontoToplam, KBS);
        otvToplam = Extensions.Kurus(otvToplam, KBS);
        oivToplam = Extensions.Kurus(oivToplam, KBS);
        stopaj = Extensions.Kurus(stopaj, KBS);
        ekVergiToplam = Extensions.Kurus(ekVergiToplam, KBS);

        this.kiskontotoplam = iskontoToplam - gIskontoToplam;
        this.kdvtoplami = a_kdvtop;
        this.geneltoplam = genelToplam + ekVergiToplam;
        this.aratoplam = a_fistoplam;
        this.otvtoplami = otvToplam;
        this.oivtoplami = oivToplam;
        this.toplam = a_fistoplam + iskontoToplam;
        this.giskontotoplam = gIskontoToplam;
        this.tevkifattutari = tevktoplam;
        // A missing header exchange rate counts as 1 for the foreign-currency total.
        this.doviztop = this.geneltoplam / SFat.a_dkur.GetValueOrDefault(1);
        this.stopajtoplami = stopaj;
        this.genelvergitoplam = 0;
        StateHasChanged();

        if (parametreler.GetFaturaVadeTarihHesaplamasi() == 1)
        {
            double VadeKalem = 0;
            double VadeToplam = 0;
            int AyVadeToplam = 0;

            FaturaDetDataSource.ForEach(i =>
            {
                // The due date uses the average of the payment days, weighted by line amount and
                // truncated to whole days. For example, 100 at 30 days and 300 at 60 days gives
                // 21000 / 400 = 52. The invoice date becomes today if it is empty.
                VadeKalem += (double)i.sopsgun * i.stutar;
                VadeToplam += i.stutar;
            });

            if (VadeToplam != 0)
            {
                AyVadeToplam = (int)(VadeKalem / VadeToplam);

                SFat.a_tarih = SFat.a_tarih ?? DateTime.Now.GetDate();
                SFat.a_vadetarihi = SFat.a_tarih.Value.AddDays(AyVadeToplam);
            }
        }

        // The checks run in order and each later match overwrites the type set before. The
        // zero-VAT-line check comes last, so it wins. After the type is set, TurKontrol is
        // awaited.
        if (EBelgeDurum)
        {
            if (EFaturaDurum)
            {
                if (tevktoplam != 0)
                {
                    EBelge.ebelge_tip = 1;
                }

                if (a_kdvtop == 0 && tevktoplam != 0)
                {
                    EBelge.ebelge_tip = 1;
                }

                if (a_kdvtop == 0 && tevktoplam == 0)
                {
                    EBelge.ebelge_tip = 3;
                }

                if (a_kdvtop != 0 && tevktoplam == 0)
                {
                    EBelge.ebelge_tip = 12;
                }

                if (a_kdvtop != 0)
                {
                    EBelge.mufkod = null;
                }

                if (vergiary)
                {
                    EBelge.ebelge_tip = 3;
                }
            }
            else if (!EFaturaDurum)
            {
                if (tevktoplam != 0)
                {
                    EBelge.ebelge_tip = 9;
                }
                else
                {
                    EBelge.ebelge_tip = 13;
                }

                if (a_kdvtop == 0 && tevktoplam != 0)
                {
                    EBelge.ebelge_tip = 9;
                }

                if (a_kdvtop == 0 && tevktoplam == 0)
                {
                    EBelge.ebelge_tip = 11;
                }

                if (a_kdvtop != 0 && tevktoplam == 0)
                {
                    EBelge.ebelge_tip = 13;
                }

                if (a_kdvtop != 0)
                {
                    EBelge.mufkod = null;
                }

                if (vergiary)
                {
                    EBelge.ebelge_tip = 11;
                }
            }

            await TurKontrol();
        }
    }
    /// <summary>
    /// Recomputes VAT per whole VAT rate from the summed line amounts less discounts, and returns
    /// that total minus the sum of the line VAT values. For example, 16.20 against lines summing to
    /// 16.19 gives 0.01. An empty or null list returns 0.
    /// </summary>
    public double KDV_Yuvarlama_Farki()
    {
        int i = 0;

        double[] kdvIskontu =  new double[101];
        double[] kdvMatrah = new double[101];
        double[] kdvYenilenenMatrah = new double[101];
        double otvFlag = 0, a_kdv = 0, kdvYuv = 0, i_kdv_toplam = 0;

        if (FaturaDetDataSource == null || FaturaDetDataSource.Count == 0)
        {
            return 0;
        }

        for (i = 0; i <= 100; i++)
        {
            kdvIskontu[i] = 0;
            kdvMatrah[i] = 0;
            kdvYenilenenMatrah[i] = 0;
        }

        i_kdv_toplam = 0;
        for (i = 0; i < FaturaDetDataSource.Count; i++)
        {
            // Convert.ToInt32 rounds each line's VAT rate to a whole index, and rates outside
            // 0–100 would make the array index throw.
            kdvIskontu[Convert.ToInt32(FaturaDetDataSource[i].skdvo)] += FaturaDetDataSource[i].tut_isk;
            kdvMatrah[Convert.ToInt32(FaturaDetDataSource[i].skdvo)] += FaturaDetDataSource[i].stutar;
            i_kdv_toplam += FaturaDetDataSource[i].tut_kdv;
        }

        for (i = 0; i <= 100; i++)
        {
            otvFlag = (double)i / 100;
            // Each rate bucket is multiplied by its own rate, i / 100, to get the VAT of that
            // bucket.
            kdvYenilenenMatrah[i] = (kdvMatrah[i] - kdvIskontu[i]) * otvFlag;
        }

        a_kdv = 0;
        for (i = 0; i <= 100; i++)
        {
            a_kdv = a_kdv + kdvYenilenenMatrah[i];
        }
        a_kdv = Extensions.Kurus(a_kdv, 2);

        kdvYuv = a_kdv - i_kdv_toplam;

        kdvYuv = Extensions.Kurus(kdvYuv, 2);

        return kdvYuv;
    }

    /// <summary>
    /// Fetches the sales units of a stock. A null id, a non-OK response, a status other than TAMAM
    /// or missing content all give an empty list, never null.
    /// </summary>
    protected virtual List<StoklotNewModel> GetBirimler(int? stokId)
    {
        if (stokId is not null)
        {
            var liste = Api.Send<List<StoklotNewModel>>(
                                                EndPoints.StokLotGetListNew,
                                                new ValueTuple<string, string>("stokId", stokId.ToString())
                                               );
            if (liste.Status == HttpStatusCode.OK)
            {
                if (liste.Response?.DURUM == EnumsHelper.GetMessage(Enums.NUMARATOR.TAMAM))
                {
                    return liste.Response?.ICERIK?.ToList() ?? new List<StoklotNewModel>();
                }
            }
        }
        return new List<StoklotNewModel>();
    }
    #endregion methods
}
