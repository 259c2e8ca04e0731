/*
 * Bunit and xUnit tests that drive the account screens inside the rendered TabPageLayout. Each
 * test writes JSON rows into the Harness data folder, logs in and opens a screen through Ac,
 * YuklenmisAc or OpenInFrame. It then finds elements by label text, icon class, CSS class or
 * title, clicks or changes them inside InvokeAsync, and asserts on the markup and on the records
 * h.Stored reads back. Seeding has to happen before the screen opens, because the seeded rows are
 * what the first load is expected to show. Renders and saves finish after the triggering call
 * returns, so most checks run inside WaitForAssertion, which retries until it passes or times out.
 */
using AngleSharp.Dom;
using Bunit;
using Client.Components.General;
using Client.Components.Utilities;
using Client.Pages.Comps;
using Client.Pages.FinansYonetimi.Cari;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Client.Tests;

/// <summary>
/// Each test creates and disposes its own Harness through await using, and the class keeps no
/// static state, so tests share nothing through this type.
/// </summary>
public class AccountsTests
{
    /// <summary>
    /// Finds the button whose inner i element has the icon class ikon. ClassList.Contains matches
    /// whole class names only, so "fa-save" never matches a button carrying only "la-save". A
    /// button with no i element gives null, and null == true is false, so it is skipped. Last picks
    /// the match latest in the markup when several tabs or views render the same icon. If nothing
    /// matches, Last throws; inside WaitForAssertion that throw is retried, but outside one it
    /// fails the test immediately.
    /// </summary>
    private static IElement Buton(IRenderedComponent<TabPageLayout> tabs, string ikon)
        => tabs.FindAll("button").Last(b => b.QuerySelector("i")?.ClassList.Contains(ikon) == true);

    /// <summary>
    /// Takes the last label whose trimmed text equals etiket exactly and returns the first input
    /// under that label's parent, so a label and its box must share one parent element. If the
    /// parent holds no input, QuerySelector returns null; the ! only silences the compiler, and the
    /// caller's next member access then throws NullReferenceException.
    /// </summary>
    private static IElement Girdi(IRenderedComponent<TabPageLayout> tabs, string etiket)
        => tabs.FindAll("label").Last(l => l.TextContent.Trim() == etiket).ParentElement!.QuerySelector("input")!;

    /// <summary>
    /// Shared opening sequence: log in, render LeftMenu, wait until the PermissionManager resolved
    /// from the harness reports Initialized, and only then open screen T. Opening before that wait
    /// would run the screen before the PermissionManager is set.
    /// </summary>
    private static IRenderedComponent<TabPageLayout> Ac<T>(Harness h)
    {
        h.Login();
        var menu = h.Ctx.Render<LeftMenu>();
        // WaitForAssertion is called on the menu's render, so the check is retried each time the
        // menu renders until Initialized turns true or the wait times out.
        menu.WaitForAssertion(() => Assert.True(h.Get<PermissionManager>().Initialized));
        return h.Open<T>();
    }

    // A row stored before a list screen opens, and waited for: the screen's first load answers after a short pause,
    // and a row saved before that answer would be listed over by it.
    private static IRenderedComponent<TabPageLayout> YuklenmisAc<T>(Harness h, string tablo)
    {
        // WriteAllText replaces the whole table file. For example, tablo "cari_hesapturu" becomes
        // cari_hesapturu.json holding [{"id":9,"adi":"Eski"}]. The screen has to show an adi
        // column, or the wait for the "Eski" cell times out.
        File.WriteAllText(Path.Combine(h.DataFolder, tablo + ".json"), new JArray(new JObject { ["id"] = 9, ["adi"] = "Eski" }).ToString());
        var tabs = Ac<T>(h);
        // Only once this cell is listed has the first load answered, so a row the caller saves
        // afterwards can no longer be replaced by that load.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Eski"));
        return tabs;
    }

    /// <summary>
    /// Writes the given accounts as cari.json with the fields id, kod and adi, replacing any
    /// earlier file. For example, (1, "C1", "Alfa Ltd") becomes {"id":1,"kod":"C1","adi":"Alfa
    /// Ltd"}. Called with no tuples, it writes an empty array. Tests call it before opening a
    /// screen so that the first load and the pickers see these rows.
    /// </summary>
    private static void Cariler(Harness h, params (int id, string kod, string adi)[] cariler)
    {
        var a = new JArray();
        foreach (var (id, kod, adi) in cariler)
            a.Add(new JObject { ["id"] = id, ["kod"] = kod, ["adi"] = adi });
        File.WriteAllText(Path.Combine(h.DataFolder, "cari.json"), a.ToString());
    }

    [Fact]
    public async Task J6_account_card_saves_a_new_account_and_the_list_shows_it()
    {
        // The harness is disposed when the test method ends, even if an assertion fails partway
        // through.
        await using var h = await Harness.Start();
        var tabs = Ac<CariAra>(h);

        // The plus button opens an empty card. The label "adi" appearing is the sign that the card
        // form has rendered.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "adi"));
        // With the name still empty, the save button carries the disabled attribute. This is
        // checked once, not waited for, because the form has already rendered at this point.
        Assert.True(Buton(tabs, "la-save").HasAttribute("disabled"));

        // Change raises the input's change event with the new value, which is what lets the form's
        // validation enable saving.
        await tabs.InvokeAsync(() => Girdi(tabs, "adi").Change("Deneme Ticaret"));
        tabs.WaitForAssertion(() => Assert.False(Buton(tabs, "la-save").HasAttribute("disabled")));
        await tabs.InvokeAsync(() => Buton(tabs, "la-save").Click());

        // First the stored record is awaited, then the rendered text, so a failure shows whether
        // the save or the list refresh did not happen.
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("cari"), c => (string)c["adi"] == "Deneme Ticaret"));
        tabs.WaitForAssertion(() => Assert.Contains("Deneme Ticaret", tabs.Markup));
    }

    [Fact]
    public async Task J6_account_card_gives_a_new_account_the_shipping_gsm_default_of_its_required_field()
    {
        await using var h = await Harness.Start();
        // TextBox14 is the card's shipping GSM box (TextBox9 the billing one).
        File.WriteAllText(Path.Combine(h.DataFolder, "zorunlualanlar.json"), new JArray
        {
            new JObject { ["form"] = "CARI", ["obje"] = "TextBox14", ["metin"] = "sevkgsm", ["deger"] = true, ["ilkleme"] = "5320000000" }
        }.ToString());
        // The required-field row is written before the screen opens. The test then expects its
        // ilkleme value to end up in the saved card's sgsm field, while fgsm stays empty.
        var tabs = Ac<CariAra>(h);

        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "adi"));
        await tabs.InvokeAsync(() => Girdi(tabs, "adi").Change("Deneme Ticaret"));
        tabs.WaitForAssertion(() => Assert.False(Buton(tabs, "la-save").HasAttribute("disabled")));
        await tabs.InvokeAsync(() => Buton(tabs, "la-save").Click());

        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("cari"), c => (string)c["adi"] == "Deneme Ticaret"));
        // Single throws if no saved account, or more than one, has this name, so the test also
        // proves that exactly one card was written.
        var cari = h.Stored("cari").OfType<JObject>().Single(c => (string)c["adi"] == "Deneme Ticaret");
        Assert.Equal("5320000000", (string?)cari["sgsm"]);
        // IsNullOrEmpty accepts a missing key, a JSON null or an empty string, so the check passes
        // whichever of these the card writes for fgsm.
        Assert.True(string.IsNullOrEmpty((string?)cari["fgsm"]));
    }

    /// <summary>
    /// Picks a row through a field's picker. It clicks the button titled "Seç" beside the last
    /// label with text etiket, waits until some cell shows satir, then double-clicks the last such
    /// cell. The helper is synchronous, so each InvokeAsync is blocked on with
    /// GetAwaiter().GetResult(), which also rethrows the original exception rather than an
    /// AggregateException.
    /// </summary>
    private static void Sec(IRenderedComponent<TabPageLayout> tabs, string etiket, string satir)
    {
        tabs.InvokeAsync(() => tabs.FindAll("label").Last(l => l.TextContent.Trim() == etiket).ParentElement!.QuerySelector("button[title='Seç']")!.Click()).GetAwaiter().GetResult();
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == satir));
        // Last takes the cell latest in the markup, which is the picker's own grid when the same
        // name also appears in a list rendered earlier.
        tabs.InvokeAsync(() => tabs.FindAll("td").Last(c => c.TextContent.Trim() == satir).DoubleClick()).GetAwaiter().GetResult();
    }

    [Fact]
    public async Task J9_debit_voucher_is_recorded_for_the_chosen_account_and_listed()
    {
        await using var h = await Harness.Start();
        Cariler(h, (1, "C1", "Alfa Ltd"), (2, "C2", "Beta AŞ"));
        var tabs = Ac<CariHesapIslemleri>(h);
        // FindComponent throws if the tab holds no CariHesapIslemi, or holds more than one.
        var islem = tabs.FindComponent<CariHesapIslemi>();
        // Init(24) is called on the component directly rather than through a button. The same 24
        // is expected back as the stored record's tur.
        await tabs.InvokeAsync(() => islem.Instance.Init(24));
        // Labels inside a .dxbl-popup mean the voucher popup has rendered and its fields can be
        // found.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dxbl-popup label")));

        Sec(tabs, "cari", "Alfa Ltd");
        // The chosen account counts as taken once any popup input's value contains its name.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbl-popup input"), i => i.GetAttribute("value")?.Contains("Alfa Ltd") == true));
        // The amount is typed with a dot as the decimal separator, and the record is expected to
        // store mebla as exactly 275.40m.
        await tabs.InvokeAsync(() => Girdi(tabs, "tutar").Change("275.40"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Trim() == "kaydet").Click());

        // cari_id 1 is the id that Cariler gave "Alfa Ltd", so the voucher is tied to the account
        // picked in the popup and not to "Beta AŞ".
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("carihesap"), f => (int?)f["cari_id"] == 1 && (decimal?)f["mebla"] == 275.40m && (int?)f["tur"] == 24));
        // The list is reloaded with the fa-repeat button before the grid's text is checked for the
        // new voucher.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-repeat").Click());
        tabs.WaitForAssertion(() => Assert.Contains("Alfa Ltd", tabs.Find(".dxbl-grid-table").TextContent));

        // The account list is opened with the pair ("LEFTMENUCLICK", 123). The test expects a
        // single row there to show both the account's name and the voucher amount "275.40".
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<CariAra>(("LEFTMENUCLICK", 123)));
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("tr"), r => r.TextContent.Contains("Alfa Ltd") && r.TextContent.Contains("275.40")));
    }

    /// <summary>
    /// Searches every .json file in the data folder for the first object whose field alan, read as
    /// a string, equals deger. It returns null when there is none. A file whose root is not an
    /// array adds nothing, and a file that is not valid JSON makes JToken.Parse throw. Because no
    /// table name is given, a record is found whichever file the screen saved it to. For example,
    /// Kayit(h, "adi", "Bayiler") finds the new group. The comparison is ordinal and
    /// case-sensitive.
    /// </summary>
    private static JObject? Kayit(Harness h, string alan, string deger)
        => Directory.GetFiles(h.DataFolder, "*.json").SelectMany(f => JToken.Parse(File.ReadAllText(f)) is JArray a ? a.OfType<JObject>() : Enumerable.Empty<JObject>())
            .FirstOrDefault(k => (string?)k[alan] == deger);

    /// <summary>
    /// True if any element with the class quavinex-toasts contains metin anywhere in its text. This
    /// is a substring match, so a toast that adds words around metin still counts.
    /// </summary>
    private static bool Uyari(IRenderedComponent<TabPageLayout> tabs, string metin)
        => tabs.FindAll(".quavinex-toasts").Any(t => t.TextContent.Contains(metin));

    [Fact]
    public async Task J6_account_list_keeps_the_account_when_delete_is_answered_no_and_deletes_it_on_yes()
    {
        await using var h = await Harness.Start();
        Cariler(h, (1, "C1", "Alfa Ltd"));
        // The message box is rendered as its own component beside the tab layout. Its buttons are
        // therefore searched for and clicked on kutu, not on tabs.
        var kutu = h.Ctx.Render<MessageBoxModal>();
        var tabs = Ac<CariAra>(h);
        tabs.WaitForAssertion(() => Assert.Contains("Alfa Ltd", tabs.Markup));

        // A single click only selects the row. The delete button then acts on that selected
        // account.
        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Alfa Ltd").Click());
        await tabs.InvokeAsync(() => Buton(tabs, "la-trash-alt").Click());
        kutu.WaitForAssertion(() => Assert.NotEmpty(kutu.FindAll(".quavinex-messagebox button")));
        // The button whose text contains "Hayır" is clicked. Right after it, the stored account is
        // checked without a wait, so the record must still be there at once.
        await kutu.InvokeAsync(() => kutu.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Hayır")).Click());
        Assert.Contains(h.Stored("cari"), c => (string)c["adi"] == "Alfa Ltd");

        // The selection from the first attempt is still in place, so the second delete acts on the
        // same account without clicking the row again.
        await tabs.InvokeAsync(() => Buton(tabs, "la-trash-alt").Click());
        kutu.WaitForAssertion(() => Assert.NotEmpty(kutu.FindAll(".quavinex-messagebox button")));
        await kutu.InvokeAsync(() => kutu.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Evet")).Click());
        tabs.WaitForAssertion(() => Assert.DoesNotContain(h.Stored("cari"), c => (string)c["adi"] == "Alfa Ltd"));
    }

    [Fact]
    public async Task J7_account_group_is_added_and_one_without_name_is_refused()
    {
        await using var h = await Harness.Start();
        // The group screen is opened with Ac, not YuklenmisAc, so nothing is seeded before it and
        // its first load finds no group file.
        var tabs = Ac<Client.Pages.FinansYonetimi.Cari.CariKart.Grup.CariGrupTanimlari>(h);

        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dxbl-popup input")));
        // Saving with the name box still empty must raise the "grupadibosolamaz" toast instead of
        // storing a record.
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Contains("grubukaydet")).Click());
        tabs.WaitForAssertion(() => Assert.True(Uyari(tabs, "grupadibosolamaz")));

        // Find returns the first input in the popup, which is the group name box here.
        await tabs.InvokeAsync(() => tabs.Find(".dxbl-popup input").Change("Bayiler"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Contains("grubukaydet")).Click());
        // The saved group is looked up through Kayit, across all data files, so the test does not
        // depend on which file the group is written to.
        tabs.WaitForAssertion(() => Assert.NotNull(Kayit(h, "adi", "Bayiler")));
    }

    [Fact]
    public async Task J7_account_type_is_added_and_one_without_name_is_refused()
    {
        await using var h = await Harness.Start();
        // YuklenmisAc seeds cari_hesapturu.json and waits for its row, so the new type's save
        // cannot be overwritten by the screen's first load.
        var tabs = YuklenmisAc<Client.Pages.FinansYonetimi.Cari.CariKart.Grup.CariHesapTuru>(h, "cari_hesapturu");

        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dxbl-popup input")));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Contains("grubukaydet")).Click());
        // An empty type name gives the "hesapturubilgilerinieksiksizdoldurunuz" toast rather than
        // a record.
        tabs.WaitForAssertion(() => Assert.True(Uyari(tabs, "hesapturubilgilerinieksiksizdoldurunuz")));

        await tabs.InvokeAsync(() => tabs.Find(".dxbl-popup input").Change("Bayi"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Contains("grubukaydet")).Click());
        tabs.WaitForAssertion(() => Assert.NotNull(Kayit(h, "adi", "Bayi")));
        // Besides the stored record, the grid must list "Bayi", so saving also refreshes the list
        // on screen.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Bayi"));
    }

    [Fact]
    public async Task J7_account_group_is_deleted_only_on_yes()
    {
        await using var h = await Harness.Start();
        // The group file is seeded as cari_grup_1, and the group to delete is then added through
        // the popup before the delete is tried.
        var tabs = YuklenmisAc<Client.Pages.FinansYonetimi.Cari.CariKart.Grup.CariGrupTanimlari>(h, "cari_grup_1");
        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dxbl-popup input")));
        await tabs.InvokeAsync(() => tabs.Find(".dxbl-popup input").Change("Bayiler"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Contains("grubukaydet")).Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Bayiler"));

        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Bayiler").Click());
        // On this screen the delete icon is fa-trash-alt, while the account list uses
        // la-trash-alt. Buton matches the exact class name, so each screen needs its own one.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-trash-alt").Click());
        // Here the message box's buttons are found inside tabs, since no separate MessageBoxModal
        // is rendered in this test.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        await tabs.InvokeAsync(() => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Hayır")).Click());
        // Kayit scans every data file, so the group is confirmed to be absent from all of them,
        // not just from one table.
        Assert.NotNull(Kayit(h, "adi", "Bayiler"));

        await tabs.InvokeAsync(() => Buton(tabs, "fa-trash-alt").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        await tabs.InvokeAsync(() => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Evet")).Click());
        tabs.WaitForAssertion(() => Assert.Null(Kayit(h, "adi", "Bayiler")));
        tabs.WaitForAssertion(() => Assert.DoesNotContain(tabs.FindAll("td"), c => c.TextContent.Trim() == "Bayiler"));
    }

    [Fact]
    public async Task J7_account_group_definition_with_its_rate_is_added()
    {
        await using var h = await Harness.Start();
        // YuklenmisAc seeds cari_hesapgrubu.json before the screen opens, for the same reason as
        // for the account types.
        var tabs = YuklenmisAc<Client.Pages.FinansYonetimi.Cari.CariKart.Grup.CariHesapGrubu>(h, "cari_hesapgrubu");

        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        // The popup must show exactly two inputs, so that index 0 can be the name and index 1 the
        // rate.
        tabs.WaitForAssertion(() => Assert.Equal(2, tabs.FindAll(".dxbl-popup input").Count));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup input")[0].Change("Toptancılar"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup input")[1].Change("5"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Contains("grubukaydet")).Click());
        tabs.WaitForAssertion(() => Assert.NotNull(Kayit(h, "adi", "Toptancılar")));
        // The row check looks for "5" as a substring of the row's text, so any cell containing the
        // digit 5 satisfies it.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("tr"), r => r.TextContent.Contains("Toptancılar") && r.TextContent.Contains("5")));
    }

    [Fact]
    public async Task J8_shipping_address_is_saved_for_the_chosen_account_and_refused_without_one()
    {
        await using var h = await Harness.Start();
        Cariler(h, (1, "C1", "Alfa Ltd"));
        var tabs = Ac<CariSevkAdresi>(h);

        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbl-popup label"), l => l.TextContent.Trim() == "adresbasligi"));
        await tabs.InvokeAsync(() => Girdi(tabs, "adresbasligi").Change("Depo"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Trim() == "kaydet").Click());
        // Saving without an account must raise the "Cari seçiniz" toast.
        tabs.WaitForAssertion(() => Assert.True(Uyari(tabs, "Cari seçiniz")));
        // The address table is expected to be empty right after that refusal, with no wait, so the
        // refused save writes nothing at all.
        Assert.Empty(h.Stored("cariadres"));

        Sec(tabs, "cari", "Alfa Ltd");
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbl-popup input"), i => i.GetAttribute("value")?.Contains("Alfa Ltd") == true));
        // The title is typed again after the pick, so the save below does not depend on the popup
        // keeping the value entered before the refusal.
        await tabs.InvokeAsync(() => Girdi(tabs, "adresbasligi").Change("Depo"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Trim() == "kaydet").Click());
        // The stored address carries a_id 1, the id of the account picked through Sec, with the
        // typed title in a_adi.
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("cariadres"), a => (int?)a["a_id"] == 1 && (string)a["a_adi"] == "Depo"));
    }

    [Fact]
    public async Task J14_statement_asks_for_an_account_before_printing()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<Client.Pages.FinansYonetimi.Cari.Raporlar.CariHesapEkstresiStokDetayli>(h);

        // Printing while no account is chosen must raise the "cariseciniz" toast.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-print").Click());

        tabs.WaitForAssertion(() => Assert.True(Uyari(tabs, "cariseciniz")));
    }

    [Fact]
    public async Task J14_statement_filters_offer_the_stored_branches_and_staff_all_chosen()
    {
        await using var h = await Harness.Start();
        // Two branches and one staff row are seeded before the statement screen opens, so that its
        // filters load them.
        File.WriteAllText(Path.Combine(h.DataFolder, "sube.json"), new JArray(new JObject { ["id"] = 1, ["adi"] = "Merkez" }, new JObject { ["id"] = 2, ["adi"] = "Kadıköy" }).ToString());
        File.WriteAllText(Path.Combine(h.DataFolder, "personel.json"), new JArray(new JObject { ["a_id"] = 1, ["a_adi"] = "Ayşe Satış" }).ToString());
        var tabs = Ac<Client.Pages.FinansYonetimi.Cari.Raporlar.CariHesapEkstresiStokDetayli>(h);

        // The branch filter is expected to show both seeded names, joined by ", " in the order
        // they appear in sube.json.
        tabs.WaitForAssertion(() => Assert.Contains("Merkez, Kadıköy", tabs.Markup));
        Assert.Contains("Ayşe Satış", tabs.Markup);
    }

    private static void SatirCari(IRenderedComponent<TabPageLayout> tabs, string adi)
    {
        // Picks an account for the grid row being edited. It clicks the first button titled
        // "Liste" inside .dxbl-grid-edit-row, waits for the dropdown to list a cell with text adi,
        // and clicks the first such cell. Like Sec, it blocks on each InvokeAsync.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dxbl-grid-edit-row button[title='Liste']")));
        tabs.InvokeAsync(() => tabs.Find(".dxbl-grid-edit-row button[title='Liste']").Click()).GetAwaiter().GetResult();
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbl-grid-edit-row .dropdown-menu td"), c => c.TextContent.Trim() == adi));
        tabs.InvokeAsync(() => tabs.FindAll(".dxbl-grid-edit-row .dropdown-menu td").First(c => c.TextContent.Trim() == adi).Click()).GetAwaiter().GetResult();
    }

    [Fact]
    public async Task J10_transfer_voucher_moves_an_amount_between_two_accounts()
    {
        await using var h = await Harness.Start();
        Cariler(h, (1, "C1", "Alfa Ltd"), (2, "C2", "Beta AŞ"));
        // OpenInFrame is awaited instead of going through Ac, so this test does not render
        // LeftMenu or wait on the PermissionManager.
        var tabs = await h.OpenInFrame<CariVirmanIslemleri>();
        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        // The plus button opens a menu, and the voucher form opens from its "carivirmanfisi" item.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbl-menu-item"), m => m.TextContent.Trim() == "carivirmanfisi"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-menu-item").First(m => m.TextContent.Trim() == "carivirmanfisi").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dxbl-grid-command-new")));

        // One grid line is added per account. "Alfa Ltd" gets its 250 in the first number input,
        // the debit one, and "Beta AŞ" in the second, the credit one.
        foreach (var (adi, alan) in new[] { ("Alfa Ltd", "borc"), ("Beta AŞ", "alacak") })
        {
            await tabs.InvokeAsync(() => tabs.Find(".dxbl-grid-command-new").Click());
            SatirCari(tabs, adi);
            tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbl-grid-edit-row input"), i => i.GetAttribute("value")?.Contains(adi) == true));
            // The index picks the number input by its position in the edit row: 0 for borc and 1
            // for alacak.
            await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-grid-edit-row input[type=number]")[alan == "borc" ? 0 : 1].Change("250"));
            await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-grid-edit-row a").First(a => a.TextContent.Trim() == "Kaydet").Click());
            // The edit row disappearing shows that the line was accepted, before the next line is
            // started.
            tabs.WaitForAssertion(() => Assert.Empty(tabs.FindAll(".dxbl-grid-edit-row")));
        }
        // The footer inputs labelled borc and alacak show the totals of the lines, 250 each, after
        // both lines are in.
        tabs.WaitForAssertion(() => Assert.Equal("250", Girdi(tabs, "borc").GetAttribute("value")));
        Assert.Equal("250", Girdi(tabs, "alacak").GetAttribute("value"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        // Exactly one voucher is stored. Its detay lines carry the account id in kod, which is 1
        // for Alfa and 2 for Beta, each with its 250.
        tabs.WaitForAssertion(() => Assert.Single(h.Stored("carihesap_virman")));
        var detay = h.Stored("carihesap_virman")[0]["detay"]!;
        Assert.Contains(detay, d => (int?)d["kod"] == 1 && (double?)d["borc"] == 250);
        Assert.Contains(detay, d => (int?)d["kod"] == 2 && (double?)d["alacak"] == 250);
        // After the save the tab returns to the voucher list, whose title is
        // "carivirmanislemleri".
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".tab-page-title"), t => t.TextContent.Trim() == "carivirmanislemleri"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-repeat").Click());
        // Splitting on "250.00" gives n + 1 pieces for n occurrences. A length of 3 therefore
        // means the list row shows "250.00" exactly twice, once for each total.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("tr"), r => r.TextContent.Contains("000001") && r.TextContent.Contains("Cari Virman Fişi") && r.TextContent.Split("250.00").Length == 3));
    }

    [Fact]
    public async Task J10_transfer_voucher_is_kept_when_delete_is_answered_no_or_no_row_is_chosen_and_deleted_on_yes()
    {
        await using var h = await Harness.Start();
        // The voucher is stored without a master object, only with its head fields and two lines
        // of 40, one debit and one credit.
        File.WriteAllText(Path.Combine(h.DataFolder, "carihesap_virman.json"), new JArray(new JObject
        {
            ["id"] = 1, ["tur"] = 83, ["kod"] = "000007", ["tarih"] = DateTime.Today.ToString("yyyy-MM-dd"),
            ["detay"] = new JArray(new JObject { ["kod"] = 1, ["borc"] = 40 }, new JObject { ["kod"] = 2, ["alacak"] = 40 })
        }).ToString());
        var tabs = Ac<CariVirmanIslemleri>(h);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "000007"));
        // The phone view's card shows the type's name and the lines' totals.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".chim-card-title"), t => t.TextContent.Trim() == "Cari Virman Fişi"));
        // Exactly two stat values must read "40", one for each of the two totals, checked once the
        // card title has rendered.
        Assert.Equal(2, tabs.FindAll(".chim-stat-value").Count(v => v.TextContent.Trim() == "40"));

        // Yes with no row chosen deletes nothing and asks for a row.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-trash-alt").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        await tabs.InvokeAsync(() => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Evet")).Click());
        tabs.WaitForAssertion(() => Assert.True(Uyari(tabs, "silmekicinsatirseciniz")));
        // After the refused delete the table is checked at once, with no wait, and must still hold
        // the voucher.
        Assert.Single(h.Stored("carihesap_virman"));

        // Selecting the row makes the next delete target this voucher. The "Hayır" answer must
        // still leave it stored.
        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "000007").Click());
        await tabs.InvokeAsync(() => Buton(tabs, "fa-trash-alt").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        await tabs.InvokeAsync(() => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Hayır")).Click());
        Assert.Single(h.Stored("carihesap_virman"));

        await tabs.InvokeAsync(() => Buton(tabs, "fa-trash-alt").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        await tabs.InvokeAsync(() => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Evet")).Click());
        // On "Evet" with a row selected, both the stored voucher and its list cell must go.
        tabs.WaitForAssertion(() => Assert.Empty(h.Stored("carihesap_virman")));
        tabs.WaitForAssertion(() => Assert.DoesNotContain(tabs.FindAll("td"), c => c.TextContent.Trim() == "000007"));
    }

    [Fact]
    public async Task J10_stored_transfer_voucher_opens_with_its_lines_and_is_updated()
    {
        await using var h = await Harness.Start();
        // This seed has both a master object and full detay lines, with sira, names and codes, as
        // the edit form reads them.
        File.WriteAllText(Path.Combine(h.DataFolder, "carihesap_virman.json"), new JArray(new JObject
        {
            ["id"] = 1, ["tur"] = 83, ["kod"] = "000007", ["tarih"] = DateTime.Today.ToString("yyyy-MM-dd"),
            ["master"] = new JObject { ["id"] = 1, ["tur"] = 83, ["kod"] = "000007", ["tarih"] = DateTime.Today.ToString("yyyy-MM-dd") },
            ["detay"] = new JArray(
                new JObject { ["id"] = 1, ["tur"] = 83, ["sira"] = 1, ["kod"] = 1, ["cari_kod"] = "C1", ["cari_ad"] = "Alfa Ltd", ["borc"] = 40, ["alacak"] = 0 },
                new JObject { ["id"] = 1, ["tur"] = 83, ["sira"] = 2, ["kod"] = 2, ["cari_kod"] = "C2", ["cari_ad"] = "Beta AŞ", ["borc"] = 0, ["alacak"] = 40 })
        }).ToString());
        var tabs = Ac<CariVirmanIslemleri>(h);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "000007"));

        // Double-clicking the voucher's code cell opens the stored voucher with its lines.
        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "000007").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Beta AŞ"));
        // The credit footer shows 40, the total of the stored lines.
        tabs.WaitForAssertion(() => Assert.Equal("40", Girdi(tabs, "alacak").GetAttribute("value")));
        await tabs.InvokeAsync(() => Girdi(tabs, "aciklama").Change("Mahsup"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        // Only the master's aciklama is expected to change. The next check shows that both lines
        // are still kept.
        tabs.WaitForAssertion(() => Assert.Equal("Mahsup", (string?)h.Stored("carihesap_virman").Single()["master"]?["aciklama"]));
        Assert.Equal(2, h.Stored("carihesap_virman").Single()["detay"]!.Count());
    }

    [Fact]
    public async Task J10_line_without_an_account_is_left_out_of_the_saved_voucher()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<CariVirmanIslemleri>(h);
        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbl-menu-item"), m => m.TextContent.Trim() == "carivirmanfisi"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-menu-item").First(m => m.TextContent.Trim() == "carivirmanfisi").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dxbl-grid-command-new")));
        // A new line is started without choosing an account for it, which is the case this test
        // covers.
        await tabs.InvokeAsync(() => tabs.Find(".dxbl-grid-command-new").Click());

        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dxbl-grid-edit-row input[type=number]")));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-grid-edit-row input[type=number]")[0].Change("100"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-grid-edit-row a").First(a => a.TextContent.Trim() == "Kaydet").Click());
        // The footer still counts the unsaved line's 100 in the debit total before the voucher is
        // saved.
        tabs.WaitForAssertion(() => Assert.Equal("100", Girdi(tabs, "borc").GetAttribute("value")));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        // A voucher record is still written, but the line without an account is expected to be
        // left out, so detay is empty.
        tabs.WaitForAssertion(() => Assert.Single(h.Stored("carihesap_virman")));
        Assert.Empty(h.Stored("carihesap_virman")[0]["detay"]!);
    }

    [Fact]
    public async Task J11_bulk_slips_of_the_chosen_dates_are_listed_and_none_is_said()
    {
        await using var h = await Harness.Start();
        // TF1 is dated today with totals of 500, while TF0 is dated 40 days back. A search over
        // the screen's default dates is expected to list only TF1.
        File.WriteAllText(Path.Combine(h.DataFolder, "cari_topluislemfisi.json"), new JArray(
            new JObject { ["a_id"] = 1, ["KOD"] = "TF1", ["ACK"] = "Ay sonu", ["TAR"] = DateTime.Today.ToString("yyyy-MM-dd"), ["BTUT"] = 500, ["ATUT"] = 500 },
            new JObject { ["a_id"] = 2, ["KOD"] = "TF0", ["ACK"] = "Eski", ["TAR"] = DateTime.Today.AddDays(-40).ToString("yyyy-MM-dd") }).ToString());
        var tabs = Ac<TopluIslemFisi>(h);

        await tabs.InvokeAsync(() => tabs.FindAll("button").First(b => b.TextContent.Trim() == "bul").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "TF1"));
        Assert.DoesNotContain(tabs.FindAll("td"), c => c.TextContent.Trim() == "TF0");
        Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Ay sonu");

        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "TF1").DoubleClick());
        // Double-clicking a slip opens it in a second tab, so two tab titles must be present.
        tabs.WaitForAssertion(() => Assert.Equal(2, tabs.FindAll(".tab-page-title").Count));

        // The list screen is opened again, as a menu click would open it, before its dates are
        // changed.
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<TopluIslemFisi>(("LEFTMENUCLICK", 123)));
        // The first two date inputs in the markup are both set to 400 days ago. The search then
        // covers only that day, on which no slip is dated.
        foreach (var sira in new[] { 0, 1 })
            await tabs.InvokeAsync(() => tabs.FindAll("input[type=date]")[sira].Change(DateTime.Today.AddDays(-400).ToString("yyyy-MM-dd")));
        await tabs.InvokeAsync(() => tabs.FindAll("button").First(b => b.TextContent.Trim() == "bul").Click());
        // An empty result must be reported with the "gosterileceksatiryok" toast.
        tabs.WaitForAssertion(() => Assert.True(Uyari(tabs, "gosterileceksatiryok")));
    }

    [Fact]
    public async Task J12_quick_change_marks_the_changed_row_and_saves_it_to_the_account()
    {
        await using var h = await Harness.Start();
        Cariler(h, (1, "C1", "Alfa Ltd"), (2, "C2", "Beta AŞ"));
        var tabs = Ac<CariHesapHizliBilgiDegisikligi>(h);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Beta AŞ"));

        // Clicking the inner span of the name cell puts that row into edit mode.
        await tabs.InvokeAsync(() => tabs.FindAll("td span span").First(c => c.TextContent.Trim() == "Alfa Ltd").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dxbl-grid-edit-row input")));
        // A second click, on the cell inside the edit row, gives that cell its input, whose value
        // must be the current name.
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-grid-edit-row td").First(c => c.TextContent.Trim() == "Alfa Ltd").Click());
        tabs.WaitForAssertion(() => Assert.Equal("Alfa Ltd", tabs.Find(".dxbl-grid-edit-row input").GetAttribute("value")));
        await tabs.InvokeAsync(() => tabs.Find(".dxbl-grid-edit-row input").Change("Alfa Holding"));
        // Clicking the other row's name ends the edit of the first row, which is what marks it as
        // changed.
        await tabs.InvokeAsync(() => tabs.FindAll("td span span").First(c => c.TextContent.Trim() == "Beta AŞ").Click());

        // The changed row is expected to carry "background-color: red" in its style attribute and
        // show the new name, while the old name is gone from every row.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("tr"), r => r.TextContent.Contains("Alfa Holding") && r.GetAttribute("style")?.Contains("background-color: red") == true));
        Assert.DoesNotContain(tabs.FindAll("tr"), r => r.TextContent.Contains("Alfa Ltd"));

        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("cari"), c => (int?)c["id"] == 1 && (string)c["adi"] == "Alfa Holding"));
        Assert.Contains(h.Stored("cari"), c => (int?)c["id"] == 2 && (string)c["adi"] == "Beta AŞ");
        tabs.WaitForAssertion(() => Assert.True(Uyari(tabs, "islembasariylatamamlandi")));
        // After the save and its success toast, no row may still carry the red marking.
        tabs.WaitForAssertion(() => Assert.DoesNotContain(tabs.FindAll("tr"), r => r.GetAttribute("style")?.Contains("background-color: red") == true));
    }

    [Fact]
    public async Task J12_quick_change_due_day_columns_show_and_change_the_accounts_due_days_not_its_name()
    {
        await using var h = await Harness.Start();
        // The due-day fields vguna and vguns are seeded as strings, and the tests compare them as
        // strings too.
        File.WriteAllText(Path.Combine(h.DataFolder, "cari.json"), new JArray(new JObject { ["id"] = 1, ["kod"] = "C1", ["adi"] = "Alfa Ltd", ["vguna"] = "45", ["vguns"] = "60" }).ToString());
        var tabs = Ac<CariHesapHizliBilgiDegisikligi>(h);
        // 45 and 60 must appear in their own cells, which shows that these columns read the
        // due-day fields.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "45"));
        Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "60");

        await tabs.InvokeAsync(() => tabs.FindAll("td span span").First(c => c.TextContent.Trim() == "45").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dxbl-grid-edit-row input")));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-grid-edit-row td").First(c => c.TextContent.Trim() == "45").Click());
        tabs.WaitForAssertion(() => Assert.Equal("45", tabs.Find(".dxbl-grid-edit-row input").GetAttribute("value")));
        // Only the vguna cell is edited. The next assertion checks that adi and vguns keep their
        // stored values, so the save must not touch other fields.
        await tabs.InvokeAsync(() => tabs.Find(".dxbl-grid-edit-row input").Change("30"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("cari"), c => (int?)c["id"] == 1 && (string?)c["vguna"] == "30"));
        Assert.Contains(h.Stored("cari"), c => (int?)c["id"] == 1 && (string)c["adi"] == "Alfa Ltd" && (string?)c["vguns"] == "60");
    }

    [Fact]
    public async Task J12_quick_change_row_menu_deletes_the_rows_account()
    {
        await using var h = await Harness.Start();
        Cariler(h, (1, "C1", "Alfa Ltd"), (2, "C2", "Beta AŞ"));
        var kutu = h.Ctx.Render<MessageBoxModal>();
        var tabs = Ac<CariHesapHizliBilgiDegisikligi>(h);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Beta AŞ"));

        // The context menu is opened on the last cell of the last row that mentions "Beta AŞ".
        await tabs.InvokeAsync(() => tabs.FindAll("tr").Last(r => r.TextContent.Contains("Beta AŞ")).QuerySelectorAll("td").Last().ContextMenu());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dropdown-item"), b => b.TextContent.Trim() == "sil"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dropdown-item").First(b => b.TextContent.Trim() == "sil").Click());
        kutu.WaitForAssertion(() => Assert.NotEmpty(kutu.FindAll(".quavinex-messagebox button")));
        await kutu.InvokeAsync(() => kutu.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Evet")).Click());

        // Only account 2 must be deleted; account 1 stays stored.
        tabs.WaitForAssertion(() => Assert.DoesNotContain(h.Stored("cari"), c => (int?)c["id"] == 2));
        Assert.Contains(h.Stored("cari"), c => (int?)c["id"] == 1);
        tabs.WaitForAssertion(() => Assert.DoesNotContain(tabs.FindAll("td"), c => c.TextContent.Trim() == "Beta AŞ"));
    }

    [Fact]
    public async Task J13_merge_screen_shows_source_and_target_account_and_closes()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<CariHesapBirlestirme>(h);

        // The merge screen must show both the source and the target account parts, each with a
        // name label and a code label, and the "aktar" button.
        tabs.WaitForAssertion(() => Assert.Contains("kaynakcari", tabs.Markup));
        Assert.Contains("hedefcari", tabs.Markup);
        Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "cariadi");
        Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "carikodu");
        Assert.Contains(tabs.FindAll("button"), b => b.TextContent.Trim() == "aktar");

        await tabs.InvokeAsync(() => Buton(tabs, "fa-times").Click());
        // The fa-times button closes the screen's tab. No tab title may remain, since this was the
        // only tab opened.
        tabs.WaitForAssertion(() => Assert.Empty(tabs.FindAll(".tab-page-title")));
    }

    [Fact]
    public async Task J6_copy_of_an_account_is_saved_as_a_new_account()
    {
        await using var h = await Harness.Start();
        Cariler(h, (1, "C1", "Alfa Ltd"));
        var tabs = Ac<CariAra>(h);
        tabs.WaitForAssertion(() => Assert.Contains("Alfa Ltd", tabs.Markup));

        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Alfa Ltd").Click());
        // The copy button opens a card filled in from the selected account, so its name box starts
        // with "Alfa Ltd".
        await tabs.InvokeAsync(() => Buton(tabs, "la-copy").Click());
        tabs.WaitForAssertion(() => Assert.Equal("Alfa Ltd", Girdi(tabs, "adi").GetAttribute("value")));
        // The code is changed as well as the name, so the copy is saved as a separate account with
        // its own code.
        await tabs.InvokeAsync(() => Girdi(tabs, "kodu").Change("C2"));
        await tabs.InvokeAsync(() => Girdi(tabs, "adi").Change("Alfa Ltd Şube"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        // Two accounts must be stored, and the original must keep its name and kod "C1".
        tabs.WaitForAssertion(() => Assert.Equal(2, h.Stored("cari").Count));
        Assert.Contains(h.Stored("cari"), c => (string)c["adi"] == "Alfa Ltd" && (string)c["kod"] == "C1");
        Assert.Contains(h.Stored("cari"), c => (string)c["adi"] == "Alfa Ltd Şube" && (string)c["kod"] == "C2");
    }

    // A debit voucher and a transfer as the voucher and transfer screens store them (J9, J10 tests).
    private static void VoucherVeVirman(Harness h)
    {
        // Both records are dated today, so a search with a screen's default dates includes them.
        // The voucher gives account 1 a movement of 150 with tur 24. The transfer gives account 2
        // a debit of 40 and account 1 a credit of 40 with the text "Virman". The account names
        // come from Cariler, which the callers run first.
        var bugun = DateTime.Today.ToString("yyyy-MM-dd");
        File.WriteAllText(Path.Combine(h.DataFolder, "carihesap.json"), new JArray(new JObject
        {
            ["id"] = 1, ["tur"] = 24, ["cari_id"] = 1, ["mebla"] = 150, ["tarih"] = bugun, ["islem_no"] = "CH-1", ["aciklama"] = "Borç dekontu"
        }).ToString());
        File.WriteAllText(Path.Combine(h.DataFolder, "carihesap_virman.json"), new JArray(new JObject
        {
            ["id"] = 1, ["tur"] = 83, ["kod"] = "000001", ["tarih"] = bugun,
            ["detay"] = new JArray(new JObject { ["kod"] = 2, ["borc"] = 40 }, new JObject { ["kod"] = 1, ["alacak"] = 40, ["aciklama"] = "Virman" })
        }).ToString());
    }

    // The account card of "Alfa Ltd" opened from the account list, its tab chosen and searched with the tab's dates.
    private static async Task<IRenderedComponent<TabPageLayout>> KartSekmesindeBul(Harness h, string sekme)
    {
        // Opens the account list and waits for "Alfa Ltd". Callers must have seeded that account
        // with Cariler.
        var tabs = Ac<CariAra>(h);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Alfa Ltd"));

        // Double-clicking the row opens the card. The "ihareketbilgisid" nav link appearing shows
        // that the card's tabs have rendered.
        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Alfa Ltd").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".nav-link"), a => a.TextContent.Trim() == "ihareketbilgisid"));
        // The tab is chosen by the exact trimmed text of its li.nav-item, and its first "bul"
        // button is clicked. The helper returns without waiting for results, so callers wait for
        // them.
        await tabs.InvokeAsync(() => tabs.FindAll("li.nav-item").First(a => a.TextContent.Trim() == sekme).Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("button"), b => b.TextContent.Trim() == "bul"));
        await tabs.InvokeAsync(() => tabs.FindAll("button").First(b => b.TextContent.Trim() == "bul").Click());
        return tabs;
    }

    [Fact]
    public async Task J6_card_movements_tab_shows_the_debit_voucher_and_the_transfer()
    {
        await using var h = await Harness.Start();
        Cariler(h, (1, "C1", "Alfa Ltd"), (2, "C2", "Beta AŞ"));
        VoucherVeVirman(h);
        var tabs = await KartSekmesindeBul(h, "ihareketbilgisid");
        // The voucher row is expected with its 150.00 amount and its text.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("tr"), r => r.TextContent.Contains("Cari Hesap Dekontu") && r.TextContent.Contains("Borç dekontu") && r.TextContent.Contains("150.00")));
        // The transfer row shows the 40.00 credit to account 1 and a balance of 110.00, which is
        // the 150 debit before it minus this 40.
        Assert.Contains(tabs.FindAll("tr"), r => r.TextContent.Contains("Cari Virman Fişi") && r.TextContent.Contains("Virman") && r.TextContent.Contains("40.00") && r.TextContent.Contains("110.00"));

        // The voucher's row opens the voucher form with its amount.
        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Borç dekontu").DoubleClick());
        // Double-clicking the voucher's row opens its form, whose "tutar" box shows 150.
        tabs.WaitForAssertion(() => Assert.Equal("150", Girdi(tabs, "tutar").GetAttribute("value")));
    }

    [Fact]
    public async Task J6_card_cheque_note_pane_counts_the_accounts_cheques()
    {
        await using var h = await Harness.Start();
        Cariler(h, (1, "C1", "Alfa Ltd"));
        // One cheque row is seeded for account 1, which is the account opened in the card.
        File.WriteAllText(Path.Combine(h.DataFolder, "cari_cariceksenet.json"), new JArray(new JObject { ["id"] = 4, ["cari_id"] = 1 }).ToString());
        var tabs = await KartSekmesindeBul(h, "ihareketbilgisid");
        // This is a local function, so each call searches the markup again and finds the pane as
        // it is after the latest render. It is the last tab pane holding a button titled "Bul".
        IElement CekSenet() => tabs.FindAll(".tab-pane").Last(p => p.QuerySelector("button[title='Bul']") != null);
        await tabs.InvokeAsync(() => CekSenet().QuerySelector("button[title='Bul']")!.Click());
        // Exactly one data row must be listed inside that pane.
        tabs.WaitForAssertion(() => Assert.Single(CekSenet().QuerySelectorAll(".dxbl-grid-data-row")));

        // Searched again, the pane's count is its own grid's.
        await tabs.InvokeAsync(() => CekSenet().QuerySelector("button[title='Bul']")!.Click());
        // After a second search, the pane's own text must read "Kayıt sayısı: 1", which is its
        // grid's row count.
        tabs.WaitForAssertion(() => Assert.Contains("Kayıt sayısı: 1", CekSenet().TextContent));
    }

    [Fact]
    public async Task J6_card_sold_bought_tab_lists_the_stocks_of_the_accounts_sales_invoice()
    {
        await using var h = await Harness.Start();
        Cariler(h, (1, "C1", "Alfa Ltd"), (2, "C2", "Beta AŞ"));
        File.WriteAllText(Path.Combine(h.DataFolder, "stok.json"), new JArray(new JObject { ["id"] = 1, ["kod"] = "STK1", ["adi"] = "Vida" }, new JObject { ["id"] = 2, ["kod"] = "STK2", ["adi"] = "Somun" }, new JObject { ["id"] = 3, ["kod"] = "STK3", ["adi"] = "Pul" }).ToString());
        // F-1 is today's invoice for account 1, with Vida ×2 and Somun ×7. F-2 belongs to account
        // 2, and F-3 is account 1's invoice from a year back. Pul appears only in F-2 and F-3.
        File.WriteAllText(Path.Combine(h.DataFolder, "fatura.json"), new JArray(
            new JObject
            {
                ["a_id"] = 1, ["a_tur"] = 11, ["a_bno"] = "F-1", ["a_cari_id"] = 1, ["a_tarih"] = DateTime.Today,
                ["faturaDetay"] = new JArray(new JObject { ["a_stok_id"] = 1, ["a_mik"] = 2, ["a_sbrmfiy"] = 10 }, new JObject { ["a_stok_id"] = 2, ["a_mik"] = 7, ["a_sbrmfiy"] = 5 })
            },
            new JObject { ["a_id"] = 2, ["a_tur"] = 11, ["a_bno"] = "F-2", ["a_cari_id"] = 2, ["a_tarih"] = DateTime.Today, ["faturaDetay"] = new JArray(new JObject { ["a_stok_id"] = 3, ["a_mik"] = 4 }) },
            new JObject { ["a_id"] = 3, ["a_tur"] = 11, ["a_bno"] = "F-3", ["a_cari_id"] = 1, ["a_tarih"] = DateTime.Today.AddYears(-1), ["faturaDetay"] = new JArray(new JObject { ["a_stok_id"] = 3, ["a_mik"] = 4 }) }).ToString());
        var tabs = await KartSekmesindeBul(h, "satilanlaralinanlar");
        // For each stock, a row must have a cell whose trimmed text is exactly its quantity, 2 for
        // Vida and 7 for Somun.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("tr"), r => r.TextContent.Contains("Vida") && r.QuerySelectorAll("td").Any(c => c.TextContent.Trim() == "2")));
        Assert.Contains(tabs.FindAll("tr"), r => r.TextContent.Contains("Somun") && r.QuerySelectorAll("td").Any(c => c.TextContent.Trim() == "7"));
        // Another account's invoice and one before the tab's dates are left out.
        Assert.DoesNotContain("Pul", tabs.Markup);
    }

    [Fact]
    public async Task J14_statement_of_the_account_shows_its_voucher_transfer_and_the_stock_lines_of_its_invoice()
    {
        await using var h = await Harness.Start();
        Cariler(h, (1, "C1", "Alfa Ltd"), (2, "C2", "Beta AŞ"));
        VoucherVeVirman(h);
        File.WriteAllText(Path.Combine(h.DataFolder, "stok.json"), new JArray(new JObject { ["id"] = 1, ["kod"] = "STK1", ["adi"] = "Vida" }).ToString());
        // One invoice line for account 1: quantity 2, unit price 10 and a_kdv 20.
        File.WriteAllText(Path.Combine(h.DataFolder, "fatura.json"), new JArray(new JObject
        {
            ["a_id"] = 1, ["a_tur"] = 11, ["a_bno"] = "F-1", ["a_cari_id"] = 1, ["a_tarih"] = DateTime.Today,
            ["faturaDetay"] = new JArray(new JObject { ["a_stok_id"] = 1, ["a_mik"] = 2, ["a_sbrmmik"] = 2, ["a_sbrmfiy"] = 10, ["a_kdv"] = 20 })
        }).ToString());
        var tabs = Ac<Client.Pages.FinansYonetimi.Cari.Raporlar.CariHesapEkstresiStokDetayli>(h);

        Sec(tabs, "cari", "Alfa Ltd");
        // The picker popup must have closed before printing, so the chosen account is in place
        // when the button is clicked.
        tabs.WaitForAssertion(() => Assert.Empty(tabs.FindAll(".tab-page-popup")));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-print").Click());

        // The statement goes out as Excel by default: the account's rows with their running balance.
        tabs.WaitForAssertion(() => Assert.Single(h.Ctx.JSInterop.Invocations["downloadFileFromBytes"]));
        var dosya = h.Ctx.JSInterop.Invocations["downloadFileFromBytes"].Single().Arguments;
        using var kitap = new ClosedXML.Excel.XLWorkbook(new MemoryStream(Convert.FromBase64String((string)dosya[1]!)));
        // The first used row, the header, is skipped, and each remaining row becomes a list of
        // cell strings. So r.Contains later compares whole cells: "150" must be a cell's entire
        // text, not part of one.
        var satirlar = kitap.Worksheet(1).RowsUsed().Skip(1).Select(r => r.Cells().Select(c => c.GetString()).ToList()).ToList();
        Assert.Equal(3, satirlar.Count);
        Assert.Contains(satirlar, r => r.Contains("Borç dekontu") && r.Contains("150"));
        Assert.Contains(satirlar, r => r.Contains("Virman") && r.Contains("40") && r.Contains("110"));
        // The invoice row's expected 24 and 134 agree with 2 × 10 = 20 plus 20 percent giving 24,
        // added to the 110 balance left after the transfer.
        Assert.Contains(satirlar, r => r.Contains("STK1") && r.Contains("Vida") && r.Contains("2") && r.Contains("24") && r.Contains("134"));

        // As PDF it opens in the report viewer with the same rows.
        await tabs.InvokeAsync(() => tabs.FindAll("label").Last(l => l.TextContent.Trim() == "ciktitipi").ParentElement!.QuerySelector("select")!.Change("1"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-print").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindComponents<Client.Pages.Rapor.RaporAc>()));
        // The data handed to the viewer through PageParameters["DataSource"] is read back. Single
        // expects one statement object, holding the same three rows in ekstre.
        var veri = (IEnumerable<QUAVINEXModels.Models.Rapor.CariHesapEkstresiStokDetayli>)tabs.FindComponent<Client.Pages.Rapor.RaporAc>().Instance.PageParameters["DataSource"];
        Assert.Equal(3, veri.Single().ekstre.Count);
    }

    [Fact]
    public async Task J6_stored_card_is_edited_and_refused_while_its_name_is_empty()
    {
        await using var h = await Harness.Start();
        Cariler(h, (1, "C1", "Alfa Ltd"));
        var tabs = Ac<CariAra>(h);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Alfa Ltd"));

        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Alfa Ltd").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Equal("Alfa Ltd", Girdi(tabs, "adi").GetAttribute("value")));
        // Emptying the name must show the "Ad boş olamaz." message and disable saving.
        await tabs.InvokeAsync(() => Girdi(tabs, "adi").Change(""));
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".invalid-feedback"), m => m.TextContent.Trim() == "Ad boş olamaz."));
        Assert.True(Buton(tabs, "la-save").HasAttribute("disabled"));

        await tabs.InvokeAsync(() => Girdi(tabs, "adi").Change("Alfa Holding"));
        tabs.WaitForAssertion(() => Assert.False(Buton(tabs, "la-save").HasAttribute("disabled")));
        // Once a name is typed again, no validation message may remain.
        Assert.Empty(tabs.FindAll(".invalid-feedback"));
        await tabs.InvokeAsync(() => Buton(tabs, "la-save").Click());

        tabs.WaitForAssertion(() => Assert.Equal("Alfa Holding", (string?)h.Stored("cari").Single()["adi"]));
        // Editing rewrites the one stored account in place: its kod "C1" is kept, and no second
        // record is added.
        Assert.Equal("C1", (string?)h.Stored("cari").Single()["kod"]);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Alfa Holding"));
    }

    [Fact]
    public async Task J6_new_card_is_saved_with_its_tabs_filled()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<CariAra>(h);
        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "adi"));
        await tabs.InvokeAsync(() => Girdi(tabs, "adi").Change("Deneme Ticaret"));

        // On the bank accounts tab, a new grid row opens an edit form whose inputs are found with
        // EditAlani.
        await tabs.InvokeAsync(() => tabs.FindAll("li.nav-item").First(a => a.TextContent.Trim() == "bankahesaplari").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dxbl-grid-command-new")));
        await tabs.InvokeAsync(() => tabs.Find(".dxbl-grid-command-new").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dxbl-grid-edit-form input")));
        await tabs.InvokeAsync(() => EditAlani(tabs, "bankaadi").Change("Ziraat"));
        await tabs.InvokeAsync(() => EditAlani(tabs, "iban").Change("TR120001000000000000000001"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-grid-edit-form-buttons button").First(b => b.TextContent.Trim() == "Kaydet").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Ziraat"));

        await tabs.InvokeAsync(() => tabs.FindAll("li.nav-item").First(a => a.TextContent.Trim() == "calisanbilgileri").Click());
        // Both the bank grid and the staff grid are in the markup by now, so the staff grid's new
        // button is the last of the two.
        tabs.WaitForAssertion(() => Assert.Equal(2, tabs.FindAll(".dxbl-grid-command-new").Count));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-grid-command-new").Last().Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dxbl-grid-edit-form input")));
        await tabs.InvokeAsync(() => EditAlani(tabs, "adi").Change("Ayşe Kaya"));
        await tabs.InvokeAsync(() => EditAlani(tabs, "gorev").Change("Muhasebe"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-grid-edit-form-buttons button").First(b => b.TextContent.Trim() == "Kaydet").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Ayşe Kaya"));

        await tabs.InvokeAsync(() => tabs.FindAll("li.nav-item").First(a => a.TextContent.Trim() == "ticaribilgiler").Click());
        // The desktop tab's input (the card's small-screen view has a "vergino" of its own).
        IElement VergiNo() => tabs.FindAll("label.form-label").Last(l => l.TextContent.Trim() == "vergino").ParentElement!.QuerySelector("input")!;
        tabs.WaitForAssertion(() => Assert.NotNull(VergiNo()));
        await tabs.InvokeAsync(() => VergiNo().Change("1234567890"));
        tabs.WaitForAssertion(() => Assert.Equal("1234567890", VergiNo().GetAttribute("value")));
        // One save writes the card together with the rows entered on its tabs. No save is made
        // between the tabs.
        await tabs.InvokeAsync(() => Buton(tabs, "la-save").Click());

        tabs.WaitForAssertion(() => Assert.Single(h.Stored("cari")));
        var kart = h.Stored("cari").Single();
        Assert.Equal("Deneme Ticaret", (string?)kart["adi"]);
        // The bank row is expected under banka_hesaplari with sira 1, as the first row of that
        // list.
        Assert.Contains(kart["banka_hesaplari"]!, b => (string?)b["banka_adi"] == "Ziraat" && (string?)b["iban"] == "TR120001000000000000000001" && (int?)b["sira"] == 1);
        Assert.Contains(kart["calisanlar"]!, c => (string?)c["adi"] == "Ayşe Kaya" && (string?)c["gorev"] == "Muhasebe");
        // The tax number typed on the commercial tab is stored in the field vn.
        Assert.Equal("1234567890", (string?)kart["vn"]);

        // Opened again from the list, the card's tabs show the stored bank account and staff.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Deneme Ticaret"));
        // The card is opened again from the list, and each tab is checked for the rows it stored.
        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Deneme Ticaret").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Equal("Deneme Ticaret", Girdi(tabs, "adi").GetAttribute("value")));
        await tabs.InvokeAsync(() => tabs.FindAll("li.nav-item").First(a => a.TextContent.Trim() == "bankahesaplari").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Ziraat"));
        await tabs.InvokeAsync(() => tabs.FindAll("li.nav-item").First(a => a.TextContent.Trim() == "calisanbilgileri").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Ayşe Kaya"));
    }

    /// <summary>
    /// Returns the input beside the first label in the grid's edit form whose trimmed text equals
    /// etiket. If that label's parent holds no input, the result is null.
    /// </summary>
    private static IElement EditAlani(IRenderedComponent<TabPageLayout> tabs, string etiket)
        => tabs.FindAll(".dxbl-grid-edit-form label").First(l => l.TextContent.Trim() == etiket).ParentElement!.QuerySelector("input")!;

    [Fact]
    public async Task J9_stored_voucher_opens_from_the_list_is_updated_and_deleted_only_on_yes()
    {
        await using var h = await Harness.Start();
        Cariler(h, (1, "C1", "Alfa Ltd"));
        VoucherVeVirman(h);
        var tabs = Ac<CariHesapIslemleri>(h);
        // The voucher list shows the account's name, which comes from the seeded cari.json, in the
        // voucher's row.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Alfa Ltd"));

        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Alfa Ltd").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Equal("150", Girdi(tabs, "tutar").GetAttribute("value")));
        // A recorded voucher keeps its amount and account; its text can be changed.
        Assert.True(Girdi(tabs, "tutar").HasAttribute("readonly"));
        // The text field is found as either an input or a textarea, whichever the popup renders.
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup label").Last(l => l.TextContent.Trim() == "aciklama").ParentElement!.QuerySelector("input, textarea")!.Change("Düzeltme"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Trim() == "kaydet").Click());
        tabs.WaitForAssertion(() => Assert.Equal("Düzeltme", (string?)h.Stored("carihesap").Single()["aciklama"]));
        Assert.Equal(150m, (decimal?)h.Stored("carihesap").Single()["mebla"]);
        Assert.Equal(1, (int?)h.Stored("carihesap").Single()["cari_id"]);

        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Alfa Ltd").Click());
        await tabs.InvokeAsync(() => Buton(tabs, "fa-trash-alt").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        await tabs.InvokeAsync(() => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Hayır")).Click());
        // The "Hayır" answer must leave the one voucher stored, checked without a wait.
        Assert.Single(h.Stored("carihesap"));

        await tabs.InvokeAsync(() => Buton(tabs, "fa-trash-alt").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        await tabs.InvokeAsync(() => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Evet")).Click());
        tabs.WaitForAssertion(() => Assert.Empty(h.Stored("carihesap")));
    }

    [Fact]
    public async Task J8_second_address_of_an_account_is_added_edited_and_deleted_only_on_yes()
    {
        await using var h = await Harness.Start();
        Cariler(h, (1, "C1", "Alfa Ltd"));
        var tabs = Ac<CariSevkAdresi>(h);
        // Each pass adds one address through the plus button and the picker, and waits for its
        // title to be stored before the next pass starts.
        foreach (var baslik in new[] { "Depo", "Mağaza" })
        {
            await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
            tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbl-popup label"), l => l.TextContent.Trim() == "adresbasligi"));
            Sec(tabs, "cari", "Alfa Ltd");
            tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbl-popup input"), i => i.GetAttribute("value")?.Contains("Alfa Ltd") == true));
            await tabs.InvokeAsync(() => Girdi(tabs, "adresbasligi").Change(baslik));
            await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Trim() == "kaydet").Click());
            tabs.WaitForAssertion(() => Assert.Contains(h.Stored("cariadres"), a => (string?)a["a_adi"] == baslik));
        }
        Assert.Equal(2, h.Stored("cariadres").Count);
        // Both addresses carry a_id 1, the id of the chosen account.
        Assert.All(h.Stored("cariadres"), a => Assert.Equal(1, (int?)a["a_id"]));
        // On this screen the list is reloaded with fa-arrows-rotate, not with fa-repeat.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-arrows-rotate").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Mağaza"));

        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Depo").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Equal("Depo", Girdi(tabs, "adresbasligi").GetAttribute("value")));
        await tabs.InvokeAsync(() => Girdi(tabs, "adresbasligi").Change("Ana Depo"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Trim() == "kaydet").Click());
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("cariadres"), a => (string?)a["a_adi"] == "Ana Depo"));
        // Editing "Depo" into "Ana Depo" must keep two addresses, so the edit updates the existing
        // record rather than adding one.
        Assert.Equal(2, h.Stored("cariadres").Count);

        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Mağaza").Click());
        await tabs.InvokeAsync(() => Buton(tabs, "fa-trash-alt").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        await tabs.InvokeAsync(() => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Hayır")).Click());
        Assert.Equal(2, h.Stored("cariadres").Count);

        await tabs.InvokeAsync(() => Buton(tabs, "fa-trash-alt").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        await tabs.InvokeAsync(() => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Evet")).Click());
        // After "Evet" only "Ana Depo" is left. The next check expects the account itself to stay
        // stored.
        tabs.WaitForAssertion(() => Assert.Equal("Ana Depo", (string?)h.Stored("cariadres").Single()["a_adi"]));
        Assert.Single(h.Stored("cari"));
    }

    [Fact]
    public async Task J8_addresses_opened_for_an_account_are_only_that_accounts()
    {
        await using var h = await Harness.Start();
        Cariler(h, (1, "C1", "Alfa Ltd"), (2, "C2", "Beta AŞ"));
        // One address is seeded for each account, with a_id naming the account it belongs to.
        File.WriteAllText(Path.Combine(h.DataFolder, "cariadres.json"), new JArray(
            new JObject { ["a_id"] = 1, ["a_sira"] = 1, ["a_adi"] = "Alfa Depo" },
            new JObject { ["a_id"] = 2, ["a_sira"] = 2, ["a_adi"] = "Beta Depo" }).ToString());
        var tabs = Ac<CariAra>(h);

        // A document opens the address list with its account, as the waybills do.
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<CariSevkAdresi>(("cariid", 2)));
        // With ("cariid", 2) passed to OpenPage, only account 2's address may be listed.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Beta Depo"));
        Assert.DoesNotContain(tabs.FindAll("td"), c => c.TextContent.Trim() == "Alfa Depo");
    }

    [Fact]
    public async Task J6_card_takes_an_account_type_from_its_groups_tab()
    {
        await using var h = await Harness.Start();
        Cariler(h, (1, "C1", "Alfa Ltd"));
        File.WriteAllText(Path.Combine(h.DataFolder, "cari_hesapturu.json"), new JArray(
            new JObject { ["id"] = 1, ["adi"] = "Bayi" }, new JObject { ["id"] = 2, ["adi"] = "Toptancı" }).ToString());
        // Opened through OpenInFrame, without the menu and the PermissionManager wait that Ac
        // does.
        var tabs = await h.OpenInFrame<CariAra>();
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Alfa Ltd"));
        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Alfa Ltd").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Equal("Alfa Ltd", Girdi(tabs, "adi").GetAttribute("value")));

        await tabs.InvokeAsync(() => tabs.FindAll("li.nav-item").First(a => a.TextContent.Trim() == "grupbilgileri").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "hesapturu"));
        // This is a local function, so each call finds the type box again after a re-render. It is
        // the parent of the last "hesapturu" label.
        IElement Kutu() => tabs.FindAll("label").Last(l => l.TextContent.Trim() == "hesapturu").ParentElement!;
        await tabs.InvokeAsync(() => Kutu().QuerySelector("button[title='Liste']")!.Click());
        tabs.WaitForAssertion(() => Assert.Contains(Kutu().QuerySelectorAll(".dropdown-menu .dropdown-item"), c => c.TextContent.Trim() == "Toptancı"));
        await tabs.InvokeAsync(() => Kutu().QuerySelectorAll(".dropdown-menu .dropdown-item").First(c => c.TextContent.Trim() == "Toptancı").Click());
        tabs.WaitForAssertion(() => Assert.Equal("Toptancı", Kutu().QuerySelector("input")!.GetAttribute("value")));
        await tabs.InvokeAsync(() => Buton(tabs, "la-save").Click());

        // The card stores the chosen type's name, "Toptancı", in htur rather than its id 2.
        tabs.WaitForAssertion(() => Assert.Equal("Toptancı", (string?)h.Stored("cari").Single()["htur"]));

        // Reopened, the tab finds the stored type by its name.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Alfa Ltd"));
        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Alfa Ltd").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Equal("Alfa Ltd", Girdi(tabs, "adi").GetAttribute("value")));
        await tabs.InvokeAsync(() => tabs.FindAll("li.nav-item").First(a => a.TextContent.Trim() == "grupbilgileri").Click());
        // When the card is opened again, the box must show "Toptancı", found from the stored name.
        tabs.WaitForAssertion(() => Assert.Equal("Toptancı", Kutu().QuerySelector("input")!.GetAttribute("value")));
    }
}
