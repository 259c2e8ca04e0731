/*
 * Defines the root component, which renders the app-wide shortcut header, loading modal and
 * message box modal ahead of a router, and wraps the router in a cascading authentication state.
 * For a matched route, AuthorizeRouteView renders the page inside MainLayout when the user passes
 * the page's authorization rules, and otherwise renders RedirectLogin. After navigation, focus
 * moves to the page's first h1. An unmatched address gets a "Not found" title and an alert
 * paragraph inside the same MainLayout.
 */
using Client.Components;
using Client.Components.General;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Shared;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Serilog;
using RouteData = Microsoft.AspNetCore.Components.RouteData;

namespace Client;

public class App : ComponentBase
{
    [Inject] private IHttpContextAccessor httpAccess { get; set; }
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
    [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; } = null!;

    /// <summary>
    /// Each Open/Add call carries a fixed sequence number that the renderer uses to match nodes
    /// between renders. The numbers must be unique, rise in source order and never depend on
    /// runtime values.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // The three modals are siblings of the router, not children of it, so they stay mounted
        // across page navigations instead of being recreated with each page.
        __builder.OpenComponent<ShortcutHeader>(0);
        __builder.CloseComponent();
        __builder.AddMarkupContent(1, "\r\n");
        __builder.OpenComponent<LoadingModal>(2);
        __builder.CloseComponent();
        __builder.AddMarkupContent(3, "\r\n");
        __builder.OpenComponent<MessageBoxModal>(4);
        __builder.CloseComponent();
        __builder.AddMarkupContent(5, "\r\n\r\n");
        // Cascades the current AuthenticationState from the registered AuthenticationStateProvider
        // to every descendant. AuthorizeRouteView needs it to evaluate page authorization.
        __builder.OpenComponent<CascadingAuthenticationState>(6);
        __builder.AddAttribute(7, "ChildContent", (RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<Router>(8);
            // The router finds pages by scanning this assembly for components with route
            // templates, so pages in other assemblies are not matched.
            __builder2.AddComponentParameter(9, "AppAssembly", typeof(App).Assembly);
            __builder2.AddAttribute(10, "Found", (RenderFragment<RouteData>)((routeData) => (__builder3) =>
            {
                __builder3.OpenComponent<AuthorizeRouteView>(11);
                __builder3.AddComponentParameter(12, "RouteData", routeData);
                __builder3.AddComponentParameter(13, "DefaultLayout", typeof(MainLayout));
                // Used when the page requires authorization that the current user lacks, including
                // when the user is anonymous. RedirectLogin replaces the page rather than showing
                // a message.
                __builder3.AddAttribute(14, "NotAuthorized", (RenderFragment<AuthenticationState>)((context) => (__builder4) =>
                {
                    __builder4.OpenComponent<RedirectLogin>(15);
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(16, "\r\n            ");
                __builder3.OpenComponent<FocusOnNavigate>(17);
                __builder3.AddComponentParameter(18, "RouteData", routeData);
                // After each navigation, focus moves to the first element matching h1, if the page
                // has one.
                __builder3.AddComponentParameter(19, "Selector", "h1");
                __builder3.CloseComponent();
            }
            ));
            // Rendered when no route template matches the current address. It still uses
            // MainLayout, so the usual page frame surrounds the message.
            __builder2.AddAttribute(20, "NotFound", (RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<PageTitle>(21);
                __builder3.AddAttribute(22, "ChildContent", (RenderFragment)((__builder4) =>
                {
                    __builder4.AddContent(23, "Not found");
                }
                ));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(24, "\r\n            ");
                __builder3.OpenComponent<LayoutView>(25);
                __builder3.AddComponentParameter(26, "Layout", typeof(MainLayout));
                __builder3.AddAttribute(27, "ChildContent", (RenderFragment)((__builder4) =>
                {
                    __builder4.AddMarkupContent(28, "<p role=\"alert\">Sorry, there's nothing at this address.</p>");
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        __builder.CloseComponent();
    }
}
