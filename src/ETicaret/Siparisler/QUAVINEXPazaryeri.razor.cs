/*
 * Shows marketplace orders in a server-paged grid and turns the selected orders into documents
 * through an API call. The header lets the user pick a date range and a marketplace, and the Bul
 * button or the footer refresh button calls SiparisGet. SiparisGet builds a DevExtreme data source
 * whose loader reads the current filter fields on every page request. The footer invoice button
 * opens a popup with branch, warehouse, document type and approval fields. Its send button calls
 * BelgeOlustur, which posts the grid selection, shows the per-order outcome as toasts and reloads
 * the grid. Branch and warehouse start from the signed-in user's values once the first render has
 * run.
 */
using QUAVINEXModels.Classes.EntityClasses;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.BaseBussinesModels;
using QUAVINEXModels.QueryOrders.JoinOrders;
using QUAVINEXModels.QueryOrders.SubqueryOrderModel;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.InputGroups;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.JetStok;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Microsoft.Win32;
using Starterkit._keenthemes.libs;
using Starterkit.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Reflection.Emit;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using static System.Net.WebRequestMethods;
using static System.Runtime.InteropServices.JavaScript.JSType;
using File = System.IO.File;

namespace Client.Pages.ETicaret.Siparisler
{
    /// <summary>
    /// Renders its markup by hand in BuildRenderTree and also injects a footer into the hosting tab
    /// page (MainPage), so MainPage must be supplied before initialization.
    /// </summary>
    public class QUAVINEXPazaryeri : ComponentBase
    {
        //genel
        [Parameter] public ITabLayoutPage MainPage { get; set; }
        [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject] private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject] private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private Client.Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }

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
        /// Filled by the component reference capture in BuildRenderTree, so it is null until the
        /// first render finishes; every use goes through ?. for that reason.
        /// </summary>
        private ToastProvider Toast { get; set; }

        //filtre
        private DateTime HeaderFilter_StartDate { get; set; } = DateTime.Now.AddDays(-14);
        /// <summary>
        /// The default end is one day ahead, and SiparisGet adds another day when it builds the
        /// filter, so the default request reaches two days past now.
        /// </summary>
        private DateTime HeaderFilter_EndDate { get; set; } = DateTime.Now.AddDays(1);
        /// <summary>
        /// Starts at 1, the first key of the marketplace combo data, so the combo shows a selection
        /// before the user touches it.
        /// </summary>
        private int HeaderFilter_MarketplaceId { get; set; } = 1;

        //siparişler
        protected List<GridColumnConfig> GridColumns { get; set; } = new List<GridColumnConfig>();
        /// <summary>
        /// Set by AddComponentReferenceCapture in the body fragment, so it stays null during the
        /// first BuildRenderTree pass and inside anything that runs before that render completes.
        /// </summary>
        private YGrid<JetStokOrderModel> grid { get; set; }
        private JetStok.OrderPopUp OrderPopupComponent { get; set; }
        /// <summary>
        /// Stays null until SiparisGet runs, so the grid has no data until the user searches. The
        /// exception handler in SiparisGet sets it back to null.
        /// </summary>
        protected GridDevExtremeDataSource<JetStokOrderModel> OrderListResponseDataSource { get; set; } = null;



        //popup
        private bool IsPopupVisible { get; set; }
        public int? Popup_SubeId { get; set; }
        public int? Popup_AmbarId { get; set; }
        /// <summary>
        /// Starts at 10, the first key in the popup's document-type combo.
        /// </summary>
        private int Popup_InoviceType { get; set; } = 10;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2 mt-3");
            builder.OpenComponent<GridViewTemplate>(2);
            // On the first render grid is still null, so GridViewTemplate receives null here;
            // later renders pass the captured grid's GridRef.
            builder.AddAttribute(3, "grid", grid?.GridRef);
            builder.AddAttribute(4, "GridHeader", (RenderFragment)(headerBuilder =>
            {
                headerBuilder.OpenElement(5, "div");
                headerBuilder.AddAttribute(6, "class", "d-flex flex-row");

                //tarih
                headerBuilder.OpenElement(7, "div");
                headerBuilder.AddAttribute(8, "class", "d-flex flex-column justify-content-center");
                headerBuilder.OpenComponent<QuavinexDateEdit>(9);
                headerBuilder.AddAttribute(10, "InfoTooltip", (string)Localizer["tooltip_eticaret_QUAVINEXPazaryeri_baslangictarihi"]);
                headerBuilder.AddAttribute(11, "Label", "Başlangıç Tarihi");
                headerBuilder.AddAttribute(12, "Value", HeaderFilter_StartDate);
                // Each callback gets this component as its receiver, so changing a date re-renders
                // this page and feeds the new value back through Value. It does not query the
                // server; only Bul or refresh runs a search.
                headerBuilder.AddAttribute(13, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => { HeaderFilter_StartDate = value; }));
                headerBuilder.CloseComponent();
                headerBuilder.OpenComponent<QuavinexDateEdit>(15);
                headerBuilder.AddAttribute(16, "InfoTooltip", (string)Localizer["tooltip_eticaret_QUAVINEXPazaryeri_baslangictarihi"]);
                headerBuilder.AddAttribute(17, "CssClass", "mt-1");
                headerBuilder.AddAttribute(18, "Label", "Bitiş Tarihi");
                headerBuilder.AddAttribute(19, "Value", HeaderFilter_EndDate);
                headerBuilder.AddAttribute(20, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => { HeaderFilter_EndDate = value; }));
                headerBuilder.CloseComponent();
                headerBuilder.CloseElement();

                //pazar yeri
                headerBuilder.OpenElement(22, "div");
                headerBuilder.AddAttribute(23, "class", "d-flex flex-column justify-content-center");
                headerBuilder.OpenElement(24, "div");
                headerBuilder.AddAttribute(25, "class", "align-items-center d-flex flex-nowrap");
                headerBuilder.OpenComponent<TooltipLabel>(26);
                headerBuilder.AddAttribute(27, "Label", "Pazar Yeri");
                headerBuilder.AddAttribute(28, "LabelCssClass", "col-5 col-md-4 ms-2 text-start");
                headerBuilder.AddAttribute(29, "TooltipEnabled", true);
                headerBuilder.AddAttribute(30, "TooltipText", "Pazar Yeri");
                headerBuilder.CloseComponent();
                headerBuilder.OpenComponent<DxComboBox<KeyValuePair<int, string>, int>>(32);
                headerBuilder.AddAttribute(33, "ShowValidationIcon", false);
                headerBuilder.AddAttribute(34, "CssClass", "form-select p-1");
                headerBuilder.AddAttribute(35, "InputCssClass", "w-150");
                headerBuilder.AddAttribute(36, "TextFieldName", "Value");
                headerBuilder.AddAttribute(37, "ValueFieldName", "Key");
                // Maps the marketplace id, bound through the Key field, to the text shown through
                // the Value field. A new dictionary is created on every render.
                headerBuilder.AddAttribute(38, "Data", new Dictionary<int, string>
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
                });
                headerBuilder.AddAttribute(39, "style", "color: black; font-weight: normal;");
                headerBuilder.AddAttribute(40, "Value", HeaderFilter_MarketplaceId);
                headerBuilder.AddAttribute(41, "ValueChanged", EventCallback.Factory.Create<int>(this, value => { HeaderFilter_MarketplaceId = value; }));
                // DxComboBox takes a ValueExpression alongside Value and ValueChanged when binding
                // is wired by hand rather than with @bind-Value.
                headerBuilder.AddAttribute(42, "ValueExpression", (Expression<Func<int>>)(() => HeaderFilter_MarketplaceId));
                headerBuilder.CloseComponent();
                headerBuilder.CloseElement();
                headerBuilder.CloseElement();

                //bul
                headerBuilder.OpenElement(44, "div");
                headerBuilder.AddAttribute(45, "class", "d-flex flex-column justify-content-center");
                headerBuilder.OpenComponent<DxButton>(46);
                headerBuilder.AddAttribute(47, "Text", "Bul");
                headerBuilder.AddAttribute(48, "CssClass", "btn btn-primary hover-elevate-up mx-5 p-2 w-70px");
                headerBuilder.AddAttribute(49, "IconCssClass", "fas fa-magnifying-glass");
                // Clicking only replaces OrderListResponseDataSource. The grid receives the new
                // source through the DevExtremeDataSource attribute on the re-render that follows
                // the event.
                headerBuilder.AddAttribute(50, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, SiparisGet));
                headerBuilder.CloseComponent();
                headerBuilder.CloseElement();

                headerBuilder.CloseElement();
            }));
            builder.AddAttribute(51, "GridBody", (RenderFragment)(bodyBuilder =>
            {
                bodyBuilder.OpenComponent<YGrid<JetStokOrderModel>>(52);
                // GridConfig is an expression-bodied property, so each render passes a freshly
                // built config object.
                bodyBuilder.AddAttribute(53, "Config", GridConfig);
                bodyBuilder.AddAttribute(54, "Columns", GridColumns);
                bodyBuilder.AddAttribute(55, "IsReadOnly", true);
                // Colors rows that already have a document number; see Grid_CustomizeElement.
                bodyBuilder.AddAttribute(56, "CustomizeElement", (Action<GridCustomizeElementEventArgs>)Grid_CustomizeElement);
                bodyBuilder.AddAttribute(57, "DevExtremeDataSource", OrderListResponseDataSource);
                // This capture is the only place grid is assigned, and both SiparisGet and
                // BelgeOlustur depend on it.
                bodyBuilder.AddComponentReferenceCapture(58, value => grid = (YGrid<JetStokOrderModel>)value);
                bodyBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenComponent<ToastProvider>(60);
            builder.AddComponentReferenceCapture(61, value => Toast = (ToastProvider)value);
            builder.CloseComponent();

            builder.OpenComponent<JetStok.OrderPopUp>(63);
            // Reloads the grid when the order popup closes, so edits made there show up in the
            // list.
            builder.AddAttribute(64, "onClose", EventCallback.Factory.Create(this, () => { grid?.Reload(); }));
            builder.AddComponentReferenceCapture(65, value => OrderPopupComponent = (JetStok.OrderPopUp)value);
            builder.CloseComponent();

            //belge oluşturma
            builder.OpenComponent<DxPopup>(67);
            builder.AddAttribute(68, "HeaderText", (string)Localizer["belgeolustur"]);
            builder.AddAttribute(69, "Scrollable", true);
            builder.AddAttribute(70, "ShowFooter", true);
            builder.AddAttribute(71, "CloseOnEscape", true);
            // Visible and VisibleChanged bind IsPopupVisible both ways, so closing with Escape
            // also clears the flag.
            builder.AddAttribute(72, "Visible", IsPopupVisible);
            builder.AddAttribute(73, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => { IsPopupVisible = value; }));
            builder.AddAttribute(74, "BodyContentTemplate", (RenderFragment<IPopupElementInfo>)(context => popupBuilder =>
            {
                popupBuilder.OpenComponent<QUAVINEXSelectBoxInput<SubeModel>>(75);
                popupBuilder.AddAttribute(76, "InfoTooltip", (string)Localizer["tooltip_eticaret_QUAVINEXPazaryeri_islemsubesi"]);
                popupBuilder.AddAttribute(77, "Label", (string)Localizer["islemsubesi"]);
                // Null until OnAfterRenderAsync copies the user's branch in on the first render.
                popupBuilder.AddAttribute(78, "Value", Popup_SubeId);
                popupBuilder.AddAttribute(79, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { Popup_SubeId = value; }));
                popupBuilder.CloseComponent();

                popupBuilder.OpenComponent<QUAVINEXSelectBoxInput<AmbarModel>>(81);
                popupBuilder.AddAttribute(82, "InfoTooltip", (string)Localizer["tooltip_eticaret_QUAVINEXPazaryeri_islemdeposu"]);
                popupBuilder.AddAttribute(83, "Label", (string)Localizer["islemdposu"]);
                popupBuilder.AddAttribute(84, "Value", Popup_AmbarId);
                popupBuilder.AddAttribute(85, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { Popup_AmbarId = value; }));
                popupBuilder.CloseComponent();

                popupBuilder.OpenElement(87, "div");
                popupBuilder.AddAttribute(88, "class", "align-items-center d-flex flex-nowrap");
                popupBuilder.OpenComponent<TooltipLabel>(89);
                popupBuilder.AddAttribute(90, "Label", (string)Localizer["faturaturu"]);
                popupBuilder.AddAttribute(91, "LabelCssClass", "fw-bold col-5 col-md-4 ms-2 text-start");
                popupBuilder.AddAttribute(92, "TooltipEnabled", true);
                popupBuilder.AddAttribute(93, "TooltipText", (string)Localizer["pazaryeri"]);
                popupBuilder.CloseComponent();
                popupBuilder.OpenComponent<DxComboBox<KeyValuePair<int, string>, int>>(95);
                popupBuilder.AddAttribute(96, "ShowValidationIcon", false);
                popupBuilder.AddAttribute(97, "CssClass", "form-select p-0");
                popupBuilder.AddAttribute(98, "InputCssClass", "w-130");
                popupBuilder.AddAttribute(99, "DropDownCssClass", "fs-larger overflow-hidden");
                popupBuilder.AddAttribute(100, "TextFieldName", "Value");
                popupBuilder.AddAttribute(101, "ValueFieldName", "Key");
                popupBuilder.AddAttribute(102, "Data", new Dictionary<int, string>
                {
                    { 10, (string)Localizer["satisfaturasi"] },
                    { 33, (string)Localizer["alinansiparisler"] }
                });
                popupBuilder.AddAttribute(103, "Value", Popup_InoviceType);
                popupBuilder.AddAttribute(104, "ValueChanged", EventCallback.Factory.Create<int>(this, value => { Popup_InoviceType = value; }));
                popupBuilder.AddAttribute(105, "ValueExpression", (Expression<Func<int>>)(() => Popup_InoviceType));
                popupBuilder.CloseComponent();
                popupBuilder.OpenComponent<QUAVINEXCheckboxInput>(107);
                popupBuilder.AddAttribute(108, "InfoTooltip", (string)Localizer["tooltip_eticaret_QUAVINEXPazaryeri_belgeonayi"]);
                popupBuilder.AddAttribute(109, "Label", (string)Localizer["belgeonayi"]);
                // BelgeOnay is the field declared at the bottom of the class; it starts false, so
                // documents are sent unapproved unless the box is ticked.
                popupBuilder.AddAttribute(110, "CheckboxValue", BelgeOnay);
                popupBuilder.AddAttribute(111, "CheckboxValueChanged", EventCallback.Factory.Create<bool>(this, value => { BelgeOnay = value; }));
                popupBuilder.CloseComponent();
                popupBuilder.CloseElement();
            }));
            builder.AddAttribute(112, "FooterContentTemplate", (RenderFragment<IPopupElementInfo>)(context => footerBuilder =>
            {
                footerBuilder.OpenComponent<DxButton>(113);
                footerBuilder.AddAttribute(114, "RenderStyle", ButtonRenderStyle.Danger);
                footerBuilder.AddAttribute(115, "Text", (string)Localizer["vazgec"]);
                footerBuilder.AddAttribute(116, "style", "margin-right:5px;");
                // Cancel only hides the popup; the grid selection and the popup values stay as
                // they are for the next attempt.
                footerBuilder.AddAttribute(117, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => {
                    IsPopupVisible = false;
                }));
                footerBuilder.CloseComponent();

                footerBuilder.OpenComponent<DxButton>(119);
                footerBuilder.AddAttribute(120, "RenderStyle", ButtonRenderStyle.Primary);
                footerBuilder.AddAttribute(121, "Text", (string)Localizer["gonder"]);
                // Sends the current selection with the popup values through BelgeOlustur, which
                // also hides the popup.
                footerBuilder.AddAttribute(122, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, BelgeOlustur));
                footerBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
        
        protected override async Task OnInitializedAsync()
        {
            InitializeColumnConfigs();

            // The footer is a fragment handed to the tab host, so it renders there rather than
            // inside this component's tree. Its sequence numbers are local to this fragment.
            MainPage.FooterFragment = (context) => builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                //fatura
                builder.OpenComponent(2, typeof(QuavinexTooltipButton));
                builder.AddAttribute(3, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddAttribute(5, "IconCssClass", "fa-solid fa-file-invoice fs-4");
                // Only opens the popup and does not check whether any rows are selected;
                // BelgeOlustur sends an empty order list when none are.
                builder.AddAttribute(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => {
                    IsPopupVisible = true;
                }));
                builder.CloseComponent();


                //ara
                builder.OpenComponent(7, typeof(QuavinexTooltipButton));
                builder.AddAttribute(8, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddAttribute(10, "IconCssClass", "fas fa-repeat fs-4");
                builder.AddAttribute(11, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, SiparisGet));
                builder.CloseComponent();

                //sayfa kapatma
                builder.OpenComponent(12, typeof(Client.Components.General.QuavinexTooltipButton));
                builder.AddAttribute(13, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddAttribute(14, "IconCssClass", "fas fa-times fs-4");
                // Closes this tab through the layout, asking the user first; nothing happens when
                // no tab layout is available.
                builder.AddAttribute(15, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
	                TabPageLayout layout = TabPageManager.GetTabLayout();
	                if (layout != null)
	                {
		                await layout.ClosePage(MainPage, askQuestion: true);
	                }
                }));
                builder.CloseComponent();

                builder.CloseElement();
            };

	        // Runs after the footer fragment is assigned, so the refresh of the host page already
	        // includes the new footer.
	        TabPageLayout layoutRefresh = TabPageManager.GetTabLayout();
	        if (layoutRefresh != null)
	        {
		        await layoutRefresh.RefreshPage(MainPage);
	        }

            await base.OnInitializedAsync();
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // The cast requires the registered AuthenticationStateProvider to be
                // CustomAuthStateProvider, or it throws at runtime.
                UserFrmModel userFrm = ((CustomAuthStateProvider)authProvider).UserFrm;
                    
                Popup_SubeId = userFrm.SubeId;
                Popup_AmbarId = userFrm.DepoId;
                // These values are set after rendering, so another render is requested to show
                // them in the popup's select boxes.
                await InvokeAsync(StateHasChanged);
            }
            await base.OnAfterRenderAsync(firstRender);
        }


        protected virtual async Task SiparisGet()
        {
            string token = ((CustomAuthStateProvider)authProvider).UserToken;
            // The absolute pager endpoint is handed to the data source as its base URI; the loader
            // receives the concrete url for each page load.
            Uri requestUri = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + "/jetstok/order/pagerlist");
            HttpClient httpClient = Api.GetHttpClient(token);
            OrderListResponseDataSource = new DevExpress.Blazor.GridDevExtremeDataSource<JetStokOrderModel>(
                   async (url, cancellationToken) =>
                   {
                       // The token is read again on every page load, so paging after a token
                       // change uses the current token rather than the one seen when SiparisGet
                       // ran.
                       string token = ((CustomAuthStateProvider)authProvider).UserToken;
                       HttpClient httpClient = Api.GetHttpClient(token);

                       // The filters are built inside the loader, so each page or sort request
                       // reads the header fields as they are then. Changing a date and paging
                       // without pressing Bul already applies the new value.
                       List<Filtre> filters = new List<Filtre>()
							{
								new Filtre{ FilterActive= true, FilterName = "tarih", FilterType = 0 ,FilterValue1= HeaderFilter_StartDate.ToString("dd/MM/yyyy"), FilterValue2 = HeaderFilter_EndDate.AddDays(1).ToString("dd/MM/yyyy") },
							    new Filtre{ FilterActive= true, FilterName = "marketplace_id", FilterType = 0 ,FilterValue1=HeaderFilter_MarketplaceId.ToString() }
							};

                       (var result, int count) = await GridHelper.ExecuteDataSourceHttpRequest(url, cancellationToken, httpClient, filters, grid?.GridRef);

                       // A count of -1, or a grid that is not yet captured, leaves ItemCount
                       // unchanged.
                       if (count != -1 && grid != null && grid.GridRef != null)
                       {
                           grid.GridRef.ItemCount = count;
                           // Asks for a re-render so the pager reflects the new ItemCount.
                           StateHasChanged();
                       }

                       return result;
                   },
                   requestUri
                   );

            // Load failures are marked handled so they do not propagate. The user sees a toast
            // instead, and the field holding the data source is cleared.
            OrderListResponseDataSource.ExceptionHandler = (e) =>
            {
                Toast?.ShowError("Siparişler getirilirken hata oluştu. Entegrasyon bilgileinizi kontrol ediniz.");
                e.Handled = true;
                OrderListResponseDataSource = null;
            };
        }
        protected virtual async Task BelgeOlustur()
        {
            // The popup is hidden before the request, so it is closed whatever the outcome.
            IsPopupVisible = false;

            // A missing grid or selection gives an empty list, and the request is still sent with
            // no orders.
            List<JetStokOrderModel> orderList = grid?.SelectedDataItems?.Cast<JetStokOrderModel>()?.ToList() ?? new List<JetStokOrderModel>();

            JetStokToR1RequestModel requestModel = new JetStokToR1RequestModel
            {
                order_list = orderList,
                belge_tur = Popup_InoviceType,
                onay = BelgeOnay,
                sube_id = Popup_SubeId.GetValueOrDefault(),
                ambar_id = Popup_AmbarId.GetValueOrDefault()
            };

            RequestResultModel<List<JestStokToR1ResponseModel>> response = Api.Send<List<JestStokToR1ResponseModel>>(EndPoints.JetStokToR1, requestModel);
            // Success needs both HTTP 200 and a DURUM equal to the message for NUMARATOR.SUCCESS.
            // Anything else falls to the generic error branch.
            if (response.Status == System.Net.HttpStatusCode.OK && response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.SUCCESS))
            {
	            // Even with an overall success, each order carries its own durum flag. Any order
	            // with durum false makes the whole result count as an error toast.
	            if (response.Response.ICERIK.Where(x=>!x.durum).Count() > 0)
	            {
		            // The failed orders' messages are joined with blank lines. Two failures with
		            // messages A and B show as "A", an empty line, then "B".
		            Toast?.ShowError(string.Join("\n\n",response.Response.ICERIK.Where(x=>!x.durum).ToList().Select(x=>x.message)));
	            }
	            else
	            {
					Toast?.ShowSuccess(Localizer["islembasariiletamamlandi"]);		                
	            }
            }
            else
            {
                // Uses the server's MESAJ when there is a response body, and the localized generic
                // message otherwise.
                Toast?.ShowError(response.Response?.MESAJ ?? Localizer["birhatailikarsilastimlutfendahasonratekrardeneyiniz"]);
            }
            // Reloads after every attempt, so rows that now have a document id pick up the
            // highlight from Grid_CustomizeElement.
            grid?.Reload();
        }

        /// <summary>
        /// Runs for each grid element but acts only on data rows.
        /// </summary>
        private void Grid_CustomizeElement(GridCustomizeElementEventArgs e)
        {
            if (e.ElementType == GridElementType.DataRow)
            {
                // Reads a_fisid from the row; any non-null value gets the "success" row style,
                // marking orders that already have a document.
                int? val = (int?)e.Grid.GetRowValue(e.VisibleIndex, "a_fisid");
                if (val.HasValue)
                {
                    GridHelper.ApplyCssClass(e, "success");
                }
            }
        }

        /// <summary>
        /// Reads the item at the clicked row's visible index and opens the order popup with it. It
        /// returns early when the grid or the item is missing.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            JetStokOrderModel selectedData = (JetStokOrderModel?)grid?.GetDataItem(e.VisibleIndex);

            if (selectedData == null)
                return;
            
            await OrderPopupComponent?.Init(selectedData);
        }
        /// <summary>
        /// Multiple selection with a selection column is what lets BelgeOlustur send several orders
        /// at once. Paging is fixed at 20 rows, and the user cannot change the page size.
        /// </summary>
        protected GridConfig GridConfig => new GridConfig
        {
	        Id = "grid-eticaret-bympazaryerisiparis",
	        Height = "calc(100vh - 100px)",
	        EnablePaging = true,
	        ShowSelectionColumn = true,
	        ShowRowContextMenu = true,
	        SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.Multiple,
	        PageSize = 20,
	        AllowChangePageSize = false,
        };
        /// <summary>
        /// Columns are added in display order, with columnIndex incremented after each one, so
        /// inserting a column shifts the indexes of all the columns after it.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
	        GridColumnsBuilder builder = new GridColumnsBuilder();
	        int columnIndex = 0;

	        builder.AddReadOnlyColumn(Localizer["siparisnumarasi"], "order_number", columnIndex++)
		        .Width("auto")
		        .MinWidth(100);
	        builder.AddReadOnlyColumn(Localizer["siparistarihi"], "order_date", columnIndex++)
		        .Width("auto") 
		        .MinWidth(90);
	        builder.AddReadOnlyColumn(Localizer["siparisdurumu"], "status", columnIndex++)
		        .Width("auto")
		        .MinWidth(90);	        
            builder.AddReadOnlyColumn(Localizer["musteriadi"], "customer_first_name", columnIndex++)
		        .Width("auto")
		        .MinWidth(90);	        
            builder.AddReadOnlyColumn(Localizer["musterisoyadi"], "customer_last_name", columnIndex++)
		        .Width("auto")
		        .MinWidth(90);	        
            builder.AddReadOnlyColumn(Localizer["musterieposta"], "customer_email", columnIndex++)
		        .Width("auto")
		        .MinWidth(90);

	        // The billing company name column is built but hidden by default; it reads the nested
	        // billing_data object through a dotted field path.
	        builder.AddReadOnlyColumn(Localizer["faturasirketadi"], "billing_data.billing_company_name", columnIndex++)
		        .Width("auto")
		        .MinWidth(90)
		        .Hidden();
	        builder.AddReadOnlyColumn(Localizer["faturamusteriadi"], "billing_data.billing_customer_first_name", columnIndex++)
		        .Width("auto")
		        .MinWidth(90);        
            builder.AddReadOnlyColumn(Localizer["faturamusterisoyadi"], "billing_data.billing_customer_last_name", columnIndex++)
		        .Width("auto")
		        .MinWidth(90);	        
            // The invoice column is hidden by default like the billing company column.
            builder.AddReadOnlyColumn(Localizer["fatura"], "invoice", columnIndex++)
		        .Width("auto")
		        .MinWidth(90)
		        .Hidden();	        

            builder.AddReadOnlyColumn(Localizer["kargotakipno"], "cargo_tracking_link", columnIndex++)
		        .Width("auto")
		        .MinWidth(90);

	        // Replaces the list as a whole; BuildRenderTree passes GridColumns to the grid on each
	        // render.
	        GridColumns = builder.Build();
        }

        /// <summary>
        /// Bound to the approval checkbox in the popup and copied into the request's onay field by
        /// BelgeOlustur.
        /// </summary>
        bool BelgeOnay = false;
	}
}
