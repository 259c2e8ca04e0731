/*
 * Lists the material requirements of the production orders whose ids arrive in PageParameters
 * under "id", and lets the user print them, export them to Excel or turn selected rows into
 * purchase orders. The data is fetched once after the first render into
 * TempIhtiyacListeDataSource, which is never changed afterwards. Every view the grid shows in
 * IhtiyacListeDataSource is rebuilt from that copy by the two checkbox handlers, which hand over
 * to each other so both options stay applied together. The grid, toast, downloader and report
 * selector are reached only through references captured while rendering, and the footer buttons
 * are built in OnInitializedAsync and exposed through FooterFragment.
 */
using QUAVINEXModels;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Comps;
using Client.Models.Results;
using Client.Pages.Rapor;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Net;
using static QUAVINEXModels.Enums.EnumPrintType;
using static Client.Utilities.EndPoints;

namespace Client.Pages.Uretim.Listeler
{
    /// <summary>
    /// Tab page hosted through ITabLayoutPage. Nothing in this class assigns PageParameters, GUID
    /// or Parent, but OnAfterRenderAsync and Click_Yazdir both read PageParameters, so it must be
    /// set before the first render.
    /// </summary>
    public class IhtiyacListesi : ComponentBase, ITabLayoutPage, IDisposable
    {
        public string Title { get; set; } = "İhtiyaç Listesi";
        public string Id { get; set; } = "uretim_listeler_ihtiyaclistesi";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.TabSetPageIntoFooter;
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
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private IKTTheme KTTheme { get; set; }
        /// <summary>
        /// Full server result. Only OnAfterRenderAsync assigns it, and the checkbox handlers use it
        /// as the source of every derived view, so it must stay unmodified for unticking a checkbox
        /// to restore the original rows.
        /// </summary>
        protected List<UretimEmriIhtiyacResultModel> TempIhtiyacListeDataSource = new List<UretimEmriIhtiyacResultModel>();
        /// <summary>
        /// List bound to the grid's Data. The handlers replace it with a new list rather than
        /// editing it in place, and both the Excel export and the row selection in FisOlustur work
        /// on whatever it currently holds.
        /// </summary>
        protected List<UretimEmriIhtiyacResultModel> IhtiyacListeDataSource = new List<UretimEmriIhtiyacResultModel>();
        /// <summary>
        /// Starts true so the loading overlay covers the grid from the first render until
        /// OnAfterRenderAsync finishes; that method also reads it as a failure flag after the
        /// request.
        /// </summary>
        private bool PanelVisible { get; set; } = true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; } = TabLayoutFooterButtonType.None;
		public bool SinglePage => true;
		public ITabLayoutPage Parent { get; set; }
		public Dictionary<string, object> PageParameters { get; set; }
		public Guid GUID { get; set; }
		/// <summary>
		/// Backing field for FooterFragment; it is assigned once in OnInitializedAsync.
		/// </summary>
		private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;
		public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment { get => _footerFragment; set => _footerFragment = value; }
        /// <summary>
        /// Filled by the reference capture in BuildRenderTree, so it is null until GridView has
        /// rendered; FisOlustur guards against that with the null-conditional call.
        /// </summary>
        private GridView grid;
        private GridViewTemplate gridView;
        public bool FromPopup { get; set; } = false;
        /// <summary>
        /// Toast, RaporSelectComponent and downloader are also only set by reference captures after
        /// render, which is why every use of them goes through a null-conditional.
        /// </summary>
        private ToastProvider? Toast { get; set; }
        private RaporSelectComponent? RaporSelectComponent { get; set; }
        private GridDataDownloader? downloader { get; set; }
        /// <summary>
        /// When true, only rows whose ihtiyac_miktari is above zero are shown.
        /// </summary>
        private bool yeterlilerigizle { get; set; } = false;
        /// <summary>
        /// When true, rows are merged per stok_id and depo_id pair. OnAfterRenderAsync switches it
        /// on after a successful load, so merging is the default view.
        /// </summary>
        private bool aynilarigizle { get; set; } = false;

        /// <summary>
        /// Builds a loading overlay around the grid template. The template's header holds the two
        /// checkboxes and its body holds the grid with its columns, followed by the toast,
        /// downloader and report selector, which have no visible content here. Each sequence number
        /// must stay unique and fixed for its position, because Blazor's diffing matches nodes by
        /// them; reusing or shifting numbers can make it rebuild or mismatch subtrees.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2");
            __builder.OpenComponent<LoadingPanelComponent>(2);
            __builder.AddComponentParameter(3, "IsContentBlocked", true);
            __builder.AddComponentParameter(4, "ApplyBackgroundShading", true);
            __builder.AddComponentParameter(5, "IndicatorAreaVisible", false);
            __builder.AddComponentParameter(6, "Text", (string)Localizer["yukleniyor"]);
            __builder.AddComponentParameter(7, "ZIndex", (int?)10);
            __builder.AddComponentParameter(8, "Visible", PanelVisible);
            // Two-way binding: when the overlay reports a visibility change, PanelVisible follows
            // it so the next render does not flip the overlay back.
            __builder.AddComponentParameter(9, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { PanelVisible = value; }));
            __builder.AddAttribute(10, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<GridViewTemplate>(11);
                // On the first render grid is still null, because its reference is captured only
                // after GridView itself renders. The template receives the real instance from the
                // next render onward.
                __builder2.AddComponentParameter(12, "grid", grid);
                __builder2.AddComponentParameter(13, "pageId", Id);
                __builder2.AddComponentParameter(14, "gridId", "EFaturaGonderResultModel");
                __builder2.AddAttribute(15, "GridHeader", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenElement(16, "div");
                    __builder3.AddAttribute(17, "class", "d-flex flex-row");
                    __builder3.OpenElement(18, "div");
                    __builder3.AddAttribute(19, "class", "d-flex flex-column justify-content-center");
                    __builder3.OpenComponent<QUAVINEXCheckboxInput>(20);
                    __builder3.AddComponentParameter(21, "CheckboxValue", yeterlilerigizle);
                    // The callback is created with this component as receiver, so Blazor
                    // re-renders the page after the handler returns. That covers the handler
                    // branches that never call StateHasChanged themselves.
                    __builder3.AddComponentParameter(22, "CheckboxValueChanged", EventCallback.Factory.Create<bool>(this, yeterlilerigizle_CheckboxChanged));
                    __builder3.AddComponentParameter(23, "Label", (string)Localizer["ambarbakiyesiyeterliolanlarigostermek"]);
                    __builder3.AddComponentParameter(24, "DivCssClass", "align-items-center d-flex flex-nowrap");
                    __builder3.CloseComponent();
                    __builder3.OpenComponent<QUAVINEXCheckboxInput>(26);
                    __builder3.AddComponentParameter(27, "CheckboxValue", aynilarigizle);
                    __builder3.AddComponentParameter(28, "CheckboxValueChanged", EventCallback.Factory.Create<bool>(this, aynilarigizle_CheckboxChanged));
                    __builder3.AddComponentParameter(29, "Label", (string)Localizer["aynikodlupurunleribirlestir"]);
                    __builder3.AddComponentParameter(30, "DivCssClass", "align-items-center d-flex flex-nowrap");
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                }));
                __builder2.AddAttribute(31, "GridBody", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenElement(32, "div");
                    __builder3.AddAttribute(33, "class", "col-12");
                    __builder3.OpenComponent<GridView>(34);
                    // The grid shows the derived list, not the server copy. Filtering and merging
                    // take effect by handing it a different list instance on the next render.
                    __builder3.AddComponentParameter(35, "Data", IhtiyacListeDataSource);
                    __builder3.AddComponentParameter(36, "style", "height:63vh;");
                    __builder3.AddComponentParameter(37, "AllowSelectRowByClick", true);
                    __builder3.AddComponentParameter(38, "FocusedRowEnabled", true);
                    __builder3.AddComponentParameter(39, "ShowFilterRow", true);
                    __builder3.AddComponentParameter(40, "ShowRowContextMenu", true);
                    __builder3.AddComponentParameter(41, "TextWrapEnabled", false);
                    __builder3.AddComponentParameter(42, "Pager", false);
                    __builder3.AddComponentParameter(43, "VirtualScrollingEnabled", true);
                    __builder3.AddAttribute(44, "Columns", (RenderFragment)(__builder4 =>
                    {
                        // Checkbox column for row selection; the rows selected here are what
                        // FisOlustur turns into orders.
                        __builder4.OpenComponent<DevExpress.Blazor.DxGridSelectionColumn>(45);
                        __builder4.AddComponentParameter(46, "FixedPosition", DevExpress.Blazor.GridColumnFixedPosition.Left);
                        __builder4.AddComponentParameter(47, "Width", "60px");
                        __builder4.CloseComponent();

                        __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(49);
                        __builder4.AddComponentParameter(50, "Caption", (string)Localizer["stokadi"]);
                        __builder4.AddComponentParameter(51, "FieldName", "stok_adi");
                        __builder4.AddComponentParameter(52, "MinWidth", 120);
                        __builder4.AddComponentParameter(53, "Width", "auto");
                        __builder4.CloseComponent();

                        // The supplier, warehouse and customer columns start hidden, but their
                        // fields are still on each row, and FisOlustur groups and checks rows by
                        // the ids behind them.
                        __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(55);
                        __builder4.AddComponentParameter(56, "Caption", (string)Localizer["tedarikcicarikodu"]);
                        __builder4.AddComponentParameter(57, "FieldName", "tedarikci_cari_kod");
                        __builder4.AddComponentParameter(58, "MinWidth", 120);
                        __builder4.AddComponentParameter(59, "Width", "auto");
                        __builder4.AddComponentParameter(60, "Visible", false);
                        __builder4.CloseComponent();

                        __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(62);
                        __builder4.AddComponentParameter(63, "Caption", (string)Localizer["tedarikcicarinadi"]);
                        __builder4.AddComponentParameter(64, "FieldName", "tedarikci_cari_adi");
                        __builder4.AddComponentParameter(65, "MinWidth", 250);
                        __builder4.AddComponentParameter(66, "Width", "auto");
                        __builder4.AddComponentParameter(67, "Visible", false);
                        __builder4.CloseComponent();

                        __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(69);
                        __builder4.AddComponentParameter(70, "Caption", (string)Localizer["aciklama"]);
                        __builder4.AddComponentParameter(71, "FieldName", "uretim_aciklama");
                        __builder4.AddComponentParameter(72, "MinWidth", 150);
                        __builder4.AddComponentParameter(73, "Width", "auto");
                        __builder4.CloseComponent();

                        __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(75);
                        __builder4.AddComponentParameter(76, "Caption", (string)Localizer["birim"]);
                        __builder4.AddComponentParameter(77, "FieldName", "stok_birim");
                        __builder4.AddComponentParameter(78, "MinWidth", 75);
                        __builder4.AddComponentParameter(79, "Width", "auto");
                        __builder4.CloseComponent();

                        __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(81);
                        __builder4.AddComponentParameter(82, "Caption", (string)Localizer["tedarikfisiktari"]);
                        __builder4.AddComponentParameter(83, "FieldName", "tedarik_miktari");
                        __builder4.AddComponentParameter(84, "MinWidth", 75);
                        __builder4.AddComponentParameter(85, "Width", "auto");
                        __builder4.CloseComponent();

                        __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(87);
                        __builder4.AddComponentParameter(88, "Caption", (string)Localizer["mrpambarmiktari"]);
                        __builder4.AddComponentParameter(89, "FieldName", "mrp_miktari");
                        __builder4.AddComponentParameter(90, "MinWidth", 75);
                        __builder4.AddComponentParameter(91, "Width", "auto");
                        __builder4.CloseComponent();

                        __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(93);
                        __builder4.AddComponentParameter(94, "Caption", (string)Localizer["uretimmiktari"]);
                        __builder4.AddComponentParameter(95, "FieldName", "miktar");
                        __builder4.AddComponentParameter(96, "MinWidth", 75);
                        __builder4.AddComponentParameter(97, "Width", "auto");
                        __builder4.CloseComponent();

                        __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(99);
                        __builder4.AddComponentParameter(100, "Caption", (string)Localizer["ihtiyacmiktari"]);
                        __builder4.AddComponentParameter(101, "FieldName", "ihtiyac_miktari");
                        __builder4.AddComponentParameter(102, "MinWidth", 75);
                        __builder4.AddComponentParameter(103, "Width", "auto");
                        __builder4.CloseComponent();

                        __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(105);
                        __builder4.AddComponentParameter(106, "Caption", (string)Localizer["ambarmiktari"]);
                        __builder4.AddComponentParameter(107, "FieldName", "depo_miktari");
                        __builder4.AddComponentParameter(108, "MinWidth", 75);
                        __builder4.AddComponentParameter(109, "Width", "auto");
                        __builder4.CloseComponent();

                        __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(111);
                        __builder4.AddComponentParameter(112, "Caption", (string)Localizer["ambar"]);
                        __builder4.AddComponentParameter(113, "FieldName", "depo");
                        __builder4.AddComponentParameter(114, "MinWidth", 250);
                        __builder4.AddComponentParameter(115, "Width", "auto");
                        __builder4.AddComponentParameter(116, "Visible", false);
                        __builder4.CloseComponent();

                        __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(118);
                        __builder4.AddComponentParameter(119, "Caption", (string)Localizer["mustericarikodu"]);
                        __builder4.AddComponentParameter(120, "FieldName", "musteri_cari_kod");
                        __builder4.AddComponentParameter(121, "MinWidth", 250);
                        __builder4.AddComponentParameter(122, "Width", "auto");
                        __builder4.AddComponentParameter(123, "Visible", false);
                        __builder4.CloseComponent();

                        __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(125);
                        __builder4.AddComponentParameter(126, "Caption", (string)Localizer["mustericarinadi"]);
                        __builder4.AddComponentParameter(127, "FieldName", "musteri_cari_adi");
                        __builder4.AddComponentParameter(128, "MinWidth", 250);
                        __builder4.AddComponentParameter(129, "Width", "auto");
                        __builder4.AddComponentParameter(130, "Visible", false);
                        __builder4.CloseComponent();
                    }));
                    // Stores the rendered GridView so FisOlustur can read the selected rows
                    // through it.
                    __builder3.AddComponentReferenceCapture(131, value => grid = (GridView)value);
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                }));
                __builder2.AddComponentReferenceCapture(132, value => gridView = (GridViewTemplate)value);
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
            __builder.CloseElement();

            __builder.OpenComponent<ToastProvider>(134);
            __builder.AddComponentReferenceCapture(135, value => Toast = (ToastProvider)value);
            __builder.CloseComponent();

            __builder.OpenComponent<GridDataDownloader>(137);
            __builder.AddComponentReferenceCapture(138, value => downloader = (GridDataDownloader)value);
            __builder.CloseComponent();

            __builder.OpenComponent<RaporSelectComponent>(140);
            __builder.AddComponentReferenceCapture(141, value => RaporSelectComponent = (RaporSelectComponent)value);
            __builder.CloseComponent();
        }

        /// <summary>
        /// Localizes the title and builds a footer with four buttons: back, print, Excel export and
        /// purchase order creation. The fragment ignores its context argument and reads Localizer
        /// each time the footer renders. Its callbacks target this instance, so clicks re-render
        /// this page.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            Title = Localizer["ihtiyaclistesi"];
            _footerFragment = context =>
			{
                return __builder =>
				{
					__builder.OpenElement(142, "div");
					__builder.AddAttribute(143, "class", "col-3 d-flex mt-2 py-2 align-items-center");
					__builder.OpenComponent<DevExpress.Blazor.DxButton>(144);
					__builder.AddComponentParameter(145, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["geri"]));
					__builder.AddComponentParameter(146, "RenderStyle", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.ButtonRenderStyle>(DevExpress.Blazor.ButtonRenderStyle.Secondary));
					__builder.AddComponentParameter(147, "CssClass", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("form-control me-2 p-2"));
					__builder.AddComponentParameter(148, "IconCssClass", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("fas fa-rotate-left fs-4"));
					__builder.AddComponentParameter(149, "Click", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, ClickedBackBotton)));
					__builder.CloseComponent();
					__builder.AddMarkupContent(150, "\r\n\r\n                ");
					__builder.OpenComponent<DevExpress.Blazor.DxButton>(151);
					__builder.AddComponentParameter(152, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["yazdir"]));
					__builder.AddComponentParameter(153, "RenderStyle", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.ButtonRenderStyle>(DevExpress.Blazor.ButtonRenderStyle.Secondary));
					__builder.AddComponentParameter(154, "CssClass", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("form-control me-2 p-2"));
					__builder.AddComponentParameter(155, "IconCssClass", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("fas fa-print fs-4"));
					__builder.AddComponentParameter(156, "Click", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Click_Yazdir)));
					__builder.CloseComponent();
					__builder.AddMarkupContent(157, "\r\n\r\n                ");
					__builder.OpenComponent<DevExpress.Blazor.DxButton>(158);
					__builder.AddComponentParameter(159, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["exceleaktar"]));
					__builder.AddComponentParameter(160, "RenderStyle", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.ButtonRenderStyle>(DevExpress.Blazor.ButtonRenderStyle.Secondary));
					__builder.AddComponentParameter(161, "CssClass", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("form-control me-2 p-2"));
					__builder.AddComponentParameter(162, "IconCssClass", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("las la-file-csv fs-4"));
					__builder.AddComponentParameter(163, "Click", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Click_ExcelImport)));
					__builder.CloseComponent();
					__builder.AddMarkupContent(164, "\r\n\r\n                ");
					__builder.OpenComponent<DevExpress.Blazor.DxButton>(165);
					__builder.AddComponentParameter(166, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["satinalmasiparisolustur"]));
					__builder.AddComponentParameter(167, "RenderStyle", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.ButtonRenderStyle>(DevExpress.Blazor.ButtonRenderStyle.Info));
					__builder.AddComponentParameter(168, "CssClass", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("form-control me-2 p-2"));
					__builder.AddComponentParameter(169, "IconCssClass", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("fas fa-clipboard fs-4"));
					__builder.AddComponentParameter(170, "Click", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, FisOlustur)));
					__builder.CloseComponent();
					__builder.CloseElement();
				};
			};
            return base.OnInitializedAsync();
        }
        /// <summary>
        /// The existing comment covers when loading happens; the steps below also matter for
        /// ordering. The overlay is made visible and the method yields before the request. On
        /// success the lists are filled, the overlay flag is cleared, and merging is applied at
        /// once.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Loading only happens on first render and only when PageParameters has an "id"
                // entry. A value that isn't a List<int> becomes an empty list. If the key is
                // absent, the loading panel is hidden. If the status isn't OK or DURUM isn't
                // Basarili, the loading panel is hidden and the server message is shown.
                if (PageParameters.Any(l => l.Key == "id"))
                {
                    // Showing the overlay and yielding with Task.Delay(1) gives the renderer a
                    // chance to paint it before Api.Send runs. Api.Send is not awaited, so it
                    // holds this method until it returns.
                    PanelVisible = true;
                    StateHasChanged();
                    await Task.Delay(1);
                    var ids = PageParameters.FirstOrDefault(p => p.Key == "id").Value as List<int> ?? new List<int>();
                    ApiResultModel<List<int>> idList = new(ids);
                    var result = Api.Send<List<UretimEmriIhtiyacResultModel>>(UretimEmriIhtiyacList, ids);
                    if (result.Status == HttpStatusCode.OK)
                    {
                        if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili))
                        {
                            await Task.Delay(1);
                            // Both fields briefly hold the same list instance. The merge call just
                            // below replaces IhtiyacListeDataSource with a new list at once, and
                            // no handler changes Temp in place.
                            IhtiyacListeDataSource = result.Response.ICERIK ?? new List<UretimEmriIhtiyacResultModel>();
                            TempIhtiyacListeDataSource = result.Response.ICERIK ?? new List<UretimEmriIhtiyacResultModel>();
                            // Clearing the flag here marks success. The check below treats a
                            // still-visible overlay as a failed load, so the error toast appears
                            // only when this branch was not reached.
                            PanelVisible = false;
                            // Merging is turned on by default. For example, two rows for stok 5 in
                            // depo 2 with needs 3 and 4 are shown as one row with 7, and the
                            // checkbox appears ticked because aynilarigizle is now true.
                            aynilarigizle_CheckboxChanged(true);
                            await InvokeAsync(StateHasChanged);
                        }
                    }
                    if (PanelVisible)
                    {
                        PanelVisible = false;
                        // With a non-OK status and no response body, MESAJ is unavailable, so the
                        // localized fallback text is shown instead.
                        Toast?.ShowError(result.Response?.MESAJ ?? Localizer["listelenirkenbirhataolustu"]);
                        await InvokeAsync(StateHasChanged);
                    }
                }
                else
                {
                    PanelVisible = false;
                    await InvokeAsync(StateHasChanged);
                }
            }

            await base.OnAfterRenderAsync(firstRender);
        }
        /// <summary>
        /// Closes this tab through the current tab layout. If GetTabLayout returns null, the click
        /// does nothing.
        /// </summary>
        protected virtual async Task ClickedBackBotton()
        {
            if (TabPageManager.GetTabLayout() is { } layout)
            {
                await layout.ClosePage(this, true);
            }
        }
        /// <summary>
        /// Applies or removes the positive-need filter. When merging is on, it then hands over to
        /// aynilarigizle_CheckboxChanged, which rebuilds from the full copy and applies this filter
        /// only after summing. So the per-row result computed first is replaced: rows with needs -2
        /// and 5 for one stok and depo merge to 3 and stay, although the -2 row alone would have
        /// been dropped. Each handler calls the other only in a state where that call cannot call
        /// back, so they never loop.
        /// </summary>
        protected virtual void yeterlilerigizle_CheckboxChanged(bool value)
        {
            yeterlilerigizle = value;
            if (yeterlilerigizle)
            {
                // Rows with zero or negative need are dropped. The result is a new list, so the
                // full copy stays intact and unticking brings those rows back.
                IhtiyacListeDataSource = TempIhtiyacListeDataSource.ToList().Where(l => l.ihtiyac_miktari > 0).ToList();
                if (aynilarigizle)
                {
                    aynilarigizle_CheckboxChanged(aynilarigizle);
                }
                StateHasChanged();
            }
            else
            {
                // Unticking restores every row first, then merging, if active, is applied again on
                // top.
                IhtiyacListeDataSource = TempIhtiyacListeDataSource.ToList();
                if (aynilarigizle)
                {
                    aynilarigizle_CheckboxChanged(aynilarigizle);
                }
            }
        }
        /// <summary>
        /// Merges rows that share stok_id and depo_id. The five quantity fields are summed, and
        /// every other field set here is taken from the group's first row, so supplier, customer
        /// and description values of later rows are not shown in the merged view. For example, rows
        /// for stok 5 in depo 2 with depo_miktari 10 and 10 and needs 3 and 4 become one row with
        /// depo_miktari 20 and need 7. The positive-need filter, when ticked, is applied to these
        /// sums.
        /// </summary>
        protected virtual void aynilarigizle_CheckboxChanged(bool value)
        {
            aynilarigizle = value;
            if (aynilarigizle)
            {
                IhtiyacListeDataSource = TempIhtiyacListeDataSource.ToList()
                 .GroupBy(l => new { l.stok_id, l.depo_id })
                 .Select(group => new UretimEmriIhtiyacResultModel
                 {
                     stok_id = group.Key.stok_id,
                     stok_kod = group.First().stok_kod,
                     depo = group.First().depo,
                     depo_miktari = group.Sum(l => l.depo_miktari),
                     ihtiyac_miktari = group.Sum(x => x.ihtiyac_miktari),
                     miktar = group.Sum(x => x.miktar),
                     mrp_miktari = group.Sum(x => x.mrp_miktari),
                     tedarik_miktari = group.Sum(x => x.tedarik_miktari),
                     musteri_cari_adi = group.First().musteri_cari_adi,
                     musteri_cari_id = group.First().musteri_cari_id,
                     musteri_cari_kod = group.First().musteri_cari_kod,
                     stok_birim = group.First().stok_birim,
                     tedarikci_cari_adi = group.First().tedarikci_cari_adi,
                     tedarikci_cari_id = group.First().tedarikci_cari_id,
                     tedarikci_cari_kod = group.First().tedarikci_cari_kod,
                     uretim_aciklama = group.First().uretim_aciklama,
                     uretim_no = group.First().uretim_no,
                     stok_adi= group.First().stok_adi,
                     stok_alis_fiyat= group.First().stok_alis_fiyat,
                     stok_alis_kdv = group.First().stok_alis_kdv,
                     depo_id = group.Key.depo_id,
                     depo_sube_id=group.First().depo_sube_id,
                 })
                 .Where(l => !yeterlilerigizle || l.ihtiyac_miktari > 0)
                 .ToList();
                StateHasChanged();
            }
            else
            {
                // Unticking restores the full list. The positive-need filter is then reapplied
                // through the other handler, which will not call back because aynilarigizle is now
                // false.
                IhtiyacListeDataSource = TempIhtiyacListeDataSource.ToList();
                if (yeterlilerigizle)
                {
                    yeterlilerigizle_CheckboxChanged(yeterlilerigizle);
                }
            }
        }
        /// <summary>
        /// Creates one purchase order per distinct pair of tedarikci_cari_id and depo_id among the
        /// selected rows. Each order line uses the row's stok_id, purchase price and VAT, with
        /// ihtiyac_miktari as the quantity. For example, three selected rows, two for supplier 10
        /// in depo 1 and one for supplier 11 in depo 1, give two orders. If the second order fails,
        /// the toast reports 1/2 and appends that group's first stok_kod and the server message.
        /// When merging is on, the selected rows are the merged rows, carrying their first source
        /// row's supplier and customer.
        /// </summary>
        protected virtual void FisOlustur()
        {
            var entries=grid?.GetSelectedDatas<UretimEmriIhtiyacResultModel>() ?? new List<UretimEmriIhtiyacResultModel>();
            // An empty selection, or grid still being null, stops here with a prompt to select
            // rows.
            if(entries.Count == 0)
            {
                Toast?.ShowError(Localizer["satirseciniz"]);
                return;
            }
            // A single selected row with musteri_cari_id 0 refuses the whole batch before anything
            // is sent.
            if (entries.Any(l => l.musteri_cari_id == 0))
            {
                Toast?.ShowError(Localizer["carisiolmayanuretimemresiparisfisiolusturulamaz"]);
                return;
            }
            var groups = entries
                         .GroupBy(l => new { l.tedarikci_cari_id, l.depo_id })
                         .ToList();
            int sendedItems = 0;
            string message = "";
            // Groups are sent one after another. A failed group does not stop the later ones, and
            // orders already created stay created.
            groups.ForEach((l) =>
            {
                SiparisModel siparis = new()
                {
                    siparisBaslik = new SiparisMasterModel
                    {
                        a_tur = (int)QUAVINEXModels.Enums.QUAVINEXFormTipleri.Siparis,
                        a_ack = $"Üretim siparişi",
                        a_cari_id = l.Key.tedarikci_cari_id,
                        a_ambar_id = l.Key.depo_id,
                        a_sube_id = l.First().depo_sube_id,
                        a_dkur = 1,
                        a_did = 0,
                        a_tarih = Extensions.GetDate(DateTime.Now),
                    }
                };
                l.ToList().ForEach(l2 =>
                {
                    siparis.siparisDetay.Add(new()
                    {
                        a_stok_id = l2.stok_id,
                        a_kdv = l2.stok_alis_kdv,
                        a_sbrmmik = l2.ihtiyac_miktari,
                        a_sbrmfiy = l2.stok_alis_fiyat,
                    });
                });
                // Api.Send is used without await, so each order's response is checked before the
                // next group is built.
                var response = Api.Send<int>(InsertSiparis, siparis);
                if (response.Status == HttpStatusCode.OK && response.Response != null && response.Response.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili))
                {
                    sendedItems++;
                }
                else
                {
                    message += $"{l.First().stok_kod} {Localizer["kodundakistokicinsiparisolusturulamadi"]}, {response.Response?.MESAJ}. {Localizer["stokicinolusturulamadi"]}";
                }
            });
            // The success toast appears only when every group succeeded. At least one group always
            // exists here, because an empty selection returns earlier.
            if (sendedItems == groups.Count)
            {
                Toast?.ShowSuccess(Localizer["siparislerbasariylaolusturuldu"]);
            }
            else
            {
                Toast?.ShowError(Localizer["belgegonderildi"] + $"{sendedItems}/{groups.Count} adet belge gönderildi." + message);
            }
        }
        /// <summary>
        /// First asks the user to pick a report through RaporSelectComponent, then fetches report
        /// rows for the same PageParameters ids and opens RaporAc in the tab layout with the rows,
        /// the selection and the row type. The ids are sent wrapped in ApiResultModel here, whereas
        /// the load sends the bare list. A non-OK status or a DURUM other than Basarili ends the
        /// click without any message.
        /// </summary>
        protected virtual async Task Click_Yazdir()
        {
            var result = await RaporSelectComponent?.Init((int)tip.uretimIhtiyaclariRaporu)!;
            var ids = PageParameters.FirstOrDefault(p => p.Key == "id").Value as List<int> ?? new List<int>();
            ApiResultModel<List<int>> idList = new(ids);
            var response = Api.Send<List<QUAVINEXModels.Models.Rapor.UretimIhtiyaclariRaporu>>(UretimIhtiyaclariRaporuGet, idList);
            if (response.Status == HttpStatusCode.OK)
            {
                if (response.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili))
                {
                    var report = result;
                    var reportSource = response.Response.ICERIK ?? new List<QUAVINEXModels.Models.Rapor.UretimIhtiyaclariRaporu>();
                    var type = typeof(QUAVINEXModels.Models.Rapor.UretimIhtiyaclariRaporu);

                    if (TabPageManager.GetTabLayout() is { } layout)
                    {
                        // The three values are passed to the opened page as named pairs; the
                        // report layout chosen earlier travels as SelectResult.
                        await layout.OpenPage<RaporAc>(("DataSource", reportSource), ("SelectResult", report), ("Type", type));
                    }
                }
            }
        }
        /// <summary>
        /// Exports the list currently shown, so the active filter and merge are reflected in the
        /// file, which is always named Rapor.xlsx. Before the downloader reference is captured, the
        /// click does nothing.
        /// </summary>
        protected virtual async Task Click_ExcelImport()
        {
            downloader?.Download(IhtiyacListeDataSource, "XLSX", "", "Rapor.xlsx");
        }
        /// <summary>
        /// Required by IDisposable; the body is empty, so disposing releases nothing from this
        /// class.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
