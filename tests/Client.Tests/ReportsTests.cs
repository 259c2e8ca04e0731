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
    private static readonly string Bugun = DateTime.Today.ToString("yyyy-MM-dd");
    private static readonly string GecenAy = DateTime.Today.AddMonths(-1).ToString("yyyy-MM-dd");

    /// <summary>A report's rows as the stand-in keeps them, under its /api/Bi route.</summary>
    private static void Satirlar(Harness h, string rapor, params JObject[] satirlar)
        => File.WriteAllText(Path.Combine(h.DataFolder, "api_bi_" + rapor.ToLowerInvariant() + ".json"), new JArray(satirlar).ToString());

    private static void Subeler(Harness h)
        => File.WriteAllText(Path.Combine(h.DataFolder, "sube.json"), new JArray
        {
            new JObject { ["id"] = 1, ["kod"] = "MRK", ["adi"] = "Merkez", ["oid"] = 1 },
            new JObject { ["id"] = 2, ["kod"] = "KDK", ["adi"] = "Kadıköy", ["oid"] = 1 }
        }.ToString());

    private static IRenderedComponent<TabPageLayout> Ac(Harness h, string ekran)
    {
        var tip = typeof(IsyeriBazliSatisRaporu).Assembly.GetType(ekran, throwOnError: true);
        return (IRenderedComponent<TabPageLayout>)typeof(Harness).GetMethod(nameof(Harness.Open))!.MakeGenericMethod(tip!).Invoke(h, null)!;
    }

    /// <summary>The desktop layout's filter bar (the mobile view is drawn beside it, hidden by CSS).</summary>
    private static IReadOnlyList<IElement> Masaustu(IRenderedComponent<TabPageLayout> tabs, string secici)
        => tabs.FindAll(".d-md-block " + secici);

    private static void TarihAraligi(IRenderedComponent<TabPageLayout> tabs, string bas, string bit)
    {
        tabs.InvokeAsync(() => Masaustu(tabs, ".quavinex-filter-item select")[0].Change("7")).GetAwaiter().GetResult();
        tabs.InvokeAsync(() => Masaustu(tabs, "input[type=date]")[0].Change(bas)).GetAwaiter().GetResult();
        tabs.InvokeAsync(() => Masaustu(tabs, "input[type=date]")[1].Change(bit)).GetAwaiter().GetResult();
    }

    private static void Sec(IRenderedComponent<TabPageLayout> tabs, string secenek)
        => tabs.InvokeAsync(() => Masaustu(tabs, ".form-check").First(c => c.TextContent.Trim() == secenek).QuerySelector("input")!.Change(true)).GetAwaiter().GetResult();

    private static void Uygula(IRenderedComponent<TabPageLayout> tabs)
        => tabs.InvokeAsync(() => Masaustu(tabs, "button.btn-primary").First(b => b.TextContent.Trim() == "Uygula").Click()).GetAwaiter().GetResult();

    private static string Satir(params (string, object)[] alanlar)
    {
        var o = new JObject();
        foreach (var (ad, deger) in alanlar)
            o[ad] = JToken.FromObject(deger);
        return o.ToString(Newtonsoft.Json.Formatting.None);
    }

    private static readonly string Ocak = new DateTime(DateTime.Today.Year, 1, 1).ToString("yyyy-MM-dd");

    internal static void Yaz(Harness h, string tablo, params JObject[] kayitlar)
        => File.WriteAllText(Path.Combine(h.DataFolder, tablo + ".json"), new JArray(kayitlar).ToString());

    /// <summary>The cards the documents name: two branches, two customers and a supplier (the supplier filter lists it by aadi, unvan1), two stocks of two brands, a salesperson.</summary>
    internal static void Kartlar(Harness h)
    {
        Subeler(h);
        Yaz(h, "cari", new JObject { ["id"] = 1, ["kod"] = "M001", ["adi"] = "Aydın Gıda" }, new JObject { ["id"] = 2, ["kod"] = "M002", ["adi"] = "Ege Tekstil" },
            new JObject { ["id"] = 3, ["kod"] = "T001", ["adi"] = "Çelik Metal", ["aadi"] = "Çelik Metal", ["unvan1"] = "Çelik Metal" });
        Yaz(h, "stok", new JObject { ["id"] = 1, ["kod"] = "STK1", ["adi"] = "Vida M8", ["a_marka"] = "Acme" }, new JObject { ["id"] = 2, ["kod"] = "STK2", ["adi"] = "Somun M8", ["a_marka"] = "Beta" });
        Yaz(h, "personel", new JObject { ["a_id"] = 1, ["a_adi"] = "Ayşe Satış" });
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

    private static string Izgara(IRenderedComponent<TabPageLayout> tabs) => tabs.Find(".d-md-block .dxbl-grid").TextContent;

    /// <summary>Chooses a filter entry and applies it: the other's row goes, the row of the chosen one stays as it was.</summary>
    private static void Secince(IRenderedComponent<TabPageLayout> tabs, string secenek, string giden, string kalan, string kalanSatiri)
    {
        Sec(tabs, secenek);
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.DoesNotContain(giden, Izgara(tabs)));
        Assert.Equal(kalanSatiri, Satiri(tabs, kalan));
    }

    /// <summary>The cards and the invoices stored, the report opened as the menu does.</summary>
    private static IRenderedComponent<TabPageLayout> FaturalarlaAc(Harness h, string ekran, params JObject[] faturalar)
    {
        Kartlar(h);
        Yaz(h, "fatura", faturalar);
        return Ac(h, "Client.Pages.BI." + ekran);
    }

    /// <summary>The cells of the desktop grid's row that shows the text.</summary>
    private static string Satiri(IRenderedComponent<TabPageLayout> tabs, string metin)
        => string.Join("|", tabs.FindAll(".d-md-block tr.dxbl-grid-data-row").Single(r => r.QuerySelectorAll("td").Any(td => td.TextContent.Trim() == metin)).QuerySelectorAll("td").Select(td => td.TextContent.Trim()));

    public static TheoryData<string, string, string, string, string> Raporlar() => new()
    {
        { "J53", "FinansYonetimi.AlacaklilarHesapDurumu", "AlacakliHesapDurumRaporu",
            Satir(("Borclu", "Demir Tedarik"), ("BorcKodu", "T001"), ("Borc", 100), ("Alacak", 300), ("Bakiye", -200), ("Sube", "Merkez"), ("SubeId", 1)), "Demir Tedarik" },
        { "J54", "FinansYonetimi.BorclularHesapDurumu", "BorcluHesapDurumRaporu",
            Satir(("Borclu", "Yıldız Market"), ("BorcluKodu", "M001"), ("Borc", 300), ("Alacak", 100), ("Bakiye", 200), ("Sube", "Merkez"), ("SubeId", 1)), "Yıldız Market" },
        { "J55", "FinansYonetimi.CekSenetDurumRaporu", "CekSenetDurumRaporu",
            Satir(("Cari", "Kaya İnşaat"), ("Tutar", 1500), ("TanzimTarihi", Bugun), ("VadeTarihi", Bugun), ("durumId", 1)), "Kaya İnşaat" },
        { "J56", "FinansYonetimi.OdemeRaporu", "OdemeRaporu",
            Satir(("Nakit", 1234.5), ("Cek", 200), ("Pos", 300), ("Tarih", Bugun)), "1,734.50" },
        { "J57", "FinansYonetimi.TahsilatDurumu", "TahsilatDurumRaporu",
            Satir(("Nakit", 4000), ("Cek", 250), ("Pos", 750), ("Tarih", Bugun)), "5,000.00" },
        { "J69", "SiparisYonetimi.SiparisYeterlilikRaporu", "SiparisYeterlilikRaporu",
            Satir(("Sube", "Merkez"), ("SubeId", 1), ("Miktar", 9), ("GenelTutar", 321), ("Tarih", Bugun)), "321" },
        { "J70", "StokYonetimi.StokEnvanterRaporu", "StokEnvanterRaporu",
            Satir(("Kod", "STK9"), ("StokAdi", "Envanter Stok"), ("Birim", "ADET"), ("Grup", "Hırdavat"), ("AlisFiyat", 2), ("SatisFiyat", 4), ("AmbarKalanlar", new JObject { ["Merkez Depo"] = 12 })), "Envanter Stok" },
    };

    [Theory]
    [MemberData(nameof(Raporlar))]
    public async Task Report_opens_from_the_menu_and_shows_the_rows_stored_under_its_route(string job, string ekran, string rota, string satir, string gorunen)
    {
        await using var h = await Harness.Start();
        Satirlar(h, rota, JObject.Parse(satir));

        var tabs = Ac(h, "Client.Pages.BI." + ekran);

        tabs.WaitForAssertion(() => Assert.Contains(gorunen, tabs.Markup), TimeSpan.FromSeconds(5));
        Assert.Empty(tabs.FindAll(".quavinex-toasts .toast"));
    }

    [Fact]
    public async Task J56_payments_total_the_kinds_and_a_route_without_rows_shows_no_error()
    {
        await using var h = await Harness.Start();
        Satirlar(h, "OdemeRaporu", new JObject { ["Nakit"] = 1000, ["Cek"] = 250.5, ["Pos"] = 49.5, ["Tarih"] = Bugun });
        var tabs = h.Open<OdemeRaporu>();

        tabs.WaitForAssertion(() => Assert.Contains("1,300.00", tabs.Markup));
        Assert.Contains("250.50", tabs.Markup);

        await tabs.InvokeAsync(() => tabs.FindAll(".d-md-none .view-toggle-btn").First(b => b.QuerySelector("i.la-chart-pie") != null).Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".d-md-none .dxbl-pie-chart")));

        await using var bos = await Harness.Start();
        var bosTabs = bos.Open<TahsilatDurumu>();
        bosTabs.WaitForAssertion(() => Assert.NotEmpty(bosTabs.FindAll(".d-md-block .dxbl-grid-empty-data")));
        Assert.DoesNotContain("Bir Sorunla", bosTabs.Markup);
    }

    [Fact]
    public async Task J55_cheque_report_mobile_view_draws_its_filters_and_the_cheque_cards()
    {
        await using var h = await Harness.Start();
        Satirlar(h, "CekSenetDurumRaporu",
            new JObject { ["Cari"] = "Kaya İnşaat", ["Tutar"] = 1500, ["TanzimTarihi"] = Bugun, ["VadeTarihi"] = Bugun, ["durumId"] = 1 });
        var tabs = h.Open<CekSenetDurumRaporu>();

        tabs.WaitForAssertion(() => Assert.Contains("Kaya İnşaat", tabs.Find(".d-md-none").TextContent));
        Assert.Equal(6, tabs.FindAll(".d-md-none .quavinex-filter-item").Count);
        Assert.Contains("1,500.00", tabs.Find(".d-md-none").TextContent);
    }

    [Fact]
    public async Task J62_sales_by_branch_sum_the_sales_invoices_narrowed_by_dates_and_branch()
    {
        await using var h = await Harness.Start();
        var tabs = FaturalarlaAc(h, "SatisYonetimi.IsyeriBazliSatisRaporu", Fatura(1, 11, Bugun, 1, 1, (1, 10, 10)), Fatura(2, 11, Bugun, 2, 2, (2, 5, 40)), Fatura(3, 10, Ocak, 1, 1, (1, 1, 60)),
            Fatura(4, 17, Bugun, 1, 3, (1, 100, 100)));
        // The retail invoice (10) is priced with VAT: 60 is 50 and its VAT; the purchase invoice is no sale.
        tabs.WaitForAssertion(() => Assert.Equal("Merkez|11|150|180", Satiri(tabs, "Merkez")));
        Assert.Equal("Kadıköy|5|200|240", Satiri(tabs, "Kadıköy"));

        TarihAraligi(tabs, Bugun, Bugun);
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.Equal("Merkez|10|100|120", Satiri(tabs, "Merkez")));

        Secince(tabs, "Kadıköy", "Merkez", "Kadıköy", "Kadıköy|5|200|240");

        TarihAraligi(tabs, "2001-01-01", "2001-12-31");
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".d-md-block .dxbl-grid-empty-data")));
        Assert.Contains("veribulunamadi", tabs.Find(".d-md-none").TextContent);
    }

    [Fact]
    public async Task J63_sales_by_customer_sum_each_customers_invoices_narrowed_by_dates_and_customer()
    {
        await using var h = await Harness.Start();
        var tabs = FaturalarlaAc(h, "SatisYonetimi.MusteriBazliSatisRaporu", Fatura(1, 11, Bugun, 1, 1, (1, 10, 10)), Fatura(2, 11, Ocak, 2, 1, (2, 5, 40)), Fatura(3, 11, Bugun, 1, 2, (1, 1, 10)),
            Fatura(4, 17, Bugun, 1, 3, (1, 100, 100)));
        tabs.WaitForAssertion(() => Assert.Equal("Aydın Gıda|15|300|360", Satiri(tabs, "Aydın Gıda")));
        Assert.DoesNotContain("Çelik Metal", Izgara(tabs));

        TarihAraligi(tabs, Bugun, Bugun);
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.Equal("Aydın Gıda|10|100|120", Satiri(tabs, "Aydın Gıda")));
        Secince(tabs, "Ege Tekstil", "Aydın Gıda", "Ege Tekstil", "Ege Tekstil|1|10|12");
    }

    [Fact]
    public async Task J58_purchases_by_month_sum_the_purchase_invoices_of_the_chosen_year()
    {
        await using var h = await Harness.Start();
        var tabs = FaturalarlaAc(h, "SatinAlmaYonetimi.AylaraGoreAlimRaporu", Fatura(1, 17, Ocak, 1, 3, (1, 5, 20)), Fatura(2, 17, Ocak, 2, 3, (2, 1, 10)), Fatura(3, 11, Ocak, 1, 1, (1, 50, 50)));
        tabs.WaitForAssertion(() => Assert.Equal(DateTime.Today.Year + "|Ocak|6|0|6|110|22|132", Satiri(tabs, "Ocak")));

        await tabs.InvokeAsync(() => Masaustu(tabs, ".quavinex-filter-item select")[0].Change((DateTime.Today.Year - 1).ToString()));
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".d-md-block .dxbl-grid-empty-data")));
    }

    [Fact]
    public async Task J59_purchases_by_supplier_sum_each_suppliers_invoices_and_the_supplier_filter_keeps_one()
    {
        await using var h = await Harness.Start();
        var tabs = FaturalarlaAc(h, "SatinAlmaYonetimi.TedarikciBazliAlimRaporu", Fatura(1, 17, Bugun, 1, 3, (1, 5, 20)), Fatura(2, 17, Bugun, 1, 3, (2, 1, 10)), Fatura(3, 17, Bugun, 1, 2, (2, 2, 10)),
            Fatura(4, 11, Bugun, 1, 1, (1, 50, 50)));
        tabs.WaitForAssertion(() => Assert.Equal("Çelik Metal|6|110|132", Satiri(tabs, "Çelik Metal")));
        Assert.Equal("Ege Tekstil|2|20|24", Satiri(tabs, "Ege Tekstil"));
        Assert.DoesNotContain("Aydın Gıda", Izgara(tabs));

        Secince(tabs, "Çelik Metal", "Ege Tekstil", "Çelik Metal", "Çelik Metal|6|110|132");
    }

    [Fact]
    public async Task J60_purchases_by_product_sum_each_stocks_lines_and_the_stock_filter_keeps_one()
    {
        await using var h = await Harness.Start();
        var tabs = FaturalarlaAc(h, "SatinAlmaYonetimi.UrunBazliAlmRaporu", Fatura(1, 17, Bugun, 1, 3, (1, 5, 20), (2, 1, 10)), Fatura(2, 17, Bugun, 2, 3, (2, 3, 10)), Fatura(3, 11, Bugun, 1, 1, (2, 50, 50)));
        tabs.WaitForAssertion(() => Assert.Equal("Somun M8|4|0|4|40|8|48", Satiri(tabs, "Somun M8")));
        Assert.Equal("Vida M8|5|0|5|100|20|120", Satiri(tabs, "Vida M8"));

        Secince(tabs, "Somun M8", "Vida M8", "Somun M8", "Somun M8|4|0|4|40|8|48");
    }

    [Fact]
    public async Task J61_sales_by_month_count_returns_against_the_sales()
    {
        await using var h = await Harness.Start();
        var tabs = FaturalarlaAc(h, "SatisYonetimi.AylaraGoreSatisRaporu", Fatura(1, 11, Ocak, 1, 1, (1, 10, 10)), Fatura(2, 13, Ocak, 1, 1, (1, 2, 10)), Fatura(3, 17, Ocak, 1, 3, (1, 50, 50)));
        tabs.WaitForAssertion(() => Assert.Equal(DateTime.Today.Year + "|Ocak|10|2|8|80|16|96", Satiri(tabs, "Ocak")));
    }

    [Fact]
    public async Task J64_sales_by_salesperson_sum_the_invoices_of_each_salesperson()
    {
        await using var h = await Harness.Start();
        var satici = Fatura(1, 11, Bugun, 1, 1, (1, 10, 10));
        satici["a_personel"] = 1;
        var tabs = FaturalarlaAc(h, "SatisYonetimi.PersonelBazliSatisRaporu", satici, Fatura(2, 11, Bugun, 1, 2, (2, 5, 40)));
        // The invoice without a salesperson is nobody's sale.
        tabs.WaitForAssertion(() => Assert.Equal("Ayşe Satış|10|10|0|100|20|120", Satiri(tabs, "Ayşe Satış")));
        Assert.Single(tabs.FindAll(".d-md-block tr.dxbl-grid-data-row"));

        Sec(tabs, "Kadıköy");
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".d-md-block .dxbl-grid-empty-data")));
    }

    [Fact]
    public async Task J65_sales_by_product_count_returns_and_the_brand_filter_keeps_its_products()
    {
        await using var h = await Harness.Start();
        // The brand filter numbers the brands with a name in their stored order: Beta is 1.
        Yaz(h, "stok_marka", new JObject { ["id"] = 1, ["adi"] = "Acme" }, new JObject { ["id"] = 2, ["adi"] = "" }, new JObject { ["id"] = 3, ["adi"] = "Beta" });
        var tabs = FaturalarlaAc(h, "SatisYonetimi.UrunBazliSatisRaporu", Fatura(1, 11, Bugun, 1, 1, (1, 10, 10)), Fatura(2, 13, Bugun, 1, 1, (1, 2, 10)), Fatura(3, 11, Bugun, 2, 2, (2, 5, 40)));
        tabs.WaitForAssertion(() => Assert.Equal("Vida M8|10|2|8|80|16|96", Satiri(tabs, "Vida M8")));
        Assert.Equal("Somun M8|5|0|5|200|40|240", Satiri(tabs, "Somun M8"));

        Secince(tabs, "Beta", "Vida M8", "Somun M8", "Somun M8|5|0|5|200|40|240");
    }

    [Fact]
    public async Task J66_purchase_orders_by_branch_show_what_was_received_and_the_footer_refreshes()
    {
        await using var h = await Harness.Start();
        Kartlar(h);
        Yaz(h, "siparis", Siparis(1, 34, Bugun, 1, 3, (1, 10, 10)), Siparis(2, 33, Bugun, 1, 1, (1, 99, 99)));
        Yaz(h, "irsaliye", new JObject
        {
            ["a_id"] = 1, ["a_tur"] = 96, ["a_tarih"] = Bugun, ["a_yer"] = "SIPARIS", ["a_yerid"] = "1", ["a_yertur"] = "34",
            ["faturaDetay"] = new JArray { new JObject { ["s_sid"] = "1", ["s_miktar"] = "4", ["s_fiyat"] = 10 } }
        });
        // The invoice made from the order over its waybill brings nothing more.
        var fatura = Fatura(1, 17, Bugun, 1, 3, (1, 4, 10));
        (fatura["a_yer"], fatura["a_yerid"], fatura["a_yertur"]) = ("SIPARIS", "1", "34");
        Yaz(h, "fatura", fatura);
        Yaz(h, "fatura_irsaliye", new JObject { ["fatura_id"] = 1, ["fatura_tur"] = 17, ["evrak_id"] = 1, ["evrak_tur"] = 96 });
        var tabs = Ac(h, "Client.Pages.BI.SiparisYonetimi.AlisSiparisleriRaporu");
        // 4 of the 10 ordered came with the waybill made from the order; the sales order is left out.
        tabs.WaitForAssertion(() => Assert.Equal("Merkez|10|4|6|100|20|100|20|120", Satiri(tabs, "Merkez")));

        Yaz(h, "siparis", Siparis(1, 34, Bugun, 1, 3, (1, 10, 10)), Siparis(3, 34, Bugun, 1, 3, (2, 1, 50)));
        await tabs.InvokeAsync(() => tabs.Find("button[title='yenile']").Click());
        tabs.WaitForAssertion(() => Assert.Equal("Merkez|11|4|7|150|30|150|30|180", Satiri(tabs, "Merkez")));

        await tabs.InvokeAsync(() => tabs.Find("button[title='kapat']").Click());
        tabs.WaitForAssertion(() => Assert.Empty(tabs.FindAll(".tab-page-title")));
    }

    [Fact]
    public async Task J67_orders_by_month_start_at_the_kind_the_filter_shows_and_take_each_choice()
    {
        await using var h = await Harness.Start();
        Kartlar(h);
        Yaz(h, "siparis", Siparis(1, 34, Ocak, 1, 3, (1, 5, 20)), Siparis(2, 33, Ocak, 1, 1, (1, 1, 10)));
        var tabs = Ac(h, "Client.Pages.BI.SiparisYonetimi.AylaraGoreSiparisRaporu");
        // The filter shows the purchase orders (34) first, and so the report asks them.
        tabs.WaitForAssertion(() => Assert.Equal("|Ocak|5|100|120", Satiri(tabs, "Ocak")));

        await tabs.InvokeAsync(() => Masaustu(tabs, ".quavinex-filter-item select")[1].Change("33"));
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.Equal("|Ocak|1|10|12", Satiri(tabs, "Ocak")));

        // Chosen again, the purchase orders are asked though they are the filter's default.
        await tabs.InvokeAsync(() => Masaustu(tabs, ".quavinex-filter-item select")[1].Change("34"));
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.Equal("|Ocak|5|100|120", Satiri(tabs, "Ocak")));
    }

    [Fact]
    public async Task J68_sales_orders_status_filter_keeps_the_orders_shipped_in_full_and_the_chart_shows_them()
    {
        await using var h = await Harness.Start();
        Kartlar(h);
        Yaz(h, "siparis", Siparis(1, 33, Bugun, 1, 2, (1, 5, 100)), Siparis(2, 33, Bugun, 1, 1, (1, 9, 100)), Siparis(3, 34, Bugun, 1, 3, (1, 1, 1)));
        Yaz(h, "irsaliye", new JObject
        {
            ["a_id"] = 1, ["a_tur"] = 41, ["a_tarih"] = Bugun, ["a_yer"] = "SIPARIS", ["a_yerid"] = "1", ["a_yertur"] = "33",
            ["faturaDetay"] = new JArray { new JObject { ["s_sid"] = "1", ["s_miktar"] = "5", ["s_fiyat"] = 100 } }
        });
        var tabs = h.Open<SatisSiparisleriRaporu>();
        tabs.WaitForAssertion(() => Assert.Contains("Aydın Gıda", Izgara(tabs)));
        // Order 2 waits in full; order 1 went with its waybill (ordered, shipped, waiting, then the amounts).
        Assert.EndsWith("|1080|180|9|0|9|0|1080", Satiri(tabs, "Aydın Gıda"));
        Assert.EndsWith("|600|100|5|5|0|600|0", Satiri(tabs, "Ege Tekstil"));

        Sec(tabs, "tamamlanan");
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.DoesNotContain("Aydın Gıda", Izgara(tabs)));
        Assert.Contains("Ege Tekstil", Izgara(tabs));

        await tabs.InvokeAsync(() => tabs.FindAll(".d-md-block button.view-btn").First(b => b.QuerySelector("i.fa-chart-line") != null).Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".d-md-block .ultra-chart-card")));
        Assert.Contains("Ege Tekstil", tabs.Find(".d-md-block .ultra-chart-card").TextContent);
    }

    [Fact]
    public async Task J68_mobile_view_applies_its_own_branch_filter_and_lists_the_orders_as_cards()
    {
        await using var h = await Harness.Start();
        Kartlar(h);
        Yaz(h, "siparis", Siparis(1, 33, Bugun, 1, 2, (1, 5, 100)), Siparis(2, 33, Bugun, 2, 1, (1, 9, 100)));
        var tabs = h.Open<SatisSiparisleriRaporu>();
        tabs.WaitForAssertion(() => Assert.Equal(2, tabs.FindAll(".d-md-none .sales-card").Count));

        await tabs.InvokeAsync(() => tabs.FindAll(".d-md-none .form-check").First(c => c.TextContent.Trim() == "Kadıköy").QuerySelector("input")!.Change(true));
        await tabs.InvokeAsync(() => tabs.FindAll(".d-md-none button.btn-primary").First(b => b.TextContent.Trim() == "Uygula").Click());

        tabs.WaitForAssertion(() => Assert.Single(tabs.FindAll(".d-md-none .sales-card")));
        Assert.Contains("Aydın Gıda", tabs.Find(".d-md-none .sales-card").TextContent);
    }
}
