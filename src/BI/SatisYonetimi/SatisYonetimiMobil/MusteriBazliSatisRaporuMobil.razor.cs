/*
 * Renders a mobile customer-based sales report inside a FilterComponent, showing the
 * parent-supplied DataSource either as paged, expandable cards or as a DevExpress bar chart of the
 * ten rows with the highest GenelTutar. The component never fetches data itself. Applying filters
 * writes the date range and customer ids into the request object it holds and then raises
 * OnDataLoad. New rows arrive as parameters, and loading ends in OnParametersSetAsync, SetLoading
 * or RefreshData. Paging, page size, the card/chart switch, the loading flag and the set of
 * expanded cards are local state, and every view change clears the expanded cards.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Rapor.Bi.BiRequest;
using Client.Components;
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
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;
using MusteriBazliSatisRaporuModel = QUAVINEXModels.Models.Rapor.Bi.BiModel.MusteriBazliSatisRaporuModel;

namespace Client.Pages.BI.SatisYonetimi.SatisYonetimiMobil
{
    /// <summary>
    /// Builds its whole UI in BuildRenderTree with RenderTreeBuilder calls. Every element and raw
    /// markup string carries the CssScope attribute so the isolated stylesheet's rules match.
    /// </summary>
    public class MusteriBazliSatisRaporuMobil : ComponentBase
    {
        #region Properties

        /// <summary>
        /// Rows to show. Null and an empty list are treated alike by every view: empty state, zero
        /// rows, one page. The list is read on each render, so a new list from the parent shows on
        /// the next render without any other call.
        /// </summary>
        [Parameter] public List<QUAVINEXModels.Models.Rapor.Bi.BiModel.MusteriBazliSatisRaporuModel> DataSource { get; set; } = new();
        /// <summary>
        /// ApplyFiltersAndLoadData writes BaslangicTarihi, BitisTarihi and Musteriler into this
        /// object before raising OnDataLoad. The component keeps no other copy of the chosen
        /// filters.
        /// </summary>
        [Parameter] public MusteriBazliSatisRaporuRequestModel request { get; set; } = new();
        [Parameter] public EventCallback<DateTime> OnBaslangicTarihiChanged { get; set; }
        [Parameter] public EventCallback<DateTime> OnBitisTarihiChanged { get; set; }
        /// <summary>
        /// Items for the customer filter. Key is the customer id and Value the shown text, as set
        /// by ValueFieldName and TextFieldName in RenderFilters.
        /// </summary>
        [Parameter] public List<KeyValuePair<int, string>> MusteriDropdownData { get; set; } = new();
        [Parameter] public IEnumerable<KeyValuePair<int, string>> SelectedMusteriList { get; set; } = new List<KeyValuePair<int, string>>();
        [Parameter] public EventCallback<IEnumerable<KeyValuePair<int, string>>> OnMusteriChanged { get; set; }
        [Parameter] public EventCallback OnClearFilters { get; set; }
        /// <summary>
        /// Raised after filters are applied, and when the chart view is opened with no rows. The
        /// component itself never requests data.
        /// </summary>
        [Parameter] public EventCallback OnDataLoad { get; set; }

        /// <summary>
        /// gridId and pageId go to FilterComponent as its GridId and PageId parameters.
        /// </summary>
        public string gridId { get; set; } = "musteri-bazli-satis-mobil";
        public string pageId { get; set; } = "rapor_musteribazlisatis_mobil";

        [Inject] private IJSRuntime JSRuntime { get; set; }
        /// <summary>
        /// Every caption, stat label and loading or empty-state text is looked up by resource key
        /// through this localizer.
        /// </summary>
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] protected NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private IKTTheme KTTheme { get; set; }

        // Component References
        public FilterComponent filterComponent { get; set; }

        // Component State
        private bool LoadingPanelVisible { get; set; }
        /// <summary>
        /// False shows cards, true shows the chart. Only ToggleView changes it, and it matters only
        /// when DataSource has rows.
        /// </summary>
        private bool ShowChart { get; set; }
        /// <summary>
        /// Cards currently opened. Membership uses the model type's equality. The set is cleared on
        /// every page, page-size, view or refresh change, so an open card never carries over to
        /// rows it was not opened on.
        /// </summary>
        private HashSet<QUAVINEXModels.Models.Rapor.Bi.BiModel.MusteriBazliSatisRaporuModel> expandedItems = new();
        /// <summary>
        /// A new GUID in "N" format (32 hex digits, no dashes) per instance, appended to element
        /// ids so two instances on one page never share an id.
        /// </summary>
        private string uniqueId = Guid.NewGuid().ToString("N");
        /// <summary>
        /// Null DataSource counts as 0 rows, which feeds totalPages and the pager's row range.
        /// </summary>
        private int totalRowCount => DataSource?.Count ?? 0;

        // ✅ Pagination State
        private int currentPage = 1;
        /// <summary>
        /// Page size chosen in the select. Only 10, 20 and 50 are offered, but OnPageSizeChanged
        /// accepts any integer the select sends.
        /// </summary>
        private int pageSize = 10;
        /// <summary>
        /// Example: 23 rows at page size 10 gives Ceiling(2.3) = 3 pages. With no rows the result
        /// is 1, not 0, so the pager stays hidden and ChangePage still has the valid range 1..1.
        /// </summary>
        private int totalPages => totalRowCount > 0 ? (int)Math.Ceiling((double)totalRowCount / pageSize) : 1;
        /// <summary>
        /// Slice of DataSource for currentPage. Page 3 at size 10 skips 20 and takes up to 10, so
        /// 23 rows yield rows 21 to 23. A page past the end yields an empty list rather than an
        /// error, since Skip and Take stop at the end of the source.
        /// </summary>
        private List<QUAVINEXModels.Models.Rapor.Bi.BiModel.MusteriBazliSatisRaporuModel> PagedDataList =>
            DataSource == null || !DataSource.Any() ? new List<QUAVINEXModels.Models.Rapor.Bi.BiModel.MusteriBazliSatisRaporuModel>() :
            DataSource.Skip((currentPage - 1) * pageSize).Take(pageSize).ToList();

        // Scoped CSS attribute of this component
        private const string CssScope = "b-zwd11ozs72";

        #endregion

        #region Rendering

        /// <summary>
        /// Wraps everything in FilterComponent. The filter inputs go in as FiltersFragment, the
        /// report body as TargetContent, and OnFilterApply is wired to ApplyFiltersAndLoadData. The
        /// sequence numbers are fixed constants, as Blazor's diff expects, so frames from the same
        /// source position are matched between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<FilterComponent>(0);
            builder.AddComponentParameter(1, "GridId", gridId);
            builder.AddComponentParameter(2, "PageId", pageId);
            builder.AddComponentParameter(3, "OnFilterApply", EventCallback.Factory.Create(this, new Func<Task>(ApplyFiltersAndLoadData)));
            builder.AddAttribute(4, "FiltersFragment", (RenderFragment)RenderFilters);
            builder.AddAttribute(16, "TargetContent", (RenderFragment)RenderTargetContent);
            // Runs after this component renders, filling filterComponent for later renders and for
            // ApplyFiltersAndLoadData.
            builder.AddComponentReferenceCapture(299, value => filterComponent = (FilterComponent)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Declares two filters by name. ApplyFiltersAndLoadData later finds them among
        /// FilterComponent's active filters by the same names, tarih and musteri, so renaming one
        /// here breaks that lookup.
        /// </summary>
        private void RenderFilters(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DateFilterComponent>(5);
            builder.AddComponentParameter(6, "Caption", (string)Localizer["tarih"]);
            builder.AddComponentParameter(7, "Name", "tarih");
            builder.CloseComponent();
            builder.AddMarkupContent(8, " ");

            builder.OpenComponent<CustomFilterComponent<KeyValuePair<int, string>>>(9);
            builder.AddComponentParameter(10, "Items", MusteriDropdownData);
            builder.AddComponentParameter(11, "Caption", Localizer["musteri"].Value);
            builder.AddComponentParameter(12, "Name", "musteri");
            builder.AddComponentParameter(13, "TextFieldName", "Value");
            builder.AddComponentParameter(14, "ValueFieldName", "Key");
            // The default entry has key -1, the same value ApplyFiltersAndLoadData puts in
            // request.Musteriler when no valid customer id is selected.
            builder.AddComponentParameter(15, "DefaultValue", new KeyValuePair<int, string>(-1, Localizer["tumu"].Value));
            builder.CloseComponent();
        }

        /// <summary>
        /// Picks one of three bodies below the sticky header. The loading overlay wins whenever
        /// LoadingPanelVisible is set, even if rows exist. Otherwise cards or chart are shown when
        /// DataSource has rows, and the empty state when it has none. The chart view is therefore
        /// only rendered with data.
        /// </summary>
        private void RenderTargetContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "mobile-sales-report-container");
            builder.AddAttribute(19, CssScope);

            RenderHeader(builder);

            if (LoadingPanelVisible)
            {
                builder.OpenElement(54, "div");
                builder.AddAttribute(55, "class", "loading-overlay");
                builder.AddAttribute(56, CssScope);
                // CssScope is written into each tag by hand because AddMarkupContent inserts raw
                // HTML that gets no scope attribute of its own. Without it, the isolated spinner
                // styles would not match.
                builder.AddMarkupContent(57,
                    $"<div class=\"loading-spinner\" {CssScope}><div class=\"spinner-ring\" {CssScope}></div> " +
                    $"<div class=\"spinner-ring\" {CssScope}></div> " +
                    $"<div class=\"spinner-ring\" {CssScope}></div></div> ");
                builder.OpenElement(58, "p");
                builder.AddAttribute(59, "class", "loading-text");
                builder.AddAttribute(60, CssScope);
                builder.AddContent(61, Localizer["yukleniyor"].Value + "...");
                builder.CloseElement();
                builder.CloseElement();
            }
            else if (DataSource != null && DataSource.Any())
            {
                if (!ShowChart)
                {
                    RenderCardList(builder);
                }
                else
                {
                    RenderChart(builder);
                }
            }
            else
            {
                builder.OpenElement(288, "div");
                builder.AddAttribute(289, "class", "empty-state");
                builder.AddAttribute(290, CssScope);
                builder.AddMarkupContent(291, $"<i class=\"las la-inbox\" {CssScope}></i> ");
                builder.OpenElement(292, "h3");
                builder.AddAttribute(293, CssScope);
                builder.AddContent(294, Localizer["veribulunamadi"].Value);
                builder.CloseElement();
                builder.AddMarkupContent(295, " ");
                builder.OpenElement(296, "p");
                builder.AddAttribute(297, CssScope);
                builder.AddContent(298, Localizer["secilenkriterlereuygunkayitbulunamadi"].Value);
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Sticky bar with the filter drawer button and the card/chart toggle. The button classes
        /// reflect filterComponent.DrawerOpen and ShowChart as they are at this render.
        /// </summary>
        private void RenderHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "report-header-sticky");
            builder.AddAttribute(22, CssScope);

            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "controls-card");
            builder.AddAttribute(25, CssScope);

            builder.OpenElement(26, "button");
            builder.AddAttribute(27, "class", "filter-expand-btn " + ((filterComponent?.DrawerOpen ?? false) ? "active" : ""));
            // Flips the drawer directly on the FilterComponent instance. The EventCallback created
            // with this as receiver re-renders this component afterwards, which updates the active
            // and rotated classes.
            builder.AddAttribute(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                if (filterComponent != null)
                {
                    filterComponent.DrawerOpen = !filterComponent.DrawerOpen;
                }
            }));
            builder.AddAttribute(29, CssScope);
            builder.AddMarkupContent(30, $"<i class=\"las la-filter\" {CssScope}></i> ");
            builder.AddMarkupContent(31, $"<span {CssScope}>Filtreler</span>");
            // GetActiveFilterCount is evaluated twice per render, once for the check and once for
            // the badge number. The badge is hidden at zero.
            if (GetActiveFilterCount() > 0)
            {
                builder.OpenElement(32, "span");
                builder.AddAttribute(33, "class", "filter-badge");
                builder.AddAttribute(34, CssScope);
                builder.AddContent(35, GetActiveFilterCount());
                builder.CloseElement();
            }
            builder.OpenElement(36, "i");
            builder.AddAttribute(37, "class", "las la-angle-down chevron " + ((filterComponent?.DrawerOpen ?? false) ? "rotated" : ""));
            builder.AddAttribute(38, CssScope);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(39, " ");

            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "class", "view-toggle-group");
            builder.AddAttribute(42, CssScope);

            builder.OpenElement(43, "button");
            builder.AddAttribute(44, "class", "view-toggle-btn " + (!ShowChart ? "active" : ""));
            builder.AddAttribute(45, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleView(false)));
            builder.AddAttribute(46, CssScope);
            builder.AddMarkupContent(47, $"<i class=\"las la-table\" {CssScope}></i>");
            builder.CloseElement();
            builder.AddMarkupContent(48, " ");

            builder.OpenElement(49, "button");
            builder.AddAttribute(50, "class", "view-toggle-btn " + (ShowChart ? "active" : ""));
            builder.AddAttribute(51, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleView(true)));
            builder.AddAttribute(52, CssScope);
            builder.AddMarkupContent(53, $"<i class=\"las la-chart-bar\" {CssScope}></i>");
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// One card per row of PagedDataList, each toggling its own expansion on click. The pager
        /// is appended inside the same container only when there is more than one page.
        /// </summary>
        private void RenderCardList(RenderTreeBuilder builder)
        {
            builder.OpenElement(62, "div");
            builder.AddAttribute(63, "class", "sales-list-container");
            builder.AddAttribute(64, "id", "salesContainer-" + uniqueId);
            builder.AddAttribute(65, CssScope);

            // The same sequence numbers repeat for each item, which the diff allows for frames
            // emitted in a loop. With no key set, cards are matched by position, not by row.
            foreach (var item in PagedDataList)
            {
                builder.OpenElement(66, "div");
                builder.AddAttribute(67, "class", "sales-card " + (IsExpanded(item) ? "expanded" : ""));
                builder.AddAttribute(68, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleExpand(item)));
                builder.AddAttribute(69, CssScope);

                builder.OpenElement(70, "div");
                builder.AddAttribute(71, "class", "card-header-section");
                builder.AddAttribute(72, CssScope);
                builder.OpenElement(73, "div");
                builder.AddAttribute(74, "class", "card-header-main");
                builder.AddAttribute(75, CssScope);

                builder.OpenElement(76, "div");
                builder.AddAttribute(77, "class", "card-title-row");
                builder.AddAttribute(78, CssScope);
                builder.OpenElement(79, "h3");
                builder.AddAttribute(80, "class", "card-title");
                builder.AddAttribute(81, CssScope);
                builder.AddContent(82, item.Cari);
                builder.CloseElement();
                builder.AddMarkupContent(83, $" <i class=\"las la-chevron-down expand-icon\" {CssScope}></i>");
                builder.CloseElement();
                builder.AddMarkupContent(84, " ");

                builder.OpenElement(85, "div");
                builder.AddAttribute(86, "class", "card-quick-stats");
                builder.AddAttribute(87, CssScope);

                builder.OpenElement(88, "div");
                builder.AddAttribute(89, "class", "quick-stat primary");
                builder.AddAttribute(90, CssScope);
                builder.OpenElement(91, "span");
                builder.AddAttribute(92, "class", "stat-label");
                builder.AddAttribute(93, CssScope);
                builder.AddContent(94, Localizer["geneltutar"].Value);
                builder.CloseElement();
                builder.AddMarkupContent(95, " ");
                builder.OpenElement(96, "span");
                builder.AddAttribute(97, "class", "stat-value");
                builder.AddAttribute(98, CssScope);
                // N2 formats with two decimals and the current culture's group separator, e.g.
                // 1234.5 shows as 1,234.50 under an English culture.
                builder.AddContent(99, item.GenelTutar.ToString("N2"));
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(100, " ");

                builder.OpenElement(101, "div");
                builder.AddAttribute(102, "class", "quick-stat secondary");
                builder.AddAttribute(103, CssScope);
                builder.OpenElement(104, "span");
                builder.AddAttribute(105, "class", "stat-label");
                builder.AddAttribute(106, CssScope);
                builder.AddContent(107, Localizer["netmiktar"].Value);
                builder.CloseElement();
                builder.AddMarkupContent(108, " ");
                builder.OpenElement(109, "span");
                builder.AddAttribute(110, "class", "stat-value");
                builder.AddAttribute(111, CssScope);
                builder.AddContent(112, item.NetMiktar.ToString("N2"));
                builder.CloseElement();
                builder.CloseElement();

                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                // The details repeat NetMiktar and GenelTutar from the header and add
                // KDVHaricNetTutar.
                if (IsExpanded(item))
                {
                    builder.OpenElement(113, "div");
                    builder.AddAttribute(114, "class", "card-content");
                    // Stops clicks inside the details from reaching the card's onclick, so tapping
                    // a value does not collapse the card.
                    builder.AddEventStopPropagationAttribute(115, "onclick", true);
                    builder.AddAttribute(116, CssScope);
                    builder.OpenElement(117, "div");
                    builder.AddAttribute(118, "class", "detail-grid");
                    builder.AddAttribute(119, CssScope);

                    builder.OpenElement(120, "div");
                    builder.AddAttribute(121, "class", "detail-item");
                    builder.AddAttribute(122, CssScope);
                    builder.AddMarkupContent(123, $"<i class=\"las la-check-circle\" {CssScope}></i> ");
                    builder.OpenElement(124, "div");
                    builder.AddAttribute(125, "class", "detail-info");
                    builder.AddAttribute(126, CssScope);
                    builder.OpenElement(127, "span");
                    builder.AddAttribute(128, "class", "detail-label");
                    builder.AddAttribute(129, CssScope);
                    builder.AddContent(130, Localizer["netmiktar"].Value);
                    builder.CloseElement();
                    builder.AddMarkupContent(131, " ");
                    builder.OpenElement(132, "span");
                    builder.AddAttribute(133, "class", "detail-value success");
                    builder.AddAttribute(134, CssScope);
                    builder.AddContent(135, item.NetMiktar.ToString("N2"));
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(136, " ");

                    builder.OpenElement(137, "div");
                    builder.AddAttribute(138, "class", "detail-item");
                    builder.AddAttribute(139, CssScope);
                    builder.AddMarkupContent(140, $"<i class=\"las la-receipt\" {CssScope}></i> ");
                    builder.OpenElement(141, "div");
                    builder.AddAttribute(142, "class", "detail-info");
                    builder.AddAttribute(143, CssScope);
                    builder.OpenElement(144, "span");
                    builder.AddAttribute(145, "class", "detail-label");
                    builder.AddAttribute(146, CssScope);
                    builder.AddContent(147, Localizer["kdvharicnettutar"].Value);
                    builder.CloseElement();
                    builder.AddMarkupContent(148, " ");
                    builder.OpenElement(149, "span");
                    builder.AddAttribute(150, "class", "detail-value");
                    builder.AddAttribute(151, CssScope);
                    builder.AddContent(152, item.KDVHaricNetTutar.ToString("N2"));
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(153, " ");

                    builder.OpenElement(154, "div");
                    builder.AddAttribute(155, "class", "detail-item highlight");
                    builder.AddAttribute(156, CssScope);
                    builder.AddMarkupContent(157, $"<i class=\"las la-money-bill-wave\" {CssScope}></i> ");
                    builder.OpenElement(158, "div");
                    builder.AddAttribute(159, "class", "detail-info");
                    builder.AddAttribute(160, CssScope);
                    builder.OpenElement(161, "span");
                    builder.AddAttribute(162, "class", "detail-label");
                    builder.AddAttribute(163, CssScope);
                    builder.AddContent(164, Localizer["geneltutar"].Value);
                    builder.CloseElement();
                    builder.AddMarkupContent(165, " ");
                    builder.OpenElement(166, "span");
                    builder.AddAttribute(167, "class", "detail-value primary");
                    builder.AddAttribute(168, CssScope);
                    builder.AddContent(169, item.GenelTutar.ToString("N2"));
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.CloseElement();
                    builder.CloseElement();
                }

                builder.CloseElement();
            }

            if (totalPages > 1)
            {
                RenderPagination(builder);
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Pager with first, previous, next and last buttons, the page position, a page-size select
        /// and the visible row range. The buttons are disabled at the ends, and ChangePage repeats
        /// the same bounds check.
        /// </summary>
        private void RenderPagination(RenderTreeBuilder builder)
        {
            builder.OpenElement(170, "div");
            builder.AddAttribute(171, "class", "pagination-footer");
            builder.AddAttribute(172, "id", "paginationFooter-" + uniqueId);
            builder.AddAttribute(173, CssScope);

            builder.OpenElement(174, "div");
            builder.AddAttribute(175, "class", "pagination-controls");
            builder.AddAttribute(176, CssScope);

            builder.OpenElement(177, "button");
            builder.AddAttribute(178, "class", "pagination-btn");
            builder.AddAttribute(179, "disabled", currentPage <= 1);
            builder.AddAttribute(180, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(1)));
            builder.AddAttribute(181, CssScope);
            builder.AddMarkupContent(182, $"<i class=\"las la-angle-double-left\" {CssScope}></i>");
            builder.CloseElement();
            builder.AddMarkupContent(183, " ");

            builder.OpenElement(184, "button");
            builder.AddAttribute(185, "class", "pagination-btn");
            builder.AddAttribute(186, "disabled", currentPage <= 1);
            // The lambda reads currentPage when clicked, not when rendered, and ChangePage rejects
            // a target outside 1..totalPages.
            builder.AddAttribute(187, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(currentPage - 1)));
            builder.AddAttribute(188, CssScope);
            builder.AddMarkupContent(189, $"<i class=\"las la-angle-left\" {CssScope}></i>");
            builder.CloseElement();
            builder.AddMarkupContent(190, " ");

            builder.OpenElement(191, "div");
            builder.AddAttribute(192, "class", "pagination-info");
            builder.AddAttribute(193, CssScope);
            builder.OpenElement(194, "span");
            builder.AddAttribute(195, "class", "current-page");
            builder.AddAttribute(196, CssScope);
            builder.AddContent(197, currentPage);
            builder.CloseElement();
            builder.AddMarkupContent(198, " ");
            builder.AddMarkupContent(199, $"<span class=\"separator\" {CssScope}>/</span> ");
            builder.OpenElement(200, "span");
            builder.AddAttribute(201, "class", "total-pages");
            builder.AddAttribute(202, CssScope);
            builder.AddContent(203, totalPages);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(204, " ");

            builder.OpenElement(205, "button");
            builder.AddAttribute(206, "class", "pagination-btn");
            builder.AddAttribute(207, "disabled", currentPage >= totalPages);
            builder.AddAttribute(208, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(currentPage + 1)));
            builder.AddAttribute(209, CssScope);
            builder.AddMarkupContent(210, $"<i class=\"las la-angle-right\" {CssScope}></i>");
            builder.CloseElement();
            builder.AddMarkupContent(211, " ");

            builder.OpenElement(212, "button");
            builder.AddAttribute(213, "class", "pagination-btn");
            builder.AddAttribute(214, "disabled", currentPage >= totalPages);
            builder.AddAttribute(215, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(totalPages)));
            builder.AddAttribute(216, CssScope);
            builder.AddMarkupContent(217, $"<i class=\"las la-angle-double-right\" {CssScope}></i>");
            builder.CloseElement();

            builder.CloseElement();
            builder.AddMarkupContent(218, " ");

            builder.OpenElement(219, "div");
            builder.AddAttribute(220, "class", "pagination-details");
            builder.AddAttribute(221, CssScope);

            builder.OpenElement(222, "select");
            builder.AddAttribute(223, "class", "page-size-selector");
            // The select is not two-way bound. Each option's selected attribute is set from
            // pageSize on every render, and the change event passes the option value as text to
            // OnPageSizeChanged.
            builder.AddAttribute(224, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnPageSizeChanged));
            builder.AddAttribute(225, CssScope);
            builder.OpenElement(226, "option");
            builder.AddAttribute(227, "value", "10");
            builder.AddAttribute(228, "selected", pageSize == 10);
            builder.AddAttribute(229, CssScope);
            builder.AddMarkupContent(230, "10 kayıt");
            builder.CloseElement();
            builder.AddMarkupContent(231, " ");
            builder.OpenElement(232, "option");
            builder.AddAttribute(233, "value", "20");
            builder.AddAttribute(234, "selected", pageSize == 20);
            builder.AddAttribute(235, CssScope);
            builder.AddMarkupContent(236, "20 kayıt");
            builder.CloseElement();
            builder.AddMarkupContent(237, " ");
            builder.OpenElement(238, "option");
            builder.AddAttribute(239, "value", "50");
            builder.AddAttribute(240, "selected", pageSize == 50);
            builder.AddAttribute(241, CssScope);
            builder.AddMarkupContent(242, "50 kayıt");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(243, " ");

            builder.OpenElement(244, "span");
            builder.AddAttribute(245, "class", "pagination-text");
            builder.AddAttribute(246, CssScope);
            // Row range of the current page: page 3 at size 10 with 23 rows shows 21-23 / 23.
            // Math.Min caps the upper end at totalRowCount on the last page.
            builder.AddContent(247, (currentPage - 1) * pageSize + 1);
            builder.AddContent(248, "-");
            builder.AddContent(249, Math.Min(currentPage * pageSize, totalRowCount));
            builder.AddContent(250, " ");
            builder.AddMarkupContent(251, $"<span class=\"seperator\" {CssScope}>/</span> ");
            builder.AddContent(252, totalRowCount);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Charts the ten rows with the highest GenelTutar, or fewer if there are fewer rows. Each
        /// customer gets three bar series, NetMiktar, KDVHaricNetTutar and GenelTutar, labelled by
        /// Cari on the argument axis. The chart ignores currentPage and pageSize.
        /// </summary>
        private void RenderChart(RenderTreeBuilder builder)
        {
            builder.OpenElement(253, "div");
            builder.AddAttribute(254, "class", "chart-container");
            builder.AddAttribute(255, "id", "chartContainer-" + uniqueId);
            builder.AddAttribute(256, CssScope);
            builder.OpenElement(257, "div");
            builder.AddAttribute(258, "class", "chart-wrapper");
            builder.AddAttribute(259, CssScope);

            if (DataSource != null && DataSource.Any())
            {
                // OrderByDescending is a stable sort, so rows with equal GenelTutar keep their
                // DataSource order when the cut at ten falls among them.
                var topCustomers = DataSource.OrderByDescending(a => a.GenelTutar).Take(10);

                builder.OpenComponent<DxChart<MusteriBazliSatisRaporuModel>>(260);
                builder.AddComponentParameter(261, "Data", topCustomers);
                builder.AddComponentParameter(262, "Width", "100%");
                builder.AddComponentParameter(263, "Height", "500px");
                builder.AddAttribute(264, "ChildContent", (RenderFragment)(chart =>
                {
                    chart.OpenComponent<DxChartLegend>(265);
                    chart.AddComponentParameter(266, "Visible", true);
                    chart.AddComponentParameter(267, "Position", RelativePosition.Outside);
                    chart.AddComponentParameter(268, "HorizontalAlignment", HorizontalAlignment.Center);
                    chart.AddComponentParameter(269, "Orientation", Orientation.Horizontal);
                    chart.CloseComponent();
                    chart.AddMarkupContent(270, " ");

                    chart.OpenComponent<DxChartTooltip>(271);
                    chart.AddComponentParameter(272, "Enabled", true);
                    chart.CloseComponent();
                    chart.AddMarkupContent(273, " ");

                    chart.OpenComponent<DxChartBarSeries<MusteriBazliSatisRaporuModel, string, double>>(274);
                    chart.AddComponentParameter(275, "Name", (string)Localizer["netmiktar"]);
                    // The lambda is cast to the expression type because AddComponentParameter
                    // takes an object, and a lambda cannot convert to object without a target
                    // type.
                    chart.AddComponentParameter(276, "ArgumentField", (Expression<Func<MusteriBazliSatisRaporuModel, string>>)(item => item.Cari));
                    chart.AddComponentParameter(277, "ValueField", (Expression<Func<MusteriBazliSatisRaporuModel, double>>)(item => item.NetMiktar));
                    chart.CloseComponent();
                    chart.AddMarkupContent(278, " ");

                    chart.OpenComponent<DxChartBarSeries<MusteriBazliSatisRaporuModel, string, double>>(279);
                    chart.AddComponentParameter(280, "Name", (string)Localizer["kdvharicnettutar"]);
                    chart.AddComponentParameter(281, "ArgumentField", (Expression<Func<MusteriBazliSatisRaporuModel, string>>)(item => item.Cari));
                    chart.AddComponentParameter(282, "ValueField", (Expression<Func<MusteriBazliSatisRaporuModel, double>>)(item => item.KDVHaricNetTutar));
                    chart.CloseComponent();
                    chart.AddMarkupContent(283, " ");

                    chart.OpenComponent<DxChartBarSeries<MusteriBazliSatisRaporuModel, string, double>>(284);
                    chart.AddComponentParameter(285, "Name", (string)Localizer["geneltutar"]);
                    chart.AddComponentParameter(286, "ArgumentField", (Expression<Func<MusteriBazliSatisRaporuModel, string>>)(item => item.Cari));
                    chart.AddComponentParameter(287, "ValueField", (Expression<Func<MusteriBazliSatisRaporuModel, double>>)(item => item.GenelTutar));
                    chart.CloseComponent();
                }));
                builder.CloseComponent();
            }

            builder.CloseElement();
            builder.CloseElement();
        }

        #endregion

        #region Lifecycle Methods

        /// <summary>
        /// Hides the loading overlay as soon as non-empty rows arrive. An empty result leaves
        /// LoadingPanelVisible unchanged, so after a load that finds nothing the overlay stays
        /// until SetLoading(false) or RefreshData is called. currentPage is not reset here either;
        /// RefreshData does that.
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

        #region Data Loading

        /// <summary>
        /// Runs when FilterComponent applies its filters. It only fills request and raises
        /// OnDataLoad, without setting the loading flag or resetting the page, and it returns at
        /// once if filterComponent has not been captured yet.
        /// </summary>
        private async Task ApplyFiltersAndLoadData()
        {
            if (filterComponent == null) return;

            var activeFilters = filterComponent.GetActiveFilters();

            // Tarih Filtresini Al
            var dateFilter = activeFilters.FirstOrDefault(l => l.FilterName == "tarih");
            // The dates are updated only when both ends are present; if either is empty, request
            // keeps its earlier range. DateTime.Parse uses the current culture and throws
            // FormatException on text it cannot read.
            if (dateFilter != null && !string.IsNullOrEmpty(dateFilter.FilterValue1) && !string.IsNullOrEmpty(dateFilter.FilterValue2))
            {
                request.BaslangicTarihi = DateTime.Parse(dateFilter.FilterValue1);
                request.BitisTarihi = DateTime.Parse(dateFilter.FilterValue2);
            }

            var cariFilter = activeFilters.FirstOrDefault(l => l.FilterName == "musteri");
            if (cariFilter != null && !string.IsNullOrEmpty(cariFilter.FilterValue1))
            {
                // Example: "3, '7',x" splits into "3", " '7'" and "x". Trimming spaces and then
                // quotes gives "3", "7" and "x", and only the two numbers pass, so Musteriler
                // becomes [3, 7]. Duplicate ids are kept.
                var cariList = cariFilter.FilterValue1
                    .Split(',')
                    .Select(x => x.Trim().Trim('\'')) // hem virgülle ayrılmış hem de tek tırnaklı olma ihtimaline karşı
                    .Where(x => int.TryParse(x, out _))
                    .Select(x => int.Parse(x))
                    .ToList();
                // With no parsable id, or no customer filter at all, Musteriler falls back to a
                // single -1, the key of the customer filter's default entry.
                request.Musteriler = cariList.Any() ? cariList : new List<int> { -1 };
            }
            else
            {
                request.Musteriler = new List<int> { -1 };
            }

            // Skipped when the parent bound no handler, in which case applying filters only
            // changes request.
            if (OnDataLoad.HasDelegate)
            {
                await OnDataLoad.InvokeAsync();
            }
        }

        /// <summary>
        /// Switches between cards and chart and closes all cards. Opening the chart with no rows
        /// shows the overlay and renders it before awaiting OnDataLoad, so the overlay is on screen
        /// while the handler runs. It then stays until new rows arrive or SetLoading(false) or
        /// RefreshData is called.
        /// </summary>
        private async Task ToggleView(bool showChart)
        {
            ShowChart = showChart;
            expandedItems.Clear();

            if (showChart)
            {
                // ✅ When switching to chart view, load data if not loaded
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

        #endregion

        #region Card Management

        private bool IsExpanded(QUAVINEXModels.Models.Rapor.Bi.BiModel.MusteriBazliSatisRaporuModel item) => expandedItems.Contains(item);

        /// <summary>
        /// Opens or closes one card and re-renders; a second click on the same card closes it
        /// again.
        /// </summary>
        private void ToggleExpand(QUAVINEXModels.Models.Rapor.Bi.BiModel.MusteriBazliSatisRaporuModel item)
        {
            if (expandedItems.Contains(item))
                expandedItems.Remove(item);
            else
                expandedItems.Add(item);

            StateHasChanged();
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Counts whatever FilterComponent reports as active, or 0 before the reference is
        /// captured.
        /// </summary>
        private int GetActiveFilterCount()
        {
            if (filterComponent == null) return 0;
            return filterComponent.GetActiveFilters().Count;
        }

        /// <summary>
        /// Targets outside 1..totalPages, or the page already shown, change nothing. Otherwise it
        /// moves the page and closes all cards, since their rows leave the screen.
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
        /// Non-numeric values are ignored. A new size always restarts at page 1, because the old
        /// page number may exceed the new page count: page 3 of 23 rows at size 10 would be past
        /// the end at size 50, which has one page.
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
        /// Dışarıdan loading state'i kontrol eder
        /// </summary>
        public async Task SetLoading(bool loading)
        {
            // Called by the parent through a component reference. InvokeAsync runs the re-render
            // on the renderer's dispatcher, so calls from outside its context also work.
            LoadingPanelVisible = loading;
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Dışarıdan data refresh eder
        /// </summary>
        public async Task RefreshData()
        {
            // Returns to the first page, closes all cards and hides the overlay. DataSource is not
            // touched and stays whatever the parent last passed.
            currentPage = 1;
            expandedItems.Clear();
            LoadingPanelVisible = false;
            await InvokeAsync(StateHasChanged);
        }

        #endregion
    }
}
