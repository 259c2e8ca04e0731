/*
 * Drives the production screens end to end through bUnit, using a shared Harness that logs in,
 * renders components and keeps JSON tables on disk. Each test seeds its tables with Kayitlar
 * before any screen reads them, then opens a screen through Ac: Ac logs in, renders the left menu
 * and waits for permissions before opening the tab. The test then acts through helpers that find
 * and click or type on the renderer's dispatcher, and waits on the DOM with WaitForAssertion.
 * Results are checked against what h.Stored reads back, such as recipes, work orders, forms,
 * packages, orders and timeline rows. Screens with pickers need the main layout rendered first,
 * which is why several tests render it before Ac.
 */
using AngleSharp.Dom;
using Bunit;
using Client.Components.General;
using Client.Components.Utilities;
using Client.Pages.Comps;
using Client.Pages.Uretim;
using Client.Pages.Uretim.Form;
using Client.Pages.Uretim.Recete;
using Client.Pages.Uretim.Rota;
using Client.Pages.Uretim.Ayarlar;
using Client.Pages.Uretim.IsEmri;
using Client.Pages.Uretim.Rapor;
using Client.Pages.Uretim.Maliyetlendirme;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Client.Tests;

/// <summary>
/// Has no fields of its own, so each test's state lives in the Harness it creates and disposes with
/// await using. The report tests also set the static ProjectPathManager.WWWROOT_PATH, which stays
/// set after those tests end.
/// </summary>
public class ProductionTests
{
    /// <summary>
    /// Opens the screen as the menu does; the left menu loads the user's permissions, which the
    /// grids' and footers' buttons ask for.
    /// </summary>
    private static IRenderedComponent<TabPageLayout> Ac<T>(Harness h)
    {
        // Logs in before the menu renders, so the menu loads the logged-in user's permissions.
        h.Login();
        // The left menu is what fills the PermissionManager, so it is rendered even though the
        // tests never click it.
        var menu = h.Ctx.Render<LeftMenu>();
        // Waits until the permission manager reports Initialized, so the screen opens only after
        // the permissions its buttons ask for are in place.
        menu.WaitForAssertion(() => Assert.True(h.Get<PermissionManager>().Initialized));
        // Returns the tab layout that hosts T, and every helper below searches inside this layout.
        // A test that calls Ac a second time logs in and renders the menu again, then gets a fresh
        // layout, which is how the board is reopened after a save.
        return h.Open<T>();
    }

    /// <summary>
    /// Takes the first button whose i element carries the icon class. The "== true" comparison
    /// skips buttons with no i, where the null-conditional gives null. When two buttons share an
    /// icon, document order decides which one is clicked.
    /// </summary>
    private static IElement Buton(IRenderedComponent<TabPageLayout> tabs, string ikon)
        => tabs.FindAll("button").First(b => b.QuerySelector("i")?.ClassList.Contains(ikon) == true);

    /// <summary>The input drawn under a label (QUAVINEXInput: label and input in one box).</summary>
    private static IElement Girdi(IRenderedComponent<TabPageLayout> tabs, string etiket)
        => tabs.FindAll("label").Last(l => l.TextContent.Trim() == etiket).ParentElement!.QuerySelector("input")!;

    /// <summary>Picks a row through the picker's list page ('Seç' opens it, a double click hands the row back).</summary>
    private static void Sec(IRenderedComponent<TabPageLayout> tabs, string etiket, string satir)
    {
        // Sec is synchronous, so it blocks on the dispatcher's task with GetAwaiter().GetResult().
        // The click on the "Seç" button in the labelled box opens the picker's list.
        tabs.InvokeAsync(() => tabs.FindAll("label").First(l => l.TextContent.Trim() == etiket).ParentElement!.QuerySelector("button[title='Seç']")!.Click()).GetAwaiter().GetResult();
        // Waits until a cell with exactly the wanted text has rendered, because the list page
        // loads after the click.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == satir));
        // Double-clicks the last matching cell in document order, which hands the row back to the
        // picker. Finding the cell inside InvokeAsync keeps the lookup on the same render as the
        // click.
        tabs.InvokeAsync(() => tabs.FindAll("td").Last(c => c.TextContent.Trim() == satir).DoubleClick()).GetAwaiter().GetResult();
    }

    /// <summary>The board's row menu (a right click on the row) and one of its items.</summary>
    private static async Task SatirMenusu(IRenderedComponent<TabPageLayout> tabs, string satir, string oge)
    {
        // Matches the row with Contains, not equality, so a text such as "Dolap" also matches a
        // longer cell that holds it.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Contains(satir)));
        // Right-clicks the last cell of the last matching row. The row menu belongs to the row, so
        // any cell would do, and the last one is used.
        await tabs.InvokeAsync(() => tabs.FindAll("tr").Last(r => r.TextContent.Contains(satir)).QuerySelectorAll("td").Last().ContextMenu());
        // The menu items render only after the context-menu event, so this waits for the item with
        // exactly the text oge before clicking it.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dropdown-item"), b => b.TextContent.Trim() == oge));
        // Goes through Tikla, so the item is looked up again on the click's own turn.
        await Tikla(tabs, () => tabs.FindAll(".dropdown-item").First(b => b.TextContent.Trim() == oge));
    }

    /// <summary>Finds and clicks on the renderer's turn, so a redraw between the two does not lose the click.</summary>
    private static Task Tikla(IRenderedComponent<TabPageLayout> tabs, Func<IElement> bul) => tabs.InvokeAsync(() => bul().Click());

    /// <summary>
    /// Like Tikla, but it raises a change event with deger on the element that bul finds. The
    /// screens react to change and not to single keystrokes.
    /// </summary>
    private static Task Yaz(IRenderedComponent<TabPageLayout> tabs, Func<IElement> bul, string deger) => tabs.InvokeAsync(() => bul().Change(deger));

    /// <summary>
    /// Writes the whole array as DataFolder/&lt;tablo&gt;.json and replaces any earlier content. It
    /// has to run before the screen that reads the table is opened.
    /// </summary>
    private static void Kayitlar(Harness h, string tablo, JArray kayitlar)
        => File.WriteAllText(Path.Combine(h.DataFolder, tablo + ".json"), kayitlar.ToString());

    [Fact]
    public async Task J108_status_definitions_list_production_statuses_and_store_a_new_one()
    {
        // Starts a fresh harness with its own data folder, and disposes it when the test ends.
        await using var h = await Harness.Start();
        // Two statuses with different tur values, 1 and 2, let the test check which kind the
        // screen lists.
        Kayitlar(h, "uretimstatu", new JArray
        {
            new JObject { ["id"] = 1, ["aciklama"] = "Bekliyor", ["tur"] = 1, ["aktif"] = true },
            new JObject { ["id"] = 2, ["aciklama"] = "Kesimde", ["tur"] = 2, ["aktif"] = true }
        });
        var tabs = Ac<StatuTanimlari>(h);

        // The grid under #uretim_statu shows the tur 1 status.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("#uretim_statu td"), c => c.TextContent.Contains("Bekliyor")));
        // The tur 2 status is left out, so the screen filters the table by kind and does not show
        // every record.
        Assert.DoesNotContain(tabs.FindAll("#uretim_statu td"), c => c.TextContent.Contains("Kesimde"));

        // Clicks the grid's plus icon through its parent button, which opens a new edit row.
        await tabs.InvokeAsync(() => tabs.FindAll("#uretim_statu i.fa-plus").First().ParentElement!.Click());
        // The save icon only exists while the edit row is open, so its presence shows that the row
        // is ready for input.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("#uretim_statu i.fa-save")));
        // Types into the first edit-row input that is not a checkbox. The aktif checkbox also sits
        // in the row and must not receive the text.
        await tabs.InvokeAsync(() => tabs.FindAll("#uretim_statu tr.dxbl-grid-edit-row input").First(i => i.GetAttribute("type") != "checkbox").Change("Planlandi"));
        // Saves the edit row through the parent of its save icon.
        await tabs.InvokeAsync(() => tabs.FindAll("#uretim_statu i.fa-save").First().ParentElement!.Click());

        // Waits until the store holds the new description, since the save runs after the click
        // returns.
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("uretimstatu"), s => (string)s["aciklama"] == "Planlandi"));
        // Reads back the stored record to check the values the screen filled in by itself.
        var yeni = h.Stored("uretimstatu").First(s => (string)s["aciklama"] == "Planlandi");
        // The new status takes tur 1, the same kind the screen listed, although no kind was typed.
        Assert.Equal(1, (int)yeni["tur"]);
        // A new status is stored as active, though the checkbox was never touched.
        Assert.True((bool)yeni["aktif"]);
    }

    [Fact]
    public async Task J104_recipe_list_shows_the_stored_recipes_with_their_cost()
    {
        await using var h = await Harness.Start();
        // A single recipe with its totals, 120.5, already filled in, so the list has something to
        // show without any calculation.
        Kayitlar(h, "recete", new JArray
        {
            new JObject { ["id"] = 1, ["kod"] = "RCT-1", ["aciklama1"] = "Masa", ["malzeme_toplam"] = 120.5, ["genel_toplam"] = 120.5 }
        });
        // ReceteYonetim is the recipe list, not the editor.
        var tabs = Ac<ReceteYonetim>(h);

        // Waits for the code cell, then checks the description cell in the same grid row set.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Contains("RCT-1")));
        Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Contains("Masa"));
    }

    /// <summary>The editor of a column in the edit row of the recipe grid under the heading (malzemeler, mamuller).</summary>
    private static IElement Duzenlenen(IRenderedComponent<TabPageLayout> tabs, string baslik, string sutun)
    {
        // Finds the h5 whose trimmed text is the grid's heading and uses its parent as the box
        // that holds the grid.
        var kutu = tabs.FindAll("h5").First(b => b.TextContent.Trim() == baslik).ParentElement!;
        // Takes the position of the header cell with the given text. For example, with headers
        // kodu, birimmiktar and tutar, asking for "tutar" gives index 2.
        var sira = kutu.QuerySelectorAll("th").Select(t => t.TextContent.Trim()).ToList().IndexOf(sutun);
        // Returns the cell at that position in the box's edit row. This relies on the header cells
        // and the edit row's cells lining up one to one.
        return kutu.QuerySelector("tr.dxbl-grid-edit-row")!.QuerySelectorAll("td")[sira];
    }

    /// <summary>Opens a new row in the recipe grid under the heading and picks its stock from the picker's list.</summary>
    private static async Task YeniSatir(IRenderedComponent<TabPageLayout> tabs, string baslik, string stok)
    {
        // The plus icon sits in a header cell of the grid under the heading, and its parent
        // element is the clickable element.
        await Tikla(tabs, () => tabs.FindAll("h5").First(b => b.TextContent.Trim() == baslik).ParentElement!.QuerySelector("th i.fa-plus")!.ParentElement!);
        // Waits until the new edit row's kodu cell has its "Liste" button, which shows the row is
        // in edit mode.
        tabs.WaitForAssertion(() => Assert.NotNull(Duzenlenen(tabs, baslik, "kodu").QuerySelector("button[title='Liste']")));
        // Opens the stock picker's dropdown in that cell. Every step calls Duzenlenen again
        // because each render replaces the cell.
        await Tikla(tabs, () => Duzenlenen(tabs, baslik, "kodu").QuerySelector("button[title='Liste']")!);
        // Waits until the dropdown lists the stock with exactly the wanted code.
        tabs.WaitForAssertion(() => Assert.Contains(Duzenlenen(tabs, baslik, "kodu").QuerySelectorAll(".dropdown-item"), b => b.TextContent.Trim() == stok));
        // Picking the item fills the row's stock.
        await Tikla(tabs, () => Duzenlenen(tabs, baslik, "kodu").QuerySelectorAll(".dropdown-item").First(b => b.TextContent.Trim() == stok));
    }

    [Fact]
    public async Task J104_a_recipe_with_two_materials_shows_its_cost_is_refused_without_a_product_and_stored_with_one()
    {
        await using var h = await Harness.Start();
        // Three stock cards: MASA with no price, to serve as the product, and two materials priced
        // at 10 and 0.5 per unit.
        Kayitlar(h, "stok", new JArray
        {
            new JObject { ["id"] = 20, ["kod"] = "MASA", ["adi"] = "Masa", ["a_birim"] = "ADET" },
            new JObject { ["id"] = 11, ["kod"] = "TAHTA", ["adi"] = "Tahta", ["a_birim"] = "ADET", ["a_afiyat"] = 10.0 },
            new JObject { ["id"] = 12, ["kod"] = "VIDA", ["adi"] = "Vida", ["a_birim"] = "ADET", ["a_afiyat"] = 0.5 }
        });
        // The program's layout registers the pickers' lists (the stock pickers of the grids read them).
        h.Login();
        // Renders the main layout, which registers the pickers' lists. Ac follows after it.
        h.Ctx.Render<Client.Shared.MainLayout>();
        // ReceteKayit is the recipe editor, opened empty for a new recipe.
        var tabs = Ac<ReceteKayit>(h);
        // The general total element shows that the editor has finished its first render.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".recete-genel-toplam")));
        // Sets the recipe code, which is the first value the stored record is checked for.
        await Yaz(tabs, () => Girdi(tabs, "kod"), "RCT-9");

        // A material line counts in the cost once it is entered (the next line's plus or the save enters it).
        await YeniSatir(tabs, "malzemeler", "TAHTA");
        // Four boards on the first material line.
        await Yaz(tabs, () => Duzenlenen(tabs, "malzemeler", "birimmiktar").QuerySelector("input")!, "4");
        // Opening the VIDA line enters the TAHTA line, so the material total becomes 4 × 10 =
        // 40.00 while VIDA is still being edited.
        await YeniSatir(tabs, "malzemeler", "VIDA");
        // The total is formatted with two decimals.
        tabs.WaitForAssertion(() => Assert.Equal("40.00", tabs.Find(".recete-malzeme-toplam").TextContent));
        // Sixteen screws on the VIDA line.
        await Yaz(tabs, () => Duzenlenen(tabs, "malzemeler", "birimmiktar").QuerySelector("input")!, "16");
        // The quantity cell recalculates its line a moment after the typing, as the screen's delay has it.
        tabs.WaitForAssertion(() => Assert.Equal("8.00", Duzenlenen(tabs, "malzemeler", "tutar").TextContent.Trim()));

        // Saves with materials but no product line.
        await Tikla(tabs, () => Buton(tabs, "fa-save"));
        // The refusal appears as a toast holding the message key.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("receteicerisinesatirgirmedenkayitisllemiyapamazsiniz")));
        // The save attempt has still entered the VIDA line, so the material total is 40 + 8 =
        // 48.00.
        Assert.Equal("48.00", tabs.Find(".recete-malzeme-toplam").TextContent);
        // With no other costs, the general total equals the material total.
        Assert.Equal("48.00", tabs.Find(".recete-genel-toplam").TextContent);
        // Nothing reached the store, because the save was refused.
        Assert.Empty(h.Stored("recete"));

        // Adds MASA as the product line, which is what the first save lacked.
        await YeniSatir(tabs, "mamuller", "MASA");
        // The second save goes through.
        await Tikla(tabs, () => Buton(tabs, "fa-save"));

        // Exactly one recipe is stored. A second record would mean the refused save had written
        // something as well.
        tabs.WaitForAssertion(() => Assert.Single(h.Stored("recete")));
        var recete = h.Stored("recete").Single();
        Assert.Equal("RCT-9", (string)recete["kod"]!);
        // The material lines are stored in the order they were entered.
        Assert.Equal(new[] { "TAHTA", "VIDA" }, ((JArray)recete["recete_detay"]!).Select(d => (string)d["stok_kod"]!));
        // The stored material total is the same 48 that the screen showed.
        Assert.Equal(48.0, (double)recete["malzeme_toplam"]!);
        // The product line carries MASA's card id, 20.
        Assert.Equal(20, (int)((JArray)recete["recete_mamul"]!).Single()["stok_id"]!);
    }

    /// <summary>Opens the recipe screen with the pickers' lists registered, over the given stock cards.</summary>
    private static IRenderedComponent<TabPageLayout> YeniRecete(Harness h, JArray stoklar)
    {
        // The stock table is written before the layout and the editor open, because the pickers
        // read it when they are built.
        Kayitlar(h, "stok", stoklar);
        // Logs in before rendering the layout, in the same order the inline version above uses.
        h.Login();
        h.Ctx.Render<Client.Shared.MainLayout>();
        var tabs = Ac<ReceteKayit>(h);
        // Hands back the editor only once its totals are drawn, so callers can start typing
        // straight away.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".recete-genel-toplam")));
        return tabs;
    }

    [Fact]
    public async Task J104_a_material_priced_in_a_foreign_currency_costs_its_price_at_the_rate()
    {
        await using var h = await Harness.Start();
        // A currency record with id 2 and a selling rate of 30.
        Kayitlar(h, "doviz", new JArray { new JObject { ["id"] = 2, ["kod"] = "USD", ["mbsatis"] = 30.0 } });
        // The board's price, 10, is in the currency whose id a_afkurid gives, which is 2 here, the
        // record above.
        var tabs = YeniRecete(h, new JArray { new JObject { ["id"] = 11, ["kod"] = "TAHTA", ["adi"] = "Tahta", ["a_birim"] = "ADET", ["a_afiyat"] = 10.0, ["a_afkurid"] = 2 } });

        // 10 USD at 30; the second line's picker enters the first.
        await YeniSatir(tabs, "malzemeler", "TAHTA");
        // The second TAHTA line is opened only to enter the first one. Its own cost is not counted
        // yet.
        await YeniSatir(tabs, "malzemeler", "TAHTA");
        // 10 × 30 = 300.00. If the second line had been counted as well, the total would show
        // 600.00.
        tabs.WaitForAssertion(() => Assert.Equal("300.00", tabs.Find(".recete-malzeme-toplam").TextContent));
    }

    [Fact]
    public async Task J104_a_product_of_two_units_takes_the_recipe_cost_once_and_half_of_it_a_unit()
    {
        await using var h = await Harness.Start();
        var tabs = YeniRecete(h, new JArray
        {
            new JObject { ["id"] = 20, ["kod"] = "MASA", ["adi"] = "Masa", ["a_birim"] = "ADET" },
            new JObject { ["id"] = 11, ["kod"] = "TAHTA", ["adi"] = "Tahta", ["a_birim"] = "ADET", ["a_afiyat"] = 10.0 }
        });
        // The code has to be set for the later save to go through.
        await Yaz(tabs, () => Girdi(tabs, "kod"), "RCT-2");
        // One board line. Its quantity is left as the picker sets it, and the totals below take it
        // as 10.
        await YeniSatir(tabs, "malzemeler", "TAHTA");
        // Clicks the material grid's plus once more to enter the TAHTA line, the same way the next
        // line's picker does in other tests.
        await Tikla(tabs, () => tabs.FindAll("h5").First(b => b.TextContent.Trim() == "malzemeler").ParentElement!.QuerySelector("th i.fa-plus")!.ParentElement!);
        // Adds MASA as the product.
        await YeniSatir(tabs, "mamuller", "MASA");
        // The product takes 100% of the cost 10, over 2 units.
        await Yaz(tabs, () => Duzenlenen(tabs, "mamuller", "birimmiktar").QuerySelector("input")!, "2");
        // The unit cost input is read through its value attribute: 10 / 2 = 5.
        tabs.WaitForAssertion(() => Assert.Equal("5", Duzenlenen(tabs, "mamuller", "birimmaliyet").QuerySelector("input")!.GetAttribute("value")));
        // The product's amount stays 10.00, the full recipe cost, because it takes all of the cost
        // once.
        Assert.Equal("10.00", Duzenlenen(tabs, "mamuller", "tutar").TextContent.Trim());

        // Saves the recipe with both a material line and a product line.
        await Tikla(tabs, () => Buton(tabs, "fa-save"));
        tabs.WaitForAssertion(() => Assert.Single(h.Stored("recete")));
        // The stored product line keeps the unit cost, 5, in doviz_birim_fiyati.
        Assert.Equal(5.0, (double)h.Stored("recete").Single()["recete_mamul"]![0]!["doviz_birim_fiyati"]!);
    }

    [Fact]
    public async Task J104_a_route_chosen_on_a_new_recipe_brings_its_operations_and_is_stored_with_it()
    {
        await using var h = await Harness.Start();
        // Two routes, 5 and 4. The test picks route 4.
        Kayitlar(h, "rota", new JArray { new JObject { ["id"] = 5, ["aciklama"] = "Dolap rotasi" }, new JObject { ["id"] = 4, ["aciklama"] = "Masa rotasi" } });
        // Operation cards that give each route row its code and description.
        Kayitlar(h, "operasyon", new JArray
        {
            new JObject { ["id"] = 7, ["kod"] = "KES", ["aciklama"] = "Kesim" },
            new JObject { ["id"] = 8, ["kod"] = "BOY", ["aciklama"] = "Boya" }
        });
        // The route's operations, one row each; a row of another route stays out.
        Kayitlar(h, "rota-yonetimi", new JArray
        {
            new JObject { ["id"] = 1, ["rota_id"] = 4, ["rota_aciklama"] = "Masa rotasi", ["operasyon_id"] = 7, ["sira_no"] = 1 },
            new JObject { ["id"] = 2, ["rota_id"] = 4, ["rota_aciklama"] = "Masa rotasi", ["operasyon_id"] = 8, ["sira_no"] = 2 },
            new JObject { ["id"] = 3, ["rota_id"] = 5, ["rota_aciklama"] = "Dolap rotasi", ["operasyon_id"] = 8, ["sira_no"] = 1 }
        });
        // Only the product card is needed, since this recipe stores no material lines.
        var tabs = YeniRecete(h, new JArray { new JObject { ["id"] = 20, ["kod"] = "MASA", ["adi"] = "Masa", ["a_birim"] = "ADET" } });
        await Yaz(tabs, () => Girdi(tabs, "kod"), "RCT-4");

        // The route picker sits in the box labelled "rota" and opens through its "Liste" button.
        await Tikla(tabs, () => tabs.FindAll("label").First(l => l.TextContent.Trim() == "rota").ParentElement!.QuerySelector("button[title='Liste']")!);
        // The route's description is what the dropdown shows.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dropdown-item"), i => i.TextContent.Trim() == "Masa rotasi"));
        await Tikla(tabs, () => tabs.FindAll(".dropdown-item").First(i => i.TextContent.Trim() == "Masa rotasi"));

        // A function and not a value, so each call finds the operations box in the current render.
        var operasyonlar = () => tabs.FindAll("h5").First(b => b.TextContent.Trim() == "rotaoperasyonlari").ParentElement!;
        // Keeps only the two expected values among the box's inputs, because other inputs in the
        // grid would otherwise break the sequence comparison. The order must be KES then BOY,
        // following sira_no.
        tabs.WaitForAssertion(() => Assert.Equal(new[] { "KES - Kesim", "BOY - Boya" },
            operasyonlar().QuerySelectorAll("tbody input").Select(i => i.GetAttribute("value")).Where(v => v is "KES - Kesim" or "BOY - Boya")));
        // Nothing of route 5 shows in the box.
        Assert.DoesNotContain("Dolap rotasi", operasyonlar().TextContent);

        // A product line is needed before the save is accepted, as the two-material test shows.
        await YeniSatir(tabs, "mamuller", "MASA");
        await Tikla(tabs, () => Buton(tabs, "fa-save"));
        tabs.WaitForAssertion(() => Assert.Single(h.Stored("recete")));
        var recete = h.Stored("recete").Single();
        // The route is stored by its id, 4.
        Assert.Equal(4, (int)recete["rota_id"]!);
        // The operations are stored in route order, 7 then 8.
        Assert.Equal(new[] { 7, 8 }, ((JArray)recete["recete_operasyon"]!).Select(o => (int)o["operasyon_id"]!));
    }

    [Fact]
    public async Task J111_output_control_forms_list_and_a_delete_answered_no_keeps_the_form()
    {
        await using var h = await Harness.Start();
        // One output form of tur 1 that the list shows.
        Kayitlar(h, "uretimcikisform", new JArray
        {
            new JObject { ["id"] = 1, ["tur"] = 1, ["form_adi"] = "Sevk Kontrol", ["uretim_adi"] = "URT-1" }
        });
        // CikisSevkFormList is the list of output control forms.
        var tabs = Ac<CikisSevkFormList>(h);

        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Contains("Sevk Kontrol")));
        // Clicking the cell selects its row, which the delete button acts on.
        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Contains("Sevk Kontrol")).Click());

        // Asks for deletion, and the message box opens with its buttons.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-trash-alt").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        // Answering "Hayır" closes the box.
        await tabs.InvokeAsync(() => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Hayır")).Click());
        // The form is still stored. This is checked at once, with no wait.
        Assert.Contains(h.Stored("uretimcikisform"), f => (int)f["id"] == 1);

        // The same delete, asked a second time.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-trash-alt").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        // This time it is answered "Evet".
        await tabs.InvokeAsync(() => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Evet")).Click());
        // The delete runs after the click, so the test waits until id 1 is gone from the store.
        tabs.WaitForAssertion(() => Assert.DoesNotContain(h.Stored("uretimcikisform"), f => (int)f["id"] == 1));
    }

    [Fact]
    public async Task J111_a_shipment_control_form_from_its_definition_is_refused_without_a_work_order_and_stored_with_one()
    {
        await using var h = await Harness.Start();
        // The form definition, id 3 with tur 1, that the new form is made from.
        Kayitlar(h, "uretimcikisformtanimlari", new JArray { new JObject { ["id"] = 3, ["aciklama"] = "Sevk Kontrol", ["tur"] = 1 } });
        // The only work order, so the picker's first item is this one.
        Kayitlar(h, "uretimemri", new JArray { new JObject { ["id"] = 7, ["uretim_no"] = "URT-7", ["aciklama"] = "Dolap" } });
        // The program's layout registers the pickers' lists (the work order picker reads them).
        h.Login();
        h.Ctx.Render<Client.Shared.MainLayout>();
        var tabs = Ac<CikisSevkFormList>(h);
        // Waits for the plus button before clicking it, since the list's toolbar renders after the
        // page.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("button i.fa-plus")));

        // The plus opens a menu of form kinds and does not open a form directly.
        await Tikla(tabs, () => Buton(tabs, "fa-plus"));
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("li.dxbl-menu-item"), m => m.TextContent.Trim() == "cikiskontrolformgirisisevk"));
        // Picks the shipment kind of control form from that menu.
        await Tikla(tabs, () => tabs.FindAll("li.dxbl-menu-item").First(m => m.TextContent.Trim() == "cikiskontrolformgirisisevk"));
        // A tree of definitions appears, and Sevk Kontrol is chosen from it.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbl-treeview-item-text"), n => n.TextContent.Contains("Sevk Kontrol")));
        await Tikla(tabs, () => tabs.FindAll(".dxbl-treeview-item-text").First(n => n.TextContent.Contains("Sevk Kontrol")));
        // The popup's "sec" button confirms the chosen definition.
        await Tikla(tabs, () => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Contains("sec")));

        // The new form shows the definition's name in one of its inputs.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("input"), i => i.GetAttribute("value") == "Sevk Kontrol"));
        // The first save comes before any work order is picked.
        await Tikla(tabs, () => Buton(tabs, "fa-save"));
        // Refused with the work-order message key.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("uretimemriseciniz")));
        // Nothing stored after the refusal.
        Assert.Empty(h.Stored("uretimcikisform"));

        // Opens the work order picker in the box labelled "uretimemri".
        await Tikla(tabs, () => tabs.FindAll("label").First(l => l.TextContent.Trim() == "uretimemri").ParentElement!.QuerySelector("button[title='Liste']")!);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dropdown-item")));
        // The first dropdown item is the only seeded work order, URT-7.
        await Tikla(tabs, () => tabs.FindAll(".dropdown-item").First());
        await Tikla(tabs, () => Buton(tabs, "fa-save"));

        // The second save stores exactly one form.
        tabs.WaitForAssertion(() => Assert.Single(h.Stored("uretimcikisform")));
        var form = h.Stored("uretimcikisform").Single();
        // form_id is the definition's id, 3, and tur is copied from it.
        Assert.Equal(3, (int)form["form_id"]!);
        Assert.Equal(1, (int)form["tur"]!);
        // The work order is stored both by id, 7, and by number.
        Assert.Equal(7, (int)form["uretim_id"]!);
        Assert.Equal("URT-7", (string)form["uretim_adi"]!);
        // After the save the list shows the new form.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Contains("Sevk Kontrol")));
    }

    [Fact]
    public async Task J107_rule_groups_list_and_a_new_group_is_stored_with_its_rules_checked()
    {
        await using var h = await Harness.Start();
        // An existing group with no rules.
        Kayitlar(h, "operasyonkural", new JArray
        {
            new JObject { ["id"] = 1, ["kod"] = "GRP-1", ["aciklama"] = "Kesim sonrasi", ["kural_master_list"] = new JArray() }
        });
        // GrupTanimlari edits rule groups.
        var tabs = Ac<GrupTanimlari>(h);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Contains("GRP-1")));

        // The plus opens an empty group form, which brings up the link buttons.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("a.btn-light-primary")));
        // The group's code and description are typed into the inputs under those labels.
        await tabs.InvokeAsync(() => Girdi(tabs, "kod").Change("GRP-2"));
        await tabs.InvokeAsync(() => Girdi(tabs, "aciklama").Change("Boya oncesi"));

        // A rule without an operation is refused with its reason and not added to the group.
        await tabs.InvokeAsync(() => tabs.FindAll("a.btn-light-primary").First(a => a.TextContent.Contains("Yeni kural ekle")).Click());
        // Waits for the rule editor's kaydet button to appear.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("button"), b => b.TextContent.Contains("kaydet")));
        // Takes the last "kaydet" button, the rule editor's, which comes after the other buttons
        // in the document. The rule has no operation chosen.
        await tabs.InvokeAsync(() => tabs.FindAll("button").Last(b => b.TextContent.Contains("kaydet")).Click());
        // Refused with the operation message key.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("gecerlibiroperasyonseciniz")));

        // Saves the group itself through the toolbar's save icon.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());
        // Waits until the group with the new code is stored.
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("operasyonkural"), g => (string)g["kod"] == "GRP-2"));
        var yeni = h.Stored("operasyonkural").First(g => (string)g["kod"] == "GRP-2");
        Assert.Equal("Boya oncesi", (string)yeni["aciklama"]);
        // The refused rule never reached the group, so its rule list is empty.
        Assert.Empty((JArray)yeni["kural_master_list"]!);
    }

    [Fact]
    public async Task J109_form_definitions_list_and_a_new_form_is_stored()
    {
        await using var h = await Harness.Start();
        // One existing form definition.
        Kayitlar(h, "uretimformtanimlari", new JArray
        {
            new JObject { ["id"] = 1, ["adi"] = "Kalite", ["aciklama"] = "Kalite kontrol formu" }
        });
        // FormTanimlari uses the same #uretim_statu grid id as the status screen.
        var tabs = Ac<FormTanimlari>(h);
        // The existing definition is listed before anything is added.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("#uretim_statu td"), c => c.TextContent.Contains("Kalite kontrol formu")));

        // The plus opens a new edit row in the grid.
        await tabs.InvokeAsync(() => tabs.FindAll("#uretim_statu i.fa-plus").First().ParentElement!.Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("#uretim_statu i.fa-save")));
        // Inputs are filled by position: the first is adi and the second is aciklama.
        await tabs.InvokeAsync(() => tabs.FindAll("#uretim_statu tr.dxbl-grid-edit-row input")[0].Change("Paket"));
        await tabs.InvokeAsync(() => tabs.FindAll("#uretim_statu tr.dxbl-grid-edit-row input")[1].Change("Paketleme formu"));
        // Saves the edit row.
        await tabs.InvokeAsync(() => tabs.FindAll("#uretim_statu i.fa-save").First().ParentElement!.Click());

        // The definition is stored under its adi.
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("uretimformtanimlari"), f => (string)f["adi"] == "Paket"));
        // Its aciklama is the text typed into the second input.
        Assert.Equal("Paketleme formu", (string)h.Stored("uretimformtanimlari").First(f => (string)f["adi"] == "Paket")["aciklama"]);
        // The grid lists the new definition after the save.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("#uretim_statu td"), c => c.TextContent.Contains("Paketleme formu")));
    }

    [Fact]
    public async Task J114_production_parameters_open_from_the_menu_with_their_title()
    {
        await using var h = await Harness.Start();
        // Only opening is checked here, and no data is seeded.
        var tabs = Ac<UretimParametreler>(h);

        // The h3 title carries the key uretimparametreleri.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("h3"), b => b.TextContent.Contains("uretimparametreleri")));
    }

    [Fact]
    public async Task J112_costing_screens_open_from_their_menu_rows()
    {
        await using var h = await Harness.Start();
        // One stock card with a barcode and a group. The costing cards grid lists it.
        Kayitlar(h, "stok", new JArray { new JObject { ["id"] = 4, ["kod"] = "BOYA-01", ["adi"] = "Beyaz boya", ["a_barkod"] = "8690001", ["a_grup1"] = "Kimyasal" } });
        // MaliyetKartları is opened first, and the menu rows are checked on its own.
        var tabs = Ac<MaliyetKartları>(h);
        // Reads the stored menu rows, takes every SubMenus array (a null becomes empty), and keeps
        // the rows whose reflection_name holds ".Maliyetlendirme.".
        var satirlar = h.Stored("menu").SelectMany(m => m["SubMenus"] as JArray ?? new JArray()).Where(m => ((string)m["reflection_name"]!).Contains(".Maliyetlendirme."));
        // Each name must resolve to a type in the client assembly, and the list must be exactly
        // these two screens, cards then groups, in menu order.
        Assert.Equal(new[] { typeof(MaliyetKartları), typeof(MaliyetGrupları) }, satirlar.Select(m => typeof(LeftMenu).Assembly.GetType((string)m["reflection_name"]!)));

        // The card grid shows the stock's name and barcode as cells.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Beyaz boya"));
        Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "8690001");
        // The maliyetgruplari button opens a popup and does not switch the screen.
        await Tikla(tabs, () => tabs.FindAll("button").First(b => b.TextContent.Trim() == "maliyetgruplari"));
        // The popup's text includes the key durumu.
        tabs.WaitForAssertion(() => Assert.Contains("durumu", tabs.Find(".dxbl-popup").TextContent));

        // The groups screen, opened on its own, has a column header holding toplamtutar.
        var gruplar = h.Open<MaliyetGrupları>();
        gruplar.WaitForAssertion(() => Assert.Contains(gruplar.FindAll("th"), c => c.TextContent.Contains("toplamtutar")));
    }

    [Fact]
    public async Task J105_planning_calendar_shows_the_operations_and_stores_a_moved_one()
    {
        await using var h = await Harness.Start();
        // The 10th of the current month at 09:00, so the appointment falls inside the month the
        // calendar shows by default.
        var gun = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 10, 9, 0, 0);
        // The operations the calendar lists and moves (the stand-in keeps them under operasyon/timeline).
        Kayitlar(h, "operasyon_timeline", new JArray
        {
            new JObject
            {
                // Ids and the status are strings here. The duration sure is a TimeSpan tick count
                // written as a string, for two hours.
                ["id"] = "7", ["uretim_emri_id"] = "3", ["operasyon_id"] = "2", ["operasyon_aciklama"] = "Kesim",
                ["istasyon_id"] = 1, ["istasyon_aciklama"] = "Testere", ["baslama_tarihi"] = gun, ["bitis_tarihi"] = gun.AddHours(2),
                ["sure"] = TimeSpan.FromHours(2).Ticks.ToString(), ["durum"] = "1", ["rota"] = "4"
            }
        });
        // The calendar page is opened in the same way as the production screens.
        var tabs = Ac<Client.Pages.Takvim>(h);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbl-sc-apt"), a => a.TextContent.Contains("Kesim")));

        // Clicking the appointment opens its edit form.
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-sc-apt").First(a => a.TextContent.Contains("Kesim")).Click());
        // The edit form has two time inputs, start and end.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dxbl-sc-apt-form input[type=time]")));
        // Moves the start from 09:00 to 13:00.
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-sc-apt-form input[type=time]")[0].Change("13:00"));
        // Moves the end from 11:00 to 15:00.
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-sc-apt-form input[type=time]")[1].Change("15:00"));
        // The primary button applies the change to the appointment only.
        await tabs.InvokeAsync(() => tabs.Find(".dxbl-sc-apt-form button.btn-primary").Click());
        // The toolbar save writes the changed operations.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        // The toast's text confirms the update.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("Operasyonlar güncellendi.")));
        // The moved row is read from the "operasyon/timeline" table.
        var kayit = h.Stored("operasyon/timeline").Single();
        // 09:00 + 4 h = 13:00 on the same day.
        Assert.Equal(gun.AddHours(4), (DateTime)kayit["baslama_tarihi"]!);
        // 09:00 + 6 h = 15:00.
        Assert.Equal(gun.AddHours(6), (DateTime)kayit["bitis_tarihi"]!);
        // The work order link survives the move.
        Assert.Equal("3", (string)kayit["uretim_emri_id"]);
    }

    [Fact]
    public async Task J110_quality_form_from_its_template_is_refused_without_a_work_order_and_stored_with_one()
    {
        await using var h = await Harness.Start();
        // One template of tur 1 with a single field that has a default, RAL 9010.
        Kayitlar(h, "uretimprosesformtanimlari", new JArray
        {
            new JObject
            {
                ["id"] = 1, ["adi"] = "Boya Kontrol", ["tur"] = 1,
                ["alanlar"] = new JArray { new JObject { ["id"] = 1, ["master"] = 1, ["tur"] = 1, ["aciklama"] = "Renk tonu", ["varsaylan"] = "RAL 9010" } }
            }
        });
        // One quality form already exists for work order 7, so the list has a row.
        Kayitlar(h, "uretimprosesform", new JArray { new JObject { ["id"] = 1, ["form_id"] = 1, ["uretim_id"] = 7 } });
        // The work order's number and date feed the list's cells.
        Kayitlar(h, "uretimemri", new JArray { new JObject { ["id"] = 7, ["uretim_no"] = "URT-7", ["aciklama"] = "Dolap", ["tarih"] = new DateTime(2026, 3, 9) } });
        // The program's layout registers the pickers' lists (the work order picker reads them).
        h.Login();
        // Renders the main layout for the work order picker.
        h.Ctx.Render<Client.Shared.MainLayout>();
        // ProsesFormListesi lists quality forms.
        var tabs = Ac<ProsesFormListesi>(h);
        // The existing form's row shows the work order number.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Contains("URT-7")));
        // The same row shows the template's name.
        Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Contains("Boya Kontrol"));
        // The year of the work order's date shows in a cell, which places the date in the row.
        Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Contains("2026"));

        // The plus opens a tree of templates.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbl-treeview-item-text"), n => n.TextContent.Contains("Boya Kontrol")));
        // Boya Kontrol is chosen from the tree.
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-treeview-item-text").First(n => n.TextContent.Contains("Boya Kontrol")).Click());
        // The popup's "ekle" button makes a form from the template.
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Contains("ekle")).Click());

        // The form carries the template's fields with their defaults.
        tabs.WaitForAssertion(() => Assert.Equal("RAL 9010", Girdi(tabs, "Renk tonu").GetAttribute("value")));
        // Saves before any work order is picked.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());
        // Refused with the work-order message key.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("gecerlibiruretimemrigiriniz")));
        // Still the one seeded form.
        Assert.Single(h.Stored("uretimprosesform"));

        // Opens the work order picker and takes its first, and only, item.
        await tabs.InvokeAsync(() => tabs.FindAll("label").First(l => l.TextContent.Trim() == "uretimemri").ParentElement!.QuerySelector("button[title='Liste']")!.Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dropdown-item")));
        await tabs.InvokeAsync(() => tabs.FindAll(".dropdown-item").First().Click());
        // Replaces the field's default with RAL 7016.
        await tabs.InvokeAsync(() => Girdi(tabs, "Renk tonu").Change("RAL 7016"));
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());
        // Two forms are now stored: the seeded one and the new one.
        tabs.WaitForAssertion(() => Assert.Equal(2, h.Stored("uretimprosesform").Count));
        // The new form is taken as the last record stored.
        var form = h.Stored("uretimprosesform").Last();
        // The new form is linked to work order 7.
        Assert.Equal(7, (int)form["uretim_id"]!);
        // The field's value is stored in alan_list under deger.
        Assert.Equal("RAL 7016", (string)form["alan_list"]![0]!["deger"]!);
    }

    [Fact]
    public async Task J110_a_date_field_left_as_shown_is_stored_with_the_date_it_shows()
    {
        await using var h = await Harness.Start();
        Kayitlar(h, "uretimprosesformtanimlari", new JArray
        {
            new JObject
            {
                // A template whose only field has tur 5 and no default. This test checks that it
                // saves as a date.
                ["id"] = 1, ["adi"] = "Boya Kontrol", ["tur"] = 1,
                ["alanlar"] = new JArray { new JObject { ["id"] = 1, ["master"] = 1, ["tur"] = 5, ["aciklama"] = "Kontrol tarihi" } }
            }
        });
        // The work order that the picker will offer.
        Kayitlar(h, "uretimemri", new JArray { new JObject { ["id"] = 7, ["uretim_no"] = "URT-7", ["aciklama"] = "Dolap" } });
        h.Login();
        // Renders the main layout for the work order picker.
        h.Ctx.Render<Client.Shared.MainLayout>();
        var tabs = Ac<ProsesFormListesi>(h);
        // Waits for the plus button before clicking it.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("button i.fa-plus")));

        // The plus opens the tree of templates.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbl-treeview-item-text"), n => n.TextContent.Contains("Boya Kontrol")));
        // Chooses the template from the tree.
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-treeview-item-text").First(n => n.TextContent.Contains("Boya Kontrol")).Click());
        // The popup's "ekle" button makes a form from the template.
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Contains("ekle")).Click());
        // The date field's label has rendered, so the form is ready.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "Kontrol tarihi"));

        // Picks the work order first, because a save without one is refused.
        await tabs.InvokeAsync(() => tabs.FindAll("label").First(l => l.TextContent.Trim() == "uretimemri").ParentElement!.QuerySelector("button[title='Liste']")!.Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dropdown-item")));
        await tabs.InvokeAsync(() => tabs.FindAll(".dropdown-item").First().Click());
        // Saves without touching the date field.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        // Exactly one form stored, since none was seeded here.
        tabs.WaitForAssertion(() => Assert.Single(h.Stored("uretimprosesform")));
        // The untouched field is stored as today's date in yyyy-MM-dd form, the date the field
        // shows.
        Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), (string)h.Stored("uretimprosesform").Single()["alan_list"]![0]!["deger"]!);
    }

    [Fact]
    public async Task J103_a_work_order_for_a_recipe_is_saved_with_its_materials_and_shown_on_the_board()
    {
        await using var h = await Harness.Start();
        Kayitlar(h, "recete", new JArray
        {
            new JObject
            {
                // A recipe making one MASA from 4 boards at 10 and 16 screws at 0.5.
                ["id"] = 1, ["kod"] = "RCT-1", ["aciklama1"] = "Masa",
                ["recete_mamul"] = new JArray { new JObject { ["sira_no"] = 1, ["stok_id"] = 20, ["stok_kod"] = "MASA", ["stok_adi"] = "Masa", ["stok_birim_miktari"] = 1, ["stok_birim_carpani"] = 1, ["miktar"] = 1 } },
                ["recete_detay"] = new JArray
                {
                    new JObject { ["sira_no"] = 1, ["stok_id"] = 11, ["stok_kod"] = "TAHTA", ["stok_adi"] = "Tahta", ["stok_birim_miktari"] = 4, ["miktar"] = 4, ["birim_maliyet"] = 10 },
                    new JObject { ["sira_no"] = 2, ["stok_id"] = 12, ["stok_kod"] = "VIDA", ["stok_adi"] = "Vida", ["stok_birim_miktari"] = 16, ["miktar"] = 16, ["birim_maliyet"] = 0.5 }
                }
            }
        });
        // IsEmriYonetim is the work order board. Its plus opens a new work order form.
        var tabs = Ac<IsEmriYonetim>(h);
        await tabs.InvokeAsync(() => Buton(tabs, "fa-plus").Click());
        // The form's recipe box has rendered.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "recete"));

        // Picks RCT-1 through the list page, which fills the material grid from the recipe.
        Sec(tabs, "recete", "RCT-1");
        // VIDA in the grid shows the recipe's materials have loaded.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Contains("VIDA")));
        // The description typed here is how the board row is found again later.
        await tabs.InvokeAsync(() => tabs.FindAll("label").First(l => l.TextContent.Trim() == "aciklama").ParentElement!.QuerySelector("input")!.Change("Masa siparisi"));
        // Saves the new work order.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        tabs.WaitForAssertion(() => Assert.Single(h.Stored("uretimemri")));
        var emir = h.Stored("uretimemri").Single();
        // The stored order refers to the recipe by id.
        Assert.Equal(1, (int)emir["recete_id"]!);
        // Its materials are the recipe's, in recipe order.
        Assert.Equal(new[] { "TAHTA", "VIDA" }, ((JArray)emir["uretimemri_detay"]!).Select(d => (string)d["stok_kod"]!));

        // A second Ac gives a fresh board that reads the store again, showing the saved order
        // among its rows.
        var pano = Ac<IsEmriYonetim>(h);
        pano.WaitForAssertion(() => Assert.Contains(pano.FindAll("td"), c => c.TextContent.Contains("Masa siparisi")));
    }

    [Fact]
    public async Task J103_a_material_deleted_after_the_work_order_is_saved_leaves_the_grid_and_the_next_save()
    {
        await using var h = await Harness.Start();
        // Starts from a saved work order with TABLA and VIDA lines.
        var tabs = await MasaIsEmriKaydedilir(h);

        // The trash icon in the last row that holds VIDA removes that line from the grid.
        await Tikla(tabs, () => tabs.FindAll("tr").Last(r => r.TextContent.Contains("VIDA")).QuerySelector("i.fa-trash-alt")!.ParentElement!);
        // The VIDA line is gone from the grid.
        tabs.WaitForAssertion(() => Assert.DoesNotContain(tabs.FindAll("td"), c => c.TextContent.Contains("VIDA")));
        // Saves the order again.
        await Tikla(tabs, () => Buton(tabs, "fa-save"));
        // The second save stores only TABLA, so the deleted line is not written back.
        tabs.WaitForAssertion(() => Assert.Equal(new[] { "TABLA" }, ((JArray)h.Stored("uretimemri").Single()["uretimemri_detay"]!).Select(d => (string)d["stok_kod"]!)));
    }

    /// <summary>The table card and its materials' cards, the table's recipe (four boards at 10, sixteen screws at 0.5), a finished work order of three tables made today and a waiting one of five.</summary>
    private static void MasaUretimi(Harness h)
    {
        // MASA has a_tur "2", and only the materials have prices.
        Kayitlar(h, "stok", new JArray
        {
            new JObject { ["id"] = 20, ["kod"] = "MASA", ["adi"] = "Masa", ["a_birim"] = "ADET", ["a_tur"] = "2" },
            new JObject { ["id"] = 11, ["kod"] = "TAHTA", ["adi"] = "Tahta", ["a_birim"] = "ADET", ["a_afiyat"] = 10 },
            new JObject { ["id"] = 12, ["kod"] = "VIDA", ["adi"] = "Vida", ["a_birim"] = "ADET", ["a_afiyat"] = 0.5 }
        });
        // Material lines for a given number of tables: 4 boards and 16 screws per table, at 10 and
        // 0.5. For 3 tables that is 12 boards and 48 screws.
        JArray Malzemeler(int adet) => new()
        {
            new JObject { ["sira_no"] = 1, ["stok_id"] = 11, ["stok_kod"] = "TAHTA", ["stok_adi"] = "Tahta", ["miktar"] = 4 * adet, ["birim_maliyet"] = 10 },
            new JObject { ["sira_no"] = 2, ["stok_id"] = 12, ["stok_kod"] = "VIDA", ["stok_adi"] = "Vida", ["miktar"] = 16 * adet, ["birim_maliyet"] = 0.5 }
        };
        // One product line of MASA for the given count.
        JArray Mamul(int adet) => new() { new JObject { ["sira_no"] = 1, ["stok_id"] = 20, ["stok_kod"] = "MASA", ["stok_adi"] = "Masa", ["miktar"] = adet } };
        // The recipe is for one table.
        Kayitlar(h, "recete", new JArray { new JObject { ["id"] = 1, ["kod"] = "RCT-1", ["aciklama1"] = "Masa", ["recete_mamul"] = Mamul(1), ["recete_detay"] = Malzemeler(1) } });
        // UE-7 makes 3 tables with plan_durumu 2 and ambar_id 1. UE-8 makes 5 with plan_durumu 1.
        // Both are dated today at midnight.
        Kayitlar(h, "uretimemri", new JArray { new JObject
        {
            ["id"] = 1, ["uretim_no"] = "UE-7", ["aciklama"] = "Masa siparisi", ["tarih"] = DateTime.Today.ToString("yyyy-MM-ddT00:00:00"), ["recete_id"] = 1, ["plan_durumu"] = 2, ["ambar_id"] = 1, ["sube_id"] = 1,
            ["uretimemri_mamul"] = Mamul(3), ["uretimemri_detay"] = Malzemeler(3)
        }, new JObject
        {
            // Still waiting: the product status report (finished ones by default) leaves it out.
            ["id"] = 2, ["uretim_no"] = "UE-8", ["aciklama"] = "Bekleyen masalar", ["tarih"] = DateTime.Today.ToString("yyyy-MM-ddT00:00:00"), ["recete_id"] = 1, ["plan_durumu"] = 1, ["sube_id"] = 1,
            ["uretimemri_mamul"] = Mamul(5), ["uretimemri_detay"] = Malzemeler(5)
        } });
    }

    [Fact]
    public async Task J103_work_order_slip_prints_from_the_board_with_its_products_and_materials()
    {
        await using var h = await Harness.Start();
        MasaUretimi(h);
        // A default report record with id 30, whose file is a minimal report definition named
        // Üretim Fişi.
        Kayitlar(h, "rapor", new JArray { new JObject { ["id"] = 1, ["adi"] = "Üretim Fişi", ["rapor_id"] = 30, ["default_rapor"] = true, ["dosya"] = "<XtraReport Name=\"UretimFisi\" DisplayName=\"Üretim Fişi\" />" } });
        // The viewer writes its output under wwwroot, so it is pointed at the harness's data
        // folder. The value is static and stays set after this test.
        ProjectPathManager.WWWROOT_PATH = Path.Combine(h.DataFolder, "wwwroot");
        // Opens the work order board.
        var tabs = Ac<IsEmriYonetim>(h);

        // The row menu's yazdir item is chosen on UE-7's row.
        await SatirMenusu(tabs, "Masa siparisi", "yazdir");
        // The report's name is matched on a leaf element, with no children, inside the popup, so
        // wrapper elements whose text also matches are skipped.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbl-popup *"), e => e.TextContent.Trim() == "Üretim Fişi" && e.Children.Length == 0));
        await Tikla(tabs, () => tabs.FindAll(".dxbl-popup *").Last(e => e.TextContent.Trim() == "Üretim Fişi" && e.Children.Length == 0));
        // The popup's Seç button prints the chosen report.
        await Tikla(tabs, () => tabs.FindAll(".dxbl-popup button").First(b => b.TextContent.Contains("Seç")));

        // The print ends in one JS "open" call. Up to five seconds are allowed for the viewer to
        // write the file.
        tabs.WaitForAssertion(() => Assert.Single(h.Ctx.JSInterop.Invocations["open"]), TimeSpan.FromSeconds(5));
        // The open call's first argument is a site path. Its leading slash is trimmed, because
        // Path.Combine would drop the wwwroot part for a rooted second path.
        var satirlar = File.ReadAllLines(Path.Combine(ProjectPathManager.WWWROOT_PATH, ((string)h.Ctx.JSInterop.Invocations["open"].Single().Arguments[0]!).TrimStart('/')));
        // One line carries the work order number and its recipe code.
        Assert.Contains(satirlar, l => l.Contains("UE-7") && l.Contains("RCT-1"));
        // A line with TAHTA and 12, the 4 × 3 boards of UE-7.
        Assert.Contains(satirlar, l => l.Contains("TAHTA") && l.Contains("12"));
    }

    [Theory]
    [InlineData(typeof(MamulDurumRaporu), 78, "144")]
    [InlineData(typeof(ReceteMaliyetRaporu), 77, "48")]
    public async Task J113_production_report_shows_the_products_cost_from_the_work_orders_and_recipes(Type rapor, int raporId, string tutar)
    {
        await using var h = await Harness.Start();
        MasaUretimi(h);
        // The report record carries the id the theory passes in, so each screen finds its own
        // default report.
        Kayitlar(h, "rapor", new JArray { new JObject { ["id"] = 1, ["adi"] = "Üretim", ["rapor_id"] = raporId, ["default_rapor"] = true, ["dosya"] = "<XtraReport Name=\"Uretim\" DisplayName=\"Üretim\" />" } });
        // The viewer writes its output under wwwroot, so it is pointed at the data folder.
        ProjectPathManager.WWWROOT_PATH = Path.Combine(h.DataFolder, "wwwroot");
        // Ac is generic but the screen type arrives at runtime from InlineData, so the method is
        // found by name with NonPublic and Static (Ac is private static), closed over the type and
        // invoked with the harness.
        var tabs = (IRenderedComponent<TabPageLayout>)typeof(ProductionTests).GetMethod(nameof(Ac), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)!
            .MakeGenericMethod(rapor).Invoke(null, new object[] { h })!;
        // Waits for the print button before clicking it.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("button i.fa-print")));

        // Printing writes the report and opens it.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-print").Click());

        // The viewer writes the report as a PDF and opens it in a new browser tab: the table with its cost.
        tabs.WaitForAssertion(() => Assert.Single(h.Ctx.JSInterop.Invocations["open"]), TimeSpan.FromSeconds(5));
        // The path of the written file is the first argument of the open call.
        var pdf = (string)h.Ctx.JSInterop.Invocations["open"].Single().Arguments[0]!;
        // For MamulDurumRaporu the amount is 144 = 3 tables × 48, from the finished UE-7 alone.
        // For ReceteMaliyetRaporu it is 48 = 4 × 10 + 16 × 0.5, one recipe's cost.
        Assert.Contains(File.ReadAllLines(Path.Combine(ProjectPathManager.WWWROOT_PATH, pdf.TrimStart('/'))), l => l.Contains("MASA") && l.Contains(tutar));
    }

    /// <summary>A work order saved for the table's recipe (top and screws), whose top is made by a recipe of its own; the order stays open on its product tree.</summary>
    private static async Task<IRenderedComponent<TabPageLayout>> MasaIsEmriKaydedilir(Harness h)
    {
        // RCT-1 uses TABLA (id 30) and screws. RCT-2 makes TABLA from 4 boards, so TABLA is a
        // semi-finished product inside the table's recipe.
        Kayitlar(h, "recete", new JArray
        {
            new JObject
            {
                ["id"] = 1, ["kod"] = "RCT-1", ["aciklama1"] = "Masa",
                ["recete_mamul"] = new JArray { new JObject { ["sira_no"] = 1, ["stok_id"] = 20, ["stok_kod"] = "MASA", ["stok_adi"] = "Masa", ["stok_birim_miktari"] = 1, ["stok_birim_carpani"] = 1, ["miktar"] = 1 } },
                ["recete_detay"] = new JArray
                {
                    new JObject { ["sira_no"] = 1, ["stok_id"] = 30, ["stok_kod"] = "TABLA", ["stok_adi"] = "Tabla", ["stok_birim_miktari"] = 1, ["miktar"] = 1, ["birim_maliyet"] = 40 },
                    new JObject { ["sira_no"] = 2, ["stok_id"] = 12, ["stok_kod"] = "VIDA", ["stok_adi"] = "Vida", ["stok_birim_miktari"] = 16, ["miktar"] = 16, ["birim_maliyet"] = 0.5 }
                }
            },
            new JObject
            {
                ["id"] = 2, ["kod"] = "RCT-2", ["aciklama1"] = "Tabla",
                ["recete_mamul"] = new JArray { new JObject { ["sira_no"] = 1, ["stok_id"] = 30, ["stok_kod"] = "TABLA", ["stok_adi"] = "Tabla", ["miktar"] = 1 } },
                ["recete_detay"] = new JArray { new JObject { ["sira_no"] = 1, ["stok_id"] = 11, ["stok_kod"] = "TAHTA", ["stok_adi"] = "Tahta", ["miktar"] = 4, ["birim_maliyet"] = 10 } }
            }
        });
        // Opens the board and then a new work order form through its plus.
        var tabs = Ac<IsEmriYonetim>(h);
        await Tikla(tabs, () => Buton(tabs, "fa-plus"));
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "recete"));
        // Picks RCT-1, which loads its materials into the grid.
        Sec(tabs, "recete", "RCT-1");
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Contains("VIDA")));
        // Saves the new work order.
        await Tikla(tabs, () => Buton(tabs, "fa-save"));
        // After the save the tree list shows RCT-2 on TABLA's row. Returning only then hands
        // callers an order that is saved and showing its tree.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbl-treelist td"), c => c.TextContent.Trim() == "RCT-2"));
        return tabs;
    }

    /// <summary>A customer, the table card (MASA, id 20), its recipe (RCT-1: four boards, sixteen screws for one table) and an order of three tables.</summary>
    private static void MasaSiparisi(Harness h)
    {
        // One customer that the order refers to by a_cari_id.
        Kayitlar(h, "cari", new JArray { new JObject { ["id"] = 1, ["kod"] = "C001", ["adi"] = "Kaya İnşaat" } });
        // Only the product card is seeded, so the recipe's materials have no cards here.
        Kayitlar(h, "stok", new JArray { new JObject { ["id"] = 20, ["kod"] = "MASA", ["adi"] = "Masa", ["a_birim"] = "ADET" } });
        // The recipe has no costs. Only its quantities, 4 and 16 per table, matter for the work
        // order made from the order.
        Kayitlar(h, "recete", new JArray
        {
            new JObject
            {
                ["id"] = 1, ["kod"] = "RCT-1", ["aciklama1"] = "Masa reçetesi",
                ["recete_mamul"] = new JArray { new JObject { ["sira_no"] = 1, ["stok_id"] = 20, ["stok_kod"] = "MASA", ["stok_adi"] = "Masa", ["miktar"] = 1 } },
                ["recete_detay"] = new JArray
                {
                    new JObject { ["sira_no"] = 1, ["stok_id"] = 11, ["stok_kod"] = "TAHTA", ["stok_adi"] = "Tahta", ["miktar"] = 4 },
                    new JObject { ["sira_no"] = 2, ["stok_id"] = 12, ["stok_kod"] = "VIDA", ["stok_adi"] = "Vida", ["miktar"] = 16 }
                }
            }
        });
        // Order id 5 with one line of 3 MASA, matched to RCT-1 through stock id 20.
        Kayitlar(h, "siparis", new JArray
        {
            new JObject
            {
                ["a_id"] = 5, ["a_tur"] = 1, ["a_bno"] = "SIP000005", ["a_kod"] = "000005", ["a_cari_id"] = 1,
                ["satirlar"] = new JArray { new JObject { ["StokId"] = 20, ["Skod"] = "MASA", ["StokAdi"] = "Masa", ["Mik"] = 3, ["Birim"] = "ADET" } }
            }
        });
    }

    [Fact]
    public async Task J106_order_management_lists_the_order_lines_with_their_recipe_and_its_link_opens_a_new_work_order()
    {
        await using var h = await Harness.Start();
        MasaSiparisi(h);
        // Two tables are in a warehouse already.
        Kayitlar(h, "stokislem", new JArray { new JObject { ["id"] = 1, ["tur"] = 6, ["depo_id"] = 1, ["detaylar"] = new JArray { new JObject { ["stok_id"] = 20, ["miktar"] = 2 } } } });
        // SiparisYonetim is the order management screen.
        var tabs = Ac<Client.Pages.Siparis.SiparisYonetim>(h);

        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "SIP000005"));
        // The cells of the order's row, trimmed, in column order.
        var hucreler = tabs.FindAll("tr").First(r => r.TextContent.Contains("SIP000005")).QuerySelectorAll("td").Select(c => c.TextContent.Trim()).ToList();
        // The header texts are read in the same order, so a column is found by its title.
        var basliklar = tabs.FindAll("th").Select(c => c.TextContent.Trim()).ToList();
        // Pairs a header with the cell at the same position in the row.
        string Hucre(string baslik) => hucreler[basliklar.IndexOf(baslik)];
        Assert.Equal("Kaya İnşaat", Hucre("Cari Hesap"));
        Assert.Equal("RCT-1", Hucre("Reçete Kodu"));
        Assert.Equal("MASA", Hucre("Mamul Kodu"));
        Assert.Equal("3", Hucre("Sipariş Miktarı"));
        // The warehouse total shows the 2 seeded in stock.
        Assert.Equal("2", Hucre("Ambar Toplamı"));
        // The quantity to produce stays 3, the ordered amount, and is not lowered by the 2 in
        // stock.
        Assert.Equal("3", Hucre("Üretilecek Miktar"));

        // The link is found by its text, and its href is navigated to directly instead of being
        // clicked.
        var baglanti = tabs.FindAll("a").First(a => a.TextContent.Contains("Üretim Emirleri Oluştur"));
        var adres = h.Get<Microsoft.AspNetCore.Components.NavigationManager>();
        // Keeps the address from before the navigation, to compare it after.
        var once = adres.Uri;
        // Navigation runs on the dispatcher, like the clicks.
        await tabs.InvokeAsync(() => adres.NavigateTo(baglanti.GetAttribute("href")!));

        // The navigation opens a new work order form, shown by its recipe box.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "recete"));
        // The address is unchanged after the navigation.
        Assert.Equal(once, adres.Uri);
    }

    [Fact]
    public async Task J106_a_work_order_is_made_from_the_order_chosen_on_the_board_and_the_order_shows_it_produced()
    {
        await using var h = await Harness.Start();
        MasaSiparisi(h);
        var tabs = Ac<IsEmriYonetim>(h);
        // Waits for the sliders button, which opens the menu that makes a work order from an
        // order.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("button i.fa-sliders")));

        // The whole path from the menu to the confirmation box, used once for each answer.
        async Task SiparisSec()
        {
            await Tikla(tabs, () => Buton(tabs, "fa-sliders"));
            tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("li.dxbl-menu-item"), m => m.TextContent.Trim() == "siparistenuretimolustur"));
            await Tikla(tabs, () => tabs.FindAll("li.dxbl-menu-item").First(m => m.TextContent.Trim() == "siparistenuretimolustur"));
            // The popup's grid loads its orders off the renderer, which takes a while on a first run.
            tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".tab-page-popup td"), c => c.TextContent.Trim() == "Kaya İnşaat"), TimeSpan.FromSeconds(30));
            // Clicking the customer's cell selects the order row.
            await Tikla(tabs, () => tabs.FindAll(".tab-page-popup td").First(c => c.TextContent.Trim() == "Kaya İnşaat"));
            tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".tab-page-popup button i.fa-check-double")));
            // The double-check button confirms the chosen order.
            await Tikla(tabs, () => tabs.FindAll(".tab-page-popup button i.fa-check-double").First().ParentElement!);
            // The popup closes before the confirmation box opens.
            tabs.WaitForAssertion(() => Assert.Empty(tabs.FindAll(".tab-page-popup")));
            // Waits for the confirmation box's buttons.
            tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        }

        await SiparisSec();
        // Answering Hayır makes nothing.
        await Tikla(tabs, () => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Hayır")));
        // Checked right after the answer, with no wait.
        Assert.Empty(h.Stored("uretimemri"));

        await SiparisSec();
        // The same choice, now answered Evet.
        await Tikla(tabs, () => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Evet")));

        tabs.WaitForAssertion(() => Assert.Single(h.Stored("uretimemri")));
        var emir = h.Stored("uretimemri").Single();
        // The work order keeps the order's number.
        Assert.Equal("SIP000005", (string)emir["siparis_no"]!);
        // The work order uses the line's recipe.
        Assert.Equal(1, (int)emir["recete_id"]!);
        // Materials scaled to the ordered 3 tables: 4 × 3 = 12 boards and 16 × 3 = 48 screws.
        Assert.Equal(new[] { 12.0, 48.0 }, ((JArray)emir["uretimemri_detay"]!).Select(d => (double)d["miktar"]!));
        // The board shows a cell with the order number followed by the product name.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Contains("SIP000005 Masa")));

        // The order screen, opened afresh, reads the new work order.
        var yonetim = Ac<Client.Pages.Siparis.SiparisYonetim>(h);
        yonetim.WaitForAssertion(() => Assert.Contains(yonetim.FindAll("td"), c => c.TextContent.Trim() == "SIP000005"));
        var hucreler = yonetim.FindAll("tr").First(r => r.TextContent.Contains("SIP000005")).QuerySelectorAll("td").Select(c => c.TextContent.Trim()).ToList();
        var basliklar = yonetim.FindAll("th").Select(c => c.TextContent.Trim()).ToList();
        // The produced quantity is the work order's 3.
        Assert.Equal("3", hucreler[basliklar.IndexOf("Üretilen Miktar")]);
        // Nothing is left to produce: 3 ordered − 3 produced = 0.
        Assert.Equal("0", hucreler[basliklar.IndexOf("Üretilecek Miktar")]);
    }

    [Fact]
    public async Task J103_an_order_without_materials_is_refused_and_a_delete_answered_no_keeps_the_order()
    {
        await using var h = await Harness.Start();
        // A work order with no material lines.
        Kayitlar(h, "uretimemri", new JArray { new JObject { ["id"] = 5, ["uretim_no"] = "URT-5", ["aciklama"] = "Dolap" } });
        // IsEmriKayit is opened directly, without the board.
        var tabs = Ac<IsEmriKayit>(h);
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("button i.fa-save")));

        // Saves at once, with no rows in the grid.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());
        // Refused with the key about entering rows first.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("uretimemricerissesatrgirmedenkayitislemiyapamazsiniz")));
        // The seeded order is still the only one stored.
        Assert.Single(h.Stored("uretimemri"));

        // The board is opened to delete the order from there.
        var pano = Ac<IsEmriYonetim>(h);
        pano.WaitForAssertion(() => Assert.Contains(pano.FindAll("td"), c => c.TextContent.Contains("Dolap")));
        // Selects the order's row.
        await pano.InvokeAsync(() => pano.FindAll("td").First(c => c.TextContent.Contains("Dolap")).Click());
        // Asks to delete the selected order.
        await pano.InvokeAsync(() => Buton(pano, "fa-trash-alt").Click());
        pano.WaitForAssertion(() => Assert.NotEmpty(pano.FindAll(".quavinex-messagebox button")));
        // Answering Hayır keeps it.
        await pano.InvokeAsync(() => pano.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Hayır")).Click());
        // Checked at once, with no wait.
        Assert.Single(h.Stored("uretimemri"));

        // The same delete, asked a second time.
        await pano.InvokeAsync(() => Buton(pano, "fa-trash-alt").Click());
        pano.WaitForAssertion(() => Assert.NotEmpty(pano.FindAll(".quavinex-messagebox button")));
        // This time it is answered Evet.
        await pano.InvokeAsync(() => pano.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Evet")).Click());
        // The store ends up empty.
        pano.WaitForAssertion(() => Assert.Empty(h.Stored("uretimemri")));
        // The board drops the row as well.
        pano.WaitForAssertion(() => Assert.DoesNotContain(pano.FindAll("td"), c => c.TextContent.Contains("Dolap")));
    }

    [Fact]
    public async Task J103_a_row_menu_delete_on_a_row_outside_the_selection_deletes_the_clicked_order_only()
    {
        await using var h = await Harness.Start();
        Kayitlar(h, "uretimemri", new JArray
        {
            new JObject { ["id"] = 5, ["uretim_no"] = "URT-5", ["aciklama"] = "Dolap" },
            new JObject { ["id"] = 6, ["uretim_no"] = "URT-6", ["aciklama"] = "Sandalye" }
        });
        var tabs = Ac<IsEmriYonetim>(h);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Contains("Dolap")));
        // Dolap's row is selected before the menu opens on another row.
        await Tikla(tabs, () => tabs.FindAll("td").First(c => c.TextContent.Contains("Dolap")));

        // The row menu's sil is chosen on Sandalye, the unselected row.
        await SatirMenusu(tabs, "Sandalye", "sil");
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        // Confirms the deletion.
        await Tikla(tabs, () => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Evet")));

        // Only id 5, the selected Dolap, remains, so the delete acted on the clicked row and not
        // on the selection.
        tabs.WaitForAssertion(() => Assert.Equal(new[] { 5 }, h.Stored("uretimemri").Select(e => (int)e["id"]!)));
    }

    [Fact]
    public async Task J103_a_work_order_copied_from_the_board_is_stored_under_a_new_number_with_its_materials()
    {
        await using var h = await Harness.Start();
        Kayitlar(h, "uretimemri", new JArray
        {
            new JObject
            {
                // An order with one material line, to check that copies carry materials.
                ["id"] = 5, ["uretim_no"] = "URT-5", ["aciklama"] = "Dolap", ["recete_id"] = 1,
                ["uretimemri_detay"] = new JArray { new JObject { ["stok_id"] = 11, ["stok_kod"] = "TAHTA", ["stok_adi"] = "Tahta", ["miktar"] = 4 } }
            }
        });
        var tabs = Ac<IsEmriYonetim>(h);
        // The row menu's kopyala opens the order in the form.
        await SatirMenusu(tabs, "Dolap", "kopyala");
        // The form shows the original number, URT-5, before copying.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("input"), i => i.GetAttribute("value") == "URT-5"));

        // The copy button on the form stores the copy.
        await Tikla(tabs, () => Buton(tabs, "fa-copy"));

        // Two orders are stored: the original and the copy.
        tabs.WaitForAssertion(() => Assert.Equal(2, h.Stored("uretimemri").Count));
        // The copy is the one whose id is not 5.
        var kopya = h.Stored("uretimemri").Single(e => (int)e["id"]! != 5);
        // The copy's number differs from URT-5.
        Assert.NotEqual("URT-5", (string)kopya["uretim_no"]!);
        // The description is copied unchanged.
        Assert.Equal("Dolap", (string)kopya["aciklama"]!);
        // The materials are copied with the order.
        Assert.Equal("TAHTA", (string)kopya["uretimemri_detay"]![0]!["stok_kod"]!);
        // The form then shows a work order form with its recipe box.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("label"), l => l.TextContent.Trim() == "recete"));
    }

    [Fact]
    public async Task J103_documents_of_a_work_order_list_its_uploads_and_a_new_upload_is_stored_for_it()
    {
        await using var h = await Harness.Start();
        Kayitlar(h, "uretimemri", new JArray { new JObject { ["id"] = 5, ["uretim_no"] = "URT-5", ["aciklama"] = "Dolap" } });
        // Two documents: one for work order 5 and one for work order 6.
        Kayitlar(h, "uretimemri_resim", new JArray
        {
            new JObject { ["id"] = 1, ["uretimid"] = 5, ["sira"] = 1, ["aciklama"] = "Teknik çizim", ["extension"] = ".pdf", ["url"] = "/belgeler/cizim.pdf" },
            new JObject { ["id"] = 2, ["uretimid"] = 6, ["sira"] = 1, ["aciklama"] = "Başka emir", ["extension"] = ".pdf", ["url"] = "/belgeler/baska.pdf" }
        });
        var tabs = Ac<IsEmriYonetim>(h);
        // The row menu opens Dolap's documents.
        await SatirMenusu(tabs, "Dolap", "dokumanlarigoruntule");

        // The list shows only the documents of work order 5.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Teknik çizim"));
        // The document of work order 6 is left out.
        Assert.DoesNotContain(tabs.FindAll("td"), c => c.TextContent.Trim() == "Başka emir");

        // Uploads a small text file named plan.png through the screen's file input.
        tabs.FindComponent<Microsoft.AspNetCore.Components.Forms.InputFile>().UploadFiles(InputFileContent.CreateFromText("plan", "plan.png"));

        // Three document records are expected after the upload: the two seeded and the new one.
        tabs.WaitForAssertion(() => Assert.Equal(3, h.Stored("uretimemri/resim").Count));
        // The new record is told apart by its .png extension.
        var yeni = h.Stored("uretimemri/resim").Single(d => (string)d["extension"] == ".png");
        // The new document is stored for work order 5.
        Assert.Equal(5, (int)yeni["uretimid"]!);
        // Its sira follows the order's highest one, 1, so it becomes 2.
        Assert.Equal(2, (int)yeni["sira"]!);
    }

    [Fact]
    public async Task J103_a_document_over_10_mb_is_refused_with_an_error_and_not_stored()
    {
        await using var h = await Harness.Start();
        // One work order with no documents.
        Kayitlar(h, "uretimemri", new JArray { new JObject { ["id"] = 5, ["uretim_no"] = "URT-5", ["aciklama"] = "Dolap" } });
        var tabs = Ac<IsEmriYonetim>(h);
        // The row menu opens Dolap's documents.
        await SatirMenusu(tabs, "Dolap", "dokumanlarigoruntule");
        // Waits until the file input has rendered.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindComponents<Microsoft.AspNetCore.Components.Forms.InputFile>()));

        // 11 × 1024 × 1024 = 11,534,336 zero bytes, above 10 MB.
        tabs.FindComponent<Microsoft.AspNetCore.Components.Forms.InputFile>().UploadFiles(InputFileContent.CreateFromBinary(new byte[11 * 1024 * 1024], "plan.png"));

        // Refused with the general error key.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("birhataolustu")));
        // No document record is stored.
        Assert.Empty(h.Stored("uretimemri/resim"));
    }

    [Fact]
    public async Task J103_a_saved_work_order_shows_its_product_tree_and_a_chosen_semi_finished_product_gets_its_own_work_order()
    {
        await using var h = await Harness.Start();
        // Starts from the saved table order, which shows its product tree.
        var tabs = await MasaIsEmriKaydedilir(h);
        // VIDA has no recipe, so it is not in the tree.
        Assert.DoesNotContain(tabs.FindAll(".dxbl-treelist td"), c => c.TextContent.Trim() == "VIDA");
        // Checks the tree's first checkbox, which belongs to TABLA's row.
        await tabs.InvokeAsync(() => tabs.Find(".dxbl-treelist input[type=checkbox]").Change(true));
        // "olustur" makes work orders for the checked rows.
        await Tikla(tabs, () => tabs.FindAll("button").First(b => b.TextContent.Trim() == "olustur"));

        // Two orders are now stored: the table's and TABLA's.
        tabs.WaitForAssertion(() => Assert.Equal(2, h.Stored("uretimemri").Count));
        // The new order is the one made with recipe 2.
        var yariMamul = h.Stored("uretimemri").Single(e => (int)e["recete_id"]! == 2);
        // Its product is TABLA, stock 30.
        Assert.Equal(30, (int)yariMamul["uretimemri_mamul"]![0]!["stok_id"]!);
        // It makes one TABLA, the quantity that one table needs.
        Assert.Equal(1.0, (double)yariMamul["uretimemri_mamul"]![0]!["miktar"]!);
    }

    [Fact]
    public async Task J103_packing_form_of_a_work_order_makes_its_packages_and_stores_them()
    {
        await using var h = await Harness.Start();
        // The work order whose packing is edited.
        Kayitlar(h, "uretimemri", new JArray { new JObject { ["id"] = 5, ["uretim_no"] = "URT-5", ["aciklama"] = "Dolap" } });
        // A package definition with id 3, barcode KL1.
        Kayitlar(h, "uretimpakettanimlari", new JArray { new JObject { ["id"] = 3, ["adi"] = "Koli", ["barkod"] = "KL1", ["birim"] = "ADET" } });
        // The packing record shares the work order's id, 5, and has 2 MASA to pack into 2
        // packages.
        Kayitlar(h, "uretimpaketleme", new JArray
        {
            new JObject
            {
                ["id"] = 5, ["detay"] = new JArray(),
                ["master"] = new JArray { new JObject { ["id"] = 0, ["stok_id"] = 20, ["stok_kod"] = "MASA", ["stok_adi"] = "Masa", ["miktar"] = 2, ["duzenlenecek_paket_miktari"] = 2 } }
            }
        });
        h.Login();
        // Renders the main layout for the pickers.
        h.Ctx.Render<Client.Shared.MainLayout>();
        var tabs = Ac<IsEmriYonetim>(h);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Contains("Dolap")));

        // Right-clicks the last cell of Dolap's row to open its row menu.
        await tabs.InvokeAsync(() => tabs.FindAll("tr").Last(r => r.TextContent.Contains("Dolap")).QuerySelectorAll("td").Last().ContextMenu());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dropdown-item"), b => b.TextContent.Trim() == "paketleme"));
        // Chooses paketleme from the menu.
        await tabs.InvokeAsync(() => tabs.FindAll(".dropdown-item").First(b => b.TextContent.Trim() == "paketleme").Click());
        // The packing form lists MASA.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Contains("Masa")));

        // Opens the default packaging type picker.
        await tabs.InvokeAsync(() => tabs.FindAll("label").First(l => l.TextContent.Trim() == "varsayilanpaketlemeturu").ParentElement!.QuerySelector("button[title='Liste']")!.Click());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dropdown-item"), b => b.TextContent.Contains("Koli")));
        // Chooses the Koli type.
        await tabs.InvokeAsync(() => tabs.FindAll(".dropdown-item").First(b => b.TextContent.Contains("Koli")).Click());
        // Makes the packages with the chosen type.
        await tabs.InvokeAsync(() => tabs.FindAll("button").First(b => b.TextContent.Contains("paketlemeyiolustur")).Click());
        // Two package rows with barcode KL1, one for each of the 2 packages.
        tabs.WaitForAssertion(() => Assert.Equal(2, tabs.FindAll("td").Count(c => c.TextContent.Trim() == "KL1")));

        // Saves the packing.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());
        // The seeded record has no details, so a record with two details can only be the saved
        // one.
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("uretimpaketleme"), p => ((JArray)p["detay"]!).Count == 2));
        var paketler = (JArray)h.Stored("uretimpaketleme").First(p => ((JArray)p["detay"]!).Count == 2)["detay"]!;
        // Every package refers to the Koli definition, id 3.
        Assert.All(paketler, d => Assert.Equal(3, (int)d["paket"]!));
    }

    [Fact]
    public async Task J103_packing_form_stores_a_content_row_in_the_package_chosen_for_it()
    {
        await using var h = await Harness.Start();
        Kayitlar(h, "uretimemri", new JArray { new JObject { ["id"] = 5, ["uretim_no"] = "URT-5", ["aciklama"] = "Dolap" } });
        // Each stock's packages are numbered from 1, so both stocks have a package 1.
        JObject Paket(int stok, string adi) => new() { ["id"] = 0, ["sira"] = 1, ["stok_id"] = stok, ["stok_adi"] = adi, ["paket"] = 3, ["paket_adi"] = "Koli", ["malzeme_miktari"] = 1 };
        // Two stocks with one package each, both numbered 1.
        Kayitlar(h, "uretimpaketleme", new JArray
        {
            new JObject
            {
                // The packing record's id matches the work order.
                ["id"] = 5,
                ["master"] = new JArray
                {
                    new JObject { ["id"] = 0, ["stok_id"] = 20, ["stok_adi"] = "Masa", ["miktar"] = 1, ["paketleme_turu"] = 1 },
                    new JObject { ["id"] = 0, ["stok_id"] = 21, ["stok_adi"] = "Sandalye", ["miktar"] = 1, ["paketleme_turu"] = 1 }
                },
                ["detay"] = new JArray { Paket(20, "Masa"), Paket(21, "Sandalye") }
            }
        });
        var tabs = Ac<IsEmriYonetim>(h);
        // Opens the packing form from the row menu.
        await SatirMenusu(tabs, "Dolap", "paketleme");
        // Sandalye appears twice: in the stock grid and in the package grid.
        tabs.WaitForAssertion(() => Assert.Equal(2, tabs.FindAll("td").Count(c => c.TextContent.Trim() == "Sandalye")));

        // The chair's package (the package grid comes after the stock grid) gets one content row.
        await Tikla(tabs, () => tabs.FindAll("td").Last(c => c.TextContent.Trim() == "Sandalye"));
        // The last plus link adds a content row to that package.
        await Tikla(tabs, () => tabs.FindAll("a i.fa-plus").Last().ParentElement!);
        // Waits for the content row's save icon.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("tr.dxbl-grid-edit-row i.fa-save")));
        // Saves the content row.
        await Tikla(tabs, () => tabs.FindAll("tr.dxbl-grid-edit-row i.fa-save").First().ParentElement!);
        // Saves the packing form.
        await Tikla(tabs, () => Buton(tabs, "fa-save"));

        // The store is checked for a packing record whose id is not 5.
        tabs.WaitForAssertion(() => Assert.Contains(h.Stored("uretimpaketleme"), p => (int)p["id"]! != 5));
        // Reads the detail rows of that record.
        var paketler = (JArray)h.Stored("uretimpaketleme").First(p => (int)p["id"]! != 5)["detay"]!;
        // A package with no icerik array counts as zero content rows.
        int Icerik(int stok) => (paketler.Single(d => (int)d["stok_id"]! == stok)["icerik"] as JArray)?.Count ?? 0;
        // The chair's package has one content row.
        Assert.Equal(1, Icerik(21));
        // The table's package 1 has none, so the row went to the package of the chosen stock.
        Assert.Equal(0, Icerik(20));
    }

    [Fact]
    public async Task J113_production_detail_report_is_downloaded_as_excel()
    {
        await using var h = await Harness.Start();
        // Seeds the table production data.
        MasaUretimi(h);
        // Opens the production detail report screen.
        var tabs = Ac<UretimDetayRaporu>(h);
        // Waits for the print button before clicking it.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("button i.fa-print")));

        // The print button starts the export to Excel.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-print").Click());

        // The workbook is made on the render thread (ClosedXML), which takes a while on a first run.
        tabs.WaitForAssertion(() => Assert.StartsWith("Uretim_Detay_Raporu-", (string)h.Ctx.JSInterop.VerifyInvoke("downloadFileFromBytes").Arguments[0]!),
            TimeSpan.FromSeconds(30));
        // A row a material of the work order, under the columns the screen exports.
        var dosya = h.Ctx.JSInterop.VerifyInvoke("downloadFileFromBytes").Arguments;
        // Decodes the bytes and opens them as a workbook with ClosedXML.
        using var kitap = new ClosedXML.Excel.XLWorkbook(new MemoryStream(Convert.FromBase64String((string)dosya[1]!)));
        // Every used row of the first sheet, as lists of cell strings.
        var satirlar = kitap.Worksheet(1).RowsUsed().Select(r => r.Cells().Select(c => c.GetString()).ToList()).ToList();
        // The first row holds the column titles.
        Assert.Contains("Sarf Kod", satirlar[0]);
        // The row for UE-7's boards: 12 × 10 = 120, with a depot name.
        Assert.Contains(satirlar, r => r.Contains("UE-7") && r.Contains("MASA") && r.Contains("TAHTA") && r.Contains("120") && r.Contains("Merkez Depo"));
    }

    [Fact]
    public async Task J107_a_group_delete_answered_no_keeps_the_group_and_yes_removes_only_the_selected_one()
    {
        await using var h = await Harness.Start();
        // Two groups with no rules.
        Kayitlar(h, "operasyonkural", new JArray
        {
            new JObject { ["id"] = 1, ["kod"] = "GRP-1", ["aciklama"] = "Kesim sonrasi", ["kural_master_list"] = new JArray() },
            new JObject { ["id"] = 2, ["kod"] = "GRP-2", ["aciklama"] = "Boya oncesi", ["kural_master_list"] = new JArray() }
        });
        // Opens the rule group screen.
        var tabs = Ac<GrupTanimlari>(h);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Contains("GRP-1")));
        // Selects GRP-1.
        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Contains("GRP-1")).Click());

        // Asks to delete the selected group.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-trash-alt").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        // Answering Hayır keeps both groups.
        await tabs.InvokeAsync(() => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Hayır")).Click());
        Assert.Equal(2, h.Stored("operasyonkural").Count);

        // The same delete, asked a second time.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-trash-alt").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        // This time it is answered Evet.
        await tabs.InvokeAsync(() => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Evet")).Click());
        // Only GRP-2 is left.
        tabs.WaitForAssertion(() => Assert.Equal(new[] { "GRP-2" }, h.Stored("operasyonkural").Select(g => (string)g["kod"]!)));
        // The grid drops GRP-1's row.
        tabs.WaitForAssertion(() => Assert.DoesNotContain(tabs.FindAll("td"), c => c.TextContent.Contains("GRP-1")));
    }

    [Fact]
    public async Task J103_material_needs_of_the_selected_order_list_its_materials()
    {
        await using var h = await Harness.Start();
        Kayitlar(h, "uretimemri", new JArray
        {
            new JObject
            {
                // The order whose needs are listed.
                ["id"] = 5, ["uretim_no"] = "URT-5", ["aciklama"] = "Dolap",
                ["uretimemri_detay"] = new JArray
                {
                    new JObject { ["stok_id"] = 11, ["stok_kod"] = "TAHTA", ["stok_adi"] = "Tahta", ["stok_birim"] = "ADET", ["miktar"] = 4 },
                    new JObject { ["stok_id"] = 12, ["stok_kod"] = "VIDA", ["stok_adi"] = "Vida", ["stok_birim"] = "ADET", ["miktar"] = 16 }
                }
            },
            new JObject
            {
                ["id"] = 6, ["uretim_no"] = "URT-6", ["aciklama"] = "Sehpa",
                ["uretimemri_detay"] = new JArray { new JObject { ["stok_id"] = 13, ["stok_kod"] = "CAM", ["stok_adi"] = "Cam", ["miktar"] = 1 } }
            }
        });
        // Opens the board.
        var tabs = Ac<IsEmriYonetim>(h);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Contains("Dolap")));
        // Selects Dolap before its row menu is opened.
        await tabs.InvokeAsync(() => tabs.FindAll("td").First(c => c.TextContent.Contains("Dolap")).Click());

        // Right-clicks the last cell of Dolap's row.
        await tabs.InvokeAsync(() => tabs.FindAll("tr").Last(r => r.TextContent.Contains("Dolap")).QuerySelectorAll("td").Last().ContextMenu());
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dropdown-item"), b => b.TextContent.Trim() == "ihtiyaclistesisecilen"));
        // Opens the needs list of the selected orders.
        await tabs.InvokeAsync(() => tabs.FindAll(".dropdown-item").First(b => b.TextContent.Trim() == "ihtiyaclistesisecilen").Click());

        // The list shows Vida once it loads.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Vida"));
        // Tahta is listed as well.
        Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "Tahta");
        // Cam belongs to the unselected order and stays out.
        Assert.DoesNotContain(tabs.FindAll("td"), c => c.TextContent.Trim() == "Cam");
    }

    /// <summary>A customer's work order with two lines of the same stock (16 and 4 screws), its needs list opened from the board.</summary>
    private static async Task<IRenderedComponent<TabPageLayout>> IkiVidaIhtiyaci(Harness h)
    {
        Kayitlar(h, "uretimemri", new JArray
        {
            new JObject
            {
                // One order with two lines of the same stock, 12: 16 and 4 screws.
                ["id"] = 5, ["uretim_no"] = "URT-5", ["aciklama"] = "Dolap", ["cari_id"] = 3,
                ["uretimemri_detay"] = new JArray
                {
                    new JObject { ["stok_id"] = 12, ["stok_kod"] = "VIDA", ["stok_adi"] = "Vida", ["miktar"] = 16 },
                    new JObject { ["stok_id"] = 12, ["stok_kod"] = "VIDA", ["stok_adi"] = "Vida", ["miktar"] = 4 }
                }
            }
        });
        // Opens the board.
        var tabs = Ac<IsEmriYonetim>(h);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Contains("Dolap")));
        // Selects Dolap before the menu opens.
        await Tikla(tabs, () => tabs.FindAll("td").First(c => c.TextContent.Contains("Dolap")));
        // Opens the needs list of the selected order.
        await SatirMenusu(tabs, "Dolap", "ihtiyaclistesisecilen");
        // A single Vida row means the two lines are merged.
        tabs.WaitForAssertion(() => Assert.Single(tabs.FindAll("td"), c => c.TextContent.Trim() == "Vida"));
        return tabs;
    }

    [Fact]
    public async Task J103_hiding_sufficient_needs_keeps_the_same_materials_merged()
    {
        await using var h = await Harness.Start();
        // Starts from the merged needs list.
        var tabs = await IkiVidaIhtiyaci(h);

        // Checks the box labelled ambarbakiyesiyeterliolanlarigostermek.
        await tabs.InvokeAsync(() => tabs.FindAll("label").First(l => l.TextContent.Trim() == "ambarbakiyesiyeterliolanlarigostermek").ParentElement!.QuerySelector("input")!.Change(true));
        // Vida still has one row after the filter.
        tabs.WaitForAssertion(() => Assert.Single(tabs.FindAll("td"), c => c.TextContent.Trim() == "Vida"));
        // Its quantity is 16 + 4 = 20.
        Assert.Contains(tabs.FindAll("td"), c => c.TextContent.Trim() == "20");
    }

    [Fact]
    public async Task J103_purchase_order_from_the_needs_list_carries_the_merged_quantity_and_the_stocks_purchase_vat()
    {
        await using var h = await Harness.Start();
        // The screws' card with a purchase VAT rate of 20 in a_alkdvor and a price of 0.5.
        Kayitlar(h, "stok", new JArray { new JObject { ["id"] = 12, ["kod"] = "VIDA", ["adi"] = "Vida", ["a_birim"] = "ADET", ["a_alkdvor"] = 20, ["a_afiyat"] = 0.5 } });
        // Starts from the merged needs list.
        var tabs = await IkiVidaIhtiyaci(h);

        // Ticks the checkbox in the last data row that holds Vida.
        await tabs.InvokeAsync(() => tabs.FindAll("tr.dxbl-grid-data-row").Last(r => r.TextContent.Contains("Vida")).QuerySelector("input[type=checkbox]")!.Change(true));
        // Makes a purchase order from the ticked rows.
        await Tikla(tabs, () => tabs.FindAll("button").Last(b => b.TextContent.Contains("satinalmasiparisolustur")));

        // One purchase order is stored.
        tabs.WaitForAssertion(() => Assert.Single(h.Stored("siparis")));
        var satir = Assert.Single((JArray)h.Stored("siparis").Single()["satirlar"]!);
        // The line quantity is the merged 16 + 4 = 20.
        Assert.Equal(20, (double)satir["SatirBirimMiktar"]!);
        // The VAT is the card's a_alkdvor, 20. The two 20s come from different sources.
        Assert.Equal(20, (double)satir["Kdv"]!);
    }

    [Fact]
    public async Task J105_moving_an_operation_later_pushes_the_operation_its_rule_makes_wait()
    {
        await using var h = await Harness.Start();
        var gun = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 10, 9, 0, 0);
        // Painting (4) may start once cutting (2) is done: the work order's rule group.
        var kural = new JObject
        {
            ["id"] = 1,
            ["kural_master_list"] = new JArray { new JObject { ["id"] = 1, ["operasyon_id"] = "4", ["operasyon_durum"] = 1, ["kural_detay_list"] = new JArray { new JObject { ["operasyon_id"] = "2", ["operasyon_durum"] = 1 } } } }
        };
        // Builds a timeline operation of the given hours for work order 3, under rule group 1.
        JObject Operasyon(string id, string operasyon, string ad, DateTime bas, int saat) => new JObject
        {
            ["id"] = id, ["uretim_emri_id"] = "3", ["operasyon_id"] = operasyon, ["operasyon_aciklama"] = ad, ["istasyon_id"] = 1,
            ["baslama_tarihi"] = bas, ["bitis_tarihi"] = bas.AddHours(saat), ["sure"] = TimeSpan.FromHours(saat).Ticks.ToString(),
            ["durum"] = "1", ["kural_grup_id"] = "1", ["kural"] = kural.DeepClone()
        };
        // Kesim runs from 09:00 to 11:00 and Boya from 11:00 to 12:00.
        Kayitlar(h, "operasyon_timeline", new JArray { Operasyon("7", "2", "Kesim", gun, 2), Operasyon("8", "4", "Boya", gun.AddHours(2), 1) });
        // Opens the calendar.
        var tabs = Ac<Client.Pages.Takvim>(h);
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".dxbl-sc-apt"), a => a.TextContent.Contains("Kesim")));

        // Opens Kesim's edit form.
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-sc-apt").First(a => a.TextContent.Contains("Kesim")).Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dxbl-sc-apt-form input[type=time]")));
        // Moves Kesim's start to 13:00.
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-sc-apt-form input[type=time]")[0].Change("13:00"));
        // Moves Kesim's end to 15:00.
        await tabs.InvokeAsync(() => tabs.FindAll(".dxbl-sc-apt-form input[type=time]")[1].Change("15:00"));
        // Applies the change to the appointment.
        await tabs.InvokeAsync(() => tabs.Find(".dxbl-sc-apt-form button.btn-primary").Click());
        // Writes the operations.
        await tabs.InvokeAsync(() => Buton(tabs, "fa-save").Click());

        // The update toast appears.
        tabs.WaitForAssertion(() => Assert.Contains(tabs.FindAll(".quavinex-toasts"), t => t.TextContent.Contains("Operasyonlar güncellendi.")));
        // Boya, id 8, was never edited here.
        var boya = h.Stored("operasyon/timeline").Single(o => (string)o["id"] == "8");
        // Boya starts when Kesim ends: 09:00 + 6 h = 15:00.
        Assert.Equal(gun.AddHours(6), (DateTime)boya["baslama_tarihi"]!);
        // Its hour is kept: 15:00 + 1 h = 16:00, which is 09:00 + 7 h.
        Assert.Equal(gun.AddHours(7), (DateTime)boya["bitis_tarihi"]!);
    }
}
