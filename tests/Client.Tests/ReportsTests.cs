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
        Satirlar(h, "CekSenetDurumRaporu",
            new JObject { ["Cari"] = "Kaya İnşaat", ["Tutar"] = 1500, ["TanzimTarihi"] = Bugun, ["VadeTarihi"] = Bugun, ["durumId"] = 1 });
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
