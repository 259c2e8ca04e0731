/*
 * Shows a tab page that lists Trendyol market products in a grid, with refresh and close buttons
 * and a loading panel around the grid. The render tree is built by hand: BuildRenderTree nests
 * RenderGridTemplate, RenderGridBody and RenderGridColumns, and each column comes from the static
 * GridColumns table through AddColumn. The grid and MessageBox references are captured during
 * rendering, so data is loaded only after the first render. LoadGridData sends one fixed request
 * to the product-list endpoint. It replaces TrendyolMarketDataSource with the returned content, or
 * shows an error box, and a later render passes the new list to the grid.
 */
using System.Net;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api.TrendyolModel.TrendyolClosetSku.Request;
using QUAVINEXModels.Models.Api.TrendyolModel.TrendyolClosetSku.Response;
using QUAVINEXModels.Models.Api.TrendyolModel.TrendyolMarket;
using QUAVINEXModels.Models.Page;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using ClosedXML.Excel;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

namespace Client.Pages.Trendyol.Market;

public class TrendyolMarketUrun : ComponentBase, ITabLayoutPage, IDisposable
{
    [Inject] IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
    [Inject] PermissionManager permissionManager { get; set; }
    [Inject] Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
    [Inject] Client.Services.MessageBoxManager messageBoxManager { get; set; }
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
    [Inject] Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

    public string Title { get; set; }  = "Trendyol Market Urun";
    public string Id { get; set; } = "trendyol_market_urun";
    /// <summary>
    /// The footer fragment set in OnInitializedAsync renders nothing, so this page adds no footer
    /// content of its own.
    /// </summary>
    public TabPageFooterType FooterType { get; set; } = TabPageFooterType.AllButtons;//gerekli footer şeklini seçerek, ihtiyaç duyduğun butonları kolayca FooterFragment de oluşturdurabilirsin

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
    /// Replaced wholesale on each successful load rather than mutated, so the grid sees new data
    /// only when the tree is rendered again.
    /// </summary>
    protected List<TrendyolMarketProductContent> TrendyolMarketDataSource = new List<TrendyolMarketProductContent>();
    protected List<TrendyolMarketProductContent> TrendyolMarketDataSourceList = new List<TrendyolMarketProductContent>();

    private MessageBox MessageBox;
    private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

    private GridView? grid { get; set; }
    private GridViewTemplate? gridView { get; set; }
    private bool LoadingPanelVisible { get; set; } = false;

    private const string ButtonCssClass = "w-30px h-25px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2";

    /// <summary>
    /// Each entry gives a localizer key for the caption, the model property the column binds to,
    /// whether it starts visible, and whether its text is right-aligned. Only the two price columns
    /// are right-aligned, and hidden columns are still added to the grid with Visible set to false.
    /// The "id" column is not in this table; RenderGridColumns adds it first.
    /// </summary>
    private static readonly (string CaptionKey, string FieldName, bool Visible, bool AlignRight)[] GridColumns =
    {
        ("onayli", "approved", false, false),
        ("urunkodu", "productCode", true, false),
        ("tedarikciid", "supplierId", true, false),
        ("cinsiyet", "gender", true, false),
        ("marka", "brand", true, false),
        ("barkod", "barcode", true, false),
        ("baslik", "title", true, false),
        ("kategoriadi", "categoryName", true, false),
        ("urunanaid", "productMainId", true, false),
        ("aciklama", "description", true, false),
        ("stokbirim", "stockUnitType", true, false),
        ("miktar", "quantity", true, false),
        ("listefiyati", "listPrice", true, true),
        ("satisfiyati", "salePrice", true, true),
        ("kdvorani", "vatRate", true, false),
        ("agirlik", "dimensionalWeight", true, false),
        ("stokkodu", "stockCode", true, false),
        ("aktifkampanya", "hasActiveCampaign", false, false),
        ("kilitli", "locked", false, false),
        ("urunicerikid", "productContentId", true, false),
        ("pimkategoriid", "pimCategoryId", true, false),
        ("markaid", "brandId", true, false),
        ("versiyon", "version", true, false),
        ("kilitlisebep", "lockedByUnSuppliedReason", false, false),
        ("satista", "onsale", false, false),
        ("urunurl", "productUrl", true, false),
        ("stokid", "stockId", false, false),
        ("renk", "color", false, false),
        ("beden", "size", false, false),
        ("olusturulmatarihi", "createDateTime", false, false),
        ("songuncellemtarihi", "lastUpdateDate", false, false),
        ("platformlistelemekirnligi", "platformListingId", false, false),
    };

    /// <summary>
    /// Sequence numbers 0–24 are fixed literals so Blazor can diff the tree between renders; the
    /// grid and the columns use their own numbering inside separate fragments.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2 mt-3");

        builder.OpenComponent<LoadingPanelComponent>(2);
        builder.AddComponentParameter(3, "IsContentBlocked", true);
        builder.AddComponentParameter(4, "ApplyBackgroundShading", true);
        builder.AddComponentParameter(5, "IndicatorAreaVisible", false);
        builder.AddComponentParameter(6, "Text", Localizer["yukleniyor"].Value);
        builder.AddComponentParameter(7, "ZIndex", (int?)10);
        builder.AddComponentParameter(8, "Visible", LoadingPanelVisible);
        // Writes the panel's visibility back into LoadingPanelVisible, keeping this component's
        // field in step when the panel changes it.
        builder.AddComponentParameter(9, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => LoadingPanelVisible = value));
        builder.AddAttribute(10, "ChildContent", (RenderFragment)RenderGridTemplate);
        builder.CloseComponent();

        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "d-flex align-items-center mt-2 py-2 mb-6");

        builder.OpenComponent<QuavinexTooltipButton>(13);
        builder.AddComponentParameter(14, "TooltipText", Localizer["yenile"].Value);
        builder.AddComponentParameter(15, "CssClass", ButtonCssClass);
        builder.AddComponentParameter(16, "IconCssClass", "fas fa-repeat");
        // Because the callback targets this component, Blazor re-renders it after LoadGridData
        // finishes, and that pushes the reloaded list into the grid.
        builder.AddComponentParameter(17, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
        builder.CloseComponent();

        builder.OpenComponent<QuavinexTooltipButton>(18);
        builder.AddComponentParameter(19, "TooltipText", Localizer["kapat"].Value);
        builder.AddComponentParameter(20, "CssClass", ButtonCssClass);
        builder.AddComponentParameter(21, "IconCssClass", "fas fa-times");
        builder.AddComponentParameter(22, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClosePage));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();

        builder.OpenComponent<MessageBox>(23);
        // LoadGridData depends on this captured reference to show errors, so it must be set by a
        // completed render before loading starts.
        builder.AddComponentReferenceCapture(24, value => MessageBox = (MessageBox)value);
        builder.CloseComponent();
    }

    private void RenderGridTemplate(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GridViewTemplate>(0);
        // Passes the grid as it was at render time; on the first render it is still null, because
        // the grid is captured further down in RenderGridBody.
        builder.AddComponentParameter(1, "grid", grid);
        builder.AddAttribute(2, "GridBody", (RenderFragment)RenderGridBody);
        builder.AddComponentReferenceCapture(3, value => gridView = (GridViewTemplate)value);
        builder.CloseComponent();
    }

    private void RenderGridBody(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "col-12");
        builder.OpenComponent<GridView>(2);
        builder.AddComponentParameter(3, "Data", TrendyolMarketDataSource);
        builder.AddComponentParameter(4, "GridName", "content");
        builder.AddComponentParameter(5, "style", "height: 70vh;");
        builder.AddComponentParameter(6, "AllowSelectRowByClick", true);
        builder.AddComponentParameter(7, "FocusedRowEnabled", true);
        builder.AddComponentParameter(8, "ShowFilterRow", true);
        builder.AddComponentParameter(9, "ShowRowContextMenu", true);
        builder.AddComponentParameter(10, "TextWrapEnabled", false);
        builder.AddAttribute(11, "Columns", (RenderFragment)RenderGridColumns);
        // Stores the grid instance so LoadGridData can clear its row selection before reloading.
        builder.AddComponentReferenceCapture(12, value => grid = (GridView)value);
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void RenderGridColumns(RenderTreeBuilder builder)
    {
        // The Id column is always visible and sits at sequence 0. Every table column shares
        // sequence 1, which works because AddColumn wraps each one in its own region.
        AddColumn(builder, 0, "Id", "id", true, false);
        foreach (var column in GridColumns)
        {
            AddColumn(builder, 1, Localizer[column.CaptionKey].Value, column.FieldName, column.Visible, column.AlignRight);
        }
    }

    private static void AddColumn(RenderTreeBuilder builder, int sequence, string caption, string fieldName, bool visible, bool alignRight)
    {
        // A region gives the inner sequence numbers 0–6 their own scope, so every column added in
        // the loop can reuse them without clashing in the diff.
        builder.OpenRegion(sequence);
        builder.OpenComponent<DxGridDataColumn>(0);
        builder.AddComponentParameter(1, "Caption", caption);
        builder.AddComponentParameter(2, "FieldName", fieldName);
        builder.AddComponentParameter(3, "MinWidth", 150);
        builder.AddComponentParameter(4, "Width", "auto");
        if (alignRight)
        {
            // Optional parameters are added only when they differ from the column defaults, so a
            // visible left-aligned column gets just caption, field and widths.
            builder.AddComponentParameter(5, "TextAlignment", GridTextAlignment.Right);
        }
        if (!visible)
        {
            builder.AddComponentParameter(6, "Visible", false);
        }
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private async Task ClosePage()
    {
        // When no tab layout is available the click does nothing and the page stays open.
        var layout = TabPageManager.GetTabLayout();
        if (layout != null)
        {
            await layout.ClosePage(this, true);
        }
    }

    protected override async Task OnInitializedAsync()
    {
        // Replaces the default Title with the localized one before the first render.
        Title = Localizer["trendyolmarleturun"].Value;

        _footerFragment = context => __builder =>
        {

        };
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // Renders once more before loading so the captured grid reference is passed down to
            // the grid template.
            await InvokeAsync(StateHasChanged);
            
            await LoadGridData();
            // LoadGridData only reassigns the list, so this render is what hands the new data to
            // the grid on first load.
            await InvokeAsync(StateHasChanged);
        }

        await base.OnAfterRenderAsync(firstRender);
    }

    protected async virtual Task LoadGridData()
    {
        // The null-conditional skips clearing the selection when the grid has not been captured
        // yet.
        var tt = grid?.DeselectAllAsync();
        try
        {
            TrendyolMarketRequestModel request = new TrendyolMarketRequestModel();

            // The fixed start timestamp and the current time below bound the query by date, using
            // Unix seconds narrowed to int.
            request.startDate = 1262304000;
            request.endDate = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            // Only page 1 is requested, with a page size of 50, and no further pages are fetched.
            // A supplier with 120 matching products would therefore see at most 50 rows.
            request.page = 1;  
            request.size = 50;
            request.supplierId = 388041;
            request.approved = true;
            request.archived = true;
            request.barcode = "a";
            request.blacklisted = true;
            request.brandIds = new List<long>()
            {
                1,2,
            };
            request.dateQueryType = "LAST_MODIFIED_DATE";
            request.onSale = true;
            request.productMainId = "a";
            request.rejected = false;
            request.stockCode = "a";

            // API'ye istek gönder
            var result = Api.Send<TrendyolMarketProductResponseModel>(EndPoints.TrendyolProductList, request);

            // Success needs both HTTP 200 and a DURUM equal to the standard enum message. A 200
            // response carrying any other DURUM, or a null response body, takes the error branch.
            if (result.Status == HttpStatusCode.OK &&
                result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.STANDART))
            {
                // A missing ICERIK or content yields an empty list, so the grid is cleared instead
                // of keeping the previous rows.
                TrendyolMarketDataSource = result.Response?.ICERIK?.content ?? new List<TrendyolMarketProductContent>();

            }
            else
            {
                // Shows the server's MESAJ when there is one, otherwise a localized generic retry
                // message.
                var res = await MessageBox?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfentekrardeneyiniz"].Value, "Hata");
            }
        }
        catch (Exception)
        {
            return;
        }
    }

    /// <summary>
    /// IDisposable is implemented with no body, as this class subscribes to nothing and allocates
    /// nothing that needs releasing.
    /// </summary>
    public void Dispose()
    {
    }
}
