/*
 * Shows a stock inventory report for small screens as tappable cards with client-side paging,
 * hosted inside a FilterComponent that supplies the filter drawer. The owner passes in the full
 * row list, the shared request object and the dropdown lists. Applying filters or changing the
 * group writes the choices into that request and raises OnDataLoad, so the owner can reload and
 * pass new rows back. The owner can also call SetLoading and RefreshData to switch the spinner and
 * reset the view. currentPage, pageSize and expandedItems are shared by the render helpers and the
 * event handlers, and every change to them ends with a re-render.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Rapor.Bi.BiModel;
using QUAVINEXModels.Models.Rapor.Bi.BiRequest;
using QUAVINEXModels.Services;
using DevExpress.Blazor;
using DevExpress.Internal;
using Client.Components;
using Client.Components.FilterComponent;
using Client.Components.InputGroups;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Serilog;
using System.Collections.Concurrent;
using System.Globalization;
using System.Security.Cryptography.X509Certificates;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ExportOptions = QUAVINEXModels.Services.ExportOptions;

namespace Client.Pages.BI.StokYonetimi.StokYonetimiMobil
{
    /// <summary>
    /// Builds its markup by hand in BuildRenderTree rather than from a template. Every element and
    /// inline markup string carries ScopeId so the scoped stylesheet still matches.
    /// </summary>
    public class StokEnvanterRaporuMobil : ComponentBase
    {

        #region Parameters
        //---Genel Parametreler---

        [Parameter] public EventCallback OnDataLoad { get; set; }

        /// <summary>
        /// Holds every row of the report, not just one page; PagedDataList slices it for display. A
        /// null list is tolerated and treated as empty.
        /// </summary>
        [Parameter] public List<StokEnvanterRaporuModel> DataSource { get; set; } = new();
        /// <summary>
        /// The same instance is mutated in place by the date input, ApplyFiltersAndLoadData and
        /// OnGrupSelectionChanged. An owner that keeps a reference to it sees the new values when
        /// OnDataLoad fires.
        /// </summary>
        [Parameter] public StokEnvanterRaporuRequestModel request { get; set; } = new();

        //--ComboboxDropdowns--
        [Parameter] public List<KeyValuePair<int, string>> StokDropdownData { get; set; } = new(); //Gelen Stok Combo Listesi Datası
        [Parameter] public IEnumerable<KeyValuePair<int, string>> SelectedStokList { get; set; } = new List<KeyValuePair<int, string>>();//Gelen Stok Combo Listesi Seçili Datalar
        [Parameter] public List<KeyValuePair<int, string>> GrupDropdownData { get; set; } = new(); //Gelen Grup Combo Listesi Datası
        [Parameter] public IEnumerable<KeyValuePair<int, string>> SelectedGrupList { get; set; } = new List<KeyValuePair<int, string>>();//Gelen Grup Combo Listesi Seçili Datalar

        /// <summary>
        /// Keys here are strings, unlike the stock and group lists, so the "all" default for this
        /// filter uses the string "-1".
        /// </summary>
        [Parameter] public List<KeyValuePair<string, string>> UrunGrupDropdownData { get; set; } = new(); //Gelen Ürün Grup Combo Listesi Datası
        [Parameter] public IEnumerable<KeyValuePair<string, string>> SelectedUrunGrupList { get; set; } = new List<KeyValuePair<string, string>>();//Gelen Ürün Grup Combo Listesi Seçili Datalar

        #endregion

        #region Component Variables

        /// <summary>
        /// Passed to FilterComponent as GridId, together with pageId below.
        /// </summary>
        public string gridId { get; set; } = "stok-envanter-mobil";
        public string pageId { get; set; } = "rapor_stokenvanter_mobil";
        private bool LoadingPanelVisible { get; set; }
        /// <summary>
        /// Tracks expanded cards by model instance, using the model's own equality. It is cleared
        /// on every page change, page-size change and RefreshData, so expansion never carries over
        /// to another page.
        /// </summary>
        private HashSet<StokEnvanterRaporuModel> expandedItems = new HashSet<StokEnvanterRaporuModel>();
        /// <summary>
        /// Appended to the list and footer element ids so that two instances on one page do not
        /// produce duplicate DOM ids.
        /// </summary>
        private string uniqueId = Guid.NewGuid().ToString("N");

        // CSS isolation scope attribute
        private const string ScopeId = "b-woexe0l1bv";

        // Pagination Variables
        private int currentPage = 1;
        /// <summary>
        /// Starts at 10, which matches the first of the 10/20/50 options offered by the page-size
        /// selector.
        /// </summary>
        private int pageSize = 10;

        // Pagination Computed Properties
        private int totalRowCount => DataSource?.Count ?? 0;

        /// <summary>
        /// Rounds up so a partial last page counts. For example, 23 rows with pageSize 10 gives
        /// ceil(2.3) = 3.
        /// </summary>
        private int totalPages
        {
            get
            {
                // An empty list reports one page rather than zero, so the "1 / 1" display and the
                // bounds in ChangePage stay valid.
                if (totalRowCount <= 0) return 1;
                return (int)Math.Ceiling(totalRowCount / (double)pageSize);
            }
        }

        // Pagination için paginated data
        private List<StokEnvanterRaporuModel> PagedDataList
        {
            // Recomputed and copied into a new list on every read. For page 3 of 23 rows at size
            // 10 it skips 20 rows and takes the remaining 3.
            get
            {
                if (DataSource == null || !DataSource.Any())
                    return new List<StokEnvanterRaporuModel>();

                // If DataSource shrinks while currentPage stays high, Skip passes the end and this
                // returns an empty list.
                return DataSource.Skip((currentPage - 1) * pageSize).Take(pageSize).ToList();
            }
        }

        /// <summary>
        /// Filled by the reference capture in BuildRenderTree, so it is null until the first render
        /// completes. Every use below checks for null.
        /// </summary>
        public FilterComponent? filterComponent { get; set; }

        #endregion

        #region Injectables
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

        [Inject] Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; } = default!;


        #endregion

        #region Render

        /// <summary>
        /// The root is a single FilterComponent that receives the filter inputs and the report body
        /// as render fragments. Sequence numbers are fixed literals across all helpers so Blazor's
        /// diff can match frames between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<FilterComponent>(0);
            builder.AddComponentParameter(1, "GridId", gridId);
            builder.AddComponentParameter(2, "PageId", pageId);
            // The drawer's apply action lands in ApplyFiltersAndLoadData, which translates the
            // active filters into request.
            builder.AddComponentParameter(3, "OnFilterApply", EventCallback.Factory.Create(this, ApplyFiltersAndLoadData));
            builder.AddComponentParameter(4, "FiltersFragment", (RenderFragment)BuildFilters);
            builder.AddComponentParameter(43, "TargetContent", (RenderFragment)BuildTargetContent);
            // Uses a sequence number above every other literal in the component so it cannot
            // collide with the fragments' frames.
            builder.AddComponentReferenceCapture(460, value => filterComponent = (FilterComponent)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders four filters. The Name values "stok", "grup" and "urungrup" are the FilterName
        /// keys that ApplyFiltersAndLoadData looks up.
        /// </summary>
        private void BuildFilters(RenderTreeBuilder builder)
        {
            // Tarih
            builder.OpenComponent<CustomFilterComponent<int>>(5);
            builder.AddComponentParameter(6, "Caption", "Tarih");
            builder.AddComponentParameter(7, "UseHeaderText", true);
            // The collapsed header shows the current BitisTarihi in day.month.year form. It is
            // read at render time, so it follows the value written by the input below.
            builder.AddComponentParameter(8, "HeaderText", request.BitisTarihi.ToString("dd.MM.yyyy"));
            builder.AddComponentParameter(9, "ChildContent", (RenderFragment)(dateBuilder =>
            {
                dateBuilder.OpenComponent<QUAVINEXInput<DateTime>>(10);
                dateBuilder.AddComponentParameter(11, "Type", Client.Components.Models.InputGroupType.Date);
                dateBuilder.AddComponentParameter(12, "DivCssClass", "align-items-center d-flex p-2 col-6");
                dateBuilder.AddComponentParameter(13, "Label", (string)Localizer["tarih"]);
                dateBuilder.AddComponentParameter(14, "Value", request.BitisTarihi);
                dateBuilder.AddComponentParameter(15, "CssClass", "form-control p-2 d-flex");
                // Writes straight into request.BitisTarihi as the user picks a date. No load
                // happens until a filter apply or a group change raises OnDataLoad.
                dateBuilder.AddComponentParameter(16, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => request.BitisTarihi = value));
                dateBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            // Stok
            builder.OpenComponent<CustomFilterComponent<KeyValuePair<int, string>>>(18);
            builder.AddComponentParameter(19, "Items", StokDropdownData);
            builder.AddComponentParameter(20, "Caption", Localizer["stok"].Value);
            builder.AddComponentParameter(21, "Name", "stok");
            builder.AddComponentParameter(22, "TextFieldName", "Value");
            builder.AddComponentParameter(23, "ValueFieldName", "Key");
            // The -1 "all" entry matches the sentinel that ApplyFiltersAndLoadData stores when no
            // valid stock id is chosen.
            builder.AddComponentParameter(24, "DefaultValue", new KeyValuePair<int, string>(-1, Localizer["tumu"].Value));
            builder.CloseComponent();

            // Grup
            builder.OpenComponent<CustomFilterComponent<KeyValuePair<int, string>>>(26);
            builder.AddComponentParameter(27, "Items", GrupDropdownData);
            builder.AddComponentParameter(28, "Caption", Localizer["grup"].Value);
            builder.AddComponentParameter(29, "Name", "grup");
            builder.AddComponentParameter(30, "TextFieldName", "Value");
            builder.AddComponentParameter(31, "ValueFieldName", "Key");
            // Group is single-select, and a change reloads at once through OnGrupSelectionChanged
            // instead of waiting for apply.
            builder.AddComponentParameter(32, "MultipleSelect", false);
            builder.AddComponentParameter(33, "DefaultValue", new KeyValuePair<int, string>(-1, Localizer["tumu"].Value));
            builder.AddComponentParameter(34, "OnSelectionChanged", EventCallback.Factory.Create<IEnumerable<KeyValuePair<int, string>>>(this, OnGrupSelectionChanged));
            builder.CloseComponent();

            // Ürün Grup
            builder.OpenComponent<CustomFilterComponent<KeyValuePair<string, string>>>(36);
            builder.AddComponentParameter(37, "Items", UrunGrupDropdownData);
            builder.AddComponentParameter(38, "Caption", Localizer["urungrup"].Value);
            builder.AddComponentParameter(39, "Name", "urungrup");
            builder.AddComponentParameter(40, "TextFieldName", "Value");
            builder.AddComponentParameter(41, "ValueFieldName", "Key");
            // A string "-1" default, which ApplyFiltersAndLoadData turns into a null UrunGrup.
            builder.AddComponentParameter(42, "DefaultValue", new KeyValuePair<string, string>("-1", Localizer["tumu"].Value));
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders a sticky header with the filter toggle, then exactly one of three bodies: the
        /// loading overlay, the card list with its pager, or the empty state.
        /// </summary>
        private void BuildTargetContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(44, "div");
            builder.AddAttribute(45, "class", "mobile-sales-report-container");
            builder.AddAttribute(46, ScopeId);

            // Header
            builder.OpenElement(47, "div");
            builder.AddAttribute(48, "class", "report-header-sticky");
            builder.AddAttribute(49, ScopeId);
            builder.OpenElement(50, "div");
            builder.AddAttribute(51, "class", "controls-card");
            builder.AddAttribute(52, ScopeId);
            builder.OpenElement(53, "button");
            // DrawerOpen is read from the captured child at render time, so the button shows as
            // inactive on the first render, before the reference exists.
            builder.AddAttribute(54, "class", "filter-expand-btn " + (filterComponent?.DrawerOpen ?? false ? "active" : ""));
            // Flips the child's DrawerOpen directly. Because the callback is created with this
            // component as receiver, this component re-renders afterwards and the active and
            // rotated classes follow the new state.
            builder.AddAttribute(55, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                if (filterComponent != null)
                    filterComponent.DrawerOpen = !filterComponent.DrawerOpen;
            }));
            builder.AddAttribute(56, ScopeId);
            builder.AddMarkupContent(57, $"<i class=\"las la-filter\" {ScopeId}></i>");
            builder.AddMarkupContent(58, $"<span {ScopeId}>Filtreler</span>");
            // Each call asks FilterComponent for its active filters again; the badge appears only
            // when at least one filter is active.
            if (GetActiveFilterCount() > 0)
            {
                builder.OpenElement(59, "span");
                builder.AddAttribute(60, "class", "filter-badge");
                builder.AddAttribute(61, ScopeId);
                builder.AddContent(62, GetActiveFilterCount());
                builder.CloseElement();
            }
            builder.OpenElement(63, "i");
            builder.AddAttribute(64, "class", "las la-angle-down chevron " + (filterComponent?.DrawerOpen ?? false ? "rotated" : ""));
            builder.AddAttribute(65, ScopeId);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Checked first, so the spinner hides the list even when rows are already present.
            if (LoadingPanelVisible)
            {
                builder.OpenElement(66, "div");
                builder.AddAttribute(67, "class", "loading-overlay");
                builder.AddAttribute(68, ScopeId);
                builder.AddMarkupContent(69,
                    $"<div class=\"loading-spinner\" {ScopeId}>" +
                    $"<div class=\"spinner-ring\" {ScopeId}></div>" +
                    $"<div class=\"spinner-ring\" {ScopeId}></div>" +
                    $"<div class=\"spinner-ring\" {ScopeId}></div></div>");
                builder.OpenElement(70, "p");
                builder.AddAttribute(71, "class", "loading-text");
                builder.AddAttribute(72, ScopeId);
                builder.AddContent(73, (string)Localizer["yukleniyor"] + "...");
                builder.CloseElement();
                builder.CloseElement();
            }
            else if (DataSource != null && DataSource.Any())
            {
                builder.OpenElement(74, "div");
                builder.AddAttribute(75, "class", "sales-list-container");
                builder.AddAttribute(76, "id", "salesContainer-" + uniqueId);
                builder.AddAttribute(77, ScopeId);

                // Only the current page's rows become cards.
                foreach (var item in PagedDataList)
                {
                    RenderCard(builder, item);
                }

                // With a single page the whole footer is omitted, including the page-size
                // selector. For example, 15 rows at size 20 shows no footer at all.
                if (totalPages > 1)
                {
                    RenderPagination(builder);
                }

                builder.CloseElement();
            }
            else
            {
                // Uses its own sequence range (449 to 459) so it never shares frame numbers with
                // the list branch.
                builder.OpenElement(449, "div");
                builder.AddAttribute(450, "class", "empty-state");
                builder.AddAttribute(451, ScopeId);
                builder.AddMarkupContent(452, $"<i class=\"las la-inbox\" {ScopeId}></i>");
                builder.OpenElement(453, "h3");
                builder.AddAttribute(454, ScopeId);
                builder.AddContent(455, (string)Localizer["veribulunamadi"]);
                builder.CloseElement();
                builder.OpenElement(457, "p");
                builder.AddAttribute(458, ScopeId);
                builder.AddContent(459, (string)Localizer["secilenkriterlereuygunkayitbulunamadi"]);
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// The whole card toggles expansion on click, and the detail block is rendered only while
        /// the item is in expandedItems.
        /// </summary>
        private void RenderCard(RenderTreeBuilder builder, StokEnvanterRaporuModel item)
        {
            builder.OpenElement(78, "div");
            builder.AddAttribute(79, "class", "sales-card " + (IsExpanded(item) ? "expanded" : ""));
            // The lambda captures this card's item, so each card toggles only itself.
            builder.AddAttribute(80, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleExpand(item)));
            builder.AddAttribute(81, ScopeId);

            // Card header
            builder.OpenElement(82, "div");
            builder.AddAttribute(83, "class", "card-header-section");
            builder.AddAttribute(84, ScopeId);
            builder.OpenElement(85, "div");
            builder.AddAttribute(86, "class", "card-header-main");
            builder.AddAttribute(87, ScopeId);

            builder.OpenElement(88, "div");
            builder.AddAttribute(89, "class", "card-title-row");
            builder.AddAttribute(90, ScopeId);
            builder.OpenElement(91, "h3");
            builder.AddAttribute(92, "class", "card-title");
            builder.AddAttribute(93, ScopeId);
            // The title and the quick stats are always visible; everything below is added only
            // when the card is expanded.
            builder.AddContent(94, item.StokAdi);
            builder.CloseElement();
            builder.AddMarkupContent(95, $"<i class=\"las la-chevron-down expand-icon\" {ScopeId}></i>");
            builder.CloseElement();

            builder.OpenElement(97, "div");
            builder.AddAttribute(98, "class", "card-quick-stats");
            builder.AddAttribute(99, ScopeId);

            builder.OpenElement(100, "div");
            builder.AddAttribute(101, "class", "quick-stat primary");
            builder.AddAttribute(102, ScopeId);
            builder.OpenElement(103, "span");
            builder.AddAttribute(104, "class", "stat-label");
            builder.AddAttribute(105, ScopeId);
            builder.AddContent(106, (string)Localizer["kod"]);
            builder.CloseElement();
            builder.OpenElement(108, "span");
            builder.AddAttribute(109, "class", "stat-value");
            builder.AddAttribute(110, ScopeId);
            builder.AddContent(111, item.Kod);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(113, "div");
            builder.AddAttribute(114, "class", "quick-stat secondary");
            builder.AddAttribute(115, ScopeId);
            builder.OpenElement(116, "span");
            builder.AddAttribute(117, "class", "stat-label");
            builder.AddAttribute(118, ScopeId);
            builder.AddContent(119, (string)Localizer["birim"]);
            builder.CloseElement();
            builder.OpenElement(121, "span");
            builder.AddAttribute(122, "class", "stat-value");
            builder.AddAttribute(123, ScopeId);
            builder.AddContent(124, item.Birim);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Card details
            if (IsExpanded(item))
            {
                builder.OpenElement(125, "div");
                builder.AddAttribute(126, "class", "card-content");
                // Stops clicks inside the details from bubbling to the card's onclick, so tapping
                // a detail does not collapse the card.
                builder.AddEventStopPropagationAttribute(127, "onclick", true);
                builder.AddAttribute(128, ScopeId);
                builder.OpenElement(129, "div");
                builder.AddAttribute(130, "class", "detail-grid");
                builder.AddAttribute(131, ScopeId);

                // Base sequences are spaced at least 16 apart because RenderDetailItem uses
                // offsets up to +15. For example, 132 uses 132 to 147, which ends before 149.
                RenderDetailItem(builder, 132, "detail-item", "las la-tag", Localizer["stokaadi"], item.StokAadi, "detail-value");
                RenderDetailItem(builder, 149, "detail-item", "las la-barcode", Localizer["barkod"], item.Barkod, "detail-value");
                // Prices are passed as raw objects, so AddContent prints them with their default
                // ToString and no number format.
                RenderDetailItem(builder, 166, "detail-item", "las la-shopping-cart", Localizer["alisfiyat"], item.AlisFiyat, "detail-value");
                RenderDetailItem(builder, 183, "detail-item", "las la-money-bill", Localizer["satisfiyat"], item.SatisFiyat, "detail-value success");
                RenderDetailItem(builder, 200, "detail-item", "las la-percentage", Localizer["alkdvor"], item.AlKdvOr, "detail-value");

                // Each group level appears only when it has text, so a row with only Grup and
                // Grup1 shows two group lines.
                if (!string.IsNullOrEmpty(item.Grup))
                    RenderDetailItem(builder, 216, "detail-item", "las la-layer-group", Localizer["grup"], item.Grup, "detail-value");
                if (!string.IsNullOrEmpty(item.Grup1))
                    RenderDetailItem(builder, 232, "detail-item", "las la-layer-group", Localizer["grup1"], item.Grup1, "detail-value");
                if (!string.IsNullOrEmpty(item.Grup2))
                    RenderDetailItem(builder, 248, "detail-item", "las la-layer-group", Localizer["grup2"], item.Grup2, "detail-value");
                if (!string.IsNullOrEmpty(item.Grup3))
                    RenderDetailItem(builder, 264, "detail-item", "las la-layer-group", Localizer["grup3"], item.Grup3, "detail-value");
                if (!string.IsNullOrEmpty(item.Grup4))
                    RenderDetailItem(builder, 280, "detail-item", "las la-layer-group", Localizer["grup4"], item.Grup4, "detail-value");
                if (!string.IsNullOrEmpty(item.Grup5))
                    RenderDetailItem(builder, 296, "detail-item", "las la-layer-group", Localizer["grup5"], item.Grup5, "detail-value");

                // The multiplier is formatted with four decimals in the current culture. A
                // multiplier of 12 prints as 12 followed by four zero decimals; a null multiplier
                // leaves the parentheses empty.
                if (!string.IsNullOrEmpty(item.Birim1))
                    RenderDetailItem(builder, 312, "detail-item", "las la-ruler", Localizer["birim1"], $"{item.Birim1} ({item.Birim1Carpan?.ToString("N4")})", "detail-value");
                if (!string.IsNullOrEmpty(item.Birim2))
                    RenderDetailItem(builder, 331, "detail-item", "las la-ruler", Localizer["birim2"], $"{item.Birim2} ({item.Birim2Carpan?.ToString("N4")})", "detail-value");

                if (item.AmbarKalanlar != null)
                {
                    // Only warehouses with a nonzero remaining quantity are listed, so negative
                    // balances still show. Each key is used as the label and each value is
                    // formatted with two decimals.
                    foreach (var ambar in item.AmbarKalanlar.Where(a => a.Value != 0d))
                    {
                        // Every warehouse row reuses base 350, as any loop body reuses its
                        // sequence numbers. That range ends at 365, just below the pager's 366.
                        RenderDetailItem(builder, 350, "detail-item highlight", "las la-warehouse", ambar.Key, ambar.Value.ToString("N2"), "detail-value primary");
                    }
                }

                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Emits an icon plus a label/value pair using sequence through sequence+15 (+11 is
        /// skipped). Callers must space their bases at least 16 apart.
        /// </summary>
        private void RenderDetailItem(RenderTreeBuilder builder, int sequence, string itemCss, string iconCss, string? label, object? value, string valueCss)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "class", itemCss);
            builder.AddAttribute(sequence + 2, ScopeId);
            builder.AddMarkupContent(sequence + 3, $"<i class=\"{iconCss}\" {ScopeId}></i>");
            builder.OpenElement(sequence + 4, "div");
            builder.AddAttribute(sequence + 5, "class", "detail-info");
            builder.AddAttribute(sequence + 6, ScopeId);
            builder.OpenElement(sequence + 7, "span");
            builder.AddAttribute(sequence + 8, "class", "detail-label");
            builder.AddAttribute(sequence + 9, ScopeId);
            builder.AddContent(sequence + 10, label);
            builder.CloseElement();
            builder.OpenElement(sequence + 12, "span");
            builder.AddAttribute(sequence + 13, "class", valueCss);
            builder.AddAttribute(sequence + 14, ScopeId);
            builder.AddContent(sequence + 15, value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Lays out first/previous buttons, the "current / total" indicator, next/last buttons,
        /// then the page-size selector and the row-range text.
        /// </summary>
        private void RenderPagination(RenderTreeBuilder builder)
        {
            builder.OpenElement(366, "div");
            builder.AddAttribute(367, "class", "pagination-footer");
            builder.AddAttribute(368, "id", "paginationFooter-" + uniqueId);
            builder.AddAttribute(369, ScopeId);

            builder.OpenElement(370, "div");
            builder.AddAttribute(371, "class", "pagination-controls");
            builder.AddAttribute(372, ScopeId);

            // First and previous are disabled on page 1. ChangePage also rejects targets below 1
            // if a click still arrives.
            RenderPageButton(builder, 373, currentPage <= 1, 1, "las la-angle-double-left");
            RenderPageButton(builder, 380, currentPage <= 1, currentPage - 1, "las la-angle-left");

            builder.OpenElement(387, "div");
            builder.AddAttribute(388, "class", "pagination-info");
            builder.AddAttribute(389, ScopeId);
            builder.OpenElement(390, "span");
            builder.AddAttribute(391, "class", "current-page");
            builder.AddAttribute(392, ScopeId);
            builder.AddContent(393, currentPage);
            builder.CloseElement();
            builder.AddMarkupContent(395, $"<span class=\"separator\" {ScopeId}>/</span>");
            builder.OpenElement(396, "span");
            builder.AddAttribute(397, "class", "total-pages");
            builder.AddAttribute(398, ScopeId);
            builder.AddContent(399, totalPages);
            builder.CloseElement();
            builder.CloseElement();

            // Next and last are disabled on the final page. The targets are computed at render
            // time from currentPage and totalPages.
            RenderPageButton(builder, 401, currentPage >= totalPages, currentPage + 1, "las la-angle-right");
            RenderPageButton(builder, 408, currentPage >= totalPages, totalPages, "las la-angle-double-right");

            builder.CloseElement();

            builder.OpenElement(415, "div");
            builder.AddAttribute(416, "class", "pagination-details");
            builder.AddAttribute(417, ScopeId);

            builder.OpenElement(418, "select");
            builder.AddAttribute(419, "class", "page-size-selector");
            // Page-size changes go to OnPageSizeChanged, which parses the selected option's value.
            builder.AddAttribute(420, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnPageSizeChanged));
            builder.AddAttribute(421, ScopeId);
            RenderPageSizeOption(builder, 422, 10);
            RenderPageSizeOption(builder, 428, 20);
            RenderPageSizeOption(builder, 434, 50);
            builder.CloseElement();

            builder.OpenElement(440, "span");
            builder.AddAttribute(441, "class", "pagination-text");
            builder.AddAttribute(442, ScopeId);
            // Shows the 1-based range of visible rows. Page 2 at size 10 of 23 rows gives "11-20 /
            // 23"; on page 3, Math.Min caps the end so it reads "21-23 / 23".
            builder.AddContent(443, (currentPage - 1) * pageSize + 1);
            builder.AddContent(444, "-");
            builder.AddContent(445, Math.Min(currentPage * pageSize, totalRowCount));
            builder.AddContent(446, " ");
            builder.AddMarkupContent(447, $"<span class=\"seperator\" {ScopeId}>/</span> ");
            builder.AddContent(448, totalRowCount);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Uses sequence through sequence+5, so callers space their bases 7 apart (373, 380, 401,
        /// 408).
        /// </summary>
        private void RenderPageButton(RenderTreeBuilder builder, int sequence, bool disabled, int targetPage, string iconCss)
        {
            builder.OpenElement(sequence, "button");
            builder.AddAttribute(sequence + 1, "class", "pagination-btn");
            // Blazor omits a boolean attribute set to false, so only the blocked buttons carry
            // disabled.
            builder.AddAttribute(sequence + 2, "disabled", disabled);
            builder.AddAttribute(sequence + 3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(targetPage)));
            builder.AddAttribute(sequence + 4, ScopeId);
            builder.AddMarkupContent(sequence + 5, $"<i class=\"{iconCss}\" {ScopeId}></i>");
            builder.CloseElement();
        }

        /// <summary>
        /// Uses sequence through sequence+4; callers step by 6.
        /// </summary>
        private void RenderPageSizeOption(RenderTreeBuilder builder, int sequence, int size)
        {
            builder.OpenElement(sequence, "option");
            // Written with the invariant culture so OnPageSizeChanged can parse the value back
            // with int.TryParse.
            builder.AddAttribute(sequence + 1, "value", size.ToString(CultureInfo.InvariantCulture));
            // Marks the option that matches the current pageSize so the select reflects state
            // after each re-render.
            builder.AddAttribute(sequence + 2, "selected", pageSize == size);
            builder.AddAttribute(sequence + 3, ScopeId);
            builder.AddMarkupContent(sequence + 4, $"{size} kayıt");
            builder.CloseElement();
        }

        #endregion

        /// <summary>
        /// Hides the spinner when the owner passes a non-empty list. An empty result leaves the
        /// overlay up until SetLoading(false) or RefreshData is called. currentPage is not reset
        /// here.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            if (DataSource != null && DataSource.Any())
            {
                LoadingPanelVisible = false;
            }

            await base.OnParametersSetAsync();
        }

        #region FilterPanel Apply Method
        /// <summary>
        /// Translates the drawer's active filters into request fields, then raises OnDataLoad. It
        /// returns without doing anything before the FilterComponent reference has been captured.
        /// </summary>
        private async Task ApplyFiltersAndLoadData()
        {
            if (filterComponent == null) return;

            var filters = filterComponent.GetActiveFilters();

            var tarihFilter = filters.FirstOrDefault(l => l.FilterName == "tarih");
            // The dates are replaced only when both values are present; otherwise the previous
            // request dates stay. DateTime.Parse uses the current culture and throws on text it
            // cannot read.
            if (tarihFilter != null && !string.IsNullOrEmpty(tarihFilter.FilterValue1) && !string.IsNullOrEmpty(tarihFilter.FilterValue2))
            {
                request.BaslangicTarihi = DateTime.Parse(tarihFilter.FilterValue1);
                request.BitisTarihi = DateTime.Parse(tarihFilter.FilterValue2);
            }

            var stokFilter = filters.FirstOrDefault(l => l.FilterName == "stok");
            if (stokFilter != null && !string.IsNullOrEmpty(stokFilter.FilterValue1))
            {
                // Accepts a comma-separated, optionally quoted list. For example, "'3', '7', x"
                // becomes [3, 7] because the non-numeric entry is dropped.
                var stokIds = stokFilter.FilterValue1
                    .Split(',')
                    .Select(x => x.Trim().Trim('\''))
                    .Where(x => int.TryParse(x, out _))
                    .Select(x => int.Parse(x))
                    .ToList();
                // If every entry was invalid the list falls back to [-1], the same value used when
                // no stock filter is active.
                request.StokId = stokIds.Any() ? stokIds : new List<int> { -1 };
            }
            else
            {
                request.StokId = new List<int> { -1 };
            }

            var grupFilter = filters.FirstOrDefault(l => l.FilterName == "grup");
            if (grupFilter != null && !string.IsNullOrEmpty(grupFilter.FilterValue1))
            {
                // A single value with quotes stripped, so "'12'" becomes 12; anything unparsable
                // falls back to -1.
                var cleaned = grupFilter.FilterValue1.Trim().Trim('\'');
                request.Grup = int.TryParse(cleaned, out var grupVal) ? grupVal : -1;
            }
            else
            {
                request.Grup = -1;
            }

            var urunGrupFilter = filters.FirstOrDefault(l => l.FilterName == "urungrup");
            if (urunGrupFilter != null && !string.IsNullOrEmpty(urunGrupFilter.FilterValue1))
            {
                // Strips surrounding spaces and single quotes before the -1 and number checks
                // below.
                var cleaned = urunGrupFilter.FilterValue1.Trim().Trim('\'');
                // "-1" maps to null. Non-numeric values also map to null.
                request.UrunGrup = cleaned != "-1" && int.TryParse(cleaned, out var urunGrupVal) ? urunGrupVal : null;
            }
            else
            {
                request.UrunGrup = null;
            }

            // Without a handler bound, the request is still updated but nothing reloads.
            if (OnDataLoad.HasDelegate)
                await OnDataLoad.InvokeAsync();
        }

        #endregion

        #region Select Box SelectionChange

        /// <summary>
        /// Applies a group change at once: it takes the first selected key, resets UrunGrup to
        /// null, raises OnDataLoad, then re-renders.
        /// </summary>
        private async Task OnGrupSelectionChanged(IEnumerable<KeyValuePair<int, string>> values)
        {
            var grupKey = values.FirstOrDefault().Key;
            request.Grup = grupKey;
            request.UrunGrup = null;

            if (OnDataLoad.HasDelegate)
                await OnDataLoad.InvokeAsync();

            await InvokeAsync(StateHasChanged);
        }


        #endregion

        #region Mobile-Specific Methods
        /// <summary>
        /// Lookup uses the model's equality, so a new instance of an equal row also counts as
        /// expanded.
        /// </summary>
        private bool IsExpanded(StokEnvanterRaporuModel item)
        {
            return expandedItems.Contains(item);
        }

        /// <summary>
        /// Toggles membership and re-renders so the card's expanded class and details update.
        /// </summary>
        private void ToggleExpand(StokEnvanterRaporuModel item)
        {
            if (expandedItems.Contains(item))
                expandedItems.Remove(item);
            else
                expandedItems.Add(item);

            StateHasChanged();
        }

        /// <summary>
        /// Returns the number of filters the FilterComponent reports as active, or 0 before the
        /// reference is captured.
        /// </summary>
        private int GetActiveFilterCount()
        {
            if (filterComponent == null) return 0;

            var filters = filterComponent.GetActiveFilters();
            return filters.Count;
        }

        // Pagination Methods
        private async Task ChangePage(int newPage)
        {
            // Ignores targets outside 1..totalPages and the current page. For example, with 3
            // pages a request for page 4 does nothing.
            if (newPage < 1 || newPage > totalPages || newPage == currentPage) return;

            currentPage = newPage;
            // Clears expansion so no cards from the previous page stay open.
            expandedItems.Clear();
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Non-numeric values are ignored. A valid size resets to page 1, because the old page
        /// number may exceed the new totalPages (page 3 at size 10 does not exist at size 50 for 23
        /// rows).
        /// </summary>
        private async Task OnPageSizeChanged(ChangeEventArgs e)
        {
            if (int.TryParse(e.Value?.ToString(), out var newSize))
            {
                pageSize = newSize;
                currentPage = 1;
                expandedItems.Clear();
                await InvokeAsync(StateHasChanged);
            }
        }
        #endregion
        /// <summary>
        /// Public so a holder of this component's reference can show or hide the overlay.
        /// InvokeAsync lets the call come from outside the renderer's context.
        /// </summary>
        public async Task SetLoading(bool loading)
        {
            LoadingPanelVisible = loading;
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Returns to page 1, collapses all cards and hides the spinner, then re-renders with
        /// whatever DataSource currently holds.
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
