/*
 * Drives the sales screens end to end with bUnit: quotes, orders, invoices, waybills, invoice
 * conversion and vehicles are opened, filled by clicking and typing in the rendered markup, saved,
 * and then checked both on screen and in the records the harness returns from Stored. Each test
 * starts its own Harness, writes the card data it needs as JSON files through Kartlar and Yaz, and
 * opens a page with Ac, which signs in and waits for the permissions first. The helpers are
 * layered: Tikla and Bekle wrap the renderer's dispatcher and retried assertions, Buton, Sec,
 * Listeden and Satir build on them, and Toplam reads figures back from the totals panel. Because
 * the screens update asynchronously, almost every click is followed by a Bekle on its visible
 * result before the next lookup.
 */
using AngleSharp.Dom;
using Bunit;
using Client.Components.General;
using Client.Components.Utilities;
using Client.Pages.Comps;
using Client.Pages.SatisDagitim.Fatura;
using Client.Pages.SatisDagitim.İrsaliye;
using Client.Pages.SatisDagitim.Siparis;
using Client.Pages.SatisDagitim.Teklifler;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Client.Tests;

/// <summary>
/// Every test disposes its Harness through await using, and the class has no fields, so nothing is
/// shared between tests; the static helpers get the harness or the rendered layout as arguments.
/// </summary>
public class SalesTests
{
    /// <summary>
    /// Opens page T in a signed-in session in a fixed order: Login, then MainLayout is rendered,
    /// then up to 10 seconds are given for PermissionManager to report Initialized, and only then
    /// is the page opened with h.Open. It can be called again in the same test, as the
    /// quote-to-order test does to open the order list afterwards.
    /// </summary>
    private static IRenderedComponent<TabPageLayout> Ac<T>(Harness h)
    {
        h.Login();
        // The program's layout: it registers the pickers' lookups and draws the left menu, which loads the permissions.
        var layout = h.Ctx.Render<Client.Shared.MainLayout>();
        layout.WaitForAssertion(() => Assert.True(h.Get<PermissionManager>().Initialized), TimeSpan.FromSeconds(10));
        return h.Open<T>();
    }

    /// <summary>
    /// WaitForAssertion reruns kosul after each render until it stops throwing, and fails the test
    /// if it still throws after 10 seconds; every wait in these tests uses that limit.
    /// </summary>
    private static void Bekle(IRenderedComponent<TabPageLayout> tabs, Action kosul) => tabs.WaitForAssertion(kosul, TimeSpan.FromSeconds(10));

    /// <summary>Finds and clicks in one step on the renderer, so the screen cannot draw itself in between.</summary>
    private static void Tikla(IRenderedComponent<TabPageLayout> tabs, Func<IElement> bul)
        => tabs.InvokeAsync(() => bul().Click()).GetAwaiter().GetResult();

    /// <summary>
    /// Clicks the last button in document order whose first i element carries the icon class, such
    /// as fa-plus or fa-save. A button without an i is passed over because the null-conditional
    /// gives null, which is not true; a button whose icon sits in a later i is not matched either.
    /// </summary>
    private static void Buton(IRenderedComponent<TabPageLayout> tabs, string ikon)
        => Tikla(tabs, () => tabs.FindAll("button").Last(b => b.QuerySelector("i")?.ClassList.Contains(ikon) == true));

    /// <summary>
    /// Writes the records as a JSON array into the harness data folder, in a file named after the
    /// table with each slash turned into an underscore, so "a/b" becomes a_b.json; a file of that
    /// name is overwritten.
    /// </summary>
    private static void Yaz(Harness h, string tablo, JArray kayitlar)
        => File.WriteAllText(Path.Combine(h.DataFolder, tablo.Replace('/', '_') + ".json"), kayitlar.ToString());

    /// <summary>
    /// Writes the cards most tests need; the prices and VAT here drive every expected total, for
    /// example 2 x Vida is 2 x 10 = 20 plus 20% VAT = 24.
    /// </summary>
    private static void Kartlar(Harness h)
    {
        // The single account has id 1, which the tests later expect as a_cari_id in stored
        // documents.
        Yaz(h, "cari", new JArray { new JObject { ["id"] = 1, ["kod"] = "C001", ["adi"] = "Kaya İnşaat" } });
        // Vida costs 10 and Somun 5, both with 20% VAT and unit ADET.
        Yaz(h, "stok", new JArray
        {
            new JObject { ["id"] = 1, ["kod"] = "STK001", ["adi"] = "Vida", ["a_birim"] = "ADET", ["a_sfiyat"] = 10.0, ["a_sakdvor"] = 20, ["a_tur"] = "1" },
            new JObject { ["id"] = 2, ["kod"] = "STK002", ["adi"] = "Somun", ["a_birim"] = "ADET", ["a_sfiyat"] = 5.0, ["a_sakdvor"] = 20, ["a_tur"] = "1" }
        });
        // The documents start in the local currency, id 0.
        Yaz(h, "doviz", new JArray { new JObject { ["id"] = 0, ["kod"] = "TL", ["adi"] = "Türk Lirası", ["kisaAdi"] = "TRY", ["mbsatis"] = 1, ["kur"] = 1 } });
        // A single quote status with id 1 is written so the status list is not empty.
        Yaz(h, "teklifdurum", new JArray { new JObject { ["id"] = 1, ["kod"] = "ACIK", ["adi"] = "Açık" } });
    }

    /// <summary>
    /// Flattens every data cell of every grid on the whole layout into trimmed texts, so a Contains
    /// check only asks whether some grid shows the text somewhere, not in which row or column.
    /// </summary>
    private static List<string> Hucreler(IRenderedComponent<TabPageLayout> tabs)
        => tabs.FindAll("tr.dxbl-grid-data-row td").Select(td => td.TextContent.Trim()).ToList();

    /// <summary>
    /// Trimmed cell texts of one row, used where a stock name and an amount must belong to the same
    /// line.
    /// </summary>
    private static List<string> SatirHucreleri(IElement satir)
        => satir.QuerySelectorAll("td").Select(td => td.TextContent.Trim()).ToList();

    /// <summary>
    /// The last data cell whose trimmed text equals metin exactly; Last throws when none matches,
    /// so callers first wait for the text through Hucreler.
    /// </summary>
    private static IElement SonHucre(IRenderedComponent<TabPageLayout> tabs, string metin)
        => tabs.FindAll("tr.dxbl-grid-data-row td").Last(td => td.TextContent.Trim() == metin);

    /// <summary>Picks with a picker's list page: "Seç" opens it as a popup, a double click sends the row back.</summary>
    private static void Sec(IRenderedComponent<TabPageLayout> tabs, Func<IElement> sec, string metin)
    {
        // The click opens the list page; the wait makes sure the wanted row has been drawn before
        // it is looked up.
        Tikla(tabs, sec);
        Bekle(tabs, () => Assert.Contains(metin, Hucreler(tabs)));
        // The double click runs on the renderer like Tikla and goes to the last matching cell, so
        // a cell with the same text drawn earlier on the layout is passed over.
        tabs.InvokeAsync(() => SonHucre(tabs, metin).DoubleClick()).GetAwaiter().GetResult();
    }

    /// <summary>Picks from a picker's drop-down list ("Liste"), as a user does with a click on the row (a grid or a plain list).</summary>
    private static void Listeden(IRenderedComponent<TabPageLayout> tabs, string etiket, string metin)
    {
        // Kutu finds the box afresh on each call, as the parent of the last label reading etiket,
        // because a render can replace elements found earlier.
        IElement Kutu() => tabs.FindAll("label").Last(l => l.TextContent.Trim() == etiket).ParentElement!;
        Tikla(tabs, () => Kutu().QuerySelector("button[title='Liste']")!);
        // A row matches when its text is metin or ends with " - " followed by metin, so a row
        // showing other text before the name is also accepted; the click below uses the same test
        // on the last match.
        Bekle(tabs, () => Assert.Contains(Kutu().QuerySelectorAll("td, .dropdown-item"), e => e.TextContent.Trim() == metin || e.TextContent.Trim().EndsWith(" - " + metin)));
        Tikla(tabs, () => Kutu().QuerySelectorAll("td, .dropdown-item").Last(e => e.TextContent.Trim() == metin || e.TextContent.Trim().EndsWith(" - " + metin)));
        // The pick counts as done only when the box's input has a non-empty value attribute; a
        // missing attribute counts as empty and keeps the wait going.
        Bekle(tabs, () => Assert.False(string.IsNullOrEmpty(Kutu().QuerySelector("input")!.GetAttribute("value"))));
    }

    /// <summary>Opens a new document from the list and waits until it has its document number.</summary>
    private static void YeniBelge(IRenderedComponent<TabPageLayout> tabs)
    {
        Buton(tabs, "fa-plus");
        // The document is ready once the input beside the belgeno label has a value; LastOrDefault
        // with ?. lets the wait keep retrying while the label is not drawn yet instead of
        // throwing.
        Bekle(tabs, () => Assert.False(string.IsNullOrEmpty(tabs.FindAll("label").LastOrDefault(l => l.TextContent.Trim() == "belgeno")?.ParentElement!.QuerySelector("input")!.GetAttribute("value"))));
    }

    /// <summary>A new order from the order list for the account Kaya İnşaat, with a first line of 2 screws.</summary>
    private static IRenderedComponent<TabPageLayout> YeniSiparis(Harness h)
    {
        // Kartlar is called here, so the order tests that use YeniSiparis write no cards
        // themselves.
        Kartlar(h);
        var tabs = Ac<AlinanSiparisler>(h);
        Buton(tabs, "fa-plus");
        // Unlike YeniBelge, the order screen is taken as open once its grid shows the new-row
        // link, without waiting for a document number.
        Bekle(tabs, () => Assert.NotEmpty(tabs.FindAll("a.dxbl-grid-command-new")));
        Listeden(tabs, "cari", "Kaya İnşaat");
        Satir(tabs, "Vida", 2);
        return tabs;
    }

    /// <summary>A new line of the document grid: the stock from the stock list, then the quantity, then the line is kept.</summary>
    private static void Satir(IRenderedComponent<TabPageLayout> tabs, string stok, double miktar)
    {
        // Starts a new row from the last new-row link on the layout, then waits until an edit row
        // exists before looking inside it.
        Tikla(tabs, () => tabs.FindAll("a.dxbl-grid-command-new").Last());
        Bekle(tabs, () => Assert.NotEmpty(tabs.FindAll("tr.dxbl-grid-edit-row")));
        Sec(tabs, () => tabs.FindAll("tr.dxbl-grid-edit-row button[title='Seç']").First(), stok);
        // The edit row counts as filled once any of its inputs has a value containing the stock
        // name.
        Bekle(tabs, () => Assert.Contains(tabs.FindAll("tr.dxbl-grid-edit-row input"), i => i.GetAttribute("value")?.Contains(stok) == true));
        // The quantity is formatted with the invariant culture, so 2.5 becomes "2.5" whatever the
        // machine's culture; only the first number input of the edit row is changed.
        tabs.InvokeAsync(() => tabs.FindAll("tr.dxbl-grid-edit-row input[type=number]").First().Change(miktar.ToString(System.Globalization.CultureInfo.InvariantCulture))).GetAwaiter().GetResult();
        // Kaydet with a capital K is the edit row's own link, distinct from the screen's lowercase
        // kaydet button; the line counts as kept only when the edit row disappears.
        Tikla(tabs, () => tabs.FindAll("tr.dxbl-grid-edit-row a").First(a => a.TextContent == "Kaydet"));
        Bekle(tabs, () => Assert.Empty(tabs.FindAll("tr.dxbl-grid-edit-row")));
    }

    /// <summary>The text shown under a caption of the totals panel.</summary>
    private static string Toplam(IRenderedComponent<TabPageLayout> tabs, string baslik)
    {
        // Replaces every tag with a space and collapses runs of whitespace, so a caption and its
        // figure become neighbouring words of one string.
        var m = System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(tabs.Markup, "<[^>]+>", " "), @"\s+", " ");
        // The last occurrence wins and the caption must stand between spaces as a whole word.
        // Example: "<td>geneltoplam</td><td>48.00</td>" becomes " geneltoplam 48.00 "; i is the
        // space before the caption, i + 11 + 2 is the first character of 48.00, and the first
        // word, 48.00, is returned.
        var i = m.LastIndexOf(" " + baslik + " ");
        return m[(i + baslik.Length + 2)..].Split(' ')[0];
    }

    /// <summary>A new quote for the account with two lines (2 x Vida at 10, 4 x Somun at 5, VAT 20%).</summary>
    private static IRenderedComponent<TabPageLayout> TeklifGir(Harness h)
    {
        // Expects the cards to be written already, so callers run Kartlar first. After both lines
        // the totals are 2 x 10 + 4 x 5 = 40 before VAT, 8 VAT and 48 in all.
        var tabs = Ac<VerilenTeklifler>(h);
        YeniBelge(tabs);
        Listeden(tabs, "cari", "Kaya İnşaat");
        Satir(tabs, "Vida", 2);
        Satir(tabs, "Somun", 4);
        return tabs;
    }

    [Fact]
    public async Task J27_quote_with_two_lines_shows_its_totals_is_stored_and_listed()
    {
        await using var h = await Harness.Start();
        Kartlar(h);
        var tabs = TeklifGir(h);

        // The grand total is awaited first because it appears only once both lines are
        // recalculated; the subtotal and VAT are then read from the same markup without waiting.
        Bekle(tabs, () => Assert.Equal("48.00", Toplam(tabs, "geneltoplam")));
        Assert.Equal("40.00", Toplam(tabs, "aratoplam"));
        Assert.Equal("8.00", Toplam(tabs, "kdvtoplami"));
        Buton(tabs, "fa-save");

        // The stored quote must carry account 1, type 39, total 48, both stock codes in line order
        // and a non-empty document number.
        Bekle(tabs, () => Assert.NotEmpty(h.Stored("teklif")));
        var teklif = (JObject)h.Stored("teklif")[0];
        Assert.Equal(1, (int)teklif["a_cari_id"]);
        Assert.Equal(39, (int)teklif["a_tur"]);
        Assert.Equal(48, (double)teklif["a_tuttop"]);
        Assert.Equal(new[] { "STK001", "STK002" }, teklif["detaylar"]!.Select(d => (string)d["skod"]));
        Assert.False(string.IsNullOrEmpty((string)teklif["a_bno"]));

        // After fa-repeat the list grid must show the account and the formatted total 48.00.
        Buton(tabs, "fa-repeat");
        Bekle(tabs, () => Assert.Contains("Kaya İnşaat", Hucreler(tabs)));
        Assert.Contains("48.00", Hucreler(tabs));
    }

    /// <summary>Answers the open question box (Evet / Hayır).</summary>
    private static void Yanitla(IRenderedComponent<TabPageLayout> tabs, string yanit)
    {
        Bekle(tabs, () => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        // Clicks the first box button whose text contains yanit, inside one renderer call as Tikla
        // does.
        Tikla(tabs, () => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains(yanit)));
        // Waiting for the box to close keeps a later Yanitla from finding and answering this same
        // box again.
        Bekle(tabs, () => Assert.Empty(tabs.FindAll(".quavinex-messagebox button")));
    }

    [Fact]
    public async Task J27_quote_is_approved_revised_with_its_history_and_made_into_a_listed_order()
    {
        await using var h = await Harness.Start();
        Kartlar(h);
        var tabs = TeklifGir(h);
        Buton(tabs, "fa-save");
        Bekle(tabs, () => Assert.NotEmpty(h.Stored("teklif")));

        // Opened again from the list, the saved quote is approved (the server asks first).
        Buton(tabs, "fa-repeat");
        Bekle(tabs, () => Assert.Contains("Kaya İnşaat", Hucreler(tabs)));
        // A double click on the account's cell opens the saved quote; its totals panel showing
        // 48.00 marks it as loaded.
        tabs.InvokeAsync(() => SonHucre(tabs, "Kaya İnşaat").DoubleClick()).GetAwaiter().GetResult();
        Bekle(tabs, () => Assert.Equal("48.00", Toplam(tabs, "geneltoplam")));
        // An order is made only from an approved quote; the approval answered No leaves it open.
        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "siparisolustur"));
        // The refusal appears as a toast, read through Uyarilar.
        Bekle(tabs, () => Assert.Contains("onaylanmamisbelgedenfaturaolusturulamaz", Uyarilar(tabs)));
        Buton(tabs, "fa-check");
        Yanitla(tabs, "Hayır");
        // Read without a wait: Yanitla has already waited for the box to close, and a No must
        // leave a_kesin at 0.
        Assert.Equal(0, (int)h.Stored("teklif")[0]["a_kesin"]);
        Buton(tabs, "fa-check");
        Yanitla(tabs, "Evet");
        // After Evet the stored a_kesin turns to 1; the wait covers the time the save takes.
        Bekle(tabs, () => Assert.Equal(1, (int)h.Stored("teklif")[0]["a_kesin"]));

        // Withdrawing the approval asks for the revision note and keeps the approved version as revision 1.
        Bekle(tabs, () => Assert.NotEmpty(tabs.FindAll("button i.fa-lock-open")));
        // The fa-lock-open button shows once the quote is approved; it brings up the revision note
        // field.
        Buton(tabs, "fa-lock-open");
        Bekle(tabs, () => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "revizyonaciklamasi"));
        // The note goes into the textarea or input beside the revizyonaciklamasi label before Onay
        // İptal is pressed, and comes back as revack of the stored revision.
        tabs.InvokeAsync(() => tabs.FindAll("label").Last(l => l.TextContent.Trim() == "revizyonaciklamasi").ParentElement!.QuerySelector("textarea, input")!.Change("fiyat farkı")).GetAwaiter().GetResult();
        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "Onay İptal"));
        Yanitla(tabs, "Evet");
        Bekle(tabs, () => Assert.NotEmpty(h.Stored("teklif_revizyon")));
        // Single asserts exactly one revision record: number 1, the note typed above, and the
        // quote open again with a_kesin 0.
        var revizyon = (JObject)h.Stored("teklif_revizyon").Single();
        Assert.Equal(1, (int)revizyon["rev_no"]);
        Assert.Equal("fiyat farkı", (string)revizyon["revack"]);
        Assert.Equal(0, (int)h.Stored("teklif")[0]["a_kesin"]);

        // The revision history shows the revised version with its lines and totals.
        Bekle(tabs, () => Assert.NotEmpty(tabs.FindAll("button i.fa-history")));
        // The history opens a TeklifRevizyonDetay component, which must list STK002 and show the
        // grand total as the raw input value 48, not the panel's 48.00.
        Buton(tabs, "fa-history");
        Bekle(tabs, () => Assert.NotEmpty(tabs.FindComponents<TeklifRevizyonDetay>()));
        var gecmis = tabs.FindComponent<TeklifRevizyonDetay>();
        Bekle(tabs, () => Assert.Contains("STK002", gecmis.Markup));
        Assert.Equal("48", gecmis.FindAll("label").Last(l => l.TextContent.Trim() == "geneltoplam").ParentElement!.QuerySelector("input")!.GetAttribute("value"));

        // Approved again, the quote makes an order, which opens with the quote's lines and is listed.
        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.QuerySelector("i.fa-check") != null));
        Yanitla(tabs, "Evet");
        Bekle(tabs, () => Assert.Equal(1, (int)h.Stored("teklif")[0]["a_kesin"]));
        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "siparisolustur"));
        // Making the order asks once more; after Evet exactly one order must be stored.
        Yanitla(tabs, "Evet");
        Bekle(tabs, () => Assert.NotEmpty(h.Stored("siparis")));
        var siparis = (JObject)h.Stored("siparis").Single();
        // The order carries type 33, account 1, a_yerid "1" equal to the quote's id as a string,
        // and its lines under satirlar with the key SKod, where the quote uses detaylar and skod.
        Assert.Equal(33, (int)siparis["a_tur"]);
        Assert.Equal(1, (int)siparis["a_cari_id"]);
        Assert.Equal("1", (string)siparis["a_yerid"]);
        Assert.Equal(new[] { "STK001", "STK002" }, siparis["satirlar"]!.Select(d => (string)d["SKod"]));
        // The opened order shows the quote's total, 48.00.
        Bekle(tabs, () => Assert.Equal("48.00", Toplam(tabs, "geneltoplam")));

        // Ac runs again in the same session to open the order list, which must show the new order
        // with its total.
        var liste = Ac<AlinanSiparisler>(h);
        Bekle(liste, () => Assert.Contains("Kaya İnşaat", Hucreler(liste)));
        Assert.Contains("48.00", Hucreler(liste));
    }

    [Fact]
    public async Task J27_quote_copied_from_the_list_takes_its_lines_and_is_stored_as_a_new_quote()
    {
        await using var h = await Harness.Start();
        Kartlar(h);
        var tabs = TeklifGir(h);
        Buton(tabs, "fa-save");
        Bekle(tabs, () => Assert.NotEmpty(h.Stored("teklif")));
        Buton(tabs, "fa-repeat");
        Bekle(tabs, () => Assert.Contains("Kaya İnşaat", Hucreler(tabs)));

        // A single click selects the row the copy acts on; fa-copy then opens a context menu whose
        // satisteklifi item opens the copy screen.
        Tikla(tabs, () => SonHucre(tabs, "Kaya İnşaat"));
        Buton(tabs, "fa-copy");
        Tikla(tabs, () => tabs.FindAll(".dxbl-context-menu li").Last(li => li.TextContent.Trim() == "satisteklifi"));
        Bekle(tabs, () => Assert.NotEmpty(tabs.FindComponents<VerilenTekliflerKopyala>()));
        var kopya = tabs.FindComponent<VerilenTekliflerKopyala>();
        // The copy screen counts as loaded once it shows the second line's code STK002.
        Bekle(tabs, () => Assert.Contains("STK002", kopya.Markup));
        Buton(tabs, "fa-save");

        // The copy is a second record: a_id 2, the same stock codes in order and the same total
        // 48.
        Bekle(tabs, () => Assert.Equal(2, h.Stored("teklif").Count));
        var yeni = (JObject)h.Stored("teklif")[1];
        Assert.Equal(2, (int)yeni["a_id"]);
        Assert.Equal(new[] { "STK001", "STK002" }, yeni["detaylar"]!.Select(d => (string)d["skod"]));
        Assert.Equal(48, (double)yeni["a_tuttop"]);
    }

    [Fact]
    public async Task J27_quote_without_an_account_is_refused_with_missing_information()
    {
        await using var h = await Harness.Start();
        Kartlar(h);
        var tabs = Ac<VerilenTeklifler>(h);
        YeniBelge(tabs);
        // One Vida line is entered, but no account is picked before saving.
        Satir(tabs, "Vida", 1);

        Buton(tabs, "fa-save");

        // The refusal is a toast containing eksikbilgiler, and no quote is stored.
        Bekle(tabs, () => Assert.Contains("eksikbilgiler", string.Join("\n", tabs.FindAll(".quavinex-toasts").Select(t => t.TextContent))));
        Assert.Empty(h.Stored("teklif"));
    }

    [Fact]
    public async Task J27_quote_line_picked_before_its_quantity_is_typed_takes_one()
    {
        await using var h = await Harness.Start();
        Kartlar(h);
        var tabs = Ac<VerilenTeklifler>(h);
        YeniBelge(tabs);
        Tikla(tabs, () => tabs.FindAll("a.dxbl-grid-command-new").Last());
        Bekle(tabs, () => Assert.NotEmpty(tabs.FindAll("tr.dxbl-grid-edit-row")));
        Sec(tabs, () => tabs.FindAll("tr.dxbl-grid-edit-row button[title='Seç']").First(), "Vida");
        Bekle(tabs, () => Assert.Contains(tabs.FindAll("tr.dxbl-grid-edit-row input"), i => i.GetAttribute("value")?.Contains("Vida") == true));
        // The line is kept right after the stock is picked, with no quantity typed.
        Tikla(tabs, () => tabs.FindAll("tr.dxbl-grid-edit-row a").First(a => a.TextContent == "Kaydet"));

        // One Vida: 1 x 10 plus 20% VAT gives 12.00.
        Bekle(tabs, () => Assert.Equal("12.00", Toplam(tabs, "geneltoplam")));
    }

    [Fact]
    public async Task J27_quote_lines_of_two_stocks_picked_at_once_before_a_quantity_is_typed_take_one_each()
    {
        await using var h = await Harness.Start();
        Kartlar(h);
        var tabs = Ac<VerilenTeklifler>(h);
        YeniBelge(tabs);
        Tikla(tabs, () => tabs.FindAll("a.dxbl-grid-command-new").Last());
        Bekle(tabs, () => Assert.NotEmpty(tabs.FindAll("tr.dxbl-grid-edit-row")));
        // Seç opens the stock list; the wait for Somun's row comes before any checkbox is ticked.
        Tikla(tabs, () => tabs.FindAll("tr.dxbl-grid-edit-row button[title='Seç']").First());
        Bekle(tabs, () => Assert.Contains("Somun", Hucreler(tabs)));
        // Each row is ticked through its checkbox in its own renderer call, and fa-check then
        // sends the ticked rows back together.
        foreach (var stok in new[] { "Vida", "Somun" })
            tabs.InvokeAsync(() => tabs.FindAll("tr.dxbl-grid-data-row").Last(r => r.TextContent.Contains(stok)).QuerySelector("input[type=checkbox]")!.Change(true)).GetAwaiter().GetResult();
        Buton(tabs, "fa-check");
        Bekle(tabs, () => Assert.Contains(tabs.FindAll("tr.dxbl-grid-edit-row input"), i => i.GetAttribute("value")?.Contains("Vida") == true));
        Tikla(tabs, () => tabs.FindAll("tr.dxbl-grid-edit-row a").First(a => a.TextContent == "Kaydet"));

        // Each line is one of its stock: 1 x 10 and 1 x 5, with 20% VAT.
        Bekle(tabs, () =>
        {
            // SatirHucreleri ties name and amount to one row, so an amount from another row or
            // from the totals cannot satisfy the check: Vida 10 + 2 = 12.00, Somun 5 + 1 = 6.00.
            Assert.Contains(tabs.FindAll("tr.dxbl-grid-data-row"), tr => SatirHucreleri(tr).Contains("Vida") && SatirHucreleri(tr).Contains("12.00"));
            Assert.Contains(tabs.FindAll("tr.dxbl-grid-data-row"), tr => SatirHucreleri(tr).Contains("Somun") && SatirHucreleri(tr).Contains("6.00"));
        });
        Bekle(tabs, () => Assert.Equal("18.00", Toplam(tabs, "geneltoplam")));
    }

    [Fact]
    public async Task J28_order_with_two_lines_is_stored_and_listed_with_its_total()
    {
        await using var h = await Harness.Start();
        var tabs = YeniSiparis(h);
        // A second line of 3 Somun joins the 2 Vida from YeniSiparis: 20 + 15 = 35 before VAT, 35
        // x 1.2 = 42.
        Satir(tabs, "Somun", 3);
        Bekle(tabs, () => Assert.Equal("42.00", Toplam(tabs, "geneltoplam")));
        Assert.Equal("35.00", Toplam(tabs, "aratoplam"));
        // The new line must be one row of the order screen's own grid, holding both the code and
        // the name.
        Assert.Contains(tabs.FindComponent<AlinanSiparislerYeni>().FindAll("tr.dxbl-grid-data-row"), tr => SatirHucreleri(tr).Contains("STK002") && SatirHucreleri(tr).Contains("Somun"));

        // The screen's save button is matched by its lowercase text kaydet.
        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "kaydet"));

        Bekle(tabs, () => Assert.NotEmpty(h.Stored("siparis")));
        var siparis = (JObject)h.Stored("siparis")[0];
        Assert.Equal(1, (int)siparis["a_cari_id"]);
        // Both lines are stored under satirlar.
        Assert.Equal(2, ((JArray)siparis["satirlar"]!).Count);
        Buton(tabs, "fa-repeat");
        Bekle(tabs, () => Assert.Contains("Kaya İnşaat", Hucreler(tabs)));
        Assert.Contains("42.00", Hucreler(tabs));
    }

    [Fact]
    public async Task J28_order_line_of_no_quantity_is_stored_with_a_zero_net_unit_price()
    {
        await using var h = await Harness.Start();
        var tabs = YeniSiparis(h);
        // A Somun line of quantity 0 adds nothing, so the total stays at Vida's 2 x 10 x 1.2 =
        // 24.00.
        Satir(tabs, "Somun", 0);
        Bekle(tabs, () => Assert.Equal("24.00", Toplam(tabs, "geneltoplam")));

        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "kaydet"));

        Bekle(tabs, () => Assert.NotEmpty(h.Stored("siparis")));
        var satirlar = (JArray)h.Stored("siparis")[0]["satirlar"]!;
        // Single over the lines by SKod asserts exactly one STK002 line, stored with NetBrmFiyat
        // 0.
        Assert.Equal(0, (double)satirlar.Single(s => (string)s["SKod"] == "STK002")["NetBrmFiyat"]!);
    }

    [Fact]
    public async Task J28_order_approved_then_withdrawn_keeps_a_revision_shown_in_its_revisions()
    {
        await using var h = await Harness.Start();
        Kartlar(h);
        // The order is written as an open record, a_kesin 0, with one line of 2 Vida and TutTop
        // 24, so the test starts from a saved order.
        Yaz(h, "siparis", new JArray { new JObject
        {
            ["a_id"] = 1, ["a_tur"] = 33, ["a_bno"] = "SIP-1", ["a_cari_id"] = 1, ["a_tarih"] = "2026-12-01T00:00:00", ["a_kesin"] = 0,
            ["satirlar"] = new JArray { new JObject { ["Sira"] = 1, ["Tur"] = 33, ["StokId"] = 1, ["SKod"] = "STK001", ["StokAdi"] = "Vida", ["SatirBirim"] = "ADET",
                ["SatirBirimCarpan"] = 1, ["SatirBirimMiktar"] = 2, ["SatirBirimFiyat"] = 10, ["Kdv"] = 20, ["TutTop"] = 24 } }
        } });
        var tabs = Ac<AlinanSiparisler>(h);
        Bekle(tabs, () => Assert.Contains("Kaya İnşaat", Hucreler(tabs)));
        // Opened by a double click, the order counts as loaded once its screen's markup holds
        // STK001.
        tabs.InvokeAsync(() => SonHucre(tabs, "Kaya İnşaat").DoubleClick()).GetAwaiter().GetResult();
        Bekle(tabs, () => Assert.Contains("STK001", tabs.FindComponent<AlinanSiparislerYeni>().Markup));

        // kaydetveonayla asks before approving; after Evet the stored a_kesin becomes 1.
        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "kaydetveonayla"));
        Yanitla(tabs, "Evet");
        Bekle(tabs, () => Assert.Equal(1, (int)h.Stored("siparis")[0]["a_kesin"]));

        // Withdrawn with a note: the approved order is kept as revision 1 and the order is open again.
        Bekle(tabs, () => Assert.Contains(tabs.FindAll("button"), b => b.TextContent.Trim() == "onayiptal"));
        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "onayiptal"));
        Bekle(tabs, () => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "revizyonaciklamasi"));
        tabs.InvokeAsync(() => tabs.FindAll("label").Last(l => l.TextContent.Trim() == "revizyonaciklamasi").ParentElement!.QuerySelector("textarea, input")!.Change("miktar değişti")).GetAwaiter().GetResult();
        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "Onay İptal"));
        Yanitla(tabs, "Evet");
        Bekle(tabs, () => Assert.NotEmpty(h.Stored("siparis_revizyon")));
        var revizyon = (JObject)h.Stored("siparis_revizyon").Single();
        // The tuple compares the revision number, the note and siparis_id, which must equal the
        // order's a_id 1.
        Assert.Equal((1, "miktar değişti", 1), ((int)revizyon["rev_no"], (string)revizyon["revack"], (int)revizyon["siparis_id"]));
        Assert.Equal(0, (int)h.Stored("siparis")[0]["a_kesin"]);

        // The revizyonlar button opens SiparisRevizyonDetay, which must show the revised line
        // STK001.
        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "revizyonlar"));
        Bekle(tabs, () => Assert.NotEmpty(tabs.FindComponents<SiparisRevizyonDetay>()));
        Bekle(tabs, () => Assert.Contains("STK001", tabs.FindComponent<SiparisRevizyonDetay>().Markup));
    }

    [Fact]
    public async Task J28_order_takes_the_lines_of_the_accounts_quote()
    {
        await using var h = await Harness.Start();
        Kartlar(h);
        // The quote is written approved, a_kesin 1, for account 1 with one line of 4 Somun at 5;
        // the order below has the same account and no lines.
        Yaz(h, "teklif", new JArray { new JObject
        {
            ["a_id"] = 1, ["a_tur"] = 39, ["a_bno"] = "T-1", ["a_cari_id"] = 1, ["a_kesin"] = 1,
            ["detaylar"] = new JArray { new JObject { ["sid"] = 2, ["skod"] = "STK002", ["sadi"] = "Somun", ["sira"] = 1, ["sirano"] = 1, ["sbrmmik"] = 4, ["smik"] = 4, ["sbrmcarp"] = 1,
                ["sbrmfiy"] = 5, ["sfiyat"] = 5, ["skdvo"] = 20, ["sisko"] = 0, ["sdovtur"] = 0, ["sdovkur"] = 1, ["sabirim"] = "ADET" } }
        } });
        Yaz(h, "siparis", new JArray { new JObject { ["a_id"] = 1, ["a_tur"] = 33, ["a_bno"] = "SIP-1", ["a_cari_id"] = 1, ["a_tarih"] = "2026-12-01T00:00:00", ["satirlar"] = new JArray() } });
        var tabs = Ac<AlinanSiparisler>(h);
        Bekle(tabs, () => Assert.Contains("Kaya İnşaat", Hucreler(tabs)));
        tabs.InvokeAsync(() => SonHucre(tabs, "Kaya İnşaat").DoubleClick()).GetAwaiter().GetResult();
        // teklifaktar is looked up only after the opened order shows it.
        Bekle(tabs, () => Assert.Contains(tabs.FindAll("button"), b => b.TextContent.Trim() == "teklifaktar"));

        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "teklifaktar"));
        Bekle(tabs, () => Assert.Contains("Somun", Hucreler(tabs)));
        // The Somun row of the quote list is ticked, and aktar moves it into the order.
        tabs.InvokeAsync(() => tabs.FindAll("tr.dxbl-grid-data-row").Last(r => r.TextContent.Contains("Somun")).QuerySelector("input[type=checkbox]")!.Change(true)).GetAwaiter().GetResult();
        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "aktar"));

        // The order takes the line and shows it with its total.
        Bekle(tabs, () => Assert.Single((JArray)h.Stored("siparis")[0]["satirlar"]!));
        Assert.Equal(2, (int)h.Stored("siparis")[0]["satirlar"]![0]!["StokId"]!);
        var siparis = tabs.FindComponent<AlinanSiparislerYeni>();
        Bekle(tabs, () => Assert.Contains("STK002", siparis.Markup));
        // The total is read from the cell after the geneltoplam cell inside the order screen, not
        // with Toplam: 4 x 5 x 1.2 = 24.00.
        Bekle(tabs, () => Assert.Equal("24.00", siparis.FindAll("td").Last(td => td.TextContent.Trim() == "geneltoplam").NextElementSibling!.TextContent.Trim()));
    }

    /// <summary>Prints the approved document of the list in its default design and waits for its preview showing the customer, the total and the line.</summary>
    private static void Yazdirilir(Harness h, IRenderedComponent<TabPageLayout> tabs, int raporId, string toplam)
    {
        // A report record with the caller's rapor_id is marked default_rapor and carries a minimal
        // layout. Callers pass the result of Ac as an argument, so the list is already open when
        // this record is written.
        Yaz(h, "rapor", new JArray { new JObject { ["id"] = 1, ["adi"] = "Belge", ["rapor_id"] = raporId, ["default_rapor"] = true, ["dosya"] = "<XtraReport Name=\"Belge\" DisplayName=\"Belge\" />" } });
        Bekle(tabs, () => Assert.Contains("Kaya İnşaat", Hucreler(tabs)));
        // A single click selects the row before fa-print, and the print screen counts as open once
        // a FaturaRaporu component exists.
        Tikla(tabs, () => SonHucre(tabs, "Kaya İnşaat"));
        Buton(tabs, "fa-print");
        Bekle(tabs, () => Assert.NotEmpty(tabs.FindComponents<Client.Pages.SatisDagitim.Fatura.Raporlar.FaturaRaporu>()));
        // The tarayicidaac check box is set to false before yazdir is pressed.
        tabs.InvokeAsync(() => tabs.FindAll("label").Last(l => l.TextContent.Trim() == "tarayicidaac").ParentElement!.QuerySelector("input")!.Change(false)).GetAwaiter().GetResult();
        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "yazdir"));
        // The preview counts as shown when one viewer row holds both the account name and the
        // total, and a detail row holds STK001 with Vida.
        Bekle(tabs, () => Assert.Contains(tabs.FindAll(".dxbr-viewer tr"), r => r.TextContent.Contains("Kaya İnşaat") && r.TextContent.Contains(toplam)));
        Assert.Contains(tabs.FindAll(".dxbr-detail tr"), r => r.TextContent.Contains("STK001") && r.TextContent.Contains("Vida"));
    }

    [Fact]
    public async Task J27_approved_quote_prints_from_the_list_with_its_customer_lines_and_total()
    {
        await using var h = await Harness.Start();
        Kartlar(h);
        Yaz(h, "teklif", new JArray { new JObject
        {
            ["a_id"] = 1, ["a_tur"] = 39, ["a_bno"] = "T-1", ["a_cari_id"] = 1, ["a_kesin"] = 1, ["a_tuttop"] = 24,
            ["detaylar"] = new JArray { new JObject { ["sid"] = 1, ["skod"] = "STK001", ["sadi"] = "Vida", ["sira"] = 1, ["sirano"] = 1, ["sbrmmik"] = 2, ["smik"] = 2, ["sbrmcarp"] = 1,
                ["sbrmfiy"] = 10, ["sfiyat"] = 10, ["skdvo"] = 20, ["sisko"] = 0, ["sdovtur"] = 0, ["sdovkur"] = 1, ["sabirim"] = "ADET" } }
        } });
        // The written quote's total of 24 is passed as the text the preview must show.
        Yazdirilir(h, Ac<VerilenTeklifler>(h), 29, "24");
    }

    [Fact]
    public async Task J28_approved_order_prints_from_the_list_with_its_customer_lines_and_total()
    {
        await using var h = await Harness.Start();
        Kartlar(h);
        Yaz(h, "siparis", new JArray { new JObject
        {
            ["a_id"] = 1, ["a_tur"] = 33, ["a_bno"] = "SIP-1", ["a_cari_id"] = 1, ["a_tarih"] = "2026-12-01T00:00:00", ["a_kesin"] = 1,
            ["satirlar"] = new JArray { new JObject { ["Sira"] = 1, ["Tur"] = 33, ["StokId"] = 1, ["SKod"] = "STK001", ["StokAdi"] = "Vida", ["SatirBirim"] = "ADET",
                ["SatirBirimCarpan"] = 1, ["SatirBirimMiktar"] = 2, ["SatirBirimFiyat"] = 10, ["Kdv"] = 20, ["TutTop"] = 24 } }
        } });
        Yazdirilir(h, Ac<AlinanSiparisler>(h), 27, "24");
    }

    /// <summary>
    /// Joins the text of every toast container with line breaks, so a Contains check finds a
    /// message key in any toast.
    /// </summary>
    private static string Uyarilar(IRenderedComponent<TabPageLayout> tabs)
        => string.Join("\n", tabs.FindAll(".quavinex-toasts").Select(t => t.TextContent));

    [Fact]
    public async Task J29_invoice_without_an_account_is_refused_and_says_why()
    {
        await using var h = await Harness.Start();
        Kartlar(h);
        // The invoice screen is opened directly and taken as ready once its grid shows the new-row
        // link.
        var tabs = Ac<SatisFaturasiYeni>(h);
        Bekle(tabs, () => Assert.NotEmpty(tabs.FindAll("a.dxbl-grid-command-new")));
        Satir(tabs, "Vida", 2);
        // The document number SF-1 goes into the element right after the belgeno label, so the
        // account is the only thing missing.
        await tabs.InvokeAsync(() => tabs.FindAll("label").Last(l => l.TextContent.Trim() == "belgeno").NextElementSibling!.Change("SF-1"));

        Buton(tabs, "fa-save");

        // The toast names the account code, and no invoice is stored.
        Bekle(tabs, () => Assert.Contains("carihesapkoduhatali", Uyarilar(tabs)));
        Assert.Empty(h.Stored("fatura"));
    }

    [Fact]
    public async Task J31_approved_quote_made_into_an_invoice_and_a_waybill_opens_them_with_its_lines()
    {
        await using var h = await Harness.Start();
        Kartlar(h);
        Yaz(h, "teklif", new JArray { new JObject
        {
            // a_did 0 and a_dkur 1 match the currency card with id 0 and rate 1; the line holds 2
            // x 10 with 4 VAT and 24 in all.
            ["a_id"] = 1, ["a_tur"] = 39, ["a_bno"] = "T-1", ["a_cari_id"] = 1, ["a_kesin"] = 1, ["a_did"] = 0, ["a_dkur"] = 1, ["a_tarih"] = "2026-12-01T00:00:00", ["a_tuttop"] = 24,
            ["detaylar"] = new JArray { new JObject { ["sid"] = 1, ["skod"] = "STK001", ["sadi"] = "Vida", ["sira"] = 1, ["sirano"] = 1, ["sbrmmik"] = 2, ["smik"] = 2, ["sbrmcarp"] = 1,
                ["sbrmfiy"] = 10, ["sfiyat"] = 10, ["skdvo"] = 20, ["sisko"] = 0, ["sdovtur"] = 0, ["sdovkur"] = 1, ["sabirim"] = "ADET", ["tut_kdv"] = 4, ["tut_top"] = 24 } }
        } });
        var tabs = Ac<VerilenTeklifler>(h);
        Bekle(tabs, () => Assert.Contains("Kaya İnşaat", Hucreler(tabs)));
        tabs.InvokeAsync(() => SonHucre(tabs, "Kaya İnşaat").DoubleClick()).GetAwaiter().GetResult();
        // fa-lock-open shows once the approved quote is open, as in the approval test.
        Bekle(tabs, () => Assert.NotEmpty(tabs.FindAll("button i.fa-lock-open")));

        // faturaolustur asks first; after Evet a SatisFaturasiYeni component opens inside the
        // layout with the account's name.
        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "faturaolustur"));
        Yanitla(tabs, "Evet");
        Bekle(tabs, () => Assert.NotEmpty(tabs.FindComponents<SatisFaturasiYeni>()));
        var fatura = tabs.FindComponent<SatisFaturasiYeni>();
        Bekle(tabs, () => Assert.Contains("Kaya İnşaat", fatura.Markup));
        // A line row must show 24.00, that is 2 x 10 x 1.2.
        Bekle(tabs, () => Assert.Contains(fatura.FindAll("tr.dxbl-grid-data-row"), tr => tr.TextContent.Contains("24.00")));
        var kayit = (JObject)h.Stored("fatura").Single();
        // Exactly one invoice is stored, with a_yer TEKLIF, a_yerid "1" like the quote's id,
        // account 1 and type 11.
        Assert.Equal(("TEKLIF", "1", 1, 11), ((string)kayit["a_yer"], (string)kayit["a_yerid"], (int)kayit["a_cari_id"], (int)kayit["a_tur"]));

        // From the same quote screen, irsaliyeolustur makes the waybill, checked the same way
        // through its row and its stored a_yer.
        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "irsaliyeolustur"));
        Yanitla(tabs, "Evet");
        Bekle(tabs, () => Assert.NotEmpty(tabs.FindComponents<SatisIrsaliyesiYeni>()));
        var irsaliye = tabs.FindComponent<SatisIrsaliyesiYeni>();
        Bekle(tabs, () => Assert.Contains(irsaliye.FindAll("tr.dxbl-grid-data-row"), tr => tr.TextContent.Contains("24.00")));
        Assert.Equal("TEKLIF", (string)h.Stored("irsaliye").Single()["a_yer"]);
    }

    [Fact]
    public async Task J31_purchase_slip_is_converted_into_a_purchase_invoice_that_opens_with_its_lines()
    {
        await using var h = await Harness.Start();
        Kartlar(h);
        Yaz(h, "fatura", new JArray { new JObject
        {
            // The slip is written with type 71 and today's date, with one line of 3 x 10 and 20%
            // VAT.
            ["a_id"] = 1, ["a_tur"] = 71, ["a_bno"] = "AF-1", ["a_cari_id"] = 1, ["a_tarih"] = DateTime.Today,
            ["faturaDetay"] = new JArray { new JObject { ["a_stok_id"] = 1, ["a_mik"] = 3, ["a_sbrmmik"] = 3, ["a_sbrmcrp"] = 1, ["a_sbrmfiy"] = 10, ["a_kdv"] = 20 } }
        } });
        var tabs = Ac<FaturaCevir>(h);
        Bekle(tabs, () => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "kaynakbelge"));
        // The source select is set to "71", the slip's type, and the account is then picked from
        // its list page before bul.
        tabs.InvokeAsync(() => tabs.FindAll("label").Last(l => l.TextContent.Trim() == "kaynakbelge").ParentElement!.QuerySelector("select")!.Change("71")).GetAwaiter().GetResult();
        Sec(tabs, () => tabs.FindAll("label").Last(l => l.TextContent.Trim() == "cari").ParentElement!.QuerySelector("button[title='Seç']")!, "Kaya İnşaat");
        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "bul"));

        // The found slip shows its number and its total 36: 3 x 10 = 30 plus 6 VAT.
        Bekle(tabs, () => Assert.Contains("AF-1", Hucreler(tabs)));
        Assert.Contains("36", Hucreler(tabs));
        tabs.InvokeAsync(() => tabs.FindAll("tr.dxbl-grid-data-row").Last(r => r.TextContent.Contains("AF-1")).QuerySelector("input[type=checkbox]")!.Change(true)).GetAwaiter().GetResult();
        Buton(tabs, "fa-copy");
        // The question to open the new invoice comes in the session's message box, which the app draws.
        var kutu = h.Ctx.Render<MessageBoxModal>();
        // The message box is rendered before kaydet, and its buttons are awaited and clicked
        // through its own renderer kutu rather than through tabs.
        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "kaydet"));
        kutu.WaitForAssertion(() => Assert.NotEmpty(kutu.FindAll(".quavinex-messagebox button")));
        kutu.InvokeAsync(() => kutu.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Evet")).Click()).GetAwaiter().GetResult();

        // The invoice of the target type carries the slip's lines and opens in the purchase invoice screen.
        var fatura = (JObject)h.Stored("fatura").Last();
        // The last stored invoice is the new one: type 17, account 1 and a_id 2 after the slip's
        // 1; its first line carries stock 1 and quantity 3.
        Assert.Equal((17, 1, 2), ((int)fatura["a_tur"], (int)fatura["a_cari_id"], (int)fatura["a_id"]));
        Assert.Equal((1, 3.0), ((int)fatura["faturaDetay"]![0]!["a_stok_id"]!, (double)fatura["faturaDetay"]![0]!["a_sbrmmik"]!));
        // The purchase invoice screen then opens and shows the Vida line.
        Bekle(tabs, () => Assert.NotEmpty(tabs.FindComponents<Client.Pages.SatinAlma.Fatura.AlisFaturasiKayit>()));
        Bekle(tabs, () => Assert.Contains("Vida", tabs.FindComponent<Client.Pages.SatinAlma.Fatura.AlisFaturasiKayit>().Markup));
    }

    [Fact]
    public async Task J32_vehicle_list_refused_says_why_and_uncovers_the_page()
    {
        await using var h = await Harness.Start();
        // No one is signed in, so the stand-in refuses the vehicle list.
        var tabs = h.Ctx.Render<TabPageLayout>();
        // OpenPage is called on the layout instance directly, without Ac, so there is no login,
        // main layout or permission wait; the tuple goes to the page as its parameter.
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<Araclar>(("LEFTMENUCLICK", 123)));

        Bekle(tabs, () => Assert.Contains("listelenirkenbirhataolustu", Uyarilar(tabs)));
        // After the failure no loading overlay may be left over the page.
        Assert.Empty(tabs.FindAll(".quavinex-loading-overlay"));
    }

    [Fact]
    public async Task J32_vehicle_is_stored_and_listed_and_one_without_plate_is_refused()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<Araclar>(h);
        Buton(tabs, "fa-plus");
        Bekle(tabs, () => Assert.NotEmpty(tabs.FindAll("label").Where(l => l.TextContent.Trim() == "aracplakasi")));
        // Girdi finds the input beside a label afresh on each call, since renders replace
        // elements.
        IElement Girdi(string etiket) => tabs.FindAll("label").Last(l => l.TextContent.Trim() == etiket).ParentElement!.QuerySelector("input")!;
        await tabs.InvokeAsync(() => Girdi("arackodu").Change("A01"));
        await tabs.InvokeAsync(() => Girdi("aracadi").Change("Kamyonet"));
        // Saved with a code and a name but no plate, the vehicle is refused by a toast and nothing
        // is stored.
        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "kaydet"));
        Bekle(tabs, () => Assert.Contains("aracbilgilerinieksiksizdoldurunuz", Uyarilar(tabs)));
        Assert.Empty(h.Stored("araclar"));

        // With the plate typed, saving stores a record with plaka and kod, and the list grid then
        // shows the vehicle's name.
        await tabs.InvokeAsync(() => Girdi("aracplakasi").Change("34 ABC 123"));
        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "kaydet"));

        Bekle(tabs, () => Assert.Contains(h.Stored("araclar"), a => (string)a["plaka"] == "34 ABC 123" && (string)a["kod"] == "A01"));
        Bekle(tabs, () => Assert.Contains("Kamyonet", Hucreler(tabs)));
    }
}
