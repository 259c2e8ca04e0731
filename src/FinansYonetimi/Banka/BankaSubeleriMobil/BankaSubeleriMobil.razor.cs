/*
 * Shows bank branches as a paged list of expandable cards for a mobile layout. LoadMobileData
 * fetches the whole list in one request and stores it with its count, showing a spinner until the
 * request finishes. Rendering then takes one page from the stored list. Tapping a card adds it to
 * or removes it from the expanded set. An expanded card shows a row for each branch property that
 * has a value, plus buttons that send an action name and the branch to the parent through
 * OnItemClick. Paging and the page-size selector only change currentPage and pageSize, so moving
 * between pages makes no new request.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Client.Pages.FinansYonetimi.Banka.BankaSubeleriMobil
{
    public class BankaSubeleriMobil : ComponentBase
    {

        /// <summary>
        /// Row count of the loaded list, set only in LoadMobileData (zero on any failure);
        /// totalPages, the last-page button and the "Toplam … arası" footer text all read it.
        /// </summary>
        int totalRowCount = 0;
        /// <summary>
        /// Builds the markup in three states: a spinner while loading, the card list plus
        /// pagination footer when rows exist, and otherwise nothing but the trailing style block.
        /// Sequence numbers are fixed per source position, so every loop iteration reuses the same
        /// numbers and Blazor matches sibling cards by their position.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            if (LoadingPanelVisible)
            {
                __builder.AddMarkupContent(0, "<div class=\"text-center p-4\"><div class=\"spinner-border text-primary\" role=\"status\"><span class=\"visually-hidden\">Yükleniyor...</span></div>\r\n        <p class=\"mt-2\">Veriler yükleniyor...</p></div>");
            }
            else if (mobileBankaSubeleriList != null && System.Linq.Enumerable.Any<QUAVINEXModels.Models.Api.BankaSubeModel>(mobileBankaSubeleriList))
            {
                __builder.OpenElement(1, "div");
                __builder.AddAttribute(2, "class", "fatura-list-container");
                __builder.AddAttribute(3, "id", "faturaContainer");

                // Only the current page's slice is rendered, so with pageSize 20 at most 20 cards
                // exist in the DOM at once.
                foreach (var data in PagedFaturaList)
                {
                    __builder.OpenElement(5, "div");
                    __builder.AddAttribute(6, "class", "stok-card " + (IsExpanded(data) ? "expanded" : "collapsed"));
                    // The callback targets this component, so Blazor re-renders it after
                    // ToggleExpand runs; that is why ToggleExpand itself never calls
                    // StateHasChanged.
                    __builder.AddAttribute(7, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => ToggleExpand(data)));

                    __builder.OpenElement(8, "div");
                    __builder.AddAttribute(9, "class", "card-header-section");

                    __builder.OpenElement(10, "div");
                    __builder.AddAttribute(11, "class", "card-main-info");

                    __builder.OpenElement(12, "div");
                    __builder.AddAttribute(13, "class", "card-title-row d-flex justify-content-between");

                    __builder.OpenElement(14, "div");

                    __builder.OpenElement(15, "h3");
                    __builder.AddAttribute(16, "class", "card-title");
                    __builder.AddContent(17, data.adi);
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(18, "\r\n                            ");
                    __builder.OpenElement(19, "div");
                    __builder.AddAttribute(20, "class", "card-meta-row");

                    __builder.OpenElement(21, "span");
                    __builder.AddAttribute(22, "class", "card-code");
                    __builder.AddContent(23, data.banka_adi);
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();

                    // The detail section exists only for cards in expandedItems; collapsing a card
                    // removes its rows from the markup rather than hiding them.
                    if (IsExpanded(data))
                    {
                        __builder.OpenElement(24, "div");
                        __builder.AddAttribute(25, "class", "card-content");
                        // Stopping propagation here keeps clicks on the detail rows from bubbling
                        // up to the card's handler, which would otherwise collapse the card
                        // whenever its content is tapped.
                        __builder.AddEventStopPropagationAttribute(26, "onclick", true);

                        // GridColumns rebuilds the column list on every access, so each expanded
                        // card localizes the labels again during each render.
                        foreach (var column in GridColumns)
                        {
                            string value = GetPropertyValue(data, column.Item2);
                            // A property that is missing, null or an empty string yields "" from
                            // GetPropertyValue, so that label is left out rather than shown blank.
                            if (!string.IsNullOrEmpty(value))
                            {
                                __builder.OpenElement(27, "div");
                                __builder.AddAttribute(28, "class", "info-row");

                                __builder.OpenElement(29, "span");
                                __builder.AddAttribute(30, "class", "info-label");
                                __builder.AddMarkupContent(31, "<i class=\"las la-tag\"></i> ");
                                __builder.AddContent(32, column.Item1);
                                __builder.CloseElement();
                                __builder.AddMarkupContent(33, "\r\n                                    ");
                                __builder.OpenElement(34, "span");
                                __builder.AddAttribute(35, "class", "info-value");
                                __builder.AddContent(36, FormatValue(value, column.Item3));
                                __builder.CloseElement();
                                __builder.CloseElement();
                            }
                        }

                        __builder.OpenElement(37, "div");
                        __builder.AddAttribute(38, "class", "card-actions");
                        __builder.AddEventStopPropagationAttribute(39, "onclick", true);
                        __builder.OpenElement(40, "button");
                        __builder.AddAttribute(41, "class", "action-btn btn-success");
                        // HandleCardClick forwards ("open", data) to the parent; the "delete"
                        // button below uses the same path, and this component does not remove
                        // anything itself.
                        __builder.AddAttribute(42, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => HandleCardClick("open", data)));
                        __builder.AddMarkupContent(43, "<i class=\"las la-eye fs-1\"></i> İncele\r\n                            ");
                        __builder.CloseElement();
                        __builder.AddMarkupContent(44, "\r\n                            ");
                        __builder.OpenElement(45, "button");
                        __builder.AddAttribute(46, "class", "action-btn btn-danger");
                        __builder.AddAttribute(47, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => HandleCardClick("delete", data)));
                        __builder.AddMarkupContent(48, "<i class=\"las la-trash fs-1\"></i> Sil\r\n                            ");
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }

                    __builder.CloseElement();
                }

                // Inside this branch the loading panel is already hidden and the list is
                // non-empty, so the footer renders whenever the cards do.
                if (!LoadingPanelVisible && mobileBankaSubeleriList != null && System.Linq.Enumerable.Any<QUAVINEXModels.Models.Api.BankaSubeModel>(mobileBankaSubeleriList))
                {
                    __builder.OpenElement(49, "div");
                    __builder.AddAttribute(50, "class", "pagination-footer");
                    __builder.AddAttribute(51, "id", "paginationFooter");
                    __builder.AddAttribute(52, "style", "transition: transform 0.3s;");

                    __builder.OpenElement(53, "div");
                    __builder.AddAttribute(54, "class", "mobile-pagination");

                    __builder.OpenElement(55, "button");
                    __builder.AddAttribute(56, "class", "pagination-btn");
                    // Blazor omits a boolean attribute whose value is false, so the button is
                    // disabled only on page 1.
                    __builder.AddAttribute(57, "disabled", currentPage <= 1);
                    __builder.AddAttribute(58, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => ChangePage(1)));
                    __builder.AddEventStopPropagationAttribute(59, "onclick", true);
                    __builder.AddMarkupContent(60, "<i class=\"las la-angle-double-left fs-3\"></i>");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(61, "\r\n\r\n                    ");
                    __builder.OpenElement(62, "button");
                    __builder.AddAttribute(63, "class", "pagination-btn");
                    __builder.AddAttribute(64, "disabled", currentPage <= 1);
                    // ChangePage clamps its argument, so even a stale currentPage - 1 of 0 lands
                    // on page 1.
                    __builder.AddAttribute(65, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => ChangePage(currentPage - 1)));
                    __builder.AddEventStopPropagationAttribute(66, "onclick", true);
                    __builder.AddMarkupContent(67, "<i class=\"las la-angle-left fs-3\"></i>");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(68, "\r\n\r\n                    ");
                    __builder.OpenElement(69, "div");
                    __builder.AddAttribute(70, "class", "pagination-info");
                    __builder.OpenElement(71, "span");
                    __builder.AddAttribute(72, "class", "current-page");
                    __builder.AddContent(73, currentPage);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(74, "\r\n                        ");
                    __builder.AddMarkupContent(75, "<span class=\"separator\">/</span>\r\n                        ");
                    __builder.OpenElement(76, "span");
                    __builder.AddAttribute(77, "class", "total-pages");
                    __builder.AddContent(78, totalPages);
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(79, "\r\n\r\n                    ");
                    __builder.OpenElement(80, "button");
                    __builder.AddAttribute(81, "class", "pagination-btn");
                    // totalPages is at least 1, so with a single page both forward buttons are
                    // disabled along with the backward ones.
                    __builder.AddAttribute(82, "disabled", currentPage >= totalPages);
                    __builder.AddAttribute(83, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => ChangePage(currentPage + 1)));
                    __builder.AddEventStopPropagationAttribute(84, "onclick", true);
                    __builder.AddMarkupContent(85, "<i class=\"las la-angle-right fs-3\"></i>");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(86, "\r\n\r\n                    ");
                    __builder.OpenElement(87, "button");
                    __builder.AddAttribute(88, "class", "pagination-btn");
                    __builder.AddAttribute(89, "disabled", currentPage >= totalPages);
                    __builder.AddAttribute(90, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => ChangePage(totalPages)));
                    __builder.AddEventStopPropagationAttribute(91, "onclick", true);
                    __builder.AddMarkupContent(92, "<i class=\"las la-angle-double-right fs-3\"></i>");
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(93, "\r\n\r\n                ");
                    __builder.OpenElement(94, "div");
                    __builder.AddAttribute(95, "class", "pagination-details");

                    __builder.OpenElement(96, "select");
                    __builder.AddAttribute(97, "class", "page-size-selector");
                    // The option values "20", "50" and "100" are parsed by OnPageSizeChanged; the
                    // selected flags below keep the dropdown showing the current pageSize after a
                    // re-render.
                    __builder.AddAttribute(98, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, OnPageSizeChanged));
                    __builder.AddEventStopPropagationAttribute(99, "onclick", true);

                    __builder.OpenElement(100, "option");
                    __builder.AddAttribute(101, "value", "20");
                    __builder.AddAttribute(102, "selected", pageSize == 20);
                    __builder.AddMarkupContent(103, "20 kayıt");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(104, "\r\n                        ");
                    __builder.OpenElement(105, "option");
                    __builder.AddAttribute(106, "value", "50");
                    __builder.AddAttribute(107, "selected", pageSize == 50);
                    __builder.AddMarkupContent(108, "50 kayıt");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(109, "\r\n                        ");
                    __builder.OpenElement(110, "option");
                    __builder.AddAttribute(111, "value", "100");
                    __builder.AddAttribute(112, "selected", pageSize == 100);
                    __builder.AddMarkupContent(113, "100 kayıt");
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(114, "\r\n\r\n                    ");
                    __builder.OpenElement(115, "span");
                    __builder.AddAttribute(116, "class", "pagination-text");
                    __builder.AddMarkupContent(117, "\r\n                        Toplam ");
                    __builder.AddContent(118, totalRowCount);
                    __builder.AddMarkupContent(119, " kayıtta\r\n                        ");
                    // First shown row number, one-based: with 45 rows, pageSize 20 and page 3 this
                    // gives (3-1)*20+1 = 41.
                    __builder.AddContent(120, (((currentPage - 1) * pageSize) + 1));
                    __builder.AddMarkupContent(121, "-\r\n                        ");
                    // Last shown row number, capped by the row count: for the same case
                    // Math.Min(60, 45) gives 45, so the text reads "41-45".
                    __builder.AddContent(122, Math.Min(currentPage * pageSize, totalRowCount));
                    __builder.AddMarkupContent(123, " arası gösteriliyor\r\n                    ");
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                }

                __builder.CloseElement();
            }
            // Emitted in every state, including while loading. It defines the CSS variables the
            // card and pagination styles use, with darker values overriding them when an ancestor
            // carries data-bs-theme="dark".
            __builder.AddMarkupContent(124, "<style>\r\n    :root {\r\n        --primary-gradient: linear-gradient(135deg, #667eea 0%, #764ba2 100%);\r\n        --success-gradient: linear-gradient(135deg, #48bb78 0%, #38a169 100%);\r\n        --danger-gradient: linear-gradient(135deg, #f56565 0%, #e53e3e 100%);\r\n        --card-bg: #ffffff;\r\n        --card-header-bg: linear-gradient(135deg, #f7fafc 0%, #edf2f7 100%);\r\n        --search-bg: linear-gradient(135deg, #667eea 0%, #764ba2 100%);\r\n        --text-primary: #1a202c;\r\n        --text-secondary: #4a5568;\r\n        --text-muted: #718096;\r\n        --border-color: #e2e8f0;\r\n        --info-row-bg: #f7fafc;\r\n        --shadow-sm: 0 2px 8px rgba(0, 0, 0, 0.08);\r\n        --shadow-md: 0 4px 16px rgba(102, 126, 234, 0.2);\r\n    }\r\n\r\n    [data-bs-theme=\"dark\"] {\r\n        --card-bg: #1e293b;\r\n        --card-header-bg: linear-gradient(135deg, #334155 0%, #1e293b 100%);\r\n        --text-primary: #f1f5f9;\r\n        --text-secondary: #cbd5e1;\r\n        --text-muted: #94a3b8;\r\n        --border-color: #334155;\r\n        --info-row-bg: #0f172a;\r\n        --shadow-sm: 0 2px 8px rgba(0, 0, 0, 0.3);\r\n        --shadow-md: 0 4px 16px rgba(0, 0, 0, 0.4);\r\n    }\r\n</style>");
        }

        [Parameter] public GridDetailRowTemplateContext context { get; set; }
        /// <summary>
        /// Receives the action string ("open" or "delete") together with the branch the button
        /// belongs to.
        /// </summary>
        [Parameter] public EventCallback<(string action, BankaSubeModel item)> OnItemClick { get; set; }
        [Parameter] public string SearchText { get; set; } = "";
        [Parameter] public EventCallback<BankaSubeModel> OnSelect { get; set; }
        [Parameter] public bool IsFirstRow { get; set; }
        [Parameter] public int TotalRows { get; set; }
        /// <summary>
        /// Invoked with an empty string by ClearSearch so the parent can reset its bound search
        /// text.
        /// </summary>
        [Parameter] public EventCallback<string> SearchTextChanged { get; set; }
        [Parameter] public int FilteredCount { get; set; }
        [Parameter] public bool FromPopup { get; set; }


        // Değişkenler
        private bool LoadingPanelVisible { get; set; } = true;
        /// <summary>
        /// Holds every loaded branch; LoadMobileData replaces it with a new list on every path, and
        /// paging only reads it.
        /// </summary>
        private List<BankaSubeModel> mobileBankaSubeleriList = new List<BankaSubeModel>();
        private int currentPage = 1;
        private int pageSize = 20;
        /// <summary>
        /// Expanded state is tracked per model instance using the model's equality, so it survives
        /// paging: a card expanded on page 1 is still open when the user returns.
        /// </summary>
        private HashSet<BankaSubeModel> expandedItems = new HashSet<BankaSubeModel>();
        private bool paginationVisible = true;

        // Helper
        public void SetPaginationVisible(bool visible)
        {
            // Stores the flag and requests a re-render so the change is picked up on the next
            // render.
            paginationVisible = visible;
            StateHasChanged();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Runs the script setup once, on the first render, and only if rows are already loaded
            // at that point.
            if (firstRender && mobileBankaSubeleriList != null && mobileBankaSubeleriList.Any())
            {
                // The DotNetObjectReference lets the "initScrollPagination" script call back into
                // this component instance.
                await JSRuntime.InvokeVoidAsync("initScrollPagination", DotNetObjectReference.Create(this));
            }
        }

        private async Task OnPageSizeChanged(ChangeEventArgs e)
        {
            // A value that does not parse as an integer leaves both pageSize and currentPage
            // unchanged.
            if (int.TryParse(e.Value?.ToString(), out int newSize))
            {
                pageSize = newSize;
                // Resetting to page 1 keeps the page in range: at page 3 of 45 rows, switching to
                // 100 per page would otherwise skip 200 rows and show an empty page.
                currentPage = 1;
                await InvokeAsync(() => StateHasChanged());
            }
        }
        private List<(string UiLabel, string PropName, string Format)> GridColumns => GetVisibleColumns();



        private List<(string UiLabel, string PropName, string Format)> GetVisibleColumns()
        {
            // Each tuple pairs a localized label with a BankaSubeModel property name, which
            // GetPropertyValue resolves by reflection. Every format is empty, so values are shown
            // as they are.
            return
            [
                (Localizer["subekodu"], "kod", ""),
                (Localizer["subeadi"], "adi", ""),
                (Localizer["bankaid"], "banka_id", ""),
                (Localizer["bankakodu"], "banka_kod", ""),
                (Localizer["bankaadi"], "banka_adi", ""),
                (Localizer["ilgili"], "ilgili", ""),
                (Localizer["gsm"], "gsm", ""),
                (Localizer["telefon"], "tel", ""),
                (Localizer["fax"], "fax", ""),
                (Localizer["adres"], "adres", ""),
            ];
        }

        private bool IsExpanded(BankaSubeModel item)
        {
            return expandedItems.Contains(item);
        }

        private void ToggleExpand(BankaSubeModel item)
        {
            // Adds the item when absent and removes it when present, so each tap flips a single
            // card without affecting the others.
            if (expandedItems.Contains(item))
                expandedItems.Remove(item);
            else
                expandedItems.Add(item);
        }

        private async Task ClearSearch()
        {
            await SearchTextChanged.InvokeAsync("");
        }
        private async Task HandleCardClick(string action, BankaSubeModel item)
        {
            // Without a bound handler the buttons do nothing, because no default action exists
            // here.
            if (OnItemClick.HasDelegate)
            {
                await OnItemClick.InvokeAsync((action, item));
            }
        }

        private string GetPropertyValue(BankaSubeModel item, string propName)
        {
            // Looks up a public instance property by its exact name; a name with no matching
            // property gives null, which becomes "".
            var prop = typeof(BankaSubeModel).GetProperty(propName);
            return prop?.GetValue(item)?.ToString() ?? "";
        }

        private string FormatValue(string value, string format)
        {
            if (string.IsNullOrEmpty(format)) return value;
            // A number is reformatted only when a format string is supplied and the text parses as
            // a decimal under the current culture. For example, "1234.5" with "0.00" becomes
            // "1234.50", while non-numeric text is returned unchanged.
            if (decimal.TryParse(value, out decimal dec))
                return dec.ToString(format);
            return value;
        }

        public async Task LoadMobileData()
        {
            // The spinner is shown and rendered before the request so the old cards disappear
            // while loading.
            LoadingPanelVisible = true;
            await InvokeAsync(() => StateHasChanged());

            try
            {
                try
                {
                    var result = Api.Send<List<BankaSubeModel>>(Client.Utilities.EndPoints.GetBankaSubeList);

                    // Rows are accepted only if the HTTP status is OK and the response's DURUM
                    // equals the success message from NUMARATOR.SUCCESS. Every other outcome falls
                    // through to an empty list.
                    if (result.Status == HttpStatusCode.OK)
                    {
                        if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.SUCCESS))
                        {
                            await Task.Delay(100);
                            // A null ICERIK is stored as an empty list, so the count below is 0
                            // and nothing but the style block renders.
                            mobileBankaSubeleriList = result.Response.ICERIK ?? new List<BankaSubeModel>();
                            totalRowCount = mobileBankaSubeleriList.Count;

                            // Returning from inside the try still runs the finally block, so the
                            // spinner is hidden and the view re-renders on success too.
                            return;
                        }
                    }

                    mobileBankaSubeleriList = new List<BankaSubeModel>();
                    totalRowCount = 0;
                }
                catch (Exception ex)
                {
                    // The exception is written to the console only and is not re-thrown, so
                    // callers cannot tell a failure apart from an empty result.
                    Console.WriteLine($"Mobil veri yükleme hatası: {ex.Message}");
                    mobileBankaSubeleriList = new List<BankaSubeModel>();
                    totalRowCount = 0;
                }
            }
            finally
            {
                // Runs on every path (success, empty response or exception), so the loading state
                // cannot get stuck.
                LoadingPanelVisible = false;
                await InvokeAsync(() => StateHasChanged());
            }
        }
        // Pagination için listeyi filtreleriz
        private List<BankaSubeModel> PagedFaturaList
        {
            get
            {
                // Zero-based slice: page 2 with pageSize 20 skips 20 rows and takes rows 20 to 39;
                // a page past the end yields an empty list.
                return mobileBankaSubeleriList.Skip((currentPage - 1) * pageSize).Take(pageSize).ToList();
            }
        }
        /// <summary>
        /// Rounds up so a partial last page counts: 45 rows at 20 per page gives ceil(2.25) = 3. It
        /// never returns 0, even with no rows.
        /// </summary>
        private int totalPages => totalRowCount > 0 ? (int)Math.Ceiling((double)totalRowCount / pageSize) : 1;
        private async Task ChangePage(int newPage)
        {
            // Out-of-range requests are clamped rather than rejected, so ChangePage(0) goes to
            // page 1 and ChangePage(99) goes to the last page.
            if (newPage < 1)
                newPage = 1;
            if (newPage > totalPages)
                newPage = totalPages;

            // Clicking the current page, or clamping onto it, skips the re-render.
            if (newPage == currentPage)
                return;

            currentPage = newPage;
            await InvokeAsync(() => StateHasChanged());
        }

        #region Inject


        /// <summary>
        /// Used by OnAfterRenderAsync to start the scroll pagination script.
        /// </summary>
        [Inject] IJSRuntime JSRuntime { get; set; }
        /// <summary>
        /// Supplies the row labels built in GetVisibleColumns.
        /// </summary>
        [Inject] IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] PermissionManager permissionManager { get; set; }
        [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] MessageBoxManager messageBoxManager { get; set; }
        [Inject] AuthenticationStateProvider authProvider { get; set; }
        [Inject] HttpClient HttpClient { get; set; }
        [Inject] TabLayoutManager TabPageManager { get; set; }
        [Inject] EnumService EnumService { get; set; }
        [Inject] DateTimeService DateTimeService { get; set; }
        [Inject] IJSRuntime JsRuntime { get; set; }
        [Inject] AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] ParametreService parametreler { get; set; }
        [Inject] NavigationManager Navigation { get; set; }
        [Inject] ShortcutManager ShortcutManager { get; set; }
        /// <summary>
        /// Sends the branch list request in LoadMobileData.
        /// </summary>
        [Inject] ApiService Api { get; set; }
        [Inject] LoadingManager LoadingManager { get; set; }
        [Inject] IKTTheme KTTheme { get; set; }
        #endregion
    }
}
