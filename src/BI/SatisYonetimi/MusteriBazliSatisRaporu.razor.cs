/*
 * Renders a customer-based sales report that shows the same data in two layouts: a mobile
 * component on narrow screens, and a desktop grid or bar chart with a filter panel on wider
 * screens. On initialization it fetches the customer list, builds a dropdown whose first entry has
 * key -1 meaning all customers, and sets the request to the current calendar year. After the first
 * render it measures the window to pick the active layout and reads that layout's filter component
 * into the shared request. It then posts the request as JSON to the BI endpoint and stores the
 * rows in DataSource. Both layouts share request and DataSource, and loading indicators on both
 * are switched on before each request and off after it.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Rapor.Bi.BiModel;
using QUAVINEXModels.Models.Rapor.Bi.BiRequest;
using QUAVINEXModels.Models.Results;
using QUAVINEXModels.Utilities;
using Client.Components.Attributes;
using Client.Components.FilterComponent;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Pages.BI.SatisYonetimi.SatisYonetimiMobil;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using GridSelectionMode = Client.Components.General.Y_Grid.GridSelectionMode;

namespace Client.Pages.BI.SatisYonetimi
{
    /// <summary>
    /// Page hosted by the tab layout through ITabLayoutPage; its markup is built directly in
    /// BuildRenderTree and the helper methods, so the sequence numbers inside each builder method
    /// must stay fixed for Blazor's diffing to match elements between renders.
    /// </summary>
    public class MusteriBazliSatisRaporu : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Not injected: it is filled by the reference capture in BuildRenderTree, so it is null
        /// until the first render completes, which is why the error path calls it with Toast?.
        /// </summary>
        protected ToastProvider Toast { get; set; }
        [Inject] private IJSRuntime JSRuntime { get; set; }
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] MessageBoxManager messageBoxManager { get; set; }
        [Inject] AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        public string Title { get; set; } = "Müşteri Bazlı Satış Raporu";
        /// <summary>
        /// Also passed as pageId to GridViewTemplate in RenderGridView.
        /// </summary>
        public string Id { get; set; } = "rapor_musteribazlisatis";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.DefaultForReadonly;

        /// <summary>
        /// Starts true so the desktop loading panel covers the grid until the first load in
        /// LoadGridDataInternal switches it off.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; } = true;
        protected List<GridColumnConfig> GridColumns { get; set; } = new();
        /// <summary>
        /// Replaced with a new list on each successful or failed response; the mobile component,
        /// the grid and the chart all read this one property.
        /// </summary>
        protected List<MusteriBazliSatisRaporuModel> DataSource { get; set; } = new();
        /// <summary>
        /// Filled in OnInitialized, overwritten from the active filter component on every load and
        /// by the change handlers; it is also handed to the mobile component as a parameter.
        /// </summary>
        protected MusteriBazliSatisRaporuRequestModel request { get; set; } = new();
        protected List<CariModel> MusteriListesi { get; set; } = new();
        /// <summary>
        /// Key -1 stands for all customers; the other keys are customer ids from MusteriListesi.
        /// </summary>
        protected List<KeyValuePair<int, string>> MusteriDropdownData { get; set; } = new();
        protected IEnumerable<KeyValuePair<int, string>> SelectedMusteriList { get; set; } = new List<KeyValuePair<int, string>>();
        /// <summary>
        /// Holds "desktop" or "mobile" and decides whose filter component LoadGridData reads.
        /// </summary>
        private string _activeViewSource = "desktop";

        /// <summary>
        /// Raw CSS emitted at the end of the render tree; it defines colour variables with darker
        /// overrides when data-bs-theme is dark, and the classes are used by the view toggle,
        /// record badge and chart card in RenderGridBody.
        /// </summary>
        private const string PageStyles = @"<style>
    :root {
        --primary-gradient: linear-gradient(135deg, #667eea 0%, #764ba2 100%);
        --success-gradient: linear-gradient(135deg, #48bb78 0%, #38a169 100%);
        --card-bg: #ffffff;
        --border-color: #e2e8f0;
        --shadow-sm: 0 2px 8px rgba(0, 0, 0, 0.08);
    }

    [data-bs-theme=""dark""] {
        --card-bg: #1e293b;
        --border-color: #334155;
        --shadow-sm: 0 2px 8px rgba(0, 0, 0, 0.3);
    }

    .toggle-container-compact {
        display: flex;
        background: var(--card-bg);
        border: 1px solid var(--border-color);
        border-radius: 8px;
        padding: 4px;
        gap: 4px;
    }

    .view-btn {
        padding: 8px 16px;
        border: none;
        background: transparent;
        border-radius: 6px;
        cursor: pointer;
        transition: all 0.2s ease;
        color: #64748b;
    }

        .view-btn:hover {
            background: rgba(102, 126, 234, 0.1);
            color: #667eea;
        }

        .view-btn.active {
            background: var(--primary-gradient);
            color: white;
            box-shadow: var(--shadow-sm);
        }

    .record-badge {
        background: var(--card-bg);
        border: 1px solid var(--border-color);
        padding: 8px 16px;
        border-radius: 8px;
        font-size: 0.875rem;
        font-weight: 500;
    }

    .ultra-chart-card {
        background: var(--card-bg);
        border: 1px solid var(--border-color);
        border-radius: 12px;
        padding: 20px;
        box-shadow: var(--shadow-sm);
    }

    .chart-body {
        position: relative;
    }
</style>";

        /// <summary>
        /// Both the mobile and the desktop subtrees are always rendered and only hidden by
        /// Bootstrap display classes, so both components exist and capture their references, which
        /// lets the loading code reach either filter component.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            // In a popup the root fills its container; otherwise it gets horizontal margins.
            __builder.AddAttribute(1, "class", FromPopup ? "d-flex flex-column h-100 w-100 position-relative" : "d-flex flex-column mx-2");

            // Mobil görünüm
            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "class", "d-block d-md-none");
            // The mobile view receives the same data and request objects and asks this page to
            // load through OnDataLoad, which marks the mobile layout as active.
            __builder.OpenComponent<MusteriBazliSatisRaporuMobil>(4);
            __builder.AddComponentParameter(5, "DataSource", DataSource);
            __builder.AddComponentParameter(6, "request", request);
            __builder.AddComponentParameter(7, "MusteriDropdownData", MusteriDropdownData);
            __builder.AddComponentParameter(8, "SelectedMusteriList", SelectedMusteriList);
            __builder.AddComponentParameter(9, "OnDataLoad", EventCallback.Factory.Create(this, LoadGridDataFromMobile));
            // The reference is assigned after rendering, so MusteriBazliSatisRaporuMobilRef is
            // null during OnInitialized and the first render.
            __builder.AddComponentReferenceCapture(10, reference => MusteriBazliSatisRaporuMobilRef = (MusteriBazliSatisRaporuMobil)reference);
            __builder.CloseComponent();
            __builder.CloseElement();

            // Masaüstü görünüm
            __builder.OpenElement(11, "div");
            __builder.AddAttribute(12, "class", "d-none d-md-block");
            __builder.OpenComponent<LoadingPanelComponent>(13);
            __builder.AddComponentParameter(14, "Visible", LoadingPanelVisible);
            // Two-way binding: the panel can hide itself and the new value is written back into
            // LoadingPanelVisible.
            __builder.AddComponentParameter(15, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => LoadingPanelVisible = value));
            __builder.AddAttribute(16, "ChildContent", new RenderFragment(RenderGridView));
            __builder.CloseComponent();
            __builder.CloseElement();

            __builder.CloseElement();

            __builder.OpenComponent<ToastProvider>(17);
            __builder.AddComponentReferenceCapture(18, reference => Toast = (ToastProvider)reference);
            __builder.CloseComponent();

            __builder.AddMarkupContent(19, PageStyles);
        }

        /// <summary>
        /// Wraps filters and grid body in GridViewTemplate; applying filters there calls
        /// LoadGridDataFromDesktop, and the captured gridView gives access to its filterComponent.
        /// </summary>
        private void RenderGridView(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridViewTemplate>(0);
            builder.AddComponentParameter(1, "pageId", Id);
            builder.AddComponentParameter(2, "gridId", "MusteriBazliSatisRaporuModel");
            builder.AddComponentParameter(3, "FilterApply", EventCallback.Factory.Create(this, LoadGridDataFromDesktop));
            builder.AddAttribute(4, "Filters", new RenderFragment(RenderFilters));
            builder.AddAttribute(5, "GridBody", new RenderFragment(RenderGridBody));
            builder.AddComponentReferenceCapture(6, reference => gridView = (GridViewTemplate)reference);
            builder.CloseComponent();
        }

        /// <summary>
        /// The filter names "tarih" and "musteri" must match the FilterName lookups in
        /// LoadGridDataInternal, or the chosen values are never copied into the request.
        /// </summary>
        private void RenderFilters(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DateFilterComponent>(0);
            builder.AddComponentParameter(1, "Caption", (string)Localizer["tarih"]);
            builder.AddComponentParameter(2, "Name", "tarih");
            // Defaults to the ThisYear entry of the shared date selection list.
            builder.AddComponentParameter(3, "DefaultDate", Constants.GetDateSelectionDates().FirstOrDefault(x => x.Key == (int)DateSelectionFilterEnum.ThisYear));
            builder.CloseComponent();

            builder.OpenComponent<CustomFilterComponent<KeyValuePair<int, string>>>(4);
            builder.AddComponentParameter(5, "Items", MusteriDropdownData);
            builder.AddComponentParameter(6, "Caption", Localizer["musteri"].Value);
            builder.AddComponentParameter(7, "Name", "musteri");
            builder.AddComponentParameter(8, "TextFieldName", "Value");
            builder.AddComponentParameter(9, "ValueFieldName", "Key");
            // Default key -1 matches the all-customers entry at the head of MusteriDropdownData.
            builder.AddComponentParameter(10, "DefaultValue", new KeyValuePair<int, string>(-1, Localizer["tumu"].Value));
            builder.CloseComponent();
        }

        /// <summary>
        /// Draws the table/chart toggle, then either the grid or the chart depending on ShowChart,
        /// then a badge with the record count.
        /// </summary>
        private void RenderGridBody(RenderTreeBuilder builder)
        {
            // Tablo / grafik geçiş düğmeleri
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex justify-content-end align-items-center mb-3 gap-2");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "toggle-container-compact");

            builder.OpenElement(4, "button");
            builder.AddAttribute(5, "class", "view-btn " + (!ShowChart ? "active" : ""));
            // The callback is bound to this component, so after ShowChart changes the page
            // re-renders and swaps grid and chart.
            builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowChart = false));
            builder.AddMarkupContent(7, "<i class=\"fas fa-table\"></i>");
            builder.CloseElement();

            builder.OpenElement(8, "button");
            builder.AddAttribute(9, "class", "view-btn " + (ShowChart ? "active" : ""));
            builder.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowChart = true));
            builder.AddMarkupContent(11, "<i class=\"fas fa-chart-line\"></i>");
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            // Only one of grid and chart is in the tree at a time.
            if (!ShowChart)
            {
                builder.OpenComponent<YGrid<MusteriBazliSatisRaporuModel>>(12);
                builder.AddComponentParameter(13, "Config", GridConfig);
                builder.AddComponentParameter(14, "Columns", GridColumns);
                builder.AddComponentParameter(15, "DataSource", DataSource);
                builder.AddComponentParameter(16, "IsReadOnly", true);
                builder.AddComponentReferenceCapture(17, reference => grid = (YGrid<MusteriBazliSatisRaporuModel>)reference);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(18, "div");
                builder.AddAttribute(19, "class", "ultra-chart-card");
                builder.AddAttribute(20, "style", "height: calc(100vh - 100px)");
                builder.OpenElement(21, "div");
                builder.AddAttribute(22, "class", "chart-body");
                builder.AddAttribute(23, "style", "height: 100%;");

                // Genel tutara göre ilk 10 müşteri
                builder.OpenComponent<DxChart<MusteriBazliSatisRaporuModel>>(24);
                // Only the ten customers with the highest GenelTutar are charted; with 25 rows,
                // the 15 smallest totals are left out, and with fewer than ten rows all of them
                // are shown, highest first.
                builder.AddComponentParameter(25, "Data", DataSource.OrderByDescending(a => a.GenelTutar).Take(10));
                builder.AddComponentParameter(26, "Width", "100%");
                builder.AddComponentParameter(27, "Height", "100%");
                builder.AddAttribute(28, "ChildContent", new RenderFragment(RenderChartContent));
                builder.CloseComponent();

                builder.CloseElement();
                builder.CloseElement();
            }

            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "d-flex justify-content-end pt-3");
            builder.OpenElement(31, "span");
            builder.AddAttribute(32, "class", "record-badge");
            // The kayitbulundu resource is used as a format string with the count as its first
            // argument; the count comes from the grid when both grid and its GridRef exist,
            // otherwise from DataSource.Count.
            builder.AddContent(33, string.Format((string)Localizer["kayitbulundu"], grid?.GridRef?.ItemCount ?? DataSource.Count));
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Adds a centred outside legend, tooltips and three bar series, so each customer gets a
        /// group of three bars.
        /// </summary>
        private void RenderChartContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxChartLegend>(0);
            builder.AddComponentParameter(1, "Visible", true);
            builder.AddComponentParameter(2, "Position", RelativePosition.Outside);
            builder.AddComponentParameter(3, "HorizontalAlignment", HorizontalAlignment.Center);
            builder.CloseComponent();

            builder.OpenComponent<DxChartTooltip>(4);
            builder.AddComponentParameter(5, "Enabled", true);
            builder.CloseComponent();

            AddBarSeries(builder, 6, Localizer["netmiktar"], item => item.NetMiktar);
            AddBarSeries(builder, 7, Localizer["kdvharicnettutar"], item => item.KDVHaricNetTutar);
            AddBarSeries(builder, 8, Localizer["geneltutar"], item => item.GenelTutar);
        }

        /// <summary>
        /// Each series sits in its own region so its inner sequence numbers can start at 0 without
        /// clashing with the other series; the region numbers passed in (6, 7, 8) must stay
        /// distinct and follow those used before them in RenderChartContent.
        /// </summary>
        private static void AddBarSeries(RenderTreeBuilder builder, int region, string name, Expression<Func<MusteriBazliSatisRaporuModel, double>> valueField)
        {
            builder.OpenRegion(region);
            builder.OpenComponent<DxChartBarSeries<MusteriBazliSatisRaporuModel, string, double>>(0);
            builder.AddComponentParameter(1, "Name", name);
            // Bars are grouped on the x-axis by customer name.
            builder.AddComponentParameter(2, "ArgumentField", (Expression<Func<MusteriBazliSatisRaporuModel, string>>)(item => item.Cari));
            builder.AddComponentParameter(3, "ValueField", valueField);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// The customer list is requested synchronously before the first render; a non-OK status, a
        /// DURUM other than the success message, or a null ICERIK all leave an empty list, so the
        /// dropdown then holds only the all-customers entry.
        /// </summary>
        protected override void OnInitialized()
        {
            // Müşteri listesini çek
            var result = Api.Send<List<CariModel>>(EndPoints.GetAllCariList, null);
            if (result.Status == System.Net.HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    MusteriListesi = result.Response.ICERIK ?? new List<CariModel>();
                }
                else
                {
                    MusteriListesi = new List<CariModel>();
                }
            }
            else
            {
                MusteriListesi = new List<CariModel>();
            }

            // Müşteri dropdown'ını hazırla: ilk eleman "Tümü", sonra müşteri listesi
            MusteriDropdownData = new List<KeyValuePair<int, string>> { new KeyValuePair<int, string>(-1, Localizer["tumu"]) };
            MusteriDropdownData.AddRange(
                MusteriListesi.Where(s => s.id.HasValue).Select(s => new KeyValuePair<int, string>(s.id.Value, s.adi))
            );

            // Varsayılan olarak "Tümü" seçili
            SelectedMusteriList = new List<KeyValuePair<int, string>> { MusteriDropdownData.First(x => x.Key == -1) };
            request.Musteriler = new List<int> { -1 };

            // These dates stay in force until a date filter supplies both a start and an end
            // value.
            request.BaslangicTarihi = new DateTime(DateTime.Now.Year, 1, 1);
            request.BitisTarihi = new DateTime(DateTime.Now.Year, 12, 31);

            // Columns are built before the first render so the grid has them when it first
            // appears.
            InitializeColumnConfigs();
            SetFooterButtons();

            base.OnInitialized();
        }

        /// <summary>
        /// Stores a footer fragment that the tab layout reads through FooterFragment: a refresh
        /// button that reruns LoadGridData, and a close button that asks the current tab layout to
        /// close this page when one is available.
        /// </summary>
        protected virtual void SetFooterButtons()
        {
            _footerFragment = context => __builder =>
            {
                __builder.OpenElement(0, "div");
                __builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                __builder.OpenComponent<QuavinexTooltipButton>(2);
                __builder.AddComponentParameter(3, "TooltipText", Localizer["yenile"].Value);
                __builder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                __builder.AddComponentParameter(5, "IconCssClass", "bi bi-repeat fs-4");
                __builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () => { await LoadGridData(); }));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(7);
                __builder.AddComponentParameter(8, "TooltipText", Localizer["kapat"].Value);
                __builder.AddComponentParameter(9, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                __builder.AddComponentParameter(10, "IconCssClass", "fas fa-times fs-4");
                __builder.AddComponentParameter(11, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    var _tabPageManager = TabPageManager.GetTabLayout();
                    if (_tabPageManager != null)
                        await _tabPageManager.ClosePage(this, true);
                }));
                __builder.CloseComponent();

                __builder.CloseElement();
            };
            StateHasChanged();
        }

        /// <summary>
        /// Loading waits for the first render because the filter components and the mobile
        /// reference are only captured once the tree has been rendered.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Rebuilt here as well as in OnInitialized, and StateHasChanged inside it
                // re-renders the page with the footer.
                SetFooterButtons();

                // 1) aktif view'i tespit et (ekran genişliğine bakarak)
                await DetermineActiveViewSource();

                // 2) Veriyi aktif view'in filtre bileşeninden çek ve gönder
                await LoadGridData(); // internal olarak aktif bileşeni kullanacaktır

                // Mobil bileşen varsa onun verisini de yenile
                if (MusteriBazliSatisRaporuMobilRef != null)
                {
                    // The mobile component also refreshes its own data once the page has loaded.
                    await MusteriBazliSatisRaporuMobilRef.RefreshData();
                }
            }

            await base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// Evaluates the window width in the browser; below 768 pixels, which is the Bootstrap md
        /// breakpoint used by the d-md-none and d-md-block classes, the mobile layout is taken as
        /// active. For example, a 500 px window gives "mobile" and 1024 px gives "desktop". Any
        /// JavaScript failure falls back to desktop.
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

        // Mobil'den çağrılınca: aktif kaynağı mobile yap ve o bileşeni kullan
        protected async Task LoadGridDataFromMobile()
        {
            // The width is not measured here: the call came from the mobile component, so its
            // filters are used.
            _activeViewSource = "mobile";
            await LoadGridDataInternal(MusteriBazliSatisRaporuMobilRef?.filterComponent);
        }

        /// <summary>
        /// Called by GridViewTemplate when filters are applied, so the desktop filter component is
        /// read.
        /// </summary>
        protected async Task LoadGridDataFromDesktop()
        {
            _activeViewSource = "desktop";
            await LoadGridDataInternal(gridView?.filterComponent);
        }

        // Genel yükleme: hangi UI aktifse onun filtre componentini kullanır
        protected async Task LoadGridData()
        {
            // The width is measured again on every call, so the refresh button and the change
            // handlers follow the layout that is visible now.
            await DetermineActiveViewSource();
            FilterComponent activeFilterComponent = null;
            if (_activeViewSource == "mobile")
                activeFilterComponent = MusteriBazliSatisRaporuMobilRef?.filterComponent;
            else
                activeFilterComponent = gridView?.filterComponent;

            await LoadGridDataInternal(activeFilterComponent);
        }

        /// <summary>
        /// With a null filter component the request keeps its earlier values, for example the
        /// current year and customer -1 from OnInitialized.
        /// </summary>
        private async Task LoadGridDataInternal(Client.Components.FilterComponent.FilterComponent activeFilterComponent)
        {
            LoadingPanelVisible = true;

            if (activeFilterComponent != null)
            {
                var filtreler = activeFilterComponent.GetActiveFilters();

                var dateFilter = filtreler.FirstOrDefault(l => l.FilterName == "tarih");
                // Dates change only when both ends are present; a filter with only one end leaves
                // the previous range in place.
                if (dateFilter != null && !string.IsNullOrEmpty(dateFilter.FilterValue1) && !string.IsNullOrEmpty(dateFilter.FilterValue2))
                {
                    request.BaslangicTarihi = DateTime.Parse(dateFilter.FilterValue1);
                    request.BitisTarihi = DateTime.Parse(dateFilter.FilterValue2);
                }

                var musteriFilter = filtreler.FirstOrDefault(l => l.FilterName == "musteri");
                if (musteriFilter != null && !string.IsNullOrEmpty(musteriFilter.FilterValue1))
                {
                    // FilterValue1 is a comma list whose items may be quoted; for example "'12',
                    // '7', x" gives [12, 7], because the non-numeric item is dropped.
                    var musteriIds = musteriFilter.FilterValue1.Split(',')
                        .Select(x => x.Trim().Trim('\''))
                        .Where(x => int.TryParse(x, out _))
                        .Select(x => int.Parse(x))
                        .ToList();
                    // If nothing parses, or there is no customer filter, the request falls back to
                    // [-1], meaning all customers.
                    request.Musteriler = !musteriIds.Any() ? new List<int> { -1 } : musteriIds;
                }
                else
                {
                    request.Musteriler = new List<int> { -1 };
                }
            }

            if (MusteriBazliSatisRaporuMobilRef != null)
                await MusteriBazliSatisRaporuMobilRef.SetLoading(true);

            try
            {
                // The bearer token comes from the app's own auth state provider, and the endpoint
                // address is built from ApiHelper.BaseAddress.
                string token = ((CustomAuthStateProvider)authProvider).UserToken;
                HttpClient client = Api.GetHttpClient(token);
                Uri absoluteUri = Navigation.ToAbsoluteUri($"{ApiHelper.BaseAddress}/api/Bi/MusteriBazliSatisRaporu");
                var json = JsonConvert.SerializeObject(request);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                HttpResponseMessage response = await client.PostAsync(absoluteUri, content);

                if (response.IsSuccessStatusCode)
                {
                    var responseContent = await response.Content.ReadAsStringAsync();
                    var dataObject = JsonConvert.DeserializeObject<ResultsModel<List<MusteriBazliSatisRaporuModel>>>(responseContent);
                    // A body that does not parse into a list, or one with no ICERIK, gives an
                    // empty DataSource instead of null, so the grid, chart and count always have a
                    // list.
                    DataSource = dataObject?.ICERIK?.ToList() ?? new List<MusteriBazliSatisRaporuModel>();
                }
                else
                {
                    // A non-success status clears the report, while an exception shows a toast and
                    // keeps the previous rows.
                    DataSource = new List<MusteriBazliSatisRaporuModel>();
                }
            }
            catch (Exception err)
            {
                Toast?.ShowError("Bir Sorunla karşılaştım! " + err.Message);
            }

            // Runs after both the success and the error paths, so the loading indicators are
            // always switched off.
            LoadingPanelVisible = false;
            if (MusteriBazliSatisRaporuMobilRef != null)
                await MusteriBazliSatisRaporuMobilRef.SetLoading(false);

            // InvokeAsync queues the re-render on the component's dispatcher, because this method
            // may finish on a continuation after awaited calls.
            await InvokeAsync(StateHasChanged);

            // The grid is reloaded only in table mode and only after its reference has been
            // captured.
            if (!ShowChart && grid != null)
            {
                grid?.Reload();
            }
        }

        protected GridViewTemplate gridView { get; set; }
        protected YGrid<MusteriBazliSatisRaporuModel> grid { get; set; }
        /// <summary>
        /// False by default, so the page opens on the table.
        /// </summary>
        protected bool ShowChart { get; set; } = false;

        /// <summary>
        /// Adds four read-only columns whose order values are 0 to 3 through order++; the three
        /// numeric columns are right-aligned. Each field name must match a property of
        /// MusteriBazliSatisRaporuModel.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var builder = new GridColumnsBuilder();
            int order = 0;

            builder.AddReadOnlyColumn(Localizer["cari"], nameof(MusteriBazliSatisRaporuModel.Cari), order++)
                .MinWidth(150).Width("auto");

            builder.AddReadOnlyColumn(Localizer["netmiktar"], nameof(MusteriBazliSatisRaporuModel.NetMiktar), order++)
                .MinWidth(120).Width("auto").AlignRight();

            builder.AddReadOnlyColumn(Localizer["kdvharicnettutar"], nameof(MusteriBazliSatisRaporuModel.KDVHaricNetTutar), order++)
                .MinWidth(150).Width("auto").AlignRight();

            builder.AddReadOnlyColumn(Localizer["geneltutar"], nameof(MusteriBazliSatisRaporuModel.GenelTutar), order++)
                .MinWidth(120).Width("auto").AlignRight();

            GridColumns = builder.Build();
        }

        /// <summary>
        /// An expression-bodied property, so every render hands the grid a new GridConfig instance.
        /// </summary>
        protected GridConfig GridConfig => new()
        {
            Id = "grid-musterilere-gore-satis",
            Height = "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = false,
            ShowRowContextMenu = false,
            SelectionMode = GridSelectionMode.Single,
        };

        /// <summary>
        /// If the selection contains -1 at all, it is reduced to the single all-customers entry;
        /// for example {-1, 5} becomes {-1}, while {5, 9} sends [5, 9]. In both cases the report is
        /// then reloaded.
        /// </summary>
        private async Task OnMusteriChanged(IEnumerable<KeyValuePair<int, string>> selectedMusteriler)
        {
            if (selectedMusteriler.Any(x => x.Key == -1))
            {
                SelectedMusteriList = new List<KeyValuePair<int, string>> { MusteriDropdownData.First(x => x.Key == -1) };
                request.Musteriler = new List<int> { -1 };
            }
            else
            {
                SelectedMusteriList = selectedMusteriler;
                request.Musteriler = selectedMusteriler.Select(x => x.Key).ToList();
            }
            await LoadGridData();
        }

        /// <summary>
        /// The new start date is kept, then LoadGridData reloads; if the active filter has both
        /// date values, they overwrite it.
        /// </summary>
        private async Task OnBaslangicTarihiChanged(DateTime date)
        {
            request.BaslangicTarihi = date;
            await LoadGridData();
        }

        /// <summary>
        /// Same as the start date handler: the end date is kept unless a complete date filter
        /// overwrites it during the reload.
        /// </summary>
        private async Task OnBitisTarihiChanged(DateTime date)
        {
            request.BitisTarihi = date;
            await LoadGridData();
        }

        /// <summary>
        /// Fixed to true; the members below it belong to ITabLayoutPage.
        /// </summary>
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
        public void Dispose() { }
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// Changes only the CSS classes of the root element in BuildRenderTree.
        /// </summary>
        public bool FromPopup { get; set; }
        /// <summary>
        /// Set by reference capture in BuildRenderTree; every use in this class checks it for null
        /// first.
        /// </summary>
        protected MusteriBazliSatisRaporuMobil MusteriBazliSatisRaporuMobilRef { get; set; }
    }
}
