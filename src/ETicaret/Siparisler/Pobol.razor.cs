/*
 * Loads orders for the header date range into a multi-select grid, then sends the selected orders
 * to a transfer endpoint together with the current user's branch and warehouse ids, reporting each
 * per-order failure. OnInitializedAsync builds the column list and installs a footer of three
 * buttons on the hosting tab page: one opens the confirmation popup, one reloads orders through
 * SiparisGet, and one closes the tab. The popup opens only when rows are selected, and
 * EfaturaGonder then closes it and posts the selection. Both server calls wrap Api.Send between
 * LoadingManager.Show and Hide, and they count a response as successful only when the HTTP status
 * is OK and DURUM equals the BASARILI message. Rows whose transfer flag is true get the success
 * style, and a double-click passes the row's first item to the order popup.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Api.PobolModel;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Utilities;
using Client.Pages.Pobol;
using Client.Services;
using Client.Utilities;
using Client.Models.Results;
using DevExpress.Blazor;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using Client.Providers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using System.Net.Http.Json;
using Client.Components.Resources;

namespace Client.Pages.ETicaret.Siparisler
{
    public partial class Pobol
    {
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
        /// Hosting tab page that receives the footer fragment in OnInitializedAsync. It is also the
        /// page passed back to the tab layout for refresh and close, so it must be set before
        /// initialization runs.
        /// </summary>
        [Parameter] public Client.Components.Interface.ITabLayoutPage MainPage { get; set; }
        [Parameter] public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; }

        private MessageBox MessageBox;
        private bool LoadingPanelVisible { get; set; } = false;
        /// <summary>
        /// Grid rows. SiparisGet replaces this list only on a successful response, so a failed
        /// reload keeps the previous rows on screen.
        /// </summary>
        protected List<ApiOrderDatum> OrderListResponseDataSource = new();
        YGrid<ApiOrderDatum> grid { get; set; }
        protected virtual ApiOrderDatum ModelObject { get; set; } = new ApiOrderDatum();
        PobolOrderPopUp PobolOrderPopupComponent { get; set; }

        /// <summary>
        /// Set by PopupShowFatura when at least one row is selected, and cleared by EfaturaGonder
        /// before it sends.
        /// </summary>
        bool IsPopupVisible { get; set; } = false;
        /// <summary>
        /// Defaults of 1 are used only until the first render, when OnAfterRenderAsync overwrites
        /// both ids from the signed-in user's UserFrm. EfaturaGonder sends them as sube_id and
        /// ambar_id, with null becoming 0 through GetValueOrDefault.
        /// </summary>
        public int? SubeId { get; set; } = 1;
        public int? DepoId { get; set; } = 1;
        protected List<GridColumnConfig> GridColumns { get; set; } = new();

        /// <summary>
        /// Guards the transfer popup: it reads the grid's current selection, and with nothing
        /// selected (or no grid yet) it shows an info message and leaves the popup closed.
        /// </summary>
        protected virtual async Task PopupShowFatura()
        {
            List<ApiOrderDatum> selectedOrders = grid?.SelectedDataItems.Cast<ApiOrderDatum>().ToList() ?? new List<ApiOrderDatum>();
            if (selectedOrders.Count == 0)
            {
                await MessageBox?.ShowInfo(Localizer["siparisaktarmakicinsecimyapiniz"], "Bilgi");
                return;
            }
            IsPopupVisible = true;
        }

        /// <summary>
        /// Start and end of the order-date filter. Both default to the moment the component is
        /// created, so an unchanged filter asks for a single day's orders.
        /// </summary>
        private DateTime HeaderFilter_StartDate { get; set; } = DateTime.Now;
        private DateTime HeaderFilter_EndDate { get; set; } = DateTime.Now;
        /// <summary>
        /// Builds the column configuration first, then replaces the tab page's footer with a render
        /// fragment and asks the tab layout to refresh the page so the new footer appears.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            InitializeColumnConfigs();
            MainPage.FooterFragment = (context) => builder =>
            {
                // Render-tree sequence numbers are fixed literals, so the diffing algorithm can
                // match these frames between renders. They must stay constant and increasing if
                // buttons are added or reordered.
                builder.OpenElement(90, "div");
                builder.AddAttribute(91, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                builder.OpenComponent<QuavinexTooltipButton>(92);
                builder.AddComponentParameter(93, "CssClass", (object)"w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(94, "IconCssClass", (object)"fa-solid fa-file-invoice fs-4");
                // First button: opens the transfer popup through PopupShowFatura, which checks the
                // selection first.
                builder.AddComponentParameter(95, "Click", (object)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new Func<Task>(PopupShowFatura)));
                builder.CloseComponent();
                builder.AddMarkupContent(96, "\r\n\r\n                ");
                builder.OpenComponent<QuavinexTooltipButton>(97);
                builder.AddComponentParameter(98, "CssClass", (object)"w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(99, "IconCssClass", (object)"fas fa-repeat fs-4");
                // Second button: reloads the grid for the current date filter.
                builder.AddComponentParameter(100, "Click", (object)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new Func<Task>(SiparisGet)));
                builder.CloseComponent();
                builder.AddMarkupContent(101, "\r\n\r\n                ");
                builder.OpenComponent<QuavinexTooltipButton>(102);
                builder.AddComponentParameter(103, "CssClass", (object)"w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(104, "IconCssClass", (object)"fas fa-times fs-4");
                // Third button: closes this page in the tab layout. When no tab layout is
                // returned, the click does nothing.
                builder.AddComponentParameter(105, "Click", (object)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new Func<Task>(async () =>
                {
                    var tabLayout = TabPageManager.GetTabLayout();
                    if (tabLayout is not null) await tabLayout.ClosePage(MainPage, true);
                })));
                builder.CloseComponent();
                builder.CloseElement();
            };

            var tablayout2 = TabPageManager.GetTabLayout();
            if (tablayout2 is not null) await tablayout2.RefreshPage(MainPage);
        }

        /// <summary>
        /// Only on the first render, reads branch and warehouse ids from the custom auth provider's
        /// UserFrm. The provider must actually be a CustomAuthStateProvider, or the cast throws.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                var currentUserFrm = ((CustomAuthStateProvider)authProvider).UserFrm;
                SubeId = currentUserFrm.SubeId;
                DepoId = currentUserFrm.DepoId;
                await InvokeAsync(StateHasChanged);
            }
            await base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// Clears the selection, posts the date-range request, and on success binds the returned
        /// rows. Any non-OK status or non-success DURUM falls through to a single error dialog that
        /// shows the server's MESAJ or a localized fallback.
        /// </summary>
        protected virtual async Task SiparisGet()
        {
            grid?.DeselectAllAsync();
            PobolApiOrdersRequestModel orderList = new PobolApiOrdersRequestModel()
            {
                orderdate = $"{HeaderFilter_StartDate:dd/MM/yyyy} 0:00 - {HeaderFilter_EndDate:dd/MM/yyyy} 23:59",
                page = 1,
                parentid = 0,
                perpage = -1,
            };

            await LoadingManager.Show();
            // Api.Send is called synchronously between Show and Hide, so the loading overlay stays
            // up for the duration of the request. The short delay gives the overlay a moment
            // before it is hidden.
            RequestResultModel<PobolApiOrdersModel> result = Api.Send<PobolApiOrdersModel>(Utilities.EndPoints.PobolOrdersList, orderList);
            await Task.Delay(50);
            await LoadingManager.Hide();

            if (result.Status == System.Net.HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                {
                    // A null data list becomes an empty list, so the grid and the ItemCount below
                    // always get a non-null source.
                    OrderListResponseDataSource = result.Response.ICERIK.data ?? new();
                    this.StateHasChanged();
                    // Renders once with the new rows and waits briefly before writing ItemCount on
                    // the grid reference. It then renders again so the grid picks up the count,
                    // for example 25 returned orders give ItemCount 25.
                    await Task.Delay(100);
                    grid.GridRef.ItemCount = OrderListResponseDataSource.Count;
                    this.StateHasChanged();
                    return;
                }
            }

            var showInfo = await MessageBox?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfentekrardeneyiniz"], "Hata");

            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Closes the popup, sends every selected order with onay set to true plus the branch and
        /// warehouse ids, and reloads the grid afterwards whatever the outcome.
        /// </summary>
        protected virtual async Task EfaturaGonder()
        {
            IsPopupVisible = false;
            List<ApiOrderDatum> selectedOrders = grid?.SelectedDataItems.Cast<ApiOrderDatum>().ToList() ?? new List<ApiOrderDatum>();
            PobolToR1RequestModel orderList = new PobolToR1RequestModel()
            {
                order_list = selectedOrders,
                onay = true,
                sube_id = this.SubeId.GetValueOrDefault(),
                ambar_id = this.DepoId.GetValueOrDefault()
            };

            await LoadingManager.Show();
            RequestResultModel<List<R1ToPobolResponseModel>> result = Api.Send<List<R1ToPobolResponseModel>>(Utilities.EndPoints.PobolOrderToR1, orderList);
            await Task.Delay(50);
            await LoadingManager.Hide();

            // Success needs three things: HTTP OK, a DURUM equal to the BASARILI message, and a
            // non-null per-order result list. Anything else shows the server message or the
            // localized fallback.
            if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI) && result.Response.ICERIK != null)
            {
                // Each result carries its own durum flag, so a call that succeeds overall can
                // still contain failed orders. Only when none failed is the success message shown.
                int errorCount = result.Response.ICERIK.Where(x => !x.durum).Count();
                if (errorCount > 0)
                {
                    // Joins the messages of the failed results with a blank line between them, so
                    // failures "A" and "B" become "A\n\nB". The dialog task is discarded, so the
                    // grid reload below runs without waiting for the user to close it.
                    _ = MessageBox?.ShowError(string.Join("\n\n", result.Response.ICERIK.Where(x => !x.durum).ToList().Select(x => x.message)), "Hata");
                }
                else
                {
                    await InvokeAsync(StateHasChanged);
                    var showInfo = await MessageBox?.ShowSuccess(Localizer["islembasariiletamalandi"], "Başarılı");
                }
            }
            else
            {
                var showInfo = await MessageBox?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfentekrardeneyiniz"], "Hata");
                await InvokeAsync(StateHasChanged);
            }

            // Runs on every path, after success, partial failure or error, so the grid reflects
            // the latest transfer state.
            grid?.Reload();
        }

        /// <summary>
        /// Opens the order popup for a double-clicked row by passing the first entry of its items
        /// list. The order is expected to have at least one item. Rows that cannot be resolved to
        /// an order are ignored.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            var dataItem = grid?.GetDataItem(e.VisibleIndex) as ApiOrderDatum;
            if (dataItem == null)
            {
                return;
            }

            await PobolOrderPopupComponent.Init(dataItem.items[0]);
        }

        private void Grid_CustomizeElement(GridCustomizeElementEventArgs e)
        {
            // Only data rows are styled, and headers, footers and other elements pass through
            // unchanged.
            if (e.ElementType != GridElementType.DataRow) return;

            // Reads the row's "transfer" field and casts it straight to bool, so that field must
            // exist and hold a boolean for every data row.
            bool transfer = (bool)e.Grid.GetRowValue(e.VisibleIndex, "transfer");
            if (transfer)
            {
                GridHelper.ApplyCssClass(e, "success");
            }
        }

        /// <summary>
        /// Expression-bodied property, so each read builds a new GridConfig with multi-row
        /// selection, paging, the selection column and the row context menu enabled.
        /// </summary>
        protected Client.Components.General.Y_Grid.GridConfig GridConfig => new Client.Components.General.Y_Grid.GridConfig
        {
            Id = "grid-eticaret-pobolsiparis",
            Height = "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = true,
            ShowRowContextMenu = true,
            SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.Multiple

        };

        /// <summary>
        /// Defines every grid column as read-only, with a localized caption, a field name from the
        /// order model, auto width and a 150px minimum. Hidden columns are still registered and can
        /// be shown later.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var builder = new GridColumnsBuilder();
            // Running index passed to each column. It gives the columns their order and increases
            // for hidden columns too, so inserting a column shifts the indexes of all columns
            // after it.
            int i = 0;

            builder.AddReadOnlyColumn(Localizer["id"], "id", i++).Width("auto").MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["siparistipi"], "api_orders_type", i++).Width("auto").MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["saticiid"], "api_orders_seller_id", i++).Width("auto").MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["sipariskodu"], "api_orders_ordercode", i++).Width("auto").MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["adresadi"], "api_orders_addressname", i++).Width("auto").MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["alicinadi"], "api_orders_name", i++).Width("auto").MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["uyeid"], "api_orders_memberid", i++).Width("auto").MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["uyeadi"], "api_orders_membername", i++).Width("auto").MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["uyegsm"], "api_orders_membergsm", i++).Width("auto").MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["uyeeposta"], "api_orders_memberemail", i++).Width("auto").MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["uyetcno"], "api_orders_membertcno", i++).Width("auto").MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["telefon"], "api_orders_phone", i++).Width("auto").MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["gsmnumarasi"], "api_orders_gsm", i++).Width("auto").MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["tckimliknumarasi"], "api_orders_tcno", i++).Width("auto").MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["adres"], "api_orders_address", i++).Width("auto").MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["ulkeadi"], "api_orders_countryname", i++).Width("auto").MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["sehiradi"], "api_orders_cityname", i++).Width("auto").MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["ilceadi"], "api_orders_townname", i++).Width("auto").MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["kargoadi"], "api_orders_cargo_name", i++).Width("auto").MinWidth(150);
            // Monetary columns are right-aligned, and these two price columns also start hidden.
            builder.AddReadOnlyColumn(Localizer["kargoucreti"], "api_orders_cargo_price", i++).Width("auto").MinWidth(150).AlignRight().Hidden();
            builder.AddReadOnlyColumn(Localizer["kapidaodemeucreti"], "api_orders_kapida_odeme_price", i++).Width("auto").MinWidth(150).AlignRight().Hidden();
            builder.AddReadOnlyColumn(Localizer["hediyenotu"], "api_orders_gift_note", i++).Width("auto").MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["faturaadresadi"], "api_orders_faddressname", i++).Width("auto").MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["faturabasligi"], "api_orders_fcaption", i++).Width("auto").MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["faturasecimi"], "api_orders_finvoicechoice", i++).Width("auto").MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["faturaturu"], "api_orders_finvoicetype", i++).Width("auto").MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["faturaadi"], "api_orders_fname", i++).Width("auto").MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["faturatcno"], "api_orders_ftcno", i++).Width("auto").MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["faturatelefonu"], "api_orders_fphone", i++).Width("auto").MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["faturagsm"], "api_orders_fgsm", i++).Width("auto").MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["faturaülkeadi"], "api_orders_fcountryname", i++).Width("auto").MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["faturasehiradi"], "api_orders_fcityname", i++).Width("auto").MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["faturailceadi"], "api_orders_ftownname", i++).Width("auto").MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["verginumarasi"], "api_orders_ftaxno", i++).Width("auto").MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["vergidairesi"], "api_orders_ftaxoffice", i++).Width("auto").MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["odemeturu"], "api_orders_paymenttype", i++).Width("auto").MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["odemeaciklamasi"], "api_orders_paymenttext", i++).Width("auto").MinWidth(150);
            // Total price is the only right-aligned money column that is visible by default.
            builder.AddReadOnlyColumn(Localizer["toplamfiyat"], "api_orders_totalprice", i++).Width("auto").MinWidth(150).AlignRight();
            builder.AddReadOnlyColumn(Localizer["siparistarihi"], "api_orders_orderdate", i++).Width("auto").MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["bankaiban"], "api_orders_bankiban", i++).Width("auto").MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["teslimtarihi"], "api_orders_deliverydate", i++).Width("auto").MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["teslimzamani"], "api_orders_deliverytime", i++).Width("auto").MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["siparisnotu"], "api_orders_note", i++).Width("auto").MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["siparisdurumu"], "api_orders_status", i++).Width("auto").MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["kargotakipno"], "api_orders_cargo_tracking_no", i++).Width("auto").MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["haricikod"], "api_orders_ext_code", i++).Width("auto").MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["ipadresi"], "api_orders_ip", i++).Width("auto").MinWidth(150);
            builder.AddReadOnlyColumn(Localizer["guncellemetarihi"], "api_orders_date_updated", i++).Width("auto").MinWidth(150);

            // Replaces the whole column list at once. This runs in OnInitializedAsync before the
            // footer is built.
            GridColumns = builder.Build();
        }
    }
}
