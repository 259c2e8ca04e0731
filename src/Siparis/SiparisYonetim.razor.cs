/*
 * Shows the order lines waiting for production in a DevExpress grid, with a toolbar above it. The
 * whole layout is built by hand in BuildRenderTree instead of Razor markup. After the first
 * render, Listele fetches the list through ApiService, replaces DataSource and triggers a
 * re-render; if the fetch fails, it shows an error box instead. The toolbar helpers each wrap
 * their output in a region, so their inner sequence numbers can restart at 0. The grid columns are
 * expanded from the static GridColumns table by BuildColumns.
 */
using System.Linq.Expressions;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.Attributes;
using Client.Components.General;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

namespace Client.Pages.Siparis;


[Authorize]
[TabPage("Sipariş Yönetimi", "/siparis/yonetim")]
[Route("/siparis/yonetim")]
public class SiparisYonetim : ComponentBase
{
    /// <summary>
    /// Bound two-way to the "Yarı Mamulleri Sor" switch through AddCheckBox; it starts switched on.
    /// </summary>
    public bool YariMamulSor { get; set; } = true;
    /// <summary>
    /// Bound two-way to the "Üretimleri Birleştir" switch; it starts switched off.
    /// </summary>
    public bool UretimleriBirlestir { get; set; } = false;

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
    [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

    /// <summary>
    /// Filled by the reference capture in BuildRenderTree, so it stays null until the grid has
    /// rendered once.
    /// </summary>
    GridView grid;

    /// <summary>
    /// Replaced as a whole by Listele and handed to the grid as its Data parameter on every render.
    /// </summary>
    public List<SiparisListResultModel> DataSource { get; set; } = new List<SiparisListResultModel>();

    private const string ToolbarButtonCss = "btn btn-active-primary d-flex flex-column py-3 mx-1";
    private const string ToolbarButtonStyle = "min-width: 4.5rem;padding: 10px !important;";
    private const string DefaultColumnWidth = "160px";

    /// <summary>
    /// Each tuple becomes one DxGridDataColumn in BuildColumns, in this order. Name is passed only
    /// when it is non-null, and only the "Belge No" row has one. Widths are 160px except the two
    /// recipe columns. The first FieldName is a literal string, so renaming the model property will
    /// not update it.
    /// </summary>
    private static readonly (string Caption, string FieldName, string Name, string Width)[] GridColumns =
    {
        ("Sipariş Tarihi", "tarih", null, DefaultColumnWidth),
        ("Teslim Tarihi", nameof(SiparisListResultModel.teslim_tarihi), null, DefaultColumnWidth),
        ("Sipariş No", nameof(SiparisListResultModel.siparis_no), null, DefaultColumnWidth),
        ("Cari Kodu", nameof(SiparisListResultModel.cari_kod), null, DefaultColumnWidth),
        ("Cari Hesap", nameof(SiparisListResultModel.cari_adi), null, DefaultColumnWidth),
        ("Belge No", nameof(SiparisListResultModel.belge_no), "sayac", DefaultColumnWidth),
        ("Reçete Kodu", nameof(SiparisListResultModel.recete_kod), null, "150px"),
        ("Reçete Açıklama", nameof(SiparisListResultModel.recete_aciklama), null, "190px"),
        ("Mamul Kodu", nameof(SiparisListResultModel.mamul_kod), null, DefaultColumnWidth),
        ("Ambar Toplamı", nameof(SiparisListResultModel.ambar_toplami), null, DefaultColumnWidth),
        ("Sipariş Miktarı", nameof(SiparisListResultModel.siparis_miktari), null, DefaultColumnWidth),
        ("Sipariş Birimi", nameof(SiparisListResultModel.siparis_birimi), null, DefaultColumnWidth),
        ("Çevrim Katsayıları", nameof(SiparisListResultModel.cevrim_katsayilari), null, DefaultColumnWidth),
        ("Üretilen Miktar", nameof(SiparisListResultModel.uretilen_miktar), null, DefaultColumnWidth),
        ("Üretilecek Miktar", nameof(SiparisListResultModel.uretilecek_miktar), null, DefaultColumnWidth),
        ("Stoğa Üretilen Miktar", nameof(SiparisListResultModel.stoga_uretilen_miktar), null, DefaultColumnWidth),
        ("Mamul Açıklama", nameof(SiparisListResultModel.mamul_aciklama), null, DefaultColumnWidth),
        ("Birim", nameof(SiparisListResultModel.birim), null, DefaultColumnWidth),
        ("Müşteri Sipariş No", nameof(SiparisListResultModel.musteri_siparis_no), null, DefaultColumnWidth),
        ("Sipariş Özel Kodu", nameof(SiparisListResultModel.siparis_ozel_kodu), null, DefaultColumnWidth),
        ("Mamul Grup Kodu", nameof(SiparisListResultModel.mamul_grup_kodu), null, DefaultColumnWidth),
    };

    /// <summary>
    /// Loads only on the first render, so the first paint shows an empty grid. The StateHasChanged
    /// inside Listele causes a later render where firstRender is false, so the load is not
    /// repeated.
    /// </summary>
    protected override void OnAfterRender(bool firstRender)
    {
        if (firstRender)
            Listele();
    }

    /// <summary>
    /// The order lines waiting for production (siparis/list), one row a line with its recipe and
    /// the quantities produced for it.
    /// </summary>
    private void Listele()
    {
        // The call returns its result directly, without an await, so the list is ready before the
        // next line runs.
        var response = Api.Send<List<SiparisListResultModel>>(EndPoints.SiparisGetList);
        // Success means DURUM equals the message text of NUMARATOR.Basarili. A missing Response
        // also falls through to the error branch.
        if (response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
        {
            // A null ICERIK becomes an empty list, so the grid never receives null.
            DataSource = response.Response.ICERIK ?? new();
            // This is needed when Listele is called from OnAfterRender, which does not re-render
            // on its own.
            StateHasChanged();
        }
        else
        {
            // Prefers the server's MESAJ and falls back to the localized message when it is
            // absent.
            messageBoxManager?.ShowError(response.Response?.MESAJ ?? Localizer["verilergetirilemedi lutfensonradantekrardeneyiniz"]);
        }
    }

    /// <summary>
    /// The sequence numbers are fixed literals per call site so the renderer can diff frames
    /// between renders. Renumbering them changes how the tree is matched.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex mx-3 align-items-center flex-wrap");
        builder.AddAttribute(2, "style", "min-height: 100px;");

        // "Yenile" and "Bul" both reload the whole list through Listele.
        AddToolbarButton(builder, 3, "fa-rotate", "Yenile", Listele);
        AddToolbarButton(builder, 4, "fa-magnifying-glass", "Bul", Listele);
        AddSeparator(builder, 5);

        // The create action is a plain link to the production order record page with id=0, not a
        // DxButton. It reuses AddButtonContent for its icon and label.
        builder.OpenElement(6, "a");
        builder.AddAttribute(7, "class", "btn btn-active-success d-flex flex-column py-3 mx-1");
        builder.AddAttribute(8, "style", ToolbarButtonStyle);
        builder.AddAttribute(9, "href", "/uretimemri/kayit?id=0");
        AddButtonContent(builder, 10, "fa-folder-plus", "Üretim Emirleri Oluştur");
        builder.CloseElement();

        // No click handler is passed here, so these buttons render without a Click parameter.
        AddToolbarButton(builder, 11, "fa-print", "Liste Yazdır");
        AddToolbarButton(builder, 12, "fa-clipboard-list", "İhtiyaç Listesi");
        AddSeparator(builder, 13);
        AddToolbarButton(builder, 14, "fa-clipboard-list", "Raporlar");
        AddSeparator(builder, 15);

        // Passes the current value, a setter and an expression for the same property, which
        // together give two-way binding.
        AddCheckBox(builder, 16, YariMamulSor, value => YariMamulSor = value, () => YariMamulSor, "Yarı Mamulleri Sor");
        AddCheckBox(builder, 17, UretimleriBirlestir, value => UretimleriBirlestir = value, () => UretimleriBirlestir, "Üretimleri Birleştir");
        builder.CloseElement();

        builder.OpenElement(18, "div");
        builder.AddAttribute(19, "class", "mt-3");
        builder.AddAttribute(20, "style", "min-height: 40rem; max-height: 50rem;");
        builder.OpenComponent<GridView>(21);
        // Cast to object so the parameter is added with an object value.
        builder.AddComponentParameter(22, "Data", (object)DataSource);
        builder.AddComponentParameter(23, "VirtualScrollingEnabled", true);
        builder.AddComponentParameter(24, "CustomCellColumns", true);
        builder.AddComponentParameter(25, "AllowSelectRowByClick", true);
        builder.AddComponentParameter(26, "ColumnResizeMode", GridColumnResizeMode.ColumnsContainer);
        builder.AddComponentParameter(27, "style", "height: 100%;");
        // The column fragment goes in as an attribute; BuildColumns writes every column into it
        // when the grid renders it.
        builder.AddAttribute(28, "Columns", (RenderFragment)BuildColumns);
        // Stores the rendered GridView instance in grid after each render.
        builder.AddComponentReferenceCapture(29, value => grid = (GridView)value);
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Reuses sequences 0–4 on every loop pass. Sequence 3 is skipped for columns without a Name.
    /// </summary>
    private static void BuildColumns(RenderTreeBuilder builder)
    {
        foreach (var column in GridColumns)
        {
            builder.OpenComponent<DxGridDataColumn>(0);
            builder.AddComponentParameter(1, "Caption", column.Caption);
            builder.AddComponentParameter(2, "FieldName", column.FieldName);
            if (column.Name != null)
                builder.AddComponentParameter(3, "Name", column.Name);
            builder.AddComponentParameter(4, "Width", column.Width);
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// The region gives the button its own sequence scope under the caller's number. When click is
    /// null, no Click callback is added.
    /// </summary>
    private void AddToolbarButton(RenderTreeBuilder builder, int sequence, string icon, string text, Action click = null)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<DxButton>(0);
        builder.AddComponentParameter(1, "CssClass", ToolbarButtonCss);
        builder.AddComponentParameter(2, "style", ToolbarButtonStyle);
        // The grid passes a context fragment that is ignored; the content always renders the icon
        // and the label.
        builder.AddAttribute(3, "ChildContent",
            (RenderFragment<RenderFragment>)(context => content => AddButtonContent(content, 0, icon, text)));
        // Created with this as receiver, so the page re-renders after the handler runs.
        if (click != null)
            builder.AddComponentParameter(4, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, click));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Emits two spans: a Font Awesome icon built from the icon class, then the label text. They
    /// stack vertically under the parent's flex-column class.
    /// </summary>
    private static void AddButtonContent(RenderTreeBuilder builder, int sequence, string icon, string text)
    {
        builder.OpenRegion(sequence);
        builder.AddMarkupContent(0, $"<span class=\"dxbl-image fas {icon} fs-2tx mb-2\" aria-hidden=\"true\"></span>");
        builder.AddMarkupContent(1, $"<span class=\"m-0 fs-7\">{text}</span>");
        builder.CloseRegion();
    }

    private static void AddSeparator(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<VerticalSeparator>(0);
        builder.AddComponentParameter(1, "CssClass", "h-100");
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Wraps one DevExpress switch in a region under the caller's sequence.
    /// </summary>
    private void AddCheckBox(RenderTreeBuilder builder, int sequence, bool value, Action<bool> setValue,
        Expression<Func<bool>> valueExpression, string text)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<DxCheckBox<bool>>(0);
        // Cast to SizeMode? so the value's type matches a nullable parameter.
        builder.AddComponentParameter(1, "SizeMode", (SizeMode?)SizeMode.Large);
        builder.AddComponentParameter(2, "CssClass", "mx-1");
        builder.AddComponentParameter(3, "CheckType", CheckType.Switch);
        builder.AddComponentParameter(4, "Checked", value);
        // The setter runs through an EventCallback bound to this page, so the page re-renders
        // after the flag changes.
        builder.AddComponentParameter(5, "CheckedChanged", EventCallback.Factory.Create<bool>(this, setValue));
        builder.AddComponentParameter(6, "CheckedExpression", valueExpression);
        // The label text is added as raw markup inside the switch.
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(0, text)));
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
