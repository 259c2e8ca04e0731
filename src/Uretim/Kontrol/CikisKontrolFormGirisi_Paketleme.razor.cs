/*
 * Shows the packaging exit-control form entry as a popup dialog hosted as a page inside the tab
 * layout. BuildRenderTree builds the markup by hand: a Popup whose body holds a two-column
 * GridView and a row of two buttons. The popup is not visible after the first render.
 * OnAfterRenderAsync calls Show once the component reference has been captured. Dismissing the
 * popup, or pressing the second button, goes through ClosePage, which asks the current tab layout
 * to remove this page.
 */
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Net.Http.Headers;

namespace Client.Pages.Uretim.Kontrol
{
    public class CikisKontrolFormGirisi_Paketleme : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject] IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; } = default!;
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = default!;
        [Inject] private MessageBoxManager messageBoxManager { get; set; } = default!;
        [Inject] private AuthenticationStateProvider authProvider { get; set; } = default!;
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; } = default!;

        [Inject] private EnumService EnumService { get; set; } = default!;
        [Inject] private DateTimeService DateTimeService { get; set; } = default!;
        [Inject] private IJSRuntime JsRuntime { get; set; } = default!;
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; } = default!;
        [Inject] private ParametreService parametreler { get; set; } = default!;
        [Inject] private NavigationManager Navigation { get; set; } = default!;
        [Inject] private ShortcutManager ShortcutManager { get; set; } = default!;
        [Inject] private ApiService Api { get; set; } = default!;
        [Inject] private LoadingManager LoadingManager { get; set; } = default!;
        [Inject] private IKTTheme KTTheme { get; set; } = default!;

        /// <summary>
        /// Default title. OnInitializedAsync replaces it with localized text before the first
        /// render.
        /// </summary>
        public string Title { get; set; } = "Çıkış Kontrol Form Giriş(Paketleme)";
        public string Id { get; set; } = "uretim_kontrol_cikiskontrolformgirispaketleme";
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// Expression-bodied, so it is always true and cannot be changed by callers.
        /// </summary>
        public bool SinglePage => true;
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Context;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        /// <summary>
        /// Backing field for FooterFragment. Nothing in this class assigns it, so it stays null
        /// unless the property is set from outside.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get { return _footerFragment; }
            set { _footerFragment = value; }
        }

        public bool FromPopup { get; set; }

        /// <summary>
        /// The component holds no resources to release; the empty body only satisfies IDisposable.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Filled by the reference capture in BuildRenderTree once the Popup has been rendered. It
        /// is null before that, which is why Show is called from OnAfterRenderAsync and not during
        /// initialization.
        /// </summary>
        protected Popup? popup { get; set; }

        /// <summary>
        /// The integer passed to each builder call is a sequence number that Blazor uses to match
        /// frames between renders, so each one is a fixed literal. The Body and Columns fragments
        /// continue the numbering inside their own builders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Popup>(0);
            // Close button, Escape and outside click all raise Closed, so every kind of dismissal
            // runs ClosePage and removes the page from the tab layout.
            builder.AddComponentParameter(1, "Closed", EventCallback.Factory.Create<PopupClosedEventArgs>(this, ClosePage));
            builder.AddComponentParameter(2, "Width", "60vw");
            builder.AddComponentParameter(3, "Height", "50vh");
            builder.AddComponentParameter(4, "ShowFooter", false);
            builder.AddComponentParameter(5, "ShowCloseButton", true);
            builder.AddComponentParameter(6, "CloseOnEscape", true);
            builder.AddComponentParameter(7, "CloseOnOutsideClick", true);
            builder.AddComponentParameter(8, "HeaderText", (string)Localizer["cikiskontrolformgirisipaketleme"]);
            // The popup context argument is not used. The lambda hands back the BuildPopupBody
            // method itself as the body fragment each time the popup renders it.
            builder.AddAttribute(9, "Body", (RenderFragment<IPopupElementInfo>)(popupContext => BuildPopupBody));
            builder.AddComponentReferenceCapture(47, value => popup = (Popup)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders the grid first, then a right-aligned flex row holding two buttons. Only the
        /// second button is given a Click handler here.
        /// </summary>
        private void BuildPopupBody(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridView>(10);
            builder.AddComponentParameter(11, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(12, "FocusedRowEnabled", true);
            builder.AddComponentParameter(13, "ShowFilterRow", true);
            builder.AddComponentParameter(14, "ShowRowContextMenu", true);
            builder.AddComponentParameter(15, "TextWrapEnabled", false);
            builder.AddComponentParameter(16, "style", "height: 90%; min-height: 25rem;");
            // Columns are passed as a separate fragment so the grid renders them inside its own
            // builder.
            builder.AddAttribute(17, "Columns", (RenderFragment)BuildGridColumns);
            builder.CloseComponent();

            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "d-flex mx-3 mt-3 align-items-center flex-wrap justify-content-end");

            builder.OpenComponent<DxButton>(32);
            builder.AddComponentParameter(33, "CssClass", "btn btn-active-primary d-flex flex-column py-3 mx-1");
            builder.AddComponentParameter(34, "style", "min-width: 80px;");
            builder.AddAttribute(35, "ChildContent", (RenderFragment<RenderFragment>)(context => content =>
            {
                content.OpenElement(36, "span");
                content.AddAttribute(37, "class", "m-0");
                content.AddContent(38, (string)Localizer["sec"]);
                content.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<DxButton>(40);
            builder.AddComponentParameter(41, "CssClass", "btn btn-active-primary d-flex flex-column py-3 mx-1");
            builder.AddComponentParameter(42, "style", "min-width: 80px;");
            builder.AddAttribute(43, "ChildContent", (RenderFragment<RenderFragment>)(context => content =>
            {
                content.OpenElement(44, "span");
                content.AddAttribute(45, "class", "m-0");
                content.AddContent(46, (string)Localizer["vazgec"]);
                content.CloseElement();
            }));
            // The cancel button closes the page by the same path as the popup's Closed event.
            builder.AddComponentParameter(48, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClosePage));
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// Adds two auto-width columns with a 160 px minimum, bound to the row fields named f1 and
        /// f2.
        /// </summary>
        private void BuildGridColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxGridDataColumn>(18);
            builder.AddComponentParameter(19, "Caption", (string)Localizer["ad"]);
            builder.AddComponentParameter(20, "FieldName", "f1");
            builder.AddComponentParameter(21, "MinWidth", 160);
            builder.AddComponentParameter(22, "Width", "auto");
            builder.CloseComponent();

            builder.OpenComponent<DxGridDataColumn>(24);
            builder.AddComponentParameter(25, "Caption", (string)Localizer["tur"]);
            builder.AddComponentParameter(26, "FieldName", "f2");
            builder.AddComponentParameter(27, "MinWidth", 160);
            builder.AddComponentParameter(28, "Width", "auto");
            builder.CloseComponent();
        }

        protected override Task OnAfterRenderAsync(bool firstRender)
        {
            // Show runs only on the first render. By then the reference capture has set popup, and
            // later re-renders do not call Show again.
            if (firstRender)
            {
                popup?.Show();
            }
            return base.OnAfterRenderAsync(firstRender);
        }

        private async Task ClosePage()
        {
            // GetTabLayout can return null. In that case nothing happens and the page stays open.
            var TabPageLayout = this.TabPageManager.GetTabLayout();
            if (TabPageLayout != null)
                await TabPageLayout.ClosePage(this, true);
        }

        protected override async Task OnInitializedAsync()
        {
            // Swaps the hard-coded Turkish default title for the localized text.
            Title = Localizer["cikiskontrolformgirispaketleme"];
        }


    }
}
