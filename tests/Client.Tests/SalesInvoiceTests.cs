using AngleSharp.Dom;
using Bunit;
using Client.Components.General;
using Client.Components.Utilities;
using Client.Pages.SatisDagitim.İrsaliye;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Client.Tests;

public class SalesInvoiceTests
{
    private static IRenderedComponent<TabPageLayout> Ac<T>(Harness h)
    {
        h.Login();
        var layout = h.Ctx.Render<Client.Shared.MainLayout>();
        layout.WaitForAssertion(() => Assert.True(h.Get<PermissionManager>().Initialized), TimeSpan.FromSeconds(10));
        return h.Open<T>();
    }

    private static void Bekle(IRenderedComponent<TabPageLayout> tabs, Action kosul) => tabs.WaitForAssertion(kosul, TimeSpan.FromSeconds(10));

    private static void Tikla(IRenderedComponent<TabPageLayout> tabs, Func<IElement> bul)
        => tabs.InvokeAsync(() => bul().Click()).GetAwaiter().GetResult();

    private static void Buton(IRenderedComponent<TabPageLayout> tabs, string ikon)
        => Tikla(tabs, () => tabs.FindAll("button").Last(b => b.QuerySelector("i")?.ClassList.Contains(ikon) == true));

    private static void Yaz(Harness h, string tablo, JArray kayitlar)
        => File.WriteAllText(Path.Combine(h.DataFolder, tablo.Replace('/', '_') + ".json"), kayitlar.ToString());

    private static IElement Girdi(IRenderedComponent<TabPageLayout> tabs, string etiket)
        => tabs.FindAll("label").Last(l => l.TextContent.Trim() == etiket).ParentElement!.QuerySelector("input, textarea, select")!;

    private static List<string> Hucreler(IRenderedComponent<TabPageLayout> tabs)
        => tabs.FindAll("tr.dxbl-grid-data-row td").Select(td => td.TextContent.Trim()).ToList();

    private static string Uyarilar(IRenderedComponent<TabPageLayout> tabs)
        => string.Join("\n", tabs.FindAll(".quavinex-toasts").Select(t => t.TextContent));


    private static void Kartlar(Harness h)
    {
        Yaz(h, "cari", new JArray { new JObject { ["id"] = 1, ["kod"] = "C001", ["adi"] = "Kaya İnşaat" } });
        Yaz(h, "stok", new JArray
        {
            new JObject { ["id"] = 1, ["kod"] = "STK001", ["adi"] = "Vida", ["a_birim"] = "ADET", ["a_sfiyat"] = 10.0, ["a_sakdvor"] = 20, ["a_tpsakdvor"] = 20, ["a_tur"] = "1" }
        });
        Yaz(h, "doviz", new JArray { new JObject { ["id"] = 0, ["kod"] = "TL", ["adi"] = "Türk Lirası", ["kisaAdi"] = "TRY", ["mbsatis"] = 1, ["kur"] = 1 } });
    }

    private static IElement SonHucre(IRenderedComponent<TabPageLayout> tabs, string metin)
        => tabs.FindAll("tr.dxbl-grid-data-row td").Last(td => td.TextContent.Trim() == metin);

    /// <summary>Picks with a picker's list page: "Seç" opens it as a popup, a double click sends the row back.</summary>
    private static void Sec(IRenderedComponent<TabPageLayout> tabs, Func<IElement> sec, string metin)
    {
        Tikla(tabs, sec);
        Bekle(tabs, () => Assert.Contains(metin, Hucreler(tabs)));
        SonHucre(tabs, metin).DoubleClick();
    }

    /// <summary>A new line of the document grid: the stock from the stock list, then the quantity, then the line is kept.</summary>
    private static void Satir(IRenderedComponent<TabPageLayout> tabs, string stok, double miktar)
    {
        Tikla(tabs, () => tabs.FindAll("a.dxbl-grid-command-new").Last());
        Bekle(tabs, () => Assert.NotEmpty(tabs.FindAll("tr.dxbl-grid-edit-row")));
        Sec(tabs, () => tabs.FindAll("tr.dxbl-grid-edit-row button[title='Seç']").First(), stok);
        Bekle(tabs, () => Assert.Contains(tabs.FindAll("tr.dxbl-grid-edit-row input"), i => i.GetAttribute("value")?.Contains(stok) == true));
        tabs.FindAll("tr.dxbl-grid-edit-row input[type=number]").First().Change(miktar.ToString(System.Globalization.CultureInfo.InvariantCulture));
        Tikla(tabs, () => tabs.FindAll("tr.dxbl-grid-edit-row a").First(a => a.TextContent == "Kaydet"));
        Bekle(tabs, () => Assert.Empty(tabs.FindAll("tr.dxbl-grid-edit-row")));
    }

    /// <summary>The text in the cell beside a caption of the totals table.</summary>
    private static string Toplam(IRenderedComponent<TabPageLayout> tabs, string baslik)
        => tabs.FindAll("td").Last(td => td.TextContent.Trim() == baslik).NextElementSibling!.TextContent.Trim();

    [Fact]
    public async Task J29_invoice_with_a_line_for_an_account_shows_its_totals_is_stored_and_listed()
    {
        await using var h = await Harness.Start();
        Kartlar(h);
        var tabs = Ac<Client.Pages.SatisDagitim.Fatura.SatisFaturasiYeni>(h);
        Bekle(tabs, () => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "cari"));
        Sec(tabs, () => tabs.FindAll("label").Last(l => l.TextContent.Trim() == "cari").ParentElement!.QuerySelector("button[title='Seç']")!, "Kaya İnşaat");
        Satir(tabs, "Vida", 2);
        Bekle(tabs, () => Assert.Equal("24.00", Toplam(tabs, "geneltoplam")));
        Assert.Equal("20.00", Toplam(tabs, "aratoplam"));
        Assert.Equal("4.00", Toplam(tabs, "kdvtoplami"));
        Buton(tabs, "fa-save");
        Bekle(tabs, () => Assert.NotEmpty(h.Stored("fatura")));
        var fatura = (JObject)h.Stored("fatura")[0];
        Assert.Equal(1, (int)fatura["a_cari_id"]);
        Assert.Equal(11, (int)fatura["a_tur"]);
    }

    [Fact]
    public async Task J29_invoice_without_an_account_is_refused_and_says_why()
    {
        await using var h = await Harness.Start();
        Kartlar(h);
        var tabs = Ac<Client.Pages.SatisDagitim.Fatura.SatisFaturasiYeni>(h);
        Bekle(tabs, () => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "cari"));
        Satir(tabs, "Vida", 1);

        Buton(tabs, "fa-save");

        Bekle(tabs, () => Assert.Contains("carihesapkoduhatali", Uyarilar(tabs)));
        Assert.Empty(h.Stored("fatura"));
    }

    [Fact]
    public async Task J30_waybill_with_a_line_for_an_account_shows_its_totals_and_is_stored()
    {
        await using var h = await Harness.Start();
        Kartlar(h);
        var tabs = Ac<SatisIrsaliyesiYeni>(h);
        Bekle(tabs, () => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "cari"));
        Sec(tabs, () => tabs.FindAll("label").Last(l => l.TextContent.Trim() == "cari").ParentElement!.QuerySelector("button[title='Seç']")!, "Kaya İnşaat");
        Satir(tabs, "Vida", 2);
        Bekle(tabs, () => Assert.Equal("24.00", Toplam(tabs, "geneltoplam")));

        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "kaydet"));

        Bekle(tabs, () => Assert.NotEmpty(h.Stored("irsaliye")));
        var irsaliye = (JObject)h.Stored("irsaliye")[0];
        Assert.Equal(1, (int)irsaliye["a_cari_id"]);
        Assert.Equal(41, (int)irsaliye["a_tur"]);
    }

    [Fact]
    public async Task J32_vehicle_is_added_listed_and_kept_when_delete_is_answered_No()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<Araclar>(h);

        Buton(tabs, "fa-plus");
        Bekle(tabs, () => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "aracplakasi"));
        Girdi(tabs, "arackodu").Change("A01");
        Girdi(tabs, "aracadi").Change("Kamyonet");
        Girdi(tabs, "aracplakasi").Change("34ABC1234");
        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "kaydet"));

        Bekle(tabs, () => Assert.Contains("34ABC1234", Hucreler(tabs)));
        var arac = (JObject)h.Stored("araclar").Single();
        Assert.Equal("Kamyonet", (string)arac["adi"]);

        Tikla(tabs, () => tabs.FindAll("tr.dxbl-grid-data-row td").First(td => td.TextContent.Trim() == "A01"));
        Buton(tabs, "fa-trash-alt");
        Bekle(tabs, () => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        Tikla(tabs, () => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Hayır")));
        Assert.Single(h.Stored("araclar"));
        Buton(tabs, "fa-trash-alt");
        Bekle(tabs, () => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        Tikla(tabs, () => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Evet")));
        Bekle(tabs, () => Assert.Empty(h.Stored("araclar")));
    }
}
