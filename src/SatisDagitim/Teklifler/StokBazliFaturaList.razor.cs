/*
 * A popup component that, once Init is called with an account id and a stock id, fetches the
 * invoice lines for that stock from the backend and shows them in a read-only grid. Two combo
 * boxes switch between the given account and all accounts (key -1), and between purchase (1) and
 * sales (2) invoices. Changing a filter only stores the new value, and the search button reloads
 * the grid with the current filters. The UI is built by hand in BuildRenderTree, with the helpers
 * opening regions so each can number its own frames from zero. Init shows the popup through the
 * reference captured during rendering, so the popup cannot open until the component has rendered
 * once.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components;
using Client.Components.General;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Client.Components.Resources;
using System.Linq.Expressions;
using System.Net;

namespace Client.Pages.SatisDagitim.Teklifler;

public class StokBazliFaturaList : ComponentBase
{
    [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
    [Inject] private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
    [Inject] private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
    [Inject] private Client.Services.MessageBoxManager messageBoxManager { get; set; }
    [Inject] private AuthenticationStateProvider authProvider { get; set; }
    [Inject] private HttpClient HttpClient { get; set; }
    [Inject] private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }
    [Inject] private Client.Services.EnumService EnumService { get; set; }
    [Inject] private Client.Services.DateTimeService DateTimeService { get; set; }
    [Inject] private IJSRuntime JsRuntime { get; set; }
    [Inject] private Client.Services.AuthStateMonitorService AuthMonitor { get; set; }
    [Inject] private Client.Services.ParametreService parametreler { get; set; }
    [Inject] private NavigationManager Navigation { get; set; }
    [Inject] private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }
    [Inject] private Client.Services.ApiService Api { get; set; }
    [Inject] private Client.Services.LoadingManager LoadingManager { get; set; }
    [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

    /// <summary>
    /// Replaced as a whole only after a successful load; after a failed request it keeps the rows
    /// from the previous load.
    /// </summary>
    protected List<TeklifStokBazindaFaturaListesi> DataSource { get; set; } = new List<TeklifStokBazindaFaturaListesi>();

    protected Popup pop { get; set; }
    /// <summary>
    /// Both ids stay -1 until Init runs; LoadGridData sends sid as it stands.
    /// </summary>
    protected int cid { get; set; } = -1;
    protected int sid { get; set; } = -1;

    // Header filter properties
    protected int HeaderFilter_CariHesap { get; set; }
    /// <summary>
    /// LoadGridData turns this into the "giris" flag: 1 sends "true", and any other value,
    /// including 2 for sales, sends "false".
    /// </summary>
    protected int HeaderFilter_FaturaTur { get; set; }

    /// <summary>
    /// StokBazliFaturaList parametrelerini alır ve arayüzü başlatır.
    /// </summary>
    /// <param name="cid">Cari ID</param>
    /// <param name="sid">Stok ID</param>
    public void Init(int cid, int sid)
    {
        this.cid = cid;
        this.sid = sid;
        // The first load is narrowed to the given account; the user can widen it to all accounts
        // with the combo box.
        HeaderFilter_CariHesap = cid; // Bekleyen cari
        HeaderFilter_FaturaTur = 1; // Alış faturaları

        // Loads synchronously before Show, so the popup opens with its rows already in DataSource.
        LoadGridData();
        // If the popup reference has not been captured yet, the data is still loaded but nothing
        // is shown.
        pop?.Show();
    }

    /// <summary>
    /// Grid veri kaynağını backend'den yükler
    /// </summary>
    protected void LoadGridData()
    {
        // Backend'e request gönder
        RequestResultModel<List<TeklifStokBazindaFaturaListesi>> ModelResult = Api.Send<List<TeklifStokBazindaFaturaListesi>>(
            EndPoints.GetTeklifStokBazliFaturaList,
            ("cariId", HeaderFilter_CariHesap.ToString()),
            ("sid", sid.ToString()),
            ("giris", HeaderFilter_FaturaTur == 1 ? "true" : "false"),
            ("depo", "")
        );

        // On a non-OK HTTP status or a non-OK DURUM, nothing changes: no message, no re-render,
        // and DataSource keeps its old rows.
        if (ModelResult.Status == HttpStatusCode.OK)
        {
            // Response Check
            if (ModelResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.DURUM_OK))
            {
                // A null ICERIK becomes an empty list, so the grid never receives null.
                DataSource = ModelResult.Response?.ICERIK ?? new();

                // UI Durum Güncelle
                StateHasChanged();
            }
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Popup>(0);
        builder.AddComponentParameter(1, "MinWidth", "70vw");
        builder.AddComponentParameter(2, "MinHeight", "60vh");
        // The context argument is ignored. BuildBody reads DataSource and the filter fields at
        // render time, so each re-render shows their current values.
        builder.AddAttribute(3, "Body", (RenderFragment<IPopupElementInfo>)(context => BuildBody));
        // Captures the popup instance that Init later uses to show it.
        builder.AddComponentReferenceCapture(4, value => pop = (Popup)value);
        builder.CloseComponent();
    }

    private void BuildBody(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "card mb-2");

        // Filtreler
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "row mt-4 mx-2");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "col-12 d-flex flex-wrap flex-column flex-md-row fs-7 mt-4");
        // cid and -1 must differ. The collection initializer adds both keys, and Dictionary throws
        // on a duplicate key, which would happen here if Init received -1.
        AddFilterComboBox(builder, 6,
            "tooltip_satisdagitim_stokbazlifaturalist_carihesap",
            "carihesap",
            new Dictionary<int, string>
            {
                { cid, Localizer["bekleyencari"] },
                { -1, Localizer["tumcariler"] }
            },
            HeaderFilter_CariHesap,
            value => HeaderFilter_CariHesap = value,
            () => HeaderFilter_CariHesap);
        // Keys 1 and 2 match the check in LoadGridData, where only 1 counts as purchase
        // (giris=true).
        AddFilterComboBox(builder, 7,
            "tooltip_satisdagitim_stokbazlifaturalist_belgeturu",
            "belgeturu",
            new Dictionary<int, string>
            {
                { 1, Localizer["alisfaturalari"] },
                { 2, Localizer["satisfaturalari"] }
            },
            HeaderFilter_FaturaTur,
            value => HeaderFilter_FaturaTur = value,
            () => HeaderFilter_FaturaTur);
        builder.CloseElement();

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "align-items-center d-flex p-2 w-100");
        builder.OpenComponent<DxButton>(10);
        builder.AddComponentParameter(11, "Text", "Ara");
        builder.AddComponentParameter(12, "IconCssClass", "fas fa-magnifying-glass");
        // Reruns the request with whatever filter values the combo boxes have stored since the
        // last load.
        builder.AddComponentParameter(13, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => LoadGridData()));
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();

        // Fatura kayıtları
        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "border-light flex-row h-100 mx-0 p-3");
        builder.AddAttribute(16, "style", "border-start-start-radius: 0px;");

        builder.OpenElement(17, "div");
        builder.AddAttribute(18, "class", "w-100 overflow-hidden");

        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "class", "row mx-0");
        // A static header whose text is not localized, unlike the grid captions.
        builder.AddMarkupContent(21, "<div class=\"col-12\"><span class=\"bg-gray-300i bg-opacity-25 d-block fs-3 py-1 rounded-2 rounded-bottom-0 text-center w-100\">Stok Bazlı Fatura Kayıtları</span></div>");

        builder.OpenElement(22, "div");
        builder.AddAttribute(23, "class", "col-12");
        builder.OpenComponent<GridView>(24);
        // Passes the list instance that LoadGridData assigns, so a new load shows up on the next
        // render.
        builder.AddComponentParameter(25, "Data", DataSource);
        builder.AddComponentParameter(26, "TextWrapEnabled", false);
        builder.AddComponentParameter(27, "Pager", false);
        builder.AddComponentParameter(28, "style", "height: 50vh");
        // Paging is off and virtual scrolling is on, so all returned rows sit in one 50vh scroll
        // area.
        builder.AddComponentParameter(29, "VirtualScrollingEnabled", true);
        builder.AddAttribute(30, "Columns", (RenderFragment)BuildColumns);
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
    }

    private void BuildColumns(RenderTreeBuilder builder)
    {
        // Captions are localizer keys and field names are passed to the grid as they are. Columns
        // passed true are right-aligned.
        AddColumn(builder, 0, "fisadi", "fis_adi");
        AddColumn(builder, 1, "tarih", "tarih");
        AddColumn(builder, 2, "carikod", "cari_kod");
        AddColumn(builder, 3, "cariadi", "cari_adi");
        AddColumn(builder, 4, "miktar", "miktar");
        AddColumn(builder, 5, "birimfiyat", "birim_fiyat", true);
        AddColumn(builder, 6, "iskoran", "isk_oran");
        AddColumn(builder, 7, "isktutar", "isk_tutar", true);
        AddColumn(builder, 8, "kdvoran", "kdv_oran");
        AddColumn(builder, 9, "kdvtutari", "kdv_tutar", true);
        AddColumn(builder, 10, "tutar", "tutar", true);
        AddColumn(builder, 11, "stokkodu", "stok_kod");
        AddColumn(builder, 12, "stokadi", "stok_adi");
    }

    private void AddColumn(RenderTreeBuilder builder, int sequence, string captionKey, string fieldName, bool alignRight = false)
    {
        // The region gives each column its own sequence space, so every call can reuse 0–5 and the
        // outer sequence tells the columns apart.
        builder.OpenRegion(sequence);
        builder.OpenComponent<DxGridDataColumn>(0);
        builder.AddComponentParameter(1, "Caption", (string)Localizer[captionKey]);
        builder.AddComponentParameter(2, "FieldName", fieldName);
        builder.AddComponentParameter(3, "Width", "auto");
        builder.AddComponentParameter(4, "MinWidth", 90);
        // When alignRight is false, no TextAlignment parameter is set and the grid uses its
        // default alignment.
        if (alignRight)
        {
            builder.AddComponentParameter(5, "TextAlignment", GridTextAlignment.Right);
        }
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private void AddFilterComboBox(RenderTreeBuilder builder, int sequence, string tooltipKey, string labelKey,
        Dictionary<int, string> data, int value, Action<int> valueChanged, Expression<Func<int>> valueExpression)
    {
        // Same region scheme as AddColumn, so the two combo boxes can share inner sequence
        // numbers.
        builder.OpenRegion(sequence);
        builder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int>>(0);
        builder.AddComponentParameter(1, "InfoTooltip", (string)Localizer[tooltipKey]);
        builder.AddComponentParameter(2, "Label", (string)Localizer[labelKey]);
        builder.AddComponentParameter(3, "AllowSearch", false);
        // Null is not allowed, so the bound int always holds one of the dictionary keys.
        builder.AddComponentParameter(4, "AllowNull", false);
        // Each KeyValuePair shows its localized text (Value) and binds its int key (Key).
        builder.AddComponentParameter(5, "TextFieldName", "Value");
        builder.AddComponentParameter(6, "ValueFieldName", "Key");
        builder.AddComponentParameter(7, "Data", (IEnumerable<KeyValuePair<int, string>>)data);
        builder.AddComponentParameter(8, "DivCssClass", "align-items-center d-flex p-2 w-100");
        builder.AddComponentParameter(9, "CssClass", "align-items-center d-flex p-2 w-100");
        builder.AddComponentParameter(10, "Value", value);
        // The callback's receiver is this component. After the setter runs, Blazor re-renders the
        // component so the combo box shows the new value, but no data is reloaded.
        builder.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create(this, valueChanged));
        // Value, ValueChanged and ValueExpression are passed together, the same three parameters
        // that @bind-Value generates.
        builder.AddComponentParameter(12, "ValueExpression", valueExpression);
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
