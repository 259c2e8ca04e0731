/*
 * Drives two sales report screens end to end with bUnit. Records are written into the harness's
 * data folder before the screen is opened. The screen is then opened through the tab layout once
 * the permissions have loaded. Clicks and changes are dispatched on the renderer, and each result
 * is awaited with WaitForAssertion because the screens fill in asynchronously. The graphic report
 * test checks the date, closure and currency filters. The order list test checks which order lines
 * reach the data handed to the report page.
 */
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
    /// <summary>
    /// Today's date in the yyyy-MM-dd form that HTML date inputs take. It is used both as a seeded
    /// document date and as the filter's end date, and is computed once, when the class is first
    /// used.
    /// </summary>
    private static readonly string Bugun = DateTime.Today.ToString("yyyy-MM-dd");

    /// <summary>Opens the screen as the menu does; the left menu loads the user's permissions first.</summary>
    private static IRenderedComponent<TabPageLayout> Ac<T>(Harness h)
    {
        h.Login();
        var menu = h.Ctx.Render<LeftMenu>();
        // Blocks until the harness's PermissionManager reports Initialized; only after that is the
        // tab layout rendered.
        menu.WaitForAssertion(() => Assert.True(h.Get<PermissionManager>().Initialized));
        var tabs = h.Ctx.Render<TabPageLayout>();
        // Opens T as a tab on the renderer's dispatcher with the ("LEFTMENUCLICK", 123) parameter
        // tuple, blocking until OpenPage finishes.
        tabs.InvokeAsync(() => tabs.Instance.OpenPage<T>(("LEFTMENUCLICK", 123))).GetAwaiter().GetResult();
        return tabs;
    }

    /// <summary>A report's answer as the stand-in keeps it, under its route (rapor/x/y -> rapor_x_y.json).</summary>
    private static void Rapor(Harness h, string rota, JToken veri)
        => File.WriteAllText(Path.Combine(h.DataFolder, rota.Replace('/', '_') + ".json"), veri.ToString());

    /// <summary>
    /// Returns the first button whose first i element carries the icon class, e.g. "fa-search". A
    /// button without an icon is skipped, because the null-conditional gives null rather than true.
    /// </summary>
    private static IElement Buton(IRenderedComponent<TabPageLayout> tabs, string ikon)
        => tabs.FindAll("button").First(b => b.QuerySelector("i")?.ClassList.Contains(ikon) == true);

    /// <summary>
    /// Takes the last label whose trimmed text equals etiket, then the first input, textarea or
    /// select inside its parent; it throws if no label matches.
    /// </summary>
    private static IElement Girdi(IRenderedComponent<TabPageLayout> tabs, string etiket)
        => tabs.FindAll("label").Last(l => l.TextContent.Trim() == etiket).ParentElement!.QuerySelector("input, textarea, select")!;

    /// <summary>
    /// Flattens the cells of every grid data row into one list of trimmed texts in document order.
    /// Assertions therefore check presence anywhere in the grid, not in a given row or column.
    /// </summary>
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
    public async Task J33_graphic_sales_report_lists_the_sales_of_the_dates_and_currency_not_closed_in_full()
    {
        await using var h = await Harness.Start();
        ReportsTests.Kartlar(h);
        // Invoice 4 is in dollars: its screen keeps the chosen currency's id in a_did (the lira's, 0, when none is chosen).
        ReportsTests.Kayitlar(h, "doviz", new JObject { ["id"] = 0, ["kod"] = "TL" }, new JObject { ["id"] = 5, ["kod"] = "USD" });
        // Invoice 4 is built like the others and then given the USD id 5 in a_did, so only the
        // currency filter can keep it out of the lira view.
        var dolar = ReportsTests.Fatura(4, 11, Bugun, 1, 2, (2, 1, 100));
        dolar["a_did"] = 5;
        ReportsTests.Kayitlar(h, "fatura", ReportsTests.Fatura(1, 11, Bugun, 1, 1, (1, 10, 10)), ReportsTests.Fatura(2, 11, Bugun, 1, 2, (2, 5, 40)),
            ReportsTests.Fatura(3, 11, "2020-01-15", 1, 1, (1, 1, 50)), dolar);
        // Closing records: invoice 1 is closed by 20 and invoice 2 by 240, which the assertions
        // below treat as its full amount.
        ReportsTests.Kayitlar(h, "faturakapat", new JObject { ["fatura_id"] = 1, ["fatura_tur"] = 11, ["tutar"] = 20 }, new JObject { ["fatura_id"] = 2, ["fatura_tur"] = 11, ["tutar"] = 240 });
        var tabs = Ac<FaturaGrafikSatisRaporu>(h);
        // A date input appearing marks the filter form as drawn.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("input[type=date]")));

        // Sets the range to the seven days ending today, which takes in invoices 1, 2 and 4 but
        // not invoice 3 of 2020.
        await tabs.InvokeAsync(() => Girdi(tabs, "Başlangıç Tarihi").Change(DateTime.Today.AddDays(-7).ToString("yyyy-MM-dd")));
        await tabs.InvokeAsync(() => Girdi(tabs, "Bitiş Tarihi").Change(Bugun));
        // The tab is chosen by its "acikhesapsatislar" text, taking the last matching nav link in
        // document order.
        await tabs.InvokeAsync(() => tabs.FindAll(".nav-link").Last(a => a.TextContent.Trim() == "acikhesapsatislar").Click());

        // Invoice 1 (120) is closed by 20, invoice 2 in full; invoice 3 is of another year, invoice 4 of another currency than the lira the filter starts at.
        tabs.WaitForAssertion(() => Assert.Contains("Aydın Gıda", Hucreler(tabs)));
        // 100.00 is what remains of invoice 1's 120 after the closing of 20.
        Assert.Contains("100.00", Hucreler(tabs));
        Assert.DoesNotContain("Ege Tekstil", Hucreler(tabs));
        Assert.DoesNotContain("F-3", Hucreler(tabs));

        // Branch averages: the two wholesale invoices of the dates, 360 in all.
        await tabs.InvokeAsync(() => tabs.FindAll(".nav-link").Last(a => a.TextContent.Trim() == "satisortalamalari").Click());
        tabs.WaitForAssertion(() => Assert.Contains("Toptan Satış Faturası", Hucreler(tabs)));
        // The last four cells read 2.00, 360.00, 0.00 and 180.00, where 180.00 is 360.00 (120 +
        // 240) over the two invoices.
        Assert.Equal(new[] { "Merkez", "Toptan Satış Faturası", "2.00", "360.00", "0.00", "180.00" },
            tabs.FindAll("tr.dxbl-grid-data-row").Single(r => r.TextContent.Contains("Toptan Satış Faturası")).QuerySelectorAll("td").Select(td => td.TextContent.Trim()));

        // With USD chosen only the dollar sale is open.
        await tabs.InvokeAsync(() => tabs.FindAll("select").First(s => s.QuerySelectorAll("option").Any(o => o.TextContent == "USD")).Change("5"));
        // The currency select was found by its USD option and set to "5". The search button reruns
        // the report, and the open-sales tab is chosen again to show the new result.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-search").Click());
        await tabs.InvokeAsync(() => tabs.FindAll(".nav-link").Last(a => a.TextContent.Trim() == "acikhesapsatislar").Click());
        tabs.WaitForAssertion(() => Assert.Contains("F-4", Hucreler(tabs)));
        // The lira invoice that was open before no longer shows once USD is the filter.
        Assert.DoesNotContain("Aydın Gıda", Hucreler(tabs));
    }

    [Fact]
    public async Task J33_order_lists_open_the_report_with_the_order_lines_of_the_year()
    {
        await using var h = await Harness.Start();
        ReportsTests.Kartlar(h);
        // Three orders: type 33 dated today, type 33 from 2020, and type 34 dated today; only the
        // first is expected in the report.
        ReportsTests.Kayitlar(h, "siparis", ReportsTests.Siparis(1, 33, Bugun, 1, 1, (1, 4, 100)), ReportsTests.Siparis(2, 33, "2020-01-15", 1, 1, (1, 1, 10)),
            ReportsTests.Siparis(3, 34, Bugun, 1, 3, (2, 1, 10)));
        var tabs = Ac<SiparisListeleri>(h);
        // The print button's icon marks the list as ready.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("button i.fa-print")));

        await tabs.InvokeAsync(() => Buton(tabs, "fa-print").Click());

        // The PDF output opens the report page with the received orders of the year's dates as its data.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindComponents<Client.Pages.Rapor.RaporAc>()));
        // RaporAc receives its rows through PageParameters["DataSource"], read here as
        // SiparisListesiModel items; the cast throws if another type is handed over.
        var veri = (IEnumerable<QUAVINEXModels.Models.Api.SiparisListesiModel>)tabs.FindComponent<Client.Pages.Rapor.RaporAc>().Instance.PageParameters["DataSource"];
        // Exactly one list model with exactly one report row is expected. The row is parsed from
        // its string form so its fields can be read by name.
        var satir = JObject.Parse(veri.Single().rapor.Single().ToString()!);
        // The single row is order S-1's line, with quantity 4 and amount 480.
        Assert.Equal(("S-1", "Aydın Gıda", "Vida M8", 4.0, 480.0), ((string)satir["belge_no"]!, (string)satir["cari_adi"]!, (string)satir["stok_adi"]!, (double)satir["miktar"]!, (double)satir["tutar"]!));
    }
}
