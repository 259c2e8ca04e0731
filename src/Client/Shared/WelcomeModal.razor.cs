/*
 * Shows a one-off welcome dialog that offers a guided tour. A caller opens it with Show. The
 * start-tour button hides it, records on the server that the tour with code ilk_giris has been
 * seen, and then starts the JavaScript tour. The skip button hides it and records the same flag
 * without starting the tour. The dialog and its overlay render only while _visible is true, but
 * the style block is emitted on every render.
 */
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

namespace Client.Shared;

public class WelcomeModal : ComponentBase
{
    [Inject] private AuthenticationStateProvider AuthStateProvider { get; set; }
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
    [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; } = null!;

    /// <summary>
    /// Controls whether the overlay and dialog are rendered. It starts false, so only the styles
    /// appear until Show is called.
    /// </summary>
    private bool _visible = false;

    /// <summary>
    /// Sequence numbers 0 to 19 belong to the conditional dialog and 20 to the style block. This
    /// lets the renderer keep the style block as the same node whether or not the dialog is
    /// present.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        if (_visible)
        {
            // The overlay (z-index 1050) covers the page just below the dialog (1051), so clicks
            // outside the dialog land on the overlay instead of the page. The overlay has no
            // handler, so clicking it does not close the dialog.
            __builder.AddMarkupContent(0, "<div class=\"quavinex-welcome-overlay\"></div>");
            __builder.OpenElement(1, "div");
            __builder.AddAttribute(2, "class", "quavinex-welcome-modal");
            __builder.AddAttribute(3, "role", "dialog");
            __builder.AddAttribute(4, "aria-modal", "true");
            __builder.AddAttribute(5, "aria-labelledby", "welcomeTitle");
            __builder.AddMarkupContent(6, "<div class=\"quavinex-welcome-icon\"><i class=\"fas fa-layer-group\"></i></div>\r\n        ");
            __builder.AddMarkupContent(7, "<h2 class=\"quavinex-welcome-title\" id=\"welcomeTitle\">QUAVINEX Bulut ERP'ye Hoş Geldiniz</h2>\r\n        ");
            __builder.AddMarkupContent(8, "<p class=\"quavinex-welcome-desc\">\r\n            Sistemi kısaca tanımak için kısa bir tur başlatabilirsiniz.\r\n        </p>\r\n        ");
            __builder.OpenElement(9, "div");
            __builder.AddAttribute(10, "class", "quavinex-welcome-actions");
            __builder.OpenElement(11, "button");
            __builder.AddAttribute(12, "class", "quavinex-btn quavinex-btn-primary");
            // Both handlers are created with this component as the receiver, so Blazor re-renders
            // the component after each one finishes. That re-render is what removes the dialog
            // after Dismiss, which does not call StateHasChanged itself.
            __builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, StartTour));
            __builder.AddMarkupContent(14, "Turu Başlat");
            __builder.CloseElement();
            __builder.AddMarkupContent(15, "\r\n            ");
            __builder.OpenElement(16, "button");
            __builder.AddAttribute(17, "class", "quavinex-btn quavinex-btn-secondary");
            __builder.AddAttribute(18, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new Action(Dismiss)));
            __builder.AddMarkupContent(19, "Şimdilik Geç");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }
        // The rules include dark variants that apply when an ancestor carries
        // data-bs-theme="dark", switching the dialog, description and secondary button colours.
        __builder.AddMarkupContent(20, "<style>\r\n    .quavinex-welcome-overlay {\r\n        position: fixed;\r\n        inset: 0;\r\n        background: rgba(0, 0, 0, 0.45);\r\n        z-index: 1050;\r\n    }\r\n\r\n    .quavinex-welcome-modal {\r\n        position: fixed;\r\n        top: 50%;\r\n        left: 50%;\r\n        transform: translate(-50%, -50%);\r\n        z-index: 1051;\r\n        background: #fff;\r\n        border-radius: 8px;\r\n        padding: 40px 48px;\r\n        width: 420px;\r\n        max-width: calc(100vw - 32px);\r\n        text-align: center;\r\n        box-shadow: 0 8px 32px rgba(0, 0, 0, 0.18);\r\n    }\r\n\r\n    [data-bs-theme=\"dark\"] .quavinex-welcome-modal {\r\n        background: #1e293b;\r\n        color: #f1f5f9;\r\n    }\r\n\r\n    .quavinex-welcome-icon {\r\n        font-size: 2.2rem;\r\n        color: #3b82f6;\r\n        margin-bottom: 16px;\r\n    }\r\n\r\n    .quavinex-welcome-title {\r\n        font-size: 1.25rem;\r\n        font-weight: 600;\r\n        margin-bottom: 12px;\r\n        color: inherit;\r\n    }\r\n\r\n    .quavinex-welcome-desc {\r\n        font-size: 0.92rem;\r\n        color: #64748b;\r\n        margin-bottom: 28px;\r\n        line-height: 1.6;\r\n    }\r\n\r\n    [data-bs-theme=\"dark\"] .quavinex-welcome-desc {\r\n        color: #94a3b8;\r\n    }\r\n\r\n    .quavinex-welcome-actions {\r\n        display: flex;\r\n        gap: 12px;\r\n        justify-content: center;\r\n    }\r\n\r\n    .quavinex-btn {\r\n        padding: 9px 22px;\r\n        border-radius: 6px;\r\n        font-size: 0.88rem;\r\n        font-weight: 500;\r\n        border: none;\r\n        cursor: pointer;\r\n        transition: opacity 0.15s;\r\n    }\r\n\r\n    .quavinex-btn:hover { opacity: 0.85; }\r\n\r\n    .quavinex-btn-primary {\r\n        background: #3b82f6;\r\n        color: #fff;\r\n    }\r\n\r\n    .quavinex-btn-secondary {\r\n        background: #f1f5f9;\r\n        color: #475569;\r\n    }\r\n\r\n    [data-bs-theme=\"dark\"] .quavinex-btn-secondary {\r\n        background: #334155;\r\n        color: #cbd5e1;\r\n    }\r\n</style>");
    }

    /// <summary>
    /// A caller holding a reference to this component opens the dialog here. StateHasChanged is
    /// required because the call does not come from one of this component's own event handlers, so
    /// nothing else would trigger a re-render.
    /// </summary>
    public void Show()
    {
        _visible = true;
        StateHasChanged();
    }

    /// <summary>
    /// The server call is started but not awaited, so the dialog closes without waiting for the
    /// flag to be recorded.
    /// </summary>
    private void Dismiss()
    {
        _visible = false;
        _ = MarkAsSeenAsync();
    }

    /// <summary>
    /// StateHasChanged queues the hidden state. Awaiting the server call and then Task.Yield gives
    /// the renderer a chance to remove the dialog before quavinexTour.startTour runs, so the tour
    /// does not start underneath the welcome overlay.
    /// </summary>
    private async Task StartTour()
    {
        _visible = false;
        StateHasChanged();
        await MarkAsSeenAsync();
        await Task.Yield();
        await JS.InvokeVoidAsync("quavinexTour.startTour");
    }

    /// <summary>
    /// Runs Api.Send on a thread-pool thread, sending tourCode ilk_giris to the TourMarkAsSeen
    /// endpoint. The returned task completes when Send returns, and its bool result is never read.
    /// </summary>
    private Task MarkAsSeenAsync() => Task.Run(() =>
    {
        Api.Send<bool>(EndPoints.TourMarkAsSeen, ("tourCode", "ilk_giris"));
    });
}
