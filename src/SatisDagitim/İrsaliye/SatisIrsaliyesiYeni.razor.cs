/*
 * Handles the line items and totals of a new sales waybill page. Stocks chosen in a picker become
 * grid rows, KalemHesapla prices each row, and ToplamHesapla sums the rows into the page's total
 * fields. KalemHesapla ends by calling ToplamHesapla, so every path that reprices a row also
 * refreshes the totals: general discount, price update and the price-field keys all go through it.
 * IrsaliyeDetDataSource is the shared list of rows, and Irsaliye holds the header fields that the
 * customer-fill methods and the document-number request write into. A server call counts as
 * successful only when the status is OK and DURUM equals the NUMARATOR.TAMAM message.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Lokal;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Models.Results;
using Client.Pages.FinansYonetimi.Cari;
using Client.Pages.SatisDagitim.Components;
using Client.Services;
using Client.Utilities;
using Color = System.Drawing.Color;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Serilog.Events;
using DevExpress.XtraReports.Parameters;
using QUAVINEXModels.Models.General;
using DevExpress.XtraPrinting;

namespace Client.Pages.SatisDagitim.İrsaliye;

public partial class SatisIrsaliyesiYeni : ComponentBase, ITabLayoutPage, IDisposable
{
    //Seçelen Stok(lar) Grid'in içine aktarılıyor.
    protected virtual void StokSelected(List<StokModel> list, SatisIrsaliyesiDetayModel model)
    {
        // A single stock goes straight into the row being edited. A quantity of zero or less
        // becomes 1, so a fresh row never starts with an empty amount.
        if (list.Count == 1)
        {
            KalemEkle(model, list.First(), model.sbrmmik <= 0 ? 1 : model.sbrmmik);
            return;
        }
        // With several stocks, the first one fills the passed-in row itself. Each later one gets a
        // new row that is added to IrsaliyeDetDataSource before KalemEkle, so the next pass sees
        // it when taking the maximum.
        for (int i = 0; i < list.Count; i++)
        {
            SatisIrsaliyesiDetayModel temp = new();
            int siraNo = 0;
            int sira = 0;
            if (IrsaliyeDetDataSource.Count > 0)
            {
                // The next sirano is the current maximum plus one, with a null sirano counted as
                // 0. For example, existing values 1, 2 and 5 give 6; an empty list gives 1.
                siraNo = IrsaliyeDetDataSource.Select(p => p.sirano ?? 0).Max();
            }
            siraNo ++;

            if (IrsaliyeDetDataSource.Count > 0)
            {
                // sira is numbered the same way but separately from sirano, so both keys stay
                // unique among the rows added in this loop.
                sira = IrsaliyeDetDataSource.Select(p => p.sira).Max();
            }
            sira ++;
            temp.sira = sira;

            temp.sirano = siraNo;
            if (i == 0)
            {
                // The row being edited replaces the new object here, so the numbers computed above
                // are not applied to it.
                temp = model;
            }
            else
            {
                IrsaliyeDetDataSource.Add(temp);
            }
            KalemEkle(temp, list[i], model.sbrmmik <= 0 ? 1 : model.sbrmmik);
        }
        // FaturaSiraDuzelt runs once after all rows are in, and only then is the grid reloaded and
        // refreshed to show the renumbered list.
        FaturaSiraDuzelt();
        IrsaliyeGrid?.Reload();
        IrsaliyeGrid?.RefreshGrid();
    }

    protected virtual void KalemHesapla(SatisIrsaliyesiDetayModel row)
    {
        // Only rows with a stock (sid greater than 0) are priced; other rows keep their values and
        // do not trigger a total refresh.
        if (row.sid > 0)
        {
            double kalemtopkdv = 0, brmfiy = 0;
            double iskonto = 0, iskOran = 0, stuta = 0, gsisko = 0, gsiskt = 0, ota = 0, otvt = 0, toplam = 0, tout = 0, ktutartop = 0;
            double tevOran = 0, tevTutar = 0, a_kdvtevkalan = 0, a_kdvtevtut = 0, a_navtut = 0, a_sgtut = 0, a_stpj = 0, a_stpjtut = 0;
            long dovizKodu;
            double mktut = 0, alstfiy = 0, brmnetal = 0, brmfix = 0, dovkur = 0, ktuttop = 0;
            // A rate of 0 becomes 1 so the later divisions by sdovkur never divide by zero.
            if (row.sdovkur == 0)
            {
                row.sdovkur = 1;
            }
            // The base quantity is unit quantity times the unit multiplier. For example, 2 boxes
            // with sbrmcarp 12 give smik 24, and a box price of 120 gives sfiyat 10. A zero
            // sbrmcarp would make sfiyat infinite or NaN.
            row.smik = row.sbrmmik * row.sbrmcarp;
            row.sfiyat = row.sbrmfiy / row.sbrmcarp;
            row.sbrmfiy = Extensions.Kurus(row.sbrmfiy, BASAMAK);
            brmfiy = row.smik;
            alstfiy = row.sfiyat;
            kalemtopkdv = row.skdvo;
            iskOran = row.sisko;
            ota = row.otvy;
            gsisko = row.a_indirim;
            gsiskt = row.a_gsisko;
            a_navtut = row.a_navtut;
            a_sgtut = row.a_sgtut;
            tevTutar = a_navtut + a_sgtut;
            a_stpj = row.a_stpj;
            a_stpjtut = row.a_stpjtut;
            a_kdvtevkalan = row.a_kdvtevora;
            double sisko1 = row.sisko1;
            double sisko2 = row.sisko2;
            double sisko3 = row.sisko3;
            double sisko4 = row.sisko4;
            double sisko5 = row.sisko5;
            a_kdvtevkalan = row.a_kdvtevora;
            // The gross amount is base quantity times base price, 24 × 10 = 240 in the example
            // above. ktutartop keeps this value before Extensions.Kurus, for the KDV base further
            // down.
            stuta = brmfiy * alstfiy;
            ktutartop = stuta;
            stuta = Extensions.Kurus(stuta, KBS);
            // a_indirim is an amount-type discount. When it is set, it is turned into a percentage
            // of stuta and then cleared, and the percentage is stored in sisko, so later
            // recalculations use the percentage. For example, 24 off 240 gives sisko 10.
            if (gsisko == 0)
            {
                iskonto = stuta / 100 * iskOran;
                iskonto = Extensions.Kurus(iskonto, 2);
                tout = stuta - iskonto;
            }
            else
            {
                iskOran = gsisko / (stuta / 100);
                iskonto = stuta / 100 * iskOran;
                iskonto = Extensions.Kurus(iskonto, 2);
                tout = stuta - iskonto;
                row.a_indirim = 0;
                row.sisko = iskOran;
            }

            //KALEM HESAPLAMASI
            iskonto = stuta / 100 * iskOran;
            iskonto = Extensions.Kurus(iskonto, KBS);
            tout = stuta - iskonto;

            iskonto += tout / 100 * sisko1;
            iskonto = Extensions.Kurus(iskonto, KBS);
            tout = stuta - iskonto;

            iskonto += tout / 100 * sisko2;
            iskonto = Extensions.Kurus(iskonto, KBS);
            tout = stuta - iskonto;

            iskonto += tout / 100 * sisko3;
            iskonto = Extensions.Kurus(iskonto, KBS);
            tout = stuta - iskonto;

            iskonto += tout / 100 * sisko4;
            iskonto = Extensions.Kurus(iskonto, KBS);
            tout = stuta - iskonto;

            iskonto += tout / 100 * sisko5;
            iskonto = Extensions.Kurus(iskonto, KBS);
            tout = stuta - iskonto;

            // a_gsisko is the general-discount percentage that GenelIskontoUygula puts on every
            // row. It applies to the amount left after all line discounts, and the resulting money
            // value is stored in a_gsiskt.
            if (gsiskt != 0)
            {
                gsiskt = tout / 100 * gsiskt;
                gsiskt = Extensions.Kurus(gsiskt, 2);
            }
            else
            {
                gsiskt = 0;
            }
            row.a_gsiskt = gsiskt;
            tout = stuta - (iskonto + gsiskt);
            // ÖTV is added as a percentage of the discounted amount unless a_otvturu is "Fiyat".
            // In that case otvt stays 0 here.
            if (!(row.a_otvturu == "Fiyat"))
            {
                otvt = ((stuta - (iskonto + gsiskt)) / 100) * ota;
                otvt = Extensions.Kurus(otvt, KBS);
            }

            // Stoppage is a percentage of the discounted amount and is stored on the row. It does
            // not change the line total mktut.
            a_stpjtut = (stuta - (iskonto + gsiskt)) * (a_stpj / 100);
            a_stpjtut = Extensions.Kurus(a_stpjtut, KBS);
            row.a_stpjtut = a_stpjtut;

            stuta += otvt;
            ktutartop += otvt;
            // The KDV base is the unrounded gross plus ÖTV minus all discounts, and skdvo is
            // applied to that base. For example, a base of 200 at 20 gives 40.
            ktuttop = ((ktutartop - (iskonto + gsiskt)) / 100) * kalemtopkdv;
            ktuttop = Extensions.Kurus(ktuttop, KBS);

            // The line total is gross plus ÖTV plus KDV minus discounts, minus the withheld part
            // of KDV. For example, 40 KDV with a_kdvtevora 50 withholds 20.
            mktut = (stuta + ktuttop) - (iskonto + gsiskt);
            tevOran = ktuttop / 100 * a_kdvtevkalan;
            mktut = mktut - tevOran;
            double GeciciTutar = 0;
            row.stutar = stuta;
            row.tut_kdv = ktuttop;
            row.tut_isk = iskonto + gsiskt;
            row.tut_top = mktut;
            row.otvt = otvt;
            // sdovtut is the line total in the row's currency. sdovtutharic is the unit price
            // before KDV in that currency, passed through Extensions.Kurus with BRF_BASAMAK
            // places, and it is 0 when the base quantity is not positive.
            row.sdovtut = Extensions.Kurus(mktut / row.sdovkur, KBS);
            if (row.smik > 0)
            {
                try
                {
                    row.sdovtutharic = row.sbrmfiy / row.sdovkur;
                    row.sdovtutharic = Extensions.Kurus(row.sdovtutharic, BRF_BASAMAK);
                }
                catch
                {
                    row.sdovtutharic = 0;
                }
            }
            else
            {
                row.sdovtutharic = 0;
            }

            row.a_kdvtevtut = tevOran;
            // sataratop is the line total without KDV. Both net unit prices divide by the unit
            // quantity (sbrmmik), not the base quantity, and are 0 when sbrmmik is 0 so nothing
            // divides by zero.
            brmfix = mktut - ktuttop;
            row.sataratop = brmfix;
            if (row.sbrmmik == 0)
            {
                row.netbrmfiyat = 0;
            }
            else
            {
                row.netbrmfiyat = (brmfix - GeciciTutar) / row.sbrmmik;
            }

            if (row.sbrmmik == 0)
            {
                row.a_brmnetfiy = 0;
            }
            else
            {
                row.a_brmnetfiy = (mktut - GeciciTutar) / row.sbrmmik;
            }

            row.dovtutharic_top = (mktut - ktuttop - GeciciTutar) / row.sdovkur;
            // StateHasChanged runs before the totals are refreshed; ToplamHesapla calls it again
            // after writing the total fields.
            StateHasChanged();
            ToplamHesapla(row);
        }
    }

    protected virtual void ToplamHesapla(SatisIrsaliyesiDetayModel currentRow = null)
    {
        double kdvtoplam = 0, iskontotop = 0, toplam = 0, otvtop = 0, gisktoplam = 0, kdvtevtoplam = 0, stopajtoplam = 0;

        int dovizKodu = 0;
        double aratop = 0, vergitoplam = 0;
        //Grid içindeki EditForm içinde olan row'a ulaşıp eski değerlerini silip yeni girilen değerler ile hesaplama yapar.
        var forHesap = IrsaliyeDetDataSource.ToList();
        if (IrsaliyeGrid != null)
        {
            if (IrsaliyeGrid.IsEditingNewRow() || IrsaliyeGrid.IsEditing())
            {
                if (currentRow != null)
                {
                    if (forHesap.Where(l => l.sira == currentRow.sira).Any())
                    {
                        forHesap.Remove(forHesap.Where(l => l.sira == currentRow.sira).First());
                        forHesap = forHesap.Append(currentRow).ToList();
                    }
                    else
                    {
                        forHesap = forHesap.Append(currentRow).ToList();
                    }
                }
            }
        }
        // Rows whose sid is 0 are left out of every sum.
        foreach (var row in forHesap.Where(p => p.sid != 0))
        {
            kdvtoplam += row.tut_kdv;
            iskontotop += row.tut_isk;
            toplam += row.tut_top;
            otvtop += row.otvt;
            gisktoplam += row.a_gsiskt;
            kdvtevtoplam += row.a_kdvtevtut;
            stopajtoplam += row.a_stpjtut;
        }
        aratop = toplam - kdvtoplam - otvtop;

        // Except for types 40 and 94, and only when the KDV rounding parameter is "0", the
        // rounding difference is recalculated and stored on the header. Whatever a_kdvyuv then
        // holds, stored or fresh, is added to both the KDV total and the grand total.
        if (Irsaliye.a_tur != 40 && Irsaliye.a_tur != 94 && parametreler.GetKdvYuvarlamaFarki() == "0")
        {
            Irsaliye.a_kdvyuv = KDV_Yuvarlama_Farki();
        }
        kdvtoplam += Irsaliye.a_kdvyuv ?? 0;
        toplam += Irsaliye.a_kdvyuv ?? 0;
        // The subtotal is the total minus KDV with the withheld KDV added back, because the row
        // totals already had that part taken off.
        aratop = toplam - kdvtoplam + kdvtevtoplam;

        kdvtevtoplam = Extensions.Kurus(kdvtevtoplam, KBS);
        iskontotop = Extensions.Kurus(iskontotop, KBS);
        kdvtoplam = Extensions.Kurus(kdvtoplam, KBS);
        toplam = Extensions.Kurus(toplam, KBS);
        aratop = Extensions.Kurus(aratop, KBS);
        otvtop = Extensions.Kurus(otvtop, KBS);
        stopajtoplam = Extensions.Kurus(stopajtoplam, KBS);
        vergitoplam = Extensions.Kurus(vergitoplam, KBS);

        tevkifattutari = kdvtevtoplam;
        kdvtoplami = kdvtoplam;
        geneltoplam = toplam + vergitoplam;
        otvtoplami = otvtop;
        aratoplam = aratop;
        // The line-discount total leaves out the general-discount share, because each row's
        // tut_isk includes a_gsiskt.
        kiskontotoplam = iskontotop - gisktoplam;
        giskontotoplam = gisktoplam;
        this.toplam = iskontotop + aratop;
        // The currency total divides by the header rate, and a null rate counts as 1.
        doviztop = toplam / (Irsaliye.a_dkur ?? 1);
        stopajtoplami = stopajtoplam;
        genelvergitoplam = vergitoplam;
        StateHasChanged();
    }

    //Toplamlar bölümünde Vergi Stopaj ve Tevkifat dan sonra "Fatura" topla kısmında kuruşda kaybın önüne geçmek için ufak bir hesaplama ayı 2 basamaktan fazla bir sayı çıkarsa eklenip çıkarma şeklinde 2 basamak olarak fatura geneltoplamına eşleniyor.
    //Fatura tutarına uymadığı için faturanın kendi içinde eşleştirme.
    public double KDV_Yuvarlama_Farki()
    {
        int i;
        int sinif;
        // Rows are bucketed by KDV rate, rounded to a whole number, into 101 slots. Each row's
        // skdvo must therefore lie between 0 and 100, or the array index fails.
        double[] topkd = new double[101];
        double[] topkdviz = new double[101];
        double[] kdv = new double[101];
        double oran, gkdv, sktutar = 0, tkdvtutar = 0, sonucKDV;
        double hesapdrm = 0;

        // Eğer grid'de veri yoksa fonksiyon sonlandırılıyor.
        if (IrsaliyeDetDataSource == null || IrsaliyeDetDataSource.Count == 0)
        {
            // With no rows the difference is 0.
            return Extensions.Kurus(hesapdrm, 2);
        }

        // KDV toplamlarının başlangıç değerleri sıfırlanıyor.
        for (i = 0; i <= 100; i++)
        {
            topkd[i] = 0;   // KDV iskonto toplamları
            topkdviz[i] = 0;    // KDV işlemden geçmiş toplamları
            kdv[i] = 0; // Vergi iskonto toplamları
        }

        // Toplam KDV tutarı sıfırlanıyor.
        tkdvtutar = 0;
        // Grid verileri dönülüyor ve KDV iskonto ile işlemden geçmiş toplamları hesaplanıyor.
        for (i = 0; i < IrsaliyeDetDataSource.Count; i++)
        {
            topkd[Convert.ToInt32(IrsaliyeDetDataSource[i].skdvo)] += IrsaliyeDetDataSource[i].tut_isk; // KDV iskonto toplamı
            topkdviz[Convert.ToInt32(IrsaliyeDetDataSource[i].skdvo)] += IrsaliyeDetDataSource[i].stutar;   // İşlemden geçmiş KDV toplamı
            tkdvtutar += IrsaliyeDetDataSource[i].tut_kdv; // Toplam KDV tutarı
        }

        // Her bir KDV iskonto toplamı için vergi iskonto hesaplanıyor.
        for (i = 0; i <= 100; i++)
        {
            oran = (double)i / 100; // Yüzde oranı hesaplanıyor.
            // KDV is recomputed once per rate on that rate's summed net amount (stutar minus
            // tut_isk), instead of row by row.
            kdv[i] = (topkdviz[i] - topkd[i]) * oran;   // KDV tutarı hesaplanıyor.
        }

        gkdv = 0;

        // Toplam vergi iskonto tutarları hesaplanıyor.
        for (i = 0; i <= 100; i++)
        {
            gkdv += kdv[i];
        }

        // KDV toplamları 2 basamaklı yuvarlanıyor.
        gkdv = Extensions.Kurus(gkdv, 2);

        // Hesaplanan KDV ile kalemlerin KDV toplamı arasındaki fark alınıyor.
        sonucKDV = gkdv - tkdvtutar;
        hesapdrm = sonucKDV;

        return Extensions.Kurus(hesapdrm, 2);
    }


    //Genel İskontoyu uyguluyor.
    protected virtual void GenelIskontoUygula(double val, int isktur)
    {
        // Every row's general discount is first reset to 0 and the row repriced. This lets the
        // sums below measure amounts without any earlier general discount.
        Irsaliye.a_giskonto = val;
        foreach (var row in IrsaliyeDetDataSource)
        {
            row.a_gsisko = 0;
            KalemHesapla(row);
        }
        double toplam = 0, toplamKdv = 0, toplamIsko = 0, iskrat = 0, totval = val;
        // Type 1 is a percentage, capped at 100, that is put on every row unchanged.
        if (isktur == 1)
        {
            if (Irsaliye.a_giskonto > 100)
            {
                Irsaliye.a_giskonto = 100;
                val = 100;
            }
            foreach (var row in IrsaliyeDetDataSource)
            {
                row.a_gsisko = val;
                KalemHesapla(row);
            }
        }
        // Types 2 and 3 are amounts turned into one percentage. Type 2 divides by the net after
        // line discounts; type 3 also counts KDV. For example, 50 off a 1000 net gives 5 on every
        // row. With no positive gross, or a zero result, the rows keep the reset value of 0.
        if (isktur == 2 || isktur == 3)
        {
            foreach (var row in IrsaliyeDetDataSource)
            {
                toplam += row.stutar;
                toplamKdv += row.tut_kdv;
                toplamIsko += row.tut_isk;
            }
            if (toplam > 0 && isktur == 2)
            {
                iskrat = totval * 100 / (toplam - toplamIsko);
            }
            if (toplam > 0 && isktur == 3)
            {
                iskrat = totval * 100 / (toplam + toplamKdv - toplamIsko);
            }
            if (iskrat > 0)
            {
                foreach (var row in IrsaliyeDetDataSource)
                {
                    row.a_gsisko = iskrat;
                    KalemHesapla(row);
                }
            }
        }
        StateHasChanged();
    }

    //Cari bilgileri çekiliyor.
    protected virtual void CariBilgisiDoldur()
    {
        // Without a selected customer that has an id, the header is left unchanged. Otherwise the
        // customer's fields are copied, trimmed, into the header.
        if (IrsaliyeCari == null || !IrsaliyeCari.id.HasValue)
            return;
        Irsaliye.a_fcari = IrsaliyeCari.adi?.Trim();
        Irsaliye.a_fadres1 = IrsaliyeCari.fadres1?.Trim();
        Irsaliye.a_fadres2 = IrsaliyeCari.fadres2?.Trim();
        Irsaliye.a_fvno = IrsaliyeCari.vn?.Trim();
        Irsaliye.a_fvda = IrsaliyeCari.vd?.Trim();
        Irsaliye.a_femail = IrsaliyeCari.femail?.Trim();
        Irsaliye.a_ftel = IrsaliyeCari.ftel?.Trim();
        Irsaliye.a_fsehir = IrsaliyeCari.fsehir?.Trim();
        Irsaliye.a_filce = IrsaliyeCari.filce?.Trim();
        Irsaliye.a_ilgili = IrsaliyeCari.ilgili?.Trim();
        Irsaliye.a_fpkod = IrsaliyeCari.fpkod?.Trim();
        InvokeAsync(StateHasChanged);
    }

    protected virtual void CariBilgisiDoldur(CariAdresModel adres)
    {
        // Only an address with a non-zero a_sira is applied. GetCariAdres returns a blank model
        // when lookups fail, and this check lets the caller pass it along.
        if (adres.a_sira != 0)
        {
            Irsaliye.a_fcari = adres.a_unvan?.Trim();
            Irsaliye.a_ftel = adres.a_tel?.Trim();
            Irsaliye.a_femail = adres.a_email?.Trim();
            Irsaliye.a_fvda = adres.a_vdaire?.Trim();
            // When the address has no tax number, the identity number is used in the same header
            // field.
            Irsaliye.a_fvno = string.IsNullOrEmpty(adres.a_vnosu?.Trim()) ? adres.a_tckn?.Trim() : adres.a_vnosu?.Trim();
            Irsaliye.a_fsehir = adres.a_sehirad?.Trim();
            Irsaliye.a_filce = adres.a_ilcead?.Trim();
            Irsaliye.a_ilgili = adres.a_ilgili?.Trim();
            Irsaliye.a_fpkod = adres.a_pkod?.Trim();
            InvokeAsync(StateHasChanged);
        }
    }

    //Cari Arama İçin F3
    protected virtual async Task Cari_OnKeyUp(KeyboardEventArgs key)
    {
        // F3 in the customer field opens the customer picker through cariSecimi.
        if (key.Key == "F3")
        {
            cariSecimi?.TriggerButtonClick();
        }
    }

    protected virtual async Task BelgeNoGetir()
    {
        // The number request needs IrsaliyeCari, IrsaliyeSube and IrsaliyeAmbar to be set, because
        // their ids are read directly. "fp" is always sent as "p".
        var requestResult =
            Api.Send<NumaratorGetModel>(EndPoints.NumaratorGetNo,
                ("tur", Irsaliye.a_tur.ToString()),
                ("fp", 'p'.ToString()),
                ("cari", IrsaliyeCari.id.ToString()),
                ("sube", IrsaliyeSube.id.ToString()),
                ("depo", IrsaliyeAmbar.id.ToString())
            );
        if (requestResult.Status == System.Net.HttpStatusCode.OK)
        {
            if (requestResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.TAMAM))
            {
                // The returned template id is kept in NumSablon alongside the number.
                Irsaliye.a_bno = requestResult.Response?.ICERIK.numara;
                NumSablon = requestResult.Response?.ICERIK.id ?? 0;

                await InvokeAsync(() =>
                {
                    StateHasChanged();
                    // The edit context is told that a_bno changed and then re-validated, so a
                    // validation message for the number field is updated to match the new value.
                    editContext.NotifyFieldChanged(FieldIdentifier.Create(() => Irsaliye.a_bno));
                    editContext.Validate();
                });
            }
        }
    }

    // Cari Adreslerini çekmek için kullanılıyor
    protected virtual List<CariAdresModel> GetCariAdresList()
    {
        // Returns an empty list when no customer is selected, when the status is not OK, or when
        // DURUM differs from the success message.
        if (IrsaliyeCari != null && IrsaliyeCari.id != null)
        {
            var requestResult =
                Api.Send<List<CariAdresModel>>(EndPoints.CariAdresGetList,
                    ("cariId", IrsaliyeCari.id.ToString()));
            if (requestResult.Status == System.Net.HttpStatusCode.OK)
            {
                if (requestResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.TAMAM))
                {
                    return requestResult.Response?.ICERIK ?? [];
                }
            }
        }
        return [];
    }

    // Cari Adreslerinden Tek Bir Satır getirir - Kısa Bilgi İçin Kullanılıyor. 
    protected virtual CariAdresModel GetCariAdres(int sira)
    {
        // Fetches one address by its sira. On every failure path a new, blank CariAdresModel is
        // returned instead of null.
        if (IrsaliyeCari != null && IrsaliyeCari.id != null)
        {
            var requestResult =
                Api.Send<CariAdresModel>(EndPoints.CariAdresGet,
                    ("cariId", IrsaliyeCari.id.ToString()),
                    ("sira", sira.ToString()));
            if (requestResult.Status == System.Net.HttpStatusCode.OK)
            {
                if (requestResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.TAMAM))
                {
                    return requestResult.Response?.ICERIK ?? new CariAdresModel();
                }
            }
        }
        return new CariAdresModel();
    }

    protected virtual void Grid_ContextMenu_PersonelAtaClick()
    {
        // The selected rows are projected to the four keys that identify a line: a_id, a_tur, sira
        // and sirano.
        var selectedDatas = IrsaliyeGrid?.GetSelectedDatas<SatisIrsaliyesiDetayModel>()
                ?.Select(p1 => new { a_id = p1.a_id, a_tur = p1.a_tur, sira = p1.sira, sirano = p1.sirano })
                .ToList();
        // A null selection becomes an empty list of the same anonymous type, so the count check
        // below can fall back to one row.
        if (selectedDatas == null)
            selectedDatas = new List<SatisIrsaliyesiDetayModel>()
                .Select(p1 => new { a_id = p1.a_id, a_tur = p1.a_tur, sira = p1.sira, sirano = p1.sirano })
                .ToList();
        if (selectedDatas.Count == 0)
        {
            // With nothing selected, the focused item of FaturaGrid is used. If there is none, a
            // blank model is used, which only matches a row whose keys equal its defaults.
            var focusedDataItem = FaturaGrid?.GetFocusedDataItem() as SatisIrsaliyesiDetayModel;
            selectedDatas = new List<SatisIrsaliyesiDetayModel>() { focusedDataItem ?? new SatisIrsaliyesiDetayModel() }
                .Select(p1 => new { a_id = p1.a_id, a_tur = p1.a_tur, sira = p1.sira, sirano = p1.sirano })
                .ToList();
        }
        foreach (var item in selectedDatas)
        {
            var row = IrsaliyeDetDataSource.Where(a => a.a_id == item.a_id && a.a_tur == item.a_tur && a.sira == item.sira && a.sirano == item.sirano)
                                           .FirstOrDefault();
            if (row != null)
            {
                // The current Personel is written onto each matched line.
                row.per_id = Personel.a_id;
                row.per_ad = Personel.a_adi;
            }
        }
    }

    protected virtual void Grid_ContextMenu_FiyatGuncelle(int tur)
    {
        var selected = IrsaliyeGrid?.GetSelectedDatas<SatisIrsaliyesiDetayModel>() ?? new List<SatisIrsaliyesiDetayModel>();
        if (selected.Count > 0)
        {
            // A selected row with a null sid is sent as stock 0.
            var stokIds = selected.Select(l => l.sid ?? 0);
            var model = new FaturaFiyatGuncelleRequest() { tur = tur, stok = stokIds.ToList() };
            var requestResult = Api.Send<List<StokFiyatListesi>>(EndPoints.FaturaFiyatGuncelle, model);
            if (requestResult.Status == System.Net.HttpStatusCode.OK)
            {
                if (requestResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.TAMAM))
                {
                    foreach (var secili in selected)
                    {
                        var item = secili.sid ?? 0;
                        // Each selected line is updated, matched on a_id, a_tur, sira and sirano.
                        var evrakSatiri = IrsaliyeDetDataSource.FirstOrDefault(l => l.a_id == secili.a_id && l.a_tur == secili.a_tur && l.sira == secili.sira && l.sirano == secili.sirano);
                        // The returned prices are matched to rows by stock id. A row with no
                        // matching price keeps its old values.
                        var stokFiyat = requestResult.Response.ICERIK?.FirstOrDefault(l => l.stok_id == item);
                        if (evrakSatiri != null && stokFiyat != null)
                        {
                            double fiyat = stokFiyat.fiyat;
                            // When kdvdh is "D", the price includes KDV and is reduced by the
                            // row's rate. For example, 118 at 18 gives 100.
                            if (stokFiyat.kdvdh == "D")
                            {
                                fiyat = fiyat / (1 + (evrakSatiri.skdvo / 100));
                            }
                            // Currency defaults to id 0, "TRY" and rate 1 when missing. The unit
                            // price in local money is the currency price times the rate.
                            evrakSatiri.sdovtur = stokFiyat?.doviz_id ?? 0;
                            evrakSatiri.sdovadi = stokFiyat?.doviz_adi ?? "TRY";
                            evrakSatiri.sdovkur = stokFiyat?.doviz_kur ?? 1;
                            evrakSatiri.sdovtutharic = fiyat;
                            evrakSatiri.sbrmfiy = fiyat * evrakSatiri.sdovkur;
                            KalemHesapla(evrakSatiri);
                        }
                    }
                }
            }
        }
    }

    protected virtual async Task Grid_BrFiyat_OnKeyUp(KeyboardEventArgs key)
    {
        var ec = IrsaliyeGrid?.GetEditContext();
        var model = ec?.Model as SatisIrsaliyesiDetayModel;
        // The keys act only on a row in edit that already has a stock.
        if (model == null || model.sid == null)
        {
            return;
        }

        // H treats the entered unit price as KDV-inclusive and removes KDV. For example, 120 at 20
        // becomes 100. window.pressKey with "enter" is called before the value is read.
        if (key.Key == "h" || key.Key == "H")    //KDV dahil girilen fiyatı KDV hariç fiyata dönüştürür
        {
            await JsRuntime.InvokeVoidAsync("window.pressKey", "enter");
            double kdvLi = (1 + (model.skdvo / 100));
            double onKDVgirilen = model.sbrmfiy / kdvLi;
            model.sbrmfiy = onKDVgirilen;
            StateHasChanged();
            KalemHesapla(model);
        }

        else if (key.Key == "F3")  //Stok Fiyat Listesinden Fiyat Getirir
        {
            // F3 asks the price-list popup for this stock's prices for the selected customer.
            await FiyatListesiPopup?.SetStokFiyat(model.sid.GetValueOrDefault(), IrsaliyeCari.id.GetValueOrDefault());
        }
        else if (key.Key == "F4") //Döviz Detaylarını Açmak için kullanılıyor
        {
            DovizBilgisiPopup?.OpenPopup();
        }
        else if (key.Key == "F6")   //Girilen tutarı miktara bölerek birim fiyata dönüştürür
        {
            await JsRuntime.InvokeVoidAsync("window.pressKey", "enter");
            double onKDVsiz = model.sbrmfiy / model.sbrmmik;
            model.sbrmfiy = onKDVsiz;
            StateHasChanged();
            KalemHesapla(model);
        }

        // After the price-specific keys, the key is also passed to Grid_KeyUp with the "sid"
        // field.
        await Grid_KeyUp(key, IrsaliyeDetDataSource, IrsaliyeGrid, "sid", typeof(int?));
    }
}
