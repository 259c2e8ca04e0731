using Microsoft.AspNetCore.Components.Rendering;
namespace Client.Pages.Comps
{
    public class Footer : Microsoft.AspNetCore.Components.ComponentBase
    {
        /// <summary>
        /// Each OpenElement is closed by a later CloseElement in reverse order of opening. The
        /// integer first arguments are sequence numbers that Blazor uses to diff one render against
        /// the next, so each must stay a fixed literal tied to its position; a new node needs its
        /// own unused number.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "id", "kt_app_footer");
            __builder.AddAttribute(2, "class", "app-footer");
            __builder.OpenElement(3, "div");
            // The container stacks its children vertically on narrow screens and lays them in a
            // row from the md breakpoint up. The order classes on the year block (order-2,
            // order-md-1) and the menu (order-1) put the menu first when stacked and the year
            // block first in the row.
            __builder.AddAttribute(4, "class", "app-container container-fluid d-flex flex-column flex-md-row flex-center flex-md-stack py-3");
            __builder.OpenElement(5, "div");
            __builder.AddAttribute(6, "class", "text-gray-900 order-2 order-md-1");
            __builder.OpenElement(7, "span");
            __builder.AddAttribute(8, "class", "text-muted fw-semibold me-1");
            __builder.AddContent(9, DateTime.Now.Year);
            __builder.AddContent(10, "©");
            __builder.CloseElement();
            // This whitespace-only markup keeps the gap between the span and the link.
            __builder.AddMarkupContent(11, "\r\n            ");
            // AddMarkupContent inserts its string as raw HTML without encoding, so any edit here
            // must stay valid HTML with escaped quotes. tabindex -1 keeps the link out of keyboard
            // tab order, and target _blank opens it in a new tab.
            __builder.AddMarkupContent(12, "<a tabindex=\"-1\" href=\"https://vendor.example\" target=\"_blank\" class=\"text-gray-800 text-hover-primary\">Example Soft</a>");
            __builder.CloseElement();
            __builder.AddMarkupContent(13, "\r\n        ");
            __builder.AddMarkupContent(14, "<ul class=\"menu menu-gray-600 menu-hover-primary fw-semibold order-1\"><li class=\"menu-item\"><a tabindex=\"-1\" href=\"https://vendor.example/biz-kimiz\" target=\"_blank\" class=\"menu-link px-2\">About</a></li>\r\n            <li class=\"menu-item\"><a tabindex=\"-1\" href=\"https://vendor.example/bize-ulasin\" target=\"_blank\" class=\"menu-link px-2\">Support</a></li></ul>");
            __builder.CloseElement();
            __builder.CloseElement();
        }
        /// <summary>
        /// Injected properties are filled by the dependency injection container before the
        /// component first renders; if any of these services is not registered, creating the
        /// component fails.
        /// </summary>
        [Microsoft.AspNetCore.Components.InjectAttribute] private Microsoft.Extensions.Localization.IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private Client.Services.MessageBoxManager messageBoxManager { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider authProvider { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private System.Net.Http.HttpClient HttpClient { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private Client.Services.EnumService EnumService { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private Client.Services.DateTimeService DateTimeService { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private Client.Services.AuthStateMonitorService AuthMonitor { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private Client.Services.ParametreService parametreler { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private Microsoft.AspNetCore.Components.NavigationManager Navigation { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private Client.Services.ApiService Api { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private Client.Services.LoadingManager LoadingManager { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }
    }
}
