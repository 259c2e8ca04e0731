/*
 * Renders a mobile month-by-month purchase report as a hand-built Blazor render tree, wrapped in a
 * FilterComponent that supplies a single year filter and hosts the report content. The parent owns
 * the data: it passes DataSource and YilListesi in and handles OnDataLoad, which this component
 * raises when filters are applied or when the chart view opens with no data. The content area
 * shows a spinner, a paged list of expandable month cards, a DevExpress bar chart or an empty
 * state, chosen from LoadingPanelVisible, DataSource and ShowChart. Paging, page size and the set
 * of expanded cards are kept locally and are cleared whenever the view, page or page size changes.
 * SetLoading and RefreshData are public so the parent can drive the spinner and reset paging
 * around its own loads.
 */
using QUAVINEXModels.Models.Rapor.Bi.BiModel;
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
using System.Linq.Expressions;
using System.Net.Http;

using QUAVINEXModels.Models.Api;

namespace Client.Pages.BI.SatinAlmaYonetimi.SatinAlmaYonetimiMobil
{
    public class AylaraGoreAlimRaporuMobil : ComponentBase
    {
        /// <summary>
        /// Added as a valueless attribute to every element and inside every markup string, in the
        /// form of a Blazor CSS isolation scope attribute. Styles keyed on it apply only to
        /// elements that carry it, so any new element needs the same attribute.
        /// </summary>
        private const string CssScope = "b-srjuerdvs4";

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
        /// Holds the full, unpaged list from the parent. The list view pages it in memory through
        /// PagedDataList, while the chart binds the whole list.
        /// </summary>
        [Parameter]
        public List<AylaraGoreAlimRaporuModel> DataSource { get; set; } = new();

        /// <summary>
        /// Raised by ApplyFiltersAndLoadData and by ToggleView. The component never fetches data
        /// itself, so the parent must reload and pass a new DataSource in response.
        /// </summary>
        [Parameter]
        public EventCallback OnDataLoad { get; set; }
        /// <summary>
        /// Options for the year filter, where Key is the numeric year and Value is its display
        /// text.
        /// </summary>
        [Parameter]
        public List<KeyValuePair<int, string>> YilListesi { get; set; } = new();
        /// <summary>
        /// Set of month cards currently open. Lookups use the model type's own equality. It is
        /// cleared on page change, page size change, view switch and RefreshData, so an open state
        /// never carries over to cards that are not shown.
        /// </summary>
        private HashSet<AylaraGoreAlimRaporuModel> expandedItems = new();
        /// <summary>
        /// Suffix for the DOM ids of the list, pagination and chart containers, so two instances on
        /// one page get distinct ids. The "N" format gives 32 hex digits with no hyphens.
        /// </summary>
        private string uniqueId = Guid.NewGuid().ToString("N");
        private bool LoadingPanelVisible { get; set; }
        private bool ShowChart { get; set; } = false;
        /// <summary>
        /// Starts at the current year and is overwritten by ApplyFiltersAndLoadData when the year
        /// filter value parses as an integer.
        /// </summary>
        private int _selectedYear = DateTime.Now.Year;
        /// <summary>
        /// Falls back to 0 when DataSource is null, so the paging maths below does not need its own
        /// null checks.
        /// </summary>
        private int totalRowCount => DataSource?.Count ?? 0;
        /// <summary>
        /// One-based page index. ChangePage keeps it between 1 and totalPages, and RefreshData and
        /// OnPageSizeChanged reset it to 1.
        /// </summary>
        private int currentPage = 1;
        /// <summary>
        /// Rows per page. The page-size select offers 10, 20 and 50.
        /// </summary>
        private int pageSize = 10;


        /// <summary>
        /// Ceiling division of rows by page size. For example, 23 rows at 10 per page gives 2.3,
        /// which rounds up to 3 pages.
        /// </summary>
        private int totalPages
        {
            get
            {
                // With no rows this returns 1 rather than 0, so the pager never reads "1/0" and
                // ChangePage's upper bound stays at least 1.
                if (totalRowCount <= 0) return 1;
                return (int)Math.Ceiling((double)totalRowCount / pageSize);
            }
        }

        /// <summary>
        /// Slices the current page out of DataSource. For example, page 3 at size 10 skips 20 rows
        /// and takes up to 10, which is rows 21–30; the last page may be shorter.
        /// </summary>
        private List<AylaraGoreAlimRaporuModel> PagedDataList
        {
            get
            {
                if (DataSource == null || !DataSource.Any())
                    return new List<AylaraGoreAlimRaporuModel>();

                // If currentPage points past the end, for example after the parent passes a
                // shorter list, Skip yields an empty page rather than throwing.
                return DataSource
                    .Skip((currentPage - 1) * pageSize)
                    .Take(pageSize)
                    .ToList();
            }
        }

        /// <summary>
        /// Set by the reference capture in BuildRenderTree, so it is null until the first render
        /// has happened. Every member that reads it checks for null first.
        /// </summary>
        public FilterComponent? filterComponent { get; set; }
        /// <summary>
        /// Identifier strings passed unchanged to FilterComponent as GridId and PageId.
        /// </summary>
        public string gridId { get; set; } = "aylara-gore-alim-mobil";
        public string pageId { get; set; } = "rapor_aylaragorealim_mobil";

        /// <summary>
        /// The root is a single FilterComponent. The filter controls and the whole report are
        /// passed to it as RenderFragment delegates, so both render inside it and re-run whenever
        /// it renders. Sequence numbers are fixed literals, so the diff can match frames between
        /// renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<FilterComponent>(0);
            builder.AddComponentParameter(1, "GridId", gridId);
            builder.AddComponentParameter(2, "PageId", pageId);
            // Wrapping ApplyFiltersAndLoadData in an EventCallback whose receiver is this
            // component makes Blazor re-render this component after the callback completes.
            builder.AddComponentParameter(3, "OnFilterApply", EventCallback.Factory.Create(this, new Func<Task>(ApplyFiltersAndLoadData)));
            builder.AddAttribute(4, "FiltersFragment", (RenderFragment)RenderFilters);
            builder.AddAttribute(5, "TargetContent", (RenderFragment)RenderContent);
            builder.AddComponentReferenceCapture(6, value => filterComponent = (FilterComponent)value);
            builder.CloseComponent();
        }

        private void RenderFilters(RenderTreeBuilder builder)
        {
            // Single-select year filter. Its Name "yil" is the key ApplyFiltersAndLoadData looks
            // up to read the chosen year.
            builder.OpenComponent<CustomFilterComponent<KeyValuePair<int, string>>>(0);
            builder.AddComponentParameter(1, "Items", YilListesi);
            builder.AddComponentParameter(2, "Caption", Localizer["yil"].Value);
            builder.AddComponentParameter(3, "Name", "yil");
            builder.AddComponentParameter(4, "MultipleSelect", false);
            builder.AddComponentParameter(5, "ValueFieldName", "Key");
            builder.AddComponentParameter(6, "TextFieldName", "Value");
            // The default pair is built from the clock on every render, with the current year as
            // both key and text.
            builder.AddComponentParameter(7, "DefaultValue", new KeyValuePair<int, string>(DateTime.Now.Year, DateTime.Now.Year.ToString()));
            builder.CloseComponent();
        }

        /// <summary>
        /// The checks run in order: the spinner wins over data, then non-empty data shows either
        /// the list or the chart, and otherwise the empty state is shown. Each branch uses its own
        /// sequence number.
        /// </summary>
        private void RenderContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mobile-sales-report-container");
            builder.AddAttribute(2, CssScope);
            RenderHeader(builder, 3);

            if (LoadingPanelVisible)
            {
                RenderLoading(builder, 4);
            }
            else if (DataSource != null && DataSource.Any())
            {
                if (!ShowChart)
                    RenderList(builder, 5);
                else
                    RenderChart(builder, 6);
            }
            else if (!LoadingPanelVisible)
            {
                RenderEmptyState(builder, 7);
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Each helper opens a region at the caller's sequence number, which gives it a fresh
        /// numbering space starting at 0, so helpers can be reused without sequence clashes.
        /// </summary>
        private void RenderHeader(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "report-header-sticky");
            builder.AddAttribute(2, CssScope);
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "controls-card");
            builder.AddAttribute(5, CssScope);

            builder.OpenElement(6, "button");
            // The class gets "active" only while the filter drawer is open. The ?? false branch
            // covers the first render, before filterComponent is captured.
            builder.AddAttribute(7, "class", "filter-expand-btn " + (filterComponent?.DrawerOpen ?? false ? "active" : ""));
            // Flips DrawerOpen directly on the child component. Because the callback's receiver is
            // this component, the header re-renders and the active and rotated classes update.
            builder.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                if (filterComponent != null)
                    filterComponent.DrawerOpen = !filterComponent.DrawerOpen;
            }));
            builder.AddAttribute(9, CssScope);
            builder.AddMarkupContent(10, $"<i class=\"las la-filter\" {CssScope}></i>\n");
            builder.AddMarkupContent(11, $"<span {CssScope}>Filtreler</span>");
            // The badge is rendered only when at least one filter is active. GetActiveFilterCount
            // queries the filter component again each time it is called.
            if (GetActiveFilterCount() > 0)
            {
                builder.OpenElement(12, "span");
                builder.AddAttribute(13, "class", "filter-badge");
                builder.AddAttribute(14, CssScope);
                builder.AddContent(15, GetActiveFilterCount());
                builder.CloseElement();
            }
            builder.OpenElement(16, "i");
            builder.AddAttribute(17, "class", "las la-angle-left chevron " + (filterComponent?.DrawerOpen ?? false ? "rotated" : ""));
            builder.AddAttribute(18, CssScope);
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(19, "\n");
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "view-toggle-group");
            builder.AddAttribute(22, CssScope);
            // The table button is active when ShowChart is false and switches to the list; the
            // chart button is the mirror case.
            RenderViewToggleButton(builder, 23, !ShowChart, false, "la-table");
            builder.AddMarkupContent(24, "\n");
            RenderViewToggleButton(builder, 25, ShowChart, true, "la-chart-bar");
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        private void RenderViewToggleButton(RenderTreeBuilder builder, int sequence, bool active, bool showChart, string icon)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "class", "view-toggle-btn " + (active ? "active" : ""));
            // Each button's lambda captures its own showChart argument, so the table button always
            // passes false and the chart button always passes true.
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleView(showChart)));
            builder.AddAttribute(3, CssScope);
            builder.AddMarkupContent(4, $"<i class=\"las {icon}\" {CssScope}></i>");
            builder.CloseElement();
            builder.CloseRegion();
        }

        private void RenderLoading(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "loading-overlay");
            builder.AddAttribute(2, CssScope);
            builder.AddMarkupContent(3,
                $"<div class=\"loading-spinner\" {CssScope}><div class=\"spinner-ring\" {CssScope}></div>\n" +
                $"<div class=\"spinner-ring\" {CssScope}></div>\n" +
                $"<div class=\"spinner-ring\" {CssScope}></div></div>\n");
            builder.OpenElement(4, "p");
            builder.AddAttribute(5, "class", "loading-text");
            builder.AddAttribute(6, CssScope);
            builder.AddContent(7, Localizer["yukleniyor"].Value + "...");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Every card is emitted with the same sequence number and no key. The diff therefore
        /// matches cards by position on the page, not by model instance.
        /// </summary>
        private void RenderList(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "sales-list-container");
            builder.AddAttribute(2, "id", "salesContainer-" + uniqueId);
            builder.AddAttribute(3, CssScope);
            foreach (var item in PagedDataList)
            {
                RenderSalesCard(builder, 4, item);
            }
            // The pagination footer appears only when there is more than one page. A single short
            // page shows just the cards.
            if (totalPages > 1)
            {
                RenderPagination(builder, 5);
            }
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The whole card is the click target for expanding and collapsing. The header always shows
        /// the month and two quick stats; the six-item detail grid is rendered only while the card
        /// is in expandedItems.
        /// </summary>
        private void RenderSalesCard(RenderTreeBuilder builder, int sequence, AylaraGoreAlimRaporuModel item)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "sales-card " + (IsExpanded(item) ? "expanded" : ""));
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleExpand(item)));
            builder.AddAttribute(3, CssScope);

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "card-header-section");
            builder.AddAttribute(6, CssScope);
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "card-header-main");
            builder.AddAttribute(9, CssScope);
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "card-title-row");
            builder.AddAttribute(12, CssScope);
            builder.OpenElement(13, "h3");
            builder.AddAttribute(14, "class", "card-title");
            builder.AddAttribute(15, CssScope);
            builder.AddContent(16, item.AyString);
            builder.CloseElement();
            builder.AddMarkupContent(17, $"\n<i class=\"las la-chevron-down expand-icon\" {CssScope}></i>");
            builder.CloseElement();
            builder.AddMarkupContent(18, "\n");
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "card-quick-stats");
            builder.AddAttribute(21, CssScope);
            // "N2" formats with the current culture using two decimals and group separators; for
            // example, 1234.5 becomes "1,234.50" under an en-US culture.
            RenderQuickStat(builder, 22, "quick-stat primary", Localizer["toplamtutar"].Value, item.GenelTutar.ToString("N2"));
            builder.AddMarkupContent(23, "\n");
            RenderQuickStat(builder, 24, "quick-stat secondary", Localizer["toplammiktar"].Value, item.Miktar.ToString("N2"));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            if (IsExpanded(item))
            {
                builder.OpenElement(25, "div");
                builder.AddAttribute(26, "class", "card-content");
                // Stops clicks inside the details from bubbling up to the card's onclick, so
                // tapping a detail does not collapse the card.
                builder.AddEventStopPropagationAttribute(27, "onclick", true);
                builder.AddAttribute(28, CssScope);
                builder.OpenElement(29, "div");
                builder.AddAttribute(30, "class", "detail-grid");
                builder.AddAttribute(31, CssScope);
                RenderDetailItem(builder, 32, "detail-item", "la-box", "miktar", "detail-value", item.Miktar.ToString("N2"));
                builder.AddMarkupContent(33, "\n");
                RenderDetailItem(builder, 34, "detail-item", "la-undo-alt", "iademiktar", "detail-value warning", item.IadeMiktar.ToString("N2"));
                builder.AddMarkupContent(35, "\n");
                RenderDetailItem(builder, 36, "detail-item", "la-check-circle", "netmiktar", "detail-value success", item.NetMiktar.ToString("N2"));
                builder.AddMarkupContent(37, "\n");
                RenderDetailItem(builder, 38, "detail-item", "la-receipt", "kdvharicnettutar", "detail-value", item.KDVHaricNetTutar.ToString("N2"));
                builder.AddMarkupContent(39, "\n");
                RenderDetailItem(builder, 40, "detail-item", "la-percentage", "kdvtutari", "detail-value", item.KDVTutari.ToString("N2"));
                builder.AddMarkupContent(41, "\n");
                RenderDetailItem(builder, 42, "detail-item highlight", "la-money-bill-wave", "geneltutar", "detail-value primary", item.GenelTutar.ToString("N2"));
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders one label/value pair. The label arrives already localized, unlike
        /// RenderDetailItem, which takes a resource key.
        /// </summary>
        private void RenderQuickStat(RenderTreeBuilder builder, int sequence, string cssClass, string label, string value)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", cssClass);
            builder.AddAttribute(2, CssScope);
            builder.OpenElement(3, "span");
            builder.AddAttribute(4, "class", "stat-label");
            builder.AddAttribute(5, CssScope);
            builder.AddContent(6, label);
            builder.CloseElement();
            builder.AddMarkupContent(7, "\n");
            builder.OpenElement(8, "span");
            builder.AddAttribute(9, "class", "stat-value");
            builder.AddAttribute(10, CssScope);
            builder.AddContent(11, value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Resolves labelKey through the localizer here. itemClass and valueClass carry the
        /// highlight, warning, success and primary styling variants chosen by the caller.
        /// </summary>
        private void RenderDetailItem(RenderTreeBuilder builder, int sequence, string itemClass, string icon, string labelKey, string valueClass, string value)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", itemClass);
            builder.AddAttribute(2, CssScope);
            builder.AddMarkupContent(3, $"<i class=\"las {icon}\" {CssScope}></i>\n");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "detail-info");
            builder.AddAttribute(6, CssScope);
            builder.OpenElement(7, "span");
            builder.AddAttribute(8, "class", "detail-label");
            builder.AddAttribute(9, CssScope);
            builder.AddContent(10, Localizer[labelKey].Value);
            builder.CloseElement();
            builder.AddMarkupContent(11, "\n");
            builder.OpenElement(12, "span");
            builder.AddAttribute(13, "class", valueClass);
            builder.AddAttribute(14, CssScope);
            builder.AddContent(15, value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The footer has two parts: first/previous/next/last buttons around a "current / total"
        /// readout, and a page-size select with a row-range summary.
        /// </summary>
        private void RenderPagination(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "pagination-footer");
            builder.AddAttribute(2, "id", "paginationFooter-" + uniqueId);
            builder.AddAttribute(3, CssScope);

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "pagination-controls");
            builder.AddAttribute(6, CssScope);
            // First and previous are disabled on page 1. ChangePage also rejects out-of-range or
            // same-page targets, so a click that slips through is a no-op.
            RenderPageButton(builder, 7, currentPage <= 1, "la-angle-double-left", () => ChangePage(1));
            builder.AddMarkupContent(8, "\n");
            RenderPageButton(builder, 9, currentPage <= 1, "la-angle-left", () => ChangePage(currentPage - 1));
            builder.AddMarkupContent(10, "\n");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "pagination-info");
            builder.AddAttribute(13, CssScope);
            builder.OpenElement(14, "span");
            builder.AddAttribute(15, "class", "current-page");
            builder.AddAttribute(16, CssScope);
            builder.AddContent(17, currentPage);
            builder.CloseElement();
            builder.AddMarkupContent(18, $"\n<span class=\"separator\" {CssScope}>/</span>\n");
            builder.OpenElement(19, "span");
            builder.AddAttribute(20, "class", "total-pages");
            builder.AddAttribute(21, CssScope);
            builder.AddContent(22, totalPages);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(23, "\n");
            // Next and last are disabled on the final page. The lambdas read currentPage and
            // totalPages when clicked, not when rendered.
            RenderPageButton(builder, 24, currentPage >= totalPages, "la-angle-right", () => ChangePage(currentPage + 1));
            builder.AddMarkupContent(25, "\n");
            RenderPageButton(builder, 26, currentPage >= totalPages, "la-angle-double-right", () => ChangePage(totalPages));
            builder.CloseElement();

            builder.AddMarkupContent(27, "\n");
            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "pagination-details");
            builder.AddAttribute(30, CssScope);
            builder.OpenElement(31, "select");
            builder.AddAttribute(32, "class", "page-size-selector");
            // Wired to OnPageSizeChanged, which parses the selected option's value attribute.
            builder.AddAttribute(33, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, new Func<ChangeEventArgs, Task>(OnPageSizeChanged)));
            builder.AddAttribute(34, CssScope);
            RenderPageSizeOption(builder, 35, 10);
            builder.AddMarkupContent(36, "\n");
            RenderPageSizeOption(builder, 37, 20);
            builder.AddMarkupContent(38, "\n");
            RenderPageSizeOption(builder, 39, 50);
            builder.CloseElement();
            builder.AddMarkupContent(40, "\n");
            builder.OpenElement(41, "span");
            builder.AddAttribute(42, "class", "pagination-text");
            builder.AddAttribute(43, CssScope);
            // Shows the visible row range. For example, page 3 at size 10 with 23 rows reads
            // "21-23 / 23"; Math.Min caps the end at the total on a short last page.
            builder.AddContent(44, (currentPage - 1) * pageSize + 1);
            builder.AddContent(45, "-");
            builder.AddContent(46, Math.Min(currentPage * pageSize, totalRowCount));
            builder.AddContent(47, " ");
            builder.AddMarkupContent(48, $"<span class=\"seperator\" {CssScope}>/</span> ");
            builder.AddContent(49, totalRowCount);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseRegion();
        }

        private void RenderPageButton(RenderTreeBuilder builder, int sequence, bool disabled, string icon, Func<Task> onClick)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "class", "pagination-btn");
            // A false value makes Blazor omit the disabled attribute entirely, so the button is
            // enabled.
            builder.AddAttribute(2, "disabled", disabled);
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddAttribute(4, CssScope);
            builder.AddMarkupContent(5, $"<i class=\"las {icon}\" {CssScope}></i>");
            builder.CloseElement();
            builder.CloseRegion();
        }

        private void RenderPageSizeOption(RenderTreeBuilder builder, int sequence, int size)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "option");
            builder.AddAttribute(1, "value", size.ToString());
            // Only the option equal to pageSize is marked selected, so the select shows the
            // current size after each re-render.
            builder.AddAttribute(2, "selected", pageSize == size);
            builder.AddAttribute(3, CssScope);
            builder.AddContent(4, $"{size} kayıt");
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Binds the full DataSource, not PagedDataList, so the chart covers every month whatever
        /// page the list is on.
        /// </summary>
        private void RenderChart(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "chart-container");
            builder.AddAttribute(2, "id", "chartContainer-" + uniqueId);
            builder.AddAttribute(3, CssScope);
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "chart-wrapper");
            builder.AddAttribute(6, CssScope);
            // Without data, only the empty wrappers are rendered.
            if (DataSource != null && DataSource.Any())
            {
                builder.OpenComponent<DxChart<AylaraGoreAlimRaporuModel>>(7);
                builder.AddComponentParameter(8, "Data", DataSource);
                builder.AddComponentParameter(9, "Width", "100%");
                builder.AddComponentParameter(10, "Height", "500px");
                builder.AddComponentParameter(11, "ChildContent", (RenderFragment)RenderChartContent);
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Adds a horizontal legend centred outside the plot, tooltips, and two bar series
        /// (quantity and total amount) that share the month argument.
        /// </summary>
        private void RenderChartContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxChartLegend>(0);
            builder.AddComponentParameter(1, "Visible", true);
            builder.AddComponentParameter(2, "Position", RelativePosition.Outside);
            builder.AddComponentParameter(3, "HorizontalAlignment", HorizontalAlignment.Center);
            builder.AddComponentParameter(4, "Orientation", Orientation.Horizontal);
            builder.CloseComponent();
            builder.AddMarkupContent(5, "\n");
            builder.OpenComponent<DxChartTooltip>(6);
            builder.AddComponentParameter(7, "Enabled", true);
            builder.CloseComponent();
            builder.AddMarkupContent(8, "\n");
            RenderBarSeries(builder, 9, "toplammiktar", item => item.Miktar);
            builder.AddMarkupContent(10, "\n");
            RenderBarSeries(builder, 11, "toplamtutar", item => item.GenelTutar);
        }

        /// <summary>
        /// Each series uses the month string as its argument and takes its value selector as an
        /// expression. Only the localized series name and the value field differ between calls.
        /// </summary>
        private void RenderBarSeries(RenderTreeBuilder builder, int sequence, string nameKey, Expression<Func<AylaraGoreAlimRaporuModel, double>> valueField)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<DxChartBarSeries<AylaraGoreAlimRaporuModel, string, double>>(0);
            builder.AddComponentParameter(1, "Name", Localizer[nameKey].Value);
            builder.AddComponentParameter(2, "ArgumentField", (Expression<Func<AylaraGoreAlimRaporuModel, string>>)(item => item.AyString));
            builder.AddComponentParameter(3, "ValueField", valueField);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Shown when not loading and DataSource is null or empty.
        /// </summary>
        private void RenderEmptyState(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "empty-state");
            builder.AddAttribute(2, CssScope);
            builder.AddMarkupContent(3, $"<i class=\"las la-inbox\" {CssScope}></i>\n");
            builder.OpenElement(4, "h3");
            builder.AddAttribute(5, CssScope);
            builder.AddContent(6, Localizer["veribulunamadi"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(7, "\n");
            builder.OpenElement(8, "p");
            builder.AddAttribute(9, CssScope);
            builder.AddContent(10, Localizer["secilenkriterlereuygunkayitbulunamadi"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Hides the spinner as soon as the parent passes a non-empty list. An empty result leaves
        /// LoadingPanelVisible unchanged, so the parent must call SetLoading(false) or RefreshData
        /// after a load that returns nothing, or the spinner stays.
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


        /// <summary>
        /// Returns the stored year as text, as last set from the filter or the current-year
        /// default.
        /// </summary>
        private string GetSelectedYear()
        {
            return _selectedYear.ToString();
        }

        // ⭐ Filtreleri uygula metodu
        private async Task ApplyFiltersAndLoadData()
        {
            // Does nothing if the filter component has not been captured yet.
            if (filterComponent == null) return;

            var filters = filterComponent.GetActiveFilters(false);

            // ⭐ Yıl filtresini değiştir
            var yilFilter = filters.FirstOrDefault(l => l.FilterName == "yil");
            if (yilFilter != null && !string.IsNullOrEmpty(yilFilter.FilterValue1))
            {
                // Strips whitespace and then surrounding single quotes before parsing, so a quoted
                // value such as '2023' still parses. Text that fails to parse leaves the previous
                // year in place.
                var yearText = yilFilter.FilterValue1.Trim().Trim('\'');
                if (int.TryParse(yearText, out int year))
                {
                    _selectedYear = year;
                }
            }

            // ⭐ Verileri yeniden yükle
            if (OnDataLoad.HasDelegate)
            {
                // Hands the reload to the parent, which is expected to supply a new DataSource for
                // this component.
                await OnDataLoad.InvokeAsync();
            }
        }

        /// <summary>
        /// Switching views always clears expanded cards. When switching to the chart with no data,
        /// the spinner is shown and rendered before awaiting OnDataLoad, so it is visible while the
        /// parent loads; the final StateHasChanged then renders the chosen view either way.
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
                    await InvokeAsync(StateHasChanged);
                    if (OnDataLoad.HasDelegate)
                    {
                        await OnDataLoad.InvokeAsync();
                    }
                }
            }

            await InvokeAsync(StateHasChanged);
        }

        private bool IsExpanded(AylaraGoreAlimRaporuModel item)
        {
            return expandedItems.Contains(item);
        }

        /// <summary>
        /// Adds the card to expandedItems if it is absent and removes it if present, so each click
        /// alternates between open and closed.
        /// </summary>
        private void ToggleExpand(AylaraGoreAlimRaporuModel item)
        {
            if (expandedItems.Contains(item))
                expandedItems.Remove(item);
            else
                expandedItems.Add(item);

            StateHasChanged();
        }

        /// <summary>
        /// Returns 0 before the filter component is captured; otherwise it returns the number of
        /// active filters, which drives the header badge.
        /// </summary>
        private int GetActiveFilterCount()
        {
            if (filterComponent == null) return 0;
            return filterComponent.GetActiveFilters(false).Count;
        }

        /// <summary>
        /// Ignores targets below 1, above totalPages or equal to the current page. For example,
        /// with 3 pages, ChangePage(4) returns without re-rendering.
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
        /// Values that do not parse are ignored. A valid size resets to page 1, because the old
        /// page may not exist at the new size; for example, page 5 of 45 rows at size 10 would
        /// point past the single page at size 50.
        /// </summary>
        private async Task OnPageSizeChanged(ChangeEventArgs e)
        {
            if (int.TryParse(e.Value?.ToString(), out int newSize))
            {
                pageSize = newSize;
                currentPage = 1;
                expandedItems.Clear();
                await InvokeAsync(StateHasChanged);
            }
        }

        /// <summary>
        /// Public hook for the parent to show or hide the spinner. InvokeAsync schedules the
        /// re-render on the renderer's context, so the parent can call it from its own async flow.
        /// </summary>
        public async Task SetLoading(bool loading)
        {
            LoadingPanelVisible = loading;
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Public reset that puts paging back on page 1, closes all cards and hides the spinner. It
        /// does not touch DataSource, ShowChart or the selected year.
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
