/*
 * Renders a mobile, card-based list of stock entry or exit documents, with paging done on the
 * server, inside a FilterComponent that supplies the filter drawer. BuildRenderTree hands the
 * FilterComponent two fragments: RenderFilters builds a date filter and a document-type filter
 * from FilterCache, and RenderContent builds the search/filter header followed by a loading
 * overlay, the card list or an empty state. LoadMobileData is the single data path. It collects
 * the drawer's active filters plus the search text, posts them to the entry or exit pager endpoint
 * with skip/take, and stores the page of rows and the total count. Search typing, clearing, filter
 * apply, page change and page-size change all reset or move currentPage and then call
 * LoadMobileData. A version counter lets only the newest call write results.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.FilterComponent;
using Client.Components.Resources;
using Client.Components.Utilities;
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
using Newtonsoft.Json.Linq;
using Starterkit._keenthemes.libs;
using System.Net.Http.Headers;
using System.Text;

namespace Client.Pages.Stok.StokGirisCikisMobil
{
    public class StokGirisMobil : ComponentBase
    {
        [Parameter] public string SearchText { get; set; } = "";
        [Parameter] public List<FiltreDegerListesi> FilterCache { get; set; } = new();
        [Inject] private IJSRuntime JSRuntime { get; set; }
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Parameter] public DevExpress.Blazor.GridDetailRowTemplateContext context { get; set; }

        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Added as an empty-valued attribute to every element and inline markup string, in the
        /// form Blazor CSS isolation uses, so hand-built nodes carry the same scope marker as the
        /// component's styles.
        /// </summary>
        private const string CssScope = "b-xqezcj9xg8";

        /// <summary>
        /// Holds only the current page returned by the server, not the whole result set.
        /// </summary>
        private List<StokGirisIslemListModel> mobileStokGirisCikisList = new();
        private string mobileSearchText = "";
        private int currentPage = 1;
        private int pageSize = 20;
        /// <summary>
        /// Server-reported total across all pages; drives totalPages and the "from-to / total"
        /// text.
        /// </summary>
        private int totalRowCount;
        /// <summary>
        /// Incremented at the start of each LoadMobileData call, so a call can tell whether a newer
        /// one has started since it began.
        /// </summary>
        private int loadVersion;

        [Parameter] public EventCallback<(string action, StokGirisIslemListModel item)> OnItemClick { get; set; }
        [Parameter] public EventCallback<StokGirisIslemListModel> OnSelect { get; set; }
        [Parameter] public bool IsFirstRow { get; set; }
        [Parameter] public int TotalRows { get; set; }
        [Parameter] public EventCallback<string> SearchTextChanged { get; set; }
        [Parameter] public int FilteredCount { get; set; }
        [Parameter] public bool FromPopup { get; set; }
        [Parameter] public string StokGirisCikis { get; set; }

        /// <summary>
        /// Suffix for the container and footer element ids, so several instances on one page get
        /// distinct ids.
        /// </summary>
        private string uniqueId = Guid.NewGuid().ToString("N");
        /// <summary>
        /// Cards currently opened to show their detail grid; membership is checked with the
        /// HashSet's equality for the model type.
        /// </summary>
        private HashSet<StokGirisIslemListModel> expandedItems = new();
        /// <summary>
        /// Starts true, so the overlay is shown until the first LoadMobileData call finishes and
        /// sets it false.
        /// </summary>
        private bool LoadingPanelVisible { get; set; } = true;
        public string gridId { get; set; } = "grid-stokgirisislemi-ara-mobil";
        public string pageId { get; set; } = "stok_stokgirisislemlerilist_mobil";
        /// <summary>
        /// Captured by the reference capture in BuildRenderTree; null before the first render,
        /// which is why every use checks for null.
        /// </summary>
        private FilterComponent filterComponent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The whole page is the FilterComponent. Applying filters calls back into
            // OnFilterApply, and this component's header and list are passed in as its
            // TargetContent.
            builder.OpenComponent<FilterComponent>(0);
            builder.AddComponentParameter(1, "OnFilterApply", EventCallback.Factory.Create(this, OnFilterApply));
            builder.AddComponentParameter(2, "GridId", gridId);
            builder.AddComponentParameter(3, "PageId", pageId);
            builder.AddAttribute(4, "FiltersFragment", (RenderFragment)RenderFilters);
            builder.AddAttribute(5, "TargetContent", (RenderFragment)RenderContent);
            builder.AddComponentReferenceCapture(6, value => filterComponent = (FilterComponent)value);
            builder.CloseComponent();
        }

        private void RenderFilters(RenderTreeBuilder builder)
        {
            // Looks up the cached filter named "tur" and converts each of its JObject values to
            // MaxIdModel. If the entry or its value list is missing, the result is an empty list
            // rather than null.
            List<MaxIdModel> turItems = FilterCache
                .FirstOrDefault(l => l.adi == "tur")?.degerleri?
                .Cast<JObject>()
                .Select(l => l.ToObject<MaxIdModel>())
                .ToList() ?? new List<MaxIdModel>();

            builder.OpenComponent<DateFilterComponent>(0);
            builder.AddComponentParameter(1, "Caption", (string)Localizer["tarih"]);
            builder.AddComponentParameter(2, "Name", "tarih");
            builder.CloseComponent();
            builder.AddMarkupContent(3, " ");
            // Options show the Adi field and filter on the Id field of each MaxIdModel.
            builder.OpenComponent<CustomFilterComponent<MaxIdModel>>(4);
            builder.AddComponentParameter(5, "Items", turItems);
            builder.AddComponentParameter(6, "Caption", (string)Localizer["belgeturu"]);
            builder.AddComponentParameter(7, "Name", "tur");
            builder.AddComponentParameter(8, "TextFieldName", "Adi");
            builder.AddComponentParameter(9, "ValueFieldName", "Id");
            builder.CloseComponent();
        }

        private void RenderContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mobile-stokgiris-container");
            builder.AddAttribute(2, CssScope);

            RenderHeader(builder);

            // Loading takes priority over data, so stale cards are hidden while a request is
            // running. The empty-state message appears only after loading with a null or empty
            // list.
            if (LoadingPanelVisible)
            {
                // Raw markup is used here, so the scope attribute has to be written into each tag
                // string by hand.
                builder.AddMarkupContent(50,
                    $"<div class=\"loading-overlay\" {CssScope}><div class=\"loading-spinner\" {CssScope}>" +
                    $"<div class=\"spinner-ring\" {CssScope}></div> <div class=\"spinner-ring\" {CssScope}></div> <div class=\"spinner-ring\" {CssScope}></div></div> " +
                    $"<p class=\"loading-text\" {CssScope}>Veriler yükleniyor...</p></div>");
            }
            else if (mobileStokGirisCikisList != null && mobileStokGirisCikisList.Any())
            {
                RenderList(builder);
            }
            else
            {
                builder.AddMarkupContent(51,
                    $"<div class=\"empty-state\" {CssScope}><i class=\"las la-inbox\" {CssScope}></i> " +
                    $"<h3 {CssScope}>Veri bulunamadı</h3> " +
                    $"<p {CssScope}>Seçilen kriterlere uygun kayıt bulunamadı</p></div>");
            }

            builder.CloseElement();
        }

        private void RenderHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "report-header-sticky");
            builder.AddAttribute(12, CssScope);
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "controls-card");
            builder.AddAttribute(15, CssScope);

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "search-inline");
            builder.AddAttribute(18, CssScope);
            builder.AddMarkupContent(19, $"<i class=\"las la-search search-inline-icon\" {CssScope}></i> ");
            builder.OpenElement(20, "input");
            builder.AddAttribute(21, "type", "text");
            builder.AddAttribute(22, "class", "search-inline-input");
            builder.AddAttribute(23, "placeholder", "Bordro No ile ara...");
            builder.AddAttribute(24, "value", mobileSearchText);
            builder.AddAttribute(25, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnSearchInput));
            builder.AddAttribute(26, CssScope);
            builder.CloseElement();
            // The clear button is only rendered while there is search text.
            if (!string.IsNullOrEmpty(mobileSearchText))
            {
                builder.OpenElement(27, "button");
                builder.AddAttribute(28, "class", "search-inline-clear");
                builder.AddAttribute(29, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearMobileSearch));
                // Stops the click from bubbling to surrounding elements.
                builder.AddEventStopPropagationAttribute(30, "onclick", true);
                builder.AddAttribute(31, CssScope);
                builder.AddMarkupContent(32, $"<i class=\"las la-times\" {CssScope}></i>");
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.AddMarkupContent(33, " ");

            builder.OpenElement(34, "button");
            // The "active" class reflects the drawer's state at render time. Before the reference
            // is captured, the button renders as inactive.
            builder.AddAttribute(35, "class", "filter-icon-btn " + (filterComponent?.DrawerOpen ?? false ? "active" : ""));
            builder.AddAttribute(36, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                // Toggling DrawerOpen on the captured FilterComponent opens or closes its filter
                // drawer.
                if (filterComponent != null)
                {
                    filterComponent.DrawerOpen = !filterComponent.DrawerOpen;
                }
            }));
            builder.AddEventStopPropagationAttribute(37, "onclick", true);
            builder.AddAttribute(38, CssScope);
            builder.AddMarkupContent(39, $"<i class=\"las la-filter\" {CssScope}></i>");
            // The badge shows how many filters the drawer currently reports as active, queried
            // through GetActiveFilters(false). The search text is not included, because it is only
            // added to the list inside LoadMobileData.
            if (GetActiveFilterCount() > 0)
            {
                builder.OpenElement(40, "span");
                builder.AddAttribute(41, "class", "filter-icon-badge");
                builder.AddAttribute(42, CssScope);
                builder.AddContent(43, GetActiveFilterCount());
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderList(RenderTreeBuilder builder)
        {
            builder.OpenElement(60, "div");
            builder.AddAttribute(61, "class", "sales-list-container");
            builder.AddAttribute(62, "id", "salesContainer-" + uniqueId);
            builder.AddAttribute(63, CssScope);

            // The list already holds a single server page, so every item is rendered.
            foreach (var item in PagedFaturaList)
            {
                RenderCard(builder, item);
            }

            // Pagination appears only when there is more than one page. A total of 0 or anything
            // up to pageSize rows gives one page, so no footer.
            if (totalPages > 1)
            {
                RenderPagination(builder);
            }

            builder.CloseElement();
        }

        private void RenderCard(RenderTreeBuilder builder, StokGirisIslemListModel item)
        {
            builder.OpenElement(100, "div");
            builder.AddAttribute(101, "class", "sales-card " + (IsExpanded(item) ? "expanded" : ""));
            // Clicking anywhere on the card toggles its expanded state, except inside the expanded
            // content, which stops propagation below.
            builder.AddAttribute(102, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { ToggleExpand(item); }));
            builder.AddAttribute(103, CssScope);

            builder.OpenElement(104, "div");
            builder.AddAttribute(105, "class", "card-header-section");
            builder.AddAttribute(106, CssScope);
            builder.OpenElement(107, "div");
            builder.AddAttribute(108, "class", "card-header-main");
            builder.AddAttribute(109, CssScope);

            builder.OpenElement(110, "div");
            builder.AddAttribute(111, "class", "card-title-row");
            builder.AddAttribute(112, CssScope);
            builder.OpenElement(113, "h3");
            builder.AddAttribute(114, "class", "card-title");
            builder.AddAttribute(115, CssScope);
            builder.AddContent(116, item.kod);
            builder.AddContent(117, " - ");
            builder.AddContent(118, item.belge_no);
            builder.CloseElement();
            builder.AddMarkupContent(119, $" <i class=\"las la-chevron-down expand-icon\" {CssScope}></i>");
            builder.CloseElement();
            builder.AddMarkupContent(120, " ");

            builder.OpenElement(121, "div");
            builder.AddAttribute(122, "class", "card-quick-stats");
            builder.AddAttribute(123, CssScope);
            // "0,00" is the fallback when there is no total. N2 formatting uses the current
            // culture, like the rest of the value.
            RenderQuickStat(builder, 124, "quick-stat primary", Localizer["tutar"], item.tutar_toplam?.ToString("N2") ?? "0,00");
            builder.AddMarkupContent(125, " ");
            // In the custom format, "/" is the culture's date separator, so the output may not
            // literally contain slashes.
            RenderQuickStat(builder, 126, "quick-stat secondary", Localizer["tarih"], item.tarih?.ToString("dd/MM/yyyy") ?? "-");
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            if (IsExpanded(item))
            {
                builder.OpenElement(130, "div");
                builder.AddAttribute(131, "class", "card-content");
                // Without this, clicks on the detail area or the action button would bubble to the
                // card's onclick and collapse it.
                builder.AddEventStopPropagationAttribute(132, "onclick", true);
                builder.AddAttribute(133, CssScope);
                builder.OpenElement(134, "div");
                builder.AddAttribute(135, "class", "detail-grid");
                builder.AddAttribute(136, CssScope);

                // Each column reads a property by name via reflection. Columns whose value is null
                // or empty are skipped, so expanded cards show only filled fields.
                foreach (var column in GridColumns)
                {
                    string value = GetPropertyValue(item, column.propName);
                    if (!string.IsNullOrEmpty(value))
                    {
                        builder.OpenElement(140, "div");
                        builder.AddAttribute(141, "class", "detail-item");
                        builder.AddAttribute(142, CssScope);
                        builder.AddMarkupContent(143, $"<i class=\"las la-tag\" {CssScope}></i> ");
                        builder.OpenElement(144, "div");
                        builder.AddAttribute(145, "class", "detail-info");
                        builder.AddAttribute(146, CssScope);
                        builder.OpenElement(147, "span");
                        builder.AddAttribute(148, "class", "detail-label");
                        builder.AddAttribute(149, CssScope);
                        builder.AddContent(150, column.header);
                        builder.CloseElement();
                        builder.AddMarkupContent(151, " ");
                        builder.OpenElement(152, "span");
                        builder.AddAttribute(153, "class", "detail-value");
                        builder.AddAttribute(154, CssScope);
                        builder.AddContent(155, FormatValue(value, column.format));
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                }

                builder.OpenElement(160, "div");
                builder.AddAttribute(161, "class", "card-actions-grid");
                builder.AddEventStopPropagationAttribute(162, "onclick", true);
                builder.AddAttribute(163, CssScope);
                builder.OpenElement(164, "button");
                builder.AddAttribute(165, "class", "action-btn-sg btn-success");
                // Forwards ("open", item) to the parent through OnItemClick; nothing happens if
                // the parent bound no handler.
                builder.AddAttribute(166, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleCardClick("open", item)));
                builder.AddAttribute(167, CssScope);
                builder.AddMarkupContent(168, $"<i class=\"las la-eye fs-1\" {CssScope}></i> İncele ");
                builder.CloseElement();
                builder.CloseElement();

                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        private void RenderQuickStat(RenderTreeBuilder builder, int sequence, string cssClass, string label, string value)
        {
            // A region restarts sequence numbering at 0 inside it, so this helper can be called
            // twice with different outer sequences without the inner numbers clashing.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", cssClass);
            builder.AddAttribute(2, CssScope);
            builder.OpenElement(3, "span");
            builder.AddAttribute(4, "class", "stat-label");
            builder.AddAttribute(5, CssScope);
            builder.AddContent(6, label);
            builder.CloseElement();
            builder.AddMarkupContent(7, " ");
            builder.OpenElement(8, "span");
            builder.AddAttribute(9, "class", "stat-value");
            builder.AddAttribute(10, CssScope);
            builder.AddContent(11, value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        private void RenderPagination(RenderTreeBuilder builder)
        {
            builder.OpenElement(200, "div");
            builder.AddAttribute(201, "class", "pagination-footer");
            builder.AddAttribute(202, "id", "paginationFooter-" + uniqueId);
            builder.AddAttribute(203, CssScope);

            builder.OpenElement(204, "div");
            builder.AddAttribute(205, "class", "pagination-controls");
            builder.AddAttribute(206, CssScope);
            // First/previous are disabled on page 1, and ChangePage also rejects out-of-range
            // targets, so a stray click does nothing.
            RenderPageButton(builder, 207, "la-angle-double-left", currentPage <= 1, () => ChangePage(1));
            builder.AddMarkupContent(208, " ");
            RenderPageButton(builder, 209, "la-angle-left", currentPage <= 1, () => ChangePage(currentPage - 1));
            builder.AddMarkupContent(210, " ");

            builder.OpenElement(211, "div");
            builder.AddAttribute(212, "class", "pagination-info");
            builder.AddAttribute(213, CssScope);
            builder.OpenElement(214, "span");
            builder.AddAttribute(215, "class", "current-page");
            builder.AddAttribute(216, CssScope);
            builder.AddContent(217, currentPage);
            builder.CloseElement();
            builder.AddMarkupContent(218, $" <span class=\"separator\" {CssScope}>/</span> ");
            builder.OpenElement(219, "span");
            builder.AddAttribute(220, "class", "total-pages");
            builder.AddAttribute(221, CssScope);
            builder.AddContent(222, totalPages);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(223, " ");

            // Next/last are disabled on the last page. For 45 rows at 20 per page, totalPages is
            // 3, so they are disabled when currentPage is 3.
            RenderPageButton(builder, 224, "la-angle-right", currentPage >= totalPages, () => ChangePage(currentPage + 1));
            builder.AddMarkupContent(225, " ");
            RenderPageButton(builder, 226, "la-angle-double-right", currentPage >= totalPages, () => ChangePage(totalPages));
            builder.CloseElement();
            builder.AddMarkupContent(227, " ");

            builder.OpenElement(230, "div");
            builder.AddAttribute(231, "class", "pagination-details");
            builder.AddAttribute(232, CssScope);
            builder.OpenElement(233, "select");
            builder.AddAttribute(234, "class", "page-size-selector");
            builder.AddAttribute(235, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnPageSizeChanged));
            builder.AddAttribute(236, CssScope);
            RenderPageSizeOption(builder, 237, 20);
            builder.AddMarkupContent(238, " ");
            RenderPageSizeOption(builder, 239, 50);
            builder.AddMarkupContent(240, " ");
            RenderPageSizeOption(builder, 241, 100);
            builder.CloseElement();
            builder.AddMarkupContent(242, " ");

            builder.OpenElement(243, "span");
            builder.AddAttribute(244, "class", "pagination-text");
            builder.AddAttribute(245, CssScope);
            // Shows the 1-based range of the current page. For example, page 3 with pageSize 20
            // and 45 rows gives "41-45 / 45", because Math.Min caps the upper bound at the total.
            builder.AddContent(246, (currentPage - 1) * pageSize + 1);
            builder.AddContent(247, "-");
            builder.AddContent(248, Math.Min(currentPage * pageSize, totalRowCount));
            builder.AddContent(249, " ");
            builder.AddMarkupContent(250, $"<span class=\"separator\" {CssScope}>/</span> ");
            builder.AddContent(251, totalRowCount);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        private void RenderPageButton(RenderTreeBuilder builder, int sequence, string icon, bool disabled, Func<Task> onClick)
        {
            // The region keeps the button's inner sequence numbers local, so all four page buttons
            // can share the same literals.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "class", "pagination-btn");
            // A false value makes Blazor omit the disabled attribute rather than render
            // disabled="false".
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
            // Marks the option matching the current pageSize as selected, so the select shows 20,
            // 50 or 100 to match.
            builder.AddAttribute(2, "selected", pageSize == size);
            builder.AddAttribute(3, CssScope);
            builder.AddMarkupContent(4, size + " kayıt");
            builder.CloseElement();
            builder.CloseRegion();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await Task.CompletedTask;
            }
        }

        private async Task OnPageSizeChanged(ChangeEventArgs e)
        {
            // Non-numeric values are ignored. A new size jumps back to page 1, because the old
            // page number may not exist at the new size: page 3 at 20 rows (skip 40) would be skip
            // 100 at 50 rows.
            if (int.TryParse(e.Value?.ToString(), out int newSize))
            {
                pageSize = newSize;
                currentPage = 1;
                expandedItems.Clear();
                await LoadMobileData();
            }
        }

        /// <summary>
        /// Rebuilt on every access, so headers follow the localizer's current culture. Only
        /// tutar_toplam has a format; the other columns show the property's ToString output.
        /// </summary>
        private List<(string header, string propName, string format)> GridColumns => new()
        {
            (Localizer["ebrakturu"], "tur", ""),
            (Localizer["evrakid"],"id",""),
            (Localizer["tarih"], "tarih", ""),
            (Localizer["islemno"], "kod", ""),
            (Localizer["belgeno"], "belge_no", ""),
            (Localizer["aciklama"], "aciklama", ""),
            (Localizer["tutar"], "tutar_toplam", "N2"),
            (Localizer["subeadi"], "sube_adi", ""),
            (Localizer["depoadi"], "depo_adi", ""),
            (Localizer["depoid"], "depo_id", ""),
            (Localizer["subeid"], "sube_id", ""),
            
        };

        private bool IsExpanded(StokGirisIslemListModel item) => expandedItems.Contains(item);

        /// <summary>
        /// Changes only the local set and re-renders; no data is reloaded.
        /// </summary>
        private void ToggleExpand(StokGirisIslemListModel item)
        {
            if (expandedItems.Contains(item))
                expandedItems.Remove(item);
            else
                expandedItems.Add(item);

            StateHasChanged();
        }

        private async Task OnSearchInput(ChangeEventArgs e)
        {
            // Each keystroke starts a new load from page 1. Overlapping requests are resolved by
            // the loadVersion check in LoadMobileData.
            mobileSearchText = e.Value?.ToString() ?? "";
            currentPage = 1;  // Reset to first page when searching
            await LoadMobileData();
        }

        private async Task HandleCardClick(string action, StokGirisIslemListModel item)
        {
            if (OnItemClick.HasDelegate)
            {
                await OnItemClick.InvokeAsync((action, item));
            }
        }

        private string GetPropertyValue(StokGirisIslemListModel item, string propName)
        {
            // Reflection lookup by exact property name. A name the model does not have yields an
            // empty string, which hides that column.
            var prop = typeof(StokGirisIslemListModel).GetProperty(propName);
            return prop?.GetValue(item)?.ToString() ?? "";
        }

        private string FormatValue(string value, string format)
        {
            // An empty format returns the text unchanged. Otherwise the text is parsed with the
            // current culture and reformatted, so "1234.5" with "N2" becomes "1,234.50" under an
            // en-US culture. Non-numeric text is returned as is.
            if (string.IsNullOrEmpty(format)) return value;
            if (decimal.TryParse(value, out decimal numVal))
            {
                return numVal.ToString(format);
            }
            return value;
        }

        private async Task ClearMobileSearch()
        {
            mobileSearchText = "";
            currentPage = 1;
            await LoadMobileData();
        }

        private int GetActiveFilterCount()
        {
            // Returns 0 until the FilterComponent reference exists, which is the case during the
            // first render.
            if (filterComponent == null) return 0;
            var activeFilters = filterComponent.GetActiveFilters(false);
            return activeFilters.Count;
        }

        public async Task LoadMobileData()
        {
            // Captures this call's number. After each await the value is compared with
            // loadVersion, and a mismatch means a newer call has started, so this one drops its
            // result.
            var version = ++loadVersion;
            try
            {
                // Shows the overlay and forces a render before the request, so the user sees
                // loading instead of the previous page.
                LoadingPanelVisible = true;
                await InvokeAsync(StateHasChanged);

                // Requires the injected provider to be a CustomAuthStateProvider; its UserToken is
                // passed to Api.GetHttpClient to build the client.
                string jwToken = ((CustomAuthStateProvider)authProvider).UserToken;
                HttpClient httpClient = Api.GetHttpClient(jwToken);

                List<Filtre> activeFilters = filterComponent?.GetActiveFilters(false) ?? new List<Filtre>();

                // Add search text to filters if exists
                if (!string.IsNullOrWhiteSpace(mobileSearchText))
                {
                    // The search box is sent to the server as an extra filter named "search_text"
                    // alongside the drawer's filters.
                    activeFilters.Add(new Filtre
                    {
                        FilterName = "search_text",
                        FilterValue1 = mobileSearchText
                    });
                }

                // Server-side paging: page 3 with pageSize 20 sends skip=40&take=20.
                int skip = (currentPage - 1) * pageSize;
                int take = pageSize;

                Uri uri;
                // Only the exact value "giris" selects the entry endpoint; any other value,
                // including null, uses the exit endpoint.
                if(StokGirisCikis == "giris")
                {
                    uri = new Uri(Client.Utilities.ApiHelper.BaseAddress + $"/stokislem/girisislemlistpager?skip={skip}&take={take}");
                }
                else
                {
                    uri = new Uri(Client.Utilities.ApiHelper.BaseAddress + $"/stokislem/cikisislemlistpager?skip={skip}&take={take}");
                }
                
                // The body is the serialized list of Filtre objects; skip and take go in the query
                // string.
                string json = JsonConvert.SerializeObject(activeFilters);
                StringContent content = new StringContent(json, Encoding.UTF8, "application/json");

                HttpResponseMessage response = await httpClient.PostAsync(uri, content);
                if (version != loadVersion) return;
                if (response.IsSuccessStatusCode)
                {
                    string responseContent = await response.Content.ReadAsStringAsync();
                    if (version != loadVersion) return;
                    // Expects a body of the form { data: [...], totalCount: n }. A null result or
                    // null data gives 0 and an empty list.
                    var result = JsonConvert.DeserializeObject<DevExtremeLoadResult>(responseContent);
                    totalRowCount = result?.totalCount ?? 0;
                    // Each untyped row is serialized back to JSON and then deserialized into
                    // StokGirisIslemListModel to get typed items.
                    mobileStokGirisCikisList = result?.data?.Select(d => JsonConvert.DeserializeObject<StokGirisIslemListModel>(JsonConvert.SerializeObject(d))).ToList() ?? new();
                }
                else
                {
                    // A non-success status clears the list and count, so the empty state is shown.
                    mobileStokGirisCikisList = new();
                    totalRowCount = 0;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from superseded calls are ignored. For the current call, the message
                // goes to the console and the list is cleared.
                if (version != loadVersion) return;
                Console.WriteLine("Mobil veri yükleme hatası: " + ex.Message);
                mobileStokGirisCikisList = new();
                totalRowCount = 0;
            }
            finally
            {
                // Runs on every exit, including the early returns of superseded calls, so the
                // overlay flag is cleared and a render is requested whichever call finishes.
                LoadingPanelVisible = false;
                await InvokeAsync(StateHasChanged);
            }
        }

        /// <summary>
        /// Matches the shape of the pager response: one page of rows plus the total count across
        /// all pages.
        /// </summary>
        private class DevExtremeLoadResult
        {
            public object[]? data { get; set; }
            public int totalCount { get; set; }
        }

        private List<StokGirisIslemListModel> PagedFaturaList => mobileStokGirisCikisList;
        
        /// <summary>
        /// Ceiling of rows over page size, with a minimum of 1. For example, 45 rows at 20 per page
        /// is 2.25, giving 3 pages; 0 rows gives 1.
        /// </summary>
        private int totalPages
        {
            get
            {
                if (totalRowCount <= 0) return 1;
                return (int)Math.Ceiling((double)totalRowCount / pageSize);
            }
        }

        private async Task ChangePage(int newPage)
        {
            // Ignores targets below 1, beyond the last page, or equal to the current page, so no
            // request is sent in those cases.
            if (newPage < 1 || newPage > totalPages || newPage == currentPage) return;
            currentPage = newPage;
            // Expanded state is cleared because the new page brings different rows.
            expandedItems.Clear();
            await LoadMobileData();
        }

        private async Task OnFilterApply()
        {
            // Reset to first page when filters are applied
            currentPage = 1;
            // Clear expanded items
            expandedItems.Clear();
            // The page number and expanded cards are reset before the load, so the filtered
            // results start from their first page.
            await LoadMobileData();
        }
    }
}
