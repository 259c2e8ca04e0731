/*
 * Shows the shipment exit-control form entry as a modal popup registered as a single page in the
 * tab layout. The whole UI is built in BuildRenderTree: a Popup with a header, a two-column grid
 * and two buttons underneath. The first render only creates the popup; OnAfterRenderAsync then
 * opens it using the captured reference. Every way of leaving the dialog, whether Closed or the
 * cancel button, reaches ClosePage, which removes the page from the current tab layout.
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
    public class CikisKontrolFormGirisi_Sevk : ComponentBase, ITabLayoutPage, IDisposable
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
        /// Initial title, overwritten with the localized value in OnInitializedAsync.
        /// </summary>
        public string Title { get; set; } = "Çıkış Kontrol Form Giriş(Sevk)";
        public string Id { get; set; } = "uretim_kontrol_cikiskontrolformgirissevk";
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// Always true, since it is an expression-bodied property with no setter.
        /// </summary>
        public bool SinglePage => true;
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Context;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        /// <summary>
        /// Storage behind FooterFragment. It is never assigned in this class, so it is null unless
        /// set through the property.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get { return _footerFragment; }
            set { _footerFragment = value; }
        }

        public bool FromPopup { get; set; }
        /// <summary>
        /// Holds nothing to free; the empty method only fulfils IDisposable.
        /// </summary>
        public void Dispose()
        {
        }
        /// <summary>
        /// Assigned by AddComponentReferenceCapture when the Popup renders. It is still null during
        /// initialization, so opening the popup waits for OnAfterRenderAsync.
        /// </summary>
        protected Popup? popup { get; set; }

        /// <summary>
        /// Sequence numbers are constant literals, so Blazor's diff can line up the same frames on
        /// each render. The nested fragments keep counting from the same range.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Popup>(0);
            // Closed fires for the close button, Escape and clicks outside, and each of them leads
            // to ClosePage.
            builder.AddComponentParameter(1, "Closed", EventCallback.Factory.Create<PopupClosedEventArgs>(this, ClosePage));
            builder.AddComponentParameter(2, "Width", "60vw");
            builder.AddComponentParameter(3, "Height", "50vh");
            builder.AddComponentParameter(4, "ShowFooter", false);
            builder.AddComponentParameter(5, "ShowCloseButton", true);
            builder.AddComponentParameter(6, "CloseOnEscape", true);
            builder.AddComponentParameter(7, "CloseOnOutsideClick", true);
            builder.AddComponentParameter(8, "HeaderText", (string)Localizer["cikiskontrolformgirisisevk"]);
            // Ignores the popup context. Each time the popup renders its body, the lambda returns
            // BuildPopupBody as the RenderFragment.
            builder.AddAttribute(9, "Body", (RenderFragment<IPopupElementInfo>)(popupContext => BuildPopupBody));
            builder.AddComponentReferenceCapture(47, value => popup = (Popup)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Grid first, then a flex row aligned to the right with two buttons. A Click handler is
        /// attached only to the second button.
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
            // Column definitions go in as their own fragment, rendered by the grid within its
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
            // Cancel reuses ClosePage, so it behaves the same as dismissing the popup.
            builder.AddComponentParameter(48, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClosePage));
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// Defines two columns sized automatically but at least 160 px wide, reading the f1 and f2
        /// fields of each row.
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
            // Restricted to the first render: the popup reference exists by then, and later
            // renders leave the popup's visibility alone.
            if (firstRender)
            {
                popup?.Show();
            }
            return base.OnAfterRenderAsync(firstRender);
        }
        private async Task ClosePage()
        {
            // When no tab layout is returned the method does nothing, so the page is not closed.
            var TabPageLayout = this.TabPageManager.GetTabLayout();
            if (TabPageLayout != null)
                await TabPageLayout.ClosePage(this, true);
        }

        protected override async Task OnInitializedAsync()
        {
            // Sets the title shown by the tab layout to the localized text.
            Title = Localizer["cikiskontrolformgirissevk"];
        }


    }
}
