/*
 * Shows a read-only, single-selection grid of Pobol products inside a loading panel, plus a footer
 * on the hosting tab page with refresh, delete and close buttons. The render tree is built by hand
 * and captures the grid and message box references, which stay null until the first render has
 * been applied. OnInitializedAsync prepares the columns and the footer, and the first load waits
 * for OnAfterRenderAsync so the grid reference exists. LoadGridData and ClickedDeleteButton share
 * ProductListResponseDataSource and LoadingPanelVisible: a delete that succeeds runs a full reload
 * rather than removing the row locally.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Interface;
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.API;
using QUAVINEXModels.Models.Api.PobolModel;
using QUAVINEXModels.Models.API.Parametreler;
using QUAVINEXModels.Models.MasterModel;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models;
using Client.Models.Results;
using Client.Pages;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Net.Http.Json;
using System.Security.Claims;
using System.Text.Json;

namespace Client.Pages.ETicaret.Urunler
{
    public class Pobol : ComponentBase
    {
        /// <summary>
        /// Starts true so the panel covers the empty grid until the first load finishes. The
        /// VisibleChanged callback writes the panel's own changes back here.
        /// </summary>
        private bool LoadingPanelVisible { get; set; } = true;
        /// <summary>
        /// Replaced with a new list on each successful load rather than changed in place, so a
        /// re-render is needed to pass the new list to the grid.
        /// </summary>
        protected List<QUAVINEXModels.Models.Api.PobolModel.PobolGetProductDatum> ProductListResponseDataSource = new List<QUAVINEXModels.Models.Api.PobolModel.PobolGetProductDatum>();
        /// <summary>
        /// Filled by InitializeColumnConfigs in OnInitializedAsync, before the first
        /// BuildRenderTree call reads it.
        /// </summary>
        protected List<Client.Components.General.Y_Grid.GridColumnConfig> GridColumns { get; set; } = new();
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
        /// Set by the hosting tab layout. OnInitializedAsync writes its FooterFragment and the
        /// close button passes it back to ClosePage, so it must be non-null by initialization.
        /// </summary>
        [Parameter] public Components.Interface.ITabLayoutPage MainPage { get; set; }

        /// <summary>
        /// Assigned by the reference capture in BuildRenderTree. Until then it is null, which is
        /// why the delete flow calls it through ?.
        /// </summary>
        private MessageBox MessageBox { get; set; }
        /// <summary>
        /// Captured during rendering. LoadGridData reads GridRef from it, so loads must run only
        /// after the first render.
        /// </summary>
        private Components.Grid.YGrid<QUAVINEXModels.Models.Api.PobolModel.PobolGetProductDatum> grid { get; set; }
        private Components.General.GridViewTemplate gridView { get; set; }

        /// <summary>
        /// Sequence numbers are fixed literals 0–21, with the nested fragments continuing the
        /// count, so the renderer can match frames between renders. Nesting is loading panel &gt;
        /// GridViewTemplate &gt; YGrid, followed by the message box outside the div.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2 mt-3");

            builder.OpenComponent<Client.Components.General.LoadingPanelComponent>(2);
            builder.AddComponentParameter(3, "Text", (string)Localizer["yukleniyor"]);
            builder.AddComponentParameter(4, "ApplyBackgroundShading", true);
            builder.AddComponentParameter(5, "ZIndex", (int?)10);
            builder.AddComponentParameter(6, "Visible", LoadingPanelVisible);
            builder.AddComponentParameter(7, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { LoadingPanelVisible = value; }));
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(panelBuilder =>
            {
                panelBuilder.OpenComponent<Client.Components.General.GridViewTemplate>(9);
                // On the first render grid is still null, so null is passed here. Later renders
                // pass the real GridRef once the capture below has run.
                panelBuilder.AddComponentParameter(10, "grid", grid?.GridRef);
                panelBuilder.AddAttribute(11, "GridBody", (RenderFragment)(gridBuilder =>
                {
                    gridBuilder.OpenComponent<Components.Grid.YGrid<QUAVINEXModels.Models.Api.PobolModel.PobolGetProductDatum>>(12);
                    gridBuilder.AddComponentParameter(13, "Config", GridConfig);
                    gridBuilder.AddComponentParameter(14, "Columns", GridColumns);
                    gridBuilder.AddComponentParameter(15, "IsReadOnly", true);
                    // Passes the current list reference, so the grid sees new data only after
                    // StateHasChanged follows the reassignment in LoadGridData.
                    gridBuilder.AddComponentParameter(16, "DataSource", ProductListResponseDataSource);
                    gridBuilder.AddComponentReferenceCapture(17, value => { grid = (Components.Grid.YGrid<QUAVINEXModels.Models.Api.PobolModel.PobolGetProductDatum>)value; });
                    gridBuilder.CloseComponent();
                }));
                panelBuilder.AddComponentReferenceCapture(18, value => { gridView = (Components.General.GridViewTemplate)value; });
                panelBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.CloseElement();

            builder.AddMarkupContent(19, "\r\n\r\n");

            builder.OpenComponent<MessageBox>(20);
            builder.AddComponentReferenceCapture(21, value => { MessageBox = (MessageBox)value; });
            builder.CloseComponent();
        }

        /// <summary>
        /// Columns are built first so the first render has them. The footer is then assigned before
        /// RefreshPage, so the refresh is requested with the new FooterFragment already in place.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            InitializeColumnConfigs();
            // The context argument is ignored. The seq counter gives stable sequence numbers
            // because the fragment has no branches, so each frame always gets the same number.
            MainPage.FooterFragment = context =>
            {
                var footerContent = new RenderFragment(builder =>
                {
                    int seq = 0;

                    builder.OpenElement(seq++, "div");
                    builder.AddAttribute(seq++, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                    builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(seq++);
                    builder.AddComponentParameter(seq++, "CssClass",
                        "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    builder.AddComponentParameter(seq++, "IconCssClass", "fas fa-repeat fs-4");
                    // Refresh reruns the same load as the first render.
                    builder.AddComponentParameter(seq++, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
                    builder.CloseComponent();

                    builder.AddMarkupContent(seq++, "\r\n\r\n                ");

                    builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(seq++);
                    builder.AddComponentParameter(seq++, "CssClass",
                        "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    builder.AddComponentParameter(seq++, "IconCssClass", "fas fa-trash-alt fs-4");
                    builder.AddComponentParameter(seq++, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickedDeleteButton));
                    builder.CloseComponent();

                    builder.AddMarkupContent(seq++, "\r\n\r\n                ");

                    builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(seq++);
                    builder.AddComponentParameter(seq++, "CssClass",
                        "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    builder.AddComponentParameter(seq++, "IconCssClass", "fas fa-times fs-4");
                    // Close looks up the tab layout on each click and does nothing if none is
                    // available.
                    builder.AddComponentParameter(seq++, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () => 
                    {
                        var tabPageManager = TabPageManager.GetTabLayout();
                        if (tabPageManager != null)
                        {
                            await tabPageManager.ClosePage(MainPage,true);
                        }
                    }));
                    builder.CloseComponent();

                    builder.CloseElement();
                });

                return footerContent;
            };

            var tabPageManager = TabPageManager.GetTabLayout();
            if (tabPageManager != null)
            {
                await tabPageManager.RefreshPage(MainPage);
            }
            await base.OnInitializedAsync();
        }

        /// <summary>
        /// Guarded by firstRender so the automatic load happens once; later loads come only from
        /// the refresh button or a successful delete.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await LoadGridData();
            }
            await base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// Asks for confirmation before checking the selection, so the user is asked even when no
        /// row is selected and then gets the selection error. Success needs both HTTP 200 and a
        /// DURUM equal to the ISLEM_BAŞARILI message; a body that fails that test shows its MESAJ,
        /// and no body shows a fixed warning.
        /// </summary>
        protected virtual async Task ClickedDeleteButton()
        {
            DialogResult result = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");
            if (result == DialogResult.Yes)
            {

                var selectedItem = grid?.SelectedDataItem as QUAVINEXModels.Models.Api.PobolModel.PobolGetProductDatum;
                if (selectedItem == null)
                {
                    await MessageBox?.ShowError(Localizer["silmekicinbirogeseciniz"], "Hata");
                    return;
                }

                // The selected row's id goes to the delete endpoint as a single string parameter
                // named "id".
                var response = Api.Send<QUAVINEXModels.Models.Api.PobolModel.PobolResponseModel>(Client.Utilities.EndPoints.PobolProductDelete, ("id", selectedItem.id.ToString()));
                if (response.Status == System.Net.HttpStatusCode.OK && response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.ISLEM_BAŞARILI))
                {
                    await InvokeAsync(StateHasChanged);
                    await MessageBox?.ShowSuccess(Localizer["silmeislemibasariylatamamlandi"], "Başarılı");
                    await LoadGridData();
                }
                else if (response.Response != null)
                {
                    // Falls back to the generic localized text when MESAJ is null, so in that case
                    // the warning shows the same text twice, separated by ". ".
                    var errorMessage = response.Response.MESAJ ?? Localizer["silmeislemisirasindabirhataolustu"];
                    await MessageBox?.ShowWarning($"{Localizer["silmeislemisirasindabirhataolustu"]}. {errorMessage}", "Uyarı");
                }
                else
                {
                    // Reached when no response body was parsed, for example on a non-OK status
                    // with no content.
                    await MessageBox?.ShowWarning(Localizer["lutfensilmekicinbirurunseciniz"], "Uyarı");
                }
            }
        }

        /// <summary>
        /// Always asks for page 1 with parentid 0 and perpage -1; paging then happens inside the
        /// grid over the returned list. The send runs inside Task.Run, and the state changes go
        /// back through InvokeAsync so they happen on the renderer's context.
        /// </summary>
        protected virtual async Task LoadGridData()
        {
            // Clears the selection first so a later delete cannot target a row from the previous
            // list.
            grid?.DeselectAllAsync();
            QUAVINEXModels.Models.Api.PobolModel.PobolProductsRequestModel productList = new QUAVINEXModels.Models.Api.PobolModel.PobolProductsRequestModel()
            {
                page = 1,
                parentid = 0,
                perpage = -1
            };

            LoadingPanelVisible = true;
            // Renders now so the panel is visible while the request runs.
            StateHasChanged();
            await Task.Run(async () =>
            {
                var result = Api.Send<QUAVINEXModels.Models.Api.PobolModel.PobolProductsResponseModel>(Client.Utilities.EndPoints.PobolProductList, productList);
                await InvokeAsync(async () =>
                {
                    // Hidden on every completed response, but rows are replaced only when both the
                    // status and DURUM checks pass. Otherwise the old rows stay and no message is
                    // shown.
                    LoadingPanelVisible = false;
                    if (result.Status == System.Net.HttpStatusCode.OK)
                    {
                        if (result.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(NUMARATOR.ISLEM_BAŞARILI))
                        {
                            // A missing ICERIK or data yields an empty list, so the grid clears
                            // instead of keeping stale rows.
                            ProductListResponseDataSource = result.Response.ICERIK?.data ?? new List<QUAVINEXModels.Models.Api.PobolModel.PobolGetProductDatum>();
                            // Keeps the grid's item count in step with the list, e.g. 40 returned
                            // rows give ItemCount 40 for the pager.
                            grid.GridRef.ItemCount = ProductListResponseDataSource.Count;
                            StateHasChanged();
                        }
                    }
                });
            });
            
        }
        /// <summary>
        /// Expression-bodied, so each render builds a new GridConfig with the same values; the
        /// fixed Id names this grid instance.
        /// </summary>
        protected Client.Components.General.Y_Grid.GridConfig GridConfig => new Client.Components.General.Y_Grid.GridConfig
        {
            Id = "grid-eticaret-pobolurunler",
            Height = "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = true,
            ShowRowContextMenu = true,
            SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.Single,
        };

        /// <summary>
        /// Each column gets a header, a data field key and an order taken from the counter, so the
        /// 27 columns get positions 0 to 26 in the order written. Headers are localized except
        /// "Id", and the second picture column reuses the picture header with " 2" added.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var builder = new Client.Components.General.Y_Grid.GridColumnsBuilder();
            int order = 0;
            builder.AddReadOnlyColumn("Id", "id", order++).MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["marka"], "brands_brandid", order++).MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["urunadi"], "api_products_name", order++).MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["alisfiyati"], "api_products_price_purchase", order++).MinWidth(150).AlignRight();
            builder.AddReadOnlyColumn(Localizer["urunfiyati"], "api_products_price", order++).MinWidth(150).AlignRight();
            builder.AddReadOnlyColumn(Localizer["stokkodu"], "api_products_stockcode", order++).MinWidth(150);
            // Hidden columns stay in the configuration but are not shown by default; the other
            // columns here follow the same pattern.
            builder.AddReadOnlyColumn(Localizer["tedarikci"], "suppliers_supplierid", order++).MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["barkod"], "api_products_barcode", order++).MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["stokadedi"], "api_products_stockcount", order++).MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["stokbirim"], "api_products_stockunit", order++).MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["agirlik"], "api_products_weight", order++).MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["gonderimzamani"], "api_products_dispatch_time", order++).MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["kdvorani"], "api_products_kdv", order++).MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["indirimturu"], "api_products_discounttype", order++).MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["indirimmiktari"], "api_products_discount", order++).MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["kargofiyati"], "api_products_cargoprice", order++).MinWidth(150).Hidden().AlignRight();
            builder.AddReadOnlyColumn(Localizer["urunaciklamasi"], "api_products_text", order++).MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["garanti"], "api_products_guarantee", order++).MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["urunresmi"], "api_products_picture", order++).MinWidth(150).Hidden();
            builder.AddReadOnlyColumn($"{Localizer["urunresmi"]} 2", "api_products_picture2", order++).MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["kampanya"], "api_products_btn_campaign", order++).MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["urundurumu"], "api_products_status", order++).MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["satisfiyati"], "api_products_lastprice", order++).MinWidth(150).AlignRight();
            builder.AddReadOnlyColumn(Localizer["ticariveriler"], "api_products_commercial_data", order++).MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["eklenmetarihi"], "api_products_date_created", order++).MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["guncellenmetarihi"], "api_products_date_updated", order++).MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["kategoriagaci"], "category_tree", order++).MinWidth(150).Hidden();
            // Replaces the whole list, so calling this again rebuilds the columns rather than
            // adding to them.
            GridColumns = builder.Build();
        }
    }
}
