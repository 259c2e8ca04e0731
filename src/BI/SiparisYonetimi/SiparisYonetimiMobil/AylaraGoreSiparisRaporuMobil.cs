/*
 * Renders a mobile monthly order report as a Blazor component built in code, with a filter drawer,
 * a paged list of expandable cards and an optional bar-chart view. A FilterComponent hosts the
 * year and order-type selectors and wraps the report body. When filters are applied, the selected
 * values are written into the shared request object and the OnDataLoad callback runs; the
 * component does not fetch data itself and only shows whatever DataSource it is given. Paging,
 * card expansion, view mode and the loading overlay are local state, and each change to them ends
 * in a re-render.
 */
using QUAVINEXModels.Models.Rapor.Bi.BiModel;
using QUAVINEXModels.Models.Rapor.Bi.BiRequest;
using Client.Components.FilterComponent;
using DevExpress.Blazor;
using DevExpress.Blazor.Reporting;
using DevExpress.XtraReports.UI;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Endpoints;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.Extensions.Localization;
using System.Net.Http;
using Microsoft.JSInterop;
using System.Net.Http.Json;
using System.Runtime.InteropServices;
using System.Linq.Expressions;
using System.Text.Json.Serialization;

namespace Client.Pages.BI.SiparisYonetimi.SiparisYonetimiMobil
{
    /// <summary>
    /// Hand-written render-tree component; every element gets explicit sequence numbers, and helper
    /// methods open regions so each can number its own children from zero without clashing with its
    /// caller.
    /// </summary>
    public class AylaraGoreSiparisRaporuMobil : ComponentBase
    {
        #region Injected Services

        [Inject] private IJSRuntime JSRuntime { get; set; }
        [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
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

        #endregion

        #region Unique Id for Multiple Popup Instance

        /// <summary>
        /// Appended to element ids so several instances on the same page produce distinct ids for
        /// their list, pagination and chart containers.
        /// </summary>
        private string uniqueId = Guid.NewGuid().ToString("N");

        #endregion

        #region Parameters

        [Parameter]
        public List<AylaraGoreSiparisRaporuModel> DataSource { get; set; } = new List<AylaraGoreSiparisRaporuModel>();
        /// <summary>
        /// Filter handling changes Yil and SiparisTur on this object in place rather than replacing
        /// it, so a parent holding the same instance sees the new values when OnDataLoad runs.
        /// </summary>
        [Parameter] public AylaraGoreSiparisRaporuRequestModel request { get; set; } = new AylaraGoreSiparisRaporuRequestModel();
        [Parameter] public List<KeyValuePair<int, string>> YilListesi { get; set; } = new();
        [Parameter] public List<KeyValuePair<int, string>> SiparisTurListesi { get; set; } = new();
        #endregion

        #region Local State

        /// <summary>
        /// Invoked after filters are applied, and when the chart view is opened with no data; the
        /// component relies on this callback, not on its own calls, to get DataSource filled.
        /// </summary>
        [Parameter] public EventCallback OnDataLoad { get; set; }
        private bool LoadingPanelVisible { get; set; } = false;
        /// <summary>
        /// False shows the card list, true shows the chart; switching views clears expanded cards.
        /// </summary>
        private bool ShowChart { get; set; } = false;
        /// <summary>
        /// Holds the cards currently open; membership is tested with the set's default equality for
        /// the model, and the set is cleared on page change, page-size change, view toggle and
        /// refresh so cards from another page do not stay open.
        /// </summary>
        private HashSet<AylaraGoreSiparisRaporuModel> expendedItems = new();
        private int currentPage = 1;
        private int pageSize = 10;

        /// <summary>
        /// With no data the count is 0, and totalPage then falls back to 1 so pagination text and
        /// bounds never divide into zero pages.
        /// </summary>
        private int totalRowCount => DataSource?.Count ?? 0;
        /// <summary>
        /// Rounds up so a partial last page counts: 23 rows at pageSize 10 gives ceil(2.3) = 3
        /// pages.
        /// </summary>
        private int totalPage => totalRowCount > 0 ? (int)Math.Ceiling((double)totalRowCount / pageSize) : 1;

        private List<AylaraGoreSiparisRaporuModel> PagedDataList
        {
            get
            {
                if (DataSource == null || !DataSource.Any()) return new List<AylaraGoreSiparisRaporuModel>();
                // Slices the current page: page 3 at size 10 skips 20 and takes up to 10, so with
                // 23 rows it returns rows 21 to 23.
                return DataSource.Skip((currentPage - 1) * pageSize).Take(pageSize).ToList();
            }
        }
        #endregion

        #region Mobile Filter Component

        /// <summary>
        /// Filled by the reference capture in BuildRenderTree, so it is null until the first render
        /// completes; every reader checks for null.
        /// </summary>
        public FilterComponent filterComponent { get; set; }

        /// <summary>
        /// Passed to FilterComponent as GridId and PageId together with pageId to identify this
        /// report's filter set.
        /// </summary>
        public string gridId { get; set; } = "aylara-gore-siparis-mobil";

        public string pageId { get; set; } = "rapor_aylaragoresatismobil";
        #endregion

        #region Rendering
        /// <summary>
        /// The whole output is a single FilterComponent: the filter selectors go in as
        /// FiltersFragment, the report body as TargetContent, and applying filters calls
        /// ApplyFiltersAndLoadData.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<FilterComponent>(0);
            builder.AddComponentParameter(1, "GridId", gridId);
            builder.AddComponentParameter(2, "PageId", pageId);
            builder.AddComponentParameter(3, "OnFilterApply", EventCallback.Factory.Create(this, ApplyFiltersAndLoadData));
            builder.AddComponentParameter(4, "FiltersFragment", new RenderFragment(RenderFilters));
            builder.AddComponentParameter(5, "TargetContent", new RenderFragment(RenderReportContent));
            builder.AddComponentReferenceCapture(6, value => filterComponent = (FilterComponent)value);
            builder.CloseComponent();
        }

        private void RenderFilters(RenderTreeBuilder builder)
        {
            // The year selector defaults to the current year taken from the clock, whether or not
            // that year is in YilListesi.
            RenderSingleSelectFilter(builder, 0, YilListesi, "yil", new KeyValuePair<int, string>(DateTime.Now.Year, DateTime.Now.Year.ToString()));
            // First throws InvalidOperationException on an empty list, so SiparisTurListesi must
            // contain at least one entry before this renders.
            RenderSingleSelectFilter(builder, 1, SiparisTurListesi, "siparistur", SiparisTurListesi.First());
        }

        /// <summary>
        /// Builds one single-select CustomFilterComponent whose Key is the value and Value the
        /// displayed text; the name doubles as the localization key for the caption and as the
        /// filter name later looked up in ApplyFiltersAndLoadData.
        /// </summary>
        private void RenderSingleSelectFilter(RenderTreeBuilder builder, int sequence, List<KeyValuePair<int, string>> items, string name, KeyValuePair<int, string> defaultValue)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<CustomFilterComponent<KeyValuePair<int, string>>>(0);
            builder.AddComponentParameter(1, "Items", items);
            builder.AddComponentParameter(2, "Caption", Localizer[name].Value);
            builder.AddComponentParameter(3, "Name", name);
            builder.AddComponentParameter(4, "MultipleSelect", false);
            builder.AddComponentParameter(5, "ValueFieldName", "Key");
            builder.AddComponentParameter(6, "TextFieldName", "Value");
            builder.AddComponentParameter(7, "DefaultValue", defaultValue);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Header is always drawn; below it the loading overlay takes precedence over data, and
        /// with no data and no loading only the header appears.
        /// </summary>
        private void RenderReportContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mobile-sales-report-container");

            RenderHeader(builder, 2);

            if (LoadingPanelVisible)
            {
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "loading-overlay");
                builder.AddMarkupContent(5, "<div class=\"loading-spinner\"><div class=\"spinner-ring\"></div><div class=\"spinner-ring\"></div><div class=\"spinner-ring\"></div></div>");
                builder.OpenElement(6, "p");
                builder.AddAttribute(7, "class", "loading-text");
                builder.AddContent(8, Localizer["yukleniyor"].Value + "...");
                builder.CloseElement();
                builder.CloseElement();
            }
            else if (DataSource != null && DataSource.Any())
            {
                // Only one of list or chart is rendered at a time, so the chart component is
                // created anew each time the chart view is selected.
                if (!ShowChart)
                    RenderList(builder, 9);
                else
                    RenderChart(builder, 10);
            }

            builder.CloseElement();
        }

        private void RenderHeader(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "report-header-sticky");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "controls-card");

            // Drawer state is read from the child at render time to style the button and chevron.
            var drawerOpen = filterComponent?.DrawerOpen ?? false;
            builder.OpenElement(4, "button");
            builder.AddAttribute(5, "class", "filter-expand-btn " + (drawerOpen ? "active" : ""));
            // The click flips the child's DrawerOpen directly; the callback is bound to this
            // component, so it re-renders afterwards and the button's active state follows.
            builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                if (filterComponent != null)
                    filterComponent.DrawerOpen = !filterComponent.DrawerOpen;
            }));
            builder.AddMarkupContent(7, "<i class=\"las la-filter\"></i>");
            builder.AddMarkupContent(8, "<span>Filtreler</span>");
            // Badge appears only when the filter component reports at least one active filter; the
            // count is fetched again for the badge text.
            if (GetActiveFilterCount() > 0)
            {
                builder.OpenElement(9, "span");
                builder.AddAttribute(10, "class", "filter-badge");
                builder.AddContent(11, GetActiveFilterCount());
                builder.CloseElement();
            }
            builder.OpenElement(12, "i");
            builder.AddAttribute(13, "class", "las la-angle-down chevron " + (drawerOpen ? "rotated" : ""));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "view-toggle-group");
            builder.OpenElement(16, "button");
            builder.AddAttribute(17, "class", "view-toggle-btn " + (!ShowChart ? "active" : ""));
            // Both view buttons route through ToggleView, and the active class marks whichever of
            // list or chart ShowChart currently selects.
            builder.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleView(false)));
            builder.AddMarkupContent(19, "<i class=\"las la-table\"></i>");
            builder.CloseElement();
            builder.OpenElement(20, "button");
            builder.AddAttribute(21, "class", "view-toggle-btn " + (ShowChart ? "active" : ""));
            builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleView(true)));
            builder.AddMarkupContent(23, "<i class=\"las la-chart-bar\"></i>");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders only the current page's cards, and adds pagination only when there is more than
        /// one page.
        /// </summary>
        private void RenderList(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "sales-list-container");
            builder.AddAttribute(2, "id", "salesContainer-" + uniqueId);

            foreach (var item in PagedDataList)
            {
                // Each card opens its own region, so all cards share this sequence number and
                // number their contents from zero inside it.
                RenderSalesCard(builder, 3, item);
            }

            if (totalPage > 1)
            {
                RenderPagination(builder, 4);
            }

            builder.CloseElement();
            builder.CloseRegion();
        }

        private void RenderSalesCard(RenderTreeBuilder builder, int sequence, AylaraGoreSiparisRaporuModel item)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "sales-card " + (IsExpanded(item) ? "expanded" : ""));
            // Clicking anywhere on the card toggles its expanded state.
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleExpand(item)));

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "card-header-section");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "card-header-main");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "card-title-row");
            builder.OpenElement(9, "h3");
            builder.AddAttribute(10, "class", "card-title");
            // The month text is the card title and also the chart's argument field.
            builder.AddContent(11, item.AyString);
            builder.CloseElement();
            builder.AddMarkupContent(12, "<i class=\"las la-chevron-down expand-icon\"></i>");
            builder.CloseElement();
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "card-quick-stats");
            // Quick stats in the collapsed header format values with N2, two decimals plus group
            // separators for the current culture.
            RenderQuickStat(builder, 15, "quick-stat primary", Localizer["miktar"].Value, item.Miktar.ToString("N2"));
            RenderQuickStat(builder, 16, "quick-stat secondary", Localizer["geneltutar"].Value, item.GenelTutar.ToString("N2"));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Details are rendered only for cards in expendedItems; collapsed cards emit no detail
            // markup at all.
            if (IsExpanded(item))
            {
                builder.OpenElement(17, "div");
                builder.AddAttribute(18, "class", "card-content");
                // Stops clicks inside the opened details from bubbling to the card, so reading or
                // selecting details does not collapse it.
                builder.AddEventStopPropagationAttribute(19, "onclick", true);
                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "class", "detail-grid");
                RenderDetailItem(builder, 22, "detail-item", "la-calendar", Localizer["ay"].Value, item.AyString, "detail-value");
                RenderDetailItem(builder, 23, "detail-item", "la-box", Localizer["miktar"].Value, item.Miktar.ToString("N2"), "detail-value");
                RenderDetailItem(builder, 24, "detail-item", "la-receipt", Localizer["kdvharicnettutar"].Value, item.KDVHaricNetTutar.ToString("N2"), "detail-value");
                RenderDetailItem(builder, 25, "detail-item highlight", "la-money-bill-wave", Localizer["geneltutar"].Value, item.GenelTutar.ToString("N2"), "detail-value primary");
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Label and value pair used for the two summary figures in the card header.
        /// </summary>
        private void RenderQuickStat(RenderTreeBuilder builder, int sequence, string statClass, string label, string value)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", statClass);
            builder.OpenElement(2, "span");
            builder.AddAttribute(3, "class", "stat-label");
            builder.AddContent(4, label);
            builder.CloseElement();
            builder.OpenElement(5, "span");
            builder.AddAttribute(6, "class", "stat-value");
            builder.AddContent(7, value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// One detail row: a Line Awesome icon class, a label and a value, with classes passed in
        /// so the total row can be highlighted.
        /// </summary>
        private void RenderDetailItem(RenderTreeBuilder builder, int sequence, string itemClass, string icon, string label, string value, string valueClass)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", itemClass);
            builder.AddMarkupContent(2, $"<i class=\"las {icon}\"></i>");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "detail-info");
            builder.OpenElement(5, "span");
            builder.AddAttribute(6, "class", "detail-label");
            builder.AddContent(7, label);
            builder.CloseElement();
            builder.OpenElement(8, "span");
            builder.AddAttribute(9, "class", valueClass);
            builder.AddContent(10, value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        private void RenderPagination(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "pagination-footer");
            builder.AddAttribute(2, "id", "paginationFooter-" + uniqueId);

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "pagination-controls");
            // First and previous are disabled on page 1, next and last on the final page;
            // ChangePage also rejects out-of-range targets if a click gets through.
            RenderPageButton(builder, 5, currentPage <= 1, () => ChangePage(1), "la-angle-double-left");
            RenderPageButton(builder, 6, currentPage <= 1, () => ChangePage(currentPage - 1), "la-angle-left");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "pagination-info");
            builder.OpenElement(9, "span");
            builder.AddAttribute(10, "class", "current-page");
            builder.AddContent(11, currentPage);
            builder.CloseElement();
            builder.AddMarkupContent(12, "<span class=\"separator\">/</span>");
            builder.OpenElement(13, "span");
            builder.AddAttribute(14, "class", "total-pages");
            builder.AddContent(15, totalPage);
            builder.CloseElement();
            builder.CloseElement();
            RenderPageButton(builder, 16, currentPage >= totalPage, () => ChangePage(currentPage + 1), "la-angle-right");
            RenderPageButton(builder, 17, currentPage >= totalPage, () => ChangePage(totalPage), "la-angle-double-right");
            builder.CloseElement();

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "pagination-details");
            builder.OpenElement(20, "select");
            builder.AddAttribute(21, "class", "page-size-selector");
            // Page size comes from this select and is parsed in OnPageSizeChanged.
            builder.AddAttribute(22, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, OnPageSizeChanged));
            foreach (var size in new[] { 10, 20, 50 })
            {
                builder.OpenElement(23, "option");
                builder.AddAttribute(24, "value", size.ToString());
                // Marks the option equal to the current pageSize as selected so the dropdown
                // reflects state after re-render.
                builder.AddAttribute(25, "selected", pageSize == size);
                builder.AddContent(26, $"{size} Kayıt");
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.OpenElement(27, "span");
            builder.AddAttribute(28, "class", "pagination-text");
            // Shows the row range of the current page: page 3 at size 10 with 23 rows gives 21 -
            // 23 / 23, with Math.Min capping the end at the row count.
            builder.AddContent(29, (currentPage - 1) * pageSize + 1);
            builder.AddContent(30, " - ");
            builder.AddContent(31, Math.Min(currentPage * pageSize, totalRowCount));
            builder.AddMarkupContent(32, "<span class=\"seperator\">/</span>");
            builder.AddContent(33, totalRowCount);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Each pager button takes a Func&lt;Task&gt;, so the async ChangePage calls are awaited by
        /// the event callback.
        /// </summary>
        private void RenderPageButton(RenderTreeBuilder builder, int sequence, bool disabled, Func<Task> onClick, string icon)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "class", "pagination-btn");
            builder.AddAttribute(2, "disabled", disabled);
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddMarkupContent(4, $"<i class=\"las {icon}\"></i>");
            builder.CloseElement();
            builder.CloseRegion();
        }

        private void RenderChart(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "chart-container");
            builder.AddAttribute(2, "id", "chartContainer-" + uniqueId);
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "chart-wrapper");
            // The chart is created only when there is data; otherwise just the empty containers
            // are rendered.
            if (DataSource != null && DataSource.Any())
            {
                builder.OpenComponent<DxChart<AylaraGoreSiparisRaporuModel>>(5);
                // Bars are ordered by GenelTutar from highest to lowest, not by month.
                builder.AddComponentParameter(6, "Data", DataSource.OrderByDescending(a => a.GenelTutar));
                builder.AddComponentParameter(7, "Width", "100%");
                builder.AddComponentParameter(8, "Height", "500px");
                builder.AddComponentParameter(9, "ChildContent", new RenderFragment(RenderChartContent));
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Adds a centered horizontal legend outside the plot, enables tooltips, and draws three
        /// bar series per month: quantity, net amount without VAT and grand total.
        /// </summary>
        private void RenderChartContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxChartLegend>(0);
            builder.AddComponentParameter(1, "Visible", true);
            builder.AddComponentParameter(2, "Position", DevExpress.Blazor.RelativePosition.Outside);
            builder.AddComponentParameter(3, "HorizontalAlignment", DevExpress.Blazor.HorizontalAlignment.Center);
            builder.AddComponentParameter(4, "Orientation", DevExpress.Blazor.Orientation.Horizontal);
            builder.CloseComponent();

            builder.OpenComponent<DxChartTooltip>(5);
            builder.AddComponentParameter(6, "Enabled", true);
            builder.CloseComponent();

            RenderBarSeries(builder, 7, Localizer["miktar"].Value, item => item.Miktar);
            RenderBarSeries(builder, 8, Localizer["kdvharicnettutar"].Value, item => item.KDVHaricNetTutar);
            RenderBarSeries(builder, 9, Localizer["geneltutar"].Value, item => item.GenelTutar);
        }

        /// <summary>
        /// Each series uses the month text as argument, so the three series are grouped side by
        /// side for each month, and takes its value from the given expression.
        /// </summary>
        private void RenderBarSeries(RenderTreeBuilder builder, int sequence, string name, Expression<Func<AylaraGoreSiparisRaporuModel, double>> valueField)
        {
            Expression<Func<AylaraGoreSiparisRaporuModel, string>> argumentField = item => item.AyString;

            builder.OpenRegion(sequence);
            builder.OpenComponent<DxChartBarSeries<AylaraGoreSiparisRaporuModel, string, double>>(0);
            builder.AddComponentParameter(1, "Name", name);
            builder.AddComponentParameter(2, "ArgumentField", argumentField);
            builder.AddComponentParameter(3, "ValueField", valueField);
            builder.CloseComponent();
            builder.CloseRegion();
        }
        #endregion

        #region Lifecycle
        /// <summary>
        /// Hides the loading overlay as soon as a non-empty DataSource arrives; an empty DataSource
        /// leaves the overlay as it was, so it then stays until SetLoading(false) or RefreshData.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            if (DataSource != null && DataSource.Any())
            {
                LoadingPanelVisible = false;
            }
            await base.OnParametersSetAsync();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await Task.CompletedTask;
            }
        }
        #endregion

        #region Filter Handling
        /// <summary>
        /// Reads the child's active filters, updates request for each one it can parse, and then
        /// asks the parent to load; with no filter reference yet it does nothing.
        /// </summary>
        private async Task ApplyFiltersAndLoadData()
        {
            if (filterComponent == null) return;

            var activeFilters = filterComponent.GetActiveFilters();

            // Yıl filtresi
            var yilFilter = activeFilters.FirstOrDefault(l => l.FilterName == "yil");
            if (yilFilter is not null && !string.IsNullOrEmpty(yilFilter.FilterValue1))
            {
                // Strips whitespace and surrounding single quotes before parsing, so a value of
                // '7' becomes 7; a value that still fails to parse leaves the previous request.Yil
                // in place.
                var yilValue = yilFilter.FilterValue1.Trim().Trim(['\'']);
                if (int.TryParse(yilValue, out int yilInt))
                {
                    request.Yil = yilInt;
                }
            }

            // Sipariş Türü filtresi
            var siparisTurFilter = activeFilters.FirstOrDefault(l => l.FilterName == "siparistur");
            if (siparisTurFilter is not null && !string.IsNullOrEmpty(siparisTurFilter.FilterValue1))
            {
                // Same cleanup and parse as the year; an unparseable value keeps the old
                // SiparisTur.
                var siparisTurValue = siparisTurFilter.FilterValue1.Trim().Trim(['\'']);
                if (int.TryParse(siparisTurValue, out int siparisTurInt))
                {
                    request.SiparisTur = siparisTurInt;
                }
            }

            // Data yükle
            if (OnDataLoad.HasDelegate)
            {
                await OnDataLoad.InvokeAsync();
            }
        }
        #endregion

        #region View Toggle
        /// <summary>
        /// Sets the view and closes all cards; only a switch to the chart with no data triggers
        /// loading.
        /// </summary>
        private async Task ToggleView(bool showChart)
        {
            ShowChart = showChart;
            expendedItems.Clear();

            if (showChart && (DataSource == null || !DataSource.Any()))
            {
                // Shows the overlay and renders it before awaiting the load callback, so the
                // spinner is visible while the parent loads.
                LoadingPanelVisible = true;
                await InvokeAsync(StateHasChanged);
                if (OnDataLoad.HasDelegate)
                {
                    await OnDataLoad.InvokeAsync();
                }
            }

            // Renders again after any load; the overlay is cleared by OnParametersSetAsync once
            // data arrives, or by the parent.
            await InvokeAsync(StateHasChanged);
        }
        #endregion

        #region Item Expand/Collapse
        private bool IsExpanded(AylaraGoreSiparisRaporuModel item)
        {
            return expendedItems.Contains(item);
        }

        /// <summary>
        /// Adds or removes the item from the open set and re-renders at once.
        /// </summary>
        private void ToggleExpand(AylaraGoreSiparisRaporuModel item)
        {
            if (expendedItems.Contains(item))
                expendedItems.Remove(item);
            else
                expendedItems.Add(item);
            StateHasChanged();
        }
        #endregion

        #region Pagination
        private async Task ChangePage(int newPage)
        {
            // Ignores pages outside 1 to totalPage and the current page, so repeated clicks cause
            // no extra render or cleared expansion.
            if (newPage < 1 || newPage > totalPage || newPage == currentPage) return;
            currentPage = newPage;
            expendedItems.Clear();
            await InvokeAsync(StateHasChanged);
        }

        private async Task OnPageSizeChanged(Microsoft.AspNetCore.Components.ChangeEventArgs e)
        {
            // A non-numeric value is ignored; a valid size returns to page 1 because the old page
            // number may not exist at the new size.
            if (int.TryParse(e.Value?.ToString(), out int newSize))
            {
                pageSize = newSize;
                currentPage = 1;
                expendedItems.Clear();
                await InvokeAsync(StateHasChanged);
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Lets a holder of a reference to this component show or hide the overlay around its own
        /// data loading.
        /// </summary>
        public async Task SetLoading(bool loading)
        {
            LoadingPanelVisible = loading;
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Resets to page 1, closes cards and hides the overlay; used after new data is supplied so
        /// the view starts from the top.
        /// </summary>
        public async Task RefreshData()
        {
            currentPage = 1;
            expendedItems.Clear();
            LoadingPanelVisible = false;
            await InvokeAsync(StateHasChanged);
        }
        #endregion

        /// <summary>
        /// Returns 0 until the filter component reference is captured, otherwise the number of
        /// filters it reports as active.
        /// </summary>
        private int GetActiveFilterCount()
        {
            if (filterComponent == null) return 0;
            return filterComponent.GetActiveFilters().Count;
        }
    }
}
