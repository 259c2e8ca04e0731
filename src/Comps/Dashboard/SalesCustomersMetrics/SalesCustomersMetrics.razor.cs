/*
 * Supplies a Blazor component with its services through dependency injection and holds no logic of
 * its own. Each [Inject] property is filled by the renderer after the component is constructed and
 * before its lifecycle methods such as OnInitialized run, so none of them can be used from a
 * constructor.
 */
namespace Client.Pages.Comps.Dashboard.SalesCustomersMetrics
{
    using System.Net.Http;
    using QUAVINEXModels;
    using Client.Components.Resources;
    using Client.Components.Utilities;
    using Client.Services;
    using Client.Utilities;
    using DevExpress.Blazor;
    using DevExpress.Xpo;
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Authorization;
    using Microsoft.Extensions.Localization;
    using Microsoft.JSInterop;
    using Starterkit._keenthemes.libs;

    public partial class SalesCustomersMetrics: ComponentBase
    {
        /// <summary>
        /// Injection is resolved by property type, so the private setters and lowercase names have
        /// no effect on which service is supplied.
        /// </summary>
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        /// <summary>
        /// The default! initializer only silences nullable warnings; the injected instance replaces
        /// it, and an unregistered service makes component creation throw.
        /// </summary>
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; } = default!;
        [Inject] private ParametreService parametreler { get; set; } =default!;
        [Inject] private NavigationManager Navigation { get; set; } = default!;
        [Inject] private ShortcutManager ShortcutManager { get; set; } = default!;
        [Inject] private ApiService Api { get; set; } = default!;
        [Inject] private LoadingManager LoadingManager { get; set; } =default!;
        /// <summary>
        /// Leaving out default! here changes only compiler warnings, not runtime behaviour.
        /// </summary>
        [Inject] private IKTTheme KTTheme { get; set; }

    }
}
