/*
 * Sets up and starts the server-side Blazor web host. Main configures the builder in this order:
 * the shared configuration, services, trusted report assemblies, a named HTTP client, Serilog and
 * keyboard shortcuts. After Build it copies the web root path and the root service provider into
 * static holders, sets request localization, loads the theme JSON, builds the middleware and
 * endpoint pipeline, starts a background memory-clearing loop and the data protection helper, then
 * blocks in Run. The static holders stay empty until Build has run, so code must not read them
 * before startup finishes.
 */
using QUAVINEXModels.Filters;
using QUAVINEXModels.Interfaces;
using Client.Components.Utilities;
using Client.Hub;
using Client.Providers;
using Client.Reports;
using Client.Services;
using Client.Utilities;
using DevExpress.AspNetCore;
using DevExpress.Blazor.Localization;
using DevExpress.Blazor.Reporting;
using DevExpress.Utils;
using DevExpress.Utils.DirectXPaint;
using DevExpress.XtraReports.Web.Extensions;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Server.ProtectedBrowserStorage;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Localization;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Primitives;
using Serilog;
using Starterkit._keenthemes;
using Starterkit._keenthemes.libs;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Mail;
using System.Net.Security;
using System.Threading;
using static DevExpress.Xpo.DB.DataStoreLongrunnersWatch;

namespace Client
{
    public class Program
    {
        /// <summary>
        /// Set once, after Build, from the resolved web root; it is null until then.
        /// </summary>
        public static string WWWROOT_PATH { get; private set; }
        /// <summary>
        /// Calls MemoryManager.ClearMemory, then waits 20000 ms (20 s), forever. Because it is
        /// async void, the thread started for it runs only up to the first await; later rounds
        /// continue on thread-pool threads, and the caller cannot observe any exception.
        /// </summary>
        private async static void ClearMemoryPeriodically() { while (true) { MemoryManager.ClearMemory(); await Task.Delay(20000); } }
        public static void Main(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);

            // Must run first: the Serilog setup below reads its connection string through
            // ConfigManager.Get.
            ConfigManager.SetConfig(builder.Configuration);

            // Add services to the container.
            builder.Services.AddRazorPages().AddViewLocalization().AddDataAnnotationsLocalization();


            // A circuit whose browser disconnects is kept for two hours so the user can reconnect
            // to it, and up to 30 render batches may wait for acknowledgement before rendering is
            // held back.
            builder.Services.AddServerSideBlazor().AddCircuitOptions(options => {
                options.DisconnectedCircuitRetentionPeriod = TimeSpan.FromHours(2);
                options.MaxBufferedUnacknowledgedRenderBatches = 30;
            });

            // HER ÞEY CONFIGURATION SONRASI EKLENECEK
            var referencedAssemblies = AppDomain.CurrentDomain.GetAssemblies()
                .Where(l => l.Location.Contains("QUAVINEXModels.dll"));

            // Only assemblies already loaded into the AppDomain are searched. If QUAVINEXModels.dll
            // has not been loaded by this point, no assembly is registered as trusted for report
            // deserialization.
            if (referencedAssemblies.Any())
            {
                // A type matches when it implements IReportModel directly or through a base type,
                // because GetInterfaces returns inherited interfaces. Every match belongs to the
                // same first assembly, so that assembly is registered once per matching type.
                foreach (var r in referencedAssemblies.First().DefinedTypes.Where
                    (p1 => p1.GetInterfaces().Where(paramInterface => paramInterface == typeof(IReportModel)).Count() > 0))
                {
                    DeserializationSettings.RegisterTrustedAssembly(r.Assembly);
                }
            }


            builder.Services.AddControllers();
            builder.Services.AddDevExpressBlazorReporting();
            builder.Services.AddDevExpressServerSideBlazorReportViewer();

            // The relative path resolves against the content root; WebRootPath read after Build
            // reflects it.
            builder.WebHost.UseWebRoot("wwwroot");


            // Serves static assets from referenced projects and packages, such as library
            // stylesheets and scripts.
            builder.WebHost.UseStaticWebAssets();
            builder.Services.AddHttpContextAccessor();
            builder.Services.AddScoped<ProtectedLocalStorage>();
            builder.Services.AddScoped<ShortcutManager>();

            // Replaces the default provider. It is scoped, so each circuit gets its own
            // authentication state.
            builder.Services.AddScoped<AuthenticationStateProvider, CustomAuthStateProvider>();
            builder.Services.AddScoped<ApiService>();
            builder.Services.AddScoped<ParametreService>();
            builder.Services.AddScoped<AuthStateMonitorService>();
            builder.Services.AddScoped<SelectBoxManager>();
            builder.Services.AddScoped<ComponentsHelper>();
            builder.Services.AddScoped<LoadingManager>();
            builder.Services.AddScoped<MessageBoxManager>();
            builder.Services.AddScoped<TabLayoutManager>();
            builder.Services.AddScoped<DateTimeService>();

            builder.Services.AddScoped<EnumService>();




            builder.Services.AddScoped<ModernSelectBoxGridDataSources>();
            builder.Services.AddScoped<PermissionManager>();



            // A single HttpClient instance is shared by every circuit and request.
            builder.Services.AddSingleton<HttpClient>();

            builder.Services.AddScoped<Client.Components.Interface.ITabLayoutSessionManager, TabLayoutSessionManager>();


            builder.Services.AddSingleton<IKTTheme, KTTheme>();
            builder.Services.AddSingleton<IBootstrapBase, BootstrapBase>();
            builder.Services.AddSingleton<IHttpContextAccessor, HttpContextAccessor>();

            builder.Services.AddSingleton<IDxLocalizationService, LocalizationService>();
            // Scoped, so report storage gets a fresh instance for each circuit or request scope.
            builder.Services.AddScoped<ReportStorageWebExtension, CustomReportStorageWebExtension>();

            builder.Services.AddAuthenticationCore();
            builder.Services.AddAuthorizationCore();

            // One instance lives for the whole process, so any state kept in it outlives single
            // hub connections.
            builder.Services.AddSingleton<ConnectionMapping>();
            builder.Services.AddSignalR();

            // AddLocalization further down uses TryAdd, so it does not replace this factory or the
            // open generic mapping below. Every IStringLocalizer<T> is therefore created through
            // DbStringLocalizerFactory.
            builder.Services.AddSingleton<IStringLocalizerFactory, DbStringLocalizerFactory>();
            builder.Services.AddTransient(typeof(IStringLocalizer<>), typeof(StringLocalizer<>));
            builder.Services.AddScoped<GridViewTemplateStateService>();

            // Named client; it is obtained through IHttpClientFactory by the name "TestClient" and
            // gives up on a request after 30 seconds.
            builder.Services.AddHttpClient("TestClient", client =>
            {
                client.Timeout = TimeSpan.FromSeconds(30);
            }).ConfigurePrimaryHttpMessageHandler(() =>
            {
                // The callback returns true only when sslPolicyErrors is None, so a name mismatch,
                // an untrusted chain or a missing certificate rejects the connection.
                return new HttpClientHandler
                {
                    ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None,
                };
            });
            builder.Services.AddLocalization();
           

            #region Serilog
            // Everything from Verbose up enters the pipeline, but only Error and Fatal events
            // reach the SQL table, which is created if absent. The extra columns are filled from
            // event properties of the same names, for example pushed through LogContext, which
            // Enrich.FromLogContext picks up. If building the logger throws, the exception is
            // discarded and Log.Logger keeps its previous value.
            try
            {
                Log.Logger = new LoggerConfiguration()
                    .MinimumLevel.Verbose()
                    .WriteTo.Logger(lc => lc.Filter.ByIncludingOnly(le => le.Level >= Serilog.Events.LogEventLevel.Error).WriteTo
                        .MSSqlServer(
                            connectionString: ConfigManager.Get("Custom:CSLGConnectionString"),
                            sinkOptions: new Serilog.Sinks.MSSqlServer.MSSqlServerSinkOptions { TableName = "TBL_ERROR_BLAZOR", AutoCreateSqlTable = true },
                            columnOptions: new Serilog.Sinks.MSSqlServer.ColumnOptions
                            {
                                AdditionalColumns = new List<Serilog.Sinks.MSSqlServer.SqlColumn> {
                                    new Serilog.Sinks.MSSqlServer.SqlColumn { ColumnName = "userId", DataType = System.Data.SqlDbType.Int, AllowNull = true, DataLength = -1 },
                                    new Serilog.Sinks.MSSqlServer.SqlColumn { ColumnName = "domain", DataType = System.Data.SqlDbType.NVarChar, AllowNull = true, DataLength = -1 },
                                    new Serilog.Sinks.MSSqlServer.SqlColumn { ColumnName = "activePage", DataType = System.Data.SqlDbType.NVarChar, AllowNull = true, DataLength = -1 },
                                    new Serilog.Sinks.MSSqlServer.SqlColumn { ColumnName = "status", DataType = System.Data.SqlDbType.NVarChar, AllowNull = true, DataLength = -1 },
                                    new Serilog.Sinks.MSSqlServer.SqlColumn { ColumnName = "ipAddress", DataType = System.Data.SqlDbType.NVarChar, AllowNull = true, DataLength = -1 },
                                    new Serilog.Sinks.MSSqlServer.SqlColumn { ColumnName = "last5Requests", DataType = System.Data.SqlDbType.NVarChar, AllowNull = true, DataLength = -1 }
                                }
                            })
                        )
                    .Enrich.FromLogContext()
                    .CreateLogger();
            }
            catch (Exception ex)
            {

            }
            // Routes the framework's ILogger output through Log.Logger as configured above.
            builder.Host.UseSerilog();
            #endregion

            // Klavye kýsayollarýnýn yapýlandýrýlmasý
            ConfigureShortcuts();



            var app = builder.Build();
            var wwwrootPath = app.Environment.WebRootPath;
            Program.WWWROOT_PATH = wwwrootPath;
            // Copied into a second static holder so code outside Program can read the same path.
            ProjectPathManager.WWWROOT_PATH = wwwrootPath;


            // Desteklenen kültürleri belirtiyoruz.
            var supportedCultures = new[] { "tr-TR", "en-US" };

            // Lokalizasyon ayarlarýný tanýmlýyoruz.
            //Varsayýlan dil TR
            var localizationOptions = new RequestLocalizationOptions()
                .SetDefaultCulture("tr-TR")
                .AddSupportedCultures(supportedCultures)
                .AddSupportedUICultures(supportedCultures);

                // This list replaces the default query string, cookie and header providers, so
                // this callback alone decides the culture.
                localizationOptions.RequestCultureProviders = new List<IRequestCultureProvider>
                {
                    new CustomRequestCultureProvider(async context =>
                    {
                        // Önce cookie'den kontrol et (Blazor tarafýndan set edilen)
                        var cookieValue = context.Request.Cookies["lang"];
                        // The cookie uses the "c=...|uic=..." format. If it is present but
                        // malformed, ParseCookieValue returns null, Accept-Language is not
                        // consulted, and the default tr-TR applies.
                        if (!string.IsNullOrEmpty(cookieValue))
                        {
                            // Cookie'deki deðeri parse et
                            return CookieRequestCultureProvider.ParseCookieValue(cookieValue);
                        }

                        // Cookie yoksa tarayýcý dilini kontrol et
                        var userLangs = context.Request.Headers["Accept-Language"].ToString();
                        // Only the first entry counts, compared case-sensitively. "en-US,en;q=0.9"
                        // gives en-US; "en-GB,en-US" gives en-GB, which is unsupported, so tr-TR
                        // applies; "en-US;q=0.8" keeps its suffix and also falls back to tr-TR.
                        var firstLang = userLangs?.Split(',').FirstOrDefault();

                        // Ýstenen dil desteklenen diller arasýnda mý
                        var culture = supportedCultures.Contains(firstLang)
                            ? firstLang
                            : "tr-TR"; // Varsayýlan

                        return new ProviderCultureResult(culture, culture);
                    })
                };

            // Lokalizasyon middleware'ini ekliyoruz.
            app.UseRequestLocalization(localizationOptions);

            // Tema dosyalarýný yükle
            var builder1 = new ConfigurationBuilder().AddJsonFile("_keenthemes/config/themesettings.json");
            // Neither file is marked optional, so a missing file throws here and startup stops.
            var themeAppSettings = builder1.Build();

            var builder2 = new ConfigurationBuilder().AddJsonFile("_keenthemes/config/icons.json");
            var iconsAppSettings = builder2.Build();

            // Statik yapýlandýrmalar
            KTThemeSettings.init(themeAppSettings);
            KTIconsSettings.init(iconsAppSettings);

            // Outside Development, unhandled errors render the /Error page and responses carry an
            // HSTS header.
            if (!app.Environment.IsDevelopment())
            {
                app.UseExceptionHandler("/Error");
                app.UseHsts();
            }

            app.UseHttpsRedirection();
            // Placed before routing, so requests for existing static files are answered without
            // reaching the Blazor endpoints.
            app.UseStaticFiles();
            app.MapControllers();
            app.UseRouting();

            app.MapBlazorHub();
            // Fallback endpoints have the lowest priority, so the hub routes and controllers still
            // win, and any other path renders _Host for Blazor routing.
            app.MapFallbackToPage("/_Host");

    
            app.MapHub<UserSessionHub>("/usersessionhub");

            LogService.Initialize();
            // Started before Run, so the loop runs for the life of the process.
            new Thread(ClearMemoryPeriodically).Start();

            // Resolved from the built root provider; it is available only after Build.
            var dataProtectionProvider = app.Services.GetRequiredService<IDataProtectionProvider>();

            // ModernSelectBoxGridColumns generic yöntemleri için service provider ayarla
            ModernSelectBoxGridColumns.ServiceProvider = app.Services;

            // Data protected under one purpose string cannot be unprotected under another: the
            // bank and shop sign-ins unprotect the session that CustomAuthStateProvider stores
            // under "BYM_SESSION_PURPOSE_KEY_2025".
            DataProtectionHelper.Initialize(dataProtectionProvider, "BYM_SESSION_PURPOSE_KEY_2025");

            // Blocks until the host shuts down; nothing after this line runs during normal
            // operation.
            app.Run();
        }




        /// <summary>
        /// Registers six keys: four plain function keys, and Q and B with the first flag set,
        /// matching their Ctrl comments. AddFilter is static, so these calls need no
        /// ShortcutManager instance and run once, before Build.
        /// </summary>
        private static void ConfigureShortcuts()
        {
            // F1 - Yardým
            ShortcutManager.AddFilter("F1", false, false, false);

            // F2 - Ekle
            ShortcutManager.AddFilter("F2", false, false, false);

            // F4 - Düzenle / Kaydet (iþlevi mevcut duruma göre deðiþir)
            ShortcutManager.AddFilter("F4", false, false, false);

            // F5 - Yenile
            ShortcutManager.AddFilter("F5", false, false, false);

            // Ctrl+Q - Çýkýþ
            ShortcutManager.AddFilter("Q", true, false, false);

            // Ctrl+B - Geri
            ShortcutManager.AddFilter("B", true, false, false);

        }

    }
}
