/*
 * Renders a mobile, card-based purchase report whose rows are supplied by the parent through
 * DataSource, with a filter drawer, a list/chart toggle and client-side paging. The markup is
 * built by hand in BuildRenderTree, which wraps everything in a FilterComponent and passes it the
 * filter fragment and the report content fragment. When filters are applied,
 * ApplyFiltersAndLoadData writes the chosen values into the shared request object and raises
 * OnDataLoad, leaving the actual fetch to the parent. Paging, expanded cards and the loading
 * overlay are local state. A change to the page, page size, view or data clears the expanded set
 * and re-renders.
 */
using System.Linq.Expressions;
using QUAVINEXModels.Models.Rapor.Bi.BiModel;
using QUAVINEXModels.Models.Rapor.Bi.BiRequest;
using Client.Components;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Blazor.Reporting.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;

namespace Client.Pages.BI.SatinAlmaYonetimi.SatinAlmaYonetimiMobil
{
    public class UrunBazliAlmRaporuMobil : ComponentBase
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
        /// Rows come only from the parent; this component never fetches them. It pages, expands and
        /// charts whatever list is passed in.
        /// </summary>
        [Parameter] public List<UrunBazliAlimRaporuModel> DataSource { get; set; } = new();

        /// <summary>
        /// Raised after filters are applied, and when the chart view is opened with no rows. The
        /// parent is expected to load data and pass it back through DataSource.
        /// </summary>
        [Parameter] public EventCallback OnDataLoad { get; set; }

        /// <summary>
        /// ApplyFiltersAndLoadData mutates this object in place rather than replacing it, so a
        /// parent that passed its own instance sees the new filter values before OnDataLoad fires.
        /// </summary>
        [Parameter] public UrunBazliAlimRaporuRequestModel request { get; set; } = new();

        [Parameter] public List<KeyValuePair<int, string>> SubeDropdownData { get; set; } = new();
        [Parameter] public IEnumerable<KeyValuePair<int, string>> SelectedSubeList { get; set; } = new List<KeyValuePair<int, string>>();

        [Parameter] public List<KeyValuePair<int, string>> StokDropdownData { get; set; } = new();
        [Parameter] public IEnumerable<KeyValuePair<int, string>> SelectedStokList { get; set; } = new List<KeyValuePair<int, string>>();

        [Parameter] public List<KeyValuePair<int, string>> GrupDropdownData { get; set; } = new();
        [Parameter] public IEnumerable<KeyValuePair<int, string>> SelectedGrupList { get; set; } = new List<KeyValuePair<int, string>>();

        // State
        private bool LoadingPanelVisible { get; set; } = false;
        private bool ShowChart { get; set; } = false;
        /// <summary>
        /// Tracks which cards show their detail section. Membership goes by the model type's
        /// equality. ToggleView, ChangePage, OnPageSizeChanged and RefreshData all clear it, so no
        /// card stays open after the visible set changes.
        /// </summary>
        private HashSet<UrunBazliAlimRaporuModel> expandedItems = new();
        /// <summary>
        /// A per-instance GUID in "N" format. It is appended to element ids so two instances on the
        /// same page do not produce duplicate ids.
        /// </summary>
        private string uniqueId = Guid.NewGuid().ToString("N");

        // Pagination
        private int currentPage = 1;
        private int pageSize = 10;
        private int totalRowCount => DataSource?.Count ?? 0;
        /// <summary>
        /// Never drops below 1, so the pager can always show "1 / 1". Example: 25 rows at pageSize
        /// 10 gives Ceiling(2.5) = 3 pages.
        /// </summary>
        private int totalPages => totalRowCount <= 0 ? 1 : (int)Math.Ceiling((double)totalRowCount / pageSize);

        /// <summary>
        /// Example: on page 3 with pageSize 10 and 25 rows, this skips 20 and takes the last 5. A
        /// page past the end yields an empty list rather than throwing.
        /// </summary>
        private List<UrunBazliAlimRaporuModel> PagedDataList =>
            DataSource == null || !DataSource.Any()
            ? new List<UrunBazliAlimRaporuModel>()
            : DataSource.Skip((currentPage - 1) * pageSize).Take(pageSize).ToList();

        // Grid Settings
        public string gridId { get; set; } = "urun-bazli-alim-mobil";
        public string pageId { get; set; } = "rapor_urunbazlialim_mobil";
        public Client.Components.FilterComponent.FilterComponent? filterComponent { get; set; }

        /// <summary>
        /// Added as a valueless attribute to every element built here so the scoped stylesheet
        /// selectors match. The same name is also written literally inside the raw markup strings
        /// below, so both places have to change together.
        /// </summary>
        private const string CssScope = "b-sz9x7fdyf3";

        /// <summary>
        /// Hides the loading overlay only when the parent delivers at least one row. An empty
        /// result leaves the overlay visible until SetLoading(false) or RefreshData is called.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            if (DataSource != null && DataSource.Any())
                LoadingPanelVisible = false;

            await base.OnParametersSetAsync();
        }

        /// <summary>
        /// Invoked by the FilterComponent's apply callback. It reads the current filters and copies
        /// them into request, then hands control to the parent through OnDataLoad. It does nothing
        /// before the component reference has been captured.
        /// </summary>
        private async Task ApplyFiltersAndLoadData()
        {
            if (filterComponent == null) return;

            var activeFilters = filterComponent.GetActiveFilters(false);

            // Tarih
            var tarihFilter = activeFilters.FirstOrDefault(l => l.FilterName == "tarih");
            // The dates change only when both ends are present, so a half-filled date filter keeps
            // the previous range. DateTime.Parse uses the current culture and throws on text it
            // cannot read.
            if (tarihFilter != null && !string.IsNullOrEmpty(tarihFilter.FilterValue1) && !string.IsNullOrEmpty(tarihFilter.FilterValue2))
            {
                request.BaslangicTarihi = DateTime.Parse(tarihFilter.FilterValue1);
                request.BitisTarihi = DateTime.Parse(tarihFilter.FilterValue2);
            }

            // Şube
            var subeFilter = activeFilters.FirstOrDefault(l => l.FilterName == "sube");
            if (subeFilter != null && !string.IsNullOrEmpty(subeFilter.FilterValue1))
            {
                // The value is a comma-separated list that may carry quotes, e.g. "'3', '7',x"
                // becomes [3, 7]. Each piece is trimmed of spaces and then single quotes, and
                // non-numeric pieces are dropped.
                var subeIds = subeFilter.FilterValue1
                    .Split(",")
                    .Select(x => x.Trim().Trim('\''))
                    .Where(x => int.TryParse(x, out _))
                    .Select(x => int.Parse(x))
                    .ToList();

                // -1 is the same key used for the default "all" item in AddDropdownFilter. An
                // absent filter, or one where no piece parsed, is sent as that key instead of an
                // empty list.
                request.Subeler = subeIds.Any() ? subeIds : new List<int> { -1 };
            }
            else
            {
                request.Subeler = new List<int> { -1 };
            }

            // Stok
            var stokFilter = activeFilters.FirstOrDefault(l => l.FilterName == "stok");
            if (stokFilter != null && !string.IsNullOrEmpty(stokFilter.FilterValue1))
            {
                // Parsed the same way as the branch filter: split on commas, strip spaces and
                // quotes, keep only integers, and fall back to -1 when nothing remains.
                var stokIds = stokFilter.FilterValue1
                    .Split(",")
                    .Select(x => x.Trim().Trim('\''))
                    .Where(x => int.TryParse(x, out _))
                    .Select(x => int.Parse(x))
                    .ToList();

                request.Stoklar = stokIds.Any() ? stokIds : new List<int> { -1 };
            }
            else
            {
                request.Stoklar = new List<int> { -1 };
            }

            // Grup
            var grupFilter = activeFilters.FirstOrDefault(l => l.FilterName == "grup");
            if (grupFilter != null && !string.IsNullOrEmpty(grupFilter.FilterValue1))
            {
                // Same parsing and -1 fallback as the branch and stock filters, written into
                // UrunGruplari.
                var grupIds = grupFilter.FilterValue1
                    .Split(",")
                    .Select(x => x.Trim().Trim('\''))
                    .Where(x => int.TryParse(x, out _))
                    .Select(x => int.Parse(x))
                    .ToList();

                request.UrunGruplari = grupIds.Any() ? grupIds : new List<int> { -1 };
            }
            else
            {
                request.UrunGruplari = new List<int> { -1 };
            }

            if (OnDataLoad.HasDelegate)
                await OnDataLoad.InvokeAsync();
        }

        /// <summary>
        /// Switching views clears expanded cards. Opening the chart with no rows shows the overlay
        /// and asks the parent to load.
        /// </summary>
        private async Task ToggleView(bool showChart)
        {
            ShowChart = showChart;
            expandedItems.Clear();

            if (showChart && (DataSource == null || !DataSource.Any()))
            {
                LoadingPanelVisible = true;
                // Renders once before awaiting the parent, so the spinner is visible while the
                // load runs; the second render afterwards reflects whatever state the load left
                // behind.
                await InvokeAsync(StateHasChanged);
                if (OnDataLoad.HasDelegate)
                    await OnDataLoad.InvokeAsync();
            }

            await InvokeAsync(StateHasChanged);
        }

        private bool IsExpanded(UrunBazliAlimRaporuModel item) => expandedItems.Contains(item);

        /// <summary>
        /// Called from each card's click. It adds or removes the item, so a second click collapses
        /// the card.
        /// </summary>
        private void ToggleExpand(UrunBazliAlimRaporuModel item)
        {
            if (expandedItems.Contains(item))
                expandedItems.Remove(item);
            else
                expandedItems.Add(item);

            StateHasChanged();
        }

        /// <summary>
        /// Returns 0 until the FilterComponent reference is captured after the first render, so the
        /// badge cannot appear on the initial render.
        /// </summary>
        private int GetActiveFilterCount()
        {
            if (filterComponent == null) return 0;
            var activeFilters = filterComponent.GetActiveFilters(false);
            return activeFilters.Count;
        }

        /// <summary>
        /// Ignores targets outside 1..totalPages and the current page, so disabled or repeated
        /// pager clicks cause no re-render.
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
        /// Reads the select's value. Text that does not parse leaves everything unchanged;
        /// otherwise the view returns to page 1 because the old page number may exceed the new page
        /// count.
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
        /// Lets the parent show or hide the overlay around its own data loading.
        /// </summary>
        public async Task SetLoading(bool loading)
        {
            LoadingPanelVisible = loading;
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Intended for after the parent has replaced DataSource. It returns to page 1, closes
        /// cards and drops the overlay, since a page from the old data may not exist in the new
        /// one.
        /// </summary>
        public async Task RefreshData()
        {
            currentPage = 1;
            expandedItems.Clear();
            LoadingPanelVisible = false;
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Everything renders inside the FilterComponent. The filters go in through FiltersFragment
        /// and the report through TargetContent. Sequence numbers used across the helper methods
        /// are fixed, non-overlapping ranges, up to 381 for the reference capture, and must stay
        /// unique when adding elements.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Client.Components.FilterComponent.FilterComponent>(0);
            builder.AddComponentParameter(1, "GridId", gridId);
            builder.AddComponentParameter(2, "PageId", pageId);
            builder.AddComponentParameter(3, "OnFilterApply", EventCallback.Factory.Create(this, ApplyFiltersAndLoadData));
            builder.AddAttribute(4, "FiltersFragment", (RenderFragment)BuildFilters);
            builder.AddAttribute(32, "TargetContent", (RenderFragment)BuildReportContent);
            // Assigned after the component renders, so code that reads filterComponent during the
            // first render sees null and falls back to defaults.
            builder.AddComponentReferenceCapture(381, value => filterComponent = (Client.Components.FilterComponent.FilterComponent)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// One date range filter followed by three dropdown filters. Each dropdown uses seven
        /// sequence numbers from its start, and the markup items at 16 and 24 sit between the
        /// ranges 9–15, 17–23 and 25–31.
        /// </summary>
        private void BuildFilters(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Client.Components.FilterComponent.DateFilterComponent>(5);
            builder.AddComponentParameter(6, "Caption", (string)Localizer["tarih"]);
            builder.AddComponentParameter(7, "Name", "tarih");
            builder.CloseComponent();
            builder.AddMarkupContent(8, "\r\n        ");
            AddDropdownFilter(builder, 9, SubeDropdownData, "sube");
            builder.AddMarkupContent(16, "\r\n        ");
            AddDropdownFilter(builder, 17, StokDropdownData, "stok");
            builder.AddMarkupContent(24, "\r\n        ");
            AddDropdownFilter(builder, 25, GrupDropdownData, "grup");
        }

        /// <summary>
        /// Builds a multi-select over key/value pairs, displaying Value and submitting Key. The
        /// name given here is what ApplyFiltersAndLoadData looks up, so the two must stay
        /// identical. Sequences sequence..sequence+6 are used.
        /// </summary>
        private void AddDropdownFilter(RenderTreeBuilder builder, int sequence, List<KeyValuePair<int, string>> items, string name)
        {
            builder.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<KeyValuePair<int, string>>>(sequence);
            builder.AddComponentParameter(sequence + 1, "Items", items);
            builder.AddComponentParameter(sequence + 2, "Caption", Localizer[name].Value);
            builder.AddComponentParameter(sequence + 3, "Name", name);
            builder.AddComponentParameter(sequence + 4, "TextFieldName", "Value");
            builder.AddComponentParameter(sequence + 5, "ValueFieldName", "Key");
            // The default item carries key -1, matching the fallback list ApplyFiltersAndLoadData
            // sends when nothing is selected.
            builder.AddComponentParameter(sequence + 6, "DefaultValue", new KeyValuePair<int, string>(-1, Localizer["tumu"].Value));
            builder.CloseComponent();
        }

        /// <summary>
        /// Shows exactly one of three states below the header: the loading overlay, the list or
        /// chart when rows exist, or an empty-state message. Loading takes precedence, so rows
        /// already present are hidden while it is on.
        /// </summary>
        private void BuildReportContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "class", "mobile-sales-report-container");
            builder.AddAttribute(35, CssScope);

            BuildHeader(builder);

            if (LoadingPanelVisible)
            {
                builder.OpenElement(70, "div");
                builder.AddAttribute(71, "class", "loading-overlay");
                builder.AddAttribute(72, CssScope);
                // Raw markup bypasses AddAttribute, which is why the scope attribute is written
                // into the string by hand.
                builder.AddMarkupContent(73, "<div class=\"loading-spinner\" b-sz9x7fdyf3><div class=\"spinner-ring\" b-sz9x7fdyf3></div>\r\n                        <div class=\"spinner-ring\" b-sz9x7fdyf3></div>\r\n                        <div class=\"spinner-ring\" b-sz9x7fdyf3></div></div>\r\n                    ");
                builder.OpenElement(74, "p");
                builder.AddAttribute(75, "class", "loading-text");
                builder.AddAttribute(76, CssScope);
                builder.AddContent(77, (string)Localizer["yukleniyor"] + "...");
                builder.CloseElement();
                builder.CloseElement();
            }
            else if (DataSource != null && DataSource.Any())
            {
                // ShowChart only selects the view; both views read the same DataSource.
                if (!ShowChart)
                    BuildList(builder);
                else
                    BuildChart(builder);
            }
            else if (!LoadingPanelVisible)
            {
                builder.OpenElement(370, "div");
                builder.AddAttribute(371, "class", "empty-state");
                builder.AddAttribute(372, CssScope);
                builder.AddMarkupContent(373, "<i class=\"las la-inbox\" b-sz9x7fdyf3></i>\r\n                    ");
                builder.OpenElement(374, "h3");
                builder.AddAttribute(375, CssScope);
                builder.AddContent(376, (string)Localizer["veribulunamadi"]);
                builder.CloseElement();
                builder.AddMarkupContent(377, "\r\n                    ");
                builder.OpenElement(378, "p");
                builder.AddAttribute(379, CssScope);
                builder.AddContent(380, (string)Localizer["secilenkriterlereuygunkayitbulunamadi"]);
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// The sticky header holds the filter drawer button, with a count badge, and the list/chart
        /// toggle buttons. Until the FilterComponent reference is captured, the drawer counts as
        /// closed.
        /// </summary>
        private void BuildHeader(RenderTreeBuilder builder)
        {
            var drawerOpen = filterComponent?.DrawerOpen ?? false;

            builder.OpenElement(36, "div");
            builder.AddAttribute(37, "class", "report-header-sticky");
            builder.AddAttribute(38, CssScope);
            builder.OpenElement(39, "div");
            builder.AddAttribute(40, "class", "controls-card");
            builder.AddAttribute(41, CssScope);

            builder.OpenElement(42, "button");
            builder.AddAttribute(43, "class", "filter-expand-btn " + (drawerOpen ? "active" : ""));
            // Flips the drawer state directly on the captured FilterComponent. Before the
            // reference exists the click does nothing.
            builder.AddAttribute(44, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                if (filterComponent != null)
                    filterComponent.DrawerOpen = !filterComponent.DrawerOpen;
            }));
            builder.AddAttribute(45, CssScope);
            builder.AddMarkupContent(46, "<i class=\"las la-filter\" b-sz9x7fdyf3></i>\r\n                        ");
            builder.AddMarkupContent(47, "<span b-sz9x7fdyf3>Filtreler</span>");
            // GetActiveFilterCount asks the FilterComponent for its filters, and here it is called
            // twice: once to decide on the badge and once for its text.
            if (GetActiveFilterCount() > 0)
            {
                builder.OpenElement(48, "span");
                builder.AddAttribute(49, "class", "filter-badge");
                builder.AddAttribute(50, CssScope);
                builder.AddContent(51, GetActiveFilterCount());
                builder.CloseElement();
            }
            builder.OpenElement(52, "i");
            builder.AddAttribute(53, "class", "las la-angle-down chevron " + (drawerOpen ? "rotated" : ""));
            builder.AddAttribute(54, CssScope);
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(55, "\r\n\r\n                    ");
            builder.OpenElement(56, "div");
            builder.AddAttribute(57, "class", "view-toggle-group");
            builder.AddAttribute(58, CssScope);
            builder.OpenElement(59, "button");
            builder.AddAttribute(60, "class", "view-toggle-btn " + (!ShowChart ? "active" : ""));
            builder.AddAttribute(61, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleView(false)));
            builder.AddAttribute(62, CssScope);
            builder.AddMarkupContent(63, "<i class=\"las la-table\" b-sz9x7fdyf3></i>");
            builder.CloseElement();
            builder.AddMarkupContent(64, "\r\n                        ");
            builder.OpenElement(65, "button");
            builder.AddAttribute(66, "class", "view-toggle-btn " + (ShowChart ? "active" : ""));
            builder.AddAttribute(67, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleView(true)));
            builder.AddAttribute(68, CssScope);
            builder.AddMarkupContent(69, "<i class=\"las la-chart-bar\" b-sz9x7fdyf3></i>");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders one card per row of the current page, plus a pager when there is more than one
        /// page. With a single page the page size selector is not rendered at all.
        /// </summary>
        private void BuildList(RenderTreeBuilder builder)
        {
            builder.OpenElement(78, "div");
            builder.AddAttribute(79, "class", "sales-list-container");
            builder.AddAttribute(80, "id", "salesContainer-" + uniqueId);
            builder.AddAttribute(81, CssScope);

            foreach (var item in PagedDataList)
            {
                builder.OpenElement(82, "div");
                builder.AddAttribute(83, "class", "sales-card " + (IsExpanded(item) ? "expanded" : ""));
                // The whole card toggles expansion. Each lambda captures its own loop item, so the
                // click targets the right row.
                builder.AddAttribute(84, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleExpand(item)));
                builder.AddAttribute(85, CssScope);

                builder.OpenElement(86, "div");
                builder.AddAttribute(87, "class", "card-header-section");
                builder.AddAttribute(88, CssScope);
                builder.OpenElement(89, "div");
                builder.AddAttribute(90, "class", "card-header-main");
                builder.AddAttribute(91, CssScope);
                builder.OpenElement(92, "div");
                builder.AddAttribute(93, "class", "card-title-row");
                builder.AddAttribute(94, CssScope);
                builder.OpenElement(95, "h3");
                builder.AddAttribute(96, "class", "card-title");
                builder.AddAttribute(97, CssScope);
                builder.AddContent(98, item.Stok);
                builder.CloseElement();
                builder.AddMarkupContent(99, "\r\n                                            <i class=\"las la-chevron-down expand-icon\" b-sz9x7fdyf3></i>");
                builder.CloseElement();
                builder.AddMarkupContent(100, "\r\n                                        ");
                builder.OpenElement(101, "div");
                builder.AddAttribute(102, "class", "card-quick-stats");
                builder.AddAttribute(103, CssScope);
                // Each quick stat uses twelve sequence numbers (104–115, 117–128), and the detail
                // section starts at 129 after them.
                AddQuickStat(builder, 104, "primary", "geneltutar", item.GenelTutar);
                builder.AddMarkupContent(116, "\r\n                                            ");
                AddQuickStat(builder, 117, "secondary", "netmiktar", item.NetMiktar);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                if (IsExpanded(item))
                {
                    builder.OpenElement(129, "div");
                    builder.AddAttribute(130, "class", "card-content");
                    // Stops clicks inside the detail area from bubbling to the card, so reading or
                    // tapping details does not collapse it.
                    builder.AddEventStopPropagationAttribute(131, "onclick", true);
                    builder.AddAttribute(132, CssScope);
                    builder.OpenElement(133, "div");
                    builder.AddAttribute(134, "class", "detail-grid");
                    builder.AddAttribute(135, CssScope);
                    // Each detail item uses sixteen sequence numbers (136–151 through 221–236),
                    // ending just before the pager range that starts at 237.
                    AddDetailItem(builder, 136, "detail-item", "la-box", "miktar", "detail-value", item.Miktar);
                    builder.AddMarkupContent(152, "\r\n\r\n                                            ");
                    AddDetailItem(builder, 153, "detail-item", "la-undo-alt", "iademiktar", "detail-value warning", item.IadeMiktar);
                    builder.AddMarkupContent(169, "\r\n\r\n                                            ");
                    AddDetailItem(builder, 170, "detail-item", "la-check-circle", "netmiktar", "detail-value success", item.NetMiktar);
                    builder.AddMarkupContent(186, "\r\n\r\n                                            ");
                    AddDetailItem(builder, 187, "detail-item", "la-receipt", "kdvharicnettutar", "detail-value", item.KDVHaricNetTutar);
                    builder.AddMarkupContent(203, "\r\n\r\n                                            ");
                    AddDetailItem(builder, 204, "detail-item", "la-percentage", "kdvtutari", "detail-value", item.KDVTutari);
                    builder.AddMarkupContent(220, "\r\n\r\n                                            ");
                    AddDetailItem(builder, 221, "detail-item highlight", "la-money-bill-wave", "geneltutar", "detail-value primary", item.GenelTutar);
                    builder.CloseElement();
                    builder.CloseElement();
                }

                builder.CloseElement();
            }

            if (totalPages > 1)
                BuildPagination(builder);

            builder.CloseElement();
        }

        /// <summary>
        /// Renders a label and a value formatted with "N2", i.e. two decimals with group separators
        /// in the current culture. For example 1234.5 is shown as 1,234.50 in an English culture.
        /// </summary>
        private void AddQuickStat(RenderTreeBuilder builder, int sequence, string cssClass, string labelKey, double value)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "class", "quick-stat " + cssClass);
            builder.AddAttribute(sequence + 2, CssScope);
            builder.OpenElement(sequence + 3, "span");
            builder.AddAttribute(sequence + 4, "class", "stat-label");
            builder.AddAttribute(sequence + 5, CssScope);
            builder.AddContent(sequence + 6, (string)Localizer[labelKey]);
            builder.CloseElement();
            builder.AddMarkupContent(sequence + 7, "\r\n                                                ");
            builder.OpenElement(sequence + 8, "span");
            builder.AddAttribute(sequence + 9, "class", "stat-value");
            builder.AddAttribute(sequence + 10, CssScope);
            builder.AddContent(sequence + 11, value.ToString("N2"));
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Like AddQuickStat, but with an icon and caller-chosen classes for the item and the
        /// value, so the total can be highlighted and the return quantity styled as a warning.
        /// </summary>
        private void AddDetailItem(RenderTreeBuilder builder, int sequence, string itemClass, string icon, string labelKey, string valueClass, double value)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "class", itemClass);
            builder.AddAttribute(sequence + 2, CssScope);
            builder.AddMarkupContent(sequence + 3, $"<i class=\"las {icon}\" b-sz9x7fdyf3></i>\r\n                                                ");
            builder.OpenElement(sequence + 4, "div");
            builder.AddAttribute(sequence + 5, "class", "detail-info");
            builder.AddAttribute(sequence + 6, CssScope);
            builder.OpenElement(sequence + 7, "span");
            builder.AddAttribute(sequence + 8, "class", "detail-label");
            builder.AddAttribute(sequence + 9, CssScope);
            builder.AddContent(sequence + 10, (string)Localizer[labelKey]);
            builder.CloseElement();
            builder.AddMarkupContent(sequence + 11, "\r\n                                                    ");
            builder.OpenElement(sequence + 12, "span");
            builder.AddAttribute(sequence + 13, "class", valueClass);
            builder.AddAttribute(sequence + 14, CssScope);
            builder.AddContent(sequence + 15, value.ToString("N2"));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders first/previous/next/last buttons, "page / total", a page size selector and a row
        /// range text. Previous and first are disabled on page 1; next and last are disabled on the
        /// last page.
        /// </summary>
        private void BuildPagination(RenderTreeBuilder builder)
        {
            builder.OpenElement(237, "div");
            builder.AddAttribute(238, "class", "pagination-footer");
            builder.AddAttribute(239, "id", "paginationFooter-" + uniqueId);
            builder.AddAttribute(240, CssScope);

            builder.OpenElement(241, "div");
            builder.AddAttribute(242, "class", "pagination-controls");
            builder.AddAttribute(243, CssScope);
            AddPageButton(builder, 244, currentPage <= 1, () => 1, "la-angle-double-left");
            builder.AddMarkupContent(250, "\r\n\r\n                                    ");
            AddPageButton(builder, 251, currentPage <= 1, () => currentPage - 1, "la-angle-left");
            builder.AddMarkupContent(257, "\r\n\r\n                                    ");
            builder.OpenElement(258, "div");
            builder.AddAttribute(259, "class", "pagination-info");
            builder.AddAttribute(260, CssScope);
            builder.OpenElement(261, "span");
            builder.AddAttribute(262, "class", "current-page");
            builder.AddAttribute(263, CssScope);
            builder.AddContent(264, currentPage);
            builder.CloseElement();
            builder.AddMarkupContent(265, "\r\n                                        ");
            builder.AddMarkupContent(266, "<span class=\"separator\" b-sz9x7fdyf3>/</span>\r\n                                        ");
            builder.OpenElement(267, "span");
            builder.AddAttribute(268, "class", "total-pages");
            builder.AddAttribute(269, CssScope);
            builder.AddContent(270, totalPages);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(271, "\r\n\r\n                                    ");
            AddPageButton(builder, 272, currentPage >= totalPages, () => currentPage + 1, "la-angle-right");
            builder.AddMarkupContent(278, "\r\n\r\n                                    ");
            AddPageButton(builder, 279, currentPage >= totalPages, () => totalPages, "la-angle-double-right");
            builder.CloseElement();

            builder.AddMarkupContent(285, "\r\n\r\n                                ");
            builder.OpenElement(286, "div");
            builder.AddAttribute(287, "class", "pagination-details");
            builder.AddAttribute(288, CssScope);
            builder.OpenElement(289, "select");
            builder.AddAttribute(290, "class", "page-size-selector");
            builder.AddAttribute(291, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnPageSizeChanged));
            builder.AddAttribute(292, CssScope);
            AddPageSizeOption(builder, 293, 10);
            builder.AddMarkupContent(298, "\r\n                                        ");
            AddPageSizeOption(builder, 299, 20);
            builder.AddMarkupContent(304, "\r\n                                        ");
            AddPageSizeOption(builder, 305, 50);
            builder.CloseElement();
            builder.AddMarkupContent(310, "\r\n\r\n                                    ");
            builder.OpenElement(311, "span");
            builder.AddAttribute(312, "class", "pagination-text");
            builder.AddAttribute(313, CssScope);
            // Shows the one-based range of rows on this page. Example: page 3 of 25 rows at size
            // 10 shows 21-25 / 25, the upper end clamped by Math.Min.
            builder.AddContent(314, (currentPage - 1) * pageSize + 1);
            builder.AddContent(315, "-");
            builder.AddContent(316, Math.Min(currentPage * pageSize, totalRowCount));
            builder.AddContent(317, " ");
            builder.AddMarkupContent(318, "<span class=\"seperator\" b-sz9x7fdyf3>/</span> ");
            builder.AddContent(319, totalRowCount);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// The target is a function, not a number, so it is evaluated at click time against the
        /// current page. Buttons use sequence..sequence+5.
        /// </summary>
        private void AddPageButton(RenderTreeBuilder builder, int sequence, bool disabled, Func<int> targetPage, string icon)
        {
            builder.OpenElement(sequence, "button");
            builder.AddAttribute(sequence + 1, "class", "pagination-btn");
            // A false boolean attribute is omitted from the rendered element, so only the edge
            // buttons become disabled.
            builder.AddAttribute(sequence + 2, "disabled", disabled);
            builder.AddAttribute(sequence + 3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(targetPage())));
            builder.AddAttribute(sequence + 4, CssScope);
            builder.AddMarkupContent(sequence + 5, $"<i class=\"las {icon}\" b-sz9x7fdyf3></i>");
            builder.CloseElement();
        }

        /// <summary>
        /// Marks the option equal to pageSize as selected, so the select reflects the current size
        /// after each re-render. Only 10, 20 and 50 are offered.
        /// </summary>
        private void AddPageSizeOption(RenderTreeBuilder builder, int sequence, int size)
        {
            builder.OpenElement(sequence, "option");
            builder.AddAttribute(sequence + 1, "value", size.ToString());
            builder.AddAttribute(sequence + 2, "selected", pageSize == size);
            builder.AddAttribute(sequence + 3, CssScope);
            builder.AddMarkupContent(sequence + 4, $"{size} kayıt");
            builder.CloseElement();
        }

        /// <summary>
        /// The chart is limited to the ten rows with the highest GenelTutar, in descending order,
        /// whatever the current page. Fewer rows are shown as they are.
        /// </summary>
        private void BuildChart(RenderTreeBuilder builder)
        {
            builder.OpenElement(320, "div");
            builder.AddAttribute(321, "class", "chart-container");
            builder.AddAttribute(322, "id", "chartContainer-" + uniqueId);
            builder.AddAttribute(323, CssScope);
            builder.OpenElement(324, "div");
            builder.AddAttribute(325, "class", "chart-wrapper");
            builder.AddAttribute(326, CssScope);

            if (DataSource != null && DataSource.Any())
            {
                builder.OpenComponent<DxChart<UrunBazliAlimRaporuModel>>(327);
                builder.AddComponentParameter(328, "Data", DataSource.OrderByDescending(a => a.GenelTutar).Take(10));
                builder.AddComponentParameter(329, "Width", "100%");
                builder.AddComponentParameter(330, "Height", "500px");
                builder.AddComponentParameter(331, "ChildContent", (RenderFragment)BuildChartContent);
                builder.CloseComponent();
            }

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Adds a horizontal legend outside the plot, tooltips, and six bar series: three amount
        /// fields and three quantity fields, all plotted against the same value axis.
        /// </summary>
        private void BuildChartContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxChartLegend>(332);
            builder.AddComponentParameter(333, "Visible", true);
            builder.AddComponentParameter(334, "Position", DevExpress.Blazor.RelativePosition.Outside);
            builder.AddComponentParameter(335, "HorizontalAlignment", DevExpress.Blazor.HorizontalAlignment.Center);
            builder.AddComponentParameter(336, "Orientation", DevExpress.Blazor.Orientation.Horizontal);
            builder.CloseComponent();
            builder.AddMarkupContent(337, "\r\n                                    ");
            builder.OpenComponent<DxChartTooltip>(338);
            builder.AddComponentParameter(339, "Enabled", true);
            builder.CloseComponent();
            builder.AddMarkupContent(340, "\r\n\r\n                                    ");
            AddBarSeries(builder, 341, "kdvharicnettutar", item => item.KDVHaricNetTutar);
            builder.AddMarkupContent(345, "\r\n\r\n                                    ");
            AddBarSeries(builder, 346, "kdvtutari", item => item.KDVTutari);
            builder.AddMarkupContent(350, "\r\n\r\n                                    ");
            AddBarSeries(builder, 351, "geneltutar", item => item.GenelTutar);
            builder.AddMarkupContent(355, "\r\n\r\n                                    ");
            AddBarSeries(builder, 356, "miktar", item => item.Miktar);
            builder.AddMarkupContent(360, "\r\n\r\n                                    ");
            AddBarSeries(builder, 361, "iademiktar", item => item.IadeMiktar);
            builder.AddMarkupContent(365, "\r\n\r\n                                    ");
            AddBarSeries(builder, 366, "netmiktar", item => item.NetMiktar);
        }

        /// <summary>
        /// Each series is keyed by the row's Stok text on the argument axis. The value is passed as
        /// an expression, the form DevExpress chart series take for field selectors. Uses
        /// sequence..sequence+3.
        /// </summary>
        private void AddBarSeries(RenderTreeBuilder builder, int sequence, string nameKey, Expression<Func<UrunBazliAlimRaporuModel, double>> valueField)
        {
            builder.OpenComponent<DxChartBarSeries<UrunBazliAlimRaporuModel, string, double>>(sequence);
            builder.AddComponentParameter(sequence + 1, "Name", (string)Localizer[nameKey]);
            builder.AddComponentParameter(sequence + 2, "ArgumentField", (Expression<Func<UrunBazliAlimRaporuModel, string>>)(item => item.Stok));
            builder.AddComponentParameter(sequence + 3, "ValueField", valueField);
            builder.CloseComponent();
        }
    }
}
