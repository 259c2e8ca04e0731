/*
 * Shows current-account transactions as a mobile card list inside a FilterComponent. The search
 * box, filter drawer, page buttons and page-size select each set or reset the page and then call
 * LoadMobileData, which posts the search text and active filters to the carihesap/pagerlist
 * endpoint and stores the returned rows and total count. A version counter shared by every load
 * lets only the latest request write its results or hide the loading spinner. BuildRenderTree
 * hands RenderTargetContent to the filter component, which draws a sticky header and then the
 * spinner, the cards with pagination, or an empty state. Tapping a card toggles its details, and
 * the detail buttons pass an action name and the row to the parent's OnItemClick.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Sistem.Rapor;
using Client.Components.FilterComponent;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Blazor.Reporting.Models;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Starterkit._keenthemes.libs;
using System.IO;
using System.Net.Http;
using System.Reflection;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;

namespace Client.Pages.FinansYonetimi.Cari.CariHesapIslemleriMobil
{
    public class CariHesapIslemleriMobil : ComponentBase
    {

        #region -Inject & Parameter

        [Inject] private IJSRuntime JSRuntime { get; set; } = default!;

        [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = default!;
        [Inject] PermissionManager permissionManager { get; set; } = null!;
        [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = null!;
        [Inject] MessageBoxManager messageBoxManager { get; set; } = null!;
        [Inject] AuthenticationStateProvider authProvider { get; set; } = null!;
        [Inject] HttpClient HttpClient { get; set; } = null!;
        [Inject] TabLayoutManager TabPageManager { get; set; } = null!;
        [Inject] EnumService EnumService { get; set; } = null!;

        [Inject] DateTimeService DateTimeService { get; set; } = null!;

        [Inject] private IJSRuntime JsRuntime { get; set; } = null!;
        [Inject] AuthStateMonitorService AuthMonitor { get; set; } = null!;
        [Inject] ParametreService parametreler { get; set; } = null!;
        [Inject] NavigationManager Navigation { get; set; } = null!;
        [Inject] ShortcutManager ShortcutManager { get; set; } = null!;
        [Inject] ApiService Api { get; set; } = null!;
        [Inject] LoadingManager LoadingManager { get; set; } = null!;
        [Inject] private IKTTheme KTTheme { get; set; } = default!;
        [Parameter] public GridDetailRowTemplateContext context { get; set; }
        /// <summary>
        /// Raised by the detail buttons with "open", "backup" or "delete" plus the row; if no
        /// handler is bound, HandleCardClick does nothing.
        /// </summary>
        [Parameter] public EventCallback<(string Action, CariHesapIslemiListModel Cari)> OnItemClick { get; set; }
        [Parameter] public EventCallback<CariHesapIslemiListModel> OnSelect { get; set; }
        [Parameter] public bool IsFirstRow { get; set; }
        [Parameter] public int TotalRows { get; set; }
        [Parameter] public EventCallback<string> SearchTextChanged { get; set; }
        [Parameter] public string SearchText { get; set; } = "";
        [Parameter] public int FilteredCount { get; set; }
        [Parameter] public bool FromPopup { get; set; } = false;
        [Parameter] public List<FiltreDegerListesi> FilterCache { get; set; } = new();

        #endregion

        #region -Değişkenler

        /// <summary>
        /// Set by the reference capture in BuildRenderTree, so it is null until the filter
        /// component has rendered once; until then the badge count is 0 and loads send only the
        /// search text.
        /// </summary>
        private FilterComponent? filterComponent;
        /// <summary>
        /// Starts true, so the spinner shows until a load whose version is still current reaches
        /// its finally block.
        /// </summary>
        private bool LoadingPanelVisible { get; set; } = true;
        private List<CariHesapIslemiListModel> mobileCariHesapIslemList = new();
        private string mobileSearchText = "";
        /// <summary>
        /// Incremented at the start of every LoadMobileData call. Example: typing "ab" then "abc"
        /// starts loads 1 and 2; when load 1's response arrives, loadVersion is 2, so that response
        /// is dropped.
        /// </summary>
        private int loadVersion;

        /// <summary>
        /// One-based page index; ChangePage and LoadMobileData keep it between 1 and totalPages.
        /// </summary>
        private int currentPage = 1;
        private int pageSize = 20;
        private int totalRowCount;
        public string gridId { get; set; } = "grid-carihesapislemi-ara-mobil";
        public string pageId { get; set; } = "carihesapislemi_mobil";

        /// <summary>
        /// Cards whose details are open. It is cleared after each current load, on page change and
        /// on filter apply, so no card stays open across a data change.
        /// </summary>
        private HashSet<CariHesapIslemiListModel> expandedItems = new();

        /// <summary>
        /// Called while the header renders, so the badge reflects the child's filters as of that
        /// render.
        /// </summary>
        private int GetActiveFilterCount()
        {
            if (filterComponent == null)
                return 0;

            var filters = filterComponent.GetActiveFilters(false);
            return filters.Count;
        }
        /// <summary>
        /// Example: choosing "50" sets pageSize to 50, returns to page 1 and reloads. A value that
        /// does not parse as an int is ignored, and no reload happens.
        /// </summary>
        private async Task OnPageSizeChanged(ChangeEventArgs e)
        {
            if (int.TryParse(e.Value?.ToString(), out int newSize))
            {
                pageSize = newSize;
                currentPage = 1;
                await LoadMobileData();
            }
        }

        /// <summary>
        /// Rebuilt with fresh localized headers on each access. Prop must equal a public property
        /// name of the model exactly, because GetPropertyValue reads it by reflection. Only the
        /// amount column has a format (N2), which FormatValue applies.
        /// </summary>
        private List<(string Header, string Prop, string Format)> GridColumns => new()
        {
            (Localizer["tarih"], "tarih", ""),
            (Localizer["islemno"], "islem_no", ""),
            (Localizer["belgeno"], "belge_no", ""),
            (Localizer["cariadi"], "adi", ""),
            (Localizer["carikodu"], "kod", ""),
            (Localizer["belgeadi"], "belge_adi", ""),
            (Localizer["evrakaciklamasi"], "aciklama", ""),
            (Localizer["tutar"], "mebla", "N2"),
            (Localizer["vadetarihi"], "vade_tarihi", ""),
            (Localizer["islemtipi"], "tip", ""),
            (Localizer["islemyeri"], "yer", ""),
            (Localizer["subeadi"], "sube_adi", ""),
            (Localizer["tur"], "tur", ""),
            (Localizer["projeadi"], "proje_adi", ""),
        };

        #endregion

        #region -Mobil Metodlar

        private bool IsExpanded(CariHesapIslemiListModel item)
        {
            return expandedItems.Contains(item);
        }

        /// <summary>
        /// Adds or removes the item from the set, then requests a render so the card picks up the
        /// "expanded" class and its detail block.
        /// </summary>
        private void ToggleExpand(CariHesapIslemiListModel item)
        {
            if (expandedItems.Contains(item))
                expandedItems.Remove(item);
            else
                expandedItems.Add(item);
            StateHasChanged();
        }

        /// <summary>
        /// Bound to oninput, so every keystroke starts a new load from page 1; the version check in
        /// LoadMobileData keeps only the last keystroke's results.
        /// </summary>
        private async Task OnSearchInput(ChangeEventArgs e)
        {
            mobileSearchText = e.Value?.ToString() ?? "";
            currentPage = 1;
            await LoadMobileData();
        }

        /// <summary>
        /// Only reachable from the clear button, which RenderHeader shows only while the search
        /// text is non-empty.
        /// </summary>
        private async Task ClearMobileSearch()
        {
            mobileSearchText = "";
            currentPage = 1;
            await LoadMobileData();
        }

        private async Task HandleCardClick(string action, CariHesapIslemiListModel item)
        {
            if (OnItemClick.HasDelegate)
            {
                await OnItemClick.InvokeAsync((action, item));
            }
        }

        /// <summary>
        /// Type.GetProperty matches public instance properties case-sensitively. An unknown name or
        /// a null value yields "", which RenderCardDetails treats as "skip this row". Other values
        /// use their own ToString in the current culture.
        /// </summary>
        private string GetPropertyValue(CariHesapIslemiListModel item, string propName)
        {
            var prop = typeof(CariHesapIslemiListModel).GetProperty(propName);
            return prop?.GetValue(item)?.ToString() ?? "";
        }

        /// <summary>
        /// Formats only values that parse as decimal in the current culture. Example: "1234.5" with
        /// "N2" becomes "1,234.50" under an en-US culture. An empty format or a non-numeric value
        /// is returned unchanged.
        /// </summary>
        private string FormatValue(string value, string format)
        {
            if (string.IsNullOrEmpty(format)) return value;

            if (decimal.TryParse(value, out decimal decVal))
            {
                return decVal.ToString(format);
            }
            return value;
        }

        /// <summary>
        /// Shows the spinner and builds a filter list from the search text and active filters. It
        /// then posts that list as JSON and replaces the row list and total count with the
        /// response. Each await is followed by a version check, so an older call never overwrites a
        /// newer one.
        /// </summary>
        public async Task LoadMobileData()
        {
            // Captured before any await; every later comparison with loadVersion tells whether a
            // newer load has started since.
            var version = ++loadVersion;
            try
            {
                LoadingPanelVisible = true;
                // Rendering through InvokeAsync runs it on the renderer's context, so the spinner
                // appears before the request goes out.
                await InvokeAsync(StateHasChanged);

                // The direct cast throws InvalidCastException if the registered provider is
                // another type; the catch below turns that into an empty list.
                var token = ((CustomAuthStateProvider)authProvider).UserToken;
                var httpClient = Api.GetHttpClient(token);

                var filtreler = new List<Filtre>();

                // A blank or whitespace-only search adds no filter at all, instead of an empty
                // search_text filter.
                if (!string.IsNullOrWhiteSpace(mobileSearchText))
                {
                    filtreler.Add(new Filtre
                    {
                        FilterName = "search_text",
                        FilterValue1 = mobileSearchText
                    });
                }

                // Filters whose first value is null or empty are dropped, so only filters that
                // carry a value reach the server.
                var activeFilters = filterComponent?.GetActiveFilters(false) ?? new List<Filtre>();
                foreach (var f in activeFilters)
                {
                    if (!string.IsNullOrEmpty(f.FilterValue1))
                    {
                        filtreler.Add(f);
                    }
                }

                var uri = Navigation.ToAbsoluteUri($"{ApiHelper.BaseAddress}/carihesap/pagerlist");
                var json = JsonConvert.SerializeObject(filtreler);
                var content = new StringContent(json, System.Text.Encoding.UTF8, "application/json");

                // Results are stale if another load began during the POST; returning here still
                // runs the finally block.
                var response = await httpClient.PostAsync(uri, content);
                if (version != loadVersion) return;

                if (response.IsSuccessStatusCode)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    // Checked again because reading the body is a separate await during which a
                    // newer load may start.
                    if (version != loadVersion) return;
                    var loadResult = JsonConvert.DeserializeObject<DevExtremeLoadResult>(result);

                    totalRowCount = loadResult?.totalCount ?? 0;

                    // Pulls the page back when the new total is smaller. Example: on page 5 with
                    // 45 rows at size 20, totalPages is 3, so currentPage becomes 3. totalPages is
                    // never below 1.
                    if (currentPage > totalPages)
                        currentPage = totalPages;

                    // Each data element arrives as a generic JSON object, so it is serialized and
                    // then deserialized again to get a typed model. A missing data array gives an
                    // empty list.
                    mobileCariHesapIslemList = loadResult?.data?
                        .Select(d => JsonConvert.DeserializeObject<CariHesapIslemiListModel>(JsonConvert.SerializeObject(d)))
                        .ToList() ?? new List<CariHesapIslemiListModel>();
                }
                else
                {
                    // A non-success status clears the list and count without showing the status,
                    // which leads to the empty-state view.
                    mobileCariHesapIslemList = new List<CariHesapIslemiListModel>();
                    totalRowCount = 0;
                }
            }
            catch (Exception ex)
            {
                // An exception from a superseded load is ignored. The finally block still runs but
                // leaves the newer load's spinner and expanded cards alone.
                if (version != loadVersion) return;
                Console.WriteLine($"Mobil veri yükleme hatası: {ex.Message}");
                mobileCariHesapIslemList = new List<CariHesapIslemiListModel>();
                totalRowCount = 0;
            }
            finally
            {
                // Only the current load hides the spinner and collapses cards; the render request
                // below runs for every call.
                if (version == loadVersion)
                {
                    LoadingPanelVisible = false;
                    expandedItems.Clear();
                }
                await InvokeAsync(StateHasChanged);
            }
        }

        /// <summary>
        /// Passed to FilterComponent as its OnFilterApply callback; it restarts from page 1 with
        /// the filters now active.
        /// </summary>
        private async Task OnFilterApply()
        {
            currentPage = 1;
            expandedItems.Clear();
            await LoadMobileData();
        }

        /// <summary>
        /// Shape of the pagerlist response; missing fields stay null or 0, which LoadMobileData
        /// maps to an empty list and count.
        /// </summary>
        private class DevExtremeLoadResult
        {
            public object[]? data { get; set; }
            public int totalCount { get; set; }
        }



        #endregion

        #region -Sayfalama & Listing

        /// <summary>
        /// Example: 45 rows at size 20 gives ceil(2.25) = 3 pages. Zero rows gives 1, so page math
        /// and clamping never see 0.
        /// </summary>
        private int totalPages => totalRowCount > 0 ? (int)Math.Ceiling((double)totalRowCount / pageSize) : 1;

        /// <summary>
        /// Clamps the request into 1..totalPages and skips the reload when the page would not
        /// change. Example: ChangePage(0) on page 1 does nothing.
        /// </summary>
        private async Task ChangePage(int newPage)
        {
            if (newPage < 1) newPage = 1;
            if (newPage > totalPages) newPage = totalPages;
            if (newPage == currentPage) return;

            currentPage = newPage;
            expandedItems.Clear();
            await LoadMobileData();
        }

        /// <summary>
        /// Sorts the loaded rows by date, newest first, and then slices the current page from them;
        /// rows with a null date come last. Example: page 2 at size 20 skips 20 rows and takes the
        /// next 20.
        /// </summary>
        private List<CariHesapIslemiListModel> PagedFaturaList =>
            mobileCariHesapIslemList
            .OrderByDescending(x => x.tarih)
            .Skip((currentPage - 1) * pageSize)
            .Take(pageSize)
            .ToList();

        #endregion

        #region -Görünüm

        /// <summary>
        /// Added as a bare attribute to every element built here, and written literally inside each
        /// markup string; the two must stay identical for the style rules keyed on it to match.
        /// </summary>
        private const string CssScope = "b-iq0xqnzbl5";

        /// <summary>
        /// Sequence numbers are fixed per call site so the renderer's diff can match frames between
        /// renders; they must not be computed.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<FilterComponent>(0);
            builder.AddComponentParameter(1, "OnFilterApply", EventCallback.Factory.Create(this, OnFilterApply));
            builder.AddComponentParameter(2, "GridId", gridId);
            builder.AddComponentParameter(3, "PageId", pageId);
            // The whole mobile view is passed as the child's TargetContent, so it renders inside
            // the filter component.
            builder.AddAttribute(4, "TargetContent", new RenderFragment(RenderTargetContent));
            builder.AddComponentReferenceCapture(259, value => filterComponent = (FilterComponent)value);
            builder.CloseComponent();
        }

        private void RenderTargetContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "chim-container");
            builder.AddAttribute(7, CssScope);

            RenderHeader(builder);

            // Loading takes priority: while a load is in flight, the old cards are hidden even if
            // rows exist.
            if (LoadingPanelVisible)
            {
                RenderLoading(builder);
            }
            else if (mobileCariHesapIslemList != null && mobileCariHesapIslemList.Any())
            {
                builder.OpenElement(50, "div");
                builder.AddAttribute(51, "class", "chim-list-container");
                builder.AddAttribute(52, "id", "chimFaturaContainer");
                builder.AddAttribute(53, CssScope);

                // The loop reuses the same sequence numbers for each card, as repeated content in
                // a render tree does.
                foreach (var data in PagedFaturaList)
                {
                    RenderCard(builder, data);
                }

                RenderPagination(builder);
                builder.CloseElement();
            }
            else
            {
                RenderEmptyState(builder);
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Builds the sticky bar with the search input, an optional clear button, and the
        /// filter-drawer toggle with its active-filter badge.
        /// </summary>
        private void RenderHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "chim-header-sticky");
            builder.AddAttribute(10, CssScope);
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "chim-controls-card");
            builder.AddAttribute(13, CssScope);

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "chim-search-inline");
            builder.AddAttribute(16, CssScope);
            builder.AddMarkupContent(17, "<i class=\"las la-search chim-search-icon\" b-iq0xqnzbl5></i>\n");
            builder.OpenElement(18, "input");
            builder.AddAttribute(19, "type", "text");
            builder.AddAttribute(20, "class", "chim-search-input");
            builder.AddAttribute(21, "placeholder", Localizer["islemveyabelgenoileara"].Value + "...");
            builder.AddAttribute(22, "value", mobileSearchText);
            builder.AddAttribute(23, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnSearchInput));
            builder.AddAttribute(24, CssScope);
            builder.CloseElement();
            if (!string.IsNullOrEmpty(mobileSearchText))
            {
                builder.OpenElement(25, "button");
                builder.AddAttribute(26, "class", "chim-search-clear");
                builder.AddAttribute(27, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearMobileSearch));
                // Stopping propagation keeps the click from reaching ancestor handlers.
                builder.AddEventStopPropagationAttribute(28, "onclick", true);
                builder.AddAttribute(29, CssScope);
                builder.AddMarkupContent(30, "<i class=\"las la-times\" b-iq0xqnzbl5></i>");
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.AddMarkupContent(31, "\n");

            builder.OpenElement(32, "button");
            // Reads DrawerOpen at render time, so the "active" class is only as fresh as the last
            // render of this component.
            builder.AddAttribute(33, "class", "chim-filter-btn " + ((filterComponent?.DrawerOpen ?? false) ? "active" : ""));
            // Flips the drawer flag directly on the child; it does nothing before the reference is
            // captured.
            builder.AddAttribute(34, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                if (filterComponent != null)
                    filterComponent.DrawerOpen = !filterComponent.DrawerOpen;
            }));
            builder.AddEventStopPropagationAttribute(35, "onclick", true);
            builder.AddAttribute(36, CssScope);
            builder.AddMarkupContent(37, "<i class=\"las la-filter\" b-iq0xqnzbl5></i>");
            // The count is read twice, once for the check and once for the text.
            if (GetActiveFilterCount() > 0)
            {
                builder.OpenElement(38, "span");
                builder.AddAttribute(39, "class", "chim-filter-badge");
                builder.AddAttribute(40, CssScope);
                builder.AddContent(41, GetActiveFilterCount());
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderLoading(RenderTreeBuilder builder)
        {
            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "class", "chim-loading-overlay");
            builder.AddAttribute(44, CssScope);
            builder.AddMarkupContent(45, "<div class=\"chim-spinner\" b-iq0xqnzbl5><div class=\"chim-spinner-ring\" b-iq0xqnzbl5></div>\n<div class=\"chim-spinner-ring\" b-iq0xqnzbl5></div>\n<div class=\"chim-spinner-ring\" b-iq0xqnzbl5></div></div>\n");
            builder.OpenElement(46, "p");
            builder.AddAttribute(47, "class", "chim-loading-text");
            builder.AddAttribute(48, CssScope);
            builder.AddContent(49, Localizer["verileryukleniyor"].Value + "...");
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The whole card is clickable and toggles expansion. Its header always shows the name,
        /// date, type badge, amount and description; the full details render only when expanded.
        /// </summary>
        private void RenderCard(RenderTreeBuilder builder, CariHesapIslemiListModel data)
        {
            builder.OpenElement(54, "div");
            builder.AddAttribute(55, "class", "chim-card " + (IsExpanded(data) ? "expanded" : ""));
            builder.AddAttribute(56, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleExpand(data)));
            builder.AddAttribute(57, CssScope);

            builder.OpenElement(58, "div");
            builder.AddAttribute(59, "class", "chim-card-header");
            builder.AddAttribute(60, CssScope);

            builder.OpenElement(61, "div");
            builder.AddAttribute(62, "class", "chim-card-title-row");
            builder.AddAttribute(63, CssScope);

            builder.OpenElement(64, "div");
            builder.AddAttribute(65, "class", "chim-card-title-block");
            builder.AddAttribute(66, CssScope);
            builder.OpenElement(67, "h3");
            builder.AddAttribute(68, "class", "chim-card-title");
            builder.AddAttribute(69, CssScope);
            builder.AddContent(70, data.adi);
            builder.CloseElement();
            builder.AddMarkupContent(71, "\n");
            builder.OpenElement(72, "span");
            builder.AddAttribute(73, "class", "chim-card-subtitle");
            builder.AddAttribute(74, CssScope);
            // A null date shows "-"; otherwise the fixed pattern is used regardless of culture
            // order.
            builder.AddContent(75, data.tarih?.ToString("dd/MM/yyyy") ?? "-");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(76, "\n");

            builder.OpenElement(77, "div");
            builder.AddAttribute(78, "class", "chim-card-badge-col");
            builder.AddAttribute(79, CssScope);
            builder.OpenElement(80, "span");
            builder.AddAttribute(81, "class", "chim-tip-badge");
            builder.AddAttribute(82, CssScope);
            builder.AddContent(83, data.tip);
            builder.CloseElement();
            builder.AddMarkupContent(84, "\n<i class=\"las la-chevron-down chim-expand-icon\" b-iq0xqnzbl5></i>");
            builder.CloseElement();

            builder.CloseElement();
            builder.AddMarkupContent(85, "\n");

            builder.OpenElement(86, "div");
            builder.AddAttribute(87, "class", "chim-quick-stats");
            builder.AddAttribute(88, CssScope);

            builder.OpenElement(89, "div");
            builder.AddAttribute(90, "class", "chim-stat chim-stat-primary");
            builder.AddAttribute(91, CssScope);
            builder.OpenElement(92, "span");
            builder.AddAttribute(93, "class", "chim-stat-label");
            builder.AddAttribute(94, CssScope);
            builder.AddContent(95, Localizer["tutar"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(96, "\n");
            builder.OpenElement(97, "span");
            builder.AddAttribute(98, "class", "chim-stat-value");
            builder.AddAttribute(99, CssScope);
            // A null amount shows "-"; otherwise the amount is shown with two decimals in the
            // current culture.
            builder.AddContent(100, data.mebla?.ToString("N2") ?? "-");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(101, "\n");

            builder.OpenElement(102, "div");
            builder.AddAttribute(103, "class", "chim-stat chim-stat-secondary");
            builder.AddAttribute(104, CssScope);
            builder.OpenElement(105, "span");
            builder.AddAttribute(106, "class", "chim-stat-label");
            builder.AddAttribute(107, CssScope);
            builder.AddContent(108, Localizer["evrakaciklamasi"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(109, "\n");
            builder.OpenElement(110, "span");
            builder.AddAttribute(111, "class", "chim-stat-value chim-stat-truncate");
            builder.AddAttribute(112, CssScope);
            builder.AddContent(113, data.aciklama ?? "-");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            if (IsExpanded(data))
            {
                RenderCardDetails(builder, data);
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Clicks inside the detail block stop propagating, so using a button or selecting text
        /// does not collapse the card through its onclick.
        /// </summary>
        private void RenderCardDetails(RenderTreeBuilder builder, CariHesapIslemiListModel data)
        {
            builder.OpenElement(114, "div");
            builder.AddAttribute(115, "class", "chim-card-content");
            builder.AddEventStopPropagationAttribute(116, "onclick", true);
            builder.AddAttribute(117, CssScope);

            builder.OpenElement(118, "div");
            builder.AddAttribute(119, "class", "chim-detail-grid");
            builder.AddAttribute(120, CssScope);

            // Rows whose value is empty are skipped, so each card shows only the fields it has.
            foreach (var column in GridColumns)
            {
                var value = GetPropertyValue(data, column.Prop);
                if (string.IsNullOrEmpty(value))
                    continue;

                builder.OpenElement(121, "div");
                builder.AddAttribute(122, "class", "chim-detail-item");
                builder.AddAttribute(123, CssScope);
                builder.AddMarkupContent(124, "<i class=\"las la-tag\" b-iq0xqnzbl5></i>\n");
                builder.OpenElement(125, "div");
                builder.AddAttribute(126, "class", "chim-detail-info");
                builder.AddAttribute(127, CssScope);
                builder.OpenElement(128, "span");
                builder.AddAttribute(129, "class", "chim-detail-label");
                builder.AddAttribute(130, CssScope);
                builder.AddContent(131, column.Header);
                builder.CloseElement();
                builder.AddMarkupContent(132, "\n");
                builder.OpenElement(133, "span");
                builder.AddAttribute(134, "class", "chim-detail-value");
                builder.AddAttribute(135, CssScope);
                builder.AddContent(136, FormatValue(value, column.Format));
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.OpenElement(137, "div");
            builder.AddAttribute(138, "class", "chim-actions");
            // Stopping propagation here too means an action button never also toggles the card.
            builder.AddEventStopPropagationAttribute(139, "onclick", true);
            builder.AddAttribute(140, CssScope);

            // Each button passes its action name to HandleCardClick; this component does not
            // perform the action itself.
            builder.OpenElement(141, "button");
            builder.AddAttribute(142, "class", "chim-action-btn chim-btn-success");
            builder.AddAttribute(143, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleCardClick("open", data)));
            builder.AddAttribute(144, CssScope);
            builder.AddMarkupContent(145, "<i class=\"las la-eye\" b-iq0xqnzbl5></i> ");
            builder.AddContent(146, Localizer["incele"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(147, "\n");

            builder.OpenElement(148, "button");
            builder.AddAttribute(149, "class", "chim-action-btn chim-btn-primary");
            builder.AddAttribute(150, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleCardClick("backup", data)));
            builder.AddAttribute(151, CssScope);
            builder.AddMarkupContent(152, "<i class=\"las la-copy\" b-iq0xqnzbl5></i> ");
            builder.AddContent(153, Localizer["kopyala"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(154, "\n");

            builder.OpenElement(155, "button");
            builder.AddAttribute(156, "class", "chim-action-btn chim-btn-danger");
            builder.AddAttribute(157, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleCardClick("delete", data)));
            builder.AddAttribute(158, CssScope);
            builder.AddMarkupContent(159, "<i class=\"las la-trash\" b-iq0xqnzbl5></i> ");
            builder.AddContent(160, Localizer["sil"].Value);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders first, previous, next and last buttons, a "current / total" indicator, the
        /// page-size select and the row-range text.
        /// </summary>
        private void RenderPagination(RenderTreeBuilder builder)
        {
            builder.OpenElement(161, "div");
            builder.AddAttribute(162, "class", "chim-pagination-footer");
            builder.AddAttribute(163, "id", "chimPaginationFooter");
            builder.AddAttribute(164, CssScope);

            builder.OpenElement(165, "div");
            builder.AddAttribute(166, "class", "chim-pagination-controls");
            builder.AddAttribute(167, CssScope);

            builder.OpenElement(168, "button");
            builder.AddAttribute(169, "class", "chim-page-btn");
            // The buttons are disabled at the bounds, and ChangePage also clamps, so a stray click
            // cannot leave the valid range.
            builder.AddAttribute(170, "disabled", currentPage <= 1);
            builder.AddAttribute(171, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(1)));
            builder.AddEventStopPropagationAttribute(172, "onclick", true);
            builder.AddAttribute(173, CssScope);
            builder.AddMarkupContent(174, "<i class=\"las la-angle-double-left\" b-iq0xqnzbl5></i>");
            builder.CloseElement();
            builder.AddMarkupContent(175, "\n");

            builder.OpenElement(176, "button");
            builder.AddAttribute(177, "class", "chim-page-btn");
            builder.AddAttribute(178, "disabled", currentPage <= 1);
            builder.AddAttribute(179, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(currentPage - 1)));
            builder.AddEventStopPropagationAttribute(180, "onclick", true);
            builder.AddAttribute(181, CssScope);
            builder.AddMarkupContent(182, "<i class=\"las la-angle-left\" b-iq0xqnzbl5></i>");
            builder.CloseElement();
            builder.AddMarkupContent(183, "\n");

            builder.OpenElement(184, "div");
            builder.AddAttribute(185, "class", "chim-page-info");
            builder.AddAttribute(186, CssScope);
            builder.OpenElement(187, "span");
            builder.AddAttribute(188, "class", "chim-page-current");
            builder.AddAttribute(189, CssScope);
            builder.AddContent(190, currentPage);
            builder.CloseElement();
            builder.AddMarkupContent(191, "\n");
            builder.AddMarkupContent(192, "<span class=\"chim-page-sep\" b-iq0xqnzbl5>/</span>\n");
            builder.OpenElement(193, "span");
            builder.AddAttribute(194, "class", "chim-page-total");
            builder.AddAttribute(195, CssScope);
            builder.AddContent(196, totalPages);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(197, "\n");

            builder.OpenElement(198, "button");
            builder.AddAttribute(199, "class", "chim-page-btn");
            builder.AddAttribute(200, "disabled", currentPage >= totalPages);
            builder.AddAttribute(201, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(currentPage + 1)));
            builder.AddEventStopPropagationAttribute(202, "onclick", true);
            builder.AddAttribute(203, CssScope);
            builder.AddMarkupContent(204, "<i class=\"las la-angle-right\" b-iq0xqnzbl5></i>");
            builder.CloseElement();
            builder.AddMarkupContent(205, "\n");

            builder.OpenElement(206, "button");
            builder.AddAttribute(207, "class", "chim-page-btn");
            builder.AddAttribute(208, "disabled", currentPage >= totalPages);
            builder.AddAttribute(209, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(totalPages)));
            builder.AddEventStopPropagationAttribute(210, "onclick", true);
            builder.AddAttribute(211, CssScope);
            builder.AddMarkupContent(212, "<i class=\"las la-angle-double-right\" b-iq0xqnzbl5></i>");
            builder.CloseElement();

            builder.CloseElement();
            builder.AddMarkupContent(213, "\n");

            builder.OpenElement(214, "div");
            builder.AddAttribute(215, "class", "chim-pagination-details");
            builder.AddAttribute(216, CssScope);

            // The selected option follows pageSize; a pageSize other than 20, 50 or 100 would
            // leave no option marked.
            builder.OpenElement(217, "select");
            builder.AddAttribute(218, "class", "chim-page-size");
            builder.AddAttribute(219, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnPageSizeChanged));
            // Stops click propagation on the select so opening it reaches no ancestor click
            // handler.
            builder.AddEventStopPropagationAttribute(220, "onclick", true);
            builder.AddAttribute(221, CssScope);

            builder.OpenElement(222, "option");
            builder.AddAttribute(223, "value", "20");
            builder.AddAttribute(224, "selected", pageSize == 20);
            builder.AddAttribute(225, CssScope);
            builder.AddContent(226, "20 " + Localizer["kayit"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(227, "\n");

            builder.OpenElement(228, "option");
            builder.AddAttribute(229, "value", "50");
            builder.AddAttribute(230, "selected", pageSize == 50);
            builder.AddAttribute(231, CssScope);
            builder.AddContent(232, "50 " + Localizer["kayit"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(233, "\n");

            builder.OpenElement(234, "option");
            builder.AddAttribute(235, "value", "100");
            builder.AddAttribute(236, "selected", pageSize == 100);
            builder.AddAttribute(237, CssScope);
            builder.AddContent(238, "100 " + Localizer["kayit"].Value);
            builder.CloseElement();

            builder.CloseElement();
            builder.AddMarkupContent(239, "\n");

            builder.OpenElement(240, "span");
            builder.AddAttribute(241, "class", "chim-page-text");
            builder.AddAttribute(242, CssScope);
            // Example: page 3 at size 20 with 45 rows shows "41-45 / 45"; Math.Min caps the end at
            // the total.
            builder.AddContent(243, (currentPage - 1) * pageSize + 1);
            builder.AddContent(244, "-");
            builder.AddContent(245, Math.Min(currentPage * pageSize, totalRowCount));
            builder.AddContent(246, " / ");
            builder.AddContent(247, totalRowCount);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Shown when not loading and the list is empty, which also covers failed requests and
        /// exceptions in LoadMobileData.
        /// </summary>
        private void RenderEmptyState(RenderTreeBuilder builder)
        {
            builder.OpenElement(248, "div");
            builder.AddAttribute(249, "class", "chim-empty-state");
            builder.AddAttribute(250, CssScope);
            builder.AddMarkupContent(251, "<i class=\"las la-inbox\" b-iq0xqnzbl5></i>\n");
            builder.OpenElement(252, "h3");
            builder.AddAttribute(253, CssScope);
            builder.AddContent(254, Localizer["veribulunamadi"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(255, "\n");
            builder.OpenElement(256, "p");
            builder.AddAttribute(257, CssScope);
            builder.AddContent(258, Localizer["secilenkriterlereuygunveribulunamadi"].Value);
            builder.CloseElement();
            builder.CloseElement();
        }

        #endregion

    }
}
