/*
 * Runs sales screens end to end under bUnit and xUnit. Each test starts a Harness, seeds tables as
 * JSON files, opens screens inside the tab host, drives them with clicks and input changes, then
 * checks the rendered cells and the rows the harness reports as stored. Helpers find elements by
 * label text, icon class or cell text. Every wait retries an assertion for up to ten seconds while
 * rendering catches up. Ac logs in and waits for permissions before any screen opens. Picking the
 * account and adding lines come before a save, and stored rows are read back by index in the order
 * they were added.
 */
using AngleSharp.Dom;
using Bunit;
using Client.Components.General;
using Client.Components.Utilities;
using Client.Pages.SatisDagitim.İrsaliye;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Client.Tests;

/// <summary>
/// Groups the tests for sales invoices, waybills, orders and vehicles. Every helper is static and
/// works on the tab host returned by Ac, so a test keeps its state only in its harness and that
/// harness's data folder.
/// </summary>
public class SalesInvoiceTests
{
    private static IRenderedComponent<TabPageLayout> Ac<T>(Harness h)
    {
        // Ac logs in first, then renders the main layout so the permission manager can initialise.
        // Only after that does it open screen T through the harness. Every call renders the layout
        // again, which is why the list checks after a save run on a separate host from the editing
        // screen.
        h.Login();
        var layout = h.Ctx.Render<Client.Shared.MainLayout>();
        // The screen opens only after Initialized turns true, so it never renders while
        // permissions are still loading. If the flag stays false for ten seconds, the test fails
        // here.
        layout.WaitForAssertion(() => Assert.True(h.Get<PermissionManager>().Initialized), TimeSpan.FromSeconds(10));
        return h.Open<T>();
    }

    /// <summary>
    /// Bekle retries the assertion until it passes or ten seconds pass, because screens load their
    /// data and rerender asynchronously. It guards markup checks and also reads of the harness's
    /// stored rows, since those appear only after a save handler finishes.
    /// </summary>
    internal static void Bekle(IRenderedComponent<TabPageLayout> tabs, Action kosul) => tabs.WaitForAssertion(kosul, TimeSpan.FromSeconds(10));

    /// <summary>
    /// Tikla calls the finder inside the renderer's dispatcher, so the element comes from the
    /// markup as it stands at click time rather than from an earlier snapshot. The call blocks
    /// until the dispatched click returns.
    /// </summary>
    internal static void Tikla(IRenderedComponent<TabPageLayout> tabs, Func<IElement> bul)
        => tabs.InvokeAsync(() => bul().Click()).GetAwaiter().GetResult();

    /// <summary>The tab host draws a screen's footer once the screen has loaded (the invoice's after its taxpayer query, later than its lines and totals): the button is waited for.</summary>
    private static void Buton(IRenderedComponent<TabPageLayout> tabs, string ikon)
    {
        // The wait comes first so that a footer not drawn yet fails only after the timeout,
        // instead of making Last throw at once.
        Bekle(tabs, () => Assert.Contains(tabs.FindAll("button"), b => b.QuerySelector("i")?.ClassList.Contains(ikon) == true));
        // Last takes the final matching button in markup order, so if several open screens draw
        // the same icon, the latest one in the markup is clicked. The null-conditional skips
        // buttons that have no icon element.
        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.QuerySelector("i")?.ClassList.Contains(ikon) == true));
    }

    /// <summary>
    /// Yaz replaces the whole table file with the given rows. The file is named after the table
    /// with '/' turned into '_', so "kasa/kasaislem" becomes kasa_kasaislem.json. A later call for
    /// the same table overwrites the earlier one, which is how the unit-price test swaps the stock
    /// table.
    /// </summary>
    private static void Yaz(Harness h, string tablo, JArray kayitlar)
        => File.WriteAllText(Path.Combine(h.DataFolder, tablo.Replace('/', '_') + ".json"), kayitlar.ToString());

    /// <summary>
    /// Girdi takes the last label whose trimmed text equals the caption and returns the first
    /// input, textarea or select under that label's parent. A missing label throws, so callers
    /// first wait for a label of the form to appear.
    /// </summary>
    private static IElement Girdi(IRenderedComponent<TabPageLayout> tabs, string etiket)
        => tabs.FindAll("label").Last(l => l.TextContent.Trim() == etiket).ParentElement!.QuerySelector("input, textarea, select")!;

    /// <summary>
    /// Hucreler collects the trimmed text of every data cell in every grid of the host, so a value
    /// shown in any open list or popup counts. Tests match exact cell texts such as "42.00".
    /// </summary>
    internal static List<string> Hucreler(IRenderedComponent<TabPageLayout> tabs)
        => tabs.FindAll("tr.dxbl-grid-data-row td").Select(td => td.TextContent.Trim()).ToList();

    /// <summary>
    /// Uyarilar joins the text of all toast containers with newlines. Tests search it for a message
    /// key, so a toast left over from an earlier step could also match.
    /// </summary>
    private static string Uyarilar(IRenderedComponent<TabPageLayout> tabs)
        => string.Join("\n", tabs.FindAll(".quavinex-toasts").Select(t => t.TextContent));


    internal static void Kartlar(Harness h)
    {
        // The account card carries an address and a tax number, which the first invoice test
        // expects to be copied onto the stored invoice.
        Yaz(h, "cari", new JArray { new JObject { ["id"] = 1, ["kod"] = "C001", ["adi"] = "Kaya İnşaat", ["fadres1"] = "Liman Cad. 4", ["vn"] = "1234567890" } });
        // Two stocks are seeded at prices 10 and 5, each with 20 in its VAT fields. Every invoice
        // total in this file comes from them, for example 2 × 10 = 20 plus 20 % = 24.
        Yaz(h, "stok", new JArray
        {
            new JObject { ["id"] = 1, ["kod"] = "STK001", ["adi"] = "Vida", ["a_birim"] = "ADET", ["a_sfiyat"] = 10.0, ["a_sakdvor"] = 20, ["a_tpsakdvor"] = 20, ["a_tur"] = "1" },
            new JObject { ["id"] = 2, ["kod"] = "STK002", ["adi"] = "Somun", ["a_birim"] = "ADET", ["a_sfiyat"] = 5.0, ["a_sakdvor"] = 20, ["a_tpsakdvor"] = 20, ["a_tur"] = "1" }
        });
        // One currency row is seeded with rate 1, so line amounts need no conversion.
        Yaz(h, "doviz", new JArray { new JObject { ["id"] = 0, ["kod"] = "TL", ["adi"] = "Türk Lirası", ["kisaAdi"] = "TRY", ["mbsatis"] = 1, ["kur"] = 1 } });
    }

    /// <summary>Picks from a picker's drop-down list ("Liste"), as a user does with a click on the row.</summary>
    private static void Listeden(IRenderedComponent<TabPageLayout> tabs, string etiket, string metin)
    {
        // The box is looked up again on each call, so each step sees the picker as it was
        // rerendered after the previous click.
        IElement Kutu() => tabs.FindAll("label").Last(l => l.TextContent.Trim() == etiket).ParentElement!;
        Tikla(tabs, () => Kutu().QuerySelector("button[title='Liste']")!);
        // An entry matches on its exact text or on a " - name" ending, so an item shown as a code,
        // a dash and the name is found by the name alone.
        Bekle(tabs, () => Assert.Contains(Kutu().QuerySelectorAll("td, .dropdown-item"), e => e.TextContent.Trim() == metin || e.TextContent.Trim().EndsWith(" - " + metin)));
        Tikla(tabs, () => Kutu().QuerySelectorAll("td, .dropdown-item").Last(e => e.TextContent.Trim() == metin || e.TextContent.Trim().EndsWith(" - " + metin)));
    }

    /// <summary>
    /// SonHucre returns the last data cell whose trimmed text equals the value. When the value
    /// appears in several grids, the one latest in the markup wins.
    /// </summary>
    internal static IElement SonHucre(IRenderedComponent<TabPageLayout> tabs, string metin)
        => tabs.FindAll("tr.dxbl-grid-data-row td").Last(td => td.TextContent.Trim() == metin);

    /// <summary>Picks with a picker's list page: "Seç" opens it as a popup, a double click sends the row back.</summary>
    internal static void Sec(IRenderedComponent<TabPageLayout> tabs, Func<IElement> sec, string metin)
    {
        Tikla(tabs, sec);
        // Waiting for the text in any grid cell gives the popup list time to load its rows before
        // the double click.
        Bekle(tabs, () => Assert.Contains(metin, Hucreler(tabs)));
        // The double click is dispatched like a click and sends the last matching row back to the
        // picker that opened the list.
        tabs.InvokeAsync(() => SonHucre(tabs, metin).DoubleClick()).GetAwaiter().GetResult();
    }

    /// <summary>A new line of the document grid: the stock from the stock list, then the quantity, then the line is kept.</summary>
    internal static void Satir(IRenderedComponent<TabPageLayout> tabs, string stok, double miktar)
    {
        // The new-row command of the last grid in the markup starts an edit row. The wait makes
        // sure that row exists before its picker is used.
        Tikla(tabs, () => tabs.FindAll("a.dxbl-grid-command-new").Last());
        Bekle(tabs, () => Assert.NotEmpty(tabs.FindAll("tr.dxbl-grid-edit-row")));
        // The first Seç button inside the edit row is used as the stock picker.
        Sec(tabs, () => tabs.FindAll("tr.dxbl-grid-edit-row button[title='Seç']").First(), stok);
        // The quantity is entered only after an edit-row input shows the stock's name, which means
        // the pick has landed.
        Bekle(tabs, () => Assert.Contains(tabs.FindAll("tr.dxbl-grid-edit-row input"), i => i.GetAttribute("value")?.Contains(stok) == true));
        // The quantity goes into the first number input, formatted with the invariant culture, so
        // 2.5 is written "2.5" whatever the machine's locale.
        tabs.InvokeAsync(() => tabs.FindAll("tr.dxbl-grid-edit-row input[type=number]").First().Change(miktar.ToString(System.Globalization.CultureInfo.InvariantCulture))).GetAwaiter().GetResult();
        // The Kaydet link commits the row. Waiting for the edit row to vanish means the next Satir
        // call, or a totals check, sees the committed line.
        Tikla(tabs, () => tabs.FindAll("tr.dxbl-grid-edit-row a").First(a => a.TextContent == "Kaydet"));
        Bekle(tabs, () => Assert.Empty(tabs.FindAll("tr.dxbl-grid-edit-row")));
    }

    /// <summary>The text in the cell beside a caption of the totals table.</summary>
    internal static string Toplam(IRenderedComponent<TabPageLayout> tabs, string baslik)
        => tabs.FindAll("td").Last(td => td.TextContent.Trim() == baslik).NextElementSibling!.TextContent.Trim();

    /// <summary>A new sales invoice opened as the menu does, for the account with a line of 2 Vida (10 each, VAT 20%).</summary>
    private static IRenderedComponent<TabPageLayout> YeniFatura(Harness h)
    {
        // Seeds the cards, opens the new-invoice screen, waits for the account caption, picks the
        // account and adds 2 × Vida. The invoice then stands at 20 before VAT and 24 with it,
        // before any test adds more.
        Kartlar(h);
        var tabs = Ac<Client.Pages.SatisDagitim.Fatura.SatisFaturasiYeni>(h);
        Bekle(tabs, () => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "cari"));
        CariSec(tabs);
        Satir(tabs, "Vida", 2);
        return tabs;
    }

    /// <summary>A new sales waybill for the account Kaya İnşaat, picked with the account list.</summary>
    private static IRenderedComponent<TabPageLayout> YeniIrsaliye(Harness h)
    {
        // Opens the same way as YeniFatura but on the new-waybill screen, and adds no line, so
        // each waybill test adds its own.
        Kartlar(h);
        var tabs = Ac<SatisIrsaliyesiYeni>(h);
        Bekle(tabs, () => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "cari"));
        CariSec(tabs);
        return tabs;
    }

    /// <summary>Picks the account Kaya İnşaat with the header's account list ("Seç").</summary>
    internal static void CariSec(IRenderedComponent<TabPageLayout> tabs) =>
        Sec(tabs, () => tabs.FindAll("label").Last(l => l.TextContent.Trim() == "cari").ParentElement!.QuerySelector("button[title='Seç']")!, "Kaya İnşaat");

    [Fact]
    public async Task J29_invoice_with_two_lines_for_an_account_shows_its_totals_is_stored_listed_and_updated_when_reopened()
    {
        // The harness is disposed when the test ends, along with its data folder state.
        await using var h = await Harness.Start();
        var tabs = YeniFatura(h);
        // Worked totals: Vida 2 × 10 = 20 plus Somun 3 × 5 = 15 gives 35 before VAT, 7 of VAT at
        // 20 %, and 42 in all.
        Satir(tabs, "Somun", 3);
        // Only the grand total is waited for. The subtotal and VAT total are then read at once, on
        // the assumption that they appear in the same render.
        Bekle(tabs, () => Assert.Equal("42.00", Toplam(tabs, "geneltoplam")));
        Assert.Equal("35.00", Toplam(tabs, "aratoplam"));
        Assert.Equal("7.00", Toplam(tabs, "kdvtoplami"));
        Assert.Contains(tabs.FindAll("tr.dxbl-grid-data-row"), tr => tr.TextContent.Contains("STK002") && tr.TextContent.Contains("Somun"));
        Buton(tabs, "fa-save");
        Bekle(tabs, () => Assert.NotEmpty(h.Stored("fatura")));
        // Index 0 is the only invoice stored so far. Its account id, type 11 and number come from
        // the screen, and the address and tax number are copied from the account card.
        var fatura = (JObject)h.Stored("fatura")[0];
        Assert.Equal(1, (int)fatura["a_cari_id"]);
        Assert.Equal(11, (int)fatura["a_tur"]);
        Assert.False(string.IsNullOrEmpty((string)fatura["a_bno"]));
        Assert.Equal("Liman Cad. 4", (string)fatura["a_fadres1"]);
        Assert.Equal("1234567890", (string)fatura["a_fvno"]);

        // The invoice list opens on a new host, and its row must show the account and the grand
        // total 42.00.
        var liste = Ac<Client.Pages.SatisDagitim.Fatura.SatisFaturasi>(h);
        Bekle(liste, () => Assert.Contains("Kaya İnşaat", Hucreler(liste)));
        Assert.Contains("42.00", Hucreler(liste));

        // Reopened from the list with the Vida line's quantity changed to 5, it is saved as an update of the same invoice.
        liste.InvokeAsync(() => SonHucre(liste, "Kaya İnşaat").DoubleClick()).GetAwaiter().GetResult();
        Bekle(liste, () => Assert.NotEmpty(liste.FindComponents<Client.Pages.SatisDagitim.Fatura.SatisFaturasiYeni>()));
        var ekran = liste.FindComponent<Client.Pages.SatisDagitim.Fatura.SatisFaturasiYeni>();
        Bekle(liste, () => Assert.Contains(ekran.FindAll("tr.dxbl-grid-data-row"), tr => tr.TextContent.Contains("Somun")));
        // The Düzenle link on the Vida row puts that line into edit, and its first number input
        // then takes 5.
        Tikla(liste, () => ekran.FindAll("tr.dxbl-grid-data-row").Last(tr => tr.TextContent.Contains("Vida")).QuerySelectorAll("a").First(a => a.TextContent == "Düzenle"));
        Bekle(liste, () => Assert.NotEmpty(ekran.FindAll("tr.dxbl-grid-edit-row input[type=number]")));
        await liste.InvokeAsync(() => ekran.FindAll("tr.dxbl-grid-edit-row input[type=number]").First().Change("5"));
        Tikla(liste, () => ekran.FindAll("tr.dxbl-grid-edit-row a").First(a => a.TextContent == "Kaydet"));
        // After the edit: 5 × 10 + 3 × 5 = 65 before VAT, plus 13 of VAT, gives 78.
        Bekle(liste, () => Assert.Equal("78.00", ekran.FindAll("td").Last(td => td.TextContent.Trim() == "geneltoplam").NextElementSibling!.TextContent.Trim()));
        Buton(liste, "fa-save");

        // Single proves the second save changed the stored invoice instead of adding another. Its
        // Vida line (stock id 1) now holds 5, and the id stays 1.
        Bekle(liste, () => Assert.Equal(5.0, (double)h.Stored("fatura").Single()["faturaDetay"]!.First(d => (int)d["a_stok_id"] == 1)["a_mik"]!));
        Assert.Equal(1, (int)h.Stored("fatura").Single()["a_id"]);
    }

    [Fact]
    public async Task J29_invoice_of_a_customer_the_taxpayer_query_does_not_find_is_an_e_archive_invoice()
    {
        await using var h = await Harness.Start();
        // The company uses both e-invoice and e-archive; no taxpayer is stored, so the customer's tax number is not an e-invoice taxpayer.
        Yaz(h, "firma", new JArray { new JObject { ["id"] = 1, ["kod"] = "001", ["adi"] = "DEMO TİCARET A.Ş.", ["efatura"] = 1, ["earsiv"] = 1 } });
        // Three e-document types are seeded. Two carry etur 1 and the e-archive one carries etur
        // 2.
        Yaz(h, "ebelge_tip", new JArray { new JObject { ["id"] = 3, ["adi"] = "ISTISNA", ["etur"] = 1 }, new JObject { ["id"] = 12, ["adi"] = "SATIS", ["etur"] = 1 },
            new JObject { ["id"] = 13, ["adi"] = "EARSIV SATIS", ["etur"] = 2 } });
        var tabs = YeniFatura(h);
        Buton(tabs, "fa-save");

        Bekle(tabs, () => Assert.NotEmpty(h.Stored("fatura")));
        // The stored ebelge value must be 2, the etur of the seeded e-archive type.
        Assert.Equal(2, (int)h.Stored("fatura")[0]["ebelgeDetay"]!["ebelge"]!);
    }

    [Fact]
    public async Task J62_invoice_saved_by_its_screen_is_counted_by_the_sales_by_branch_and_customer_reports()
    {
        await using var h = await Harness.Start();
        var tabs = YeniFatura(h);
        Buton(tabs, "fa-save");
        Bekle(tabs, () => Assert.NotEmpty(h.Stored("fatura")));

        var rapor = Ac<Client.Pages.BI.SatisYonetimi.IsyeriBazliSatisRaporu>(h);
        // Each report is compared cell by cell, so an extra row fails. Both show the saved line:
        // quantity 2, 2 × 10 = 20 before VAT and 24 with it.
        Bekle(rapor, () => Assert.Equal(new[] { "Merkez", "2", "20", "24" }, Hucreler(rapor)));
        var musteri = Ac<Client.Pages.BI.SatisYonetimi.MusteriBazliSatisRaporu>(h);
        Bekle(musteri, () => Assert.Equal(new[] { "Kaya İnşaat", "2", "20", "24" }, Hucreler(musteri)));
    }

    [Fact]
    public async Task J29_invoice_without_an_account_is_refused_and_says_why()
    {
        await using var h = await Harness.Start();
        Kartlar(h);
        var tabs = Ac<Client.Pages.SatisDagitim.Fatura.SatisFaturasiYeni>(h);
        Bekle(tabs, () => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "cari"));
        // No account is picked here, but a line is added, so the refusal can only come from the
        // missing account.
        Satir(tabs, "Vida", 1);

        Buton(tabs, "fa-save");

        // The refusal shows up as a toast carrying the message key. Nothing is stored, and this is
        // checked right after the toast appears.
        Bekle(tabs, () => Assert.Contains("carihesapkoduhatali", Uyarilar(tabs)));
        Assert.Empty(h.Stored("fatura"));
    }

    [Fact]
    public async Task J29_unit_price_cut_to_two_decimals_keeps_its_last_cent()
    {
        await using var h = await Harness.Start();
        Kartlar(h);
        // This overwrites the stock table from Kartlar with a single stock priced 1.15, and a
        // parameter row holding "2" is added. As a double, 1.15 is just under 1.15, so simply
        // cutting it to two decimals would give 1.14 and a subtotal of 2.28 instead of 2.30.
        Yaz(h, "stok", new JArray { new JObject { ["id"] = 1, ["kod"] = "STK001", ["adi"] = "Vida", ["a_birim"] = "ADET", ["a_sfiyat"] = 1.15, ["a_sakdvor"] = 20, ["a_tpsakdvor"] = 20, ["a_tur"] = "1" } });
        Yaz(h, "parametre", new JArray { new JObject { ["parametre_id"] = "059", ["deger"] = "2" } });
        var tabs = Ac<Client.Pages.SatisDagitim.Fatura.SatisFaturasiYeni>(h);
        Bekle(tabs, () => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "cari"));
        CariSec(tabs);
        Satir(tabs, "Vida", 2);

        Bekle(tabs, () => Assert.Equal("2.30", Toplam(tabs, "aratoplam")));
    }

    [Fact]
    public async Task J29_retail_invoice_with_a_line_of_no_quantity_keeps_its_totals()
    {
        await using var h = await Harness.Start();
        Kartlar(h);
        var tabs = Ac<Client.Pages.SatisDagitim.Fatura.SatisFaturasiYeni>(h);
        // A retail invoice (type 10): its prices include VAT.
        tabs.InvokeAsync(() => tabs.Instance.OpenPage<Client.Pages.SatisDagitim.Fatura.SatisFaturasiYeni>(("tur", 10))).GetAwaiter().GetResult();
        Bekle(tabs, () => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "cari"));
        CariSec(tabs);
        Satir(tabs, "Vida", 2);
        // With VAT inside the price, 2 × 10 = 20 is the grand total. A Somun line of quantity 0
        // adds nothing, so the total must stay 20.00.
        Satir(tabs, "Somun", 0);

        Bekle(tabs, () => Assert.Equal("20.00", Toplam(tabs, "geneltoplam")));
    }

    [Fact]
    public async Task J29_invoice_approved_on_its_screen_is_printed_from_the_list_with_its_line_amounts_an_unapproved_one_is_not()
    {
        await using var h = await Harness.Start();
        Yaz(h, "fatura", new JArray { new JObject
        {
            // The seeded F-1 has a_kesin 0 and one line of 2 × 10 at 20 %. It is the document the
            // list must refuse to print.
            ["a_id"] = 1, ["a_tur"] = 11, ["a_bno"] = "F-1", ["a_cari_id"] = 1, ["a_fcari"] = "Kaya İnşaat", ["a_kesin"] = 0,
            ["faturaDetay"] = new JArray { new JObject { ["a_sira"] = 1, ["a_sirano"] = 1, ["a_stok_id"] = 1, ["a_ambar_id"] = 0, ["a_mik"] = 2, ["a_sbrmmik"] = 2, ["a_sbrmcrp"] = 1, ["a_sbrmfiy"] = 10, ["a_kdv"] = 20, ["a_isk"] = 0, ["a_did"] = 0, ["a_dkur"] = 1 } }
        } });
        // The report row carries rapor_id 31 and is marked as the default. Its dosya holds a
        // minimal report definition.
        Yaz(h, "rapor", new JArray { new JObject { ["id"] = 1, ["adi"] = "Satış Faturası", ["rapor_id"] = 31, ["default_rapor"] = true, ["dosya"] = "<XtraReport Name=\"Fatura\" DisplayName=\"Satış Faturası\" />" } });

        // Saved and approved on its screen ("kaydetveonayla"): reopened as approved, it offers to withdraw the approval.
        var ekran = YeniFatura(h);
        Buton(ekran, "fa-check");
        Yanitla(ekran, "Evet");
        // After Evet, the footer shows the fa-check-double icon, which the test takes as the saved
        // invoice reopening approved.
        Bekle(ekran, () => Assert.Contains(ekran.FindAll("button i"), i => i.ClassList.Contains("fa-check-double")));
        // Index 1, because the seeded F-1 sits at index 0. The new invoice therefore gets id 2.
        var bno = (string)h.Stored("fatura")[1]["a_bno"]!;

        var tabs = Ac<Client.Pages.SatisDagitim.Fatura.SatisFaturasi>(h);
        Bekle(tabs, () => Assert.Contains(bno, Hucreler(tabs)));
        // A single click selects F-1's row. Printing it brings the refusal toast, and no report
        // component opens.
        Tikla(tabs, () => tabs.FindAll("tr.dxbl-grid-data-row td").First(td => td.TextContent.Trim() == "F-1"));
        Buton(tabs, "fa-print");
        Bekle(tabs, () => Assert.Contains("onaylanmamisbelgeyazdirilamaz", Uyarilar(tabs)));
        Assert.Empty(tabs.FindComponents<Client.Pages.SatisDagitim.Fatura.Raporlar.FaturaRaporu>());

        Tikla(tabs, () => tabs.FindAll("tr.dxbl-grid-data-row td").First(td => td.TextContent.Trim() == bno));
        Buton(tabs, "fa-print");
        Bekle(tabs, () => Assert.NotEmpty(tabs.FindComponents<Client.Pages.SatisDagitim.Fatura.Raporlar.FaturaRaporu>()));
        var yazdir = tabs.FindComponent<Client.Pages.SatisDagitim.Fatura.Raporlar.FaturaRaporu>().Instance;
        // The print dialog receives the approved invoice's id 2, type 11 and the report id 31 from
        // the seeded row.
        Assert.Equal((2, 11, 31), (yazdir.id, yazdir.tur, yazdir.reportId));
        // The tarayicidaac box is unchecked before yazdir. The following lines then look for the
        // preview inside the tab host's markup.
        tabs.InvokeAsync(() => tabs.FindAll("label").Last(l => l.TextContent.Trim() == "tarayicidaac").ParentElement!.QuerySelector("input")!.Change(false)).GetAwaiter().GetResult();
        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "yazdir"));

        // The preview shows the printed invoice: its number, customer and grand total, and its line of 2 x 10 with its VAT.
        Bekle(tabs, () => Assert.Contains(tabs.FindAll(".dxbr-viewer tr"), r => r.TextContent.Contains(bno) && r.TextContent.Contains("Kaya İnşaat") && r.TextContent.Contains("24")));
        var detay = tabs.Find(".dxbr-detail table");
        var basliklar = detay.QuerySelectorAll("th").Select(th => th.TextContent.Trim()).ToList();
        var satir = detay.QuerySelectorAll("tbody tr").Single().QuerySelectorAll("td").Select(td => td.TextContent.Trim()).ToList();
        // Columns are located by their header keys, so column order does not matter. The single
        // body row must show STK001 and Vida.
        Assert.Equal(("STK001", "Vida"), (satir[basliklar.IndexOf("skod")], satir[basliklar.IndexOf("sadi")]));
        // The line's amounts are 2 × 10 = 20, VAT of 20 % = 4, and 24 in all.
        Assert.Equal(("20", "4", "24"), (satir[basliklar.IndexOf("sataratop")], satir[basliklar.IndexOf("tut_kdv")], satir[basliklar.IndexOf("tut_top")]));
    }

    [Fact]
    public async Task J29_invoice_copied_from_the_list_takes_its_lines_and_is_stored_as_a_new_invoice()
    {
        await using var h = await Harness.Start();
        var tabs = YeniFatura(h);
        Buton(tabs, "fa-save");
        Bekle(tabs, () => Assert.NotEmpty(h.Stored("fatura")));
        var kaynak = (JObject)h.Stored("fatura")[0];

        var liste = Ac<Client.Pages.SatisDagitim.Fatura.SatisFaturasi>(h);
        Bekle(liste, () => Assert.Contains("Kaya İnşaat", Hucreler(liste)));
        // With no row chosen the copy asks for one.
        Buton(liste, "fa-copy");
        // With no row selected, fa-copy only raises the satirseciniz toast, and no copy screen
        // opens.
        Bekle(liste, () => Assert.Contains("satirseciniz", Uyarilar(liste)));
        Assert.Empty(liste.FindComponents<Client.Pages.SatisDagitim.Fatura.SatisFaturasiKopyala>());

        // A single click on the account's cell selects the source invoice.
        Tikla(liste, () => SonHucre(liste, "Kaya İnşaat"));
        Buton(liste, "fa-copy");
        Bekle(liste, () => Assert.NotEmpty(liste.FindComponents<Client.Pages.SatisDagitim.Fatura.SatisFaturasiKopyala>()));
        var kopya = liste.FindComponent<Client.Pages.SatisDagitim.Fatura.SatisFaturasiKopyala>();
        Bekle(liste, () => Assert.Contains(kopya.FindAll("tr.dxbl-grid-data-row"), tr => tr.TextContent.Contains("STK001") && tr.TextContent.Contains("Vida")));
        // The copy screen loads the source's line, so its grand total equals the source's 24.00.
        Bekle(liste, () => Assert.Equal("24.00", kopya.FindAll("td").Last(td => td.TextContent.Trim() == "geneltoplam").NextElementSibling!.TextContent.Trim()));
        Buton(liste, "fa-save");

        Bekle(liste, () => Assert.Equal(2, h.Stored("fatura").Count));
        var yeni = (JObject)h.Stored("fatura")[1];
        // The copy is a new row with id 2, the same account and type, and a number made of "1-"
        // followed by the source's number.
        Assert.Equal(2, (int)yeni["a_id"]);
        Assert.Equal((1, 11), ((int)yeni["a_cari_id"], (int)yeni["a_tur"]));
        Assert.Equal("1-" + (string)kaynak["a_bno"], (string)yeni["a_bno"]);
        var satir = (JObject)yeni["faturaDetay"]!.Single();
        // Its single line keeps stock 1, quantity 2 and unit price 10 from the source.
        Assert.Equal((1, 2.0, 10.0), ((int)satir["a_stok_id"], (double)satir["a_mik"], (double)satir["a_brmfiy"]));
    }

    [Fact]
    public async Task J29_invoice_closed_by_cash_is_a_movement_of_the_cash_box()
    {
        await using var h = await Harness.Start();
        // A cash box with id 1 is seeded for the closing to pick.
        Yaz(h, "kasa", new JArray { new JObject { ["id"] = 1, ["kod"] = "K01", ["adi"] = "Merkez Kasa" } });
        var tabs = YeniFatura(h);
        Buton(tabs, "fa-save");
        Bekle(tabs, () => Assert.NotEmpty(h.Stored("fatura")));

        // Invoice 1 of type 11 is reopened by id through OpenPage. The closing panel is treated as
        // ready once an "evrakturu" cell or header appears.
        tabs.InvokeAsync(() => tabs.Instance.OpenPage<Client.Pages.SatisDagitim.Fatura.SatisFaturasiYeni>(("id", 1), ("tur", 11))).GetAwaiter().GetResult();
        Bekle(tabs, () => Assert.Contains(tabs.FindAll("th, td"), e => e.TextContent.Trim() == "evrakturu"));
        // The last link with a fa-plus icon opens a new closing form. The wait for the "tutar"
        // label means the form is drawn.
        Tikla(tabs, () => tabs.FindAll("a").Last(a => a.QuerySelector("i.fa-plus") != null));
        Bekle(tabs, () => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "tutar"));
        // The belgeturu options load asynchronously, so option 29 is waited for before it is
        // chosen.
        Bekle(tabs, () => Assert.Contains(Girdi(tabs, "belgeturu").QuerySelectorAll("option"), o => o.GetAttribute("value") == "29"));
        await tabs.InvokeAsync(() => Girdi(tabs, "belgeturu").Change("29"));
        Listeden(tabs, "kasa", "Merkez Kasa");
        await tabs.InvokeAsync(() => Girdi(tabs, "tutar").Change("24"));
        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "onayla"));

        // The stored closing has type 29 and references invoice 1. Its evrak_id must equal the id
        // of the single cash movement.
        Bekle(tabs, () => Assert.NotEmpty(h.Stored("faturakapat")));
        var kapama = (JObject)h.Stored("faturakapat")[0];
        Assert.Equal(29, (int)kapama["evrak_tur"]);
        Assert.Equal(1, (int)kapama["referans_id"]);
        var fis = (JObject)h.Stored("kasa/kasaislem").Single();
        Assert.Equal((int)kapama["evrak_id"], (int)fis["id"]);
        // The movement belongs to cash box 1 and carries 24, the invoice's grand total.
        Assert.Equal(1, (int)fis["kasa_id"]);
        Assert.Equal(24, (double)fis["mebla"]);
        // The closing panel lists the closing with its voucher.
        Bekle(tabs, () => Assert.Contains(tabs.FindAll("tr.dxbl-grid-data-row"), tr => tr.TextContent.Contains("24") && tr.TextContent.Contains("29")));
    }

    [Fact]
    public async Task J30_waybill_with_two_lines_for_an_account_shows_its_totals_and_stores_its_lines()
    {
        await using var h = await Harness.Start();
        var tabs = YeniIrsaliye(h);
        // Two lines: the numbering template's id is no line limit.
        Satir(tabs, "Vida", 2);
        // Vida is added twice, as 2 and 1: 3 × 10 = 30 before VAT, plus 6, gives 36.
        Satir(tabs, "Vida", 1);
        Bekle(tabs, () => Assert.Equal("36.00", Toplam(tabs, "geneltoplam")));

        // This screen saves with a button labelled kaydet rather than with an icon.
        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "kaydet"));

        Bekle(tabs, () => Assert.NotEmpty(h.Stored("irsaliye")));
        var irsaliye = (JObject)h.Stored("irsaliye")[0];
        Assert.Equal(1, (int)irsaliye["a_cari_id"]);
        Assert.Equal(41, (int)irsaliye["a_tur"]);
        // Each stored line keeps its stock id as the string "1" and its quantity as text. The
        // quantity is parsed with the invariant culture before comparison.
        Assert.Equal(new[] { ("1", 2.0), ("1", 1.0) }, irsaliye["faturaDetay"]!.Select(d => ((string)d["s_sid"], double.Parse((string)d["s_miktar"]!, System.Globalization.CultureInfo.InvariantCulture))));
        Assert.False(string.IsNullOrEmpty((string)irsaliye["a_bno"]));
        Assert.False(string.IsNullOrEmpty((string)irsaliye["a_kod"]));

        // Approved on its screen (the invoice route with the waybill's type), it reopens approved; the invoice of the same id stays as it was.
        Yaz(h, "fatura", new JArray { new JObject { ["a_id"] = 1, ["a_tur"] = 11, ["a_bno"] = "F-1" } });
        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "onayla"));
        Yanitla(tabs, "Evet");
        Bekle(tabs, () => Assert.Contains(tabs.FindAll("button"), b => b.TextContent.Trim() == "onayiptal"));
        // Once approved, the screen offers onayiptal and disables kaydet.
        Assert.True(tabs.FindAll("button").Last(b => b.TextContent.Trim() == "kaydet").HasAttribute("disabled"));
        // The stored invoice is compared as JSON text with the seeded one, so any field that
        // approval added or changed would fail.
        Assert.Equal(new JObject { ["a_id"] = 1, ["a_tur"] = 11, ["a_bno"] = "F-1" }.ToString(), h.Stored("fatura").Single().ToString());

        // The waybill list shows it with the total its screen showed.
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<Client.Pages.SatisDagitim.İrsaliye.Satisİrsaliyesi>());
        // The list is searched as its own component, so the 36.00 must come from the list and not
        // from the waybill screen.
        Bekle(tabs, () => Assert.Contains(tabs.FindComponent<Client.Pages.SatisDagitim.İrsaliye.Satisİrsaliyesi>().FindAll("td"), c => c.TextContent.Trim() == "36.00"));
    }

    [Fact]
    public async Task J30_waybill_copied_from_the_list_takes_its_lines_and_is_stored_as_a_new_waybill()
    {
        await using var h = await Harness.Start();
        var tabs = YeniIrsaliye(h);
        // One line of 3 × 10 = 30, plus 6 of VAT, gives 36.00, and that value is used to find the
        // row in the list.
        Satir(tabs, "Vida", 3);
        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "kaydet"));
        Bekle(tabs, () => Assert.NotEmpty(h.Stored("irsaliye")));

        var liste = Ac<Satisİrsaliyesi>(h);
        Bekle(liste, () => Assert.Contains("36.00", Hucreler(liste)));
        Tikla(liste, () => SonHucre(liste, "36.00"));
        Buton(liste, "fa-copy");
        Bekle(liste, () => Assert.NotEmpty(liste.FindComponents<SatisIrsaliyesiKopyala>()));
        var kopya = liste.FindComponent<SatisIrsaliyesiKopyala>();
        Bekle(liste, () => Assert.Equal("36.00", kopya.FindAll("td").Last(td => td.TextContent.Trim() == "geneltoplam").NextElementSibling!.TextContent.Trim()));
        Buton(liste, "fa-save");

        Bekle(liste, () => Assert.Equal(2, h.Stored("irsaliye").Count));
        var yeni = (JObject)h.Stored("irsaliye")[1];
        // The copy is stored as waybill id 2, with account 1 and type 41.
        Assert.Equal((2, 1, 41), ((int)yeni["a_id"], (int)yeni["a_cari_id"], (int)yeni["a_tur"]));
        // It keeps the single line of stock "1" with quantity 3.
        Assert.Equal(new[] { ("1", 3.0) }, yeni["faturaDetay"]!.Select(d => ((string)d["s_sid"], double.Parse((string)d["s_miktar"]!, System.Globalization.CultureInfo.InvariantCulture))));
    }

    /// <summary>Answers the open question box (Evet / Hayır).</summary>
    private static void Yanitla(IRenderedComponent<TabPageLayout> tabs, string yanit)
    {
        // Waits for the question box and clicks the first button whose text contains the answer.
        Bekle(tabs, () => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        Tikla(tabs, () => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains(yanit)));
        // It then waits for the box to close, so the next step cannot hit a stale box.
        Bekle(tabs, () => Assert.Empty(tabs.FindAll(".quavinex-messagebox button")));
    }

    /// <summary>The order's "belgeolustur": the document type, then its number, then the document it makes opens (unless refused).</summary>
    private static void SiparistenBelge(IRenderedComponent<TabPageLayout> tabs, string tur, string belgeNo, bool yapilir = true)
    {
        // Searching inside the order component limits the buttons and select to the order screen,
        // even when other screens share the host.
        var siparis = tabs.FindComponent<Client.Pages.SatisDagitim.Siparis.AlinanSiparislerYeni>();
        Tikla(tabs, () => siparis.FindAll("button").Last(b => b.TextContent.Trim() == "belgeolustur"));
        Bekle(tabs, () => Assert.NotEmpty(siparis.FindAll("select")));
        // The chosen type decides which document is made. In these tests, "41" opens the waybill
        // screen and "11" opens the invoice screen.
        tabs.InvokeAsync(() => siparis.Find("select").Change(tur)).GetAwaiter().GetResult();
        Tikla(tabs, () => siparis.FindAll("button").Last(b => b.TextContent.Trim() == "onayla"));
        // The second step is ready once vadetarihi shows. The number is typed into the element
        // right after the belgeno label.
        Bekle(tabs, () => Assert.Contains(siparis.FindAll("label"), l => l.TextContent.Trim() == "vadetarihi"));
        tabs.InvokeAsync(() => siparis.FindAll("label").Last(l => l.TextContent.Trim() == "belgeno").NextElementSibling!.Change(belgeNo)).GetAwaiter().GetResult();
        Tikla(tabs, () => siparis.FindAll("button").Last(b => b.TextContent.Trim() == "onayla"));
        // The question box appears only when the document is going to be made. With yapilir false,
        // the caller expects a refusal toast instead.
        if (yapilir)
            Yanitla(tabs, "Evet");
    }

    /// <summary>A received order SIP-1 of the account: its line of Vida (at 10, VAT 20%).</summary>
    private static void Siparis(Harness h, double miktar) => Yaz(h, "siparis", new JArray { new JObject
    {
        // The order has id 1, type 33, number SIP-1 and a_kesin 1. Its single Vida line is priced
        // at 10 with 20 VAT, and its quantity is the miktar argument.
        ["a_id"] = 1, ["a_tur"] = 33, ["a_bno"] = "SIP-1", ["a_cari_id"] = 1, ["a_tarih"] = "2026-12-01T00:00:00", ["a_kesin"] = 1,
        ["satirlar"] = new JArray { new JObject { ["Sira"] = 1, ["Tur"] = 33, ["StokId"] = 1, ["SKod"] = "STK001", ["StokAdi"] = "Vida", ["SatirBirim"] = "ADET",
            ["SatirBirimCarpan"] = 1, ["SatirBirimMiktar"] = miktar, ["SatirBirimFiyat"] = 10, ["Kdv"] = 20 } }
    } });

    /// <summary>The waybill IRS-1 made from the order, shipping 4 of its line, as the waybill screen saves it.</summary>
    private static void Sevkiyat(Harness h) => Yaz(h, "irsaliye", new JArray { new JObject
    {
        // The a_yer, a_yerid and a_yertur fields point this waybill at the order seeded by
        // Siparis. Its line ships 4 of stock 1, which models a partial or full shipment depending
        // on the order's quantity.
        ["a_id"] = 1, ["a_tur"] = 41, ["a_bno"] = "IRS-1", ["a_cari_id"] = 1, ["a_yer"] = "SIPARIS", ["a_yerid"] = "1", ["a_yertur"] = "33",
        ["faturaDetay"] = new JArray { new JObject { ["s_sid"] = "1", ["s_miktar"] = "4", ["s_fiyat"] = 10 } }
    } });

    /// <summary>Opens the order from the order list.</summary>
    private static IRenderedComponent<TabPageLayout> SiparisiAc(Harness h)
    {
        // Opens the order list, waits for the account, and double-clicks that account's row.
        var tabs = Ac<Client.Pages.SatisDagitim.Siparis.AlinanSiparisler>(h);
        Bekle(tabs, () => Assert.Contains("Kaya İnşaat", Hucreler(tabs)));
        tabs.InvokeAsync(() => tabs.FindAll("tr.dxbl-grid-data-row td").Last(td => td.TextContent.Trim() == "Kaya İnşaat").DoubleClick()).GetAwaiter().GetResult();
        // The wait on STK001 in the order screen's markup makes sure the order's line has loaded
        // before any document is made from it.
        Bekle(tabs, () => Assert.Contains("STK001", tabs.FindComponent<Client.Pages.SatisDagitim.Siparis.AlinanSiparislerYeni>().Markup));
        return tabs;
    }

    [Fact]
    public async Task J30_order_shipped_with_a_waybill_and_invoiced_links_the_three()
    {
        await using var h = await Harness.Start();
        Kartlar(h);
        // An order of 2 Vida at 10 gives 2 × 10 + 4 of VAT = 24 on both documents made from it.
        Siparis(h, 2);
        var tabs = SiparisiAc(h);

        // The order ships with a waybill: it opens with the order's line and carries the order as its place.
        SiparistenBelge(tabs, "41", "IRS-1");
        Bekle(tabs, () => Assert.NotEmpty(tabs.FindComponents<SatisIrsaliyesiYeni>()));
        var irsaliyeEkrani = tabs.FindComponent<SatisIrsaliyesiYeni>();
        Bekle(tabs, () => Assert.Equal("24.00", irsaliyeEkrani.FindAll("td").Last(td => td.TextContent.Trim() == "geneltoplam").NextElementSibling!.TextContent.Trim()));
        // The waybill is already stored when its screen opens. Its a_yerid holds the order id "1"
        // and its a_sipno holds the order number.
        var irsaliye = (JObject)h.Stored("irsaliye").Single();
        Assert.Equal(("IRS-1", 41, "1", "SIP-1"), ((string)irsaliye["a_bno"], (int)irsaliye["a_tur"], (string)irsaliye["a_yerid"], (string)irsaliye["a_sipno"]));

        // Invoiced: the invoice opens with the line and lists the order's waybill as its own.
        SiparistenBelge(tabs, "11", "FAT-1");
        Bekle(tabs, () => Assert.NotEmpty(tabs.FindComponents<Client.Pages.SatisDagitim.Fatura.SatisFaturasiYeni>()));
        var faturaEkrani = tabs.FindComponent<Client.Pages.SatisDagitim.Fatura.SatisFaturasiYeni>();
        Bekle(tabs, () => Assert.Equal("24.00", faturaEkrani.FindAll("td").Last(td => td.TextContent.Trim() == "geneltoplam").NextElementSibling!.TextContent.Trim()));
        var fatura = (JObject)h.Stored("fatura").Single();
        Assert.Equal(("FAT-1", 11, "1"), ((string)fatura["a_bno"], (int)fatura["a_tur"], (string)fatura["a_yerid"]));
        // fa-angle-up opens a menu of linked documents, and the faturayabagliirsaliyeler entry
        // lists the waybills tied to the invoice.
        Buton(tabs, "fa-angle-up");
        Tikla(tabs, () => tabs.FindAll("li").Last(li => li.TextContent.Trim() == "faturayabagliirsaliyeler"));
        Bekle(tabs, () => Assert.Contains("IRS-1", Hucreler(tabs)));

        // The invoice keeps the waybill as its own.
        var bagli = h.Stored("fatura_irsaliye").Single();
        // The link row ties invoice 1 of type 11 to waybill 1 of type 41.
        Assert.Equal((1, 11, 1, 41), ((int)bagli["fatura_id"], (int)bagli["fatura_tur"], (int)bagli["evrak_id"], (int)bagli["evrak_tur"]));
    }

    [Fact]
    public async Task J29_invoice_shows_the_orders_whose_lines_it_carries_and_opens_one()
    {
        await using var h = await Harness.Start();
        Kartlar(h);
        Siparis(h, 10);
        // The invoice made from the order for 4 of its 10.
        Yaz(h, "fatura", new JArray { new JObject
        {
            // The seeded invoice points at order 1 and carries 4 × 10 = 40 before VAT, plus 8,
            // giving the 48.00 checked below.
            ["a_id"] = 1, ["a_tur"] = 11, ["a_bno"] = "FAT-1", ["a_cari_id"] = 1, ["a_tarih"] = "2026-12-02T00:00:00", ["a_yer"] = "SIPARIS", ["a_yerid"] = "1", ["a_yertur"] = "33",
            ["faturaDetay"] = new JArray { new JObject { ["a_sira"] = 1, ["a_sirano"] = 1, ["a_stok_id"] = 1, ["a_ambar_id"] = 0, ["a_mik"] = 4, ["a_sbrmmik"] = 4, ["a_sbrmcrp"] = 1, ["a_sbrmfiy"] = 10, ["a_kdv"] = 20, ["a_isk"] = 0, ["a_did"] = 0, ["a_dkur"] = 1 } }
        } });
        var tabs = Ac<Client.Pages.SatisDagitim.Fatura.SatisFaturasi>(h);
        Bekle(tabs, () => Assert.Contains("FAT-1", Hucreler(tabs)));
        tabs.InvokeAsync(() => SonHucre(tabs, "FAT-1").DoubleClick()).GetAwaiter().GetResult();
        Bekle(tabs, () => Assert.NotEmpty(tabs.FindComponents<Client.Pages.SatisDagitim.Fatura.SatisFaturasiYeni>()));
        var faturaEkrani = tabs.FindComponent<Client.Pages.SatisDagitim.Fatura.SatisFaturasiYeni>();
        Bekle(tabs, () => Assert.Equal("48.00", faturaEkrani.FindAll("td").Last(td => td.TextContent.Trim() == "geneltoplam").NextElementSibling!.TextContent.Trim()));

        Buton(tabs, "fa-angle-up");
        // The faturayabaglisiparisler entry lists the orders whose lines the invoice carries.
        Tikla(tabs, () => tabs.FindAll("li").Last(li => li.TextContent.Trim() == "faturayabaglisiparisler"));
        Bekle(tabs, () => Assert.Contains("SIP-1", Hucreler(tabs)));
        // The order's line the invoice carries: ordered 10, none shipped yet.
        var satir = tabs.FindAll("tr.dxbl-grid-data-row").Last(r => r.TextContent.Contains("SIP-1")).QuerySelectorAll("td").Select(td => td.TextContent.Trim()).ToList();
        Assert.Contains("STK001", satir);
        Assert.Contains("Kaya İnşaat", satir);
        Assert.Contains("10", satir);

        // A double click opens the order.
        tabs.InvokeAsync(() => SonHucre(tabs, "SIP-1").DoubleClick()).GetAwaiter().GetResult();
        // The order screen opens and must load its STK001 line.
        Bekle(tabs, () => Assert.NotEmpty(tabs.FindComponents<Client.Pages.SatisDagitim.Siparis.AlinanSiparislerYeni>()));
        Bekle(tabs, () => Assert.Contains("STK001", tabs.FindComponent<Client.Pages.SatisDagitim.Siparis.AlinanSiparislerYeni>().Markup));
    }

    [Fact]
    public async Task J30_order_shipped_in_part_offers_only_what_is_left_on_the_next_waybill()
    {
        await using var h = await Harness.Start();
        Kartlar(h);
        Siparis(h, 10);
        // 4 of the 10 already shipped.
        Sevkiyat(h);
        var tabs = SiparisiAc(h);

        // The next waybill takes the 6 left: 6 x 10 + VAT.
        SiparistenBelge(tabs, "41", "IRS-2");
        Bekle(tabs, () => Assert.NotEmpty(tabs.FindComponents<SatisIrsaliyesiYeni>()));
        var irsaliyeEkrani = tabs.FindComponent<SatisIrsaliyesiYeni>();
        // The 6 left cost 6 × 10 = 60 before VAT, plus 12, giving 72.00.
        Bekle(tabs, () => Assert.Equal("72.00", irsaliyeEkrani.FindAll("td").Last(td => td.TextContent.Trim() == "geneltoplam").NextElementSibling!.TextContent.Trim()));
        // Index 1, because the seeded IRS-1 sits at index 0. The new waybill stores "6" as its
        // quantity text.
        Assert.Equal("6", (string)h.Stored("irsaliye")[1]["faturaDetay"]![0]!["s_miktar"]);
    }

    [Fact]
    public async Task J30_order_shipped_in_full_shows_nothing_left_and_makes_no_further_waybill()
    {
        await using var h = await Harness.Start();
        Kartlar(h);
        // The order of 4 and the shipment of 4 leave nothing to ship.
        Siparis(h, 4);
        Sevkiyat(h);
        var tabs = SiparisiAc(h);

        // Its line: the 4 ordered shipped ("kapanan"), none left ("kalan").
        var siparis = tabs.FindComponent<Client.Pages.SatisDagitim.Siparis.AlinanSiparislerYeni>();
        // Columns are found by header keys, so kapanan and kalan are read wherever they sit in the
        // row.
        var basliklar = siparis.FindAll("th").Select(th => th.TextContent.Trim()).ToList();
        var satir = siparis.FindAll("tr.dxbl-grid-data-row").Single(tr => tr.TextContent.Contains("STK001")).QuerySelectorAll("td").Select(td => td.TextContent.Trim()).ToList();
        Assert.Equal(("4.00", "0.00"), (satir[basliklar.IndexOf("kapanan")], satir[basliklar.IndexOf("kalan")]));

        // yapilir is false, so no question box is expected. A refusal toast appears instead.
        SiparistenBelge(tabs, "41", "IRS-2", yapilir: false);

        Bekle(tabs, () => Assert.Contains("siparistekalanmiktarbulunmamaktadir", Uyarilar(tabs)));
        // Only the seeded waybill remains, so the refused step stored nothing.
        Assert.Single(h.Stored("irsaliye"));
    }

    [Fact]
    public async Task J32_vehicle_is_added_listed_and_kept_when_delete_is_answered_No()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<Araclar>(h);

        // fa-plus opens the vehicle form. The wait on the aracplakasi label makes sure its inputs
        // exist before Girdi looks for them.
        Buton(tabs, "fa-plus");
        Bekle(tabs, () => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "aracplakasi"));
        await tabs.InvokeAsync(() => Girdi(tabs, "arackodu").Change("A01"));
        await tabs.InvokeAsync(() => Girdi(tabs, "aracadi").Change("Kamyonet"));
        await tabs.InvokeAsync(() => Girdi(tabs, "aracplakasi").Change("34ABC1234"));
        Tikla(tabs, () => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "kaydet"));

        Bekle(tabs, () => Assert.Contains("34ABC1234", Hucreler(tabs)));
        // The vehicle is stored once, with the name typed into aracadi.
        var arac = (JObject)h.Stored("araclar").Single();
        Assert.Equal("Kamyonet", (string)arac["adi"]);

        // A single click on the code cell selects the vehicle before the delete icon is used.
        Tikla(tabs, () => tabs.FindAll("tr.dxbl-grid-data-row td").First(td => td.TextContent.Trim() == "A01"));
        Buton(tabs, "fa-trash-alt");
        Bekle(tabs, () => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        // With Hayır answered, the count is checked at once, because a kept vehicle leaves nothing
        // to wait for.
        Tikla(tabs, () => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Hayır")));
        Assert.Single(h.Stored("araclar"));
        Buton(tabs, "fa-trash-alt");
        Bekle(tabs, () => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        // A second delete, answered Evet this time, removes the vehicle, and the wait ends when
        // the stored table is empty.
        Tikla(tabs, () => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Evet")));
        Bekle(tabs, () => Assert.Empty(h.Stored("araclar")));
    }
}
