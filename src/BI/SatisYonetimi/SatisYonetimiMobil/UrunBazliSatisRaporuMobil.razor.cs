/*
 * Renders a mobile sales-by-product report as either a card list or a bar chart inside a
 * FilterComponent, building the whole render tree in code rather than in Razor markup. The parent
 * owns the data: it passes DataSource, the dropdown lists and the request object as parameters,
 * and supplies OnDataLoad. This component invokes OnDataLoad after ApplyFiltersAndLoadData has
 * copied the active filter values into request. Paging, the list/chart switch and which cards are
 * expanded are local state. The parent drives the loading overlay through SetLoading and resets
 * paging through RefreshData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;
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

namespace Client.Pages.BI.SatisYonetimi.SatisYonetimiMobil
{
    public class UrunBazliSatisRaporuMobil : ComponentBase
    {
        [Inject] private IJSRuntime JSRuntime { get; set; } = default!;
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = default!;
        [Inject] private PermissionManager permissionManager { get; set; } = default!;
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = default!;
        [Inject] private MessageBoxManager messageBoxManager { get; set; } = default!;
        [Inject] private AuthenticationStateProvider authProvider { get; set; } = default!;
        [Inject] private HttpClient HttpClient { get; set; } = default!;
        [Inject] private TabLayoutManager TabPageManager { get; set; } = default!;
        [Inject] private EnumService EnumService { get; set; } = default!;
        [Inject] private DateTimeService DateTimeService { get; set; } = default!;
        [Inject] private IJSRuntime JsRuntime { get; set; } = default!;
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; } = default!;
        [Inject] private ParametreService parametreler { get; set; } = default!;
        [Inject] private NavigationManager Navigation { get; set; } = default!;
        [Inject] private ShortcutManager ShortcutManager { get; set; } = default!;
        [Inject] private ApiService Api { get; set; } = default!;
        [Inject] private LoadingManager LoadingManager { get; set; } = default!;
        [Inject] private IKTTheme KTTheme { get; set; } = default!;

        /// <summary>
        /// Full result set from the parent. Paging and the chart slice it locally, and a null or
        /// empty list shows the empty state.
        /// </summary>
        [Parameter] public List<UrunBazliSatisRaporuModel> DataSource { get; set; } = new();
        /// <summary>
        /// ApplyFiltersAndLoadData mutates this object in place. Because it is a reference, the
        /// parent holds the same instance and can read the updated filter fields when OnDataLoad
        /// fires.
        /// </summary>
        [Parameter] public UrunBazliSatisRaporuRequestModel request { get; set; } = new UrunBazliSatisRaporuRequestModel();
        /// <summary>
        /// Invoked with no arguments, so the parent reads the chosen filters from request. It fires
        /// after filters are applied and when the chart view opens with no data.
        /// </summary>
        [Parameter] public EventCallback OnDataLoad { get; set; }
        /// <summary>
        /// Each *DropdownData list feeds one CustomFilterComponent in RenderFilters.
        /// </summary>
        [Parameter] public List<KeyValuePair<int, string>> SubeDropdownData { get; set; } = new List<KeyValuePair<int, string>>();
        [Parameter] public IEnumerable<KeyValuePair<int, string>> SelectedSubeList { get; set; } = new List<KeyValuePair<int, string>>();
        [Parameter] public List<KeyValuePair<int, string>> StokDropdownData { get; set; } = new List<KeyValuePair<int, string>>();
        [Parameter] public IEnumerable<KeyValuePair<int, string>> SelectedStokList { get; set; } = new List<KeyValuePair<int, string>>();
        [Parameter] public List<KeyValuePair<int, string>> MusteriDropdownData { get; set; } = new List<KeyValuePair<int, string>>();
        [Parameter] public IEnumerable<KeyValuePair<int, string>> SelectedMusteriList { get; set; } = new List<KeyValuePair<int, string>>();
        [Parameter] public List<KeyValuePair<int, string>> MarkaDropdownData { get; set; } = new List<KeyValuePair<int, string>>();
        [Parameter] public IEnumerable<KeyValuePair<int, string>> SelectedMarkaList { get; set; } = new List<KeyValuePair<int, string>>();
        [Parameter] public List<KeyValuePair<int, string>> GrupDropdownData { get; set; } = new List<KeyValuePair<int, string>>();
        [Parameter] public IEnumerable<KeyValuePair<int, string>> SelectedGrupList { get; set; } = new List<KeyValuePair<int, string>>();
        [Parameter] public List<KeyValuePair<int, string>> BelgeTuriDropdownData { get; set; } = new List<KeyValuePair<int, string>>();
        [Parameter] public IEnumerable<KeyValuePair<int, string>> SelectedBelgeTurList { get; set; } = new List<KeyValuePair<int, string>>();

        /// <summary>
        /// Set by ToggleView and SetLoading, and cleared by OnParametersSetAsync once data arrives
        /// and by RefreshData. While true it takes priority over both the list and the chart.
        /// </summary>
        private bool LoadingPanelVisible { get; set; } = false;
        /// <summary>
        /// False shows the paged cards and true shows the top-ten chart. Only ToggleView changes
        /// it.
        /// </summary>
        private bool ShowChart { get; set; } = false;
        /// <summary>
        /// Cards currently open. It is cleared on every page change, page-size change, view switch
        /// and refresh, so an open card never carries over to a different page.
        /// </summary>
        private HashSet<UrunBazliSatisRaporuModel> expandedItems = new();
        /// <summary>
        /// Assigned through AddComponentReferenceCapture in BuildRenderTree, so it stays null until
        /// the first render completes. Every reader in this class null-checks it.
        /// </summary>
        public FilterComponent filterComponent { get; set; }

        /// <summary>
        /// Suffix for element ids so that several instances on one page get distinct ids.
        /// </summary>
        private string uniqueId = Guid.NewGuid().ToString("N");
        /// <summary>
        /// Passed to FilterComponent as GridId, and pageId below as PageId.
        /// </summary>
        public string gridId { get; set; } = "urun-bazli-satis-mobil";
        public string pageId { get; set; } = "rapor_urunbazlisatis_mobil";
        /// <summary>
        /// 1-based page index. PagedDataList and the row range in RenderPagination both assume it
        /// starts at 1.
        /// </summary>
        private int currentPage = 1;
        private int pageSize = 10;

        private int totalRowCount => DataSource?.Count ?? 0;
        /// <summary>
        /// Example: 25 rows with pageSize 10 gives ceil(2.5) = 3 pages. With no rows it reports 1
        /// rather than 0, so the pagination, which shows only above one page, stays hidden.
        /// </summary>
        private int totalPages => totalRowCount > 0 ? (int)Math.Ceiling((double)totalRowCount / pageSize) : 1;

        /// <summary>
        /// Current page's slice. Example: 25 rows, pageSize 10 and currentPage 3 skip 20 rows and
        /// take the last 5. If currentPage points past the end, for instance after DataSource
        /// shrinks without RefreshData, Skip passes the end and the page renders no cards.
        /// </summary>
        private List<UrunBazliSatisRaporuModel> PagedDataList
        {
            get
            {
                if (DataSource == null || !DataSource.Any())
                    return new List<UrunBazliSatisRaporuModel>();

                return DataSource
                    .Skip((currentPage - 1) * pageSize)
                    .Take(pageSize)
                    .ToList();
            }
        }

        /// <summary>
        /// Root of the tree is one FilterComponent. Its FiltersFragment holds the filter inputs and
        /// its TargetContent holds the report, so both render inside it.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<FilterComponent>(0);
            builder.AddComponentParameter(1, "GridId", gridId);
            builder.AddComponentParameter(2, "PageId", pageId);
            // Applying filters in the panel runs ApplyFiltersAndLoadData, which fills request and
            // then calls OnDataLoad.
            builder.AddComponentParameter(3, "OnFilterApply", EventCallback.Factory.Create(this, ApplyFiltersAndLoadData));
            builder.AddAttribute(4, "FiltersFragment", (RenderFragment)RenderFilters);
            builder.AddAttribute(5, "TargetContent", (RenderFragment)RenderTargetContent);
            // Keeps the instance for the drawer toggle, the active-filter count and reading filter
            // values.
            builder.AddComponentReferenceCapture(6, value => filterComponent = (FilterComponent)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Date range filter plus six dropdown filters. The Name strings here are the ones
        /// ApplyFiltersAndLoadData looks up among the active filters, so renaming one needs the
        /// matching change there.
        /// </summary>
        private void RenderFilters(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DateFilterComponent>(0);
            builder.AddComponentParameter(1, "Caption", (string)Localizer["tarih"]);
            builder.AddComponentParameter(2, "Name", "tarih");
            builder.CloseComponent();

            // Sequences 3–8 each open a region in RenderDropdownFilter, so the identical inner
            // sequence numbers of the six dropdowns do not clash.
            RenderDropdownFilter(builder, 3, SubeDropdownData, "sube");
            RenderDropdownFilter(builder, 4, StokDropdownData, "stok");
            RenderDropdownFilter(builder, 5, MusteriDropdownData, "musteri");
            RenderDropdownFilter(builder, 6, MarkaDropdownData, "marka");
            RenderDropdownFilter(builder, 7, GrupDropdownData, "grup");
            RenderDropdownFilter(builder, 8, BelgeTuriDropdownData, "belgeturu");
        }

        /// <summary>
        /// Builds one filter over key/value pairs that shows Value and uses Key as the value. The
        /// name doubles as the localization key for the caption.
        /// </summary>
        private void RenderDropdownFilter(RenderTreeBuilder builder, int sequence, List<KeyValuePair<int, string>> items, string name)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<CustomFilterComponent<KeyValuePair<int, string>>>(0);
            builder.AddComponentParameter(1, "Items", items);
            builder.AddComponentParameter(2, "Caption", Localizer[name].Value);
            builder.AddComponentParameter(3, "Name", name);
            builder.AddComponentParameter(4, "TextFieldName", "Value");
            builder.AddComponentParameter(5, "ValueFieldName", "Key");
            // The default entry has key -1 and the "tumu" label. ApplyFiltersAndLoadData writes
            // the same -1 into request when nothing usable is selected.
            builder.AddComponentParameter(6, "DefaultValue", new KeyValuePair<int, string>(-1, Localizer["tumu"].Value));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Picks one body under the sticky header: the loading overlay when LoadingPanelVisible is
        /// true, otherwise the list or chart when there is data, otherwise the empty state.
        /// </summary>
        private void RenderTargetContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mobile-sales-report-container");

            builder.OpenRegion(2);
            RenderHeader(builder);
            builder.CloseRegion();

            // Checked first, so a loading state replaces any existing data instead of drawing on
            // top of it.
            if (LoadingPanelVisible)
            {
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "loading-overlay");
                builder.AddMarkupContent(5, "<div class=\"loading-spinner\"><div class=\"spinner-ring\"></div><div class=\"spinner-ring\"></div><div class=\"spinner-ring\"></div></div>");
                builder.OpenElement(6, "p");
                builder.AddAttribute(7, "class", "loading-text");
                builder.AddContent(8, (string)Localizer["yukleniyor"] + "...");
                builder.CloseElement();
                builder.CloseElement();
            }
            else if (DataSource != null && DataSource.Any())
            {
                // Same data with a different view; ShowChart only chooses the renderer.
                if (!ShowChart)
                {
                    builder.OpenRegion(9);
                    RenderList(builder);
                    builder.CloseRegion();
                }
                else
                {
                    builder.OpenRegion(10);
                    RenderChart(builder);
                    builder.CloseRegion();
                }
            }
            else if (!LoadingPanelVisible)
            {
                // Reached when nothing is loading and DataSource is null or empty.
                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class", "empty-state");
                builder.AddMarkupContent(13, "<i class=\"las la-inbox\"></i>");
                builder.OpenElement(14, "h3");
                builder.AddContent(15, (string)Localizer["veribulunamadi"]);
                builder.CloseElement();
                builder.OpenElement(16, "p");
                builder.AddContent(17, (string)Localizer["secilenkriterlereuygunkayitbulunamadi"]);
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Sticky bar with the filter-drawer toggle, an active-filter badge, and the list/chart
        /// switch buttons.
        /// </summary>
        private void RenderHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "report-header-sticky");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "controls-card");

            builder.OpenElement(4, "button");
            // The class reflects DrawerOpen as of this render and changes on the re-render that
            // follows the click handler.
            builder.AddAttribute(5, "class", "filter-expand-btn " + (filterComponent?.DrawerOpen ?? false ? "active" : ""));
            // Flips the drawer directly on the captured FilterComponent. It does nothing before
            // the reference is captured.
            builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                if (filterComponent != null)
                    filterComponent.DrawerOpen = !filterComponent.DrawerOpen;
            }));
            builder.AddMarkupContent(7, "<i class=\"las la-filter\"></i>");
            builder.AddMarkupContent(8, "<span>Filtreler</span>");
            // The badge appears only when at least one active filter is returned; zero shows no
            // badge.
            if (GetActiveFilterCount() > 0)
            {
                builder.OpenElement(9, "span");
                builder.AddAttribute(10, "class", "filter-badge");
                builder.AddContent(11, GetActiveFilterCount());
                builder.CloseElement();
            }
            builder.OpenElement(12, "i");
            builder.AddAttribute(13, "class", "las la-angle-down chevron " + (filterComponent?.DrawerOpen ?? false ? "rotated" : ""));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "view-toggle-group");
            builder.OpenElement(16, "button");
            // Exactly one of the two switch buttons carries "active", mirroring ShowChart.
            builder.AddAttribute(17, "class", "view-toggle-btn " + (!ShowChart ? "active" : ""));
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
        }

        /// <summary>
        /// Renders only PagedDataList, then the pagination footer when there is more than one page.
        /// </summary>
        private void RenderList(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "sales-list-container");
            builder.AddAttribute(2, "id", "salesContainer-" + uniqueId);

            // Every card uses region sequence 3, so the diff matches cards by their position
            // within the page.
            foreach (var item in PagedDataList)
            {
                builder.OpenRegion(3);
                RenderSalesCard(builder, item);
                builder.CloseRegion();
            }

            if (totalPages > 1)
            {
                builder.OpenRegion(4);
                RenderPagination(builder);
                builder.CloseRegion();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// A card shows the product name and two quick stats. Clicking anywhere on it toggles its
        /// detail grid.
        /// </summary>
        private void RenderSalesCard(RenderTreeBuilder builder, UrunBazliSatisRaporuModel item)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "sales-card " + (IsExpanded(item) ? "expanded" : ""));
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleExpand(item)));

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "card-header-section");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "card-header-main");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "card-title-row");
            builder.OpenElement(9, "h3");
            builder.AddAttribute(10, "class", "card-title");
            builder.AddContent(11, item.Stok);
            builder.CloseElement();
            builder.AddMarkupContent(12, "<i class=\"las la-chevron-down expand-icon\"></i>");
            builder.CloseElement();

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "card-quick-stats");
            builder.OpenRegion(15);
            RenderQuickStat(builder, "quick-stat primary", "geneltutar", item.GenelTutar);
            builder.CloseRegion();
            builder.OpenRegion(16);
            RenderQuickStat(builder, "quick-stat secondary", "netmiktar", item.NetMiktar);
            builder.CloseRegion();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Detail grid with six formatted figures, rendered only while the item is in
            // expandedItems.
            if (IsExpanded(item))
            {
                builder.OpenElement(17, "div");
                builder.AddAttribute(18, "class", "card-content");
                // Stops clicks inside the details from reaching the card's onclick, so tapping a
                // figure does not collapse the card.
                builder.AddEventStopPropagationAttribute(19, "onclick", true);
                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "class", "detail-grid");

                builder.OpenRegion(22);
                RenderDetailItem(builder, "detail-item", "las la-box", "miktar", item.Miktar, "detail-value");
                builder.CloseRegion();
                builder.OpenRegion(23);
                RenderDetailItem(builder, "detail-item", "las la-undo-alt", "iademiktar", item.IadeMiktar, "detail-value warning");
                builder.CloseRegion();
                builder.OpenRegion(24);
                RenderDetailItem(builder, "detail-item", "las la-check-circle", "netmiktar", item.NetMiktar, "detail-value success");
                builder.CloseRegion();
                builder.OpenRegion(25);
                RenderDetailItem(builder, "detail-item", "las la-receipt", "kdvharicnettutar", item.KDVHaricNetTutar, "detail-value");
                builder.CloseRegion();
                builder.OpenRegion(26);
                RenderDetailItem(builder, "detail-item", "las la-percentage", "kdvtutari", item.KDVTutari, "detail-value");
                builder.CloseRegion();
                builder.OpenRegion(27);
                RenderDetailItem(builder, "detail-item highlight", "las la-money-bill-wave", "geneltutar", item.GenelTutar, "detail-value primary");
                builder.CloseRegion();

                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Labelled figure formatted with "N2": two decimals with group separators in the current
        /// culture. For example, 1234.5 becomes "1,234.50" under an English culture.
        /// </summary>
        private void RenderQuickStat(RenderTreeBuilder builder, string cssClass, string labelKey, double value)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", cssClass);
            builder.OpenElement(2, "span");
            builder.AddAttribute(3, "class", "stat-label");
            builder.AddContent(4, (string)Localizer[labelKey]);
            builder.CloseElement();
            builder.OpenElement(5, "span");
            builder.AddAttribute(6, "class", "stat-value");
            builder.AddContent(7, value.ToString("N2"));
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Same layout as RenderQuickStat with an icon added; iconClass and valueClass are used
        /// directly as class names.
        /// </summary>
        private void RenderDetailItem(RenderTreeBuilder builder, string itemClass, string iconClass, string labelKey, double value, string valueClass)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", itemClass);
            // AddMarkupContent inserts the string as HTML, so iconClass has to be a plain class
            // name like the ones passed in this file.
            builder.AddMarkupContent(2, $"<i class=\"{iconClass}\"></i>");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "detail-info");
            builder.OpenElement(5, "span");
            builder.AddAttribute(6, "class", "detail-label");
            builder.AddContent(7, (string)Localizer[labelKey]);
            builder.CloseElement();
            builder.OpenElement(8, "span");
            builder.AddAttribute(9, "class", valueClass);
            builder.AddContent(10, value.ToString("N2"));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Footer with first/previous/next/last buttons, a page indicator, a page-size selector and
        /// the visible row range.
        /// </summary>
        private void RenderPagination(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "pagination-footer");
            builder.AddAttribute(2, "id", "paginationFooter-" + uniqueId);

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "pagination-controls");

            builder.OpenRegion(5);
            // First and previous are disabled on page 1. ChangePage also rejects out-of-range
            // targets, so such a click changes nothing.
            RenderPageButton(builder, currentPage <= 1, () => ChangePage(1), "las la-angle-double-left");
            builder.CloseRegion();
            builder.OpenRegion(6);
            RenderPageButton(builder, currentPage <= 1, () => ChangePage(currentPage - 1), "las la-angle-left");
            builder.CloseRegion();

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

            builder.OpenRegion(16);
            // Next and last are disabled on the final page; with a single page, all four buttons
            // are disabled.
            RenderPageButton(builder, currentPage >= totalPages, () => ChangePage(currentPage + 1), "las la-angle-right");
            builder.CloseRegion();
            builder.OpenRegion(17);
            RenderPageButton(builder, currentPage >= totalPages, () => ChangePage(totalPages), "las la-angle-double-right");
            builder.CloseRegion();

            builder.CloseElement();

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "pagination-details");
            builder.OpenElement(20, "select");
            builder.AddAttribute(21, "class", "page-size-selector");
            // The selected option comes from pageSize on each render, and a change goes through
            // OnPageSizeChanged.
            builder.AddAttribute(22, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnPageSizeChanged));
            builder.OpenRegion(23);
            RenderPageSizeOption(builder, 10);
            builder.CloseRegion();
            builder.OpenRegion(24);
            RenderPageSizeOption(builder, 20);
            builder.CloseRegion();
            builder.OpenRegion(25);
            RenderPageSizeOption(builder, 50);
            builder.CloseRegion();
            builder.CloseElement();

            builder.OpenElement(26, "span");
            builder.AddAttribute(27, "class", "pagination-text");
            // Row range for the user. Example: 25 rows, pageSize 10 and page 3 give 21 and
            // Math.Min(30, 25) = 25, shown as "21-25 / 25".
            builder.AddContent(28, (currentPage - 1) * pageSize + 1);
            builder.AddContent(29, "-");
            builder.AddContent(30, Math.Min(currentPage * pageSize, totalRowCount));
            builder.AddContent(31, " ");
            builder.AddMarkupContent(32, "<span class=\"seperator\">/</span> ");
            builder.AddContent(33, totalRowCount);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Shared page button; the delegate becomes an async click callback bound to this
        /// component.
        /// </summary>
        private void RenderPageButton(RenderTreeBuilder builder, bool disabled, Func<Task> onClick, string iconClass)
        {
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "class", "pagination-btn");
            // Blazor renders a boolean attribute when true and omits it when false, so the button
            // is disabled only while the flag holds.
            builder.AddAttribute(2, "disabled", disabled);
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddMarkupContent(4, $"<i class=\"{iconClass}\"></i>");
            builder.CloseElement();
        }

        /// <summary>
        /// One option; "selected" marks the current pageSize, so 10 is preselected at start.
        /// </summary>
        private void RenderPageSizeOption(RenderTreeBuilder builder, int size)
        {
            builder.OpenElement(0, "option");
            builder.AddAttribute(1, "value", size.ToString());
            builder.AddAttribute(2, "selected", pageSize == size);
            builder.AddContent(3, $"{size} kayıt");
            builder.CloseElement();
        }

        /// <summary>
        /// Chart of the ten rows with the largest GenelTutar, taken from the full DataSource rather
        /// than the current page.
        /// </summary>
        private void RenderChart(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "chart-container");
            builder.AddAttribute(2, "id", "chartContainer-" + uniqueId);
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "chart-wrapper");

            if (DataSource != null && DataSource.Any())
            {
                builder.OpenComponent<DxChart<UrunBazliSatisRaporuModel>>(5);
                // Descending sort then Take(10): with 3 rows all 3 appear, with 40 rows only the
                // top 10 by GenelTutar.
                builder.AddComponentParameter(6, "Data", DataSource.OrderByDescending(a => a.GenelTutar).Take(10));
                builder.AddComponentParameter(7, "Width", "100%");
                builder.AddComponentParameter(8, "Height", "500px");
                builder.AddAttribute(9, "ChildContent", (RenderFragment)RenderChartContent);
                builder.CloseComponent();
            }

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Chart children are a legend, a tooltip and six bar series in a fixed order.
        /// </summary>
        private void RenderChartContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxChartLegend>(0);
            builder.AddComponentParameter(1, "Visible", true);
            builder.AddComponentParameter(2, "Position", RelativePosition.Outside);
            builder.AddComponentParameter(3, "HorizontalAlignment", HorizontalAlignment.Left);
            builder.AddComponentParameter(4, "Orientation", Orientation.Horizontal);
            builder.CloseComponent();

            builder.OpenComponent<DxChartTooltip>(5);
            builder.AddComponentParameter(6, "Enabled", true);
            builder.CloseComponent();

            // Six series over the same rows, three amounts then three quantities, each reading its
            // own field.
            RenderBarSeries(builder, 7, "kdvharicnettutar", item => item.KDVHaricNetTutar);
            RenderBarSeries(builder, 8, "kdvtutari", item => item.KDVTutari);
            RenderBarSeries(builder, 9, "geneltutar", item => item.GenelTutar);
            RenderBarSeries(builder, 10, "miktar", item => item.Miktar);
            RenderBarSeries(builder, 11, "iademiktar", item => item.IadeMiktar);
            RenderBarSeries(builder, 12, "netmiktar", item => item.NetMiktar);
        }

        /// <summary>
        /// One bar series per call. All series use Stok as the category, so each product gets one
        /// bar per series.
        /// </summary>
        private void RenderBarSeries(RenderTreeBuilder builder, int sequence, string nameKey, Expression<Func<UrunBazliSatisRaporuModel, double>> valueField)
        {
            Expression<Func<UrunBazliSatisRaporuModel, string>> argumentField = item => item.Stok;

            // The region keeps each series' inner sequences 0–3 apart from the others'.
            builder.OpenRegion(sequence);
            builder.OpenComponent<DxChartBarSeries<UrunBazliSatisRaporuModel, string, double>>(0);
            builder.AddComponentParameter(1, "Name", (string)Localizer[nameKey]);
            builder.AddComponentParameter(2, "ArgumentField", argumentField);
            builder.AddComponentParameter(3, "ValueField", valueField);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Hides the overlay only when a non-empty DataSource arrives. An empty result leaves
        /// LoadingPanelVisible unchanged, so it clears through SetLoading(false) or RefreshData.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            if (DataSource != null && DataSource.Any())
            {
                LoadingPanelVisible = false;
            }
            await base.OnParametersSetAsync();
        }

        /// <summary>
        /// Reads the active filters, writes each into request, then calls OnDataLoad. It returns
        /// without touching request if the filter reference is not yet captured.
        /// </summary>
        private async Task ApplyFiltersAndLoadData()
        {
            if (filterComponent == null) return;

            var filters = filterComponent.GetActiveFilters();

            // Tarih Filtresi
            var tarihFilter = filters.FirstOrDefault(l => l.FilterName == "tarih");
            // The dates change only when both ends are present; otherwise request keeps its
            // previous dates. DateTime.Parse throws on text it cannot read, which ends the method
            // before OnDataLoad runs.
            if (tarihFilter != null && !string.IsNullOrEmpty(tarihFilter.FilterValue1) && !string.IsNullOrEmpty(tarihFilter.FilterValue2))
            {
                request.BaslangicTarihi = DateTime.Parse(tarihFilter.FilterValue1);
                request.BitisTarihi = DateTime.Parse(tarihFilter.FilterValue2);
            }

            // Şube Filtresi
            var subeFilter = filters.FirstOrDefault(l => l.FilterName == "sube");
            if (subeFilter != null && !string.IsNullOrEmpty(subeFilter.FilterValue1))
            {
                // FilterValue1 is a comma list that may quote its items. Example: "'3', '7',x"
                // splits, trims spaces and quotes to "3", "7" and "x", drops "x" and yields [3,
                // 7].
                var subeIds = subeFilter.FilterValue1.Split(',')
                    .Select(x => x.Trim().Trim('\''))
                    .Where(x => int.TryParse(x, out _))
                    .Select(x => int.Parse(x))
                    .ToList();

                // If no integer survived, -1 is sent, the same key as the default "tumu" entry.
                request.Subeler = subeIds.Any() ? subeIds : new List<int> { -1 };
            }
            else
            {
                // A missing sube filter also sends -1, so every run overwrites Subeler.
                request.Subeler = new List<int> { -1 };
            }

            // Stok Filtresi
            var stokFilter = filters.FirstOrDefault(l => l.FilterName == "stok");
            // The stok, musteri, grup and belgeturu blocks repeat the sube parsing, each for its
            // own request field.
            if (stokFilter != null && !string.IsNullOrEmpty(stokFilter.FilterValue1))
            {
                var stokIds = stokFilter.FilterValue1.Split(',')
                    .Select(x => x.Trim().Trim('\''))
                    .Where(x => int.TryParse(x, out _))
                    .Select(x => int.Parse(x))
                    .ToList();

                request.StokId = stokIds.Any() ? stokIds : new List<int> { -1 };
            }
            else
            {
                request.StokId = new List<int> { -1 };
            }

            // Musteri/Cari Filtresi
            var musteriFilter = filters.FirstOrDefault(l => l.FilterName == "musteri");
            if (musteriFilter != null && !string.IsNullOrEmpty(musteriFilter.FilterValue1))
            {
                var musteriIds = musteriFilter.FilterValue1.Split(',')
                    .Select(x => x.Trim().Trim('\''))
                    .Where(x => int.TryParse(x, out _))
                    .Select(x => int.Parse(x))
                    .ToList();

                request.CariId = musteriIds.Any() ? musteriIds : new List<int> { -1 };
            }
            else
            {
                request.CariId = new List<int> { -1 };
            }

            // Marka Filtresi
            var markaFilter = filters.FirstOrDefault(l => l.FilterName == "marka");
            if (markaFilter != null && !string.IsNullOrEmpty(markaFilter.FilterValue1))
            {
                // Brand values stay strings: quotes and spaces are trimmed and empties dropped,
                // with no integer parse.
                var markaNames = markaFilter.FilterValue1.Split(',')
                    .Select(x => x.Trim().Trim('\''))
                    .Where(x => !string.IsNullOrEmpty(x))
                    .ToList();

                // The fallback is the string "-1", matching the integer -1 used by the other
                // lists.
                request.Marka = markaNames.Any() ? markaNames : new List<string> { "-1" };
            }
            else
            {
                request.Marka = new List<string> { "-1" };
            }

            // Grup Filtresi
            var grupFilter = filters.FirstOrDefault(l => l.FilterName == "grup");
            if (grupFilter != null && !string.IsNullOrEmpty(grupFilter.FilterValue1))
            {
                var grupIds = grupFilter.FilterValue1.Split(',')
                    .Select(x => x.Trim().Trim('\''))
                    .Where(x => int.TryParse(x, out _))
                    .Select(x => int.Parse(x))
                    .ToList();

                request.UrunGrup = grupIds.Any() ? grupIds : new List<int> { -1 };
            }
            else
            {
                request.UrunGrup = new List<int> { -1 };
            }

            // Belge Türü Filtresi
            var belgeTurFilter = filters.FirstOrDefault(l => l.FilterName == "belgeturu");
            if (belgeTurFilter != null && !string.IsNullOrEmpty(belgeTurFilter.FilterValue1))
            {
                var belgeTurIds = belgeTurFilter.FilterValue1.Split(',')
                    .Select(x => x.Trim().Trim('\''))
                    .Where(x => int.TryParse(x, out _))
                    .Select(x => int.Parse(x))
                    .ToList();

                request.BelgeTurId = belgeTurIds.Any() ? belgeTurIds : new List<int> { -1 };
            }
            else
            {
                request.BelgeTurId = new List<int> { -1 };
            }

            // Called only when the parent supplied a handler; without one, request is updated but
            // nothing is loaded.
            if (OnDataLoad.HasDelegate)
            {
                await OnDataLoad.InvokeAsync();
            }
        }

        /// <summary>
        /// Switches the view and closes all cards. Opening the chart with no data shows the overlay
        /// and asks the parent for data.
        /// </summary>
        private async Task ToggleView(bool showChart)
        {
            ShowChart = showChart;
            expandedItems.Clear();

            if (showChart)
            {
                if (DataSource == null || !DataSource.Any())
                {
                    LoadingPanelVisible = true;
                    // Renders the overlay before awaiting OnDataLoad so that it is visible while
                    // loading.
                    await InvokeAsync(StateHasChanged);

                    if (OnDataLoad.HasDelegate)
                    {
                        await OnDataLoad.InvokeAsync();
                    }
                }
            }

            // Final render for the switch itself. The overlay stays until OnParametersSetAsync
            // sees data or SetLoading(false) is called.
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Membership follows the equality of the model type.
        /// </summary>
        private bool IsExpanded(UrunBazliSatisRaporuModel item) => expandedItems.Contains(item);

        /// <summary>
        /// Adds or removes the card, so several cards can be open at once.
        /// </summary>
        private void ToggleExpand(UrunBazliSatisRaporuModel item)
        {
            if (expandedItems.Contains(item))
                expandedItems.Remove(item);
            else
                expandedItems.Add(item);

            StateHasChanged();
        }

        /// <summary>
        /// Returns 0 before the reference is captured. The header calls this twice per render, and
        /// each call reads GetActiveFilters again.
        /// </summary>
        private int GetActiveFilterCount()
        {
            if (filterComponent == null) return 0;
            return filterComponent.GetActiveFilters().Count;
        }

        /// <summary>
        /// Ignores targets below 1, above totalPages, or equal to the current page, so repeated or
        /// disabled clicks do no work.
        /// </summary>
        private async Task ChangePage(int newPage)
        {
            if (newPage < 1 || newPage > totalPages || newPage == currentPage)
                return;

            currentPage = newPage;
            // Open cards belonged to the old page, so they are closed.
            expandedItems.Clear();
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Reads the chosen option value; anything that is not an integer is ignored.
        /// </summary>
        private async Task OnPageSizeChanged(ChangeEventArgs e)
        {
            if (int.TryParse(e.Value?.ToString(), out int newSize))
            {
                pageSize = newSize;
                // Goes back to page 1 because the old page may no longer exist. For example, 25
                // rows on page 3 at size 10 have only one page at size 50.
                currentPage = 1;
                expandedItems.Clear();
                await InvokeAsync(StateHasChanged);
            }
        }

        /// <summary>
        /// Lets the parent show or hide the overlay around its own loading. InvokeAsync dispatches
        /// the render to the component's renderer context, so callers need not be on it.
        /// </summary>
        public async Task SetLoading(bool loading)
        {
            LoadingPanelVisible = loading;
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Resets paging, expanded cards and the overlay for a fresh result set, then re-renders.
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
