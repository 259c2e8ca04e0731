/*
 * End-to-end UI tests for the CRM pages: customer search and card, opportunity board, activity
 * card and the definition screens. Each test starts a Harness and seeds tables with Yaz before
 * opening a page, because the page is expected to show those records as soon as it renders. The
 * page is then opened through Ac, or OpenInFrame, and driven through its markup. Elements are
 * found by button titles and exact label text. Results are checked against the records the harness
 * reports through Stored and against the rendered markup, with WaitForAssertion covering the
 * asynchronous re-renders between steps.
 */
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
    /// <summary>
    /// Opens page T as a tab and renders LeftMenu in the same context. It blocks until
    /// PermissionManager reports Initialized, then re-renders the tab layout so later markup
    /// lookups search the post-initialization state. Every test except the contact test opens its
    /// page through this helper.
    /// </summary>
    private static IRenderedComponent<TabPageLayout> Ac<T>(Harness h)
    {
        var tabs = h.Open<T>();
        h.Ctx.Render<LeftMenu>();
        tabs.WaitForAssertion(() => Assert.True(h.Get<PermissionManager>().Initialized));
        tabs.Render();
        return tabs;
    }

    /// <summary>
    /// Picks the last button whose title attribute exactly equals the given text, so the most
    /// recently rendered matching button wins when a toolbar and a form both carry one. The match
    /// is case-sensitive: the customer card is driven with "kaydet" and the activity card with
    /// "Kaydet". Last throws InvalidOperationException when nothing matches, which WaitForAssertion
    /// treats as a failed attempt and retries.
    /// </summary>
    private static IElement Buton(IRenderedComponent<TabPageLayout> tabs, string baslik)
        => tabs.FindAll("button").Last(b => b.GetAttribute("title") == baslik);

    /// <summary>
    /// Resolves a field from its visible label. It takes the last label whose trimmed text equals
    /// the given text, climbs to its parent and returns the first input, textarea or select inside
    /// it. If the parent holds no such control, the null-forgiving result fails on first use
    /// instead of here.
    /// </summary>
    private static IElement Girdi(IRenderedComponent<TabPageLayout> tabs, string etiket)
        => tabs.FindAll("label").Last(l => l.TextContent.Trim() == etiket).ParentElement!.QuerySelector("input, textarea, select")!;

    /// <summary>
    /// Works like Girdi but only searches labels inside the grid's inline edit form, so a
    /// same-named label elsewhere on the card, such as "adi", is not picked. Only an input is
    /// returned.
    /// </summary>
    private static IElement FormGirdi(IRenderedComponent<TabPageLayout> tabs, string etiket)
        => tabs.FindAll(".dxbl-grid-edit-form label").Last(l => l.TextContent.Trim() == etiket).ParentElement!.QuerySelector("input")!;

    /// <summary>
    /// Writes the records as the JSON file for a table in the harness data folder. Slashes in the
    /// table name become underscores, so "crm/firsat" is written as crm_firsat.json.
    /// </summary>
    private static void Yaz(Harness h, string tablo, JArray kayitlar)
        => File.WriteAllText(Path.Combine(h.DataFolder, tablo.Replace('/', '_') + ".json"), kayitlar.ToString());

    /// <summary>
    /// Follows a customer from the list into its card, adds one row each to the talks grid and the
    /// contact person grid, then saves the card. Both rows must end up inside the same stored
    /// customer record.
    /// </summary>
    [Fact]
    public async Task J71_customer_card_opened_from_the_list_stores_a_talk_and_a_contact_person()
    {
        await using var h = await Harness.Start();
        Yaz(h, "cari", new JArray { new JObject { ["id"] = 5, ["kod"] = "M001", ["adi"] = "Deniz Lojistik", ["a_caritur"] = 1 } });
        var tabs = Ac<CrmMusteriAra>(h);
        tabs.WaitForAssertion(() => Assert.Contains("Deniz Lojistik", tabs.Markup));

        // A double-click on the grid cell holding the seeded name is what opens the customer card;
        // the click is dispatched through InvokeAsync so it runs on the renderer's dispatcher.
        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Deniz Lojistik").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("a.nav-link"), a => a.TextContent.Trim() == "gorusmeler"));
        await tabs.InvokeAsync(() => tabs.FindAll("a.nav-link").First(a => a.TextContent.Trim() == "gorusmeler").Click());
        tabs.WaitForAssertion(() => Assert.Contains("hatirlatmatarihi", tabs.Find(".tab-pane.active").TextContent));
        // The click runs inside WaitForAssertion so it is retried until the new-row command exists
        // in the now-active tab pane.
        tabs.WaitForAssertion(() => tabs.Find(".tab-pane.active .dxbl-grid-command-new").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbl-grid-edit-form label"), l => l.TextContent.Trim() == "not"));
        await tabs.InvokeAsync(() => FormGirdi(tabs, "not").Change("Yeni fiyatlar konuşuldu"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-grid-edit-form-buttons button").First(b => b.TextContent.Trim() == "Kaydet").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Yeni fiyatlar konuşuldu"));

        await tabs.InvokeAsync(() => tabs.FindAll("a.nav-link").First(a => a.TextContent.Trim() == "calisanbilgileri").Click());
        tabs.WaitForAssertion(() => Assert.Contains("gorev", tabs.Find(".tab-pane.active").TextContent));
        tabs.WaitForAssertion(() => tabs.Find(".tab-pane.active .dxbl-grid-command-new").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbl-grid-edit-form label"), l => l.TextContent.Trim() == "adi"));
        await tabs.InvokeAsync(() => FormGirdi(tabs, "adi").Change("Can Yıldız"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-grid-edit-form-buttons button").First(b => b.TextContent.Trim() == "Kaydet").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Can Yıldız"));

        await tabs.InvokeAsync(() => Buton(tabs, "kaydet").Click());
        // The fallback to an empty array keeps the check a plain failing assertion, and thus
        // retried, while the stored record has no "gorusmeler" property yet.
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("cari").First()["gorusmeler"] ?? new JArray(), g => (string?)g["not"] == "Yeni fiyatlar konuşuldu"));
        // No wait is needed here, because the previous line already saw the saved record.
        Assert.Contains(h.Stored("cari").First()["calisanlar"]!, c => (string?)c["adi"] == "Can Yıldız");
        // After saving, only one tab title may remain, which shows the card tab closed and left
        // the list open.
        tabs.WaitForAssertion(() => Assert.Single(tabs.FindAll(".tab-page-title")));
    }

    /// <summary>
    /// Seeds a customer with a credit limit of 5000 and checks the risk tab. The credit limit field
    /// stays editable, while total risk is rendered read-only and so cannot be typed into.
    /// </summary>
    [Fact]
    public async Task J71_risk_tab_total_risk_is_read_only_so_it_cannot_overwrite_the_credit_limit()
    {
        await using var h = await Harness.Start();
        Yaz(h, "cari", new JArray { new JObject { ["id"] = 5, ["kod"] = "M001", ["adi"] = "Deniz Lojistik", ["a_caritur"] = 1, ["toprisklim"] = 5000 } });
        var tabs = Ac<CrmMusteriAra>(h);
        tabs.WaitForAssertion(() => Assert.Contains("Deniz Lojistik", tabs.Markup));

        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Deniz Lojistik").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("a.nav-link"), a => a.TextContent.Trim() == "riskbilgileri"));
        await tabs.InvokeAsync(() => tabs.FindAll("a.nav-link").First(a => a.TextContent.Trim() == "riskbilgileri").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "toplamrisk"));
        Assert.False(Girdi(tabs, "toplamkredirisklimiti").HasAttribute("readonly"));
        Assert.True(Girdi(tabs, "toplamrisk").HasAttribute("readonly"));
    }

    /// <summary>
    /// Saving an activity with an empty title must raise the required-field toast and store
    /// nothing. Saving with a title must store the activity with the default status "Planlandı".
    /// </summary>
    [Fact]
    public async Task J73_activity_without_a_subject_is_refused_and_with_one_is_stored()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<AktiviteKart>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("button[title='Kaydet']")));

        await tabs.InvokeAsync(() => Buton(tabs, "Kaydet").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("Başlık alanı zorunludur.")));
        // Checked right after the toast appears, so a save that ran despite the validation error
        // would show up here.
        Assert.Empty(h.Stored("crm/aktivite"));

        await tabs.InvokeAsync(() => Girdi(tabs, "baslik").Change("Teklif görüşmesi"));
        await tabs.InvokeAsync(() => Buton(tabs, "Kaydet").Click());
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("crm/aktivite"), a => (string)a["baslik"] == "Teklif görüşmesi"));
        var kayit = (JObject)h.Stored("crm/aktivite").First();
        Assert.Equal("Planlandı", (string)kayit["durum"]);
    }

    /// <summary>
    /// A new customer's save button stays disabled until a name is typed. After saving, the card
    /// closes and the list shows the customer once refreshed.
    /// </summary>
    [Fact]
    public async Task J71_new_customer_needs_a_name_and_is_listed_once_saved()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<CrmMusteriAra>(h);
        tabs.WaitForAssertion(() => Buton(tabs, "yeni").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "adi"));
        Assert.True(Buton(tabs, "kaydet").HasAttribute("disabled"));

        await tabs.InvokeAsync(() => Girdi(tabs, "adi").Change("Mavi Gıda"));
        tabs.WaitForAssertion(() => Assert.False(Buton(tabs, "kaydet").HasAttribute("disabled")));
        await tabs.InvokeAsync(() => Buton(tabs, "kaydet").Click());
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("cari"), c => (string?)c["adi"] == "Mavi Gıda"));
        // A card made here starts as a potential customer (type 2), with the next account code.
        var kart = (JObject)h.Stored("cari").Single();
        Assert.Equal(2, (int?)kart["caritur"]);
        Assert.False(string.IsNullOrEmpty((string?)kart["kod"]));
        tabs.WaitForAssertion(() => Assert.Single(tabs.FindAll(".tab-page-title")));
        // The list is refreshed with "yenile" before the new name is looked for in its cells.
        await tabs.InvokeAsync(() => Buton(tabs, "yenile").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Mavi Gıda"));
    }

    /// <summary>
    /// Fills the activity title, then the note on the "Notlar" tab, then picks a customer from the
    /// picker on the "İlişkiler" tab. The stored record must carry the note under "notlar" and the
    /// seeded customer's id, 5, under "cari_id".
    /// </summary>
    [Fact]
    public async Task J73_activity_is_saved_with_its_notes_and_its_customer()
    {
        await using var h = await Harness.Start();
        Yaz(h, "cari", new JArray { new JObject { ["id"] = 5, ["kod"] = "M001", ["adi"] = "Deniz Lojistik", ["a_caritur"] = 1 } });
        var tabs = Ac<AktiviteKart>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("button[title='Kaydet']")));
        await tabs.InvokeAsync(() => Girdi(tabs, "baslik").Change("Yıllık bakım görüşmesi"));

        await tabs.InvokeAsync(() => tabs.FindAll("a.nav-link").First(a => a.TextContent.Trim() == "Notlar").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "aktivitenotu"));
        await tabs.InvokeAsync(() => Girdi(tabs, "aktivitenotu").Change("Fiyat listesi istendi"));

        await tabs.InvokeAsync(() => tabs.FindAll("a.nav-link").First(a => a.TextContent.Trim() == "İlişkiler").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "musteri"));
        // The "Seç" button next to the customer label opens a list of the seeded customers to
        // choose from.
        await tabs.InvokeAsync(() => tabs.FindAll("label").Last(l => l.TextContent.Trim() == "musteri").ParentElement!.QuerySelector("button[title='Seç']")!.Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Deniz Lojistik"));
        // Last is used because the picker's rows are rendered after the rest of the page, and
        // double-clicking a row takes the value into the field.
        await tabs.InvokeAsync(() => tabs.FindAll("td").Last(c => c.TextContent.Trim() == "Deniz Lojistik").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Contains("Deniz Lojistik", Girdi(tabs, "musteri").GetAttribute("value") ?? ""));

        await tabs.InvokeAsync(() => Buton(tabs, "Kaydet").Click());
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("crm/aktivite"), a => (string)a["baslik"] == "Yıllık bakım görüşmesi"));
        var kayit = (JObject)h.Stored("crm/aktivite").First();
        Assert.Equal("Fiyat listesi istendi", (string?)kayit["notlar"]);
        Assert.Equal(5, (int?)kayit["cari_id"]);
    }

    /// <summary>
    /// Seeds two opportunity stages, id 1 "Yeni" with order 1 and id 2 "Görüşme" with order 2. The
    /// board tests therefore expect exactly two columns, each with its own add button.
    /// </summary>
    private static void Asamalar(Harness h) => Yaz(h, "crm/firsatasama", new JArray
    {
        new JObject { ["id"] = 1, ["adi"] = "Yeni", ["sira"] = 1, ["tur"] = 1, ["renk"] = "#1b84ff" },
        new JObject { ["id"] = 2, ["adi"] = "Görüşme", ["sira"] = 2, ["tur"] = 1, ["renk"] = "#17c653" }
    });

    /// <summary>
    /// Quick add from the second column must store the opportunity with that column's stage id, 2,
    /// and with the amount typed as text "2500" stored as the number 2500. The form must close once
    /// saved.
    /// </summary>
    [Fact]
    public async Task J72_quick_add_stores_an_opportunity_in_the_stage_of_its_column()
    {
        await using var h = await Harness.Start();
        Asamalar(h);
        var tabs = Ac<FirsatHavuzu>(h);
        tabs.WaitForAssertion(() => Assert.Equal(2, tabs.FindAll("button[title='Bu kolona fırsat ekle']").Count));

        // Index 1 is the second add button, and the expected asama_id of 2 relies on columns being
        // laid out in the seeded order.
        await tabs.InvokeAsync(() => tabs.FindAll("button[title='Bu kolona fırsat ekle']")[1].Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".fh-quickadd input[placeholder='Başlık']")));
        // The save button starts disabled while the title is empty.
        Assert.True(tabs.Find(".fh-quickadd-save").HasAttribute("disabled"));
        await tabs.InvokeAsync(() => tabs.Find(".fh-quickadd input[placeholder='Başlık']").Change("Depo otomasyonu"));
        await tabs.InvokeAsync(() => tabs.Find(".fh-quickadd input[placeholder='Tutar']").Change("2500"));
        await tabs.InvokeAsync(() => tabs.Find(".fh-quickadd-save").Click());

        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("crm/firsat"), f => (string)f["baslik"] == "Depo otomasyonu" && (int?)f["asama_id"] == 2 && (double?)f["tahmini_deger"] == 2500));
        tabs.WaitForAssertion(() => Assert.Contains("Depo otomasyonu", tabs.Markup));
        Assert.Empty(tabs.FindAll(".fh-quickadd"));
    }

    /// <summary>
    /// In calendar mode, clicking a day calls OnTakvimDateClick with that date as a year-month-day
    /// string, here three days after today. The board must switch back to kanban mode and show the
    /// quick-add form.
    /// </summary>
    [Fact]
    public async Task J72_quick_add_opened_from_a_calendar_day_shows_its_form_on_the_board()
    {
        await using var h = await Harness.Start();
        Asamalar(h);
        var tabs = Ac<FirsatHavuzu>(h);
        tabs.WaitForAssertion(() => Assert.Equal(2, tabs.FindAll("button[title='Bu kolona fırsat ekle']").Count));
        await tabs.InvokeAsync(() => Buton(tabs, "Takvim").Click());
        tabs.WaitForAssertion(() => Assert.Contains("fh-mode-takvim", tabs.Markup));

        var pano = tabs.FindComponent<FirsatHavuzu>();
        await tabs.InvokeAsync(() => pano.Instance.OnTakvimDateClick(DateTime.Today.AddDays(3).ToString("yyyy-MM-dd")));

        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".fh-quickadd input[placeholder='Başlık']")));
        Assert.Contains("fh-mode-kanban", tabs.Markup);
    }

    /// <summary>
    /// Seeds opportunity 7 in stage 1 and one staff member whose a_id is 3. The person chosen
    /// through the "Sorumlu Personel" picker must be stored on the opportunity as
    /// sorumlu_personel_id 3.
    /// </summary>
    [Fact]
    public async Task J72_responsible_person_picked_from_the_staff_list_is_stored_with_the_opportunity()
    {
        await using var h = await Harness.Start();
        Asamalar(h);
        Yaz(h, "crm/firsat", new JArray { new JObject { ["id"] = 7, ["baslik"] = "ERP projesi", ["musteri_adi"] = "ACME", ["asama_id"] = 1, ["sira"] = 0 } });
        Yaz(h, "personel", new JArray { new JObject { ["a_id"] = 3, ["a_kod"] = "P3", ["a_adi"] = "Selin Arslan" } });
        var tabs = Ac<FirsatHavuzu>(h);
        tabs.WaitForAssertion(() => Assert.Contains("ERP projesi", tabs.Markup));

        // The card gets two separate click events here, not one double-click event, before the
        // detail form is waited for.
        await tabs.InvokeAsync(() => tabs.Find(".fh-card").Click());
        await tabs.InvokeAsync(() => tabs.Find(".fh-card").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "Sorumlu Personel"));
        await tabs.InvokeAsync(() => tabs.FindAll("label").First(l => l.TextContent.Trim() == "Sorumlu Personel").ParentElement!.QuerySelector("button[title='Seç']")!.Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Selin Arslan"));
        await tabs.InvokeAsync(() => tabs.FindAll("td").Last(c => c.TextContent.Trim() == "Selin Arslan").DoubleClick());
        // Any input showing the chosen name counts, since the picked value is checked through the
        // rendered value attribute.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("input"), i => i.GetAttribute("value")?.Contains("Selin Arslan") == true));

        await tabs.InvokeAsync(() => tabs.FindAll("button.fh-btn-primary").First(b => b.TextContent.Trim() == "Kaydet").Click());
        tabs.WaitForAssertion(() => Assert.Equal(3, (int?)h.Stored("crm/firsat").First(f => (int)f["id"] == 7)["sorumlu_personel_id"]));
    }

    /// <summary>
    /// Moving opportunity 7 from stage 1 to stage 2 through OnCardMovedBackend must change only its
    /// stored asama_id, keep its title and leave it visible on the board.
    /// </summary>
    [Fact]
    public async Task J72_opportunity_moved_to_the_next_stage_is_stored_there()
    {
        await using var h = await Harness.Start();
        Asamalar(h);
        Yaz(h, "crm/firsat", new JArray
        {
            new JObject { ["id"] = 7, ["baslik"] = "ERP projesi", ["musteri_adi"] = "ACME", ["asama_id"] = 1, ["sira"] = 0, ["tahmini_deger"] = 1000 }
        });
        var tabs = Ac<FirsatHavuzu>(h);
        tabs.WaitForAssertion(() => Assert.Contains("ERP projesi", tabs.Markup));
        // "Görüşme" in the markup shows the target column was rendered before the move is
        // triggered.
        Assert.Contains("Görüşme", tabs.Markup);

        var pano = tabs.FindComponent<FirsatHavuzu>();
        // The first argument is the seeded opportunity id 7 and the second the target stage id 2.
        await tabs.InvokeAsync(() => pano.Instance.OnCardMovedBackend(7, 2, 0));

        tabs.WaitForAssertion(() => Assert.Equal(2, (int)h.Stored("crm/firsat").First(f => (int)f["id"] == 7)["asama_id"]));
        Assert.Equal("ERP projesi", (string?)h.Stored("crm/firsat").First(f => (int)f["id"] == 7)["baslik"]);
        tabs.WaitForAssertion(() => Assert.Contains("ERP projesi", tabs.Markup));
    }

    /// <summary>
    /// On the stage definition page, the toolbar's "ekle" opens a form whose own "ekle" button
    /// saves. With an empty name the form must show the "adialanizorunludur" toast and store
    /// nothing; with a name it must store and list the stage.
    /// </summary>
    [Fact]
    public async Task J75_stage_is_defined_and_an_empty_name_is_refused()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<FirsatAsamaTanimlari>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("button[title='ekle']")));

        await tabs.InvokeAsync(() => Buton(tabs, "ekle").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("button"), b => b.TextContent.Trim() == "ekle"));
        // The form's button is found by its text, not its title, and Last picks it over any
        // earlier button with the same text.
        await tabs.InvokeAsync(() => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "ekle").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("adialanizorunludur")));
        Assert.Empty(h.Stored("crm/firsatasama"));

        await tabs.InvokeAsync(() => Girdi(tabs, "adi").Change("Teklif Verildi"));
        await tabs.InvokeAsync(() => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "ekle").Click());
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("crm/firsatasama"), a => (string)a["adi"] == "Teklif Verildi"));
        tabs.WaitForAssertion(() => Assert.Contains("Teklif Verildi", tabs.Markup));
    }

    /// <summary>
    /// Contacts are opened with OpenInFrame instead of Ac. One contact is seeded, so after the
    /// refused save the stored count must still be one. The valid save must link the new contact to
    /// customer 5, picked from the "Cari" dropdown.
    /// </summary>
    [Fact]
    public async Task J74_contact_is_added_for_a_customer_and_one_without_name_is_refused()
    {
        await using var h = await Harness.Start();
        Yaz(h, "cari", new JArray { new JObject { ["id"] = 5, ["kod"] = "M001", ["adi"] = "Deniz Lojistik", ["a_caritur"] = 1 } });
        Yaz(h, "crm/muhatap", new JArray { new JObject { ["id"] = 1, ["adi"] = "Ayşe", ["soyadi"] = "Kaya" } });
        var tabs = await h.OpenInFrame<MuhatapTanimlari>();
        tabs.WaitForAssertion(() => Assert.Contains("Ayşe", tabs.Markup));

        await tabs.InvokeAsync(() => Buton(tabs, "ekle").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbl-popup label"), l => l.TextContent.Trim() == "soyadi"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").Last(b => b.TextContent.Trim() == "ekle").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("adialanizorunludur")));
        Assert.Single(h.Stored("crm/muhatap"));

        await tabs.InvokeAsync(() => Girdi(tabs, "adi").Change("Mehmet"));
        await tabs.InvokeAsync(() => Girdi(tabs, "soyadi").Change("Demir"));
        // Here the customer is chosen from a dropdown opened by the "Liste" button, where a single
        // click on the row selects it, unlike the double-click grid pickers above.
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup label").Last(l => l.TextContent.Trim() == "Cari").ParentElement!.QuerySelector("button[title='Liste']")!.Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbl-popup .dropdown-menu td"), c => c.TextContent.Trim() == "Deniz Lojistik"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup .dropdown-menu td").First(c => c.TextContent.Trim() == "Deniz Lojistik").Click());
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").Last(b => b.TextContent.Trim() == "ekle").Click());

        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("crm/muhatap"), m => (string)m["adi"] == "Mehmet" && (int?)m["cari_id"] == 5));
        tabs.WaitForAssertion(() => Assert.Contains("Demir", tabs.Markup));
    }

    /// <summary>
    /// Seeds one record for each of three definition tables, then opens the three pages one after
    /// another in the same tab layout through OpenPage. Each page must show its own record.
    /// </summary>
    [Fact]
    public async Task J75_activity_definitions_open_with_their_records()
    {
        await using var h = await Harness.Start();
        Yaz(h, "crm/aktivitetur", new JArray { new JObject { ["id"] = 1, ["kod"] = "ARA", ["adi"] = "Telefon" } });
        Yaz(h, "crm/aktivitedurum", new JArray { new JObject { ["id"] = 1, ["kod"] = "PLN", ["adi"] = "Planlı" } });
        Yaz(h, "crm/aktivitekay", new JArray { new JObject { ["id"] = 1, ["kod"] = "WEB", ["adi"] = "Web formu" } });

        var tabs = Ac<AktiviteTipiTanimlari>(h);
        tabs.WaitForAssertion(() => Assert.Contains("Telefon", tabs.Markup));
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<AktiviteDurumTanimlari>());
        tabs.WaitForAssertion(() => Assert.Contains("Planlı", tabs.Markup));
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<AktiviteKayTanimlari>());
        tabs.WaitForAssertion(() => Assert.Contains("Web formu", tabs.Markup));
    }

    /// <summary>
    /// Renames an activity status in place, then deletes it. A "Hayır" answer in the confirmation
    /// box must keep the record, and an "Evet" answer must remove it.
    /// </summary>
    [Fact]
    public async Task J75_activity_status_is_renamed_and_kept_on_no_deleted_on_yes()
    {
        await using var h = await Harness.Start();
        Yaz(h, "crm/aktivitedurum", new JArray { new JObject { ["id"] = 1, ["kod"] = "PLN", ["adi"] = "Planlı" } });
        var tabs = Ac<AktiviteDurumTanimlari>(h);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Planlı"));

        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Planlı").Click());
        await tabs.InvokeAsync(() => Buton(tabs, "duzenle").Click());
        // The edit form is only trusted once the field is prefilled with the selected row's
        // current name.
        tabs.WaitForAssertion(() => Assert.Equal("Planlı", Girdi(tabs, "adi").GetAttribute("value")));
        await tabs.InvokeAsync(() => Girdi(tabs, "adi").Change("Planlandı"));
        await tabs.InvokeAsync(() => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "guncelle").Click());
        // Single checks the rename updated the existing record and did not add a second one.
        tabs.WaitForAssertion(() => Assert.Equal("Planlandı", (string?)h.Stored("crm/aktivitedurum").Single()["adi"]));

        // The renamed row is selected inside WaitForAssertion, so the click is retried until the
        // grid has re-rendered with the new name.
        tabs.WaitForAssertion(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Planlandı").Click());
        await tabs.InvokeAsync(() => Buton(tabs, "sil").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        await tabs.InvokeAsync(() => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Hayır")).Click());
        Assert.Single(h.Stored("crm/aktivitedurum"));
        await tabs.InvokeAsync(() => Buton(tabs, "sil").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        await tabs.InvokeAsync(() => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Evet")).Click());
        tabs.WaitForAssertion(() => Assert.Empty(h.Stored("crm/aktivitedurum")));
    }

    /// <summary>
    /// Deleting the selected account type after confirming must leave only the other seeded type.
    /// Assert.Single both checks the count and returns that record for the name check.
    /// </summary>
    [Fact]
    public async Task J71_account_type_chosen_in_the_list_is_deleted_on_yes()
    {
        await using var h = await Harness.Start();
        Yaz(h, "cari/hesapturu", new JArray { new JObject { ["id"] = 1, ["adi"] = "Bayi" }, new JObject { ["id"] = 2, ["adi"] = "Perakende" } });
        var tabs = Ac<Client.Pages.CRM.Musteri.CrmMusteriKart.Grup.CariHesapTuru>(h);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Bayi"));

        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Bayi").Click());
        // The delete button has no title to search for, so it is found by its trash icon class.
        await tabs.InvokeAsync(() => tabs.FindAll("button").Last(b => b.QuerySelector("i")?.ClassList.Contains("fa-trash-alt") == true).Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        await tabs.InvokeAsync(() => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Evet")).Click());
        tabs.WaitForAssertion(() => Assert.Equal("Perakende", (string?)Assert.Single(h.Stored("cari/hesapturu"))["adi"]));
    }

    /// <summary>
    /// The quick activity dialog refuses an empty title with its message in the markup and stores
    /// the activity once a title is typed. The "Kaydet" button is found by text with Last, so the
    /// dialog's button is picked over the card's.
    /// </summary>
    [Fact]
    public async Task J73_quick_add_stores_an_activity()
    {
        await using var h = await Harness.Start();
        Yaz(h, "crm/aktivitetur", new JArray { new JObject { ["id"] = 4, ["kod"] = "ZYR", ["adi"] = "Ziyaret" } });
        var tabs = Ac<AktiviteKart>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("button[title='Hızlı Aktivite']")));

        await tabs.InvokeAsync(() => Buton(tabs, "Hızlı Aktivite").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "Başlık"));
        await tabs.InvokeAsync(() => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "Kaydet").Click());
        tabs.WaitForAssertion(() => Assert.Contains("Başlık alanı zorunludur.", tabs.Markup));

        await tabs.InvokeAsync(() => Girdi(tabs, "Başlık").Change("Fuar ziyareti"));
        await tabs.InvokeAsync(() => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "Kaydet").Click());
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("crm/aktivite"), a => (string)a["baslik"] == "Fuar ziyareti"));
    }
}
