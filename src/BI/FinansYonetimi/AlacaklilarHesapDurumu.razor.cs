/*
 * Shows creditor account balances as a report page, with a mobile layout below Bootstrap's md
 * breakpoint and, above it, a filter panel with either a grid or a bar chart. OnInitialized loads
 * the lookup lists synchronously from the API and turns each into a dropdown list headed by a -1
 * "tumu" entry. It also seeds the shared request with -1 for every filter. After the first render
 * the page measures the window width to decide which view's filter component to read, and
 * LoadGridDataInternal copies those filters into request, posts it to the report endpoint and
 * replaces DataSource. The mobile component, the grid and the chart all read the same DataSource
 * and request instances, while footer buttons reload the data or close the tab.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Rapor.Bi.BiModel;
using QUAVINEXModels.Models.Rapor.Bi.BiRequest;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.XtraReports;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading.Tasks;

namespace Client.Pages.BI.FinansYonetimi;

/// <summary>
/// Alıcaklılar Hesap Durumu Page
/// </summary>
public class AlacaklilarHesapDurumu : ComponentBase, ITabLayoutPage, IDisposable
{
    #region Inject Services and Providers

    [Inject] private IJSRuntime JSRuntime { get; set; } = null!;
    [Inject] protected IStringLocalizer<Resource> Localizer { get; set; } = null!;
    [Inject] protected PermissionManager permissionManager { get; set; } = null!;
    [Inject] protected ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = null!;
    [Inject] protected MessageBoxManager messageBoxManager { get; set; } = null!;
    [Inject] protected AuthenticationStateProvider authProvider { get; set; } = null!;
    [Inject] protected HttpClient HttpClient { get; set; } = null!;
    [Inject] protected TabLayoutManager TabPageManager { get; set; } = null!;
    [Inject] protected EnumService EnumService { get; set; } = null!;
    [Inject] protected DateTimeService DateTimeService { get; set; } = null!;
    [Inject] protected IJSRuntime JsRuntime { get; set; } = null!;
    [Inject] protected AuthStateMonitorService AuthMonitor { get; set; } = null!;
    [Inject] protected ParametreService parametreler { get; set; } = null!;
    [Inject] protected NavigationManager Navigation { get; set; } = null!;
    [Inject] protected ShortcutManager ShortcutManager { get; set; } = null!;
    [Inject] protected ApiService Api { get; set; } = null!;
    [Inject] protected LoadingManager LoadingManager { get; set; } = null!;
    [Inject] protected Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; } = null!;

    #endregion

    #region Properties

    /// <summary>
    /// Backing field for FooterFragment. SetFooterButtons fills it with a fragment that renders the
    /// refresh and close buttons, so it stays null until OnInitialized has run.
    /// </summary>
    private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment = null!;

    public ITabLayoutPage Parent { get; set; } = null!;
    public Guid GUID { get; set; }
    /// <summary>
    /// Fixed to true through an expression-bodied getter; unlike the other ITabLayoutPage members
    /// it has no setter, so the tab layout cannot change it.
    /// </summary>
    public bool SinglePage => true;
    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
    public Dictionary<string, object> PageParameters { get; set; } = null!;
    public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
    {
        get => _footerFragment;
        set => _footerFragment = value;
    }
    public bool FromPopup { get; set; }

    public string Title { get; set; } = "Alacaklılar Hesap Durum Raporu";
    /// <summary>
    /// Also passed to GridViewTemplate as pageId, so changing it changes the identifier the grid
    /// template receives.
    /// </summary>
    public string Id { get; set; } = "rapor_alacaklilarhesapdurumu";
    public TabPageFooterType FooterType { get; set; } = TabPageFooterType.GRIDPAGE;
    /// <summary>
    /// Starts true, so the desktop loading panel covers the view until the first
    /// LoadGridDataInternal call sets it false in its finally block.
    /// </summary>
    protected bool LoadingPanelVisible { get; set; } = true;

    protected List<GridColumnConfig> GridColumns { get; set; } = new();
    /// <summary>
    /// Replaced with a new list after every load rather than modified in place. The mobile
    /// component, the grid and the chart receive this reference on each render, so they only see
    /// new rows after the next render.
    /// </summary>
    protected List<AlacaklilarHesapDurumRaporuModel> DataSource { get; set; } = new();
    /// <summary>
    /// A single request object that is also handed to the mobile component. OnInitialized seeds
    /// every filter list with -1, and LoadGridDataInternal overwrites the fields from the active
    /// filters before each post.
    /// </summary>
    protected AlacaklilarHesapDurumRaporuRequestModel request { get; set; } = new();

    // Cari filtreleri
    protected List<CariModel> CariListesi { get; set; } = new();
    /// <summary>
    /// Every dropdown list here has the same shape: first the (-1, localized "tumu") entry, then
    /// one entry per loaded item keyed by an int.
    /// </summary>
    protected List<KeyValuePair<int, string>> CariDropdownData { get; set; } = new();
    /// <summary>
    /// The Selected lists hold only the -1 entry after OnInitialized and are passed only to the
    /// mobile component; the desktop filters use their DefaultValue parameter instead.
    /// </summary>
    protected IEnumerable<KeyValuePair<int, string>> SelectedCariList { get; set; } = new List<KeyValuePair<int, string>>();

    // Personel filtreleri
    protected List<PersonelModel> PersonelListesi { get; set; } = new();
    protected List<KeyValuePair<int, string>> PersonelDropdownData { get; set; } = new();
    protected IEnumerable<KeyValuePair<int, string>> SelectedPersonelList { get; set; } = new List<KeyValuePair<int, string>>();

    // Şube filtreleri
    protected List<SubeModel> SubeListesi { get; set; } = new();
    protected List<KeyValuePair<int, string>> SubeDropdownData { get; set; } = new();
    protected IEnumerable<KeyValuePair<int, string>> SelectedSubeList { get; set; } = new List<KeyValuePair<int, string>>();

    // Hesap türü filtreleri
    protected List<string> HesapTuruList { get; set; } = new();
    /// <summary>
    /// Keys in this list are positions in HesapTuruList rather than ids, as built in OnInitialized.
    /// </summary>
    protected List<KeyValuePair<int, string>> HesapTuruDropdownData { get; set; } = new();
    protected IEnumerable<KeyValuePair<int, string>> SelectedHesapTuruList { get; set; } = new List<KeyValuePair<int, string>>();

    // Hesap grubu filtreleri
    protected List<CariHesapGrubuModel> HesapGrubuList { get; set; } = new();
    protected List<KeyValuePair<int, string>> HesapGrubuDropdownData { get; set; } = new();
    protected IEnumerable<KeyValuePair<int, string>> SelectedHesapGrubuList { get; set; } = new List<KeyValuePair<int, string>>();

    // Diğer filtreler
    protected List<KeyValuePair<int, string>> HesapDurumuDropdownData { get; set; } = new();

    /// <summary>
    /// Toast, gridView and grid are set by AddComponentReferenceCapture during rendering, so they
    /// are null until the first render completes; the code that reaches them guards with null
    /// checks.
    /// </summary>
    protected ToastProvider Toast { get; set; } = null!;
    protected GridViewTemplate gridView { get; set; } = null!;
    protected Components.Grid.YGrid<AlacaklilarHesapDurumRaporuModel> grid { get; set; } = null!;
    /// <summary>
    /// Switches the desktop body between the grid (false) and the bar chart (true); only the two
    /// toggle buttons in BuildRenderTree change it.
    /// </summary>
    protected bool ShowChart { get; set; } = false;

    // Track which view initiated data loading
    private string _activeViewSource = "desktop";

    // Mobile component reference
    protected FinansYonetimiMobil.AlacaklilarHesapDurumuMobil? AlacaklilarHesapDurumRaporuMobilRef { get; set; }

    #endregion

    #region Rendering

    /// <summary>
    /// Builds the markup by hand instead of from Razor. Blazor's diffing matches frames by their
    /// sequence numbers, so each call keeps its own constant number, including inside the
    /// grid/chart if-else branches.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        // FromPopup selects a full-height, full-width relative container for popups and a
        // side-margin column otherwise.
        builder.AddAttribute(1, "class", FromPopup ? "d-flex flex-column h-100 w-100 position-relative" : "d-flex flex-column mx-2");

        // Mobil görünüm
        builder.OpenElement(2, "div");
        // Bootstrap's d-block d-md-none shows this block only below the md breakpoint (768px),
        // which matches the window.innerWidth < 768 check in DetermineActiveViewSource. Both views
        // are still rendered and only hidden by CSS, so both component references get captured.
        builder.AddAttribute(3, "class", "d-block d-md-none");
        builder.OpenComponent<FinansYonetimiMobil.AlacaklilarHesapDurumuMobil>(4);
        builder.AddComponentParameter(5, "DataSource", DataSource);
        builder.AddComponentParameter(6, "request", request);
        builder.AddComponentParameter(7, "CariDropdownData", CariDropdownData);
        builder.AddComponentParameter(8, "SelectedCariList", SelectedCariList);
        builder.AddComponentParameter(9, "PersonelDropdownData", PersonelDropdownData);
        builder.AddComponentParameter(10, "SelectedPersonelList", SelectedPersonelList);
        builder.AddComponentParameter(11, "SubeDropdownData", SubeDropdownData);
        builder.AddComponentParameter(12, "SelectedSubeList", SelectedSubeList);
        builder.AddComponentParameter(13, "HesapTuruDropdownData", HesapTuruDropdownData);
        builder.AddComponentParameter(14, "SelectedHesapTuruList", SelectedHesapTuruList);
        builder.AddComponentParameter(15, "HesapGrubuDropdownData", HesapGrubuDropdownData);
        builder.AddComponentParameter(16, "SelectedHesapGrubuList", SelectedHesapGrubuList);
        builder.AddComponentParameter(17, "HesapDurumuDropdownData", HesapDurumuDropdownData);
        // The mobile view's load request is routed to LoadGridDataFromMobile, which marks the
        // source as mobile and reads the mobile filter component.
        builder.AddComponentParameter(18, "OnDataLoad", EventCallback.Factory.Create(this, new Func<Task>(LoadGridDataFromMobile)));
        builder.AddComponentReferenceCapture(19, value =>
        {
            AlacaklilarHesapDurumRaporuMobilRef = (FinansYonetimiMobil.AlacaklilarHesapDurumuMobil)value;
        });
        builder.CloseComponent();
        builder.CloseElement();

        // Masaüstü görünüm
        builder.OpenElement(21, "div");
        // The desktop counterpart of the mobile block: hidden below md and shown from md upward.
        builder.AddAttribute(22, "class", "d-none d-md-block");
        builder.OpenComponent<LoadingPanelComponent>(23);
        builder.AddComponentParameter(24, "Visible", LoadingPanelVisible);
        // The panel's VisibleChanged callback writes back into LoadingPanelVisible, so a change
        // made by the panel itself is kept in the page state.
        builder.AddComponentParameter(25, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value =>
        {
            LoadingPanelVisible = value;
        }));
        builder.AddAttribute(26, "ChildContent", (RenderFragment)(childBuilder =>
        {
            childBuilder.OpenComponent<GridViewTemplate>(27);
            childBuilder.AddComponentParameter(28, "pageId", Id);
            childBuilder.AddComponentParameter(29, "gridId", "AlacaklilarHesapDurumRaporuModel");
            // Applying the desktop filters calls LoadGridDataFromDesktop, which reads gridView's
            // filter component without measuring the window.
            childBuilder.AddComponentParameter(30, "FilterApply", EventCallback.Factory.Create(this, new Func<Task>(LoadGridDataFromDesktop)));
            childBuilder.AddAttribute(31, "Filters", (RenderFragment)(filterBuilder =>
            {
                // Hesap türü
                filterBuilder.OpenComponent<Components.FilterComponent.CustomFilterComponent<KeyValuePair<int, string>>>(32);
                filterBuilder.AddComponentParameter(33, "Items", HesapTuruDropdownData);
                filterBuilder.AddComponentParameter(34, "Caption", Localizer["hesapturu"].Value);
                // This Name has to equal the FilterName that LoadGridDataInternal searches for. If
                // only one side is renamed, the filter is never found and the request falls back
                // to -1.
                filterBuilder.AddComponentParameter(35, "Name", "hesapturu");
                filterBuilder.AddComponentParameter(36, "TextFieldName", "Value");
                filterBuilder.AddComponentParameter(37, "ValueFieldName", "Key");
                // The default (-1, "tumu") matches the first dropdown entry and the -1 that
                // LoadGridDataInternal uses when a filter is missing or yields no numbers.
                filterBuilder.AddComponentParameter(38, "DefaultValue", new KeyValuePair<int, string>(-1, Localizer["tumu"].Value));
                filterBuilder.CloseComponent();

                // Cari
                filterBuilder.OpenComponent<Components.FilterComponent.CustomFilterComponent<KeyValuePair<int, string>>>(40);
                filterBuilder.AddComponentParameter(41, "Items", CariDropdownData);
                filterBuilder.AddComponentParameter(42, "Caption", Localizer["cari"].Value);
                filterBuilder.AddComponentParameter(43, "Name", "cari");
                filterBuilder.AddComponentParameter(44, "TextFieldName", "Value");
                filterBuilder.AddComponentParameter(45, "ValueFieldName", "Key");
                filterBuilder.AddComponentParameter(46, "DefaultValue", new KeyValuePair<int, string>(-1, Localizer["tumu"].Value));
                filterBuilder.CloseComponent();

                // Personel
                filterBuilder.OpenComponent<Components.FilterComponent.CustomFilterComponent<KeyValuePair<int, string>>>(48);
                filterBuilder.AddComponentParameter(49, "Items", PersonelDropdownData);
                filterBuilder.AddComponentParameter(50, "Caption", Localizer["personel"].Value);
                filterBuilder.AddComponentParameter(51, "Name", "personel");
                filterBuilder.AddComponentParameter(52, "TextFieldName", "Value");
                filterBuilder.AddComponentParameter(53, "ValueFieldName", "Key");
                filterBuilder.AddComponentParameter(54, "DefaultValue", new KeyValuePair<int, string>(-1, Localizer["tumu"].Value));
                filterBuilder.CloseComponent();

                // Hesap grubu
                filterBuilder.OpenComponent<Components.FilterComponent.CustomFilterComponent<KeyValuePair<int, string>>>(56);
                filterBuilder.AddComponentParameter(57, "Items", HesapGrubuDropdownData);
                filterBuilder.AddComponentParameter(58, "Caption", Localizer["hesapgrubu"].Value);
                filterBuilder.AddComponentParameter(59, "Name", "hesapgrubu");
                filterBuilder.AddComponentParameter(60, "TextFieldName", "Value");
                filterBuilder.AddComponentParameter(61, "ValueFieldName", "Key");
                filterBuilder.AddComponentParameter(62, "DefaultValue", new KeyValuePair<int, string>(-1, Localizer["tumu"].Value));
                filterBuilder.CloseComponent();

                // Hesap durumu (tekli seçim)
                filterBuilder.OpenComponent<Components.FilterComponent.CustomFilterComponent<KeyValuePair<int, string>>>(64);
                // The items are only 1 and 2; leaving the filter at its default gives -1 through
                // the DefaultValue below.
                filterBuilder.AddComponentParameter(65, "Items", HesapDurumuDropdownData);
                filterBuilder.AddComponentParameter(66, "Caption", Localizer["hesapdurumu"].Value);
                filterBuilder.AddComponentParameter(67, "Name", "hesapdurumu");
                filterBuilder.AddComponentParameter(68, "TextFieldName", "Value");
                // Single selection, because LoadGridDataInternal parses this filter into one int;
                // the other filters keep the component's default selection mode.
                filterBuilder.AddComponentParameter(69, "MultipleSelect", false);
                filterBuilder.AddComponentParameter(70, "ValueFieldName", "Key");
                filterBuilder.AddComponentParameter(71, "DefaultValue", new KeyValuePair<int, string>(-1, Localizer["tumu"].Value));
                filterBuilder.CloseComponent();

                // Şube
                filterBuilder.OpenComponent<Components.FilterComponent.CustomFilterComponent<KeyValuePair<int, string>>>(73);
                filterBuilder.AddComponentParameter(74, "Items", SubeDropdownData);
                filterBuilder.AddComponentParameter(75, "Caption", Localizer["sube"].Value);
                filterBuilder.AddComponentParameter(76, "Name", "sube");
                filterBuilder.AddComponentParameter(77, "TextFieldName", "Value");
                filterBuilder.AddComponentParameter(78, "ValueFieldName", "Key");
                filterBuilder.AddComponentParameter(79, "DefaultValue", new KeyValuePair<int, string>(-1, Localizer["tumu"].Value));
                filterBuilder.CloseComponent();
            }));
            childBuilder.AddAttribute(80, "GridBody", (RenderFragment)(bodyBuilder =>
            {
                // Tablo / grafik geçiş butonları
                bodyBuilder.OpenElement(81, "div");
                bodyBuilder.AddAttribute(82, "class", "d-flex justify-content-end align-items-center mb-3 gap-2");
                bodyBuilder.OpenElement(83, "div");
                bodyBuilder.AddAttribute(84, "class", "toggle-container-compact");
                bodyBuilder.OpenElement(85, "button");
                // The active class goes on whichever of the two buttons matches the current
                // ShowChart value.
                bodyBuilder.AddAttribute(86, "class", "view-btn " + (!ShowChart ? "active" : ""));
                // The handler only flips ShowChart. Because the callback is created with this
                // component as receiver, Blazor re-renders the page afterwards and swaps the grid
                // and the chart.
                bodyBuilder.AddAttribute(87, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                {
                    ShowChart = false;
                }));
                bodyBuilder.AddMarkupContent(88, "<i class=\"fas fa-table\"></i>");
                bodyBuilder.CloseElement();
                bodyBuilder.OpenElement(90, "button");
                bodyBuilder.AddAttribute(91, "class", "view-btn " + (ShowChart ? "active" : ""));
                bodyBuilder.AddAttribute(92, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                {
                    ShowChart = true;
                }));
                bodyBuilder.AddMarkupContent(93, "<i class=\"fas fa-chart-line\"></i>");
                bodyBuilder.CloseElement();
                bodyBuilder.CloseElement();
                bodyBuilder.CloseElement();

                // The YGrid is in the tree only in table mode, so the grid reference is only
                // refreshed while the table is shown.
                if (!ShowChart)
                {
                    bodyBuilder.OpenComponent<Components.Grid.YGrid<AlacaklilarHesapDurumRaporuModel>>(94);
                    bodyBuilder.AddComponentParameter(95, "Config", GridConfig);
                    bodyBuilder.AddComponentParameter(96, "Columns", GridColumns);
                    bodyBuilder.AddComponentParameter(97, "DataSource", DataSource);
                    // Read-only because the report is display-only; the columns are also built as
                    // read-only columns in InitializeColumnConfigs.
                    bodyBuilder.AddComponentParameter(98, "IsReadOnly", true);
                    bodyBuilder.AddComponentReferenceCapture(99, value =>
                    {
                        grid = (Components.Grid.YGrid<AlacaklilarHesapDurumRaporuModel>)value;
                    });
                    bodyBuilder.CloseComponent();
                }
                else
                {
                    bodyBuilder.OpenElement(100, "div");
                    bodyBuilder.AddAttribute(101, "class", "ultra-chart-card");
                    bodyBuilder.AddAttribute(102, "style", "height: calc(100vh - 100px)");
                    bodyBuilder.OpenElement(103, "div");
                    bodyBuilder.AddAttribute(104, "class", "chart-body");
                    bodyBuilder.AddAttribute(105, "style", "height: 100%;");
                    bodyBuilder.OpenComponent<DxChart<AlacaklilarHesapDurumRaporuModel>>(106);
                    // The chart gets only the ten rows with the largest Bakiye, highest first. For
                    // example, 25 rows give the top 10, and 4 rows give all 4. The query is
                    // rebuilt on every render from the current DataSource.
                    bodyBuilder.AddComponentParameter(107, "Data", DataSource.OrderByDescending(a => a.Bakiye).Take(10));
                    bodyBuilder.AddComponentParameter(108, "Width", "100%");
                    bodyBuilder.AddComponentParameter(109, "Height", "100%");
                    bodyBuilder.AddAttribute(110, "ChildContent", (RenderFragment)(chartBuilder =>
                    {
                        chartBuilder.OpenComponent<DxChartLegend>(111);
                        chartBuilder.AddComponentParameter(112, "Visible", true);
                        chartBuilder.AddComponentParameter(113, "Position", RelativePosition.Outside);
                        chartBuilder.AddComponentParameter(114, "HorizontalAlignment", DevExpress.Blazor.HorizontalAlignment.Center);
                        chartBuilder.CloseComponent();

                        chartBuilder.OpenComponent<DxChartTooltip>(116);
                        chartBuilder.AddComponentParameter(117, "Enabled", true);
                        chartBuilder.CloseComponent();

                        // The three bar series share Borclu as their argument, so each debtor gets
                        // its Borc, Alacak and Bakiye bars side by side, with values read as
                        // double.
                        chartBuilder.OpenComponent<DxChartBarSeries<AlacaklilarHesapDurumRaporuModel, string, double>>(119);
                        chartBuilder.AddComponentParameter(120, "Name", (string)Localizer["borc"]);
                        chartBuilder.AddComponentParameter(121, "ArgumentField", (Expression<Func<AlacaklilarHesapDurumRaporuModel, string>>)(item => item.Borclu));
                        chartBuilder.AddComponentParameter(122, "ValueField", (Expression<Func<AlacaklilarHesapDurumRaporuModel, double>>)(item => item.Borc));
                        chartBuilder.CloseComponent();

                        chartBuilder.OpenComponent<DxChartBarSeries<AlacaklilarHesapDurumRaporuModel, string, double>>(124);
                        chartBuilder.AddComponentParameter(125, "Name", (string)Localizer["alacak"]);
                        chartBuilder.AddComponentParameter(126, "ArgumentField", (Expression<Func<AlacaklilarHesapDurumRaporuModel, string>>)(item => item.Borclu));
                        chartBuilder.AddComponentParameter(127, "ValueField", (Expression<Func<AlacaklilarHesapDurumRaporuModel, double>>)(item => item.Alacak));
                        chartBuilder.CloseComponent();

                        chartBuilder.OpenComponent<DxChartBarSeries<AlacaklilarHesapDurumRaporuModel, string, double>>(129);
                        chartBuilder.AddComponentParameter(130, "Name", (string)Localizer["bakiye"]);
                        chartBuilder.AddComponentParameter(131, "ArgumentField", (Expression<Func<AlacaklilarHesapDurumRaporuModel, string>>)(item => item.Borclu));
                        chartBuilder.AddComponentParameter(132, "ValueField", (Expression<Func<AlacaklilarHesapDurumRaporuModel, double>>)(item => item.Bakiye));
                        chartBuilder.CloseComponent();
                    }));
                    bodyBuilder.CloseComponent();
                    bodyBuilder.CloseElement();
                    bodyBuilder.CloseElement();
                }

                // Kayıt sayısı
                bodyBuilder.OpenElement(133, "div");
                bodyBuilder.AddAttribute(134, "class", "d-flex justify-content-end pt-3");
                bodyBuilder.OpenElement(135, "span");
                bodyBuilder.AddAttribute(136, "class", "record-badge");
                // Uses the grid's ItemCount when both grid and its GridRef exist; otherwise, for
                // example before the grid is captured, it uses DataSource.Count. The localized
                // "kayitbulundu" text is the format string, with the count as its only argument.
                bodyBuilder.AddContent(137, string.Format((string)Localizer["kayitbulundu"], grid?.GridRef?.ItemCount ?? DataSource.Count));
                bodyBuilder.CloseElement();
                bodyBuilder.CloseElement();
            }));
            childBuilder.AddComponentReferenceCapture(138, value =>
            {
                gridView = (GridViewTemplate)value;
            });
            childBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        // Rendered outside both views so that error toasts from LoadGridDataInternal can appear
        // whichever view is visible.
        builder.OpenComponent<ToastProvider>(140);
        builder.AddComponentReferenceCapture(141, value =>
        {
            Toast = (ToastProvider)value;
        });
        builder.CloseComponent();

        // Inline styles define light and dark values for the CSS variables, switched by
        // data-bs-theme="dark", plus the classes used by the toggle buttons, the record badge and
        // the chart card.
        builder.AddMarkupContent(143, "<style>\r\n    :root {\r\n        --primary-gradient: linear-gradient(135deg, #667eea 0%, #764ba2 100%);\r\n        --success-gradient: linear-gradient(135deg, #48bb78 0%, #38a169 100%);\r\n        --card-bg: #ffffff;\r\n        --border-color: #e2e8f0;\r\n        --shadow-sm: 0 2px 8px rgba(0, 0, 0, 0.08);\r\n    }\r\n\r\n    [data-bs-theme=\"dark\"] {\r\n        --card-bg: #1e293b;\r\n        --border-color: #334155;\r\n        --shadow-sm: 0 2px 8px rgba(0, 0, 0, 0.3);\r\n    }\r\n\r\n    .toggle-container-compact {\r\n        display: flex;\r\n        background: var(--card-bg);\r\n        border: 1px solid var(--border-color);\r\n        border-radius: 8px;\r\n        padding: 4px;\r\n        gap: 4px;\r\n    }\r\n\r\n    .view-btn {\r\n        padding: 8px 16px;\r\n        border: none;\r\n        background: transparent;\r\n        border-radius: 6px;\r\n        cursor: pointer;\r\n        transition: all 0.2s ease;\r\n        color: #64748b;\r\n    }\r\n\r\n        .view-btn:hover {\r\n            background: rgba(102, 126, 234, 0.1);\r\n            color: #667eea;\r\n        }\r\n\r\n        .view-btn.active {\r\n            background: var(--primary-gradient);\r\n            color: white;\r\n            box-shadow: var(--shadow-sm);\r\n        }\r\n\r\n    .record-badge {\r\n        background: var(--card-bg);\r\n        border: 1px solid var(--border-color);\r\n        padding: 8px 16px;\r\n        border-radius: 8px;\r\n        font-size: 0.875rem;\r\n        font-weight: 500;\r\n    }\r\n\r\n    .ultra-chart-card {\r\n        background: var(--card-bg);\r\n        border: 1px solid var(--border-color);\r\n        border-radius: 12px;\r\n        padding: 20px;\r\n        box-shadow: var(--shadow-sm);\r\n    }\r\n\r\n    .chart-body {\r\n        position: relative;\r\n    }\r\n</style>");
    }

    #endregion

    #region Lifecycle Methods

    /// <summary>
    /// Runs synchronously because Api.Send and the ApiManager helpers return their results
    /// directly, so every lookup list is filled before the first render builds the filters. Each
    /// section follows the same pattern: load the list, build the -1-headed dropdown list, select
    /// -1 and put {-1} into the request.
    /// </summary>
    protected override void OnInitialized()
    {
        // Cari listesini API'den al
        var cariResponse = Api.Send<List<CariModel>>(EndPoints.GetAllCariList);
        // A response is accepted only when the HTTP status is OK and DURUM equals the success
        // message; otherwise the list is empty and the dropdown holds only the -1 entry.
        if (cariResponse.Status == HttpStatusCode.OK && cariResponse.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
        {
            CariListesi = cariResponse.Response.ICERIK ?? new List<CariModel>();
        }
        else
        {
            CariListesi = new List<CariModel>();
        }

        // Cari filtreleri için dropdown veri setleri
        CariDropdownData = new List<KeyValuePair<int, string>>
        {
            new KeyValuePair<int, string>(-1, Localizer["tumu"])
        };
        // Cari rows whose id is null are skipped because each key must be an int; the remaining
        // ids are cast with (int).
        CariDropdownData.AddRange(CariListesi.Where(s => s.id != null).Select(s => new KeyValuePair<int, string>((int)s.id, s.adi)));
        // First cannot throw here, because the -1 entry was added to the list just above.
        SelectedCariList = new List<KeyValuePair<int, string>>
        {
            CariDropdownData.First(x => x.Key == -1)
        };
        // Starts as {-1}, the same value LoadGridDataInternal uses when no cari filter is chosen.
        request.Cariler = new List<int> { -1 };

        // Personel listesi
        PersonelListesi = ApiManager.GetPersonelList(Api);

        // Personel filtreleri için dropdown veri setleri
        PersonelDropdownData = new List<KeyValuePair<int, string>>
        {
            new KeyValuePair<int, string>(-1, Localizer["tumu"])
        };
        // Personel with an a_id of zero or less are dropped, so no real entry can share a key with
        // the -1 sentinel.
        PersonelDropdownData.AddRange(PersonelListesi.Where(s => s.a_id > 0).Select(s => new KeyValuePair<int, string>(s.a_id, s.a_adi)));
        SelectedPersonelList = new List<KeyValuePair<int, string>>
        {
            PersonelDropdownData.First(x => x.Key == -1)
        };
        request.Personeller = new List<int> { -1 };

        // Şube listesi
        SubeListesi = ApiManager.GetSubeList(Api);

        // Şube filtreleri için dropdown veri setleri
        SubeDropdownData = new List<KeyValuePair<int, string>>
        {
            new KeyValuePair<int, string>(-1, Localizer["tumu"])
        };
        // As with personel, branches with an id of zero or less are left out of the dropdown.
        SubeDropdownData.AddRange(SubeListesi.Where(s => s.id > 0).Select(s => new KeyValuePair<int, string>(s.id, s.adi)));
        SelectedSubeList = new List<KeyValuePair<int, string>>
        {
            SubeDropdownData.First(x => x.Key == -1)
        };
        request.Subeler = new List<int> { -1 };

        // Hesap türü listesi
        var hesapTuruResponse = Api.Send<List<string>>(EndPoints.CariHesapTuruGetList);
        if (hesapTuruResponse.Status == HttpStatusCode.OK && hesapTuruResponse.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
        {
            // On failure HesapTuruList keeps its current value, which is the empty initial list on
            // first use, whereas CariListesi is reset explicitly.
            HesapTuruList = hesapTuruResponse.Response?.ICERIK ?? new List<string>();
        }

        // Hesap türü filtreleri için dropdown veri setleri
        HesapTuruDropdownData = new List<KeyValuePair<int, string>>
        {
            new KeyValuePair<int, string>(-1, Localizer["tumu"])
        };
        // The key is each item's index in the returned list. For example, three names give keys 0,
        // 1 and 2, so a selected type is sent in the request as its position, and the order of
        // CariHesapTuruGetList's result decides what each number refers to.
        HesapTuruDropdownData.AddRange(HesapTuruList.Select((s, i) => new KeyValuePair<int, string>(i, s)));
        SelectedHesapTuruList = new List<KeyValuePair<int, string>>
        {
            HesapTuruDropdownData.First(x => x.Key == -1)
        };
        request.HesapTuru = new List<int> { -1 };

        // Hesap grubu listesi
        var hesapGrubuResponse = Api.Send<List<CariHesapGrubuModel>>(EndPoints.CariHesapGrubuGetList);
        if (hesapGrubuResponse.Status == HttpStatusCode.OK && hesapGrubuResponse.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
        {
            HesapGrubuList = hesapGrubuResponse.Response?.ICERIK ?? new List<CariHesapGrubuModel>();
        }

        // Hesap grubu filtreleri için dropdown veri setleri
        HesapGrubuDropdownData = new List<KeyValuePair<int, string>>
        {
            new KeyValuePair<int, string>(-1, Localizer["tumu"])
        };
        // The key sent for an account group is the group's id.
        HesapGrubuDropdownData.AddRange(HesapGrubuList.Select(s => new KeyValuePair<int, string>(s.id, s.adi)));
        // The selection starts on the -1 entry, as for the other list filters.
        SelectedHesapGrubuList = new List<KeyValuePair<int, string>>
        {
            HesapGrubuDropdownData.First(x => x.Key == -1)
        };
        request.HesapGrubu = new List<int> { -1 };

        // Hesap durumu filtre dropdown datasını hazırla
        HesapDurumuDropdownData = new List<KeyValuePair<int, string>>
        {
            new KeyValuePair<int, string>(1, Localizer["aktif"]),
            new KeyValuePair<int, string>(2, Localizer["pasif"])
        };
        // Unlike the list filters, HesapDurumu is a single int, and -1 stands for no selected
        // status.
        request.HesapDurumu = -1;

        // Tolerans default değeri
        request.Tolerans = 0;

        // Grid kolonlarını konfigüre et
        InitializeColumnConfigs();

        // Footer butonlarını ayarla
        SetFooterButtons();

        base.OnInitialized();
    }

    /// <summary>
    /// Builds the footer fragment lazily: the tab layout invokes it with a context and gets a
    /// RenderFragment for the two buttons. It runs from OnInitialized and again on the first
    /// render.
    /// </summary>
    protected virtual void SetFooterButtons()
    {
        _footerFragment = context =>
        {
            return builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                // Refresh Button
                builder.OpenComponent<QuavinexTooltipButton>(2);
                builder.AddComponentParameter(3, nameof(QuavinexTooltipButton.TooltipText), Localizer["yenile"].Value);
                builder.AddComponentParameter(4, nameof(QuavinexTooltipButton.CssClass), "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddComponentParameter(5, nameof(QuavinexTooltipButton.IconCssClass), "bi bi-repeat fs-4");
                // The refresh button calls LoadGridData, which re-measures the window first, so a
                // resize across the 768px line changes which view's filters are read.
                builder.AddComponentParameter(6, nameof(QuavinexTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    await LoadGridData();
                }));
                builder.CloseComponent();

                builder.AddMarkupContent(7, "\r\n\r\n                ");

                // Close Button
                builder.OpenComponent<QuavinexTooltipButton>(8);
                builder.AddComponentParameter(9, nameof(QuavinexTooltipButton.TooltipText), Localizer["kapat"].Value);
                builder.AddComponentParameter(10, nameof(QuavinexTooltipButton.CssClass), "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddComponentParameter(11, nameof(QuavinexTooltipButton.IconCssClass), "fas fa-times fs-4");
                builder.AddComponentParameter(12, nameof(QuavinexTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // Asks the TabLayoutManager for the current layout; if there is none, the
                    // click does nothing.
                    TabPageLayout? layout = TabPageManager.GetTabLayout();
                    if (layout != null)
                        await layout.ClosePage(this, true);
                }));
                builder.CloseComponent();

                builder.CloseElement();
            };
        };

        // Queues a re-render so the new footer fragment is used; during OnInitialized this only
        // schedules the upcoming render.
        StateHasChanged();
    }

    /// <summary>
    /// Work runs only on the first render because component references are captured by then. The
    /// order is footer, then window measurement, then data load, then RefreshData so the mobile
    /// view picks up the new data.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            SetFooterButtons();
            await DetermineActiveViewSource();
            await LoadGridData();
            if (AlacaklilarHesapDurumRaporuMobilRef != null)
            {
                await AlacaklilarHesapDurumRaporuMobilRef.RefreshData();
            }
        }
        await base.OnAfterRenderAsync(firstRender);
    }

    /// <summary>
    /// Asks the browser through JS eval whether the window is narrower than 768px. Any exception
    /// from the interop call leaves the source as "desktop".
    /// </summary>
    private async Task DetermineActiveViewSource()
    {
        try
        {
            var isMobile = await JSRuntime.InvokeAsync<bool>("eval", "window.innerWidth < 768");
            _activeViewSource = isMobile ? "mobile" : "desktop";
        }
        catch
        {
            _activeViewSource = "desktop";
        }
    }

    /// <summary>
    /// A mobile-triggered load skips the width check because the caller already identifies the
    /// view; a null mobile reference yields a null filter component.
    /// </summary>
    protected async Task LoadGridDataFromMobile()
    {
        _activeViewSource = "mobile";
        await LoadGridDataInternal(AlacaklilarHesapDurumRaporuMobilRef?.filterComponent);
    }

    /// <summary>
    /// Same as the mobile path but reads the desktop GridViewTemplate's filter component.
    /// </summary>
    protected async Task LoadGridDataFromDesktop()
    {
        _activeViewSource = "desktop";
        await LoadGridDataInternal(gridView?.filterComponent);
    }

    protected async Task LoadGridData()
    {
        await DetermineActiveViewSource();
        Components.FilterComponent.FilterComponent? activeFilterComponent = null;
        // "mobile" reads the mobile component's filters, and any other value falls to the desktop
        // filters.
        if (_activeViewSource == "mobile")
        {
            activeFilterComponent = AlacaklilarHesapDurumRaporuMobilRef?.filterComponent;
        }
        else
        {
            activeFilterComponent = gridView?.filterComponent;
        }
        await LoadGridDataInternal(activeFilterComponent);
    }

    /// <summary>
    /// If activeFilterComponent is null, the request is not touched, so the post sends the defaults
    /// from OnInitialized or whatever the previous load left there.
    /// </summary>
    private async Task LoadGridDataInternal(Components.FilterComponent.FilterComponent? activeFilterComponent)
    {
        LoadingPanelVisible = true;
        if (activeFilterComponent != null)
        {
            // Each filter is found by its FilterName, and FilterValue1 holds the chosen keys as
            // comma-separated, possibly quoted text.
            var filters = activeFilterComponent.GetActiveFilters(false);

            // Hesap türü filtresi
            var hesapTuruFilter = filters.FirstOrDefault(l => l.FilterName == "hesapturu");
            if (hesapTuruFilter != null && !string.IsNullOrEmpty(hesapTuruFilter.FilterValue1))
            {
                // Splits on commas, trims whitespace and single quotes, then keeps only parsable
                // ints. For example, "'3', '7'" becomes [3, 7] and "'-1'" becomes [-1]. If no
                // piece parses, the list is replaced with {-1}.
                request.HesapTuru = hesapTuruFilter.FilterValue1.Split(",")
                    .Select(x => x.Trim().Trim('\''))
                    .Where(x => int.TryParse(x, out _))
                    .Select(x => int.Parse(x))
                    .ToList();
                if (!request.HesapTuru.Any())
                    request.HesapTuru = new List<int>() { -1 };
            }
            else
            {
                request.HesapTuru = new List<int> { -1 };
            }

            // Cari filtresi
            var cariFilter = filters.FirstOrDefault(l => l.FilterName == "cari");
            if (cariFilter != null && !string.IsNullOrEmpty(cariFilter.FilterValue1))
            {
                // The same comma-split parsing as the hesap türü filter, yielding {-1} when empty
                // or unparsable.
                request.Cariler = cariFilter.FilterValue1.Split(",")
                    .Select(x => x.Trim().Trim('\''))
                    .Where(x => int.TryParse(x, out _))
                    .Select(x => int.Parse(x))
                    .ToList();
                if (!request.Cariler.Any())
                    request.Cariler = new List<int>() { -1 };
            }
            else
            {
                request.Cariler = new List<int> { -1 };
            }

            // Personel filtresi
            var personelFilter = filters.FirstOrDefault(l => l.FilterName == "personel");
            if (personelFilter != null && !string.IsNullOrEmpty(personelFilter.FilterValue1))
            {
                // Same parsing rules; personel keys are a_id values from the dropdown.
                request.Personeller = personelFilter.FilterValue1.Split(",")
                    .Select(x => x.Trim().Trim('\''))
                    .Where(x => int.TryParse(x, out _))
                    .Select(x => int.Parse(x))
                    .ToList();
                if (!request.Personeller.Any())
                    request.Personeller = new List<int>() { -1 };
            }
            else
            {
                request.Personeller = new List<int> { -1 };
            }

            // Hesap grubu filtresi
            var hesapGrubuFilter = filters.FirstOrDefault(l => l.FilterName == "hesapgrubu");
            if (hesapGrubuFilter != null && !string.IsNullOrEmpty(hesapGrubuFilter.FilterValue1))
            {
                // Same parsing rules; the keys are the account group ids from the dropdown.
                request.HesapGrubu = hesapGrubuFilter.FilterValue1.Split(",")
                    .Select(x => x.Trim().Trim('\''))
                    .Where(x => int.TryParse(x, out _))
                    .Select(x => int.Parse(x))
                    .ToList();
                if (!request.HesapGrubu.Any())
                    request.HesapGrubu = new List<int>() { -1 };
            }
            else
            {
                request.HesapGrubu = new List<int> { -1 };
            }

            // Hesap durumu filtresi (tekli seçim)
            var hesapDurumuFilter = filters.FirstOrDefault(l => l.FilterName == "hesapdurumu");
            if (hesapDurumuFilter != null && !string.IsNullOrEmpty(hesapDurumuFilter.FilterValue1))
            {
                // A single value is trimmed, stripped of quotes and parsed, so "'2'" gives 2. A
                // list such as "'1','2'" becomes "1','2" after trimming, fails TryParse and gives
                // -1.
                if (int.TryParse(hesapDurumuFilter.FilterValue1.Trim().Trim('\''), out var durumValue))
                {
                    request.HesapDurumu = durumValue;
                }
                else
                {
                    request.HesapDurumu = -1;
                }
            }
            else
            {
                request.HesapDurumu = -1;
            }

            var subeFilter = filters.FirstOrDefault(l => l.FilterName == "sube");
            // The branch filter is read last, with the same comma-split rules and the {-1}
            // fallback.
            if (subeFilter != null && !string.IsNullOrEmpty(subeFilter.FilterValue1))
            {
                request.Subeler = subeFilter.FilterValue1.Split(",")
                    .Select(x => x.Trim().Trim('\''))
                    .Where(x => int.TryParse(x, out _))
                    .Select(x => int.Parse(x))
                    .ToList();
                if (!request.Subeler.Any())
                    request.Subeler = new List<int>() { -1 };
            }
            else
            {
                request.Subeler = new List<int> { -1 };
            }
        }

        // Turns on the mobile view's loading state alongside LoadingPanelVisible, which was set at
        // the top of the method.
        if (AlacaklilarHesapDurumRaporuMobilRef != null)
            await AlacaklilarHesapDurumRaporuMobilRef.SetLoading(true);

        try
        {
            // The token comes from CustomAuthStateProvider. If authProvider is another type, the
            // cast throws InvalidCastException, which the catch below shows as a toast.
            string authToken = ((CustomAuthStateProvider)authProvider).UserToken;

            var httpClient = Api.GetHttpClient(authToken);

            // Joins ApiHelper.BaseAddress with the report path; ToAbsoluteUri resolves a relative
            // result against the app's base URI.
            var url = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + "/api/Bi/AlacakliHesapDurumRaporu");

            // The whole request is serialized with Newtonsoft, including Tolerans and any -1
            // sentinels.
            var _json = JsonConvert.SerializeObject(request);

            var content = new StringContent(_json, Encoding.UTF8, "application/json");

            var _response = await httpClient.PostAsync(url, content);

            if (_response.IsSuccessStatusCode)
            {
                string __content = await _response.Content.ReadAsStringAsync();

                // The body is wrapped in ResultsModel and only ICERIK is read; a null body or a
                // null ICERIK gives an empty list.
                var response = JsonConvert.DeserializeObject<QUAVINEXModels.Models.Results.ResultsModel<List<AlacaklilarHesapDurumRaporuModel>>>(__content);

                DataSource = response?.ICERIK?.ToList() ?? new List<AlacaklilarHesapDurumRaporuModel>();
            }
            else
            {
                // A non-success status empties the view. The return still runs the finally block,
                // so the loading indicators are cleared.
                DataSource = new List<AlacaklilarHesapDurumRaporuModel>();
                return;
            }
        }
        catch (Exception ex)
        {
            // On an exception DataSource keeps its previous rows. The toast call is
            // null-conditional because Toast exists only after the first render.
            Toast?.ShowError("Bir Sorunla karşılaştım! " + ex.Message);
        }
        finally
        {
            // Runs after success, a non-success status and exceptions alike, hiding both loading
            // indicators.
            LoadingPanelVisible = false;

            if (AlacaklilarHesapDurumRaporuMobilRef != null)
                await AlacaklilarHesapDurumRaporuMobilRef.SetLoading(false);

            // InvokeAsync runs StateHasChanged on the renderer's dispatcher, so the new DataSource
            // reaches the mobile view, grid and chart.
            await InvokeAsync(StateHasChanged);

            // The grid is reloaded only in table mode and only once captured; in chart mode the
            // re-render above already feeds the chart the new rows.
            if (!ShowChart && grid != null)
            {
                grid?.Reload();
            }
        }
    }

    public void Dispose()
    {
    }

    #endregion

    #region Grid Configuration Methods

    /// <summary>
    /// An expression-bodied property, so every render receives a new GridConfig object with the
    /// same settings.
    /// </summary>
    private GridConfig GridConfig => new()
    {
        Id = "grid-alacaklilar-hesap-durumu",
        Height = "calc(100vh - 100px)",
        EnablePaging = true,
        ShowSelectionColumn = false,
        ShowRowContextMenu = false,
        SelectionMode = GridSelectionMode.Single,
    };

    /// <summary>
    /// Adds the columns in display order; columnIndex++ numbers them 0 to 6, and the three amount
    /// columns are right-aligned.
    /// </summary>
    protected void InitializeColumnConfigs()
    {
        var builder = new GridColumnsBuilder();
        int columnIndex = 0;

        builder.AddReadOnlyColumn(Localizer["borclu"], nameof(AlacaklilarHesapDurumRaporuModel.Borclu), columnIndex++)
               .MinWidth(150).Width("auto");

        builder.AddReadOnlyColumn(Localizer["borckodu"], nameof(AlacaklilarHesapDurumRaporuModel.BorcKodu), columnIndex++)
               .MinWidth(120).Width("auto");

        builder.AddReadOnlyColumn(Localizer["borc"], nameof(AlacaklilarHesapDurumRaporuModel.Borc), columnIndex++)
               .MinWidth(120).Width("auto").AlignRight();

        builder.AddReadOnlyColumn(Localizer["alacak"], nameof(AlacaklilarHesapDurumRaporuModel.Alacak), columnIndex++)
               .MinWidth(120).Width("auto").AlignRight();

        builder.AddReadOnlyColumn(Localizer["bakiye"], nameof(AlacaklilarHesapDurumRaporuModel.Bakiye), columnIndex++)
               .MinWidth(120).Width("auto").AlignRight();

        builder.AddReadOnlyColumn(Localizer["sube"], nameof(AlacaklilarHesapDurumRaporuModel.Sube), columnIndex++)
               .MinWidth(120).Width("auto");

        builder.AddReadOnlyColumn(Localizer["personel"], nameof(AlacaklilarHesapDurumRaporuModel.Personel), columnIndex++)
             .MinWidth(120).Width("auto");

        // Runs once from OnInitialized; the same column list is passed to the YGrid on every
        // render.
        GridColumns = builder.Build();
    }

    #endregion
}
