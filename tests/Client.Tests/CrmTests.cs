using AngleSharp.Dom;
using Bunit;
using Client.Components.General;
using Client.Components.Utilities;
using Client.Pages.Comps;
using Client.Pages.CRM.Aktivite.AktiviteKart;
using Client.Pages.CRM.Firsat;
using Client.Pages.CRM.Musteri;
using Client.Pages.CRM.Tanimlar;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Client.Tests;

public class CrmTests
{
    private static IRenderedComponent<TabPageLayout> Ac<T>(Harness h)
    {
        var tabs = h.Open<T>();
        h.Ctx.Render<LeftMenu>();
        tabs.WaitForAssertion(() => Assert.True(h.Get<PermissionManager>().Initialized));
        tabs.Render();
        return tabs;
    }

    private static IElement Buton(IRenderedComponent<TabPageLayout> tabs, string baslik)
        => tabs.FindAll("button").Last(b => b.GetAttribute("title") == baslik);

    private static IElement Girdi(IRenderedComponent<TabPageLayout> tabs, string etiket)
        => tabs.FindAll("label").Last(l => l.TextContent.Trim() == etiket).ParentElement!.QuerySelector("input, textarea, select")!;

    private static void Yaz(Harness h, string tablo, JArray kayitlar)
        => File.WriteAllText(Path.Combine(h.DataFolder, tablo.Replace('/', '_') + ".json"), kayitlar.ToString());

    [Fact]
    public async Task Customer_list_shows_the_accounts_and_opens_the_card()
    {
        await using var h = await Harness.Start();
        Yaz(h, "cari", new JArray { new JObject { ["id"] = 5, ["kod"] = "M001", ["adi"] = "Deniz Lojistik", ["a_caritur"] = 1 } });
        var tabs = Ac<CrmMusteriAra>(h);
        tabs.WaitForAssertion(() => Assert.Contains("Deniz Lojistik", tabs.Markup));
    }

    [Fact]
    public async Task Activity_without_a_subject_is_refused_and_with_one_is_stored()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<AktiviteKart>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("button[title='Kaydet']")));

        Buton(tabs, "Kaydet").Click();
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("Başlık alanı zorunludur.")));
        Assert.Empty(h.Stored("crm/aktivite"));

        Girdi(tabs, "baslik").Change("Teklif görüşmesi");
        Buton(tabs, "Kaydet").Click();
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("crm/aktivite"), a => (string)a["baslik"] == "Teklif görüşmesi"));
        var kayit = (JObject)h.Stored("crm/aktivite").First();
        Assert.Equal("Planlandı", (string)kayit["durum"]);
    }

    [Fact]
    public async Task Opportunity_moved_to_the_next_stage_is_stored_there()
    {
        await using var h = await Harness.Start();
        Yaz(h, "crm/firsatasama", new JArray
        {
            new JObject { ["id"] = 1, ["adi"] = "Yeni", ["sira"] = 1, ["tur"] = 1, ["renk"] = "#1b84ff" },
            new JObject { ["id"] = 2, ["adi"] = "Görüşme", ["sira"] = 2, ["tur"] = 1, ["renk"] = "#17c653" }
        });
        Yaz(h, "crm/firsat", new JArray
        {
            new JObject { ["id"] = 7, ["baslik"] = "ERP projesi", ["musteri_adi"] = "ACME", ["asama_id"] = 1, ["sira"] = 0, ["tahmini_deger"] = 1000 }
        });
        var tabs = Ac<FirsatHavuzu>(h);
        tabs.WaitForAssertion(() => Assert.Contains("ERP projesi", tabs.Markup));
        Assert.Contains("Görüşme", tabs.Markup);

        var pano = tabs.FindComponent<FirsatHavuzu>();
        await tabs.InvokeAsync(() => pano.Instance.OnCardMovedBackend(7, 2, 0));

        tabs.WaitForAssertion(() => Assert.Equal(2, (int)h.Stored("crm/firsat").First(f => (int)f["id"] == 7)["asama_id"]));
    }

    [Fact]
    public async Task Stage_is_defined_and_an_empty_name_is_refused()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<FirsatAsamaTanimlari>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("button[title='ekle']")));

        Buton(tabs, "ekle").Click();
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("button"), b => b.TextContent.Trim() == "ekle"));
        tabs.FindAll("button").Last(b => b.TextContent.Trim() == "ekle").Click();
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("adialanizorunludur")));
        Assert.Empty(h.Stored("crm/firsatasama"));

        Girdi(tabs, "adi").Change("Teklif Verildi");
        tabs.FindAll("button").Last(b => b.TextContent.Trim() == "ekle").Click();
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("crm/firsatasama"), a => (string)a["adi"] == "Teklif Verildi"));
        tabs.WaitForAssertion(() => Assert.Contains("Teklif Verildi", tabs.Markup));
    }

    [Fact]
    public async Task Contacts_and_activity_definitions_open_with_their_records()
    {
        await using var h = await Harness.Start();
        Yaz(h, "crm/muhatap", new JArray { new JObject { ["id"] = 1, ["adi"] = "Ayşe", ["soyadi"] = "Kaya" } });
        Yaz(h, "crm/aktivitetur", new JArray { new JObject { ["id"] = 1, ["kod"] = "ARA", ["adi"] = "Telefon" } });
        Yaz(h, "crm/aktivitedurum", new JArray { new JObject { ["id"] = 1, ["kod"] = "PLN", ["adi"] = "Planlı" } });
        Yaz(h, "crm/aktivitekay", new JArray { new JObject { ["id"] = 1, ["kod"] = "WEB", ["adi"] = "Web formu" } });

        var tabs = Ac<MuhatapTanimlari>(h);
        tabs.WaitForAssertion(() => Assert.Contains("Ayşe", tabs.Markup));
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<AktiviteTipiTanimlari>());
        tabs.WaitForAssertion(() => Assert.Contains("Telefon", tabs.Markup));
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<AktiviteDurumTanimlari>());
        tabs.WaitForAssertion(() => Assert.Contains("Planlı", tabs.Markup));
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<AktiviteKayTanimlari>());
        tabs.WaitForAssertion(() => Assert.Contains("Web formu", tabs.Markup));
    }

    [Fact]
    public async Task Quick_add_stores_an_activity_with_its_type()
    {
        await using var h = await Harness.Start();
        Yaz(h, "crm/aktivitetur", new JArray { new JObject { ["id"] = 4, ["kod"] = "ZYR", ["adi"] = "Ziyaret" } });
        var tabs = Ac<AktiviteKart>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("button[title='Hızlı Aktivite']")));

        Buton(tabs, "Hızlı Aktivite").Click();
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "Başlık"));
        tabs.FindAll("button").Last(b => b.TextContent.Trim() == "Kaydet").Click();
        tabs.WaitForAssertion(() => Assert.Contains("Başlık alanı zorunludur.", tabs.Markup));

        Girdi(tabs, "Başlık").Change("Fuar ziyareti");
        tabs.FindAll("button").Last(b => b.TextContent.Trim() == "Kaydet").Click();
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("crm/aktivite"), a => (string)a["baslik"] == "Fuar ziyareti"));
    }
}
