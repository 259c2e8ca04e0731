/*
 * bUnit tests for the report screens. Each test writes the JSON files a screen reads into the
 * harness's data folder, opens the screen, and checks what its desktop grid or mobile cards show
 * before and after filters are applied. The helpers build those files in the shapes the data
 * screens store them in: invoices, cash slips, cheque slips, orders and cards. Other helpers drive
 * the desktop filter bar, found under .d-md-block because the mobile copy is rendered beside it.
 * Every test writes its files before it opens the screen, changes checkboxes, selects or dates and
 * then presses Uygula before waiting for new rows. Expected row strings are the grid's cells
 * joined with '|'.
 */
using AngleSharp.Dom;
using Bunit;
using Client.Components.General;
using Client.Pages.BI.FinansYonetimi;
using Client.Pages.BI.SatisYonetimi;
using Client.Pages.BI.SiparisYonetimi;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Client.Tests;

public class ReportsTests
{
    /// <summary>
    /// Today's date as yyyy-MM-dd, fixed once when the class is first used. Invoice and order
    /// headers take it as is, while cash, cheque and stock slips append T00:00:00.
    /// </summary>
    private static readonly string Bugun = DateTime.Today.ToString("yyyy-MM-dd");

    /// <summary>
    /// January 1 of the current year in the same format. A range of today alone leaves out records
    /// dated here, while J56 and J63 expect the screens' opening range to still count them.
    /// </summary>
    private static readonly string YilBasi = new DateTime(DateTime.Today.Year, 1, 1).ToString("yyyy-MM-dd");

    /// <summary>Documents as the program's screens store them (kasa/kasaislem -> kasa_kasaislem.json).</summary>
    internal static void Kayitlar(Harness h, string tablo, params JObject[] kayitlar)
        => File.WriteAllText(Path.Combine(h.DataFolder, tablo.Replace('/', '_') + ".json"), new JArray(kayitlar).ToString());

    /// <summary>
    /// Shortcut invoice for the balance tests: one line of quantity 1 at the given price with 0%
    /// VAT, dated today and without a_sube_id. Its total is exactly tutar, so Fatura(1, 17, 1, 300)
    /// makes 300.
    /// </summary>
    private static JObject Fatura(int id, int tur, int cari, double tutar) => new()
    {
        ["a_id"] = id, ["a_tur"] = tur, ["a_bno"] = "F-" + id, ["a_cari_id"] = cari, ["a_tarih"] = Bugun,
        ["faturaDetay"] = new JArray { new JObject { ["a_stok_id"] = 1, ["a_mik"] = 1, ["a_sbrmmik"] = 1, ["a_sbrmcrp"] = 1, ["a_sbrmfiy"] = tutar, ["a_kdv"] = 0 } }
    };

    /// <summary>
    /// Cash slip on kasa 1 whose date gets a midnight time part. The optional account goes in
    /// ref_id, which CariHareketleri uses to net a payment or receipt against that account's
    /// invoices.
    /// </summary>
    private static JObject KasaFisi(int id, int tur, double tutar, string tarih, int? cari = null)
        => new() { ["id"] = id, ["kasa_id"] = 1, ["tur"] = tur, ["mebla"] = tutar, ["tarih"] = tarih + "T00:00:00", ["ref_id"] = cari };

    /// <summary>A cheque/note slip of the given type (1 customer cheque, 2 customer note, 3 own cheque) with one card.</summary>
    private static JObject Bordro(int id, int tur, int cari, double tutar, string tanzim, string vade) => new()
    {
        ["id"] = id, ["tur_id"] = tur, ["cari_id"] = cari, ["tarih"] = tanzim + "T00:00:00", ["tutar"] = tutar,
        ["kartlar"] = new JArray { new JObject { ["id"] = 0, ["seri_numarasi"] = "S" + id, ["tutar"] = tutar, ["tanzim_tarihi"] = tanzim + "T00:00:00", ["vade_tarihi"] = vade + "T00:00:00" } }
    };

    /// <summary>A supplier owed for a purchase invoice less a payment, a customer owing for a sales invoice less a receipt,
    /// both active cards of Merkez; a passive supplier and a passive customer of Kadıköy (as the card saves them: akpas, subeid).</summary>
    private static void CariHareketleri(Harness h)
    {
        // Branches go first so the cards' subeid values 1 and 2 resolve to Merkez and Kadıköy, the
        // names J54 expects in its rows.
        Subeler(h);
        // akpas is stored as the string "1" or "0", not as a number, the way the card screen saves
        // it.
        JObject Kart(int id, string kod, string adi, string akpas, int sube) => new() { ["id"] = id, ["kod"] = kod, ["adi"] = adi, ["akpas"] = akpas, ["subeid"] = sube };
        // Two active cards of branch 1 and two passive ones of branch 2. Nothing on the cards
        // marks creditor or debtor; only the invoices and slips below tell them apart.
        Kayitlar(h, "cari", Kart(1, "T001", "Demir Tedarik", "1", 1), Kart(2, "M001", "Yıldız Market", "1", 1), Kart(3, "T002", "Kaya Metal", "0", 2), Kart(4, "M002", "Ege Tekstil", "0", 2));
        // Purchase invoices (17) for accounts 1 and 3 and sales invoices (11) for accounts 2 and
        // 4. Balances: Demir Tedarik 300 − 100 = 200 owed, Yıldız Market 350 − 150 = 200 owing,
        // Kaya Metal 80 and Ege Tekstil 90 with no slip.
        Kayitlar(h, "fatura", Fatura(1, 17, 1, 300), Fatura(2, 11, 2, 350), Fatura(3, 17, 3, 80), Fatura(4, 11, 4, 90));
        // A payment (30) of 100 linked to account 1 and a receipt (29) of 150 linked to account 2,
        // both through ref_id.
        Kayitlar(h, "kasa/kasaislem", KasaFisi(1, 30, 100, Bugun, 1), KasaFisi(2, 29, 150, Bugun, 2));
    }

    /// <summary>
    /// Two branches under the same oid. Ids 1 and 2 are the sube values that the invoices, orders
    /// and cards refer to.
    /// </summary>
    private static void Subeler(Harness h)
        => File.WriteAllText(Path.Combine(h.DataFolder, "sube.json"), new JArray
        {
            new JObject { ["id"] = 1, ["kod"] = "MRK", ["adi"] = "Merkez", ["oid"] = 1 },
            new JObject { ["id"] = 2, ["kod"] = "KDK", ["adi"] = "Kadıköy", ["oid"] = 1 }
        }.ToString());

    /// <summary>
    /// Opens a report by its full type name, so a test can pick a screen by string, including
    /// screens whose namespace this file does not import.
    /// </summary>
    private static IRenderedComponent<TabPageLayout> Ac(Harness h, string ekran)
    {
        // Any type of the client assembly serves as the anchor. throwOnError makes a misspelt name
        // fail here with an exception rather than a null type.
        var tip = typeof(IsyeriBazliSatisRaporu).Assembly.GetType(ekran, throwOnError: true);
        // Closes the generic Harness.Open<T> over the found type, calls it on h with no arguments
        // and casts the result to the tab layout component that Open returns.
        return (IRenderedComponent<TabPageLayout>)typeof(Harness).GetMethod(nameof(Harness.Open))!.MakeGenericMethod(tip!).Invoke(h, null)!;
    }

    /// <summary>The desktop layout's filter bar (the mobile view is drawn beside it, hidden by CSS).</summary>
    private static IReadOnlyList<IElement> Masaustu(IRenderedComponent<TabPageLayout> tabs, string secici)
        => tabs.FindAll(".d-md-block " + secici);

    /// <summary>
    /// Sets a custom date range in the desktop filter bar. It only changes the inputs, so the
    /// caller still has to press Uygula.
    /// </summary>
    private static void TarihAraligi(IRenderedComponent<TabPageLayout> tabs, string bas, string bit)
    {
        // The first select of the filter bar is set to value 7 before the dates are typed. Each
        // change is awaited on the renderer's dispatcher so the re-render settles before the next
        // lookup.
        tabs.InvokeAsync(() => Masaustu(tabs, ".quavinex-filter-item select")[0].Change("7")).GetAwaiter().GetResult();
        // The date inputs are looked up anew after the select change rather than held from before,
        // so each lookup sees the latest render. Index 0 takes the start date.
        tabs.InvokeAsync(() => Masaustu(tabs, "input[type=date]")[0].Change(bas)).GetAwaiter().GetResult();
        // Index 1 takes the end date. Both dates are yyyy-MM-dd strings, the format an HTML date
        // input carries.
        tabs.InvokeAsync(() => Masaustu(tabs, "input[type=date]")[1].Change(bit)).GetAwaiter().GetResult();
    }

    /// <summary>The text of each row of the desktop grid.</summary>
    private static List<string> Satirlari(IRenderedComponent<TabPageLayout> tabs)
        => Masaustu(tabs, "tr.dxbl-grid-data-row").Select(r => r.TextContent).ToList();

    /// <summary>
    /// Ticks the first desktop checkbox whose trimmed label equals the option, or unticks it with
    /// secili false. First throws when no such option is drawn, so a missing filter entry shows up
    /// as a test error.
    /// </summary>
    private static void Sec(IRenderedComponent<TabPageLayout> tabs, string secenek, bool secili = true)
        => tabs.InvokeAsync(() => Masaustu(tabs, ".form-check").First(c => c.TextContent.Trim() == secenek).QuerySelector("input")!.Change(secili)).GetAwaiter().GetResult();

    /// <summary>Chooses the value in the desktop filter's select box under the label.</summary>
    private static void Secim(IRenderedComponent<TabPageLayout> tabs, string etiket, string deger)
        => tabs.InvokeAsync(() => Masaustu(tabs, ".quavinex-filter-item").First(f => f.QuerySelector("label")!.TextContent.Trim() == etiket).QuerySelector("select")!.Change(deger)).GetAwaiter().GetResult();

    /// <summary>
    /// Presses the desktop bar's Uygula button. Every test calls this after changing filters and
    /// before waiting for the new rows.
    /// </summary>
    private static void Uygula(IRenderedComponent<TabPageLayout> tabs)
        => tabs.InvokeAsync(() => Masaustu(tabs, "button.btn-primary").First(b => b.TextContent.Trim() == "Uygula").Click()).GetAwaiter().GetResult();

    /// <summary>The cards the documents name: two branches, two customers and a supplier (the supplier filter lists it by aadi, unvan1), two stocks of two brands and two groups (the card keeps the group's name), a salesperson.</summary>
    internal static void Kartlar(Harness h)
    {
        // Branches first, so the invoices' a_sube_id values 1 and 2 show as Merkez and Kadıköy.
        Subeler(h);
        // Customers 1 and 2 and supplier 3. Only the supplier carries aadi and unvan1, the fields
        // the supplier filter lists it by.
        Kayitlar(h, "cari", new JObject { ["id"] = 1, ["kod"] = "M001", ["adi"] = "Aydın Gıda" }, new JObject { ["id"] = 2, ["kod"] = "M002", ["adi"] = "Ege Tekstil" },
            new JObject { ["id"] = 3, ["kod"] = "T001", ["adi"] = "Çelik Metal", ["aadi"] = "Çelik Metal", ["unvan1"] = "Çelik Metal" });
        // Level-1 product groups: id 1 Hırdavat and id 2 Bağlantı, both with a_akpas 1.
        Kayitlar(h, "stoktur/stoktur", new JObject { ["a_id"] = 1, ["a_adi"] = "Hırdavat", ["a_akpas"] = 1 }, new JObject { ["a_id"] = 2, ["a_adi"] = "Bağlantı", ["a_akpas"] = 1 });
        // Stock 1 is brand Acme in group Hırdavat, stock 2 brand Beta in group Bağlantı. The card
        // stores the group's name while the group filter sends the group's id, a pairing J60 and
        // J65 exercise.
        Kayitlar(h, "stok", new JObject { ["id"] = 1, ["kod"] = "STK1", ["adi"] = "Vida M8", ["a_marka"] = "Acme", ["a_grup1"] = "Hırdavat" },
            new JObject { ["id"] = 2, ["kod"] = "STK2", ["adi"] = "Somun M8", ["a_marka"] = "Beta", ["a_grup1"] = "Bağlantı" });
        // Salesperson a_id 1, the value J64 puts in an invoice's a_personel.
        Kayitlar(h, "personel", new JObject { ["a_id"] = 1, ["a_adi"] = "Ayşe Satış" });
    }

    /// <summary>A document as its screen stores it: the header (type, date, branch, account) and its lines (stock, quantity, unit price; VAT 20%).</summary>
    internal static JObject Fatura(int id, int tur, string tarih, int sube, int cari, params (int stok, double miktar, double fiyat)[] satirlar) => new()
    {
        ["a_id"] = id, ["a_tur"] = tur, ["a_bno"] = "F-" + id, ["a_tarih"] = tarih, ["a_sube_id"] = sube, ["a_ambar_id"] = 1, ["a_cari_id"] = cari,
        ["faturaDetay"] = new JArray(satirlar.Select((x, i) => new JObject
        {
            ["a_sira"] = i + 1, ["a_stok_id"] = x.stok, ["a_mik"] = x.miktar, ["a_sbrmmik"] = x.miktar, ["a_sbrmcrp"] = 1, ["a_sbrmfiy"] = x.fiyat, ["a_kdv"] = 20, ["a_isk"] = 0
        }))
    };

    /// <summary>An order (33 received, 34 given) as its screen stores it, its lines under satirlar.</summary>
    internal static JObject Siparis(int id, int tur, string tarih, int sube, int cari, params (int stok, double miktar, double fiyat)[] satirlar) => new()
    {
        ["a_id"] = id, ["a_tur"] = tur, ["a_bno"] = "S-" + id, ["a_tarih"] = tarih, ["a_sube_id"] = sube, ["a_ambar_id"] = 1, ["a_cari_id"] = cari,
        ["satirlar"] = new JArray(satirlar.Select((x, i) => new JObject
        {
            ["Sira"] = i + 1, ["StokId"] = x.stok, ["SatirBirimMiktar"] = x.miktar, ["SatirBirimCarpan"] = 1, ["SatirBirimFiyat"] = x.fiyat, ["Kdv"] = 20
        }))
    };

    /// <summary>
    /// Whole text of the desktop grid, used where a name must be absent from every row. Find fails
    /// if the grid is not drawn.
    /// </summary>
    private static string Izgara(IRenderedComponent<TabPageLayout> tabs) => tabs.Find(".d-md-block .dxbl-grid").TextContent;

    /// <summary>Chooses a filter entry and applies it: the other's row goes, the row of the chosen one stays as it was.</summary>
    private static void Secince(IRenderedComponent<TabPageLayout> tabs, string secenek, string giden, string kalan, string kalanSatiri)
    {
        // Ticks the option without clearing earlier ticks, so a caller that wants one entry alone
        // unticks the previous one first, as J60 and J65 do.
        Sec(tabs, secenek);
        Uygula(tabs);
        // Retries both checks until the render after Uygula satisfies them.
        tabs.WaitForAssertion(() =>
        {
            // The unchosen entry's name must be gone from the whole grid, not just from one row.
            Assert.DoesNotContain(giden, Izgara(tabs));
            // The kept row must match cell for cell, so the filter removed rows without changing
            // the remaining totals. Satiri throws unless exactly one row has a cell equal to the
            // name, so a duplicated row also fails here.
            Assert.Equal(kalanSatiri, Satiri(tabs, kalan));
        });
    }

    /// <summary>The cards and the invoices stored, the report opened as the menu does.</summary>
    private static IRenderedComponent<TabPageLayout> FaturalarlaAc(Harness h, string ekran, params JObject[] faturalar)
    {
        // Cards are written before the invoices, so every id the invoices name exists when the
        // screen opens.
        Kartlar(h);
        Kayitlar(h, "fatura", faturalar);
        // ekran is relative to Client.Pages.BI, e.g. SatisYonetimi.IsyeriBazliSatisRaporu.
        return Ac(h, "Client.Pages.BI." + ekran);
    }

    /// <summary>The cells of the desktop grid's row that shows the text.</summary>
    private static string Satiri(IRenderedComponent<TabPageLayout> tabs, string metin)
        => string.Join("|", tabs.FindAll(".d-md-block tr.dxbl-grid-data-row").Single(r => r.QuerySelectorAll("td").Any(td => td.TextContent.Trim() == metin)).QuerySelectorAll("td").Select(td => td.TextContent.Trim()));


    [Fact]
    public async Task J53_creditors_are_the_accounts_their_invoices_and_payments_leave_in_credit()
    {
        // Each test starts its own harness and disposes it asynchronously when the method ends.
        await using var h = await Harness.Start();
        CariHareketleri(h);
        var tabs = h.Open<AlacaklilarHesapDurumu>();

        // Demir Tedarik shows 300 purchased less 100 paid as -200, next to its code T001, so
        // credit balances are signed negative in this grid.
        tabs.WaitForAssertion(() => Assert.Contains(Satirlari(tabs), r => r.Contains("Demir Tedarik") && r.Contains("T001") && r.Contains("-200")));
        // The passive supplier is listed too while no account status is chosen.
        Assert.Contains(Satirlari(tabs), r => r.Contains("Kaya Metal"));
        // Yıldız Market's sales invoice leaves it in debit, so it is no creditor.
        Assert.DoesNotContain(Satirlari(tabs), r => r.Contains("Yıldız Market"));

        // Value 2 of the hesapdurumu select drops the active Demir Tedarik and keeps the passive
        // card Kaya Metal (akpas "0").
        Secim(tabs, "hesapdurumu", "2");
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.DoesNotContain(Satirlari(tabs), r => r.Contains("Demir Tedarik")));
        // Kaya Metal's 80 purchase, with no payment against it, shows as -80.
        Assert.Contains(Satirlari(tabs), r => r.Contains("Kaya Metal") && r.Contains("-80"));
    }

    [Fact]
    public async Task J54_debtors_are_the_accounts_their_invoices_and_receipts_leave_in_debit()
    {
        await using var h = await Harness.Start();
        CariHareketleri(h);
        var tabs = h.Open<BorclularHesapDurumu>();

        // Yıldız Market's row carries its invoice 350, receipt 150, balance 200 and the branch
        // name resolved from subeid 1.
        tabs.WaitForAssertion(() => Assert.Contains(Satirlari(tabs), r => r.Contains("Yıldız Market") && r.Contains("350") && r.Contains("150") && r.Contains("200") && r.Contains("Merkez")));
        Assert.Contains(Satirlari(tabs), r => r.Contains("Ege Tekstil") && r.Contains("Kadıköy"));
        // The supplier in credit is no debtor.
        Assert.DoesNotContain(Satirlari(tabs), r => r.Contains("Demir Tedarik"));

        // The branch filter is a checkbox labelled with the branch name. Ticking Merkez drops
        // Kadıköy's Ege Tekstil.
        Sec(tabs, "Merkez");
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.DoesNotContain(Satirlari(tabs), r => r.Contains("Ege Tekstil")));
        Assert.Contains(Satirlari(tabs), r => r.Contains("Yıldız Market"));
    }

    [Fact]
    public async Task J54_debtors_open_with_a_group_stored_without_a_rate_and_its_filter_keeps_its_accounts()
    {
        await using var h = await Harness.Start();
        // The group filter sends the group's id; a group without a rate is listed as any other.
        Kayitlar(h, "cari/hesapgrubu", new JObject { ["id"] = 1, ["adi"] = "Bayi" }, new JObject { ["id"] = 2, ["adi"] = "Perakende", ["oran"] = 5 });
        // Cards refer to their group by name in hgrp, while the filter works with the group's id.
        Kayitlar(h, "cari", new JObject { ["id"] = 1, ["kod"] = "M001", ["adi"] = "Yıldız Market", ["hgrp"] = "Bayi" }, new JObject { ["id"] = 2, ["kod"] = "M002", ["adi"] = "Ege Tekstil", ["hgrp"] = "Perakende" });
        // Sales invoices of 350 and 90, neither with a receipt.
        Kayitlar(h, "fatura", Fatura(1, 11, 1, 350), Fatura(2, 11, 2, 90));
        var tabs = h.Open<BorclularHesapDurumu>();
        tabs.WaitForAssertion(() => Assert.Contains(Satirlari(tabs), r => r.Contains("Ege Tekstil")));

        // Ticking Bayi, the group stored without a rate, keeps only its account.
        Sec(tabs, "Bayi");
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.DoesNotContain(Satirlari(tabs), r => r.Contains("Ege Tekstil")));
        Assert.Contains(Satirlari(tabs), r => r.Contains("Yıldız Market") && r.Contains("350"));
    }

    [Fact]
    public async Task J56_payments_sum_the_cash_card_and_cheque_payments_of_the_range_into_one_row()
    {
        await using var h = await Harness.Start();
        // Payments (30) of 600 and 400 today and 5000 at the year start. The 9999 receipt (29)
        // must not count.
        Kayitlar(h, "kasa/kasaislem", KasaFisi(1, 30, 600, Bugun), KasaFisi(2, 30, 400, Bugun), KasaFisi(3, 29, 9999, Bugun), KasaFisi(4, 30, 5000, YilBasi));
        // A bank entry of 49.5 today, counted among the payments.
        Kayitlar(h, "bankaislem", new JObject { ["id"] = 1, ["hesap_id"] = 1, ["tur"] = 74, ["mebla"] = 49.5, ["tarih"] = Bugun });
        // The type 3 own cheque of 250.5 is a payment. The type 1 customer cheque of 777 is not.
        Kayitlar(h, "ceksenet/bordro", Bordro(1, 3, 1, 250.5, Bugun, Bugun), Bordro(2, 1, 1, 777, Bugun, Bugun));
        var tabs = h.Open<OdemeRaporu>();
        // The opening range totals 5000 + 600 + 400 + 49.5 + 250.5 = 6,300.00, so it reaches back
        // to the year start.
        tabs.WaitForAssertion(() => Assert.Contains("6,300.00", tabs.Markup));

        // Today alone drops the 5000: 600 + 400 + 49.5 + 250.5 = 1,300.00.
        TarihAraligi(tabs, Bugun, Bugun);
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.Contains("1,300.00", tabs.Markup));
        // The cheque share appears on its own as 250.50.
        Assert.Contains("250.50", tabs.Markup);

        // The mobile view's toggle button with the pie icon switches that view to a chart. It is
        // clicked through the .d-md-none copy.
        await tabs.InvokeAsync(() => tabs.FindAll(".d-md-none .view-toggle-btn").First(b => b.QuerySelector("i.la-chart-pie") != null).Click());
        // After the toggle, the pie chart is drawn in the mobile view.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".d-md-none .dxbl-pie-chart")));

    }

    [Fact]
    public async Task J57_collections_count_the_cash_receipt_and_the_customer_cheque_and_nothing_outside_the_range()
    {
        await using var h = await Harness.Start();
        // A receipt (29) of 4000 counts as a collection. The 9999 payment (30) does not.
        Kayitlar(h, "kasa/kasaislem", KasaFisi(1, 29, 4000, Bugun), KasaFisi(2, 30, 9999, Bugun));
        // A customer cheque (type 1) of 1000 adds to the collections: 4000 + 1000 = 5,000.00.
        Kayitlar(h, "ceksenet/bordro", Bordro(1, 1, 1, 1000, Bugun, Bugun));
        var tabs = h.Open<TahsilatDurumu>();
        tabs.WaitForAssertion(() => Assert.Contains("5,000.00", tabs.Markup));

        // A range in 2001 holds none of the records.
        TarihAraligi(tabs, "2001-01-01", "2001-12-31");
        Uygula(tabs);
        // With nothing in range, the grid draws its empty-data row.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".d-md-block .dxbl-grid-empty-data")));
        // An empty range has to render the normal empty state, with no markup containing Bir
        // Sorunla.
        Assert.DoesNotContain("Bir Sorunla", tabs.Markup);
    }

    [Fact]
    public async Task J55_cheques_are_bounded_on_the_due_date_or_on_the_issue_date_the_filter_names()
    {
        await using var h = await Harness.Start();
        // Two customers, each with one cheque slip below.
        Kayitlar(h, "cari", new JObject { ["id"] = 1, ["kod"] = "C1", ["adi"] = "Kaya İnşaat" }, new JObject { ["id"] = 2, ["kod"] = "C2", ["adi"] = "Ege Tekstil" });
        // Both cheques are issued today. Kaya İnşaat's is due today, Ege Tekstil's in 40 days.
        Kayitlar(h, "ceksenet/bordro", Bordro(1, 1, 1, 1500, Bugun, Bugun), Bordro(2, 1, 2, 700, Bugun, DateTime.Today.AddDays(40).ToString("yyyy-MM-dd")));
        var tabs = h.Open<CekSenetDurumRaporu>();
        // Waits until the desktop view has loaded the first cheque.
        tabs.WaitForAssertion(() => Assert.Contains("Kaya İnşaat", tabs.Find(".d-md-block").TextContent));

        // A range of today alone, bounded on the due date by default, keeps Kaya İnşaat and drops
        // Ege Tekstil, whose cheque is due in 40 days.
        TarihAraligi(tabs, Bugun, Bugun);
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.Contains("Kaya İnşaat", tabs.Find(".d-md-block").TextContent));
        Assert.DoesNotContain(Satirlari(tabs), r => r.Contains("Ege Tekstil"));

        // tarihturu value 1 moves the bound to the issue date, which is today for both cheques, so
        // Ege Tekstil comes back.
        Secim(tabs, "tarihturu", "1");
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.Contains(Satirlari(tabs), r => r.Contains("Ege Tekstil")));
    }

    [Fact]
    public async Task J69_order_sufficiency_totals_the_orders_of_each_branch_less_the_return_orders_and_the_branch_filter_keeps_one()
    {
        await using var h = await Harness.Start();
        // Branches, so the rows read Merkez and Kadıköy.
        Subeler(h);
        // Lines as the order screen saves them (Tutar before the discount IskTut, VAT rate Kdv, its amount KdvTut after it); 126 is the sales return order.
        JObject Siparis(int id, int tur, int sube, double miktar, double fiyat, double isk = 0) => new()
        {
            ["a_id"] = id, ["a_tur"] = tur, ["a_sube_id"] = sube, ["a_tarih"] = Bugun,
            ["satirlar"] = new JArray { new JObject { ["StokId"] = 1, ["Mik"] = miktar, ["BrmFiy"] = fiyat, ["Tutar"] = miktar * fiyat, ["IskTut"] = isk, ["Kdv"] = 20, ["KdvTut"] = (miktar * fiyat - isk) / 5 } }
        };
        // Within this method the local Siparis hides the class's Siparis overloads. Merkez has 3 ×
        // 100 less a 50 discount = 250 with 50 VAT, 6 × 3.5 = 21 with 4.2 VAT, and a 100 return
        // with 20 VAT. Kadıköy has 4 × 1000 = 4000.
        Kayitlar(h, "siparis", Siparis(1, 33, 1, 3, 100, 50), Siparis(2, 33, 1, 6, 3.5), Siparis(3, 126, 1, 1, 100), Siparis(4, 33, 2, 4, 1000));
        var tabs = h.Open<SiparisYeterlilikRaporu>();
        // Merkez: quantity 3 + 6 = 9, returned 1, net 8. Amount 250 + 21 − 100 = 171, VAT 50 + 4.2
        // − 20 = 34.2, total 205.2.
        tabs.WaitForAssertion(() => Assert.Equal("Merkez|9|1|8|171|34.2|205.2", Satiri(tabs, "Merkez")));
        // Kadıköy's 4000 is on the page before the branch filter is applied.
        Assert.Contains("4000", tabs.Markup);

        // Ticking Merkez removes Kadıköy's row, and with it the only 4000.
        Sec(tabs, "Merkez");
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.DoesNotContain("4000", tabs.Markup));
    }

    [Fact]
    public async Task J70_stock_inventory_shows_what_the_slips_of_the_range_left_in_each_warehouse()
    {
        await using var h = await Harness.Start();
        // One stock card with its unit and prices, and one warehouse, the one the slips' depo_id 1
        // names.
        Kayitlar(h, "stok", new JObject { ["id"] = 1, ["kod"] = "STK9", ["adi"] = "Envanter Stok", ["a_birim"] = "ADET", ["a_afiyat"] = 2, ["a_sfiyat"] = 4 });
        Kayitlar(h, "ambar", new JObject { ["id"] = 1, ["kod"] = "D1", ["adi"] = "Merkez Depo" });
        JObject Fis(int id, int tur, double miktar, string tarih) => new()
        {
            ["id"] = id, ["tur"] = tur, ["depo_id"] = 1, ["tarih"] = tarih + "T00:00:00", ["detaylar"] = new JArray { new JObject { ["stok_id"] = 1, ["miktar"] = miktar } }
        };
        // Stock slips: tur 6 with 20 today, tur 10 with 8 today, and tur 6 with 500 at the year
        // start.
        Kayitlar(h, "stokislem", Fis(1, 6, 20, Bugun), Fis(2, 10, 8, Bugun), Fis(3, 6, 500, YilBasi));
        var tabs = h.Open<Client.Pages.BI.StokYonetimi.StokEnvanterRaporu>();
        // The inventory is listed by warehouse, so the warehouse's name appears.
        tabs.WaitForAssertion(() => Assert.Contains("Merkez Depo", tabs.Markup));
        // 512 = 500 + 20 − 8: the tur 6 slips add and the tur 10 slip subtracts.
        Assert.Contains(Satirlari(tabs), r => r.Contains("Envanter Stok") && r.Contains("512"));

        // The desktop filter asks only for the end date: the inventory as it stood then.
        await tabs.InvokeAsync(() => Masaustu(tabs, "input[type=date]")[0].Change(YilBasi));
        Uygula(tabs);
        // 500 with no 512 shows that the end date cut off today's slips.
        tabs.WaitForAssertion(() => Assert.Contains(Satirlari(tabs), r => r.Contains("Envanter Stok") && r.Contains("500") && !r.Contains("512")));
    }

    [Fact]
    public async Task J70_stock_inventory_with_two_product_groups_chosen_lists_the_stocks_of_both()
    {
        await using var h = await Harness.Start();
        // Two active level-1 groups with ids 1 and 2.
        Kayitlar(h, "stoktur/stoktur", new JObject { ["a_id"] = 1, ["a_adi"] = "Bağlantı", ["a_akpas"] = 1 }, new JObject { ["a_id"] = 2, ["a_adi"] = "Boya", ["a_akpas"] = 1 });
        // The stock cards keep the group's name in a_grup1.
        Kayitlar(h, "stok", new JObject { ["id"] = 1, ["kod"] = "STK1", ["adi"] = "Vida", ["a_grup1"] = "Bağlantı" }, new JObject { ["id"] = 2, ["kod"] = "STK2", ["adi"] = "Astar", ["a_grup1"] = "Boya" });
        // One tur 6 slip brings 5 Vida and 7 Astar into warehouse 1.
        Kayitlar(h, "stokislem", new JObject
        {
            ["id"] = 1, ["tur"] = 6, ["depo_id"] = 1, ["tarih"] = Bugun + "T00:00:00",
            ["detaylar"] = new JArray { new JObject { ["stok_id"] = 1, ["miktar"] = 5 }, new JObject { ["stok_id"] = 2, ["miktar"] = 7 } }
        });
        var tabs = h.Open<Client.Pages.BI.StokYonetimi.StokEnvanterRaporu>();
        // With no group filter, both stocks are listed.
        tabs.WaitForAssertion(() => Assert.Contains(Satirlari(tabs), r => r.Contains("Astar")));
        // Choosing level 1 in the grup select makes the filter list the stoktur groups as
        // checkboxes.
        Secim(tabs, "grup", "1");
        Uygula(tabs);
        // The wait ends once the level's group names, Boya among them, are drawn as options.
        tabs.WaitForAssertion(() => Assert.Contains(Masaustu(tabs, ".form-check"), c => c.TextContent.Trim() == "Boya"));

        // Bağlantı alone drops Astar, which belongs to Boya.
        Sec(tabs, "Bağlantı");
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.DoesNotContain(Satirlari(tabs), r => r.Contains("Astar")));
        // Boya is ticked while Bağlantı stays ticked, so both groups are chosen.
        Sec(tabs, "Boya");
        Uygula(tabs);
        // Both groups' stocks are listed with their quantities, 7 and 5.
        tabs.WaitForAssertion(() => Assert.Contains(Satirlari(tabs), r => r.Contains("Astar") && r.Contains("7")));
        Assert.Contains(Satirlari(tabs), r => r.Contains("Vida") && r.Contains("5"));
    }

    [Fact]
    public async Task J53_J70_group_filters_sent_as_a_groups_id_keep_the_accounts_and_stocks_of_that_group()
    {
        await using var h = await Harness.Start();
        // The creditors' group filter sends the group's id, not its rate (two groups share the whole part 12); the account keeps the group's name.
        Kayitlar(h, "cari/hesapgrubu", new JObject { ["id"] = 1, ["adi"] = "Toptan", ["oran"] = 12.5 }, new JObject { ["id"] = 2, ["adi"] = "Perakende", ["oran"] = 12 });
        // The cards hold the group's name in hgrp.
        Kayitlar(h, "cari", new JObject { ["id"] = 1, ["kod"] = "T001", ["adi"] = "Demir Tedarik", ["hgrp"] = "Toptan" }, new JObject { ["id"] = 2, ["kod"] = "T002", ["adi"] = "Kaya Metal", ["hgrp"] = "Perakende" });
        // Purchase invoices of 300 and 80, with no payments.
        Kayitlar(h, "fatura", Fatura(1, 17, 1, 300), Fatura(2, 17, 2, 80));
        var tabs = h.Open<AlacaklilarHesapDurumu>();
        tabs.WaitForAssertion(() => Assert.Contains(Satirlari(tabs), r => r.Contains("Kaya Metal")));
        // Toptan keeps Demir Tedarik alone, showing its full 300 as -300.
        Sec(tabs, "Toptan");
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.DoesNotContain(Satirlari(tabs), r => r.Contains("Kaya Metal")));
        Assert.Contains(Satirlari(tabs), r => r.Contains("Demir Tedarik") && r.Contains("-300"));

        // The inventory's product group is the id of a group of the chosen level (1: stoktur), the card keeping its name.
        Kayitlar(h, "stoktur/stoktur", new JObject { ["a_id"] = 1, ["a_adi"] = "Bağlantı", ["a_akpas"] = 1 }, new JObject { ["a_id"] = 2, ["a_adi"] = "Boya", ["a_akpas"] = 1 });
        // The inventory's files go into the same harness before the second screen is opened.
        Kayitlar(h, "stok", new JObject { ["id"] = 1, ["kod"] = "STK1", ["adi"] = "Vida", ["a_grup1"] = "Bağlantı" }, new JObject { ["id"] = 2, ["kod"] = "STK2", ["adi"] = "Astar", ["a_grup1"] = "Boya" });
        Kayitlar(h, "stokislem", new JObject
        {
            ["id"] = 1, ["tur"] = 6, ["depo_id"] = 1, ["tarih"] = Bugun + "T00:00:00",
            ["detaylar"] = new JArray { new JObject { ["stok_id"] = 1, ["miktar"] = 5 }, new JObject { ["stok_id"] = 2, ["miktar"] = 7 } }
        });
        // tabs now points at the inventory screen, and the checks below read only that screen.
        tabs = h.Open<Client.Pages.BI.StokYonetimi.StokEnvanterRaporu>();
        tabs.WaitForAssertion(() => Assert.Contains(Satirlari(tabs), r => r.Contains("Astar")));
        Secim(tabs, "grup", "1");
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.Contains(Masaustu(tabs, ".form-check"), c => c.TextContent.Trim() == "Bağlantı"));
        // Bağlantı, group id 1, keeps Vida with its 5 and drops Astar.
        Sec(tabs, "Bağlantı");
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.DoesNotContain(Satirlari(tabs), r => r.Contains("Astar")));
        Assert.Contains(Satirlari(tabs), r => r.Contains("Vida") && r.Contains("5"));
    }

    [Fact]
    public async Task J55_cheque_report_mobile_view_draws_its_filters_and_the_cheque_cards()
    {
        await using var h = await Harness.Start();
        Kayitlar(h, "cari", new JObject { ["id"] = 1, ["kod"] = "C1", ["adi"] = "Kaya İnşaat" });
        // One cheque of 1500 for the only customer, issued and due today.
        Kayitlar(h, "ceksenet/bordro", Bordro(1, 1, 1, 1500, Bugun, Bugun));
        var tabs = h.Open<CekSenetDurumRaporu>();

        // The customer's name is in the filters before the cards are drawn; the amount is on the card.
        tabs.WaitForAssertion(() => Assert.Contains("1,500.00", tabs.Find(".d-md-none").TextContent));
        // The customer's name appears in the mobile view as well.
        Assert.Contains("Kaya İnşaat", tabs.Find(".d-md-none").TextContent);
        // The mobile view draws its own six filter items.
        Assert.Equal(6, tabs.FindAll(".d-md-none .quavinex-filter-item").Count);
    }


    [Fact]
    public async Task J62_sales_by_branch_sum_the_sales_invoices_narrowed_by_dates_and_branch()
    {
        await using var h = await Harness.Start();
        // Merkez has a 10 × 10 sale today plus the retail invoice at the year start. Kadıköy has a
        // 5 × 40 sale today. The 100 × 100 purchase invoice in Merkez is left out.
        var tabs = FaturalarlaAc(h, "SatisYonetimi.IsyeriBazliSatisRaporu", Fatura(1, 11, Bugun, 1, 1, (1, 10, 10)), Fatura(2, 11, Bugun, 2, 2, (2, 5, 40)), Fatura(3, 10, YilBasi, 1, 1, (1, 1, 60)),
            Fatura(4, 17, Bugun, 1, 3, (1, 100, 100)));
        // The retail invoice (10) is priced with VAT: 60 is 50 and its VAT; the purchase invoice is no sale.
        tabs.WaitForAssertion(() => Assert.Equal("Merkez|11|150|180", Satiri(tabs, "Merkez")));
        // Kadıköy: quantity 5, net 200, 240 with 20% VAT.
        Assert.Equal("Kadıköy|5|200|240", Satiri(tabs, "Kadıköy"));

        // Today alone drops the year-start retail invoice, leaving Merkez at 10|100|120.
        TarihAraligi(tabs, Bugun, Bugun);
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.Equal("Merkez|10|100|120", Satiri(tabs, "Merkez")));

        // Ticking Kadıköy drops Merkez, while Kadıköy's row keeps 5|200|240.
        Secince(tabs, "Kadıköy", "Merkez", "Kadıköy", "Kadıköy|5|200|240");

        // The Kadıköy tick stays on, and the empty 2001 range leaves no rows in either view.
        TarihAraligi(tabs, "2001-01-01", "2001-12-31");
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".d-md-block .dxbl-grid-empty-data")));
        // The mobile view shows the veribulunamadi text where the cards would be.
        Assert.Contains("veribulunamadi", tabs.Find(".d-md-none").TextContent);
    }

    [Fact]
    public async Task J63_sales_by_customer_sum_each_customers_invoices_narrowed_by_dates_and_customer()
    {
        await using var h = await Harness.Start();
        // Aydın Gıda has a 10 × 10 sale today and a 5 × 40 sale at the year start in Kadıköy. Ege
        // Tekstil has one 1 × 10 sale. Çelik Metal has only a purchase.
        var tabs = FaturalarlaAc(h, "SatisYonetimi.MusteriBazliSatisRaporu", Fatura(1, 11, Bugun, 1, 1, (1, 10, 10)), Fatura(2, 11, YilBasi, 2, 1, (2, 5, 40)), Fatura(3, 11, Bugun, 1, 2, (1, 1, 10)),
            Fatura(4, 17, Bugun, 1, 3, (1, 100, 100)));
        // Both of Aydın Gıda's invoices count whatever their branch: 15 units, 100 + 200 = 300,
        // 360 with VAT.
        tabs.WaitForAssertion(() => Assert.Equal("Aydın Gıda|15|300|360", Satiri(tabs, "Aydın Gıda")));
        // A supplier with only a purchase invoice gets no sales row.
        Assert.DoesNotContain("Çelik Metal", Izgara(tabs));

        TarihAraligi(tabs, Bugun, Bugun);
        Uygula(tabs);
        // Today alone keeps the 10 × 10 invoice: 10|100|120.
        tabs.WaitForAssertion(() => Assert.Equal("Aydın Gıda|10|100|120", Satiri(tabs, "Aydın Gıda")));
        // Choosing Ege Tekstil drops Aydın Gıda and leaves 1|10|12.
        Secince(tabs, "Ege Tekstil", "Aydın Gıda", "Ege Tekstil", "Ege Tekstil|1|10|12");
    }

    [Fact]
    public async Task J58_purchases_by_month_sum_the_purchase_invoices_of_the_chosen_year()
    {
        await using var h = await Harness.Start();
        // Two year-start purchases in different branches, 5 × 20 and 1 × 10, and a sale that must
        // not count.
        var tabs = FaturalarlaAc(h, "SatinAlmaYonetimi.AylaraGoreAlimRaporu", Fatura(1, 17, YilBasi, 1, 3, (1, 5, 20)), Fatura(2, 17, YilBasi, 2, 3, (2, 1, 10)), Fatura(3, 11, YilBasi, 1, 1, (1, 50, 50)));
        // The January row, labelled Ocak, has quantity 6, none returned, net 6, amount 110, VAT 22
        // and total 132.
        tabs.WaitForAssertion(() => Assert.Equal(DateTime.Today.Year + "|Ocak|6|0|6|110|22|132", Satiri(tabs, "Ocak")));

        // Last year chosen in the first select leaves no invoice in range.
        await tabs.InvokeAsync(() => Masaustu(tabs, ".quavinex-filter-item select")[0].Change((DateTime.Today.Year - 1).ToString()));
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".d-md-block .dxbl-grid-empty-data")));
    }

    [Fact]
    public async Task J59_purchases_by_supplier_sum_each_suppliers_invoices_and_the_supplier_filter_keeps_one()
    {
        await using var h = await Harness.Start();
        // Çelik Metal (3) has two purchases today and Ege Tekstil one. Aydın Gıda has only a sale.
        var tabs = FaturalarlaAc(h, "SatinAlmaYonetimi.TedarikciBazliAlimRaporu", Fatura(1, 17, Bugun, 1, 3, (1, 5, 20)), Fatura(2, 17, Bugun, 1, 3, (2, 1, 10)), Fatura(3, 17, Bugun, 1, 2, (2, 2, 10)),
            Fatura(4, 11, Bugun, 1, 1, (1, 50, 50)));
        // 5 + 1 = 6 units, 100 + 10 = 110, 132 with VAT.
        tabs.WaitForAssertion(() => Assert.Equal("Çelik Metal|6|110|132", Satiri(tabs, "Çelik Metal")));
        // 2 × 10 = 20, 24 with VAT.
        Assert.Equal("Ege Tekstil|2|20|24", Satiri(tabs, "Ege Tekstil"));
        Assert.DoesNotContain("Aydın Gıda", Izgara(tabs));

        // Choosing Çelik Metal drops Ege Tekstil's row.
        Secince(tabs, "Çelik Metal", "Ege Tekstil", "Çelik Metal", "Çelik Metal|6|110|132");
    }

    [Fact]
    public async Task J60_purchases_by_product_sum_each_stocks_lines_and_the_stock_and_group_filters_keep_one()
    {
        await using var h = await Harness.Start();
        // Stock 2 is bought 1 × 10 and 3 × 10 in two branches, stock 1 is bought 5 × 20, and the
        // 50 × 50 sale of stock 2 is left out.
        var tabs = FaturalarlaAc(h, "SatinAlmaYonetimi.UrunBazliAlmRaporu", Fatura(1, 17, Bugun, 1, 3, (1, 5, 20), (2, 1, 10)), Fatura(2, 17, Bugun, 2, 3, (2, 3, 10)), Fatura(3, 11, Bugun, 1, 1, (2, 50, 50)));
        // Somun M8: 1 + 3 = 4 units, none returned, amount 40, VAT 8, total 48.
        tabs.WaitForAssertion(() => Assert.Equal("Somun M8|4|0|4|40|8|48", Satiri(tabs, "Somun M8")));
        // Vida M8: 5 units, amount 100, VAT 20, total 120.
        Assert.Equal("Vida M8|5|0|5|100|20|120", Satiri(tabs, "Vida M8"));

        // The stock filter lists stocks by name. Choosing Somun M8 drops Vida M8.
        Secince(tabs, "Somun M8", "Vida M8", "Somun M8", "Somun M8|4|0|4|40|8|48");

        // The group filter sends the group's id.
        Sec(tabs, "Somun M8", false);
        // With Somun M8 unticked first, Hırdavat, group id 1 stored on Vida M8 as a name, keeps
        // Vida M8 and drops Somun M8.
        Secince(tabs, "Hırdavat", "Somun M8", "Vida M8", "Vida M8|5|0|5|100|20|120");
    }

    [Fact]
    public async Task J61_sales_by_month_count_returns_against_the_sales()
    {
        await using var h = await Harness.Start();
        // A 10 × 10 sale, a tur 13 invoice of 2 × 10 and a purchase, all at the year start.
        var tabs = FaturalarlaAc(h, "SatisYonetimi.AylaraGoreSatisRaporu", Fatura(1, 11, YilBasi, 1, 1, (1, 10, 10)), Fatura(2, 13, YilBasi, 1, 1, (1, 2, 10)), Fatura(3, 17, YilBasi, 1, 3, (1, 50, 50)));
        // The tur 13 invoice counts as a return: 10 sold, 2 returned, net 8, amount 80, VAT 16,
        // total 96. The purchase adds nothing.
        tabs.WaitForAssertion(() => Assert.Equal(DateTime.Today.Year + "|Ocak|10|2|8|80|16|96", Satiri(tabs, "Ocak")));
    }

    [Fact]
    public async Task J64_sales_by_salesperson_sum_the_invoices_of_each_salesperson()
    {
        await using var h = await Harness.Start();
        // The first invoice is built, then given a_personel 1, the salesperson from Kartlar.
        var satici = Fatura(1, 11, Bugun, 1, 1, (1, 10, 10));
        satici["a_personel"] = 1;
        var tabs = FaturalarlaAc(h, "SatisYonetimi.PersonelBazliSatisRaporu", satici, Fatura(2, 11, Bugun, 1, 2, (2, 5, 40)));
        // The invoice without a salesperson is nobody's sale.
        tabs.WaitForAssertion(() => Assert.Equal("Ayşe Satış|10|10|0|100|20|120", Satiri(tabs, "Ayşe Satış")));
        // Only one row, because the second invoice has no a_personel.
        Assert.Single(tabs.FindAll(".d-md-block tr.dxbl-grid-data-row"));

        // The salesperson's invoice is in Merkez, so choosing Kadıköy empties the grid.
        Sec(tabs, "Kadıköy");
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".d-md-block .dxbl-grid-empty-data")));
    }

    [Fact]
    public async Task J65_sales_by_product_count_returns_and_the_brand_and_group_filters_keep_their_products()
    {
        await using var h = await Harness.Start();
        // The brand filter numbers the brands with a name in their stored order: Beta is 1.
        Kayitlar(h, "stok_marka", new JObject { ["id"] = 1, ["adi"] = "Acme" }, new JObject { ["id"] = 2, ["adi"] = "" }, new JObject { ["id"] = 3, ["adi"] = "Beta" });
        // Vida M8 is sold 10 × 10 and comes back 2 × 10 under tur 13. Somun M8 is sold 5 × 40 in
        // Kadıköy.
        var tabs = FaturalarlaAc(h, "SatisYonetimi.UrunBazliSatisRaporu", Fatura(1, 11, Bugun, 1, 1, (1, 10, 10)), Fatura(2, 13, Bugun, 1, 1, (1, 2, 10)), Fatura(3, 11, Bugun, 2, 2, (2, 5, 40)));
        // 10 sold, 2 returned, net 8, amount 80, VAT 16, total 96.
        tabs.WaitForAssertion(() => Assert.Equal("Vida M8|10|2|8|80|16|96", Satiri(tabs, "Vida M8")));
        Assert.Equal("Somun M8|5|0|5|200|40|240", Satiri(tabs, "Somun M8"));

        // Beta is Somun M8's brand, so it keeps Somun M8 and drops Vida M8.
        Secince(tabs, "Beta", "Vida M8", "Somun M8", "Somun M8|5|0|5|200|40|240");

        // Beta is unticked before the group is chosen, so the two filters are not combined.
        Sec(tabs, "Beta", false);
        // Hırdavat, group id 1, keeps Vida M8 with its return still counted.
        Secince(tabs, "Hırdavat", "Somun M8", "Vida M8", "Vida M8|10|2|8|80|16|96");
    }

    [Fact]
    public async Task J66_purchase_orders_by_branch_show_what_was_received_and_the_footer_refreshes()
    {
        await using var h = await Harness.Start();
        // Kartlar supplies the branches, supplier 3 and the stocks the orders name.
        Kartlar(h);
        // Purchase order 1 (34) of 10 × 10 for supplier 3, and a sales order (33) that must stay
        // out.
        Kayitlar(h, "siparis", Siparis(1, 34, Bugun, 1, 3, (1, 10, 10)), Siparis(2, 33, Bugun, 1, 1, (1, 99, 99)));
        // Waybill 1 is tied to the order through a_yer, a_yerid and a_yertur and carries 4 units,
        // its line id and quantity stored as strings. Waybill 2 carries 3 units through the line's
        // s_sip_id.
        Kayitlar(h, "irsaliye", new JObject
        {
            ["a_id"] = 1, ["a_tur"] = 96, ["a_tarih"] = Bugun, ["a_yer"] = "SIPARIS", ["a_yerid"] = "1", ["a_yertur"] = "34",
            ["faturaDetay"] = new JArray { new JObject { ["s_sid"] = "1", ["s_miktar"] = "4", ["s_fiyat"] = 10 } }
        }, new JObject
        {
            // A waybill that took the order's lines through its order link names the order on each line.
            ["a_id"] = 2, ["a_tur"] = 96, ["a_tarih"] = Bugun,
            ["faturaDetay"] = new JArray { new JObject { ["sid"] = 1, ["s_sid"] = null, ["s_miktar"] = "3", ["s_sip_id"] = 1 } }
        });
        // The invoice made from the order over its waybill brings nothing more.
        var fatura = Fatura(1, 17, Bugun, 1, 3, (1, 4, 10));
        (fatura["a_yer"], fatura["a_yerid"], fatura["a_yertur"]) = ("SIPARIS", "1", "34");
        // The purchase invoice names the same order, and the fatura_irsaliye record ties it to
        // waybill 1.
        Kayitlar(h, "fatura", fatura);
        Kayitlar(h, "fatura_irsaliye", new JObject { ["fatura_id"] = 1, ["fatura_tur"] = 17, ["evrak_id"] = 1, ["evrak_tur"] = 96 });
        // The purchase orders report is opened by name through Ac.
        var tabs = Ac(h, "Client.Pages.BI.SiparisYonetimi.AlisSiparisleriRaporu");
        // 4 of the 10 ordered came with the waybill made from the order, 3 with the linked one; the sales order is left out.
        tabs.WaitForAssertion(() => Assert.Equal("Merkez|10|7|3|100|100|20|120", Satiri(tabs, "Merkez")));

        // The orders file is rewritten with order 1 unchanged plus a new purchase order 3 of 1 ×
        // 50. The waybills stay as they were.
        Kayitlar(h, "siparis", Siparis(1, 34, Bugun, 1, 3, (1, 10, 10)), Siparis(3, 34, Bugun, 1, 3, (2, 1, 50)));
        // The tab's yenile button reloads the report without reopening it.
        await tabs.InvokeAsync(() => tabs.Find("button[title='yenile']").Click());
        // Ordered 10 + 1 = 11, received 7, waiting 4. Amount 100 + 50 = 150, VAT 30, total 180.
        tabs.WaitForAssertion(() => Assert.Equal("Merkez|11|7|4|150|150|30|180", Satiri(tabs, "Merkez")));

        // The kapat button closes the tab, leaving no tab title.
        await tabs.InvokeAsync(() => tabs.Find("button[title='kapat']").Click());
        tabs.WaitForAssertion(() => Assert.Empty(tabs.FindAll(".tab-page-title")));
    }

    [Fact]
    public async Task J67_orders_by_month_show_their_year_start_at_the_kind_the_filter_shows_and_take_each_choice()
    {
        await using var h = await Harness.Start();
        // Cards for the branch, accounts and stock the orders name.
        Kartlar(h);
        // A purchase order (34) of 5 × 20 and a sales order (33) of 1 × 10, both at the year
        // start.
        Kayitlar(h, "siparis", Siparis(1, 34, YilBasi, 1, 3, (1, 5, 20)), Siparis(2, 33, YilBasi, 1, 1, (1, 1, 10)));
        var tabs = Ac(h, "Client.Pages.BI.SiparisYonetimi.AylaraGoreSiparisRaporu");
        // The filter shows the purchase orders (34) first, and so the report asks them.
        tabs.WaitForAssertion(() => Assert.Equal(DateTime.Today.Year + "|Ocak|5|100|120", Satiri(tabs, "Ocak")));

        // The second select is the order kind. Value 33 switches to the sales orders: 1 unit, 10,
        // 12.
        await tabs.InvokeAsync(() => Masaustu(tabs, ".quavinex-filter-item select")[1].Change("33"));
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.Equal(DateTime.Today.Year + "|Ocak|1|10|12", Satiri(tabs, "Ocak")));

        // Chosen again, the purchase orders are asked though they are the filter's default.
        await tabs.InvokeAsync(() => Masaustu(tabs, ".quavinex-filter-item select")[1].Change("34"));
        Uygula(tabs);
        // Back on 34, the row again shows 5|100|120, as it did on opening.
        tabs.WaitForAssertion(() => Assert.Equal(DateTime.Today.Year + "|Ocak|5|100|120", Satiri(tabs, "Ocak")));
    }

    [Fact]
    public async Task J68_sales_orders_status_filter_keeps_the_orders_shipped_in_full_and_the_chart_shows_them()
    {
        await using var h = await Harness.Start();
        // In Kartlar, customer 1 is Aydın Gıda and customer 2 is Ege Tekstil.
        Kartlar(h);
        // Order 1 is Ege Tekstil's 5 × 100, order 2 Aydın Gıda's 9 × 100, and order 3 is a
        // purchase order.
        Kayitlar(h, "siparis", Siparis(1, 33, Bugun, 1, 2, (1, 5, 100)), Siparis(2, 33, Bugun, 1, 1, (1, 9, 100)), Siparis(3, 34, Bugun, 1, 3, (1, 1, 1)));
        // A tur 41 waybill tied to order 1 by a_yer, a_yerid and a_yertur, shipping all 5 units.
        Kayitlar(h, "irsaliye", new JObject
        {
            ["a_id"] = 1, ["a_tur"] = 41, ["a_tarih"] = Bugun, ["a_yer"] = "SIPARIS", ["a_yerid"] = "1", ["a_yertur"] = "33",
            ["faturaDetay"] = new JArray { new JObject { ["s_sid"] = "1", ["s_miktar"] = "5", ["s_fiyat"] = 100 } }
        });
        var tabs = h.Open<SatisSiparisleriRaporu>();
        tabs.WaitForAssertion(() => Assert.Contains("Aydın Gıda", Izgara(tabs)));
        // Order 2 waits in full; order 1 went with its waybill (ordered, shipped, waiting, then the amounts).
        Assert.EndsWith("|1080|180|9|0|9|0|1080", Satiri(tabs, "Aydın Gıda"));
        // Ege Tekstil: 600 with 100 VAT, 5 ordered, 5 shipped, 0 waiting, then 600 shipped and 0
        // waiting in amount.
        Assert.EndsWith("|600|100|5|5|0|600|0", Satiri(tabs, "Ege Tekstil"));

        // The tamamlanan option keeps only the orders shipped in full.
        Sec(tabs, "tamamlanan");
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.DoesNotContain("Aydın Gıda", Izgara(tabs)));
        Assert.Contains("Ege Tekstil", Izgara(tabs));

        // The desktop chart view opens from the button with the line-chart icon.
        await tabs.InvokeAsync(() => tabs.FindAll(".d-md-block button.view-btn").First(b => b.QuerySelector("i.fa-chart-line") != null).Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".d-md-block .ultra-chart-card")));
        // The chart card shows the customer of the order that is left.
        Assert.Contains("Ege Tekstil", tabs.Find(".d-md-block .ultra-chart-card").TextContent);
    }

    [Fact]
    public async Task J68_mobile_view_applies_its_own_branch_filter_and_lists_the_orders_as_cards()
    {
        await using var h = await Harness.Start();
        Kartlar(h);
        // One sales order in Merkez for Ege Tekstil and one in Kadıköy for Aydın Gıda.
        Kayitlar(h, "siparis", Siparis(1, 33, Bugun, 1, 2, (1, 5, 100)), Siparis(2, 33, Bugun, 2, 1, (1, 9, 100)));
        var tabs = h.Open<SatisSiparisleriRaporu>();
        // The mobile view lists each order as a sales card.
        tabs.WaitForAssertion(() => Assert.Equal(2, tabs.FindAll(".d-md-none .sales-card").Count));

        // The mobile copy of the filter has its own checkboxes and Uygula button, found under
        // .d-md-none.
        await tabs.InvokeAsync(() => tabs.FindAll(".d-md-none .form-check").First(c => c.TextContent.Trim() == "Kadıköy").QuerySelector("input")!.Change(true));
        await tabs.InvokeAsync(() => tabs.FindAll(".d-md-none button.btn-primary").First(b => b.TextContent.Trim() == "Uygula").Click());

        // Only the Kadıköy order is left, and it is Aydın Gıda's.
        tabs.WaitForAssertion(() => Assert.Single(tabs.FindAll(".d-md-none .sales-card")));
        Assert.Contains("Aydın Gıda", tabs.Find(".d-md-none .sales-card").TextContent);
    }
}
