/*
 * Drives the application shell through bUnit, with each test starting its own Harness and
 * disposing it through await using, so no state carries from one test to the next. The tests cover
 * signing in with the seeded user, signing in with a wrong password, and closing a document tab
 * through its confirmation box.
 */
using Bunit;
using Client.Pages.Comps;
using Client.Pages.SatinAlma.Siparis;
using Client.Providers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Xunit;

namespace Client.Tests;

public class ShellTests
{
    [Fact]
    public async Task Seed_user_signs_in_and_sees_the_menu()
    {
        await using var h = await Harness.Start();
        // Login with no arguments is expected to sign in successfully. The next test passes only
        // sifre to make the sign-in fail.
        var login = h.Login();

        login.WaitForAssertion(() => Assert.Equal("http://localhost/", h.Get<NavigationManager>().Uri));
        // A successful sign-in leaves a non-empty token on the CustomAuthStateProvider. The cast
        // assumes that class is the registered AuthenticationStateProvider and throws otherwise.
        Assert.NotEmpty(((CustomAuthStateProvider)h.Get<AuthenticationStateProvider>()).UserToken);
        // The menu is rendered on its own and fills asynchronously, so its labels are waited for
        // rather than read at once.
        var menu = h.Ctx.Render<LeftMenu>();
        menu.WaitForAssertion(() =>
        {
            Assert.Contains("Cari Hesap", menu.Markup);
            Assert.Contains("Stok Yönetimi", menu.Markup);
        });
    }

    [Fact]
    public async Task Wrong_password_shows_the_error_and_stays_on_the_login_page()
    {
        await using var h = await Harness.Start();
        var login = h.Login(sifre: "yanlis");

        login.WaitForAssertion(() => Assert.NotEmpty(login.FindAll(".alert-danger")));
        Assert.Empty(((CustomAuthStateProvider)h.Get<AuthenticationStateProvider>()).UserToken);
        // The URI is the root address after both success and failure. Only the alert and the empty
        // token tell the failed sign-in apart.
        Assert.Equal("http://localhost/", h.Get<NavigationManager>().Uri);
    }

    [Fact]
    public async Task Closing_a_document_tab_asks_first_keeps_it_on_No_and_closes_it_on_Yes()
    {
        await using var h = await Harness.Start();
        var tabs = h.Open<VerilenSiparislerYeni>();
        // A freshly opened VerilenSiparislerYeni tab has exactly one close button. That count is
        // how the test tells whether the tab still exists.
        tabs.WaitForAssertion(() => Assert.Single(tabs.FindAll(".tab-page-close")));

        await tabs.InvokeAsync(() => tabs.Find(".tab-page-close").Click());
        tabs.WaitForAssertion(() => Assert.Contains(Client.Utilities.Constants.PageCloseWarningMessage, tabs.Markup));
        // Answering Hayır must leave the tab open. The second close below asks again, which shows
        // the box appears on every close.
        await tabs.InvokeAsync(() => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Hayır")).Click());
        tabs.WaitForAssertion(() => Assert.Single(tabs.FindAll(".tab-page-close")));

        await tabs.InvokeAsync(() => tabs.Find(".tab-page-close").Click());
        tabs.WaitForAssertion(() => Assert.NotEmpty(tabs.FindAll(".quavinex-messagebox button")));
        await tabs.InvokeAsync(() => tabs.FindAll(".quavinex-messagebox button").First(b => b.TextContent.Contains("Evet")).Click());
        tabs.WaitForAssertion(() => Assert.Empty(tabs.FindAll(".tab-page-close")));
    }
}
