using AngleSharp.Dom;
using Bunit;
using Client.Components.General;
using Client.Components.Utilities;
using Client.Pages.Comps;
using Client.Pages.Abone;
using Client.Pages.ProjeYonetimi;
using Client.Pages.TestPages;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Client.Tests;

public class OtherTests
{
    /// <summary>
    /// Logs in, draws the left menu and waits until PermissionManager reports Initialized. Only
    /// then does it hand over to Harness.Open, which logs in again on a fresh Login render, draws a
    /// TabPageLayout and opens T with the menu's ("LEFTMENUCLICK", 123) argument. The returned
    /// layout is the one every later find and click goes through.
    /// </summary>
    private static IRenderedComponent<TabPageLayout> Ac<T>(Harness h)
    {
        h.Login();
        var menu = h.Ctx.Render<LeftMenu>();
        menu.WaitForAssertion(() => Assert.True(h.Get<PermissionManager>().Initialized));
        return h.Open<T>();
    }

    /// <summary>
    /// Picks the last button in document order whose title matches exactly. When a list and a card
    /// opened over it both carry a button such as "Kaydet" or "Sil", the one drawn later is used.
    /// Last throws InvalidOperationException when none matches, so a missing button fails the test
    /// there.
    /// </summary>
    private static IElement Buton(IRenderedComponent<TabPageLayout> tabs, string baslik)
        => tabs.FindAll("button").Last(b => b.GetAttribute("title") == baslik);

    /// <summary>
    /// Finds the last label whose trimmed text equals etiket and returns the first input, textarea
    /// or select under that label's parent. This rests on each label sharing a parent element with
    /// its field. If no such field exists, the null is only noticed when the caller uses it.
    /// </summary>
    private static IElement Girdi(IRenderedComponent<TabPageLayout> tabs, string etiket)
        => tabs.FindAll("label").Last(l => l.TextContent.Trim() == etiket).ParentElement!.QuerySelector("input, textarea, select")!;

    private static void Yaz(Harness h, string tablo, JArray kayitlar)
        => File.WriteAllText(Path.Combine(h.DataFolder, tablo.Replace('/', '_') + ".json"), kayitlar.ToString());

    /// <summary>
    /// Takes the last button or link whose first &lt;i&gt; carries the icon class. On a card opened
    /// over a list, "fa-plus" or "fa-save" therefore hits the card's control rather than the
    /// list's. An element with no &lt;i&gt; yields null, and null == true is false, so it is
    /// skipped.
    /// </summary>
    private static IElement Ikon(IRenderedComponent<TabPageLayout> tabs, string ikon)
        => tabs.FindAll("button, a").Last(b => b.QuerySelector("i")?.ClassList.Contains(ikon) == true);

    [Fact]
    public async Task J115_a_shift_with_its_hours_is_saved_from_the_list_and_listed()
    {
        // One seeded shift lets the test tell the list's redraw apart from the stored count after
        // each save.
        await using var h = await Harness.Start();
        Yaz(h, "vardiya", new JArray { new JObject { ["id"] = 3, ["kod"] = "V1", ["aciklama"] = "Sabah vardiyası", ["akpas"] = 1, ["detay"] = new JArray() } });
        var tabs = Ac<Client.Pages.Vardiya.List>(h);
        tabs.WaitForAssertion(() => Assert.Contains("Sabah vardiyası", tabs.Markup));

        // The list's plus opens a card. The "kod" label appearing is the sign that the card is on
        // screen before typing starts.
        await tabs.InvokeAsync(() => Ikon(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "kod"));
        await tabs.InvokeAsync(() => Girdi(tabs, "kod").Change("V2"));
        // The card's "adi" field is saved into the record's aciklama, as the check further down
        // reads it.
        await tabs.InvokeAsync(() => Girdi(tabs, "adi").Change("Akşam vardiyası"));
        await tabs.InvokeAsync(() => Ikon(tabs, "fa-save").Click());
        // Saving a shift with no hour rows is refused with this toast. The store still holds only
        // the seeded record.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("satirlariolmayanbelgeeklenemez")));
        Assert.Single(h.Stored("vardiya"));

        // With the card open, the last plus belongs to the card's grid and adds an edit row, which
        // carries one masked input for the start time.
        await tabs.InvokeAsync(() => Ikon(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.Single(tabs.FindAll(".dxbl-masked-input")));
        await tabs.InvokeAsync(() => tabs.Find(".dxbl-masked-input").Change("16:00:00"));
        // Clicking the third cell of the edit row moves editing to it. The next line then finds
        // the masked input inside that same cell to set the end time.
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-grid-edit-row td")[2].Click());
        await tabs.InvokeAsync(() => tabs.Find(".dxbl-grid-edit-row td:nth-child(3) .dxbl-masked-input").Change("23:30:00"));
        await tabs.InvokeAsync(() => Ikon(tabs, "fa-save").Click());
        tabs.WaitForAssertion(() => Assert.Equal(2, h.Stored("vardiya").Count));
        var vardiya = (JObject)h.Stored("vardiya").Last();
        Assert.Equal("Akşam vardiyası", (string)vardiya["aciklama"]);
        // The stored start is read as a DateTime, so "16:00:00" typed into the mask comes back
        // with Hour 16.
        Assert.Equal(16, ((DateTime)Assert.Single((JArray)vardiya["detay"]!)["baslangic"]!).Hour);

        await tabs.InvokeAsync(() => Ikon(tabs, "fa-repeat").Click());
        tabs.WaitForAssertion(() => Assert.Contains("Akşam vardiyası", tabs.Markup));
    }

    [Fact]
    public async Task J115_a_shift_delete_answered_no_keeps_it_and_yes_deletes_it()
    {
        await using var h = await Harness.Start();
        // Two shifts, so that a delete can be seen to remove only the chosen one.
        Yaz(h, "vardiya", new JArray
        {
            new JObject { ["id"] = 3, ["kod"] = "V1", ["aciklama"] = "Sabah vardiyası", ["akpas"] = 1, ["detay"] = new JArray() },
            new JObject { ["id"] = 4, ["kod"] = "V2", ["aciklama"] = "Gece vardiyası", ["akpas"] = 1, ["detay"] = new JArray() }
        });
        var tabs = Ac<Client.Pages.Vardiya.List>(h);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Gece vardiyası"));

        // A single click selects the row that the trash icon then acts on.
        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Gece vardiyası").Click());
        await tabs.InvokeAsync(() => Ikon(tabs, "fa-trash-alt").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox .messagebox-no")));
        await tabs.InvokeAsync(() => tabs.Find(".quavinex-messagebox .messagebox-no").Click());
        // Checked straight away rather than waited for: after No, both records must still be in
        // the file.
        Assert.Equal(2, h.Stored("vardiya").Count);

        await tabs.InvokeAsync(() => Ikon(tabs, "fa-trash-alt").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox .messagebox-yes")));
        await tabs.InvokeAsync(() => tabs.Find(".quavinex-messagebox .messagebox-yes").Click());
        // After Yes, only the morning shift is left in the file, and the next check waits for the
        // grid to drop the deleted row as well.
        tabs.WaitForAssertion(() => Assert.Equal("Sabah vardiyası", (string)Assert.Single(h.Stored("vardiya"))["aciklama"]));
        tabs.WaitForAssertion(() => Assert.DoesNotContain("Gece vardiyası", tabs.Markup));
    }

    [Fact]
    public async Task J115_a_shift_opened_from_the_list_shows_its_hours_and_is_updated()
    {
        await using var h = await Harness.Start();
        // Hours are stored as full date-times on a 1900-01-01 base, and only the time part is
        // shown in the card's grid.
        Yaz(h, "vardiya", new JArray { new JObject { ["id"] = 3, ["kod"] = "V1", ["aciklama"] = "Sabah vardiyası", ["akpas"] = 1,
            ["detay"] = new JArray { new JObject { ["baslangic"] = "1900-01-01T08:00:00", ["bitis"] = "1900-01-01T16:00:00", ["katsayi"] = 1 } } } });
        var tabs = Ac<Client.Pages.Vardiya.List>(h);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Sabah vardiyası"));

        // A double click opens the record's card, filled from the stored shift.
        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Sabah vardiyası").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Equal("Sabah vardiyası", Girdi(tabs, "adi").GetAttribute("value")));
        // The stored 08:00 start must show in the grid as "08:00:00".
        Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "08:00:00");
        await tabs.InvokeAsync(() => Girdi(tabs, "adi").Change("Erken vardiya"));
        await tabs.InvokeAsync(() => Ikon(tabs, "fa-save").Click());
        tabs.WaitForAssertion(() => Assert.Equal("Erken vardiya", (string)Assert.Single(h.Stored("vardiya"))["aciklama"]));
        // After renaming, the single record still holds its one hour row, so saving the card kept
        // the detail rows.
        Assert.Single((JArray)h.Stored("vardiya")[0]["detay"]!);
    }

    [Fact]
    public async Task J115_a_shift_whose_hours_overlap_is_refused()
    {
        await using var h = await Harness.Start();
        // The rows 08:00–16:00 and 12:00–20:00 overlap between 12:00 and 16:00, so any save of
        // this shift must be refused.
        Yaz(h, "vardiya", new JArray { new JObject { ["id"] = 3, ["kod"] = "V1", ["aciklama"] = "Sabah vardiyası", ["akpas"] = 1, ["detay"] = new JArray
        {
            new JObject { ["baslangic"] = "1900-01-01T08:00:00", ["bitis"] = "1900-01-01T16:00:00", ["katsayi"] = 1 },
            new JObject { ["baslangic"] = "1900-01-01T12:00:00", ["bitis"] = "1900-01-01T20:00:00", ["katsayi"] = 1 }
        } } });
        var tabs = Ac<Client.Pages.Vardiya.List>(h);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Sabah vardiyası"));
        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Sabah vardiyası").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Equal("Sabah vardiyası", Girdi(tabs, "adi").GetAttribute("value")));

        await tabs.InvokeAsync(() => Girdi(tabs, "adi").Change("Uzun vardiya"));
        await tabs.InvokeAsync(() => Ikon(tabs, "fa-save").Click());
        // The overlap toast appears, and the stored name stays "Sabah vardiyası" even though the
        // card was renamed before saving.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("secilensaataraligindavardiyabulunmakta")));
        Assert.Equal("Sabah vardiyası", (string)h.Stored("vardiya")[0]["aciklama"]);
    }

    [Fact]
    public async Task J115_a_failed_shift_list_shows_its_error_and_uncovers_the_grid()
    {
        await using var h = await Harness.Start();
        // "[" is not complete JSON, so reading the shift table fails.
        File.WriteAllText(Path.Combine(h.DataFolder, "vardiya.json"), "[");
        var tabs = Ac<Client.Pages.Vardiya.List>(h);
        // Both checks sit in one wait, so they must hold on the same render: an error toast is
        // shown and the loading overlay is gone.
        tabs.WaitForAssertion(() =>
        {
            Assert.NotEmpty(tabs.FindAll(".quavinex-toasts .text-bg-danger"));
            Assert.Empty(tabs.FindAll(".quavinex-loading-overlay"));
        });
    }

    [Fact]
    public async Task J116_a_subscription_is_saved_from_its_list_and_listed_and_a_delete_answered_no_keeps_it()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<AboneAra>(h);
        // The new-record button is waited for, because the list draws after its first load.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("button[title='Yeni']")));
        await tabs.InvokeAsync(() => Buton(tabs, "Yeni").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("button[title='Kaydet']")));
        await tabs.InvokeAsync(() => Buton(tabs, "Kaydet").Click());
        // A save with an empty name is refused with this message, and nothing is stored.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("Abonelik adı zorunludur.")));
        Assert.Empty(h.Stored("abone"));

        await tabs.InvokeAsync(() => Girdi(tabs, "Abonelik Adı").Change("Deniz Lojistik bakım"));
        await tabs.InvokeAsync(() => Girdi(tabs, "Müşteri").Change("Deniz Lojistik"));
        await tabs.InvokeAsync(() => Buton(tabs, "Kaydet").Click());
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("abone"), a => (string)a["adi"] == "Deniz Lojistik bakım"));

        // Opening the list again without the menu argument, then pressing Yenile, loads it anew so
        // the saved subscription can be found in it.
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<AboneAra>());
        await tabs.InvokeAsync(() => Buton(tabs, "Yenile").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Deniz Lojistik bakım"));
        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Deniz Lojistik bakım").Click());
        // A missing disabled attribute means the delete button is enabled once the row is
        // selected.
        tabs.WaitForAssertion(() => Assert.Null(Buton(tabs, "Sil").GetAttribute("disabled")));
        await tabs.InvokeAsync(() => Buton(tabs, "Sil").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox .messagebox-no")));
        // The last No button in the message box is pressed, and the single record must still be
        // stored.
        await tabs.InvokeAsync(() => tabs.FindAll(".quavinex-messagebox .messagebox-no").Last().Click());
        Assert.Single(h.Stored("abone"));
    }

    [Fact]
    public async Task J116_a_subscription_opened_from_the_list_is_updated_and_an_approved_one_cannot_be_deleted()
    {
        await using var h = await Harness.Start();
        // Record 1 has kesin 0 and record 2 has kesin 1. The test expects the approved one, kesin
        // 1, to block deletion.
        Yaz(h, "abone", new JArray
        {
            new JObject { ["id"] = 1, ["bno"] = "ABN000001", ["adi"] = "Liman bakım", ["musteri_adi"] = "Deniz Lojistik", ["kesin"] = 0, ["yinelenmetipi"] = 2, ["periyot"] = 1 },
            new JObject { ["id"] = 2, ["bno"] = "ABN000002", ["adi"] = "Depo bakım", ["musteri_adi"] = "Kuzey Depo", ["kesin"] = 1, ["yinelenmetipi"] = 2, ["periyot"] = 1 }
        });
        var tabs = Ac<AboneAra>(h);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Depo bakım"));
        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Depo bakım").Click());
        // Selecting the approved subscription leaves the delete button disabled.
        tabs.WaitForAssertion(() => Assert.NotNull(Buton(tabs, "Sil").GetAttribute("disabled")));

        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Liman bakım").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Equal("Liman bakım", Girdi(tabs, "Abonelik Adı").GetAttribute("value")));
        // The stored bno is shown in the card's Abone No field.
        Assert.Equal("ABN000001", Girdi(tabs, "Abone No").GetAttribute("value"));
        await tabs.InvokeAsync(() => Girdi(tabs, "Abonelik Adı").Change("Liman yıllık bakım"));
        await tabs.InvokeAsync(() => Buton(tabs, "Kaydet").Click());
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("abone"), a => (int)a["id"]! == 1 && (string)a["adi"] == "Liman yıllık bakım"));
        // The edit changes record 1 in place; the count stays 2, so no new record was added.
        Assert.Equal(2, h.Stored("abone").Count);
    }

    [Fact]
    public async Task J116_a_subscription_of_an_approved_order_is_kept_and_the_order_opens()
    {
        await using var h = await Harness.Start();
        // Order 8 is marked approved (a_onay true), and the subscription refers to it through
        // belge_id 8 and belge_tur 1.
        Yaz(h, "siparis", new JArray { new JObject { ["a_id"] = 8, ["a_tur"] = 1, ["a_bno"] = "SIP000008", ["a_onay"] = true } });
        Yaz(h, "abone", new JArray { new JObject { ["id"] = 1, ["bno"] = "ABN000001", ["adi"] = "Liman bakım", ["kesin"] = 0, ["belge_id"] = 8, ["belge_tur"] = 1 } });
        var tabs = Ac<AboneAra>(h);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Liman bakım"));
        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Liman bakım").Click());
        tabs.WaitForAssertion(() => Assert.Null(Buton(tabs, "Sil").GetAttribute("disabled")));

        await tabs.InvokeAsync(() => Buton(tabs, "Sil").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox .messagebox-yes")));
        await tabs.InvokeAsync(() => tabs.Find(".quavinex-messagebox .messagebox-yes").Click());
        // After the delete is confirmed, a second message box asks whether to open the source
        // order.
        tabs.WaitForAssertion(() => Assert.Contains("Kaynak sipariş belgesini açmak ister misiniz?", tabs.Find(".quavinex-messagebox").TextContent));
        await tabs.InvokeAsync(() => tabs.Find(".quavinex-messagebox .messagebox-yes").Click());
        // Answering Yes makes the active tab the received-order screen, while the subscription
        // stays stored.
        tabs.WaitForAssertion(() => Assert.IsType<Client.Pages.SatisDagitim.Siparis.AlinanSiparislerYeni>(tabs.Instance.GetActivePage()));
        Assert.Single(h.Stored("abone"));
    }

    [Fact]
    public async Task J117_a_plan_is_saved_from_the_plan_list_and_a_subscription_opens_from_it()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<PlanAra>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("button[title='Yeni']")));
        await tabs.InvokeAsync(() => Buton(tabs, "Yeni").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("button[title='Kaydet']")));
        await tabs.InvokeAsync(() => Buton(tabs, "Kaydet").Click());
        // A save with an empty plan code is refused with this message.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("Plan kodu zorunludur.")));

        await tabs.InvokeAsync(() => Girdi(tabs, "Plan Kodu").Change("BKM"));
        await tabs.InvokeAsync(() => Girdi(tabs, "Plan Adı").Change("Aylık Bakım"));
        await tabs.InvokeAsync(() => Buton(tabs, "Kaydet").Click());
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("aboneplan"), p => (string)p["kod"] == "BKM" && (string)p["adi"] == "Aylık Bakım"));

        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<PlanAra>());
        await tabs.InvokeAsync(() => Buton(tabs, "Yenile").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Aylık Bakım"));
        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Aylık Bakım").Click());
        // With the plan row selected, "Abonelik Oluştur" opens a subscription card that takes the
        // plan's name.
        await tabs.InvokeAsync(() => Buton(tabs, "Abonelik Oluştur").Click());
        tabs.WaitForAssertion(() => Assert.Equal("Aylık Bakım", Girdi(tabs, "Abonelik Adı").GetAttribute("value")));
        await tabs.InvokeAsync(() => Buton(tabs, "Kaydet").Click());
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("abone"), a => (string)a["adi"] == "Aylık Bakım"));
        // The new subscription's plan_id must equal the stored plan's id. This links the two
        // records.
        Assert.Equal((int)h.Stored("aboneplan")[0]["id"]!, (int)h.Stored("abone")[0]["plan_id"]!);
    }

    [Fact]
    public async Task J117_a_plan_delete_answered_no_keeps_it_and_the_card_updates_and_deletes_it()
    {
        await using var h = await Harness.Start();
        // One plan seeded, so the later delete can be seen to leave an empty table.
        Yaz(h, "aboneplan", new JArray { new JObject { ["id"] = 5, ["kod"] = "BKM", ["adi"] = "Aylık Bakım", ["akpas"] = 1, ["pertip"] = 2, ["perdeger"] = 1, ["islemgun"] = 5 } });
        var tabs = Ac<PlanAra>(h);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Aylık Bakım"));
        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Aylık Bakım").Click());
        await tabs.InvokeAsync(() => Buton(tabs, "Sil").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox .messagebox-no")));
        await tabs.InvokeAsync(() => tabs.Find(".quavinex-messagebox .messagebox-no").Click());
        Assert.Single(h.Stored("aboneplan"));

        // After the refused delete, a double click opens the plan's card, with its code filled in.
        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Aylık Bakım").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Equal("BKM", Girdi(tabs, "Plan Kodu").GetAttribute("value")));
        await tabs.InvokeAsync(() => Girdi(tabs, "Plan Adı").Change("Aylık Periyodik Bakım"));
        await tabs.InvokeAsync(() => Buton(tabs, "Kaydet").Click());
        tabs.WaitForAssertion(() => Assert.Equal("Aylık Periyodik Bakım", (string)Assert.Single(h.Stored("aboneplan"))["adi"]));

        // Sil here is the card's button, the last one with that title. Confirming it empties the
        // plan table.
        await tabs.InvokeAsync(() => Buton(tabs, "Sil").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox .messagebox-yes")));
        await tabs.InvokeAsync(() => tabs.Find(".quavinex-messagebox .messagebox-yes").Click());
        tabs.WaitForAssertion(() => Assert.Empty(h.Stored("aboneplan")));
    }

    [Fact]
    public async Task J118_a_projects_account_statement_takes_its_invoices_and_vouchers_into_the_viewer_and_excel()
    {
        await using var h = await Harness.Start();
        // One project and one customer, both id 1, are referred to by the invoices and the voucher
        // below.
        Yaz(h, "proje", new JArray { new JObject { ["id"] = 1, ["kod"] = "PRJ1", ["aciklama"] = "Liman projesi" } });
        Yaz(h, "cari", new JArray { new JObject { ["id"] = 1, ["kod"] = "C1", ["adi"] = "Deniz Lojistik" } });
        var yil = DateTime.Today.Year;
        // Builds a type-11 invoice for customer 1 with one line of 3 at 500 and a_kdv 0, so its
        // amount is 3 × 500 = 1500. The proje argument sets which project it belongs to, or none
        // when null.
        JObject Fatura(int id, string bno, int? proje) => new()
        {
            ["a_id"] = id, ["a_tur"] = 11, ["a_bno"] = bno, ["a_cari_id"] = 1, ["a_tarih"] = $"{yil}-02-03T00:00:00", ["a_proje"] = proje,
            ["faturaDetay"] = new JArray { new JObject { ["a_stok_id"] = 1, ["a_mik"] = 3, ["a_sbrmmik"] = 3, ["a_sbrmfiy"] = 500, ["a_kdv"] = 0 } }
        };
        // Only SAT000041 belongs to project 1. SAT000042 has no project and must stay out of the
        // statement.
        Yaz(h, "fatura", new JArray { Fatura(1, "SAT000041", 1), Fatura(2, "SAT000042", null) });
        // A customer voucher for project 1 with number CH-7 and amount 200, dated the day after
        // the invoice.
        Yaz(h, "carihesap", new JArray { new JObject { ["id"] = 1, ["tur"] = 23, ["cari_id"] = 1, ["mebla"] = 200, ["tarih"] = $"{yil}-02-04T00:00:00", ["islem_no"] = "CH-7", ["proje"] = 1 } });
        var tabs = Ac<ProjeHesapEkstresi>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".fa-print")));

        // The default output draws the report viewer.
        await tabs.InvokeAsync(() => Ikon(tabs, "fa-print").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dxbr-viewer")));

        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<ProjeHesapEkstresi>());
        // Output type "2" makes printing produce an Excel file instead of the viewer.
        await tabs.InvokeAsync(() => Girdi(tabs, "ciktitipi").Change("2"));
        await tabs.InvokeAsync(() => Ikon(tabs, "fa-print").Click());
        // With JS interop in loose mode, each call is recorded. The download call's first argument
        // is the file name and the second is the workbook in base64.
        tabs.WaitForAssertion(() => Assert.Single(h.Ctx.JSInterop.Invocations["downloadFileFromBytes"]));
        var dosya = h.Ctx.JSInterop.Invocations["downloadFileFromBytes"].Single().Arguments;
        Assert.StartsWith("Proje_Hesap_Ekstresi-", (string)dosya[0]!);
        using var kitap = new ClosedXML.Excel.XLWorkbook(new MemoryStream(Convert.FromBase64String((string)dosya[1]!)));
        var sayfa = kitap.Worksheet(1);
        Assert.Equal("Tür", sayfa.Cell(1, 1).GetString());
        // Row 2 is the project's invoice, with its number, customer name and the 1500 amount
        // worked out above.
        Assert.Contains(sayfa.Row(2).Cells(), c => c.GetString() == "SAT000041");
        Assert.Contains(sayfa.Row(2).Cells(), c => c.GetString() == "Deniz Lojistik");
        Assert.Contains(sayfa.Row(2).Cells(), c => c.GetString() == "1500");
        Assert.Contains(sayfa.Row(3).Cells(), c => c.GetString() == "CH-7");
        // Three used rows are the header, SAT000041 and CH-7, so the invoice without a project is
        // left out.
        Assert.Equal(3, sayfa.RowsUsed().Count());
    }

    [Fact]
    public async Task J118_printing_without_a_project_is_refused()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<ProjeHesapEkstresi>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".fa-print")));
        await tabs.InvokeAsync(() => Ikon(tabs, "fa-print").Click());
        // Printing with no project chosen is refused with this toast, and no viewer is drawn.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("projeseciniz")));
        Assert.Empty(tabs.FindAll(".dxbr-viewer"));
    }

    [Fact]
    public async Task J119_test_pages_show_the_agenda_notes_save_an_excel_template_and_print_the_form_fields_report()
    {
        await using var h = await Harness.Start();
        var bugun = DateTime.Today;
        Yaz(h, "nots", new JArray { new JObject { ["id"] = 1, ["not"] = "Tedarikçi toplantısı", ["baslangic"] = bugun.AddHours(10), ["bitis"] = bugun.AddHours(11), ["belge_tur"] = "1" } });
        // A work order with order number SIP-9 and product MASA. The form below points at it
        // through uretim_id 4.
        Yaz(h, "uretimemri", new JArray { new JObject { ["id"] = 4, ["uretim_no"] = "UE-4", ["siparis_no"] = "SIP-9", ["uretimemri_mamul"] = new JArray { new JObject { ["stok_kod"] = "MASA", ["stok_adi"] = "Masa", ["miktar"] = 3 } } } });
        // A process form with one field, "Renk Tonu", set to "Mat", for work order 4.
        Yaz(h, "uretimprosesform", new JArray { new JObject { ["id"] = 3, ["uretim_id"] = 4, ["alan_list"] = new JArray { new JObject { ["alan_id"] = 11, ["deger"] = "Mat", ["tanim"] = new JObject { ["id"] = 11, ["tur"] = 1, ["aciklama"] = "Renk Tonu" } } } } });
        // The static path is set inside the data folder, so the PDF the page writes is removed
        // with the folder when the harness is disposed.
        ProjectPathManager.WWWROOT_PATH = Path.Combine(h.DataFolder, "wwwroot");
        var tabs = Ac<TestPage>(h);
        // The test page shows the seeded agenda note for today.
        tabs.WaitForAssertion(() => Assert.Contains("Tedarikçi toplantısı", tabs.Markup));

        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<ExcelImportSablon>(("LEFTMENUCLICK", 123)));
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("button[title='kaydet']")));
        await tabs.InvokeAsync(() => Buton(tabs, "kaydet").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dxbl-popup input")));
        // The popup's first input takes the template's name before its Kaydet is pressed.
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup input")[0].Change("Stok şablonu"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Contains("Kaydet")).Click());
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("excelimport"), x => (string)x["adi"] == "Stok şablonu" && (int)x["akpas"]! == 1));

        // A report definition is stored through the program's own ApiService with rapor_id 7 and
        // default_rapor set, so the report page can offer "Kalite Raporu".
        h.Get<Client.Services.ApiService>().Send<long>(Client.Utilities.EndPoints.RaporInsert,
            new QUAVINEXModels.Models.Api.RaporModel { adi = "Kalite Raporu", rapor_id = 7, default_rapor = true, dosya = "<XtraReport Name=\"Kalite\" DisplayName=\"Kalite Raporu\" />" });
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<RaporTestDynamicModel>(("LEFTMENUCLICK", 123)));
        tabs.WaitForAssertion(() => Assert.Contains("KaliteKontrol_", tabs.Markup));
        // Only a leaf element, one without children, whose trimmed text is the report's name is
        // taken, so wrapper elements holding the same text are passed over.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbl-popup *"), e => e.TextContent.Trim() == "Kalite Raporu" && e.Children.Length == 0));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup *").Last(e => e.TextContent.Trim() == "Kalite Raporu" && e.Children.Length == 0).Click());
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Contains("Seç")).Click());
        // Opened without OpenInNewTab, the viewer writes the report as a PDF under wwwroot and opens it in a new browser tab.
        tabs.WaitForAssertion(() => Assert.Single(h.Ctx.JSInterop.Invocations["open"]), TimeSpan.FromSeconds(5));
        // The first argument of the recorded open call is a site path. With its leading slash
        // trimmed, it joins under WWWROOT_PATH to give the file on disk.
        var pdf = (string)h.Ctx.JSInterop.Invocations["open"].Single().Arguments[0]!;
        Assert.StartsWith("/reportspdf/", pdf);
        var metin = File.ReadAllText(Path.Combine(ProjectPathManager.WWWROOT_PATH, pdf.TrimStart('/')));
        // The form field defined as "Renk Tonu" is expected in the report as renk_tonu, along with
        // its value Mat.
        Assert.Contains("renk_tonu", metin);
        Assert.Contains("Mat", metin);
        // The report's fixed fields carry the form's work order: its order number and product.
        Assert.Contains("SIP-9", metin);
        Assert.Contains("MASA", metin);
    }

    [Fact]
    public async Task J119_an_agenda_note_deleted_in_the_scheduler_is_deleted_and_stays_away_on_reload()
    {
        await using var h = await Harness.Start();
        var bugun = DateTime.Today;
        // Two notes, so the delete can be seen to remove one and keep the other.
        Yaz(h, "nots", new JArray
        {
            new JObject { ["id"] = 1, ["not"] = "Tedarikçi toplantısı", ["baslangic"] = bugun.AddHours(10), ["bitis"] = bugun.AddHours(11) },
            new JObject { ["id"] = 2, ["not"] = "Bakım planı", ["baslangic"] = bugun.AddHours(14), ["bitis"] = bugun.AddHours(15) }
        });
        var tabs = Ac<TestPage>(h);
        tabs.WaitForAssertion(() => Assert.Contains("Tedarikçi toplantısı", tabs.Markup));

        // Clicking the appointment opens the scheduler's form, whose danger button deletes it.
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-sc-apt").First(a => a.TextContent.Contains("Tedarikçi toplantısı")).Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dxbl-sc-apt-form button.btn-danger")));
        await tabs.InvokeAsync(() => tabs.Find(".dxbl-sc-apt-form button.btn-danger").Click());

        // Only note 2 remains stored, and the next lines check that the scheduler shows the same.
        tabs.WaitForAssertion(() => Assert.Equal(new[] { 2 }, h.Stored("nots").Select(n => (int)n["id"]!)));
        tabs.WaitForAssertion(() => Assert.DoesNotContain("Tedarikçi toplantısı", tabs.Markup));
        Assert.Contains("Bakım planı", tabs.Markup);
    }

    [Fact]
    public async Task J119_the_import_controller_makes_the_templates_sheet_and_hands_an_uploaded_sheet_on()
    {
        await using var h = await Harness.Start();
        // Template 4 has three fields. Kod (sira 1) and Adı (sira 2) are active, and Barkod has
        // akpas 0.
        Yaz(h, "excelimport", new JArray { new JObject { ["id"] = 4, ["tur"] = "stok", ["adi"] = "Stok", ["akpas"] = 1, ["detay"] = new JArray
        {
            new JObject { ["alan"] = "adi", ["adi"] = "Stok Adı", ["akpas"] = 1, ["sira"] = 2 },
            new JObject { ["alan"] = "kod", ["adi"] = "Stok Kodu", ["akpas"] = 1, ["sira"] = 1 },
            new JObject { ["alan"] = "barkod", ["adi"] = "Barkod", ["akpas"] = 0, ["sira"] = 3 }
        } } });
        // Logging in gives the ApiService the user token that the upload grant below copies.
        h.Login();
        // The controller is called directly as plain methods, with no HTTP request in between.
        var kontrol = new Client.Controllers.ExcelImportController();

        // The template sheet is named after the template. Its header row holds only the active
        // fields, in sira order and with a leading #: "#Stok Kodu", then "#Stok Adı". Barkod is
        // left out.
        var sablon = Assert.IsType<Microsoft.AspNetCore.Mvc.FileStreamResult>(await kontrol.GetSablon("stok", 4));
        Assert.Equal("Stok_Sablon.xlsx", sablon.FileDownloadName);
        using (var kitap = new ClosedXML.Excel.XLWorkbook(sablon.FileStream))
            Assert.Equal(["#Stok Kodu", "#Stok Adı"], kitap.Worksheet("Stok").Row(1).CellsUsed().Select(c => c.GetString()));

        // The page's grant for one upload, then the sheet as the browser posts it.
        var izin = new Client.Components.Models.StokExcelImportRequestAccessModel { UserToken = h.Get<Client.Services.ApiService>().UserToken, type = "stok", scheme = 4 };
        var istek = Guid.NewGuid();
        // The grant is stored under a fresh Guid, and the upload must name that same key.
        Client.Controllers.RequestAccessManager.StokExcelRequestAccesses[istek] = izin;
        var icerik = new MemoryStream(System.Text.Encoding.UTF8.GetBytes("kod;adi"));
        var dosya = new Microsoft.AspNetCore.Http.FormFile(icerik, 0, icerik.Length, "file", "stoklar.xlsx") { Headers = new Microsoft.AspNetCore.Http.HeaderDictionary(), ContentType = "application/octet-stream" };
        // An upload under a known key is accepted and recorded as one import job that carries the
        // grant's jobId and the file's name.
        Assert.IsType<Microsoft.AspNetCore.Mvc.OkObjectResult>(await kontrol.ImportStok(istek.ToString(), dosya));
        var is_ = (JObject)Assert.Single(h.Stored("excelimport_isler"));
        Assert.Equal(izin.jobId, (string)is_["jobId"]);
        Assert.Equal("stoklar.xlsx", (string)is_["dosya_adi"]);
        // A key with no grant behind it is answered with BadRequest.
        Assert.IsType<Microsoft.AspNetCore.Mvc.BadRequestResult>(await kontrol.ImportStok(Guid.NewGuid().ToString(), dosya));

        // A production upload is kept in the user's import folder, one sheet at a time.
        ProjectPathManager.WWWROOT_PATH = Path.Combine(h.DataFolder, "wwwroot");
        var uretim = new Client.Components.Models.Objects.ExcelImportRequestAccessModel { UserID = 1 };
        // The same key is reused, now in the production grant table, for user 1.
        Client.Controllers.RequestAccessManager.ExcelRequestAccesses[istek] = uretim;
        Assert.IsType<Microsoft.AspNetCore.Mvc.OkResult>(kontrol.ImportUretim(istek.ToString(), dosya));
        Assert.IsType<Microsoft.AspNetCore.Mvc.OkResult>(kontrol.ImportUretim(istek.ToString(), new Microsoft.AspNetCore.Http.FormFile(new MemoryStream(new byte[] { 1, 2 }), 0, 2, "file", "emirler.xlsx")));
        // After two uploads, one file is left in the user's folder. The second upload's name comes
        // back with ".xlsx" added, so "emirler.xlsx" is stored as "emirler.xlsx.xlsx".
        Assert.EndsWith("emirler.xlsx.xlsx", Assert.Single(Directory.GetFiles(uretim.GetExcelFolderPath())));
    }
}
