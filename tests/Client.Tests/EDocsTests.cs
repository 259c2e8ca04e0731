/*
 * Drives the e-document, incoming e-invoice and marketplace screens through bUnit. Each test
 * writes JSON records into the harness's data folder, signs in, opens one screen inside a
 * TabPageLayout, clicks through it, and then checks both the rendered markup and the records the
 * screen stored. The private helpers share one pattern: find a grid row by its text, tick its
 * checkbox, pick a context-menu item or toolbar button by its icon class, and answer the message
 * box. Lists reload asynchronously and re-render, so most lookups run inside WaitForAssertion,
 * which re-runs its lambda until it stops throwing; elements are therefore found again on every
 * try rather than held. Every test writes its records before it opens the screen that reads them.
 */
using AngleSharp.Dom;
using Bunit;
using Client.Components.General;
using Client.Components.Utilities;
using Client.Pages.Comps;
using Client.Pages.EDevlet.Ayarlar;
using Client.Pages.EDevlet.EFatura;
using Client.Pages.EDevlet.EIrsaliye;
using Client.Pages.JetStok;
using Client.Pages.Pobol;
using Client.Pages.SatisDagitim.İrsaliye;
using Client.Pages.Trendyol.Market;
using Client.Pages.Turpak;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Client.Tests;

/// <summary>
/// Every test starts its own Harness with await using, so the harness is disposed when the test
/// ends. The static helpers below hold no state of their own.
/// </summary>
public class EDocsTests
{
    /// <summary>
    /// Picks the last button whose subtree holds an element with the given icon class; "fa-save",
    /// for example, matches a button wrapping an element with class fa-save. When several buttons
    /// share an icon, the one latest in the markup wins. Last throws when nothing matches, so a
    /// call wrapped in WaitForAssertion works as a wait for the button to appear.
    /// </summary>
    private static IElement Buton(IRenderedComponent<TabPageLayout> tabs, string ikon)
        => tabs.FindAll("button").Last(b => b.QuerySelector("." + ikon) != null);

    /// <summary>The screens' buttons follow the user's permissions, which the left menu loads after sign-in.</summary>
    private static IRenderedComponent<TabPageLayout> Ac<T>(Harness h)
    {
        // Login must come first so that the menu rendered next loads the signed-in user's
        // permissions. Waiting for Initialized keeps Open<T> from rendering the screen before
        // those permissions are known.
        h.Login();
        var menu = h.Ctx.Render<LeftMenu>();
        menu.WaitForAssertion(() => Assert.True(h.Get<PermissionManager>().Initialized));
        return h.Open<T>();
    }

    /// <summary>
    /// Writes one file per table into the harness's data folder, turning slashes in the table name
    /// into underscores: "edevlet/belge" becomes edevlet_belge.json. An existing file is
    /// overwritten, so a second call for the same table replaces the earlier records instead of
    /// adding to them.
    /// </summary>
    private static void Yaz(Harness h, string tablo, JArray kayitlar)
        => File.WriteAllText(Path.Combine(h.DataFolder, tablo.Replace('/', '_') + ".json"), kayitlar.ToString());

    /// <summary>
    /// Seeds exactly one waybill under the irsaliye table. The batch-send test reads this file back
    /// and appends a second record to it.
    /// </summary>
    private static void Irsaliye(Harness h)
    {
        // A stored sales waybill, as the waybill screen saves it (header values at the top, its lines beside).
        Yaz(h, "irsaliye", new JArray
        {
            new JObject
            {
                // a_fvno is the receiver number that the mailbox records in later tests use as
                // their identifier. a_gontar is one day after a_tarih, so the result panel can be
                // checked to show the dispatch date and not the document date. The single
                // faturaDetay line's s_tutar of 50 is what the panel shows as 50.00 TL.
                ["a_id"] = 1, ["a_tur"] = 3, ["a_bno"] = "IRS001", ["a_fcari"] = "ABC Ltd", ["a_fvno"] = "1234567890",
                ["a_cari_id"] = 5, ["a_tarih"] = DateTime.Today.ToString("yyyy-MM-ddT00:00:00"), ["a_irsaliyetar"] = DateTime.Today.ToString("yyyy-MM-ddT00:00:00"),
                ["a_did"] = 0, ["ebelgeDetay"] = new JObject { ["ebelge"] = 3, ["ebelge_senaryo"] = 8 },
                ["irsaliyeDetay"] = new JObject { ["a_pplaka"] = "34 ABC 123", ["a_gontar"] = DateTime.Today.AddDays(1).ToString("yyyy-MM-ddT00:00:00") },
                ["faturaDetay"] = new JArray { new JObject { ["s_stok_id"] = 1, ["s_miktar"] = 2, ["s_tutar"] = 50 } }
            }
        });
    }

    /// <summary>
    /// Returns the first grid body row whose text contains metin anywhere, so "IRS001" would also
    /// match a row holding "IRS0010". First throws when no row matches, which inside
    /// WaitForAssertion means the lookup is tried again.
    /// </summary>
    private static IElement Satir(IRenderedComponent<TabPageLayout> tabs, string metin)
        => tabs.FindAll(".dxbl-grid-table tbody tr").First(r => r.TextContent.Contains(metin));

    /// <summary>The list reloads on a pool thread and renders again after its rows: the row is taken afresh until it holds still.</summary>
    private static void Listelendi(IRenderedComponent<TabPageLayout> tabs, string metin)
        => tabs.WaitForAssertion(() => { Assert.Contains(metin, tabs.Markup); Assert.Empty(tabs.FindAll(".quavinex-loading-overlay")); });

    /// <summary>
    /// Finds the row afresh on each retry, because a re-render replaces the row element. A row
    /// without a checkbox fails at the null-forgiving access, and that throw is retried too until
    /// the wait times out.
    /// </summary>
    private static void Isaretle(IRenderedComponent<TabPageLayout> tabs, string metin)
        => tabs.WaitForAssertion(() => Satir(tabs, metin).QuerySelector("input[type=checkbox]")!.Change(true));

    /// <summary>
    /// Picks a row action in three steps: right-click the row's last cell, wait until the context
    /// menu has rendered, then click the dropdown item whose i element carries the icon class. The
    /// click runs through InvokeAsync and is waited on synchronously, so the helper stays void and
    /// callers carry on only after the click handler has run.
    /// </summary>
    private static void MenudenSec(IRenderedComponent<TabPageLayout> tabs, string metin, string ikon)
    {
        tabs.WaitForAssertion(() => Satir(tabs, metin).QuerySelectorAll("td").Last().ContextMenu());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-row-context-menu")));
        // An item without an i element gives null, and the == true comparison turns that into
        // false instead of a throw.
        tabs.InvokeAsync(() => tabs.FindAll(".quavinex-row-context-menu .dropdown-item").First(b => b.QuerySelector("i")?.ClassList.Contains(ikon) == true).Click()).GetAwaiter().GetResult();
    }

    /// <summary>
    /// Waits for the message box's buttons to render, then clicks the one whose text contains Evet.
    /// Tests that answer the other way inline the same two steps with Hayır.
    /// </summary>
    private static void Evet(IRenderedComponent<TabPageLayout> tabs)
    {
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        tabs.InvokeAsync(() => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Evet")).Click()).GetAwaiter().GetResult();
    }

    /// <summary>
    /// Switches on the first switch of the parameters screen and saves. The stored parameter with
    /// id "15" must then hold "1", and a toast must carry the save key.
    /// </summary>
    [Fact]
    public async Task J78_edocument_parameters_save_the_switched_parameter()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<Parametreler>(h);
        // The label text marks that the form has loaded, so the switch is searched for only once
        // it exists.
        tabs.WaitForAssertion(() => Assert.Contains("ERP aktar belge toplam kontrolü", tabs.Markup));

        // Change(true) raises the checkbox's change event with a checked value. It runs inside
        // InvokeAsync so the handler executes on the renderer's dispatcher.
        await tabs.InvokeAsync(() => tabs.FindAll(".form-check-input").First().Change(true));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        // Stored is read again on each retry, so the assertion passes as soon as the save has
        // reached the table.
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("edevlet/parametre"), p => (string)p["parametre_id"] == "15" && (string)p["deger"] == "1"));
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("parametrelerbasariylaguncellendi")));
    }

    /// <summary>
    /// Sends the seeded waybill as an e-waybill through the row's context menu after confirming. It
    /// then checks the stored document, the toast, the row's sent mark, the values in the detail
    /// panel, and that the view opens.
    /// </summary>
    [Fact]
    public async Task J76_ewaybill_send_stores_the_edocument_and_view_shows_it()
    {
        await using var h = await Harness.Start();
        Irsaliye(h);
        var tabs = Ac<EIrsaliyeGonder>(h);
        // The list fills only after the refresh button is clicked. The plate check then proves the
        // row carries irsaliyeDetay values as well as header values.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-repeat").Click());
        Listelendi(tabs, "IRS001");
        Assert.Contains("34 ABC 123", Satir(tabs, "IRS001").TextContent);

        Isaretle(tabs, "IRS001");
        MenudenSec(tabs, "IRS001", "fa-paper-plane");
        Evet(tabs);

        // fatid "1" ties the stored document back to the waybill's a_id, and belge_no ties it to
        // the waybill's a_bno.
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("edevlet/belge"), b => (string)b["fatid"] == "1" && (string)b["belge_no"] == "IRS001"));
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("belgerbasariylagonderildi")));

        // The list comes back with the row marked as sent, and viewing it opens the document's tab.
        tabs.WaitForAssertion(() => Assert.Contains("bg-success", Satir(tabs, "IRS001").ClassName));
        // Waits again for the text and for the loading overlay to be gone, so the detail row below
        // is read from a finished render.
        Listelendi(tabs, "IRS001");
        // The sent row's detail row shows its result panel with the dispatch note's own values (its dispatch date), marked as sent.
        tabs.WaitForAssertion(() => Assert.Equal(new[] { "IRS001", "TEMELIRSALIYE", DateTime.Today.AddDays(1).ToString("dd.MM.yyyy"), "ABC Ltd", "50.00 TL" },
            tabs.FindAll(".dxbl-grid-detail-row span.text-success").Select(x => x.TextContent.Trim())));
        Isaretle(tabs, "IRS001");
        // The double-click sits inside WaitForAssertion, so a row replaced by a re-render between
        // lookup and click is found again. The e-İrsaliye text in the markup is taken as the sign
        // that the tab opened.
        tabs.WaitForAssertion(() => Satir(tabs, "IRS001").QuerySelectorAll("td").Last().DoubleClick());
        tabs.WaitForAssertion(() => Assert.Contains("e-İrsaliye", tabs.Markup));
    }

    /// <summary>
    /// Builds the waybill through the sales waybill screen instead of seeding it, then sends it
    /// from the send screen. This checks that the send screen accepts what the waybill screen
    /// stores, including the account's address fields copied onto the waybill.
    /// </summary>
    [Fact]
    public async Task J76_waybill_saved_on_the_sales_waybill_screen_is_listed_and_sent_as_an_ewaybill()
    {
        await using var h = await Harness.Start();
        SalesInvoiceTests.Kartlar(h);
        // The account's vn of 9876543210 is what the send list shows for the receiver, and what
        // the stored document must carry as alici.
        Yaz(h, "cari", new JArray { new JObject { ["id"] = 1, ["kod"] = "C001", ["adi"] = "Kaya İnşaat", ["vn"] = "9876543210", ["fadres1"] = "Atatürk Cad. 5", ["fsehir"] = "İzmir" } });
        // The seed's company uses e-waybills: the waybill screen saves its waybill as one.
        var tabs = await h.OpenInFrame<SatisIrsaliyesiYeni>();
        SalesInvoiceTests.CariSec(tabs);
        SalesInvoiceTests.Satir(tabs, "Vida", 2);
        SalesInvoiceTests.Tikla(tabs, () => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "kaydet"));
        SalesInvoiceTests.Bekle(tabs, () => Assert.NotEmpty(h.Stored("irsaliye")));
        // The number is read back from the stored record because the test never sets one. Later
        // lookups and assertions compare against it.
        var bno = (string)h.Stored("irsaliye")[0]["a_bno"]!;
        // The account picked from the account list brings its card: the waybill carries its address.
        Assert.Equal(("Atatürk Cad. 5", "İzmir"), ((string)h.Stored("irsaliye")[0]["a_fadres1"]!, (string)h.Stored("irsaliye")[0]["a_fsehir"]!));

        // The send screen is opened on the same layout instance, so it works against the same
        // harness and sees the waybill just saved.
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<EIrsaliyeGonder>());
        await tabs.InvokeAsync(() => Buton(tabs, "fa-repeat").Click());
        // Rows are found by the receiver number, since the waybill number is only known from the
        // stored record.
        Listelendi(tabs, "9876543210");
        Assert.Contains(bno, Satir(tabs, "9876543210").TextContent);
        Isaretle(tabs, "9876543210");
        MenudenSec(tabs, "9876543210", "fa-paper-plane");
        Evet(tabs);

        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("edevlet/belge"), b => (string)b["belge_no"] == bno && (string)b["alici"] == "9876543210"));
        // The sent row's panel: its number, scenario, date, receiver and its line's quantity times price, in lira.
        tabs.WaitForAssertion(() => Assert.Equal(new[] { bno, "TEMELIRSALIYE", DateTime.Today.ToString("dd.MM.yyyy"), "Kaya İnşaat", "20.00 TL" },
            tabs.FindAll(".dxbl-grid-detail-row span.text-success").Select(x => x.TextContent.Trim())));
    }

    /// <summary>
    /// Two mailbox records share the waybill's a_fvno, so the send cannot pick one on its own. A
    /// chooser lists both aliases, and a document is stored only after one is chosen.
    /// </summary>
    [Fact]
    public async Task J76_ewaybill_to_a_receiver_with_two_mailboxes_asks_which_one()
    {
        await using var h = await Harness.Start();
        Irsaliye(h);
        Yaz(h, "edevlet/postakutusu", new JArray
        {
            new JObject { ["identifier"] = "1234567890", ["alias"] = "urn:mail:merkez@abc", ["title"] = "ABC Ltd" },
            new JObject { ["identifier"] = "1234567890", ["alias"] = "urn:mail:sube@abc", ["title"] = "ABC Ltd" }
        });
        var tabs = Ac<EIrsaliyeGonder>(h);
        await tabs.InvokeAsync(() => Buton(tabs, "fa-repeat").Click());
        Listelendi(tabs, "IRS001");
        Assert.Contains("34 ABC 123", Satir(tabs, "IRS001").TextContent);

        Isaretle(tabs, "IRS001");
        MenudenSec(tabs, "IRS001", "fa-paper-plane");
        Evet(tabs);

        // The second alias appearing in the markup is taken as the sign that the chooser is open.
        tabs.WaitForAssertion(() => Assert.Contains("urn:mail:sube@abc", tabs.Markup));
        // Checked while the chooser is still open: no document exists before the choice is made.
        Assert.Empty(h.Stored("edevlet/belge"));
        // Clicking the first cell selects the alias row; the button whose text contains secimyap
        // then confirms the choice.
        await tabs.InvokeAsync(() => tabs.FindAll("tr").First(r => r.TextContent.Contains("urn:mail:sube@abc")).QuerySelector("td")!.Click());
        await tabs.InvokeAsync(() => tabs.FindAll("button").First(b => b.TextContent.Contains("secimyap")).Click());

        // aliciAdresi must hold the chosen alias rather than the other record's alias.
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("edevlet/belge"), b => (string)b["aliciAdresi"] == "urn:mail:sube@abc"));
    }

    /// <summary>
    /// Ticks two waybills and sends them in one action. Only IRS001's receiver has two mailboxes,
    /// so one chooser is answered, while IRS002 goes to its receiver's single alias without a
    /// question.
    /// </summary>
    [Fact]
    public async Task J76_ewaybills_sent_together_go_each_to_its_own_receivers_mailbox()
    {
        await using var h = await Harness.Start();
        Irsaliye(h);
        // A second waybill like the first, to a receiver with a single mailbox.
        var irsaliyeler = JArray.Parse(File.ReadAllText(Path.Combine(h.DataFolder, "irsaliye.json")));
        var ikinci = (JObject)irsaliyeler[0].DeepClone();
        ikinci["a_id"] = 2; ikinci["a_bno"] = "IRS002"; ikinci["a_fcari"] = "XYZ AŞ"; ikinci["a_fvno"] = "9876543210";
        irsaliyeler.Add(ikinci);
        // Writing the whole array back replaces the file with both waybills.
        Yaz(h, "irsaliye", irsaliyeler);
        Yaz(h, "edevlet/postakutusu", new JArray
        {
            new JObject { ["identifier"] = "1234567890", ["alias"] = "urn:mail:merkez@abc", ["title"] = "ABC Ltd" },
            new JObject { ["identifier"] = "1234567890", ["alias"] = "urn:mail:sube@abc", ["title"] = "ABC Ltd" },
            new JObject { ["identifier"] = "9876543210", ["alias"] = "urn:mail:xyz", ["title"] = "XYZ AŞ" }
        });
        var tabs = Ac<EIrsaliyeGonder>(h);
        await tabs.InvokeAsync(() => Buton(tabs, "fa-repeat").Click());
        Listelendi(tabs, "IRS002");

        Isaretle(tabs, "IRS001");
        Isaretle(tabs, "IRS002");
        // The menu is opened on IRS001's row only, yet both ticked waybills are sent; the count of
        // two below confirms this.
        MenudenSec(tabs, "IRS001", "fa-paper-plane");
        Evet(tabs);
        tabs.WaitForAssertion(() => Assert.Contains("urn:mail:sube@abc", tabs.Markup));
        await tabs.InvokeAsync(() => tabs.FindAll("tr").First(r => r.TextContent.Contains("urn:mail:sube@abc")).QuerySelector("td")!.Click());
        await tabs.InvokeAsync(() => tabs.FindAll("button").First(b => b.TextContent.Contains("secimyap")).Click());

        tabs.WaitForAssertion(() => Assert.Equal(2, h.Stored("edevlet/belge").Count));
        // Single also fails if one waybill produced two documents, so each belge_no must appear
        // exactly once.
        Assert.Equal("urn:mail:sube@abc", (string)h.Stored("edevlet/belge").Single(b => (string)b["belge_no"] == "IRS001")["aliciAdresi"]);
        Assert.Equal("urn:mail:xyz", (string)h.Stored("edevlet/belge").Single(b => (string)b["belge_no"] == "IRS002")["aliciAdresi"]);
    }

    /// <summary>
    /// Answers the confirmation with Hayır and checks that no document is stored.
    /// </summary>
    [Fact]
    public async Task J76_ewaybill_send_answered_no_sends_nothing()
    {
        await using var h = await Harness.Start();
        Irsaliye(h);
        var tabs = Ac<EIrsaliyeGonder>(h);
        await tabs.InvokeAsync(() => Buton(tabs, "fa-repeat").Click());
        Listelendi(tabs, "IRS001");
        Assert.Contains("34 ABC 123", Satir(tabs, "IRS001").TextContent);

        Isaretle(tabs, "IRS001");
        MenudenSec(tabs, "IRS001", "fa-paper-plane");
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        // The box's other button is picked by its text, as Evet is in the shared helper.
        await tabs.InvokeAsync(() => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Hayır")).Click());

        Assert.Empty(h.Stored("edevlet/belge"));
    }

    /// <summary>
    /// Seeds one incoming e-invoice whose one detail line is already matched to stock card 1. cari
    /// defaults to 5 and may be null, which writes a JSON null. satirTutari defaults to 100; with
    /// vergiTutari of 20 that gives 120, the same as the detail line's a_strtop, so by default the
    /// two totals agree.
    /// </summary>
    private static void GelenFatura(Harness h, int? cari = 5, double satirTutari = 100)
    {
        // An incoming e-invoice as the integrator hands it over, its lines already matched to stock cards.
        Yaz(h, "edevlet/gelenefatura", new JArray
        {
            new JObject
            {
                // documentId and uuid are the values the transfer screen is opened with in the
                // helper below, and erp_fatura_id, absent here, is what a successful transfer must
                // add.
                ["id"] = 1, ["uuid"] = "u-1", ["documentId"] = "D1", ["bno"] = "GIB2026000001", ["aciklama"] = "Gelen fatura",
                ["cari"] = cari, ["vade_tarih"] = DateTime.Today.AddDays(30).ToString("yyyy-MM-ddT00:00:00"),
                ["invoice"] = new JObject { ["satirlar"] = new JArray { new JObject { ["SatirTutari"] = satirTutari, ["vergiTutari"] = 20.0 } } },
                ["detay"] = new JArray
                {
                    new JObject
                    {
                        ["a_sira"] = "1", ["a_adi"] = "Vida", ["a_kod"] = "STK001", ["a_erp"] = "STK001", ["a_sid"] = 1, ["a_sbrm"] = 1, ["a_sbrm_text"] = "ADET",
                        ["a_mik"] = 10, ["a_sbrmmik"] = 10, ["a_fatfiy"] = 10, ["a_kdvor"] = 20, ["a_kdvtut"] = 20, ["a_strtut"] = 100, ["a_strtop"] = 120
                    }
                }
            }
        });
    }

    /// <summary>
    /// Opens the transfer screen directly instead of through the incoming list. It signs in and
    /// waits for permissions the same way as the generic opener, but renders the layout itself and
    /// passes documentId, uuid and fattur as page parameters matching the seeded record. It returns
    /// only once the first grid body shows STK001, the detail line's a_kod, so the form is loaded
    /// before anything is clicked.
    /// </summary>
    private static IRenderedComponent<TabPageLayout> ErpAktarAc(Harness h)
    {
        h.Login();
        var menu = h.Ctx.Render<LeftMenu>();
        menu.WaitForAssertion(() => Assert.True(h.Get<PermissionManager>().Initialized));
        var tabs = h.Ctx.Render<TabPageLayout>();
        // The helper is not async, so the open is waited on synchronously.
        tabs.InvokeAsync(() => tabs.Instance.OpenPage<ErpAktar>(("documentId", "D1"), ("uuid", "u-1"), ("fattur", "1"))).GetAwaiter().GetResult();
        tabs.WaitForAssertion(() => Assert.Contains("STK001", tabs.FindAll(".dxbl-grid-table tbody").First().TextContent));
        return tabs;
    }

    /// <summary>
    /// Opens the incoming e-invoice from its list and takes it in. The list row must show the
    /// account whose id matches cari 5, and the form must show the invoice's bno. Saving and
    /// confirming then stores an ERP invoice for account 5 with one line and marks the incoming
    /// record.
    /// </summary>
    [Fact]
    public async Task J77_incoming_einvoice_opened_from_its_list_is_taken_in_as_an_erp_invoice()
    {
        await using var h = await Harness.Start();
        GelenFatura(h);
        Yaz(h, "cari", new JArray { new JObject { ["id"] = 5, ["kod"] = "T001", ["adi"] = "Vida Sanayi" } });
        var tabs = Ac<EFaturaGelen>(h);
        Listelendi(tabs, "Vida Sanayi");
        Assert.Contains("D1", Satir(tabs, "Vida Sanayi").TextContent);
        await tabs.InvokeAsync(() => Satir(tabs, "Vida Sanayi").QuerySelector("td")!.DoubleClick());
        // Finds the last label whose trimmed text is belgeno and reads the value attribute of the
        // input beside it.
        tabs.WaitForAssertion(() => Assert.Equal("GIB2026000001", tabs.FindAll("label").Last(l => l.TextContent.Trim() == "belgeno").ParentElement!.QuerySelector("input")!.GetAttribute("value")));

        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());
        Evet(tabs);

        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("fatura"), f => (string)f["a_bno"] == "GIB2026000001" && (int)f["a_cari_id"] == 5 && ((JArray)f["faturaDetay"]!).Count == 1));
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("belgebasariylaaktarildi")));
        // Read without a wait, because the toast wait above has already passed.
        Assert.Contains(h.Stored("edevlet/gelenefatura"), g => g["erp_fatura_id"] != null);
    }

    /// <summary>
    /// With cari null, saving and confirming only raises a toast with the missing-fields key, and
    /// no invoice is stored.
    /// </summary>
    [Fact]
    public async Task J77_incoming_einvoice_without_an_account_is_refused()
    {
        await using var h = await Harness.Start();
        GelenFatura(h, cari: null);
        var tabs = ErpAktarAc(h);

        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());
        Evet(tabs);

        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("eksikalanlaridoldurunuz")));
        Assert.Empty(h.Stored("fatura"));
    }

    /// <summary>
    /// Save is clicked without the usual Evet step. With satirTutari at 200 and vergiTutari at 20
    /// the e-invoice side reads 220, against the line's 120, so the box that appears is the totals
    /// question, identified by its text.
    /// </summary>
    [Fact]
    public async Task J77_incoming_einvoice_whose_total_differs_from_its_lines_asks_first()
    {
        await using var h = await Harness.Start();
        GelenFatura(h, satirTutari: 200);
        var tabs = ErpAktarAc(h);

        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        // The e-invoice says 220, the lines make 120: the user is asked, and No keeps it out.
        tabs.WaitForAssertion(() => Assert.Contains("(120) e-Fatura tutarından (220) farklıdır", tabs.Find(".quavinex-messagebox-text").TextContent));
        await tabs.InvokeAsync(() => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Hayır")).Click());
        // Waits for the box to close, so the empty store is checked only after the answer has been
        // handled.
        tabs.WaitForAssertion(() => Assert.Empty(tabs.FindAll(".quavinex-messagebox")));
        Assert.Empty(h.Stored("fatura"));
    }

    /// <summary>
    /// Clicks the integration card picked by its image's alt text, fills the user, password and
    /// endpoint fields by id, and saves. The stored marketplace record must carry the code, the
    /// user name and the endpoint, and the page must show the added key.
    /// </summary>
    [Fact]
    public async Task J79_integration_settings_save_the_marketplace_record()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<Client.Pages.ETicaret.ETicaretGenel>(h);

        await tabs.InvokeAsync(() => tabs.FindAll(".e-ticaret.card").First(c => c.QuerySelector("img")?.GetAttribute("alt") == "POBOL").Click());
        // The fields render only after the card is clicked, so they are waited for first.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("#username")));
        await tabs.InvokeAsync(() => tabs.Find("#username").Change("pobol-api"));
        await tabs.InvokeAsync(() => tabs.Find("#pas").Change("gizli"));
        await tabs.InvokeAsync(() => tabs.Find("#endPoint").Change("http://127.0.0.1/pobol"));
        await tabs.InvokeAsync(() => tabs.FindAll("button").First(b => b.TextContent.Trim() == "kaydet").Click());

        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("pazaryeri"), p => (string)p["a_kod"] == "POBOL" && (string)p["a_kadi"] == "pobol-api" && (string)p["a_url"] == "http://127.0.0.1/pobol"));
        tabs.WaitForAssertion(() => Assert.Contains("eticaretayarlarieklendi", tabs.Markup));
    }

    /// <summary>
    /// A stored marketplace record makes that integration's image render without the
    /// integration-inactive class. Clicking the image and then the search button lists the seeded
    /// order, found by its order code.
    /// </summary>
    [Fact]
    public async Task J80_ecommerce_orders_show_the_active_integrations_orders()
    {
        await using var h = await Harness.Start();
        Yaz(h, "pazaryeri", new JArray { new JObject { ["a_id"] = 1, ["a_kod"] = "POBOL", ["a_adi"] = "POBOL" } });
        Yaz(h, "pobol/orderslist", new JArray
        {
            new JObject { ["data"] = new JArray { new JObject { ["id"] = "78", ["api_orders_ordercode"] = "PB-78", ["api_orders_name"] = "Deniz Ak", ["items"] = new JArray() } } }
        });
        var tabs = Ac<Client.Pages.ETicaret.Siparisler.ETicaretSiparisler>(h);

        // The stored integration shows among the active ones; its panel fetches the shop's orders.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("img.integration-img:not(.integration-inactive)[alt='Pobol']")));
        await tabs.InvokeAsync(() => tabs.Find("img.integration-img[alt='Pobol']").Click());
        await tabs.InvokeAsync(() => Buton(tabs, "fa-magnifying-glass").Click());

        tabs.WaitForAssertion(() => Assert.Contains("PB-78", tabs.Markup));
    }

    /// <summary>
    /// A stored marketplace record with the matching code activates that integration on the
    /// products screen. Clicking its image lists the seeded product, whose row is found by its sku.
    /// </summary>
    [Fact]
    public async Task J81_marketplace_products_list_the_shops_products()
    {
        await using var h = await Harness.Start();
        Yaz(h, "pazaryeri", new JArray { new JObject { ["a_id"] = 1, ["a_kod"] = "JTSTK", ["a_adi"] = "JTSTK" } });
        // The marketplace's product page as the stand-in holds it under the route.
        Yaz(h, "jetstok/product/list", new JArray
        {
            new JObject { ["result"] = new JArray { new JObject { ["id"] = 301, ["name"] = "Vida 5mm", ["sku"] = "VD-5", ["brand_name"] = "Demir" } } }
        });
        var tabs = Ac<Client.Pages.ETicaret.Urunler.ETicaretUrunler>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("img.integration-img:not(.inactive)[alt='QUAVINEX Pazaryeri']")));

        await tabs.InvokeAsync(() => tabs.Find("img.integration-img[alt='QUAVINEX Pazaryeri']").Click());

        tabs.WaitForAssertion(() => Assert.Contains("Vida 5mm", Satir(tabs, "VD-5").TextContent));
    }

    /// <summary>
    /// Lists two stock cards and ticks only the second. After the action and Evet, only the second
    /// card's record gains a shop id, while the first's stays absent, so only ticked rows are sent.
    /// </summary>
    [Fact]
    public async Task J82_pobol_stock_sync_makes_shop_products_of_the_selected_stock_cards()
    {
        await using var h = await Harness.Start();
        Yaz(h, "pazaryeri", new JArray { new JObject { ["a_id"] = 1, ["a_kod"] = "POBOL", ["a_adi"] = "POBOL" } });
        // The ERP stock cards with their shop product, as the shop's stock route lists them.
        Yaz(h, "pobol/r1stok", new JArray
        {
            new JObject { ["id"] = 1, ["stok"] = new JObject { ["id"] = 1, ["kod"] = "STK001", ["adi"] = "Vida" }, ["a_akpas"] = 1 },
            new JObject { ["id"] = 2, ["stok"] = new JObject { ["id"] = 2, ["kod"] = "STK002", ["adi"] = "Somun" }, ["a_akpas"] = 1 }
        });
        var tabs = Ac<Client.Pages.ETicaret.StokAktarim.ETicaretStokAktarim>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("img.integration-img[alt='Pobol']")));
        await tabs.InvokeAsync(() => tabs.Find("img.integration-img[alt='Pobol']").Click());
        Listelendi(tabs, "Somun");

        Isaretle(tabs, "Somun");
        await tabs.InvokeAsync(() => Buton(tabs, "fa-code-compare").Click());
        Evet(tabs);

        // Waits for the completion text before reading the store, so the ids are checked after the
        // action finished.
        tabs.WaitForAssertion(() => Assert.Contains("islembasariylattammlandi", tabs.Markup));
        Assert.NotNull(h.Stored("pobol/r1stok").First(c => (int)c["stok"]!["id"]! == 2)["a_pobolid"]);
        Assert.Null(h.Stored("pobol/r1stok").First(c => (int)c["stok"]!["id"]! == 1)["a_pobolid"]);
    }

    /// <summary>
    /// Runs the same flow for accounts and first covers the empty case. Clicking the action with
    /// nothing ticked shows a message box that has only an OK button.
    /// </summary>
    [Fact]
    public async Task J83_customer_import_makes_shop_members_of_the_selected_accounts()
    {
        await using var h = await Harness.Start();
        Yaz(h, "pazaryeri", new JArray { new JObject { ["a_id"] = 1, ["a_kod"] = "POBOL", ["a_adi"] = "POBOL" } });
        // The ERP accounts with their shop membership, as the shop's account route lists them.
        Yaz(h, "pobol/r1cari", new JArray
        {
            new JObject { ["id"] = 1, ["cari"] = new JObject { ["id"] = 5, ["kod"] = "C005", ["adi"] = "ABC Ltd", ["femail"] = "abc@ornek.local" }, ["a_akpas"] = 1 },
            new JObject { ["id"] = 2, ["cari"] = new JObject { ["id"] = 6, ["kod"] = "C006", ["adi"] = "Deniz Ak", ["femail"] = "deniz@ornek.local" }, ["a_akpas"] = 1 }
        });
        var tabs = Ac<Client.Pages.ETicaret.CariAktarim.ETicaretCariAktarim>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("img.integration-img:not(.inactive)[alt='Pobol']")));
        await tabs.InvokeAsync(() => tabs.Find("img.integration-img[alt='Pobol']").Click());
        Listelendi(tabs, "Deniz Ak");

        // Nothing selected: the user is told to pick accounts and nothing is asked.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-code-compare").Click());
        tabs.WaitForAssertion(() => Assert.Contains("cariaktarmakicinuyeseçiniz", tabs.Find(".quavinex-messagebox").TextContent));
        // The box is closed before the row is ticked and the action is run for real.
        await tabs.InvokeAsync(() => tabs.Find(".quavinex-messagebox .messagebox-ok").Click());

        Isaretle(tabs, "Deniz Ak");
        await tabs.InvokeAsync(() => Buton(tabs, "fa-code-compare").Click());
        Evet(tabs);

        tabs.WaitForAssertion(() => Assert.Contains("islembasariiletamamlandi", tabs.Markup));
        Assert.NotNull(h.Stored("pobol/r1cari").First(c => (int)c["cari"]!["id"]! == 6)["a_pobolid"]);
        Assert.Null(h.Stored("pobol/r1cari").First(c => (int)c["cari"]!["id"]! == 5)["a_pobolid"]);
    }

    /// <summary>
    /// A stored marketplace record activates the integration on the members screen; clicking its
    /// image lists the seeded member, whose row must also show the member's email.
    /// </summary>
    [Fact]
    public async Task J84_members_list_the_shops_members()
    {
        await using var h = await Harness.Start();
        Yaz(h, "pazaryeri", new JArray { new JObject { ["a_id"] = 1, ["a_kod"] = "POBOL", ["a_adi"] = "POBOL" } });
        Yaz(h, "syveto/memberslist", new JArray
        {
            new JObject { ["data"] = new JArray { new JObject { ["id"] = "41", ["members_name"] = "Elif Kaya", ["members_email"] = "elif@ornek.local" } } }
        });
        var tabs = Ac<Client.Pages.ETicaret.Uyeler.ETicaretUyeler>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("img.integration-img:not(.inactive)[alt='Pobol']")));

        await tabs.InvokeAsync(() => tabs.Find("img.integration-img[alt='Pobol']").Click());

        tabs.WaitForAssertion(() => Assert.Contains("elif@ornek.local", Satir(tabs, "Elif Kaya").TextContent));
    }

    /// <summary>
    /// Searches, ticks the order, opens the transfer dialog with the invoice-icon button, and
    /// presses gonder. The stored sales order must carry kaynak and a kaynak_id of 88, the order's
    /// id. A second transfer of the same order only raises a toast naming that id, and the order
    /// table still holds one record.
    /// </summary>
    [Fact]
    public async Task J85_own_marketplace_orders_list_and_become_sales_orders()
    {
        await using var h = await Harness.Start();
        Yaz(h, "jetstok/order", new JArray
        {
            new JObject { ["id"] = 88, ["order_number"] = "JS-88", ["customer_first_name"] = "Can", ["customer_last_name"] = "Demir", ["order_date"] = DateTime.Today.ToString("yyyy-MM-ddT10:00:00") }
        });
        var tabs = Ac<SiparisAktarimi>(h);
        await tabs.InvokeAsync(() => Buton(tabs, "fa-magnifying-glass").Click());
        Listelendi(tabs, "JS-88");

        Isaretle(tabs, "JS-88");
        await tabs.InvokeAsync(() => Buton(tabs, "fa-file-invoice").Click());
        // The dialog's button is matched on its exact trimmed text, so it is waited for before the
        // click.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("button"), b => b.TextContent.Trim() == "gonder"));
        await tabs.InvokeAsync(() => tabs.FindAll("button").First(b => b.TextContent.Trim() == "gonder").Click());

        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("siparis"), s => (string)s["order_number"] == "JS-88" && (string)s["kaynak"] == "jetstok/jetstoksiparis" && (string)s["kaynak_id"] == "88"));
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("islembasariiletamamlandi")));

        // The list marks the order taken in, and a second transfer makes no second order.
        tabs.WaitForAssertion(() => Assert.Contains("table-success", Satir(tabs, "JS-88").OuterHtml));
        Isaretle(tabs, "JS-88");
        await tabs.InvokeAsync(() => Buton(tabs, "fa-file-invoice").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("button"), b => b.TextContent.Trim() == "gonder"));
        await tabs.InvokeAsync(() => tabs.FindAll("button").First(b => b.TextContent.Trim() == "gonder").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("88 dahaonceaktarildi")));
        // Read once, after the toast has shown, so the repeated transfer has finished when the
        // count is taken.
        Assert.Single(h.Stored("siparis"));
    }

    /// <summary>
    /// Seeds two orders with different statuses. Only the Created one is listed, and the test
    /// requires the Delivered one to be absent. Transferring stores a sales order keyed by the
    /// order's id; the OK box must then be closed before the row shows table-success.
    /// </summary>
    [Fact]
    public async Task J87_trendyol_orders_list_and_become_sales_orders()
    {
        await using var h = await Harness.Start();
        Yaz(h, "trendyolmarket/tmarketordersget", new JArray
        {
            new JObject { ["id"] = "9001", ["orderNumber"] = "TY-9001", ["packageStatus"] = "Created", ["status"] = "Created", ["totalPrice"] = "250", ["orderDate"] = 1765670400000L, ["lastModifiedDate"] = 1765670400000L },
            new JObject { ["id"] = "9002", ["orderNumber"] = "TY-9002", ["packageStatus"] = "Delivered", ["status"] = "Delivered", ["totalPrice"] = "90", ["orderDate"] = 1765584000000L, ["lastModifiedDate"] = 1765584000000L }
        });
        var tabs = Ac<TrendyolMarketSiparis>(h);
        Listelendi(tabs, "TY-9001");
        Assert.DoesNotContain("TY-9002", tabs.Markup);

        Isaretle(tabs, "TY-9001");
        await tabs.InvokeAsync(() => Buton(tabs, "fa-file-invoice").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("button"), b => b.TextContent.Trim() == "gonder"));
        await tabs.InvokeAsync(() => tabs.FindAll("button").First(b => b.TextContent.Trim() == "gonder").Click());

        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("siparis"), s => (string)s["orderNumber"] == "TY-9001" && (string)s["kaynak_id"] == "9001"));
        tabs.WaitForAssertion(() => Assert.Contains("islembasariiletamamlandi", tabs.Markup));
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".messagebox-ok")));
        await tabs.InvokeAsync(() => tabs.Find(".messagebox-ok").Click());
        tabs.WaitForAssertion(() => Assert.Contains("table-success", Satir(tabs, "TY-9001").OuterHtml));
    }

    /// <summary>
    /// Lists the seeded product on its screen without any click; the row is found by barcode and
    /// must show the title.
    /// </summary>
    [Fact]
    public async Task J87_trendyol_products_list_the_shops_products()
    {
        await using var h = await Harness.Start();
        Yaz(h, "trendyolmarket/tmarketproductsget", new JArray
        {
            new JObject { ["content"] = new JArray { new JObject { ["barcode"] = "8690001", ["title"] = "Vida 5mm", ["stockCode"] = "STK001", ["quantity"] = 40, ["salePrice"] = 12.5 } } }
        });
        var tabs = Ac<TrendyolMarketUrun>(h);

        tabs.WaitForAssertion(() => Assert.Contains("Vida 5mm", Satir(tabs, "8690001").TextContent));
    }

    /// <summary>
    /// Seeds two ERP stock cards under stok and, once STK002 is in the markup, ticks only its
    /// checkbox directly. Confirming the action must create a product record with stok_id 2 and
    /// none with stok_id 1.
    /// </summary>
    [Fact]
    public async Task J82_stock_sync_makes_marketplace_products_of_the_selected_stock_cards()
    {
        await using var h = await Harness.Start();
        Yaz(h, "pazaryeri", new JArray { new JObject { ["a_id"] = 1, ["a_kod"] = "JTSTK", ["a_adi"] = "JTSTK" } });
        Yaz(h, "stok", new JArray
        {
            new JObject { ["id"] = 1, ["kod"] = "STK001", ["adi"] = "Vida", ["a_birim"] = "ADET" },
            new JObject { ["id"] = 2, ["kod"] = "STK002", ["adi"] = "Somun", ["a_birim"] = "ADET" }
        });
        var tabs = Ac<Client.Pages.ETicaret.StokAktarim.ETicaretStokAktarim>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("img.integration-img[alt='QUAVINEX Pazaryeri']")));
        await tabs.InvokeAsync(() => tabs.Find("img.integration-img[alt='QUAVINEX Pazaryeri']").Click());
        tabs.WaitForAssertion(() => Assert.Contains("STK002", tabs.Markup));

        await tabs.InvokeAsync(() => Satir(tabs, "STK002").QuerySelector("input[type=checkbox]")!.Change(true));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-code-compare").Click());
        Evet(tabs);

        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("jetstok/urun"), u => (int)u["stok_id"] == 2));
        Assert.DoesNotContain(h.Stored("jetstok/urun"), u => (int)u["stok_id"] == 1);
    }

    /// <summary>
    /// Searches, ticks the seeded order and transfers it. The stored invoice must carry the order
    /// code and a kaynak_id of 77. The dialog's button text here is Gönder, matched exactly, unlike
    /// the gonder key on the other screens.
    /// </summary>
    [Fact]
    public async Task J86_pobol_orders_list_and_transfer_to_invoices()
    {
        await using var h = await Harness.Start();
        // The shop's order list as the stand-in holds it under the route.
        Yaz(h, "pobol/orderslist", new JArray
        {
            new JObject { ["data"] = new JArray { new JObject { ["id"] = "77", ["api_orders_ordercode"] = "PB-77", ["api_orders_name"] = "Can Demir", ["items"] = new JArray() } } }
        });
        var tabs = Ac<PobolOrder>(h);
        await tabs.InvokeAsync(() => Buton(tabs, "fa-magnifying-glass").Click());
        tabs.WaitForAssertion(() => Assert.Contains("PB-77", tabs.Markup));

        await tabs.InvokeAsync(() => Satir(tabs, "PB-77").QuerySelector("input[type=checkbox]")!.Change(true));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-file-invoice").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("button"), b => b.TextContent.Trim() == "Gönder"));
        await tabs.InvokeAsync(() => tabs.FindAll("button").First(b => b.TextContent.Trim() == "Gönder").Click());

        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("fatura"), f => (string)f["api_orders_ordercode"] == "PB-77" && (string)f["kaynak_id"] == "77"));
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".messagebox-ok")));
        await tabs.InvokeAsync(() => tabs.Find(".messagebox-ok").Click());
        // Searching again after the OK box is closed reloads the list, and the row must then be
        // marked table-success.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-magnifying-glass").Click());
        tabs.WaitForAssertion(() => Assert.Contains("table-success", Satir(tabs, "PB-77").OuterHtml));
    }

    /// <summary>
    /// Clicks the invoice button with no list loaded and nothing ticked. The selection key must
    /// show in the markup, and no invoice is stored.
    /// </summary>
    [Fact]
    public async Task J86_pobol_transfer_without_a_selected_order_says_so()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<PobolOrder>(h);

        await tabs.InvokeAsync(() => Buton(tabs, "fa-file-invoice").Click());

        tabs.WaitForAssertion(() => Assert.Contains("siparisaktarmakicinsecimyapiniz", tabs.Markup));
        Assert.Empty(h.Stored("fatura"));
    }

    /// <summary>
    /// Opens the transactions screen and expects the seeded transaction's ID, and the user name
    /// nested under its user object, in the markup without any click.
    /// </summary>
    [Fact]
    public async Task J88_turpak_transactions_list_what_the_stand_in_holds()
    {
        await using var h = await Harness.Start();
        Yaz(h, "turpak/gettransactions", new JArray
        {
            new JObject { ["ID"] = "T-901", ["Amount"] = "150", ["user"] = new JObject { ["User"] = "Elif Kaya", ["Email"] = "elif@ornek.local" } }
        });
        var tabs = Ac<TurpakTransactions>(h);

        tabs.WaitForAssertion(() => Assert.Contains("T-901", tabs.Markup));
        Assert.Contains("Elif Kaya", tabs.Markup);
    }

    /// <summary>
    /// T-1 and T-2 share a plate and begin today: kWh 10.5 + 4 = 14.5 and amount 100 + 40.25 =
    /// 140.25, so one data row reads plate|14.5|140.25. T-3 began two months back and falls outside
    /// the default range. T-1's TransferCompalated being true does not keep it out of the sum.
    /// </summary>
    [Fact]
    public async Task J88_charging_report_sums_each_plates_transactions_of_the_range()
    {
        await using var h = await Harness.Start();
        Yaz(h, "pazaryeri", new JArray { new JObject { ["a_id"] = 1, ["a_kod"] = "TURPAK", ["a_adi"] = "TURPAK" } });
        Yaz(h, "turpak/gettransactions", new JArray
        {
            new JObject { ["ID"] = "T-1", ["Plate"] = "34 ABC 12", ["kWh"] = "10.5", ["Amount"] = "100", ["BeginTime"] = DateTime.Today, ["TransferCompalated"] = true },
            new JObject { ["ID"] = "T-2", ["Plate"] = "34 ABC 12", ["kWh"] = "4", ["Amount"] = "40.25", ["BeginTime"] = DateTime.Today },
            new JObject { ["ID"] = "T-3", ["Plate"] = "06 XYZ 9", ["kWh"] = "30", ["Amount"] = "300", ["BeginTime"] = DateTime.Today.AddMonths(-2) }
        });
        var tabs = Ac<Client.Pages.ETicaret.Siparisler.ETicaretSiparisler>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("img.integration-img[alt='Şarj.Net']")));
        await tabs.InvokeAsync(() => tabs.Find("img.integration-img[alt='Şarj.Net']").Click());

        // The report popup asks for this month by default: the earlier transaction is left out.
        tabs.WaitForAssertion(() => Buton(tabs, "fa-print"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-print").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("button"), b => b.TextContent.Trim() == "raporal"));
        await tabs.InvokeAsync(() => tabs.FindAll("button").First(b => b.TextContent.Trim() == "raporal").Click());

        // bUnit's JSInterop records every JavaScript call; exactly one download call is expected.
        tabs.WaitForAssertion(() => Assert.Single(h.Ctx.JSInterop.Invocations["downloadFileFromBytes"]));
        // The call's second argument is the workbook as base64. It is decoded into a MemoryStream
        // and opened with ClosedXML.
        using var kitap = new ClosedXML.Excel.XLWorkbook(new MemoryStream(Convert.FromBase64String((string)h.Ctx.JSInterop.Invocations["downloadFileFromBytes"].Single().Arguments[1]!)));
        // Skip(1) drops the header row, and each remaining used row becomes its cells' strings
        // joined with "|".
        var satirlar = kitap.Worksheet(1).RowsUsed().Skip(1).Select(r => string.Join("|", r.Cells().Select(c => c.GetString()))).ToList();
        Assert.Equal(new[] { "34 ABC 12|14.5|140.25" }, satirlar);
    }

    /// <summary>
    /// The invoice button takes T-901 in without a confirmation. It stores an invoice with
    /// kaynak_id T-901 and marks only that row. Ticking it again, pressing the check button and
    /// answering Evet removes it from the list, while T-902, never taken in, stays.
    /// </summary>
    [Fact]
    public async Task J88_turpak_transaction_taken_in_is_marked_and_once_set_done_is_not_offered_again()
    {
        await using var h = await Harness.Start();
        Yaz(h, "turpak/gettransactions", new JArray
        {
            new JObject { ["ID"] = "T-901", ["UserID"] = "U-1", ["Amount"] = "150", ["user"] = new JObject { ["User"] = "Elif Kaya" } },
            new JObject { ["ID"] = "T-902", ["UserID"] = "U-2", ["Amount"] = "80", ["user"] = new JObject { ["User"] = "Ali Can" } }
        });
        var tabs = Ac<TurpakTransactions>(h);
        Listelendi(tabs, "T-901");

        Isaretle(tabs, "T-901");
        await tabs.InvokeAsync(() => Buton(tabs, "fa-file-invoice").Click());
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("fatura"), f => (string)f["kaynak_id"] == "T-901"));
        tabs.WaitForAssertion(() => Assert.Contains("table-success", Satir(tabs, "T-901").OuterHtml));
        Assert.DoesNotContain("table-success", Satir(tabs, "T-902").OuterHtml);

        Isaretle(tabs, "T-901");
        await tabs.InvokeAsync(() => Buton(tabs, "fa-check").Click());
        Evet(tabs);
        tabs.WaitForAssertion(() => Assert.DoesNotContain("T-901", tabs.Markup));
        Assert.Contains("T-902", tabs.Markup);
    }
}
