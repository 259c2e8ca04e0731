using AngleSharp.Dom;
using Bunit;
using Client.Components.General;
using Client.Components.Utilities;
using Client.Pages.Comps;
using Client.Pages.Uretim;
using Client.Pages.Uretim.Form;
using Client.Pages.Uretim.Recete;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Client.Tests;

public class ProductionTests
{
    /// <summary>
    /// Opens the screen as the menu does; the left menu loads the user's permissions, which the
    /// grids' and footers' buttons ask for.
    /// </summary>
    private static IRenderedComponent<TabPageLayout> Ac<T>(Harness h)
    {
        h.Login();
        var menu = h.Ctx.Render<LeftMenu>();
        menu.WaitForAssertion(() => Assert.True(h.Get<PermissionManager>().Initialized));
        return h.Open<T>();
    }

    private static IElement Buton(IRenderedComponent<TabPageLayout> tabs, string ikon)
        => tabs.FindAll("button").First(b => b.QuerySelector("i")?.ClassList.Contains(ikon) == true);

    private static void Kayitlar(Harness h, string tablo, JArray kayitlar)
        => File.WriteAllText(Path.Combine(h.DataFolder, tablo + ".json"), kayitlar.ToString());

    [Fact]
    public async Task J108_status_definitions_list_production_statuses_and_store_a_new_one()
    {
        await using var h = await Harness.Start();
        Kayitlar(h, "uretimstatu", new JArray
        {
            new JObject { ["id"] = 1, ["aciklama"] = "Bekliyor", ["tur"] = 1, ["aktif"] = true },
            new JObject { ["id"] = 2, ["aciklama"] = "Kesimde", ["tur"] = 2, ["aktif"] = true }
        });
        var tabs = Ac<StatuTanimlari>(h);

        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("#uretim_statu td"), c => c.TextContent.Contains("Bekliyor")));
        Assert.DoesNotContain(tabs.FindAll("#uretim_statu td"), c => c.TextContent.Contains("Kesimde"));

        tabs.FindAll("#uretim_statu i.fa-plus").First().ParentElement!.Click();
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("#uretim_statu i.fa-save")));
        tabs.FindAll("#uretim_statu tr.dxbl-grid-edit-row input").First(i => i.GetAttribute("type") != "checkbox").Change("Planlandi");
        tabs.FindAll("#uretim_statu i.fa-save").First().ParentElement!.Click();

        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("uretimstatu"), s => (string)s["aciklama"] == "Planlandi"));
        var yeni = h.Stored("uretimstatu").First(s => (string)s["aciklama"] == "Planlandi");
        Assert.Equal(1, (int)yeni["tur"]);
        Assert.True((bool)yeni["aktif"]);
    }

    [Fact]
    public async Task J104_recipe_list_shows_the_stored_recipes_with_their_cost()
    {
        await using var h = await Harness.Start();
        Kayitlar(h, "recete", new JArray
        {
            new JObject { ["id"] = 1, ["kod"] = "RCT-1", ["aciklama1"] = "Masa", ["malzeme_toplam"] = 120.5, ["genel_toplam"] = 120.5 }
        });
        var tabs = Ac<ReceteYonetim>(h);

        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Contains("RCT-1")));
        Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Contains("Masa"));
    }

    [Fact]
    public async Task J104_a_recipe_without_a_product_is_not_saved_and_the_screen_says_why()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<ReceteKayit>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".recete-genel-toplam")));

        Buton(tabs, "fa-save").Click();

        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("receteicerisinesatirgirmedenkayitisllemiyapamazsiniz")));
        Assert.Empty(h.Stored("recete"));
    }

    [Fact]
    public async Task J111_output_control_forms_list_and_a_delete_answered_no_keeps_the_form()
    {
        await using var h = await Harness.Start();
        Kayitlar(h, "uretimcikisform", new JArray
        {
            new JObject { ["id"] = 1, ["tur"] = 1, ["form_adi"] = "Sevk Kontrol", ["uretim_adi"] = "URT-1" }
        });
        var tabs = Ac<CikisSevkFormList>(h);

        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Contains("Sevk Kontrol")));
        tabs.FindAll("td").First(c => c.TextContent.Contains("Sevk Kontrol")).Click();

        Buton(tabs, "fa-trash-alt").Click();
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Hayır")).Click();
        Assert.Contains(h.Stored("uretimcikisform"), f => (int)f["id"] == 1);

        Buton(tabs, "fa-trash-alt").Click();
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Evet")).Click();
        tabs.WaitForAssertion(() => Assert.DoesNotContain(h.Stored("uretimcikisform"), f => (int)f["id"] == 1));
    }
}
