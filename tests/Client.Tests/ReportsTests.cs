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

    private static readonly string YilBasi = new DateTime(DateTime.Today.Year, 1, 1).ToString("yyyy-MM-dd");

    /// <summary>Documents as the program's screens store them (kasa/kasaislem -> kasa_kasaislem.json).</summary>
    private static void Kayitlar(Harness h, string tablo, params JObject[] kayitlar)
        => File.WriteAllText(Path.Combine(h.DataFolder, tablo.Replace('/', '_') + ".json"), new JArray(kayitlar).ToString());

    private static JObject Fatura(int id, int tur, int cari, double tutar) => new()
    {
        ["a_id"] = id, ["a_tur"] = tur, ["a_bno"] = "F-" + id, ["a_cari_id"] = cari, ["a_tarih"] = Bugun,
        ["faturaDetay"] = new JArray { new JObject { ["a_stok_id"] = 1, ["a_mik"] = 1, ["a_sbrmmik"] = 1, ["a_sbrmcrp"] = 1, ["a_sbrmfiy"] = tutar, ["a_kdv"] = 0 } }
    };

    private static JObject KasaFisi(int id, int tur, double tutar, string tarih, int? cari = null)
        => new() { ["id"] = id, ["kasa_id"] = 1, ["tur"] = tur, ["mebla"] = tutar, ["tarih"] = tarih + "T00:00:00", ["ref_id"] = cari };

    /// <summary>A cheque/note slip of the given type (1 customer cheque, 2 customer note, 3 own cheque) with one card.</summary>
    private static JObject Bordro(int id, int tur, int cari, double tutar, string tanzim, string vade) => new()
    {
        ["id"] = id, ["tur_id"] = tur, ["cari_id"] = cari, ["tarih"] = tanzim + "T00:00:00", ["tutar"] = tutar,
        ["kartlar"] = new JArray { new JObject { ["id"] = 0, ["seri_numarasi"] = "S" + id, ["tutar"] = tutar, ["tanzim_tarihi"] = tanzim + "T00:00:00", ["vade_tarihi"] = vade + "T00:00:00" } }
    };

    /// <summary>A supplier owed for a purchase invoice less a payment, a customer owing for a sales invoice less a receipt.</summary>
    private static void CariHareketleri(Harness h)
    {
        Kayitlar(h, "cari", new JObject { ["id"] = 1, ["kod"] = "T001", ["adi"] = "Demir Tedarik" }, new JObject { ["id"] = 2, ["kod"] = "M001", ["adi"] = "Yıldız Market" });
        Kayitlar(h, "fatura", Fatura(1, 17, 1, 300), Fatura(2, 11, 2, 350));
        Kayitlar(h, "kasa/kasaislem", KasaFisi(1, 30, 100, Bugun, 1), KasaFisi(2, 29, 150, Bugun, 2));
    }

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

    /// <summary>The text of each row of the desktop grid.</summary>
    private static List<string> Satirlari(IRenderedComponent<TabPageLayout> tabs)
        => Masaustu(tabs, "tr.dxbl-grid-data-row").Select(r => r.TextContent).ToList();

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

    public static TheoryData<string, string, string, string, string> Raporlar() => new()
    {
        { "J58", "SatinAlmaYonetimi.AylaraGoreAlimRaporu", "AylaraGoreAlimRaporu",
            Satir(("AyString", "Ocak"), ("yil", DateTime.Today.Year), ("Miktar", 5), ("GenelTutar", 120), ("KDVHaricNetTutar", 100)), "Ocak" },
        { "J59", "SatinAlmaYonetimi.TedarikciBazliAlimRaporu", "TedarikciBazliAlimRaporu",
            Satir(("Cari", "Çelik Metal"), ("GenelTutar", 120), ("KDVHaricNetTutar", 100), ("NetMiktar", 5), ("Tarih", Bugun)), "Çelik Metal" },
        { "J60", "SatinAlmaYonetimi.UrunBazliAlmRaporu", "UrunBazliAlimRaporu",
            Satir(("Stok", "Vida M8"), ("GenelTutar", 120), ("Miktar", 5), ("NetMiktar", 5), ("Tarih", Bugun)), "Vida M8" },
        { "J61", "SatisYonetimi.AylaraGoreSatisRaporu", "AylaraGoreSatisRaporu",
            Satir(("AyString", "Şubat"), ("Yil", DateTime.Today.Year), ("Miktar", 5), ("GenelTutar", 120), ("KdvHaricNetTutar", 100)), "Şubat" },
        { "J62", "SatisYonetimi.IsyeriBazliSatisRaporu", "IsyeriBazliSatisRaporu",
            Satir(("Sube", "Merkez"), ("SubeId", 1), ("Miktar", 10), ("KDVHaricNetTutar", 1000), ("GenelTutar", 1200), ("Tarih", Bugun)), "Merkez" },
        { "J63", "SatisYonetimi.MusteriBazliSatisRaporu", "MusteriBazliSatisRaporu",
            Satir(("Cari", "Aydın Gıda"), ("GenelTutar", 120), ("KDVHaricNetTutar", 100), ("NetMiktar", 5), ("Tarih", Bugun)), "Aydın Gıda" },
        { "J64", "SatisYonetimi.PersonelBazliSatisRaporu", "PersonelBazliSatisRaporu",
            Satir(("Personel", "Ayşe Satış"), ("GenelTutar", 120), ("Miktar", 5), ("NetMiktar", 5), ("Tarih", Bugun)), "Ayşe Satış" },
        { "J65", "SatisYonetimi.UrunBazliSatisRaporu", "UrunBazliSatisRaporu",
            Satir(("Stok", "Somun M8"), ("GenelTutar", 120), ("Miktar", 5), ("NetMiktar", 5), ("Tarih", Bugun)), "Somun M8" },
        { "J66", "SiparisYonetimi.AlisSiparisleriRaporu", "AlisSiparisleriRaporu",
            Satir(("Sube", "Merkez"), ("SubeId", 1), ("Miktar", 7), ("Tutar", 100), ("GenelTutar", 118), ("Tarih", Bugun)), "118" },
        { "J67", "SiparisYonetimi.AylaraGoreSiparisRaporu", "AylaraGoreSiparisRaporu",
            Satir(("AyString", "Mart"), ("GenelTutar", 120), ("KDVHaricNetTutar", 100), ("Miktar", 5)), "Mart" },
        { "J68", "SiparisYonetimi.SatisSiparisleriRaporu", "SatisSiparisleriRaporu",
            Satir(("CariAdi", "Ege Tekstil"), ("SiparisTarihi", Bugun), ("SiparisTutari", 500), ("SiparisMiktari", 5), ("BekleyenMiktar", 2), ("SubeId", 1)), "Ege Tekstil" },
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
    public async Task J62_date_range_narrows_the_rows_and_an_empty_range_shows_the_empty_state()
    {
        await using var h = await Harness.Start();
        Satirlar(h, "IsyeriBazliSatisRaporu",
            new JObject { ["Sube"] = "Merkez", ["SubeId"] = 1, ["Tarih"] = Bugun, ["Miktar"] = 10, ["GenelTutar"] = 1111 },
            new JObject { ["Sube"] = "Merkez", ["SubeId"] = 1, ["Tarih"] = GecenAy, ["Miktar"] = 5, ["GenelTutar"] = 2222 });
        var tabs = h.Open<IsyeriBazliSatisRaporu>();
        tabs.WaitForAssertion(() => Assert.Contains("2222", tabs.Markup));

        TarihAraligi(tabs, Bugun, Bugun);
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.DoesNotContain("2222", tabs.Markup));
        Assert.Contains("1111", tabs.Markup);

        TarihAraligi(tabs, "2001-01-01", "2001-12-31");
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.DoesNotContain("1111", tabs.Markup));
        Assert.NotEmpty(tabs.FindAll(".d-md-block .dxbl-grid-empty-data"));
        Assert.Contains("veribulunamadi", tabs.Find(".d-md-none").TextContent);
    }

    [Fact]
    public async Task J62_branch_filter_keeps_the_chosen_branch_and_all_shows_every_branch()
    {
        await using var h = await Harness.Start();
        Subeler(h);
        Satirlar(h, "IsyeriBazliSatisRaporu",
            new JObject { ["Sube"] = "Merkez", ["SubeId"] = 1, ["Tarih"] = Bugun, ["GenelTutar"] = 1111 },
            new JObject { ["Sube"] = "Kadıköy", ["SubeId"] = 2, ["Tarih"] = Bugun, ["GenelTutar"] = 2222 });
        var tabs = h.Open<IsyeriBazliSatisRaporu>();
        tabs.WaitForAssertion(() => Assert.Contains("2222", tabs.Markup));
        Assert.Contains("1111", tabs.Markup);

        Sec(tabs, "Kadıköy");
        Uygula(tabs);

        tabs.WaitForAssertion(() => Assert.DoesNotContain("1111", tabs.Markup));
        Assert.Contains("2222", tabs.Markup);
    }

    [Fact]
    public async Task J53_creditors_are_the_accounts_their_invoices_and_payments_leave_in_credit()
    {
        await using var h = await Harness.Start();
        CariHareketleri(h);
        var tabs = h.Open<AlacaklilarHesapDurumu>();

        tabs.WaitForAssertion(() => Assert.Contains(Satirlari(tabs), r => r.Contains("Demir Tedarik") && r.Contains("T001") && r.Contains("-200")));
        Assert.DoesNotContain(Satirlari(tabs), r => r.Contains("Yıldız Market"));
    }

    [Fact]
    public async Task J54_debtors_are_the_accounts_their_invoices_and_receipts_leave_in_debit()
    {
        await using var h = await Harness.Start();
        CariHareketleri(h);
        var tabs = h.Open<BorclularHesapDurumu>();

        tabs.WaitForAssertion(() => Assert.Contains(Satirlari(tabs), r => r.Contains("Yıldız Market") && r.Contains("350") && r.Contains("150") && r.Contains("200")));
        Assert.DoesNotContain(Satirlari(tabs), r => r.Contains("Demir Tedarik"));
    }

    [Fact]
    public async Task J56_payments_sum_the_cash_card_and_cheque_payments_of_the_range_into_one_row()
    {
        await using var h = await Harness.Start();
        Kayitlar(h, "kasa/kasaislem", KasaFisi(1, 30, 600, Bugun), KasaFisi(2, 30, 400, Bugun), KasaFisi(3, 29, 9999, Bugun), KasaFisi(4, 30, 5000, YilBasi));
        Kayitlar(h, "bankaislem", new JObject { ["id"] = 1, ["hesap_id"] = 1, ["tur"] = 74, ["mebla"] = 49.5, ["tarih"] = Bugun });
        Kayitlar(h, "ceksenet/bordro", Bordro(1, 3, 1, 250.5, Bugun, Bugun), Bordro(2, 1, 1, 777, Bugun, Bugun));
        var tabs = h.Open<OdemeRaporu>();
        tabs.WaitForAssertion(() => Assert.Contains("6,300.00", tabs.Markup));

        TarihAraligi(tabs, Bugun, Bugun);
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.Contains("1,300.00", tabs.Markup));
        Assert.Contains("250.50", tabs.Markup);

        await tabs.InvokeAsync(() => tabs.FindAll(".d-md-none .view-toggle-btn").First(b => b.QuerySelector("i.la-chart-pie") != null).Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".d-md-none .dxbl-pie-chart")));

    }

    [Fact]
    public async Task J57_collections_count_the_cash_receipt_and_the_customer_cheque_and_nothing_outside_the_range()
    {
        await using var h = await Harness.Start();
        Kayitlar(h, "kasa/kasaislem", KasaFisi(1, 29, 4000, Bugun), KasaFisi(2, 30, 9999, Bugun));
        Kayitlar(h, "ceksenet/bordro", Bordro(1, 1, 1, 1000, Bugun, Bugun));
        var tabs = h.Open<TahsilatDurumu>();
        tabs.WaitForAssertion(() => Assert.Contains("5,000.00", tabs.Markup));

        TarihAraligi(tabs, "2001-01-01", "2001-12-31");
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".d-md-block .dxbl-grid-empty-data")));
        Assert.DoesNotContain("Bir Sorunla", tabs.Markup);
    }

    [Fact]
    public async Task J55_cheques_are_bounded_on_the_due_date_or_on_the_issue_date_the_filter_names()
    {
        await using var h = await Harness.Start();
        Kayitlar(h, "cari", new JObject { ["id"] = 1, ["kod"] = "C1", ["adi"] = "Kaya İnşaat" }, new JObject { ["id"] = 2, ["kod"] = "C2", ["adi"] = "Ege Tekstil" });
        Kayitlar(h, "ceksenet/bordro", Bordro(1, 1, 1, 1500, Bugun, Bugun), Bordro(2, 1, 2, 700, Bugun, DateTime.Today.AddDays(40).ToString("yyyy-MM-dd")));
        var tabs = h.Open<CekSenetDurumRaporu>();
        tabs.WaitForAssertion(() => Assert.Contains("Kaya İnşaat", tabs.Find(".d-md-block").TextContent));

        TarihAraligi(tabs, Bugun, Bugun);
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.Contains("Kaya İnşaat", tabs.Find(".d-md-block").TextContent));
        Assert.DoesNotContain(Satirlari(tabs), r => r.Contains("Ege Tekstil"));

        await tabs.InvokeAsync(() => Masaustu(tabs, ".quavinex-filter-item").First(f => f.QuerySelector("label")!.TextContent.Trim() == "tarihturu").QuerySelector("select")!.Change("1"));
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.Contains(Satirlari(tabs), r => r.Contains("Ege Tekstil")));
    }

    [Fact]
    public async Task J69_order_sufficiency_totals_the_orders_of_each_branch_and_the_branch_filter_keeps_one()
    {
        await using var h = await Harness.Start();
        Subeler(h);
        JObject Siparis(int id, int sube, double miktar, double fiyat) => new()
        {
            ["a_id"] = id, ["a_tur"] = 33, ["a_sube_id"] = sube, ["a_tarih"] = Bugun,
            ["satirlar"] = new JArray { new JObject { ["StokId"] = 1, ["Mik"] = miktar, ["BrmFiy"] = fiyat, ["Tutar"] = miktar * fiyat } }
        };
        Kayitlar(h, "siparis", Siparis(1, 1, 3, 100), Siparis(2, 1, 6, 3.5), Siparis(3, 2, 4, 1000));
        var tabs = h.Open<SiparisYeterlilikRaporu>();
        tabs.WaitForAssertion(() => Assert.Contains(Satirlari(tabs), r => r.Contains("Merkez") && r.Contains("321")));
        Assert.Contains("4000", tabs.Markup);

        Sec(tabs, "Merkez");
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.DoesNotContain("4000", tabs.Markup));
    }

    [Fact]
    public async Task J70_stock_inventory_shows_what_the_slips_of_the_range_left_in_each_warehouse()
    {
        await using var h = await Harness.Start();
        Kayitlar(h, "stok", new JObject { ["id"] = 1, ["kod"] = "STK9", ["adi"] = "Envanter Stok", ["a_birim"] = "ADET", ["a_afiyat"] = 2, ["a_sfiyat"] = 4 });
        Kayitlar(h, "ambar", new JObject { ["id"] = 1, ["kod"] = "D1", ["adi"] = "Merkez Depo" });
        JObject Fis(int id, int tur, double miktar, string tarih) => new()
        {
            ["id"] = id, ["tur"] = tur, ["depo_id"] = 1, ["tarih"] = tarih + "T00:00:00", ["detaylar"] = new JArray { new JObject { ["stok_id"] = 1, ["miktar"] = miktar } }
        };
        Kayitlar(h, "stokislem", Fis(1, 6, 20, Bugun), Fis(2, 10, 8, Bugun), Fis(3, 6, 500, YilBasi));
        var tabs = h.Open<Client.Pages.BI.StokYonetimi.StokEnvanterRaporu>();
        tabs.WaitForAssertion(() => Assert.Contains("Merkez Depo", tabs.Markup));
        Assert.Contains(Satirlari(tabs), r => r.Contains("Envanter Stok") && r.Contains("512"));

        // The desktop filter asks only for the end date: the inventory as it stood then.
        await tabs.InvokeAsync(() => Masaustu(tabs, "input[type=date]")[0].Change(YilBasi));
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.Contains(Satirlari(tabs), r => r.Contains("Envanter Stok") && r.Contains("500") && !r.Contains("512")));
    }

    [Fact]
    public async Task J68_sales_orders_status_filter_keeps_completed_orders_and_the_chart_shows_them()
    {
        await using var h = await Harness.Start();
        Satirlar(h, "SatisSiparisleriRaporu",
            new JObject { ["CariAdi"] = "Ege Tekstil", ["SiparisTarihi"] = Bugun, ["SiparisTutari"] = 500, ["SiparisDurumu"] = 1, ["SubeId"] = 1 },
            new JObject { ["CariAdi"] = "Marmara Yapı", ["SiparisTarihi"] = Bugun, ["SiparisTutari"] = 900, ["SiparisDurumu"] = 0, ["SubeId"] = 1 });
        var tabs = h.Open<SatisSiparisleriRaporu>();
        tabs.WaitForAssertion(() => Assert.Contains("Marmara Yapı", tabs.Markup));

        Sec(tabs, "tamamlanan");
        Uygula(tabs);
        tabs.WaitForAssertion(() => Assert.DoesNotContain("Marmara Yapı", tabs.Markup));
        Assert.Contains("Ege Tekstil", tabs.Markup);

        await tabs.InvokeAsync(() => tabs.FindAll(".d-md-block button.view-btn").First(b => b.QuerySelector("i.fa-chart-line") != null).Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".d-md-block .ultra-chart-card")));
        Assert.Contains("Ege Tekstil", tabs.Find(".d-md-block .ultra-chart-card").TextContent);
    }

    [Fact]
    public async Task J68_mobile_view_applies_its_own_filters_and_lists_the_orders_as_cards()
    {
        await using var h = await Harness.Start();
        Subeler(h);
        Satirlar(h, "SatisSiparisleriRaporu",
            new JObject { ["CariAdi"] = "Ege Tekstil", ["SiparisTarihi"] = Bugun, ["SiparisTutari"] = 500, ["SubeId"] = 1 },
            new JObject { ["CariAdi"] = "Marmara Yapı", ["SiparisTarihi"] = Bugun, ["SiparisTutari"] = 900, ["SubeId"] = 2 });
        var tabs = h.Open<SatisSiparisleriRaporu>();
        tabs.WaitForAssertion(() => Assert.Equal(2, tabs.FindAll(".d-md-none .sales-card").Count));

        await tabs.InvokeAsync(() => tabs.FindAll(".d-md-none .form-check").First(c => c.TextContent.Trim() == "Kadıköy").QuerySelector("input")!.Change(true));
        await tabs.InvokeAsync(() => tabs.FindAll(".d-md-none button.btn-primary").First(b => b.TextContent.Trim() == "Uygula").Click());

        tabs.WaitForAssertion(() => Assert.Single(tabs.FindAll(".d-md-none .sales-card")));
        Assert.Contains("Marmara Yapı", tabs.Find(".d-md-none .sales-card").TextContent);
    }

    [Fact]
    public async Task J55_cheque_report_mobile_view_draws_its_filters_and_the_cheque_cards()
    {
        await using var h = await Harness.Start();
        Kayitlar(h, "cari", new JObject { ["id"] = 1, ["kod"] = "C1", ["adi"] = "Kaya İnşaat" });
        Kayitlar(h, "ceksenet/bordro", Bordro(1, 1, 1, 1500, Bugun, Bugun));
        var tabs = h.Open<CekSenetDurumRaporu>();

        tabs.WaitForAssertion(() => Assert.Contains("Kaya İnşaat", tabs.Find(".d-md-none").TextContent));
        Assert.Equal(6, tabs.FindAll(".d-md-none .quavinex-filter-item").Count);
        Assert.Contains("1,500.00", tabs.Find(".d-md-none").TextContent);
    }

    [Fact]
    public async Task J66_purchase_orders_footer_refreshes_from_the_stand_in_and_closes_the_tab()
    {
        await using var h = await Harness.Start();
        Satirlar(h, "AlisSiparisleriRaporu", new JObject { ["Sube"] = "Merkez", ["SubeId"] = 1, ["GenelTutar"] = 1111, ["Tarih"] = Bugun });
        var tabs = h.Open<AlisSiparisleriRaporu>();
        tabs.WaitForAssertion(() => Assert.Contains("1111", tabs.Markup));

        Satirlar(h, "AlisSiparisleriRaporu", new JObject { ["Sube"] = "Merkez", ["SubeId"] = 1, ["GenelTutar"] = 2222, ["Tarih"] = Bugun });
        await tabs.InvokeAsync(() => tabs.Find("button[title='yenile']").Click());
        tabs.WaitForAssertion(() => Assert.Contains("2222", tabs.Markup));

        await tabs.InvokeAsync(() => tabs.Find("button[title='kapat']").Click());
        tabs.WaitForAssertion(() => Assert.Empty(tabs.FindAll(".tab-page-title")));
    }
}
