/*
 * Renders a mobile card list of rows fetched from the kasa/kasaislem/pagerlist endpoint, wrapped
 * in a FilterComponent that supplies tarih, tur, sube and kasa filters. BuildRenderTree hosts that
 * component, passes it RenderFilters and RenderTargetContent as fragments, and captures its
 * reference. Typing a search, applying filters, changing page or changing page size each set
 * currentPage and call LoadMobileData, which posts the search text and active filters as JSON,
 * stores the returned rows and total, and re-renders. Paging is then applied on the client through
 * PagedFaturaList, and a loadVersion counter lets only the newest load write its results. Tapping
 * a card toggles it open to show detail fields from GridColumns and action buttons whose action
 * names go to the OnItemClick callback.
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
using Starterkit._keenthemes.libs;
using System.Text;

namespace Client.Pages.FinansYonetimi.Kasa.KasaIslemMobil
{
    public class KasaIslemMobil : ComponentBase
    {
        /// <summary>
        /// gridId and pageId are handed unchanged to FilterComponent as GridId and PageId in
        /// BuildRenderTree.
        /// </summary>
        public string gridId { get; set; } = "grid-kasaislem-ara-mobil";
        public string pageId { get; set; } = "kasaislem_mobil";


        [Inject]
        private IJSRuntime JSRuntime { get; set; }
        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject]
        private PermissionManager permissionManager { get; set; }
        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject]
        private MessageBoxManager messageBoxManager { get; set; }
        [Inject]
        private AuthenticationStateProvider authProvider { get; set; }
        [Inject]
        private HttpClient HttpClient { get; set; }
        [Inject]
        private TabLayoutManager TabPageManager { get; set; }
        [Inject]
        private EnumService EnumService { get; set; }

        [Inject]
        private DateTimeService DateTimeService { get; set; }
        [Inject]
        private IJSRuntime JsRuntime { get; set; }
        [Inject]
        private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject]
        private ParametreService parametreler { get; set; }
        [Inject]
        private NavigationManager Navigation { get; set; }
        [Inject]
        private ShortcutManager ShortcutManager { get; set; }
        [Inject]
        private ApiService Api { get; set; }
        [Inject]
        private LoadingManager LoadingManager { get; set; }
        [Inject]
        private IKTTheme KTTheme { get; set; }
        [Parameter]
        public string SearchText { get; set; } = "";
        /// <summary>
        /// Lookup list for GetIslemTuruAdi and for the tur filter's items; a card whose tur has no
        /// matching Id shows "-" in its badge.
        /// </summary>
        [Parameter]
        public IEnumerable<MaxIdModel> Filter_FaturaTurId { get; set; } = new List<MaxIdModel>();
        [Parameter]
        public List<SubeModel> Filter_SubeList { get; set; } = new List<SubeModel>();
        [Parameter]
        public List<KasaModel> Filter_KasaList { get; set; } = new List<KasaModel>();
        /// <summary>
        /// Starts true so the spinner shows until the first LoadMobileData finishes; it is set
        /// again at the start of every load and cleared in that method's finally block.
        /// </summary>
        bool LoadingPanelVisible { get; set; } = true;
        /// <summary>
        /// Rows of the last load, replaced whole on every call; it becomes empty after an exception
        /// or a non-success response.
        /// </summary>
        private List<KasaIslemListModel> mobileKasaIslemList = new();
        private string mobileSearchText = "";
        /// <summary>
        /// One-based page index, kept between 1 and totalPages by ChangePage and by the clamp in
        /// LoadMobileData.
        /// </summary>
        private int currentPage = 1;
        private int pageSize = 20;
        /// <summary>
        /// Row count taken from the server's totalCount, not the length of mobileKasaIslemList; it
        /// drives totalPages and the range text in RenderPagination.
        /// </summary>
        private int totalRowCount;
        /// <summary>
        /// Incremented by each LoadMobileData call. A call whose captured version no longer matches
        /// has been superseded and returns without writing results, so a slow response to an
        /// earlier keystroke cannot overwrite a later one.
        /// </summary>
        private int loadVersion;
        /// <summary>
        /// Cards currently opened; cleared whenever a load ends, because each load builds new row
        /// instances.
        /// </summary>
        private HashSet<KasaIslemListModel> expandedItems = new();

        [Parameter]
        public DevExpress.Blazor.GridDetailRowTemplateContext context { get; set; }

        [Parameter]
        public EventCallback<(string action, KasaIslemListModel item)> OnItemClick { get; set; }

        [Parameter] public EventCallback<KasaIslemListModel> OnSelect { get; set; }

        [Parameter]
        public bool IsFirstRow { get; set; }

        [Parameter]
        public int TotalRows { get; set; }

        [Parameter]
        public EventCallback<string> SearchTextChanged { get; set; }

        [Parameter]
        public int FilteredCount { get; set; }

        [Parameter] public bool FromPopup { get; set; } = false;

        /// <summary>
        /// Assigned by the reference capture in BuildRenderTree once the component has rendered, so
        /// it is null before the first render; every use here checks for null.
        /// </summary>
        private  FilterComponent? filterComponent;

        /// <summary>
        /// Choices offered in the page-size select; OnPageSizeChanged itself accepts any integer
        /// the select posts.
        /// </summary>
        private static readonly int[] PageSizeOptions = { 20, 50, 100 };

        /// <summary>
        /// One button per entry in an expanded card, in this order. Action is the string sent with
        /// the row through OnItemClick, Icon is appended to the icon element's class, and TextKey
        /// is a localizer key for the button text.
        /// </summary>
        private static readonly (string CssClass, string Action, string Icon, string TextKey)[] CardActions =
        {
            ("chim-action-btn chim-btn-success", "open", "la-eye", "incele"),
            ("chim-action-btn chim-btn-primary", "backup", "la-copy", "kopyala"),
            ("chim-action-btn chim-btn-info", "print", "la-print", "yazdir"),
            ("chim-action-btn chim-btn-danger", "delete", "la-trash", "sil")
        };

        /// <summary>
        /// Feeds the badge on the filter button; defaults are excluded, so a filter left at its
        /// default value adds nothing to the count.
        /// </summary>
        private int GetActiveFilterCount()
        {
            if (filterComponent == null) return 0;
            return filterComponent.GetActiveFilters(includeDefaults: false).Count;
        }

        /// <summary>
        /// A value that does not parse as an integer is ignored and no reload happens; otherwise
        /// the page goes back to 1 so the old index cannot point past the new last page.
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
        /// Detail fields of an expanded card: a localized label, a property name of
        /// KasaIslemListModel read by reflection in GetPropertyValue, and a numeric format applied
        /// by FormatValue. The list is rebuilt on every access, so labels follow the current
        /// localizer culture.
        /// </summary>
        private List<(string Label, string ColName, string Format)> GridColumns =>
    new()
        {
            (Localizer["tarih"], "tarih", ""),
            (Localizer["islemno"], "islem_no", ""),
            (Localizer["belgeno"], "belge_no", ""),
            (Localizer["aciklama"], "aciklama", ""),
            (Localizer["kasaadi"], "kasa_adi", ""),
            (Localizer["giristutar"], "giris_tutar", "N2"),
            (Localizer["cikistutar"], "cikis_tutar", "N2"),
            (Localizer["kayittarihi"], "kayit_tarihi", ""),
            (Localizer["kayitsaati"], "kayit_saati", ""),
            (Localizer["yer"], "yer", ""),
            (Localizer["subeadi"], "sube_adi", "")
        };

        private bool IsExpanded(KasaIslemListModel item) => expandedItems.Contains(item);

        /// <summary>
        /// Toggles membership in expandedItems, which relies on the model's equality, then requests
        /// a render so the card's expanded class and detail section update.
        /// </summary>
        private void ToggleExpand(KasaIslemListModel item)
        {
            if (expandedItems.Contains(item))
                expandedItems.Remove(item);
            else
                expandedItems.Add(item);

            StateHasChanged();
        }


        /// <summary>
        /// Bound to oninput, so every keystroke starts a new load from page 1; loadVersion discards
        /// answers to earlier keystrokes that arrive late.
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
        /// Does nothing when no OnItemClick handler is bound; otherwise the action string from
        /// CardActions and the card's row go to the parent as one tuple.
        /// </summary>
        private async Task HandleCardClick(string action, KasaIslemListModel item)
        {
            if (OnItemClick.HasDelegate)
            {
                await OnItemClick.InvokeAsync((action, item));
            }
        }

        /// <summary>
        /// Looks the property up by exact, case-sensitive name. An unknown name or a null value
        /// gives an empty string, which makes RenderCard skip that detail row. ToString here uses
        /// the current culture.
        /// </summary>
        private string GetPropertyValue(KasaIslemListModel item, string propName)
        {
            var prop = typeof(KasaIslemListModel).GetProperty(propName);
            return prop?.GetValue(item)?.ToString() ?? "";
        }

        /// <summary>
        /// An empty format returns the text unchanged. Otherwise the text is parsed as decimal in
        /// the current culture and reformatted, e.g. a giris_tutar of 1234.5 under an en-US culture
        /// becomes "1,234.50"; text that does not parse, such as a name, passes through as is.
        /// </summary>
        private string FormatValue(string value, string format)
        {
            if (string.IsNullOrEmpty(format)) return value;
            if (decimal.TryParse(value, out decimal d)) return d.ToString(format);
            return value;
        }


        /// <summary>
        /// Returns the Adi of the first entry whose Id equals turId, or "-" when none matches.
        /// </summary>
        protected string GetIslemTuruAdi(int turId)
        {
            var tur = Filter_FaturaTurId.FirstOrDefault(x => x.Id == turId);
            return tur?.Adi ?? "-";
        }

        /// <summary>
        /// Given to FilterComponent as its OnFilterApply callback: returns to page 1, closes open
        /// cards and reloads with the filters now active.
        /// </summary>
        private async System.Threading.Tasks.Task OnFilterApply()
        {
            currentPage = 1;
            expandedItems.Clear();

            await LoadMobileData();
        }


        /// <summary>
        /// The version is captured before any await so each later checkpoint can tell whether a
        /// newer call has started. The render before the request shows the loading overlay.
        /// </summary>
        public async Task LoadMobileData()
        {
            var version = ++loadVersion;
            LoadingPanelVisible = true;
            await InvokeAsync(StateHasChanged);
            try
            {

                // The cast throws if the registered provider is of another type; that exception
                // lands in the catch below and leaves an empty list.
                var token = ((CustomAuthStateProvider)authProvider).UserToken;
                var _httpClient = Api.GetHttpClient(token);

                // Only filters go into the request body; page and page size are not sent, and
                // paging happens afterwards in PagedFaturaList.
                var filters = new List<Filtre>();

                // Search Text
                if (!string.IsNullOrWhiteSpace(mobileSearchText))
                {
                    // The search text travels as a filter named search_text and is added only when
                    // it has non-whitespace characters.
                    filters.Add(new Filtre { FilterName = "search_text", FilterValue1 = mobileSearchText });
                }

                // FilterComponent'ten aktif filtreleri al
                var activeFilters = filterComponent?.GetActiveFilters(includeDefaults: false) ?? new List<Filtre>();
                // Filters whose FilterValue1 is null or empty are dropped, so a filter with only
                // other values set is not sent.
                foreach (var filter in activeFilters)
                {
                    if (!string.IsNullOrEmpty(filter.FilterValue1))
                    {
                        filters.Add(filter);
                    }
                }

                // ToAbsoluteUri resolves the address against the app's base URI when
                // ApiHelper.BaseAddress is relative.
                var absoluteUri = Navigation.ToAbsoluteUri($"{ApiHelper.BaseAddress}/kasa/kasaislem/pagerlist");
                var jsonValues = JsonConvert.SerializeObject(filters);
                var content = new StringContent(jsonValues, Encoding.UTF8, "application/json");

                var response = await _httpClient.PostAsync(absoluteUri, content);
                // Stale-response check after each await; the finally block below still runs when
                // the method returns here.
                if (version != loadVersion) return;

                if (response.IsSuccessStatusCode)
                {
                    var jsonString = await response.Content.ReadAsStringAsync();
                    if (version != loadVersion) return;
                    var result = JsonConvert.DeserializeObject<DevExtremeLoadResult>(jsonString);

                    // A null result gives a total of 0, which totalPages turns into one page.
                    totalRowCount = result?.totalCount ?? 0;


                    // Toplam sayı değiştiğinde mevcut sayfa geçersiz kalmamalı
                    if (currentPage > totalPages)
                        currentPage = totalPages;


                    // Newtonsoft reads each element of the object array as a JSON object, so every
                    // row is serialized again and read into KasaIslemListModel; a null data array
                    // yields an empty list.
                    mobileKasaIslemList = result?.data?
                        .Select(d => JsonConvert.DeserializeObject<KasaIslemListModel>(JsonConvert.SerializeObject(d)))
                        .ToList() ?? new List<KasaIslemListModel>();
                }
                else
                {
                    // A non-success status is treated as no data, with no message shown to the
                    // user.
                    mobileKasaIslemList = new List<KasaIslemListModel>();
                    totalRowCount = 0;
                }


            }
            catch (Exception ex)
            {
                // A superseded call drops its exception without logging; the current call writes
                // the message to the console and empties the list.
                if (version != loadVersion) return;
                Console.WriteLine($"Mobil veri yükleme hatası: {ex.Message}");
                mobileKasaIslemList = new List<KasaIslemListModel>();
                totalRowCount = 0;
            }
            finally
            {
                // Runs after success, failure and stale return alike, so every call hides the
                // overlay and queues a render.
                LoadingPanelVisible = false;
                // Expanded items'ı temizle - sadece mevcut sayfadaki kartları gösterebilir
                expandedItems.Clear();
                await InvokeAsync(StateHasChanged);
            }
        }

        /// <summary>
        /// At least 1 even with no rows, so clamps never produce page 0. Example: 45 rows with
        /// pageSize 20 gives 45 / 20 = 2.25, rounded up to 3 pages.
        /// </summary>
        private int totalPages => totalRowCount <= 0 ? 1 : (int)Math.Ceiling((double)totalRowCount / pageSize);

        /// <summary>
        /// Clamps the target into 1..totalPages, e.g. page 5 with 3 pages becomes 3; a target equal
        /// to the current page returns early, so a click on an edge button causes no reload.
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
        /// Client-side page over the loaded rows, newest tarih first; rows with a null tarih sort
        /// after dated ones. With currentPage 2 and pageSize 20 it skips 20 rows and takes up to
        /// the next 20.
        /// </summary>
        private List<KasaIslemListModel> PagedFaturaList =>
            mobileKasaIslemList
                .OrderByDescending(x => x.tarih)
                .Skip((currentPage - 1) * pageSize)
                .Take(pageSize)
                .ToList();

        /// <summary>
        /// All output sits inside FilterComponent, which receives the filter controls and the list
        /// as fragments; the reference capture is what gives filterComponent its value.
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
        /// The four controls render inside FilterComponent's FiltersFragment. TextFieldName and
        /// ValueFieldName name properties of each item type with their exact case, which is Adi and
        /// Id for MaxIdModel but adi and id for the other two.
        /// </summary>
        private void RenderFilters(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DateFilterComponent>(10);
            builder.AddComponentParameter(11, "Caption", Localizer["tarih"].Value);
            builder.AddComponentParameter(12, "Name", "tarih");
            builder.CloseComponent();

            builder.OpenComponent<CustomFilterComponent<MaxIdModel>>(13);
            // Null list parameters fall back to empty lists so each control always receives a
            // list.
            builder.AddComponentParameter(14, "Items", Filter_FaturaTurId?.ToList() ?? new List<MaxIdModel>());
            builder.AddComponentParameter(15, "Caption", Localizer["islemturu"].Value);
            builder.AddComponentParameter(16, "Name", "tur");
            builder.AddComponentParameter(17, "TextFieldName", "Adi");
            builder.AddComponentParameter(18, "ValueFieldName", "Id");
            builder.CloseComponent();

            builder.OpenComponent<CustomFilterComponent<SubeModel>>(19);
            builder.AddComponentParameter(20, "Items", Filter_SubeList ?? new List<SubeModel>());
            builder.AddComponentParameter(21, "Caption", Localizer["sube"].Value);
            builder.AddComponentParameter(22, "Name", "sube");
            builder.AddComponentParameter(23, "TextFieldName", "adi");
            builder.AddComponentParameter(24, "ValueFieldName", "id");
            builder.CloseComponent();

            builder.OpenComponent<CustomFilterComponent<KasaModel>>(25);
            builder.AddComponentParameter(26, "Items", Filter_KasaList ?? new List<KasaModel>());
            builder.AddComponentParameter(27, "Caption", Localizer["kasa"].Value);
            builder.AddComponentParameter(28, "Name", "kasa");
            builder.AddComponentParameter(29, "TextFieldName", "adi");
            builder.AddComponentParameter(30, "ValueFieldName", "id");
            builder.CloseComponent();
        }

        /// <summary>
        /// Sticky header with the search box and filter button, followed by exactly one body: the
        /// loading overlay, the card list with pagination, or the empty state.
        /// </summary>
        private void RenderTargetContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "class", "chim-container");

            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "class", "chim-header-sticky");
            builder.OpenElement(44, "div");
            builder.AddAttribute(45, "class", "chim-controls-card");

            builder.OpenElement(46, "div");
            builder.AddAttribute(47, "class", "chim-search-inline");
            builder.AddMarkupContent(48, "<i class=\"las la-search chim-search-icon\"></i>");
            builder.OpenElement(49, "input");
            builder.AddAttribute(50, "type", "text");
            builder.AddAttribute(51, "class", "chim-search-input");
            builder.AddAttribute(52, "placeholder", Localizer["belgenoileara"].Value + "...");
            // The input's value is written back from mobileSearchText, and the clear button
            // appears only while that text is non-empty.
            builder.AddAttribute(53, "value", mobileSearchText);
            builder.AddAttribute(54, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnSearchInput));
            builder.CloseElement();
            if (!string.IsNullOrEmpty(mobileSearchText))
            {
                builder.OpenElement(55, "button");
                builder.AddAttribute(56, "class", "chim-search-clear");
                builder.AddAttribute(57, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearMobileSearch));
                builder.AddEventStopPropagationAttribute(58, "onclick", true);
                builder.AddMarkupContent(59, "<i class=\"las la-times\"></i>");
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.OpenElement(60, "button");
            // Marked active while the drawer is open; the click lambda flips DrawerOpen directly
            // on the captured component.
            builder.AddAttribute(61, "class", "chim-filter-btn " + (filterComponent?.DrawerOpen ?? false ? "active" : ""));
            builder.AddAttribute(62, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                if (filterComponent != null)
                {
                    filterComponent.DrawerOpen = !filterComponent.DrawerOpen;
                }
            }));
            builder.AddEventStopPropagationAttribute(63, "onclick", true);
            builder.AddMarkupContent(64, "<i class=\"las la-filter\"></i>");
            if (GetActiveFilterCount() > 0)
            {
                builder.OpenElement(65, "span");
                builder.AddAttribute(66, "class", "chim-filter-badge");
                builder.AddContent(67, GetActiveFilterCount());
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            // The overlay replaces the list during a load, so cards from the previous result are
            // hidden while a request is in flight.
            if (LoadingPanelVisible)
            {
                builder.OpenElement(68, "div");
                builder.AddAttribute(69, "class", "chim-loading-overlay");
                builder.AddMarkupContent(70, "<div class=\"chim-spinner\"><div class=\"chim-spinner-ring\"></div><div class=\"chim-spinner-ring\"></div><div class=\"chim-spinner-ring\"></div></div>");
                builder.OpenElement(71, "p");
                builder.AddAttribute(72, "class", "chim-loading-text");
                builder.AddContent(73, Localizer["verileryukleniyor"].Value + "...");
                builder.CloseElement();
                builder.CloseElement();
            }
            else if (mobileKasaIslemList != null && mobileKasaIslemList.Any())
            {
                // Pagination is rendered only when at least one row exists, so its range text
                // never starts from an empty list.
                builder.OpenElement(74, "div");
                builder.AddAttribute(75, "class", "chim-list-container");
                builder.AddAttribute(76, "id", "chimFaturaContainer");
                foreach (var data in PagedFaturaList)
                {
                    RenderCard(builder, data);
                }
                RenderPagination(builder);
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(77, "div");
                builder.AddAttribute(78, "class", "chim-empty-state");
                builder.AddMarkupContent(79, "<i class=\"las la-inbox\"></i>");
                builder.OpenElement(80, "h3");
                builder.AddContent(81, Localizer["veribulunamadi"].Value);
                builder.CloseElement();
                builder.OpenElement(82, "p");
                builder.AddContent(83, Localizer["secilenkriterlereuygunveribulunamadi"].Value);
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// A click anywhere on the card toggles expansion; the expanded section below stops
        /// propagation so clicks inside it do not collapse the card.
        /// </summary>
        private void RenderCard(RenderTreeBuilder builder, KasaIslemListModel data)
        {
            builder.OpenElement(100, "div");
            builder.AddAttribute(101, "class", "chim-card " + (IsExpanded(data) ? "expanded" : ""));
            builder.AddAttribute(102, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleExpand(data)));

            builder.OpenElement(103, "div");
            builder.AddAttribute(104, "class", "chim-card-header");

            builder.OpenElement(105, "div");
            builder.AddAttribute(106, "class", "chim-card-title-row");
            builder.OpenElement(107, "div");
            builder.AddAttribute(108, "class", "chim-card-title-block");
            builder.OpenElement(109, "h3");
            builder.AddAttribute(110, "class", "chim-card-title");
            builder.AddContent(111, data.belge_no);
            builder.CloseElement();
            builder.OpenElement(112, "span");
            builder.AddAttribute(113, "class", "chim-card-subtitle");
            // The subtitle shows tarih as dd/MM/yyyy, or "-" when it is null; both amounts below
            // use N2 and "-" when null.
            builder.AddContent(114, data.tarih?.ToString("dd/MM/yyyy") ?? "-");
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(115, "div");
            builder.AddAttribute(116, "class", "chim-card-badge-col");
            builder.OpenElement(117, "span");
            builder.AddAttribute(118, "class", "chim-tip-badge");
            builder.AddContent(119, GetIslemTuruAdi(data.tur));
            builder.CloseElement();
            builder.AddMarkupContent(120, "<i class=\"las la-chevron-down chim-expand-icon\"></i>");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(121, "div");
            builder.AddAttribute(122, "class", "chim-quick-stats");
            builder.OpenElement(123, "div");
            builder.AddAttribute(124, "class", "chim-stat chim-stat-primary");
            builder.OpenElement(125, "span");
            builder.AddAttribute(126, "class", "chim-stat-label");
            builder.AddContent(127, Localizer["giristutari"].Value);
            builder.CloseElement();
            builder.OpenElement(128, "span");
            builder.AddAttribute(129, "class", "chim-stat-value");
            builder.AddContent(130, data.giris_tutar?.ToString("N2") ?? "-");
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(131, "div");
            builder.AddAttribute(132, "class", "chim-stat chim-stat-secondary");
            builder.OpenElement(133, "span");
            builder.AddAttribute(134, "class", "chim-stat-label");
            builder.AddContent(135, Localizer["cikistutari"].Value);
            builder.CloseElement();
            builder.OpenElement(136, "span");
            builder.AddAttribute(137, "class", "chim-stat-value chim-stat-truncate");
            builder.AddContent(138, data.cikis_tutar?.ToString("N2") ?? "-");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();

            if (IsExpanded(data))
            {
                builder.OpenElement(139, "div");
                builder.AddAttribute(140, "class", "chim-card-content");
                builder.AddEventStopPropagationAttribute(141, "onclick", true);
                builder.OpenElement(142, "div");
                builder.AddAttribute(143, "class", "chim-detail-grid");

                // Fields whose value comes back empty are skipped, so a card lists only filled
                // fields.
                foreach (var column in GridColumns)
                {
                    var value = GetPropertyValue(data, column.ColName);
                    if (string.IsNullOrEmpty(value))
                        continue;

                    builder.OpenElement(144, "div");
                    builder.AddAttribute(145, "class", "chim-detail-item");
                    builder.AddMarkupContent(146, "<i class=\"las la-tag\"></i>");
                    builder.OpenElement(147, "div");
                    builder.AddAttribute(148, "class", "chim-detail-info");
                    builder.OpenElement(149, "span");
                    builder.AddAttribute(150, "class", "chim-detail-label");
                    builder.AddContent(151, column.Label);
                    builder.CloseElement();
                    builder.OpenElement(152, "span");
                    builder.AddAttribute(153, "class", "chim-detail-value");
                    builder.AddContent(154, FormatValue(value, column.Format));
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }

                builder.OpenElement(155, "div");
                builder.AddAttribute(156, "class", "chim-actions");
                // Stops action-button clicks from reaching the card's toggle handler.
                builder.AddEventStopPropagationAttribute(157, "onclick", true);
                foreach (var cardAction in CardActions)
                {
                    // Each button's lambda captures this entry's action together with the card's
                    // row.
                    var action = cardAction.Action;
                    builder.OpenElement(158, "button");
                    builder.AddAttribute(159, "class", cardAction.CssClass);
                    builder.AddAttribute(160, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleCardClick(action, data)));
                    builder.AddMarkupContent(161, $"<i class=\"las {cardAction.Icon}\"></i> ");
                    builder.AddContent(162, Localizer[cardAction.TextKey].Value);
                    builder.CloseElement();
                }
                builder.CloseElement();

                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Range text example: page 2, pageSize 20 and 45 rows gives (2 - 1) * 20 + 1 = 21 and
        /// min(40, 45) = 40, shown as 21-40 / 45; page 3 shows 41-45 / 45.
        /// </summary>
        private void RenderPagination(RenderTreeBuilder builder)
        {
            builder.OpenElement(200, "div");
            builder.AddAttribute(201, "class", "chim-pagination-footer");
            builder.AddAttribute(202, "id", "chimPaginationFooter");

            builder.OpenElement(203, "div");
            builder.AddAttribute(204, "class", "chim-pagination-controls");
            // First and previous are disabled on page 1, next and last on the final page;
            // ChangePage clamps its target regardless.
            RenderPageButton(builder, currentPage <= 1, () => ChangePage(1), "la-angle-double-left");
            RenderPageButton(builder, currentPage <= 1, () => ChangePage(currentPage - 1), "la-angle-left");
            builder.OpenElement(205, "div");
            builder.AddAttribute(206, "class", "chim-page-info");
            builder.OpenElement(207, "span");
            builder.AddAttribute(208, "class", "chim-page-current");
            builder.AddContent(209, currentPage);
            builder.CloseElement();
            builder.AddMarkupContent(210, "<span class=\"chim-page-sep\">/</span>");
            builder.OpenElement(211, "span");
            builder.AddAttribute(212, "class", "chim-page-total");
            builder.AddContent(213, totalPages);
            builder.CloseElement();
            builder.CloseElement();
            RenderPageButton(builder, currentPage >= totalPages, () => ChangePage(currentPage + 1), "la-angle-right");
            RenderPageButton(builder, currentPage >= totalPages, () => ChangePage(totalPages), "la-angle-double-right");
            builder.CloseElement();

            builder.OpenElement(214, "div");
            builder.AddAttribute(215, "class", "chim-pagination-details");
            builder.OpenElement(216, "select");
            builder.AddAttribute(217, "class", "chim-page-size");
            builder.AddAttribute(218, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnPageSizeChanged));
            builder.AddEventStopPropagationAttribute(219, "onclick", true);
            foreach (var size in PageSizeOptions)
            {
                builder.OpenElement(220, "option");
                builder.AddAttribute(221, "value", size.ToString());
                // Marks the option equal to the current pageSize; Blazor omits a boolean attribute
                // whose value is false.
                builder.AddAttribute(222, "selected", pageSize == size);
                builder.AddContent(223, $"{size} {Localizer["kayit"].Value}");
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.OpenElement(224, "span");
            builder.AddAttribute(225, "class", "chim-page-text");
            builder.AddContent(226, (currentPage - 1) * pageSize + 1);
            builder.AddContent(227, "-");
            builder.AddContent(228, Math.Min(currentPage * pageSize, totalRowCount));
            builder.AddContent(229, " / ");
            builder.AddContent(230, totalRowCount);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Shared renderer for the four navigation buttons; each call reuses the same sequence
        /// numbers.
        /// </summary>
        private void RenderPageButton(RenderTreeBuilder builder, bool disabled, Func<Task> onClick, string icon)
        {
            builder.OpenElement(240, "button");
            builder.AddAttribute(241, "class", "chim-page-btn");
            builder.AddAttribute(242, "disabled", disabled);
            builder.AddAttribute(243, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddEventStopPropagationAttribute(244, "onclick", true);
            builder.AddMarkupContent(245, $"<i class=\"las {icon}\"></i>");
            builder.CloseElement();
        }

        // DevExpress LoadResult structure helper
        private class DevExtremeLoadResult
        {
            /// <summary>
            /// Only data and totalCount are read from the response body; Newtonsoft ignores any
            /// other properties.
            /// </summary>
            public object[] data { get; set; }
            public int totalCount { get; set; }
        }
    }
}
