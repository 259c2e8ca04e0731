/*
 * Renders a mobile report of purchase-order rows as cards or as a bar chart, placed inside a
 * FilterComponent that supplies the filter drawer. The whole UI is built by hand with
 * RenderTreeBuilder. The component never fetches data itself. When filters are applied, it writes
 * the date range and branch ids into the shared request object and raises OnDataLoad, and the
 * parent is expected to load rows and pass them back through DataSource. Paging, card expansion,
 * the list/chart toggle and the loading flag are local state over that DataSource. Loading is
 * cleared when parameters arrive or when the parent calls SetLoading or RefreshData.
 */
using System.Linq.Expressions;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Rapor.Bi.BiModel;
using QUAVINEXModels.Models.Rapor.Bi.BiRequest;
using Client.Components.FilterComponent;
using Client.Components.Resources;
using Client.Components.Utilities;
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

namespace Client.Pages.BI.SiparisYonetimi.SiparisYonetimiMobil
{
    /// <summary>
    /// Parameters flow one way from the parent, except request, which this component changes in
    /// place before raising OnDataLoad so the parent can read the new filter values from the same
    /// instance.
    /// </summary>
    public class AlisSiparisleriRaporuMobil : ComponentBase
    {
        [Inject] IJSRuntime JSRuntime { get; set; }
        [Inject] IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] PermissionManager permissionManager { get; set; }
        [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] MessageBoxManager messageBoxManager { get; set; }
        [Inject] AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] TabLayoutManager TabPageManager { get; set; }
        [Inject] EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] IJSRuntime JsRuntime { get; set; }
        [Inject] AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] NavigationManager Navigation { get; set; }
        [Inject] ShortcutManager ShortcutManager { get; set; }
        [Inject] ApiService Api { get; set; }
        [Inject] LoadingManager LoadingManager { get; set; }
        [Inject] IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Holds the full result set, not one page: the list slices it, the chart plots all of it,
        /// and null and empty both lead to the empty state.
        /// </summary>
        [Parameter]
        public List<AlisSiparisleriRaporuModel> DataSource { get; set; } = new();

        /// <summary>
        /// Raised after filters are copied into request, and when the chart view is opened with no
        /// rows; the parent's handler is the only place data gets loaded.
        /// </summary>
        [Parameter] public EventCallback OnDataLoad { get; set; }

        // Request Parameter
        [Parameter] public AlisSiparisleriRaporuRequestModel request { get; set; } = new();
        /// <summary>
        /// Source for the branch filter; each Key is the int id that ends up in request.Subeler,
        /// and each Value is the text shown.
        /// </summary>
        [Parameter] public List<KeyValuePair<int, string>> SubeDropdownData { get; set; } = new();
        [Parameter] public IEnumerable<KeyValuePair<int, string>> SelectedSubeList { get; set; } = new List<KeyValuePair<int, string>>();

        // Yerel değişkenler
        private HashSet<AlisSiparisleriRaporuModel> expandedItems = new();
        /// <summary>
        /// "N" format gives 32 hex digits with no dashes, and it is appended to element ids so two
        /// instances on one page do not produce duplicate ids.
        /// </summary>
        private string uniqueId = Guid.NewGuid().ToString("N");
        /// <summary>
        /// Passed to FilterComponent as GridId; pageId on the next line goes in as PageId.
        /// </summary>
        public string gridId { get; set; } = "alis-siparisleri-mobil";
        public string pageId { get; set; } = "rapor_alissiparislerimobil";

        /// <summary>
        /// Added as a valueless attribute to every element and markup snippet. Because the tree is
        /// built in code, the isolated stylesheet's attribute selectors only match elements that
        /// carry it explicitly.
        /// </summary>
        private const string CssScope = "b-sjekk9vtwp";

        /// <summary>
        /// Set by ApplyFiltersAndLoadData and ToggleView. Cleared by OnParametersSetAsync,
        /// SetLoading and RefreshData. While true it takes precedence over both list and chart.
        /// </summary>
        private bool LoadingPanelVisible { get; set; } = false;
        private bool ShowChart { get; set; } = false;
        /// <summary>
        /// One-based page index, kept within 1..totalPages by ChangePage and reset to 1 by
        /// page-size changes and RefreshData.
        /// </summary>
        private int currentPage = 1;
        private int pageSize = 10;
        private int totalRowCount => DataSource?.Count ?? 0;
        /// <summary>
        /// Never below 1, so the pager reads "1 / 1" even with no rows. For example, 25 rows at
        /// size 10 gives Ceiling(2.5) = 3.
        /// </summary>
        private int totalPages => totalRowCount > 0 ? (int)Math.Ceiling((double)totalRowCount / pageSize) : 1;

        /// <summary>
        /// Slice shown by the list. Page 3 at size 10 skips 20 rows and takes up to 10, so with 25
        /// rows it yields rows 21–25.
        /// </summary>
        private List<AlisSiparisleriRaporuModel> PagedDataList
        {
            get
            {
                if (DataSource == null || !DataSource.Any())
                    return new List<AlisSiparisleriRaporuModel>();

                return DataSource
                    .Skip((currentPage - 1) * pageSize)
                    .Take(pageSize)
                    .ToList();
            }
        }

        /// <summary>
        /// Filled by the reference capture in BuildRenderTree, so it is null until the first render
        /// has run; every reader checks for null first.
        /// </summary>
        public FilterComponent filterComponent { get; set; }

        /// <summary>
        /// Root of the tree. FilterComponent owns the layout, and this component hands it the
        /// filter controls and report body as fragments and its own apply handler.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<FilterComponent>(0);
            builder.AddComponentParameter(1, "GridId", gridId);
            builder.AddComponentParameter(2, "PageId", pageId);
            // Created against this component so that after ApplyFiltersAndLoadData finishes, this
            // component re-renders too.
            builder.AddComponentParameter(3, "OnFilterApply", EventCallback.Factory.Create(this, ApplyFiltersAndLoadData));
            // Passed as delegates rather than rendered here, so FilterComponent decides where and
            // when the filters and the report appear.
            builder.AddComponentParameter(4, "FiltersFragment", (RenderFragment)RenderFilters);
            builder.AddComponentParameter(5, "TargetContent", (RenderFragment)RenderReport);
            builder.AddComponentReferenceCapture(6, component => filterComponent = (FilterComponent)component);
            builder.CloseComponent();
        }

        /// <summary>
        /// The Name values "tarih" and "sube" must match the FilterName strings looked up in
        /// ApplyFiltersAndLoadData, or the chosen values are ignored.
        /// </summary>
        private void RenderFilters(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DateFilterComponent>(0);
            builder.AddComponentParameter(1, "Caption", (string)Localizer["tarih"]);
            builder.AddComponentParameter(2, "Name", "tarih");
            builder.CloseComponent();

            builder.OpenComponent<CustomFilterComponent<KeyValuePair<int, string>>>(3);
            builder.AddComponentParameter(4, "Items", SubeDropdownData);
            builder.AddComponentParameter(5, "Caption", Localizer["sube"].Value);
            builder.AddComponentParameter(6, "Name", "sube");
            builder.AddComponentParameter(7, "TextFieldName", "Value");
            builder.AddComponentParameter(8, "ValueFieldName", "Key");
            // The default item's key -1 matches the fallback that ApplyFiltersAndLoadData writes
            // into request.Subeler when no branch id can be parsed.
            builder.AddComponentParameter(9, "DefaultValue", new KeyValuePair<int, string>(-1, Localizer["tumu"].Value));
            builder.CloseComponent();
        }

        /// <summary>
        /// The header is always drawn. Below it exactly one block appears: the spinner if loading,
        /// else the list or chart if there are rows, else the empty state.
        /// </summary>
        private void RenderReport(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mobile-sales-report-container");
            builder.AddAttribute(2, CssScope);

            // Each region gives its helper a separate sequence-number space, so helpers can number
            // from 0 without colliding with the caller's numbers.
            builder.OpenRegion(3);
            RenderHeader(builder);
            builder.CloseRegion();

            if (LoadingPanelVisible)
            {
                builder.OpenRegion(4);
                RenderLoading(builder);
                builder.CloseRegion();
            }
            else if (DataSource != null && DataSource.Any())
            {
                if (!ShowChart)
                {
                    builder.OpenRegion(5);
                    RenderList(builder);
                    builder.CloseRegion();
                }
                else
                {
                    builder.OpenRegion(6);
                    RenderChart(builder);
                    builder.CloseRegion();
                }
            }
            else if (!LoadingPanelVisible)
            {
                builder.OpenRegion(7);
                RenderEmptyState(builder);
                builder.CloseRegion();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Holds the button that opens the filter drawer, with an active-filter badge, and the pair
        /// of list/chart toggle buttons.
        /// </summary>
        private void RenderHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "report-header-sticky");
            builder.AddAttribute(2, CssScope);

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "controls-card");
            builder.AddAttribute(5, CssScope);

            builder.OpenElement(6, "button");
            // Reads the drawer state from the child component; before the reference is captured
            // this counts as closed.
            builder.AddAttribute(7, "class", "filter-expand-btn " + (filterComponent?.DrawerOpen ?? false ? "active" : ""));
            // Flips the child's DrawerOpen directly. Because the callback targets this component,
            // this component re-renders afterwards and the active and rotated classes follow.
            builder.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                if (filterComponent != null)
                    filterComponent.DrawerOpen = !filterComponent.DrawerOpen;
            }));
            builder.AddAttribute(9, CssScope);
            builder.AddMarkupContent(10, $"<i class=\"las la-filter\" {CssScope}></i><span {CssScope}>Filtreler</span>");

            // GetActiveFilterCount asks FilterComponent for the active filters on each call, so
            // this builds that list twice per header render.
            if (GetActiveFilterCount() > 0)
            {
                builder.OpenElement(11, "span");
                builder.AddAttribute(12, "class", "filter-badge");
                builder.AddAttribute(13, CssScope);
                builder.AddContent(14, GetActiveFilterCount());
                builder.CloseElement();
            }

            builder.OpenElement(15, "i");
            builder.AddAttribute(16, "class", "las la-angle-down chevron " + (filterComponent?.DrawerOpen ?? false ? "rotated" : ""));
            builder.AddAttribute(17, CssScope);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "view-toggle-group");
            builder.AddAttribute(20, CssScope);

            builder.OpenElement(21, "button");
            builder.AddAttribute(22, "class", "view-toggle-btn " + (!ShowChart ? "active" : ""));
            builder.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleView(false)));
            builder.AddAttribute(24, CssScope);
            builder.AddMarkupContent(25, $"<i class=\"las la-table\" {CssScope}></i>");
            builder.CloseElement();

            builder.OpenElement(26, "button");
            builder.AddAttribute(27, "class", "view-toggle-btn " + (ShowChart ? "active" : ""));
            builder.AddAttribute(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleView(true)));
            builder.AddAttribute(29, CssScope);
            builder.AddMarkupContent(30, $"<i class=\"las la-chart-bar\" {CssScope}></i>");
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Spinner markup plus the localized loading text with "..." appended.
        /// </summary>
        private void RenderLoading(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "loading-overlay");
            builder.AddAttribute(2, CssScope);
            builder.AddMarkupContent(3,
                $"<div class=\"loading-spinner\" {CssScope}>" +
                $"<div class=\"spinner-ring\" {CssScope}></div>" +
                $"<div class=\"spinner-ring\" {CssScope}></div>" +
                $"<div class=\"spinner-ring\" {CssScope}></div></div>");
            builder.OpenElement(4, "p");
            builder.AddAttribute(5, "class", "loading-text");
            builder.AddAttribute(6, CssScope);
            builder.AddContent(7, (string)Localizer["yukleniyor"] + "...");
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders only PagedDataList. Each iteration reuses the same sequence numbers and sets no
        /// key, so the renderer matches cards to the previous render by position.
        /// </summary>
        private void RenderList(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "sales-list-container");
            builder.AddAttribute(2, "id", "salesContainer-" + uniqueId);
            builder.AddAttribute(3, CssScope);

            foreach (var item in PagedDataList)
            {
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "sales-card " + (IsExpanded(item) ? "expanded" : ""));
                // The lambda captures the loop's item, which is a fresh variable per foreach
                // iteration, so each card toggles its own row.
                builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleExpand(item)));
                builder.AddAttribute(7, CssScope);

                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "card-header-section");
                builder.AddAttribute(10, CssScope);

                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class", "card-header-main");
                builder.AddAttribute(13, CssScope);

                builder.OpenElement(14, "div");
                builder.AddAttribute(15, "class", "card-title-row");
                builder.AddAttribute(16, CssScope);
                builder.OpenElement(17, "h3");
                builder.AddAttribute(18, "class", "card-title");
                builder.AddAttribute(19, CssScope);
                builder.AddContent(20, item.Sube);
                builder.CloseElement();
                builder.AddMarkupContent(21, $"<i class=\"las la-chevron-down expand-icon\" {CssScope}></i>");
                builder.CloseElement();

                builder.OpenElement(22, "div");
                builder.AddAttribute(23, "class", "card-quick-stats");
                builder.AddAttribute(24, CssScope);

                builder.OpenRegion(25);
                // "N2" formats with two decimals and group separators for the current culture; for
                // example, 1234.5 becomes "1,234.50" under en-US.
                RenderQuickStat(builder, "quick-stat primary", Localizer["miktar"], item.Miktar.ToString("N2"));
                builder.CloseRegion();

                builder.OpenRegion(26);
                RenderQuickStat(builder, "quick-stat secondary", Localizer["geneltutar"], item.GenelTutar.ToString("N2"));
                builder.CloseRegion();

                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                // Details are emitted only for expanded rows, so collapsed cards carry just the
                // header and two quick stats.
                if (IsExpanded(item))
                {
                    builder.OpenElement(27, "div");
                    builder.AddAttribute(28, "class", "card-content");
                    // Stops the click from bubbling to the card's onclick, so clicking inside the
                    // detail area does not collapse the card.
                    builder.AddEventStopPropagationAttribute(29, "onclick", true);
                    builder.AddAttribute(30, CssScope);

                    builder.OpenElement(31, "div");
                    builder.AddAttribute(32, "class", "detail-grid");
                    builder.AddAttribute(33, CssScope);

                    builder.OpenRegion(34);
                    RenderDetailItem(builder, "las la-boxes", Localizer["miktar"], item.Miktar.ToString("N2"));
                    builder.CloseRegion();

                    builder.OpenRegion(35);
                    RenderDetailItem(builder, "las la-credit-card", Localizer["odememiktari"], item.OdemeMiktari.ToString("N2"));
                    builder.CloseRegion();

                    builder.OpenRegion(36);
                    RenderDetailItem(builder, "las la-balance-scale", Localizer["netmiktar"], item.NetMiktar.ToString("N2"));
                    builder.CloseRegion();

                    builder.OpenRegion(37);
                    RenderDetailItem(builder, "las la-file-invoice-dollar", Localizer["tutar"], item.Tutar.ToString("N2"));
                    builder.CloseRegion();

                    builder.OpenRegion(38);
                    RenderDetailItem(builder, "las la-calculator", Localizer["kdvharicnettutar"], item.KdvHaricNetTutar.ToString("N2"));
                    builder.CloseRegion();

                    builder.OpenRegion(39);
                    RenderDetailItem(builder, "las la-percentage", Localizer["kdvtutari"], item.KdvTutari.ToString("N2"));
                    builder.CloseRegion();

                    builder.OpenRegion(40);
                    RenderDetailItem(builder, "las la-coins", Localizer["geneltutar"], item.GenelTutar.ToString("N2"));
                    builder.CloseRegion();

                    builder.CloseElement();
                    builder.CloseElement();
                }

                builder.CloseElement();
            }

            // The pager only appears when there are at least two pages; with one page every row is
            // already visible.
            if (totalPages > 1)
            {
                builder.OpenRegion(41);
                RenderPagination(builder);
                builder.CloseRegion();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Quick stat block of a label over a value. The localized label arrives as a string
        /// through the implicit conversion from LocalizedString.
        /// </summary>
        private void RenderQuickStat(RenderTreeBuilder builder, string cssClass, string label, string value)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", cssClass);
            builder.AddAttribute(2, CssScope);
            builder.OpenElement(3, "span");
            builder.AddAttribute(4, "class", "stat-label");
            builder.AddAttribute(5, CssScope);
            builder.AddContent(6, label);
            builder.CloseElement();
            builder.OpenElement(7, "span");
            builder.AddAttribute(8, "class", "stat-value");
            builder.AddAttribute(9, CssScope);
            builder.AddContent(10, value);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Detail row: the given icon class next to a label and a value, styled like the quick
        /// stats but with an icon.
        /// </summary>
        private void RenderDetailItem(RenderTreeBuilder builder, string iconClass, string label, string value)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "detail-item");
            builder.AddAttribute(2, CssScope);
            builder.AddMarkupContent(3, $"<i class=\"{iconClass}\" {CssScope}></i>");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "detail-info");
            builder.AddAttribute(6, CssScope);
            builder.OpenElement(7, "span");
            builder.AddAttribute(8, "class", "detail-label");
            builder.AddAttribute(9, CssScope);
            builder.AddContent(10, label);
            builder.CloseElement();
            builder.OpenElement(11, "span");
            builder.AddAttribute(12, "class", "detail-value");
            builder.AddAttribute(13, CssScope);
            builder.AddContent(14, value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Footer with first/previous/next/last buttons, a "current / total" indicator, a page-size
        /// selector and a "from-to / total" range text.
        /// </summary>
        private void RenderPagination(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "pagination-footer");
            builder.AddAttribute(2, "id", "paginationFooter-" + uniqueId);
            builder.AddAttribute(3, CssScope);

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "pagination-controls");
            builder.AddAttribute(6, CssScope);

            builder.OpenRegion(7);
            // Targets are computed even when the button is disabled; ChangePage also rejects
            // out-of-range and same-page values, so a click cannot leave 1..totalPages.
            RenderPageButton(builder, "las la-angle-double-left", currentPage <= 1, 1);
            builder.CloseRegion();

            builder.OpenRegion(8);
            RenderPageButton(builder, "las la-angle-left", currentPage <= 1, currentPage - 1);
            builder.CloseRegion();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "pagination-info");
            builder.AddAttribute(11, CssScope);
            builder.OpenElement(12, "span");
            builder.AddAttribute(13, "class", "current-page");
            builder.AddAttribute(14, CssScope);
            builder.AddContent(15, currentPage);
            builder.CloseElement();
            builder.AddMarkupContent(16, $"<span class=\"separator\" {CssScope}>/</span>");
            builder.OpenElement(17, "span");
            builder.AddAttribute(18, "class", "total-pages");
            builder.AddAttribute(19, CssScope);
            builder.AddContent(20, totalPages);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenRegion(21);
            RenderPageButton(builder, "las la-angle-right", currentPage >= totalPages, currentPage + 1);
            builder.CloseRegion();

            builder.OpenRegion(22);
            RenderPageButton(builder, "las la-angle-double-right", currentPage >= totalPages, totalPages);
            builder.CloseRegion();

            builder.CloseElement();

            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "pagination-details");
            builder.AddAttribute(25, CssScope);

            builder.OpenElement(26, "select");
            builder.AddAttribute(27, "class", "page-size-selector");
            builder.AddAttribute(28, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnPageSizeChanged));
            builder.AddAttribute(29, CssScope);
            // Offers 10, 20 and 50. The boolean selected attribute is written only on the option
            // equal to the current pageSize, so the dropdown matches the state.
            foreach (var size in new[] { 10, 20, 50 })
            {
                builder.OpenElement(30, "option");
                builder.AddAttribute(31, "value", size.ToString());
                builder.AddAttribute(32, "selected", pageSize == size);
                builder.AddAttribute(33, CssScope);
                builder.AddMarkupContent(34, size + " kayıt");
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.OpenElement(35, "span");
            builder.AddAttribute(36, "class", "pagination-text");
            builder.AddAttribute(37, CssScope);
            // For 25 rows at size 10, page 2 shows "11-20 / 25". On page 3, Math.Min caps the
            // upper end, so it shows "21-25 / 25" rather than 30.
            builder.AddContent(38, (currentPage - 1) * pageSize + 1);
            builder.AddContent(39, "-");
            builder.AddContent(40, Math.Min(currentPage * pageSize, totalRowCount));
            builder.AddContent(41, " ");
            builder.AddMarkupContent(42, $"<span class=\"seperator\" {CssScope}>/</span> ");
            builder.AddContent(43, totalRowCount);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Blazor omits a boolean attribute whose value is false, so disabled is rendered only when
        /// the flag is true.
        /// </summary>
        private void RenderPageButton(RenderTreeBuilder builder, string iconClass, bool disabled, int targetPage)
        {
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "class", "pagination-btn");
            builder.AddAttribute(2, "disabled", disabled);
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(targetPage)));
            builder.AddAttribute(4, CssScope);
            builder.AddMarkupContent(5, $"<i class=\"{iconClass}\" {CssScope}></i>");
            builder.CloseElement();
        }

        /// <summary>
        /// Unlike the list, the chart uses the whole DataSource with no paging. The inner check
        /// repeats the caller's, so an empty source gives an empty wrapper.
        /// </summary>
        private void RenderChart(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "chart-container");
            builder.AddAttribute(2, "id", "chartContainer-" + uniqueId);
            builder.AddAttribute(3, CssScope);

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "chart-wrapper");
            builder.AddAttribute(6, CssScope);

            if (DataSource != null && DataSource.Any())
            {
                builder.OpenComponent<DxChart<AlisSiparisleriRaporuModel>>(7);
                // Bars are ordered by Tutar from highest to lowest, whichever series is being
                // looked at.
                builder.AddComponentParameter(8, "Data", DataSource.OrderByDescending(a => a.Tutar));
                builder.AddComponentParameter(9, "Width", "100%");
                builder.AddComponentParameter(10, "Height", "500px");
                builder.AddComponentParameter(11, "ChildContent", (RenderFragment)RenderChartContent);
                builder.CloseComponent();
            }

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Legend centred horizontally outside the plot, tooltips on, then seven bar series in the
        /// same order as the card's detail items.
        /// </summary>
        private void RenderChartContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxChartLegend>(0);
            builder.AddComponentParameter(1, "Visible", true);
            builder.AddComponentParameter(2, "Position", RelativePosition.Outside);
            builder.AddComponentParameter(3, "HorizontalAlignment", DevExpress.Blazor.HorizontalAlignment.Center);
            builder.AddComponentParameter(4, "Orientation", DevExpress.Blazor.Orientation.Horizontal);
            builder.CloseComponent();

            builder.OpenComponent<DxChartTooltip>(5);
            builder.AddComponentParameter(6, "Enabled", true);
            builder.CloseComponent();

            builder.OpenRegion(7);
            // Each series pairs a localized name with one numeric field; all of them share Sube as
            // the x-axis argument.
            RenderBarSeries(builder, Localizer["miktar"], item => item.Miktar);
            builder.CloseRegion();

            builder.OpenRegion(8);
            RenderBarSeries(builder, Localizer["odememiktari"], item => item.OdemeMiktari);
            builder.CloseRegion();

            builder.OpenRegion(9);
            RenderBarSeries(builder, Localizer["netmiktar"], item => item.NetMiktar);
            builder.CloseRegion();

            builder.OpenRegion(10);
            RenderBarSeries(builder, Localizer["tutar"], item => item.Tutar);
            builder.CloseRegion();

            builder.OpenRegion(11);
            RenderBarSeries(builder, Localizer["kdvharicnettutar"], item => item.KdvHaricNetTutar);
            builder.CloseRegion();

            builder.OpenRegion(12);
            RenderBarSeries(builder, Localizer["kdvtutari"], item => item.KdvTutari);
            builder.CloseRegion();

            builder.OpenRegion(13);
            RenderBarSeries(builder, Localizer["geneltutar"], item => item.GenelTutar);
            builder.CloseRegion();
        }

        /// <summary>
        /// Every series uses Sube as its string argument, so rows with the same Sube value share
        /// one category on the axis.
        /// </summary>
        private void RenderBarSeries(RenderTreeBuilder builder, string name, Expression<Func<AlisSiparisleriRaporuModel, double>> valueField)
        {
            builder.OpenComponent<DxChartBarSeries<AlisSiparisleriRaporuModel, string, double>>(0);
            builder.AddComponentParameter(1, "Name", name);
            builder.AddComponentParameter(2, "ArgumentField", (Expression<Func<AlisSiparisleriRaporuModel, string>>)(item => item.Sube));
            builder.AddComponentParameter(3, "ValueField", valueField);
            builder.CloseComponent();
        }

        /// <summary>
        /// Shown when not loading and DataSource is null or has no rows.
        /// </summary>
        private void RenderEmptyState(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "empty-state");
            builder.AddAttribute(2, CssScope);
            builder.AddMarkupContent(3, $"<i class=\"las la-inbox\" {CssScope}></i>");
            builder.OpenElement(4, "h3");
            builder.AddAttribute(5, CssScope);
            builder.AddContent(6, (string)Localizer["veribulunamadi"]);
            builder.CloseElement();
            builder.OpenElement(7, "p");
            builder.AddAttribute(8, CssScope);
            builder.AddContent(9, (string)Localizer["secilenkriterleruygunveribulunamadi"]);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Any parameter update that brings a non-null DataSource hides the spinner, including the
        /// one caused when the parent re-renders after its OnDataLoad handler.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            if (DataSource != null)
                LoadingPanelVisible = false;

            await base.OnParametersSetAsync();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
                await Task.CompletedTask;
        }

        /// <summary>
        /// Turns the active filters into request values and hands off to the parent. It returns
        /// early before the child reference is captured.
        /// </summary>
        private async Task ApplyFiltersAndLoadData()
        {
            if (filterComponent == null)
                return;

            LoadingPanelVisible = true;
            // Forces a render with the spinner before the parent's possibly slow load starts.
            await InvokeAsync(StateHasChanged);

            List<QUAVINEXModels.Models.Api.Filtre> filterData = filterComponent?.GetActiveFilters(false);

            var tarih = filterData.FirstOrDefault(l => l.FilterName == "tarih");
            // Dates change only when both ends are present. Otherwise request keeps whatever dates
            // it already held.
            if (tarih != null && !string.IsNullOrEmpty(tarih.FilterValue1) && !string.IsNullOrEmpty(tarih.FilterValue2))
            {
                request.BaslangicTarihi = DateTime.Parse(tarih.FilterValue1);
                request.BitisTarihi = DateTime.Parse(tarih.FilterValue2);
            }

            var sube = filterData.FirstOrDefault(l => l.FilterName == "sube");
            if (sube != null && !string.IsNullOrEmpty(sube.FilterValue1))
            {
                // Example: "'3', '7',x" splits into "'3'", " '7'" and "x". Trimming spaces and
                // then single quotes gives "3", "7" and "x", and only entries that parse as int
                // are kept, so the result is [3, 7].
                List<int> selectedSubeler = sube.FilterValue1.Split(',')
                    .Select(x => x.Trim().Trim('\''))
                    .Where(x => int.TryParse(x, out _))
                    .Select(x => int.Parse(x))
                    .ToList();

                // If nothing parses, or the filter is missing, the list becomes [-1], the same key
                // as the dropdown's default item.
                request.Subeler = selectedSubeler.Any() ? selectedSubeler : new List<int> { -1 };
            }
            else
            {
                request.Subeler = new List<int> { -1 };
            }

            // Without a handler, nothing in this method clears the loading flag again; that
            // happens in OnParametersSetAsync, SetLoading or RefreshData.
            if (OnDataLoad.HasDelegate)
                await OnDataLoad.InvokeAsync();
        }

        /// <summary>
        /// Switches between list and chart and collapses all cards, since expansion has no meaning
        /// in the chart.
        /// </summary>
        private async Task ToggleView(bool showChart)
        {
            ShowChart = showChart;
            expandedItems.Clear();

            if (showChart)
            {
                // Only opening the chart with no rows triggers a load; switching back to the list
                // never does.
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

            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Used by RenderList both for the card's expanded class and to decide whether to emit the
        /// detail block.
        /// </summary>
        private bool IsExpanded(AlisSiparisleriRaporuModel item)
        {
            return expandedItems.Contains(item);
        }

        /// <summary>
        /// Called from a card click on the renderer's context, so StateHasChanged can be called
        /// directly here, unlike the methods that go through InvokeAsync.
        /// </summary>
        private void ToggleExpand(AlisSiparisleriRaporuModel item)
        {
            if (expandedItems.Contains(item))
            {
                expandedItems.Remove(item);
            }
            else
            {
                expandedItems.Add(item);
            }
            StateHasChanged();
        }

        /// <summary>
        /// Returns 0 before the reference is captured or when GetActiveFilters returns null; the
        /// header shows the badge only for a positive count.
        /// </summary>
        private int GetActiveFilterCount()
        {
            if (filterComponent == null) return 0;

            var activeFilters = filterComponent.GetActiveFilters(false);
            return activeFilters?.Count ?? 0;
        }

        /// <summary>
        /// Example: with 3 pages, targets 0, 4 or the current page return without a render. Valid
        /// moves collapse all cards, since the previous page's rows are gone.
        /// </summary>
        private async Task ChangePage(int newPage)
        {
            if (newPage < 1 || newPage > totalPages || newPage == currentPage)
                return;

            currentPage = newPage;
            expandedItems.Clear();
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Resets to page 1 because the old page may not exist at the new size. For example, page 5
        /// at size 10 with 50 rows becomes a single page at size 50.
        /// </summary>
        private async Task OnPageSizeChanged(ChangeEventArgs e)
        {
            if (int.TryParse(e.Value?.ToString(), out int newPageSize))
            {
                pageSize = newPageSize;
                currentPage = 1;
                expandedItems.Clear();
                await InvokeAsync(StateHasChanged);
            }
        }

        /// <summary>
        /// Lets the parent show or hide the spinner around its own loading work.
        /// </summary>
        public async Task SetLoading(bool loading)
        {
            LoadingPanelVisible = loading;
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Puts the view back to page 1 with all cards collapsed and no spinner; meant to be called
        /// by the parent after it swaps in new data.
        /// </summary>
        public async Task RefreshData()
        {
            currentPage = 1;
            expandedItems.Clear();
            LoadingPanelVisible = false;
            await InvokeAsync(StateHasChanged);
        }
    }
}
