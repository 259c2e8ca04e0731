/*
 * Provides the layout for authentication pages. It sets the browser title, places the page body in
 * a div that fills the whole viewport, and after the first render removes the
 * data-kt-app-page-loading attribute from the document body.
 */
using Client.Components.General;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using IKTTheme = Starterkit._keenthemes.libs.IKTTheme;

namespace Client.Shared;

public class AuthLayout : LayoutComponentBase
{
    [Inject] private IJSRuntime JS { get; set; }
    [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
    [Inject] private PermissionManager permissionManager { get; set; }
    [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
    [Inject] private MessageBoxManager? messageBoxManager { get; set; }
    [Inject] private AuthenticationStateProvider authProvider { get; set; }
    [Inject] private HttpClient HttpClient { get; set; }
    [Inject] private TabLayoutManager TabPageManager { get; set; }
    [Inject] private EnumService EnumService { get; set; }
    [Inject] private DateTimeService DateTimeService { get; set; }
    [Inject] private IJSRuntime JsRuntime { get; set; }
    [Inject] AuthStateMonitorService AuthMonitor { get; set; } = default!;
    [Inject] private ParametreService parametreler { get; set; }
    [Inject] private NavigationManager Navigation { get; set; }
    [Inject] private ShortcutManager ShortcutManager { get; set; }
    [Inject] private ApiService Api { get; set; }
    [Inject] private LoadingManager LoadingManager { get; set; }
    [Inject] private IKTTheme KTTheme { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<PageTitle>(0);
        __builder.AddAttribute(1, "ChildContent", (RenderFragment)((__builder2) =>
        {
            __builder2.AddContent(2, "QUAVINEX | Login");
        }
        ));
        __builder.CloseComponent();
        __builder.AddMarkupContent(3, "\r\n\r\n");
        // The 100vw by 100vh wrapper gives the login page the whole screen, with no surrounding
        // application layout around Body.
        __builder.OpenElement(4, "div");
        __builder.AddAttribute(5, "style", "width: 100vw;height: 100vh;");
        __builder.AddContent(6, Body);
        __builder.CloseElement();
    }

    /// <summary>
    /// Only the first render touches the body attribute, so later re-renders of the layout make no
    /// JavaScript calls. The 300 ms delay runs before the interop call, so the attribute stays on
    /// the body for at least that long after the layout first appears. The call is made here
    /// because JS interop is only usable once the component has rendered.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await base.OnAfterRenderAsync(firstRender);
        if (firstRender)
        {
            await Task.Delay(300);
            await JS.InvokeVoidAsync("document.body.removeAttribute", "data-kt-app-page-loading");
        }
    }

}
