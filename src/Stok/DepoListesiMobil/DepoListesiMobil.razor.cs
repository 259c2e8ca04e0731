/*
 * Renders a mobile card list of AmbarModel records with expandable details, per-card actions and a
 * pager, building all markup by hand in BuildRenderTree. LoadMobileData posts to the ambar
 * pagerlist endpoint and stores the returned records in mobileDepoList and the server's totalCount
 * in totalRowCount, showing a loading panel while the request runs. Rendering slices
 * mobileDepoList by currentPage and pageSize, and expandedItems records which cards are open. Card
 * buttons are passed to the parent through OnItemClick. Page-size and search changes reset to page
 * one and reload from the server, while page navigation only re-slices the list already held.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using QUAVINEXModels.Models.Api;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Serilog;

namespace Client.Pages.Stok.DepoListesiMobil
{
    public class DepoListesiMobil : ComponentBase
    {
        [Inject]
        private IJSRuntime JSRuntime { get; set; }
        [Inject]
        private IStringLocalizer<Components.Resources.Resource> Localizer { get; set; }
        [Inject]
        Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject]
        MessageBoxManager messageBoxManager { get; set; }
        [Inject]
        private AuthenticationStateProvider authProvider { get; set; }
        [Inject]
        HttpClient HttpClient { get; set; }
        [Inject]
        private TabLayoutManager TabPageManager { get; set; }
        [Inject]
        EnumService EnumService { get; set; }
        [Inject]
        DateTimeService DateTimeService { get; set; }
        [Inject]
        private IJSRuntime JsRuntime { get; set; }
        [Inject]
        AuthStateMonitorService AuthMonitor { get; set; }


        #region [Parametreler]

        [Inject]
        ParametreService parametreler { get; set; }

        [Inject]
        NavigationManager Navigation { get; set; }
        [Inject]
        ShortcutManager ShortcutManager { get; set; }
        [Inject]
        ApiService Api { get; set; }
        [Inject]
        LoadingManager LoadingManager { get; set; }
        [Inject]
        Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }
        [Parameter]
        public DevExpress.Blazor.GridDetailRowTemplateContext context { get; set; }
        [Parameter]
        public EventCallback<(string action, AmbarModel item)> OnItemClick { get; set; }
        [Parameter]
        public EventCallback<AmbarModel> OnSelect { get; set; }
        #endregion

        #region [Değişkenler]

        [Parameter]
        public string SearchText { get; set; } = "";
        [Parameter] public bool IsFirstRow { get; set; }
        [Parameter] public int TotalRows { get; set; }
        [Parameter] public EventCallback<string> SearchTextChanged { get; set; }
        [Parameter] public int FilteredCount { get; set; }
        private int totalRowCount;
        [Parameter]
        public bool FromPopup { get; set; }
        /// <summary>
        /// Starts true, so the first render shows the spinner rather than the empty state. It stays
        /// visible until the finally block of LoadMobileData clears it.
        /// </summary>
        private bool LoadingPanelVisible { get; set; } = true;
        /// <summary>
        /// Initialised to an empty list so BuildRenderTree can call Any on it before any load.
        /// Every path through LoadMobileData replaces it with a non-null list.
        /// </summary>
        private List<AmbarModel> mobileDepoList = new();
        private string mobileSearchText = "";
        private int currentPage = 1;
        private int pageSize = 20;
        /// <summary>
        /// Holds the cards currently shown expanded, matched by the equality that AmbarModel
        /// provides. ChangePage clears it, so a new page starts with every card collapsed.
        /// </summary>
        private HashSet<AmbarModel> expandedItems = new();
        /// <summary>
        /// Formatted with "N" as 32 hex digits without dashes. It is appended to element ids so
        /// that several instances of this component on one page get distinct container and footer
        /// ids.
        /// </summary>
        private string uniqueId = Guid.NewGuid().ToString("N");

        #endregion

        #region [Görünüm]

        /// <summary>
        /// Written as a bare attribute on every element, including those inside raw markup strings.
        /// This lets style rules keyed to that attribute match the hand-built markup.
        /// </summary>
        private const string ScopeId = "b-3gp7wbt02a";

        /// <summary>
        /// Choices offered in the page-size selector. The default pageSize of 20 matches the first
        /// entry, so that option starts selected.
        /// </summary>
        private static readonly int[] PageSizeOptions = { 20, 50, 100 };

        /// <summary>
        /// Three exclusive states in priority order: loading spinner, then the card list when there
        /// is at least one record, otherwise the empty state. Because the loading check comes
        /// first, stale cards are hidden during a reload.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mobile-stokgiris-container");
            builder.AddAttribute(2, ScopeId);

            if (LoadingPanelVisible)
            {
                // Each helper opens its own region, so it can number its frames from zero without
                // clashing with the sequence numbers used here.
                builder.OpenRegion(3);
                RenderLoading(builder);
                builder.CloseRegion();
            }
            else if (mobileDepoList != null && mobileDepoList.Any())
            {
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "sales-list-container");
                builder.AddAttribute(6, "id", "salesContainer-" + uniqueId);
                builder.AddAttribute(7, ScopeId);

                foreach (var data in PagedDepoList)
                {
                    builder.OpenRegion(8);
                    RenderCard(builder, data);
                    builder.CloseRegion();
                }

                // The footer appears only when there is more than one page. A totalRowCount of 0
                // gives totalPages 1, so no pager is drawn for an empty or failed load.
                if (totalPages > 1)
                {
                    builder.OpenRegion(9);
                    RenderPagination(builder);
                    builder.CloseRegion();
                }

                builder.CloseElement();
            }
            else
            {
                builder.OpenRegion(10);
                RenderEmptyState(builder);
                builder.CloseRegion();
            }

            builder.CloseElement();
        }

        private void RenderLoading(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "loading-overlay");
            builder.AddAttribute(2, ScopeId);
            builder.AddMarkupContent(3,
                $"<div class=\"loading-spinner\" {ScopeId}>" +
                $"<div class=\"spinner-ring\" {ScopeId}></div>" +
                $"<div class=\"spinner-ring\" {ScopeId}></div>" +
                $"<div class=\"spinner-ring\" {ScopeId}></div></div>");
            builder.OpenElement(4, "p");
            builder.AddAttribute(5, "class", "loading-text");
            builder.AddAttribute(6, ScopeId);
            builder.AddContent(7, Localizer["verileryukleniyor"].Value + "...");
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The whole card toggles expansion on click. The header always shows kod plus the adi and
        /// tip values, and the detail section is rendered only while the card is in expandedItems.
        /// </summary>
        private void RenderCard(RenderTreeBuilder builder, AmbarModel data)
        {
            var expanded = IsExpanded(data);

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "sales-card " + (expanded ? "expanded" : ""));
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleExpand(data)));
            builder.AddAttribute(3, ScopeId);

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "card-header-section");
            builder.AddAttribute(6, ScopeId);

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "card-header-main");
            builder.AddAttribute(9, ScopeId);

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "card-title-row");
            builder.AddAttribute(12, ScopeId);
            builder.OpenElement(13, "h3");
            builder.AddAttribute(14, "class", "card-title");
            builder.AddAttribute(15, ScopeId);
            builder.AddContent(16, data.kod);
            builder.CloseElement();
            builder.AddMarkupContent(17, $"<i class=\"las la-chevron-down expand-icon\" {ScopeId}></i>");
            builder.CloseElement();

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "card-quick-stats");
            builder.AddAttribute(20, ScopeId);
            builder.OpenRegion(21);
            // Null adi or tip values display as "-" so the stat row keeps its layout.
            RenderQuickStat(builder, "primary", Localizer["bordrotarihi"].Value, data.adi ?? "-");
            builder.CloseRegion();
            builder.OpenRegion(22);
            RenderQuickStat(builder, "secondary", Localizer["islemtarihi"].Value, data.tip ?? "-");
            builder.CloseRegion();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            if (expanded)
            {
                builder.OpenRegion(23);
                RenderCardContent(builder, data);
                builder.CloseRegion();
            }

            builder.CloseElement();
        }

        private void RenderQuickStat(RenderTreeBuilder builder, string kind, string label, string value)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "quick-stat " + kind);
            builder.AddAttribute(2, ScopeId);
            builder.OpenElement(3, "span");
            builder.AddAttribute(4, "class", "stat-label");
            builder.AddAttribute(5, ScopeId);
            builder.AddContent(6, label);
            builder.CloseElement();
            builder.OpenElement(7, "span");
            builder.AddAttribute(8, "class", "stat-value");
            builder.AddAttribute(9, ScopeId);
            builder.AddContent(10, value);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The detail block stops click propagation, so taps on details or buttons do not reach the
        /// card's toggle handler and collapse it. Each GridColumns entry is read by reflection, and
        /// entries whose value is null or empty are left out entirely rather than shown blank.
        /// </summary>
        private void RenderCardContent(RenderTreeBuilder builder, AmbarModel data)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card-content");
            builder.AddEventStopPropagationAttribute(2, "onclick", true);
            builder.AddAttribute(3, ScopeId);

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "detail-grid");
            builder.AddAttribute(6, ScopeId);

            // GridColumns is an expression-bodied property, so a new list with freshly localized
            // labels is built on each access.
            foreach (var column in GridColumns)
            {
                var value = GetPropertyValue(data, column.PropertyName);
                if (string.IsNullOrEmpty(value))
                    continue;

                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "detail-item");
                builder.AddAttribute(9, ScopeId);
                builder.AddMarkupContent(10, $"<i class=\"las la-tag\" {ScopeId}></i>");
                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class", "detail-info");
                builder.AddAttribute(13, ScopeId);
                builder.OpenElement(14, "span");
                builder.AddAttribute(15, "class", "detail-label");
                builder.AddAttribute(16, ScopeId);
                builder.AddContent(17, column.Label);
                builder.CloseElement();
                builder.OpenElement(18, "span");
                builder.AddAttribute(19, "class", "detail-value");
                builder.AddAttribute(20, ScopeId);
                builder.AddContent(21, FormatValue(value, column.Format));
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "card-actions-grid");
            // Stops click propagation a second time around the buttons, so pressing "open" or
            // "delete" fires only HandleCardClick and does not also toggle the card.
            builder.AddEventStopPropagationAttribute(24, "onclick", true);
            builder.AddAttribute(25, ScopeId);

            builder.OpenElement(26, "button");
            builder.AddAttribute(27, "class", "action-btn-sg btn-success-custom");
            builder.AddAttribute(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleCardClick("open", data)));
            builder.AddAttribute(29, ScopeId);
            builder.AddMarkupContent(30, $"<i class=\"las la-eye fs-1\" {ScopeId}></i> ");
            builder.AddContent(31, Localizer["incele"].Value);
            builder.CloseElement();

            builder.OpenElement(32, "button");
            builder.AddAttribute(33, "class", "action-btn-sg btn-danger-custom");
            builder.AddAttribute(34, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleCardClick("delete", data)));
            builder.AddAttribute(35, ScopeId);
            builder.AddMarkupContent(36, $"<i class=\"las la-trash fs-1\" {ScopeId}></i> ");
            builder.AddContent(37, Localizer["sil"].Value);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Previous and first buttons are disabled on page 1, and next and last on the final page.
        /// The text shows the record range. For example, with totalRowCount 45, pageSize 20 and
        /// currentPage 3, it shows 41-45 / 45: (3-1)*20+1 = 41 and Math.Min(60, 45) = 45.
        /// </summary>
        private void RenderPagination(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "pagination-footer");
            builder.AddAttribute(2, "id", "paginationFooter-" + uniqueId);
            builder.AddAttribute(3, ScopeId);

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "pagination-controls");
            builder.AddAttribute(6, ScopeId);

            builder.OpenRegion(7);
            RenderPagerButton(builder, currentPage <= 1, () => ChangePage(1), "la-angle-double-left");
            builder.CloseRegion();
            builder.OpenRegion(8);
            RenderPagerButton(builder, currentPage <= 1, () => ChangePage(currentPage - 1), "la-angle-left");
            builder.CloseRegion();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "pagination-info");
            builder.AddAttribute(11, ScopeId);
            builder.OpenElement(12, "span");
            builder.AddAttribute(13, "class", "current-page");
            builder.AddAttribute(14, ScopeId);
            builder.AddContent(15, currentPage);
            builder.CloseElement();
            builder.AddMarkupContent(16, $"<span class=\"separator\" {ScopeId}>/</span>");
            builder.OpenElement(17, "span");
            builder.AddAttribute(18, "class", "total-pages");
            builder.AddAttribute(19, ScopeId);
            builder.AddContent(20, totalPages);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenRegion(21);
            RenderPagerButton(builder, currentPage >= totalPages, () => ChangePage(currentPage + 1), "la-angle-right");
            builder.CloseRegion();
            builder.OpenRegion(22);
            RenderPagerButton(builder, currentPage >= totalPages, () => ChangePage(totalPages), "la-angle-double-right");
            builder.CloseRegion();

            builder.CloseElement();

            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "pagination-details");
            builder.AddAttribute(25, ScopeId);

            builder.OpenElement(26, "select");
            builder.AddAttribute(27, "class", "page-size-selector");
            // Changing the size goes through OnPageSizeChanged, which resets to page 1 and
            // reloads. Each option is marked selected when it equals the current pageSize.
            builder.AddAttribute(28, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnPageSizeChanged));
            builder.AddAttribute(29, ScopeId);
            foreach (var size in PageSizeOptions)
            {
                builder.OpenElement(30, "option");
                builder.AddAttribute(31, "value", size.ToString());
                builder.AddAttribute(32, "selected", pageSize == size);
                builder.AddAttribute(33, ScopeId);
                builder.AddContent(34, size + " " + Localizer["kayıt"].Value);
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.OpenElement(35, "span");
            builder.AddAttribute(36, "class", "pagination-text");
            builder.AddAttribute(37, ScopeId);
            builder.AddContent(38, (currentPage - 1) * pageSize + 1);
            builder.AddContent(39, "-");
            builder.AddContent(40, Math.Min(currentPage * pageSize, totalRowCount));
            builder.AddContent(41, " ");
            builder.AddMarkupContent(42, $"<span class=\"separator\" {ScopeId}>/</span> ");
            builder.AddContent(43, totalRowCount);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Wraps the async page-change delegate in an EventCallback bound to this component, so
        /// this component re-renders after the click completes. The disabled flag only blocks the
        /// browser click; ChangePage repeats the range check.
        /// </summary>
        private void RenderPagerButton(RenderTreeBuilder builder, bool disabled, Func<Task> onClick, string icon)
        {
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "class", "pagination-btn");
            builder.AddAttribute(2, "disabled", disabled);
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddAttribute(4, ScopeId);
            builder.AddMarkupContent(5, $"<i class=\"las {icon}\" {ScopeId}></i>");
            builder.CloseElement();
        }

        private void RenderEmptyState(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "empty-state");
            builder.AddAttribute(2, ScopeId);
            builder.AddMarkupContent(3, $"<i class=\"las la-inbox\" {ScopeId}></i>");
            builder.OpenElement(4, "h3");
            builder.AddAttribute(5, ScopeId);
            builder.AddContent(6, Localizer["veribulunamadi"].Value);
            builder.CloseElement();
            builder.OpenElement(7, "p");
            builder.AddAttribute(8, ScopeId);
            builder.AddContent(9, Localizer["secilenkriterlereuygunveribulunamadi"].Value);
            builder.CloseElement();
            builder.CloseElement();
        }

        #endregion

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await Task.CompletedTask;
            }
        }

        /// <summary>
        /// Input that does not parse as an int is ignored and leaves the page size and current page
        /// unchanged. A valid size returns to page 1 so the current page cannot point past the new
        /// last page.
        /// </summary>
        private async Task OnPageSizeChanged(ChangeEventArgs e)
        {
            if (int.TryParse(e.Value?.ToString(), out int newPageSize))
            {
                pageSize = newPageSize;
                currentPage = 1;
                await LoadMobileData();
            }
        }

        /// <summary>
        /// Every entry has an empty Format, so FormatValue returns these values as they are. The
        /// second item of each tuple must match an AmbarModel property name exactly, or
        /// GetPropertyValue yields "" and the row is skipped.
        /// </summary>
        private List<(string Label, string PropertyName, string Format)> GridColumns => new()
        {
            (Localizer["bordronosu"], "kod", ""),
            (Localizer["bordrotarihi"], "adi", ""),
            (Localizer["islemtarihi"], "tip", "")
        };
        private bool IsExpanded(AmbarModel item)
        {
            return expandedItems.Contains(item);
        }

        /// <summary>
        /// Adds or removes the item from expandedItems, then asks for a re-render so the card's
        /// expanded class and detail section reflect the change.
        /// </summary>
        private void ToggleExpand(AmbarModel item)
        {
            if (expandedItems.Contains(item))
                expandedItems.Remove(item);
            else
                expandedItems.Add(item);

            StateHasChanged();
        }



        /// <summary>
        /// Stores the typed text, returns to page 1 and reloads. ClearMobileSearch below follows
        /// the same order with an empty string.
        /// </summary>
        private async Task OnSearchInput(ChangeEventArgs e)
        {
            mobileSearchText = e.Value?.ToString() ?? "";
            currentPage = 1;
            await LoadMobileData();
        }

        private async Task ClearMobileSearch()
        {
            this.mobileSearchText = "";
            currentPage = 1;
            await LoadMobileData();
        }

        /// <summary>
        /// Passes the action name ("open" or "delete") and the record to the parent. When no
        /// handler is bound, the click does nothing.
        /// </summary>
        private async Task HandleCardClick(string action, AmbarModel item)
        {
            if (OnItemClick.HasDelegate)
            {
                await OnItemClick.InvokeAsync((action, item));
            }
        }

        /// <summary>
        /// Looks the property up by name on AmbarModel. A missing property or a null value both
        /// become "", which RenderCardContent treats as "do not show".
        /// </summary>
        private string GetPropertyValue(AmbarModel item, string propName)
        {
            var prop = typeof(AmbarModel).GetProperty(propName);
            return prop?.GetValue(item)?.ToString() ?? "";
        }

        /// <summary>
        /// Applies a .NET numeric format only when one is given and the text parses as a decimal in
        /// the current culture. Otherwise the original text is returned. For example, "12.5" with
        /// "N2" becomes "12.50" under a culture that uses a dot as the decimal separator.
        /// </summary>
        private string FormatValue(string value, string format)
        {
            if (string.IsNullOrEmpty(format)) return value;

            if (decimal.TryParse(value, out decimal numValue))
            {
                return numValue.ToString(format);
            }

            return value;
        }

        /// <summary>
        /// Public entry point for (re)loading. It shows the loading panel, posts an empty JSON
        /// array, and on any outcome leaves mobileDepoList non-null and totalRowCount consistent
        /// with it: 0 on a non-success status or an exception. The finally block always hides the
        /// panel and re-renders. StateHasChanged goes through InvokeAsync so the method also works
        /// when called from outside this component's own event handlers.
        /// </summary>
        public async Task LoadMobileData()
        {
            try
            {
                LoadingPanelVisible = true;
                await InvokeAsync(StateHasChanged);

                // Token'ı authProvider'dan al
                var token = ((CustomAuthStateProvider)authProvider).UserToken;
                var httpClient = Api.GetHttpClient(token);
                // ToAbsoluteUri resolves a relative ApiHelper.BaseAddress against the app's base
                // URI and keeps an absolute one as it is.
                var url = Navigation.ToAbsoluteUri($"{ApiHelper.BaseAddress}/ambar/pagerlist");
                var content = new StringContent("[]", Encoding.UTF8, "application/json");
                var response = await httpClient.PostAsync(url, content);

                if (response.IsSuccessStatusCode)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    var loadOptions = JsonConvert.DeserializeObject<DevExtremeLoadResult>(result);

                    // Total row count'u kaydet
                    totalRowCount = loadOptions?.totalCount ?? 0;

                    // Each element of data arrives as an untyped Newtonsoft object. Round-tripping
                    // it through a JSON string converts it into an AmbarModel. A missing data
                    // array yields an empty list, not null.
                    mobileDepoList = loadOptions?.data?
                        .Select(d => JsonConvert.DeserializeObject<AmbarModel>(JsonConvert.SerializeObject(d)))
                        .ToList() ?? new List<AmbarModel>();
                }
                else
                {
                    mobileDepoList = new List<AmbarModel>();
                    totalRowCount = 0;
                }
            }
            catch (Exception ex)
            {
                // Only the message is written to the console. The user sees the empty state rather
                // than an error dialog.
                Console.WriteLine($"Mobil veri yükleme hatası: {ex.Message}");
                mobileDepoList = new List<AmbarModel>();
                totalRowCount = 0;
            }
            finally
            {
                LoadingPanelVisible = false;
                await InvokeAsync(StateHasChanged);
            }
        }

        /// <summary>
        /// Receives the endpoint's envelope. The lowercase property names match the JSON keys data
        /// and totalCount.
        /// </summary>
        private class DevExtremeLoadResult
        {
            public object[] data { get; set; }
            public int totalCount { get; set; }
        }

        #region [Sayfalama Metodları]

        /// <summary>
        /// Paging is done in memory over the loaded list. For example, with currentPage 3 and
        /// pageSize 20, the code skips 40 items and takes up to 20. The result is a new list on
        /// each access.
        /// </summary>
        private List<AmbarModel> PagedDepoList =>
            mobileDepoList.Skip((currentPage - 1) * pageSize).Take(pageSize).ToList();

        /// <summary>
        /// Uses the server's totalCount rather than the number of loaded items. For example, 45
        /// rows with pageSize 20 give Math.Ceiling(2.25) = 3. The value never drops below 1, so
        /// currentPage 1 is always in range.
        /// </summary>
        private int totalPages =>
            totalRowCount > 0 ? (int)Math.Ceiling((double)totalRowCount / pageSize) : 1;

        /// <summary>
        /// Ignores targets outside 1..totalPages and the current page, so repeated or stray clicks
        /// do no work. Changing page does not call the server; it only re-slices mobileDepoList and
        /// collapses all cards.
        /// </summary>
        private async Task ChangePage(int newPage)
        {
            if (newPage < 1 || newPage > totalPages || newPage == currentPage)
                return;

            currentPage = newPage;
            expandedItems.Clear();
            await InvokeAsync(StateHasChanged);
        }

        #endregion
    }
}
