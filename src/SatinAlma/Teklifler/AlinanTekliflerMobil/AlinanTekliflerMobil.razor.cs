/*
 * Renders a mobile, card-based list of received quotations inside a FilterComponent, and loads its
 * rows from the quotation list endpoint. BuildRenderTree wraps everything in the filter component;
 * the filter panel and the card list are built by separate fragment methods. Every data change
 * goes through LoadMobileData: search typing, clearing, applying filters, paging and page-size
 * changes all reset or adjust paging state first and then call it. LoadMobileData posts the search
 * text, the active panel filters and a fixed type filter, then replaces the list and total count.
 * A version counter makes sure only the newest of overlapping loads updates the shared state.
 */
using Client.Components;
using Client.Components.FilterComponent;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Dynamic;
using System.Net.Http;
using System.Reflection;
using System.Text;
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;

namespace Client.Pages.SatinAlma.Teklifler.AlinanTekliflerMobil
{
    public class AlinanTekliflerMobil : ComponentBase
    {
        [Inject] IJSRuntime JSRuntime { get; set; }
        [Inject] IStringLocalizer<Resource> Localizer { get; set; } = null!;
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; } = null!;
        [Inject] private HttpClient HttpClient { get; set; } = null!;
        #pragma warning restore IDE0044
        [Inject] private TabLayoutManager TabPageManager { get; set; } = null!;
        #pragma warning restore IDE0044
        [Inject] private EnumService EnumService { get; set; } = null!;
        [Inject] private DateTimeService DateTimeService { get; set; } = null!;

        /// <summary>
        /// Accepted as a parameter but not read by the shown code; the mobile search box uses
        /// mobileSearchText instead.
        /// </summary>
        [Parameter] public string SearchText { get; set; } = "";
        /// <summary>
        /// Lookup lists for the filter dropdowns, keyed by the adi name of each entry; the item
        /// properties below read from it on every render.
        /// </summary>
        [Parameter] public List<FiltreDegerListesi> FilterCache { get; set; } = new();
        #pragma warning disable IDE0044
        #pragma warning disable IDE0052
        [Inject] private IJSRuntime JsRuntime { get; set; }
        #pragma warning restore IDE0052

        #pragma warning restore IDE0044
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; } = null!;
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        #pragma warning restore IDE0044
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Starts true, so the spinner shows until the first LoadMobileData call completes and sets
        /// it false in its finally block.
        /// </summary>
        private bool LoadingPanelVisible { get; set; } = true;

        /// <summary>
        /// Rows from the most recent successful load; replaced as a whole on each load, and set to
        /// an empty list on failure.
        /// </summary>
        private List<VerilenTekliflerListResultModel> mobileAlinanTekliflerList = new();
        private string mobileSearchText = "";
        /// <summary>
        /// Incremented at the start of each load; a load whose captured number no longer matches
        /// has been overtaken and must not touch the list, count or spinner.
        /// </summary>
        private int loadVersion;
        /// <summary>
        /// One-based page number; kept within 1..totalPages by ChangePage and by the clamp after a
        /// load.
        /// </summary>
        private int currentPage = 1;
        private int pageSize = 20;
        /// <summary>
        /// Total matching rows reported by the server, used for totalPages and the "from-to /
        /// total" text.
        /// </summary>
        private int totalRowCount;
        /// <summary>
        /// Cards currently opened; cleared whenever the page, the filters or the loaded data
        /// change, because the held items would no longer match the rendered ones.
        /// </summary>
        private HashSet<VerilenTekliflerListResultModel> expandedItems = new();

        /// <summary>
        /// Set through a reference capture during rendering, so it is null before the first render
        /// finishes; every use is null-checked.
        /// </summary>
        private FilterComponent filterComponent { get; set; }

        /// <summary>
        /// Finds the "sube" entry in FilterCache and converts each JObject value into a SubeModel;
        /// a missing entry or missing values yields an empty list, not null.
        /// </summary>
        private List<SubeModel> subeItems => FilterCache.FirstOrDefault(l => l.adi == "sube")?.degerleri?.Cast<JObject>().Select(l =>
            l.ToObject<SubeModel>()).ToList() ?? new List<SubeModel>();
        private List<AmbarModel> depoItems => FilterCache.FirstOrDefault(l => l.adi == "depo")?.degerleri?.Cast<JObject>().Select(l =>
            l.ToObject<AmbarModel>()).ToList() ?? new List<AmbarModel>();
        private List<PersonelModel> personelItems => FilterCache.FirstOrDefault(l => l.adi == "personel")?.degerleri?.Cast<JObject>().Select(l =>
            l.ToObject<PersonelModel>()).ToList() ?? new List<PersonelModel>();
        /// <summary>
        /// Unlike the other lookups, the "carihg" values are cast straight to string rather than
        /// converted from JObject, so this entry must hold plain strings.
        /// </summary>
        private List<string> carihgItems => FilterCache.FirstOrDefault(l => l.adi == "carihg")?.degerleri?.Cast<string>().ToList() ?? new List<string>();
        private List<GruplarModel> ozelkod1Items => FilterCache.FirstOrDefault(l => l.adi == "ozelkod1")?.degerleri?.Cast<JObject>().Select(l =>
            l.ToObject<GruplarModel>()).ToList() ?? new List<GruplarModel>();
        private List<GruplarModel> ozelkod2Items => FilterCache.FirstOrDefault(l => l.adi == "ozelkod2")?.degerleri?.Cast<JObject>().Select(l =>
            l.ToObject<GruplarModel>()).ToList() ?? new List<GruplarModel>();
        private List<GruplarModel> ozelkod3Items => FilterCache.FirstOrDefault(l => l.adi == "ozelkod3")?.degerleri?.Cast<JObject>().Select(l =>
            l.ToObject<GruplarModel>()).ToList() ?? new List<GruplarModel>();
        private List<GruplarModel> ozelkod4Items => FilterCache.FirstOrDefault(l => l.adi == "ozelkod4")?.degerleri?.Cast<JObject>().Select(l =>
            l.ToObject<GruplarModel>()).ToList() ?? new List<GruplarModel>();

        /// <summary>
        /// The whole page is one FilterComponent. Applying filters calls OnFilterApply, and the
        /// filter controls and the list are handed over as the FiltersFragment and TargetContent
        /// fragments. gridId and pageId identify this page to the filter component.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<FilterComponent>(0);
            builder.AddComponentParameter(1, "OnFilterApply", EventCallback.Factory.Create(this, OnFilterApply));
            builder.AddComponentParameter(2, "GridId", gridId);
            builder.AddComponentParameter(3, "PageId", pageId);
            builder.AddAttribute(4, "FiltersFragment", (RenderFragment)BuildFilters);
            builder.AddAttribute(5, "TargetContent", (RenderFragment)BuildTargetContent);
            builder.AddComponentReferenceCapture(6, value => filterComponent = (FilterComponent)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds the filter panel: a date filter, an approval filter with both states preselected,
        /// and one dropdown per FilterCache lookup. The Name strings given here are the filter
        /// names that GetActiveFilters later returns and LoadMobileData sends to the server.
        /// </summary>
        private void BuildFilters(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DateFilterComponent>(0);
            builder.AddComponentParameter(1, "Caption", Localizer["tarih"].Value);
            builder.AddComponentParameter(2, "Name", "tarih");
            builder.CloseComponent();

            // Key 1 stands for approved and 0 for not approved. TextFieldName "Value" and
            // ValueFieldName "Key" below tell the filter which part of each pair to show and which
            // to submit.
            var onayItems = new Dictionary<int, string>
            {
                { 1, Localizer["onayli"].Value },
                { 0, Localizer["onaysiz"].Value }
            }.ToList();
            // Both approval states start selected, so the list is not narrowed by approval until
            // the user removes one.
            var onayDefaults = new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(1, Localizer["onayli"].Value),
                new KeyValuePair<int, string>(0, Localizer["onaysiz"].Value)
            };

            builder.OpenComponent<CustomFilterComponent<KeyValuePair<int, string>>>(3);
            builder.AddComponentParameter(4, "Items", onayItems);
            builder.AddComponentParameter(5, "DefaultValues", onayDefaults);
            builder.AddComponentParameter(6, "TextFieldName", "Value");
            builder.AddComponentParameter(7, "ValueFieldName", "Key");
            builder.AddComponentParameter(8, "Caption", Localizer["onaydurumu"].Value);
            builder.AddComponentParameter(9, "Name", "onay");
            builder.CloseComponent();

            // Several Name values differ from the lookup keys ("depo" is sent as "ambar",
            // "personel" as "personel_id"), so the server-side filter names cannot be derived from
            // the FilterCache names.
            AddCustomFilter(builder, 10, subeItems, Localizer["sube"].Value, "sube", "adi", "id");
            AddCustomFilter(builder, 11, depoItems, Localizer["depo"].Value, "ambar", "adi", "id");
            AddCustomFilter(builder, 12, personelItems, Localizer["personel"].Value, "personel_id", "a_adi", "a_id");
            // No text or value field names are passed here because the items are plain strings.
            AddCustomFilter(builder, 13, carihgItems, Localizer["carihesapgrubu"].Value, "carihg");
            AddCustomFilter(builder, 14, ozelkod1Items, Localizer["ozelkod1"].Value, "ozelkod1", "adi", "id");
            AddCustomFilter(builder, 15, ozelkod2Items, Localizer["ozelkod2"].Value, "ozelkod2", "adi", "id");
            AddCustomFilter(builder, 16, ozelkod3Items, Localizer["ozelkod3"].Value, "ozelkod3", "adi", "id");
            AddCustomFilter(builder, 17, ozelkod4Items, Localizer["ozelkod4"].Value, "ozelkod4", "adi", "id");
        }

        /// <summary>
        /// Each call is wrapped in its own region, so the inner sequence numbers 0..5 stay stable
        /// across calls while the caller's sequence argument keeps the dropdowns apart. Text and
        /// value field names are added only when given.
        /// </summary>
        private static void AddCustomFilter<TItem>(RenderTreeBuilder builder, int sequence, List<TItem> items, string caption, string name, string textFieldName = null, string valueFieldName = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<CustomFilterComponent<TItem>>(0);
            builder.AddComponentParameter(1, "Items", items);
            builder.AddComponentParameter(2, "Caption", caption);
            builder.AddComponentParameter(3, "Name", name);
            if (textFieldName != null)
                builder.AddComponentParameter(4, "TextFieldName", textFieldName);
            if (valueFieldName != null)
                builder.AddComponentParameter(5, "ValueFieldName", valueFieldName);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Draws the sticky header (search box and filter button) and then one of three bodies: the
        /// spinner while loading, the cards and pager when rows exist, or an empty-state message.
        /// </summary>
        private void BuildTargetContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "chim-container");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "chim-header-sticky");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "chim-controls-card");

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "chim-search-inline");
            builder.AddMarkupContent(8, "<i class=\"las la-search chim-search-icon\"></i>");
            builder.OpenElement(9, "input");
            builder.AddAttribute(10, "type", "text");
            builder.AddAttribute(11, "class", "chim-search-input");
            builder.AddAttribute(12, "placeholder", Localizer["belgenovecariara"].Value + "...");
            // The input is bound one way: its value is rewritten from mobileSearchText on each
            // render, and every keystroke triggers OnSearchInput.
            builder.AddAttribute(13, "value", mobileSearchText);
            builder.AddAttribute(14, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnSearchInput));
            builder.CloseElement();
            // The clear button only exists while there is search text; stopping propagation keeps
            // the click from reaching enclosing handlers.
            if (!string.IsNullOrEmpty(mobileSearchText))
            {
                builder.OpenElement(15, "button");
                builder.AddAttribute(16, "class", "chim-search-clear");
                builder.AddAttribute(17, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearMobileSearch));
                builder.AddEventStopPropagationAttribute(18, "onclick", true);
                builder.AddMarkupContent(19, "<i class=\"las la-times\"></i>");
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.OpenElement(20, "button");
            // The button is marked active while the filter drawer is open; with no captured filter
            // component yet it counts as closed.
            builder.AddAttribute(21, "class", "chim-filter-btn " + ((filterComponent?.DrawerOpen ?? false) ? "active" : ""));
            // Toggles the drawer of the captured filter component directly; it does nothing before
            // the reference has been captured.
            builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                if (filterComponent != null)
                    filterComponent.DrawerOpen = !filterComponent.DrawerOpen;
            }));
            builder.AddEventStopPropagationAttribute(23, "onclick", true);
            builder.AddMarkupContent(24, "<i class=\"las la-filter\"></i>");
            // The badge shows how many filters GetActiveFilters reports; it is hidden at zero,
            // which is also the count before the filter component exists.
            if (GetActiveFilterCount() > 0)
            {
                builder.OpenElement(25, "span");
                builder.AddAttribute(26, "class", "chim-filter-badge");
                builder.AddContent(27, GetActiveFilterCount());
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            if (LoadingPanelVisible)
            {
                builder.OpenElement(28, "div");
                builder.AddAttribute(29, "class", "chim-loading-overlay");
                builder.AddMarkupContent(30, "<div class=\"chim-spinner\"><div class=\"chim-spinner-ring\"></div><div class=\"chim-spinner-ring\"></div><div class=\"chim-spinner-ring\"></div></div>");
                builder.OpenElement(31, "p");
                builder.AddAttribute(32, "class", "chim-loading-text");
                builder.AddContent(33, Localizer["verileryukleniyor"].Value + "...");
                builder.CloseElement();
                builder.CloseElement();
            }
            else if (mobileAlinanTekliflerList != null && mobileAlinanTekliflerList.Any())
            {
                builder.OpenElement(34, "div");
                builder.AddAttribute(35, "class", "chim-list-container");
                builder.AddAttribute(36, "id", "chimFaturaContainer");

                // Cards are produced from PagedFaturaList, the sorted page slice, not from the raw
                // list. Each card reuses sequence 37 inside its own region.
                foreach (var item in PagedFaturaList)
                {
                    BuildCard(builder, 37, item);
                }

                BuildPagination(builder, 38);

                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(39, "div");
                builder.AddAttribute(40, "class", "chim-empty-state");
                builder.AddMarkupContent(41, "<i class=\"las la-inbox\"></i>");
                builder.OpenElement(42, "h3");
                builder.AddContent(43, Localizer["veribulunamadi"].Value);
                builder.CloseElement();
                builder.OpenElement(44, "p");
                builder.AddContent(45, Localizer["secilenkriterlereuygunveribulunamadi"].Value);
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Builds one card with a clickable header and a detail section that is shown only when
        /// expanded. The header shows the account name, date, code, total and approval state.
        /// </summary>
        private void BuildCard(RenderTreeBuilder builder, int sequence, VerilenTekliflerListResultModel item)
        {
            builder.OpenRegion(sequence);

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "chim-card " + (IsExpanded(item) ? "expanded" : ""));
            // Clicking anywhere on the card toggles it, except inside the expanded content area,
            // which stops propagation below.
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleExpand(item)));

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "chim-card-header");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "chim-card-title-row");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "chim-card-title-block");
            builder.OpenElement(9, "h3");
            builder.AddAttribute(10, "class", "chim-card-title");
            builder.AddContent(11, item.cari_adi);
            builder.CloseElement();
            builder.OpenElement(12, "span");
            builder.AddAttribute(13, "class", "chim-card-subtitle");
            // A missing date shows "-"; the day/month/year pattern is fixed rather than taken from
            // the culture.
            builder.AddContent(14, item.tarih?.ToString("dd/MM/yyyy") ?? "-");
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "chim-card-badge-col");
            builder.OpenElement(17, "span");
            builder.AddAttribute(18, "class", "chim-tip-badge");
            builder.AddContent(19, item.kod);
            builder.CloseElement();
            builder.AddMarkupContent(20, "<i class=\"las la-chevron-down chim-expand-icon\"></i>");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "chim-quick-stats");
            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "chim-stat chim-stat-primary");
            builder.OpenElement(25, "span");
            builder.AddAttribute(26, "class", "chim-stat-label");
            builder.AddContent(27, Localizer["tutar"].Value);
            builder.CloseElement();
            builder.OpenElement(28, "span");
            builder.AddAttribute(29, "class", "chim-stat-value");
            builder.AddContent(30, item.tutar_toplam?.ToString("N2") ?? "-");
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "chim-stat chim-stat-secondary");
            builder.OpenElement(33, "span");
            builder.AddAttribute(34, "class", "chim-stat-label");
            builder.AddContent(35, Localizer["onay"].Value);
            builder.CloseElement();
            builder.OpenElement(36, "span");
            // The approval flag picks both the text and the colour class: green for approved,
            // amber for waiting.
            builder.AddAttribute(37, "class", "chim-stat-value chim-stat-truncate " + (item.onay ? "text-success" : "text-warning"));
            builder.AddContent(38, item.onay ? Localizer["onaylandi"].Value : Localizer["onaybekleniyor"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();

            if (IsExpanded(item))
            {
                builder.OpenElement(39, "div");
                builder.AddAttribute(40, "class", "chim-card-content");
                // Stops clicks on details and buttons from bubbling up to the card's toggle
                // handler, so using an action does not collapse the card.
                builder.AddEventStopPropagationAttribute(41, "onclick", true);
                builder.OpenElement(42, "div");
                builder.AddAttribute(43, "class", "chim-detail-grid");

                // Detail rows come from GridColumns through reflection; a column whose value is
                // null or empty, or whose property name does not exist, is skipped.
                foreach (var column in GridColumns)
                {
                    var value = GetPropertyValue(item, column.PropName);
                    if (string.IsNullOrEmpty(value))
                        continue;

                    builder.OpenElement(44, "div");
                    builder.AddAttribute(45, "class", "chim-detail-item");
                    builder.AddMarkupContent(46, "<i class=\"las la-tag\"></i>");
                    builder.OpenElement(47, "div");
                    builder.AddAttribute(48, "class", "chim-detail-info");
                    builder.OpenElement(49, "span");
                    builder.AddAttribute(50, "class", "chim-detail-label");
                    builder.AddContent(51, column.Title);
                    builder.CloseElement();
                    builder.OpenElement(52, "span");
                    builder.AddAttribute(53, "class", "chim-detail-value");
                    builder.AddContent(54, FormatValue(value, column.Format));
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }

                builder.OpenElement(55, "div");
                builder.AddAttribute(56, "class", "chim-actions");
                builder.AddEventStopPropagationAttribute(57, "onclick", true);
                // The action strings "open", "backup", "print" and "delete" are handed to the
                // parent unchanged through OnItemClick; this component does not act on them
                // itself.
                AddCardAction(builder, 58, "chim-btn-success", "la-eye", Localizer["incele"].Value, "open", item);
                AddCardAction(builder, 59, "chim-btn-primary", "la-copy", Localizer["kopyala"].Value, "backup", item);
                AddCardAction(builder, 60, "chim-btn-info", "la-print", Localizer["yazdir"].Value, "print", item);
                AddCardAction(builder, 61, "chim-btn-danger", "la-trash", Localizer["sil"].Value, "delete", item);
                builder.CloseElement();

                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();

            builder.CloseRegion();
        }

        /// <summary>
        /// Each button sits in its own region so its inner sequence numbers stay stable. The
        /// captured action and item reach HandleCardClick when it is clicked.
        /// </summary>
        private void AddCardAction(RenderTreeBuilder builder, int sequence, string buttonClass, string icon, string text, string action, VerilenTekliflerListResultModel item)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "class", "chim-action-btn " + buttonClass);
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleCardClick(action, item)));
            builder.AddMarkupContent(3, "<i class=\"las " + icon + "\"></i> ");
            builder.AddContent(4, text);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds the pager footer: first, previous, current/total, next and last buttons, a
        /// 20/50/100 page-size selector, and the range text.
        /// </summary>
        private void BuildPagination(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "chim-pagination-footer");
            builder.AddAttribute(2, "id", "chimPaginationFooter");

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "chim-pagination-controls");
            // The first and previous buttons are disabled on page 1; next and last are disabled on
            // the last page. ChangePage clamps again anyway.
            AddPageButton(builder, 5, currentPage <= 1, () => ChangePage(1), "la-angle-double-left");
            AddPageButton(builder, 6, currentPage <= 1, () => ChangePage(currentPage - 1), "la-angle-left");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "chim-page-info");
            builder.OpenElement(9, "span");
            builder.AddAttribute(10, "class", "chim-page-current");
            builder.AddContent(11, currentPage);
            builder.CloseElement();
            builder.AddMarkupContent(12, "<span class=\"chim-page-sep\">/</span>");
            builder.OpenElement(13, "span");
            builder.AddAttribute(14, "class", "chim-page-total");
            builder.AddContent(15, totalPages);
            builder.CloseElement();
            builder.CloseElement();
            AddPageButton(builder, 16, currentPage >= totalPages, () => ChangePage(currentPage + 1), "la-angle-right");
            AddPageButton(builder, 17, currentPage >= totalPages, () => ChangePage(totalPages), "la-angle-double-right");
            builder.CloseElement();

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "chim-pagination-details");
            builder.OpenElement(20, "select");
            builder.AddAttribute(21, "class", "chim-page-size");
            builder.AddAttribute(22, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnPageSizeChanged));
            builder.AddEventStopPropagationAttribute(23, "onclick", true);
            foreach (var size in new[] { 20, 50, 100 })
            {
                builder.OpenElement(24, "option");
                builder.AddAttribute(25, "value", size.ToString());
                builder.AddAttribute(26, "selected", pageSize == size);
                builder.AddContent(27, size + " " + Localizer["kayit"].Value);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.OpenElement(28, "span");
            builder.AddAttribute(29, "class", "chim-page-text");
            // Example: page 3, size 20, 45 rows gives "41-45 / 45". The upper bound is capped by
            // Math.Min so the last page does not show 60.
            builder.AddContent(30, $"{(currentPage - 1) * pageSize + 1}-{Math.Min(currentPage * pageSize, totalRowCount)} / {totalRowCount}");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();

            builder.CloseRegion();
        }

        /// <summary>
        /// Shared page button: it is disabled according to the caller's condition, runs onClick as
        /// an event callback, and stops propagation so pager clicks do not reach surrounding
        /// handlers.
        /// </summary>
        private void AddPageButton(RenderTreeBuilder builder, int sequence, bool disabled, Func<Task> onClick, string icon)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "class", "chim-page-btn");
            builder.AddAttribute(2, "disabled", disabled);
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddEventStopPropagationAttribute(4, "onclick", true);
            builder.AddMarkupContent(5, "<i class=\"las " + icon + "\"></i>");
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Asks the filter component for its active filters each time it is called; it is called
        /// twice per render of the filter button.
        /// </summary>
        private int GetActiveFilterCount()
        {
            return filterComponent?.GetActiveFilters(false).Count ?? 0;
        }

        /// <summary>
        /// Values that do not parse as an integer are ignored. A valid size resets to page 1,
        /// because the old page number may be past the end at the new size.
        /// </summary>
        private async Task OnPageSizeChanged(ChangeEventArgs e)
        {
            if (int.TryParse(e.Value?.ToString(), out var newSize))
            {
                pageSize = newSize;
                currentPage = 1;
                await LoadMobileData();
            }
        }

        /// <summary>
        /// Columns for the expanded card: a localized title, the model property read by reflection,
        /// and an optional numeric format. Only the total uses "N2".
        /// </summary>
        private List<(string Title, string PropName, string Format)> GridColumns => new()
        {
            (Localizer["tarih"], "tarih", ""),
            (Localizer["islemno"], "kod", ""),
            (Localizer["belgeno"], "belge_no", ""),
            (Localizer["chkodu"], "cari_kod", ""),
            (Localizer["chadi"], "cari_adi", ""),
            (Localizer["tutar"], "tutar_toplam", "N2"),
            (Localizer["durum"], "durum_adi", ""),
            (Localizer["teklifaciklamasi"], "aciklama", "")
        };

        /// <summary>
        /// Membership is decided by the HashSet's equality on the item objects held in the current
        /// list.
        /// </summary>
        private bool IsExpanded(VerilenTekliflerListResultModel item)
        {
            return expandedItems.Contains(item);
        }

        /// <summary>
        /// StateHasChanged is called explicitly so the card's expanded class and detail section
        /// update straight away.
        /// </summary>
        private void ToggleExpand(VerilenTekliflerListResultModel item)
        {
            if (expandedItems.Contains(item))
                expandedItems.Remove(item);
            else
                expandedItems.Add(item);
            StateHasChanged();
        }

        /// <summary>
        /// Each keystroke starts a new load from page 1; older loads still running are discarded
        /// through loadVersion, so only the latest text's results are shown.
        /// </summary>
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
        /// Forwards the (action, item) pair only when a parent has bound OnItemClick; otherwise the
        /// click has no effect.
        /// </summary>
        private async Task HandleCardClick(string action, VerilenTekliflerListResultModel item)
        {
            if (OnItemClick.HasDelegate)
            {
                await OnItemClick.InvokeAsync((action, item));
            }
        }

        /// <summary>
        /// Looks the property up by name on the model type; an unknown name, a null value or a
        /// missing property all become "", which BuildCard treats as "skip this row".
        /// </summary>
        private string GetPropertyValue(VerilenTekliflerListResultModel item, string propName)
        {
            var prop = typeof(VerilenTekliflerListResultModel).GetProperty(propName);
            return prop?.GetValue(item)?.ToString() ?? "";
        }

        /// <summary>
        /// Formatting applies only when a format is given and the text parses as a decimal.
        /// Example: "1234.5" with "N2" becomes "1,234.50" in an English culture; text that does not
        /// parse is returned as-is.
        /// </summary>
        private string FormatValue(string value, string format)
        {
            if (string.IsNullOrEmpty(format)) return value;
            if (decimal.TryParse(value, out var num))
                return num.ToString(format);
            return value;
        }

        /// <summary>
        /// New filters reset to page 1 and collapse all cards before reloading.
        /// </summary>
        private async Task OnFilterApply()
        {
            currentPage = 1;
            expandedItems.Clear();
            await LoadMobileData();
        }

        /// <summary>
        /// Builds the filter list: the search text under "search_text" when not blank, then each
        /// active panel filter that has a first value, then a fixed "a_tur" filter. It posts the
        /// list as JSON to the pager endpoint. The spinner is shown first, and a version snapshot
        /// is taken so later loads can supersede this one.
        /// </summary>
        public async Task LoadMobileData()
        {
            var version = ++loadVersion;
            LoadingPanelVisible = true;
            await InvokeAsync(StateHasChanged);

            try
            {
                // The auth provider is cast to CustomAuthStateProvider to read its token; a
                // different provider type throws here, and the catch block turns that into an
                // empty list.
                var userToken = ((CustomAuthStateProvider)authProvider).UserToken;
                var httpClient = Api.GetHttpClient(userToken);

                var search = new List<Filtre>();

                if (!string.IsNullOrWhiteSpace(mobileSearchText))
                {
                    search.Add(new Filtre() { FilterName = "search_text", FilterValue1 = mobileSearchText });
                }
                // Before the filter component has been captured, no panel filters are sent;
                // empty-valued filters are dropped in the loop below.
                var filters = filterComponent?.GetActiveFilters(false) ?? new List<Filtre>();
                foreach (var flt in filters)
                    if (!string.IsNullOrEmpty(flt.FilterValue1))
                        search.Add(flt);
                // Appended on every request regardless of the user's filters.
                search.Add(new Filtre() { FilterActive = true, FilterName = "a_tur", FilterType = 1, FilterValue1 = "38" });
                var url = Navigation.ToAbsoluteUri(Utilities.ApiHelper.BaseAddress + "/teklif/verilentekliflistpager");
                var json = JsonConvert.SerializeObject(search);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await httpClient.PostAsync(url, content);
                // Checked after each await: a newer load has started, so this result is dropped.
                // The finally block also skips its updates for the same reason.
                if (version != loadVersion) return;

                if (response.IsSuccessStatusCode)
                {
                    var responseJson = await response.Content.ReadAsStringAsync();
                    if (version != loadVersion) return;
                    var result = JsonConvert.DeserializeObject<DevExtremeLoadResult>(responseJson);
                    totalRowCount = result?.totalCount ?? 0;
                    // After filtering shrinks the result, the page is pulled back into range.
                    // Example: page 5 with 45 rows at size 20 becomes page 3.
                    if (currentPage > totalPages)
                        currentPage = totalPages;
                    // Each untyped item is serialized back to JSON and then deserialized into the
                    // model, which turns the loosely typed data entries into typed rows.
                    mobileAlinanTekliflerList = result?.data?
                        .Select(d => JsonConvert.DeserializeObject<VerilenTekliflerListResultModel>(JsonConvert.SerializeObject(d)))
                        .ToList() ?? new List<VerilenTekliflerListResultModel>();
                }
                else
                {
                    mobileAlinanTekliflerList = new List<VerilenTekliflerListResultModel>();
                    totalRowCount = 0;
                }
            }
            catch (Exception ex)
            {
                // Failures are only written to the console; the user sees the empty state instead
                // of an error message.
                Console.WriteLine($"Mobil veri yükleme hatası: {ex.Message}");
                if (version == loadVersion)
                {
                    mobileAlinanTekliflerList = new List<VerilenTekliflerListResultModel>();
                    totalRowCount = 0;
                }
            }
            finally
            {
                // Only the newest load hides the spinner and collapses cards, so an overtaken load
                // cannot hide the spinner while a newer one is still running.
                if (version == loadVersion)
                {
                    LoadingPanelVisible = false;
                    expandedItems.Clear();
                    await InvokeAsync(StateHasChanged);
                }
            }
        }

        /// <summary>
        /// Shape of the endpoint's reply: a page of untyped rows plus the total count used for
        /// paging.
        /// </summary>
        private class DevExtremeLoadResult
        {
            public object[] data { get; set; }
            public int totalCount { get; set; }
        }

        /// <summary>
        /// Never below 1, so the pager always shows at least "1 / 1". Example: 45 rows at size 20
        /// gives ceil(2.25) = 3.
        /// </summary>
        private int totalPages
        {
            get
            {
                if (totalRowCount <= 0) return 1;
                return (int)Math.Ceiling((double)totalRowCount / pageSize);
            }
        }

        /// <summary>
        /// Out-of-range requests are clamped to 1..totalPages. When the clamped page equals the
        /// current one, nothing reloads, so pressing first on page 1 costs no request.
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
        /// Sorts the loaded rows by date, newest first, and then slices out the current page
        /// locally. Example: page 3 at size 20 skips 40 rows and takes the next 20.
        /// </summary>
        private List<VerilenTekliflerListResultModel> PagedFaturaList =>
            mobileAlinanTekliflerList
                .OrderByDescending(x => x.tarih)
                .Skip((currentPage - 1) * pageSize)
                .Take(pageSize)
                .ToList();

        // Component Parameters
        [Parameter] public EventCallback<(string, VerilenTekliflerListResultModel)> OnItemClick { get; set; }
        [Parameter] public EventCallback<VerilenTekliflerListResultModel> OnSelect { get; set; }
        [Parameter] public bool IsFirstRow { get; set; }
        [Parameter] public int TotalRows { get; set; }
        [Parameter] public EventCallback<string> SearchTextChanged { get; set; }
        [Parameter] public int FilteredCount { get; set; }
        [Parameter] public DevExpress.Blazor.GridDetailRowTemplateContext context { get; set; }
        [Parameter] public bool FromPopup { get; set; }
        /// <summary>
        /// Passed to FilterComponent along with pageId to identify this list and page.
        /// </summary>
        public string gridId { get; set; } = "grid-alinanteklifler-ara-mobil";
        public string pageId { get; set; } = "alinanteklifler_mobil";
    }
}
