/*
 * Lists marketplace orders in a grid filtered by date range and marketplace, lets the user select
 * orders, and sends them to a document-creation endpoint with a chosen branch, warehouse, document
 * type and approval flag. The Find and refresh buttons call SiparisGet, which swaps in a new
 * DevExtreme data source. That source's loader reads the header filter fields each time the grid
 * loads and posts them through GridHelper. The Create Document button opens a popup, and its Send
 * button runs BelgeOlustur, which posts the selected rows, reports the per-order outcome in toasts
 * and reloads. The grid, toast and order popup are component references captured during rendering,
 * so they stay null until the first render completes.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Providers;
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
using System.Linq.Expressions;
using System.Net.Http.Json;

namespace Client.Pages.JetStok
{
    public class SiparisAktarimi : ComponentBase, IDisposable, ITabLayoutPage
    {
        #region Inject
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

        /// <summary>
        /// Used both to build authenticated HttpClient instances for grid loads and to post the
        /// document-creation request.
        /// </summary>
        [Inject] ApiService Api { get; set; }
        [Inject] LoadingManager LoadingManager { get; set; }
        [Inject] IKTTheme KTTheme { get; set; }
        #endregion

        /// <summary>
        /// Placeholder only; OnInitializedAsync replaces it with a localized title.
        /// </summary>
        public string Title { get; set; } = "QUAVINEX Pazaryeri Siparişler";
        /// <summary>
        /// Identifier the tab layout uses for this page.
        /// </summary>
        public string Id { get; set; } = "jetstok_onaylı_siparisler";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;

        #region Parameter

        /// <summary>
        /// Assigned by the reference capture in BuildGridBody on every render, so it is null before
        /// the first render; the null-conditional accesses throughout the class depend on that.
        /// </summary>
        private GridView grid { get; set; }
        private OrderPopUp OrderPopupComponent { get; set; }
        /// <summary>
        /// Null until SiparisGet first runs, so the grid shows no rows until the user presses Find
        /// or refresh.
        /// </summary>
        protected DevExpress.Blazor.GridDevExtremeDataSource<JetStokOrderModel> OrderListResponseDataSource { get; set; }

        /// <summary>
        /// Drives the Visible parameter of the document popup. The toolbar button sets it true;
        /// Cancel, BelgeOlustur and the popup's own VisibleChanged callback set it false.
        /// </summary>
        private bool IsPopupVisible { get; set; }
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }

        /// <summary>
        /// Bound to the approval checkbox in the popup and sent as the onay flag.
        /// </summary>
        bool BelgeOnay;
        /// <summary>
        /// Defaulted from the logged-in user's branch after the first render; a null value is sent
        /// as 0.
        /// </summary>
        public int? Popup_SubeId { get; set; }

        /// <summary>
        /// The default filter window starts 14 days before and ends one day after the moment the
        /// component is created, 15 days in total. Both values are formatted to whole days before
        /// they are sent.
        /// </summary>
        DateTime HeaderFilter_StartDate { get; set; } = DateTime.Now.AddDays(-14);
        DateTime HeaderFilter_EndDate { get; set; } = DateTime.Now.AddDays(1);
        /// <summary>
        /// Defaults to key 1, the first entry of the marketplace combo box built in
        /// BuildGridHeader.
        /// </summary>
        int HeaderFilter_MarketplaceId { get; set; } = 1;

        public int? Popup_AmbarId { get; set; }
        /// <summary>
        /// Defaults to key 10, the first entry of the document-type combo box built in
        /// BuildPopupBody, and is sent as belge_tur.
        /// </summary>
        int Popup_InoviceType { get; set; } = 10;

        #endregion

        /// <summary>
        /// Tells the tab layout that only one instance of this page is opened.
        /// </summary>
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        /// <summary>
        /// Plain backing field; the layout can assign a custom footer through FooterFragment.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }


        public bool FromPopup { get; set; }
        /// <summary>
        /// Captured from the ToastProvider rendered in BuildRenderTree. Calls go through ?. so that
        /// messages raised before that capture are skipped rather than throwing.
        /// </summary>
        ToastProvider Toast { get; set; }

        /// <summary>
        /// Fills the popup's branch and warehouse defaults from the current user only on the first
        /// render, so later user choices are never overwritten. The cast assumes the registered
        /// provider is CustomAuthStateProvider and throws otherwise.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                var lRuntime = (CustomAuthStateProvider)authProvider;
                var frm = lRuntime.UserFrm;

                Popup_SubeId = frm.SubeId;
                Popup_AmbarId = frm.DepoId;
                // Re-renders so the popup inputs show the defaults just read.
                await InvokeAsync(StateHasChanged);
            }

            await base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// Rebuilds the grid's data source from the current filters. Assigning a new source makes
        /// the grid reload, and this method is also run after every document submission.
        /// </summary>
        protected virtual void SiparisGet()
        {
            // Clears the old selection so that rows picked from a previous result cannot be sent
            // after the list changes.
            grid?.ClearSelection();
            grid?.DeselectAllAsync();

            var pRequestModel = new OrderListRequestModel
            {
                page = 99,
                marketplace_id = HeaderFilter_MarketplaceId,
                startDate = HeaderFilter_StartDate.ToString("yyyy-MM-dd"),
                endDate = HeaderFilter_EndDate.ToString("yyyy-MM-dd")
            };
            var lRuntime = (CustomAuthStateProvider)authProvider;
            var token = lRuntime.UserToken;
            // Absolute address of the paged order-list endpoint. It is passed as the data source's
            // base URL, and the loader lambda receives the load URL the data source builds from
            // it.
            var url = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + "/jetstok/order/pagerlist");
            var lHttpClient = Api.GetHttpClient(token);
            OrderListResponseDataSource = new DevExpress.Blazor.GridDevExtremeDataSource<JetStokOrderModel>(async (url, cancellationToken) =>
            {
                // The token and client are fetched again on each load instead of reusing the outer
                // ones, so paging after a token change uses the current token.
                var lRuntime = (CustomAuthStateProvider)authProvider;
                var token = lRuntime.UserToken;
                var lHttpClient = Api.GetHttpClient(token);

                // Built inside the loader, so every page or sort request uses the header fields as
                // they are at that moment. A changed date or marketplace therefore applies to the
                // next load even before Find is pressed.
                List<Filtre> lFilterList = new List<Filtre>()
                {
                    new()
                    {
                        FilterActive = true,
                        FilterName = "tarih",
                        FilterType = 0,
                        FilterValue1 = HeaderFilter_StartDate.ToString("dd/MM/yyyy"),
                        FilterValue2 = HeaderFilter_EndDate.ToString("dd/MM/yyyy")
                    },
                    new()
                    {
                        FilterActive = true,
                        FilterName = "marketplace_id",
                        FilterType = 0,
                        FilterValue1 = HeaderFilter_MarketplaceId.ToString()
                    },
                };

                // GridHelper performs the request with the filters and returns the response stream
                // together with a total count; -1 is treated as "no count available".
                var (stream, count) = await GridHelper.ExecuteDataSourceHttpRequest(url, cancellationToken, lHttpClient, lFilterList, grid);

                // The pager total is updated only when a count came back and the grid exists.
                // StateHasChanged then re-renders the page so the pager reflects the new total.
                if (count != -1 && grid != null)
                {
                    grid.ItemCount = count;
                    StateHasChanged();
                }

                return stream;
            }, url);

            // Load failures are routed to GridHelper.GridException, which receives the
            // NavigationManager alongside the exception.
            OrderListResponseDataSource.ExceptionHandler = e => GridHelper.GridException(Navigation, e);
        }

        /// <summary>
        /// Closes the popup and sends every selected order in a single request. The request is
        /// treated as accepted only when the HTTP status is OK and DURUM equals the message text
        /// for NUMARATOR.fatura. Any entries in ICERIK with durum false are then shown together as
        /// one error. Whatever the outcome, the grid is rebuilt afterwards.
        /// </summary>
        protected virtual async Task BelgeOlustur()
        {
            IsPopupVisible = false;

            // With no grid or no selection this yields an empty list, and the request is still
            // sent.
            var lIDS = grid?.SelectedDataItems.Cast<JetStokOrderModel>().ToList() ?? new List<JetStokOrderModel>();

            JetStokToR1RequestModel request = new()
            {
                order_list = lIDS,
                belge_tur = Popup_InoviceType,
                onay = BelgeOnay,
                sube_id = Popup_SubeId ?? 0,
                ambar_id = Popup_AmbarId ?? 0
            };

            // Api.Send returns a result holding the HTTP status and the deserialized response list
            // wrapper.
            var result = Api.Send<List<JestStokToR1ResponseModel>>(Client.Utilities.EndPoints.JetStokToR1, request);

            if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.fatura))
            {
                // Counts the per-order entries that came back with durum false. For example, three
                // orders with one failure gives 1, so the error branch runs.
                if (result.Response?.ICERIK
                        .Where(x => !x.durum)
                        .Count() > 0)
                {
                    // Only the failed entries' messages are shown, separated by a blank line. In
                    // the example above the toast holds just that one message, and the two
                    // successes are not reported.
                    Toast?.ShowError(String.Join("\n\n", result.Response?.ICERIK.Where(x => !x.durum).ToList().Select(x => x.message)));
                }
                else
                {
                    Toast?.ShowSuccess(Localizer["islembasariiletamamlandi"]);
                }
            }
            else
            {
                // Uses the server's MESAJ when a response body exists and falls back to a generic
                // localized error otherwise.
                Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailikarsilastimlutfendahasonratekrardeneyiniz"]);
            }

            // Reloads so rows that now carry a value in a_fisid appear highlighted.
            SiparisGet();
        }

        /// <summary>
        /// Adds the "success" CSS class to any data row whose a_fisid value is not null. The cast
        /// expects that column to hold an int or null.
        /// </summary>
        private void Grid_CustomizeElement(GridCustomizeElementEventArgs e)
        {
            if (e.ElementType == GridElementType.DataRow)
            {
                var pListedeGeciyorMu = (int?)e.Grid.GetRowValue(e.VisibleIndex, "a_fisid");
                if (pListedeGeciyorMu.HasValue)
                {
                    Client.Utilities.GridHelper.ApplyCssClass(e, "success");
                }
            }
        }

        /// <summary>
        /// Sets only the localized tab title; no data is loaded here.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            Title = Localizer["bympazaryerisipraisler"];
        }

        /// <summary>
        /// Opens the order detail popup for the double-clicked row. Closing that popup reloads the
        /// grid through the onClose callback wired in BuildRenderTree.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            var lInfo = (JetStokOrderModel)grid?.GetDataItem(e.VisibleIndex);
            if (lInfo is null)
                return;

            await OrderPopupComponent?.Init(lInfo);
        }

        public void Dispose() { }

        #region Render

        /// <summary>
        /// Shared styling for the three icon buttons under the grid.
        /// </summary>
        private const string ToolbarButtonCssClass = "w-30px h-25px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2";

        /// <summary>
        /// Builds the whole page by hand. The sequence numbers at each level must stay unique and
        /// constant between renders so Blazor can diff the tree correctly.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2 mt-3");

            // The grid template receives the current grid reference plus two fragments: the filter
            // header and the grid body.
            builder.OpenComponent<GridViewTemplate>(2);
            builder.AddComponentParameter(3, "grid", grid);
            builder.AddAttribute(4, "GridHeader", (RenderFragment)BuildGridHeader);
            builder.AddAttribute(5, "GridBody", (RenderFragment)BuildGridBody);
            builder.CloseComponent();

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "d-flex align-items-center mt-2 py-2 mb-6");
            // Toolbar calls are spaced 10 apart because AddToolbarButton uses sequence to
            // sequence+4.
            AddToolbarButton(builder, 10, "belgeolustur", "fa-solid fa-file-invoice",
                EventCallback.Factory.Create<MouseEventArgs>(this, () => IsPopupVisible = true));
            AddToolbarButton(builder, 20, "yenile", "fas fa-repeat",
                EventCallback.Factory.Create<MouseEventArgs>(this, SiparisGet));
            // Asks the tab layout to close this page; nothing happens when no layout is available.
            AddToolbarButton(builder, 30, "kapat", "fas fa-times",
                EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    var lTabLayout = TabPageManager.GetTabLayout();
                    if (lTabLayout != null)
                        await lTabLayout.ClosePage(this, true);
                }));
            builder.CloseElement();

            builder.CloseElement();

            builder.OpenComponent<ToastProvider>(40);
            // Stores the toast instance for use by BelgeOlustur.
            builder.AddComponentReferenceCapture(41, value => Toast = (ToastProvider)value);
            builder.CloseComponent();

            builder.OpenComponent<OrderPopUp>(42);
            // Closing the order detail popup reloads the grid's current data source.
            builder.AddComponentParameter(43, "onClose", EventCallback.Factory.Create(this, () => { grid?.Reload(); }));
            builder.AddComponentReferenceCapture(44, value => OrderPopupComponent = (OrderPopUp)value);
            builder.CloseComponent();

            // Document-creation popup. Visible and VisibleChanged form a two-way binding with
            // IsPopupVisible, so Escape and the close button keep the field in sync.
            builder.OpenComponent<DxPopup>(45);
            builder.AddComponentParameter(46, "HeaderText", Localizer["belgeolustur"].Value);
            builder.AddComponentParameter(47, "Scrollable", true);
            builder.AddComponentParameter(48, "ShowFooter", true);
            builder.AddComponentParameter(49, "CloseOnEscape", true);
            builder.AddComponentParameter(50, "Visible", IsPopupVisible);
            builder.AddComponentParameter(51, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => IsPopupVisible = value));
            // Both templates ignore the popup context and render the same fragments every time.
            builder.AddAttribute(52, "BodyContentTemplate", (RenderFragment<IPopupElementInfo>)(context => BuildPopupBody));
            builder.AddAttribute(53, "FooterContentTemplate", (RenderFragment<IPopupElementInfo>)(context => BuildPopupFooter));
            builder.CloseComponent();

            // Injects page-level CSS that defines two gradient background classes.
            builder.AddMarkupContent(54, "<style>\r\n    .custom-bg-danger-gradient {\r\n        background: linear-gradient(to right, rgba(250,1,1, 0.80), rgba(220, 220, 220, 0.05));\r\n    }\r\n\r\n    .custom-bg-gradient {\r\n        background: linear-gradient(to right, rgba(0, 190, 0, 0.80), rgba(220, 220, 220, 0.05));\r\n    }\r\n\r\n</style>");
        }

        /// <summary>
        /// Renders one tooltip icon button, consuming sequence numbers sequence through sequence+4.
        /// Callers must leave at least five numbers between calls.
        /// </summary>
        private void AddToolbarButton(RenderTreeBuilder builder, int sequence, string tooltipKey, string iconCssClass, EventCallback<MouseEventArgs> click)
        {
            builder.OpenComponent<QuavinexTooltipButton>(sequence);
            builder.AddComponentParameter(sequence + 1, "TooltipText", Localizer[tooltipKey].Value);
            builder.AddComponentParameter(sequence + 2, "CssClass", ToolbarButtonCssClass);
            builder.AddComponentParameter(sequence + 3, "IconCssClass", iconCssClass);
            builder.AddComponentParameter(sequence + 4, "Click", click);
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders the start date, end date, marketplace selector and Find button. Changing a value
        /// only updates the bound field; a full rebuild of the data source happens on Find.
        /// </summary>
        private void BuildGridHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex flex-row");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-flex flex-column justify-content-center");

            builder.OpenComponent<QuavinexDateEdit>(4);
            builder.AddComponentParameter(5, "InfoTooltip", Localizer["tooltip_jetstok_siparisaktarim_baslangictarihi"].Value);
            builder.AddComponentParameter(6, "Label", Localizer["baslangictarihi"].Value);
            builder.AddComponentParameter(7, "Value", HeaderFilter_StartDate);
            builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => HeaderFilter_StartDate = value));
            builder.CloseComponent();

            builder.OpenComponent<QuavinexDateEdit>(9);
            builder.AddComponentParameter(10, "InfoTooltip", Localizer["tooltip_jetstok_siparisaktarim_bitistarihi"].Value);
            builder.AddComponentParameter(11, "CssClass", "mt-1");
            builder.AddComponentParameter(12, "Label", Localizer["bitistarihi"].Value);
            builder.AddComponentParameter(13, "Value", HeaderFilter_EndDate);
            builder.AddComponentParameter(14, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => HeaderFilter_EndDate = value));
            builder.CloseComponent();

            builder.CloseElement();

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "d-flex flex-column justify-content-center");
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "align-items-center d-flex flex-nowrap");

            builder.OpenComponent<TooltipLabel>(19);
            builder.AddComponentParameter(20, "Label", Localizer["pazaryeri"].Value);
            builder.AddComponentParameter(21, "LabelCssClass", "col-5 col-md-4 ms-2 text-start");
            builder.AddComponentParameter(22, "TooltipEnabled", true);
            builder.AddComponentParameter(23, "TooltipText", Localizer["pazaryeri"].Value);
            builder.CloseComponent();

            // Keys are the marketplace ids sent as marketplace_id, and values are the display
            // names. The dictionary is rebuilt on every render.
            var lMarketplaces = new Dictionary<int, string>
            {
                { 1, "N11" },
                { 2, "Trendyol" },
                { 3, "Hepsi Burada" },
                { 5, "Amazon" },
                { 10, "Cicek Sepeti" },
                { 11, "OpenCart" },
                { 15, "PttAvm" },
                { 16, "Pazarama" },
                { 17, "GxLocal" },
                { 18, "Jet Stok E-Ticaret" },
                { 23, "Ozon" },
                { 24, "Etsy" },
                { 25, "Ebay" },
                { 29, "AliExpress" },
                { 30, "Shopify" }
            };

            // The combo box binds to KeyValuePair items: TextFieldName and ValueFieldName point to
            // their Value and Key members.
            builder.OpenComponent<DxComboBox<KeyValuePair<int, string>, int>>(24);
            builder.AddComponentParameter(25, "ShowValidationIcon", false);
            builder.AddComponentParameter(26, "CssClass", "form-select p-1");
            builder.AddComponentParameter(27, "InputCssClass", "w-150");
            builder.AddComponentParameter(28, "TextFieldName", "Value");
            builder.AddComponentParameter(29, "ValueFieldName", "Key");
            builder.AddComponentParameter(30, "Data", lMarketplaces);
            builder.AddComponentParameter(31, "style", "color: black; font-weight: normal;");
            builder.AddComponentParameter(32, "Value", HeaderFilter_MarketplaceId);
            builder.AddComponentParameter(33, "ValueChanged", EventCallback.Factory.Create<int>(this, value => HeaderFilter_MarketplaceId = value));
            // Supplies the bound field as an expression, completing the
            // Value/ValueChanged/ValueExpression trio of Blazor input binding.
            builder.AddComponentParameter(34, "ValueExpression", (Expression<Func<int>>)(() => HeaderFilter_MarketplaceId));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "d-flex flex-column justify-content-center");
            builder.OpenComponent<DxButton>(37);
            builder.AddComponentParameter(38, "Text", Localizer["bul"].Value);
            builder.AddComponentParameter(39, "CssClass", "btn btn-primary hover-elevate-up mx-5 p-2 w-70px");
            builder.AddComponentParameter(40, "IconCssClass", "fas fa-magnifying-glass");
            // Find applies the current filters by rebuilding the data source.
            builder.AddComponentParameter(41, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, SiparisGet));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Hosts the GridView with 20 rows per page and row selection by click. Its reference is
        /// captured into grid on each render.
        /// </summary>
        private void BuildGridBody(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-12");

            builder.OpenComponent<GridView>(2);
            builder.AddComponentParameter(3, "Data", OrderListResponseDataSource);
            builder.AddComponentParameter(4, "style", "height: 70vh;");
            builder.AddComponentParameter(5, "AllowSelectRowByClick", true);
            // Row highlighting is applied through Grid_CustomizeElement.
            builder.AddComponentParameter(6, "CustomizeElement", new Action<GridCustomizeElementEventArgs>(Grid_CustomizeElement));
            builder.AddComponentParameter(7, "FocusedRowEnabled", true);
            builder.AddComponentParameter(8, "ShowRowContextMenu", true);
            builder.AddComponentParameter(9, "TextWrapEnabled", false);
            builder.AddComponentParameter(10, "PageSize", 20);
            builder.AddComponentParameter(11, "Pager", false);
            builder.AddComponentParameter(12, "PagerVisible", true);
            builder.AddComponentParameter(13, "PagerSwitchToInputBoxButtonCount", 20);
            builder.AddComponentParameter(14, "PagerVisibleNumericButtonCount", 20);
            builder.AddComponentParameter(15, "PagerPosition", GridPagerPosition.Bottom);
            builder.AddComponentParameter(16, "PageSizeSelectorVisible", false);
            builder.AddAttribute(17, "Columns", (RenderFragment)BuildGridColumns);
            builder.AddComponentReferenceCapture(18, value => grid = (GridView)value);
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// A selection column is fixed on the left, followed by data columns bound by field name to
        /// JetStokOrderModel properties.
        /// </summary>
        private void BuildGridColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxGridSelectionColumn>(0);
            builder.AddComponentParameter(1, "FixedPosition", GridColumnFixedPosition.Left);
            builder.AddComponentParameter(2, "Width", "60px");
            builder.CloseComponent();

            AddDataColumn(builder, 10, "siparisnumarasi", "order_number");
            AddDataColumn(builder, 20, "siparistarihi", "order_date");
            AddDataColumn(builder, 30, "siparisdurumu", "status");
            AddDataColumn(builder, 40, "musteriadi", "customer_first_name");
            AddDataColumn(builder, 50, "musterisoyadi", "customer_last_name");
            AddDataColumn(builder, 60, "musterieposta", "customer_email");
            AddDataColumn(builder, 70, "fatura", "invoice");
            AddDataColumn(builder, 80, "kargotakipno", "cargo_tracking_link");
        }

        /// <summary>
        /// Uses sequence through sequence+3, so callers space columns 10 apart.
        /// </summary>
        private void AddDataColumn(RenderTreeBuilder builder, int sequence, string captionKey, string fieldName)
        {
            builder.OpenComponent<DxGridDataColumn>(sequence);
            builder.AddComponentParameter(sequence + 1, "Caption", Localizer[captionKey].Value);
            builder.AddComponentParameter(sequence + 2, "FieldName", fieldName);
            builder.AddComponentParameter(sequence + 3, "MinWidth", 150);
            builder.CloseComponent();
        }

        /// <summary>
        /// Popup body with branch and warehouse selectors bound to the nullable ids, a
        /// document-type combo box and an approval checkbox. Every value set here is read by
        /// BelgeOlustur when Send is pressed.
        /// </summary>
        private void BuildPopupBody(RenderTreeBuilder builder)
        {
            builder.OpenComponent<QUAVINEXSelectBoxInput<SubeModel>>(0);
            builder.AddComponentParameter(1, "InfoTooltip", Localizer["tooltip_jetstok_siparisaktarim_islemsubesi"].Value);
            builder.AddComponentParameter(2, "Label", Localizer["islemsubesi"].Value);
            builder.AddComponentParameter(3, "LabelCssClass", "col-5 col-md-4 text-start");
            builder.AddComponentParameter(4, "DivCssClass", "align-items-center d-flex p-2 mt-3");
            builder.AddComponentParameter(5, "CssClass", "w-190px");
            builder.AddComponentParameter(6, "Value", Popup_SubeId);
            builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Popup_SubeId = value));
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXSelectBoxInput<AmbarModel>>(8);
            builder.AddComponentParameter(9, "InfoTooltip", Localizer["tooltip_jetstok_siparisaktarim_islemdeposu"].Value);
            builder.AddComponentParameter(10, "Label", Localizer["islemdposu"].Value);
            builder.AddComponentParameter(11, "LabelCssClass", "col-5 col-md-4 text-start");
            builder.AddComponentParameter(12, "DivCssClass", "align-items-center d-flex p-2 mt-3");
            builder.AddComponentParameter(13, "CssClass", "w-190px");
            builder.AddComponentParameter(14, "Value", Popup_AmbarId);
            builder.AddComponentParameter(15, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Popup_AmbarId = value));
            builder.CloseComponent();

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "align-items-center d-flex flex-nowrap");

            builder.OpenComponent<TooltipLabel>(18);
            builder.AddComponentParameter(19, "Label", Localizer["faturaturu"].Value);
            builder.AddComponentParameter(20, "LabelCssClass", "fw-bold col-5 col-md-4 ms-2 text-start");
            builder.AddComponentParameter(21, "TooltipEnabled", true);
            builder.AddComponentParameter(22, "TooltipText", Localizer["pazaryeri"].Value);
            builder.CloseComponent();

            // Keys are the values sent as belge_tur, and labels are localized. Key 10 matches the
            // field's default.
            var lInvoiceTypes = new Dictionary<int, string>
            {
                { 10, Localizer["satisfaturasi"] },
                { 33, Localizer["alinansiparisler"] }
            };

            builder.OpenComponent<DxComboBox<KeyValuePair<int, string>, int>>(23);
            builder.AddComponentParameter(24, "ShowValidationIcon", false);
            builder.AddComponentParameter(25, "CssClass", "form-select p-0");
            builder.AddComponentParameter(26, "InputCssClass", "w-130");
            builder.AddComponentParameter(27, "DropDownCssClass", "fs-larger overflow-hidden");
            builder.AddComponentParameter(28, "TextFieldName", "Value");
            builder.AddComponentParameter(29, "ValueFieldName", "Key");
            builder.AddComponentParameter(30, "Data", lInvoiceTypes);
            builder.AddComponentParameter(31, "Value", Popup_InoviceType);
            builder.AddComponentParameter(32, "ValueChanged", EventCallback.Factory.Create<int>(this, value => Popup_InoviceType = value));
            builder.AddComponentParameter(33, "ValueExpression", (Expression<Func<int>>)(() => Popup_InoviceType));
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXCheckboxInput>(34);
            builder.AddComponentParameter(35, "InfoTooltip", Localizer["tooltip_jetstok_siparisaktarim_belgeonayi"].Value);
            builder.AddComponentParameter(36, "Label", Localizer["belgeonayi"].Value);
            builder.AddComponentParameter(37, "CheckboxValue", BelgeOnay);
            builder.AddComponentParameter(38, "CheckboxValueChanged", EventCallback.Factory.Create<bool>(this, value => BelgeOnay = value));
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// Cancel only hides the popup and sends nothing; Send runs BelgeOlustur, which hides the
        /// popup itself.
        /// </summary>
        private void BuildPopupFooter(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxButton>(0);
            builder.AddComponentParameter(1, "RenderStyle", ButtonRenderStyle.Danger);
            builder.AddComponentParameter(2, "Text", Localizer["vazgec"].Value);
            builder.AddComponentParameter(3, "style", "margin-right:5px;");
            builder.AddComponentParameter(4, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => IsPopupVisible = false));
            builder.CloseComponent();

            builder.OpenComponent<DxButton>(5);
            builder.AddComponentParameter(6, "RenderStyle", ButtonRenderStyle.Primary);
            builder.AddComponentParameter(7, "Text", Localizer["gonder"].Value);
            builder.AddComponentParameter(8, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, BelgeOlustur));
            builder.CloseComponent();
        }

        #endregion
    }
}
