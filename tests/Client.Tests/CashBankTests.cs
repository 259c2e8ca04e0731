/*
 * Drives the client's finance screens through bUnit the way a user would: it seeds JSON files in
 * the harness's data folder, signs in, opens a screen, clicks and types, and then checks both the
 * stored records and the redrawn markup. The screens covered are employees, cheques and slips,
 * cash boxes and vouchers, bank accounts, fiscal registers and e-banking. Most tests open their
 * screen through Ac, which signs in and waits for the left menu's permissions before the screen is
 * drawn. A few open it through the harness frame instead. Small helpers find buttons by icon
 * class, card fields by tooltip key and popup inputs by label, and others write seed files for
 * boxes, vouchers, cheque cards, accounts and a second company. UI events go through InvokeAsync,
 * and checks that depend on a later render are wrapped in WaitForAssertion, which retries until it
 * passes or times out.
 */
using AngleSharp.Dom;
using Bunit;
using Client.Components.General;
using Client.Components.Utilities;
using Client.Pages.Comps;
using Client.Pages.FinansYonetimi.Banka;
using Client.Pages.FinansYonetimi.CekSenet;
using Client.Pages.FinansYonetimi.EBanka;
using Client.Pages.FinansYonetimi.Kasa;
using Client.Pages.FinansYonetimi.Kasa.Raporlar;
using Client.Pages.FinansYonetimi.Kasa.Okc;
using Client.Pages.FinansYonetimi.Personel;
using Client.Pages.FinansYonetimi.Personel.Bolum;
using Client.Pages.FinansYonetimi.Personel.Gorev;
using Client.Pages.FinansYonetimi.Personel.Meslek;
using DevExpress.Blazor.Reporting;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Client.Tests;

/// <summary>
/// Each test creates its own harness with await using, so the harness is disposed asynchronously
/// when the test method ends, even when an assertion throws.
/// </summary>
public class CashBankTests
{
    /// <summary>
    /// Finds a button by the icon class on its inner i element. Last takes the match that comes
    /// latest in the markup, so when an earlier list and a later card both carry the same icon, the
    /// later one is clicked. With no match, Last throws InvalidOperationException and the test
    /// fails at that step.
    /// </summary>
    private static IElement Buton(IRenderedComponent<TabPageLayout> tabs, string ikon)
        => tabs.FindAll("button").Last(b => b.QuerySelector("i")?.ClassList.Contains(ikon) == true);

    /// <summary>
    /// The screens' add, edit and delete buttons follow the user's permissions, which the left
    /// menu loads after sign-in; so the menu is drawn first, then the screen is opened.
    /// </summary>
    private static IRenderedComponent<TabPageLayout> Ac<T>(Harness h) => MenuyleAc<T>(h, out _);

    /// <summary>
    /// Signs in, renders the left menu in the same bUnit context and waits for PermissionManager to
    /// report Initialized, and only then opens the screen. The rendered menu is handed back through
    /// the out parameter for tests that later switch company with FirmayaGec; Ac discards it.
    /// </summary>
    private static IRenderedComponent<TabPageLayout> MenuyleAc<T>(Harness h, out IRenderedComponent<LeftMenu> menu)
    {
        h.Login();
        var m = menu = h.Ctx.Render<LeftMenu>();
        // Without this wait the screen could render before the rights arrive, and a lookup of an
        // add, edit or delete button by its icon would find nothing.
        m.WaitForAssertion(() => Assert.True(h.Get<PermissionManager>().Initialized));
        return h.Open<T>();
    }

    /// <summary>
    /// Seeds personel.json with a single employee, id 1 and code P001. It uses the same a_-prefixed
    /// keys that saved employees carry in the checks below, so the list and delete tests have a row
    /// to find by name.
    /// </summary>
    private static void Personeller(Harness h)
    {
        File.WriteAllText(Path.Combine(h.DataFolder, "personel.json"), new JArray
        {
            new JObject { ["a_id"] = 1, ["a_kod"] = "P001", ["a_adi"] = "Ali Veli", ["a_gsm"] = "5551112233" }
        }.ToString());
    }

    /// <summary>
    /// Saves an employee whose department is picked from the department definitions popup. It then
    /// checks the stored a_bolumid and the refreshed list row.
    /// </summary>
    [Fact]
    public async Task J25_employee_card_saves_a_new_employee_in_a_department_and_lists_it()
    {
        await using var h = await Harness.Start();
        // Seeds one department with id 1, so the saved employee's a_bolumid can be checked against
        // it.
        File.WriteAllText(Path.Combine(h.DataFolder, "bolum.json"), new JArray { new JObject { ["id"] = 1, ["kod"] = "B01", ["adi"] = "Muhasebe" } }.ToString());
        var tabs = await h.OpenInFrame<PersonelAra>();

        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        // The card is ready once the name input exists; Find on the next lines throws if it runs
        // before that.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("#personel-adi")));
        await tabs.InvokeAsync(() => tabs.Find("#personel-kod").Change("P002"));
        await tabs.InvokeAsync(() => tabs.Find("#personel-adi").Change("Ayşe Yılmaz"));
        // A local function, so each call queries the markup again and reads the field as it is
        // currently rendered. Last picks the final label with this exact text, which is the card's
        // department field.
        IElement Bolum() => tabs.FindAll("label").Last(l => l.TextContent.Trim() == "bolumu").ParentElement!;
        // The department is picked on its definitions page, opened as a popup ("Seç").
        await tabs.InvokeAsync(() => Bolum().QuerySelector("button[title='Seç']")!.Click());
        // Waits until the popup's grid shows the seeded department. Double-clicking its cell, the
        // latest match in the markup, picks it.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Muhasebe"));
        await tabs.InvokeAsync(() => tabs.FindAll("td").Last(c => c.TextContent.Trim() == "Muhasebe").DoubleClick());
        // The field's input value must contain the department's name. The ?? "" turns a missing
        // value attribute into empty text, so the check fails instead of throwing.
        tabs.WaitForAssertion(() => Assert.Contains("Muhasebe", Bolum().QuerySelector("input")!.GetAttribute("value") ?? ""));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        // The stored record must carry the typed name and code and a_bolumid 1, the id of the
        // seeded department. This shows that the popup's choice reached the saved record.
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("personel"), p => (string)p["a_adi"] == "Ayşe Yılmaz" && (string)p["a_kod"] == "P002" && (int)p["a_bolumid"] == 1));
        // The name input disappearing shows that the card closed after the save succeeded.
        tabs.WaitForAssertion(() => Assert.Empty(tabs.FindAll("#personel-adi")));
        // fa-repeat reloads the list. The row must show the department's name beside the employee,
        // so the list turns the stored department id into its name.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-repeat").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("tr"), r => r.TextContent.Contains("Ayşe Yılmaz") && r.TextContent.Contains("Muhasebe")));
    }

    /// <summary>
    /// Adds one leave row on the card's leave tab and checks that it is saved inside the employee's
    /// own record as an izin_list array, not in a separate store.
    /// </summary>
    [Fact]
    public async Task J25_employee_card_saves_a_new_employee_with_the_leave_entered_on_its_leave_tab()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<PersonelAra>(h);
        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("#personel-adi")));
        await tabs.InvokeAsync(() => tabs.Find("#personel-adi").Change("Ayşe Yılmaz"));

        // Switches to the leave tab by its link text. The grid's add control is then the first
        // header link that holds a plus icon.
        await tabs.InvokeAsync(() => tabs.FindAll("a.nav-link").First(a => a.TextContent.Trim() == "izinbilgileri").Click());
        await tabs.InvokeAsync(() => tabs.FindAll("th a.cursor-pointer").First(a => a.QuerySelector("i.fa-plus") != null).Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dxbl-grid-edit-row td")));
        // Clicking the edit row's last cell opens its editor. Find on the next line takes the
        // first text input in the edit row.
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-grid-edit-row td").Last().Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dxbl-grid-edit-row input[type=text]")));
        await tabs.InvokeAsync(() => tabs.Find(".dxbl-grid-edit-row input[type=text]").Change("Yıllık"));
        // The plus saves the row being typed before it opens the next one.
        await tabs.InvokeAsync(() => tabs.FindAll("th a.cursor-pointer").First(a => a.QuerySelector("i.fa-plus") != null).Click());
        // The typed description now shows as a plain cell, which means the row left edit mode and
        // was kept.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Yıllık"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        // izin_list must be a JArray that holds an entry with the typed description. The is
        // pattern fails the check when the key is absent or is not an array.
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("personel"), p => (string)p["a_adi"] == "Ayşe Yılmaz"
            && p["izin_list"] is JArray izinler && izinler.Any(i => (string?)i["aciklama"] == "Yıllık")));
    }

    /// <summary>
    /// A card with only a code is refused with a toast, and nothing is written to the employee
    /// store.
    /// </summary>
    [Fact]
    public async Task J25_employee_card_refuses_an_employee_without_name()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<PersonelAra>(h);

        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("#personel-kod")));
        await tabs.InvokeAsync(() => tabs.Find("#personel-kod").Change("P003"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        // The toast container is matched by text that contains the validation key. The store is
        // read right after the toast shows, with no wait, and must still be empty.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("personeladibosolamaz")));
        Assert.Empty(h.Stored("personel"));
    }

    /// <summary>
    /// Deletes the seeded employee. A No answer to the confirmation leaves the record in place, and
    /// a second delete answered Yes removes it.
    /// </summary>
    [Fact]
    public async Task J25_employee_list_keeps_the_employee_when_delete_is_answered_no_and_deletes_it_on_yes()
    {
        await using var h = await Harness.Start();
        Personeller(h);
        var tabs = Ac<PersonelAra>(h);
        // Waits for the seeded row before clicking it. Clicking a cell selects its row, and the
        // trash button acts on that selection.
        tabs.WaitForAssertion(() => Assert.Contains("Ali Veli", tabs.Markup));

        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Ali Veli").Click());
        await tabs.InvokeAsync(() => Buton(tabs, "fa-trash-alt").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox")));
        // The message box buttons are picked by their captions, Hayır for No and Evet for Yes.
        await tabs.InvokeAsync(() => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Hayır")).Click());
        // Checked without a wait: the record must still be there right after No.
        Assert.Contains(h.Stored("personel"), p => (string)p["a_adi"] == "Ali Veli");

        // No row is clicked again, so this second delete relies on the earlier selection still
        // standing.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-trash-alt").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        await tabs.InvokeAsync(() => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Evet")).Click());
        tabs.WaitForAssertion(() => Assert.DoesNotContain(h.Stored("personel"), p => (string)p["a_adi"] == "Ali Veli"));
    }

    /// <summary>
    /// Opens a cheque slip with tur 1 and no account parameter. Saving is refused and the slip
    /// store stays empty.
    /// </summary>
    [Fact]
    public async Task J23_cheque_slip_refuses_a_slip_without_account()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<CekSenetBordrolari>(h);
        // OpenPage takes name/value tuples as the page's parameters. Only tur is given here, so
        // the new slip has no account set.
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<CekSenetBordroKayit>(("tur", 1)));
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("#bordro-kod")));

        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("cariseciniz")));
        Assert.Empty(h.Stored("ceksenet/bordro"));
    }

    /// <summary>
    /// The same slip, opened for account 5. Saving first fails because there is no cheque, then
    /// succeeds once one card is added through the popup.
    /// </summary>
    [Fact]
    public async Task J23_cheque_slip_of_an_account_is_saved_with_its_cheque_and_refused_without_one()
    {
        await using var h = await Harness.Start();
        // Seeds account 5, the one the slip is opened for. Its code and name are checked in the
        // slip list at the end.
        File.WriteAllText(Path.Combine(h.DataFolder, "cari.json"), new JArray { new JObject { ["id"] = 5, ["kod"] = "C5", ["adi"] = "Gama Ltd" } }.ToString());
        var tabs = Ac<CekSenetBordrolari>(h);
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<CekSenetBordroKayit>(("tur", 1), ("cari", 5)));
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("#bordro-kod")));

        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());
        // A slip that has an account but no cheque is refused with its own key, different from the
        // missing-account refusal in the previous test.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("bordroyaenazbirceksenetekleyiniz")));

        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        // The cheque card popup is ready once its serial number input, found by tooltip key, is
        // drawn.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dxbl-popup [title='tooltip_finans_cari_ceksenetkart_serinosu'] input")));
        await tabs.InvokeAsync(() => Alan(tabs, "tooltip_finans_cari_ceksenetkart_portfono").Change("PF-010"));
        await tabs.InvokeAsync(() => Alan(tabs, "tooltip_finans_cari_ceksenetkart_serinosu").Change("B200"));
        await tabs.InvokeAsync(() => Alan(tabs, "tooltip_finans_cari_ceksenetkart_verginumarasi").Change("1234567890"));
        // The due date is typed as yyyy-MM-dd text. Thirty days past today keeps it in the future
        // on whatever day the test runs.
        await tabs.InvokeAsync(() => Alan(tabs, "tooltip_finans_cari_ceksenetkart_vadetarihi").Change(DateTime.Today.AddDays(30).ToString("yyyy-MM-dd")));
        await tabs.InvokeAsync(() => Alan(tabs, "tooltip_finans_cari_ceksenetkart_tltutari").Change(750.0));
        // Confirms the popup with its onayla button. The new card's serial then shows in the
        // slip's grid.
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Contains("onayla")).Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "B200"));

        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());
        // The stored slip must carry account 5, a tutar of 750 that equals its single card's
        // amount, and that card under kartlar with its serial number.
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("ceksenet/bordro"), b => (int)b["cari_id"] == 5 && (double)b["tutar"] == 750.0
            && (string)b["kartlar"][0]["seri_numarasi"] == "B200"));
        // The slip list shows the slip with its account's code and name.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("tr"), r => r.TextContent.Contains("C5") && r.TextContent.Contains("Gama Ltd")));
    }

    /// <summary>
    /// Enters a 500 cash receipt and a 750 cheque for account 5. The collections report must total
    /// both, and the cheque report must list the cheque under its account.
    /// </summary>
    [Fact]
    public async Task J57_J55_a_cash_receipt_and_a_cheque_entered_on_their_screens_are_counted_by_the_collections_and_cheque_reports()
    {
        await using var h = await Harness.Start();
        // Kasalar with no vouchers writes the two boxes and an empty voucher file, so the receipt
        // entered here is the only voucher.
        Kasalar(h);
        File.WriteAllText(Path.Combine(h.DataFolder, "cari.json"), new JArray { new JObject { ["id"] = 5, ["kod"] = "C005", ["adi"] = "Kaya İnşaat" } }.ToString());
        var tabs = Ac<KasaIslemleri>(h);
        YeniFis(tabs, "kasatahsilatfisi");
        // The amount input inside the voucher popup is found by its tooltip key and takes a
        // number.
        await tabs.InvokeAsync(() => tabs.Find(".dxbl-popup [title='tooltip_kasaislemi_tutar'] input").Change(500.0));
        FisKaydet(tabs);
        tabs.WaitForAssertion(() => Assert.Single(h.Stored("kasa/kasaislem")));

        // The slip is opened in the cash screen's own tab layout with OpenPage, so both entries
        // are made in one signed-in session.
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<CekSenetBordroKayit>(("tur", 1), ("cari", 5)));
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("#bordro-kod")));
        // The slip's plus button opens the cheque card popup, as in the slip test.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dxbl-popup [title='tooltip_finans_cari_ceksenetkart_serinosu'] input")));
        await tabs.InvokeAsync(() => Alan(tabs, "tooltip_finans_cari_ceksenetkart_portfono").Change("PF-011"));
        await tabs.InvokeAsync(() => Alan(tabs, "tooltip_finans_cari_ceksenetkart_serinosu").Change("B300"));
        await tabs.InvokeAsync(() => Alan(tabs, "tooltip_finans_cari_ceksenetkart_verginumarasi").Change("1234567890"));
        // This cheque is due today, unlike the slip test, where the date is thirty days ahead.
        await tabs.InvokeAsync(() => Alan(tabs, "tooltip_finans_cari_ceksenetkart_vadetarihi").Change(DateTime.Today.ToString("yyyy-MM-dd")));
        await tabs.InvokeAsync(() => Alan(tabs, "tooltip_finans_cari_ceksenetkart_tltutari").Change(750.0));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Contains("onayla")).Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "B300"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());
        // Single confirms that exactly one slip was written before the reports read the data.
        tabs.WaitForAssertion(() => Assert.Single(h.Stored("ceksenet/bordro")));

        // The reports are opened directly through the harness, outside the tab layout. The
        // expected 1,250.00 is the 500 cash receipt plus the 750 cheque, printed with a thousands
        // separator and two decimals.
        var tahsilat = h.Open<Client.Pages.BI.FinansYonetimi.TahsilatDurumu>();
        tahsilat.WaitForAssertion(() => Assert.Contains("1,250.00", tahsilat.Markup));
        var cekler = h.Open<Client.Pages.BI.FinansYonetimi.CekSenetDurumRaporu>();
        // The search is limited to data rows inside the .d-md-block element, Bootstrap's
        // wider-screen block. A row there must name the account and show the 750 amount.
        cekler.WaitForAssertion(() => Assert.Contains(cekler.FindAll(".d-md-block tr.dxbl-grid-data-row"), r => r.TextContent.Contains("Kaya İnşaat") && r.TextContent.Contains("750")));
    }

    /// <summary>
    /// The register card refuses a code without a name, then saves once the name is filled in on
    /// the same card, which is still open.
    /// </summary>
    [Fact]
    public async Task J18_fiscal_register_card_saves_a_register_and_refuses_one_without_name()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<OkcAra>(h);

        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("#okc-kod")));
        await tabs.InvokeAsync(() => tabs.Find("#okc-kod").Change("OKC1"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("okckoduveyaadibosolamaz")));
        Assert.Empty(h.Stored("okc"));

        // The card stays open after the refusal, so only the name is added before saving again.
        await tabs.InvokeAsync(() => tabs.Find("#okc-adi").Change("Mağaza Kasası"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("okc"), o => (string)o["a_kod"] == "OKC1" && (string)o["a_adi"] == "Mağaza Kasası"));
    }

    /// <summary>
    /// The department popup has two inputs, code and then name. The first save, with only a code,
    /// is refused; the second, with both, is stored.
    /// </summary>
    [Fact]
    public async Task J26_department_is_added_and_a_department_without_name_is_refused()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<BolumTanimlari>(h);

        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        // Equal(2, ...) fixes the popup's layout, since the indexes 0 and 1 used below rely on the
        // code input coming first.
        tabs.WaitForAssertion(() => Assert.Equal(2, tabs.FindAll(".dxbl-popup input").Count));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup input")[0].Change("B01"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Contains("bolumukaydet")).Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("bolumbilgilerinieksiksizdoldurunuz")));
        Assert.Empty(h.Stored("bolum"));

        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup input")[1].Change("Muhasebe"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Contains("bolumukaydet")).Click());
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("bolum"), b => (string)b["kod"] == "B01" && (string)b["adi"] == "Muhasebe"));
    }

    /// <summary>
    /// Bank definitions follow the same pattern, with code at index 0 and name at index 1. The add
    /// button is matched by its exact Ekle caption rather than by Contains.
    /// </summary>
    [Fact]
    public async Task J19_bank_definition_is_added_and_one_without_name_is_refused()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<BankaAra>(h);

        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.True(tabs.FindAll(".dxbl-popup input").Count >= 2));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup input")[0].Change("ZB"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Trim() == "Ekle").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("bankakoduvreadybosolamaz")));
        Assert.Empty(h.Stored("banka"));

        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup input")[1].Change("Ziraat Bankası"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Trim() == "Ekle").Click());
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("banka"), b => (string)b["kod"] == "ZB" && (string)b["adi"] == "Ziraat Bankası"));
    }

    /// <summary>The input of a card field, found by the field's tooltip key.</summary>
    private static IElement Alan(IRenderedComponent<TabPageLayout> tabs, string tooltip)
        => tabs.Find($"[title='{tooltip}'] input");

    /// <summary>
    /// Seeds ceksenet_kart.json with one card: id 1, portfolio PF-001, serial A123, amount 1500 at
    /// rate 1.0, and the grup argument as kart_grup_id, 2 unless the caller passes another. The J22
    /// tests compare the stored serial and amount with these values to show that a refused edit
    /// changed nothing.
    /// </summary>
    private static void CekSenetKartlari(Harness h, int grup = 2)
    {
        File.WriteAllText(Path.Combine(h.DataFolder, "ceksenet_kart.json"), new JArray
        {
            new JObject
            {
                ["id"] = 1, ["tur"] = 1, ["kart_grup_id"] = grup, ["portfoy_numarasi"] = "PF-001", ["seri_numarasi"] = "A123", ["borclusu"] = "Ali Veli",
                ["vergi_numarasi"] = "1234567890", ["tutar"] = 1500.0, ["doviz_kur"] = 1.0,
                ["tanzim_tarihi"] = "2026-12-01T00:00:00", ["vade_tarihi"] = "2026-12-31T00:00:00"
            }
        }.ToString());
    }

    /// <summary>
    /// Seeds the card, opens the cheque card list, waits for the PF-001 row and double-clicks it,
    /// then waits for the popup's serial input. The helper is synchronous, so it blocks on
    /// InvokeAsync with GetAwaiter().GetResult(), which rethrows a failed click's exception as is
    /// rather than wrapped in an AggregateException.
    /// </summary>
    private static IRenderedComponent<TabPageLayout> CekSenetKartiAc(Harness h, int grup = 2)
    {
        CekSenetKartlari(h, grup);
        var tabs = Ac<CekSenetKartlari>(h);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "PF-001"));
        tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "PF-001").DoubleClick()).GetAwaiter().GetResult();
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dxbl-popup [title='tooltip_finans_cari_ceksenetkart_serinosu'] input")));
        return tabs;
    }

    /// <summary>
    /// Changes the seeded card's amount from 1500 to 2500 and confirms. The stored card must be
    /// updated and a success toast must show.
    /// </summary>
    [Fact]
    public async Task J22_cheque_card_opens_from_the_list_and_saves_a_new_amount()
    {
        await using var h = await Harness.Start();
        var tabs = CekSenetKartiAc(h);
        // The popup must show the seeded serial, which proves it opened the double-clicked card
        // rather than a blank one.
        Assert.Equal("A123", Alan(tabs, "tooltip_finans_cari_ceksenetkart_serinosu").GetAttribute("value"));

        await tabs.InvokeAsync(() => Alan(tabs, "tooltip_finans_cari_ceksenetkart_tltutari").Change(2500.0));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Contains("onayla")).Click());

        // Index 0 is the only card in the seeded file.
        tabs.WaitForAssertion(() => Assert.Equal(2500.0, (double)h.Stored("ceksenet/kart")[0]["tutar"]));
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("islembasariylaguncellendi")));
    }

    /// <summary>
    /// Two refusals in a row on the same popup: an empty serial, then a restored serial with a zero
    /// amount. Afterwards the stored card must still hold the seed's serial and 1500.
    /// </summary>
    [Fact]
    public async Task J22_cheque_card_refuses_an_empty_serial_number_and_a_zero_amount()
    {
        await using var h = await Harness.Start();
        var tabs = CekSenetKartiAc(h);

        await tabs.InvokeAsync(() => Alan(tabs, "tooltip_finans_cari_ceksenetkart_serinosu").Change(""));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Contains("onayla")).Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("serinumarasibosolamaz")));

        // A124 differs from the stored A123, so the final check also shows that this attempt was
        // not saved. The second refusal can then come only from the zero amount.
        await tabs.InvokeAsync(() => Alan(tabs, "tooltip_finans_cari_ceksenetkart_serinosu").Change("A124"));
        await tabs.InvokeAsync(() => Alan(tabs, "tooltip_finans_cari_ceksenetkart_tltutari").Change(0.0));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Contains("onayla")).Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("tutari0olamaz")));

        Assert.Equal("A123", (string)h.Stored("ceksenet/kart")[0]["seri_numarasi"]);
        Assert.Equal(1500.0, (double)h.Stored("ceksenet/kart")[0]["tutar"]);
    }

    [Fact]
    public async Task J22_own_bank_cheque_card_without_a_bank_is_refused()
    {
        await using var h = await Harness.Start();
        // Group 3 is a cheque of our own bank: it needs the bank account it is drawn on.
        var tabs = CekSenetKartiAc(h, grup: 3);

        // Only the amount changes and no bank account is chosen, so confirming is refused and the
        // seed's 1500 stays.
        await tabs.InvokeAsync(() => Alan(tabs, "tooltip_finans_cari_ceksenetkart_tltutari").Change(2500.0));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Contains("onayla")).Click());

        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("bankabosolamaz")));
        Assert.Equal(1500.0, (double)h.Stored("ceksenet/kart")[0]["tutar"]);
    }

    /// <summary>
    /// Picks a bank account on a group 3 card and checks which bank and branch names the card
    /// stores.
    /// </summary>
    [Fact]
    public async Task J22_own_bank_cheque_card_takes_the_bank_and_branch_of_the_picked_account()
    {
        await using var h = await Harness.Start();
        // The account belongs to the firm's branch 1 and is held at the bank's branch 7.
        File.WriteAllText(Path.Combine(h.DataFolder, "bankahesap.json"), new JArray
        {
            new JObject { ["id"] = 1, ["adi"] = "Ziraat Vadesiz", ["banka_id"] = 4, ["banka_sube_id"] = 7, ["sube_id"] = 1, ["hesap_nosu"] = "12345" }
        }.ToString());
        // Two bank branch rows are seeded. Row 1 matches the account's sube_id and belongs to bank
        // 9; row 7 matches its banka_sube_id and belongs to bank 4. The expected names come from
        // row 7, so the card must resolve the branch through banka_sube_id. A lookup through
        // sube_id would return row 1's names and fail the check.
        File.WriteAllText(Path.Combine(h.DataFolder, "bankasube.json"), new JArray
        {
            new JObject { ["id"] = 1, ["adi"] = "Merkez", ["banka_id"] = 9, ["banka_adi"] = "Akbank" },
            new JObject { ["id"] = 7, ["adi"] = "Kadıköy", ["banka_id"] = 4, ["banka_adi"] = "Ziraat Bankası" }
        }.ToString());
        CekSenetKartlari(h, grup: 3);
        // In the program's frame, which joins the account box to its list.
        var tabs = await h.OpenInFrame<CekSenetKartlari>();
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "PF-001"));
        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "PF-001").DoubleClick());

        // The own-bank account field is the parent of the label with this tooltip. Its Liste
        // button opens the dropdown of accounts.
        IElement Hesap() => tabs.Find(".dxbl-popup label[title='tooltip_finans_cari_ceksenetkart_kendibankahes']").ParentElement!;
        tabs.WaitForAssertion(() => Assert.NotNull(Hesap().QuerySelector("button[title='Liste']")));
        await tabs.InvokeAsync(() => Hesap().QuerySelector("button[title='Liste']")!.Click());
        await tabs.InvokeAsync(() => Hesap().QuerySelectorAll(".dropdown-item").First(b => b.TextContent.Trim() == "Ziraat Vadesiz").Click());
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Contains("onayla")).Click());

        // The card's banka_id is expected to be 1, the picked account's id, not the bank id 4
        // stored on that account.
        tabs.WaitForAssertion(() => Assert.Equal(1, (int)h.Stored("ceksenet/kart")[0]["banka_id"]!));
        // Both names are compared at once as a tuple, read from the stored card's bankasi and
        // subesi keys.
        Assert.Equal(("Ziraat Bankası", "Kadıköy"), ((string?)h.Stored("ceksenet/kart")[0]["bankasi"], (string?)h.Stored("ceksenet/kart")[0]["subesi"]));
    }

    /// <summary>
    /// Opens the cheque opening-balance card and checks that three of its field labels are
    /// rendered. It then closes the card with the fa-times button and expects the labels gone.
    /// </summary>
    [Fact]
    public async Task J24_cheque_opening_balance_card_shows_its_fields_and_closes()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<CekSenetDevirKartKayit>(h);

        tabs.WaitForAssertion(() => Assert.Contains("devirdurumu", tabs.Markup));
        Assert.Contains("portfoyno", tabs.Markup);
        Assert.Contains("carihesap", tabs.Markup);

        await tabs.InvokeAsync(() => Buton(tabs, "fa-times").Click());
        tabs.WaitForAssertion(() => Assert.DoesNotContain("devirdurumu", tabs.Markup));
    }

    /// <summary>
    /// Saves the user settings for the bank tile found by its logo's alt text, then checks that
    /// they come back when the same popup is reopened.
    /// </summary>
    [Fact]
    public async Task J21_e_banking_settings_of_a_bank_are_saved_and_shown_again()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<EBankaEntegrasyon>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("img[alt='AKBANK']")));

        // The logo's parent element is the clickable tile. The popup's first input takes the user
        // name.
        await tabs.InvokeAsync(() => tabs.Find("img[alt='AKBANK']").ParentElement!.Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dxbl-popup input")));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup input")[0].Change("akbank-kullanici"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup input")[1].Change("gizli"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Trim() == "Güncelle").Click());

        // The stored entry must have ebankaid 1 for this tile and the typed user name. The popup
        // then closes after the update.
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("ebanka/entegrasyon"), e => (int)e["ebankaid"] == 1 && (string)e["kullanici"] == "akbank-kullanici"));
        tabs.WaitForAssertion(() => Assert.Empty(tabs.FindAll(".dxbl-popup")));

        await tabs.InvokeAsync(() => tabs.Find("img[alt='AKBANK']").ParentElement!.Click());
        // Reopening shows the stored user name in the first input, so the popup loads the saved
        // settings rather than starting blank.
        tabs.WaitForAssertion(() => Assert.Equal("akbank-kullanici", tabs.FindAll(".dxbl-popup input")[0].GetAttribute("value")));
    }

    /// <summary>
    /// For this bank, the tile opens a sign-in form instead of settings fields. The form posts to
    /// the program's OAuth route and carries a userToken input.
    /// </summary>
    [Fact]
    public async Task J21_e_banking_offers_the_bank_sign_in_for_ziraat_katilim()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<EBankaEntegrasyon>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("img[alt='ZIRAATKATILIM']")));

        await tabs.InvokeAsync(() => tabs.Find("img[alt='ZIRAATKATILIM']").ParentElement!.Click());

        tabs.WaitForAssertion(() => Assert.Equal("/oauth2/ziraatkatilim", tabs.Find(".dxbl-popup form").GetAttribute("action")));
        Assert.NotNull(tabs.Find(".dxbl-popup form input[name='userToken']"));
    }

    /// <summary>
    /// Runs the sign-in controller directly, outside the rendered UI. The session string that Login
    /// stored is passed to Redirect, and the state from the bank's authorize URL is fed back to
    /// Callback.
    /// </summary>
    [Fact]
    public async Task J21_bank_sign_in_takes_the_session_to_the_bank_and_its_callback_keeps_the_banks_code()
    {
        await using var h = await Harness.Start();
        h.Login();
        // At start the program sets the protector the sign-in reads the stored session with.
        Client.Providers.DataProtectionHelper.Initialize(h.Get<Microsoft.AspNetCore.DataProtection.IDataProtectionProvider>(), "BYM_SESSION_PURPOSE_KEY_2025");
        // Reads the second argument of the last localStorage.setItem call for the UserSession key,
        // as recorded by bUnit's JS interop during Login. Last throws if Login made no such call.
        var oturum = (string)h.Ctx.JSInterop.Invocations.Last(i => i.Identifier == "localStorage.setItem" && (string?)i.Arguments[0] == "UserSession").Arguments[1]!;
        // The controller gets its own in-memory cache and a default HttpContext, so Redirect and
        // Callback can run without a server. The same instance serves every call below.
        var giris = new Client.Controllers.ZiraatOauth2(new Microsoft.Extensions.Caching.Memory.MemoryCache(new Microsoft.Extensions.Caching.Memory.MemoryCacheOptions()))
        {
            ControllerContext = new Microsoft.AspNetCore.Mvc.ControllerContext { HttpContext = new Microsoft.AspNetCore.Http.DefaultHttpContext() }
        };

        // A session string that cannot be read gives a bare BadRequest. The real session gives a
        // redirect to the bank's authorize endpoint.
        Assert.IsType<Microsoft.AspNetCore.Mvc.BadRequestResult>(giris.Redirect("bozuk"));
        var banka = Assert.IsType<Microsoft.AspNetCore.Mvc.RedirectResult>(giris.Redirect(oturum));
        Assert.StartsWith("https://identity.ziraatkatilim.com.tr/connect/authorize?", banka.Url);
        // ParseQuery splits the redirect URL's query. The state value issued there is the one the
        // callback must return.
        var state = Microsoft.AspNetCore.WebUtilities.QueryHelpers.ParseQuery(new Uri(banka.Url).Query)["state"].ToString();

        // An error reported by the bank is refused with a message body, and a state the controller
        // did not issue is refused without one. As the empty check shows, neither writes an
        // integration entry.
        Assert.IsType<Microsoft.AspNetCore.Mvc.BadRequestObjectResult>(giris.Callback("K1", state, "access_denied"));
        Assert.IsType<Microsoft.AspNetCore.Mvc.BadRequestResult>(giris.Callback("K1", "baska", null!));
        Assert.Empty(h.Stored("ebanka/entegrasyon"));
        // Only the issued state with no error returns Ok. It stores an entry with ebankaid 6 that
        // keeps K1 as its yetki_kodu.
        Assert.IsType<Microsoft.AspNetCore.Mvc.OkObjectResult>(giris.Callback("K1", state, null!));
        Assert.Contains(h.Stored("ebanka/entegrasyon"), e => (int)e["ebankaid"]! == 6 && (string?)e["yetki_kodu"] == "K1");
    }

    /// <summary>
    /// Runs the department test's add-and-refuse flow on the duty and profession screens. Each data
    /// row gives the screen type, the save button caption, the refusal key and the table to read
    /// back.
    /// </summary>
    [Theory]
    [InlineData(typeof(GorevTanimlari), "gorevikaydet", "gorevbilgilerinieksiksizdoldurunuz", "gorev")]
    [InlineData(typeof(MeslekTanimlari), "meslegikaydet", "meslekbilgilerinieksiksizdoldurunuz", "meslek")]
    public async Task J26_duty_and_profession_are_added_and_one_without_name_is_refused(Type ekran, string kaydet, string hata, string tablo)
    {
        await using var h = await Harness.Start();
        // The screen type arrives at run time, so the generic Ac is found by reflection, closed
        // over that type with MakeGenericMethod and invoked with the harness. GetMethod by name
        // works only while Ac has a single overload; a second Ac would make it throw
        // AmbiguousMatchException.
        var tabs = (IRenderedComponent<TabPageLayout>)typeof(CashBankTests).GetMethod(nameof(Ac), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)!
            .MakeGenericMethod(ekran).Invoke(null, new object[] { h })!;

        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.Equal(2, tabs.FindAll(".dxbl-popup input").Count));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup input")[0].Change("K01"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Contains(kaydet)).Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains(hata)));
        Assert.Empty(h.Stored(tablo));

        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup input")[1].Change("Muhasebeci"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Contains(kaydet)).Click());
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored(tablo), x => (string)x["kod"] == "K01" && (string)x["adi"] == "Muhasebeci"));
        // The saved name must also appear in the screen's markup, not only in the store.
        tabs.WaitForAssertion(() => Assert.Contains("Muhasebeci", tabs.Markup));
    }

    /// <summary>
    /// Runs each of four cash reports over seeded vouchers for box 1: receipts of 500 and 300 and a
    /// payment of 120. Their tur values are 29 and 30, as the J16 test shows the receipt and
    /// payment forms store them. The viewer row must show 800 in, 120 out and a 680 balance, that
    /// is 500 + 300 − 120.
    /// </summary>
    [Theory]
    [InlineData(typeof(KasaRapor))]
    [InlineData(typeof(KasaEkstreRapor))]
    [InlineData(typeof(KasaEkstreGunlukRapor))]
    [InlineData(typeof(KasaToplamlariRapor))]
    public async Task J17_cash_report_shows_the_boxs_totals_in_the_report_viewer(Type rapor)
    {
        await using var h = await Harness.Start();
        // Two receipts and a payment of the box; each report in its default design.
        Kasalar(h, Fis(1, 29, 500), Fis(2, 29, 300), Fis(3, 30, 120));
        // One default design per report id, each an empty XtraReport definition, so a design
        // exists for whichever of the four ids a report screen asks for.
        File.WriteAllText(Path.Combine(h.DataFolder, "rapor.json"), new JArray(new[] { 68, 69, 72, 73 }.Select(id =>
            new JObject { ["id"] = id, ["adi"] = "Kasa " + id, ["rapor_id"] = id, ["default_rapor"] = true, ["dosya"] = $"<XtraReport Name=\"Kasa{id}\" DisplayName=\"Kasa {id}\" />" })).ToString());
        // The same reflection as in the duty test, closed over the report screen type.
        var tabs = (IRenderedComponent<TabPageLayout>)typeof(CashBankTests).GetMethod(nameof(Ac), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)!
            .MakeGenericMethod(rapor).Invoke(null, new object[] { h })!;
        // Exactly one tab title must exist before printing. Its text is kept so the last check can
        // compare against it.
        tabs.WaitForAssertion(() => Assert.Single(tabs.FindAll(".tab-page-title")));
        var baslik = tabs.Find(".tab-page-title").TextContent.Trim();
        // Clears the open-in-browser option, found through its label, so the printed report
        // appears in this page's report viewer.
        await tabs.InvokeAsync(() => tabs.FindAll("label").Last(l => l.TextContent.Trim() == "tarayicidaac").ParentElement!.QuerySelector("input")!.Change(false));

        await tabs.InvokeAsync(() => Buton(tabs, "fa-print").Click());

        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbr-viewer tr"), r => r.TextContent.Contains("Merkez Kasa") && r.TextContent.Contains("800") && r.TextContent.Contains("120") && r.TextContent.Contains("680")));
        // The filter screen's title must no longer be among the tab titles once the viewer shows.
        Assert.DoesNotContain(tabs.FindAll(".tab-page-title"), t => t.TextContent.Trim() == baslik);
    }

    /// <summary>
    /// Writes two boxes, both with sube_id 1, to kasa.json and the given vouchers to
    /// kasa_kasaislem.json. With no vouchers the params array is empty and the voucher file becomes
    /// an empty JSON array. Each call replaces whatever the previous seed left in both files.
    /// </summary>
    private static void Kasalar(Harness h, params JObject[] fisler)
    {
        File.WriteAllText(Path.Combine(h.DataFolder, "kasa.json"), new JArray
        {
            new JObject { ["id"] = 1, ["kod"] = "K01", ["adi"] = "Merkez Kasa", ["sube_id"] = 1 },
            new JObject { ["id"] = 2, ["kod"] = "K02", ["adi"] = "Şube Kasa", ["sube_id"] = 1 }
        }.ToString());
        File.WriteAllText(Path.Combine(h.DataFolder, "kasa_kasaislem.json"), new JArray(fisler).ToString());
    }

    /// <summary>
    /// Builds a voucher dated today at midnight for box kasa (1 by default), with the amount in
    /// mebla and an optional counter reference in ref_id. Its number is KF00000 followed by the id,
    /// so id 2 gives KF000002. From id 10 on the number grows longer, for example KF0000010, and
    /// the lookups by exact text would have to use that form.
    /// </summary>
    private static JObject Fis(int id, int tur, double tutar, int kasa = 1, int? karsi = null) => new JObject
    {
        ["id"] = id, ["tur"] = tur, ["mebla"] = tutar, ["kasa_id"] = kasa, ["ref_id"] = karsi,
        ["tarih"] = DateTime.Today.ToString("yyyy-MM-ddT00:00:00"), ["islem_no"] = "KF00000" + id, ["belge_no"] = "KF00000" + id, ["aciklama"] = "fiş " + id
    };

    /// <summary>
    /// Starts a new voucher: the plus button shows a menu of voucher kinds, the item whose text
    /// contains fisTuru is clicked, and the helper returns once the popup's amount input exists. It
    /// blocks on InvokeAsync like CekSenetKartiAc, so callers use it without await.
    /// </summary>
    private static void YeniFis(IRenderedComponent<TabPageLayout> tabs, string fisTuru)
    {
        tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click()).GetAwaiter().GetResult();
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dxbl-menu-item")));
        tabs.InvokeAsync(() => tabs.FindAll(".dxbl-menu-item").First(m => m.TextContent.Contains(fisTuru)).Click()).GetAwaiter().GetResult();
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dxbl-popup [title='tooltip_kasaislemi_tutar'] input")));
    }

    /// <summary>
    /// Clicks the popup's save button, matched by a fa-save icon on an i or span element or by the
    /// btn-light-success class; Last takes the latest match. It does not wait for the result, so
    /// callers follow it with their own WaitForAssertion.
    /// </summary>
    private static void FisKaydet(IRenderedComponent<TabPageLayout> tabs)
        => tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").Last(b => b.QuerySelector("i.fa-save, span.fa-save") != null || b.ClassList.Contains("btn-light-success")).Click()).GetAwaiter().GetResult();

    /// <summary>
    /// Records a 500 receipt and a 120 payment for box 1, checks their stored tur values 29 and 30
    /// and sees both in the refreshed list. It then expects a 380 balance (500 − 120) in both the
    /// box list and the box statement.
    /// </summary>
    [Fact]
    public async Task J16_cash_receipt_and_payment_are_recorded_and_the_box_shows_its_balance_and_statement()
    {
        await using var h = await Harness.Start();
        Kasalar(h);
        // Only one design is seeded, so the statement printed at the end has a default design to
        // render.
        File.WriteAllText(Path.Combine(h.DataFolder, "rapor.json"), new JArray
        {
            new JObject { ["id"] = 1, ["adi"] = "Kasa Ekstresi", ["rapor_id"] = 69, ["default_rapor"] = true, ["dosya"] = "<XtraReport Name=\"KasaEkstre\" DisplayName=\"Kasa Ekstresi\" />" }
        }.ToString());
        var tabs = Ac<KasaIslemleri>(h);

        YeniFis(tabs, "kasatahsilatfisi");
        await tabs.InvokeAsync(() => tabs.Find(".dxbl-popup [title='tooltip_kasaislemi_tutar'] input").Change(500.0));
        FisKaydet(tabs);
        // The receipt is stored with tur 29, the 500 in mebla and kasa_id 1, although no box was
        // picked on the form.
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("kasa/kasaislem"), f => (int)f["tur"] == 29 && (double)f["mebla"] == 500.0 && (int)f["kasa_id"] == 1));

        YeniFis(tabs, "kasatediyefisi");
        await tabs.InvokeAsync(() => tabs.Find(".dxbl-popup [title='tooltip_kasaislemi_tutar'] input").Change(120.0));
        FisKaydet(tabs);
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("kasa/kasaislem"), f => (int)f["tur"] == 30 && (double)f["mebla"] == 120.0));

        await tabs.InvokeAsync(() => Buton(tabs, "fa-repeat").Click());
        // The list's type column shows each voucher kind by its display name.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Kasa Tediye Fişi"));
        Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Kasa Tahsilat Fişi");

        // The box list shows what came in less what went out; its statement prints that balance.
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<KasaAra>(("LEFTMENUCLICK", 123)));
        // The box list row for box 1 shows 380, the 500 in minus the 120 out.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("tr"), r => r.TextContent.Contains("Merkez Kasa") && r.TextContent.Contains("380")));
        await tabs.InvokeAsync(() => tabs.FindAll("td").Last(c => c.TextContent.Trim() == "Merkez Kasa").Click());
        // With the box's row selected, the la-file-alt button opens its statement in a new tab.
        await tabs.InvokeAsync(() => Buton(tabs, "la-file-alt").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".tab-page-title"), t => t.TextContent.Contains("kasaekstre")));
        // Shown here rather than opened in the browser, in the statement's default design.
        await tabs.InvokeAsync(() => tabs.FindAll("label").Last(l => l.TextContent.Trim() == "tarayicidaac").ParentElement!.QuerySelector("input")!.Change(false));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-print").Click());
        // The statement's viewer row repeats both amounts and the 380 balance.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbr-viewer tr"), r => r.TextContent.Contains("Merkez Kasa") && r.TextContent.Contains("500") && r.TextContent.Contains("120") && r.TextContent.Contains("380")));
    }

    /// <summary>
    /// Enters 300 and picks USD, whose mbsatis is 30. The stored voucher keeps 300 in mebla,
    /// doviz_id 5 and a doviz_tutari of 10, which is 300 ÷ 30.
    /// </summary>
    [Fact]
    public async Task J16_cash_voucher_in_a_currency_records_the_amount_divided_by_the_rate()
    {
        await using var h = await Harness.Start();
        Kasalar(h);
        File.WriteAllText(Path.Combine(h.DataFolder, "doviz.json"), new JArray
        {
            new JObject { ["id"] = 0, ["kod"] = "TL", ["adi"] = "Türk Lirası", ["mbsatis"] = 1 },
            new JObject { ["id"] = 5, ["kod"] = "USD", ["adi"] = "Amerikan Doları", ["mbsatis"] = 30 }
        }.ToString());
        var tabs = await h.OpenInFrame<KasaIslemleri>();

        YeniFis(tabs, "kasatahsilatfisi");
        await tabs.InvokeAsync(() => tabs.Find(".dxbl-popup [title='tooltip_kasaislemi_tutar'] input").Change(300.0));
        // The currency is picked after the amount.
        IElement Doviz() => tabs.Find(".dxbl-popup label[title='tooltip_kasaislemi_doviz']").ParentElement!;
        // The currency field's Liste button opens a dropdown, and the USD item is waited for
        // before it is clicked.
        await tabs.InvokeAsync(() => Doviz().QuerySelector("button[title='Liste']")!.Click());
        tabs.WaitForAssertion(() => Assert.Contains(Doviz().QuerySelectorAll(".dropdown-item"), d => d.TextContent.Contains("USD")));
        await tabs.InvokeAsync(() => Doviz().QuerySelectorAll(".dropdown-item").First(d => d.TextContent.Contains("USD")).Click());
        FisKaydet(tabs);

        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("kasa/kasaislem"), f => (double)f["mebla"] == 300.0 && (int?)f["doviz_id"] == 5 && (double?)f["doviz_tutari"] == 10.0));
    }

    /// <summary>
    /// A receipt saved with no amount is refused with a toast and nothing is stored. The amount
    /// input still exists afterwards, so the popup stays open.
    /// </summary>
    [Fact]
    public async Task J16_cash_voucher_without_amount_is_refused_and_says_why()
    {
        await using var h = await Harness.Start();
        Kasalar(h);
        var tabs = Ac<KasaIslemleri>(h);

        YeniFis(tabs, "kasatahsilatfisi");
        FisKaydet(tabs);

        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("tutarsifirdanbuyukolmali")));
        Assert.Empty(h.Stored("kasa/kasaislem"));
        Assert.NotEmpty(tabs.FindAll(".dxbl-popup [title='tooltip_kasaislemi_tutar'] input"));
    }

    /// <summary>
    /// The voucher delete follows the employee delete: No keeps the single seeded voucher and Yes
    /// empties the store.
    /// </summary>
    [Fact]
    public async Task J16_cash_voucher_delete_answered_no_keeps_it_and_yes_deletes_it()
    {
        await using var h = await Harness.Start();
        Kasalar(h, Fis(1, 29, 500));
        var tabs = Ac<KasaIslemleri>(h);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "KF000001"));

        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "KF000001").Click());
        await tabs.InvokeAsync(() => Buton(tabs, "fa-trash-alt").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        await tabs.InvokeAsync(() => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Hayır")).Click());
        Assert.Single(h.Stored("kasa/kasaislem"));

        await tabs.InvokeAsync(() => Buton(tabs, "fa-trash-alt").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        await tabs.InvokeAsync(() => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Evet")).Click());
        tabs.WaitForAssertion(() => Assert.Empty(h.Stored("kasa/kasaislem")));
    }

    /// <summary>
    /// A voucher whose yer field is set to CEK is refused on both open paths, the list's
    /// double-click and the phone card's view action. Each path shows the same toast and no voucher
    /// popup.
    /// </summary>
    [Fact]
    public async Task J16_cash_voucher_of_a_short_place_code_opened_from_the_list_or_its_card_says_it_was_not_made_on_the_cash_screens()
    {
        await using var h = await Harness.Start();
        var fis = Fis(1, 29, 500);
        fis["yer"] = "CEK";
        Kasalar(h, fis);
        var tabs = Ac<KasaIslemleri>(h);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "KF000001"));

        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "KF000001").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("islemkasaislemlerindenyapilmamistir")));
        Assert.Empty(tabs.FindAll(".dxbl-popup [title='tooltip_kasaislemi_tutar'] input"));

        // The phone view's card opens it through its own handler.
        await tabs.InvokeAsync(() => tabs.Find(".quavinex-toasts .btn-close").Click());
        // The first toast is closed and its close button awaited gone, so the toast checked after
        // the card click can only come from the second path.
        tabs.WaitForAssertion(() => Assert.Empty(tabs.FindAll(".quavinex-toasts .btn-close")));
        // Clicking the card's title shows its actions. The button with the la-eye icon is the view
        // action.
        await tabs.InvokeAsync(() => tabs.FindAll(".chim-card-title").First(t => t.TextContent.Trim() == "KF000001").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".chim-actions button")));
        await tabs.InvokeAsync(() => tabs.FindAll(".chim-actions button").First(b => b.QuerySelector("i.la-eye") != null).Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("islemkasaislemlerindenyapilmamistir")));
        Assert.Empty(tabs.FindAll(".dxbl-popup [title='tooltip_kasaislemi_tutar'] input"));
    }

    /// <summary>
    /// Box 1 has a 500 receipt and a 120 payment, and voucher 3 (tur 72) carries 80 from box 1 with
    /// ref_id 2. The list must show 300 for box 1 (500 − 120 − 80) and 80 for box 2. This kind
    /// therefore counts against its own box and for the box named in ref_id.
    /// </summary>
    [Fact]
    public async Task J15_cash_box_list_shows_each_box_with_its_balance()
    {
        await using var h = await Harness.Start();
        Kasalar(h, Fis(1, 29, 500), Fis(2, 30, 120), Fis(3, 72, 80, karsi: 2));
        var tabs = Ac<KasaAra>(h);

        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("tr"), r => r.TextContent.Contains("Merkez Kasa") && r.TextContent.Contains("300")));
        Assert.Contains(tabs.FindAll("tr"), r => r.TextContent.Contains("Şube Kasa") && r.TextContent.Contains("80"));
    }

    /// <summary>
    /// Box 2's receipt of 70 must not appear on box 1's card: the card lists KF000002 but not
    /// KF000003, and its balance field reads 380, that is 500 − 120.
    /// </summary>
    [Fact]
    public async Task J15_cash_box_card_shows_the_box_movements_and_their_balance()
    {
        await using var h = await Harness.Start();
        Kasalar(h, Fis(1, 29, 500), Fis(2, 30, 120), Fis(3, 29, 70, kasa: 2));
        var tabs = Ac<KasaAra>(h);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Merkez Kasa"));

        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Merkez Kasa").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("button"), b => b.TextContent.Trim() == "bul"));
        // The card loads its box off the renderer; "bul" asks for the movements of the box it shows.
        tabs.WaitForAssertion(() => Assert.Equal("Merkez Kasa", Alan(tabs, "tooltip_finans_cari_kasa_adi").GetAttribute("value")));
        await tabs.InvokeAsync(() => tabs.FindAll("button").First(b => b.TextContent.Trim() == "bul").Click());

        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "KF000002"));
        Assert.DoesNotContain(tabs.FindAll("td"), c => c.TextContent.Trim() == "KF000003");
        // Accepts 380 written plainly or with two decimals and either separator, because the
        // formatting follows the culture.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("input"), i => i.GetAttribute("value") is "380" or "380.00" or "380,00"));
    }

    [Fact]
    public async Task J15_cash_box_delete_answered_no_keeps_it_and_yes_deletes_it()
    {
        await using var h = await Harness.Start();
        Kasalar(h);
        var tabs = Ac<KasaAra>(h);
        // The list asks through the session's message box, which the main layout draws.
        var kutu = h.Ctx.Render<MessageBoxModal>();
        // Both seeded boxes are drawn before a row is chosen. The second box is picked so that box
        // 1 can be checked as still present at the end.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Şube Kasa"));

        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Şube Kasa").Click());
        // The box list deletes with la-trash-alt, not the fa-trash-alt icon the voucher and
        // employee lists use.
        await tabs.InvokeAsync(() => Buton(tabs, "la-trash-alt").Click());
        // The buttons are looked up and clicked in the separately rendered modal kutu, not in the
        // tab layout.
        kutu.WaitForAssertion(() => Assert.NotEmpty(kutu.FindAll(".quavinex-messagebox button")));
        await kutu.InvokeAsync(() => kutu.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Hayır")).Click());
        // Both seeded boxes remain after No.
        Assert.Equal(2, h.Stored("kasa").Count);

        await tabs.InvokeAsync(() => Buton(tabs, "la-trash-alt").Click());
        kutu.WaitForAssertion(() => Assert.NotEmpty(kutu.FindAll(".quavinex-messagebox button")));
        await kutu.InvokeAsync(() => kutu.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Evet")).Click());
        tabs.WaitForAssertion(() => Assert.DoesNotContain(h.Stored("kasa"), k => (string)k["adi"] == "Şube Kasa"));
        Assert.Contains(h.Stored("kasa"), k => (string)k["adi"] == "Merkez Kasa");
    }

    /// <summary>
    /// Copies box 1 to the second company and checks the stored copy's firma 2. It then switches
    /// company through the menu kept from MenuyleAc and expects two rows with the box's name.
    /// </summary>
    [Fact]
    public async Task J15_cash_box_copied_to_another_company_is_listed_there()
    {
        await using var h = await Harness.Start();
        Kasalar(h);
        var tabs = MenuyleAc<KasaAra>(h, out var menu);
        // The second company is written after the screen is opened, yet the copy dialog's company
        // tree must still list it.
        IkinciFirma(h);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Merkez Kasa"));

        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Merkez Kasa").Click());
        await tabs.InvokeAsync(() => Buton(tabs, "fa-copy").Click());
        await IkinciFirmayiSec(tabs);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("islembasariylatamamlandi")));
        // The copy keeps the box's name and carries firma 2, the id given to the second company.
        Assert.Contains(h.Stored("kasa"), k => (string?)k["adi"] == "Merkez Kasa" && (int?)k["firma"] == 2);

        // Signed in to the other company through the menu, the list shows the copy beside the box.
        await h.FirmayaGec(menu, "KUZEY LTD.");
        // Reopens the list after the switch, with the same LEFTMENUCLICK pair the other tests pass
        // when they reopen a list.
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<KasaAra>(("LEFTMENUCLICK", 123)));
        tabs.WaitForAssertion(() => Assert.Equal(2, tabs.FindAll("td").Count(c => c.TextContent.Trim() == "Merkez Kasa")));
    }

    // The install holds a second company the user works in (a company card's record).
    private static void IkinciFirma(Harness h)
    {
        // Reads the stored company records, appends id 2 and writes the whole array back to
        // firma.json, so the existing companies stay in the file beside the new one.
        var firmalar = h.Stored("firma");
        firmalar.Add(new JObject { ["id"] = 2, ["kod"] = "002", ["adi"] = "KUZEY LTD." });
        File.WriteAllText(Path.Combine(h.DataFolder, "firma.json"), firmalar.ToString());
    }

    /// <summary>
    /// Drives the copy dialog's company tree: expands the first expandable node, waits for the
    /// second company's item, clicks it and confirms with the last girisyap button. It returns
    /// without waiting for the copy's result, so callers wait for the success toast themselves.
    /// </summary>
    private static async Task IkinciFirmayiSec(IRenderedComponent<TabPageLayout> tabs)
    {
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".company-tree .dxbl-treeview-expand-btn")));
        await tabs.InvokeAsync(() => tabs.Find(".company-tree .dxbl-treeview-expand-btn").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".company-tree .dxbl-treeview-item-text"), n => n.TextContent.Trim() == "KUZEY LTD."));
        await tabs.InvokeAsync(() => tabs.FindAll(".company-tree .dxbl-treeview-item-text").First(n => n.TextContent.Trim() == "KUZEY LTD.").Click());
        await tabs.InvokeAsync(() => tabs.FindAll("button").Last(b => b.TextContent.Trim() == "girisyap").Click());
    }

    [Fact]
    public async Task J16_cash_voucher_copied_from_its_card_is_listed_in_the_other_company()
    {
        await using var h = await Harness.Start();
        Kasalar(h, Fis(1, 29, 500), Fis(2, 30, 120));
        var tabs = MenuyleAc<KasaIslemleri>(h, out var menu);
        IkinciFirma(h);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "KF000002"));

        // The card's copy takes the voucher open on it, not another record under its box's id.
        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "KF000002").DoubleClick());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dxbl-popup [title='tooltip_kasaislemi_tutar'] input")));
        // The copy button in the voucher popup is found by the fa-copy class on its i element.
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.QuerySelector("i")?.ClassList.Contains("fa-copy") == true).Click());
        await IkinciFirmayiSec(tabs);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("islembasariylatamamlandi")));
        // The stored copy keeps the voucher number KF000002 and has firma 2.
        Assert.Contains(h.Stored("kasa/kasaislem"), f => (string?)f["islem_no"] == "KF000002" && (int?)f["firma"] == 2);

        await h.FirmayaGec(menu, "KUZEY LTD.");
        await tabs.InvokeAsync(() => Buton(tabs, "fa-repeat").Click());
        // After the switch and a refresh, KF000002 must show in two rows and KF000001 in one, so
        // only the voucher open on the card was copied.
        tabs.WaitForAssertion(() => Assert.Equal(2, tabs.FindAll("tbody tr").Count(r => r.TextContent.Contains("KF000002"))));
        Assert.Single(tabs.FindAll("tbody tr"), r => r.TextContent.Contains("KF000001"));
    }

    /// <summary>
    /// Fills in the name, account number and phone on a new bank account card and saves it. The
    /// record must be stored and listed.
    /// </summary>
    [Fact]
    public async Task J20_bank_account_card_saves_a_new_account_with_its_contact_and_lists_it()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<BankaHesapAra>(h);

        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("[title='tooltip_finans_banka_bankahesapkarti_adi'] input")));
        await tabs.InvokeAsync(() => Alan(tabs, "tooltip_finans_banka_bankahesapkarti_adi").Change("Ziraat Vadesiz"));
        await tabs.InvokeAsync(() => Alan(tabs, "tooltip_finans_banka_bankahesapkarti_hesapno").Change("12345"));
        await tabs.InvokeAsync(() => Alan(tabs, "tooltip_finans_banka_bankahesapkarti_genelbilgiler_telefon").Change("2125550000"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        // The card's fields are stored under the keys adi, hesap_nosu and tel.
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("bankahesap"), b => (string)b["adi"] == "Ziraat Vadesiz" && (string)b["hesap_nosu"] == "12345" && (string)b["tel"] == "2125550000"));
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Ziraat Vadesiz"));
    }

    [Fact]
    public async Task J20_bank_account_card_keeps_its_instalment_rates_and_shows_them_again()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<BankaHesapAra>(h);
        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("[title='tooltip_finans_banka_bankahesapkarti_adi'] input")));
        await tabs.InvokeAsync(() => Alan(tabs, "tooltip_finans_banka_bankahesapkarti_adi").Change("Ziraat POS"));

        // The rates grid sits in the #hareketler element of the tab pane with id bankakredikartı.
        // The local function looks it up again on each call.
        IElement Oranlar() => tabs.FindAll(".tab-pane").First(p => p.Id == "bankakredikartı").QuerySelector("#hareketler")!;
        tabs.WaitForAssertion(() => Assert.NotNull(Oranlar().QuerySelector(".dxbl-grid-command-new")));
        await tabs.InvokeAsync(() => Oranlar().QuerySelector(".dxbl-grid-command-new")!.Click());
        // The new edit row has five inputs, filled in the order given by the loop below.
        tabs.WaitForAssertion(() => Assert.Equal(5, Oranlar().QuerySelectorAll(".dxbl-grid-edit-row input").Length));
        // Instalments, commission, points, total deduction, days.
        foreach (var (sira, deger) in new[] { (0, "3"), (1, "2.5"), (2, "0.75"), (3, "3.25"), (4, "30") })
            await tabs.InvokeAsync(() => Oranlar().QuerySelectorAll(".dxbl-grid-edit-row input")[sira].Change(deger));
        // Kaydet in the edit row commits the typed rates. The edit row disappearing shows that the
        // grid accepted them.
        await tabs.InvokeAsync(() => Oranlar().QuerySelectorAll(".dxbl-grid-edit-row a").First(a => a.TextContent.Trim() == "Kaydet").Click());
        tabs.WaitForAssertion(() => Assert.Empty(Oranlar().QuerySelectorAll(".dxbl-grid-edit-row")));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("bankahesap"), b => (string?)b["adi"] == "Ziraat POS"));
        // Single on both the account list and its taksit_orani array: exactly one account and one
        // rate row must be stored.
        var oran = h.Stored("bankahesap").Single()["taksit_orani"]!.Single();
        // The typed texts 3, 2.5, 0.75, 3.25 and 30 must come back as numbers in a_taksay, a_oran,
        // a_puan, a_kes and a_gun, in that order.
        Assert.Equal((3, 2.5, 0.75, 3.25, 30), ((int)oran["a_taksay"]!, (double)oran["a_oran"]!, (double)oran["a_puan"]!, (double)oran["a_kes"]!, (int)oran["a_gun"]!));

        // Opened again from the list, the tab shows the stored rate.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Ziraat POS"));
        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Ziraat POS").DoubleClick());
        // The reopened card's grid row shows the stored values.
        tabs.WaitForAssertion(() => Assert.Contains(Oranlar().QuerySelectorAll("tbody tr"), r => r.TextContent.Contains("2.5") && r.TextContent.Contains("3.25") && r.TextContent.Contains("30")));
    }

    [Fact]
    public async Task J20_bank_account_movements_list_the_vouchers_of_the_account_and_open_one()
    {
        await using var h = await Harness.Start();
        File.WriteAllText(Path.Combine(h.DataFolder, "bankahesap.json"), new JArray
        {
            new JObject { ["id"] = 1, ["kod"] = "BH1", ["adi"] = "Ziraat Vadesiz" }
        }.ToString());
        // Two movements are seeded, one on account 1 and one on account 2. Only the first belongs
        // to the card opened below.
        File.WriteAllText(Path.Combine(h.DataFolder, "bankaislem.json"), new JArray
        {
            new JObject { ["id"] = 1, ["hesap_id"] = 1, ["tur"] = 27, ["mebla"] = 100.0, ["tarih"] = DateTime.Today, ["aciklama"] = "Fatura tahsilatı" },
            new JObject { ["id"] = 2, ["hesap_id"] = 2, ["tur"] = 27, ["mebla"] = 50.0, ["tarih"] = DateTime.Today, ["aciklama"] = "Başka hesap" }
        }.ToString());
        var tabs = Ac<BankaHesapAra>(h);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Ziraat Vadesiz"));
        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Ziraat Vadesiz").DoubleClick());
        // The first movement already shows when the card opens. The bul search must keep it and
        // leave out the other account's movement.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Fatura tahsilatı"));
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("button"), b => b.TextContent.Trim() == "bul"));
        await tabs.InvokeAsync(() => tabs.FindAll("button").First(b => b.TextContent.Trim() == "bul").Click());

        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Fatura tahsilatı"));
        Assert.DoesNotContain(tabs.FindAll("td"), c => c.TextContent.Trim() == "Başka hesap");
        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Fatura tahsilatı").DoubleClick());
        // Double-clicking the movement opens its voucher popup, which must show the 100 amount in
        // plain or two-decimal form.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbl-popup input"), i => i.GetAttribute("value") is "100" or "100.00"));
    }

    /// <summary>
    /// A new account card saved without a name is refused with a toast, and nothing reaches the
    /// account store.
    /// </summary>
    [Fact]
    public async Task J20_bank_account_card_refuses_an_account_without_name()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<BankaHesapAra>(h);

        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("[title='tooltip_finans_banka_bankahesapkarti_adi'] input")));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("bankakoduveadibosoalamaz")));
        Assert.Empty(h.Stored("bankahesap"));
    }

    /// <summary>
    /// Saves an e-banking matching rule with only its code filled in, from the rule screen opened
    /// on its own.
    /// </summary>
    [Fact]
    public async Task J21_e_banking_matching_rule_is_saved_from_its_menu_entry()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<E_BankaKurallariKayit>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("[title='tooltip_finans_cari_ebankakurallarikayit_kod'] input")));

        await tabs.InvokeAsync(() => Alan(tabs, "tooltip_finans_cari_ebankakurallarikayit_kod").Change("KRL1"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("ebanka/kural"), k => (string)k["kod"] == "KRL1"));
        // The code input disappearing shows that the form closed after saving.
        tabs.WaitForAssertion(() => Assert.Empty(tabs.FindAll("[title='tooltip_finans_cari_ebankakurallarikayit_kod'] input")));
    }

    /// <summary>
    /// Takes a Z report for a chosen day from the register list. With no registers it is refused
    /// and nothing is stored. Once a register exists, the same steps store a report for register 1
    /// on that day.
    /// </summary>
    [Fact]
    public async Task J18_z_report_is_taken_from_the_fiscal_registers_and_refused_without_one()
    {
        await using var h = await Harness.Start();
        var tabs = Ac<OkcAra>(h);

        await tabs.InvokeAsync(() => Buton(tabs, "fa-receipt").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("input[type=date]")));
        // The date input is set with a DateTime value. The stored tarih is expected as date-only
        // text.
        await tabs.InvokeAsync(() => tabs.Find("input[type=date]").Change(new DateTime(2026, 12, 1)));
        await tabs.InvokeAsync(() => tabs.FindAll("button").First(b => b.TextContent.Trim() == "Tamam").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("okcbulunamadi")));
        Assert.Empty(h.Stored("okc/zreport"));

        // The register file is written while the screen is still open, and the next attempt finds
        // the register. The test therefore expects registers to be read when the report is
        // requested.
        File.WriteAllText(Path.Combine(h.DataFolder, "okc.json"), new JArray { new JObject { ["a_id"] = 1, ["a_kod"] = "OKC1", ["a_adi"] = "Mağaza Kasası" } }.ToString());
        await tabs.InvokeAsync(() => Buton(tabs, "fa-receipt").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("input[type=date]")));
        await tabs.InvokeAsync(() => tabs.Find("input[type=date]").Change(new DateTime(2026, 12, 1)));
        await tabs.InvokeAsync(() => tabs.FindAll("button").First(b => b.TextContent.Trim() == "Tamam").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("zraporubasariylaalindi")));
        Assert.Contains(h.Stored("okc/zreport"), z => (int)z["okc_id"] == 1 && (string)z["tarih"] == "2026-12-01");
    }

    [Fact]
    public async Task J16_cash_voucher_receipt_prints_in_the_report_viewer()
    {
        await using var h = await Harness.Start();
        Kasalar(h, Fis(1, 29, 500));
        File.WriteAllText(Path.Combine(h.DataFolder, "rapor.json"), new JArray
        {
            new JObject { ["id"] = 1, ["adi"] = "Kasa Makbuzu", ["rapor_id"] = 70, ["default_rapor"] = true, ["dosya"] = "<XtraReport Name=\"KasaMakbuzu\" DisplayName=\"Kasa Makbuzu\" />" }
        }.ToString());
        var tabs = Ac<KasaIslemleri>(h);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "KF000001"));

        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "KF000001").Click());
        // The first print click, on the list, opens the print tab, so two tab titles are expected.
        // The second click, on that tab, prints.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-print").Click());
        tabs.WaitForAssertion(() => Assert.Equal(2, tabs.FindAll(".tab-page-title").Count));
        await tabs.InvokeAsync(() => tabs.FindAll("label").Last(l => l.TextContent.Trim() == "tarayicidaac").ParentElement!.QuerySelector("input")!.Change(false));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-print").Click());

        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbr-viewer tr"), r => r.TextContent.Contains("KF000001") && r.TextContent.Contains("Merkez Kasa") && r.TextContent.Contains("500")));
    }

    /// <summary>
    /// Two vouchers are seeded, so a receipt showing KF000002 and 120 proves that the print action
    /// used the tapped card rather than the first voucher.
    /// </summary>
    [Fact]
    public async Task J16_cash_voucher_receipt_printed_from_its_phone_card_is_that_voucher()
    {
        await using var h = await Harness.Start();
        Kasalar(h, Fis(1, 29, 500), Fis(2, 30, 120));
        File.WriteAllText(Path.Combine(h.DataFolder, "rapor.json"), new JArray
        {
            new JObject { ["id"] = 1, ["adi"] = "Kasa Makbuzu", ["rapor_id"] = 70, ["default_rapor"] = true, ["dosya"] = "<XtraReport Name=\"KasaMakbuzu\" DisplayName=\"Kasa Makbuzu\" />" }
        }.ToString());
        var tabs = Ac<KasaIslemleri>(h);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".chim-card-title"), t => t.TextContent.Trim() == "KF000002"));

        await tabs.InvokeAsync(() => tabs.FindAll(".chim-card-title").First(t => t.TextContent.Trim() == "KF000002").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".chim-actions button")));
        await tabs.InvokeAsync(() => tabs.FindAll(".chim-actions button").First(b => b.QuerySelector("i.la-print") != null).Click());
        tabs.WaitForAssertion(() => Assert.Equal(2, tabs.FindAll(".tab-page-title").Count));
        await tabs.InvokeAsync(() => tabs.FindAll("label").Last(l => l.TextContent.Trim() == "tarayicidaac").ParentElement!.QuerySelector("input")!.Change(false));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-print").Click());

        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbr-viewer tr"), r => r.TextContent.Contains("KF000002") && r.TextContent.Contains("120")));
    }

    /// <summary>
    /// Seeds one bank account with id 1, under the name the movement checks look for.
    /// </summary>
    private static void BankaHesabi(Harness h)
        => File.WriteAllText(Path.Combine(h.DataFolder, "bankahesap.json"), new JArray { new JObject { ["id"] = 1, ["kod"] = "BH1", ["adi"] = "Ziraat Vadesiz" } }.ToString());

    /// <summary>Opens the bank account card from its list and asks its movements tab for them ("bul").</summary>
    private static async Task BankaHareketleriniAc(IRenderedComponent<TabPageLayout> tabs)
    {
        // Opens the account list as a page in the current layout, so the helper can be called from
        // whatever screen the test is on.
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<BankaHesapAra>(("LEFTMENUCLICK", 123)));
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Ziraat Vadesiz"));
        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Ziraat Vadesiz").DoubleClick());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("button"), b => b.TextContent.Trim() == "bul"));
        await tabs.InvokeAsync(() => tabs.FindAll("button").First(b => b.TextContent.Trim() == "bul").Click());
    }

    /// <summary>
    /// Finds the input next to a popup label by its exact trimmed text. Last takes the latest
    /// matching label in the markup.
    /// </summary>
    private static IElement PopupGirdi(IRenderedComponent<TabPageLayout> tabs, string etiket)
        => tabs.FindAll(".dxbl-popup label").Last(l => l.TextContent.Trim() == etiket).ParentElement!.QuerySelector("input")!;

    /// <summary>
    /// Records a received transfer from an account card's bank menu. It must be stored as a
    /// movement of the chosen bank account and listed on that account's card.
    /// </summary>
    [Fact]
    public async Task J20_transfer_received_on_an_account_card_is_a_movement_of_the_bank_account()
    {
        await using var h = await Harness.Start();
        BankaHesabi(h);
        File.WriteAllText(Path.Combine(h.DataFolder, "cari.json"), new JArray { new JObject { ["id"] = 7, ["kod"] = "C1", ["adi"] = "Alfa Ltd" } }.ToString());
        var tabs = await h.OpenInFrame<Client.Pages.FinansYonetimi.Cari.CariAra>();
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Alfa Ltd"));
        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Trim() == "Alfa Ltd").DoubleClick());

        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("a.app-engage-btn"), a => a.TextContent.Trim() == "banka"));
        await tabs.InvokeAsync(() => tabs.FindAll("a.app-engage-btn").First(a => a.TextContent.Trim() == "banka").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbl-menu-item"), m => m.TextContent.Trim() == "alinanhavale"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-menu-item").First(m => m.TextContent.Trim() == "alinanhavale").Click());
        // The transfer form comes up with the account card's account already filled in.
        tabs.WaitForAssertion(() => Assert.Contains("Alfa Ltd", PopupGirdi(tabs, "cari").GetAttribute("value")));

        // The bank account field's Liste button lists the accounts, and the seeded one is picked
        // from the dropdown.
        await tabs.InvokeAsync(() => PopupGirdi(tabs, "bankahesabi").ParentElement!.QuerySelector("button[title='Liste']")!.Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbl-popup .dropdown-item"), d => d.TextContent.Contains("Ziraat Vadesiz")));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup .dropdown-item").First(d => d.TextContent.Contains("Ziraat Vadesiz")).Click());
        await tabs.InvokeAsync(() => PopupGirdi(tabs, "tutar").Change(250.0));
        await tabs.InvokeAsync(() => PopupGirdi(tabs, "aciklama").Change("Alfa havalesi"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.QuerySelector("i.fa-save") != null).Click());

        // The movement is stored with tur 27, hesap_id 1 for the picked account, ref_id 7 for the
        // account card and the 250 amount.
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("bankaislem"), f => (int)f["tur"] == 27 && (int)f["hesap_id"] == 1 && (int)f["ref_id"] == 7 && (double)f["mebla"] == 250.0));
        await BankaHareketleriniAc(tabs);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("tr"), r => r.TextContent.Contains("Alfa havalesi") && r.TextContent.Contains("250")));
    }

    [Fact]
    public async Task J20_invoice_closed_by_bank_is_a_movement_of_the_bank_account()
    {
        await using var h = await Harness.Start();
        BankaHesabi(h);
        File.WriteAllText(Path.Combine(h.DataFolder, "cari.json"), new JArray { new JObject { ["id"] = 1, ["kod"] = "C001", ["adi"] = "Kaya İnşaat" } }.ToString());
        // Seeds one invoice with a_tur 11 for account 1 and no detail lines.
        File.WriteAllText(Path.Combine(h.DataFolder, "fatura.json"), new JArray
        {
            new JObject { ["a_id"] = 1, ["a_tur"] = 11, ["a_cari_id"] = 1, ["a_bno"] = "FT000001", ["a_tarih"] = DateTime.Today, ["faturaDetay"] = new JArray() }
        }.ToString());
        var tabs = await h.OpenInFrame<Client.Pages.SatisDagitim.Fatura.SatisFaturasiYeni>();
        // OpenPage with id 1 and tur 11 loads the seeded invoice into the layout.
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<Client.Pages.SatisDagitim.Fatura.SatisFaturasiYeni>(("id", 1), ("tur", 11)));
        // Waits for a header or cell reading evrakturu before the page is used.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("th, td"), e => e.TextContent.Trim() == "evrakturu"));

        // The last link with a plus icon opens a popup that has a banka field.
        await tabs.InvokeAsync(() => tabs.FindAll("a").Last(a => a.QuerySelector("i.fa-plus") != null).Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbl-popup label"), l => l.TextContent.Trim() == "banka"));
        await tabs.InvokeAsync(() => PopupGirdi(tabs, "banka").ParentElement!.QuerySelector("button[title='Liste']")!.Click());
        // The account may be listed as a grid cell or as a dropdown item, so both selectors are
        // searched and the last match is taken.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbl-popup td, .dxbl-popup .dropdown-item"), d => d.TextContent.Contains("Ziraat Vadesiz")));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup td, .dxbl-popup .dropdown-item").Last(d => d.TextContent.Contains("Ziraat Vadesiz")).Click());
        // The amount is typed as the text 24, and the check below expects it stored as 24.0.
        await tabs.InvokeAsync(() => PopupGirdi(tabs, "tutar").Change("24"));
        // The description field may be a textarea or an input, and the first element of either
        // kind under the label is used.
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup label").Last(l => l.TextContent.Trim() == "aciklama").ParentElement!.QuerySelector("textarea, input")!.Change("FT000001 tahsilatı"));
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").Last(b => b.TextContent.Trim() == "onayla").Click());

        // The bank movement carries tur 27, like the received transfer, for account 1 and the 24
        // amount.
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("bankaislem"), f => (int)f["tur"] == 27 && (int)f["hesap_id"] == 1 && (double)f["mebla"] == 24.0));
        await BankaHareketleriniAc(tabs);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("tr"), r => r.TextContent.Contains("FT000001 tahsilatı") && r.TextContent.Contains("24")));
    }
}
