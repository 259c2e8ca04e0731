/*
 * Drives the purchasing screens (requests, quotes, quote statuses, orders, waybills and invoices)
 * through their rendered markup with bUnit, then checks the records that h.Stored returns for each
 * table. Each test starts a Harness, writes seed JSON files into its data folder, opens a screen
 * through Ac or CerceveIleAc, and acts on it with helpers that find elements by icon class, label
 * text or grid cell text. Clicks, changes and double clicks run inside InvokeAsync on the
 * renderer, and a step that redraws is followed by a WaitForAssertion before the next lookup,
 * because elements found earlier may have been replaced. Many helpers take the last match in
 * document order, so a popup or a later page wins over the grid or list drawn before it. Totals
 * are checked both as formatted text on screen and as numbers in storage.
 */
using AngleSharp.Dom;
using Bunit;
using Client.Components.General;
using Client.Components.Utilities;
using Client.Pages.Comps;
using Client.Pages.SatinAlma.Siparis;
using Client.Pages.SatinAlma.Talep;
using Client.Pages.SatinAlma.Teklifler;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Client.Tests;

/// <summary>
/// Holds no fields: each test builds its own harness with await using, seeds it, and disposes it
/// when the test ends, so tests share nothing through this class.
/// </summary>
public class PurchasingTests
{
    /// <summary>Opens the screen as the menu does, after the left menu has loaded the permissions.</summary>
    private static IRenderedComponent<TabPageLayout> Ac<T>(Harness h)
    {
        // Logged in before the menu renders, so the permissions the menu loads are there to wait
        // for.
        h.Login();
        // The menu is rendered only to get the shared PermissionManager initialised; its markup is
        // never queried afterwards.
        var menu = h.Ctx.Render<LeftMenu>();
        // Without this wait the page could open before permissions exist; WaitForAssertion retries
        // on each render until Initialized is true or the wait times out.
        menu.WaitForAssertion(() => Assert.True(h.Get<PermissionManager>().Initialized));
        // The layout is a render of its own, apart from the menu, so the returned component is the
        // only place the other helpers search.
        var tabs = h.Ctx.Render<TabPageLayout>();
        // OpenPage runs on the renderer's dispatcher and is blocked on synchronously, so the page
        // is open before Ac returns; the tuple goes to the page as it stands.
        tabs.InvokeAsync(() => tabs.Instance.OpenPage<T>(("LEFTMENUCLICK", 123))).GetAwaiter().GetResult();
        return tabs;
    }

    /// <summary>
    /// Last button in document order whose i element has the icon class; QuerySelector can return
    /// null, so the == true check skips buttons without an icon instead of throwing. Last throws
    /// InvalidOperationException when no button matches.
    /// </summary>
    private static IElement Buton(IRenderedComponent<TabPageLayout> tabs, string ikon)
        => tabs.FindAll("button").Last(b => b.QuerySelector("i")?.ClassList.Contains(ikon) == true);

    /// <summary>
    /// Joins every toast's text with newlines, so a Contains check on a message key passes if any
    /// toast shown holds it; with no toasts the result is an empty string.
    /// </summary>
    private static string Uyarilar(IRenderedComponent<TabPageLayout> tabs)
        => string.Join("\n", tabs.FindAll(".quavinex-toasts").Select(t => t.TextContent));

    /// <summary>
    /// Trimmed text of every data cell of every grid in the layout, document grid and popup picker
    /// alike; tests use it with Contains, so which grid holds a value is not checked.
    /// </summary>
    private static List<string> Hucreler(IRenderedComponent<TabPageLayout> tabs)
        => tabs.FindAll("tr.dxbl-grid-data-row td").Select(td => td.TextContent.Trim()).ToList();

    /// <summary>
    /// Matches the whole trimmed text, not a substring, and takes the last such cell, so a grid
    /// drawn later, such as a picker, is the one hit; throws when no cell matches.
    /// </summary>
    private static IElement SonHucre(IRenderedComponent<TabPageLayout> tabs, string metin)
        => tabs.FindAll("tr.dxbl-grid-data-row td").Last(td => td.TextContent.Trim() == metin);

    /// <summary>
    /// Takes the last label with exactly this text and the first input, textarea or select inside
    /// that label's parent. The ! operators don't catch a missing field: the null shows later as a
    /// NullReferenceException where the result is used.
    /// </summary>
    private static IElement Girdi(IRenderedComponent<TabPageLayout> tabs, string etiket)
        => tabs.FindAll("label").Last(l => l.TextContent.Trim() == etiket).ParentElement!.QuerySelector("input, textarea, select")!;

    /// <summary>
    /// Replaces stok.json with two cards, ids 1 and 2. The tests' totals rest on these prices:
    /// quote and invoice lines take a_afiyat (2.5 and 4.0), while request, order and waybill lines
    /// take Vida's a_sfiyat 4, as the worked totals in those tests show.
    /// </summary>
    private static void StokKartlari(Harness h)
        => File.WriteAllText(Path.Combine(h.DataFolder, "stok.json"), new JArray
        {
            new JObject { ["id"] = 1, ["kod"] = "STK001", ["adi"] = "Vida", ["a_birim"] = "ADET", ["a_afiyat"] = 2.5, ["a_sfiyat"] = 4.0, ["a_sakdvor"] = 20, ["a_alkdvor"] = 20, ["a_tur"] = "1", ["a_akpas"] = "1" },
            new JObject { ["id"] = 2, ["kod"] = "STK002", ["adi"] = "Somun", ["a_birim"] = "ADET", ["a_afiyat"] = 4.0, ["a_sfiyat"] = 6.0, ["a_sakdvor"] = 20, ["a_alkdvor"] = 20, ["a_tur"] = "1", ["a_akpas"] = "1" },
        }.ToString());

    /// <summary>Adds a line with the grid's plus, picks the stock in the picker's popup list and ends the line's editing.</summary>
    private static void SatirEkle(IRenderedComponent<TabPageLayout> tabs, string stokKod, string stokAdi, string? miktar = null, string? birim = null)
    {
        // The grid's new-line command can be drawn either as a link holding an fa-plus icon or as
        // a dxbl-grid-command-new link, so the wait accepts both before anything is clicked.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("th a i.fa-plus, th a.dxbl-grid-command-new")));
        // Prefers the last dxbl-grid-command-new link and falls back to the last header link
        // holding fa-plus; both lookups run inside the click's dispatch.
        Tikla(tabs, () => tabs.FindAll("th a.dxbl-grid-command-new").LastOrDefault() ?? tabs.FindAll("th a:has(i.fa-plus)").Last());
        // The edit row exists only after the new-line click has rendered; its picker button is
        // matched by its literal title.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("tr.dxbl-grid-edit-row button[title='Seç']")));
        Tikla(tabs, () => tabs.Find("tr.dxbl-grid-edit-row button[title='Seç']"));
        // The picker's list has loaded once the stock code shows among the cells.
        tabs.WaitForAssertion(() => Assert.Contains(stokKod, Hucreler(tabs)));
        // SonHucre takes the last cell with the code, which is the picker's row rather than an
        // earlier line of the document grid; the double click picks it.
        tabs.InvokeAsync(() => SonHucre(tabs, stokKod).DoubleClick()).GetAwaiter().GetResult();
        // The name can land as text of the edit row or as the value of one of its inputs, so both
        // are joined before the check; this waits until the picked card has filled the line.
        tabs.WaitForAssertion(() => Assert.Contains(stokAdi, tabs.Find("tr.dxbl-grid-edit-row").TextContent
            + string.Join(" ", tabs.FindAll("tr.dxbl-grid-edit-row input").Select(i => i.GetAttribute("value")))));
        // The first number input of the edit row is taken as the quantity. With no quantity given,
        // the line keeps what the pick filled in, which the J35 test without one expects to be a
        // single piece.
        if (miktar != null)
            tabs.InvokeAsync(() => tabs.FindAll("tr.dxbl-grid-edit-row input[type=number]").First().Change(miktar)).GetAwaiter().GetResult();
        // The unit box shows the card's main unit until another of the stock's units is typed in.
        if (birim != null)
            tabs.InvokeAsync(() => tabs.FindAll("tr.dxbl-grid-edit-row input").First(i => i.GetAttribute("value") == "ADET").Change(birim)).GetAwaiter().GetResult();
        // Kaydet here only ends the line's editing in the grid; the document itself is saved by
        // the tests through the fa-save button.
        Tikla(tabs, () => tabs.FindAll("tr.dxbl-grid-edit-row a").First(a => a.TextContent == "Kaydet"));
    }

    /// <summary>The value beside a caption of the document's totals panel.</summary>
    private static string Toplam(IRenderedComponent<TabPageLayout> tabs, string baslik)
        => tabs.FindAll("span").Last(s => s.TextContent.Trim() == baslik).NextElementSibling!.TextContent.Trim();

    /// <summary>The cells of the document grid's line that shows the text.</summary>
    private static List<string> SatirHucreleri(IRenderedComponent<TabPageLayout> tabs, string metin)
        => tabs.FindAll("tr.dxbl-grid-data-row").Last(tr => tr.TextContent.Contains(metin)).QuerySelectorAll("td").Select(td => td.TextContent.Trim()).ToList();

    /// <summary>Finds and clicks in one step on the renderer, so a redraw in between can't take the handler away.</summary>
    private static void Tikla(IRenderedComponent<TabPageLayout> tabs, Func<IElement> bul)
        => tabs.InvokeAsync(() => bul().Click()).GetAwaiter().GetResult();

    /// <summary>Selects the list row that shows the text (a click selects it).</summary>
    private static void Sec(IRenderedComponent<TabPageLayout> tabs, string metin)
        => tabs.WaitForAssertion(() =>
        {
            // Clicks only while no row is selected, so a retry after the click has landed doesn't
            // move the selection; if a different row is already selected, no click is made and the
            // assertion fails until the wait gives up.
            if (tabs.FindAll("tr.dxbl-grid-selected-row").Count == 0)
                tabs.InvokeAsync(() => SonHucre(tabs, metin).Click()).GetAwaiter().GetResult();
            // Find throws while no row is selected, which makes WaitForAssertion try again after
            // the next render.
            Assert.Contains(metin, tabs.Find("tr.dxbl-grid-selected-row").TextContent);
        });

    /// <summary>
    /// Answers the open message box: waits for its buttons, clicks the first whose text contains
    /// the answer, then waits until the box is gone, so the next lookup can't hit the buttons of a
    /// closing box.
    /// </summary>
    private static void Soru(IRenderedComponent<TabPageLayout> tabs, string cevap)
    {
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        tabs.InvokeAsync(() => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains(cevap)).Click()).GetAwaiter().GetResult();
        tabs.WaitForAssertion(() => Assert.Empty(tabs.FindAll(".quavinex-messagebox button")));
    }

    /// <summary>The list's delete asked for the row: No keeps the record, Yes deletes it.</summary>
    private static async Task SilinirSadeceEvetle(Harness h, IRenderedComponent<TabPageLayout> tabs, string tablo, string satir)
    {
        // Runs the delete twice against the same record: the refusal first, then the acceptance,
        // so one call covers both answers.
        foreach (var cevap in new[] { "Hayır", "Evet" })
        {
            // Selection is redone on each pass; since Sec clicks only when nothing is selected, a
            // row still selected after the refusal is just checked. With null no row is chosen,
            // and the delete acts on what the screen has open.
            if (satir != null)
                Sec(tabs, satir);
            await tabs.InvokeAsync(() => Buton(tabs, "fa-trash-alt").Click());
            Soru(tabs, cevap);
            // After the refusal exactly one record must remain, so each caller has seeded or saved
            // just one record of that table beforehand.
            if (cevap == "Hayır")
                Assert.Single(h.Stored(tablo));
        }
        // The accepted delete is checked through storage: the wait ends when h.Stored returns no
        // records for the table.
        tabs.WaitForAssertion(() => Assert.Empty(h.Stored(tablo)));
    }

    /// <summary>A stored document as its entry screen sends it: the header under its name and at the top, the lines in their array.</summary>
    private static void Belge(Harness h, string tablo, string baslikAdi, string satirAdi, JObject baslik, JObject satir)
    {
        // The clone puts the header's fields at the record's top level; the header object itself
        // is then nested under its own name, so the record holds the header twice.
        var kayit = (JObject)baslik.DeepClone();
        kayit[baslikAdi] = baslik;
        kayit[satirAdi] = new JArray { satir };
        // Writes a one-record array to the table's file, replacing anything there. Example:
        // Belge(h, "talep", "talepBaslik", "talepSatir", header, line) gives [{ ...header fields,
        // talepBaslik: header, talepSatir: [line] }].
        File.WriteAllText(Path.Combine(h.DataFolder, tablo + ".json"), new JArray { kayit }.ToString());
    }

    // The program's frame (MainLayout) joins the select boxes to their endpoints: screens that pick an account open in it.
    // The frame may draw its tab layout anew (after a save), so the tests find it again through the frame.
    private static async Task<(IRenderedComponent<Client.Shared.MainLayout>, IRenderedComponent<TabPageLayout>)> CerceveIleAc<T>(Harness h)
    {
        h.Login();
        // Renders the whole frame rather than a bare layout, so the layout under test is the
        // frame's own child.
        var cerceve = h.Ctx.Render<Client.Shared.MainLayout>();
        // Same wait as in Ac: the page must not open before the permission manager is initialised.
        cerceve.WaitForAssertion(() => Assert.True(h.Get<PermissionManager>().Initialized));
        var tabs = cerceve.FindComponent<TabPageLayout>();
        // Awaited here, where Ac blocks on the result, since this helper is async.
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<T>(("LEFTMENUCLICK", 123)));
        // Returns both: the frame for waits that must outlast a redrawn layout, the layout for
        // finding elements now.
        return (cerceve, tabs);
    }

    /// <summary>Picks a row in a labelled select box's drop-down list.</summary>
    private static void KutudanSec(IRenderedComponent<TabPageLayout> tabs, string etiket, string satir)
    {
        // Opens the drop-down with the Liste button beside the exact label; the last label wins
        // when two screens show the same caption.
        Tikla(tabs, () => tabs.FindAll("label").Last(l => l.TextContent.Trim() == etiket).ParentElement!.QuerySelector("button[title='Liste']")!);
        // Waits for the list's cells to be drawn; matching is on the whole trimmed cell text.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dropdown-menu td"), c => c.TextContent.Trim() == satir));
        Tikla(tabs, () => tabs.FindAll(".dropdown-menu td").Last(c => c.TextContent.Trim() == satir));
        // Waits for the drop-down to close, which shows the pick was taken before the caller reads
        // the form or opens another box.
        tabs.WaitForAssertion(() => Assert.Empty(tabs.FindAll(".dropdown-menu td")));
    }

    /// <summary>
    /// One quote status with id 1, the value the seeded quotes store in a_durum.
    /// </summary>
    private static void TeklifDurumlari(Harness h)
        => File.WriteAllText(Path.Combine(h.DataFolder, "teklifdurum.json"), "[{\"id\":1,\"kod\":\"01\",\"adi\":\"Bekliyor\"}]");

    /// <summary>
    /// One account, id 1, which the tests pick by its name and then expect stored as a_cari_id 1.
    /// </summary>
    private static void Cariler(Harness h)
        => File.WriteAllText(Path.Combine(h.DataFolder, "cari.json"), "[{\"id\":1,\"kod\":\"C001\",\"adi\":\"Tedarikçi A.Ş.\"}]");

    /// <summary>
    /// A whole round of a purchase request: new entry, one line, save, list, reopen, close and
    /// delete, checking the stored record along the way.
    /// </summary>
    [Fact]
    public async Task J34_purchase_request_is_saved_with_its_line_listed_reopened_and_deleted()
    {
        await using var h = await Harness.Start();
        // Stock cards are written before the screen opens so the line picker can list STK001.
        StokKartlari(h);
        var tabs = Ac<TalepList>(h);
        // The list's toolbar has drawn once its new-record button exists.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("button i.fa-plus")));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        SatirEkle(tabs, "STK001", "Vida");
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        // The save is checked through storage, not the screen: exactly one request must be stored.
        tabs.WaitForAssertion(() => Assert.Single(h.Stored("talep")));
        var talep = (JObject)h.Stored("talep")[0];
        // The request's stored type; the approved request seeded in the J35 test carries the same
        // value.
        Assert.Equal(130, (int)talep["a_tur"]);
        // One Vida at its card price 4 plus 20% VAT: 4 × 1.2 = 4.8.
        Assert.Equal(4.8, (double)talep["a_tuttop"]);
        var satir = (JObject)talep["talepSatir"]![0]!;
        // sid holds the stock's id: STK001 is card 1.
        Assert.Equal(1, (int)satir["sid"]);
        // No quantity was typed, so the line holds one piece, at the card's price 4.
        Assert.Equal(1, (double)satir["sbrmmik"]);
        Assert.Equal(4, (double)satir["sbrmfiy"]);

        // Saving closes the entry and brings the list back, reloaded.
        tabs.WaitForAssertion(() => Assert.Contains((string)talep["a_bno"], Hucreler(tabs)));
        // The list shows the total with two decimals: 4.8 appears as 4.80.
        Assert.Contains("4.80", Hucreler(tabs));

        // A double click on the last cell holding the document number reopens the request.
        await tabs.InvokeAsync(() => SonHucre(tabs, (string)talep["a_bno"]).DoubleClick());
        tabs.WaitForAssertion(() => Assert.Contains("Vida", Hucreler(tabs)));
        // Closing the entry asks a question, answered Evet, and the list comes back for the
        // delete.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-times").Click());
        Soru(tabs, "Evet");

        await SilinirSadeceEvetle(h, tabs, "talep", (string)talep["a_bno"]);
    }

    /// <summary>
    /// A request with no lines must not be stored: saving shows the warning key as a toast and
    /// storage stays empty.
    /// </summary>
    [Fact]
    public async Task J34_request_without_lines_is_refused()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<TalepList>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("button i.fa-plus")));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        // The save button is waited for on its own, because the entry is drawn after the
        // new-record click.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("button i.fa-save")));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        tabs.WaitForAssertion(() => Assert.Contains("satirlariolmayanbelgeeklenemez", Uyarilar(tabs)));
        Assert.Empty(h.Stored("talep"));
    }

    /// <summary>
    /// A quote made from a stored, approved request (a_kesin 1) through the request's quote action.
    /// </summary>
    [Fact]
    public async Task J35_quote_is_made_from_an_approved_request_with_its_lines()
    {
        await using var h = await Harness.Start();
        StokKartlari(h);
        Cariler(h);
        TeklifDurumlari(h);
        // Seeds the request with one line of 10 Vida at 4; its a_tuttop of 48 is 10 × 4 × 1.2.
        Belge(h, "talep", "talepBaslik", "talepSatir",
            new JObject { ["a_id"] = 1, ["a_tur"] = 130, ["a_kod"] = "TLP001", ["a_bno"] = "TLP-1", ["a_tarih"] = DateTime.Today, ["a_kesin"] = 1, ["a_ambar_id"] = 1, ["a_sube_id"] = 1, ["a_tuttop"] = 48.0 },
            new JObject { ["a_id"] = 1, ["a_tur"] = 130, ["sira"] = 1, ["sirano"] = 1, ["sid"] = 1, ["skod"] = "STK001", ["sadi"] = "Vida", ["sbrm"] = "ADET", ["sabirim"] = "ADET", ["sbrmcarp"] = 1,
                ["smik"] = 10, ["sbrmmik"] = 10, ["sfiyat"] = 4, ["sbrmfiy"] = 4, ["skdvo"] = 20 });
        // Opened through the frame because the quote action picks a supplier.
        var (_, tabs) = await CerceveIleAc<TalepList>(h);
        tabs.WaitForAssertion(() => Assert.Contains("TLP-1", Hucreler(tabs)));
        tabs.InvokeAsync(() => SonHucre(tabs, "TLP-1").DoubleClick()).GetAwaiter().GetResult();
        tabs.WaitForAssertion(() => Assert.Contains("Vida", Hucreler(tabs)));

        // The approved request offers "teklifolustur": the quote's type (received), supplier and number.
        tabs.WaitForAssertion(() => Assert.False(Buton(tabs, "fa-file").HasAttribute("disabled")));
        Tikla(tabs, () => Buton(tabs, "fa-file"));
        // Supplier and document number are filled in the dialog the button opens, then
        // belgeolustur is clicked and confirmed with Evet.
        KutudanSec(tabs, "cari", "Tedarikçi A.Ş.");
        tabs.InvokeAsync(() => Girdi(tabs, "belgeno").Change("TKL-9")).GetAwaiter().GetResult();
        Tikla(tabs, () => tabs.FindAll("button").First(b => b.TextContent.Trim() == "belgeolustur"));
        Soru(tabs, "Evet");

        tabs.WaitForAssertion(() => Assert.Single(h.Stored("teklif")));
        var teklif = (JObject)h.Stored("teklif")[0];
        // The same type as the quotes seeded in the other J35 tests, so the created document is a
        // received quote.
        Assert.Equal(38, (int)teklif["a_tur"]);
        Assert.Equal(1, (int)teklif["a_cari_id"]);
        Assert.Equal("TKL-9", (string)teklif["a_bno"]);
        // The quote opens with the request's line.
        tabs.WaitForAssertion(() => Assert.Equal("TKL-9", Girdi(tabs, "belgeno").GetAttribute("value")));
        tabs.WaitForAssertion(() => Assert.Contains("Vida", Hucreler(tabs)));
    }

    /// <summary>
    /// Quote statuses: added with a generated code, listed, changed in place and deleted.
    /// </summary>
    [Fact]
    public async Task J36_quote_status_is_added_listed_changed_and_deleted()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<TeklifDurum>(h);
        // The screen fills the code field itself; the name is typed only after that.
        tabs.WaitForAssertion(() => Assert.False(string.IsNullOrEmpty(Girdi(tabs, "kodu").GetAttribute("value"))));
        await tabs.InvokeAsync(() => Girdi(tabs, "adi").Change("Bekliyor"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        tabs.WaitForAssertion(() => Assert.Single(h.Stored("teklifdurum")));
        var durum = (JObject)h.Stored("teklifdurum")[0];
        Assert.Equal("Bekliyor", (string)durum["adi"]);

        // The list is opened through the layout without the menu's tuple.
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<TeklifDurumList>());
        tabs.WaitForAssertion(() => Assert.Contains("Bekliyor", Hucreler(tabs)));
        await tabs.InvokeAsync(() => SonHucre(tabs, "Bekliyor").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Equal("Bekliyor", Girdi(tabs, "adi").GetAttribute("value")));
        await tabs.InvokeAsync(() => Girdi(tabs, "adi").Change("Onaylandı"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());
        // Still index 0: the edit updated the record; the delete helper's single-record check
        // below also shows no second record was added.
        tabs.WaitForAssertion(() => Assert.Equal("Onaylandı", (string)h.Stored("teklifdurum")[0]["adi"]));

        // No row is selected: null makes the delete act on the status the screen has open.
        await SilinirSadeceEvetle(h, tabs, "teklifdurum", null);
    }

    /// <summary>
    /// A seeded received quote shows in the list with its supplier's name, matched from a_cari_id 1
    /// against cari.json.
    /// </summary>
    [Fact]
    public async Task J35_received_quote_is_listed_opened_and_deleted()
    {
        await using var h = await Harness.Start();
        StokKartlari(h);
        Cariler(h);
        TeklifDurumlari(h);
        Belge(h, "teklif", "teklifBaslik", "teklifDetay",
            new JObject { ["a_id"] = 1, ["a_tur"] = 38, ["a_kod"] = "AT0001", ["a_bno"] = "TKL-7", ["a_tarih"] = DateTime.Today, ["a_cari_id"] = 1, ["a_tuttop"] = 120.0, ["a_durum"] = 1 },
            new JObject { ["a_id"] = 1, ["a_stok_id"] = 1, ["sid"] = 1, ["skod"] = "STK001", ["sadi"] = "Vida", ["sbrmmik"] = 10, ["sbrmfiy"] = 10 });
        var tabs = Ac<AlinanTeklifler>(h);
        tabs.WaitForAssertion(() => Assert.Contains("TKL-7", Hucreler(tabs)));
        Assert.Contains("Tedarikçi A.Ş.", Hucreler(tabs));

        await tabs.InvokeAsync(() => SonHucre(tabs, "TKL-7").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Equal("TKL-7", Girdi(tabs, "belgeno").GetAttribute("value")));
        // Unlike the request and the order, closing the quote asks no question before the delete.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-times").Click());

        await SilinirSadeceEvetle(h, tabs, "teklif", "TKL-7");
    }

    /// <summary>
    /// A new quote with two lines; worked total: 3 × 2.5 + 2 × 4.0 = 15.5, plus 20% VAT = 18.60.
    /// </summary>
    [Fact]
    public async Task J35_new_quote_is_saved_with_its_two_lines_and_total()
    {
        await using var h = await Harness.Start();
        StokKartlari(h);
        Cariler(h);
        TeklifDurumlari(h);
        var (cerceve, tabs) = await CerceveIleAc<AlinanTeklifler>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("button i.fa-plus")));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        // The screen fills islemno with a generated code; it is read now so the stored a_kod can
        // be compared after the save.
        tabs.WaitForAssertion(() => Assert.False(string.IsNullOrEmpty(Girdi(tabs, "islemno").GetAttribute("value"))));
        var kod = Girdi(tabs, "islemno").GetAttribute("value");
        SatirEkle(tabs, "STK001", "Vida", "3");
        SatirEkle(tabs, "STK002", "Somun", "2");
        // The supplier is picked after the lines, so the total check runs against the finished
        // form.
        KutudanSec(tabs, "cari", "Tedarikçi A.Ş.");
        tabs.WaitForAssertion(() => Assert.Equal("18.60", Toplam(tabs, "geneltoplam")));
        // SatirHucreleri finds the row by its code and checks the name sits in that same row, not
        // just somewhere in the grid.
        Assert.Contains("Somun", SatirHucreleri(tabs, "STK002"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        // Waited on the frame because the save may replace the layout that tabs points to.
        cerceve.WaitForAssertion(() => Assert.Single(h.Stored("teklif")));
        var teklif = (JObject)h.Stored("teklif")[0];
        Assert.Equal(kod, (string)teklif["a_kod"]);
        // Compared to two decimal places, since the total is a floating-point product.
        Assert.Equal(18.6, (double)teklif["a_tuttop"]!, 2);
        // Found again: the layout held before the save may no longer be the one drawn.
        tabs = cerceve.FindComponent<TabPageLayout>();
        // fa-repeat reloads the list, which must then show the saved total as 18.60.
        Tikla(tabs, () => Buton(tabs, "fa-repeat"));
        tabs.WaitForAssertion(() => Assert.Contains("18.60", Hucreler(tabs)));
        var satir = (JObject)teklif["teklifDetay"]![0]!;
        // The first stored line is Vida, card 1, which was added first.
        Assert.Equal(1, (int)satir["a_stok_id"]!);
        // The quantity and price the line was given go with the save.
        Assert.Equal(3, (double)satir["a_miktar"]!);
        // Its price is card 1's a_afiyat 2.5, not the sale price 4.
        Assert.Equal(2.5, (double)satir["a_fiyat"]!);
    }

    /// <summary>
    /// A line picked with no quantity typed counts as one piece in the total.
    /// </summary>
    [Fact]
    public async Task J35_quote_line_picked_before_its_quantity_is_typed_takes_one()
    {
        await using var h = await Harness.Start();
        StokKartlari(h);
        TeklifDurumlari(h);
        var (_, tabs) = await CerceveIleAc<AlinanTeklifler>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("button i.fa-plus")));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.False(string.IsNullOrEmpty(Girdi(tabs, "islemno").GetAttribute("value"))));
        // No quantity argument, so 1 × 2.5 × 1.2 = 3.00 is the total checked below.
        SatirEkle(tabs, "STK001", "Vida");

        // One screw at 2.50 with 20% VAT.
        tabs.WaitForAssertion(() => Assert.Equal("3.00", Toplam(tabs, "geneltoplam")));
    }

    /// <summary>
    /// Two stocks ticked at once in the picker of the first line both become lines and both count
    /// in the total.
    /// </summary>
    [Fact]
    public async Task J35_quote_lines_of_two_stocks_picked_at_once_on_its_first_line_are_both_in_the_total()
    {
        await using var h = await Harness.Start();
        StokKartlari(h);
        TeklifDurumlari(h);
        var (_, tabs) = await CerceveIleAc<AlinanTeklifler>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("button i.fa-plus")));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        // The same steps as SatirEkle up to the picker, which is driven by hand here because two
        // rows are ticked instead of one being double-clicked.
        Tikla(tabs, () => tabs.FindAll("th a.dxbl-grid-command-new").Last());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("tr.dxbl-grid-edit-row button[title='Seç']")));
        Tikla(tabs, () => tabs.Find("tr.dxbl-grid-edit-row button[title='Seç']"));
        // STK002 among the cells shows the picker's list, holding both cards, has been drawn.
        tabs.WaitForAssertion(() => Assert.Contains("STK002", Hucreler(tabs)));
        // Each stock's row is found by a substring of its text, and its checkbox is changed to
        // true.
        foreach (var stok in new[] { "STK001", "STK002" })
            tabs.InvokeAsync(() => tabs.FindAll("tr.dxbl-grid-data-row").Last(r => r.TextContent.Contains(stok)).QuerySelector("input[type=checkbox]")!.Change(true)).GetAwaiter().GetResult();
        // fa-check confirms the ticked rows; the popup must be gone before the edit row's Kaydet
        // is looked up.
        Tikla(tabs, () => Buton(tabs, "fa-check"));
        tabs.WaitForAssertion(() => Assert.Empty(tabs.FindAll(".tab-page-popup")));
        // Ends the line's editing; (2.5 + 4.0) × 1.2 = 7.80 is the total checked below.
        Tikla(tabs, () => tabs.FindAll("tr.dxbl-grid-edit-row a").First(a => a.TextContent == "Kaydet"));

        // One screw at 2.50 and one nut at 4.00, with 20% VAT.
        tabs.WaitForAssertion(() => Assert.Equal("7.80", Toplam(tabs, "geneltoplam")));
    }

    /// <summary>
    /// Copying from the list: the copy screen takes the source's lines and saves a second quote,
    /// leaving the source as record one.
    /// </summary>
    [Fact]
    public async Task J35_quote_copied_from_the_list_takes_its_lines_and_is_stored_as_a_new_quote()
    {
        await using var h = await Harness.Start();
        StokKartlari(h);
        Cariler(h);
        TeklifDurumlari(h);
        // One source quote TKL-7 with a line of 10 of stock 1 at 10 under teklifDetay.
        Belge(h, "teklif", "teklifBaslik", "teklifDetay",
            new JObject { ["a_id"] = 1, ["a_tur"] = 38, ["a_kod"] = "AT0001", ["a_bno"] = "TKL-7", ["a_tarih"] = DateTime.Today, ["a_cari_id"] = 1, ["a_tuttop"] = 120.0, ["a_durum"] = 1 },
            new JObject { ["a_id"] = 1, ["a_tur"] = 38, ["a_stok_id"] = 1, ["a_miktar"] = 10, ["a_fiyat"] = 10, ["a_kdv"] = 20 });
        var (cerceve, tabs) = await CerceveIleAc<AlinanTeklifler>(h);
        tabs.WaitForAssertion(() => Assert.Contains("TKL-7", Hucreler(tabs)));

        // The row is selected first, since fa-copy acts on the selection.
        Sec(tabs, "TKL-7");
        Tikla(tabs, () => Buton(tabs, "fa-copy"));
        // fa-copy opens a context menu; its item names the kind of document to copy into.
        Tikla(tabs, () => tabs.FindAll(".dxbl-context-menu li").Last(li => li.TextContent.Trim() == "satinalmateklifialinan"));
        // The copy screen's component must exist before its grid is read, so the Vida cell found
        // belongs to it.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindComponents<AlinanTekliflerKopyala>()));
        tabs.WaitForAssertion(() => Assert.Contains("Vida", Hucreler(tabs)));
        Tikla(tabs, () => Buton(tabs, "fa-save"));

        cerceve.WaitForAssertion(() => Assert.Equal(2, h.Stored("teklif").Count));
        var yeni = (JObject)h.Stored("teklif")[1];
        // The new record takes the next id after the seeded 1.
        Assert.Equal(2, (int)yeni["a_id"]);
        Assert.Equal(38, (int)yeni["a_tur"]);
        // The copy's number is the source's with 1- in front; the invoice and waybill copies below
        // have the same form.
        Assert.Equal("1-TKL-7", (string)yeni["a_bno"]);
        var satir = (JObject)yeni["teklifDetay"]![0]!;
        Assert.Equal(1, (int)satir["a_stok_id"]!);
        Assert.Equal(10, (double)satir["a_miktar"]!);
        Assert.Equal(10, (double)satir["a_fiyat"]!);
    }

    [Fact]
    public async Task J35_new_quote_without_lines_is_refused()
    {
        await using var h = await Harness.Start();
        TeklifDurumlari(h);
        var tabs = Ac<AlinanTeklifler>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("button i.fa-plus")));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.False(string.IsNullOrEmpty(Girdi(tabs, "islemno").GetAttribute("value"))));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        tabs.WaitForAssertion(() => Assert.Contains("satirlariolmayanbelgeeklenemez", Uyarilar(tabs)));
        Assert.Empty(h.Stored("teklif"));
    }

    /// <summary>The stocks, the accounts and a stored purchase order SIP-3 of the supplier (20 screws at 10).</summary>
    private static void KayitliSiparis(Harness h)
    {
        StokKartlari(h);
        Cariler(h);
        // Order lines use StokId, Miktar and Fiyat; a_tuttop 240 is 20 × 10 = 200 with a fifth
        // added, the amount the cash test pays.
        Belge(h, "siparis", "siparisBaslik", "siparisDetay",
            new JObject { ["a_id"] = 1, ["a_tur"] = 34, ["a_kod"] = "VS0001", ["a_bno"] = "SIP-3", ["a_tarih"] = DateTime.Today, ["a_cari_id"] = 1, ["a_tuttop"] = 240.0 },
            new JObject { ["a_id"] = 1, ["StokId"] = 1, ["StokKodu"] = "STK001", ["StokAdi"] = "Vida", ["Miktar"] = 20, ["Fiyat"] = 10 });
    }

    /// <summary>
    /// A stored order shows in its list with the supplier's name, opens, closes and is deleted.
    /// </summary>
    [Fact]
    public async Task J37_order_is_listed_opened_and_deleted()
    {
        await using var h = await Harness.Start();
        KayitliSiparis(h);
        var tabs = Ac<VerilenSiparisler>(h);
        tabs.WaitForAssertion(() => Assert.Contains("SIP-3", Hucreler(tabs)));
        Assert.Contains("Tedarikçi A.Ş.", Hucreler(tabs));

        await tabs.InvokeAsync(() => SonHucre(tabs, "SIP-3").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Equal("SIP-3", Girdi(tabs, "belgeno").GetAttribute("value")));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-times").Click());
        // Closing the order asks a question, answered Evet, before the list comes back.
        Soru(tabs, "Evet");

        await SilinirSadeceEvetle(h, tabs, "siparis", "SIP-3");
    }

    /// <summary>
    /// An order paid in cash must produce a voucher on the user's cash box 2.
    /// </summary>
    [Fact]
    public async Task J37_order_paid_in_cash_is_a_voucher_of_the_users_cash_box_not_of_the_bank_account()
    {
        await using var h = await Harness.Start();
        // The user's bank account is 1 and cash box 2.
        var kullanicilar = h.Stored("kullanicilar");
        kullanicilar[0]["userFrm"]!["KasaId"] = 2;
        File.WriteAllText(Path.Combine(h.DataFolder, "kullanicilar.json"), kullanicilar.ToString());
        // Cash box 2 is written so the voucher has a box to name.
        File.WriteAllText(Path.Combine(h.DataFolder, "kasa.json"), "[{\"id\":2,\"kod\":\"K02\",\"adi\":\"Şube Kasa\"}]");
        KayitliSiparis(h);
        var tabs = Ac<VerilenSiparisler>(h);
        tabs.WaitForAssertion(() => Assert.Contains("SIP-3", Hucreler(tabs)));
        await tabs.InvokeAsync(() => SonHucre(tabs, "SIP-3").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Equal("SIP-3", Girdi(tabs, "belgeno").GetAttribute("value")));

        // The closing opens on a bank transfer; switched to a cash payment, it is paid from the user's cash box.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-angle-up").Click());
        // Picks tahsilatislemleri from the details menu; the last li with that text is taken,
        // since other lists also hold li items.
        Tikla(tabs, () => tabs.FindAll("li").Last(li => li.TextContent.Trim() == "tahsilatislemleri"));
        // The payment grid has drawn once its evrakturu column shows.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("th, td"), e => e.TextContent.Trim() == "evrakturu"));
        // The last link holding an fa-plus icon adds a payment, whose form shows the tutar label.
        Tikla(tabs, () => tabs.FindAll("a").Last(a => a.QuerySelector("i.fa-plus") != null));
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "tutar"));
        // The document kind 30 and the order's full 240 are typed in before confirming.
        await tabs.InvokeAsync(() => Girdi(tabs, "belgeturu").Change("30"));
        await tabs.InvokeAsync(() => Girdi(tabs, "tutar").Change("240"));
        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "onayla"));

        tabs.WaitForAssertion(() => Assert.NotEmpty(h.Stored("faturakapat")));
        var kapama = (JObject)h.Stored("faturakapat")[0];
        // evrak_tur keeps the kind typed in, and referans_id names cash box 2, not bank account 1.
        Assert.Equal((30, 2), ((int)kapama["evrak_tur"]!, (int)kapama["referans_id"]!));
        // Single: exactly one cash box movement is stored, on box 2.
        Assert.Equal(2, (int)h.Stored("kasa/kasaislem").Single()["kasa_id"]!);
    }

    /// <summary>
    /// An open order takes a line from the same supplier's quote through the details menu.
    /// </summary>
    [Fact]
    public async Task J37_order_takes_the_lines_of_the_suppliers_quote()
    {
        await using var h = await Harness.Start();
        StokKartlari(h);
        Cariler(h);
        TeklifDurumlari(h);
        // The order is written with an empty satirlar array and without Belge's nesting, so the
        // quote's line is the only one it can get.
        File.WriteAllText(Path.Combine(h.DataFolder, "siparis.json"), new JArray
        {
            new JObject { ["a_id"] = 1, ["a_tur"] = 34, ["a_kod"] = "VS0001", ["a_bno"] = "SIP-5", ["a_tarih"] = DateTime.Today, ["a_cari_id"] = 1, ["a_ambar_id"] = 1, ["a_sube_id"] = 1, ["satirlar"] = new JArray() }
        }.ToString());
        // A quote of the same supplier with one open line under detaylar: 10 Vida at 2.5.
        File.WriteAllText(Path.Combine(h.DataFolder, "teklif.json"), new JArray
        {
            new JObject { ["a_id"] = 1, ["a_tur"] = 38, ["a_kod"] = "AT0001", ["a_bno"] = "TKL-3", ["a_tarih"] = DateTime.Today, ["a_cari_id"] = 1, ["detaylar"] = new JArray
            {
                new JObject { ["sira"] = 1, ["sirano"] = 1, ["sid"] = 1, ["skod"] = "STK001", ["sadi"] = "Vida", ["sbrm"] = "ADET", ["sabirim"] = "ADET", ["sbrmcarp"] = 1,
                    ["smik"] = 10, ["sbrmmik"] = 10, ["sfiyat"] = 2.5, ["sbrmfiy"] = 2.5, ["skdvo"] = 20 }
            } }
        }.ToString());
        var tabs = Ac<VerilenSiparisler>(h);
        tabs.WaitForAssertion(() => Assert.Contains("SIP-5", Hucreler(tabs)));
        tabs.InvokeAsync(() => SonHucre(tabs, "SIP-5").DoubleClick()).GetAwaiter().GetResult();
        tabs.WaitForAssertion(() => Assert.Equal("SIP-5", Girdi(tabs, "belgeno").GetAttribute("value")));

        // Details menu -> "teklifaktar": the supplier's open quote lines; the chosen one goes to the order.
        Tikla(tabs, () => Buton(tabs, "fa-angle-up"));
        // The menu item is waited for by its text before it is clicked.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("li.dxbl-menu-item"), m => m.TextContent.Trim() == "teklifaktar"));
        Tikla(tabs, () => tabs.FindAll("li.dxbl-menu-item").First(m => m.TextContent.Trim() == "teklifaktar"));
        tabs.WaitForAssertion(() => Assert.Contains("Vida", Hucreler(tabs)));
        // Ticks the quote line's row.
        tabs.InvokeAsync(() => tabs.FindAll("tr.dxbl-grid-data-row").Last(r => r.TextContent.Contains("Vida")).QuerySelector("input[type=checkbox]")!.Change(true)).GetAwaiter().GetResult();
        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "aktar"));

        // The transfer is checked in storage: the order record now holds exactly one line.
        tabs.WaitForAssertion(() => Assert.Single((JArray)h.Stored("siparis")[0]["satirlar"]!));
        var satir = (JObject)h.Stored("siparis")[0]["satirlar"]![0]!;
        Assert.Equal(1, (int)satir["StokId"]!);
        // Mik carries the quote line's 10 pieces.
        Assert.Equal(10, (double)satir["Mik"]!);
        // TutTop: 10 × 2.5 = 25, plus 20% VAT = 30.
        Assert.Equal(30, (double)satir["TutTop"]!);
        // What was moved is closed on the quote: it offers the line no more.
        Assert.Equal(10, (double)h.Stored("teklif")[0]["detaylar"]![0]!["kapanan_miktar"]!);
    }

    /// <summary>
    /// A new order with two lines, one of them in boxes; worked total: 10 Vida × 4 = 40 and 5 KOLI
    /// × 60 = 300, so 340 plus 20% VAT = 408.00.
    /// </summary>
    [Fact]
    public async Task J37_new_order_is_saved_with_two_lines_and_listed_with_its_total()
    {
        await using var h = await Harness.Start();
        StokKartlari(h);
        Cariler(h);
        // Somun is also sold in boxes of 12, at 60 a box.
        File.WriteAllText(Path.Combine(h.DataFolder, "stoklot.json"), new JArray { new JObject { ["id"] = 1, ["a_stok_id"] = 2, ["a_1birim"] = "KOLI", ["a_1brmcar"] = "12", ["a_sfiyat"] = 60.0 } }.ToString());
        var (cerceve, tabs) = await CerceveIleAc<VerilenSiparisler>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("button i.fa-plus")));
        Tikla(tabs, () => Buton(tabs, "fa-plus"));
        tabs.WaitForAssertion(() => Assert.False(string.IsNullOrEmpty(Girdi(tabs, "islemno").GetAttribute("value"))));
        // Kept to find the order in its list after the save.
        var kod = Girdi(tabs, "islemno").GetAttribute("value");
        KutudanSec(tabs, "cari", "Tedarikçi A.Ş.");
        SatirEkle(tabs, "STK001", "Vida", "10");
        // The fourth argument retypes the unit box from ADET to KOLI after the pick.
        SatirEkle(tabs, "STK002", "Somun", "5", "KOLI");
        tabs.WaitForAssertion(() => Assert.Equal("408.00", Toplam(tabs, "geneltoplam")));
        Assert.Contains("Somun", SatirHucreleri(tabs, "STK002"));
        Tikla(tabs, () => Buton(tabs, "fa-save"));

        // Waited on the frame, since the save brings the list back in a layout that may be new.
        cerceve.WaitForAssertion(() => Assert.Single(h.Stored("siparis")));
        var siparis = (JObject)h.Stored("siparis")[0];
        Assert.Equal(34, (int)siparis["a_tur"]!);
        Assert.Equal(1, (int)siparis["a_cari_id"]!);
        var satir = (JObject)siparis["satirlar"]![0]!;
        Assert.Equal(1, (int)satir["StokId"]!);
        // The first line is Vida, 10 pieces in its main unit.
        Assert.Equal(10, (double)satir["SatirBirimMiktar"]!);
        // The line fill asks the sale price (SAT) of the card, as the order's code does.
        Assert.Equal(4, (double)satir["SatirBirimFiyat"]!);
        // The line in boxes is stored in boxes: 5 boxes of 12 are 60 pieces.
        var koli = (JObject)siparis["satirlar"]![1]!;
        // SatirBirimMiktar stays the typed 5 boxes, while Mik counts pieces: 5 × 12 = 60.
        Assert.Equal(("KOLI", 12.0, 5.0, 60.0), ((string)koli["SatirBirim"]!, (double)koli["SatirBirimCarpan"]!, (double)koli["SatirBirimMiktar"]!, (double)koli["Mik"]!));
        // Saving closes the order and brings its list back, with the total the order showed.
        cerceve.WaitForAssertion(() => Assert.Contains(kod, Hucreler(cerceve.FindComponent<TabPageLayout>())));
        Assert.Contains("408.00", Hucreler(cerceve.FindComponent<TabPageLayout>()));
        // Opened again, the order shows the line in boxes.
        tabs = cerceve.FindComponent<TabPageLayout>();
        // Double-clicks the order's code in the layout found again to reopen it.
        tabs.InvokeAsync(() => SonHucre(tabs, kod).DoubleClick()).GetAwaiter().GetResult();
        tabs.WaitForAssertion(() => Assert.Contains("KOLI", SatirHucreleri(tabs, "Somun")));
    }

    /// <summary>
    /// Saving an order with no lines shows the order screen's warning key and stores nothing.
    /// </summary>
    [Fact]
    public async Task J37_order_without_lines_is_refused()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<VerilenSiparisler>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("button i.fa-plus")));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.False(string.IsNullOrEmpty(Girdi(tabs, "islemno").GetAttribute("value"))));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        tabs.WaitForAssertion(() => Assert.Contains("satirlariolmayanbelgesilinemez", Uyarilar(tabs)));
        Assert.Empty(h.Stored("siparis"));
    }

    /// <summary>
    /// Personnel that is picked and then cleared must be stored as null or left out.
    /// </summary>
    [Fact]
    public async Task J37_order_whose_personnel_is_cleared_is_saved_without_one()
    {
        await using var h = await Harness.Start();
        StokKartlari(h);
        Cariler(h);
        // One personnel record with a_id 1, for the picker.
        File.WriteAllText(Path.Combine(h.DataFolder, "personel.json"), "[{\"a_id\":1,\"a_kod\":\"P01\",\"a_adi\":\"Ayşe Kaya\"}]");
        var (cerceve, tabs) = await CerceveIleAc<VerilenSiparisler>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("button i.fa-plus")));
        Tikla(tabs, () => Buton(tabs, "fa-plus"));
        tabs.WaitForAssertion(() => Assert.False(string.IsNullOrEmpty(Girdi(tabs, "islemno").GetAttribute("value"))));
        KutudanSec(tabs, "cari", "Tedarikçi A.Ş.");
        // Picking fills the personnel box before it is cleared.
        KutudanSec(tabs, "personel", "Ayşe Kaya");
        SatirEkle(tabs, "STK001", "Vida", "10");

        // The Temizle button beside the personnel label empties the box.
        Tikla(tabs, () => tabs.FindAll("label").Last(l => l.TextContent.Trim() == "personel").ParentElement!.QuerySelector("button[title='Temizle']")!);
        tabs.WaitForAssertion(() => Assert.True(string.IsNullOrEmpty(Girdi(tabs, "personel").GetAttribute("value"))));
        Tikla(tabs, () => Buton(tabs, "fa-save"));

        cerceve.WaitForAssertion(() => Assert.Single(h.Stored("siparis")));
        // A missing a_personel is read as null too, so the check passes whether the key is absent
        // or null.
        Assert.Equal(JTokenType.Null, (h.Stored("siparis")[0]["a_personel"] ?? JValue.CreateNull()).Type);
    }

    /// <summary>
    /// A new purchase waybill with one line; the list's total 4.00 is 1 × 4 with no VAT added.
    /// </summary>
    [Fact]
    public async Task J39_purchase_waybill_is_saved_with_its_line_and_listed()
    {
        await using var h = await Harness.Start();
        StokKartlari(h);
        // The entry page is opened through Ac, without the frame; this test picks no account.
        var tabs = Ac<Client.Pages.SatinAlma.İrsaliye.AlisIrsaliyesiYeni>(h);
        tabs.WaitForAssertion(() => Assert.False(string.IsNullOrEmpty(Girdi(tabs, "islemno").GetAttribute("value"))));
        var kod = Girdi(tabs, "islemno").GetAttribute("value");
        SatirEkle(tabs, "STK001", "Vida");
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        tabs.WaitForAssertion(() => Assert.Single(h.Stored("irsaliye")));
        var irsaliye = (JObject)h.Stored("irsaliye")[0];
        Assert.Equal(kod, (string)irsaliye["a_kod"]);
        // The waybill's lines are stored under faturaDetay, with the stock id in sid.
        Assert.Equal(1, (int)irsaliye["faturaDetay"]![0]!["sid"]!);

        // The list page replaces the entry in the same layout.
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<Client.Pages.SatinAlma.İrsaliye.AlisIrsaliyesi>());
        tabs.WaitForAssertion(() => Assert.Contains(kod, Hucreler(tabs)));
        // The waybill carries its lines' quantity and price (the card's sale price, as its line
        // fill takes it), not their VAT: its total is the net amount.
        Assert.Contains("4.00", Hucreler(tabs));
    }

    /// <summary>
    /// Saving a waybill with no lines shows the warning key and stores nothing.
    /// </summary>
    [Fact]
    public async Task J39_waybill_without_lines_is_refused()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<Client.Pages.SatinAlma.İrsaliye.AlisIrsaliyesiYeni>(h);
        tabs.WaitForAssertion(() => Assert.False(string.IsNullOrEmpty(Girdi(tabs, "islemno").GetAttribute("value"))));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        tabs.WaitForAssertion(() => Assert.Contains("satirlariolmayanbelgeeklenemez", Uyarilar(tabs)));
        Assert.Empty(h.Stored("irsaliye"));
    }

    /// <summary>Opens a new purchase invoice as the menu does and fills it: a line, the supplier and the supplier's invoice number (the user's warehouse is the default).</summary>
    private static async Task<IRenderedComponent<TabPageLayout>> AlisFaturasiDoldur(Harness h, string belgeNo)
    {
        var (_, tabs) = await CerceveIleAc<Client.Pages.SatinAlma.Fatura.AlisFaturasiKayit>(h);
        // The invoice's generated code must show before lines are added.
        tabs.WaitForAssertion(() => Assert.False(string.IsNullOrEmpty(Girdi(tabs, "islemno").GetAttribute("value"))));
        // The line comes first, then the supplier, then the supplier's own invoice number.
        SatirEkle(tabs, "STK001", "Vida");
        KutudanSec(tabs, "cari", "Tedarikçi A.Ş.");
        await tabs.InvokeAsync(() => Girdi(tabs, "belgeno").Change(belgeNo));
        // Returns only once the save button is enabled, so callers can save at once.
        tabs.WaitForAssertion(() => Assert.False(Buton(tabs, "fa-save").HasAttribute("disabled")));
        return tabs;
    }

    /// <summary>
    /// A new purchase invoice: stored type, supplier and line price, its list total, then a resave
    /// as an update.
    /// </summary>
    [Fact]
    public async Task J38_purchase_invoice_is_saved_with_its_line_and_listed_with_its_total()
    {
        await using var h = await Harness.Start();
        StokKartlari(h);
        Cariler(h);
        var tabs = await AlisFaturasiDoldur(h, "TF-1001");
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        tabs.WaitForAssertion(() => Assert.Single(h.Stored("fatura")));
        var fatura = (JObject)h.Stored("fatura")[0];
        Assert.Equal(17, (int)fatura["a_tur"]);
        Assert.Equal("TF-1001", (string)fatura["a_bno"]);
        Assert.Equal(1, (int)fatura["a_cari_id"]);
        var satir = (JObject)fatura["faturaDetay"]![0]!;
        Assert.Equal(1, (int)satir["a_stok_id"]);
        // a_sbrmfiy is card 1's a_afiyat 2.5.
        Assert.Equal(2.5, (double)satir["a_sbrmfiy"]);

        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<Client.Pages.SatinAlma.Fatura.AlisFaturası>());
        tabs.WaitForAssertion(() => Assert.Contains("TF-1001", Hucreler(tabs)));
        // 1 × 2.5 × 1.2 = 3.00 in the list.
        Assert.Contains("3.00", Hucreler(tabs));
        tabs.InvokeAsync(() => SonHucre(tabs, "TF-1001").DoubleClick()).GetAwaiter().GetResult();
        tabs.WaitForAssertion(() => Assert.Contains("Vida", Hucreler(tabs)));

        // Reopened, it is saved again as an update of the same record.
        tabs.InvokeAsync(() => Girdi(tabs, "belgeno").Change("TF-1002")).GetAwaiter().GetResult();
        // The save must be enabled again before it is clicked.
        tabs.WaitForAssertion(() => Assert.False(Buton(tabs, "fa-save").HasAttribute("disabled")));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());
        tabs.WaitForAssertion(() => Assert.Equal("TF-1002", (string)h.Stored("fatura")[0]["a_bno"]));
        // Single: the resave did not add a second invoice.
        Assert.Single(h.Stored("fatura"));
    }

    /// <summary>A stored purchase invoice TF-7 of the supplier with one line: 10 Vida at 2.5.</summary>
    private static void KayitliAlisFaturasi(Harness h)
    {
        StokKartlari(h);
        Cariler(h);
        // One line of 10 at 2.5 with VAT 20 and unit multiplier 1; the header carries warehouse
        // and branch ids 1.
        Belge(h, "fatura", "faturaBaslik", "faturaDetay",
            new JObject { ["a_id"] = 1, ["a_tur"] = 17, ["a_kod"] = "F000001", ["a_bno"] = "TF-7", ["a_tarih"] = DateTime.Today, ["a_cari_id"] = 1, ["a_ambar_id"] = 1, ["a_sube_id"] = 1 },
            new JObject { ["a_id"] = 1, ["a_sira"] = 1, ["a_sirano"] = 1, ["a_stok_id"] = 1, ["a_mik"] = 10, ["a_sbrmmik"] = 10, ["a_sbrmfiy"] = 2.5, ["a_sbrmcrp"] = 1, ["a_kdv"] = 20, ["a_isk"] = 0, ["a_sbrm"] = "ADET", ["a_did"] = 0, ["a_dkur"] = 1, ["a_ambar_id"] = 1 });
    }

    /// <summary>
    /// The price update in an invoice line's context menu writes the new sale price to the stock
    /// card.
    /// </summary>
    [Fact]
    public async Task J38_sale_prices_are_updated_from_a_saved_invoice_line()
    {
        await using var h = await Harness.Start();
        KayitliAlisFaturasi(h);
        var (_, tabs) = await CerceveIleAc<Client.Pages.SatinAlma.Fatura.AlisFaturası>(h);
        tabs.WaitForAssertion(() => Assert.Contains("TF-7", Hucreler(tabs)));
        tabs.InvokeAsync(() => SonHucre(tabs, "TF-7").DoubleClick()).GetAwaiter().GetResult();
        tabs.WaitForAssertion(() => Assert.Contains("Vida", Hucreler(tabs)));

        // The line's menu offers the price update once the invoice is held by this user.
        tabs.WaitForAssertion(() =>
        {
            // The context menu is reopened on each try of the wait, so a menu drawn before the
            // item was offered is replaced.
            tabs.InvokeAsync(() => SonHucre(tabs, "Vida").ContextMenu()).GetAwaiter().GetResult();
            Assert.Contains(tabs.FindAll(".dropdown-item"), b => b.TextContent.Trim() == "fiyatguncelle");
        });
        Tikla(tabs, () => tabs.FindAll(".dropdown-item").First(b => b.TextContent.Trim() == "fiyatguncelle"));
        // The price form has loaded once one of its inputs shows STK001.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("input"), i => i.GetAttribute("value") == "STK001"));

        // In this form the input sits under the label's grandparent, not its parent.
        var satisFiyati = tabs.FindAll("label").First(l => l.TextContent.Trim() == "satisfiyati").ParentElement!.ParentElement!.QuerySelector("input")!;
        // Shows 4, card 1's a_sfiyat.
        Assert.Equal("4", satisFiyati.GetAttribute("value"));
        // The input is looked up again inside the dispatch rather than reused, so a redraw since
        // the read can't leave a stale element.
        tabs.InvokeAsync(() => tabs.FindAll("label").First(l => l.TextContent.Trim() == "satisfiyati").ParentElement!.ParentElement!.QuerySelector("input")!.Change("5")).GetAwaiter().GetResult();
        Tikla(tabs, () => tabs.FindAll("button").First(b => b.TextContent.Trim() == "onayla"));

        tabs.WaitForAssertion(() => Assert.Equal(5.0, (double)h.Stored("stok")[0]["a_sfiyat"]!));
        // The purchase price a_afiyat stays 2.5: only the sale price changes.
        Assert.Equal(2.5, (double)h.Stored("stok")[0]["a_afiyat"]!);
    }

    /// <summary>
    /// Approving an invoice on its screen stores onaylı true; the same button later withdraws it.
    /// </summary>
    [Fact]
    public async Task J38_purchase_invoice_approved_on_its_screen_is_stored_approved()
    {
        await using var h = await Harness.Start();
        KayitliAlisFaturasi(h);
        // Dated inside the user's fiscal period (Peryot_Btar to Peryot_Star), and with onaylı as its screen saves it.
        var kayit = (JObject)h.Stored("fatura")[0];
        // Both the top-level date and the nested header's date are set, since Belge stores the
        // header twice.
        kayit["a_tarih"] = kayit["faturaBaslik"]!["a_tarih"] = new DateTime(2026, 6, 15);
        // onaylı starts false so the approval shows as a change.
        kayit["onaylı"] = false;
        File.WriteAllText(Path.Combine(h.DataFolder, "fatura.json"), new JArray { kayit }.ToString());
        var (_, tabs) = await CerceveIleAc<Client.Pages.SatinAlma.Fatura.AlisFaturası>(h);
        tabs.WaitForAssertion(() => Assert.Contains("TF-7", Hucreler(tabs)));
        tabs.InvokeAsync(() => SonHucre(tabs, "TF-7").DoubleClick()).GetAwaiter().GetResult();
        tabs.WaitForAssertion(() => Assert.Contains("Vida", Hucreler(tabs)));

        // The approve button is waited for until it is enabled.
        tabs.WaitForAssertion(() => Assert.False(Buton(tabs, "fa-check").HasAttribute("disabled")));
        Tikla(tabs, () => Buton(tabs, "fa-check"));
        tabs.WaitForAssertion(() => Assert.True((bool)h.Stored("fatura")[0]["onaylı"]!));

        // Reopened from its list, it shows as approved: its button now offers to withdraw the approval.
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<Client.Pages.SatinAlma.Fatura.AlisFaturası>());
        tabs.WaitForAssertion(() => Assert.Contains("TF-7", Hucreler(tabs)));
        tabs.InvokeAsync(() => SonHucre(tabs, "TF-7").DoubleClick()).GetAwaiter().GetResult();
        // The screen's blocking calls redraw the footer late on a busy machine: 10 s, as the sales tests wait.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("button i"), i => i.ClassList.Contains("fa-check-double")), TimeSpan.FromSeconds(10));

        // The same button takes the approval back.
        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.QuerySelector("i.fa-check-double") != null));
        // Withdrawing writes onaylı back to false.
        tabs.WaitForAssertion(() => Assert.False((bool)h.Stored("fatura")[0]["onaylı"]!));
    }

    /// <summary>
    /// With a line but no supplier, the invoice can't be saved.
    /// </summary>
    [Fact]
    public async Task J38_purchase_invoice_is_refused_without_its_supplier()
    {
        await using var h = await Harness.Start();
        StokKartlari(h);
        Cariler(h);
        var (_, tabs) = await CerceveIleAc<Client.Pages.SatinAlma.Fatura.AlisFaturasiKayit>(h);
        tabs.WaitForAssertion(() => Assert.False(string.IsNullOrEmpty(Girdi(tabs, "islemno").GetAttribute("value"))));
        SatirEkle(tabs, "STK001", "Vida");

        // No supplier picked yet: the form stays invalid and the save button disabled.
        tabs.WaitForAssertion(() => Assert.True(Buton(tabs, "fa-save").HasAttribute("disabled")));
        // The click is made on the disabled button anyway; nothing may be stored after it.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());
        Assert.Empty(h.Stored("fatura"));
    }

    /// <summary>
    /// Clearing the invoice's default warehouse leaves the box empty, and the one picked back is
    /// what is stored.
    /// </summary>
    [Fact]
    public async Task J38_cleared_warehouse_of_an_invoice_is_empty_until_one_is_picked_again()
    {
        await using var h = await Harness.Start();
        StokKartlari(h);
        Cariler(h);
        var tabs = await AlisFaturasiDoldur(h, "TF-1003");

        // The Temizle button beside the depo label clears the warehouse.
        Tikla(tabs, () => tabs.FindAll("label").Last(l => l.TextContent.Trim() == "depo").ParentElement!.QuerySelector("button[title='Temizle']")!);
        tabs.WaitForAssertion(() => Assert.True(string.IsNullOrEmpty(Girdi(tabs, "depo").GetAttribute("value"))));
        // The warehouse is picked again from the box's own list.
        KutudanSec(tabs, "depo", "Merkez Depo");
        tabs.WaitForAssertion(() => Assert.False(Buton(tabs, "fa-save").HasAttribute("disabled")));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        tabs.WaitForAssertion(() => Assert.Single(h.Stored("fatura")));
        // The check expects id 1 for the Merkez Depo picked.
        Assert.Equal(1, (int)h.Stored("fatura")[0]["a_ambar_id"]!);
    }

    /// <summary>
    /// Only what is left open of an order comes onto a new waybill: of 14 ordered, 8 were received,
    /// so 6 come across.
    /// </summary>
    [Fact]
    public async Task J39_waybill_takes_the_lines_of_the_suppliers_order()
    {
        await using var h = await Harness.Start();
        StokKartlari(h);
        Cariler(h);
        // Order 7 with two lines of the same stock: 4 and 10, both at 2.5.
        File.WriteAllText(Path.Combine(h.DataFolder, "siparis.json"), new JArray
        {
            new JObject { ["a_id"] = 7, ["a_tur"] = 34, ["a_bno"] = "SIP-7", ["a_tarih"] = DateTime.Today, ["a_cari_id"] = 1, ["satirlar"] = new JArray
            {
                new JObject { ["Sira"] = 1, ["StokId"] = 1, ["SKod"] = "STK001", ["StokAdi"] = "Vida", ["SatirBirim"] = "ADET", ["SatirBirimCarpan"] = 1,
                    ["SatirBirimMiktar"] = 4, ["SatirBirimFiyat"] = 2.5 },
                new JObject { ["Sira"] = 2, ["StokId"] = 1, ["SKod"] = "STK001", ["StokAdi"] = "Vida", ["SatirBirim"] = "ADET", ["SatirBirimCarpan"] = 1,
                    ["SatirBirimMiktar"] = 10, ["SatirBirimFiyat"] = 2.5 }
            } }
        }.ToString());
        // 8 of the 14 came with an earlier goods receipt, its line tied to the order as the waybill screen saves it:
        // the first line's 4, then 4 of the second's 10.
        Belge(h, "irsaliye", "faturaBaslik", "faturaDetay", new JObject { ["a_id"] = 1, ["a_tur"] = 40, ["a_bno"] = "IRS-1", ["a_cari_id"] = 1 },
            new JObject { ["sid"] = 1, ["s_miktar"] = "8", ["s_fiyat"] = 2.5, ["s_sip_id"] = 7 });
        var (cerceve, tabs) = await CerceveIleAc<Client.Pages.SatinAlma.İrsaliye.AlisIrsaliyesiYeni>(h);
        tabs.WaitForAssertion(() => Assert.False(string.IsNullOrEmpty(Girdi(tabs, "islemno").GetAttribute("value"))));
        // The supplier is picked before siparisbagla, which lists that supplier's orders.
        KutudanSec(tabs, "cari", "Tedarikçi A.Ş.");

        // Details menu -> "siparisbagla": the supplier's open order lines; the chosen one comes onto the waybill.
        Tikla(tabs, () => Buton(tabs, "fa-angle-up"));
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("li.dxbl-menu-item"), m => m.TextContent.Trim() == "siparisbagla"));
        Tikla(tabs, () => tabs.FindAll("li.dxbl-menu-item").First(m => m.TextContent.Trim() == "siparisbagla"));
        tabs.WaitForAssertion(() => Assert.Contains("SIP-7", Hucreler(tabs)));
        // Single: the fully received first line is not offered, leaving one row for SIP-7.
        Assert.Single(tabs.FindAll("tr.dxbl-grid-data-row"), r => r.TextContent.Contains("SIP-7"));
        tabs.InvokeAsync(() => tabs.FindAll("tr.dxbl-grid-data-row").Last(r => r.TextContent.Contains("SIP-7")).QuerySelector("input[type=checkbox]")!.Change(true)).GetAwaiter().GetResult();
        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "aktar"));
        tabs.WaitForAssertion(() => Assert.Contains("Vida", Hucreler(tabs)));
        Tikla(tabs, () => Buton(tabs, "fa-save"));

        // Two waybills now: the seeded one and the new one at index 1.
        cerceve.WaitForAssertion(() => Assert.Equal(2, h.Stored("irsaliye").Count));
        var satir = (JObject)h.Stored("irsaliye")[1]["faturaDetay"]![0]!;
        Assert.Equal(1, (int)satir["sid"]!);
        // Only the second line is open: what is left of it (6 of 10) is received, at the order's price, tied to the order.
        Assert.Equal("6", (string)satir["s_miktar"]!);
        Assert.Equal(2.5, (double)satir["s_fiyat"]!);
        Assert.Equal(7, (int)satir["s_sip_id"]!);
    }

    /// <summary>
    /// An invoice takes the lines of the supplier's goods receipt not yet named by another invoice.
    /// </summary>
    [Fact]
    public async Task J38_invoice_takes_the_lines_of_the_suppliers_goods_receipt()
    {
        await using var h = await Harness.Start();
        StokKartlari(h);
        Cariler(h);
        // Two goods receipts as the waybill screen saves them; IRS-4 is already named by an invoice.
        JObject Irsaliye(int id, string bno) => new() { ["a_id"] = id, ["a_tur"] = 40, ["a_bno"] = bno, ["a_tarih"] = DateTime.Today, ["a_cari_id"] = 1,
            ["faturaDetay"] = new JArray { new JObject { ["sid"] = 1, ["s_miktar"] = "3", ["s_fiyat"] = 2.5 } } };
        File.WriteAllText(Path.Combine(h.DataFolder, "irsaliye.json"), new JArray { Irsaliye(1, "IRS-4"), Irsaliye(2, "IRS-5") }.ToString());
        // TF-4 names IRS-4 in a_irsaliye, which keeps IRS-4 off the list of open receipts.
        File.WriteAllText(Path.Combine(h.DataFolder, "fatura.json"), new JArray { new JObject { ["a_id"] = 1, ["a_tur"] = 17, ["a_bno"] = "TF-4", ["a_cari_id"] = 1, ["a_irsaliye"] = "IRS-4" } }.ToString());
        var (cerceve, tabs) = await CerceveIleAc<Client.Pages.SatinAlma.Fatura.AlisFaturasiKayit>(h);
        tabs.WaitForAssertion(() => Assert.False(string.IsNullOrEmpty(Girdi(tabs, "islemno").GetAttribute("value"))));
        KutudanSec(tabs, "cari", "Tedarikçi A.Ş.");
        await tabs.InvokeAsync(() => Girdi(tabs, "belgeno").Change("TF-5"));

        // Details menu -> "irsaliyebagla": the supplier's open goods receipts; the chosen one's lines come onto the invoice.
        Tikla(tabs, () => Buton(tabs, "fa-angle-up"));
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("li.dxbl-menu-item"), m => m.TextContent.Trim() == "irsaliyebagla"));
        Tikla(tabs, () => tabs.FindAll("li.dxbl-menu-item").First(m => m.TextContent.Trim() == "irsaliyebagla"));
        tabs.WaitForAssertion(() => Assert.Contains("IRS-5", Hucreler(tabs)));
        // IRS-4 is not offered because TF-4 already names it.
        Assert.DoesNotContain("IRS-4", Hucreler(tabs));
        tabs.InvokeAsync(() => tabs.FindAll("tr.dxbl-grid-data-row").Last(r => r.TextContent.Contains("IRS-5")).QuerySelector("input[type=checkbox]")!.Change(true)).GetAwaiter().GetResult();
        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "aktar"));
        tabs.WaitForAssertion(() => Assert.Contains("Vida", Hucreler(tabs)));
        // The save is waited for until it is enabled after the lines come in.
        tabs.WaitForAssertion(() => Assert.False(Buton(tabs, "fa-save").HasAttribute("disabled")));
        Tikla(tabs, () => Buton(tabs, "fa-save"));

        cerceve.WaitForAssertion(() => Assert.Equal(2, h.Stored("fatura").Count));
        var fatura = (JObject)h.Stored("fatura")[1];
        var satir = (JObject)fatura["faturaDetay"]![0]!;
        // The receipt's 3 pieces at 2.5 come across, with VAT 20.
        Assert.Equal((1, 3.0, 2.5, 20.0), ((int)satir["a_stok_id"]!, (double)satir["a_sbrmmik"]!, (double)satir["a_sbrmfiy"]!, (double)satir["a_kdv"]!));
        // The invoice names the receipt as its own, as TF-4 names IRS-4.
        Assert.Equal("IRS-5", (string)fatura["a_irsaliye"]);
    }

    /// <summary>
    /// Copying an invoice from its list needs a selected row and stores a new invoice with the
    /// source's lines.
    /// </summary>
    [Fact]
    public async Task J38_purchase_invoice_is_copied_from_its_list_into_a_new_one_with_its_lines()
    {
        await using var h = await Harness.Start();
        KayitliAlisFaturasi(h);
        var (cerceve, tabs) = await CerceveIleAc<Client.Pages.SatinAlma.Fatura.AlisFaturası>(h);
        tabs.WaitForAssertion(() => Assert.Contains("TF-7", Hucreler(tabs)));

        // No row chosen: the copy asks for one.
        Tikla(tabs, () => tabs.FindAll("button").First(b => b.TextContent.Trim() == "kopyala"));
        // With nothing selected the copy shows only the satirseciniz warning key.
        tabs.WaitForAssertion(() => Assert.Contains("satirseciniz", Uyarilar(tabs)));

        Sec(tabs, "TF-7");
        Tikla(tabs, () => tabs.FindAll("button").First(b => b.TextContent.Trim() == "kopyala"));
        // The copy opens as a new entry numbered 1-TF-7.
        tabs.WaitForAssertion(() => Assert.Equal("1-TF-7", Girdi(tabs, "belgeno").GetAttribute("value")));
        tabs.WaitForAssertion(() => Assert.Contains("Vida", Hucreler(tabs)));
        Tikla(tabs, () => Buton(tabs, "fa-save"));

        cerceve.WaitForAssertion(() => Assert.Equal(2, h.Stored("fatura").Count));
        var kopya = (JObject)h.Stored("fatura")[1];
        Assert.Equal(("1-TF-7", 17, 1), ((string)kopya["a_bno"]!, (int)kopya["a_tur"]!, (int)kopya["a_cari_id"]!));
        var satir = (JObject)kopya["faturaDetay"]![0]!;
        Assert.Equal((1, 10.0, 2.5), ((int)satir["a_stok_id"]!, (double)satir["a_sbrmmik"]!, (double)satir["a_sbrmfiy"]!));
        // The source keeps its own number.
        Assert.Equal("TF-7", (string)h.Stored("fatura")[0]["a_bno"]);
    }

    /// <summary>
    /// Copying a waybill from its list keeps the line's quantity, stored as text.
    /// </summary>
    [Fact]
    public async Task J39_purchase_waybill_is_copied_from_its_list_with_its_lines_quantity()
    {
        await using var h = await Harness.Start();
        StokKartlari(h);
        Cariler(h);
        Belge(h, "irsaliye", "faturaBaslik", "faturaDetay", new JObject { ["a_id"] = 1, ["a_tur"] = 40, ["a_kod"] = "I000001", ["a_bno"] = "IRS-1", ["a_tarih"] = DateTime.Today, ["a_cari_id"] = 1, ["a_ambar_id"] = 1, ["a_sube_id"] = 1 },
            new JObject { ["sid"] = 1, ["s_miktar"] = "8", ["s_fiyat"] = 2.5 });
        var (cerceve, tabs) = await CerceveIleAc<Client.Pages.SatinAlma.İrsaliye.AlisIrsaliyesi>(h);
        tabs.WaitForAssertion(() => Assert.Contains("IRS-1", Hucreler(tabs)));
        Sec(tabs, "IRS-1");
        Tikla(tabs, () => tabs.FindAll("button").First(b => b.TextContent.Trim() == "kopyala"));
        tabs.WaitForAssertion(() => Assert.Equal("1-IRS-1", Girdi(tabs, "belgeno").GetAttribute("value")));
        tabs.WaitForAssertion(() => Assert.Contains("Vida", Hucreler(tabs)));
        Tikla(tabs, () => Buton(tabs, "fa-save"));

        cerceve.WaitForAssertion(() => Assert.Equal(2, h.Stored("irsaliye").Count));
        var kopya = (JObject)h.Stored("irsaliye")[1];
        Assert.Equal("1-IRS-1", (string)kopya["a_bno"]);
        var satir = (JObject)kopya["faturaDetay"]![0]!;
        // The copied line keeps sid 1, s_miktar as the text 8 and the price 2.5.
        Assert.Equal((1, "8", 2.5), ((int)satir["sid"]!, (string)satir["s_miktar"]!, (double)satir["s_fiyat"]!));
    }
}
