/*
 * Shows marketplace orders in a read-only, multi-select grid and turns selected orders into
 * documents. On init, the column set is built and a three-button footer is attached to the hosting
 * tab page. The tab layout is then refreshed and orders are fetched through ApiService into the
 * grid's data source. The footer's document button opens a popup only when rows are selected. The
 * popup collects branch, warehouse and account ids, and its send button posts the selected orders
 * with those ids, reports the outcome and reloads the grid. LoadingPanelVisible, IsPopupVisible
 * and the data source list are the state the render tree reads, and the handlers change them.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Api.TrendyolModel.TrendyolMarket;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.InputGroups;
using Client.Components.Interface;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.FinansYonetimi.Cari;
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
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Client.Pages.ETicaret.Siparisler;

/// <summary>
/// Component whose markup is written directly in BuildRenderTree, so the literal sequence numbers
/// there must stay unique and in a fixed order for render diffing to work.
/// </summary>
public class TrendyolMarket : ComponentBase
{
    /// <summary>
    /// Filled by the reference capture on the MessageBox rendered last in BuildRenderTree, so it is
    /// null until the first render completes; every use goes through ?. for that reason.
    /// </summary>
    protected MessageBox MessageBox;

    /// <summary>
    /// Bound two-way to the DxPopup. PopupShowFatura sets it after checking the selection, and the
    /// cancel button and EfaturaGonder clear it.
    /// </summary>
    private bool IsPopupVisible { get; set; }

    public SubeModel sube { get; set; }

    public AmbarModel ambar { get; set; }

    /// <summary>
    /// Account id chosen in the popup's page select box; it stays null until a choice is made and
    /// is then sent as 0.
    /// </summary>
    public int? cariid { get; set; }

    /// <summary>
    /// Captured from the rendered YGrid after each render, so it is null during the first render
    /// and during OnInitializedAsync; callers use ?. and fall back to an empty selection.
    /// </summary>
    private YGrid<TrendyolGoMarketOrderModel> grid { get; set; }

    private GridViewTemplate gridView { get; set; }

    /// <summary>
    /// Hosting tab page. OnInitializedAsync assigns its FooterFragment without a null check, so the
    /// parameter must be supplied; it is also handed to the account select box as CurrentPage.
    /// </summary>
    [Parameter] public ITabLayoutPage MainPage { get; set; } // Ana Sayfa

    /// <summary>
    /// Passed unchanged to the account select box as its PageFunctions.
    /// </summary>
    [Parameter] public List<Func<object, Task>>? PageSelectBox_PopupSelectFunctions { get; set; }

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
    /// Popup branch id, preselected as 1; clearing it in the select box makes it null, which
    /// EfaturaGonder sends as 0.
    /// </summary>
    public int? subeıd { get; set; } = 1;

    /// <summary>
    /// Popup warehouse id, preselected as 1, with the same null-to-0 rule as the branch id when
    /// sent.
    /// </summary>
    public int? ambarıd { get; set; } = 1;

    /// <summary>
    /// Starts as true so the grid is covered from the first render until LoadGridData finishes.
    /// </summary>
    private bool LoadingPanelVisible { get; set; } = true;

    /// <summary>
    /// LoadGridData replaces this list rather than filling it, so the grid only receives new rows
    /// when the next render passes the new reference to DataSource.
    /// </summary>
    protected List<TrendyolGoMarketOrderModel> TrendyolMarketDataSource = new List<TrendyolGoMarketOrderModel>();

    protected List<GridColumnConfig> GridColumns { get; set; } = new List<GridColumnConfig>();

    /// <summary>
    /// Expression-bodied, so a new GridConfig is built on every access, that is, on every render.
    /// Multiple selection is what lets PopupShowFatura and EfaturaGonder act on several orders at
    /// once.
    /// </summary>
    protected GridConfig GridConfig => new GridConfig
    {
        Id = "grid-eticaret-trendyolmarketsiparis",
        Height = "calc(100vh - 100px)",
        EnablePaging = true,
        ShowSelectionColumn = true,
        ShowRowContextMenu = true,
        SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.Multiple
    };

    /// <summary>
    /// Builds the grid's columns in display order. Each field string is a property path into
    /// TrendyolGoMarketOrderModel, and dotted paths reach nested members. Columns marked Hidden
    /// start out hidden.
    /// </summary>
    protected void InitializeColumnConfigs()
    {
        var builder = new GridColumnsBuilder();
        // Post-increment gives each column the position of its call: ID gets 0, orderId 1,
        // orderNumber 2, and so on. Inserting a call shifts every later column by one.
        int index = 0;

        // Sipariş bilgileri
        builder.AddReadOnlyColumn("ID", "id", index++).Width("auto").MinWidth(150);
        builder.AddReadOnlyColumn(Localizer["siparisid"], "orderId", index++).Width("auto").MinWidth(150);
        builder.AddReadOnlyColumn(Localizer["siparisnumarasi"], "orderNumber", index++).Width("auto").MinWidth(150);
        builder.AddReadOnlyColumn(Localizer["saticiid"], "sellerId", index++).Width("auto").MinWidth(150).Hidden();
        builder.AddReadOnlyColumn(Localizer["magazaid"], "storeId", index++).Width("auto").MinWidth(150).Hidden();
        builder.AddReadOnlyColumn(Localizer["paketdurumu"], "packageStatus", index++).Width("auto").MinWidth(150).Hidden();
        builder.AddReadOnlyColumn(Localizer["teslimatmodeli"], "deliveryModel", index++).Width("auto").MinWidth(150).Hidden();
        builder.AddReadOnlyColumn(Localizer["bolgeid"], "zoneId", index++).Width("auto").MinWidth(150).Hidden();
        builder.AddReadOnlyColumn(Localizer["zamandilimiid"], "timeSlotId", index++).Width("auto").MinWidth(150).Hidden();
        builder.AddReadOnlyColumn(Localizer["tahminiteslimatbaslangictarihi"], "estimatedDeliveryStartDate", index++).Width("auto").MinWidth(150).Hidden();
        builder.AddReadOnlyColumn(Localizer["tahminiteslimatbitistarihi"], "estimatedDeliveryEndDate", index++).Width("auto").MinWidth(150).Hidden();
        builder.AddReadOnlyColumn(Localizer["parabirimikodu"], "currencyCode", index++).Width("auto").MinWidth(150).Hidden();
        builder.AddReadOnlyColumn(Localizer["teslimattipi"], "scheduleType", index++).Width("auto").MinWidth(150).Hidden();
        builder.AddReadOnlyColumn(Localizer["oncekidurum"], "prevStatus", index++).Width("auto").MinWidth(150).Hidden();
        builder.AddReadOnlyColumn(Localizer["saticikabuledildimi"], "sellerAccepted", index++).Width("auto").MinWidth(150).Hidden();
        builder.AddReadOnlyColumn(Localizer["yakindakikurye"], "isCourierNearby", index++).Width("auto").MinWidth(150).Hidden();
        // Money totals are right-aligned; the other right-aligned columns further down follow the
        // same rule for amounts and weights.
        builder.AddReadOnlyColumn(Localizer["toplamkargo"], "totalCargo", index++).Width("auto").MinWidth(150).AlignRight();
        builder.AddReadOnlyColumn(Localizer["toplamindirim"], "totalDiscount", index++).Width("auto").MinWidth(150).AlignRight();
        builder.AddReadOnlyColumn(Localizer["toplamfiyat"], "totalPrice", index++).Width("auto").MinWidth(150).AlignRight();
        builder.AddReadOnlyColumn(Localizer["siparistarihi"], "orderDate", index++).Width("auto").MinWidth(150);
        builder.AddReadOnlyColumn(Localizer["sondegisikliktarihi"], "lastModifiedDate", index++).Width("auto").MinWidth(150);

        // Teslimat adresi
        builder.AddReadOnlyColumn($"{Localizer["adres"]}1", "shipmentAddress.address1", index++).Width("auto").MinWidth(150);
        builder.AddReadOnlyColumn($"{Localizer["adres"]}2", "shipmentAddress.address2", index++).Width("auto").MinWidth(150);
        builder.AddReadOnlyColumn(Localizer["sehirkodu"], "shipmentAddress.cityCode", index++).Width("auto").MinWidth(150);
        builder.AddReadOnlyColumn(Localizer["sehirid"], "shipmentAddress.cityId", index++).Width("auto").MinWidth(150);
        builder.AddReadOnlyColumn(Localizer["ilceid"], "shipmentAddress.districtId", index++).Width("auto").MinWidth(150);
        builder.AddReadOnlyColumn(Localizer["mahalleid"], "shipmentAddress.neighborhoodId", index++).Width("auto").MinWidth(150);
        builder.AddReadOnlyColumn(Localizer["apartmannumarasi"], "shipmentAddress.apartmentNumber", index++).Width("auto").MinWidth(150);
        builder.AddReadOnlyColumn(Localizer["kat"], "shipmentAddress.floor", index++).Width("auto").MinWidth(150);
        builder.AddReadOnlyColumn(Localizer["kapinumarasi"], "shipmentAddress.doorNumber", index++).Width("auto").MinWidth(150);
        builder.AddReadOnlyColumn(Localizer["adresaciklamasi"], "shipmentAddress.addressDescription", index++).Width("auto").MinWidth(150);
        builder.AddReadOnlyColumn(Localizer["enlem"], "shipmentAddress.latitude", index++).Width("auto").MinWidth(150);
        builder.AddReadOnlyColumn(Localizer["boylam"], "shipmentAddress.longitude", index++).Width("auto").MinWidth(150);
        builder.AddReadOnlyColumn(Localizer["kimliknumarasi"], "shipmentAddress.identityNumber", index++).Width("auto").MinWidth(150);

        // Kuponlar
        builder.AddReadOnlyColumn(Localizer["kuponid"], "coupons.couponId", index++).Width("auto").MinWidth(150).Hidden();
        builder.AddReadOnlyColumn(Localizer["saticikapsämaorani"], "coupons.sellerCoverageRatio", index++).Width("auto").MinWidth(150).Hidden();
        builder.AddReadOnlyColumn(Localizer["kupontutari"], "coupons.amount.seller", index++).Width("auto").MinWidth(150).Hidden().AlignRight();
        builder.AddReadOnlyColumn(Localizer["tedarikciid"], "coupons.supplierId", index++).Width("auto").MinWidth(150).Hidden();
        builder.AddReadOnlyColumn(Localizer["tedarikcitipi"], "coupons.supplierType", index++).Width("auto").MinWidth(150).Hidden();

        // Satırlar ve ürün
        builder.AddReadOnlyColumn(Localizer["tutar"], "lines.amount", index++).Width("auto").MinWidth(150).Hidden().AlignRight();
        builder.AddReadOnlyColumn(Localizer["fiyat"], "lines.price", index++).Width("auto").MinWidth(150).Hidden().AlignRight();
        builder.AddReadOnlyColumn(Localizer["barkod"], "lines.barcode", index++).Width("auto").MinWidth(150).Hidden();
        builder.AddReadOnlyColumn(Localizer["kdvtabantutari"], "lines.vatBaseAmount", index++).Width("auto").MinWidth(150).Hidden().AlignRight();
        builder.AddReadOnlyColumn(Localizer["urungorseli"], "product.imageUrls", index++).Width("auto").MinWidth(150).Hidden();
        builder.AddReadOnlyColumn(Localizer["agirlik"], "product.weight", index++).Width("auto").MinWidth(150).Hidden().AlignRight();

        // Kalemler
        builder.AddReadOnlyColumn(Localizer["iptaledildimi"], "items.isCancelled", index++).Width("auto").MinWidth(150);
        builder.AddReadOnlyColumn(Localizer["fiyat"], "items.price", index++).Width("auto").MinWidth(150).AlignRight();
        builder.AddReadOnlyColumn(Localizer["indirim"], "items.discount", index++).Width("auto").MinWidth(150).AlignRight();
        builder.AddReadOnlyColumn(Localizer["alternatifmi"], "items.isAlternative", index++).Width("auto").MinWidth(150);
        builder.AddReadOnlyColumn(Localizer["toplanmismi"], "items.isCollected", index++).Width("auto").MinWidth(150);

        // Promosyonlar ve müşteri
        builder.AddReadOnlyColumn(Localizer["promosyonid"], "promotions.promotionId", index++).Width("auto").MinWidth(150).Hidden();
        builder.AddReadOnlyColumn(Localizer["indirimtipi"], "promotions.discountType", index++).Width("auto").MinWidth(150).Hidden();
        builder.AddReadOnlyColumn(Localizer["tedarikcitipi"], "promotions.supplierType", index++).Width("auto").MinWidth(150).Hidden();
        builder.AddReadOnlyColumn(Localizer["musterinotu"], "customer.note", index++).Width("auto").MinWidth(150).Hidden();
        builder.AddReadOnlyColumn(Localizer["eposta"], "customer.email", index++).Width("auto").MinWidth(150).Hidden();

        // Fatura adresi
        builder.AddReadOnlyColumn($"{Localizer["adres"]}1", "invoiceAddress.address1", index++).Width("auto").MinWidth(150);
        builder.AddReadOnlyColumn($"{Localizer["adres"]}2", "invoiceAddress.address2", index++).Width("auto").MinWidth(150);
        builder.AddReadOnlyColumn(Localizer["sehirkodu"], "invoiceAddress.cityCode", index++).Width("auto").MinWidth(150);
        builder.AddReadOnlyColumn(Localizer["sehirid"], "invoiceAddress.cityId", index++).Width("auto").MinWidth(150);
        builder.AddReadOnlyColumn(Localizer["ilceid"], "invoiceAddress.districtId", index++).Width("auto").MinWidth(150);
        builder.AddReadOnlyColumn(Localizer["mahalleid"], "invoiceAddress.neighborhoodId", index++).Width("auto").MinWidth(150);
        builder.AddReadOnlyColumn(Localizer["apartmannumarasi"], "invoiceAddress.apartmentNumber", index++).Width("auto").MinWidth(150);
        builder.AddReadOnlyColumn(Localizer["kat"], "invoiceAddress.floor", index++).Width("auto").MinWidth(150);
        builder.AddReadOnlyColumn(Localizer["kapinumarasi"], "invoiceAddress.doorNumber", index++).Width("auto").MinWidth(150);
        builder.AddReadOnlyColumn(Localizer["adresaciklamasi"], "invoiceAddress.addressDescription", index++).Width("auto").MinWidth(150);
        builder.AddReadOnlyColumn(Localizer["enlem"], "invoiceAddress.latitude", index++).Width("auto").MinWidth(150);
        builder.AddReadOnlyColumn(Localizer["boylam"], "invoiceAddress.longitude", index++).Width("auto").MinWidth(150);
        builder.AddReadOnlyColumn(Localizer["kimliknumarasi"], "invoiceAddress.identityNumber", index++).Width("auto").MinWidth(150);

        // Replaces GridColumns with the built list. OnInitializedAsync calls this before its first
        // await, so the columns exist by the first render.
        GridColumns = builder.Build();
    }

    /// <summary>
    /// Renders a loading panel that wraps the grid, then the document popup, then the MessageBox
    /// whose reference the handlers use.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2 mt-3");

        // Blocks and shades the content under it while Visible is true, showing only the localized
        // loading text.
        __builder.OpenComponent<LoadingPanelComponent>(2);
        __builder.AddComponentParameter(3, "IsContentBlocked", true);
        __builder.AddComponentParameter(4, "ApplyBackgroundShading", true);
        __builder.AddComponentParameter(5, "IndicatorAreaVisible", false);
        __builder.AddComponentParameter(6, "Text", (string)Localizer["yukleniyor"]);
        __builder.AddComponentParameter(7, "ZIndex", (int?)10);
        __builder.AddComponentParameter(8, "Visible", LoadingPanelVisible);
        // Writes panel visibility changes made by the component back into LoadingPanelVisible.
        __builder.AddComponentParameter(9, "VisibleChanged", EventCallback.Factory.Create<bool>(this, __value => LoadingPanelVisible = __value));
        __builder.AddAttribute(10, "ChildContent", (RenderFragment)(__builder2 =>
        {
            __builder2.OpenComponent<GridViewTemplate>(11);
            // grid?.GridRef is null on the first render because the YGrid reference is captured
            // only after that render; later renders pass the real reference.
            __builder2.AddComponentParameter(12, "grid", grid?.GridRef);
            __builder2.AddAttribute(13, "GridBody", (RenderFragment)(__builder3 =>
            {
                __builder3.OpenComponent<YGrid<TrendyolGoMarketOrderModel>>(14);
                __builder3.AddComponentParameter(15, "Config", GridConfig);
                __builder3.AddComponentParameter(16, "Columns", GridColumns);
                __builder3.AddComponentParameter(17, "IsReadOnly", true);
                // Per-element hook that highlights rows already transferred; see
                // Grid_CustomizeElement.
                __builder3.AddComponentParameter(18, "CustomizeElement", new Action<GridCustomizeElementEventArgs>(Grid_CustomizeElement));
                // Passes the current list reference, so a list assigned in LoadGridData reaches
                // the grid on the next render.
                __builder3.AddComponentParameter(19, "DataSource", TrendyolMarketDataSource);
                // Stores the rendered YGrid in grid, which LoadGridData, PopupShowFatura and
                // EfaturaGonder read.
                __builder3.AddComponentReferenceCapture(20, __value => grid = (YGrid<TrendyolGoMarketOrderModel>)__value);
                __builder3.CloseComponent();
            }));
            __builder2.AddComponentReferenceCapture(21, __value => gridView = (GridViewTemplate)__value);
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();

        __builder.CloseElement();

        __builder.AddMarkupContent(22, "\r\n\r\n");

        // Belge oluşturma paneli
        __builder.OpenComponent<DxPopup>(23);
        __builder.AddComponentParameter(24, "HeaderText", (string)Localizer["belgeolustur"]);
        __builder.AddComponentParameter(25, "Scrollable", true);
        __builder.AddComponentParameter(26, "ShowFooter", true);
        __builder.AddComponentParameter(27, "CloseOnEscape", true);
        __builder.AddComponentParameter(28, "Visible", IsPopupVisible);
        __builder.AddComponentParameter(29, "VisibleChanged", EventCallback.Factory.Create<bool>(this, __value => IsPopupVisible = __value));
        __builder.AddAttribute(30, "BodyContentTemplate", (RenderFragment<IPopupElementInfo>)(context => __builder2 =>
        {
            __builder2.OpenComponent<QUAVINEXSelectBoxInput<SubeModel>>(31);
            __builder2.AddComponentParameter(32, "InfoTooltip", (string)Localizer["tooltip_eticaret_trendyolmarket_islemsubesi"]);
            __builder2.AddComponentParameter(33, "Label", (string)Localizer["islemsubesi"]);
            __builder2.AddComponentParameter(34, "LabelCssClass", "col-5 col-md-4 text-start");
            __builder2.AddComponentParameter(35, "DivCssClass", "align-items-center d-flex p-2 mt-3");
            __builder2.AddComponentParameter(36, "CssClass", "w-190px");
            // Value and ValueChanged bind the branch select box two-way to subeıd.
            __builder2.AddComponentParameter(37, "Value", subeıd);
            __builder2.AddComponentParameter(38, "ValueChanged", EventCallback.Factory.Create<int?>(this, __value => subeıd = __value));
            __builder2.CloseComponent();

            __builder2.AddMarkupContent(39, "\r\n        ");
            __builder2.OpenComponent<QUAVINEXSelectBoxInput<AmbarModel>>(40);
            __builder2.AddComponentParameter(41, "InfoTooltip", (string)Localizer["tooltip_eticaret_trendyolmarket_islemdeposu"]);
            __builder2.AddComponentParameter(42, "Label", (string)Localizer["islemdeposu"]);
            __builder2.AddComponentParameter(43, "LabelCssClass", "col-5 col-md-4 text-start");
            __builder2.AddComponentParameter(44, "DivCssClass", "align-items-center d-flex p-2 mt-3");
            __builder2.AddComponentParameter(45, "CssClass", "w-190px");
            // Same two-way binding for the warehouse id.
            __builder2.AddComponentParameter(46, "Value", ambarıd);
            __builder2.AddComponentParameter(47, "ValueChanged", EventCallback.Factory.Create<int?>(this, __value => ambarıd = __value));
            __builder2.CloseComponent();

            __builder2.AddMarkupContent(48, "\r\n        ");
            // Account picker that receives the hosting page and the page functions so it can work
            // through the tab layout; its value is bound to cariid.
            __builder2.OpenComponent<QuavinexPageSelectBox<CariModel, CariAra>>(49);
            __builder2.AddComponentParameter(50, "InfoTooltip", (string)Localizer["tooltip_eticaret_trendyolmarket_islemcarisi"]);
            __builder2.AddComponentParameter(51, "Label", (string)Localizer["islemcarisi"]);
            __builder2.AddComponentParameter(52, "DivCssClass", "align-items-center d-flex p-2 mt-3");
            __builder2.AddComponentParameter(53, "CssClass", "w-190px");
            __builder2.AddComponentParameter(54, "CurrentPage", MainPage);
            __builder2.AddComponentParameter(55, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            __builder2.AddComponentParameter(56, "LabelCssClass", "col-5 col-md-4 text-start");
            __builder2.AddComponentParameter(57, "Value", cariid);
            __builder2.AddComponentParameter(58, "ValueChanged", EventCallback.Factory.Create<int?>(this, __value => cariid = __value));
            __builder2.CloseComponent();
        }));
        __builder.AddAttribute(59, "FooterContentTemplate", (RenderFragment<IPopupElementInfo>)(context => __builder2 =>
        {
            __builder2.OpenComponent<DxButton>(60);
            __builder2.AddComponentParameter(61, "RenderStyle", ButtonRenderStyle.Danger);
            __builder2.AddComponentParameter(62, "Text", (string)Localizer["vazgec"]);
            __builder2.AddComponentParameter(63, "style", "margin-right:5px;");
            // Cancel only hides the popup, and the chosen branch, warehouse and account ids are
            // kept for the next time it opens.
            __builder2.AddComponentParameter(64, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => { IsPopupVisible = false; }));
            __builder2.CloseComponent();

            __builder2.AddMarkupContent(65, "\r\n        ");
            __builder2.OpenComponent<DxButton>(66);
            __builder2.AddComponentParameter(67, "RenderStyle", ButtonRenderStyle.Primary);
            __builder2.AddComponentParameter(68, "Text", (string)Localizer["gonder"]);
            // Send runs EfaturaGonder, which reads the grid selection again at that moment.
            __builder2.AddComponentParameter(69, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, EfaturaGonder));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();

        __builder.AddMarkupContent(70, "\r\n\r\n");

        __builder.OpenComponent<MessageBox>(71);
        // Captures the MessageBox that every error, info and success message in this class is
        // shown through.
        __builder.AddComponentReferenceCapture(72, __value => MessageBox = (MessageBox)__value);
        __builder.CloseComponent();
    }

    /// <summary>
    /// Order matters: columns are built before the first await so the first render has them. The
    /// footer is attached to MainPage before the tab layout is refreshed so the refresh shows it.
    /// Orders are loaded last.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        InitializeColumnConfigs();

        // Sayfa yüklenmesi için fragment
        MainPage.FooterFragment = context => __builder =>
        {
            __builder.OpenElement(73, "div");
            __builder.AddAttribute(74, "class", "d-flex align-items-center mt-2 py-2 mb-6");

            // Ürünü Gönder Tıklandığında Panel Açılacak
            __builder.OpenComponent<QuavinexTooltipButton>(75);
            __builder.AddComponentParameter(76, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            __builder.AddComponentParameter(77, "IconCssClass", "fa-solid fa-file-invoice fs-4");
            // Opens the document popup only if at least one row is selected.
            __builder.AddComponentParameter(78, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, PopupShowFatura));
            __builder.CloseComponent();

            __builder.AddMarkupContent(79, "\r\n\r\n                ");
            // Yenile Butonu
            __builder.OpenComponent<QuavinexTooltipButton>(80);
            __builder.AddComponentParameter(81, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            __builder.AddComponentParameter(82, "IconCssClass", "fas fa-repeat fs-4");
            // Reloads orders from the server; this also clears the current selection.
            __builder.AddComponentParameter(83, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
            __builder.CloseComponent();

            __builder.AddMarkupContent(84, "\r\n\r\n                ");
            __builder.OpenComponent<QuavinexTooltipButton>(85);
            __builder.AddComponentParameter(86, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            __builder.AddComponentParameter(87, "IconCssClass", "fas fa-times fs-4");
            // Closes this page through the tab layout; if no tab layout is available, the click
            // does nothing.
            __builder.AddComponentParameter(88, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
            {
                var tabPageManager = TabPageManager.GetTabLayout();
                if (tabPageManager != null)
                {
                    await tabPageManager.ClosePage(MainPage, true);
                }
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
        };

        // Refreshes the hosting page so the FooterFragment assigned above takes effect.
        var tabPageManagerResfresh = TabPageManager.GetTabLayout();
        if (tabPageManagerResfresh != null)
        {
            await tabPageManagerResfresh.RefreshPage(MainPage);
        }

        // Awaited so the first order list is fetched before base initialization completes.
        await LoadGridData();
        await base.OnInitializedAsync();
    }

    /// <summary>
    /// Shows the loading panel, sends a fixed order-list request and, on success, replaces the data
    /// source. Otherwise it shows an error message. Any exception hides the panel and shows a
    /// generic error.
    /// </summary>
    protected virtual async Task LoadGridData()
    {
        // Awaits a 1 ms delay, so the rest of the method runs after control has returned to the
        // caller once.
        await Task.Delay(1);
        // Clears the selection so rows chosen from the previous list are not carried into document
        // creation after reloading.
        grid?.DeselectAllAsync();

        try
        {
            // Shows the panel and forces a render so it is on screen while the request is built
            // and sent.
            LoadingPanelVisible = true;
            StateHasChanged();

            // Fixed query: first page of 50 orders, newest first, status "Created", from a
            // constant start time up to now. ToUnixTimeSeconds returns a long, which is cast to
            // int here.
            var model = new TrendyolMarketRequestSiparisModel
            {
                startDate = 1262304000,
                endDate = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
                page = 1,
                size = 50,
                sortDirection = "DESC",
                status = "Created",
                supplierId = 388041
            }; 

            // Send is used without await and returns the result directly; the result carries the
            // HTTP status and a response with DURUM, ICERIK and MESAJ.
            var rr = Api.Send<List<TrendyolGoMarketOrderModel>>(EndPoints.TrendyolOrderList, model);
            // The panel flag is cleared as soon as the call returns, before the result is checked.
            LoadingPanelVisible = false;

            // Success needs both HTTP 200 and DURUM equal to the message of
            // NUMARATOR.PYTHAN_BASARILI; a 200 with any other DURUM takes the error branch.
            if (rr.Status == HttpStatusCode.OK &&
            rr.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.PYTHAN_BASARILI))
            {
                // A null ICERIK becomes an empty list, so the grid shows no rows instead of
                // receiving null.
                TrendyolMarketDataSource = rr.Response.ICERIK ?? new();
            }
            else
            {
                // The server's MESAJ is shown when present; if the response or MESAJ is null, the
                // localized generic error text is used.
                await MessageBox?.ShowError(rr.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfentekrardeneyiniz"], "Hata");
            }
        }
        catch (Exception)
        {
            // Any exception from building, sending or reading the request lands here. The panel is
            // hidden and rendered away before the generic error is shown.
            LoadingPanelVisible = false;
            StateHasChanged();
            await MessageBox?.ShowError((string)Localizer["birhatailekarsilastimlutfentekrardeneyiniz"], "Hata");
        }
    }

    /// <summary>
    /// Adds the "success" CSS class through GridHelper to each data row whose r1Aktarim value is
    /// true; header and other grid elements are left unchanged.
    /// </summary>
    protected void Grid_CustomizeElement(GridCustomizeElementEventArgs e)
    {
        if (e.ElementType == GridElementType.DataRow)
        {
            // The row value is cast straight to bool, so every data item shown needs an r1Aktarim
            // value that is a bool.
            bool r1Aktarim = (bool)e.Grid.GetRowValue(e.VisibleIndex, "r1Aktarim");
            if (r1Aktarim)
            {
                GridHelper.ApplyCssClass(e, "success");
            }
        }
    }

    /// <summary>
    /// Hides the popup first, then reopens it only when the grid has a selection; with no
    /// selection, it shows an info message asking the user to choose orders.
    /// </summary>
    protected virtual async Task PopupShowFatura()
    {
        IsPopupVisible = false;

        // When the grid has not been captured yet, this falls back to an empty list, which leads
        // to the info message.
        var selectedItems = grid?.GetGrid().GetSelectedDataItems<TrendyolGoMarketOrderModel>().ToList() ?? new List<TrendyolGoMarketOrderModel>();

        if (selectedItems.Count == 0)
        {
            await MessageBox?.ShowInfo(Localizer["siparisaktarmakicinsecimyapiniz"], "Bilgi");
        }
        else
        {
            IsPopupVisible = true;
        }
    }

    /// <summary>
    /// Sends the selected orders with the popup's branch, warehouse and account ids and onay set to
    /// true. It reports per-order failures or overall success, then reloads the grid.
    /// </summary>
    protected virtual async Task EfaturaGonder()
    {
        IsPopupVisible = false;

        // The selection is read again here, so the request carries whatever is selected when Send
        // is clicked, not when the popup was opened.
        var selectedItems = grid?.GetGrid().GetSelectedDataItems<TrendyolGoMarketOrderModel>().ToList() ?? new List<TrendyolGoMarketOrderModel>();

        // Null ids become 0. For example, clearing the branch and never choosing an account sends
        // sube_id 0, ambar_id 1 and cari_id 0.
        var model = new TrendyolToR1RequestModel
        {
            content = selectedItems,
            sube_id = subeıd ?? 0,
            ambar_id = ambarıd ?? 0,
            cari_id = cariid ?? 0,
            onay = true
        };

        LoadingPanelVisible = true;
        var rr = Api.Send<List<TrendyolMarketResponseModel>>(EndPoints.TrendyolToOrderR1, model);
        LoadingPanelVisible = false;

        // Same success rule as in LoadGridData: HTTP 200 and a DURUM matching PYTHAN_BASARILI.
        if (rr.Status == HttpStatusCode.OK &&
            rr.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.PYTHAN_BASARILI))
        {
            // Each returned item reports one result through durum. If any item is false, their
            // messages are joined with a blank line between them and shown as a single error. For
            // example, three orders with one failure show that one message.
            if (rr.Response.ICERIK.Where(x => !x.durum).Count() > 0)
            {
                await MessageBox?.ShowError(
                  string.Join("\n\n", rr.Response.ICERIK
                    .Where(x => !x.durum)
                    .ToList()
                    .Select(x => x.message))
                  , "Hata");
                // Returning here skips the success message, the final render and the grid reload,
                // so the list and its selection stay as they were.
                return;
            }

            // Re-renders so the hidden popup and loading panel are reflected before the success
            // message appears.
            await InvokeAsync(StateHasChanged);
            await MessageBox?.ShowSuccess(Localizer["islembasariiletamamlandi"], "Başarılı");
        }
        else
        {
            // Whole-request failure: the server's MESAJ, or the generic text when it is missing.
            await MessageBox?.ShowError(rr.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfentekrardeneyiniz"], "Hata");
        }

        // Reached after full success or a whole-request failure, but not after per-order failures.
        await InvokeAsync(StateHasChanged);

        // Reloads the orders, which also clears the selection, so processed orders are not sent
        // again by accident.
        await LoadGridData();
    }
}
