/*
 * Lists documents of type EBELGETUR.EIRSALIYE that the API returns for the current filters, and
 * lets the user preview them or send the selected ones. OnInitializedAsync builds the column list
 * and the footer, and OnCreatingPage loads the firm's series settings in the background. Those
 * settings fill EfirmaSeri, SeriList and EfirmaSeriSelect, which decide whether the series combo
 * is shown and whether each request carries seriKodu or seriNumarasi. LoadGridData posts the
 * GridViewTemplate filters and replaces EIrsaliyeGonderDataSource. The context menu, double click
 * and popup buttons lead to EfaturaGoruntule, which requests a preview and opens an
 * EFaturaGoruntule tab, or to EfaturaIslem, which sends rows one by one and retries after an
 * address is picked in PostaKutusu. Both fall back to lastFocusedItem when the grid has no
 * selected item.
 */
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Utilities;
using Client.Components.FilterComponent;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.EDevlet.Components;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.Extensions.Localization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using System.Data;
using System.Net;
using YGrid = Client.Components.Grid.YGrid<QUAVINEXModels.Models.Api.EIrsaliyeGonderResultModel>;
namespace Client.Pages.EDevlet.EIrsaliye;

public partial class EIrsaliyeGonder : ComponentBase, IDisposable, ITabLayoutPage
{
    #region Properties
    /// <summary>
    /// Used only by PrintInvoice to call the JavaScript print function.
    /// </summary>
    [Inject] private IJSRuntime JS { get; set; } = null!;
    [Inject] IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; } = null!;
    [Inject] PermissionManager permissionManager { get; set; } = null!;
    [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = null!;
    [Inject] MessageBoxManager messageBoxManager { get; set; } = null!;
    [Inject] AuthenticationStateProvider authProvider { get; set; } = null!;
    [Inject] HttpClient HttpClient { get; set; } = null!;
    [Inject] TabLayoutManager  TabPageManager { get; set; } = null!;
    [Inject] EnumService EnumService { get; set; } = null!;
    [Inject] DateTimeService DateTimeService { get; set; } = null!;
    [Inject] IJSRuntime JsRuntime { get; set; } = null!;
    [Inject] AuthStateMonitorService AuthMonitor { get; set; } = null!;
    [Inject] ParametreService parametreler { get; set; } = null!;
    [Inject] NavigationManager Navigation { get; set; } = null!;
    [Inject] ShortcutManager ShortcutManager { get; set; } = null!;
    [Inject] ApiService Api { get; set; } = null!;
    [Inject] LoadingManager LoadingManager { get; set; } = null!;
    [Inject] Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; } = null!;

    /// <summary>
    /// Replaced by the localized title in OnInitializedAsync.
    /// </summary>
    public string Title { get; set; } = "E-Irsaliye Gönder";
    /// <summary>
    /// Also passed as pageId to GridViewTemplate, together with the gridId in BuildRenderTree.
    /// </summary>
    public string Id { get; set; } = "edevlet_eirsaliye_eirsaliyegonder";
    /// <summary>
    /// Custom footer: the buttons come from FooterFragment, which OnInitializedAsync assigns.
    /// </summary>
    public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;
    /// <summary>
    /// Filled by the reference capture in BuildRenderTree, so it is null before the first render;
    /// every user of it checks for null.
    /// </summary>
    protected YGrid? grid { get; set; }
    protected GridViewTemplate? gridView { get; set; }

    /// <summary>
    /// Starts true so the loading panel blocks the grid until LoadGridData finishes and sets it to
    /// false.
    /// </summary>
    protected bool LoadingPanelVisible { get; set; } = true;
    /// <summary>
    /// Replaced as a whole by LoadGridData on a successful response. EfaturaIslem also scans it for
    /// rows dated earlier than the selection.
    /// </summary>
    protected List<EIrsaliyeGonderResultModel> EIrsaliyeGonderDataSource = new();

    /// <summary>
    /// Bound two-way to the Popup's Visible; GoruntulemeGonder and the popup's close button set it
    /// to false.
    /// </summary>
    private bool FaturaGoruntulePopup { get; set; } = false;
    /// <summary>
    /// Rendered as the srcdoc of the popup iframe; EfaturaGoruntule writes the wrapped preview
    /// markup here.
    /// </summary>
    private string FaturaGoruntuleMarkupString { get; set; } = "";
    /// <summary>
    /// Set to true by OnCreatingPage only when the firm record has a_eserikon == 1. When true, the
    /// series combo is rendered and requests carry seriKodu instead of the row's irsno.
    /// </summary>
    private bool EfirmaSeri { get; set; } = false;
    /// <summary>
    /// Text of the series combo, which holds an a_seri value rather than an a_id. OnCreatingPage
    /// prefills it with the first series that passes the year filter, and it is sent as seriKodu.
    /// </summary>
    private string EfirmaSeriSelect { get; set; } = string.Empty;
    /// <summary>
    /// Fallback row for the preview and single-send paths when grid.SelectedDataItem is null. It
    /// starts as an empty model and only OnFocusedRowChanged replaces it.
    /// </summary>
    protected EIrsaliyeGonderResultModel lastFocusedItem = new();
    /// <summary>
    /// Reset to false before each preview and set to true when the previewed row has an empty
    /// a_kid.
    /// </summary>
    private bool GonderButton { get; set; } = false;
    #endregion

    private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;
    /// <summary>
    /// This and the next two references are captured in BuildRenderTree and stay null until the
    /// component renders.
    /// </summary>
    protected Client.Components.General.MessageBox? MessageBox;
    protected Client.Components.General.ToastProvider? Toast;
    protected PostaKutusu? PostaKutusu;

    public ITabLayoutPage? Parent { get; set; }
    public Guid GUID { get; set; }
    public bool SinglePage => true;
    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
    public Dictionary<string, object>? PageParameters { get; set; }
    public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment
    {
        get => _footerFragment;
        set => _footerFragment = value;
    }
    public bool FromPopup { get; set; }

    public void Dispose()
    {
    }

    /// <summary>
    /// Hand-written render tree: a loading panel that wraps the GridViewTemplate (filters, header,
    /// grid body), then the toast, the preview popup, PostaKutusu and the message box. Each call
    /// site keeps its own fixed sequence number, which Blazor uses to match elements between
    /// renders. A new call needs an unused constant, never a computed value.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2");
        builder.OpenComponent<LoadingPanelComponent>(2);
        builder.AddAttribute(3, "IsContentBlocked", true);
        builder.AddAttribute(4, "ApplyBackgroundShading", true);
        builder.AddAttribute(5, "IndicatorAreaVisible", false);
        builder.AddAttribute(6, "Text", Localizer["yukleniyor"].Value);
        builder.AddAttribute(7, "ZIndex", (int?)10);
        // Visible is bound two-way, so the panel can hide itself and LoadGridData can show it
        // again.
        builder.AddAttribute(8, "Visible", LoadingPanelVisible);
        builder.AddAttribute(9, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { LoadingPanelVisible = value; }));
        builder.AddAttribute(10, "ChildContent", (RenderFragment)(childBuilder =>
        {
            childBuilder.OpenComponent<GridViewTemplate>(11);
            // grid is still null on the first render. The re-render requested in
            // OnAfterRenderAsync is what hands the captured GridRef to GridViewTemplate.
            childBuilder.AddAttribute(12, "grid", grid?.GridRef);
            childBuilder.AddAttribute(13, "pageId", Id);
            childBuilder.AddAttribute(14, "gridId", "EFaturaGonderResultModel");
            // Applying the filters reloads the grid through LoadGridData, the same method used by
            // the refresh buttons.
            childBuilder.AddAttribute(15, "FilterApply", EventCallback.Factory.Create(this, LoadGridData));
            childBuilder.AddAttribute(16, "Filters", (RenderFragment)(filterBuilder =>
            {
                filterBuilder.OpenComponent<DateFilterComponent>(17);
                filterBuilder.AddAttribute(18, "Caption", Localizer["tarih"].Value);
                filterBuilder.AddAttribute(19, "Name", "tarih");
                filterBuilder.CloseComponent();

                // Single-select filter named "fattur" with keys 1 and 0, preset to key 0. Its
                // value only reaches the server inside the JSON from gridView.GetFilters.
                filterBuilder.OpenComponent<CustomFilterComponent<KeyValuePair<int, string>>>(20);
                filterBuilder.AddAttribute(21, "MultipleSelect", false);
                filterBuilder.AddAttribute(22, "Items", new Dictionary<int, string>
                {
                    { 1, Localizer["gonderilenlerigosterme"] },
                    { 0, Localizer["tumunugoster"] }
                }.ToList());
                filterBuilder.AddAttribute(23, "DefaultValue", new KeyValuePair<int, string>(0, Localizer["tumunugoster"]));
                filterBuilder.AddAttribute(24, "TextFieldName", "Value");
                filterBuilder.AddAttribute(25, "ValueFieldName", "Key");
                filterBuilder.AddAttribute(26, "Caption", Localizer["faturaturu"].Value);
                filterBuilder.AddAttribute(27, "Name", "fattur");
                filterBuilder.CloseComponent();

                // Single-select filter named "irsailyetur" with keys 1 and 2, preset to key 1; the
                // Name is used exactly as written.
                filterBuilder.OpenComponent<CustomFilterComponent<KeyValuePair<int, string>>>(28);
                filterBuilder.AddAttribute(29, "MultipleSelect", false);
                filterBuilder.AddAttribute(30, "Items", new Dictionary<int, string>
                {
                    { 1, Localizer["irsaliye"] },
                    { 2, Localizer["sevkirsaliyesidepotransfer"] }
                }.ToList());
                filterBuilder.AddAttribute(31, "DefaultValue", new KeyValuePair<int, string>(1, Localizer["irsaliye"]));
                filterBuilder.AddAttribute(32, "TextFieldName", "Value");
                filterBuilder.AddAttribute(33, "ValueFieldName", "Key");
                filterBuilder.AddAttribute(34, "Caption", Localizer["irsaliyeturu"].Value);
                filterBuilder.AddAttribute(35, "Name", "irsailyetur");
                filterBuilder.CloseComponent();
            }));
            childBuilder.AddAttribute(36, "GridHeader", (RenderFragment)(headerBuilder =>
            {
                headerBuilder.OpenElement(37, "div");
                headerBuilder.AddAttribute(38, "class", "d-flex flex-row");
                // Re-evaluated on every render, so the combo appears once OnCreatingPage has set
                // EfirmaSeri and asked for a re-render.
                if (EfirmaSeri)
                {
                    headerBuilder.OpenElement(39, "div");
                    headerBuilder.AddAttribute(40, "class", "d-flex flex-column justify-content-center");
                    headerBuilder.OpenElement(41, "div");
                    headerBuilder.AddAttribute(42, "class", "align-items-center d-flex flex-nowrap");
                    headerBuilder.OpenElement(43, "label");
                    headerBuilder.AddAttribute(44, "class", "fw-bold col-5 col-md-4 text-sm-start");
                    headerBuilder.AddContent(45, Localizer["seri"].Value);
                    headerBuilder.CloseElement();
                    headerBuilder.OpenComponent<DxComboBox<EfirmaSeriModel, string>>(46);
                    // Binding goes through Text and not the value, so picking an entry stores its
                    // a_seri text in EfirmaSeriSelect; a_id only serves as the value field.
                    headerBuilder.AddAttribute(47, "Data", (IEnumerable<EfirmaSeriModel>)SeriList);
                    headerBuilder.AddAttribute(48, "TextFieldName", "a_seri");
                    headerBuilder.AddAttribute(49, "ValueFieldName", "a_id");
                    headerBuilder.AddAttribute(50, "CssClass", "form-control p-0 d-flex");
                    headerBuilder.AddAttribute(51, "DropDownCssClass", "fs-larger overflow-hidden");
                    headerBuilder.AddAttribute(52, "InputCssClass", "w-80");
                    headerBuilder.AddAttribute(53, "Text", EfirmaSeriSelect);
                    headerBuilder.AddAttribute(54, "TextChanged", EventCallback.Factory.Create<string>(this, (string value) => { EfirmaSeriSelect = value; }));
                    headerBuilder.AddAttribute(55, "TextExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => EfirmaSeriSelect));
                    headerBuilder.CloseComponent();
                    headerBuilder.CloseElement();
                    headerBuilder.CloseElement();
                }
                headerBuilder.CloseElement();
            }));
            childBuilder.AddAttribute(56, "GridBody", (RenderFragment)(bodyBuilder =>
            {
                bodyBuilder.OpenComponent<YGrid>(57);
                bodyBuilder.AddAttribute(58, "Config", GridConfig);
                bodyBuilder.AddAttribute(59, "Columns", GridColumns);
                bodyBuilder.AddAttribute(60, "IsReadOnly", true);
                // A double click does not use the clicked row directly; the preview takes the
                // selected item, or lastFocusedItem when none is selected.
                bodyBuilder.AddAttribute(61, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
                bodyBuilder.AddAttribute(62, "CustomizeElement", (Action<GridCustomizeElementEventArgs>)Grid_CustomizeElement);
                bodyBuilder.AddAttribute(63, "DataSource", EIrsaliyeGonderDataSource);
                // Context menu: the refresh item is always added. The send and view items carry
                // permission keys that are passed to permissionManager, and view is enabled only
                // while at most one row is selected.
                bodyBuilder.AddAttribute(64, "OnRowContextMenu", EventCallback.Factory.Create<RowContextMenuArgs>(this, (RowContextMenuArgs args) =>
                {
                    // Selects the right-clicked row before the items are built, so the count check
                    // for "goruntule" and a later send include that row.
                    grid?.SelectRow(args.VisibleIndex, true);
                    GridHelper.AddCustomItem(args, Localizer["yenile"], async () => { await LoadGridData(); }, "fas fa-arrows-rotate", true, false, "", null);
                    GridHelper.AddCustomItem(args, Localizer["gonder"], () => { Grid_ContextMenu_GonderClick(); }, "fas fa-paper-plane", true, false, "EDevlet.EIrsaliye.Gonder", permissionManager);
                    GridHelper.AddCustomItem(args, Localizer["goruntule"], () => { Grid_ContextMenu_GoruntuleClick(); }, "fas fa-eye", grid?.SelectedDataItems.Count <= 1, false, "EDevlet.EIrsaliye.Goruntule", permissionManager);
                }));
                // Detail rows render Grid_SendResultModelDetailRowTemplate for the row's data
                // item; GridConfig sets DetailRowDisplayMode.Always, so every row shows one.
                bodyBuilder.AddAttribute(108, "DetailRowTemplate", (RenderFragment<GridDetailRowTemplateContext>)(detay => detayBuilder =>
                {
                    detayBuilder.OpenComponent<Grid_SendResultModelDetailRowTemplate>(109);
                    detayBuilder.AddAttribute(110, "data", detay.DataItem);
                    detayBuilder.AddAttribute(111, "context", detay);
                    detayBuilder.CloseComponent();
                }));
                bodyBuilder.AddComponentReferenceCapture(65, value => grid = (YGrid)value);
                bodyBuilder.CloseComponent();
            }));
            childBuilder.AddComponentReferenceCapture(66, value => gridView = (GridViewTemplate)value);
            childBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenComponent<Client.Components.General.ToastProvider>(67);
        builder.AddComponentReferenceCapture(68, value => Toast = (Client.Components.General.ToastProvider)value);
        builder.CloseComponent();

        // Preview popup: the body shows FaturaGoruntuleMarkupString in an iframe, and the footer
        // offers send, print and close.
        builder.OpenComponent<Client.Components.General.Popup>(69);
        builder.AddAttribute(70, "AllowDrag", true);
        builder.AddAttribute(71, "AllowResize", false);
        builder.AddAttribute(72, "CloseOnOutsideClick", false);
        builder.AddAttribute(73, "MinWidth", "300");
        builder.AddAttribute(74, "Height", "80%");
        builder.AddAttribute(75, "Width", "calc(100vh - 3.5rem)");
        builder.AddAttribute(76, "ShowFooter", true);
        builder.AddAttribute(77, "Visible", FaturaGoruntulePopup);
        builder.AddAttribute(78, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { FaturaGoruntulePopup = value; }));
        builder.AddAttribute(79, "Body", (RenderFragment<IPopupElementInfo>)(context => popupBuilder =>
        {
            popupBuilder.OpenElement(80, "div");
            popupBuilder.AddAttribute(81, "class", "w-100 h-100 overflow-auto");
            popupBuilder.OpenElement(82, "iframe");
            // This id must match the one PrintInvoice passes to printIframe.
            popupBuilder.AddAttribute(83, "id", "iframe-eirsaliye");
            popupBuilder.AddAttribute(84, "srcdoc", FaturaGoruntuleMarkupString);
            popupBuilder.AddAttribute(85, "style", "width:100%; height:100%; border:none;");
            popupBuilder.CloseElement();
            popupBuilder.CloseElement();
        }));
        builder.AddAttribute(86, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => popupFooterBuilder =>
        {
            popupFooterBuilder.OpenElement(87, "div");
            popupFooterBuilder.AddAttribute(88, "class", "d-flex align-items-between mt-2 py-2");

            popupFooterBuilder.OpenComponent<QuavinexTooltipButton>(89);
            popupFooterBuilder.AddAttribute(90, "TooltipText", Localizer["gonder"].Value);
            popupFooterBuilder.AddAttribute(91, "CssClass", "w-md-150px h-40px btn btn-icon btn-success form-control me-2 p-2");
            popupFooterBuilder.AddAttribute(92, "IconCssClass", "fas fa-share fs-2");
            // Sending from the popup goes through GoruntulemeGonder, which confirms first and then
            // sends a single row.
            popupFooterBuilder.AddAttribute(93, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, GoruntulemeGonder));
            popupFooterBuilder.CloseComponent();

            popupFooterBuilder.OpenComponent<QuavinexTooltipButton>(94);
            popupFooterBuilder.AddAttribute(95, "TooltipText", Localizer["yazdir"].Value);
            popupFooterBuilder.AddAttribute(96, "CssClass", "w-md-150px h-40px btn btn-icon btn-primary form-control me-2 p-2");
            popupFooterBuilder.AddAttribute(97, "IconCssClass", "fas fa-print fs-2");
            popupFooterBuilder.AddAttribute(98, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, PrintInvoice));
            popupFooterBuilder.CloseComponent();

            popupFooterBuilder.OpenComponent<QuavinexTooltipButton>(99);
            popupFooterBuilder.AddAttribute(100, "TooltipText", Localizer["kapat"].Value);
            popupFooterBuilder.AddAttribute(101, "CssClass", "w-md-150px h-40px btn btn-icon btn-danger form-control me-2 p-2");
            popupFooterBuilder.AddAttribute(102, "IconCssClass", "fas fa-times fs-2");
            popupFooterBuilder.AddAttribute(103, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => { FaturaGoruntulePopup = false; }));
            popupFooterBuilder.CloseComponent();

            popupFooterBuilder.CloseElement();
        }));
        builder.CloseComponent();

        // EfaturaIslem uses PostaKutusu to let the user choose a recipient address when the server
        // returns a list of candidates.
        builder.OpenComponent<PostaKutusu>(104);
        builder.AddComponentReferenceCapture(105, value => PostaKutusu = (PostaKutusu)value);
        builder.CloseComponent();

        builder.OpenComponent<Client.Components.General.MessageBox>(106);
        builder.AddComponentReferenceCapture(107, value => MessageBox = (Client.Components.General.MessageBox)value);
        builder.CloseComponent();
    }

    protected List<GridColumnConfig> GridColumns { get; set; } = new List<GridColumnConfig>();
    /// <summary>
    /// Builds the columns before the first render, so YGrid receives a filled GridColumns list. The
    /// footer has edit and copy buttons without a Click handler, a disabled delete button, a
    /// refresh button that calls LoadGridData and a close button.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        InitializeColumnConfigs();
        Title = Localizer["eirsaliyegonder"];
        // The footer uses its own builder, so its sequence numbers restart at 0 without clashing
        // with BuildRenderTree.
        _footerFragment = context => footerBuilder =>
        {
            footerBuilder.OpenElement(0, "div");
            footerBuilder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

            footerBuilder.OpenComponent<QuavinexTooltipButton>(2);
            footerBuilder.AddAttribute(3, "TooltipText", Localizer["duzenle"].Value);
            footerBuilder.AddAttribute(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            footerBuilder.AddAttribute(5, "IconCssClass", "fas fa-edit fs-4");
            footerBuilder.CloseComponent();

            footerBuilder.OpenComponent<QuavinexTooltipButton>(6);
            footerBuilder.AddAttribute(7, "TooltipText", Localizer["kopyala"].Value);
            footerBuilder.AddAttribute(8, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            footerBuilder.AddAttribute(9, "IconCssClass", "fas fa-copy fs-4");
            footerBuilder.CloseComponent();

            footerBuilder.OpenComponent<QuavinexTooltipButton>(10);
            footerBuilder.AddAttribute(11, "TooltipText", Localizer["yenile"].Value);
            footerBuilder.AddAttribute(12, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            footerBuilder.AddAttribute(13, "IconCssClass", "fas fa-repeat fs-4");
            footerBuilder.AddAttribute(14, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
            footerBuilder.CloseComponent();

            footerBuilder.OpenComponent<QuavinexTooltipButton>(15);
            footerBuilder.AddAttribute(16, "TooltipText", Localizer["sil"].Value);
            footerBuilder.AddAttribute(17, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            footerBuilder.AddAttribute(18, "IconCssClass", "fas fa-trash-alt fs-4");
            footerBuilder.AddAttribute(19, "Enabled", false);
            footerBuilder.CloseComponent();

            footerBuilder.OpenComponent<QuavinexTooltipButton>(20);
            footerBuilder.AddAttribute(21, "TooltipText", Localizer["kapat"].Value);
            footerBuilder.AddAttribute(22, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            footerBuilder.AddAttribute(23, "IconCssClass", "fas fa-times fs-4");
            footerBuilder.AddAttribute(24, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
            {
                // With no tab layout available, the close button does nothing.
                var parent = TabPageManager.GetTabLayout();
                if (parent != null)
                    await parent.ClosePage(this, true);
            }));
            footerBuilder.CloseComponent();

            footerBuilder.CloseElement();
        };
    }
    /// <summary>
    /// On the first render, grid and gridView are only just captured. One more render passes the
    /// grid reference into GridViewTemplate.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            await InvokeAsync(StateHasChanged);
        }
        await base.OnAfterRenderAsync(firstRender);
    }
    /// <summary>
    /// Starts a background task without awaiting it, so page creation does not wait for the two API
    /// calls. The task reads the firm record for entegreid "3". If it succeeded, has a_id &gt; 0
    /// and a_eserikon == 1, it turns on EfirmaSeri and loads the series list for ebltur "3".
    /// </summary>
    public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
    {
        Task.Run(() =>
        {
            var resultparametre = Api.Send<EfirmaModel>(EndPoints.EfirmaGet, ("entegreid", "3"));
            if (resultparametre.Status == HttpStatusCode.OK)
            {
                if (resultparametre.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili) && resultparametre != null)
                {
                    if (resultparametre.Response?.ICERIK?.a_id > 0 && resultparametre.Response.ICERIK.a_eserikon == 1)
                    {
                        // Set before the series request, so if that request fails the page still
                        // sends seriKodu, and EfirmaSeriSelect stays empty.
                        EfirmaSeri = true;
                        var resultparametre2 = Api.Send<List<EfirmaSeriModel>>(EndPoints.EfirmaSeriGetList, ("ebltur", "3"));

                        if (resultparametre2.Status == HttpStatusCode.OK)
                        {
                            if (resultparametre2.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili) && resultparametre2?.Response?.ICERIK?.Count > 0)
                            {
                                SeriList = resultparametre2.Response.ICERIK.ToList();
                                List<EfirmaSeriModel> result = new List<EfirmaSeriModel>();
                                // Keeps series whose a_yil equals the current year, plus the
                                // previous year's series during the first 7 days of a year. On day
                                // 5 of year Y, series for Y and Y-1 are kept; on day 8 only Y
                                // remains. Any exception while converting a_yil or building the
                                // date drops just that series.
                                foreach (var item in SeriList)
                                {
                                    try
                                    {
                                        var currentYear = DateTime.Now.Year;
                                        var yil = Convert.ToInt32(item.a_yil);
                                        var time = new DateTime(yil, 12, 31).AddDays(7);
                                        if (currentYear == yil)
                                        {
                                            result.Add(item);
                                        }
                                        else
                                        {
                                            if ((currentYear == (yil + 1)) && DateTime.Today.DayOfYear <= 7)
                                            {
                                                result.Add(item);
                                            }
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        continue;
                                    }
                                }

                                SeriList = result.ToList();
                                // The first remaining series is preselected; an empty filtered
                                // list leaves an empty string.
                                var countSelected = SeriList.FirstOrDefault();
                                EfirmaSeriSelect = countSelected?.a_seri?.ToString()??string.Empty;
                            }
                        }
                    }
                }
            }

            // The task runs off the renderer's context, so the re-render is marshalled through
            // InvokeAsync; it runs whether or not the calls succeeded.
            InvokeAsync(StateHasChanged);
        });
    }
    /// <summary>
    /// Written by OnCreatingPage and read as the combo's Data on the next render.
    /// </summary>
    private List<EfirmaSeriModel> SeriList = new();
    /// <summary>
    /// Clears the selection, shows the loading panel and yields with Task.Delay(0) so the panel can
    /// paint. It then runs the request on a background task. The filters are serialized to JSON; a
    /// null gridView serializes as "null". On success the rows replace the data source, and a null
    /// ICERIK becomes an empty list. On any failure the previous rows stay. The panel is hidden
    /// either way, then the component re-renders and gridView.ChangedState runs on the renderer's
    /// context.
    /// </summary>
    protected virtual async Task LoadGridData()
    {
        grid?.DeselectAllAsync();
        LoadingPanelVisible = true;
        StateHasChanged();
        await Task.Delay(0);
        await Task.Run(async () =>
        {
            RequestResultModel<List<EIrsaliyeGonderResultModel>?> result = Api.Send<List<EIrsaliyeGonderResultModel>>(
                EndPoints.EIrsaliyeGonderList,
                ("filtre", Newtonsoft.Json.JsonConvert.SerializeObject(gridView?.GetFilters(false))),
                ("doctype", EBELGETUR.EIRSALIYE.ToString()));

            if (result.Status == HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    await Task.Delay(100);
                    EIrsaliyeGonderDataSource = result.Response.ICERIK ?? new List<EIrsaliyeGonderResultModel>();
                }
            }
            // Reached for every outcome, so a failed request never leaves the panel blocking the
            // page.
            LoadingPanelVisible = false;
            await InvokeAsync(StateHasChanged);
            await InvokeAsync(() =>
            {
                gridView?.ChangedState();
            });
        });
    }
    /// <summary>
    /// Opens the preview; the clicked row matters only through the grid's selection or
    /// lastFocusedItem.
    /// </summary>
    protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
    {
        await Task.Delay(0);
        Grid_ContextMenu_GoruntuleClick();
    }
    /// <summary>
    /// Preview request with onizleme = true.
    /// </summary>
    private async void Grid_ContextMenu_GoruntuleClick()
    {
        await EfaturaGoruntule(true);
    }
    /// <summary>
    /// Sends all selected rows after a yes/no question; only DialogResult.Yes proceeds.
    /// </summary>
    private async void Grid_ContextMenu_GonderClick()
    {
        var result = await MessageBox?.ShowQuestion(Localizer["secilenirsaliyelergonderilecektironayliyormusunuz"], "Soru")!;
        if (result == Client.Components.Utilities.DialogResult.Yes)
        {
            await EfaturaIslem(false);
        }
    }
    /// <summary>
    /// Marks data rows whose a_kid is neither empty nor "0" with bg-success. nameof only supplies
    /// the text "a_kid" used to read the row value.
    /// </summary>
    private void Grid_CustomizeElement(GridCustomizeElementEventArgs e)
    {
        if (e.ElementType == GridElementType.DataRow)
        {
            string tur = (string)e.Grid.GetRowValue(e.VisibleIndex, nameof(EFaturaGonderResultModel.a_kid));
            if (tur != "0" && !string.IsNullOrEmpty(tur))
            {
                e.CssClass = "bg-success";
            }
        }
    }
    /// <summary>
    /// Builds the list to send (all selected rows, or one row when tekli). It asks two date
    /// questions and sends each row in turn with a fresh request. It counts successes, collects
    /// per-document errors, shows a summary toast and reloads the grid.
    /// </summary>
    protected virtual async Task EfaturaIslem( bool tekli)
    {
        await Task.Delay(5);
        if (grid == null)
            return;
        // Birden fazla belge gönderimi İcin gidilecek işlemler bubölümde yapılır.
        EIrsaliyeGonderRequestModel eirsaliyeGonderRequest = new();
        // A null result from GetSelectedDatas is treated as no selection.
        var SelectedDatas = grid?.GetSelectedDatas<EIrsaliyeGonderResultModel>();
        if (SelectedDatas == null)
        {
            SelectedDatas = new();
        }
        // With tekli the list holds exactly one entry: the selected item, or lastFocusedItem. The
        // empty check below can therefore only stop a multi-row send.
        if (tekli)
        {
            SelectedDatas.Clear();
            var item = (EIrsaliyeGonderResultModel?)grid?.SelectedDataItem;
            if(item ==null)
                item = lastFocusedItem;
            SelectedDatas.Add(item);
        }
        if (SelectedDatas.Count == 0)
        {
            Toast?.ShowError(Localizer["gondermekicinfaturaseciniz"]);
            return;
        }
        // Asks when any row in the whole loaded list is dated earlier than the earliest selected
        // row. Selected rows dated day 10 and day 12, with another loaded row dated day 8, trigger
        // the question. Only an explicit No stops the send.
        if (EIrsaliyeGonderDataSource.Any(l => l.a_tarih < SelectedDatas.Min(c => c.a_tarih)))
        {
            var result2 = await MessageBox?.ShowQuestion(Localizer["gecmistegonderilmeyenfaturalarinizmevcutdevametmekistiyormusunuz"], "Soru")!;
            if (result2 == Client.Components.Utilities.DialogResult.No)
            {
                return;
            }
        }
        //işlem gören geçmiş tarihli belgelerin listesi veya sayısı
        if (SelectedDatas.Where(l => l.a_tarih < DateTime.Now.AddDays(-7)).Count() > 0)
        {
            var result2 = await MessageBox?.ShowQuestion(Localizer["yedigundendahaeskitariheaitfaturalartespitedildibufaturalariyigondermenizdurumundacezayaislemelesebepolabilironayliyormusunuz musunuz"], "Soru")!;
            if (result2 == Client.Components.Utilities.DialogResult.No)
            {
                return;
            }
        }
        // selectedCount counts successes only; errorMessage gathers one line per failed document.
        int selectedCount = 0;
        string errorMessage = "";
        foreach (var item in SelectedDatas)
        {
            // Each item gets a fresh request object, and the fields below are set on it before
            // sending.
            eirsaliyeGonderRequest = new();
            eirsaliyeGonderRequest.fatid = item.a_id;
            eirsaliyeGonderRequest.fattur = item.a_tur;
            eirsaliyeGonderRequest.aliciTcVkn = item.a_fvno ??string.Empty;
            eirsaliyeGonderRequest.DorsePlaka = item.Plaka ?? string.Empty;
            eirsaliyeGonderRequest.guncelleme = false;
            eirsaliyeGonderRequest.onizleme = false;
            eirsaliyeGonderRequest.Senaryo = item.Senaryo;
            eirsaliyeGonderRequest.SoforAd = item.Sur_Ad ??string.Empty;
            eirsaliyeGonderRequest.SoforTCKN = item.Sur_Vkn ??string.Empty;
            eirsaliyeGonderRequest.Tasiyici_Unvan = item.Tasiyici_Unvan ?? string.Empty;
            eirsaliyeGonderRequest.Tasiyici_Vkn = item.Tasiyici_Vkn ??string.Empty;
            eirsaliyeGonderRequest.gonderimSekli = item.GonderimSekli ??string.Empty;
            eirsaliyeGonderRequest.xslt = item.xslt ?? string.Empty;
            eirsaliyeGonderRequest.SevkTarihi = item.Sevk_Tarih.ToString() ?? string.Empty;
            eirsaliyeGonderRequest.TasimaTipi = item.Tasiyici_Tur;
            eirsaliyeGonderRequest.documentType = EBELGETUR.EIRSALIYE.ToString();
            // tip, taslak and uygulama are fixed values, identical to the ones EfaturaGoruntule
            // sends.
            eirsaliyeGonderRequest.tip = "SEVK";
            eirsaliyeGonderRequest.taslak = false;
            eirsaliyeGonderRequest.uygulama = 5;
            // With EfirmaSeri every row gets the series chosen in the combo; otherwise each row
            // keeps its own irsno.
            if (EfirmaSeri)
            {
                eirsaliyeGonderRequest.seriKodu = EfirmaSeriSelect;
            }
            else
            {
                eirsaliyeGonderRequest.seriNumarasi = item.irsno ?? string.Empty;
            }
            // Api.Send returns its result directly, so the rows are sent one after another.
            var resultGonder = Api.Send<string>(EndPoints.EIrsaliyeGonder,eirsaliyeGonderRequest);
            if (resultGonder.Status == HttpStatusCode.OK && resultGonder.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
            {
                selectedCount++;
            }
            else if (resultGonder.Status==HttpStatusCode.OK && resultGonder.Response?.DURUM==EnumsHelper.GetMessage(NUMARATOR.TicarisicilikVKNTCKNSorgulama))
            {
                // Adressegme 

                var map = JsonConvert.DeserializeObject<List<KolayGibUserClientData>>(resultGonder.Response.ICERIK??"");
                var selectedGiden = await PostaKutusu?.Show(map!)!;
                // Cancelling the address choice skips the row without an error line. The row still
                // counts as unsent in the summary.
                if (string.IsNullOrEmpty(selectedGiden))
                {
                    continue;
                }
                // The same request is sent again with only aliciAdresi added.
                eirsaliyeGonderRequest.aliciAdresi = selectedGiden;
                var resultGonder2 = Api.Send<string>(EndPoints.EIrsaliyeGonder, eirsaliyeGonderRequest);
                if (resultGonder2.Status == HttpStatusCode.OK && resultGonder2.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    selectedCount++;
                    continue;
                }
                errorMessage += $"{item.a_bno} {Localizer["gonderilemedi"]} {resultGonder2.Response?.MESAJ}.<br /><br />";
                continue;
            }
            else
            {
                errorMessage += $"{item.a_bno} {Localizer["gonderilemedi"]}, {resultGonder.Response?.MESAJ}.<br /><br />";
                continue;
            }
        }
        // When every row succeeded a success toast appears; otherwise the toast shows the count
        // and the collected errors. Three rows with two successes show "2/3" followed by the
        // failed row's message.
        if (selectedCount == SelectedDatas.Count)
        {
            Toast?.ShowSuccess(Localizer["belgerbasariylagonderildi"]);
        }
        else
        {
            Toast?.ShowError($"{selectedCount}/{SelectedDatas.Count} {Localizer["adetbelgegonderildi"]}{"<br /><br />"}{errorMessage}");
        }

        // Reloads after every send attempt, even a partly failed one, so the row colours reflect
        // the new a_kid values.
        await LoadGridData();
    }
    /// <summary>
    /// Returns silently without the "EDevlet.EIrsaliye.Goruntule" permission. It builds the same
    /// request as EfaturaIslem for the selected row or lastFocusedItem, with the given onizleme
    /// flag, and calls the send endpoint. A successful response with content is wrapped with a
    /// watermark and opened in an EFaturaGoruntule tab.
    /// </summary>
    protected virtual async Task EfaturaGoruntule(bool onizleme)
    {
        if (!permissionManager.HasPermission("EDevlet.EIrsaliye.Goruntule"))
        {
            return;
        }
        await LoadingManager.Show();
        if (grid == null)
            return;

        await Task.Delay(5);
        GonderButton = false;
        var item = (EIrsaliyeGonderResultModel?)grid.SelectedDataItem;
        EIrsaliyeGonderRequestModel eirsaliyeGonderRequest = new EIrsaliyeGonderRequestModel();
        if(item==null)
            item = lastFocusedItem;
        eirsaliyeGonderRequest.fatid = item.a_id;
        eirsaliyeGonderRequest.fattur = item.a_tur;
        eirsaliyeGonderRequest.aliciTcVkn = item.a_fvno ??string.Empty;
        eirsaliyeGonderRequest.DorsePlaka = item.Plaka ??string.Empty;
        eirsaliyeGonderRequest.guncelleme = false;
        eirsaliyeGonderRequest.onizleme = onizleme;
        eirsaliyeGonderRequest.Senaryo = item.Senaryo;
        eirsaliyeGonderRequest.SoforAd = item.Sur_Ad ??string.Empty;
        eirsaliyeGonderRequest.SoforTCKN = item.Sur_Vkn ??string.Empty;
        eirsaliyeGonderRequest.Tasiyici_Unvan = item.Tasiyici_Unvan ??string.Empty;
        eirsaliyeGonderRequest.Tasiyici_Vkn = item.Tasiyici_Vkn ??string.Empty;
        eirsaliyeGonderRequest.gonderimSekli = item.GonderimSekli ??string.Empty;
        eirsaliyeGonderRequest.xslt = item.xslt ??string.Empty;
        eirsaliyeGonderRequest.SevkTarihi = item.Sevk_Tarih.ToString() ??string.Empty;
        eirsaliyeGonderRequest.TasimaTipi = item.Tasiyici_Tur;
        eirsaliyeGonderRequest.documentType = EBELGETUR.EIRSALIYE.ToString();
        eirsaliyeGonderRequest.tip = "SEVK";
        eirsaliyeGonderRequest.taslak = false;
        eirsaliyeGonderRequest.uygulama= 5;
        if (EfirmaSeri)
        {
            eirsaliyeGonderRequest.seriKodu = EfirmaSeriSelect;
        }
        else
        {
            eirsaliyeGonderRequest.seriNumarasi = item.irsno ?? string.Empty;
        }
        // The loading overlay is hidden right after the call, before the result is checked.
        var resultGonder = Api.Send<string>(EndPoints.EIrsaliyeGonder, eirsaliyeGonderRequest);
        await LoadingManager.Hide();
        if (resultGonder.Status == HttpStatusCode.OK)
        {
            if (resultGonder.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
            {
                // A successful response without content returns with no message.
                if (resultGonder.Response.ICERIK == null)
                {
                    return;
                }

                string EFATURATIPI = string.Empty;
                // An empty a_kid gives the watermark text "TASLAK" and sets GonderButton;
                // otherwise the watermark div is left empty.
                if (string.IsNullOrEmpty(item.a_kid))
                {
                    EFATURATIPI = "TASLAK";
                    GonderButton = true;
                }

                // Places the returned markup and an absolutely positioned, rotated,
                // half-transparent red text over it. The script appends the text container as the
                // last child of .fatura-container.
                FaturaGoruntuleMarkupString = $@"
                                        <div class='fatura-container' style='position: relative;'>
     {resultGonder.Response.ICERIK}
                                            <div id='redTextContainer' style='position: absolute;
                                                 top: 50%; left: 50%; transform:
                                                 translate(-50%, -50%) rotate(-45deg); z-index: 9999; pointer-events: none;
                                                 background-color: rgba(255, 255, 255, 0);'>
                                                 <div style='color: rgba(255, 0, 0, 0.5); font-size: 100px; text-align: center; padding: 10px 0;'>
    {EFATURATIPI}
                                                 </div>
                                             </div>
                                         </div>
                                         <script>
                                                var popup = document.querySelector('.fatura-container');
                                                var redTextContainer = document.getElementById('redTextContainer');
                                                popup.appendChild(redTextContainer);
                                         </script>";
                var _tabLAyout=TabPageManager.GetTabLayout();
                    if (_tabLAyout != null)
                    {
                        // The opened page receives the row, giden = false, the wrapped markup, the
                        // document type and the currently selected series text.
                        await _tabLAyout.OpenPage<EFaturaGoruntule>(this,false, ("document", item), ("giden", false),("FaturaGoruntuleMarkupString",FaturaGoruntuleMarkupString), ("DocumentType", EBELGETUR.EIRSALIYE.ToString()),("seri", EfirmaSeriSelect));
                    }
                return;
            }
        }
        // Reached for a non-OK status or a non-successful DURUM; shows the server's MESAJ, or the
        // localized fallback when it is null.
        Toast?.ShowError(resultGonder?.Response?.MESAJ??Localizer["irsaliyegoruntulemesirasindhataaolustu"]);
    }
    /// <summary>
    /// Only an explicit No cancels. Otherwise the popup closes and EfaturaIslem(true) sends the
    /// single selected or last focused row.
    /// </summary>
    private async void GoruntulemeGonder()
    {
        var result = await MessageBox?.ShowQuestion(Localizer["irsaliyegonderilecektironayliyor musunuz"], "Soru")!;
        if (result == Client.Components.Utilities.DialogResult.No)
        {
            return;
        }

        FaturaGoruntulePopup = false;
        await EfaturaIslem(true);
    }
    /// <summary>
    /// Calls the JavaScript function printIframe with the id of the popup's iframe.
    /// </summary>
    private async Task PrintInvoice()
    {
        await JS.InvokeVoidAsync("printIframe", new[]
        {
            "iframe-eirsaliye"
        });
    }
    /// <summary>
    /// Keeps the last focused row as the fallback for preview and single send; events without a
    /// matching data item leave it unchanged.
    /// </summary>
    private void OnFocusedRowChanged(GridFocusedRowChangedEventArgs e)
    {
        var item = e.DataItem as EIrsaliyeGonderResultModel;
        if(item!=null)
            lastFocusedItem = item;
    }
}
