/*
 * Builds a tab page made of a card of localized select-box inputs and a footer of three icon
 * buttons. BuildRenderTree writes the card by hand and calls AddSelectBoxInput once per field,
 * giving each call its own base sequence number. Every label and tooltip is looked up through the
 * injected localizer. OnInitializedAsync, which Blazor runs before the first render, replaces the
 * default Title with a localized one and fills the footer fragment exposed through FooterFragment.
 * Of the footer buttons, only the close button is wired to an action: it asks the tab layout
 * manager to close this page.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.InputGroups;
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
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Net.Http.Json;

namespace Client.Pages.FinansYonetimi.CekSenet
{
    public class CekSenetDevirKartKayit : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region ITabLayoutPage Methodları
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
        [Inject] LoadingManager LoadingManager { get; set; }
        [Inject] IKTTheme KTTheme { get; set; }
        /// <summary>
        /// Default title, which OnInitializedAsync replaces with the localized
        /// "ceksenetdevirkartikayit" entry.
        /// </summary>
        public string Title { get; set; } = "Çek Senet Devir Kartı Kayıt";
        public string Id { get; set; } = "finansyonetimi_ceksenet_devirkartipage";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Extended;
        public ITabLayoutPage Parent { get; set; }

        string TextValue = "";
        DateTime DateTimeValue = DateTime.Now;

        public Guid GUID { get; set; }
        public bool SinglePage { get; } = true;

        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; } = TabLayoutFooterButtonType.None;

        public Dictionary<string, object>? PageParameters { get; set; }

        /// <summary>
        /// Null until OnInitializedAsync assigns it, so FooterFragment returns null to anything
        /// that reads it before initialization.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment = null;
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }

        public bool FromPopup { get; set; } = false;

        /// <summary>
        /// Each field's tooltip key is this prefix followed by a short field name, for example the
        /// prefix plus "vadetarihi".
        /// </summary>
        private const string TooltipPrefix = "tooltip_finans_cari_ceksenetdevirkartkayit_";

        public void Dispose()
        {
        }

        /// <summary>
        /// Sequence numbers are fixed literals so that Blazor's diff can match each node to its
        /// source position. Each input gets a base spaced 10 apart, leaving room for the helper's
        /// offsets 1 to 5 and a newline markup at offset 6.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "card mb-2");
            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "class", "row mt-4 mx-2");

            AddSelectBoxInput(__builder, 10, "kartturu", TooltipPrefix + "subesi");
            __builder.AddMarkupContent(16, "\r\n        ");
            AddSelectBoxInput(__builder, 20, "vadetarihi", TooltipPrefix + "vadetarihi");
            __builder.AddMarkupContent(26, "\r\n        ");
            AddSelectBoxInput(__builder, 30, "tanzimtarihi", TooltipPrefix + "tanzimtarihi");
            __builder.AddMarkupContent(36, "\r\n        ");
            AddSelectBoxInput(__builder, 40, "portfoyno", TooltipPrefix + "portfoyno");
            __builder.AddMarkupContent(46, "\r\n        ");
            AddSelectBoxInput(__builder, 50, "odemeyeri", TooltipPrefix + "odemeyeri");
            __builder.AddMarkupContent(56, "\r\n        ");
            AddSelectBoxInput(__builder, 60, "serinosu", TooltipPrefix + "serinosu");
            __builder.AddMarkupContent(66, "\r\n        ");
            AddSelectBoxInput(__builder, 70, "borclusu", TooltipPrefix + "borclusu");
            __builder.AddMarkupContent(76, "\r\n        ");
            AddSelectBoxInput(__builder, 80, "durumu", TooltipPrefix + "durumu");
            __builder.AddMarkupContent(86, "\r\n        ");

            // This inner column lays out the currency, rate and amount inputs on one line. The
            // w-40, w-30 and w-30 width classes split it, and the rate and amount inputs also get
            // a right-alignment value.
            __builder.OpenElement(90, "div");
            __builder.AddAttribute(91, "class", "col-3 align-items-center d-flex p-2 pe-0");
            AddSelectBoxInput(__builder, 100, "dovizcinsi", TooltipPrefix + "dovizcinsi", "pe-2", "w-40");
            __builder.AddMarkupContent(106, "\r\n            ");
            AddSelectBoxInput(__builder, 110, "dovizkuru", TooltipPrefix + "dovizkuru", "pe-2", "w-30", "GridTextAlignment.Right");
            __builder.AddMarkupContent(116, "\r\n            ");
            AddSelectBoxInput(__builder, 120, "doviztutar", TooltipPrefix + "doviztutar", "", "w-30", "GridTextAlignment.Right");
            __builder.CloseElement();
            __builder.AddMarkupContent(126, "\r\n        ");

            AddSelectBoxInput(__builder, 130, "devirdurumu", TooltipPrefix + "devirdurumu");
            __builder.AddMarkupContent(136, "\r\n        ");
            AddSelectBoxInput(__builder, 140, "carihesap", TooltipPrefix + "carihesap");
            __builder.AddMarkupContent(146, "\r\n        ");
            AddSelectBoxInput(__builder, 150, "bankasi", TooltipPrefix + "bankasi");
            __builder.AddMarkupContent(156, "\r\n        ");
            AddSelectBoxInput(__builder, 160, "subesi", TooltipPrefix + "subesi");

            // Closes the row div opened at sequence 2, then the card div opened at sequence 0.
            __builder.CloseElement();
            __builder.CloseElement();
        }

        /// <summary>
        /// Opens one select-box component typed on StokMamulResultModel and passes the localized
        /// label and tooltip. Optional parameters are added only when non-null, yet each keeps its
        /// own fixed offset. For example, a base of 110 always uses 113 for Label and 115 for
        /// TextAlignment, so omitted parameters never shift the others.
        /// </summary>
        private void AddSelectBoxInput(RenderTreeBuilder builder, int sequence, string labelKey, string tooltipKey, string? divCssClass = null, string? width = null, string? textAlignment = null)
        {
            builder.OpenComponent<QUAVINEXSelectBoxInput<StokMamulResultModel>>(sequence);
            // The localizer indexer returns a LocalizedString, and the explicit cast turns it into
            // the string value that the component parameter receives.
            builder.AddComponentParameter(sequence + 1, "InfoTooltip", (string)Localizer[tooltipKey]);
            // When divCssClass, width or textAlignment is null, that parameter is not set at all.
            // The component then falls back to its own default instead of receiving null.
            if (divCssClass is not null)
                builder.AddComponentParameter(sequence + 2, "DivCssClass", divCssClass);
            builder.AddComponentParameter(sequence + 3, "Label", (string)Localizer[labelKey]);
            if (width is not null)
                builder.AddComponentParameter(sequence + 4, "Width", width);
            if (textAlignment is not null)
                builder.AddComponentParameter(sequence + 5, "TextAlignment", textAlignment);
            builder.CloseComponent();
        }

        protected override async Task OnInitializedAsync()
        {
            // Runs before the first render, so the localized title replaces the default set at
            // declaration.
            Title = Localizer["ceksenetdevirkartikayit"];

            // The fragment takes a footer-creating context but does not use it. The three buttons
            // share the same CssClass and differ only in tooltip text, icon and, for the last one,
            // a Click handler.
            _footerFragment = context => __builder =>
            {
                __builder.OpenElement(0, "div");
                __builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                
                __builder.OpenComponent<QuavinexTooltipButton>(2);
                __builder.AddComponentParameter(3, "TooltipText", (string)Localizer["kaydet"]);
                __builder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(5, "IconCssClass", "fas fa-save fs-4");
                __builder.CloseComponent();
                
                __builder.OpenComponent<QuavinexTooltipButton>(6);
                __builder.AddComponentParameter(7, "TooltipText", (string)Localizer["sil"]);
                __builder.AddComponentParameter(8, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(9, "IconCssClass", "fas fa-trash-alt fs-4");
                __builder.CloseComponent();
                
                __builder.OpenComponent<QuavinexTooltipButton>(10);
                __builder.AddComponentParameter(11, "TooltipText", (string)Localizer["kapat"]);
                __builder.AddComponentParameter(12, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(13, "IconCssClass", "fas fa-times fs-4");
                // The handler is created with this page as receiver, so after the callback Blazor
                // re-renders this component.
                __builder.AddComponentParameter(14, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
                {
                    // The tab layout is fetched at click time, not captured earlier. If none is
                    // available, the click does nothing; otherwise the page itself is passed to
                    // ClosePage along with true.
                    var tc = TabPageManager.GetTabLayout();
                    if (tc is not null)
                        await tc.ClosePage(this, true);
                }));
                __builder.CloseComponent();
                
                __builder.CloseElement();
            };
        }

        /// <summary>
        /// Only defers to the base implementation; the page does no extra work after rendering.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            await base.OnAfterRenderAsync(firstRender);
        }

        #endregion

    }
}
