/*
 * Drives the program's system-tool, service-management and definition screens end to end under
 * bUnit, checking both what they render and what they write to the JSON tables in the harness's
 * data folder. Most tests seed tables with Kaydet or Ekle, open a screen through Ac as the left
 * menu would, act on the DOM inside InvokeAsync so handlers run on the renderer's dispatcher, and
 * then read the result back with h.Stored. Saves reach the tables asynchronously, so checks on
 * stored rows sit inside WaitForAssertion or Bekle. Checks made right after a declined
 * confirmation run at once, since nothing should have been written. The lookup helpers take the
 * last match in document order for an icon, a label or a cell text, and Cevapla answers the
 * confirmation boxes; every test starts its own Harness and disposes it with await using.
 */
using AngleSharp.Dom;
using Bunit;
using Client.Components.General;
using Client.Components.Utilities;
using Client.Pages.Comps;
using Client.Pages.ServisYonetimi;
using Client.Pages.ServisYonetimi.YonetimPaneli;
using Client.Pages.SistemAraclari;
using Client.Services;
using Client.Utilities;
using Newtonsoft.Json.Linq;
using QUAVINEXModels.Models.Api;
using Xunit;

namespace Client.Tests;

public class SystemTests
{
    /// <summary>
    /// Opens the screen as the menu does: signed in, the left menu has loaded the user's menu and
    /// permissions (the footer buttons ask for them), then the entry is opened through the tab
    /// layout with LeftMenu.OpenPageTabLayout's parameter.
    /// </summary>
    private static IRenderedComponent<TabPageLayout> Ac<T>(Harness h) => Ac<T>(h, out _);

    /// <summary>
    /// Signs in before anything renders, so LeftMenu and TabPageLayout both start with a session.
    /// The rendered LeftMenu is handed back through menu for the test that later switches company
    /// through it. OpenPage runs under InvokeAsync and is blocked on with GetResult, so the open
    /// itself has completed before Ac returns. The page's data can still be arriving at that point,
    /// which is why every caller follows Ac with a WaitForAssertion on the markup before acting.
    /// </summary>
    private static IRenderedComponent<TabPageLayout> Ac<T>(Harness h, out IRenderedComponent<LeftMenu> menu)
    {
        h.Login();
        menu = h.Ctx.Render<LeftMenu>();
        var tabs = h.Ctx.Render<TabPageLayout>();
        // WaitForAssertion re-runs the check on each render of tabs until it passes, or throws
        // once bUnit's default timeout runs out. The page is only opened after this returns.
        tabs.WaitForAssertion(() => Assert.True(h.Get<PermissionManager>().Initialized));
        // Opening with the same parameter tuple the menu passes gives the menu's open. Tests that
        // call OpenPage<ServisIslemleri>() or OpenPage<FirmaListesi>() with no tuple later in a
        // test get the plain open instead.
        tabs.InvokeAsync(() => tabs.Instance.OpenPage<T>(("LEFTMENUCLICK", 123))).GetAwaiter().GetResult();
        return tabs;
    }

    /// <summary>
    /// Stores the service record of device 3, line 2, opens it from the service list (in the frame
    /// when asked) and opens its detail popup.
    /// </summary>
    private static async Task<IRenderedComponent<TabPageLayout>> ServisDetayiAc(Harness h, bool cerceve = false)
    {
        // a_cid 3 and a_sira 2 are the keys the route parameters id "3" and sira "2" select below,
        // and CHZ-3 is the code the wait looks for. Kaydet rewrites the whole file, so any
        // servisIslem rows a caller stored before this call are replaced.
        Kaydet(h, "servisIslem", new JArray { new JObject { ["id"] = 1, ["a_cid"] = 3, ["a_sira"] = 2, ["a_kod"] = "CHZ-3" } });
        // cerceve picks the harness's frame opening over Ac's menu path; only the
        // brought-and-delivered test asks for it.
        var tabs = cerceve ? await h.OpenInFrame<ServisIslemleri>() : Ac<ServisIslemleri>(h);
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<ServisIslemleriKayit>(("id", "3"), ("sira", "2")));
        // The code field reading CHZ-3 shows the record has loaded; waiting for it keeps the tools
        // button from being clicked before the record is on the page.
        tabs.WaitForAssertion(() => Assert.Equal("CHZ-3", tabs.Find("#servis-kod").GetAttribute("value")));
        // Buton takes the last fa-tools button in document order, and clicking it opens the detail
        // popup the calling tests inspect.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-tools").Click());
        return tabs;
    }

    /// <summary>
    /// The list page shows its rows; its table then can no longer be read, so the stand-in answers
    /// the reload with an error: the page is freed of its loading panel and says why.
    /// </summary>
    private static async Task ListeAlinamayincaSayfaAcilir<T>(Harness h, string gorunen, string tablo)
    {
        var tabs = Ac<T>(h);
        // Waits for a value the caller knows is in the list, so the first load has finished before
        // the table file is broken.
        tabs.WaitForAssertion(() => Assert.Contains(gorunen, tabs.Markup));
        // A lone "{" is not valid JSON, so reading this table fails from here on. The name is used
        // as given, without Kaydet's lowercasing, so each caller passes it already in lowercase:
        // faturatur, firma, sube.
        File.WriteAllText(Path.Combine(h.DataFolder, tablo + ".json"), "{");

        // The reload button asks for the list again, now against the broken file.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-repeat").Click());

        // A danger toast is the page's report that the list could not be read.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-toasts .text-bg-danger")));
        // Checked only after the toast has appeared, so it is the end state: the loading overlay
        // did not stay up once the load had failed.
        Assert.Empty(tabs.FindAll(".quavinex-loading-overlay"));
    }

    /// <summary>
    /// Only the first &lt;i&gt; inside each button is checked; a button without one gives null,
    /// which the == true comparison filters out. Last() throws when no button carries the icon, so
    /// a missing button fails the awaiting test at once instead of timing out.
    /// </summary>
    private static IElement Buton(IRenderedComponent<TabPageLayout> tabs, string ikon)
        => tabs.FindAll("button").Last(b => b.QuerySelector("i")?.ClassList.Contains(ikon) == true);

    /// <summary>
    /// The table name is lowercased and '/' becomes '_', so "servisIslem/ariza" is written to
    /// servisislem_ariza.json in the data folder. Mixed-case names here and lowercase ones in
    /// h.Stored therefore meet on one file. The whole array replaces whatever the file held before.
    /// </summary>
    private static void Kaydet(Harness h, string tablo, JArray kayitlar)
        => File.WriteAllText(Path.Combine(h.DataFolder, tablo.Replace('/', '_').ToLowerInvariant() + ".json"), kayitlar.ToString());

    /// <summary>
    /// Reads the table's current rows through h.Stored, appends one and writes the whole array back
    /// through Kaydet, so rows already in the table stay. The branch delete test relies on this:
    /// after adding Ankara it counts two stored branches.
    /// </summary>
    private static void Ekle(Harness h, string tablo, JObject kayit)
    {
        var kayitlar = h.Stored(tablo);
        kayitlar.Add(kayit);
        Kaydet(h, tablo, kayitlar);
    }

    /// <summary>
    /// Generic over the component so it can answer both in the tab layout and in a MessageBoxModal
    /// a test rendered on its own. The answer is matched with Contains, so a button whose label
    /// holds the word also matches, and the first matching button is clicked.
    /// </summary>
    private static void Cevapla<T>(IRenderedComponent<T> tabs, string cevap) where T : Microsoft.AspNetCore.Components.IComponent
    {
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        // Blocks on the click so it has been dispatched before the caller's next line; tests that
        // check the store right after a "Hayır" depend on this ordering.
        tabs.InvokeAsync(() => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains(cevap)).Click()).GetAwaiter().GetResult();
    }

    /// <summary>
    /// Finds the last label whose trimmed text equals etiket and changes the first input inside
    /// that label's parent element. Last() throws if no label matches, and the null-forgiving
    /// accesses throw if the label has no parent or the parent holds no input.
    /// </summary>
    private static void Gir(IRenderedComponent<TabPageLayout> tabs, string etiket, string deger)
        => tabs.InvokeAsync(() => tabs.FindAll("label").Last(l => l.TextContent.Trim() == etiket).ParentElement!.QuerySelector("input")!.Change(deger)).GetAwaiter().GetResult();

    /// <summary>
    /// Waits for a table a page writes in the background: no redraw follows that write, so a wait
    /// that looks again on each redraw could miss it. A file caught mid-write reads as not there yet.
    /// </summary>
    private static void Bekle(Harness h, string tablo, Func<JArray, bool> kosul)
        => Assert.True(SpinWait.SpinUntil(() => { try { return kosul(h.Stored(tablo)); } catch (Newtonsoft.Json.JsonException) { return false; } }, BunitContext.DefaultWaitTimeout));

    /// <summary>
    /// Matches a cell's text exactly after trimming, in grid data rows only, and takes the last
    /// match; "Toptan" would not match a cell reading "Toptan Satış".
    /// </summary>
    private static IElement Hucre(IRenderedComponent<TabPageLayout> tabs, string metin)
        => tabs.FindAll("tr.dxbl-grid-data-row td").Last(td => td.TextContent.Trim() == metin);

    [Fact]
    public async Task J89_service_record_is_added_from_the_list_and_shown_there()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<ServisIslemleri>(h);
        // The plus opens an empty service entry; its code field appearing shows the form is ready
        // to fill.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.NotNull(tabs.Find("#servis-kod")));

        // Device id, code and status are set through their element ids; the line number a_sira is
        // never typed.
        await tabs.InvokeAsync(() => tabs.Find("#servis-cid").Change("7"));
        await tabs.InvokeAsync(() => tabs.Find("#servis-kod").Change("CHZ-7"));
        await tabs.InvokeAsync(() => tabs.Find("#servis-durum").Change("Tamirde"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        // The save is awaited on the stored table rather than on the markup, and the row is read
        // only once it is there.
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("servisislem"), s => (string)s["a_kod"] == "CHZ-7"));
        var kayit = (JObject)h.Stored("servisislem").First(s => (string)s["a_kod"] == "CHZ-7");
        Assert.Equal(7, (int)kayit["a_cid"]);
        Assert.Equal(1, (int)kayit["a_sira"]);
        Assert.Equal("Tamirde", (string)kayit["a_durum"]);

        // Reopening the list with no menu parameter must still load the rows, now including CHZ-7.
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<ServisIslemleri>());
        tabs.WaitForAssertion(() => Assert.Contains("CHZ-7", tabs.Markup));
    }

    [Fact]
    public async Task Service_record_without_device_is_not_saved()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<ServisIslemleri>(h);
        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.NotNull(tabs.Find("#servis-kod")));

        // Only the code is filled; the device id stays empty.
        await tabs.InvokeAsync(() => tabs.Find("#servis-kod").Change("CHZ-0"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        // The message appears and the stored table stays empty, so validation stops the save
        // before anything is written.
        tabs.WaitForAssertion(() => Assert.Contains("Cihaz id ve cihaz kodu boş olamaz.", tabs.Markup));
        Assert.Empty(h.Stored("servisislem"));
    }

    [Fact]
    public async Task Service_record_delete_answered_No_keeps_it_and_Yes_removes_it()
    {
        await using var h = await Harness.Start();
        // Stored before the list opens so its first load shows the record.
        Kaydet(h, "servisIslem", new JArray { new JObject { ["id"] = 1, ["a_cid"] = 3, ["a_sira"] = 2, ["a_kod"] = "CHZ-3" } });
        var tabs = Ac<ServisIslemleri>(h);
        tabs.WaitForAssertion(() => Assert.Contains("CHZ-3", tabs.Markup));
        // Opened by device id and line, the same keys the stored row carries.
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<ServisIslemleriKayit>(("id", "3"), ("sira", "2")));
        tabs.WaitForAssertion(() => Assert.Equal("CHZ-3", tabs.Find("#servis-kod").GetAttribute("value")));

        await tabs.InvokeAsync(() => Buton(tabs, "fa-trash-alt").Click());
        // Answered No: the row must still be there straight away, with no wait, since nothing
        // should be written.
        Cevapla(tabs, "Hayır");
        Assert.Single(h.Stored("servisislem"));

        await tabs.InvokeAsync(() => Buton(tabs, "fa-trash-alt").Click());
        // Answered Yes: the delete is written asynchronously, so the test waits for the empty
        // table.
        Cevapla(tabs, "Evet");
        tabs.WaitForAssertion(() => Assert.Empty(h.Stored("servisislem")));
    }

    [Fact]
    public async Task Service_detail_shows_the_records_faults_parts_and_the_work_on_the_chosen_fault()
    {
        await using var h = await Harness.Start();
        Kaydet(h, "servisIslem/ariza", new JArray
        {
            new JObject { ["a_id"] = 7, ["a_cid"] = 3, ["a_sira"] = 2, ["a_adi"] = "Ekran kırık" },
            new JObject { ["a_id"] = 8, ["a_cid"] = 4, ["a_sira"] = 2, ["a_adi"] = "Başka cihazın arızası" }
        });
        // The work row points at fault 7 through a_aid; its text "Ekran değişti" appears only once
        // that fault is chosen.
        Kaydet(h, "servisIslem/personel", new JArray { new JObject { ["a_id"] = 1, ["a_aid"] = 7, ["a_cid"] = 3, ["a_sira"] = 2, ["a_adi"] = "Ayşe", ["a_yapilan"] = "Ekran değişti" } });
        // The material row carries only the device and line, no fault, so it shows as soon as the
        // detail opens.
        Kaydet(h, "servisIslem/malzeme", new JArray { new JObject { ["a_id"] = 40, ["a_cid"] = 3, ["a_sira"] = 2, ["a_kod"] = "EKR", ["a_adi"] = "Ekran paneli", ["a_miktar"] = 1 } });
        var tabs = await ServisDetayiAc(h);
        tabs.WaitForAssertion(() => Assert.Contains("Ekran kırık", tabs.Markup));
        Assert.DoesNotContain("Başka cihazın arızası", tabs.Markup);
        Assert.Contains("Ekran paneli", tabs.Markup);
        // Before a fault is picked, no work row is shown.
        Assert.DoesNotContain("Ekran değişti", tabs.Markup);

        // Clicking the fault's cell chooses it, which brings up the work done on it.
        await tabs.InvokeAsync(() => Hucre(tabs, "Ekran kırık").Click());
        tabs.WaitForAssertion(() => Assert.Contains("Ekran değişti", tabs.Markup));
    }

    [Fact]
    public async Task Service_detail_keeps_the_arrival_type_reason_service_status_and_the_entry_and_exit_notes_apart()
    {
        await using var h = await Harness.Start();
        var tabs = await ServisDetayiAc(h);
        // The popup's fields are found by label, so the wait is for the Geliş Türü label to
        // render.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "Geliş Türü"));

        // Each value goes to its own field; reading all three back shows that none overwrote
        // another.
        Gir(tabs, "Geliş Türü", "Garanti");
        Gir(tabs, "Geliş Nedeni", "Ekran kırık");
        Gir(tabs, "Servis Durumu", "Tamirde");

        // Reads the value attribute of the input beside the last label with that text, the same
        // lookup Gir uses to write it.
        string Deger(string etiket) => tabs.FindAll("label").Last(l => l.TextContent.Trim() == etiket).ParentElement!.QuerySelector("input")!.GetAttribute("value");
        Assert.Equal("Garanti", Deger("Geliş Türü"));
        Assert.Equal("Ekran kırık", Deger("Geliş Nedeni"));
        Assert.Equal("Tamirde", Deger("Servis Durumu"));

        // Not 1 stands on the entry tab and again on the exit tab.
        IElement Not1(int sekme) => tabs.FindAll("label").Where(l => l.TextContent.Trim() == "Not 1").ElementAt(sekme).ParentElement!.QuerySelector("input")!;
        // ElementAt(0) is the entry tab's field and ElementAt(1) the exit tab's; each must keep
        // what was typed into it.
        await tabs.InvokeAsync(() => Not1(0).Change("Ekran çizik geldi"));
        await tabs.InvokeAsync(() => Not1(1).Change("Ekran değişti"));
        Assert.Equal("Ekran çizik geldi", Not1(0).GetAttribute("value"));
        Assert.Equal("Ekran değişti", Not1(1).GetAttribute("value"));
    }

    [Fact]
    public async Task Service_detail_keeps_who_brought_the_device_apart_from_who_delivered_it()
    {
        await using var h = await Harness.Start();
        // Two people, so choosing a different one for each field can show that the fields are kept
        // apart.
        Kaydet(h, "personel", new JArray
        {
            new JObject { ["a_id"] = 1, ["a_kod"] = "P1", ["a_adi"] = "Ayşe" },
            new JObject { ["a_id"] = 2, ["a_kod"] = "P2", ["a_adi"] = "Veli" }
        });
        // This detail is opened in the frame rather than from the menu.
        var tabs = await ServisDetayiAc(h, cerceve: true);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "Getiren Kişi"));

        // Kutu looks the field's box up afresh on each call, so it finds the element in the markup
        // as it stands after each re-render.
        IElement Kutu(string etiket) => tabs.FindAll("label").Last(l => l.TextContent.Trim() == etiket).ParentElement!;
        void Sec(string etiket, string kisi)
        {
            // The Liste button inside the box opens its dropdown; the wait lets the person's entry
            // render before it is clicked.
            tabs.InvokeAsync(() => Kutu(etiket).QuerySelector("button[title='Liste']")!.Click()).GetAwaiter().GetResult();
            tabs.WaitForAssertion(() => Assert.Contains(Kutu(etiket).QuerySelectorAll(".dropdown-item"), b => b.TextContent.Contains(kisi)));
            tabs.InvokeAsync(() => Kutu(etiket).QuerySelectorAll(".dropdown-item").First(b => b.TextContent.Contains(kisi)).Click()).GetAwaiter().GetResult();
        }
        Sec("Getiren Kişi", "Ayşe");
        Sec("Teslim Eden", "Veli");

        // The later choice is awaited first; Ayşe still being in Getiren Kişi afterwards shows
        // that choosing Veli did not overwrite it.
        tabs.WaitForAssertion(() => Assert.Contains("Veli", Kutu("Teslim Eden").QuerySelector("input")!.GetAttribute("value")));
        Assert.Contains("Ayşe", Kutu("Getiren Kişi").QuerySelector("input")!.GetAttribute("value"));
    }

    [Fact]
    public async Task Service_detail_fault_grid_opens_a_second_new_row_over_an_open_one()
    {
        await using var h = await Harness.Start();
        var tabs = await ServisDetayiAc(h);
        // The plus inside the entry tab's panel is the fault grid's add button; the wait lets it
        // render.
        tabs.WaitForAssertion(() => Assert.NotNull(tabs.Find("#servisislemleri_servisegirisbilgileri_tab_panel i.fa-plus")));

        // Clicked twice with no save between the clicks.
        await tabs.InvokeAsync(() => tabs.Find("#servisislemleri_servisegirisbilgileri_tab_panel i.fa-plus").ParentElement!.Click());
        await tabs.InvokeAsync(() => tabs.Find("#servisislemleri_servisegirisbilgileri_tab_panel i.fa-plus").ParentElement!.Click());

        // After both clicks exactly one edit row is in the panel, not two stacked rows.
        tabs.WaitForAssertion(() => Assert.Single(tabs.FindAll("#servisislemleri_servisegirisbilgileri_tab_panel tr.dxbl-grid-edit-row")));
    }

    [Fact]
    public async Task Service_detail_exit_tab_deletes_the_fault_it_shows_when_its_grid_is_filtered()
    {
        await using var h = await Harness.Start();
        Kaydet(h, "servisIslem/ariza", new JArray
        {
            new JObject { ["a_id"] = 7, ["a_cid"] = 3, ["a_sira"] = 2, ["a_adi"] = "Ekran kırık" },
            new JObject { ["a_id"] = 8, ["a_cid"] = 3, ["a_sira"] = 2, ["a_adi"] = "Pil şişti" }
        });
        var tabs = await ServisDetayiAc(h);
        // The exit tab's panel; every lookup below is scoped to it, as the fault grid also appears
        // on the entry tab.
        const string cikis = "#servisislemleri_servistencikisbilgileri_tab_panel";
        tabs.WaitForAssertion(() => Assert.Contains("Pil şişti", tabs.Find(cikis).TextContent));

        // The second filter editor in the panel takes "Pil", which leaves "Pil şişti" as the only
        // row shown.
        await tabs.InvokeAsync(() => tabs.FindAll(cikis + " .dxbl-grid-filter-editor")[1].Change("Pil"));
        // Waits until the filter has hidden "Ekran kırık" before deleting.
        tabs.WaitForAssertion(() => Assert.DoesNotContain("Ekran kırık", tabs.Find(cikis + " table").TextContent));
        // With one row shown, the first delete button in the table belongs to it.
        await tabs.InvokeAsync(() => tabs.Find(cikis + " table .fa-trash-alt").ParentElement!.Click());
        Cevapla(tabs, "Evet");

        // Only a_id 7 remains: the row removed is the one shown (8), not the first row of the
        // unfiltered list, which is 7.
        tabs.WaitForAssertion(() => Assert.Equal(new[] { 7 }, h.Stored("servisislem/ariza").Select(a => (int)a["a_id"])));
    }

    [Fact]
    public async Task J90_contract_list_opens_and_its_add_button_opens_the_contract_entry()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<SozlesmeIslemleri>(h);
        // The list is up once its Sözleşme No column caption is in the markup.
        tabs.WaitForAssertion(() => Assert.Contains("Sözleşme No", tabs.Markup));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        // The plus opens the contract entry, recognised by its two section captions.
        tabs.WaitForAssertion(() => Assert.Contains("Sözleşme Bilgileri", tabs.Markup));
        Assert.Contains("Sözleşme Dökümanları", tabs.Markup);
    }

    [Fact]
    public async Task Contract_entry_keeps_each_typed_field_and_date_apart_and_phone_and_tax_numbers_as_typed()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<SozlesmeIslemleri>(h);
        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        // Waits for the entry form's Adres label before any field is filled.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "Adres"));

        Gir(tabs, "Adres", "Atatürk Cad. 5");
        Gir(tabs, "Fax", "02125550000");
        Gir(tabs, "Sözleşme Numarası", "SZL-1");
        // Dates are typed as yyyy-MM-dd strings and must read back unchanged, start and end each
        // in its own field.
        Gir(tabs, "Sözleşme Başlangıç Tarihi", "2026-01-01");
        Gir(tabs, "Sözleşme Bitiş Tarihi", "2026-12-31");
        // The phone's leading zero and the tax number's ten digits must come back exactly as
        // typed, with nothing dropped or reformatted.
        Gir(tabs, "Telefon", "05321234567");
        Gir(tabs, "Vergi Numarası", "4840847211");

        string Deger(string etiket) => tabs.FindAll("label").Last(l => l.TextContent.Trim() == etiket).ParentElement!.QuerySelector("input")!.GetAttribute("value");
        Assert.Equal("Atatürk Cad. 5", Deger("Adres"));
        Assert.Equal("02125550000", Deger("Fax"));
        Assert.Equal("SZL-1", Deger("Sözleşme Numarası"));
        Assert.Equal("2026-01-01", Deger("Sözleşme Başlangıç Tarihi"));
        Assert.Equal("2026-12-31", Deger("Sözleşme Bitiş Tarihi"));
        Assert.Equal("05321234567", Deger("Telefon"));
        Assert.Equal("4840847211", Deger("Vergi Numarası"));
    }

    [Fact]
    public async Task J91_periodic_maintenance_opens_from_the_menu_with_its_device_columns()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<PeriyodikBakim>(h);
        // The device columns are checked by the captions cihazkodu, bakimsureci and ilkbakimtarihi
        // as they stand in the markup.
        tabs.WaitForAssertion(() => Assert.Contains("cihazkodu", tabs.Markup));
        Assert.Contains("bakimsureci", tabs.Markup);
        Assert.Contains("ilkbakimtarihi", tabs.Markup);

        // The header's plus starts a new row in the grid (the screen keeps its rows on the page).
        await tabs.InvokeAsync(() => tabs.FindAll("th a").First(a => a.QuerySelector("i.fa-plus") != null).Click());
        // An input inside a table row is the sign that a new row is open for editing.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("tr input")));
    }

    [Fact]
    public async Task J92_user_with_a_role_is_stored_listed_and_signs_in()
    {
        await using var h = await Harness.Start();
        // A role whose menus hold "*" and whose permissions are empty, for the new user to take.
        Ekle(h, "roller", new JObject { ["id"] = 4, ["kod"] = "4", ["adi"] = "Muhasebe", ["menuler"] = new JArray("*"), ["yetkiler"] = new JArray() });
        var tabs = Ac<KullaniciListesi>(h);
        // The list has loaded once it shows the signed-in user's name, Harness.Kullanici.
        tabs.WaitForAssertion(() => Assert.Contains(Harness.Kullanici, tabs.Markup));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.NotNull(tabs.Find("#kullanici-kod")));

        await tabs.InvokeAsync(() => tabs.Find("#kullanici-kod").Change("AYS"));
        await tabs.InvokeAsync(() => tabs.Find("#kullanici-adi").Change("ayse"));
        await tabs.InvokeAsync(() => tabs.Find("#kullanici-sifre").Change("Gizli123!"));
        // The role picker is the last Liste button on the form; opening it lists the roles by
        // name.
        await tabs.InvokeAsync(() => tabs.FindAll("button[title='Liste']").Last().Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dropdown-item"), b => b.TextContent.Contains("Muhasebe")));
        await tabs.InvokeAsync(() => tabs.FindAll(".dropdown-item").First(b => b.TextContent.Contains("Muhasebe")).Click());
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        // Waits for the save, then checks the stored code, the role id 4 taken from the chosen
        // role, and that the user is stored active though no active flag was set.
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("kullanicilar"), k => (string)k["kullanici_adi"] == "ayse"));
        var kullanici = (JObject)h.Stored("kullanicilar").First(k => (string)k["kullanici_adi"] == "ayse");
        Assert.Equal("AYS", (string)kullanici["kullanici_kodu"]);
        Assert.Equal(4, (int)kullanici["rol_id"]);
        Assert.True((bool)kullanici["aktif"]);
        tabs.WaitForAssertion(() => Assert.Contains("AYS", tabs.Markup));

        // The provider is cast to the program's own type to read the token of the current session.
        var auth = (Client.Providers.CustomAuthStateProvider)h.Get<Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider>();
        // The admin's token, kept to tell the new session from the old one.
        var eski = auth.UserToken;
        // Signing in with the new user's name and password must give a token that is set and
        // differs from the admin's, with no error alert on the sign-in form.
        var giris = h.Login("ayse", "Gizli123!");
        giris.WaitForAssertion(() => Assert.False(string.IsNullOrEmpty(auth.UserToken) || auth.UserToken == eski));
        Assert.Empty(giris.FindAll(".alert-danger"));
    }

    [Fact]
    public async Task User_opened_from_the_list_is_updated_and_set_passive()
    {
        await using var h = await Harness.Start();
        // A second user, a_userid 2, stored with a known code so its row can be found in the list.
        Ekle(h, "kullanicilar", new JObject { ["a_userid"] = 2, ["kullanici_adi"] = "veli", ["kullanici_kodu"] = "VEL", ["sifre"] = "Gizli123!", ["aktif"] = true, ["rol_id"] = 1 });
        var tabs = Ac<KullaniciListesi>(h);
        tabs.WaitForAssertion(() => Assert.Contains("VEL", tabs.Markup));
        // The row count before the edit; an update must leave it unchanged.
        var sayi = h.Stored("kullanicilar").Count;
        // Double-clicking the code cell opens this user's form, shown by the name field reading
        // veli.
        await tabs.InvokeAsync(() => Hucre(tabs, "VEL").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Equal("veli", tabs.Find("#kullanici-adi").GetAttribute("value")));

        await tabs.InvokeAsync(() => tabs.Find("#kullanici-adi").Change("veli.can"));
        // Change(false) unticks the active checkbox.
        await tabs.InvokeAsync(() => tabs.Find("#kullanici-aktif").Change(false));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        // Rows are matched by a_userid, so the same record is checked for both the new name and
        // the passive state.
        tabs.WaitForAssertion(() => Assert.Equal("veli.can", (string)h.Stored("kullanicilar").First(k => (int)k["a_userid"] == 2)["kullanici_adi"]));
        Assert.False((bool)h.Stored("kullanicilar").First(k => (int)k["a_userid"] == 2)["aktif"]);
        Assert.Equal(sayi, h.Stored("kullanicilar").Count);
    }

    [Fact]
    public async Task New_user_without_password_is_not_saved()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<KullaniciListesi>(h);
        // Count taken before the attempt; it must not grow.
        var once = h.Stored("kullanicilar").Count;
        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.NotNull(tabs.Find("#kullanici-kod")));

        await tabs.InvokeAsync(() => tabs.Find("#kullanici-kod").Change("sifresiz"));
        await tabs.InvokeAsync(() => tabs.Find("#kullanici-adi").Change("Şifresiz"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        // sifrebosolamaz is what the form shows when the password is missing, and the user count
        // stays as it was.
        tabs.WaitForAssertion(() => Assert.Contains("sifrebosolamaz", tabs.Markup));
        Assert.Equal(once, h.Stored("kullanicilar").Count);
    }

    [Fact]
    public async Task J102_role_copy_takes_the_role_with_the_next_code_and_saves_it_as_a_new_role()
    {
        await using var h = await Harness.Start();
        // Role 41 with one menu and one permission, so both can be seen carried over to the copy.
        Ekle(h, "roller", new JObject { ["id"] = 41, ["kod"] = "41", ["adi"] = "Satış", ["menuler"] = new JArray("1074"), ["yetkiler"] = new JArray("SistemAraclari.KullaniciTanimlari.Ekle") });
        // The copy page is opened over the service list with the role id as its parameter.
        var tabs = Ac<ServisIslemleri>(h);
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<RolKopyala>(("id", "41")));
        // The copy form starts with the source role's name.
        tabs.WaitForAssertion(() => Assert.Equal("Satış", tabs.Find("#rol-adi").GetAttribute("value")));
        // The next number after the largest role id (41), as the other GetMaxSayi callers take it.
        var kod = tabs.Find("#rol-kod").GetAttribute("value");
        Assert.Equal("42", kod);

        // Only the name is changed; the code, menus and permissions are saved as the form filled
        // them in.
        await tabs.InvokeAsync(() => tabs.Find("#rol-adi").Change("Satış 2"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("roller"), r => (string)r["adi"] == "Satış 2"));
        var kopya = (JObject)h.Stored("roller").First(r => (string)r["adi"] == "Satış 2");
        // The copy is a new row: its id is not 41, its code is the offered 42, and its menus and
        // permissions equal the source's.
        Assert.NotEqual(41, (int)kopya["id"]);
        Assert.Equal(kod, (string)kopya["kod"]);
        Assert.Equal(new[] { "1074" }, kopya["menuler"]!.Values<string>());
        Assert.Equal(new[] { "SistemAraclari.KullaniciTanimlari.Ekle" }, kopya["yetkiler"]!.Values<string>());
        // The source role keeps its name.
        Assert.Equal("Satış", (string)h.Stored("roller").First(r => (int)r["id"] == 41)["adi"]);
    }

    [Fact]
    public async Task Role_without_a_name_is_not_saved_and_select_all_ticks_every_screen()
    {
        await using var h = await Harness.Start();
        // Opened from the menu with no id, the role form starts empty.
        var tabs = Ac<RolKopyala>(h);
        tabs.WaitForAssertion(() => Assert.NotNull(tabs.Find("#rol-kod")));

        // A code but no name, then a save.
        await tabs.InvokeAsync(() => tabs.Find("#rol-kod").Change("9"));
        var roller = h.Stored("roller").Count;
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());
        // kodveadibosolamaz is shown and the role count is unchanged.
        tabs.WaitForAssertion(() => Assert.Contains("kodveadibosolamaz", tabs.Markup));
        Assert.Equal(roller, h.Stored("roller").Count);

        // fa-check ticks every screen's checkbox under .rol-yetkiler; each one must then carry the
        // checked attribute in the markup.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-check").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".rol-yetkiler input[type=checkbox]")));
        Assert.All(tabs.FindAll(".rol-yetkiler input[type=checkbox]"), c => Assert.True(c.HasAttribute("checked")));
    }

    [Fact]
    public async Task J97_numbering_template_is_added_for_a_document_type_and_numbers_the_next_invoice()
    {
        await using var h = await Harness.Start();
        // Document type 11 under the Fatura group, with FP "P" and code TSF, is the type the
        // template will be added for.
        Kaydet(h, "maxid", new JArray { new JObject { ["Id"] = 11, ["Adi"] = "Toptan Satış Faturası", ["Tur"] = "Fatura", ["FP"] = "P", ["Kod"] = "TSF", ["Deger"] = -1 } });
        var tabs = Ac<KayitNumaralandirmaSablonuList>(h);
        // The tree first shows the group; expanding it lists its document types.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbl-treeview-item-text"), e => e.TextContent.Trim() == "Fatura"));
        await tabs.InvokeAsync(() => tabs.Find(".dxbl-treeview-expand-btn").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbl-treeview-item-text"), e => e.TextContent.Trim() == "Toptan Satış Faturası"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-treeview-item-text").First(e => e.TextContent.Trim() == "Toptan Satış Faturası").Click());
        // Choosing a type brings up the plus link that adds a template for it.
        tabs.WaitForAssertion(() => Assert.NotNull(tabs.FindAll("a.cursor-pointer").FirstOrDefault(a => a.QuerySelector("i.fa-plus") != null)));
        await tabs.InvokeAsync(() => tabs.FindAll("a.cursor-pointer").First(a => a.QuerySelector("i.fa-plus") != null).Click());
        tabs.WaitForAssertion(() => Assert.NotNull(tabs.Find("#numarator-kod")));

        // A code and a description are all that is filled before saving.
        await tabs.InvokeAsync(() => tabs.Find("#numarator-kod").Change("SFA"));
        await tabs.InvokeAsync(() => tabs.Find("#numarator-aciklama").Change("Satış faturaları"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("numarator"), n => (string)n["kod"] == "SFA"));
        var sablon = (JObject)h.Stored("numarator").First(n => (string)n["kod"] == "SFA");
        // The template takes the chosen type's Id as tur and its FP as firma_peryot.
        Assert.Equal(11, (int)sablon["tur"]);
        Assert.Equal("P", (string)sablon["firma_peryot"]);

        // The next wholesale invoice (type 11) opened from the menu takes its number from the template.
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<Client.Pages.SatisDagitim.Fatura.SatisFaturasiYeni>(("LEFTMENUCLICK", 123)));
        // The new invoice's document number is the template code followed by a zero-padded
        // counter: SFA and 1 give SFA000001. The input read is the next sibling of the label
        // reading belgeno; LastOrDefault with ?. lets the wait retry while the invoice has not
        // rendered.
        tabs.WaitForAssertion(() => Assert.Equal("SFA000001", tabs.FindAll("label").LastOrDefault(l => l.TextContent.Trim() == "belgeno")?.NextElementSibling!.GetAttribute("value")));
    }

    [Fact]
    public async Task Numbering_template_opened_from_its_type_is_updated_in_place()
    {
        await using var h = await Harness.Start();
        // Type 3 and a template already stored for it with tur 3 and firma_peryot P, so choosing
        // the type lists SFA.
        Kaydet(h, "maxid", new JArray { new JObject { ["Id"] = 3, ["Adi"] = "Satış Faturası", ["Tur"] = "Fatura", ["FP"] = "P", ["Kod"] = "SF" } });
        Kaydet(h, "numarator", new JArray { new JObject { ["id"] = 1, ["tur"] = 3, ["firma_peryot"] = "P", ["kod"] = "SFA", ["aciklama"] = "Satış" } });
        var tabs = Ac<KayitNumaralandirmaSablonuList>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dxbl-treeview-expand-btn")));
        await tabs.InvokeAsync(() => tabs.Find(".dxbl-treeview-expand-btn").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbl-treeview-item-text"), e => e.TextContent.Trim() == "Satış Faturası"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-treeview-item-text").First(e => e.TextContent.Trim() == "Satış Faturası").Click());
        // Waits for the template's code in a cell before opening it.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), td => td.TextContent.Trim() == "SFA"));

        // Double-clicking the cell opens the stored template, shown by its code in the form.
        await tabs.InvokeAsync(() => Hucre(tabs, "SFA").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Equal("SFA", tabs.Find("#numarator-kod").GetAttribute("value")));
        await tabs.InvokeAsync(() => tabs.Find("#numarator-aciklama").Change("Perakende satış"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        // Single() fails if a second template row appeared, so the save updated row 1 in place.
        tabs.WaitForAssertion(() => Assert.Equal("Perakende satış", (string)h.Stored("numarator").Single()["aciklama"]));
    }

    [Fact]
    public async Task Numbering_template_without_code_is_not_saved()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<KayitNumaralandirmaSablonuList>(h);
        // Count before; a failed save must keep it.
        var sablonlar = h.Stored("numarator").Count;
        // The entry is opened directly for type 29 and period P, and saved without a code.
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<KayitNumaralandimaSablonuKayit>(("tur", 29), ("fp", "P")));
        tabs.WaitForAssertion(() => Assert.NotNull(tabs.Find("#numarator-kod")));

        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());
        // kodbosolamaz is shown instead of a save, and the stored count is unchanged.
        tabs.WaitForAssertion(() => Assert.Contains("kodbosolamaz", tabs.Markup));
        Assert.Equal(sablonlar, h.Stored("numarator").Count);
    }

    [Fact]
    public async Task J101_request_logs_show_the_requests_the_screens_made()
    {
        await using var h = await Harness.Start();
        // Opening the service list makes requests, which the log screen should then list.
        var tabs = Ac<ServisIslemleri>(h);
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<RequestLogs>(("LEFTMENUCLICK", 123)));
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("button")));
        // loglarigetir fetches the log, which must include a request naming servisIslem.
        await tabs.InvokeAsync(() => tabs.FindAll("button").First(b => b.TextContent.Contains("loglarigetir")).Click());
        tabs.WaitForAssertion(() => Assert.Contains("servisIslem", tabs.Markup));

        // loglaratemizle clears the log; fetching again must show no servisIslem request.
        await tabs.InvokeAsync(() => tabs.FindAll("button").First(b => b.TextContent.Contains("loglaratemizle")).Click());
        await tabs.InvokeAsync(() => tabs.FindAll("button").First(b => b.TextContent.Contains("loglarigetir")).Click());
        tabs.WaitForAssertion(() => Assert.DoesNotContain("servisIslem", tabs.Markup));
    }

    [Fact]
    public async Task J100_document_locks_are_listed_and_removing_them_asks_first()
    {
        await using var h = await Harness.Start();
        // Two locks on different forms, both held by admin.
        Kaydet(h, "belgekilit", new JArray
        {
            new JObject { ["kilit_id"] = 1, ["a_id"] = 12, ["a_tur"] = 1, ["a_form"] = "SatisFaturasi", ["a_tag"] = "t1", ["kullanici_adi"] = "admin" },
            new JObject { ["kilit_id"] = 2, ["a_id"] = 13, ["a_tur"] = 2, ["a_form"] = "AlisIrsaliyesi", ["a_tag"] = "t2", ["kullanici_adi"] = "admin" }
        });
        var tabs = Ac<BelgeKilit>(h);
        tabs.WaitForAssertion(() => Assert.Contains("SatisFaturasi", tabs.Markup));
        Assert.Contains("AlisIrsaliyesi", tabs.Markup);

        // fa-trash with no row chosen; answered No, both locks stay.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-trash").Click());
        Cevapla(tabs, "Hayır");
        Assert.Equal(2, h.Stored("belgekilit").Count);

        await tabs.InvokeAsync(() => Buton(tabs, "fa-trash").Click());
        // Answered Yes, fa-trash empties the whole table and the list stops showing the locks.
        Cevapla(tabs, "Evet");
        tabs.WaitForAssertion(() => Assert.Empty(h.Stored("belgekilit")));
        tabs.WaitForAssertion(() => Assert.DoesNotContain("SatisFaturasi", tabs.Markup));
    }

    [Fact]
    public async Task Documents_opened_are_locked_and_the_chosen_one_is_unlocked_on_the_locks_screen()
    {
        await using var h = await Harness.Start();
        // Two purchase requests of type 130 with no lines, for the request form to open and lock.
        Kaydet(h, "talep", new JArray
        {
            new JObject { ["a_id"] = 1, ["a_tur"] = 130, ["a_bno"] = "TLP-1", ["a_tarih"] = DateTime.Today, ["talepSatir"] = new JArray() },
            new JObject { ["a_id"] = 2, ["a_tur"] = 130, ["a_bno"] = "TLP-2", ["a_tarih"] = DateTime.Today, ["talepSatir"] = new JArray() }
        });
        // The locks screen opens first, while no lock exists.
        var tabs = Ac<BelgeKilit>(h);
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<Client.Pages.SatinAlma.Talep.TalepKayit>(("id", "1"), ("tur", "130")));
        // One lock after the first open, two after the second: each opened document adds its own.
        Bekle(h, "belgekilit", k => k.Count == 1);
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<Client.Pages.SatinAlma.Talep.TalepKayit>(("id", "2"), ("tur", "130")));
        Bekle(h, "belgekilit", k => k.Count == 2);
        // Each lock names its form TALEP.
        Assert.All(h.Stored("belgekilit"), k => Assert.Equal("TALEP", (string)k["a_form"]));

        // The locks screen loaded before any lock existed, so it is opened again and reloaded with
        // fa-repeat to list the two.
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<BelgeKilit>(("LEFTMENUCLICK", 123)));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-repeat").Click());
        tabs.WaitForAssertion(() => Assert.Equal(2, tabs.FindAll("tr.dxbl-grid-data-row").Count(tr => tr.TextContent.Contains("TALEP"))));
        // Clicking the first cell of a TALEP row chooses that lock.
        await tabs.InvokeAsync(() => tabs.FindAll("tr.dxbl-grid-data-row").First(tr => tr.TextContent.Contains("TALEP")).QuerySelector("td")!.Click());
        // fa-recycle removes only the chosen lock, unlike fa-trash, which empties the table.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-recycle").Click());
        Cevapla(tabs, "Evet");

        // One lock stays, both in the table and in the grid.
        tabs.WaitForAssertion(() => Assert.Single(h.Stored("belgekilit")));
        tabs.WaitForAssertion(() => Assert.Single(tabs.FindAll("tr.dxbl-grid-data-row"), tr => tr.TextContent.Contains("TALEP")));
    }

    [Fact]
    public async Task Removing_the_chosen_document_lock_keeps_the_others()
    {
        await using var h = await Harness.Start();
        Kaydet(h, "belgekilit", new JArray
        {
            new JObject { ["kilit_id"] = 1, ["a_id"] = 12, ["a_tur"] = 1, ["a_form"] = "SatisFaturasi", ["a_tag"] = "t1", ["kullanici_adi"] = "admin" },
            new JObject { ["kilit_id"] = 2, ["a_id"] = 13, ["a_tur"] = 2, ["a_form"] = "AlisIrsaliyesi", ["a_tag"] = "t2", ["kullanici_adi"] = "admin" }
        });
        var tabs = Ac<BelgeKilit>(h);
        tabs.WaitForAssertion(() => Assert.Contains("SatisFaturasi", tabs.Markup));
        // Choosing the SatisFaturasi row makes it the one fa-recycle removes.
        await tabs.InvokeAsync(() => Hucre(tabs, "SatisFaturasi").Click());

        await tabs.InvokeAsync(() => Buton(tabs, "fa-recycle").Click());
        Cevapla(tabs, "Evet");

        // The remaining lock is t2, the one not chosen, and the grid drops only SatisFaturasi.
        tabs.WaitForAssertion(() => Assert.Equal("t2", (string)h.Stored("belgekilit").Single()["a_tag"]));
        tabs.WaitForAssertion(() => Assert.DoesNotContain("SatisFaturasi", tabs.Markup));
        Assert.Contains("AlisIrsaliyesi", tabs.Markup);
    }

    [Fact]
    public async Task J96_invoice_type_is_added_through_its_popup_and_listed()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<FaturaTurTanimlari>(h);
        // Two types added one after the other through the same popup.
        foreach (var adi in new[] { "Perakende", "Toptan" })
        {
            await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
            // The popup is ready once an Ekle button is shown; the last one is the popup's.
            tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("button"), b => b.TextContent.Trim() == "Ekle"));
            Gir(tabs, "adi", adi);
            await tabs.InvokeAsync(() => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "Ekle").Click());
            // Each save is awaited before the next add, so the second type is offered its code
            // after the first is stored.
            tabs.WaitForAssertion(() => Assert.Contains(h.Stored("faturatur"), t => (string)t["adi"] == adi));
        }

        // Each new type is offered the code after the last stored one.
        Assert.Equal(new[] { "1", "2" }, h.Stored("faturatur").Select(t => (string)t["kod"]));
        tabs.WaitForAssertion(() => Assert.Contains("Toptan", tabs.Markup));
    }

    [Fact]
    public async Task Invoice_type_edit_updates_it_and_delete_asks_first()
    {
        await using var h = await Harness.Start();
        Kaydet(h, "faturatur", new JArray { new JObject { ["id"] = 3, ["kod"] = "FT3", ["adi"] = "Toptan" } });
        // The message box is rendered on its own here, and Cevapla is given it rather than tabs to
        // find the answer buttons.
        var kutu = h.Ctx.Render<MessageBoxModal>();
        var tabs = Ac<FaturaTurTanimlari>(h);
        tabs.WaitForAssertion(() => Assert.Contains("Toptan", tabs.Markup));
        // Clicking the row chooses it for the edit and delete buttons.
        await tabs.InvokeAsync(() => Hucre(tabs, "Toptan").Click());

        await tabs.InvokeAsync(() => Buton(tabs, "fa-edit").Click());
        // The edit popup shows Güncelle instead of Ekle.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("button"), b => b.TextContent.Trim() == "Güncelle"));
        Gir(tabs, "adi", "Toptan Satış");
        await tabs.InvokeAsync(() => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "Güncelle").Click());
        // Single: the edit changed the one stored row rather than adding another.
        tabs.WaitForAssertion(() => Assert.Equal("Toptan Satış", (string)h.Stored("faturatur").Single()["adi"]));

        // The renamed cell is clicked to choose the row again before deleting.
        await tabs.InvokeAsync(() => Hucre(tabs, "Toptan Satış").Click());
        await tabs.InvokeAsync(() => Buton(tabs, "fa-trash-alt").Click());
        Cevapla(kutu, "Hayır");
        Assert.Single(h.Stored("faturatur"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-trash-alt").Click());
        Cevapla(kutu, "Evet");
        tabs.WaitForAssertion(() => Assert.Empty(h.Stored("faturatur")));
    }

    [Fact]
    public async Task Invoice_type_list_the_server_fails_to_send_frees_the_page_and_says_why()
    {
        await using var h = await Harness.Start();
        // The list needs a row to show before the helper breaks the file.
        Kaydet(h, "faturatur", new JArray { new JObject { ["id"] = 3, ["kod"] = "FT3", ["adi"] = "Toptan" } });
        await ListeAlinamayincaSayfaAcilir<FaturaTurTanimlari>(h, "Toptan", "faturatur");
    }

    [Fact]
    public async Task J93_company_card_is_added_from_the_company_list_and_chosen_through_the_company_switch()
    {
        await using var h = await Harness.Start();
        // The menu is kept for the company switch at the end.
        var tabs = Ac<FirmaListesi>(h, out var menu);
        // DEMO TİCARET is the company the harness starts with.
        tabs.WaitForAssertion(() => Assert.Contains("DEMO TİCARET", tabs.Markup));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "firmaadi"));

        Gir(tabs, "firmaadi", "Yeni Firma A.Ş.");
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("firma"), f => (string)f["adi"] == "Yeni Firma A.Ş."));
        // The new company takes the number after the last one (the seed's "001").
        var firma = (JObject)h.Stored("firma").First(f => (string)f["adi"] == "Yeni Firma A.Ş.");
        // Code and id both follow 1: the code is stored as "2", not padded like the seed's "001".
        Assert.Equal("2", (string)firma["kod"]);
        Assert.Equal(2, (int)firma["id"]);
        // Reopening the list shows the new company.
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<FirmaListesi>());
        tabs.WaitForAssertion(() => Assert.Contains("Yeni Firma A.Ş.", tabs.Markup));

        // Reopened from the list, the card shows the company; a period added on it is the company's, not the signed-in one's.
        await tabs.InvokeAsync(() => Hucre(tabs, "Yeni Firma A.Ş.").DoubleClick());
        // The card has loaded once an input holds the company's name.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("input"), i => i.GetAttribute("value") == "Yeni Firma A.Ş."));
        // fa-paste opens the card's fiscal periods; a row for the current year is listed for the
        // new company.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-paste").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), td => td.TextContent.Trim() == DateTime.Now.Year.ToString()));
        // The last plus link adds a period row; its text input and its two date inputs are filled
        // as name, start and end.
        await tabs.InvokeAsync(() => tabs.FindAll("a").Last(a => a.QuerySelector("i.fa-plus") != null).Click());
        tabs.WaitForAssertion(() => Assert.NotNull(tabs.Find("tr.dxbl-grid-edit-row input[type=text]")));
        await tabs.InvokeAsync(() => tabs.Find("tr.dxbl-grid-edit-row input[type=text]").Change("Ek Dönem"));
        await tabs.InvokeAsync(() => tabs.FindAll("tr.dxbl-grid-edit-row input[type=date]")[0].Change("2027-01-01"));
        await tabs.InvokeAsync(() => tabs.FindAll("tr.dxbl-grid-edit-row input[type=date]")[1].Change("2027-12-31"));
        await tabs.InvokeAsync(() => tabs.FindAll("a").Last(a => a.QuerySelector("i.fa-save") != null).Click());
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("peryot"), p => (string)p["adi"] == "Ek Dönem"));
        // The stored period's firma is 2, the company on the card.
        Assert.Equal(2, (int)h.Stored("peryot").First(p => (string)p["adi"] == "Ek Dönem")["firma"]);

        // The company switch offers the new company; chosen, the session is its and the shell names it.
        await h.FirmayaGec(menu, "Yeni Firma A.Ş.");
        var token = ((Client.Providers.CustomAuthStateProvider)h.Get<Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider>()).UserToken;
        Assert.Equal(2, (int)h.Stored("oturumlar").Single(o => (string)o["token"] == token)["firmaid"]);
        // A freshly rendered LeftMenu must name the new company.
        var kabuk = h.Ctx.Render<LeftMenu>();
        kabuk.WaitForAssertion(() => Assert.Contains("Yeni Firma A.Ş.", kabuk.Markup));
    }

    [Fact]
    public async Task Company_list_the_server_fails_to_send_frees_the_page_and_says_why()
    {
        await using var h = await Harness.Start();
        // The seeded company is what the list must show before its table is broken.
        await ListeAlinamayincaSayfaAcilir<FirmaListesi>(h, "DEMO TİCARET", "firma");
    }

    [Fact]
    public async Task Company_with_the_tax_number_of_another_asks_first()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<FirmaListesi>(h);
        tabs.WaitForAssertion(() => Assert.Contains("DEMO TİCARET", tabs.Markup));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "firmaadi"));
        // Saving with this tax number raises a question, as the two answers below show.
        Gir(tabs, "firmaadi", "İkiz Firma");
        Gir(tabs, "verginumarasi", "1234567890");

        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());
        // Answered No: only the seeded company stays stored.
        Cevapla(tabs, "Hayır");
        Assert.Single(h.Stored("firma"));

        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());
        // Answered Yes: the company is saved despite the shared number.
        Cevapla(tabs, "Evet");
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("firma"), f => (string)f["adi"] == "İkiz Firma"));
    }

    [Fact]
    public async Task Company_card_opens_its_fiscal_periods_and_a_renamed_period_is_stored()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<FirmaListesi>(h);
        tabs.WaitForAssertion(() => Assert.Contains("DEMO TİCARET", tabs.Markup));
        // Double-clicking the seeded company's full name opens its card.
        await tabs.InvokeAsync(() => Hucre(tabs, "DEMO TİCARET A.Ş.").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "firmaadi"));

        // fa-paste lists its fiscal periods, among them 2026.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-paste").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), td => td.TextContent.Trim() == "2026"));
        // The last pen link edits the last period row; its name input then holds 2026.
        await tabs.InvokeAsync(() => tabs.FindAll("a").Last(a => a.QuerySelector("i.fa-pen") != null).Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("input"), i => i.GetAttribute("value") == "2026"));
        await tabs.InvokeAsync(() => tabs.FindAll("input").Last(i => i.GetAttribute("value") == "2026").Change("2026 Dönemi"));
        await tabs.InvokeAsync(() => tabs.FindAll("a").Last(a => a.QuerySelector("i.fa-save") != null).Click());

        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("peryot"), p => (string)p["adi"] == "2026 Dönemi"));
        var donem = (JObject)h.Stored("peryot").Single();
        Assert.Equal(1, (int)donem["firma"]);
        Assert.Equal(1, (int)donem["sira"]);
    }

    [Fact]
    public async Task Company_gets_a_new_fiscal_period_from_its_card_and_one_without_dates_is_not_stored()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<FirmaListesi>(h);
        tabs.WaitForAssertion(() => Assert.Contains("DEMO TİCARET", tabs.Markup));
        await tabs.InvokeAsync(() => Hucre(tabs, "DEMO TİCARET A.Ş.").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "firmaadi"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-paste").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), td => td.TextContent.Trim() == "2026"));

        // The last plus link opens a new period row.
        await tabs.InvokeAsync(() => tabs.FindAll("a").Last(a => a.QuerySelector("i.fa-plus") != null).Click());
        tabs.WaitForAssertion(() => Assert.NotNull(tabs.Find("tr.dxbl-grid-edit-row input[type=text]")));
        // Only the name is typed; both dates stay empty.
        await tabs.InvokeAsync(() => tabs.Find("tr.dxbl-grid-edit-row input[type=text]").Change("2027"));
        await tabs.InvokeAsync(() => tabs.FindAll("a").Last(a => a.QuerySelector("i.fa-save") != null).Click());
        // baslangictarihigiriniz asks for a start date.
        tabs.WaitForAssertion(() => Assert.Contains("baslangictarihigiriniz", tabs.Markup));
        // The stored period table is still empty: the 2026 row on screen is not yet a stored row,
        // and the failed save wrote nothing.
        Assert.Empty(h.Stored("peryot"));

        // With both dates filled, the same edit row is saved again.
        await tabs.InvokeAsync(() => tabs.FindAll("tr.dxbl-grid-edit-row input[type=date]")[0].Change("2027-01-01"));
        await tabs.InvokeAsync(() => tabs.FindAll("tr.dxbl-grid-edit-row input[type=date]")[1].Change("2027-12-31"));
        await tabs.InvokeAsync(() => tabs.FindAll("a").Last(a => a.QuerySelector("i.fa-save") != null).Click());

        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("peryot"), p => (string)p["adi"] == "2027"));
        var donem = (JObject)h.Stored("peryot").First(p => (string)p["adi"] == "2027");
        Assert.Equal(2, (int)donem["sira"]);
        Assert.Equal(1, (int)donem["firma"]);
        Assert.Contains(h.Stored("peryot"), p => (int)p["sira"] == 1 && (string)p["adi"] == "2026");
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), td => td.TextContent.Trim() == "2027"));
    }

    [Fact]
    public async Task Company_chart_of_accounts_is_made_from_the_standard_chart_or_copied_from_another_company()
    {
        await using var h = await Harness.Start();
        // An account under company 2, later the copy source; company 1 has no accounts yet.
        Kaydet(h, "muhasebe", new JArray { new JObject { ["a_id"] = 1, ["a_kod"] = "100.01", ["a_adi"] = "MERKEZ KASA", ["firma"] = 2 } });
        // The program's layout registers the pickers' lists (the company picker reads them).
        h.Login();
        h.Ctx.Render<Client.Shared.MainLayout>();
        // Ac signs in again and opens the company list.
        var tabs = Ac<FirmaListesi>(h);
        // Added once signed in: with two companies the sign-in would ask which one.
        Ekle(h, "firma", new JObject { ["id"] = 2, ["kod"] = "002", ["adi"] = "KUZEY LTD." });
        tabs.WaitForAssertion(() => Assert.Contains("DEMO TİCARET", tabs.Markup));
        await tabs.InvokeAsync(() => Hucre(tabs, "DEMO TİCARET A.Ş.").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "firmaadi"));

        // fa-clone on the card starts the chart transfer; Tamam answers its question and the popup
        // with aktar appears.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-clone").Click());
        Cevapla(tabs, "Tamam");
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbl-popup button"), b => b.TextContent.Trim() == "aktar"));
        // The first aktar, with the popup's default source, builds company 1's chart from the
        // standard chart.
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Trim() == "aktar").Click());
        tabs.WaitForAssertion(() => Assert.Contains("hesapplaniolusturuldu", tabs.Markup));
        // Company 1 gets account 100 KASA, and company 2's 100.01 is not copied in this path. The
        // (int?) cast reads a row with no firma as null rather than throwing.
        Assert.Contains(h.Stored("muhasebe"), m => (int?)m["firma"] == 1 && (string)m["a_kod"] == "100" && (string)m["a_adi"] == "KASA");
        Assert.DoesNotContain(h.Stored("muhasebe"), m => (int?)m["firma"] == 1 && (string)m["a_kod"] == "100.01");

        // Setting the source select to 2 brings up a company picker with its own Liste button.
        await tabs.InvokeAsync(() => tabs.Find(".dxbl-popup select").Change("2"));
        tabs.WaitForAssertion(() => Assert.NotNull(tabs.Find(".dxbl-popup button[title=Liste]")));
        await tabs.InvokeAsync(() => tabs.Find(".dxbl-popup button[title=Liste]").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbl-popup .dropdown-item"), b => b.TextContent.Contains("KUZEY")));
        // KUZEY is chosen as the source and aktar runs again.
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup .dropdown-item").First(b => b.TextContent.Contains("KUZEY")).Click());
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Trim() == "aktar").Click());
        // Company 2's 100.01 MERKEZ KASA now also exists under company 1.
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("muhasebe"), m => (int?)m["firma"] == 1 && (string)m["a_kod"] == "100.01" && (string)m["a_adi"] == "MERKEZ KASA"));
    }

    [Fact]
    public async Task J94_branch_is_added_from_the_branch_list_and_listed()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<SubeListesi>(h);
        // Merkez is the branch the harness starts with.
        tabs.WaitForAssertion(() => Assert.Contains("Merkez", tabs.Markup));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "vergidairesi"));

        // Only the name is typed; no code is entered.
        Gir(tabs, "adi", "Ankara Şube");
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("sube"), s => (string)s["adi"] == "Ankara Şube"));
        // The stored branch still has a non-empty code.
        Assert.False(string.IsNullOrEmpty((string)h.Stored("sube").First(s => (string)s["adi"] == "Ankara Şube")["kod"]));
        tabs.WaitForAssertion(() => Assert.Contains("Ankara Şube", tabs.Markup));
    }

    [Fact]
    public async Task Branch_delete_answered_No_keeps_it_and_Yes_removes_it()
    {
        await using var h = await Harness.Start();
        // Ankara is added beside the seeded branch, so two rows are stored.
        Ekle(h, "sube", new JObject { ["id"] = 2, ["kod"] = "ANK", ["adi"] = "Ankara" });
        var tabs = Ac<SubeListesi>(h);
        tabs.WaitForAssertion(() => Assert.Contains("Ankara", tabs.Markup));
        await tabs.InvokeAsync(() => Hucre(tabs, "Ankara").Click());

        await tabs.InvokeAsync(() => Buton(tabs, "fa-trash-alt").Click());
        Cevapla(tabs, "Hayır");
        // Answered No, both branches stay.
        Assert.Equal(2, h.Stored("sube").Count);

        await tabs.InvokeAsync(() => Buton(tabs, "fa-trash-alt").Click());
        Cevapla(tabs, "Evet");
        tabs.WaitForAssertion(() => Assert.DoesNotContain(h.Stored("sube"), s => (string)s["adi"] == "Ankara"));
        // Answered Yes, Ankara is removed and the seeded branch remains.
        Assert.Single(h.Stored("sube"));
    }

    [Fact]
    public async Task Branch_list_the_server_fails_to_send_frees_the_page_and_says_why()
    {
        await using var h = await Harness.Start();
        await ListeAlinamayincaSayfaAcilir<SubeListesi>(h, "Merkez", "sube");
    }

    [Fact]
    public async Task J95_currency_is_added_through_its_popup_and_listed()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<DovizTanimlari>(h);
        // Amerikan Doları is among the currencies the harness starts with, so the list has loaded.
        tabs.WaitForAssertion(() => Assert.Contains("Amerikan Doları", tabs.Markup));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "dovizkodu"));

        // The code typed into dovizkodu is stored under kod.
        Gir(tabs, "dovizkodu", "GBP");
        Gir(tabs, "adi", "İngiliz Sterlini");
        await tabs.InvokeAsync(() => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "Ekle").Click());

        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("doviz"), d => (string)d["adi"] == "İngiliz Sterlini"));
        Assert.Equal("GBP", (string)h.Stored("doviz").First(d => (string)d["adi"] == "İngiliz Sterlini")["kod"]);
        tabs.WaitForAssertion(() => Assert.Contains("İngiliz Sterlini", tabs.Markup));
    }

    [Fact]
    public async Task Currency_opened_by_double_click_is_updated_not_added()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<DovizTanimlari>(h);
        tabs.WaitForAssertion(() => Assert.Contains("Euro", tabs.Markup));
        // Count before; an update must keep it.
        var sayi = h.Stored("doviz").Count;
        // Double-clicking Euro opens the popup for editing, shown by its Güncelle button.
        await tabs.InvokeAsync(() => Hucre(tabs, "Euro").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("button"), b => b.TextContent.Trim() == "Güncelle"));

        Gir(tabs, "adi", "Avro");
        await tabs.InvokeAsync(() => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "Güncelle").Click());

        // Euro is stored with id 6; that row now reads Avro and no row was added.
        tabs.WaitForAssertion(() => Assert.Equal("Avro", (string)h.Stored("doviz").First(d => (int)d["id"] == 6)["adi"]));
        Assert.Equal(sayi, h.Stored("doviz").Count);
    }

    [Fact]
    public async Task J98_special_code_is_added_with_the_next_code_and_listed()
    {
        await using var h = await Harness.Start();
        // Code group 5 of grup_tur 1, so the next code offered is 6.
        Kaydet(h, "ozelKod", new JArray { new JObject { ["id"] = 5, ["kod"] = "5", ["adi"] = "Bölge", ["grup_tur"] = 1 } });
        var tabs = Ac<OzelKodTanimlari>(h);
        tabs.WaitForAssertion(() => Assert.Contains("Bölge", tabs.Markup));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        // The popup shows 6 in the kodu field before anything is typed.
        tabs.WaitForAssertion(() => Assert.Equal("6", tabs.FindAll("label").Last(l => l.TextContent.Trim() == "kodu").ParentElement!.QuerySelector("input")!.GetAttribute("value")));

        Gir(tabs, "adi", "Temsilci");
        // The popup saves through a button labelled kaydet.
        await tabs.InvokeAsync(() => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "kaydet").Click());

        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("ozelkod"), g => (string)g["adi"] == "Temsilci"));
        var grup = (JObject)h.Stored("ozelkod").First(g => (string)g["adi"] == "Temsilci");
        Assert.Equal("6", (string)grup["kod"]);
        // The new group is stored with grup_tur 1, as the existing one is.
        Assert.Equal(1, (int)grup["grup_tur"]);
        tabs.WaitForAssertion(() => Assert.Contains("Temsilci", tabs.Markup));
    }

    [Fact]
    public async Task Special_code_delete_answered_No_keeps_it_and_Yes_removes_it()
    {
        await using var h = await Harness.Start();
        Kaydet(h, "ozelKod", new JArray { new JObject { ["id"] = 5, ["kod"] = "5", ["adi"] = "Bölge", ["grup_tur"] = 1 } });
        // Rendered on its own, since the answers are looked up in this modal.
        var kutu = h.Ctx.Render<MessageBoxModal>();
        var tabs = Ac<OzelKodTanimlari>(h);
        tabs.WaitForAssertion(() => Assert.Contains("Bölge", tabs.Markup));
        await tabs.InvokeAsync(() => Hucre(tabs, "Bölge").Click());

        await tabs.InvokeAsync(() => Buton(tabs, "fa-trash-alt").Click());
        Cevapla(kutu, "Hayır");
        Assert.Single(h.Stored("ozelkod"));

        await tabs.InvokeAsync(() => Buton(tabs, "fa-trash-alt").Click());
        Cevapla(kutu, "Evet");
        tabs.WaitForAssertion(() => Assert.Empty(h.Stored("ozelkod")));
    }

    [Fact]
    public async Task J99_system_parameter_is_changed_in_the_list_and_saved()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<Parametre>(h);
        // The list has loaded once this parameter's description is shown.
        tabs.WaitForAssertion(() => Assert.Contains("Satış faturası belge no tekrar kontrolü", tabs.Markup));
        // Satir finds the row afresh on each call, as editing re-renders it.
        IElement Satir() => tabs.FindAll("tr.dxbl-grid-data-row").First(r => r.TextContent.Contains("Satış faturası belge no tekrar kontrolü"));
        // Clicking the last cell of the row opens it for editing with a select.
        await tabs.InvokeAsync(() => Satir().QuerySelectorAll("td").Last().Click());
        tabs.WaitForAssertion(() => Assert.NotNull(tabs.Find("td select")));
        // The option is found by its text Evet, and the select is changed to that option's value.
        await tabs.InvokeAsync(() => tabs.Find("td select").Change(tabs.Find("td select").QuerySelectorAll("option").First(o => o.TextContent.Trim() == "Evet").GetAttribute("value")));
        // Another row's value cell ends the edit, which writes it back into the list.
        await tabs.InvokeAsync(() => tabs.FindAll("tr.dxbl-grid-data-row").First(r => r.TextContent.Contains("KDV yuvarlama farkı")).QuerySelectorAll("td").Last().Click());
        // The row holds no select once the edit has ended.
        tabs.WaitForAssertion(() => Assert.Null(Satir().QuerySelector("select")));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        // The edited parameter 050 is stored as Evet, and parameter 027 keeps its value "1".
        tabs.WaitForAssertion(() => Assert.Equal("Evet", (string)h.Stored("parametre").First(p => (string)p["parametre_id"] == "050")["deger"]));
        Assert.Equal("1", (string)h.Stored("parametre").First(p => (string)p["parametre_id"] == "027")["deger"]);
    }
}
