using Bunit;
using Client.Components.General;
using Client.Components.Utilities;
using Client.Hub;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor.Localization;
using DevExpress.Blazor.Reporting;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Server.ProtectedBrowserStorage;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json.Linq;
using Starterkit._keenthemes;
using Starterkit._keenthemes.libs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Client.Tests;

/// <summary>
/// One test's world: the API stand-in on a free loopback port with a fresh data folder, and a bunit
/// context with the program's services registered as Program.cs registers them.
/// </summary>
public sealed class Harness : IAsyncDisposable
{
    public const string Kullanici = "admin";
    public const string Sifre = "Admin123!";

    private readonly WebApplication api;
    public string DataFolder { get; }
    public BunitContext Ctx { get; } = new BunitContext();

    private Harness(WebApplication api, string dataFolder)
    {
        this.api = api;
        DataFolder = dataFolder;
    }

    public static async Task<Harness> Start()
    {
        // The screens load off the renderer and redraw later; under a loaded machine that takes longer than bunit's default second.
        BunitContext.DefaultWaitTimeout = TimeSpan.FromSeconds(5);
        var folder = Path.Combine(Path.GetTempPath(), "client-tests-" + Guid.NewGuid().ToString("N"));
        var api = ApiServer.Program.Build(new[] { "--Urls=http://127.0.0.1:0", "--DataFolder=" + folder, "--RequestLog=false" });
        await api.StartAsync();
        var h = new Harness(api, folder);
        h.Register(api.Urls.First());
        return h;
    }

    private void Register(string apiAddress)
    {
        var config = new ConfigurationManager();
        config["Custom:ApiAddress"] = apiAddress;
        ConfigManager.SetConfig(config);

        Ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        var s = Ctx.Services;
        s.AddSingleton<IConfiguration>(config);
        s.AddDataProtection();
        s.AddHttpContextAccessor();
        s.AddScoped<ProtectedLocalStorage>();
        s.AddScoped<ShortcutManager>();
        s.AddScoped<AuthenticationStateProvider, CustomAuthStateProvider>();
        s.AddScoped<ApiService>();
        s.AddScoped<ParametreService>();
        s.AddScoped<AuthStateMonitorService>();
        s.AddScoped<SelectBoxManager>();
        s.AddScoped<ComponentsHelper>();
        s.AddScoped<LoadingManager>();
        s.AddScoped<MessageBoxManager>();
        s.AddScoped<TabLayoutManager>();
        s.AddScoped<DateTimeService>();
        s.AddScoped<EnumService>();
        s.AddScoped<ModernSelectBoxGridDataSources>();
        s.AddScoped<PermissionManager>();
        s.AddSingleton<HttpClient>();
        s.AddScoped<Client.Components.Interface.ITabLayoutSessionManager, TabLayoutSessionManager>();
        s.AddSingleton<IKTTheme, KTTheme>();
        s.AddSingleton<IBootstrapBase, BootstrapBase>();
        s.AddSingleton<IDxLocalizationService, LocalizationService>();
        s.AddDevExpressBlazorReporting();
        s.AddScoped<DevExpress.XtraReports.Web.Extensions.ReportStorageWebExtension, Client.Reports.CustomReportStorageWebExtension>();
        s.AddSingleton<ConnectionMapping>();
        s.AddSingleton<IStringLocalizerFactory, DbStringLocalizerFactory>();
        s.AddTransient(typeof(IStringLocalizer<>), typeof(StringLocalizer<>));
        s.AddScoped<GridViewTemplateStateService>();
        s.AddHttpClient("TestClient");
        s.AddAuthorizationCore();
        ModernSelectBoxGridColumns.ServiceProvider = Ctx.Services;
    }

    public T Get<T>() where T : notnull => Ctx.Services.GetRequiredService<T>();

    /// <summary>Signs in through the program's login page with the seed's user.</summary>
    public IRenderedComponent<Client.Pages.Login> Login(string kullanici = Kullanici, string sifre = Sifre)
    {
        var login = Ctx.Render<Client.Pages.Login>();
        // Screens rendered before (the left menu) go on loading on the renderer: each field is found and typed on its turn.
        login.InvokeAsync(() => login.Find("#eposta").Change(kullanici)).GetAwaiter().GetResult();
        login.InvokeAsync(() => login.Find("#sifre").Change(sifre)).GetAwaiter().GetResult();
        login.InvokeAsync(() => login.Find("form").Submit()).GetAwaiter().GetResult();
        return login;
    }

    /// <summary>
    /// Opens a screen as the menu does behind its licence check: LeftMenu.OpenPageTabLayout calls the
    /// tab layout's OpenPage&lt;T&gt; with ("LEFTMENUCLICK", 123).
    /// </summary>
    public IRenderedComponent<TabPageLayout> Open<T>()
    {
        Login();
        var tabs = Ctx.Render<TabPageLayout>();
        tabs.InvokeAsync(() => tabs.Instance.OpenPage<T>(("LEFTMENUCLICK", 123))).GetAwaiter().GetResult();
        return tabs;
    }

    /// <summary>
    /// Opens a screen in the program's frame (MainLayout), which joins the select boxes to their
    /// endpoints: the screens and popups that pick records through them open so, as the menu does.
    /// </summary>
    public async Task<IRenderedComponent<TabPageLayout>> OpenInFrame<T>()
    {
        Login();
        var cerceve = Ctx.Render<Client.Shared.MainLayout>();
        cerceve.WaitForAssertion(() => Assert.True(Get<PermissionManager>().Initialized));
        var tabs = cerceve.FindComponent<TabPageLayout>();
        await tabs.InvokeAsync(() => tabs.Instance.OpenPage<T>(("LEFTMENUCLICK", 123)));
        return tabs;
    }

    /// <summary>Chooses a company through the left menu's company switch; returns once the session is the chosen company's.</summary>
    public async Task FirmayaGec(IRenderedComponent<Client.Pages.Comps.LeftMenu> menu, string firma)
    {
        var oturumDegisti = new TaskCompletionSource();
        Get<AuthenticationStateProvider>().AuthenticationStateChanged += _ => oturumDegisti.TrySetResult();
        await menu.InvokeAsync(() => menu.FindAll("button.user-popup-item").First(b => b.TextContent.Contains("firmadegistir")).Click());
        // The menu's picker opens on the first company; picking another closes it.
        menu.WaitForAssertion(() => Assert.NotEmpty(menu.FindAll(".company-tree .dxbl-active")));
        await menu.InvokeAsync(() => menu.FindAll(".company-tree .dxbl-treeview-item-text").First(n => n.TextContent.Trim() == firma).Click());
        await oturumDegisti.Task.WaitAsync(TimeSpan.FromSeconds(5));
    }

    /// <summary>The records the stand-in keeps for a table (one JSON file a table).</summary>
    public JArray Stored(string table)
    {
        var file = Path.Combine(DataFolder, table.Replace('/', '_') + ".json");
        return File.Exists(file) ? JArray.Parse(File.ReadAllText(file)) : new JArray();
    }

    public async ValueTask DisposeAsync()
    {
        await Ctx.DisposeAsync();
        await api.StopAsync();
        await api.DisposeAsync();
        try { Directory.Delete(DataFolder, true); } catch (IOException) { }
    }
}
