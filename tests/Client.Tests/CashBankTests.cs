using AngleSharp.Dom;
using Bunit;
using Client.Components.General;
using Client.Pages.FinansYonetimi.CekSenet;
using Client.Pages.FinansYonetimi.Personel;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Client.Tests;

public class CashBankTests
{
    private static IElement Buton(IRenderedComponent<TabPageLayout> tabs, string ikon)
        => tabs.FindAll("button").Last(b => b.QuerySelector("i")?.ClassList.Contains(ikon) == true);

    private static void Personeller(Harness h)
    {
        File.WriteAllText(Path.Combine(h.DataFolder, "personel.json"), new JArray
        {
            new JObject { ["a_id"] = 1, ["a_kod"] = "P001", ["a_adi"] = "Ali Veli", ["a_gsm"] = "5551112233" }
        }.ToString());
    }

    [Fact]
    public async Task J25_employee_card_saves_a_new_employee_and_lists_it()
    {
        await using var h = await Harness.Start();
        var tabs = h.Open<PersonelAra>();

        Buton(tabs, "fa-plus").Click();
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("#personel-adi")));
        tabs.Find("#personel-kod").Change("P002");
        tabs.Find("#personel-adi").Change("Ayşe Yılmaz");
        Buton(tabs, "fa-save").Click();

        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("personel"), p => (string)p["a_adi"] == "Ayşe Yılmaz" && (string)p["a_kod"] == "P002"));
        tabs.WaitForAssertion(() => Assert.Contains("Ayşe Yılmaz", tabs.Markup));
    }

    [Fact]
    public async Task J25_employee_card_refuses_an_employee_without_name()
    {
        await using var h = await Harness.Start();
        var tabs = h.Open<PersonelAra>();

        Buton(tabs, "fa-plus").Click();
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("#personel-kod")));
        tabs.Find("#personel-kod").Change("P003");
        Buton(tabs, "fa-save").Click();

        tabs.WaitForAssertion(() => Assert.Contains("personeladibosolamaz", tabs.Find(".quavinex-toasts").TextContent));
        Assert.Empty(h.Stored("personel"));
    }

    [Fact]
    public async Task J25_employee_list_keeps_the_employee_when_delete_is_answered_no_and_deletes_it_on_yes()
    {
        await using var h = await Harness.Start();
        Personeller(h);
        var tabs = h.Open<PersonelAra>();
        tabs.WaitForAssertion(() => Assert.Contains("Ali Veli", tabs.Markup));

        tabs.FindAll("tr").First(r => r.TextContent.Contains("Ali Veli")).Click();
        Buton(tabs, "fa-trash-alt").Click();
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox")));
        tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Hayır")).Click();
        Assert.Contains(h.Stored("personel"), p => (string)p["a_adi"] == "Ali Veli");

        Buton(tabs, "fa-trash-alt").Click();
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Evet")).Click();
        tabs.WaitForAssertion(() => Assert.DoesNotContain(h.Stored("personel"), p => (string)p["a_adi"] == "Ali Veli"));
    }

    [Fact]
    public async Task J23_cheque_slip_refuses_a_slip_without_account()
    {
        await using var h = await Harness.Start();
        var tabs = h.Open<CekSenetBordrolari>();
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<CekSenetBordroKayit>(("tur", 1)));
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("#bordro-kod")));

        Buton(tabs, "fa-save").Click();

        tabs.WaitForAssertion(() => Assert.Contains("cariseciniz", tabs.Find(".quavinex-toasts").TextContent));
        Assert.Empty(h.Stored("ceksenet/bordro"));
    }
}
