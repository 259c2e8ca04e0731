using AngleSharp.Dom;
using Bunit;
using Client.Components.General;
using Client.Components.Utilities;
using Client.Pages.Comps;
using Client.Pages.SatisDagitim.Fatura;
using Client.Pages.SatisDagitim.Fatura.Raporlar;
using Client.Pages.SatisDagitim.Siparis.Raporlar;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Client.Tests;

public class SalesReportsTests
{
    private static readonly string Bugun = DateTime.Today.ToString("yyyy-MM-dd");

    /// <summary>Opens the screen as the menu does; the left menu loads the user's permissions first.</summary>
    private static IRenderedComponent<TabPageLayout> Ac<T>(Harness h)
    {
        h.Login();
        var menu = h.Ctx.Render<LeftMenu>();
        menu.WaitForAssertion(() => Assert.True(h.Get<PermissionManager>().Initialized));
        var tabs = h.Ctx.Render<TabPageLayout>();
        tabs.InvokeAsync(() => tabs.Instance.OpenPage<T>(("LEFTMENUCLICK", 123))).GetAwaiter().GetResult();
        return tabs;
    }

    /// <summary>A report's answer as the stand-in keeps it, under its route (rapor/x/y -> rapor_x_y.json).</summary>
    private static void Rapor(Harness h, string rota, JToken veri)
        => File.WriteAllText(Path.Combine(h.DataFolder, rota.Replace('/', '_') + ".json"), veri.ToString());

    private static IElement Buton(IRenderedComponent<TabPageLayout> tabs, string ikon)
        => tabs.FindAll("button").First(b => b.QuerySelector("i")?.ClassList.Contains(ikon) == true);

    private static IElement Girdi(IRenderedComponent<TabPageLayout> tabs, string etiket)
        => tabs.FindAll("label").Last(l => l.TextContent.Trim() == etiket).ParentElement!.QuerySelector("input, textarea, select")!;

    private static List<string> Hucreler(IRenderedComponent<TabPageLayout> tabs)
        => tabs.FindAll("tr.dxbl-grid-data-row td").Select(td => td.TextContent.Trim()).ToList();

    private static string Uyarilar(IRenderedComponent<TabPageLayout> tabs)
        => string.Join("\n", tabs.FindAll(".quavinex-toasts").Select(t => t.TextContent));

    private static List<string> ExcelSatirlari(Harness h)
    {
        var dosya = h.Ctx.JSInterop.Invocations.Last(i => i.Identifier == "downloadFileFromBytes").Arguments[1] as string;
        using var kitap = new ClosedXML.Excel.XLWorkbook(new MemoryStream(Convert.FromBase64String(dosya!)));
        return kitap.Worksheet(1).RowsUsed().Select(r => string.Join("|", r.Cells().Select(c => c.GetString()))).ToList();
    }

    [Fact]
    public async Task J33_graphic_sales_report_lists_the_open_account_sales_of_the_dates()
    {
        await using var h = await Harness.Start();
        Rapor(h, "rapor/fatura/faturagrafiksatisraporu", new JObject
        {
            ["AcikHesapSatislar"] = new JArray
            {
                new JObject { ["cari_kodu"] = "M001", ["cari_adi"] = "Yıldız Market", ["belge_no"] = "SF-1", ["tarih"] = Bugun, ["fis_tutari"] = 1200, ["kapanan_tutar"] = 200, ["kalan_tutar"] = 1000 },
                new JObject { ["cari_kodu"] = "M002", ["cari_adi"] = "Eski Bakkal", ["belge_no"] = "SF-0", ["tarih"] = "2020-01-15", ["fis_tutari"] = 50, ["kapanan_tutar"] = 0, ["kalan_tutar"] = 50 }
            }
        });
        var tabs = Ac<FaturaGrafikSatisRaporu>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("input[type=date]")));

        await tabs.InvokeAsync(() => Girdi(tabs, "Başlangıç Tarihi").Change(DateTime.Today.AddDays(-7).ToString("yyyy-MM-dd")));
        await tabs.InvokeAsync(() => Girdi(tabs, "Bitiş Tarihi").Change(Bugun));
        await tabs.InvokeAsync(() => tabs.FindAll(".nav-link").Last(a => a.TextContent.Trim() == "acikhesapsatislar").Click());

        tabs.WaitForAssertion(() => Assert.Contains("Yıldız Market", Hucreler(tabs)));
        Assert.Contains("1,000.00", Hucreler(tabs));
        Assert.DoesNotContain("Eski Bakkal", Hucreler(tabs));
    }

    [Fact]
    public async Task J33_order_lists_open_the_report_with_the_orders_of_the_year()
    {
        await using var h = await Harness.Start();
        Rapor(h, "rapor/siparis/listeleri", new JObject
        {
            ["rapor"] = new JArray
            {
                new JObject { ["belge_no"] = "AS-1", ["cari_adi"] = "Yıldız Market", ["tarih"] = Bugun, ["tutar"] = 480 },
                new JObject { ["belge_no"] = "AS-0", ["cari_adi"] = "Eski Bakkal", ["tarih"] = "2020-01-15", ["tutar"] = 10 }
            }
        });
        var tabs = Ac<SiparisListeleri>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("button i.fa-print")));

        await tabs.InvokeAsync(() => Buton(tabs, "fa-print").Click());

        // The PDF output opens the report page with the answer of the year's dates as its data.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindComponents<Client.Pages.Rapor.RaporAc>()));
        var veri = (IEnumerable<QUAVINEXModels.Models.Api.SiparisListesiModel>)tabs.FindComponent<Client.Pages.Rapor.RaporAc>().Instance.PageParameters["DataSource"];
        var satirlar = veri.Single().rapor.Select(s => s.ToString()).ToList();
        Assert.Contains(satirlar, s => s.Contains("AS-1"));
        Assert.DoesNotContain(satirlar, s => s.Contains("AS-0"));
    }
}
