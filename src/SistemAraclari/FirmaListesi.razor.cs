/*
 * Shows the firm records (FirmaModel) in a read-only, multi-select grid inside a tab page, with
 * the render tree built by hand in BuildRenderTree. The tab layout calls OnCreatingPage first. It
 * builds the column configs, the localized title and the footer buttons, then loads the data.
 * OnSinglePageAlreadyOpenOpened only reloads. LoadGridData fetches the list through ApiService,
 * swaps DataSource on success and toggles LoadingPanelVisible before re-rendering. The edit paths
 * (context menu, footer button, row double-click) open FirmaTanimlari with the chosen row's id and
 * are tied to the permission key SistemAraclari.FirmaTanimlari.Duzenle; the add button opens
 * FirmaTanimlari with this page as argument.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Localization = Microsoft.Extensions.Localization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System;
using System.Collections.Generic;
using System.Formats.Asn1;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Mail;
using System.Threading.Tasks;
using static QUAVINEXModels.Utilities.EnumsHelper;

namespace Client.Pages.SistemAraclari;

public class FirmaListesi : ComponentBase, ITabLayoutPage, IDisposable
{
    /// <summary>
    /// Backing field for FooterFragment; it stays null until OnCreatingPage assigns the footer
    /// builder.
    /// </summary>
    private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

    //-----------INJCETS-----------
    #region Injects
    [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
    [Inject] private PermissionManager permissionManager { get; set; }
    [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
    [Inject] private MessageBoxManager messageBoxManager { get; set; }
    [Inject] private AuthenticationStateProvider authProvider { get; set; }
    [Inject] private HttpClient HttpClient { get; set; }
    /// <summary>
    /// Supplies the tab layout used to open and close pages; GetTabLayout can return null, so every
    /// caller checks it before calling OpenPage or ClosePage.
    /// </summary>
    [Inject] private TabLayoutManager TabPageManager { get; set; }
    [Inject] private EnumService EnumService { get; set; }
    [Inject] private DateTimeService DateTimeService { get; set; }
    [Inject] private IJSRuntime JsRuntime { get; set; }
    [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
    [Inject] private ParametreService parametreler { get; set; }
    [Inject] private NavigationManager Navigation { get; set; }
    [Inject] private ShortcutManager ShortcutManager { get; set; }
    /// <summary>
    /// Used by LoadGridData to send the firm-list request.
    /// </summary>
    [Inject] private ApiService Api { get; set; }
    [Inject] private LoadingManager LoadingManager { get; set; }
    [Inject] private IKTTheme KTTheme { get; set; }
    #endregion

    //-----------GRID RENDER VARIABLES-----------
    #region GridRenderVariables
    private YGrid<FirmaModel> grid { get; set; }
    /// <summary>
    /// Component references below are filled by the reference captures in BuildRenderTree, so they
    /// are null until the first render completes; callers use ?. for that reason.
    /// </summary>
    private GridViewTemplate gridViewTemplate { get; set; }
    private MessageBox MessageBox { get; set; }
    private ToastProvider Toast { get; set; }
    /// <summary>
    /// Grid'in gösterdiği data source
    /// </summary>
    public List<FirmaModel> DataSource { get; set; } = new();
    /// <summary>
    /// Grid yüklenirken gösterilen loading panel'in görünürlük durumu
    /// </summary>
    private bool LoadingPanelVisible { get; set; } = true;
    #endregion

    //-----------Y_GRID CONFIGURATION-----------
    #region GridConfiguration
    /// <summary>
    /// Grid'in ekranda görünecek sütunlarının konfigürasyon listesi.
    /// Y_Grid mimarisinin merkezi yapı taşı.
    /// </summary>
    protected List<GridColumnConfig> GridColumns { get; set; } = new();

    /// <summary>
    /// Grid'in genel davranışlarını ve özelliklerini belirleyen ana konfigürasyon
    /// </summary>
    protected GridConfig GridConfig => new()
    {
        Id = "grid-firma-ara",
        Height = FromPopup ? "calc(80vh - 110px);" : "calc(100vh - 100px)",
        EnablePaging = true,
        ShowSelectionColumn = true,
        ShowRowContextMenu = true,
        SelectionMode = GridSelectionMode.Multiple,
    };
    #endregion

    //-----------PAGE PARAMETERS-----------
    #region PageParameters
    /// <summary>
    /// Sayfanın başlığı.
    /// </summary>
    public string Title { get; set; } = "Firma Listesi";
    /// <summary>
    /// Sayfanın benzersiz ID'si.
    /// </summary>
    public string Id { get; set; } = "firma_list";
    /// <summary>
    /// Sayfanın footer bölgesinde hangi tür butonların olacağını belirler.
    /// </summary>
    public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Undefined;
    /// <summary>
    /// Sayfanın üst TabPageLayout'u.
    /// </summary>
    public ITabLayoutPage Parent { get; set; }
    /// <summary>
    /// Sayfanın benzersiz ID'si UUID formatında
    /// </summary>
    public Guid GUID { get; set; }
    /// <summary>
    /// Sayfanın Single mi Multi mi olduğunu belirler. TabLayout daha önce bu sayfayı açmış aynı sayfadan açmak istersek Single ise açmaz. Multi ise yeni sayfa açmaya izin verir.
    /// </summary>
    public bool SinglePage { get => true; }
    /// <summary>
    /// Sayfayı Single olarak açıldığında Tabpagelayout'unun otomatik olarak sayfanın footer bölgesine butonlar getirmesini engellemek için
    /// </summary>
    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
    /// <summary>
    /// sayfaya dışarıdan parametre yollamak için kullanılır.
    /// </summary>
    public Dictionary<string, object> PageParameters { get; set; }
    /// <summary>
    /// TabPageFooter'ın Fragment'ıini Getir.
    /// </summary>
    public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
    /// <summary>
    /// Sayfanın Popup içinde açılıp açılmadığını belirler.
    /// </summary>
    public bool FromPopup { get; set; }
    #endregion

    //-----------RENDER-----------
    #region Render
    /// <summary>
    /// Sayfanın içeriğini oluşturur.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are literal constants so the renderer can match frames between renders;
        // each must stay unique and must not be computed at runtime.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2");
        builder.OpenComponent<LoadingPanelComponent>(2);
        builder.AddComponentParameter(3, "Text", Localizer["yukleniyor"].Value);
        builder.AddComponentParameter(4, "ApplyBackgroundShading", true);
        builder.AddComponentParameter(5, "ZIndex", (int?)10);
        // Visible takes the current flag on each render; the VisibleChanged callback below writes
        // changes from the panel back, so the next render does not undo them.
        builder.AddComponentParameter(6, "Visible", LoadingPanelVisible);
        builder.AddComponentParameter(7, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) =>
        {
            LoadingPanelVisible = value;
        }));
        // The grid is rendered as the panel's child content, so the loading panel overlays the
        // grid area.
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(childBuilder =>
        {
            childBuilder.OpenComponent<GridViewTemplate>(9);
            // On the first render grid is still null because its reference is captured further
            // down, so GridViewTemplate receives null until a later render passes the captured
            // GridRef.
            childBuilder.AddComponentParameter(10, "grid", grid?.GridRef);
            childBuilder.AddComponentParameter(11, "pageId", Id);
            childBuilder.AddComponentParameter(12, "gridId", "FirmaModel");
            childBuilder.AddAttribute(13, "GridBody", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenComponent<YGrid<FirmaModel>>(14);
                // GridConfig is an expression-bodied property, so each render passes a fresh
                // config whose Height reflects the current FromPopup value.
                gridBuilder.AddComponentParameter(15, "Config", GridConfig);
                gridBuilder.AddComponentParameter(16, "Columns", GridColumns);
                gridBuilder.AddComponentParameter(17, "IsReadOnly", true);
                // LoadGridData assigns a new list instead of editing this one, so the grid
                // receives a different DataSource instance after each successful load.
                gridBuilder.AddComponentParameter(18, "DataSource", DataSource);
                gridBuilder.AddComponentParameter(19, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
                // Each right-click rebuilds the context menu items for the clicked row through
                // GridHelper.AddCustomItem.
                gridBuilder.AddComponentParameter(20, "OnRowContextMenu", EventCallback.Factory.Create<RowContextMenuArgs>(this, (RowContextMenuArgs e) =>
                {
                    // The right-clicked row is selected first so the edit item and the
                    // selection-count check below act on that row.
                    grid?.SelectRow(e.VisibleIndex, true);
                    // The refresh item reloads the same way as the footer refresh button.
                    GridHelper.AddCustomItem(e, Localizer["yenile"], () => LoadGridData(), "fas fa-arrows-rotate", true, false, "", null);
                    // The argument after the icon is grid?.SelectedDataItems.Count <= 1, which is
                    // true for 0 or 1 selected rows and false for 2 or more, or when grid is null
                    // (a lifted comparison against null yields false).
                    GridHelper.AddCustomItem(e, Localizer["duzenle"], async () =>
                    {
                        var model = grid?.GetDataItem(e.VisibleIndex) as FirmaModel;
                        if (model != null)
                        {
                            var tabLayout = TabPageManager.GetTabLayout();
                            // The id travels as a ("id", value) tuple, which FirmaTanimlari
                            // presumably reads to load that firm for editing.
                            if (tabLayout != null) await tabLayout.OpenPage<FirmaTanimlari>(("id", model?.id ?? 0));
                        }
                    }, "fas fa-edit", grid?.SelectedDataItems.Count <= 1, false, "SistemAraclari.FirmaTanimlari.Duzenle", permissionManager);
                }));
                // Captures the grid instance so the handlers and GridViewTemplate can reach
                // selection and row data.
                gridBuilder.AddComponentReferenceCapture(21, value => grid = (YGrid<FirmaModel>)value);
                gridBuilder.CloseComponent();
            }));
            childBuilder.AddComponentReferenceCapture(22, value => gridViewTemplate = (GridViewTemplate)value);
            childBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(23, "\r\n\r\n");
        // MessageBox and Toast are hosted here so ClickedDeleteButton and LoadGridData can show
        // dialogs and error toasts through the captured references.
        builder.OpenComponent<MessageBox>(24);
        builder.AddComponentReferenceCapture(25, value => MessageBox = (MessageBox)value);
        builder.CloseComponent();
        builder.AddMarkupContent(26, "\r\n");
        builder.OpenComponent<ToastProvider>(27);
        builder.AddComponentReferenceCapture(28, value => Toast = (ToastProvider)value);
        builder.CloseComponent();
    }
    #endregion

    //-----------PAGE EVENTS-----------
    #region PageEvents
    /// <summary>
    /// Sayfa ilk oluşturulurken çalışır.
    /// </summary>
    public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
    {
        // Columns are built here rather than in a property initializer because Localizer is
        // injected only after construction.
        InitializeColumnConfigs();
        Title = Localizer["firmalistesi"];

        // The footer fragment ignores its context argument; the tab layout renders it in the
        // page's footer area.
        _footerFragment = (context) => builder =>
        {
            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "d-flex align-items-center mt-2 py-2 mb-6");
            builder.OpenComponent<QuavinexTooltipButton>(31);
            builder.AddComponentParameter(32, "TooltipText", Localizer["ekle"].Value);
            builder.AddComponentParameter(33, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            builder.AddComponentParameter(34, "IconCssClass", "fas fa-plus fs-4");
            builder.AddComponentParameter(35, "Permission", "SistemAraclari.FirmaTanimlari.Ekle");
            builder.AddComponentParameter(36, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
            {
                var tabLayout = TabPageManager.GetTabLayout();
                // Add passes this page to OpenPage instead of an id tuple.
                if (tabLayout != null) await tabLayout.OpenPage<FirmaTanimlari>(this);
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(37, "\r\n                ");
            builder.OpenComponent<QuavinexTooltipButton>(38);
            builder.AddComponentParameter(39, "TooltipText", Localizer["duzenle"].Value);
            builder.AddComponentParameter(40, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            builder.AddComponentParameter(41, "IconCssClass", "fas fa-edit fs-4");
            builder.AddComponentParameter(42, "Permission", "SistemAraclari.FirmaTanimlari.Duzenle");
            builder.AddComponentParameter(43, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
            {
                // The footer edit acts on the single SelectedDataItem and does nothing when no row
                // is selected; a non-FirmaModel item would fall back to id 0.
                if (grid?.SelectedDataItem != null)
                {
                    var tabLayout = TabPageManager.GetTabLayout();
                    if (tabLayout != null) await tabLayout.OpenPage<FirmaTanimlari>(("id", (grid?.SelectedDataItem as FirmaModel)?.id ?? 0));
                }
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(44, "\r\n                ");
            builder.OpenComponent<QuavinexTooltipButton>(45);
            builder.AddComponentParameter(46, "TooltipText", Localizer["yenile"].Value);
            builder.AddComponentParameter(47, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            builder.AddComponentParameter(48, "IconCssClass", "fas fa-repeat fs-4");
            // Refresh binds LoadGridData directly as a parameterless handler; the event callback
            // re-renders this component after it returns.
            builder.AddComponentParameter(49, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, this.LoadGridData));
            builder.CloseComponent();
            builder.AddMarkupContent(50, "\r\n                ");
            builder.OpenComponent<QuavinexTooltipButton>(51);
            builder.AddComponentParameter(52, "TooltipText", Localizer["kapat"].Value);
            builder.AddComponentParameter(53, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            builder.AddComponentParameter(54, "IconCssClass", "fas fa-times fs-4");
            builder.AddComponentParameter(55, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
            {
                var tabLayout = TabPageManager.GetTabLayout();
                // Closes this page through the tab layout, passing true as ClosePage's second
                // argument.
                if (tabLayout != null) await tabLayout.ClosePage(this, true);
            }));
            builder.CloseComponent();
            builder.CloseElement();
        };

        // Data is loaded last, after columns and footer exist, so the first grid render has both
        // columns and rows.
        LoadGridData();
    }

    /// <summary>
    /// Sayfa açık olup SinglePage true ise tekrardan açılmaya çalışılırken çalışır.
    /// </summary>
    public async Task OnSinglePageAlreadyOpenOpened(TabLayoutCreatingPageEventArgs e)
    {
        // A Single page is not re-created when reopened, so this reload is the only refresh that
        // reopening triggers.
        LoadGridData();
    }

    /// <summary>
    /// Sayfa dispose edilirken çalışır.
    /// </summary>
    public void Dispose()
    {
    }

    /// <summary>
    /// Grid'in sahip olduğu veriyi günceller.
    /// </summary>
    protected virtual void LoadGridData()
    {
        LoadingPanelVisible = true;
        // Api.Send returns a result synchronously, so the load finishes before this method
        // returns; the request carries a null body.
        RequestResultModel<List<FirmaModel>> model = Api.Send<List<FirmaModel>>(EndPoints.FirmaList, null);
        // The rows are replaced only when the status is OK and DURUM matches the success
        // message. Otherwise DataSource keeps its previous rows, the loading panel is hidden and
        // the error is shown.
        if (model.Status == HttpStatusCode.OK)
        {
            // Success means the response's DURUM text equals the message EnumsHelper maps to
            // NUMARATOR.Success. An OK status with a different DURUM falls through to the error
            // path.
            if (model.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(NUMARATOR.Success))
            {
                // A null ICERIK becomes an empty list, so the grid never receives null rows.
                DataSource = model.Response.ICERIK ?? new List<FirmaModel>();
                LoadingPanelVisible = false;
                StateHasChanged();
                return;
            }
        }
        LoadingPanelVisible = false;
        // The server's MESAJ is shown when a response exists; otherwise the localized generic
        // error is used. The toast is skipped if Toast has not been captured yet.
        Toast?.ShowError(model.Response?.MESAJ ?? Localizer["birhataolustu"]);
        StateHasChanged();
    }

    /// <summary>
    /// Grid'de bir satıra çift tıklandığında çalışır.
    /// </summary>
    /// <param name="e">Çift tıklanan satır bilgileri</param>
    protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
    {
        // The row event carries no permission check of its own, unlike the context menu and footer
        // items, so it is checked here; without the permission a double-click does nothing.
        if (!permissionManager.HasPermission("SistemAraclari.FirmaTanimlari.Duzenle"))
            return;

        var model = grid?.GetDataItem(e.VisibleIndex) as FirmaModel;
        if (model != null)
        {
            var tabLayout = TabPageManager.GetTabLayout();
            if (tabLayout != null) await tabLayout.OpenPage<FirmaTanimlari>(("id", model?.id ?? 0));
        }
    }

    /// <summary>
    /// Silme butonuna tıklanınca çalışır.
    /// </summary>
    protected virtual async Task ClickedDeleteButton()
    {
        var res = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");
        // Any answer other than Yes leaves the grid untouched; after Yes the grid is reloaded.
        if (res == DialogResult.Yes)
        {
            var model = grid?.SelectedDataItem as FirmaModel;
            LoadGridData();
        }
    }
    #endregion

    //-----------COLUMN INITIALIZATION-----------
    #region ColumnInitialization
    /// <summary>
    /// Grid sütun konfigürasyonlarını Builder Pattern ile oluşturur.
    /// </summary>
    protected void InitializeColumnConfigs()
    {
        // Columns get consecutive indexes from the counter, so the order is id (0), kod (1), adi
        // (2).
        var builder = new GridColumnsBuilder();
        int index = 0;
        // The id column has a fixed width of 50. The code and name columns are auto-sized with
        // minimum widths of 120 and 250.
        builder.AddReadOnlyColumn(Localizer["firmaid"], "id", index++).Width(50);
        builder.AddReadOnlyColumn(Localizer["firmakodu"], "kod", index++).Width("auto").MinWidth(120);
        builder.AddReadOnlyColumn(Localizer["firmaadi"], "adi", index++).Width("auto").MinWidth(250);
        // Build replaces GridColumns entirely, so calling this again does not duplicate columns.
        GridColumns = builder.Build();
    }
    #endregion
}
