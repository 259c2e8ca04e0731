/*
 * Renders a mobile card list of bordro records inside a FilterComponent, with a search box, a
 * filter drawer toggle, expandable cards and a paging footer. Every change to search text,
 * filters, page or page size resets what it must and calls LoadMobileData. LoadMobileData posts
 * the search text and active filters to the bordro pager endpoint, fills mobileCekSenetBordroList
 * and totalRowCount, then re-renders. A version counter lets only the newest load write results,
 * so fast typing cannot leave an older response on screen. PagedFaturaList sorts and slices the
 * loaded rows for display, and the footer numbers come from totalRowCount and pageSize.
 */
using QUAVINEXModels.Models.Api;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Data.Linq.Helpers;
using DevExpress.Xpo.DB.Helpers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Client.Components.FilterComponent;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models;
using Client.Providers;
using System.Reflection;

namespace Client.Pages.FinansYonetimi.CekSenet.CekSenetBordrolariMobil
{
    /// <summary>
    /// Builds its markup by hand with RenderTreeBuilder instead of Razor markup. Sequence numbers
    /// are fixed literals per source position, and the numbering restarts in each fragment method
    /// because each is rendered as its own fragment. When adding elements, keep new numbers unique
    /// within their method so diffing stays stable. Inside loops the same numbers repeat, which the
    /// builder allows.
    /// </summary>
    public class CekSenetBordrolariMobil : ComponentBase
    {
        [Parameter]
        public DevExpress.Blazor.GridDetailRowTemplateContext context { get; set; }
        /// <summary>
        /// Receives the action name ("open" or "delete") together with the bordro row whose action
        /// button was clicked; see HandleCardClick.
        /// </summary>
        [Parameter]
        public EventCallback<(string action, CekSenetBordroListModel item)> OnItemClick { get; set; }
        [Parameter]
        public EventCallback<CekSenetBordroListModel> OnSelect { get; set; }
        [Parameter]
        public bool IsFirstRow { get; set; } = false;
        [Parameter]
        public int TotalRows { get; set; }

        [Parameter]
        public string SearchText { get; set; } = "";

        [Parameter]
        public EventCallback<string> SearchTextChanged { get; set; }

        [Parameter]
        public int FilteredCount { get; set; } = 0;
        /// <summary>
        /// Holds filter option lists keyed by adi; turItems, subeItems and bankaItems each read one
        /// entry ("tur", "sube", "banka") from here.
        /// </summary>
        [Parameter]
        public List<FiltreDegerListesi> FilterCache { get; set; } = new();
        [Parameter]
        public bool FromPopup { get; set; } = false;

        [Inject] private IJSRuntime JSRuntime { get; set; }
        [Inject] IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] PermissionManager permissionManager { get; set; }
        [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] TabLayoutManager TabPageManager { get; set; }
        [Inject] EnumService EnumService { get; set; }
        [Inject] DateTimeService DateTimeService { get; set; }
        [Inject] IJSRuntime JsRuntime { get; set; }
        [Inject] AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] ParametreService parametreler { get; set; }
        [Inject] NavigationManager Navigation { get; set; }
        [Inject] ShortcutManager ShortcutManager { get; set; }
        [Inject] ApiService Api { get; set; }
        [Inject] LoadingManager LoadingManager { get; set; }
        [Inject] Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Set by the reference capture in BuildRenderTree, so it is null during the first render.
        /// Code that reads it (filter count, drawer state, active filters) checks for null first.
        /// </summary>
        private FilterComponent? filterComponent { get; set; }
        /// <summary>
        /// Passed to FilterComponent as GridId, and pageId below as PageId.
        /// </summary>
        public string gridId { get; set; } = "grid-ceksenetbordrolari-ara-mobil";
        public string pageId { get; set; } = "ceksenetbordrolari_mobil";

        /// <summary>
        /// Added as a value-less attribute to every element this component opens, so the CSS rules
        /// keyed on it apply. The literal markup strings below repeat the same attribute name
        /// inline, so changing this constant also means changing those strings.
        /// </summary>
        private const string CssScope = "b-l1pdwlrss8";

        /// <summary>
        /// Recomputed on every access, and so on every render. When the "tur" entry or its
        /// degerleri is missing, the result is an empty list. Each value must be a Json.NET
        /// JObject, because Cast throws on any other element type. Each value is then converted to
        /// MaxIdModel.
        /// </summary>
        private List<MaxIdModel> turItems =>
            FilterCache.FirstOrDefault(l => l.adi == "tur")?.degerleri
                ?.Cast<Newtonsoft.Json.Linq.JObject>()
                .Select(l => l.ToObject<MaxIdModel>())
                .ToList() ?? new List<MaxIdModel>();

        /// <summary>
        /// Same lookup as turItems for the "sube" entry, converted to SubeModel.
        /// </summary>
        private List<SubeModel> subeItems =>
            FilterCache.FirstOrDefault(l => l.adi == "sube")?.degerleri
                ?.Cast<Newtonsoft.Json.Linq.JObject>()
                .Select(l => l.ToObject<SubeModel>())
                .ToList() ?? new List<SubeModel>();

        /// <summary>
        /// Same lookup as turItems for the "banka" entry, converted to BankaModel.
        /// </summary>
        private List<BankaModel> bankaItems =>
            FilterCache.FirstOrDefault(l => l.adi == "banka")?.degerleri
                ?.Cast<Newtonsoft.Json.Linq.JObject>()
                .Select(l => l.ToObject<BankaModel>())
                .ToList() ?? new List<BankaModel>();

        /// <summary>
        /// The whole page is one FilterComponent. The filter controls and the list are passed in as
        /// fragments, and OnFilterApply is wired as the apply callback so that applying filters
        /// reloads the data. The component reference is captured so the list can read active
        /// filters and the drawer state.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<FilterComponent>(0);
            builder.AddComponentParameter(1, "OnFilterApply", EventCallback.Factory.Create(this, OnFilterApply));
            builder.AddComponentParameter(2, "GridId", gridId);
            builder.AddComponentParameter(3, "PageId", pageId);
            builder.AddComponentParameter(4, "FiltersFragment", (RenderFragment)RenderFilters);
            builder.AddComponentParameter(5, "TargetContent", (RenderFragment)RenderTargetContent);
            builder.AddComponentReferenceCapture(6, value => filterComponent = (FilterComponent)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Declares the four filters shown in the drawer. Each Name ("tarih", "tur", "sube",
        /// "banka") is the key under which FilterComponent tracks that filter.
        /// </summary>
        private void RenderFilters(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DateFilterComponent>(0);
            builder.AddComponentParameter(1, "Caption", Localizer["tarih"].Value);
            builder.AddComponentParameter(2, "Name", "tarih");
            builder.CloseComponent();

            builder.OpenComponent<CustomFilterComponent<MaxIdModel>>(3);
            builder.AddComponentParameter(4, "Items", turItems);
            builder.AddComponentParameter(5, "Caption", Localizer["belgeturu"].Value);
            builder.AddComponentParameter(6, "Name", "tur");
            // The text and value field names differ in casing and prefix between the three option
            // models, so each pair is given exactly as written for its own model type.
            builder.AddComponentParameter(7, "TextFieldName", "Adi");
            builder.AddComponentParameter(8, "ValueFieldName", "Id");
            builder.CloseComponent();

            builder.OpenComponent<CustomFilterComponent<SubeModel>>(9);
            builder.AddComponentParameter(10, "Items", subeItems);
            builder.AddComponentParameter(11, "Caption", Localizer["sube"].Value);
            builder.AddComponentParameter(12, "Name", "sube");
            builder.AddComponentParameter(13, "TextFieldName", "adi");
            builder.AddComponentParameter(14, "ValueFieldName", "id");
            builder.CloseComponent();

            builder.OpenComponent<CustomFilterComponent<BankaModel>>(15);
            builder.AddComponentParameter(16, "Items", bankaItems);
            builder.AddComponentParameter(17, "Caption", Localizer["banka"].Value);
            builder.AddComponentParameter(18, "Name", "banka");
            builder.AddComponentParameter(19, "TextFieldName", "a_adi");
            builder.AddComponentParameter(20, "ValueFieldName", "a_id");
            builder.CloseComponent();
        }

        /// <summary>
        /// Draws the sticky search and filter header, then exactly one body. That body is the
        /// loading overlay while a load runs, the cards and pager when rows exist, or the
        /// empty-state message otherwise.
        /// </summary>
        private void RenderTargetContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "chim-container");
            builder.AddAttribute(2, CssScope);

            // Üst alan: arama ve filtre
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "chim-header-sticky");
            builder.AddAttribute(5, CssScope);
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "chim-controls-card");
            builder.AddAttribute(8, CssScope);

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "chim-search-inline");
            builder.AddAttribute(11, CssScope);
            builder.AddMarkupContent(12, "<i class=\"las la-search chim-search-icon\" b-l1pdwlrss8></i>");
            // Fires on every keystroke, and each keystroke starts a new load through
            // OnSearchInput. Responses that arrive after a newer load has started are dropped in
            // LoadMobileData.
            builder.OpenElement(13, "input");
            builder.AddAttribute(14, "type", "text");
            builder.AddAttribute(15, "class", "chim-search-input");
            builder.AddAttribute(16, "placeholder", Localizer["bordronoyaarayin"].Value + "...");
            builder.AddAttribute(17, "value", mobileSearchText);
            builder.AddAttribute(18, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnSearchInput));
            builder.AddAttribute(19, CssScope);
            builder.CloseElement();
            // The clear button only exists while there is search text. Its click stops propagation
            // so it does not reach handlers on enclosing elements.
            if (!string.IsNullOrEmpty(mobileSearchText))
            {
                builder.OpenElement(20, "button");
                builder.AddAttribute(21, "class", "chim-search-clear");
                builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearMobileSearch));
                builder.AddEventStopPropagationAttribute(23, "onclick", true);
                builder.AddAttribute(24, CssScope);
                builder.AddMarkupContent(25, "<i class=\"las la-times\" b-l1pdwlrss8></i>");
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.OpenElement(26, "button");
            // Reads DrawerOpen at render time, so the "active" class only updates when this
            // component re-renders. Before the reference is captured it counts as closed.
            builder.AddAttribute(27, "class", "chim-filter-btn " + ((filterComponent?.DrawerOpen ?? false) ? "active" : ""));
            // Flips the drawer state on the captured FilterComponent directly. Nothing happens if
            // the reference is not yet set.
            builder.AddAttribute(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                if (filterComponent != null)
                {
                    filterComponent.DrawerOpen = !filterComponent.DrawerOpen;
                }
            }));
            builder.AddEventStopPropagationAttribute(29, "onclick", true);
            builder.AddAttribute(30, CssScope);
            builder.AddMarkupContent(31, "<i class=\"las la-filter\" b-l1pdwlrss8></i>");
            // Shows a badge with the number of non-default active filters. It always shows nothing
            // before the FilterComponent reference exists, because GetActiveFilterCount then
            // returns 0.
            if (GetActiveFilterCount() > 0)
            {
                builder.OpenElement(32, "span");
                builder.AddAttribute(33, "class", "chim-filter-badge");
                builder.AddAttribute(34, CssScope);
                builder.AddContent(35, GetActiveFilterCount());
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            // Starts true, so the spinner shows from the first render until a LoadMobileData call
            // finishes.
            if (LoadingPanelVisible)
            {
                builder.OpenElement(36, "div");
                builder.AddAttribute(37, "class", "chim-loading-overlay");
                builder.AddAttribute(38, CssScope);
                builder.AddMarkupContent(39, "<div class=\"chim-spinner\" b-l1pdwlrss8><div class=\"chim-spinner-ring\" b-l1pdwlrss8></div>\r\n                        <div class=\"chim-spinner-ring\" b-l1pdwlrss8></div>\r\n                        <div class=\"chim-spinner-ring\" b-l1pdwlrss8></div></div>");
                builder.OpenElement(40, "p");
                builder.AddAttribute(41, "class", "chim-loading-text");
                builder.AddAttribute(42, CssScope);
                builder.AddContent(43, Localizer["verileryukleniyor"].Value + "...");
                builder.CloseElement();
                builder.CloseElement();
            }
            else if (mobileCekSenetBordroList != null && mobileCekSenetBordroList.Any())
            {
                builder.OpenElement(44, "div");
                builder.AddAttribute(45, "class", "chim-list-container");
                builder.AddAttribute(46, "id", "chimFaturaContainer");
                builder.AddAttribute(47, CssScope);

                // Only the current page slice, sorted by date, is drawn; see PagedFaturaList.
                foreach (var data in PagedFaturaList)
                {
                    builder.OpenElement(48, "div");
                    builder.AddAttribute(49, "class", "chim-card " + (IsExpanded(data) ? "expanded" : ""));
                    // Clicking anywhere on the card toggles its expanded state. The expanded
                    // content and action bar below stop click propagation so that using them does
                    // not collapse the card.
                    builder.AddAttribute(50, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleExpand(data)));
                    builder.AddAttribute(51, CssScope);

                    builder.OpenElement(52, "div");
                    builder.AddAttribute(53, "class", "chim-card-header");
                    builder.AddAttribute(54, CssScope);

                    builder.OpenElement(55, "div");
                    builder.AddAttribute(56, "class", "chim-card-title-row");
                    builder.AddAttribute(57, CssScope);
                    builder.OpenElement(58, "div");
                    builder.AddAttribute(59, "class", "chim-card-title-block");
                    builder.AddAttribute(60, CssScope);
                    builder.OpenElement(61, "h3");
                    builder.AddAttribute(62, "class", "chim-card-title");
                    builder.AddAttribute(63, CssScope);
                    builder.AddContent(64, data.kod);
                    builder.CloseElement();
                    builder.OpenElement(65, "span");
                    builder.AddAttribute(66, "class", "chim-card-subtitle");
                    builder.AddAttribute(67, CssScope);
                    // In .NET the "/" in this custom format is the culture's date separator, so
                    // some cultures show dots or dashes instead. A null date shows "-".
                    builder.AddContent(68, data.tarih?.ToString("dd/MM/yyyy") ?? "-");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.OpenElement(69, "div");
                    builder.AddAttribute(70, "class", "chim-card-badge-col");
                    builder.AddAttribute(71, CssScope);
                    builder.OpenElement(72, "span");
                    builder.AddAttribute(73, "class", "chim-tip-badge");
                    builder.AddAttribute(74, CssScope);
                    builder.AddContent(75, data.tur_adi);
                    builder.CloseElement();
                    builder.AddMarkupContent(76, "<i class=\"las la-chevron-down chim-expand-icon\" b-l1pdwlrss8></i>");
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.OpenElement(77, "div");
                    builder.AddAttribute(78, "class", "chim-quick-stats");
                    builder.AddAttribute(79, CssScope);
                    builder.OpenElement(80, "div");
                    builder.AddAttribute(81, "class", "chim-stat chim-stat-primary");
                    builder.AddAttribute(82, CssScope);
                    builder.OpenElement(83, "span");
                    builder.AddAttribute(84, "class", "chim-stat-label");
                    builder.AddAttribute(85, CssScope);
                    builder.AddContent(86, Localizer["tutari"].Value);
                    builder.CloseElement();
                    builder.OpenElement(87, "span");
                    builder.AddAttribute(88, "class", "chim-stat-value");
                    builder.AddAttribute(89, CssScope);
                    // N2 uses the current culture's separators, so 1234.5 is shown as 1,234.50
                    // where a comma groups thousands. A null amount shows "-".
                    builder.AddContent(90, data.tutar?.ToString("N2") ?? "-");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.OpenElement(91, "div");
                    builder.AddAttribute(92, "class", "chim-stat chim-stat-secondary");
                    builder.AddAttribute(93, CssScope);
                    builder.OpenElement(94, "span");
                    builder.AddAttribute(95, "class", "chim-stat-label");
                    builder.AddAttribute(96, CssScope);
                    builder.AddContent(97, Localizer["onay"].Value);
                    builder.CloseElement();
                    // Only kesin equal to 1 counts as approved. A null kesin becomes 0 and shows
                    // as awaiting approval.
                    bool onaylandi = data.kesin.GetValueOrDefault() == 1;
                    builder.OpenElement(98, "span");
                    builder.AddAttribute(99, "class", "chim-stat-value chim-stat-truncate " + (onaylandi ? "text-success" : "text-warning"));
                    builder.AddAttribute(100, CssScope);
                    builder.AddContent(101, (onaylandi ? Localizer["onaylandi"] : Localizer["onaybekleniyor"]).Value);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.CloseElement();

                    if (IsExpanded(data))
                    {
                        builder.OpenElement(102, "div");
                        builder.AddAttribute(103, "class", "chim-card-content");
                        builder.AddEventStopPropagationAttribute(104, "onclick", true);
                        builder.AddAttribute(105, CssScope);
                        builder.OpenElement(106, "div");
                        builder.AddAttribute(107, "class", "chim-detail-grid");
                        builder.AddAttribute(108, CssScope);

                        // Walks GridColumns and reads each property by name through reflection.
                        // Columns whose value is null or empty are left out, so a card only lists
                        // the fields it has. kesin appears here as its raw number, unlike the
                        // localized text in the header.
                        foreach (var column in GridColumns)
                        {
                            string value = GetPropertyValue(data, column.PropName);
                            if (!string.IsNullOrEmpty(value))
                            {
                                builder.OpenElement(109, "div");
                                builder.AddAttribute(110, "class", "chim-detail-item");
                                builder.AddAttribute(111, CssScope);
                                builder.AddMarkupContent(112, "<i class=\"las la-tag\" b-l1pdwlrss8></i>");
                                builder.OpenElement(113, "div");
                                builder.AddAttribute(114, "class", "chim-detail-info");
                                builder.AddAttribute(115, CssScope);
                                builder.OpenElement(116, "span");
                                builder.AddAttribute(117, "class", "chim-detail-label");
                                builder.AddAttribute(118, CssScope);
                                builder.AddContent(119, column.Label);
                                builder.CloseElement();
                                builder.OpenElement(120, "span");
                                builder.AddAttribute(121, "class", "chim-detail-value");
                                builder.AddAttribute(122, CssScope);
                                builder.AddContent(123, FormatValue(value, column.Format));
                                builder.CloseElement();
                                builder.CloseElement();
                                builder.CloseElement();
                            }
                        }

                        builder.OpenElement(124, "div");
                        builder.AddAttribute(125, "class", "chim-actions");
                        builder.AddEventStopPropagationAttribute(126, "onclick", true);
                        builder.AddAttribute(127, CssScope);
                        builder.OpenElement(128, "button");
                        builder.AddAttribute(129, "class", "chim-action-btn chim-btn-success");
                        // Both action buttons only forward to the parent through HandleCardClick.
                        // Opening or deleting the row is left to whoever handles OnItemClick.
                        builder.AddAttribute(130, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleCardClick("open", data)));
                        builder.AddAttribute(131, CssScope);
                        builder.AddMarkupContent(132, "<i class=\"las la-eye\" b-l1pdwlrss8></i> ");
                        builder.AddContent(133, Localizer["incele"].Value);
                        builder.CloseElement();
                        builder.OpenElement(134, "button");
                        builder.AddAttribute(135, "class", "chim-action-btn chim-btn-danger");
                        builder.AddAttribute(136, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleCardClick("delete", data)));
                        builder.AddAttribute(137, CssScope);
                        builder.AddMarkupContent(138, "<i class=\"las la-trash\" b-l1pdwlrss8></i> ");
                        builder.AddContent(139, Localizer["sil"].Value);
                        builder.CloseElement();
                        builder.CloseElement();

                        builder.CloseElement();
                        builder.CloseElement();
                    }

                    builder.CloseElement();
                }

                // Sayfalama
                builder.OpenElement(140, "div");
                builder.AddAttribute(141, "class", "chim-pagination-footer");
                builder.AddAttribute(142, "id", "chimPaginationFooter");
                builder.AddAttribute(143, CssScope);

                builder.OpenElement(144, "div");
                builder.AddAttribute(145, "class", "chim-pagination-controls");
                builder.AddAttribute(146, CssScope);

                builder.OpenElement(147, "button");
                builder.AddAttribute(148, "class", "chim-page-btn");
                // Blazor omits the disabled attribute when the value is false. The first and
                // previous buttons are therefore active only from page 2 on.
                builder.AddAttribute(149, "disabled", currentPage <= 1);
                builder.AddAttribute(150, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(1)));
                builder.AddEventStopPropagationAttribute(151, "onclick", true);
                builder.AddAttribute(152, CssScope);
                builder.AddMarkupContent(153, "<i class=\"las la-angle-double-left\" b-l1pdwlrss8></i>");
                builder.CloseElement();

                builder.OpenElement(154, "button");
                builder.AddAttribute(155, "class", "chim-page-btn");
                builder.AddAttribute(156, "disabled", currentPage <= 1);
                builder.AddAttribute(157, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(currentPage - 1)));
                builder.AddEventStopPropagationAttribute(158, "onclick", true);
                builder.AddAttribute(159, CssScope);
                builder.AddMarkupContent(160, "<i class=\"las la-angle-left\" b-l1pdwlrss8></i>");
                builder.CloseElement();

                builder.OpenElement(161, "div");
                builder.AddAttribute(162, "class", "chim-page-info");
                builder.AddAttribute(163, CssScope);
                builder.OpenElement(164, "span");
                builder.AddAttribute(165, "class", "chim-page-current");
                builder.AddAttribute(166, CssScope);
                builder.AddContent(167, currentPage);
                builder.CloseElement();
                builder.AddMarkupContent(168, "<span class=\"chim-page-sep\" b-l1pdwlrss8>/</span>");
                builder.OpenElement(169, "span");
                builder.AddAttribute(170, "class", "chim-page-total");
                builder.AddAttribute(171, CssScope);
                builder.AddContent(172, totalPages);
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(173, "button");
                builder.AddAttribute(174, "class", "chim-page-btn");
                // With totalPages at least 1, the next and last buttons are disabled on the final
                // page. They are also disabled on the only page when there are 20 rows or fewer at
                // the default size.
                builder.AddAttribute(175, "disabled", currentPage >= totalPages);
                builder.AddAttribute(176, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(currentPage + 1)));
                builder.AddEventStopPropagationAttribute(177, "onclick", true);
                builder.AddAttribute(178, CssScope);
                builder.AddMarkupContent(179, "<i class=\"las la-angle-right\" b-l1pdwlrss8></i>");
                builder.CloseElement();

                builder.OpenElement(180, "button");
                builder.AddAttribute(181, "class", "chim-page-btn");
                builder.AddAttribute(182, "disabled", currentPage >= totalPages);
                builder.AddAttribute(183, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(totalPages)));
                builder.AddEventStopPropagationAttribute(184, "onclick", true);
                builder.AddAttribute(185, CssScope);
                builder.AddMarkupContent(186, "<i class=\"las la-angle-double-right\" b-l1pdwlrss8></i>");
                builder.CloseElement();

                builder.CloseElement();

                builder.OpenElement(187, "div");
                builder.AddAttribute(188, "class", "chim-pagination-details");
                builder.AddAttribute(189, CssScope);
                builder.OpenElement(190, "select");
                builder.AddAttribute(191, "class", "chim-page-size");
                builder.AddAttribute(192, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnPageSizeChanged));
                builder.AddEventStopPropagationAttribute(193, "onclick", true);
                builder.AddAttribute(194, CssScope);
                // The page size can only be chosen from these three values. pageSize is only ever
                // set from them, so one option is always marked selected.
                foreach (var size in new[] { 20, 50, 100 })
                {
                    builder.OpenElement(195, "option");
                    builder.AddAttribute(196, "value", size.ToString());
                    builder.AddAttribute(197, "selected", pageSize == size);
                    builder.AddAttribute(198, CssScope);
                    builder.AddContent(199, size + " " + Localizer["kayit"].Value);
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.OpenElement(200, "span");
                builder.AddAttribute(201, "class", "chim-page-text");
                builder.AddAttribute(202, CssScope);
                // Shows the row range for the current page. For example, page 3 at size 20 with 45
                // rows gives 41, then min(60, 45) = 45, so the footer reads "41-45 / 45".
                builder.AddContent(203, (currentPage - 1) * pageSize + 1);
                builder.AddContent(204, "-");
                builder.AddContent(205, Math.Min(currentPage * pageSize, totalRowCount));
                builder.AddContent(206, " / ");
                builder.AddContent(207, totalRowCount);
                builder.CloseElement();
                builder.CloseElement();

                builder.CloseElement();

                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(208, "div");
                builder.AddAttribute(209, "class", "chim-empty-state");
                builder.AddAttribute(210, CssScope);
                builder.AddMarkupContent(211, "<i class=\"las la-inbox\" b-l1pdwlrss8></i>");
                builder.OpenElement(212, "h3");
                builder.AddAttribute(213, CssScope);
                builder.AddContent(214, Localizer["veribulunamadi"].Value);
                builder.CloseElement();
                builder.OpenElement(215, "p");
                builder.AddAttribute(216, CssScope);
                builder.AddContent(217, Localizer["secilenkriterlereuygunveribulunamadi"].Value);
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Counts filters that differ from their defaults. It is called twice per render when the
        /// badge is shown.
        /// </summary>
        private int GetActiveFilterCount()
        {
            if (filterComponent == null) return 0;
            var filters = filterComponent.GetActiveFilters(includeDefaults: false);
            return filters.Count;
        }

        private bool LoadingPanelVisible { get; set; } = true;
        private List<CekSenetBordroListModel> mobileCekSenetBordroList = new List<CekSenetBordroListModel>();
        private string mobileSearchText = "";

        // Sayfalama
        private int currentPage = 1;
        private int pageSize = 20;
        /// <summary>
        /// Expanded cards are tracked by the model's equality. Because every load replaces the row
        /// objects, the set is cleared after each load and on page or filter changes.
        /// </summary>
        private HashSet<CekSenetBordroListModel> expandedItems = new HashSet<CekSenetBordroListModel>();

        /// <summary>
        /// Ignores values that do not parse as an integer. A new size goes back to page 1 before
        /// reloading, because the old page number may not exist at the new size.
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
        /// Matches the response body shape: the rows as untyped objects plus the total row count.
        /// Each row is converted to the list model in LoadMobileData.
        /// </summary>
        private class DevExtremeLoadResult
        {
            public object[] data { get; set; }
            public int totalCount { get; set; }
        }
        /// <summary>
        /// Rebuilt on every access. The localized labels convert to plain strings, each PropName
        /// must match a property on CekSenetBordroListModel for GetPropertyValue to find it, and
        /// only tutar gets a number format.
        /// </summary>
        List<(string Label, string PropName, string Format)> GridColumns => new()
{
    (Localizer["bordronosu"], "kod", ""),
    (Localizer["bordrotarihi"], "tarih", ""),
    (Localizer["islemtarihi"], "islem_tarihi", ""),
    (Localizer["tur"], "tur_adi", ""),
    (Localizer["onay"], "kesin", ""),
    (Localizer["tutar"], "tutar", "N2"),
    (Localizer["carikodu"], "cari_kod", ""),
    (Localizer["adi"], "adi", ""),
    (Localizer["bloke"], "bloke", ""),
    (Localizer["devir"], "devir", "")
};


        bool IsExpanded(CekSenetBordroListModel item) => expandedItems.Contains(item);

        /// <summary>
        /// Adds or removes the row from expandedItems and re-renders, so several cards can be open
        /// at once.
        /// </summary>
        void ToggleExpand(CekSenetBordroListModel item)
        {
            if (expandedItems.Contains(item)) expandedItems.Remove(item);
            else expandedItems.Add(item);

            StateHasChanged();
        }



        // Arama işlemi
        private async Task OnSearchInput(ChangeEventArgs e)
        {
            mobileSearchText = e.Value?.ToString() ?? "";
            currentPage = 1;
            await LoadMobileData();
        }

        private async Task ClearMobileSearch()
        {
            mobileSearchText = "";
            currentPage = 1;
            await LoadMobileData();
        }

        /// <summary>
        /// Does nothing if the parent did not bind OnItemClick.
        /// </summary>
        private async Task HandleCardClick(string action, CekSenetBordroListModel item)
        {
            if (OnItemClick.HasDelegate)
            {
                await OnItemClick.InvokeAsync((action, item));
            }
        }

        /// <summary>
        /// Returns an empty string when the property does not exist or its value is null. The
        /// caller treats that the same as "no value" and skips the column.
        /// </summary>
        private string GetPropertyValue(CekSenetBordroListModel item, string propName)
        {
            var prop = typeof(CekSenetBordroListModel).GetProperty(propName);
            return prop?.GetValue(item)?.ToString() ?? "";
        }

        /// <summary>
        /// Only values that parse as a decimal under the current culture are reformatted. Any other
        /// value, or an empty format, is returned as is.
        /// </summary>
        private string FormatValue(string value, string format)
        {
            if (string.IsNullOrEmpty(format)) return value;

            if (decimal.TryParse(value, out var number))
                return number.ToString(format);

            return value;
        }

        /// <summary>
        /// Runs when FilterComponent applies filters. Paging and expanded cards are reset before
        /// loading, so the results start on page 1 with every card collapsed.
        /// </summary>
        private async Task OnFilterApply()
        {
            currentPage = 1;
            expandedItems.Clear();
            await LoadMobileData();
        }

        /// <summary>
        /// Each call takes a new version number. After every await it returns early if a newer call
        /// has started, so only the latest call updates the list, the count and the spinner. The
        /// newer call is the one that later hides the spinner. Errors clear the list and are
        /// written to the console.
        /// </summary>
        public async Task LoadMobileData()
        {
            int version = ++loadVersion;
            try
            {
                LoadingPanelVisible = true;
                await InvokeAsync(StateHasChanged);

                // Requires the injected provider to be a CustomAuthStateProvider, since the cast
                // throws otherwise. Its token is used to build the authorized HttpClient.
                string _currentUserToken = ((CustomAuthStateProvider)authProvider).UserToken;
                HttpClient client = Api.GetHttpClient(_currentUserToken);

                List<Filtre> liste = new List<Filtre>();

                // The request body is a list of Filtre objects. It holds an optional "search_text"
                // entry for non-blank search text, followed by each active non-default filter
                // whose FilterValue1 is not empty.
                if (!string.IsNullOrWhiteSpace(mobileSearchText))
                {
                    liste.Add(new Filtre { FilterName = "search_text", FilterValue1 = mobileSearchText });
                }

                var activeFilters = (filterComponent?.GetActiveFilters(includeDefaults: false) ?? new List<Filtre>());
                foreach (var filter in activeFilters)
                {
                    if (!string.IsNullOrEmpty(filter.FilterValue1))
                    {
                        liste.Add(filter);
                    }
                }

                var url = Navigation.ToAbsoluteUri($"{Utilities.ApiHelper.BaseAddress}/ceksenet/bordropagerlist");
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(liste);
                var content = new StringContent(json, System.Text.Encoding.UTF8, "application/json");
                var response = await client.PostAsync(url, content);
                if (version != loadVersion) return;

                if (response.IsSuccessStatusCode)
                {
                    var responseContent = await response.Content.ReadAsStringAsync();
                    if (version != loadVersion) return;
                    var result = Newtonsoft.Json.JsonConvert.DeserializeObject<DevExtremeLoadResult>(responseContent);

                    // Pulls currentPage back to the last page when the new total is smaller. For
                    // example, page 4 with 45 rows at size 20 becomes page 3.
                    totalRowCount = result?.totalCount ?? 0;
                    if (currentPage > totalPages) currentPage = totalPages;

                    // Each row arrives as an untyped object, so it is serialized back to JSON and
                    // deserialized as the list model. A missing data array yields an empty list.
                    mobileCekSenetBordroList = result?.data?
                        .Select(d => Newtonsoft.Json.JsonConvert.DeserializeObject<CekSenetBordroListModel>(Newtonsoft.Json.JsonConvert.SerializeObject(d)))
                        .ToList() ?? new();
                }
                else
                {
                    // A non-success status shows the empty state rather than an error.
                    mobileCekSenetBordroList = new();
                    totalRowCount = 0;
                }
            }
            catch (Exception ex)
            {
                // An exception from a call that has already been superseded is ignored entirely,
                // leaving the newer call's state in place.
                if (version != loadVersion) return;
                Console.WriteLine("Mobil veri yükleme hatası: " + ex.Message);
                mobileCekSenetBordroList = new();
                totalRowCount = 0;
            }

            LoadingPanelVisible = false;
            expandedItems.Clear();
            await InvokeAsync(StateHasChanged);
        }

        private int totalRowCount = 0;
        private int loadVersion = 0;

        /// <summary>
        /// Rounds up, so 45 rows at size 20 give ceil(2.25) = 3 pages. With zero or fewer rows it
        /// is still 1, which keeps currentPage and the pager arithmetic at a minimum of 1.
        /// </summary>
        private int totalPages => totalRowCount <= 0 ? 1 : (int)Math.Ceiling((double)totalRowCount / pageSize);

        /// <summary>
        /// Clamps the target into 1..totalPages. Asking for the page already shown does nothing, so
        /// no reload happens.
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
        /// Sorts the loaded rows newest first, with null dates last, and then takes the current
        /// page slice. For example, page 2 at size 20 skips 20 and takes up to 20. Because it is
        /// computed on every access, the list is re-sorted on each render.
        /// </summary>
        private List<CekSenetBordroListModel> PagedFaturaList =>
            mobileCekSenetBordroList
                .OrderByDescending(x => x.tarih)
                .Skip((currentPage - 1) * pageSize)
                .Take(pageSize)
                .ToList();
    }




}
