/*
 * Shows a mobile, card-based list of sales invoices inside a filter panel and reloads it from the
 * server whenever the search text, filters, page or page size change. BuildRenderTree wraps
 * everything in a FilterComponent; the filter controls take their dropdown values from
 * FilterCache, and the list area is drawn by BuildTargetContent, BuildFaturaCard and
 * BuildPagination. Each search, filter or paging handler updates shared state (mobileSearchText,
 * currentPage, pageSize, expandedItems) and then calls LoadMobileData. LoadMobileData posts the
 * search text and the active filters, then replaces mobileFaturaList and totalRowCount. A version
 * counter makes sure that only the most recent load updates the list and hides the spinner. Card
 * buttons do not act on their own; they report an action keyword and the row through OnItemClick.
 */
using Client.Components.FilterComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using System.Net.Http;
using System.Reflection;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using QUAVINEXModels.Models.Api;
using Newtonsoft.Json.Linq;

namespace Client.Pages.SatisDagitim.Fatura.FaturaMobil.SatisFaturasiMobil
{
    /// <summary>
    /// Builds its markup in code through BuildRenderTree rather than Razor markup, so every element
    /// and sequence number is placed explicitly in the Build methods below.
    /// </summary>
    public class SatisFaturasiMobil : ComponentBase
    {
        [Inject] private IJSRuntime JSRuntime { get; set; } = default!;
        [Inject] IStringLocalizer<Resource> Localizer { get; set; } = null!;
        [Inject] PermissionManager permissionManager { get; set; } = null!;
        [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = null!;
        [Inject] MessageBoxManager messageBoxManager { get; set; } = null!;
        [Inject] AuthenticationStateProvider authProvider { get; set; } = null!;
        [Inject] HttpClient HttpClient { get; set; } = null!;
        [Inject] TabLayoutManager TabPageManager { get; set; } = null!;
        [Inject] EnumService EnumService { get; set; } = null!;
        [Inject] DateTimeService DateTimeService { get; set; } = null!;
        [Inject] IJSRuntime JsRuntime { get; set; } = null!;
        [Inject] AuthStateMonitorService AuthMonitor { get; set; } = null!;
        [Inject] ParametreService parametreler { get; set; } = null!;
        [Inject] NavigationManager Navigation { get; set; } = null!;
        [Inject] private ShortcutManager ShortcutManager { get; set; } = null!;
        [Inject] ApiService Api { get; set; } = null!;
        [Inject] LoadingManager LoadingManager { get; set; } = null!;
        [Inject] Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; } = null!;
        /// <summary>
        /// Named value lists for the filter dropdowns. Each entry's adi picks the dropdown it feeds
        /// (see the item properties further down). It defaults to an empty list, so those lookups
        /// give empty lists rather than null.
        /// </summary>
        [Parameter] public List<FiltreDegerListesi> FilterCache { get; set; } = new();

        /// <summary>
        /// gridId and pageId are only handed to FilterComponent as its GridId and PageId
        /// parameters.
        /// </summary>
        public string gridId { get; set; } = "grid-satisfaturasi-ara-mobil";
        public string pageId { get; set; } = "satisfaturasi_mobil";

        /// <summary>
        /// Raised by HandleCardClick with an action keyword ("open", "backup", "tracking" or
        /// "delete") and the card's row.
        /// </summary>
        [Parameter] public EventCallback<(string, SatisFaturasiListModel)> OnItemClick { get; set; }
        [Parameter] public EventCallback<SatisFaturasiListModel> OnSelect { get; set; }
        [Parameter] public bool FromPopup { get; set; }

        /// <summary>
        /// Starts true, so the loading overlay shows until a LoadMobileData call completes. Only
        /// the newest load sets it back to false.
        /// </summary>
        private bool LoadingPanelVisible { get; set; } = true;
        /// <summary>
        /// Rows from the last completed response. Each load replaces the list as a whole rather
        /// than appending to it.
        /// </summary>
        private List<SatisFaturasiListModel> mobileFaturaList = new();
        private string mobileSearchText = "";
        private FilterComponent? filterComponent;
        /// <summary>
        /// Taken from the server's totalCount; it drives totalPages and the "from-to / total" range
        /// text.
        /// </summary>
        private int totalRowCount;
        /// <summary>
        /// The page number starts at 1, and search, filter apply and page size changes all set it
        /// back to 1.
        /// </summary>
        private int currentPage = 1;
        /// <summary>
        /// The default of 20 matches the first option of the page size select.
        /// </summary>
        private int pageSize = 20;
        /// <summary>
        /// Holds the cards that are currently expanded. It is cleared on filter apply, on page
        /// change and after every completed load, because loaded rows are new deserialized
        /// instances.
        /// </summary>
        private HashSet<SatisFaturasiListModel> expandedItems = new();
        /// <summary>
        /// Incremented by each LoadMobileData call. A call keeps its own number and discards its
        /// result if a newer call has started since.
        /// </summary>
        private int loadVersion;

        /// <summary>
        /// Places a single FilterComponent. The filter controls go in as FiltersFragment and the
        /// search box plus list go in as TargetContent, both as render fragments that are rebuilt
        /// on each render. OnFilterApply is the apply callback, and the component reference is
        /// captured so the filter button and LoadMobileData can read DrawerOpen and the active
        /// filters.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<FilterComponent>(0);
            builder.AddComponentParameter(1, "OnFilterApply", EventCallback.Factory.Create(this, OnFilterApply));
            builder.AddComponentParameter(2, "GridId", gridId);
            builder.AddComponentParameter(3, "PageId", pageId);
            builder.AddAttribute(4, "FiltersFragment", (RenderFragment)BuildFilters);
            builder.AddAttribute(5, "TargetContent", (RenderFragment)BuildTargetContent);
            // Blazor assigns captured references only after a render has finished. Until then
            // filterComponent is null, GetActiveFilterCount returns 0 and the filter button does
            // nothing.
            builder.AddComponentReferenceCapture(6, value => filterComponent = (FilterComponent)value);
            builder.CloseComponent();
        }

        // Filtre paneli
        private void BuildFilters(RenderTreeBuilder builder)
        {
            // A date filter registered under the name "Tarih".
            builder.OpenComponent<DateFilterComponent>(0);
            builder.AddComponentParameter(1, "Caption", Localizer["tarih"].Value);
            builder.AddComponentParameter(2, "Name", "Tarih");
            builder.CloseComponent();

            // Approval filter over integer keys: 1 is approved and 0 is unapproved. Both pairs are
            // passed as DefaultValues, so both states start selected.
            builder.OpenComponent<CustomFilterComponent<KeyValuePair<int, string>>>(3);
            builder.AddComponentParameter(4, "Items", new Dictionary<int, string>
            {
                { 1, Localizer["onayli"].Value },
                { 0, Localizer["onaysiz"].Value }
            }.ToList());
            builder.AddComponentParameter(5, "DefaultValues", new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(1, Localizer["onayli"].Value),
                new KeyValuePair<int, string>(0, Localizer["onaysiz"].Value)
            });
            // "Value" and "Key" are KeyValuePair property names, so the dropdown shows the
            // localized text and filters by the integer key.
            builder.AddComponentParameter(6, "TextFieldName", "Value");
            builder.AddComponentParameter(7, "ValueFieldName", "Key");
            builder.AddComponentParameter(8, "Caption", Localizer["onaydurumu"].Value);
            builder.AddComponentParameter(9, "Name", "onay");
            builder.CloseComponent();

            // Each list filter gets its own outer sequence number from 10 to 19. The item lists
            // are the FilterCache-backed properties, evaluated again on every render. The field
            // names depend on each model, for example Adi/Id for tur and a_adi/a_id for personel.
            AddListFilter(builder, 10, turItems, Localizer["faturaturu"].Value, "Tur", "Adi", "Id");
            AddListFilter(builder, 11, subeItems, Localizer["sube"].Value, "sube", "adi", "id");
            AddListFilter(builder, 12, depoItems, Localizer["depo"].Value, "ambar", "adi", "id");
            AddListFilter(builder, 13, fatturItems, Localizer["faturaturu"].Value, "FatTur", "adi", "id");
            AddListFilter(builder, 14, personelItems, Localizer["personel"].Value, "Personel", "a_adi", "a_id");
            // No field names are passed here, because the carihg items are plain strings.
            AddListFilter(builder, 15, carihgItems, Localizer["carihesapgrubu"].Value, "carihg");
            AddListFilter(builder, 16, ozelkod1Items, Localizer["ozelkod1"].Value, "ozelkod1", "adi", "id");
            AddListFilter(builder, 17, ozelkod2Items, Localizer["ozelkod2"].Value, "ozelkod2", "adi", "id");
            AddListFilter(builder, 18, ozelkod3Items, Localizer["ozelkod3"].Value, "ozelkod3", "adi", "id");
            AddListFilter(builder, 19, ozelkod4Items, Localizer["ozelkod4"].Value, "ozelkod4", "adi", "id");
        }

        /// <summary>
        /// Opens a region at the caller's sequence number, so the inner numbering restarts at 0 for
        /// each call and several calls never share sequence numbers. TextFieldName and
        /// ValueFieldName are only set when they are given, so when they are null those parameters
        /// stay unset.
        /// </summary>
        private static void AddListFilter<TItem>(RenderTreeBuilder builder, int sequence, List<TItem> items, string caption, string name, string? textFieldName = null, string? valueFieldName = null)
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

        // Liste, arama ve sayfalama
        private void BuildTargetContent(RenderTreeBuilder builder)
        {
            // Draws a sticky header with the search box and filter button, then exactly one of
            // three states: the spinner while loading, the cards with pagination when rows exist,
            // or an empty-state message. Loading is checked first, so the spinner hides the old
            // rows during a reload.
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
            // The value is written one way. oninput stores the text and starts a load on every
            // keystroke; responses from earlier keystrokes are dropped through loadVersion.
            builder.AddAttribute(13, "value", mobileSearchText);
            builder.AddAttribute(14, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnSearchInput));
            builder.CloseElement();
            // The clear button appears only while there is search text. It stops click propagation
            // so enclosing handlers do not see the click.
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
            // The "active" class follows DrawerOpen. The null-conditional is there because the
            // reference does not exist yet on the first render.
            builder.AddAttribute(21, "class", "chim-filter-btn " + ((filterComponent?.DrawerOpen ?? false) ? "active" : ""));
            builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                if (filterComponent != null)
                    filterComponent.DrawerOpen = !filterComponent.DrawerOpen;
            }));
            builder.AddEventStopPropagationAttribute(23, "onclick", true);
            builder.AddMarkupContent(24, "<i class=\"las la-filter\"></i>");
            // The badge is hidden when the count is zero. GetActiveFilterCount is called once for
            // the test and once for the content.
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
                builder.OpenElement(30, "div");
                builder.AddAttribute(31, "class", "chim-loading-overlay");
                builder.AddMarkupContent(32, "<div class=\"chim-spinner\"><div class=\"chim-spinner-ring\"></div><div class=\"chim-spinner-ring\"></div><div class=\"chim-spinner-ring\"></div></div>");
                builder.OpenElement(33, "p");
                builder.AddAttribute(34, "class", "chim-loading-text");
                builder.AddContent(35, Localizer["verileryukleniyor"].Value + "...");
                builder.CloseElement();
                builder.CloseElement();
            }
            else if (mobileFaturaList != null && mobileFaturaList.Any())
            {
                // The sequence numbers 30, 40 and 50 give each branch its own range, so the diff
                // treats spinner, list and empty state as different content.
                builder.OpenElement(40, "div");
                builder.AddAttribute(41, "class", "chim-list-container");
                builder.AddAttribute(42, "id", "chimFaturaContainer");
                // Cards come from PagedFaturaList. Each card is wrapped in region 43, so
                // BuildFaturaCard can number its own frames from 0.
                foreach (var data in PagedFaturaList)
                {
                    builder.OpenRegion(43);
                    BuildFaturaCard(builder, data);
                    builder.CloseRegion();
                }
                // Pagination sits inside the list container, so it is only drawn when there are
                // rows.
                builder.OpenRegion(44);
                BuildPagination(builder);
                builder.CloseRegion();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(50, "div");
                builder.AddAttribute(51, "class", "chim-empty-state");
                builder.AddMarkupContent(52, "<i class=\"las la-inbox\"></i>");
                builder.OpenElement(53, "h3");
                builder.AddContent(54, Localizer["veribulunamadi"].Value);
                builder.CloseElement();
                builder.OpenElement(55, "p");
                builder.AddContent(56, Localizer["secilenkriterlereuygunveribulunamadi"].Value);
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// The header always shows the customer name, the date, the document type, the total and
        /// the approval state. A click anywhere on the card toggles expansion, and an expanded card
        /// adds the detail grid and four action buttons.
        /// </summary>
        private void BuildFaturaCard(RenderTreeBuilder builder, SatisFaturasiListModel data)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "chim-card " + (IsExpanded(data) ? "expanded" : ""));
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleExpand(data)));

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "chim-card-header");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "chim-card-title-row");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "chim-card-title-block");
            builder.OpenElement(9, "h3");
            builder.AddAttribute(10, "class", "chim-card-title");
            builder.AddContent(11, data.CariAdi);
            builder.CloseElement();
            builder.OpenElement(12, "span");
            builder.AddAttribute(13, "class", "chim-card-subtitle");
            // In a .NET custom format "/" is the culture's date separator, so the output follows
            // the current culture rather than always using slashes.
            builder.AddContent(14, data.Tarih.ToString("dd/MM/yyyy"));
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "chim-card-badge-col");
            builder.OpenElement(17, "span");
            builder.AddAttribute(18, "class", "chim-tip-badge");
            builder.AddContent(19, data.BelgeTurAdi);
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
            // N2 gives two decimals with culture grouping; for example 1234.5 becomes "1,234.50"
            // in en-US.
            builder.AddContent(30, data.TutarToplam.ToString("N2"));
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "chim-stat chim-stat-secondary");
            builder.OpenElement(33, "span");
            builder.AddAttribute(34, "class", "chim-stat-label");
            builder.AddContent(35, Localizer["onay"].Value);
            builder.CloseElement();
            builder.OpenElement(36, "span");
            // When Kesin is true the card shows the success color with "onaylandi"; any other
            // value shows the warning color with "onaybekleniyor".
            builder.AddAttribute(37, "class", "chim-stat-value chim-stat-truncate " + (data.Kesin ? "text-success" : "text-warning"));
            builder.AddContent(38, data.Kesin ? Localizer["onaylandi"].Value : Localizer["onaybekleniyor"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();

            // The expanded content stops click propagation, so taps on details or buttons do not
            // reach the card's toggle handler and collapse it.
            if (IsExpanded(data))
            {
                builder.OpenElement(39, "div");
                builder.AddAttribute(40, "class", "chim-card-content");
                builder.AddEventStopPropagationAttribute(41, "onclick", true);
                builder.OpenElement(42, "div");
                builder.AddAttribute(43, "class", "chim-detail-grid");
                // Each column reads its value through reflection as a string and is skipped when
                // that string is empty. Null values and unknown property names disappear, but a
                // numeric zero still shows, for example as "0.00".
                foreach (var (header, propName, format) in GridColumns)
                {
                    var value = GetPropertyValue(data, propName);
                    if (string.IsNullOrEmpty(value)) continue;

                    builder.OpenElement(44, "div");
                    builder.AddAttribute(45, "class", "chim-detail-item");
                    builder.AddMarkupContent(46, "<i class=\"las la-tag\"></i>");
                    builder.OpenElement(47, "div");
                    builder.AddAttribute(48, "class", "chim-detail-info");
                    builder.OpenElement(49, "span");
                    builder.AddAttribute(50, "class", "chim-detail-label");
                    builder.AddContent(51, header);
                    builder.CloseElement();
                    builder.OpenElement(52, "span");
                    builder.AddAttribute(53, "class", "chim-detail-value");
                    // The text goes through FormatValue, so "N2" columns are reformatted and all
                    // others are shown as they are.
                    builder.AddContent(54, FormatValue(value, format));
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }

                builder.OpenElement(55, "div");
                builder.AddAttribute(56, "class", "chim-actions");
                // The action bar also stops propagation, which adds a second guard against a
                // button click toggling the card.
                builder.AddEventStopPropagationAttribute(57, "onclick", true);

                builder.OpenElement(58, "button");
                builder.AddAttribute(59, "class", "chim-action-btn chim-btn-success");
                // Each button only forwards its keyword and the row through HandleCardClick; what
                // happens next is up to the OnItemClick handler.
                builder.AddAttribute(60, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleCardClick("open", data)));
                builder.AddMarkupContent(61, "<i class=\"las la-eye\"></i> ");
                builder.AddContent(62, Localizer["incele"].Value);
                builder.CloseElement();

                builder.OpenElement(63, "button");
                builder.AddAttribute(64, "class", "chim-action-btn chim-btn-primary");
                builder.AddAttribute(65, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleCardClick("backup", data)));
                builder.AddMarkupContent(66, "<i class=\"las la-copy\"></i> ");
                builder.AddContent(67, Localizer["kopyala"].Value);
                builder.CloseElement();

                builder.OpenElement(68, "button");
                builder.AddAttribute(69, "class", "chim-action-btn chim-btn-info");
                builder.AddAttribute(70, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleCardClick("tracking", data)));
                builder.AddMarkupContent(71, "<i class=\"las la-link\"></i> ");
                builder.AddContent(72, Localizer["takiplinki"].Value);
                builder.CloseElement();

                builder.OpenElement(73, "button");
                builder.AddAttribute(74, "class", "chim-action-btn chim-btn-danger");
                builder.AddAttribute(75, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleCardClick("delete", data)));
                builder.AddMarkupContent(76, "<i class=\"las la-trash\"></i> ");
                builder.AddContent(77, Localizer["sil"].Value);
                builder.CloseElement();

                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Draws the first, previous, next and last buttons, the "current / total" page display, a
        /// page size select and the row range text. All of them read currentPage, pageSize,
        /// totalRowCount and totalPages directly.
        /// </summary>
        private void BuildPagination(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "chim-pagination-footer");
            builder.AddAttribute(2, "id", "chimPaginationFooter");

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "chim-pagination-controls");

            builder.OpenElement(5, "button");
            builder.AddAttribute(6, "class", "chim-page-btn");
            // Blazor leaves out a boolean attribute when its value is false, so the button is
            // disabled only on page 1.
            builder.AddAttribute(7, "disabled", currentPage <= 1);
            builder.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(1)));
            builder.AddEventStopPropagationAttribute(9, "onclick", true);
            builder.AddMarkupContent(10, "<i class=\"las la-angle-double-left\"></i>");
            builder.CloseElement();

            builder.OpenElement(11, "button");
            builder.AddAttribute(12, "class", "chim-page-btn");
            builder.AddAttribute(13, "disabled", currentPage <= 1);
            // ChangePage clamps the target page, so even an enabled click can never go below 1.
            builder.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(currentPage - 1)));
            builder.AddEventStopPropagationAttribute(15, "onclick", true);
            builder.AddMarkupContent(16, "<i class=\"las la-angle-left\"></i>");
            builder.CloseElement();

            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "chim-page-info");
            builder.OpenElement(19, "span");
            builder.AddAttribute(20, "class", "chim-page-current");
            builder.AddContent(21, currentPage);
            builder.CloseElement();
            builder.AddMarkupContent(22, "<span class=\"chim-page-sep\">/</span>");
            builder.OpenElement(23, "span");
            builder.AddAttribute(24, "class", "chim-page-total");
            builder.AddContent(25, totalPages);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(26, "button");
            builder.AddAttribute(27, "class", "chim-page-btn");
            // Next and Last are disabled on the last page. Because totalPages is never below 1,
            // both are disabled when there is only one page.
            builder.AddAttribute(28, "disabled", currentPage >= totalPages);
            builder.AddAttribute(29, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(currentPage + 1)));
            builder.AddEventStopPropagationAttribute(30, "onclick", true);
            builder.AddMarkupContent(31, "<i class=\"las la-angle-right\"></i>");
            builder.CloseElement();

            builder.OpenElement(32, "button");
            builder.AddAttribute(33, "class", "chim-page-btn");
            builder.AddAttribute(34, "disabled", currentPage >= totalPages);
            builder.AddAttribute(35, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(totalPages)));
            builder.AddEventStopPropagationAttribute(36, "onclick", true);
            builder.AddMarkupContent(37, "<i class=\"las la-angle-double-right\"></i>");
            builder.CloseElement();

            builder.CloseElement();

            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "chim-pagination-details");
            builder.OpenElement(40, "select");
            builder.AddAttribute(41, "class", "chim-page-size");
            // A changed page size goes to OnPageSizeChanged, which parses the option value.
            builder.AddAttribute(42, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnPageSizeChanged));
            builder.AddEventStopPropagationAttribute(43, "onclick", true);
            foreach (var size in new[] { 20, 50, 100 })
            {
                builder.OpenElement(44, "option");
                builder.AddAttribute(45, "value", size.ToString());
                // The option matching the current pageSize is marked selected so the select
                // reflects the state after re-rendering.
                builder.AddAttribute(46, "selected", pageSize == size);
                builder.AddContent(47, size + " " + Localizer["kayit"].Value);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.OpenElement(48, "span");
            builder.AddAttribute(49, "class", "chim-page-text");
            // Range text, for example page 3 with size 20 and 45 rows: (3-1)*20+1 = 41, Min(60,
            // 45) = 45, shown as "41-45 / 45".
            builder.AddContent(50, (currentPage - 1) * pageSize + 1);
            builder.AddContent(51, "-");
            builder.AddContent(52, Math.Min(currentPage * pageSize, totalRowCount));
            builder.AddContent(53, " / ");
            builder.AddContent(54, totalRowCount);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        // Filtre combobox item listeleri - FilterCache'den
        private List<MaxIdModel> turItems => FilterCache.FirstOrDefault(l => l.adi == "tur")?.degerleri?.Cast<JObject>().Select(l => l.ToObject<MaxIdModel>()).ToList() ?? new();
        /// <summary>
        /// Each item property finds the FilterCache entry by its adi key and converts each value
        /// with ToObject. A missing entry or a null degerleri gives an empty list. LINQ Cast throws
        /// if a value is not a JObject (or a string for carihg). These properties rebuild their
        /// lists on every access.
        /// </summary>
        private List<SubeModel> subeItems => FilterCache.FirstOrDefault(l => l.adi == "sube")?.degerleri?.Cast<JObject>().Select(l => l.ToObject<SubeModel>()).ToList() ?? new();
        private List<AmbarModel> depoItems => FilterCache.FirstOrDefault(l => l.adi == "depo")?.degerleri?.Cast<JObject>().Select(l => l.ToObject<AmbarModel>()).ToList() ?? new();
        private List<FaturaTurModel> fatturItems => FilterCache.FirstOrDefault(l => l.adi == "fattur")?.degerleri?.Cast<JObject>().Select(l => l.ToObject<FaturaTurModel>()).ToList() ?? new();
        private List<PersonelModel> personelItems => FilterCache.FirstOrDefault(l => l.adi == "personel")?.degerleri?.Cast<JObject>().Select(l => l.ToObject<PersonelModel>()).ToList() ?? new();
        /// <summary>
        /// Group values are kept as plain strings, with no model conversion.
        /// </summary>
        private List<string> carihgItems => FilterCache.FirstOrDefault(l => l.adi == "carihg")?.degerleri?.Cast<string>().ToList() ?? new();
        private List<GruplarModel> ozelkod1Items => FilterCache.FirstOrDefault(l => l.adi == "ozelkod1")?.degerleri?.Cast<JObject>().Select(l => l.ToObject<GruplarModel>()).ToList() ?? new();
        private List<GruplarModel> ozelkod2Items => FilterCache.FirstOrDefault(l => l.adi == "ozelkod2")?.degerleri?.Cast<JObject>().Select(l => l.ToObject<GruplarModel>()).ToList() ?? new();
        private List<GruplarModel> ozelkod3Items => FilterCache.FirstOrDefault(l => l.adi == "ozelkod3")?.degerleri?.Cast<JObject>().Select(l => l.ToObject<GruplarModel>()).ToList() ?? new();
        private List<GruplarModel> ozelkod4Items => FilterCache.FirstOrDefault(l => l.adi == "ozelkod4")?.degerleri?.Cast<JObject>().Select(l => l.ToObject<GruplarModel>()).ToList() ?? new();

        /// <summary>
        /// Returns 0 until the reference is captured. The badge counts every entry from
        /// GetActiveFilters(false), while LoadMobileData also skips entries whose FilterValue1 is
        /// empty.
        /// </summary>
        private int GetActiveFilterCount()
        {
            if (filterComponent == null) return 0;
            return filterComponent.GetActiveFilters(false).Count;
        }

        /// <summary>
        /// A value that does not parse as an integer is ignored. Otherwise the new size starts
        /// again on page 1 and reloads.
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
        /// The response shape read by LoadMobileData: a data array of rows plus a totalCount.
        /// Newtonsoft fills the object[] with generic JSON objects, not typed rows.
        /// </summary>
        private class DevExtremeLoadResult
        {
            public object[] data { get; set; }
            public int totalCount { get; set; }
        }

        /// <summary>
        /// The column list is built again on each access, once per expanded card render. Its order
        /// sets the order of the detail rows. "N2" marks amount columns and an empty format means
        /// the raw text.
        /// </summary>
        private List<(string Header, string PropName, string Format)> GridColumns => new()
        {
            (Localizer["tarih"], "Tarih", ""),
            (Localizer["belgeturu"], "BelgeTurAdi", ""),
            (Localizer["belgeno"], "BelgeNo", ""),
            (Localizer["chkodu"], "CariKod", ""),
            (Localizer["chadi"], "CariAdi", ""),
            (Localizer["kdvtutari"], "KdvTutar", "N2"),
            (Localizer["tutar"], "TutarToplam", "N2"),
            (Localizer["dovizturu"], "DovizAdi", ""),
            (Localizer["doviztutar"], "DovizTutar", "N2"),
            (Localizer["isktutari"], "IskontoToplam", "N2"),
        };

        /// <summary>
        /// Membership follows the equality of SatisFaturasiListModel as used by HashSet.
        /// </summary>
        private bool IsExpanded(SatisFaturasiListModel item) => expandedItems.Contains(item);

        /// <summary>
        /// Adds the card if it is collapsed or removes it if it is expanded, then asks for a
        /// re-render so the card shows or hides its content.
        /// </summary>
        private void ToggleExpand(SatisFaturasiListModel item)
        {
            if (expandedItems.Contains(item))
                expandedItems.Remove(item);
            else
                expandedItems.Add(item);
            StateHasChanged();
        }

        /// <summary>
        /// A null value is stored as "". The page goes back to 1 before reloading because the new
        /// result count may be lower.
        /// </summary>
        private async Task OnSearchInput(ChangeEventArgs e)
        {
            mobileSearchText = e.Value?.ToString() ?? "";
            currentPage = 1;
            await LoadMobileData();
        }

        /// <summary>
        /// Same reset as OnSearchInput, with empty text, so the next load sends no search_text
        /// filter.
        /// </summary>
        private async Task ClearMobileSearch()
        {
            mobileSearchText = "";
            currentPage = 1;
            await LoadMobileData();
        }

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        private async Task HandleCardClick(string action, SatisFaturasiListModel item)
        {
            if (OnItemClick.HasDelegate)
                await OnItemClick.InvokeAsync((action, item));
        }

        /// <summary>
        /// Looks up a public instance property by exact name. An unknown name or a null value gives
        /// "". Non-null values use their default ToString, which depends on the current culture.
        /// </summary>
        private string GetPropertyValue(SatisFaturasiListModel item, string propName)
        {
            var prop = typeof(SatisFaturasiListModel).GetProperty(propName);
            return prop?.GetValue(item)?.ToString() ?? "";
        }

        /// <summary>
        /// Only formats when a format is given and the text parses as a decimal. For example
        /// "1234.5" with "N2" becomes "1,234.50" in en-US. Parsing and ToString both use the
        /// current culture, so the value round-trips, and text that is not numeric is returned
        /// unchanged.
        /// </summary>
        private string FormatValue(string value, string format)
        {
            if (string.IsNullOrEmpty(format)) return value;
            if (decimal.TryParse(value, out var num)) return num.ToString(format);
            return value;
        }

        /// <summary>
        /// Applying filters restarts at page 1 and collapses all cards before reloading.
        /// </summary>
        private async Task OnFilterApply()
        {
            currentPage = 1;
            expandedItems.Clear();
            await LoadMobileData();
        }

        /// <summary>
        /// Shows the spinner, builds the filter list, posts it, and replaces the rows and total
        /// with the response. A non-success status or an exception gives an empty list and a total
        /// of 0. Only the newest call hides the spinner and clears expandedItems.
        /// </summary>
        public async Task LoadMobileData()
        {
            // Example: typing "ab" starts call 1 and then call 2. If call 1 finishes after call 2
            // has started, its 1 does not equal loadVersion 2, so it leaves the list alone, and
            // its finally block skips the spinner until call 2 ends.
            var requestVersion = ++loadVersion;
            LoadingPanelVisible = true;
            // Renders the spinner before the request starts, so the overlay appears right away.
            await InvokeAsync(StateHasChanged);

            try
            {
                // The cast sits inside try, so a provider of another type goes to the catch block
                // and leaves an empty list.
                var token = ((CustomAuthStateProvider)authProvider).UserToken;
                var httpClient = Api.GetHttpClient(token);

                var mobilFiltreler = new List<QUAVINEXModels.Models.Api.Filtre>();

                // Search text is sent as a "search_text" filter, and only when it has
                // non-whitespace characters.
                if (!string.IsNullOrWhiteSpace(mobileSearchText))
                {
                    mobilFiltreler.Add(new QUAVINEXModels.Models.Api.Filtre
                    {
                        FilterName = "search_text",
                        FilterValue1 = mobileSearchText
                    });
                }

                // Active filters whose FilterValue1 is null or empty are not sent.
                var tabSpecificFilters = filterComponent?.GetActiveFilters(false) ?? new List<QUAVINEXModels.Models.Api.Filtre>();
                foreach (var f in tabSpecificFilters)
                {
                    if (!string.IsNullOrEmpty(f.FilterValue1))
                        mobilFiltreler.Add(f);
                }

                // The request body is only the JSON array of filters. Sorting by date and cutting
                // pages are done locally in PagedFaturaList. ToAbsoluteUri resolves a relative
                // BaseAddress against the app's base URI.
                var url = Navigation.ToAbsoluteUri($"{ApiHelper.BaseAddress}/fatura/satisfaturasilistpager");
                var jsonContent = JsonConvert.SerializeObject(mobilFiltreler);
                var content = new StringContent(jsonContent, System.Text.Encoding.UTF8, "application/json");
                var response = await httpClient.PostAsync(url, content);
                // Staleness is checked after each await, because a newer call may have started
                // while this one was waiting.
                if (requestVersion != loadVersion) return;
                
                if (response.IsSuccessStatusCode)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    if (requestVersion != loadVersion) return;
                    var dxResult = JsonConvert.DeserializeObject<DevExtremeLoadResult>(result);
                    
                    // A null response body gives a total of 0.
                    totalRowCount = dxResult?.totalCount ?? 0;

                    // Keeps the page in range. For example, on page 5 a result of 30 rows with
                    // size 20 gives totalPages 2, so the page becomes 2.
                    if (currentPage > totalPages) currentPage = totalPages;
                    
                    // Each generic row object is serialized back to JSON text and deserialized as
                    // a SatisFaturasiListModel. A null data array gives an empty list.
                    mobileFaturaList = dxResult?.data
                        ?.Select(data => JsonConvert.DeserializeObject<SatisFaturasiListModel>(JsonConvert.SerializeObject(data)))
                        .ToList() ?? new List<SatisFaturasiListModel>();
                }
                else
                {
                    // Any non-success status empties the list, so the empty-state message shows.
                    mobileFaturaList = new List<SatisFaturasiListModel>();
                    totalRowCount = 0;
                }
            }
            catch (Exception ex)
            {
                // The message is only written to the console. A stale call returns here; its
                // finally still runs but does nothing, because the versions differ.
                Console.WriteLine($"Mobil veri yükleme hatası: {ex.Message}");
                if (requestVersion != loadVersion) return;
                mobileFaturaList = new List<SatisFaturasiListModel>();
                totalRowCount = 0;
            }
            finally
            {
                // Only the newest call hides the spinner, collapses all cards and re-renders, so
                // older calls cannot clear the overlay early.
                if (requestVersion == loadVersion)
                {
                    LoadingPanelVisible = false;
                    expandedItems.Clear();
                    await InvokeAsync(StateHasChanged);
                }
            }
        }

        /// <summary>
        /// Rounds up, for example 45 rows at size 20 gives Ceiling(2.25) = 3. With no rows it gives
        /// 1 rather than 0, which keeps currentPage at 1 or above.
        /// </summary>
        private int totalPages => totalRowCount > 0 ? (int)Math.Ceiling(totalRowCount / (double)pageSize) : 1;

        /// <summary>
        /// Clamps the target to 1..totalPages and returns without reloading when the page would not
        /// change. Otherwise it collapses the cards and reloads.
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
        /// Sorts the loaded rows by Tarih, newest first, then takes the current page. For example
        /// page 2 at size 20 skips 20 rows and takes the next 20. It is recomputed on every access.
        /// </summary>
        private List<SatisFaturasiListModel> PagedFaturaList =>
            mobileFaturaList
                .OrderByDescending(x => x.Tarih)
                .Skip((currentPage - 1) * pageSize)
                .Take(pageSize)
                .ToList();
    }
}
