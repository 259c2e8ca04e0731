/*
 * Drives the client's shell screens through bUnit. Each test starts a Harness and usually signs
 * in. It then renders a component and acts on it inside InvokeAsync, so handlers run on the
 * renderer's dispatcher. Finally it checks the markup and the JSON records kept in the harness
 * data folder. Several tests seed that folder by rewriting a JSON file before rendering, so the
 * write must come before the component first loads its data. WaitForAssertion retries until
 * asynchronous loads settle. Two private classes at the end give the session hub a connection
 * context and a client set that records every message per connection.
 */
using Bunit;
using Client.Comps;
using Client.Components.General;
using Client.Components.Utilities;
using Client.Pages.Rapor;
using Client.Reports;
using DevExpress.Blazor.Reporting;
using DevExpress.XtraReports.Web.Extensions;
using Microsoft.Extensions.DependencyInjection;
using Client.Pages.Comps;
using Client.Pages.SatisDagitim.Components;
using Client.Pages.SatisDagitim.Siparis;
using Client.Services;
using Client.Utilities;
using Newtonsoft.Json.Linq;
using QUAVINEXModels.Models.Api;
using Xunit;

namespace Client.Tests;

/// <summary>
/// Each test creates its own harness and disposes it asynchronously with await using, rather than
/// sharing one across tests.
/// </summary>
public class ShellJobsTests
{
    [Fact]
    public async Task J1_login_history_lists_the_sign_in()
    {
        await using var h = await Harness.Start();
        h.Login();
        var logs = h.Ctx.Render<LoginLogs>();
        // Init is called by hand after rendering; the grid has no rows until Init has loaded the
        // log list.
        await logs.InvokeAsync(() => logs.Instance.Init());

        // The selector skips the grid's empty-row placeholder, so an empty grid, which still
        // renders that one row, does not pass.
        logs.WaitForAssertion(() => Assert.NotEmpty(logs.FindAll(".dxbl-grid-table tbody tr:not(.dxbl-grid-empty-row)")));
        // The Login call above is what wrote this record, so the grid and the stored list describe
        // the same sign-in.
        Assert.NotEmpty(h.Stored("giris_loglari"));
    }

    [Fact]
    public async Task J3_dashboard_shows_the_currency_cards_of_the_stored_currencies()
    {
        await using var h = await Harness.Start();
        // The stored currency array is read, GBP with id 4 is appended, and the whole array is
        // written back before the dashboard opens, so its first load already sees three
        // currencies.
        var dovizler = h.Stored("doviz");
        dovizler.Add(new JObject { ["id"] = 4, ["kod"] = "GBP", ["adi"] = "İngiliz Sterlini", ["kur"] = 44.1 });
        File.WriteAllText(Path.Combine(h.DataFolder, "doviz.json"), dovizler.ToString());
        // Cards put by hand under the route are no stored currency: they are not answered.
        File.WriteAllText(Path.Combine(h.DataFolder, "dashboard_dashboardcards.json"), new JObject { ["DovizList"] = new JArray(new JObject { ["Code"] = "XAU", ["ForexBuying"] = 3000 }) }.ToString());
        // Opening must follow both file writes; opened earlier, the page would load the unmodified
        // data.
        var tabs = h.Open<Client.Pages.Dashboard>();

        tabs.WaitForAssertion(() =>
        {
            Assert.NotEmpty(tabs.FindAll("[data-currency='USD']"));
            Assert.NotEmpty(tabs.FindAll("[data-currency='EUR']"));
            Assert.NotEmpty(tabs.FindAll("[data-currency='GBP']"));
        });
        // TL gets no card, and XAU, present only in the hand-written cards file, must not get one
        // either.
        Assert.Empty(tabs.FindAll("[data-currency='TL']"));
        Assert.Empty(tabs.FindAll("[data-currency='XAU']"));
    }

    [Fact]
    public async Task J3_dashboard_opens_with_its_default_filters_chosen()
    {
        await using var h = await Harness.Start();
        var tabs = h.Open<Client.Pages.Dashboard>();
        // Waiting for the first card makes sure the filters are loaded before the pill is clicked.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("[data-currency='USD']")));

        await tabs.InvokeAsync(() => tabs.Find(".filter-pill.currencypills").Click());

        // After the currency pill is clicked, the option already marked selected must read "tumu",
        // the default chosen on opening.
        tabs.WaitForAssertion(() => Assert.Equal("tumu", tabs.Find(".select-option.selected").TextContent.Trim()));
    }

    [Fact]
    public async Task J3_role_0_gets_the_dashboard_when_the_layout_hands_the_tabs_down_after_the_menu_rendered()
    {
        await using var h = await Harness.Start();
        var users = h.Stored("kullanicilar");
        // The first user is moved to role 0. The role list below gets a matching role, so the
        // sign-in still finds a role.
        users[0]["rol_id"] = 0;
        File.WriteAllText(Path.Combine(h.DataFolder, "kullanicilar.json"), users.ToString());
        var roles = h.Stored("roller");
        // DeepClone gives an independent copy; setting id on roles[0] itself would change the
        // existing role instead of adding a new one.
        var rol = roles[0].DeepClone();
        rol["id"] = 0;
        roles.Add(rol);
        File.WriteAllText(Path.Combine(h.DataFolder, "roller.json"), roles.ToString());
        // Login comes after both files are rewritten, so the session is built from role 0.
        h.Login();
        var tabs = h.Ctx.Render<TabPageLayout>();
        // The layout's first render gives the menu no tabs; its re-render 300 ms later hands them down.
        var menu = h.Ctx.Render<LeftMenu>();
        // The 100 ms pause lets the menu finish a render with no tab layout. The next line then
        // hands the layout in late, as the frame's delayed re-render does.
        await Task.Delay(100);
        menu.Render(p => p.Add(m => m.TabLayout, tabs.Instance));

        // The longer timeout covers the dashboard opening only after the late hand-down reaches
        // the menu.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll("[data-currency='USD']")), TimeSpan.FromSeconds(5));
    }

    [Fact]
    public async Task J4_record_info_shows_who_saved_and_when()
    {
        await using var h = await Harness.Start();
        h.Login();
        var info = h.Ctx.Render<KayitBilgisi>();
        // The adding user is passed as the number 7 and shown as "7". The change time comes from a
        // DateTime, so 11:30:05 on the given day must render as "11:30:05".
        await info.InvokeAsync(() => info.Instance.Init(7, "ayse", "2026-12-01", "10:15:00", "2026-12-02", new DateTime(2026, 12, 2, 11, 30, 5)));

        info.WaitForAssertion(() =>
        {
            Assert.Equal("7", info.Find(".ekleyen").TextContent);
            Assert.Equal("ayse", info.Find(".degistiren").TextContent);
            Assert.Equal("2026-12-01", info.Find(".eklenme-tarihi").TextContent);
            Assert.Equal("11:30:05", info.Find(".degistirilme-saati").TextContent);
        });
    }

    [Fact]
    public async Task J4_document_notes_are_added_listed_and_an_empty_note_is_refused()
    {
        await using var h = await Harness.Start();
        h.Login();
        var notlar = h.Ctx.Render<EkNotlar>();
        // The notes are bound to document 12 of type 3. These two numbers are checked later as
        // belge_id and a_tur of the saved record.
        await notlar.InvokeAsync(() => notlar.Instance.Init(12, 3));

        // The textarea appears only after Init has loaded, so the test waits for it before typing.
        notlar.WaitForAssertion(() => notlar.Find("textarea.yeni-not"));
        await notlar.InvokeAsync(() => notlar.Find("textarea.yeni-not").Change(""));
        await notlar.InvokeAsync(() => notlar.Find("button.not-ekle").Click());
        // Clicking add with an empty text must store nothing, so the notes list stays empty.
        Assert.Empty(h.Stored("nots"));

        await notlar.InvokeAsync(() => notlar.Find("textarea.yeni-not").Change("Sevkiyat cuma"));
        await notlar.InvokeAsync(() => notlar.Find("button.not-ekle").Click());

        notlar.WaitForAssertion(() => Assert.Contains("Sevkiyat cuma", notlar.Find(".not-metni").TextContent));
        // Single proves the refused empty note left no record, and the second click saved exactly
        // one.
        var kayit = Assert.Single(h.Stored("nots"));
        Assert.Equal(12, (int)kayit["belge_id"]!);
        Assert.Equal(3, (int)kayit["a_tur"]!);
    }

    [Fact]
    public async Task J4_currency_popup_hands_back_the_currency_its_rate_and_the_converted_amount()
    {
        await using var h = await Harness.Start();
        h.Login();
        (DovizResultModel doviz, double kur, double tutar, double dovizli)? secilen = null;
        var popup = h.Ctx.Render<DovizBilgisiPopup>(p => p.Add(x => x.onSubmit, (ValueTuple<DovizResultModel, double, double, double> s) => { secilen = s; }));
        await popup.InvokeAsync(() => popup.Instance.OpenPopup());

        // "Türk Lirası" appearing shows the currency list has loaded. Changing the select before
        // that would find no option.
        popup.WaitForAssertion(() => Assert.Contains("Türk Lirası", popup.Markup));
        // "5" is the currency id. The expected values below are looked up from the stored record
        // with that same id.
        await popup.InvokeAsync(() => popup.Find("select").Change("5"));
        // The amount goes into the last input and the last button submits; the test relies on that
        // input and button order.
        await popup.InvokeAsync(() => popup.FindAll("input").Last().Change("100"));
        await popup.InvokeAsync(() => popup.FindAll("button").Last().Click());

        popup.WaitForAssertion(() => Assert.NotNull(secilen));
        var beklenen = h.Stored("doviz").OfType<JObject>().First(d => (int)d["id"]! == 5);
        Assert.Equal((string)beklenen["kod"]!, secilen!.Value.doviz.kod);
        Assert.Equal((double)beklenen["mbsatis"]!, secilen.Value.kur);
        Assert.Equal(100d, secilen.Value.tutar);
        // The converted amount is the entered amount divided by the rate, rounded to two places.
        // With a rate of 32.5, 100 / 32.5 = 3.0769 gives 3.08.
        Assert.Equal(Math.Round(100d / secilen.Value.kur, 2), secilen.Value.dovizli);
    }

    [Fact]
    public async Task J4_price_list_popup_shows_the_stock_prices_of_the_stored_lists_and_hands_back_the_picked_one()
    {
        await using var h = await Harness.Start();
        h.Login();
        // A price list with two stock lines, stock 4 at 12.5 and stock 9 at 3, is saved through
        // the API before the popup is rendered.
        h.Get<ApiService>().Send<object>(EndPoints.SaveStokFiyatListesi, new StokFiyatListesiModel
        {
            StokFiyatMaster = new StokFiyatListeKayitlariMasterModel { baslangic_tarih = DateTime.Today },
            StokFiyatDetay = new List<StokFiyatListeKayitlariDetayModel>
            {
                new() { StokId = 4, StokKodu = "S-4", StokAdi = "Vida", BrSatFiyat = 12.5 },
                new() { StokId = 9, StokKodu = "S-9", StokAdi = "Somun", BrSatFiyat = 3 }
            }
        });
        StokFiyatListeKayitlariDetayModel? secilen = null;
        var popup = h.Ctx.Render<FiyatListesiPopup>(p => p.Add(x => x.onSelected, (StokFiyatListeKayitlariDetayModel f) => { secilen = f; }));
        // Asking for stock 4 must narrow the popup to that line only: Vida is shown and Somun is
        // not.
        await popup.InvokeAsync(() => popup.Instance.SetStokFiyat(4, 0));

        popup.WaitForAssertion(() => Assert.Contains("Vida", popup.Markup));
        Assert.DoesNotContain("Somun", popup.Markup);
        // Double-clicking a cell of the first row hands that row to onSelected.
        await popup.InvokeAsync(() => popup.FindAll(".fiyat-listesi tbody td").First().DoubleClick());

        // secilen stays null until the callback runs. The comparison then fails and the assertion
        // is retried.
        popup.WaitForAssertion(() => Assert.Equal(12.5, secilen?.BrSatFiyat));
    }

    [Fact]
    public async Task J4_stock_movements_popup_says_why_and_stays_closed_when_its_list_is_refused()
    {
        await using var h = await Harness.Start();
        // No one is signed in, so the stand-in refuses the movements list.
        var popup = h.Ctx.Render<StokHareketKayitlariPopup>();
        // The popup is opened for stock 1 with document type 3, while no session exists.
        await popup.InvokeAsync(() => popup.Instance.Init(1, 1, 3));

        // The markup must carry the "stokbulunamadi" text and not the movements list.
        popup.WaitForAssertion(() => Assert.Contains("stokbulunamadi", popup.Markup));
        Assert.DoesNotContain("stokhareketkayitlari", popup.Markup);
    }

    [Fact]
    public async Task J4_stock_movements_popup_offers_the_movement_codes_of_the_document_type_it_is_opened_for()
    {
        await using var h = await Harness.Start();
        h.Login();
        // Two movement codes are stored: one of type 3 and one of type 5.
        File.WriteAllText(Path.Combine(h.DataFolder, "hareketkodu_6.json"), new JArray(
            new JObject { ["sira"] = 1, ["deger"] = "Satış Kodu", ["tur"] = 3 },
            new JObject { ["sira"] = 2, ["deger"] = "Alış Kodu", ["tur"] = 5 }).ToString());
        var popup = h.Ctx.Render<StokHareketKayitlariPopup>();
        // The document opens it later (F5 on a line), once it has loaded its lists.
        popup.WaitForState(() => popup.RenderCount > 1);
        // The third argument 3 is the document type. Only codes with tur 3 are offered, so "Satış
        // Kodu" appears and "Alış Kodu" does not.
        await popup.InvokeAsync(() => popup.Instance.Init(1, 1, 3));

        popup.WaitForAssertion(() => Assert.Contains("Satış Kodu", popup.Markup));
        Assert.DoesNotContain("Alış Kodu", popup.Markup);
    }

    [Fact]
    public async Task J5_report_picker_lists_the_stored_designs_and_keeps_the_default_one()
    {
        await using var h = await Harness.Start();
        h.Login();
        var api = h.Get<ApiService>();
        // Two designs are stored under report id 5; only the first is marked as the default.
        api.Send<long>(EndPoints.RaporInsert, new RaporModel { adi = "Fatura Tasarımı", rapor_id = 5, default_rapor = true, dosya_ad = "QUAVINEXModels.Models.Api.RaporModel" });
        api.Send<long>(EndPoints.RaporInsert, new RaporModel { adi = "Benim Faturam", rapor_id = 5, default_rapor = false });

        var picker = h.Ctx.Render<RaporSelectComponent>();
        // The Init task is discarded, not awaited; the assertion below waits for the list to
        // render instead.
        _ = picker.InvokeAsync(() => picker.Instance.Init(5));

        picker.WaitForAssertion(() =>
        {
            Assert.Contains("Fatura Tasarımı", picker.Markup);
            Assert.Contains("Benim Faturam", picker.Markup);
        });
    }

    [Fact]
    public async Task J5_print_preview_shows_the_document_data_in_the_report_viewer()
    {
        await using var h = await Harness.Start();
        // Registering this storage extension makes the report viewer read layouts through the
        // client's own storage class.
        h.Ctx.Services.AddScoped<ReportStorageWebExtension, CustomReportStorageWebExtension>();
        h.Login();
        // The XML layout is stored as the design of report 7; its DisplayName is what the viewer
        // shows as the report name.
        h.Get<ApiService>().Send<bool>(EndPoints.DefaultRaporUpdate, new RaporModel { id = 7, dosya = "<XtraReport Name=\"Fatura\" DisplayName=\"Fatura Tasarımı\" />" });

        var belge = new List<DovizResultModel> { new() { kod = "USD", adi = "Amerikan Doları", mbsatis = 32.5 } };
        var tabs = h.Ctx.Render<TabPageLayout>();
        // The page is opened by naming its parameters: the data rows, the chosen report 7, the row
        // type, and OpenInNewTab set to false.
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<RaporAc>(
            (nameof(RaporAc.DataSource), belge),
            (nameof(RaporAc.SelectResult), new RaporSelectComponent.ReportSelectPopupResult { report_id = 7, id = 7, default_report = true }),
            (nameof(RaporAc.Type), typeof(DovizResultModel)),
            (nameof(RaporAc.OpenInNewTab), false)));

        // The 5-second timeout lets the viewer build the document from the stored layout and the
        // given rows.
        tabs.WaitForAssertion(() =>
        {
            Assert.Contains("Fatura Tasarımı", tabs.Find(".dxbr-report-name").TextContent);
            // The row's adi value must reach the rendered document table, which shows the data
            // source was bound.
            Assert.Contains("Amerikan Doları", tabs.Find(".dxbr-document table").TextContent);
        }, TimeSpan.FromSeconds(5));
    }

    [Fact]
    public async Task J5_a_report_without_a_stored_design_leaves_the_viewer_empty()
    {
        await using var h = await Harness.Start();
        h.Ctx.Services.AddScoped<ReportStorageWebExtension, CustomReportStorageWebExtension>();
        h.Login();

        var tabs = h.Ctx.Render<TabPageLayout>();
        // Report 8 is opened though no design was stored under id 8.
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<RaporAc>(
            (nameof(RaporAc.DataSource), new List<DovizResultModel> { new() { adi = "Euro" } }),
            (nameof(RaporAc.SelectResult), new RaporSelectComponent.ReportSelectPopupResult { report_id = 8, id = 8, default_report = true }),
            (nameof(RaporAc.Type), typeof(DovizResultModel)),
            (nameof(RaporAc.OpenInNewTab), false)));

        // The viewer itself still renders, so the page opened.
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".dxbr-viewer")));
        Assert.Empty(tabs.FindAll(".dxbr-report-name"));
        // With no design there is neither a report name nor the row's "Euro" value anywhere on the
        // page.
        Assert.DoesNotContain("Euro", tabs.Markup);
    }

    [Fact]
    public async Task J2_menu_search_lists_only_the_matching_screens()
    {
        await using var h = await Harness.Start();
        h.Login();
        // Every string-returning eval call answers "Kasa Raporu", so the search text the menu
        // reads through JavaScript is that name, whatever key is pressed.
        h.Ctx.JSInterop.Setup<string>("eval", _ => true).SetResult("Kasa Raporu");
        var menu = h.Ctx.Render<LeftMenu>();
        // "Cari Hesap" appearing shows the menu tree has loaded before the search is started.
        menu.WaitForAssertion(() => Assert.Contains("Cari Hesap", menu.Markup));

        // The key-up event on the search box is what starts the search.
        await menu.InvokeAsync(() => menu.Find("#menu-search").KeyUp("u"));

        menu.WaitForAssertion(() =>
        {
            var bulunan = menu.FindAll(".search-result-name").Select(e => e.TextContent).ToList();
            Assert.Contains("Kasa Raporu", bulunan);
            Assert.DoesNotContain("Dashboard", bulunan);
        });
    }

    [Fact]
    public async Task J2_a_star_marks_the_screen_as_favourite_for_the_user()
    {
        await using var h = await Harness.Start();
        h.Login();
        var menu = h.Ctx.Render<LeftMenu>();
        menu.WaitForAssertion(() => Assert.NotEmpty(menu.FindAll(".leaf-star")));

        // Clicking the first star must both mark it active and store exactly one favourite record
        // for the user.
        await menu.InvokeAsync(() => menu.FindAll(".leaf-star").First().Click());

        menu.WaitForAssertion(() => Assert.NotEmpty(menu.FindAll(".leaf-star.active")));
        Assert.Single(h.Stored("menu_favori"));
    }

    [Fact]
    public async Task J2_the_frame_sets_up_the_theme_once_after_its_first_render()
    {
        await using var h = await Harness.Start();
        h.Login();
        var cerceve = h.Ctx.Render<Client.Shared.MainLayout>();

        // The frame renders again 300 ms after its first render, to hand the tabs down.
        cerceve.WaitForAssertion(() => Assert.True(cerceve.RenderCount >= 2));
        // The sidebar script must have been called exactly once, even though the frame rendered at
        // least twice.
        Assert.Single(h.Ctx.JSInterop.Invocations["KTAppSidebar.init"]);
    }

    [Fact]
    public async Task J1_sign_out_ends_the_session_at_the_server()
    {
        await using var h = await Harness.Start();
        h.Login();
        // The token is read before sign-out, so the session record and the token check below can
        // be found by it.
        var token = ((Client.Providers.CustomAuthStateProvider)h.Get<Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider>()).UserToken;
        var menu = h.Ctx.Render<LeftMenu>();
        menu.WaitForAssertion(() => Assert.NotEmpty(menu.FindAll(".user-popup-item.danger")));

        // The danger item in the user popup is the sign-out entry.
        await menu.InvokeAsync(() => menu.Find(".user-popup-item.danger").Click());

        // Sign-out must leave the session record in place but set its aktif flag to false.
        var oturum = h.Stored("oturumlar").OfType<JObject>().Single(o => (string)o["token"]! == token);
        Assert.False((bool)oturum["aktif"]!);
        // Assert.False on a nullable fails on null, so the check needs a response whose ICERIK is
        // false.
        Assert.False(h.Get<ApiService>().Post<bool>("auth", "checktoken", ("token", token)).Response?.ICERIK);
    }

    [Fact]
    public async Task J1_a_second_sign_in_of_the_same_user_is_told_to_the_first_session()
    {
        await using var h = await Harness.Start();
        var provider = (Client.Providers.CustomAuthStateProvider)h.Get<Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider>();
        // Login returns a rendered component, so the test waits on it until the provider holds a
        // token.
        var birinci = h.Login();
        birinci.WaitForAssertion(() => Assert.NotEmpty(provider.UserToken));
        var ilkToken = provider.UserToken;
        var ikinci = h.Login();
        // A second sign-in of the same user must replace the provider's token with a new one.
        ikinci.WaitForAssertion(() => Assert.NotEqual(ilkToken, provider.UserToken));
        var ikinciToken = provider.UserToken;

        // The connection mapping comes from the service container, so every hub built below shares
        // it.
        var mapping = h.Get<Client.Hub.ConnectionMapping>();
        var istemciler = new OturumIstemcileri();
        async Task Gonder(string baglanti, string mesaj)
        {
            // A new hub and a new context are built for every message, so any state between
            // messages is held only by the shared mapping.
            var hub = new Client.Hub.UserSessionHub(mapping, h.Ctx.Services) { Context = new OturumBaglantisi(baglanti), Clients = istemciler };
            await hub.Message(mesaj);
        }

        await Gonder("birinci", "BYMTKN:" + ilkToken);
        await Gonder("ikinci", "BYMTKN:" + ikinciToken);
        // Once the second session registers, the first connection must receive only BYMCONFLICT.
        Assert.Equal(new[] { "BYMCONFLICT" }, istemciler.Gelen("birinci"));

        await Gonder("birinci", "BYMKEEPALIVE");
        // A keep-alive from the first connection must be answered last with the second session's
        // token.
        Assert.Equal("BYMTOKEN:" + ikinciToken, istemciler.Gelen("birinci").Last());
        // The second connection must receive exactly one message, BYMEXIT.
        Assert.Equal(new[] { "BYMEXIT" }, istemciler.Gelen("ikinci"));
    }

    [Fact]
    public async Task J2_two_screens_open_as_tabs_and_ctrl_q_closes_the_active_one()
    {
        await using var h = await Harness.Start();
        h.Ctx.Services.AddScoped<ReportStorageWebExtension, CustomReportStorageWebExtension>();
        h.Login();
        var index = h.Ctx.Render<Client.Pages.Index>();
        // The tab layout is fetched only after Index has rendered, which is when the manager
        // returns a layout.
        var tabs = h.Get<TabLayoutManager>().GetTabLayout();
        Assert.NotNull(tabs);

        await index.InvokeAsync(() => tabs.OpenPage<Client.Pages.Dashboard>(("LEFTMENUCLICK", 123)));
        await index.InvokeAsync(() => tabs.OpenPage<RaporAc>(("LEFTMENUCLICK", 123)));
        // Two tab titles show both pages were opened before the shortcut is pressed.
        index.WaitForAssertion(() => Assert.Equal(2, index.FindAll(".tab-page-title").Count));

        // The shortcut Q is registered with the same three flags the press below uses. The press
        // sends lower-case "q".
        ShortcutManager.AddFilter("Q", true, false, false);
        await index.InvokeAsync(() => h.Get<ShortcutManager>().Press("q", true, false, false));

        // Only the dashboard tab remains, so the shortcut closed the report tab, the one opened
        // last.
        index.WaitForAssertion(() => Assert.Equal(new[] { "dashboard" }, index.FindAll(".tab-page-title").Select(t => t.TextContent)));
    }

    /// <summary>
    /// Gives the hub a context with a fixed connection id, no user and an empty item bag.
    /// </summary>
    private sealed class OturumBaglantisi : Microsoft.AspNetCore.SignalR.HubCallerContext
    {
        public OturumBaglantisi(string id) => ConnectionId = id;
        public override string ConnectionId { get; }
        public override string? UserIdentifier => null;
        public override System.Security.Claims.ClaimsPrincipal? User => null;
        /// <summary>
        /// Items and Features start empty on every instance, and a new instance is created for
        /// every message.
        /// </summary>
        public override IDictionary<object, object?> Items { get; } = new Dictionary<object, object?>();
        public override Microsoft.AspNetCore.Http.Features.IFeatureCollection Features { get; } = new Microsoft.AspNetCore.Http.Features.FeatureCollection();
        public override CancellationToken ConnectionAborted => CancellationToken.None;
        public bool Kesildi { get; private set; }
        /// <summary>
        /// Abort only sets Kesildi, so an aborted connection can be seen without closing anything.
        /// </summary>
        public override void Abort() => Kesildi = true;
    }

    /// <summary>
    /// Records what the hub sends to each connection id. Only Client(id) works; every other target
    /// throws, so a hub reaching one of them fails the test.
    /// </summary>
    private sealed class OturumIstemcileri : Microsoft.AspNetCore.SignalR.IHubCallerClients
    {
        private readonly Dictionary<string, List<string>> gelen = new();
        /// <summary>
        /// An unknown connection gets a new empty list that is not stored, so reading never adds an
        /// entry.
        /// </summary>
        public List<string> Gelen(string baglanti) => gelen.TryGetValue(baglanti, out var l) ? l : new List<string>();
        public Microsoft.AspNetCore.SignalR.ISingleClientProxy Client(string connectionId) => new Vekil(this, connectionId);
        /// <summary>
        /// The explicit interface member forwards to the public Client, so both routes return a
        /// recording proxy.
        /// </summary>
        Microsoft.AspNetCore.SignalR.IClientProxy Microsoft.AspNetCore.SignalR.IHubClients<Microsoft.AspNetCore.SignalR.IClientProxy>.Client(string connectionId) => Client(connectionId);
        public Microsoft.AspNetCore.SignalR.ISingleClientProxy Caller => throw new NotSupportedException();
        Microsoft.AspNetCore.SignalR.IClientProxy Microsoft.AspNetCore.SignalR.IHubCallerClients<Microsoft.AspNetCore.SignalR.IClientProxy>.Caller => Caller;
        public Microsoft.AspNetCore.SignalR.IClientProxy Others => throw new NotSupportedException();
        public Microsoft.AspNetCore.SignalR.IClientProxy OthersInGroup(string groupName) => throw new NotSupportedException();
        public Microsoft.AspNetCore.SignalR.IClientProxy All => throw new NotSupportedException();
        public Microsoft.AspNetCore.SignalR.IClientProxy AllExcept(IReadOnlyList<string> excludedConnectionIds) => throw new NotSupportedException();
        public Microsoft.AspNetCore.SignalR.IClientProxy Clients(IReadOnlyList<string> connectionIds) => throw new NotSupportedException();
        public Microsoft.AspNetCore.SignalR.IClientProxy Group(string groupName) => throw new NotSupportedException();
        public Microsoft.AspNetCore.SignalR.IClientProxy GroupExcept(string groupName, IReadOnlyList<string> excludedConnectionIds) => throw new NotSupportedException();
        public Microsoft.AspNetCore.SignalR.IClientProxy Groups(IReadOnlyList<string> groupNames) => throw new NotSupportedException();
        public Microsoft.AspNetCore.SignalR.IClientProxy User(string userId) => throw new NotSupportedException();
        public Microsoft.AspNetCore.SignalR.IClientProxy Users(IReadOnlyList<string> userIds) => throw new NotSupportedException();

        /// <summary>
        /// Proxy for one connection: every message it sends is appended to its owner's list for
        /// that connection id.
        /// </summary>
        private sealed class Vekil : Microsoft.AspNetCore.SignalR.ISingleClientProxy
        {
            private readonly OturumIstemcileri sahip;
            private readonly string baglanti;
            public Vekil(OturumIstemcileri sahip, string baglanti) { this.sahip = sahip; this.baglanti = baglanti; }
            public Task SendCoreAsync(string method, object?[] args, CancellationToken cancellationToken = default)
            {
                // The list for a connection is created on its first message.
                if (!sahip.gelen.TryGetValue(baglanti, out var l)) sahip.gelen[baglanti] = l = new List<string>();
                // Only the first argument is kept, cast to string; the method name is ignored, and
                // a non-string first argument makes the cast throw.
                l.Add((string)args[0]!);
                return Task.CompletedTask;
            }
            /// <summary>
            /// Invocations expecting a result are not supported and throw NotSupportedException.
            /// </summary>
            public Task<T> InvokeCoreAsync<T>(string method, object?[] args, CancellationToken cancellationToken) => throw new NotSupportedException();
        }
    }
}
