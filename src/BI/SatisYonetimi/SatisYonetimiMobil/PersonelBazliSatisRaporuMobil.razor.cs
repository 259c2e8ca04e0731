/*
 * Renders a mobile per-person sales report as a list of expandable cards or as a bar chart, both
 * inside a filter component that owns the filter drawer. The rows come from the parent through the
 * DataSource parameter; this component never fetches them. When filters are applied,
 * ApplyFiltersAndLoadData writes dates and id lists into the shared request object and raises
 * OnDataLoad so the parent can load data and pass new rows back. Paging, expanded cards, the
 * chart/list choice and the loading overlay are local state. Every paging and view change clears
 * the expanded-card set, and the parent can drive the overlay and reset paging through SetLoading
 * and RefreshData.
 */
#nullable disable
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;
using QUAVINEXModels.Models.Rapor.Bi.BiModel;
using QUAVINEXModels.Models.Rapor.Bi.BiRequest;
using Client.Components.FilterComponent;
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

namespace Client.Pages.BI.SatisYonetimi.SatisYonetimiMobil
{
    /// <summary>
    /// Builds its markup in C# through BuildRenderTree instead of a Razor template, so each helper
    /// opens its own region and numbers its frames from zero.
    /// </summary>
    public class PersonelBazliSatisRaporuMobil : ComponentBase
    {
        // ===================== SERVİSLER =====================
        [Inject]
        private IJSRuntime JSRuntime { get; set; }

        [Inject]
        private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }

        [Inject]
        private PermissionManager permissionManager { get; set; }

        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

        [Inject]
        private MessageBoxManager messageBoxManager { get; set; }

        [Inject]
        private AuthenticationStateProvider authProvider { get; set; }

        [Inject]
        private HttpClient HttpClient { get; set; }

        [Inject]
        private TabLayoutManager TabPageManager { get; set; }

        [Inject]
        private EnumService EnumService { get; set; }

        [Inject]
        private DateTimeService DateTimeService { get; set; }

        [Inject]
        private IJSRuntime JsRuntime { get; set; }

        [Inject]
        private AuthStateMonitorService AuthMonitor { get; set; }

        [Inject]
        private ParametreService parametreler { get; set; }

        [Inject]
        private NavigationManager Navigation { get; set; }

        [Inject]
        private ShortcutManager ShortcutManager { get; set; }

        [Inject]
        private ApiService Api { get; set; }

        [Inject]
        private LoadingManager LoadingManager { get; set; }

        [Inject]
        private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        // ===================== PARAMETRELER =====================
        [Parameter]
        public List<PersonelBazliSatisRaporuModel> DataSource { get; set; } = new List<PersonelBazliSatisRaporuModel>();

        /// <summary>
        /// Changed in place by ApplyFiltersAndLoadData, so a parent that passes its own instance
        /// sees the new dates and ids before its OnDataLoad handler runs.
        /// </summary>
        [Parameter]
        public PersonelBazliSatisRaporuRequestModel request { get; set; } = new PersonelBazliSatisRaporuRequestModel();

        [Parameter]
        public List<KeyValuePair<int, string>> SubeDropdownData { get; set; } = new List<KeyValuePair<int, string>>();

        [Parameter]
        public IEnumerable<KeyValuePair<int, string>> SelectedSubeList { get; set; } = new List<KeyValuePair<int, string>>();

        [Parameter]
        public List<KeyValuePair<int, string>> PersonelDropdownData { get; set; } = new List<KeyValuePair<int, string>>();

        [Parameter]
        public IEnumerable<KeyValuePair<int, string>> SelectedPersonelList { get; set; } = new List<KeyValuePair<int, string>>();

        [Parameter]
        public EventCallback<DateTime> OnBaslangicTarihiChanged { get; set; }

        [Parameter]
        public EventCallback<DateTime> OnBitisTarihiChanged { get; set; }

        [Parameter]
        public EventCallback<IEnumerable<KeyValuePair<int, string>>> OnSubeChanged { get; set; }

        [Parameter]
        public EventCallback<IEnumerable<KeyValuePair<int, string>>> OnPersonelChanged { get; set; }

        [Parameter]
        public EventCallback OnClearFilters { get; set; }

        /// <summary>
        /// Raised after filters are applied, and when the chart is opened with no rows; the parent
        /// is expected to load data and set DataSource.
        /// </summary>
        [Parameter]
        public EventCallback OnDataLoad { get; set; }

        // ===================== DURUM YÖNETİMİ =====================
        private bool LoadingPanelVisible { get; set; } = false;
        /// <summary>
        /// False shows the paged card list and true shows the chart; AddViewToggleButton marks the
        /// button whose value matches as active.
        /// </summary>
        private bool ShowChart { get; set; } = false;
        /// <summary>
        /// Holds the cards that are open, matched by the default equality of the model type. It is
        /// cleared on every view switch, page change, page-size change and RefreshData, so open
        /// cards never carry over to another page.
        /// </summary>
        private HashSet<PersonelBazliSatisRaporuModel> expandedItems = new();
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, which keeps the container,
        /// pagination and chart element ids distinct when more than one instance is on the page.
        /// </summary>
        private string uniqueId = Guid.NewGuid().ToString("N");

        // Sayfalama
        private int currentPage = 1;
        /// <summary>
        /// Starts at 10, matching the first option of the page-size selector; OnPageSizeChanged
        /// replaces it with 10, 20 or 50.
        /// </summary>
        private int pageSize = 10;
        /// <summary>
        /// Returns zero when DataSource is null, so the paging math never dereferences null.
        /// </summary>
        private int totalRowCount => DataSource?.Count ?? 0;
        /// <summary>
        /// Rounds up and never returns less than 1; for example 23 rows at 10 per page give
        /// ceil(2.3) = 3 pages, and 0 rows give 1 page.
        /// </summary>
        private int totalPages => totalRowCount > 0 ? (int)Math.Ceiling(totalRowCount / (double)pageSize) : 1;

        /// <summary>
        /// Slices the current page out of DataSource in memory; for example page 3 at size 10 skips
        /// 20 rows and takes rows 21 to 23 of 23.
        /// </summary>
        private List<PersonelBazliSatisRaporuModel> PagedDataList
        {
            get
            {
                // Returns an empty list instead of null, so the foreach in BuildSalesList runs
                // zero times when there is no data.
                if (DataSource == null || !DataSource.Any())
                    return new List<PersonelBazliSatisRaporuModel>();

                return DataSource
                    .Skip((currentPage - 1) * pageSize)
                    .Take(pageSize)
                    .ToList();
            }
        }

        /// <summary>
        /// gridId and pageId are handed to the FilterComponent as its GridId and PageId parameters.
        /// </summary>
        public String gridId { get; set; } = "personel-bazli-satis-mobil";
        public string pageId { get; set; } = "rapor_personelbazlisatis_mobil";

        // ===================== COMPONENT REFERANSLARI =====================
        public Client.Components.FilterComponent.FilterComponent? filterComponent { get; set; }

        // ===================== GÖRÜNÜM =====================
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The whole page is a single FilterComponent: the filter fields and the report body go
            // in as render fragments, and the component renders both.
            builder.OpenComponent<Client.Components.FilterComponent.FilterComponent>(0);
            builder.AddComponentParameter(1, "GridId", gridId);
            builder.AddComponentParameter(2, "PageId", pageId);
            // The callback is created with this component as receiver, so this component
            // re-renders after ApplyFiltersAndLoadData finishes.
            builder.AddComponentParameter(3, "OnFilterApply", EventCallback.Factory.Create(this, ApplyFiltersAndLoadData));
            // BuildFilterFields runs inside the FilterComponent, so the date and selection filters
            // it emits belong to that component's filter set.
            builder.AddAttribute(4, "FiltersFragment", (RenderFragment)BuildFilterFields);
            // BuildReportContent is also rendered by the FilterComponent, yet it reads this
            // component's state, so it picks up changes only when a render reaches it.
            builder.AddAttribute(5, "TargetContent", (RenderFragment)BuildReportContent);
            // The reference is captured only after the first render, so filterComponent is null
            // during that render; the header badge and the drawer classes treat null as closed
            // with no filters.
            builder.AddComponentReferenceCapture(6, component => filterComponent = (Client.Components.FilterComponent.FilterComponent)component);
            builder.CloseComponent();
        }

        /// <summary>
        /// The Name values "tarih", "sube" and "personel" are the keys that ApplyFiltersAndLoadData
        /// looks up in the active filters, so renaming one here breaks the match there.
        /// </summary>
        private void BuildFilterFields(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DateFilterComponent>(0);
            builder.AddComponentParameter(1, "Caption", Localizer["tarih"].Value);
            builder.AddComponentParameter(2, "Name", "tarih");
            builder.CloseComponent();

            // Each selection filter gets its own region sequence (3 and 4), because
            // AddSelectionFilter numbers its frames from zero.
            AddSelectionFilter(builder, 3, SubeDropdownData, "sube");
            AddSelectionFilter(builder, 4, PersonelDropdownData, "personel");
        }

        /// <summary>
        /// Emits one multi-select filter over key/value pairs. The items come from the parent's
        /// dropdown lists, and the caption is looked up by the filter name.
        /// </summary>
        private void AddSelectionFilter(RenderTreeBuilder builder, int sequence, List<KeyValuePair<int, string>> items, string name)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<CustomFilterComponent<KeyValuePair<int, string>>>(0);
            builder.AddComponentParameter(1, "Items", items);
            builder.AddComponentParameter(2, "Caption", Localizer[name].Value);
            builder.AddComponentParameter(3, "Name", name);
            // TextFieldName and ValueFieldName name the KeyValuePair properties, so the text is
            // shown and the integer key is stored as the filter value.
            builder.AddComponentParameter(4, "TextFieldName", "Value");
            builder.AddComponentParameter(5, "ValueFieldName", "Key");
            // The default entry has key -1, the same key ApplyFiltersAndLoadData writes into the
            // request when no usable id is selected.
            builder.AddComponentParameter(6, "DefaultValue", new KeyValuePair<int, string>(-1, Localizer["tumu"].Value));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Picks one body under the sticky header, in this order: the loading overlay while
        /// loading, else the list or the chart when rows exist, else the empty state.
        /// </summary>
        private void BuildReportContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mobile-sales-report-container");

            BuildHeader(builder, 2);

            // Loading takes priority over data, so rows that are already present stay hidden while
            // LoadingPanelVisible is true.
            if (LoadingPanelVisible)
            {
                BuildLoadingOverlay(builder, 3);
            }
            else if (DataSource != null && DataSource.Any())
            {
                if (!ShowChart)
                {
                    BuildSalesList(builder, 4);
                }
                else
                {
                    BuildChart(builder, 5);
                }
            }
            else if (!LoadingPanelVisible)
            {
                // This branch is reached only when not loading and DataSource is null or empty.
                BuildEmptyState(builder, 6);
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Renders the sticky bar with the filter-drawer button and the list/chart toggle. It is
        /// rebuilt on each render of the report fragment, so its active classes follow the current
        /// state.
        /// </summary>
        private void BuildHeader(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "report-header-sticky");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "controls-card");

            builder.OpenElement(4, "button");
            // The "active" class and the chevron's "rotated" class below both read DrawerOpen from
            // the captured FilterComponent and fall back to closed while the reference is null.
            builder.AddAttribute(5, "class", "filter-expand-btn " + ((filterComponent?.DrawerOpen ?? false) ? "active" : ""));
            // Flips DrawerOpen on the FilterComponent directly; nothing happens when the reference
            // has not been captured yet.
            builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                if (filterComponent != null)
                {
                    filterComponent.DrawerOpen = !filterComponent.DrawerOpen;
                }
            }));
            builder.AddMarkupContent(7, "<i class=\"las la-filter\"></i>");
            builder.AddMarkupContent(8, "<span>Filtreler</span>");
            // The badge appears only when at least one filter is active; GetActiveFilterCount is
            // evaluated again to fill its content.
            if (GetActiveFilterCount() > 0)
            {
                builder.OpenElement(9, "span");
                builder.AddAttribute(10, "class", "filter-badge");
                builder.AddContent(11, GetActiveFilterCount());
                builder.CloseElement();
            }
            builder.OpenElement(12, "i");
            builder.AddAttribute(13, "class", "las la-angle-down chevron " + ((filterComponent?.DrawerOpen ?? false) ? "rotated" : ""));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "view-toggle-group");
            AddViewToggleButton(builder, 16, false, "las la-table");
            AddViewToggleButton(builder, 17, true, "las la-chart-bar");
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The chart flag passed in is the value this button selects, so the table button passes
        /// false and the chart button passes true.
        /// </summary>
        private void AddViewToggleButton(RenderTreeBuilder builder, int sequence, bool chart, string iconClass)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "button");
            // The button is marked active when the current view equals the view it selects.
            builder.AddAttribute(1, "class", "view-toggle-btn " + (ShowChart == chart ? "active" : ""));
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleView(chart)));
            builder.AddMarkupContent(3, $"<i class=\"{iconClass}\"></i>");
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Shows the spinner and the localized loading text while LoadingPanelVisible is true.
        /// </summary>
        private void BuildLoadingOverlay(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "loading-overlay");
            builder.AddMarkupContent(2, "<div class=\"loading-spinner\"><div class=\"spinner-ring\"></div><div class=\"spinner-ring\"></div><div class=\"spinner-ring\"></div></div>");
            builder.OpenElement(3, "p");
            builder.AddAttribute(4, "class", "loading-text");
            builder.AddContent(5, Localizer["yukleniyor"].Value + "...");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Emits one card per row of the current page and adds pagination only when there is more
        /// than one page.
        /// </summary>
        private void BuildSalesList(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "sales-list-container");
            builder.AddAttribute(2, "id", "salesContainer-" + uniqueId);

            // Every card uses sequence 3 inside its own region, so the diff compares cards by
            // position in the list, not by key.
            foreach (var item in PagedDataList)
            {
                BuildSalesCard(builder, 3, item);
            }

            if (totalPages > 1)
            {
                BuildPagination(builder, 4);
            }

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders one row as a card that shows the name with the total amount and the net
        /// quantity. When the row is in expandedItems, it also shows six detail values.
        /// </summary>
        private void BuildSalesCard(RenderTreeBuilder builder, int sequence, PersonelBazliSatisRaporuModel item)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            // IsExpanded is evaluated on every render, so adding the row to expandedItems or
            // removing it is enough to open or close the card.
            builder.AddAttribute(1, "class", "sales-card " + (IsExpanded(item) ? "expanded" : ""));
            // A click anywhere on the card toggles it, except inside the expanded detail area.
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleExpand(item)));

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "card-header-section");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "card-header-main");

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "card-title-row");
            builder.OpenElement(9, "h3");
            builder.AddAttribute(10, "class", "card-title");
            builder.AddContent(11, item.Personel);
            builder.CloseElement();
            builder.AddMarkupContent(12, "<i class=\"las la-chevron-down expand-icon\"></i>");
            builder.CloseElement();

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "card-quick-stats");
            AddQuickStat(builder, 15, "quick-stat primary", "geneltutar", item.GenelTutar);
            AddQuickStat(builder, 16, "quick-stat secondary", "netmiktar", item.NetMiktar);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            if (IsExpanded(item))
            {
                builder.OpenElement(17, "div");
                builder.AddAttribute(18, "class", "card-content");
                // Stops the click from reaching the card's own handler, so taps on the detail grid
                // do not collapse the card.
                builder.AddEventStopPropagationAttribute(19, "onclick", true);
                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "class", "detail-grid");
                AddDetailItem(builder, 22, "detail-item", "las la-box", "miktar", item.Miktar, "detail-value");
                AddDetailItem(builder, 23, "detail-item", "las la-undo-alt", "iademiktar", item.IadeMiktar, "detail-value warning");
                AddDetailItem(builder, 24, "detail-item", "las la-check-circle", "netmiktar", item.NetMiktar, "detail-value success");
                AddDetailItem(builder, 25, "detail-item", "las la-receipt", "kdvharicnettutar", item.KDVHaricNetTutar, "detail-value");
                AddDetailItem(builder, 26, "detail-item", "las la-percentage", "kdvtutari", item.KDVTutari, "detail-value");
                AddDetailItem(builder, 27, "detail-item highlight", "las la-money-bill-wave", "geneltutar", item.GenelTutar, "detail-value primary");
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders a label/value pair for the card header, with the label key looked up in the
        /// localizer.
        /// </summary>
        private void AddQuickStat(RenderTreeBuilder builder, int sequence, string cssClass, string labelKey, double value)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", cssClass);
            builder.OpenElement(2, "span");
            builder.AddAttribute(3, "class", "stat-label");
            builder.AddContent(4, Localizer[labelKey].Value);
            builder.CloseElement();
            builder.OpenElement(5, "span");
            builder.AddAttribute(6, "class", "stat-value");
            // N2 groups thousands and keeps two decimals in the current culture; for example
            // 1234.5 becomes 1,234.50 under an English culture.
            builder.AddContent(7, value.ToString("N2"));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        private void AddDetailItem(RenderTreeBuilder builder, int sequence, string itemClass, string iconClass, string labelKey, double value, string valueClass)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", itemClass);
            builder.AddMarkupContent(2, $"<i class=\"{iconClass}\"></i>");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "detail-info");
            builder.OpenElement(5, "span");
            builder.AddAttribute(6, "class", "detail-label");
            builder.AddContent(7, Localizer[labelKey].Value);
            builder.CloseElement();
            builder.OpenElement(8, "span");
            builder.AddAttribute(9, "class", valueClass);
            builder.AddContent(10, value.ToString("N2"));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds the first/previous/next/last buttons, the page counter, the page-size selector
        /// and a range summary. It is rendered only when totalPages is greater than 1.
        /// </summary>
        private void BuildPagination(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "pagination-footer");
            builder.AddAttribute(2, "id", "paginationFooter-" + uniqueId);

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "pagination-controls");
            // The first and previous buttons are disabled on page 1; ChangePage rejects
            // out-of-range pages in any case.
            AddPageButton(builder, 5, currentPage <= 1, () => ChangePage(1), "las la-angle-double-left");
            AddPageButton(builder, 6, currentPage <= 1, () => ChangePage(currentPage - 1), "las la-angle-left");

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "pagination-info");
            builder.OpenElement(9, "span");
            builder.AddAttribute(10, "class", "current-page");
            builder.AddContent(11, currentPage);
            builder.CloseElement();
            builder.AddMarkupContent(12, "<span class=\"separator\">/</span>");
            builder.OpenElement(13, "span");
            builder.AddAttribute(14, "class", "total-pages");
            builder.AddContent(15, totalPages);
            builder.CloseElement();
            builder.CloseElement();

            // The next and last buttons are disabled on the last page.
            AddPageButton(builder, 16, currentPage >= totalPages, () => ChangePage(currentPage + 1), "las la-angle-right");
            AddPageButton(builder, 17, currentPage >= totalPages, () => ChangePage(totalPages), "las la-angle-double-right");
            builder.CloseElement();

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "pagination-details");
            builder.OpenElement(20, "select");
            builder.AddAttribute(21, "class", "page-size-selector");
            builder.AddAttribute(22, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnPageSizeChanged));
            AddPageSizeOption(builder, 23, 10);
            AddPageSizeOption(builder, 24, 20);
            AddPageSizeOption(builder, 25, 50);
            builder.CloseElement();

            builder.OpenElement(26, "span");
            builder.AddAttribute(27, "class", "pagination-text");
            // The first row number of the page; for example page 3 at size 10 gives 21.
            builder.AddContent(28, (currentPage - 1) * pageSize + 1);
            builder.AddContent(29, "-");
            // Caps the last row number at the total, so page 3 of 23 rows shows 21-23 instead of
            // 21-30.
            builder.AddContent(30, Math.Min(currentPage * pageSize, totalRowCount));
            builder.AddContent(31, " ");
            builder.AddMarkupContent(32, "<span class=\"seperator\">/</span> ");
            builder.AddContent(33, totalRowCount);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds one icon button whose click handler is the given task. The handler is created
        /// with this component as receiver, so the component re-renders after the handler
        /// completes.
        /// </summary>
        private void AddPageButton(RenderTreeBuilder builder, int sequence, bool disabled, Func<Task> onClick, string iconClass)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "class", "pagination-btn");
            // A true value renders the disabled attribute, and false leaves it out.
            builder.AddAttribute(2, "disabled", disabled);
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddMarkupContent(4, $"<i class=\"{iconClass}\"></i>");
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds one selector option; the option whose size equals pageSize is marked selected, so
        /// the selector shows the current size after each render.
        /// </summary>
        private void AddPageSizeOption(RenderTreeBuilder builder, int sequence, int size)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "option");
            builder.AddAttribute(1, "value", size.ToString());
            // Only the option equal to the current page size gets the selected attribute.
            builder.AddAttribute(2, "selected", pageSize == size);
            builder.AddContent(3, $"{size} kayıt");
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders the DevExpress chart over the whole DataSource, not the current page, so paging
        /// does not affect it.
        /// </summary>
        private void BuildChart(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "chart-container");
            builder.AddAttribute(2, "id", "chartContainer-" + uniqueId);
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "chart-wrapper");

            if (DataSource != null && DataSource.Any())
            {
                builder.OpenComponent<DxChart<PersonelBazliSatisRaporuModel>>(5);
                // Only the ten rows with the largest GenelTutar are charted, in descending order;
                // fewer rows are charted as they are.
                builder.AddComponentParameter(6, "Data", DataSource.OrderByDescending(a => a.GenelTutar).Take(10));
                builder.AddComponentParameter(7, "Width", "100%");
                builder.AddComponentParameter(8, "Height", "500px");
                builder.AddComponentParameter(9, "ChildContent", (RenderFragment)BuildChartSeries);
                builder.CloseComponent();
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Adds a centered legend outside the chart, tooltips, and six bar series that share the
        /// person name as argument, giving one group of six bars per person.
        /// </summary>
        private void BuildChartSeries(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxChartLegend>(0);
            builder.AddComponentParameter(1, "Visible", true);
            builder.AddComponentParameter(2, "Position", RelativePosition.Outside);
            builder.AddComponentParameter(3, "HorizontalAlignment", HorizontalAlignment.Center);
            builder.AddComponentParameter(4, "Orientation", Orientation.Horizontal);
            builder.CloseComponent();

            builder.OpenComponent<DxChartTooltip>(5);
            builder.AddComponentParameter(6, "Enabled", true);
            builder.CloseComponent();

            // Each series takes its legend name from the localizer and reads its value through the
            // expression passed to AddBarSeries.
            AddBarSeries(builder, 7, "kdvharicnettutar", item => item.KDVHaricNetTutar);
            AddBarSeries(builder, 8, "kdvtutari", item => item.KDVTutari);
            AddBarSeries(builder, 9, "geneltutar", item => item.GenelTutar);
            AddBarSeries(builder, 10, "miktar", item => item.Miktar);
            AddBarSeries(builder, 11, "iademiktar", item => item.IadeMiktar);
            AddBarSeries(builder, 12, "netmiktar", item => item.NetMiktar);
        }

        /// <summary>
        /// Every series groups bars by the Personel string, so two rows with the same name fall on
        /// the same argument.
        /// </summary>
        private void AddBarSeries(RenderTreeBuilder builder, int sequence, string nameKey, Expression<Func<PersonelBazliSatisRaporuModel, double>> valueField)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<DxChartBarSeries<PersonelBazliSatisRaporuModel, string, double>>(0);
            builder.AddComponentParameter(1, "Name", Localizer[nameKey].Value);
            // The cast gives the lambda a concrete expression type, as the ArgumentField parameter
            // expects.
            builder.AddComponentParameter(2, "ArgumentField", (Expression<Func<PersonelBazliSatisRaporuModel, string>>)(item => item.Personel));
            builder.AddComponentParameter(3, "ValueField", valueField);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Shown when not loading and no rows exist, with a localized title and explanation.
        /// </summary>
        private void BuildEmptyState(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "empty-state");
            builder.AddMarkupContent(2, "<i class=\"las la-inbox\"></i>");
            builder.OpenElement(3, "h3");
            builder.AddContent(4, Localizer["veribulunamadi"].Value);
            builder.CloseElement();
            builder.OpenElement(5, "p");
            builder.AddContent(6, Localizer["secilenkriterlereuygunkayitbulunamadi"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        // ===================== LIFECYCLE METHODS =====================
        protected override async Task OnParametersSetAsync()
        {
            // Hides the overlay only when the new parameters bring at least one row. An empty or
            // null DataSource leaves it as it was, so the parent must call SetLoading(false) or
            // RefreshData to hide the overlay in that case.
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

        // ===================== VERİ İŞLEMLERİ =====================
        private async Task ApplyFiltersAndLoadData()
        {
            // Does nothing until the FilterComponent reference has been captured, so no request
            // change or load happens before the first render completes.
            if (filterComponent == null)
            {
                return;
            }

            // The false argument is passed through unchanged to GetActiveFilters;
            // GetActiveFilterCount uses the same call, so the badge counts the filters read here.
            var activeFilters = filterComponent.GetActiveFilters(false);

            // Tarih filtresi
            var tarihFilter = activeFilters.FirstOrDefault(f => f.FilterName == "tarih");
            // Dates are updated only when both bounds are present; otherwise the request keeps its
            // earlier BaslangicTarihi and BitisTarihi.
            if (tarihFilter != null && !string.IsNullOrEmpty(tarihFilter.FilterValue1) && !string.IsNullOrEmpty(tarihFilter.FilterValue2))
            {
                // DateTime.Parse uses the current culture and throws on text it cannot read, which
                // ends this method before OnDataLoad is raised.
                request.BaslangicTarihi = DateTime.Parse(tarihFilter.FilterValue1);
                request.BitisTarihi = DateTime.Parse(tarihFilter.FilterValue2);
            }

            // Şube filtresi
            var subeFilter = activeFilters.FirstOrDefault(f => f.FilterName == "sube");
            if (subeFilter != null && !string.IsNullOrEmpty(subeFilter.FilterValue1))
            {
                // Turns a comma list into integers after trimming spaces and single quotes; for
                // example "'3', '7',x" gives 3 and 7, and the entry x is dropped because it does
                // not parse.
                var subeIds = subeFilter.FilterValue1
                    .Split(',')
                    .Select(x => x.Trim().Trim('\''))
                    .Where(x => int.TryParse(x, out _))
                    .Select(x => int.Parse(x))
                    .ToList();

                // A list in which nothing parses falls back to a single -1, the key of the default
                // entry.
                request.SubeIds = subeIds.Any() ? subeIds : [-1];
            }
            else
            {
                // With no branch filter the request gets a new single-element list holding -1, and
                // any earlier selection is dropped.
                request.SubeIds = new List<int> { -1 };
            }

            // Personel filtresi
            var personelFilter = activeFilters.FirstOrDefault(f => f.FilterName == "personel");
            // The same parsing rules as for branches apply to the person ids.
            if (personelFilter != null && !string.IsNullOrEmpty(personelFilter.FilterValue1))
            {
                var personelIds = personelFilter.FilterValue1
                    .Split(',')
                    .Select(x => x.Trim().Trim('\''))
                    .Where(x => int.TryParse(x, out _))
                    .Select(x => int.Parse(x))
                    .ToList();

                // Falls back to -1 when no person id parses, the same rule as for branches.
                request.PersonelIds = personelIds.Any() ? personelIds : [-1];
            }
            else
            {
                request.PersonelIds = new List<int> { -1 };
            }

            // Dış veri yükleme eventini tetikle
            if (OnDataLoad.HasDelegate)
            {
                // The parent's handler runs after the request has been filled in, so it reads the
                // new dates and ids.
                await OnDataLoad.InvokeAsync();
            }
        }

        // ===================== MOBİL ÖZEL METHODLAR =====================
        private async Task ToggleView(bool showChart)
        {
            // Switching view also closes every expanded card, because clearExpanded runs before
            // any render.
            ShowChart = showChart;
            expandedItems.Clear();

            // Grafik gösterilmeye çalışılıyorsa ve veri yoksa yükle
            if (showChart && (DataSource == null || !DataSource.Any()))
            {
                LoadingPanelVisible = true;
                // Renders the overlay before raising OnDataLoad, so the spinner is visible while
                // the parent loads.
                await InvokeAsync(StateHasChanged);

                if (OnDataLoad.HasDelegate)
                {
                    await OnDataLoad.InvokeAsync();
                }
            }

            // Renders the chosen view; the overlay stays up until new rows arrive through
            // OnParametersSetAsync or the parent calls SetLoading or RefreshData.
            await InvokeAsync(StateHasChanged);
        }

        private bool IsExpanded(PersonelBazliSatisRaporuModel item)
        {
            // Reads membership only; ToggleExpand and the reset paths are what change the set.
            return expandedItems.Contains(item);
        }

        private void ToggleExpand(PersonelBazliSatisRaporuModel item)
        {
            // Adds the row when it is closed and removes it when it is open, then re-renders so
            // the card's class and detail area update.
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

        private int GetActiveFilterCount()
        {
            // Returns 0 before the FilterComponent reference exists, which hides the badge on the
            // first render.
            if (filterComponent == null) return 0;
            return filterComponent.GetActiveFilters(false).Count;
        }

        private async Task ChangePage(int newPage)
        {
            // Ignores requests for a page below 1, above totalPages, or equal to the current page,
            // so none of these re-renders or clears open cards.
            if (newPage < 1 || newPage > totalPages || newPage == currentPage)
                return;

            currentPage = newPage;
            expandedItems.Clear();
            await InvokeAsync(StateHasChanged);
        }

        private async Task OnPageSizeChanged(ChangeEventArgs e)
        {
            // Ignores any value that does not parse as an integer. A valid size sends the view
            // back to page 1, so the current page is never left beyond the new last page.
            if (int.TryParse(e.Value?.ToString(), out int newSize))
            {
                pageSize = newSize;
                currentPage = 1;
                expandedItems.Clear();
                await InvokeAsync(StateHasChanged);
            }
        }

        public async Task SetLoading(bool loading)
        {
            // Lets the parent show or hide the overlay around its own loading; InvokeAsync lets
            // the call come from outside the renderer's context.
            LoadingPanelVisible = loading;
            await InvokeAsync(StateHasChanged);
        }

        public async Task RefreshData()
        {
            // Lets the parent reset the view after new data arrives: back to page 1, no open
            // cards, overlay hidden. A new DataSource alone keeps currentPage unchanged.
            currentPage = 1;
            expandedItems.Clear();
            LoadingPanelVisible = false;
            await InvokeAsync(StateHasChanged);
        }
    }
}
