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

    private static void Dok(IRenderedComponent<TabPageLayout> tabs, string ad) => File.WriteAllText("/work/tools/s3salesinv/" + ad + ".html", tabs.Markup);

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
