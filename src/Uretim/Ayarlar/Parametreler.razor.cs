/*
 * A Blazor page component reachable at the production-parameters address that renders a single
 * localized heading, built by hand in a render method instead of Razor markup. It declares a set
 * of injected services; only the localizer is read by the code here.
 */
using Client.Components;
using Client.Components.Attributes;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Net.Http;

namespace Client.Pages.Uretim.Ayarlar
{


    /// <summary>
    /// The tab attribute and the route carry the same path string, so keep the two in step when the
    /// address changes.
    /// </summary>
    [TabPage("Üretim Parametreleri", "/uretim/parametreler")]
    [Route("/uretim/parametreler")]
    public class UretimParametreler : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The sequence numbers 0 and 1 are what Blazor's renderer uses to match frames between
            // renders, so they must stay fixed literals that rise in source order.
            builder.OpenElement(0, "h3");
            // If the key has no entry in the resource, the localizer returns the key name itself
            // as the text.
            builder.AddContent(1, Localizer["uretimparametreleri"].Value);
            builder.CloseElement();
        }

        /// <summary>
        /// Blazor sets these properties through dependency injection before the first render; the
        /// null-forgiving initializers only silence nullable warnings.
        /// </summary>
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = null!;
        [Inject] private PermissionManager permissionManager { get; set; } = null!;
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = null!;
        [Inject] private MessageBoxManager messageBoxManager { get; set; } = null!;
        [Inject] private AuthenticationStateProvider authProvider { get; set; } = null!;
        [Inject] private HttpClient HttpClient { get; set; } = null!;
        [Inject] private TabLayoutManager TabPageManager { get; set; } = null!;
        [Inject] private EnumService EnumService { get; set; } = null!;
        [Inject] private DateTimeService DateTimeService { get; set; } = null!;
        [Inject] private IJSRuntime JsRuntime { get; set; } = null!;
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; } = null!;
        [Inject] private ParametreService parametreler { get; set; } = null!;
        [Inject] private NavigationManager Navigation { get; set; } = null!;
        [Inject] private ShortcutManager ShortcutManager { get; set; } = null!;
        [Inject] private ApiService Api { get; set; } = null!;
        [Inject] private LoadingManager LoadingManager { get; set; } = null!;
        [Inject] private IKTTheme KTTheme { get; set; } = null!;
    }
}
