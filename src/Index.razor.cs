/*
 * An authorized Blazor page at the site root whose markup is built by hand: a page title, a tab
 * layout with a static background, and a message box, keeping references to both components. After
 * the first render it subscribes to the shortcut manager's Pressed event, and Dispose
 * unsubscribes. Ctrl+Q closes the active tab of the layout supplied by TabPageManager, and F1
 * opens an external help page through JavaScript. RefreshDashboard forwards to the financial
 * metrics component when that reference is set.
 */
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Pages.Comps.Dashboard;
using Client.Pages.Comps.Dashboard.FinancialMetrics;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

namespace Client.Pages
{
    /// <summary>
    /// Only authenticated users can reach this route, and "/" makes it the landing page.
    /// </summary>
    [Authorize]
    [Route( "/" )]
    public class Index : ComponentBase, IDisposable
    {
        [Inject] private IJSRuntime JSRuntime { get; set; }
        [Inject] IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] PermissionManager permissionManager { get; set; }
        [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] MessageBoxManager messageBoxManager { get; set; }
        [Inject] AuthenticationStateProvider authProvider { get; set; }
        [Inject] HttpClient HttpClient { get; set; }
        [Inject] TabLayoutManager TabPageManager { get; set; }
        [Inject] EnumService EnumService { get; set; }
        [Inject] DateTimeService DateTimeService { get; set; }
        [Inject] IJSRuntime JsRuntime { get; set; }
        [Inject] AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] ParametreService parametreler { get; set; }
        [Inject] NavigationManager Navigation { get; set; }
        [Inject] ShortcutManager ShortcutManager { get; set; }
        [Inject] ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }
        public bool Switch { get; set; } = false;
        /// <summary>
        /// Set to true once after the first render; nothing here resets it.
        /// </summary>
        private bool _isMounted = false;
        public TabPageLayout TabLayout { get; set; } = null;
        public MessageBox MessageBox { get; set; } = null;
        /// <summary>
        /// Dispose uses a null-conditional call, so it works whether or not this reference was ever
        /// created.
        /// </summary>
        private DotNetObjectReference<Index> _objectReference;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The sequence numbers are fixed for each call site and must stay the same across
            // renders so the diff can match frames; gaps such as 3, 9 and 12 are allowed.
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title =>
            {
                title.AddContent(2, "QUAVINEX Dashboard");
            }));
            builder.CloseComponent();

            builder.OpenComponent<TabPageLayout>(4);
            builder.AddComponentParameter(5, "SaveAndLoadPages", false);
            builder.AddAttribute(6, "BackGroundPage", (RenderFragment)(background =>
            {
                background.AddMarkupContent(7, "<div id=\"kt_app_content\" class=\"app-content flex-column-fluid h-100 w-100 bg-quavinex-solid\"><div></div></div>");
            }));
            // TabLayout stays null until the layout component has been created during the first
            // render.
            builder.AddComponentReferenceCapture(8, value => TabLayout = (TabPageLayout)value);
            builder.CloseComponent();

            builder.OpenComponent<MessageBox>(10);
            builder.AddComponentReferenceCapture(11, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();

            // Defines a global function that forwards every document keydown event to a .NET
            // object's OnKeydown method. Each call adds another listener.
            builder.AddMarkupContent(13, "<script>\n    window.addKeydownEventListener = function (dotNetObject) {\n        document.addEventListener('keydown', function (event) {\n            dotNetObject.invokeMethodAsync('OnKeydown', event);\n        });\n    };\n</script>");
        }

        protected override void OnAfterRender(bool firstRender)
        {
            if( firstRender )
            {
                // Subscribing only on the first render keeps a single handler; doing it on every
                // render would make PressedKey run once for each extra subscription.
                ShortcutManager.Pressed += PressedKey;
            }

            base.OnAfterRender( firstRender );
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                _isMounted = true;
            }

            await base.OnAfterRenderAsync(firstRender);
        }

        public void Dispose()
        {
            if (ShortcutManager != null)
                ShortcutManager.Pressed -= PressedKey;
            _objectReference?.Dispose();
        }

        private void PressedKey(Object sender, ShortcutEventArgs e)
        {
            // The key must equal the string "q" exactly and the Ctrl flag must be set; any other
            // key is ignored unless it is "F1".
            if (e.Key == "q" && e.CtrlKey)
            {
                // Uses the layout registered with TabPageManager rather than the TabLayout field
                // captured above, and does nothing if either the layout or its active page is
                // null.
                var tabLayout = TabPageManager.GetTabLayout();
                if (tabLayout != null)
                {
                    var activePage = tabLayout.GetActivePage();
                    if (activePage != null)
                    {
                        tabLayout.ClosePage(activePage, true);
                    }
                }
            }
            else if (e.Key == "F1")
            {
                // Runs the JavaScript call through the component's dispatcher because the shortcut
                // event may be raised outside it; PressedKey does not wait for the returned task.
                InvokeAsync(async () =>
                {
                    // Calls window.open with "_blank", so the page opens in a new browser tab or
                    // window.
                    await JSRuntime.InvokeAsync<object>("open", "https://www.youtube.com/@example-channel", "_blank");
                });
            }
        }

        private FinancalMetrics FinancalMetricsRef;

        /// <summary>
        /// Does nothing while FinancalMetricsRef is null.
        /// </summary>
        async Task RefreshDashboard()
        {
            if (FinancalMetricsRef != null)
                await FinancalMetricsRef.RefreshDashboard();
        }
    }
}
