/*
 * Drives the stock screens end to end with bUnit. Each test starts its own Harness and writes seed
 * JSON files into its data folder. It then opens a screen through TabPageLayout, acts on the
 * rendered markup, and checks two things: the records the Harness reports as stored, and what the
 * grids, toasts and inputs show. The private helpers find elements by icon class, label text, grid
 * cell text or tab title. The picker helpers open a popup list, double click a row and wait for
 * the popup to close. Every test writes its seed files before Ac opens the screen, and runs user
 * actions through InvokeAsync while WaitForAssertion polls for the asynchronous outcome.
 */
using AngleSharp.Dom;
using Bunit;
using Client.Components.General;
using Client.Components.Utilities;
using Client.Pages.Comps;
using Client.Pages.Stok;
using Client.Pages.Stok.AbonelikTanimi;
using Client.Pages.Stok.Depo;
using Client.Pages.Stok.HizmetKart;
using Client.Pages.Stok.MasrafKart;
using Client.Pages.Stok.StokKart;
using Client.Pages.Stok.StokGirisIslemleriKayit;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Client.Tests;

/// <summary>
/// Each fact starts and disposes its own Harness, and every helper is static, so the tests share no
/// state through this class.
/// </summary>
public class StockTests
{
    /// <summary>
    /// Opens the screen as the menu does; the left menu loads the user's permissions, which the
    /// footer buttons ask for.
    /// </summary>
    private static IRenderedComponent<TabPageLayout> Ac<T>(Harness h)
    {
        // Login comes before any component renders, so the menu is drawn for a signed-in user.
        h.Login();
        var menu = h.Ctx.Render<LeftMenu>();
        // The assertion is retried until the shared PermissionManager reports Initialized, and it
        // fails the test if that never happens within bUnit's wait.
        menu.WaitForAssertion(() => Assert.True(h.Get<PermissionManager>().Initialized));
        // TabPageLayout is rendered as its own root after the menu. Every helper below searches
        // its markup, which also holds the popups, toasts and message boxes the tests look for.
        var tabs = h.Ctx.Render<TabPageLayout>();
        // OpenPage runs on the renderer's dispatcher and is waited on synchronously because Ac is
        // not async. The LEFTMENUCLICK pair is the parameter handed over to open the page as a
        // menu click would.
        tabs.InvokeAsync(() => tabs.Instance.OpenPage<T>(("LEFTMENUCLICK", 123))).GetAwaiter().GetResult();
        return tabs;
    }

    /// <summary>
    /// Matches a button by the class of its inner i icon, such as fa-save or fa-plus. First takes
    /// the earliest match in the markup, so with several screens open it hits the first screen's
    /// button. It throws when no button matches, which inside WaitForAssertion just means another
    /// try.
    /// </summary>
    private static IElement Buton(IRenderedComponent<TabPageLayout> tabs, string ikon)
        => tabs.FindAll("button").First(b => b.QuerySelector("i")?.ClassList.Contains(ikon) == true);

    /// <summary>The footer button of the screen opened last (a card's mobile view draws its own buttons above it).</summary>
    private static IElement AltButon(IRenderedComponent<TabPageLayout> tabs, string ikon)
        => tabs.FindAll(".tab-page-footer button").Last(b => b.QuerySelector("i")?.ClassList.Contains(ikon) == true);

    /// <summary>
    /// Seeds STK001 Vida and STK002 Somun, whose prices later tests trace. Vida's a_afiyat 2.5
    /// yields the receipt line amount, and its a_sfiyat 4.0 shows as the value 4 in editable grids.
    /// </summary>
    private static void StokKartlari(Harness h)
    {
        // Stock cards as the stand-in stores them (the card screen comes with the shared pieces).
        File.WriteAllText(Path.Combine(h.DataFolder, "stok.json"), new JArray
        {
            new JObject { ["id"] = 1, ["kod"] = "STK001", ["adi"] = "Vida", ["a_birim"] = "ADET", ["a_afiyat"] = 2.5, ["a_sfiyat"] = 4.0, ["a_tur"] = "1", ["a_sakdvor"] = 20, ["a_alkdvor"] = 20 },
            new JObject { ["id"] = 2, ["kod"] = "STK002", ["adi"] = "Somun", ["a_birim"] = "ADET", ["a_afiyat"] = 1.0, ["a_sfiyat"] = 2.0, ["a_tur"] = "1" }
        }.ToString());
    }

    /// <summary>Picks a warehouse with the picker's list page, as a user does: the page opens as a popup and a double click sends the row back.</summary>
    private static void DepoSec(IRenderedComponent<TabPageLayout> tabs, int sira, string depo)
    {
        // sira indexes every Seç button on the screen in markup order. On the transfer slip, 0
        // feeds the exit warehouse and 1 the entry warehouse, as the stored ids in the transfer
        // test show.
        tabs.InvokeAsync(() => tabs.FindAll("button[title='Seç']")[sira].Click()).GetAwaiter().GetResult();
        // The trailing space in ".tab-page-popup " turns Hucreler's selector into ".tab-page-popup
        // tr.dxbl-grid-data-row td". The wait therefore ends only once the picker's own list holds
        // the warehouse.
        tabs.WaitForAssertion(() => Assert.Contains(depo, Hucreler(tabs, ".tab-page-popup ")));
        // The last matching cell is the popup's, since a list open in a tab may show the same text
        // earlier in the markup.
        tabs.InvokeAsync(() => SonHucre(tabs, depo).DoubleClick()).GetAwaiter().GetResult();
        // Waiting for the popup to disappear confirms that the double click handed the row back
        // before the next step reads or saves the form.
        tabs.WaitForAssertion(() => Assert.Empty(tabs.FindAll(".tab-page-popup")));
    }

    /// <summary>
    /// Picks an item for a slip line. The selector covers the line grids of both the stock slip and
    /// the warehouse transfer, so one helper serves both screens.
    /// </summary>
    private static void StokSec(IRenderedComponent<TabPageLayout> tabs, string stok)
    {
        // Last takes the Seç button of the bottom line, which on a new slip is the single line it
        // starts with.
        tabs.InvokeAsync(() => tabs.FindAll("#stokislem-satirlar button[title='Seç'], #depotransfer-satirlar button[title='Seç']").Last().Click()).GetAwaiter().GetResult();
        tabs.WaitForAssertion(() => Assert.Contains(stok, Hucreler(tabs, ".tab-page-popup ")));
        // The last matching cell is the popup's even when StokAra is also open as a tab and lists
        // the same item name earlier.
        tabs.InvokeAsync(() => SonHucre(tabs, stok).DoubleClick()).GetAwaiter().GetResult();
        tabs.WaitForAssertion(() => Assert.Empty(tabs.FindAll(".tab-page-popup")));
    }

    /// <summary>The texts of every open screen's toasts.</summary>
    private static string Uyarilar(IRenderedComponent<TabPageLayout> tabs)
        => string.Join("\n", tabs.FindAll(".quavinex-toasts").Select(t => t.TextContent));

    /// <summary>The grid cells of the screens (with ".tab-page-popup ", of the picker's popup only).</summary>
    private static List<string> Hucreler(IRenderedComponent<TabPageLayout> tabs, string yer = "")
        => tabs.FindAll(yer + "tr.dxbl-grid-data-row td").Select(td => td.TextContent.Trim()).ToList();

    /// <summary>The cell in the screen opened last (the picker's popup list comes after the tabs).</summary>
    private static IElement SonHucre(IRenderedComponent<TabPageLayout> tabs, string metin)
        => tabs.FindAll("tr.dxbl-grid-data-row td").Last(td => td.TextContent.Trim() == metin);

    /// <summary>
    /// Matches only a cell whose trimmed text equals the given text exactly, and takes the first
    /// one, so it hits the grid of the earliest screen. A partial text never matches, and LINQ
    /// throws when nothing does.
    /// </summary>
    private static IElement Hucre(IRenderedComponent<TabPageLayout> tabs, string metin)
        => tabs.FindAll("tr.dxbl-grid-data-row td").First(td => td.TextContent.Trim() == metin);

    /// <summary>
    /// Finds the last label with exactly this text and returns the first input, textarea or select
    /// inside the label's parent. Last picks the newest screen when two screens share a label, as a
    /// list and its opened card do with the code label. With no such label it throws, which
    /// WaitForAssertion treats as a retry.
    /// </summary>
    private static IElement Girdi(IRenderedComponent<TabPageLayout> tabs, string etiket)
        => tabs.FindAll("label").Last(l => l.TextContent.Trim() == etiket).ParentElement!.QuerySelector("input, textarea, select")!;

    /// <summary>
    /// Clicks the last nav link with this title, so when several open screens have tabs of the same
    /// name, the newest screen's tab is chosen.
    /// </summary>
    private static void Sekme(IRenderedComponent<TabPageLayout> tabs, string baslik)
        => tabs.FindAll(".nav-link").Last(a => a.TextContent.Trim() == baslik).Click();

    /// <summary>
    /// Seeds two units. Stock cards pick ADET, service, expense and subscription cards pick SAAT,
    /// and the unit test counts these two before adding a third.
    /// </summary>
    private static void Birimler(Harness h)
        => File.WriteAllText(Path.Combine(h.DataFolder, "stokbirim.json"), new JArray
        {
            new JObject { ["id"] = 1, ["adi"] = "ADET" },
            new JObject { ["id"] = 2, ["adi"] = "SAAT" }
        }.ToString());

    [Fact]
    public async Task J40_Stock_card_with_a_unit_and_a_price_is_stored_and_shown_in_the_list()
    {
        await using var h = await Harness.Start();
        Birimler(h);
        var tabs = Ac<Stok>(h);
        // A new card screen proposes its own code, so the test waits for a non-empty value and
        // keeps it to compare with the stored record.
        tabs.WaitForAssertion(() => Assert.False(string.IsNullOrEmpty(Girdi(tabs, "kodu").GetAttribute("value"))));
        var kod = Girdi(tabs, "kodu").GetAttribute("value");

        await tabs.InvokeAsync(() => Girdi(tabs, "adi").Change("Civata"));
        // Waits for the ADET option so the unit list has loaded before anabirim is set to it.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("option"), o => o.TextContent == "ADET"));
        await tabs.InvokeAsync(() => Girdi(tabs, "turu").Change("1"));
        await tabs.InvokeAsync(() => Girdi(tabs, "anabirim").Change("ADET"));
        // The price inputs live on the fiyatbilgisi tab, and its number inputs exist only after
        // that tab is shown.
        await tabs.InvokeAsync(() => Sekme(tabs, "fiyatbilgisi"));
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("input[type=number]")));
        // The first number input on that tab is the field the test expects in a_sfiyat, as the
        // 12.5 check below shows.
        await tabs.InvokeAsync(() => tabs.FindAll("input[type=number]")[0].Change("12.5"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        // Saving is asynchronous, so the assertion polls the stored stok records until the new
        // card appears.
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("stok"), s => (string)s["adi"] == "Civata"));
        var kart = (JObject)h.Stored("stok").First(s => (string)s["adi"] == "Civata");
        // The stored code equals the one proposed on opening, so saving keeps the offered code
        // instead of drawing another.
        Assert.Equal(kod, (string)kart["kod"]);
        Assert.Equal("ADET", (string)kart["a_birim"]);
        Assert.Equal("1", (string)kart["a_tur"]);
        Assert.Equal(12.5, (double)kart["a_sfiyat"]);

        // Opening the stock list afterwards must show the new card in its markup.
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<StokAra>());
        tabs.WaitForAssertion(() => Assert.Contains("Civata", tabs.Markup));
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<Stok>());
        tabs.WaitForAssertion(() => Assert.False(string.IsNullOrEmpty(Girdi(tabs, "kodu").GetAttribute("value"))));
        // A second new card is offered a code other than the saved one, so the next proposal takes
        // the stored card into account.
        Assert.NotEqual(kod, Girdi(tabs, "kodu").GetAttribute("value"));
    }

    [Fact]
    public async Task J40_Stock_card_without_code_is_not_saved()
    {
        await using var h = await Harness.Start();
        Birimler(h);
        var tabs = Ac<Stok>(h);
        tabs.WaitForAssertion(() => Assert.False(string.IsNullOrEmpty(Girdi(tabs, "kodu").GetAttribute("value"))));

        await tabs.InvokeAsync(() => Girdi(tabs, "adi").Change("Kodsuz"));
        // Emptying the code shows the message checked below inside the code field's wrapper and
        // disables save. No click is needed to prove that nothing is stored.
        await tabs.InvokeAsync(() => Girdi(tabs, "kodu").Change(""));

        tabs.WaitForAssertion(() => Assert.True(Buton(tabs, "fa-save").HasAttribute("disabled")));
        Assert.Contains("Kod boş olamaz.", Girdi(tabs, "kodu").ParentElement!.TextContent);
        // Save was never clicked, so storage is read once without waiting.
        Assert.DoesNotContain(h.Stored("stok"), s => (string)s["adi"] == "Kodsuz");
    }

    /// <summary>
    /// Shared body of the three save-and-list facts. TKart is the card screen and TListe its list;
    /// kodEtiketi is the card's code label; ad is the name saved last; tur is the a_tur the card
    /// must store.
    /// </summary>
    private static async Task KartKaydedilirVeListelenir<TKart, TListe>(string kodEtiketi, string ad, string tur)
    {
        await using var h = await Harness.Start();
        Birimler(h);
        var tabs = Ac<TKart>(h);
        // Two cards saved in a row: the second is offered the code after the first's.
        foreach (var adi in new[] { ad + " 2", ad })
        {
            // Only the second pass opens another card screen. The first pass fills the card that
            // Ac already opened.
            if (adi == ad) await tabs.InvokeAsync(() => tabs.Instance.OpenPage<TKart>());
            tabs.WaitForAssertion(() => Assert.False(string.IsNullOrEmpty(Girdi(tabs, kodEtiketi).GetAttribute("value"))));
            await tabs.InvokeAsync(() => Girdi(tabs, "adi").Change(adi));
            // SAAT is waited for on each pass because each card screen loads its own unit options.
            tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("option"), o => o.TextContent == "SAAT"));
            await tabs.InvokeAsync(() => Girdi(tabs, "birim").Change("SAAT"));
            await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());
            // Each save is confirmed in storage before the loop moves on, so the second card's
            // code is proposed after the first is stored.
            tabs.WaitForAssertion(() => Assert.Contains(h.Stored("stok"), s => (string)s["adi"] == adi));
        }
        // This helper writes no stok file, so positions 0 and 1 hold the two cards just saved.
        // Equal codes would mean the second proposal ignored the first save.
        Assert.NotEqual((string)h.Stored("stok")[0]["kod"], (string)h.Stored("stok")[1]["kod"]);
        var kart = (JObject)h.Stored("stok").First(s => (string)s["adi"] == ad);
        // The test never chooses a type, so a_tur comes from the card screen itself. The facts
        // below expect 5 for service, 7 for expense and 12 for subscription.
        Assert.Equal(tur, (string)kart["a_tur"]);
        Assert.Equal("SAAT", (string)kart["a_birim"]);

        // The list opened last must contain the name of the card saved last.
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<TListe>());
        tabs.WaitForAssertion(() => Assert.Contains(ad, tabs.Markup));
    }

    /// <summary>
    /// Opens a stored card from its list with a double click and answers No to its delete: the card
    /// stays stored. A new card from the list with its code emptied is refused with the reason.
    /// </summary>
    private static async Task KartSilinmezVeKodsuzKaydedilmez<TListe>(string kodEtiketi, string tur)
    {
        await using var h = await Harness.Start();
        Birimler(h);
        // One card with the given a_tur and the code K-1 is seeded. The Single checks below prove
        // that neither the refused delete nor the code-less save changes the file.
        File.WriteAllText(Path.Combine(h.DataFolder, "stok.json"), new JArray
        {
            new JObject { ["id"] = 1, ["kod"] = "K-1", ["adi"] = "Kurulum", ["a_birim"] = "SAAT", ["a_tur"] = tur, ["a_sakdvor"] = 20, ["a_alkdvor"] = 20 }
        }.ToString());
        var tabs = Ac<TListe>(h);
        tabs.WaitForAssertion(() => Assert.Contains("Kurulum", Hucreler(tabs)));

        // Double clicking the row opens the card as another screen; the assertion retries until
        // its code input holds K-1.
        await tabs.InvokeAsync(() => Hucre(tabs, "Kurulum").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Equal("K-1", Girdi(tabs, kodEtiketi).GetAttribute("value")));
        // The last trash button belongs to the card just opened, not to the list beneath it.
        await tabs.InvokeAsync(() => tabs.FindAll("button").Last(b => b.QuerySelector("i")?.ClassList.Contains("fa-trash-alt") == true).Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        // The message box's last Hayır button is clicked, and the record count is read right after
        // without a wait.
        await tabs.InvokeAsync(() => tabs.FindAll(".quavinex-messagebox button").Last(b => b.TextContent.Contains("Hayır")).Click());
        Assert.Single(h.Stored("stok"));

        // Buton takes the first plus button, the list's, which opens a new card beside the one
        // already open.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        // Two code labels, the opened card's and the new one's, show that the new card has
        // rendered. From here Girdi reads the later one.
        tabs.WaitForAssertion(() => Assert.Equal(2, tabs.FindAll("label").Count(l => l.TextContent.Trim() == kodEtiketi)));
        tabs.WaitForAssertion(() => Assert.False(string.IsNullOrEmpty(Girdi(tabs, kodEtiketi).GetAttribute("value"))));
        await tabs.InvokeAsync(() => Girdi(tabs, "adi").Change("Kodsuz"));
        await tabs.InvokeAsync(() => Girdi(tabs, kodEtiketi).Change(""));
        // The code message appears in the markup, but save is clicked anyway below, and the
        // refusal then arrives as a toast.
        tabs.WaitForAssertion(() => Assert.Contains("Kod boş olamaz.", tabs.Markup));
        // The last save button belongs to the newest card.
        await tabs.InvokeAsync(() => tabs.FindAll("button").Last(b => b.QuerySelector("i")?.ClassList.Contains("fa-save") == true).Click());
        tabs.WaitForAssertion(() => Assert.Contains("koduveyeaadibosolamaz", Uyarilar(tabs)));
        Assert.Single(h.Stored("stok"));
    }

    /// <summary>
    /// Each delete-and-refuse fact passes its list screen, the code label its card uses (kod or
    /// kodu), and the a_tur value of the seeded card.
    /// </summary>
    [Fact]
    public Task J41_Service_card_keeps_its_record_on_a_delete_answered_no_and_a_new_one_needs_a_code() => KartSilinmezVeKodsuzKaydedilmez<HizmetAra>("kod", "5");

    [Fact]
    public Task J42_Expense_card_keeps_its_record_on_a_delete_answered_no_and_a_new_one_needs_a_code() => KartSilinmezVeKodsuzKaydedilmez<MasrafAra>("kodu", "7");

    [Fact]
    public Task J43_Subscription_card_keeps_its_record_on_a_delete_answered_no_and_a_new_one_needs_a_code() => KartSilinmezVeKodsuzKaydedilmez<AbonelikTanimlari>("kod", "12");

    /// <summary>
    /// Each save fact pairs a card screen with its list, along with the a_tur value the card is
    /// expected to write on its own.
    /// </summary>
    [Fact]
    public Task J41_Service_card_is_stored_as_a_service_and_listed() => KartKaydedilirVeListelenir<Hizmet, HizmetAra>("kod", "Montaj", "5");

    [Fact]
    public Task J42_Expense_card_is_stored_as_an_expense_and_listed() => KartKaydedilirVeListelenir<Masraf, MasrafAra>("kodu", "Kargo", "7");

    [Fact]
    public Task J43_Subscription_card_is_stored_as_a_subscription_and_listed() => KartKaydedilirVeListelenir<AbonelikTanimi, AbonelikTanimlari>("kod", "Bakım Aboneliği", "12");

    [Fact]
    public async Task J42_Expense_card_without_a_unit_is_not_saved()
    {
        await using var h = await Harness.Start();
        Birimler(h);
        var tabs = Ac<Masraf>(h);
        tabs.WaitForAssertion(() => Assert.False(string.IsNullOrEmpty(Girdi(tabs, "kodu").GetAttribute("value"))));

        await tabs.InvokeAsync(() => Girdi(tabs, "adi").Change("Birimsiz"));
        // Save is clicked with no unit chosen. Nothing is stored, and the name still sits in its
        // input, so the refused card stays on screen for correction.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        // The absence check reads storage directly after the click, without polling.
        Assert.DoesNotContain(h.Stored("stok"), s => (string)s["adi"] == "Birimsiz");
        Assert.Equal("Birimsiz", Girdi(tabs, "adi").GetAttribute("value"));
    }

    [Fact]
    public async Task J41_Service_card_valid_in_sales_withholding_is_stored_with_the_sales_flag()
    {
        await using var h = await Harness.Start();
        Birimler(h);
        var tabs = Ac<Hizmet>(h);
        tabs.WaitForAssertion(() => Assert.False(string.IsNullOrEmpty(Girdi(tabs, "kod").GetAttribute("value"))));
        await tabs.InvokeAsync(() => Girdi(tabs, "adi").Change("Danışmanlık"));
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("option"), o => o.TextContent == "SAAT"));
        await tabs.InvokeAsync(() => Girdi(tabs, "birim").Change("SAAT"));

        await tabs.InvokeAsync(() => Sekme(tabs, "fiyatbilgisi"));
        // The withholding checkbox label exists only after the price tab is shown, so the wait
        // guards the Change below.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "tevkifatsatistagecerli"));
        // Change(true) ticks the box. The stored card must then carry a_tevsataktif 1 while
        // a_tevalaktif stays other than 1, so the two flags are set separately.
        await tabs.InvokeAsync(() => Girdi(tabs, "tevkifatsatistagecerli").Change(true));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("stok"), s => (string)s["adi"] == "Danışmanlık"));
        var kart = (JObject)h.Stored("stok").First(s => (string)s["adi"] == "Danışmanlık");
        Assert.Equal(1, (int?)kart["a_tevsataktif"]);
        Assert.NotEqual(1, (int?)kart["a_tevalaktif"]);
    }

    [Fact]
    public async Task J44_Stock_group_is_added_under_its_upper_groups()
    {
        await using var h = await Harness.Start();
        // Yaz writes a single record as a table file. The three seeds form a chain in which each
        // group's a_gid fields point to id 1 of the levels above it.
        void Yaz(string tablo, JObject kayit) => File.WriteAllText(Path.Combine(h.DataFolder, tablo + ".json"), new JArray { kayit }.ToString());
        Yaz("stoktur_stoktur", new JObject { ["a_id"] = 1, ["a_kod"] = "G1", ["a_adi"] = "Hırdavat", ["a_akpas"] = 1 });
        Yaz("stoktur_stoktur1", new JObject { ["a_id"] = 1, ["a_gid"] = 1, ["a_kod"] = "G11", ["a_adi"] = "Bağlantı", ["a_akpas"] = 1 });
        Yaz("stoktur_stoktur2", new JObject { ["a_id"] = 1, ["a_gid"] = 1, ["a_gid1"] = 1, ["a_kod"] = "G111", ["a_adi"] = "Vidalar", ["a_akpas"] = 1 });
        // StokGrupList sits directly under Client.Pages, so it is named in full.
        var tabs = Ac<Client.Pages.StokGrupList>(h);

        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        // The first level's options load when the form opens. Each lower select fills only after
        // its upper group is chosen, hence the waits between the Changes.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("option"), o => o.TextContent == "Hırdavat"));
        await tabs.InvokeAsync(() => Girdi(tabs, "kod").Change("G1111"));
        await tabs.InvokeAsync(() => Girdi(tabs, "adi").Change("Sunta Vidası"));
        await tabs.InvokeAsync(() => Girdi(tabs, "ustgrup").Change("1"));
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("option"), o => o.TextContent == "Bağlantı"));
        // The labels ustgrup, ustgrup 2 and ustgrup 3 are the three upper-group selects, each set
        // to id 1 of its level.
        await tabs.InvokeAsync(() => Girdi(tabs, "ustgrup 2").Change("1"));
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("option"), o => o.TextContent == "Vidalar"));
        await tabs.InvokeAsync(() => Girdi(tabs, "ustgrup 3").Change("1"));
        // This screen saves through a text button labelled kaydet rather than an icon, and the
        // last such button is taken.
        await tabs.InvokeAsync(() => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "kaydet").Click());

        // The seeds were written as stoktur_stoktur files and are read back with a slash, so a
        // slash in a Stored name pairs with an underscore in the file name.
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("stoktur/stoktur3"), g => (string)g["a_kod"] == "G1111"));
        var grup = (JObject)h.Stored("stoktur/stoktur3").First(g => (string)g["a_kod"] == "G1111");
        Assert.Equal("Sunta Vidası", (string)grup["a_adi"]);
        // The new group lands in the fourth-level table and keeps its third-level parent's id in
        // a_gid2.
        Assert.Equal(1, (int)grup["a_gid2"]);
        tabs.WaitForAssertion(() => Assert.Contains("Grup başarıyla eklendi.", Uyarilar(tabs)));
    }

    /// <summary>
    /// Seeds two slips dated today in warehouse 1 for item 1: GF-9 with tur 6 and quantity 3, and
    /// CF-3 with tur 1 and quantity 1. The receipt list expects only GF-9, the issue list only
    /// CF-3, and the analysis 3 − 1 = 2 for Vida.
    /// </summary>
    private static void Fisler(Harness h)
        => File.WriteAllText(Path.Combine(h.DataFolder, "stokislem.json"), new JArray
        {
            new JObject { ["id"] = 1, ["tur"] = 6, ["depo_id"] = 1, ["belge_no"] = "GF-9", ["tarih"] = DateTime.Today.ToString("yyyy-MM-dd"),
                ["detaylar"] = new JArray { new JObject { ["stok_id"] = 1, ["miktar"] = 3 } } },
            new JObject { ["id"] = 2, ["tur"] = 1, ["depo_id"] = 1, ["belge_no"] = "CF-3", ["tarih"] = DateTime.Today.ToString("yyyy-MM-dd"),
                ["detaylar"] = new JArray { new JObject { ["stok_id"] = 1, ["miktar"] = 1 } } }
        }.ToString());

    /// <summary>The seed's role loses one permission, as a user without it would sign in.</summary>
    private static void YetkiKaldir(Harness h, string yetki)
    {
        // Must run before Ac, which signs in and loads permissions from the roles. Only the first
        // role is edited, and ToList collects the matches before Remove, so the array is not
        // changed while it is enumerated.
        var roller = h.Stored("roller");
        ((JArray)roller[0]["yetkiler"]!).Where(y => (string)y! == yetki).ToList().ForEach(y => y.Remove());
        // The whole roles array is written back, so every other role and permission stays as it
        // was.
        File.WriteAllText(Path.Combine(h.DataFolder, "roller.json"), roller.ToString());
    }

    [Fact]
    public async Task J49_Stock_issue_list_shows_only_the_issue_slips()
    {
        await using var h = await Harness.Start();
        StokKartlari(h);
        Fisler(h);
        var tabs = Ac<StokCikisIslemleri>(h);

        // GF-9 shares the warehouse and date but is absent, so this list separates slips by tur.
        tabs.WaitForAssertion(() => Assert.Contains("CF-3", Hucreler(tabs)));
        Assert.DoesNotContain("GF-9", Hucreler(tabs));
    }

    [Fact]
    public async Task J49_A_user_without_the_edit_permission_cannot_open_an_issue_slip_from_the_mobile_list()
    {
        await using var h = await Harness.Start();
        StokKartlari(h);
        Fisler(h);
        YetkiKaldir(h, "Stok.Depo.Cikis.Duzenle");
        var tabs = Ac<StokCikisIslemleri>(h);

        // The mobile list draws each slip as a sales-card whose title holds the document number.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".sales-card .card-title"), t => t.TextContent.Contains("CF-3")));
        // Clicking the card reveals its action buttons; the wait makes sure the action-btn-sg
        // button exists before it is pressed.
        await tabs.InvokeAsync(() => tabs.Find(".sales-card").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".sales-card .action-btn-sg")));
        // ClickAsync with empty mouse arguments runs the handler and InvokeAsync awaits it, so the
        // check can follow at once.
        await tabs.InvokeAsync(() => tabs.Find(".sales-card .action-btn-sg").ClickAsync(new()));

        // Without Stok.Depo.Cikis.Duzenle the slip form, recognised by its #stokislem-belgeno
        // input, must not open.
        Assert.Empty(tabs.FindAll("#stokislem-belgeno"));
    }

    [Fact]
    public async Task J50_Stock_in_and_out_list_shows_both_kinds_of_slips()
    {
        await using var h = await Harness.Start();
        StokKartlari(h);
        Fisler(h);
        var tabs = Ac<StokGirisCikisIslemleri>(h);

        // Only the two seeded numbers are kept and sorted, so the check ignores other cells and
        // the grid's row order.
        tabs.WaitForAssertion(() => Assert.Equal(new[] { "CF-3", "GF-9" }, Hucreler(tabs).Where(x => x is "CF-3" or "GF-9").Order()));
    }

    [Fact]
    public async Task J48_Stock_receipt_list_shows_the_slips_and_opens_a_new_receipt()
    {
        await using var h = await Harness.Start();
        StokKartlari(h);
        Fisler(h);
        var tabs = Ac<StokGirisIslemleri>(h);
        tabs.WaitForAssertion(() => Assert.Contains("GF-9", Hucreler(tabs)));
        Assert.DoesNotContain("CF-3", Hucreler(tabs));

        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        // The plus button offers slip kinds. The malgirisi entry may render as an a, button, li or
        // span, so all four are searched and the last match is clicked.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("a, button, li, span"), e => e.TextContent.Trim() == "malgirisi"));
        await tabs.InvokeAsync(() => tabs.FindAll("a, button, li, span").Last(e => e.TextContent.Trim() == "malgirisi").Click());

        // The line grid #stokislem-satirlar proves the receipt form opened.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("#stokislem-satirlar")));
    }

    [Fact]
    public async Task J51_Warehouse_transfer_list_shows_the_slips_and_opens_a_new_transfer()
    {
        await using var h = await Harness.Start();
        StokKartlari(h);
        // One transfer slip, DT-7, moving 5 of item 2 from warehouse 1 to warehouse 2.
        File.WriteAllText(Path.Combine(h.DataFolder, "ambar_depotransferfisi.json"), new JArray
        {
            new JObject { ["id"] = 1, ["belge_no"] = "DT-7", ["cikis_depo_id"] = 1, ["giris_depo_id"] = 2, ["tarih"] = DateTime.Today.ToString("yyyy-MM-dd"),
                ["detaylar"] = new JArray { new JObject { ["stok_id"] = 2, ["miktar"] = 5 } } }
        }.ToString());
        var tabs = Ac<DepoTransferFisi>(h);
        tabs.WaitForAssertion(() => Assert.Contains("DT-7", Hucreler(tabs)));

        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());

        // The transfer line grid proves the plus button opened a new transfer form.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("#depotransfer-satirlar")));
    }

    [Fact]
    public async Task J51_A_user_without_the_edit_permission_cannot_open_a_transfer_slip_from_the_mobile_list()
    {
        await using var h = await Harness.Start();
        // This slip holds only an id, number and date; the card needs nothing more to show in the
        // mobile list.
        File.WriteAllText(Path.Combine(h.DataFolder, "ambar_depotransferfisi.json"),
            new JArray { new JObject { ["id"] = 1, ["belge_no"] = "DT-7", ["tarih"] = DateTime.Today.ToString("yyyy-MM-dd") } }.ToString());
        YetkiKaldir(h, "Stok.Depo.TransferFisi.Duzenle");
        var tabs = Ac<DepoTransferFisi>(h);

        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".sales-card .card-title"), t => t.TextContent.Contains("DT-7")));
        await tabs.InvokeAsync(() => tabs.Find(".sales-card").Click());
        // The green action button of a transfer card is the one tried here.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".sales-card .action-btn-dt.btn-success")));
        await tabs.InvokeAsync(() => tabs.Find(".sales-card .action-btn-dt.btn-success").ClickAsync(new()));

        // Without Stok.Depo.TransferFisi.Duzenle the transfer form, recognised by its line grid,
        // must not open.
        Assert.Empty(tabs.FindAll("#depotransfer-satirlar"));
    }

    [Fact]
    public async Task J45_Unit_is_added_and_an_empty_name_is_refused()
    {
        await using var h = await Harness.Start();
        Birimler(h);
        var tabs = Ac<BirimTanimlari>(h);
        tabs.WaitForAssertion(() => Assert.Contains("ADET", tabs.Markup));

        // birimekle opens the add form, and ekle is first pressed with the name left empty.
        await tabs.InvokeAsync(() => tabs.FindAll("button").First(b => b.TextContent.Trim() == "birimekle").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("button"), b => b.TextContent.Trim() == "ekle"));
        await tabs.InvokeAsync(() => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "ekle").Click());
        // The empty name is refused with a toast, and the unit file still holds only its two
        // seeded units.
        tabs.WaitForAssertion(() => Assert.Contains("Geçerli bir birim adı giriniz.", Uyarilar(tabs)));
        Assert.Equal(2, h.Stored("stokbirim").Count);

        // With a name filled in, the same ekle button adds KOLI to the file and to the screen.
        await tabs.InvokeAsync(() => Girdi(tabs, "adi").Change("KOLI"));
        await tabs.InvokeAsync(() => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "ekle").Click());
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("stokbirim"), b => (string)b["adi"] == "KOLI"));
        tabs.WaitForAssertion(() => Assert.Contains("KOLI", tabs.Markup));
    }

    [Fact]
    public async Task J47_Quick_price_change_writes_the_new_price_to_the_card()
    {
        await using var h = await Harness.Start();
        StokKartlari(h);
        var tabs = Ac<HizliFiyatBilgiDegisikligi>(h);
        tabs.WaitForAssertion(() => Assert.Contains("STK001", tabs.Markup));

        // Double clicking enters row edit mode, which draws inputs in the row. The one holding 4
        // is STK001's a_sfiyat of 4.0.
        await tabs.InvokeAsync(() => Hucre(tabs, "STK001").DoubleClick());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("tr input")));
        await tabs.InvokeAsync(() => tabs.FindAll("tr input").First(i => i.GetAttribute("value") == "4").Change("5.75"));
        // Opening another row for editing ends the edited one, which saves it.
        await tabs.InvokeAsync(() => Hucre(tabs, "STK002").DoubleClick());

        // 5.75 reaches storage only once the second double click has ended the first row's edit.
        tabs.WaitForAssertion(() => Assert.Equal(5.75, (double)h.Stored("stok").First(s => (string)s["kod"] == "STK001")["a_sfiyat"]!));
    }

    [Fact]
    public async Task Warehouse_card_saves_a_new_warehouse_and_lists_it()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<Depo>(h);
        // No ambar file is written here, so the list relies on Merkez Depo already being in the
        // data folder that Harness.Start prepares. The slip tests pick it too.
        tabs.WaitForAssertion(() => Assert.Contains("Merkez Depo", tabs.Markup));

        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        // #depo-kod and #depo-adi are the card's inputs. Save is the first button whose text reads
        // kaydet in any letter case.
        await tabs.InvokeAsync(() => tabs.Find("#depo-kod").Change("D02"));
        await tabs.InvokeAsync(() => tabs.Find("#depo-adi").Change("Yedek Depo"));
        await tabs.InvokeAsync(() => tabs.FindAll("button").First(b => b.TextContent.Trim().Equals("kaydet", StringComparison.OrdinalIgnoreCase)).Click());

        // Both the stored record and the refreshed list must show the new warehouse.
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("ambar"), a => (string)a["kod"] == "D02" && (string)a["adi"] == "Yedek Depo"));
        tabs.WaitForAssertion(() => Assert.Contains("Yedek Depo", tabs.Markup));
    }

    [Fact]
    public async Task Warehouse_card_refuses_a_warehouse_without_code()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<Depo>(h);
        tabs.WaitForAssertion(() => Assert.Contains("Merkez Depo", tabs.Markup));

        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("#depo-adi")));
        await tabs.InvokeAsync(() => tabs.Find("#depo-adi").Change("Kodsuz Depo"));
        await tabs.InvokeAsync(() => tabs.FindAll("button").First(b => b.TextContent.Trim().Equals("kaydet", StringComparison.OrdinalIgnoreCase)).Click());

        // A warehouse with a name but no code is refused with the kodveadibosolamaz toast, and the
        // file gains no record.
        tabs.WaitForAssertion(() => Assert.Contains("kodveadibosolamaz", Uyarilar(tabs)));
        Assert.DoesNotContain(h.Stored("ambar"), a => (string)a["adi"] == "Kodsuz Depo");
    }

    [Fact]
    public async Task J40_Stock_list_shows_the_cards_and_keeps_one_when_delete_is_answered_no()
    {
        await using var h = await Harness.Start();
        StokKartlari(h);
        var tabs = Ac<StokAra>(h);
        tabs.WaitForAssertion(() => Assert.Contains("STK002", tabs.Markup));

        // A single click selects STK002 so the delete acts on that row.
        await tabs.InvokeAsync(() => Hucre(tabs, "STK002").Click());
        await tabs.InvokeAsync(() => Buton(tabs, "fa-trash-alt").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox")));
        // The first Hayır button answers No, and STK002 must still be stored afterwards.
        await tabs.InvokeAsync(() => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Hayır")).Click());

        Assert.Contains(h.Stored("stok"), s => (string)s["kod"] == "STK002");
    }

    [Fact]
    public async Task J48_Stock_receipt_is_stored_with_its_warehouse_and_lines()
    {
        await using var h = await Harness.Start();
        StokKartlari(h);
        var tabs = Ac<StokGirisIslemleri>(h);
        // OpenPage with id 0 opens an empty slip, and tur 6 gives it the kind the receipt list
        // shows.
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<StokGirisIslemleriKayit>(("id", 0), ("tur", 6)));
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("#stokislem-satirlar")));

        await tabs.InvokeAsync(() => tabs.Find("#stokislem-belgeno").Change("GF-1"));
        // The first Seç button on the screen is taken as the slip's warehouse picker.
        DepoSec(tabs, 0, "Merkez Depo");
        StokSec(tabs, "Vida");
        // Find takes the first quantity input, which belongs to the single line.
        await tabs.InvokeAsync(() => tabs.Find(".satir-miktar").Change("10"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        tabs.WaitForAssertion(() => Assert.Single(h.Stored("stokislem")));
        var fis = (JObject)h.Stored("stokislem")[0];
        // The stored slip keeps tur 6, warehouse id 1 for Merkez Depo, and the typed document
        // number.
        Assert.Equal(6, (int)fis["tur"]);
        Assert.Equal(1, (int)fis["depo_id"]);
        Assert.Equal("GF-1", (string)fis["belge_no"]);
        var satir = (JObject)fis["detaylar"]![0]!;
        Assert.Equal(1, (int)satir["stok_id"]);
        Assert.Equal(10, (double)satir["miktar"]);
        // 25 is the quantity 10 times Vida's a_afiyat 2.5; with its a_sfiyat 4.0 it would have
        // been 40.
        Assert.Equal(25, (double)satir["tutar"]);
    }

    [Fact]
    public async Task J49_Stock_slip_without_warehouse_or_lines_is_refused_and_then_saved_with_its_line()
    {
        await using var h = await Harness.Start();
        StokKartlari(h);
        var tabs = Ac<StokGirisIslemleri>(h);
        // tur 1 opens the slip kind that the issue list shows, through the same record page.
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<StokGirisIslemleriKayit>(("id", 0), ("tur", 1)));
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("#stokislem-satirlar")));

        // With no warehouse, save is refused first with deposeciniz, and the one blank line the
        // slip starts with is still there.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());
        tabs.WaitForAssertion(() => Assert.Contains("deposeciniz", Uyarilar(tabs)));
        Assert.Single(tabs.FindAll("#stokislem-satirlar tbody tr"));

        DepoSec(tabs, 0, "Merkez Depo");
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());
        // Once a warehouse is set, the blank line becomes the next reason, stokvemiktarbosolamaz,
        // and still nothing is stored.
        tabs.WaitForAssertion(() => Assert.Contains("stokvemiktarbosolamaz", Uyarilar(tabs)));
        Assert.Empty(h.Stored("stokislem"));

        StokSec(tabs, "Vida");
        await tabs.InvokeAsync(() => tabs.Find(".satir-miktar").Change("4"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());
        tabs.WaitForAssertion(() => Assert.Single(h.Stored("stokislem")));
        // After an item and the quantity 4 are given, the slip is stored with that quantity on its
        // line.
        Assert.Equal(4, (double)h.Stored("stokislem")[0]["detaylar"]![0]!["miktar"]!);
    }

    [Fact]
    public async Task J51_Warehouse_transfer_is_stored_and_refuses_the_same_warehouse_on_both_sides()
    {
        await using var h = await Harness.Start();
        StokKartlari(h);
        // Two warehouses are seeded so the entry side can move from Merkez to Şube after the
        // refusal.
        File.WriteAllText(Path.Combine(h.DataFolder, "ambar.json"), new JArray
        {
            new JObject { ["id"] = 1, ["kod"] = "D01", ["adi"] = "Merkez Depo" },
            new JObject { ["id"] = 2, ["kod"] = "D02", ["adi"] = "Şube Depo" }
        }.ToString());
        var tabs = Ac<DepoTransferFisi>(h);
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<DepoTransferFisiKayit>(("id", 0)));
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("#depotransfer-satirlar")));
        // An empty transfer is refused for its missing warehouses while keeping its single blank
        // line.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());
        tabs.WaitForAssertion(() => Assert.Contains("deposeciniz", Uyarilar(tabs)));
        Assert.Single(tabs.FindAll("#depotransfer-satirlar tbody tr"));

        DepoSec(tabs, 0, "Merkez Depo");
        // Picking Merkez Depo on both sides sets up the same-warehouse refusal checked below.
        DepoSec(tabs, 1, "Merkez Depo");
        StokSec(tabs, "Somun");
        await tabs.InvokeAsync(() => tabs.Find(".satir-miktar").Change("3"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());
        tabs.WaitForAssertion(() => Assert.Contains("cikisvegirisdeposuayniolamaz", Uyarilar(tabs)));
        Assert.Empty(h.Stored("ambar/depotransferfisi"));

        // The second Temizle button clears the entry warehouse so its picker can take another
        // value.
        await tabs.InvokeAsync(() => tabs.FindAll("button[title='Temizle']")[1].Click());
        DepoSec(tabs, 1, "Şube Depo");
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        tabs.WaitForAssertion(() => Assert.Single(h.Stored("ambar/depotransferfisi")));
        var fis = (JObject)h.Stored("ambar/depotransferfisi")[0];
        // cikis_depo_id 1 and giris_depo_id 2 show that picker 0 fed the exit side and picker 1
        // the entry side.
        Assert.Equal(1, (int)fis["cikis_depo_id"]);
        Assert.Equal(2, (int)fis["giris_depo_id"]);
        Assert.Equal(3, (double)fis["detaylar"]![0]!["miktar"]!);
    }

    [Fact]
    public async Task J40_Stock_card_copy_from_the_list_is_stored_as_a_new_card()
    {
        await using var h = await Harness.Start();
        Birimler(h);
        StokKartlari(h);
        var tabs = Ac<StokAra>(h);
        tabs.WaitForAssertion(() => Assert.Contains("STK001", Hucreler(tabs)));

        await tabs.InvokeAsync(() => Hucre(tabs, "STK001").Click());
        // The copy button acts on the selected STK001 row and opens a card filled from it.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-copy").Click());
        tabs.WaitForAssertion(() => Assert.Equal("Vida", Girdi(tabs, "adi").GetAttribute("value")));
        await tabs.InvokeAsync(() => AltButon(tabs, "fa-save").Click());

        // The toast texts are passed as the failure message, so a refused save shows its reason in
        // the test output.
        tabs.WaitForAssertion(() => Assert.True(3 == h.Stored("stok").Count, Uyarilar(tabs)));
        var kopya = (JObject)h.Stored("stok").Last();
        // The copy receives id 3 after the seeded ids 1 and 2, while STK001 keeps its code, so a
        // new record was added rather than the old one overwritten.
        Assert.Equal(3, (int)kopya["id"]);
        Assert.Equal("Vida", (string)kopya["adi"]);
        Assert.Equal("ADET", (string)kopya["a_birim"]);
        Assert.Equal(4.0, (double)kopya["a_sfiyat"]);
        Assert.Equal("STK001", (string)h.Stored("stok").First(s => (int)s["id"] == 1)["kod"]);
        // The refreshed list shows Vida twice, once for the original and once for the copy.
        tabs.WaitForAssertion(() => Assert.Equal(2, Hucreler(tabs).Count(c => c == "Vida")));
    }

    [Fact]
    public async Task J40_Stock_list_opens_the_card_and_the_analysis_of_a_row()
    {
        await using var h = await Harness.Start();
        Birimler(h);
        StokKartlari(h);
        Fisler(h);
        var tabs = Ac<StokAra>(h);
        tabs.WaitForAssertion(() => Assert.Contains("STK002", Hucreler(tabs)));

        // Double clicking STK002 opens its card, confirmed by the name Somun in the adi input.
        await tabs.InvokeAsync(() => Hucre(tabs, "STK002").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Equal("Somun", Girdi(tabs, "adi").GetAttribute("value")));

        // The card goes on drawing as its record arrives; each click finds its element on the renderer's turn.
        await tabs.InvokeAsync(() => Sekme(tabs, "stoklistesi"));
        // STK001 is selected on the card's stoklistesi tab, and the chart-line button opens its
        // analysis.
        await tabs.InvokeAsync(() => Hucre(tabs, "STK001").Click());
        await tabs.InvokeAsync(() => Buton(tabs, "fa-chart-line").Click());
        // The analysis screen is up once the text Depo (+) appears; its full heading is checked
        // after the filter is applied.
        tabs.WaitForAssertion(() => Assert.Contains(" Depo (+)", tabs.Markup));

        // Applying the filter loads the analysis: what the slips left in each warehouse.
        await tabs.InvokeAsync(() => tabs.FindAll("button.btn-primary").Last(b => b.TextContent.Trim() == "Uygula").Click());
        // Vida took in 3 on GF-9 and gave out 1 on CF-3, both in warehouse 1. One warehouse
        // therefore shows a positive balance and a heading shows 2.00.
        tabs.WaitForAssertion(() => Assert.Contains("1 Depo (+)", tabs.Markup));
        Assert.Contains("2.00", tabs.FindAll("h3").Select(e => e.TextContent.Trim()));
        Assert.Contains("Merkez Depo", Hucreler(tabs));
    }

    [Fact]
    public async Task J52_Inventory_between_two_dates_shows_the_quantities_of_the_slips_in_the_range()
    {
        await using var h = await Harness.Start();
        StokKartlari(h);
        var bugun = DateTime.Today.ToString("yyyy-MM-dd");
        // Three slips: today GF-1 takes in Vida 10 and Somun 4, and CF-1 takes out Vida 3. GF-0,
        // dated 2020, adds Somun 100 outside the range.
        File.WriteAllText(Path.Combine(h.DataFolder, "stokislem.json"), new JArray
        {
            new JObject { ["id"] = 1, ["tur"] = 6, ["depo_id"] = 1, ["belge_no"] = "GF-1", ["tarih"] = bugun,
                ["detaylar"] = new JArray { new JObject { ["stok_id"] = 1, ["miktar"] = 10 }, new JObject { ["stok_id"] = 2, ["miktar"] = 4 } } },
            new JObject { ["id"] = 2, ["tur"] = 1, ["depo_id"] = 1, ["belge_no"] = "CF-1", ["tarih"] = bugun,
                ["detaylar"] = new JArray { new JObject { ["stok_id"] = 1, ["miktar"] = 3 } } },
            new JObject { ["id"] = 3, ["tur"] = 6, ["depo_id"] = 1, ["belge_no"] = "GF-0", ["tarih"] = "2020-01-15",
                ["detaylar"] = new JArray { new JObject { ["stok_id"] = 2, ["miktar"] = 100 } } }
        }.ToString());
        var tabs = Ac<Client.Pages.Stok.Raporlar.StokEnvanterIkiTarihArasi>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("input[type=date]")));

        // The range runs from seven days ago to today, which holds only today's two slips.
        await tabs.InvokeAsync(() => Girdi(tabs, "baslangictarihi").Change(DateTime.Today.AddDays(-7).ToString("yyyy-MM-dd")));
        await tabs.InvokeAsync(() => Girdi(tabs, "bitistarihi").Change(bugun));
        // With ciktitipi set to 2, the report comes back as a file the test reads as an Excel
        // workbook.
        await tabs.InvokeAsync(() => Girdi(tabs, "ciktitipi").Change("2"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-print").Click());

        // The Excel output goes to the browser as a download; its rows are the report's rows.
        tabs.WaitForAssertion(() => Assert.Contains(h.Ctx.JSInterop.Invocations, i => i.Identifier == "downloadFileFromBytes"));
        // The second argument of the JavaScript call is taken as the file's content in base64.
        var dosya = h.Ctx.JSInterop.Invocations.Last(i => i.Identifier == "downloadFileFromBytes").Arguments[1] as string;
        using var kitap = new ClosedXML.Excel.XLWorkbook(new MemoryStream(Convert.FromBase64String(dosya!)));
        // Each used row becomes its cells joined by |, so |7| matches a whole cell of 7 and not a
        // digit inside a longer number.
        var satirlar = kitap.Worksheet(1).RowsUsed().Select(r => string.Join("|", r.Cells().Select(c => c.GetString()))).ToList();
        // Vida nets 10 − 3 = 7 and Somun 4; had GF-0 been counted, Somun would read 104.
        Assert.Contains(satirlar, r => r.Contains("Vida") && r.Contains("|7|"));
        Assert.Contains(satirlar, r => r.Contains("Somun") && r.Contains("|4|"));
        Assert.DoesNotContain(satirlar, r => r.Contains("104"));
    }

    [Fact]
    public async Task J52_Inventory_refuses_an_end_date_before_the_start()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<Client.Pages.Stok.Raporlar.StokEnvanterIkiTarihArasi>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("input[type=date]")));

        await tabs.InvokeAsync(() => Girdi(tabs, "baslangictarihi").Change(DateTime.Today.ToString("yyyy-MM-dd")));
        // An end date one day before the start is refused with a toast, and no file is handed to
        // the browser.
        await tabs.InvokeAsync(() => Girdi(tabs, "bitistarihi").Change(DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd")));
        await tabs.InvokeAsync(() => Girdi(tabs, "ciktitipi").Change("2"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-print").Click());

        tabs.WaitForAssertion(() => Assert.Contains("bitistarihibaslangictarihindenonceolamaz", Uyarilar(tabs)));
        Assert.DoesNotContain(h.Ctx.JSInterop.Invocations, i => i.Identifier == "downloadFileFromBytes");
    }

    [Fact]
    public async Task J46_Price_list_with_an_item_price_is_stored_and_listed()
    {
        await using var h = await Harness.Start();
        StokKartlari(h);
        var tabs = Ac<FiyatListeKayitlari>(h);
        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        // The new-row command of the item grid appears once the new list form is open.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dxbl-grid-command-new")));

        await tabs.InvokeAsync(() => Girdi(tabs, "fiyatlistekodu").Change("FL1"));
        await tabs.InvokeAsync(() => Girdi(tabs, "fiyatlisteadi").Change("Bayi Fiyatları"));
        await tabs.InvokeAsync(() => Girdi(tabs, "tumcarihesapkartlarinikullan").Change(true));
        // The grid's new-row command adds a price line, whose Seç button opens the item picker.
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-grid-command-new").Last().Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("tr button[title='Seç']")));
        await tabs.InvokeAsync(() => tabs.FindAll("tr button[title='Seç']").First().Click());
        tabs.WaitForAssertion(() => Assert.Contains("Vida", Hucreler(tabs, ".tab-page-popup ")));
        await tabs.InvokeAsync(() => SonHucre(tabs, "Vida").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Empty(tabs.FindAll(".tab-page-popup")));
        // Picking Vida fills the line's price with 4 from its a_sfiyat, which the test then
        // overwrites with 3.6.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("tr input"), i => i.GetAttribute("value") == "4"));
        await tabs.InvokeAsync(() => tabs.FindAll("tr input").First(i => i.GetAttribute("value") == "4").Change("3.6"));
        // The row's Kaydet commits the line before the footer save stores the whole list.
        await tabs.InvokeAsync(() => tabs.FindAll("tr a, tr button").Last(a => a.TextContent.Trim() == "Kaydet").Click());
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        tabs.WaitForAssertion(() => Assert.True(h.Stored("fiyatlistesi").Count == 1, Uyarilar(tabs)));
        var liste = (JObject)h.Stored("fiyatlistesi")[0];
        // A list is stored as one record holding a StokFiyatMaster header and a StokFiyatDetay
        // array of item lines.
        Assert.Equal("FL1", (string)liste["StokFiyatMaster"]!["fiyat_liste_kodu"]);
        Assert.Equal("Bayi Fiyatları", (string)liste["StokFiyatMaster"]!["fiyat_liste_adi"]);
        var satir = (JObject)liste["StokFiyatDetay"]![0]!;
        Assert.Equal(1, (int)satir["StokId"]);
        Assert.Equal(3.6, (double)satir["BrSatFiyat"]);
        tabs.WaitForAssertion(() => Assert.Contains("FL1", Hucreler(tabs)));
    }

    private static void FiyatListesi(Harness h)
        => File.WriteAllText(Path.Combine(h.DataFolder, "fiyatlistesi.json"), new JArray
        {
            new JObject
            {
                // One stored list, FL1, valid from today to a month later, with one line pricing
                // STK001 Vida at 3.6. The copy, all-accounts, delete and permission tests start
                // from it.
                ["id"] = 1,
                ["StokFiyatMaster"] = new JObject { ["id"] = 1, ["fiyat_liste_kodu"] = "FL1", ["fiyat_liste_adi"] = "Bayi Fiyatları", ["sube_id"] = 1, ["durum"] = 1,
                    ["acik_kapali"] = "A", ["kdv_DH"] = "D", ["baslangic_tarih"] = DateTime.Today.ToString("yyyy-MM-dd"), ["bitis_tarih"] = DateTime.Today.AddMonths(1).ToString("yyyy-MM-dd") },
                ["StokFiyatDetay"] = new JArray { new JObject { ["id"] = 1, ["sira"] = 1, ["StokId"] = 1, ["StokKodu"] = "STK001", ["StokAdi"] = "Vida", ["Birim"] = "ADET", ["BrSatFiyat"] = 3.6 } }
            }
        }.ToString());

    [Fact]
    public async Task J46_Price_list_copy_is_stored_as_a_new_list_with_its_prices()
    {
        await using var h = await Harness.Start();
        StokKartlari(h);
        FiyatListesi(h);
        var tabs = Ac<FiyatListeKayitlari>(h);
        tabs.WaitForAssertion(() => Assert.Contains("FL1", Hucreler(tabs)));

        await tabs.InvokeAsync(() => Hucre(tabs, "FL1").Click());
        await tabs.InvokeAsync(() => Buton(tabs, "fa-copy").Click());
        // The copied name only has to end with the original, so the screen may put text in front
        // of it.
        tabs.WaitForAssertion(() => Assert.EndsWith("Bayi Fiyatları", Girdi(tabs, "fiyatlisteadi").GetAttribute("value")));
        tabs.WaitForAssertion(() => Assert.Contains("STK001", Hucreler(tabs)));
        // The copy is given the code FL2 before saving.
        await tabs.InvokeAsync(() => Girdi(tabs, "fiyatlistekodu").Change("FL2"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        tabs.WaitForAssertion(() => Assert.True(h.Stored("fiyatlistesi").Count == 2, Uyarilar(tabs)));
        var kopya = (JObject)h.Stored("fiyatlistesi").Last();
        // The copy's header receives id 2 and keeps the 3.6 line, while the original record still
        // holds FL1.
        Assert.Equal(2, (int)kopya["StokFiyatMaster"]!["id"]!);
        Assert.Equal("FL2", (string)kopya["StokFiyatMaster"]!["fiyat_liste_kodu"]);
        Assert.Equal(3.6, (double)kopya["StokFiyatDetay"]![0]!["BrSatFiyat"]!);
        Assert.Equal("FL1", (string)h.Stored("fiyatlistesi")[0]["StokFiyatMaster"]!["fiyat_liste_kodu"]);
        tabs.WaitForAssertion(() => Assert.Contains("FL2", Hucreler(tabs)));
    }

    [Fact]
    public async Task J46_Price_list_for_all_accounts_is_stored_for_all_accounts()
    {
        await using var h = await Harness.Start();
        StokKartlari(h);
        FiyatListesi(h);
        var tabs = Ac<FiyatListeKayitlari>(h);
        tabs.WaitForAssertion(() => Assert.Contains("FL1", Hucreler(tabs)));

        await tabs.InvokeAsync(() => Hucre(tabs, "FL1").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Contains("STK001", Hucreler(tabs)));
        // Ticking tumcarihesapkartlarinikullan on the opened FL1 and saving must leave cari_id 0
        // in its header.
        await tabs.InvokeAsync(() => Girdi(tabs, "tumcarihesapkartlarinikullan").Change(true));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        tabs.WaitForAssertion(() => Assert.Equal(0, (int?)h.Stored("fiyatlistesi")[0]["StokFiyatMaster"]!["cari_id"]));
    }

    [Fact]
    public async Task J46_Price_list_without_items_is_refused_and_a_delete_answered_no_keeps_the_list()
    {
        await using var h = await Harness.Start();
        FiyatListesi(h);
        var tabs = Ac<FiyatListeKayitlari>(h);
        tabs.WaitForAssertion(() => Assert.Contains("FL1", Hucreler(tabs)));

        await tabs.InvokeAsync(() => Hucre(tabs, "FL1").Click());
        await tabs.InvokeAsync(() => Buton(tabs, "fa-trash-alt").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox")));
        // Hayır keeps the list, checked at once by the single stored record.
        await tabs.InvokeAsync(() => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Hayır")).Click());
        Assert.Single(h.Stored("fiyatlistesi"));

        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dxbl-grid-command-new")));
        await tabs.InvokeAsync(() => Girdi(tabs, "fiyatlistekodu").Change("FL9"));
        // A new list with a code but no item lines is refused with fiyatlistesibosolamaz, and
        // storage still holds one list.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());
        tabs.WaitForAssertion(() => Assert.Contains("fiyatlistesibosolamaz", Uyarilar(tabs)));
        Assert.Single(h.Stored("fiyatlistesi"));
    }

    [Fact]
    public async Task J46_Price_list_deleted_on_yes_leaves_the_grid_that_lists_none()
    {
        await using var h = await Harness.Start();
        FiyatListesi(h);
        var tabs = Ac<FiyatListeKayitlari>(h);
        tabs.WaitForAssertion(() => Assert.Contains("FL1", Hucreler(tabs)));

        await tabs.InvokeAsync(() => Hucre(tabs, "FL1").Click());
        await tabs.InvokeAsync(() => Buton(tabs, "fa-trash-alt").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox")));
        // Evet answers Yes. The file ends up empty, and FL1 leaves the grid.
        await tabs.InvokeAsync(() => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Evet")).Click());

        tabs.WaitForAssertion(() => Assert.Empty(h.Stored("fiyatlistesi")));
        tabs.WaitForAssertion(() => Assert.DoesNotContain("FL1", Hucreler(tabs)));
    }

    [Fact]
    public async Task J46_A_user_without_the_edit_permission_cannot_open_a_price_list_from_the_mobile_list()
    {
        await using var h = await Harness.Start();
        FiyatListesi(h);
        YetkiKaldir(h, "Stok.Stok.FiyatListesi.Duzenle");
        var tabs = Ac<FiyatListeKayitlari>(h);

        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".sales-card"), c => c.TextContent.Contains("FL1")));
        // Without Stok.Stok.FiyatListesi.Duzenle the card's success button does not open the form,
        // so no fiyatlisteadi label appears.
        await tabs.InvokeAsync(() => tabs.Find(".sales-card .btn-light-success").Click());

        Assert.DoesNotContain(tabs.FindAll("label"), l => l.TextContent.Trim() == "fiyatlisteadi");
    }

    [Fact]
    public async Task J42_Expense_card_copy_from_the_list_is_stored_as_a_new_card()
    {
        await using var h = await Harness.Start();
        Birimler(h);
        // One expense card, M-1, with a_tur 7; the copy must keep that type under a new id.
        File.WriteAllText(Path.Combine(h.DataFolder, "stok.json"), new JArray
        {
            new JObject { ["id"] = 1, ["kod"] = "M-1", ["adi"] = "Kargo", ["a_birim"] = "ADET", ["a_tur"] = "7", ["a_sakdvor"] = 20, ["a_alkdvor"] = 20 }
        }.ToString());
        var tabs = Ac<MasrafAra>(h);
        tabs.WaitForAssertion(() => Assert.Contains("Kargo", Hucreler(tabs)));

        await tabs.InvokeAsync(() => Hucre(tabs, "Kargo").Click());
        await tabs.InvokeAsync(() => Buton(tabs, "fa-copy").Click());
        tabs.WaitForAssertion(() => Assert.Equal("Kargo", Girdi(tabs, "adi").GetAttribute("value")));
        await tabs.InvokeAsync(() => AltButon(tabs, "fa-save").Click());

        tabs.WaitForAssertion(() => Assert.True(h.Stored("stok").Count == 2, Uyarilar(tabs)));
        var kopya = (JObject)h.Stored("stok").Last();
        // The copy receives id 2 after the seeded id 1, while the original keeps its code M-1.
        Assert.Equal(2, (int)kopya["id"]);
        Assert.Equal("Kargo", (string)kopya["adi"]);
        Assert.Equal("7", (string)kopya["a_tur"]);
        Assert.Equal("M-1", (string)h.Stored("stok")[0]["kod"]);
    }

    [Fact]
    public async Task J40_Item_list_open_as_a_tab_still_hands_the_item_picked_in_a_slip_back_to_the_slip()
    {
        await using var h = await Harness.Start();
        StokKartlari(h);
        var tabs = Ac<StokAra>(h);
        tabs.WaitForAssertion(() => Assert.Contains("Somun", Hucreler(tabs)));
        // StokAra is already open as a tab when the slip opens, so its item picker shares the
        // screen with that tab.
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<StokGirisIslemleriKayit>(("id", 0), ("tur", 6)));
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("#stokislem-satirlar")));

        StokSec(tabs, "Somun");

        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("#stokislem-satirlar input"), i => i.GetAttribute("value") == "Somun"));
        Assert.Empty(tabs.FindAll(".tab-page-popup"));
        // Somun lands in the slip's line, no popup is left, and two tab titles show that the pick
        // opened no third screen.
        Assert.Equal(2, tabs.FindAll(".tab-page-title").Count);
    }

    [Fact]
    public async Task J40_Stock_card_takes_its_brand_from_the_brand_list()
    {
        await using var h = await Harness.Start();
        Birimler(h);
        File.WriteAllText(Path.Combine(h.DataFolder, "stok_marka.json"), new JArray { new JObject { ["id"] = 1, ["adi"] = "Bosch" }, new JObject { ["id"] = 2, ["adi"] = "Makita" } }.ToString());
        var tabs = Ac<Stok>(h);
        tabs.WaitForAssertion(() => Assert.False(string.IsNullOrEmpty(Girdi(tabs, "kodu").GetAttribute("value"))));
        await tabs.InvokeAsync(() => Girdi(tabs, "adi").Change("Matkap"));
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("option"), o => o.TextContent == "ADET"));
        await tabs.InvokeAsync(() => Girdi(tabs, "turu").Change("1"));
        await tabs.InvokeAsync(() => Girdi(tabs, "anabirim").Change("ADET"));

        await tabs.InvokeAsync(() => Sekme(tabs, "detaylar"));
        tabs.WaitForAssertion(() => Assert.NotNull(Girdi(tabs, "marka")));
        // The brand picker is the Seç button beside the marka input on the detaylar tab.
        await tabs.InvokeAsync(() => Girdi(tabs, "marka").ParentElement!.QuerySelector("button[title='Seç']")!.Click());
        tabs.WaitForAssertion(() => Assert.Contains("Makita", Hucreler(tabs, ".tab-page-popup ")));
        await tabs.InvokeAsync(() => SonHucre(tabs, "Makita").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Equal("Makita", Girdi(tabs, "marka").GetAttribute("value")));
        await tabs.InvokeAsync(() => AltButon(tabs, "fa-save").Click());

        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("stok"), s => (string)s["adi"] == "Matkap"));
        var kart = (JObject)h.Stored("stok").First(s => (string)s["adi"] == "Matkap");
        // The card stores both the picked row's id, 2 for Makita, and its name.
        Assert.Equal(2, (int)kart["marka_id"]);
        Assert.Equal("Makita", (string)kart["a_marka"]);
    }

    [Fact]
    public async Task J50_In_and_out_list_opens_a_slip_with_its_lines()
    {
        await using var h = await Harness.Start();
        StokKartlari(h);
        Fisler(h);
        // The program's frame joins the item picker of the slip's lines to the stock list, so a
        // stored line shows its item.
        h.Login();
        // MainLayout is rendered instead of calling Ac, and the test waits for its permissions
        // itself.
        var cerceve = h.Ctx.Render<Client.Shared.MainLayout>();
        cerceve.WaitForAssertion(() => Assert.True(h.Get<PermissionManager>().Initialized));
        // The TabPageLayout inside the frame is used for every later search.
        var tabs = cerceve.FindComponent<TabPageLayout>();
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<StokGirisCikisIslemleri>(("LEFTMENUCLICK", 123)));
        tabs.WaitForAssertion(() => Assert.Contains("CF-3", Hucreler(tabs)));

        // Double clicking CF-3 opens the slip with its number, its line's item and its quantity.
        await tabs.InvokeAsync(() => Hucre(tabs, "CF-3").DoubleClick());

        tabs.WaitForAssertion(() => Assert.Equal("CF-3", tabs.Find("#stokislem-belgeno").GetAttribute("value")));
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("#stokislem-satirlar input"), i => i.GetAttribute("value") == "Vida"));
        // The line's quantity input shows 1, CF-3's stored miktar.
        Assert.Contains(tabs.FindAll(".satir-miktar"), i => i.GetAttribute("value") == "1");
    }

    [Fact]
    public async Task J40_Stock_card_takes_its_group_on_the_groups_tab()
    {
        await using var h = await Harness.Start();
        Birimler(h);
        // Two groups are seeded so the card's group select has a choice beyond the first one.
        File.WriteAllText(Path.Combine(h.DataFolder, "stokgrup.json"), new JArray
        {
            new JObject { ["id"] = 1, ["kod"] = "G1", ["adi"] = "Hırdavat", ["sira"] = 1 },
            new JObject { ["id"] = 2, ["kod"] = "G2", ["adi"] = "Elektrik", ["sira"] = 1 }
        }.ToString());
        var tabs = Ac<Stok>(h);
        tabs.WaitForAssertion(() => Assert.False(string.IsNullOrEmpty(Girdi(tabs, "kodu").GetAttribute("value"))));
        await tabs.InvokeAsync(() => Girdi(tabs, "adi").Change("Priz"));
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("option"), o => o.TextContent == "ADET"));
        await tabs.InvokeAsync(() => Girdi(tabs, "turu").Change("1"));
        await tabs.InvokeAsync(() => Girdi(tabs, "anabirim").Change("ADET"));

        await tabs.InvokeAsync(() => Sekme(tabs, "gruplar"));
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("option"), o => o.TextContent == "Elektrik"));
        // The value 2 is Elektrik's id, yet the stored card keeps the group's name in a_grup1.
        await tabs.InvokeAsync(() => Girdi(tabs, "grup 1").Change("2"));
        await tabs.InvokeAsync(() => AltButon(tabs, "fa-save").Click());

        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("stok"), s => (string)s["adi"] == "Priz"));
        Assert.Equal("Elektrik", (string)h.Stored("stok").First(s => (string)s["adi"] == "Priz")["a_grup1"]);
    }
}
