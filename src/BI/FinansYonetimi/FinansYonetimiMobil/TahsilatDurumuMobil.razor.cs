/*
 * Renders a mobile collection-status report built from one summary row. At the top is a filter
 * panel with a date range, a branch selector and a collection-type selector. Below it the
 * component shows either a detail card with cash, POS and cheque amounts and their total, or a
 * DevExpress pie chart of the same amounts. It never fetches data itself: applying filters writes
 * the chosen values into the request parameter and invokes OnDataLoad, and what is shown comes
 * from the DataSource parameter. LoadingPanelVisible swaps the content for a spinner until new
 * parameters arrive or SetLoading or RefreshData is called.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Rapor.Bi;
using QUAVINEXModels.Models.Rapor.Bi.BiModel;
using QUAVINEXModels.Models.Rapor.Bi.BiRequest;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using Starterkit._keenthemes.libs;
using System.Data;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Text.Json;
using DxChartLoadingIndicatorSettings = Client.Components.DevExpressChart.DxChartLoadingIndicatorSettings;
using Format = Client.Components.DevExpressChart.Format;

namespace Client.Pages.BI.FinansYonetimi.FinansYonetimiMobil
{
    /// <summary>
    /// Derives from ComponentBase and overrides BuildRenderTree instead of using markup, so
    /// sequence numbers and the CSS scope attribute are written by hand throughout the rendering
    /// methods.
    /// </summary>
    public class TahsilatDurumuMobil : ComponentBase
    {
        #region Injectables

        [Inject] private IJSRuntime JSRuntime { get; set; } = null!;
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = null!;
        [Inject] private PermissionManager permissionManager { get; set; } = null!;
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = null!;
        [Inject] private MessageBoxManager messageBoxManager { get; set; } = null!;
        [Inject] private AuthenticationStateProvider authProvider { get; set; } = null!;
        [Inject] private HttpClient HttpClient { get; set; } = null!;
        [Inject] private TabLayoutManager TabPageManager { get; set; } = null!;
        [Inject] private EnumService EnumService { get; set; } = null!;
        [Inject] private DateTimeService DateTimeService { get; set; } = null!;
        [Inject] private IJSRuntime JsRuntime { get; set; } = null!;
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; } = null!;
        [Inject] private ParametreService parametreler { get; set; } = default!;
        [Inject] private NavigationManager Navigation { get; set; } = null!;
        [Inject] private ShortcutManager ShortcutManager { get; set; } = null!;
        [Inject] private ApiService Api { get; set; } = null!;
        [Inject] private LoadingManager LoadingManager { get; set; } = null!;
        [Inject] private IKTTheme KTTheme { get; set; } = null!;

        #endregion

        #region Parameters
        /// <summary>
        /// Only the first element is ever read, by PieData and BuildDetailCard. A null or empty
        /// list leads to the empty-state view unless the loading overlay is showing.
        /// </summary>
        [Parameter]
        public List<TahsilatDurumRaporuModel> DataSource { get; set; } = new();

        /// <summary>
        /// Filled in place by ApplyFiltersAndLoadData before OnDataLoad fires. As a reference-type
        /// parameter, the changes land on the object the parent passed in; if none was passed, the
        /// default instance is filled instead.
        /// </summary>
        [Parameter]
        public QUAVINEXModels.Models.Rapor.Bi.BiRequest.TahsilatDurumRaporuRequestModel request { get; set; } = new();

        /// <summary>
        /// Key is the numeric branch id that ends up in request.Subeler, and Value is the text
        /// shown in the selector.
        /// </summary>
        [Parameter]
        public List<KeyValuePair<int, string>> SubeDropdownData { get; set; } = new();

        /// <summary>
        /// Key is the numeric collection-type id that ends up in request.TahsilatTuru, and Value is
        /// the displayed text.
        /// </summary>
        [Parameter]
        public List<KeyValuePair<int, string>> TahsilatTuruDropdownData { get; set; } = new();

        [Parameter]
        public IEnumerable<KeyValuePair<int, string>> SelectedSubeList { get; set; } = new List<KeyValuePair<int, string>>();

        /// <summary>
        /// Awaited with no arguments after filters are copied into request, and again when
        /// switching to the chart with no data. DataSource only changes when the parent supplies
        /// new parameters.
        /// </summary>
        [Parameter]
        public EventCallback OnDataLoad { get; set; }
        #endregion

        #region State Fields
        /// <summary>
        /// Added without a value to every rendered element so stylesheet rules scoped to this
        /// attribute match. The same literal is also written directly inside several
        /// AddMarkupContent strings, so those copies must be changed together with this constant.
        /// </summary>
        private const string CssScopeAttribute = "b-z62f29bb80";

        private bool LoadingPanelVisible { get; set; } = false;
        private bool ShowChart { get; set; } = false;
        /// <summary>
        /// Per-instance suffix for the container element ids, so two instances on one page do not
        /// produce the same id.
        /// </summary>
        private string uniqueId = Guid.NewGuid().ToString("N");

        // Filter component reference
        public Client.Components.FilterComponent.FilterComponent? filterComponent { get; set; }

        /// <summary>
        /// Passed to the filter component as GridId; pageId below goes in as PageId.
        /// </summary>
        public string gridId { get; set; } = "tahsilat-durumu-mobil";
        public string pageId { get; set; } = "rapor_tahsilatdurumomobil";
        #endregion

        #region Computed Properties

        /// <summary>
        /// Pie chart için veri - Nakit, POS, Çek
        /// </summary>
        private List<TahsilatPieItem> PieData
        {
            // Builds slices from the first row only and skips zero amounts so they get no slice or
            // legend entry; negative amounts are kept. Example: Nakit 1200, Pos 0, Cek 300 gives
            // two items, cash 1200 and cheque 300. Each access builds a new list.
            get
            {
                if (DataSource == null || !DataSource.Any())
                    return new List<TahsilatPieItem>();

                var first = DataSource.First();
                var data = new List<TahsilatPieItem>();

                if (first.Nakit != 0)
                    data.Add(new TahsilatPieItem { Tur = Localizer["nakit"], Tutar = first.Nakit });
                if (first.Pos != 0)
                    data.Add(new TahsilatPieItem { Tur = Localizer["pos"], Tutar = first.Pos });
                if (first.Cek != 0)
                    data.Add(new TahsilatPieItem { Tur = Localizer["cek"], Tutar = first.Cek });

                return data;
            }
        }

        /// <summary>
        /// Row type bound by the pie series: Tur is the argument (the localized slice name) and
        /// Tutar is the slice value.
        /// </summary>
        public class TahsilatPieItem
        {
            public string Tur { get; set; } = null!;
            public double Tutar { get; set; }
        }
        #endregion

        #region Rendering

        /// <summary>
        /// Wraps the whole page in FilterComponent. The filter controls go in as FiltersFragment
        /// and the report body as TargetContent. The reference capture stores the instance in
        /// filterComponent, which is null until the first render has captured it. Sequence numbers
        /// are literal constants unique across this class's fragments; the renderer's diff relies
        /// on each call site keeping its number, so new calls need unused numbers rather than
        /// renumbering.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Client.Components.FilterComponent.FilterComponent>(0);
            builder.AddComponentParameter(1, "GridId", gridId);
            builder.AddComponentParameter(2, "PageId", pageId);
            // Applying filters in the panel runs ApplyFiltersAndLoadData on this component.
            builder.AddComponentParameter(3, "OnFilterApply", EventCallback.Factory.Create(this, ApplyFiltersAndLoadData));
            builder.AddComponentParameter(4, "FiltersFragment", (RenderFragment)BuildFilters);
            builder.AddComponentParameter(24, "TargetContent", (RenderFragment)BuildTargetContent);
            builder.AddComponentReferenceCapture(207, value => filterComponent = (Client.Components.FilterComponent.FilterComponent)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// The Name values "tarih", "sube" and "tahsilatturu" are the keys ApplyFiltersAndLoadData
        /// searches for in the active filters, so renaming one here breaks that lookup.
        /// </summary>
        private void BuildFilters(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Client.Components.FilterComponent.DateFilterComponent>(5);
            builder.AddComponentParameter(6, "Caption", (string)Localizer["tarih"]);
            builder.AddComponentParameter(7, "Name", "tarih");
            builder.CloseComponent();

            builder.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<KeyValuePair<int, string>>>(9);
            builder.AddComponentParameter(10, "Items", SubeDropdownData);
            builder.AddComponentParameter(11, "Caption", Localizer["sube"].Value);
            builder.AddComponentParameter(12, "Name", "sube");
            builder.AddComponentParameter(13, "TextFieldName", "Value");
            builder.AddComponentParameter(14, "ValueFieldName", "Key");
            // The default entry uses key -1 with the localized "all" text, matching the -1 that
            // ApplyFiltersAndLoadData sends when no valid id is chosen.
            builder.AddComponentParameter(15, "DefaultValue", new KeyValuePair<int, string>(-1, Localizer["tumu"].Value));
            builder.CloseComponent();

            builder.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<KeyValuePair<int, string>>>(17);
            builder.AddComponentParameter(18, "Items", TahsilatTuruDropdownData);
            builder.AddComponentParameter(19, "Caption", Localizer["tahsilatturu"].Value);
            builder.AddComponentParameter(20, "Name", "tahsilatturu");
            builder.AddComponentParameter(21, "TextFieldName", "Value");
            builder.AddComponentParameter(22, "ValueFieldName", "Key");
            builder.AddComponentParameter(23, "DefaultValue", new KeyValuePair<int, string>(-1, Localizer["tumu"].Value));
            builder.CloseComponent();
        }

        /// <summary>
        /// Lays out a sticky header with the filter drawer button and the table/chart toggle, then
        /// exactly one body: the loading overlay, the data view, or the empty state.
        /// </summary>
        private void BuildTargetContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "mobile-sales-report-container");
            builder.AddAttribute(27, CssScopeAttribute);

            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "report-header-sticky");
            builder.AddAttribute(30, CssScopeAttribute);

            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "controls-card");
            builder.AddAttribute(33, CssScopeAttribute);

            // Read at render time from the child component. It falls back to false before the
            // reference is captured, so the button starts without the active and rotated classes.
            var drawerOpen = filterComponent?.DrawerOpen ?? false;

            builder.OpenElement(34, "button");
            builder.AddAttribute(35, "class", "filter-expand-btn " + (drawerOpen ? "active" : ""));
            // Flips DrawerOpen directly on the filter component. Because the callback is created
            // with this component as receiver, this component re-renders after the click and the
            // active and rotated classes follow the new state.
            builder.AddAttribute(36, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                if (filterComponent != null)
                {
                    filterComponent.DrawerOpen = !filterComponent.DrawerOpen;
                }
            }));
            builder.AddAttribute(37, CssScopeAttribute);
            builder.AddMarkupContent(38, "<i class=\"las la-filter\" b-z62f29bb80></i>\r\n                        ");
            builder.AddMarkupContent(39, "<span b-z62f29bb80>Filtreler</span>");
            // The badge appears only when at least one filter is active. Each GetActiveFilterCount
            // call asks the filter component again, so the value is read twice per render.
            if (GetActiveFilterCount() > 0)
            {
                builder.OpenElement(40, "span");
                builder.AddAttribute(41, "class", "filter-badge");
                builder.AddAttribute(42, CssScopeAttribute);
                builder.AddContent(43, GetActiveFilterCount());
                builder.CloseElement();
            }
            builder.OpenElement(44, "i");
            builder.AddAttribute(45, "class", "las la-angle-down chevron " + (drawerOpen ? "rotated" : ""));
            builder.AddAttribute(46, CssScopeAttribute);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(48, "div");
            builder.AddAttribute(49, "class", "view-toggle-group");
            builder.AddAttribute(50, CssScopeAttribute);

            builder.OpenElement(51, "button");
            builder.AddAttribute(52, "class", "view-toggle-btn " + (!ShowChart ? "active" : ""));
            builder.AddAttribute(53, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleView(false)));
            builder.AddAttribute(54, CssScopeAttribute);
            builder.AddMarkupContent(55, "<i class=\"las la-table\" b-z62f29bb80></i>");
            builder.CloseElement();

            builder.OpenElement(57, "button");
            builder.AddAttribute(58, "class", "view-toggle-btn " + (ShowChart ? "active" : ""));
            builder.AddAttribute(59, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleView(true)));
            builder.AddAttribute(60, CssScopeAttribute);
            builder.AddMarkupContent(61, "<i class=\"las la-chart-pie\" b-z62f29bb80></i>");
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Loading takes priority, so a spinner hides any stale data until the flag is cleared.
            if (LoadingPanelVisible)
            {
                builder.OpenElement(62, "div");
                builder.AddAttribute(63, "class", "loading-overlay");
                builder.AddAttribute(64, CssScopeAttribute);
                builder.AddMarkupContent(65, "<div class=\"loading-spinner\" b-z62f29bb80><div class=\"spinner-ring\" b-z62f29bb80></div>\r\n                        <div class=\"spinner-ring\" b-z62f29bb80></div>\r\n                        <div class=\"spinner-ring\" b-z62f29bb80></div></div>\r\n                    ");
                builder.OpenElement(66, "p");
                builder.AddAttribute(67, "class", "loading-text");
                builder.AddAttribute(68, CssScopeAttribute);
                builder.AddContent(69, (string)Localizer["Yukleniyor"] + "...");
                builder.CloseElement();
                builder.CloseElement();
            }
            else if (DataSource != null && DataSource.Any())
            {
                // ShowChart, set by ToggleView, picks between the detail card and the pie chart
                // over the same first row.
                if (!ShowChart)
                {
                    BuildDetailCard(builder);
                }
                else
                {
                    BuildChart(builder);
                }
            }
            else if (!LoadingPanelVisible)
            {
                // Reached when not loading and DataSource is null or empty.
                builder.OpenElement(196, "div");
                builder.AddAttribute(197, "class", "empty-state");
                builder.AddAttribute(198, CssScopeAttribute);
                builder.AddMarkupContent(199, "<i class=\"las la-inbox\" b-z62f29bb80></i>\r\n                    ");
                builder.OpenElement(200, "h3");
                builder.AddAttribute(201, CssScopeAttribute);
                builder.AddContent(202, (string)Localizer["veribulunamadi"]);
                builder.CloseElement();
                builder.OpenElement(204, "p");
                builder.AddAttribute(205, CssScopeAttribute);
                builder.AddContent(206, (string)Localizer["secilenkriterleruygunveribulunamadi"]);
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Precondition: DataSource has at least one element. Only the branch that checked
        /// DataSource.Any() calls this, and First() would throw on an empty list.
        /// </summary>
        private void BuildDetailCard(RenderTreeBuilder builder)
        {
            var first = DataSource.First();

            builder.OpenElement(70, "div");
            builder.AddAttribute(71, "class", "sales-list-container");
            builder.AddAttribute(72, "id", "salesContainer-" + uniqueId);
            builder.AddAttribute(73, CssScopeAttribute);

            builder.OpenElement(74, "div");
            builder.AddAttribute(75, "class", "sales-card expanded");
            builder.AddAttribute(76, CssScopeAttribute);

            builder.OpenElement(77, "div");
            builder.AddAttribute(78, "class", "card-header-section");
            builder.AddAttribute(79, CssScopeAttribute);
            builder.OpenElement(80, "div");
            builder.AddAttribute(81, "class", "card-header-main");
            builder.AddAttribute(82, CssScopeAttribute);
            builder.OpenElement(83, "div");
            builder.AddAttribute(84, "class", "card-title-row");
            builder.AddAttribute(85, CssScopeAttribute);
            builder.OpenElement(86, "h3");
            builder.AddAttribute(87, "class", "card-title");
            builder.AddAttribute(88, CssScopeAttribute);
            builder.AddContent(89, (string)Localizer["tahsilatdetay"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(91, "div");
            builder.AddAttribute(92, "class", "card-content");
            builder.AddAttribute(93, CssScopeAttribute);
            builder.OpenElement(94, "div");
            builder.AddAttribute(95, "class", "detail-grid");
            builder.AddAttribute(96, CssScopeAttribute);

            // "N2" formats with the current culture and two decimals, for example 1234.5 becomes
            // "1,234.50" under en-US.
            BuildDetailItem(builder, 97, "detail-item", "las la-money-bill-wave", Localizer["nakit"], "detail-value", first.Nakit.ToString("N2"));
            BuildDetailItem(builder, 114, "detail-item", "las la-credit-card", Localizer["pos"], "detail-value", first.Pos.ToString("N2"));
            BuildDetailItem(builder, 131, "detail-item", "las la-file-invoice-dollar", Localizer["cek"], "detail-value", first.Cek.ToString("N2"));
            // The total is computed here rather than read from the model. For example, Nakit 1000,
            // Pos 250.25 and Cek 0 give "1,250.25".
            BuildDetailItem(builder, 148, "detail-item total-item", "las la-coins", Localizer["toplam"], "detail-value total-value", (first.Nakit + first.Pos + first.Cek).ToString("N2"));

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Static because it uses only its arguments and the constant. Opening a region makes the
        /// inner sequence numbers 0–14 restart for each call, while the distinct outer sequences
        /// 97, 114, 131 and 148 keep the four items apart in the diff.
        /// </summary>
        private static void BuildDetailItem(RenderTreeBuilder builder, int sequence, string itemClass, string iconClass, string label, string valueClass, string value)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", itemClass);
            builder.AddAttribute(2, CssScopeAttribute);
            // The icon class is interpolated into raw markup. Callers pass only fixed class
            // literals from BuildDetailCard.
            builder.AddMarkupContent(3, $"<i class=\"{iconClass}\" {CssScopeAttribute}></i>\r\n                                        ");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "detail-info");
            builder.AddAttribute(6, CssScopeAttribute);
            builder.OpenElement(7, "span");
            builder.AddAttribute(8, "class", "detail-label");
            builder.AddAttribute(9, CssScopeAttribute);
            builder.AddContent(10, label);
            builder.CloseElement();
            builder.OpenElement(11, "span");
            builder.AddAttribute(12, "class", valueClass);
            builder.AddAttribute(13, CssScopeAttribute);
            builder.AddContent(14, value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The container and wrapper are always emitted. The chart component is added only when
        /// PieData has items, so a row whose three amounts are all zero leaves an empty chart area.
        /// </summary>
        private void BuildChart(RenderTreeBuilder builder)
        {
            builder.OpenElement(164, "div");
            builder.AddAttribute(165, "class", "chart-container");
            builder.AddAttribute(166, "id", "chartContainer-" + uniqueId);
            builder.AddAttribute(167, CssScopeAttribute);
            builder.OpenElement(168, "div");
            builder.AddAttribute(169, "class", "chart-wrapper");
            builder.AddAttribute(170, CssScopeAttribute);

            // Read once into a local because each PieData access rebuilds the list.
            var pieData = PieData;
            if (pieData != null && pieData.Any())
            {
                builder.OpenComponent<DxPieChart<TahsilatPieItem>>(171);
                builder.AddComponentParameter(172, "Data", pieData);
                builder.AddComponentParameter(173, "Width", "100%");
                builder.AddComponentParameter(174, "Height", "400px");
                builder.AddComponentParameter(175, "ChildContent", (RenderFragment)BuildPieChartContent);
                builder.CloseComponent();
            }

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Binds the series through expressions on TahsilatPieItem, with labels placed outside the
        /// slices and joined to them by connector lines. The LDML pattern "#,##0.00" shows grouping
        /// and two decimals, so 1234.5 is labelled 1,234.50.
        /// </summary>
        private void BuildPieChartContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxPieChartSeries<TahsilatPieItem, string, double>>(176);
            builder.AddComponentParameter(177, "ArgumentField", (Expression<Func<TahsilatPieItem, string>>)(i => i.Tur));
            builder.AddComponentParameter(178, "ValueField", (Expression<Func<TahsilatPieItem, double>>)(i => i.Tutar));
            builder.AddComponentParameter(179, "ChildContent", (RenderFragment)(labelBuilder =>
            {
                labelBuilder.OpenComponent<DxChartSeriesLabel>(180);
                labelBuilder.AddComponentParameter(181, "Visible", true);
                labelBuilder.AddComponentParameter(182, "Position", RelativePosition.Outside);
                labelBuilder.AddComponentParameter(183, "Format", ChartElementFormat.FromLdmlString("#,##0.00"));
                labelBuilder.AddComponentParameter(184, "ChildContent", (RenderFragment)(connectorBuilder =>
                {
                    connectorBuilder.OpenComponent<DxChartSeriesLabelConnector>(185);
                    connectorBuilder.AddComponentParameter(186, "Visible", true);
                    connectorBuilder.CloseComponent();
                }));
                labelBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            // Enables tooltips when hovering or tapping slices.
            builder.OpenComponent<DxChartTooltip>(188);
            builder.AddComponentParameter(189, "Enabled", true);
            builder.CloseComponent();

            // Places the legend outside the pie as a horizontal, centered row.
            builder.OpenComponent<DxChartLegend>(191);
            builder.AddComponentParameter(192, "Visible", true);
            builder.AddComponentParameter(193, "Position", RelativePosition.Outside);
            builder.AddComponentParameter(194, "HorizontalAlignment", DevExpress.Blazor.HorizontalAlignment.Center);
            builder.AddComponentParameter(195, "Orientation", DevExpress.Blazor.Orientation.Horizontal);
            builder.CloseComponent();
        }

        #endregion

        #region Lifecycle

        /// <summary>
        /// Clears the loading overlay whenever the parent supplies parameters with a non-null
        /// DataSource, which is how a load started through OnDataLoad ends. An empty list also
        /// clears it, so an empty result shows the empty state instead of a spinner.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            if (DataSource != null)
            {
                LoadingPanelVisible = false;
            }

            await base.OnParametersSetAsync();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Component initialization if needed
                await Task.CompletedTask;
            }
        }

        #endregion

        #region Data Loading

        /// <summary>
        /// Does nothing before the filter component reference exists. Otherwise it shows the
        /// spinner, copies the date, branch and collection-type filters into request, and then
        /// hands control to the parent through OnDataLoad.
        /// </summary>
        private async Task ApplyFiltersAndLoadData()
        {
            if (filterComponent == null)
                return;

            // The flag is set and rendered before awaiting the parent, so the overlay is visible
            // for the whole load.
            LoadingPanelVisible = true;
            await InvokeAsync(StateHasChanged);

            var activeFilters = filterComponent?.GetActiveFilters(false);

            // SQL Injection korumalı filtre okuma
            var tarihFilter = activeFilters.FirstOrDefault(l => l.FilterName == "tarih");
            // Dates are written only when both ends are present; otherwise request keeps whatever
            // dates it already held. DateTime.Parse reads the text with the current culture and
            // throws FormatException on text it cannot read.
            if (tarihFilter != null && !string.IsNullOrEmpty(tarihFilter.FilterValue1) && !string.IsNullOrEmpty(tarihFilter.FilterValue2))
            {
                request.BaslangicTarihi = DateTime.Parse(tarihFilter.FilterValue1!);
                request.BitisTarihi = DateTime.Parse(tarihFilter.FilterValue2!);
            }

            var subeFilter = activeFilters.FirstOrDefault(l => l.FilterName == "sube");
            if (subeFilter != null && !string.IsNullOrEmpty(subeFilter.FilterValue1))
            {
                // Splits a comma-separated list, trims spaces and single quotes, and keeps only
                // entries that parse as integers. Example: "'3', '7',x" gives [3, 7].
                var subeler = subeFilter.FilterValue1.Split(',')
                    .Select(x => x.Trim().Trim('\''))
                    .Where(x => int.TryParse(x, out _))
                    .Select(x => int.Parse(x))
                    .ToList();
                // If nothing usable remains, the list becomes [-1], the same key as the default
                // "all" entry in the selector.
                request.Subeler = subeler.Any() ? subeler : new List<int> { -1 };
            }
            else
            {
                request.Subeler = new List<int> { -1 };
            }

            var tahsilatTuruFilter = activeFilters.FirstOrDefault(l => l.FilterName == "tahsilatturu");
            if (tahsilatTuruFilter != null && !string.IsNullOrEmpty(tahsilatTuruFilter.FilterValue1))
            {
                // Same parsing as the branch filter, applied to the collection-type values.
                var tahsilatTurleri = tahsilatTuruFilter.FilterValue1.Split(',')
                    .Select(x => x.Trim().Trim('\''))
                    .Where(x => int.TryParse(x, out _))
                    .Select(x => int.Parse(x))
                    .ToList();
                // Falls back to [-1] when no entry parses as an integer.
                request.TahsilatTuru = tahsilatTurleri.Any() ? tahsilatTurleri : new List<int> { -1 };
            }
            else
            {
                request.TahsilatTuru = new List<int> { -1 };
            }

            // Call parent's data loading handler
            if (OnDataLoad.HasDelegate)
            {
                // The parent is expected to read request and push new DataSource values. The
                // spinner stays up until OnParametersSetAsync, SetLoading or RefreshData clears
                // it.
                await OnDataLoad.InvokeAsync();
            }
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Switching to the chart with no data starts a load using request as it currently stands,
        /// without re-reading the filters. Switching to the table never starts a load.
        /// </summary>
        private async Task ToggleView(bool showChart)
        {
            ShowChart = showChart;

            // Grafik görünümüne geçildiğinde veri yoksa yükle
            if (showChart)
            {
                if (DataSource == null || !DataSource.Any())
                {
                    LoadingPanelVisible = true;
                    await InvokeAsync(StateHasChanged);

                    if (OnDataLoad.HasDelegate)
                    {
                        await OnDataLoad.InvokeAsync();
                    }
                }
            }

            // Renders again so the toggle buttons' active classes reflect the new view, including
            // when no load was started.
            await InvokeAsync(StateHasChanged);
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Returns the number of entries the filter component reports as active, or 0 before the
        /// reference is captured.
        /// </summary>
        private int GetActiveFilterCount()
        {
            if (filterComponent == null)
                return 0;

            var activeFilters = filterComponent.GetActiveFilters(false);
            return activeFilters.Count;
        }

        /// <summary>
        /// Loading durumunu set eder (dışarıdan çağrılır)
        /// </summary>
        public async Task SetLoading(bool loading)
        {
            // Lets outside code show or hide the overlay. InvokeAsync schedules the re-render on
            // the renderer's dispatcher, so callers need not be on it.
            LoadingPanelVisible = loading;
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Component'i yeniler (dışarıdan çağrılır)
        /// </summary>
        public async Task RefreshData()
        {
            // Only clears the loading flag and re-renders. The data shown still comes from the
            // current DataSource parameter.
            LoadingPanelVisible = false;
            await InvokeAsync(StateHasChanged);
        }

        #endregion
    }
}
