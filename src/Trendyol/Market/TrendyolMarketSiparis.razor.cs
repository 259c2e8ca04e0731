/*
 * Loads a page of order records from the API into a DevExpress grid, marks rows whose r1Aktarim
 * flag is set, and sends the selected rows, together with subeıd, ambarıd and cariid, to a second
 * endpoint. OnInitializedAsync and the refresh button both go through LoadGridData, which replaces
 * TrendyolMarketDataSource and clears the selection. The document button calls PopupShowFatura,
 * which opens the popup only when rows are selected. The popup's send button calls EfaturaGonder,
 * which reads the selection again, posts it, reports the per-row results and then reloads the
 * grid. The render tree is built by hand, and the references grid, gridView and MessageBox are
 * captured during rendering, so they stay null until the first render has run.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Utilities;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml.Serialization;
using ApiCallModel = QUAVINEXModels.Models.Api.TrendyolModel.TrendyolMarket.TrendyolMarketRequestSiparisModel;
using DateTimeService = Client.Services.DateTimeService;
using Client.Components.General;
using HttpClient = System.Net.Http.HttpClient;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels;
using System.Text.Json;
using QUAVINEXModels.Models.Api.TrendyolModel;
using QUAVINEXModels.Models.Api.TrendyolModel.TrendyolMarket;
using ClosedXML.Excel;
using System.IO;
using System.Linq;

namespace Client.Pages.Trendyol.Market
{
    /// <summary>
    /// Hosted as a tab page through ITabLayoutPage; the page state below lives for as long as the
    /// tab stays open.
    /// </summary>
    public class TrendyolMarketSiparis : ComponentBase, ITabLayoutPage, IDisposable
    {

        [Inject] IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }

        [Inject] private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject] private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private Client.Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private Client.Services.ParametreService parametreler { get; set; }
        [Inject] NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private Client.Services.ApiService Api { get; set; }
        [Inject] private Client.Services.LoadingManager LoadingManager { get; set; }

        [Inject] Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Backing field for FooterFragment. OnInitializedAsync sets it to a fragment that renders
        /// nothing, so the custom footer is empty and the page draws its own toolbar in
        /// BuildRenderTree instead.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        /// <summary>
        /// This default is replaced by the localized text as soon as OnInitializedAsync runs.
        /// </summary>
        public string Title { get; set; } = "Trendyol Market Siparis";
        public string Id { get; set; } = "trendyol_market_siparis";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }
        public bool FromPopup { get; set; }
        /// <summary>
        /// Callbacks shared with the cari page select box in the popup body. OnPopupItemSelected
        /// runs them and then empties the list, so each registered callback fires for one selection
        /// only.
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();

        /// <summary>
        /// Sets the localized title and the empty footer before the first load. LoadGridData awaits
        /// LoadingManager.Show before it calls the API, so the first render may happen while it
        /// runs, and MessageBox may still be null at this point.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            Title = Localizer["trendyolmarketsiparis"];
            _footerFragment = context => builder =>
            {
            };
            await LoadGridData();

        }
        protected Client.Components.General.MessageBox MessageBox;
        /// <summary>
        /// subeıd and ambarıd start at 1 and cariid starts unset. EfaturaGonder turns any null
        /// among them into 0 before sending.
        /// </summary>
        public int? subeıd { get; set; } = 1;
        public int? ambarıd { get; set; } = 1;
        /// <summary>
        /// Set to true by PopupShowFatura. It is set back to false by EfaturaGonder, by the cancel
        /// button and by the DxPopup's VisibleChanged callback, which fires for example on Escape
        /// because CloseOnEscape is on.
        /// </summary>
        private bool IsPopupVisible { get; set; } = false;
        public SubeModel sube { get; set; }
        public AmbarModel ambar { get; set; }
        public int? cariid { get; set; }

        /// <summary>
        /// Captured in BuildGridBody. PopupShowFatura and EfaturaGonder read the selected rows from
        /// it, and LoadGridData clears its selection.
        /// </summary>
        private Client.Components.General.GridView grid { get; set; }
        private Client.Components.General.GridViewTemplate gridView { get; set; }
        private bool LoadingPanelVisible { get; set; }

        /// <summary>
        /// Bound as the grid's Data. After a successful load it is replaced by a new list, and the
        /// ?? fallback makes that list empty rather than null. After a failed load the previous
        /// rows stay in place.
        /// </summary>
        protected List<TrendyolGoMarketOrderModel> TrendyolMarketDataSource = new();

        /// <summary>
        /// Only data rows are inspected. The r1Aktarim value is unboxed directly to bool, so every
        /// row must carry a non-null bool in that field. When the value is true, GridHelper adds
        /// the "success" CSS class to the row.
        /// </summary>
        protected void Grid_CustomizeElement(GridCustomizeElementEventArgs e)
        {

            if (e.ElementType == GridElementType.DataRow)
            {
                bool aktarilmisMi = (bool)e.Grid.GetRowValue(e.VisibleIndex, "r1Aktarim");
                if (aktarilmisMi)
                {
                    GridHelper.ApplyCssClass(e, "success");
                }
            }
        }

        /// <summary>
        /// Selected rows are cast to the order model. A null grid or a null selection gives an
        /// empty list, which leads to the info message. The selection itself is not stored here;
        /// EfaturaGonder reads it again, so any change made while the popup is open is what gets
        /// sent.
        /// </summary>
        protected virtual async Task PopupShowFatura()
        {
            var result = grid?.SelectedDataItems;
            List<TrendyolGoMarketOrderModel> SeciliItemlerİRT = result?.Cast<TrendyolGoMarketOrderModel>().ToList() ?? new List<TrendyolGoMarketOrderModel>();
            if (SeciliItemlerİRT.Count == 0)
            {
                await MessageBox?.ShowInfo(Localizer["siparisaktarmakicinsecimyapiniz"], "Bilgi");
            }
            else
            {
                IsPopupVisible = true;
            }       
        }

        /// <summary>
        /// The popup is hidden first, so it does not stay open over the loading panel and the
        /// result message. The request carries the rows selected at this moment and a fixed onay of
        /// true.
        /// </summary>
        protected virtual async Task EfaturaGonder()
        {
            IsPopupVisible = false;
            var result = grid?.SelectedDataItems;
            List<TrendyolGoMarketOrderModel> SeciliItemlerİRT = result?.Cast<TrendyolGoMarketOrderModel>().ToList();
            var search = new TrendyolToR1RequestModel();

            search.content = SeciliItemlerİRT;
            search.onay = true;

            #region Depo+Şube+Filitre+Veriler
            // Null ids are sent as 0. For example, if no cari was picked, cari_id goes out as 0,
            // while a branch left at its default goes out as 1.
            search.sube_id = subeıd ?? 0;
            search.ambar_id = ambarıd ?? 0;
            search.cari_id = cariid ?? 0;
            #endregion

            // The loading panel is shown only around the API call and is hidden before any result
            // message appears.
            await LoadingManager.Show();

            RequestResultModel<List<TrendyolMarketResponseModel>>? Result = Api.Send<List<TrendyolMarketResponseModel>>(EndPoints.TrendyolToOrderR1, search);
            await LoadingManager.Hide();

            // A call counts as successful only when the HTTP status is 200 and DURUM equals the
            // message text of NUMARATOR.BASARILI. Even then, each returned item carries its own
            // durum flag and has to be checked.
            if (Result.Status == HttpStatusCode.OK && Result.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(NUMARATOR.BASARILI))
            {
                // The messages of the items whose durum is false are joined with a blank line
                // between them, so two failed items with messages "A" and "B" show as "A", an
                // empty line, then "B". A single failed item is enough to show the error instead
                // of the success message.
                if (Result.Response.ICERIK.Where(x => x.durum == false).Count() > 0)
                {
                    MessageBox?.ShowError(string.Join("\n\n", Result.Response.ICERIK.Where(x => x.durum == false).ToList().Select(x => x.message)), "Hata");
                }
                else
                {
                    await InvokeAsync(StateHasChanged);
                    var Asd = await MessageBox?.ShowSuccess(Localizer["islembasariiletamamlandi"], "Başarılı");
                }
            }
            else
            {
                // Uses the server's MESAJ when a response body exists, and otherwise the generic
                // localized error.
                var Asd = await MessageBox?.ShowError(Result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfentekrardeneyiniz"], "Hata");
                await InvokeAsync(StateHasChanged);
            }
            // Reloads on every path, success or failure. This refreshes the r1Aktarim highlighting
            // and clears the selection through LoadGridData.
            await LoadGridData();
        }

        /// <summary>
        /// Clears the grid selection and then requests one fixed page of orders. The request always
        /// asks for page 1 with size 50 in DESC order, with status "Created" and the fixed
        /// supplierId and startDate below. No further pages are requested.
        /// </summary>
        protected virtual async Task LoadGridData()
        {
            grid?.DeselectAllAsync();
            try
            {
                await LoadingManager.Show();
                var search = new ApiCallModel();

                #region Veri Getirme Şeçeneklerı
                search.supplierId = 100000L;
                search.status = "Created";
                search.startDate = 1262304000L;
                // The end of the window is the current UTC time in Unix seconds, taken at each
                // load.
                search.endDate = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                search.page = 1;
                search.size = 50;
                search.sortDirection = "DESC";
                #endregion

                var result = Api.Send<List<TrendyolGoMarketOrderModel>>(EndPoints.TrendyolOrderList, search);
                await LoadingManager.Hide();

                // Uses the same success rule as EfaturaGonder: HTTP 200 and DURUM equal to the
                // BASARILI message. On failure the grid keeps its previous rows and only an error
                // is shown.
                if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                {
                    this.TrendyolMarketDataSource = result.Response.ICERIK ?? new List<TrendyolGoMarketOrderModel>();
                }
                else
                {
                    var Asd = await MessageBox?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfentekrardeneyiniz"], "Hata");
                }
            }
            catch (Exception ex)
            {
                // The Hide call in the try block is skipped when an exception is thrown before it,
                // so the loading panel is hidden again here. The exception details are discarded,
                // and the generic message is shown only when the MessageBox reference already
                // exists.
                await LoadingManager.Hide();
                if (MessageBox != null)
                {
                    await MessageBox.ShowError(Localizer["birhatailekarsilastimlutfentekrardeneyiniz"], "Hata");
                }
            }
        }

        /// <summary>
        /// Drops every pending callback without running it.
        /// </summary>
        public Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Awaits each callback in turn with the selected item, then clears the list. If one of
        /// them throws, the later callbacks are skipped and the list is left uncleared.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            foreach (var fonksiyon in PageSelectBox_PopupSelectFunctions)
            {
                await fonksiyon.Invoke(data);
            }
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// The sequence numbers are fixed constants per call site, so the renderer can match
        /// elements between renders. The loading panel wraps the grid template, and it is followed
        /// by the toolbar, the MessageBox and the DxPopup.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2 mt-3");

            builder.OpenComponent<LoadingPanelComponent>(2);
            builder.AddComponentParameter(3, "IsContentBlocked", true);
            builder.AddComponentParameter(4, "ApplyBackgroundShading", true);
            builder.AddComponentParameter(5, "IndicatorAreaVisible", false);
            builder.AddComponentParameter(6, "Text", (string)Localizer["yukleniyor"]);
            builder.AddComponentParameter(7, "ZIndex", (int?)10);
            builder.AddComponentParameter(8, "Visible", LoadingPanelVisible);
            builder.AddComponentParameter(9, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool deger) => { LoadingPanelVisible = deger; }));
            // The nested fragment uses its own builder, so its sequence numbers start again from
            // 0.
            builder.AddComponentParameter(10, "ChildContent", (RenderFragment)(builder2 =>
            {
                builder2.OpenComponent<Client.Components.General.GridViewTemplate>(0);
                // On the first render grid is still null; later renders pass the instance captured
                // in BuildGridBody.
                builder2.AddComponentParameter(1, "grid", grid);
                builder2.AddComponentParameter(2, "GridBody", (RenderFragment)BuildGridBody);
                builder2.AddComponentReferenceCapture(3, referans => gridView = (Client.Components.General.GridViewTemplate)referans);
                builder2.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "d-flex align-items-center mt-2 py-2 mb-6");

            builder.OpenComponent<QuavinexTooltipButton>(13);
            builder.AddComponentParameter(14, "TooltipText", (string)Localizer["belgeolustur"]);
            builder.AddComponentParameter(15, "CssClass", "w-30px h-25px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            builder.AddComponentParameter(16, "IconCssClass", "fa-solid fa-file-invoice");
            builder.AddComponentParameter(17, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, PopupShowFatura));
            builder.CloseComponent();

            builder.OpenComponent<QuavinexTooltipButton>(18);
            builder.AddComponentParameter(19, "TooltipText", (string)Localizer["yenile"]);
            builder.AddComponentParameter(20, "CssClass", "w-30px h-25px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            builder.AddComponentParameter(21, "IconCssClass", "fas fa-repeat");
            builder.AddComponentParameter(22, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
            builder.CloseComponent();

            builder.OpenComponent<QuavinexTooltipButton>(23);
            builder.AddComponentParameter(24, "TooltipText", (string)Localizer["kapat"]);
            builder.AddComponentParameter(25, "CssClass", "w-30px h-25px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            builder.AddComponentParameter(26, "IconCssClass", "fas fa-times");
            // Closes this page through the tab layout, and does nothing when no layout is
            // available.
            builder.AddComponentParameter(27, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
            {
                var tabLayout = TabPageManager.GetTabLayout();
                if (tabLayout != null)
                {
                    await tabLayout.ClosePage(this, true);
                }
            }));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();

            // A single MessageBox instance is rendered here, and every info, success and error
            // message on the page goes through the reference captured on the next line.
            builder.OpenComponent<Client.Components.General.MessageBox>(28);
            builder.AddComponentReferenceCapture(29, referans => MessageBox = (Client.Components.General.MessageBox)referans);
            builder.CloseComponent();

            builder.OpenComponent<DxPopup>(30);
            builder.AddComponentParameter(31, "HeaderText", (string)Localizer["belgeolustur"]);
            builder.AddComponentParameter(32, "Scrollable", true);
            builder.AddComponentParameter(33, "ShowFooter", true);
            builder.AddComponentParameter(34, "CloseOnEscape", true);
            builder.AddComponentParameter(35, "Visible", IsPopupVisible);
            builder.AddComponentParameter(36, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool deger) => { IsPopupVisible = deger; }));
            // The popup context is ignored. Both templates just wrap BuildPopupBody and
            // BuildPopupFooter, so they render with the current field values each time.
            builder.AddComponentParameter(37, "BodyContentTemplate", (RenderFragment<IPopupElementInfo>)(context => BuildPopupBody));
            builder.AddComponentParameter(38, "FooterContentTemplate", (RenderFragment<IPopupElementInfo>)(context => BuildPopupFooter));
            builder.CloseComponent();
        }

        /// <summary>
        /// Row clicks select rows, which PopupShowFatura and EfaturaGonder rely on.
        /// CustomizeElement hooks in the r1Aktarim row highlight.
        /// </summary>
        private void BuildGridBody(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-12");
            builder.OpenComponent<Client.Components.General.GridView>(2);
            builder.AddComponentParameter(3, "Data", (object)TrendyolMarketDataSource);
            builder.AddComponentParameter(4, "GridName", "content");
            builder.AddComponentParameter(5, "style", "height: 70vh;");
            builder.AddComponentParameter(6, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(7, "FocusedRowEnabled", true);
            builder.AddComponentParameter(8, "ShowFilterRow", true);
            builder.AddComponentParameter(9, "ShowRowContextMenu", true);
            builder.AddComponentParameter(10, "TextWrapEnabled", false);
            builder.AddComponentParameter(11, "CustomizeElement", new Action<GridCustomizeElementEventArgs>(Grid_CustomizeElement));
            builder.AddComponentParameter(12, "Columns", (RenderFragment)BuildGridColumns);
            builder.AddComponentReferenceCapture(13, referans => grid = (Client.Components.General.GridView)referans);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// The selection column comes first, followed by the data columns. Dotted field names
        /// address nested members of the order model. Columns passed false start hidden. The
        /// shipmentAddress and invoiceAddress groups reuse the same captions, so only their
        /// position tells them apart.
        /// </summary>
        private void BuildGridColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxGridSelectionColumn>(0);
            builder.CloseComponent();

            AddDataColumn(builder, 1, "ID", "id");
            AddDataColumn(builder, 2, Localizer["siparisid"], "orderId");
            AddDataColumn(builder, 3, Localizer["siparisnumarasi"], "orderNumber");
            AddDataColumn(builder, 4, Localizer["saticiid"], "sellerId", false);
            AddDataColumn(builder, 5, Localizer["magazaid"], "storeId", false);
            AddDataColumn(builder, 6, Localizer["paketdurumu"], "packageStatus", false);
            AddDataColumn(builder, 7, Localizer["teslimatmodeli"], "deliveryModel", false);
            AddDataColumn(builder, 8, Localizer["bolgeid"], "zoneId", false);
            AddDataColumn(builder, 9, Localizer["zamandilimiid"], "timeSlotId", false);
            AddDataColumn(builder, 10, Localizer["tahminiteslimatbaslangictarihi"], "estimatedDeliveryStartDate", false);
            AddDataColumn(builder, 11, Localizer["tahminiteslimatbitistarihi"], "estimatedDeliveryEndDate", false);
            AddDataColumn(builder, 12, Localizer["parabirimikodu"], "currencyCode", false);
            AddDataColumn(builder, 13, Localizer["teslimattipi"], "scheduleType", false);
            AddDataColumn(builder, 14, Localizer["oncekidurum"], "prevStatus", false);
            AddDataColumn(builder, 15, Localizer["saticikabuledildimi"], "sellerAccepted", false);
            AddDataColumn(builder, 16, Localizer["yakindakikurye"], "isCourierNearby", false);
            AddDataColumn(builder, 17, Localizer["toplamkargo"], "totalCargo");
            AddDataColumn(builder, 18, Localizer["toplamindirim"], "totalDiscount");
            AddDataColumn(builder, 19, Localizer["toplamfiyat"], "totalPrice");
            // Both date fields are displayed through EpochDateTemplate instead of as raw numbers.
            AddDataColumn(builder, 20, Localizer["siparistarihi"], "orderDate", true, EpochDateTemplate);
            AddDataColumn(builder, 21, Localizer["sondegisikliktarihi"], "lastModifiedDate", true, EpochDateTemplate);

            AddDataColumn(builder, 22, Localizer["adres"] + "1", "shipmentAddress.address1");
            AddDataColumn(builder, 23, Localizer["adres"] + "2", "shipmentAddress.address2");
            AddDataColumn(builder, 24, Localizer["sehirkodu"], "shipmentAddress.cityCode");
            AddDataColumn(builder, 25, Localizer["sehirid"], "shipmentAddress.cityId");
            AddDataColumn(builder, 26, Localizer["ilceid"], "shipmentAddress.districtId");
            AddDataColumn(builder, 27, Localizer["mahalleid"], "shipmentAddress.neighborhoodId");
            AddDataColumn(builder, 28, Localizer["apartmannumarasi"], "shipmentAddress.apartmentNumber");
            AddDataColumn(builder, 29, Localizer["kat"], "shipmentAddress.floor");
            AddDataColumn(builder, 30, Localizer["kapinumarasi"], "shipmentAddress.doorNumber");
            AddDataColumn(builder, 31, Localizer["adresaciklamasi"], "shipmentAddress.addressDescription");
            AddDataColumn(builder, 32, Localizer["enlem"], "shipmentAddress.latitude");
            AddDataColumn(builder, 33, Localizer["boylam"], "shipmentAddress.longitude");
            AddDataColumn(builder, 34, Localizer["kimliknumarasi"], "shipmentAddress.identityNumber");

            AddDataColumn(builder, 35, Localizer["kuponid"], "coupons.couponId", false);
            AddDataColumn(builder, 36, Localizer["saticikapsämaorani"], "coupons.sellerCoverageRatio", false);
            AddDataColumn(builder, 37, Localizer["kupontutari"], "coupons.amount.seller", false);
            AddDataColumn(builder, 38, Localizer["tedarikciid"], "coupons.supplierId", false);
            AddDataColumn(builder, 39, Localizer["tedarikcitipi"], "coupons.supplierType", false);

            AddDataColumn(builder, 40, Localizer["tutar"], "lines.amount", false);
            AddDataColumn(builder, 41, Localizer["fiyat"], "lines.price", false);
            AddDataColumn(builder, 42, Localizer["barkod"], "lines.barcode", false);
            AddDataColumn(builder, 43, Localizer["kdvtabantutari"], "lines.vatBaseAmount", false);

            AddDataColumn(builder, 44, Localizer["urungorseli"], "product.imageUrls", false);
            AddDataColumn(builder, 45, Localizer["agirlik"], "product.weight", false);

            AddDataColumn(builder, 46, Localizer["iptaledildimi"], "items.isCancelled");
            AddDataColumn(builder, 47, Localizer["fiyat"], "items.price");
            AddDataColumn(builder, 48, Localizer["indirim"], "items.discount");
            AddDataColumn(builder, 49, Localizer["alternatifmi"], "items.isAlternative");
            AddDataColumn(builder, 50, Localizer["toplanmismi"], "items.isCollected");

            AddDataColumn(builder, 51, Localizer["promosyonid"], "promotions.promotionId", false);
            AddDataColumn(builder, 52, Localizer["indirimtipi"], "promotions.discountType", false);
            AddDataColumn(builder, 53, Localizer["tedarikcitipi"], "promotions.supplierType", false);

            AddDataColumn(builder, 54, Localizer["musterinotu"], "customer.note", false);
            AddDataColumn(builder, 55, Localizer["eposta"], "customer.email", false);

            AddDataColumn(builder, 56, Localizer["adres"] + "1", "invoiceAddress.address1");
            AddDataColumn(builder, 57, Localizer["adres"] + "2", "invoiceAddress.address2");
            AddDataColumn(builder, 58, Localizer["sehirkodu"], "invoiceAddress.cityCode");
            AddDataColumn(builder, 59, Localizer["sehirid"], "invoiceAddress.cityId");
            AddDataColumn(builder, 60, Localizer["ilceid"], "invoiceAddress.districtId");
            AddDataColumn(builder, 61, Localizer["mahalleid"], "invoiceAddress.neighborhoodId");
            AddDataColumn(builder, 62, Localizer["apartmannumarasi"], "invoiceAddress.apartmentNumber");
            AddDataColumn(builder, 63, Localizer["kat"], "invoiceAddress.floor");
            AddDataColumn(builder, 64, Localizer["kapinumarasi"], "invoiceAddress.doorNumber");
            AddDataColumn(builder, 65, Localizer["adresaciklamasi"], "invoiceAddress.addressDescription");
            AddDataColumn(builder, 66, Localizer["enlem"], "invoiceAddress.latitude");
            AddDataColumn(builder, 67, Localizer["boylam"], "invoiceAddress.longitude");
            AddDataColumn(builder, 68, Localizer["kimliknumarasi"], "invoiceAddress.identityNumber");
        }

        /// <summary>
        /// OpenRegion gives each column its own sequence scope, so the inner numbers 0 to 6 can
        /// repeat for every column. Visible is added only when false, so visible columns keep the
        /// grid default. CellDisplayTemplate is added only when one is supplied.
        /// </summary>
        private void AddDataColumn(RenderTreeBuilder builder, int sequence, string caption, string fieldName, bool visible = true, RenderFragment<GridDataColumnCellDisplayTemplateContext> cellDisplayTemplate = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<DxGridDataColumn>(0);
            builder.AddComponentParameter(1, "Caption", caption);
            builder.AddComponentParameter(2, "FieldName", fieldName);
            builder.AddComponentParameter(3, "MinWidth", 150);
            builder.AddComponentParameter(4, "Width", "auto");
            if (!visible)
            {
                builder.AddComponentParameter(5, "Visible", false);
            }
            if (cellDisplayTemplate != null)
            {
                builder.AddComponentParameter(6, "CellDisplayTemplate", cellDisplayTemplate);
            }
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// The cell value is unboxed directly to long, so the field must hold a non-null long. It
        /// is read as milliseconds since the Unix epoch, and the offset is zero, so the shown time
        /// is UTC. For example, 60000 displays one minute after the epoch, formatted with the
        /// current culture's default date and time pattern.
        /// </summary>
        private RenderFragment<GridDataColumnCellDisplayTemplateContext> EpochDateTemplate => context => builder =>
        {
            DateTime tarih = DateTimeOffset.FromUnixTimeMilliseconds((long)context.Value).DateTime;
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "tabindex", "-1");
            builder.AddAttribute(2, "class", "fs-6 ps-1");
            builder.AddContent(3, tarih.ToString());
            builder.CloseElement();
        };

        /// <summary>
        /// The two select boxes bind subeıd and ambarıd, and their ValueChanged callbacks write
        /// back to those fields, which EfaturaGonder reads when sending. The cari page select box
        /// receives this page and the shared callback list that OnPopupItemSelected runs and
        /// clears, and it writes its value back to cariid.
        /// </summary>
        private void BuildPopupBody(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Client.Components.InputGroups.QUAVINEXSelectBoxInput<SubeModel>>(0);
            builder.AddComponentParameter(1, "Label", (string)Localizer["islemsubesi"]);
            builder.AddComponentParameter(2, "LabelCssClass", "col-5 col-md-4 text-start");
            builder.AddComponentParameter(3, "DivCssClass", "align-items-center d-flex p-2 mt-3");
            builder.AddComponentParameter(4, "CssClass", "w-190px");
            builder.AddComponentParameter(5, "Value", subeıd);
            builder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? deger) => { subeıd = deger; }));
            builder.CloseComponent();

            builder.OpenComponent<Client.Components.InputGroups.QUAVINEXSelectBoxInput<AmbarModel>>(7);
            builder.AddComponentParameter(8, "Label", (string)Localizer["islemdeposu"]);
            builder.AddComponentParameter(9, "LabelCssClass", "col-5 col-md-4 text-start");
            builder.AddComponentParameter(10, "DivCssClass", "align-items-center d-flex p-2 mt-3");
            builder.AddComponentParameter(11, "CssClass", "w-190px");
            builder.AddComponentParameter(12, "Value", ambarıd);
            builder.AddComponentParameter(13, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? deger) => { ambarıd = deger; }));
            builder.CloseComponent();

            builder.OpenComponent<QuavinexPageSelectBox<CariModel, Client.Pages.FinansYonetimi.Cari.CariAra>>(14);
            builder.AddComponentParameter(15, "Label", (string)Localizer["islemcarisi"]);
            builder.AddComponentParameter(16, "DivCssClass", "align-items-center d-flex p-2 mt-3");
            builder.AddComponentParameter(17, "CssClass", "w-190px");
            builder.AddComponentParameter(18, "CurrentPage", (ITabLayoutPage)this);
            builder.AddComponentParameter(19, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(20, "LabelCssClass", "col-5 col-md-4 text-start");
            builder.AddComponentParameter(21, "Value", cariid);
            builder.AddComponentParameter(22, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? deger) => { cariid = deger; }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Cancel only hides the popup and keeps the chosen ids and the grid selection. Send runs
        /// EfaturaGonder, which closes the popup itself.
        /// </summary>
        private void BuildPopupFooter(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxButton>(0);
            builder.AddComponentParameter(1, "RenderStyle", ButtonRenderStyle.Danger);
            builder.AddComponentParameter(2, "Text", (string)Localizer["vazgec"]);
            builder.AddComponentParameter(3, "style", "margin-right:5px;");
            builder.AddComponentParameter(4, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => { IsPopupVisible = false; }));
            builder.CloseComponent();

            builder.OpenComponent<DxButton>(5);
            builder.AddComponentParameter(6, "RenderStyle", ButtonRenderStyle.Primary);
            builder.AddComponentParameter(7, "Text", (string)Localizer["gonder"]);
            builder.AddComponentParameter(8, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, EfaturaGonder));
            builder.CloseComponent();
        }
    }
}
