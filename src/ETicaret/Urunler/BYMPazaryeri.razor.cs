/*
 * Shows marketplace products from the stock service in a read-only, single-selection grid inside a
 * tab page, with refresh, delete and close buttons placed in the host tab's footer. The render
 * tree is built by hand; it captures references to the grid, message box, toast and product popup
 * so the handlers can reach them. On initialization the columns and footer are set up, the tab is
 * refreshed, and the first page of products is loaded. Delete asks for confirmation and removes
 * the first selected product, then reloads. Double-clicking a row opens the popup for that
 * product's id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using BYMModels.Enums;
using BYMModels.Models.Api;
using BYMModels.Utilities;
using Client.Components.General;
using Client.Components.Grid;
using Client.Components.Resources;
using Client.Pages.JetStok;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

namespace Client.Pages.ETicaret.Urunler
{
    /// <summary>
    /// Blazor component whose markup is emitted directly through a RenderTreeBuilder; the sequence
    /// numbers passed to each builder call must stay fixed per call site so diffing can match
    /// elements between renders.
    /// </summary>
    public class BYMPazaryeri : ComponentBase
    {
        [Parameter]
        public Components.Interface.ITabLayoutPage MainPage { get; set; }

        /// <summary>
        /// Replaced as a whole by LoadGridData rather than mutated, so the grid receives a new list
        /// reference on the next render; it keeps its old contents when a load fails.
        /// </summary>
        protected List<ProductListResponseModel> ProductListResponseDataSource = new List<ProductListResponseModel>();
        protected List<Components.General.Y_Grid.GridColumnConfig> GridColumns { get; set; } = new List<Components.General.Y_Grid.GridColumnConfig>();

        /// <summary>
        /// Bound two-way to the loading panel: LoadGridData sets it, and the panel's VisibleChanged
        /// callback writes it back.
        /// </summary>
        private bool LoadingPanelVisible { get; set; }
        private MessageBox MessageBox { get; set; }
        private ToastProvider Toast { get; set; }
        private YGrid<ProductListResponseModel> grid { get; set; }
        private ProductPopup ProductPopupComponent { get; set; }

        [Inject]
        private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject]
        private Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject]
        private MessageBoxManager messageBoxManager { get; set; }
        [Inject]
        private AuthenticationStateProvider authProvider { get; set; }
        [Inject]
        private HttpClient HttpClient { get; set; }
        [Inject]
        private Components.Utilities.TabLayoutManager TabPageManager { get; set; }
        [Inject]
        private EnumService EnumService { get; set; }
        [Inject]
        private DateTimeService DateTimeService { get; set; }
        [Inject]
        private IJSRuntime JsRuntime { get; set; }
        [Inject]
        private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject]
        private ParametreService parametreler { get; set; }
        [Inject]
        private NavigationManager Navigation { get; set; }
        [Inject]
        private Components.Utilities.ShortcutManager ShortcutManager { get; set; }
        [Inject]
        private ApiService Api { get; set; }
        [Inject]
        private LoadingManager LoadingManager { get; set; }
        [Inject]
        private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Wrapper div whose children are the loading panel (which blocks and shades the
            // content while visible) and, inside it, the grid template holding the product grid.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2 mt-3");

            builder.OpenComponent<LoadingPanelComponent>(2);
            builder.AddComponentParameter(3, "IsContentBlocked", true);
            builder.AddComponentParameter(4, "ApplyBackgroundShading", true);
            builder.AddComponentParameter(5, "IndicatorAreaVisible", false);
            builder.AddComponentParameter(6, "Text", (string)Localizer["yukleniyor"]);
            builder.AddComponentParameter(7, "ZIndex", (int?)10);
            builder.AddComponentParameter(8, "Visible", LoadingPanelVisible);
            builder.AddComponentParameter(9, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => LoadingPanelVisible = value));
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(panelBuilder =>
            {
                panelBuilder.OpenComponent<GridViewTemplate>(11);
                // The grid reference is captured only after the grid has rendered, so this is null
                // on the first render and filled on later renders.
                panelBuilder.AddComponentParameter(12, "grid", grid?.GridRef);
                panelBuilder.AddAttribute(13, "GridHeader", (RenderFragment)(headerBuilder => { }));
                panelBuilder.AddAttribute(14, "GridBody", (RenderFragment)(bodyBuilder =>
                {
                    bodyBuilder.OpenComponent<YGrid<ProductListResponseModel>>(15);
                    bodyBuilder.AddComponentParameter(16, "Config", GridConfig);
                    bodyBuilder.AddComponentParameter(17, "Columns", GridColumns);
                    bodyBuilder.AddComponentParameter(18, "IsReadOnly", true);
                    // Double-clicking a row routes to gridDoubleClickedRow, which opens the
                    // product popup.
                    bodyBuilder.AddComponentParameter(19, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
                    bodyBuilder.AddComponentParameter(20, "DataSource", ProductListResponseDataSource);
                    // Stores the rendered grid so the delete, double-click and load handlers can
                    // read selection, deselect and fetch rows by index.
                    bodyBuilder.AddComponentReferenceCapture(21, value => grid = (YGrid<ProductListResponseModel>)value);
                    bodyBuilder.CloseComponent();
                }));
                panelBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.CloseElement();
            builder.AddMarkupContent(22, "\r\n");

            // Message box, toast provider and popup render no parameters here; they exist so their
            // captured references can be called imperatively from the handlers.
            builder.OpenComponent<MessageBox>(23);
            builder.AddComponentReferenceCapture(24, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();
            builder.AddMarkupContent(25, "\r\n");

            builder.OpenComponent<ToastProvider>(26);
            builder.AddComponentReferenceCapture(27, value => Toast = (ToastProvider)value);
            builder.CloseComponent();
            builder.AddMarkupContent(44, "\r\n");

            builder.OpenComponent<ProductPopup>(45);
            builder.AddComponentReferenceCapture(46, value => ProductPopupComponent = (ProductPopup)value);
            builder.CloseComponent();
        }

        protected override async Task OnInitializedAsync()
        {
            #region Button

            InitializeColumnConfigs();

            // The footer is a fragment handed to the host tab page, so its buttons render in the
            // tab layout's footer area yet invoke this component's handlers; its sequence numbers
            // (28–43) do not overlap the main tree's.
            MainPage.FooterFragment = context => footerBuilder =>
            {
                footerBuilder.OpenElement(28, "div");
                footerBuilder.AddAttribute(29, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                footerBuilder.OpenComponent<BymTooltipButton>(30);
                footerBuilder.AddComponentParameter(31, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                footerBuilder.AddComponentParameter(32, "IconCssClass", "fas fa-repeat fs-4");
                // Refresh button: reloads the grid from the service.
                footerBuilder.AddComponentParameter(33, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
                footerBuilder.CloseComponent();
                footerBuilder.AddMarkupContent(34, "\r\n\r\n                ");

                footerBuilder.OpenComponent<BymTooltipButton>(35);
                footerBuilder.AddComponentParameter(36, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                footerBuilder.AddComponentParameter(37, "IconCssClass", "fas fa-trash-alt fs-4");
                footerBuilder.AddComponentParameter(38, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickedDeleteButton));
                footerBuilder.CloseComponent();
                footerBuilder.AddMarkupContent(39, "\r\n\r\n                ");

                footerBuilder.OpenComponent<BymTooltipButton>(40);
                footerBuilder.AddComponentParameter(41, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                footerBuilder.AddComponentParameter(42, "IconCssClass", "fas fa-times fs-4");
                // Close button: asks the tab layout to close this page; nothing happens if no
                // layout is available.
                footerBuilder.AddComponentParameter(43, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () => { var layout = TabPageManager.GetTabLayout(); if (layout != null) await layout.ClosePage(MainPage, true); }));
                footerBuilder.CloseComponent();

                footerBuilder.CloseElement();
            };
            #endregion

            // Refresh runs after FooterFragment is assigned, so the tab is refreshed with the
            // footer already in place.
            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
                await layout.RefreshPage(MainPage);

            // Initial data load, which happens after the columns exist so the grid can bind to
            // them.
            await LoadGridData();
            await base.OnInitializedAsync();
        }

        protected virtual async Task ClickedDeleteButton()
        {
            // Only a Yes answer is handled by the switch; any other result leaves the grid
            // untouched.
            var actionType = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");

            switch (actionType)
            {
                case Components.Utilities.DialogResult.Yes:

                    // Selection mode is Single, so at most one item is expected; only the first
                    // item's id is sent for deletion.
                    var selectedDatas = grid.SelectedDataItems?.Cast<ProductListResponseModel>().ToList();

                    if (selectedDatas.Any())
                    {
                        var secilenVarliklar = selectedDatas.First();
                        var m = new ProductDeleteRequestModel
                        {
                            id = secilenVarliklar.id
                        };

                        // Send is called synchronously and returns an object with the HTTP status
                        // and the deserialized response body.
                        var result = Api.Send<JetStokBaseResponseModel<string>>(Client.Utilities.EndPoints.JetStokProductDelete, m);
                        if (result.Status == System.Net.HttpStatusCode.OK)
                        {
                            // A 200 status alone is not success: the body's DURUM must also equal
                            // the success message for NUMARATOR.basarili. Otherwise the error
                            // toast appends the service's MESAJ text.
                            if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.basarili))
                            {
                                await InvokeAsync(StateHasChanged);
                                Toast?.ShowSuccess(Localizer["silmeislemibasariylatamamlandi"]);
                            }
                            else
                                Toast?.ShowError(Localizer["silmeislemisirasindabirhataolustu"] + " " + result.Response?.MESAJ);
                        }
                        else
                            Toast?.ShowError(Localizer["silmeislemisirasindabirhataolustu"] + " " + result.Response?.MESAJ);
                    }
                    else
                        Toast?.ShowError(Localizer["lutfensilmekicinbirogesecin"]);

                    // Reloads after every Yes path — success, service error or empty selection —
                    // so the grid mirrors the server state.
                    await LoadGridData();

                    break;
            }
        }

        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            // Maps the clicked visible row index to its data item; a null item (no grid or no row)
            // ends the handler without opening anything.
            var selectedProduct = (ProductListResponseModel)grid?.GetDataItem(e.VisibleIndex);

            if (selectedProduct == null)
                return;

            // The popup receives only the product id.
            await ProductPopupComponent.Init(selectedProduct.id);
        }

        protected virtual async Task LoadGridData()
        {
            // Clears any selection first, so a stale selection cannot target a product that is
            // missing from the reloaded list.
            grid?.DeselectAllAsync();
            LoadingPanelVisible = true;

            // Requests only page 1 of the product list; the grid's own paging then works within
            // that returned set.
            var result = Api.Send<JetStokBaseResponseModel<List<ProductListResponseModel>>>(Client.Utilities.EndPoints.JetStokProductList, new (string, string)[] {
                        ("page", "1")
            });

            if (result.Status == System.Net.HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.basarili))
                {
                    // A 100 ms pause occurs before the data source is swapped, and only on a
                    // successful response.
                    await Task.Delay(100);
                    // A null result list becomes an empty list, so the grid is never bound to null
                    // after a successful load.
                    ProductListResponseDataSource = result.Response.ICERIK.result ?? new List<ProductListResponseModel>();
                }
            }

            // The loading flag is cleared whether or not the load succeeded; on failure no message
            // is shown and the previous rows stay.
            LoadingPanelVisible = false;
        }

        /// <summary>
        /// Expression-bodied, so a new config object is created on every read, including each
        /// render of the grid.
        /// </summary>
        protected Components.General.Y_Grid.GridConfig GridConfig => new()
        {
            Id = "grid-eticaret-jetstokurunler",
            Height = "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = true,
            ShowRowContextMenu = true,
            SelectionMode = Components.General.Y_Grid.GridSelectionMode.Single
        };

        protected void InitializeColumnConfigs()
        {
            // siraNo increments after each column is added, so the columns get positions 0 to 13
            // in the order written here.
            var builder = new Components.General.Y_Grid.GridColumnsBuilder();
            var siraNo = 0;

            builder.AddReadOnlyColumn(Localizer["id"], nameof(ProductListResponseModel.id), siraNo++).Width("auto").MinWidth(100);
            // The type field is shown under the "anaurunid" label and hidden by default.
            builder.AddReadOnlyColumn(Localizer["anaurunid"], nameof(ProductListResponseModel.type), siraNo++).Width("auto").MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["urunismi"], nameof(ProductListResponseModel.name), siraNo++).Width("auto").MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["markaismi"], nameof(ProductListResponseModel.brand_name), siraNo++).Width("auto").MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["kategoriismi"], nameof(ProductListResponseModel.category_name), siraNo++).Width("auto").MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["urunksu"], nameof(ProductListResponseModel.sku), siraNo++).Width("auto").MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["barkod"], nameof(ProductListResponseModel.barcode), siraNo++).Width("auto").MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["pazaryeriaaciklama"], nameof(ProductListResponseModel.marketplace_description), siraNo++).Width("auto").MinWidth(150);
            // From here on all columns start hidden, so seven columns are visible by default: id,
            // name, brand, category, SKU, barcode and marketplace description.
            builder.AddReadOnlyColumn(Localizer["resimurl"], nameof(ProductListResponseModel.image_url), siraNo++).Width("auto").MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["urunkodu"], nameof(ProductListResponseModel.marketplace_model_code), siraNo++).Width("auto").MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["pazaryeribaslik"], nameof(ProductListResponseModel.marketplace_subtitle), siraNo++).Width("auto").MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["satinalmafiyati"], nameof(ProductListResponseModel.purchase_price), siraNo++).Width("auto").MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["desibilgisi"], nameof(ProductListResponseModel.desi), siraNo++).Width("auto").MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["teslimatsuresi"], nameof(ProductListResponseModel.marketplace_preparing_day), siraNo++).Width("auto").MinWidth(150).Hidden();

            // Assigned to GridColumns, which the grid receives as its Columns parameter; it is
            // built once during initialization.
            GridColumns = builder.Build();
        }
    }
}
