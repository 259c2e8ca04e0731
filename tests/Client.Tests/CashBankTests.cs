using AngleSharp.Dom;
using Bunit;
using Client.Components.General;
using Client.Components.Utilities;
using Client.Pages.Comps;
using Client.Pages.FinansYonetimi.Banka;
using Client.Pages.FinansYonetimi.CekSenet;
using Client.Pages.FinansYonetimi.Kasa.Okc;
using Client.Pages.FinansYonetimi.Personel;
using Client.Pages.FinansYonetimi.Personel.Bolum;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Client.Tests;

public class CashBankTests
{
    private static IElement Buton(IRenderedComponent<TabPageLayout> tabs, string ikon)
        => tabs.FindAll("button").Last(b => b.QuerySelector("i")?.ClassList.Contains(ikon) == true);

    /// <summary>
    /// The screens' add, edit and delete buttons follow the user's permissions, which the left
    /// menu loads after sign-in; so the menu is drawn first, then the screen is opened.
    /// </summary>
    private static IRenderedComponent<TabPageLayout> Ac<T>(Harness h)
    {
        h.Login();
        var menu = h.Ctx.Render<LeftMenu>();
        menu.WaitForAssertion(() => Assert.True(h.Get<PermissionManager>().Initialized));
        return h.Open<T>();
    }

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
        var tabs = Ac<PersonelAra>(h);

        Buton(tabs, "fa-plus").Click();
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("#personel-adi")));
        tabs.Find("#personel-kod").Change("P002");
        tabs.Find("#personel-adi").Change("Ayşe Yılmaz");
        Buton(tabs, "fa-save").Click();

        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("personel"), p => (string)p["a_adi"] == "Ayşe Yılmaz" && (string)p["a_kod"] == "P002"));
        tabs.WaitForAssertion(() => Assert.Empty(tabs.FindAll("#personel-adi")));
        Buton(tabs, "fa-repeat").Click();
        tabs.WaitForAssertion(() => Assert.Contains("Ayşe Yılmaz", tabs.Markup));
    }

    [Fact]
    public async Task J25_employee_card_refuses_an_employee_without_name()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<PersonelAra>(h);

        Buton(tabs, "fa-plus").Click();
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("#personel-kod")));
        tabs.Find("#personel-kod").Change("P003");
        Buton(tabs, "fa-save").Click();

        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("personeladibosolamaz")));
        Assert.Empty(h.Stored("personel"));
    }

    [Fact]
    public async Task J25_employee_list_keeps_the_employee_when_delete_is_answered_no_and_deletes_it_on_yes()
    {
        await using var h = await Harness.Start();
        Personeller(h);
        var tabs = Ac<PersonelAra>(h);
        tabs.WaitForAssertion(() => Assert.Contains("Ali Veli", tabs.Markup));

        tabs.FindAll("td").First(c => c.TextContent.Trim() == "Ali Veli").Click();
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
        var tabs = Ac<CekSenetBordrolari>(h);
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<CekSenetBordroKayit>(("tur", 1)));
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("#bordro-kod")));

        Buton(tabs, "fa-save").Click();

        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("cariseciniz")));
        Assert.Empty(h.Stored("ceksenet/bordro"));
    }

    [Fact]
    public async Task J18_fiscal_register_card_saves_a_register_and_refuses_one_without_name()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<OkcAra>(h);

        Buton(tabs, "fa-plus").Click();
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("#okc-kod")));
        tabs.Find("#okc-kod").Change("OKC1");
        Buton(tabs, "fa-save").Click();
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("okckoduveyaadibosolamaz")));
        Assert.Empty(h.Stored("okc"));

        tabs.Find("#okc-adi").Change("Mağaza Kasası");
        Buton(tabs, "fa-save").Click();
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("okc"), o => (string)o["a_kod"] == "OKC1" && (string)o["a_adi"] == "Mağaza Kasası"));
    }

    [Fact]
    public async Task J26_department_is_added_and_a_department_without_name_is_refused()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<BolumTanimlari>(h);

        Buton(tabs, "fa-plus").Click();
        tabs.WaitForAssertion(() => Assert.Equal(2, tabs.FindAll(".dxbl-popup input").Count));
        tabs.FindAll(".dxbl-popup input")[0].Change("B01");
        tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Contains("bolumukaydet")).Click();
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("bolumbilgilerinieksiksizdoldurunuz")));
        Assert.Empty(h.Stored("bolum"));

        tabs.FindAll(".dxbl-popup input")[1].Change("Muhasebe");
        tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Contains("bolumukaydet")).Click();
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("bolum"), b => (string)b["kod"] == "B01" && (string)b["adi"] == "Muhasebe"));
    }

    [Fact]
    public async Task J19_bank_definition_is_added_and_one_without_name_is_refused()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<BankaAra>(h);

        Buton(tabs, "fa-plus").Click();
        tabs.WaitForAssertion(() => Assert.True(tabs.FindAll(".dxbl-popup input").Count >= 2));
        tabs.FindAll(".dxbl-popup input")[0].Change("ZB");
        tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Trim() == "Ekle").Click();
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("bankakoduvreadybosolamaz")));
        Assert.Empty(h.Stored("banka"));

        tabs.FindAll(".dxbl-popup input")[1].Change("Ziraat Bankası");
        tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Trim() == "Ekle").Click();
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("banka"), b => (string)b["kod"] == "ZB" && (string)b["adi"] == "Ziraat Bankası"));
    }
}
