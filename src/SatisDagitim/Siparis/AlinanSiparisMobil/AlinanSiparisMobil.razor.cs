/*
 * Shows received orders as a mobile card list with a search box, a filter drawer and a pager, and
 * loads the rows from the order list endpoint. Typing a search, applying filters, changing page
 * and changing page size each reset or set currentPage and then call LoadMobileData. That call
 * posts the search text plus the non-empty active filters as JSON and stores the returned rows and
 * total count. A version counter lets only the newest of overlapping loads write results or hide
 * the spinner. The markup shows a loading overlay, else the cards with a pager, else an empty
 * state, and card actions go to the parent through OnItemClick.
 */
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.DteModels;
using Client.Components.FilterComponent;
using Client.Components.Grid;
using Client.Components.Utilities;
using Client.Pages.SatisDagitim.Siparis.AlinanSiparisMobil;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using static Client.Models.Api.BaseApiResponse;

namespace Client.Pages.SatisDagitim.Siparis.AlinanSiparisMobil
{
    /// <summary>
    /// Keeps all list, paging, search and expansion state in private fields. The parent supplies
    /// the drawer's option lists through FilterCache and receives card actions through OnItemClick.
    /// </summary>
    public class AlinanSiparisMobil : ComponentBase
    {
        [Parameter]
        public DevExpress.Blazor.GridDetailRowTemplateContext context { get; set; }

        /// <summary>
        /// Receives an (action, item) pair from HandleCardClick. The action is "open", "backup",
        /// "print" or "delete", one for each of the four buttons in an expanded card.
        /// </summary>
        [Parameter] public EventCallback<(string Action, AlinanSiparisListResultModel Item)> OnItemClick { get; set; }
        [Parameter] public EventCallback<AlinanSiparisListResultModel> OnSelect { get; set; }
        [Parameter] public bool IsFirstRow { get; set; } = false; // İlk satır kontrolü
        [Parameter] public int TotalRows { get; set; }
        [Parameter] public string SearchText { get; set; } = "";
        [Parameter] public EventCallback<string> SearchTextChanged { get; set; }
        [Parameter] public int FilteredCount { get; set; }
        [Parameter]
        public bool FromPopup { get; set; }
        /// <summary>
        /// Option lists for the filter drawer, found by their adi. The subeItems, depoItems and
        /// similar properties below read it on each access, that is on each render, so a new list
        /// from the parent changes the choices on the next render.
        /// </summary>
        [Parameter]
        public List<FiltreDegerListesi> FilterCache { get; set; } = new List<FiltreDegerListesi>();
        /// <summary>
        /// Set by the component reference capture at the end of the render tree, so it is null
        /// during the first render. Every use below checks for null first: the filter button,
        /// GetActiveFilterCount and LoadMobileData.
        /// </summary>
        private FilterComponent filterComponent { get; set; }



        [Inject]
        private IJSRuntime JSRuntime { get; set; }

        /// <summary>
        /// Supplies every caption and label. LocalizedString values convert to string where a
        /// string is needed, as in the GridColumns tuples and the button texts.
        /// </summary>
        [Inject]
        private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }

        [Inject]
        private PermissionManager permissionManager { get; set; }

        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject]
        private MessageBoxManager messageBoxManager { get; set; }
        /// <summary>
        /// Must be a CustomAuthStateProvider at run time, because LoadMobileData casts it to read
        /// the user token. Any other provider type throws inside that method's try block, and the
        /// load ends with an empty list.
        /// </summary>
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
        /// <summary>
        /// Builds the HttpClient that carries the user token for the order list request in
        /// LoadMobileData.
        /// </summary>
        [Inject]
        private ApiService Api { get; set; }
        [Inject]
        private LoadingManager LoadingManager { get; set; }
        [Inject]
        private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Passed to the FilterComponent as GridId and PageId so that component can tell which list
        /// and page it serves.
        /// </summary>
        public string gridId { get; set; } = "grid-alinansiparisler-ara-mobil";
        public string pageId { get; set; } = "alinansiparisler_mobil";

        // Veri Model Listesi
        private List<AlinanSiparisListResultModel> mobileSiparisList = new();

        // Mobil state
        private string mobileSearchText = "";
        /// <summary>
        /// One-based page number. ChangePage keeps it within 1..totalPages, and LoadMobileData
        /// lowers it when a smaller total comes back.
        /// </summary>
        private int currentPage = 1;
        /// <summary>
        /// Total reported by the server, not the number of rows held in mobileSiparisList. It
        /// drives totalPages and the range text in the footer.
        /// </summary>
        private int totalRowCount;
        /// <summary>
        /// Rows per page. The select offers 20, 50 and 100, and OnPageSizeChanged stores any
        /// integer the select sends.
        /// </summary>
        private int pageSize = 20;
        /// <summary>
        /// Raised by one at the start of each LoadMobileData call. A call whose captured number no
        /// longer matches this field knows that a newer call has started, and it must not change
        /// the list, the count or the spinner.
        /// </summary>
        private int loadVersion;
        /// <summary>
        /// Starts true so that the spinner, not the empty state, shows until the first
        /// LoadMobileData call finishes.
        /// </summary>
        private bool LoadingPanelVisible { get; set; } = true;
        /// <summary>
        /// Holds the items whose cards are open. Lookups use the item objects from the last load,
        /// so the set is emptied on each reload, page change and filter apply.
        /// </summary>
        private HashSet<AlinanSiparisListResultModel> expandedItems = new HashSet<AlinanSiparisListResultModel>();
        /// <summary>
        /// Renders the FilterComponent, putting the drawer fields in FiltersFragment and the mobile
        /// list in TargetContent, and captures the component into filterComponent. OnFilterApply is
        /// passed so that applying filters goes back to page one and reloads. Each drawer field
        /// gets a Name, such as "Tarih", "onay", "sipkanal", "durum", "sube", "ambar" or
        /// "PersonelAdi".
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder) { __builder.OpenComponent<FilterComponent>(0); __builder.AddComponentParameter(1, "OnFilterApply", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback>(EventCallback.Factory.Create((object)this, this.OnFilterApply))); __builder.AddComponentParameter(2, "GridId", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(gridId)); __builder.AddComponentParameter(3, "PageId", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(pageId)); __builder.AddAttribute(4, "FiltersFragment", (RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
                __builder2.OpenComponent<DateFilterComponent>(5);
                // Date field, captioned with the localized "tarih" text and named "Tarih".
                __builder2.AddComponentParameter(6, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["tarih"]));
                __builder2.AddComponentParameter(7, "Name", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Tarih"));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(8, "\r\n        ");
                // Approval filter with keys 1 and 0. DefaultValues lists both pairs, so approved
                // and unapproved orders both start selected. TextFieldName and ValueFieldName
                // point at the KeyValuePair's Value and Key.
                __builder2.OpenComponent<CustomFilterComponent<KeyValuePair<int, string>>>(9);
                __builder2.AddComponentParameter(10, "Items", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, System.String>>>(new Dictionary<int, string>
    {
        { 1, Localizer["onayli"].Value },
        { 0, Localizer["onaysiz"].Value }
    }.ToList()));
                __builder2.AddComponentParameter(11, "DefaultValues", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, System.String>>>(new List<KeyValuePair<int, string>>
    {
        new KeyValuePair<int, string>(1, Localizer["onayli"].Value),
        new KeyValuePair<int, string>(0, Localizer["onaysiz"].Value)
    }));
                __builder2.AddComponentParameter(12, "TextFieldName", (object)"Value");
                __builder2.AddComponentParameter(13, "ValueFieldName", (object)"Key");
                __builder2.AddComponentParameter(14, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["onaydurumu"].Value));
                __builder2.AddComponentParameter(15, "Name", (object)"onay");
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(16, "\r\n        ");
                // Order-channel filter with keys 0, 1 and 2. DefaultValue preselects only key 0.
                __builder2.OpenComponent<CustomFilterComponent<KeyValuePair<int, string>>>(17);
                __builder2.AddComponentParameter(18, "Items", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, System.String>>>(new Dictionary<int, string>
    {
        { 0, Localizer["r1"].Value },
        { 1, Localizer["b2c"].Value },
        { 2, Localizer["web"].Value }
    }.ToList()));
                __builder2.AddComponentParameter(19, "DefaultValue", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.KeyValuePair<int, System.String>>(new KeyValuePair<int, string>(0, Localizer["r1"].Value)));
                __builder2.AddComponentParameter(20, "TextFieldName", (object)"Value");
                __builder2.AddComponentParameter(21, "ValueFieldName", (object)"Key");
                __builder2.AddComponentParameter(22, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["sipariskanali"].Value));
                __builder2.AddComponentParameter(23, "Name", (object)"sipkanal");
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(24, "\r\n        ");
                // Status filter with keys 0 to 4 and key 0 as default. MultipleSelect is false, so
                // only one key can be chosen.
                __builder2.OpenComponent<CustomFilterComponent<KeyValuePair<int, string>>>(25);
                __builder2.AddComponentParameter(26, "Items", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, System.String>>>(new Dictionary<int, string>
    {
        { 0, Localizer["tumu"].Value },
        { 1, Localizer["kapananlar"].Value },
        { 2, Localizer["kapanmayanlar"].Value },
        { 3, Localizer["hepsikapali"].Value },
        { 4, Localizer["hepsiacik"].Value }
    }.ToList()));
                __builder2.AddComponentParameter(27, "DefaultValue", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.KeyValuePair<int, System.String>>(new KeyValuePair<int, string>(0, Localizer["tumu"].Value)));
                __builder2.AddComponentParameter(28, "TextFieldName", (object)"Value");
                __builder2.AddComponentParameter(29, "ValueFieldName", (object)"Key");
                __builder2.AddComponentParameter(30, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["durum"].Value));
                __builder2.AddComponentParameter(31, "Name", (object)"durum");
                __builder2.AddComponentParameter(32, "MultipleSelect", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(33, "\r\n        ");
                // The branch, depot and personnel fields take their items from FilterCache through
                // subeItems, depoItems and personelItems. Branch and depot show "adi" and use "id"
                // as the value, while personnel uses "a_adi" and "a_id".
                __builder2.OpenComponent<CustomFilterComponent<QUAVINEXModels.Models.Api.SubeModel>>(34);
                __builder2.AddComponentParameter(35, "Items", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<QUAVINEXModels.Models.Api.SubeModel>>(subeItems));
                __builder2.AddComponentParameter(36, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["sube"]));
                __builder2.AddComponentParameter(37, "Name", (object)"sube");
                __builder2.AddComponentParameter(38, "TextFieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("adi"));
                __builder2.AddComponentParameter(39, "ValueFieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("id"));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(40, "\r\n        ");
                __builder2.OpenComponent<CustomFilterComponent<QUAVINEXModels.Models.Api.AmbarModel>>(41);
                __builder2.AddComponentParameter(42, "Items", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<QUAVINEXModels.Models.Api.AmbarModel>>(depoItems));
                __builder2.AddComponentParameter(43, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["depo"]));
                __builder2.AddComponentParameter(44, "Name", (object)"ambar");
                __builder2.AddComponentParameter(45, "TextFieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("adi"));
                __builder2.AddComponentParameter(46, "ValueFieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("id"));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(47, "\r\n        ");
                __builder2.OpenComponent<CustomFilterComponent<QUAVINEXModels.Models.Api.PersonelModel>>(48);
                __builder2.AddComponentParameter(49, "Items", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<QUAVINEXModels.Models.Api.PersonelModel>>(personelItems));
                __builder2.AddComponentParameter(50, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["personel"]));
                __builder2.AddComponentParameter(51, "Name", (object)"PersonelAdi");
                __builder2.AddComponentParameter(52, "TextFieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("a_adi"));
                __builder2.AddComponentParameter(53, "ValueFieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("a_id"));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(54, "\r\n        ");
                // Cari group items are plain strings, so no text or value field names are given.
                __builder2.OpenComponent<CustomFilterComponent<string>>(55);
                __builder2.AddComponentParameter(56, "Items", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<System.String>>(carihgItems));
                __builder2.AddComponentParameter(57, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["carihesapgrubu"]));
                __builder2.AddComponentParameter(58, "Name", (object)"carihg");
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(59, "\r\n        ");
                // The four special-code fields all use GruplarModel items, each list read from its
                // own FilterCache entry.
                __builder2.OpenComponent<CustomFilterComponent<QUAVINEXModels.Models.Api.GruplarModel>>(60);
                __builder2.AddComponentParameter(61, "Items", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<QUAVINEXModels.Models.Api.GruplarModel>>(ozelkod1Items));
                __builder2.AddComponentParameter(62, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["ozelkod1"]));
                __builder2.AddComponentParameter(63, "Name", (object)"ozelkod1");
                __builder2.AddComponentParameter(64, "TextFieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("adi"));
                __builder2.AddComponentParameter(65, "ValueFieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("id"));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(66, "\r\n        ");
                __builder2.OpenComponent<CustomFilterComponent<QUAVINEXModels.Models.Api.GruplarModel>>(67);
                __builder2.AddComponentParameter(68, "Items", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<QUAVINEXModels.Models.Api.GruplarModel>>(ozelkod2Items));
                __builder2.AddComponentParameter(69, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["ozelkod2"]));
                __builder2.AddComponentParameter(70, "Name", (object)"ozelkod2");
                __builder2.AddComponentParameter(71, "TextFieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("adi"));
                __builder2.AddComponentParameter(72, "ValueFieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("id"));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(73, "\r\n        ");
                __builder2.OpenComponent<CustomFilterComponent<QUAVINEXModels.Models.Api.GruplarModel>>(74);
                __builder2.AddComponentParameter(75, "Items", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<QUAVINEXModels.Models.Api.GruplarModel>>(ozelkod3Items));
                __builder2.AddComponentParameter(76, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["ozelkod3"]));
                __builder2.AddComponentParameter(77, "Name", (object)"ozelkod3");
                __builder2.AddComponentParameter(78, "TextFieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("adi"));
                __builder2.AddComponentParameter(79, "ValueFieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("id"));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(80, "\r\n        ");
                __builder2.OpenComponent<CustomFilterComponent<QUAVINEXModels.Models.Api.GruplarModel>>(81);
                __builder2.AddComponentParameter(82, "Items", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<QUAVINEXModels.Models.Api.GruplarModel>>(ozelkod4Items));
                __builder2.AddComponentParameter(83, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["ozelkod4"]));
                __builder2.AddComponentParameter(84, "Name", (object)"ozelkod4");
                __builder2.AddComponentParameter(85, "TextFieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("adi"));
                __builder2.AddComponentParameter(86, "ValueFieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("id"));
                __builder2.CloseComponent();
            })); __builder.AddAttribute(87, "TargetContent", (RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
                // TargetContent holds a sticky header with the search box and the filter button,
                // followed by exactly one of the three list states.
                __builder2.OpenElement(88, "div");
                __builder2.AddAttribute(89, "class", "chim-container");
                __builder2.AddAttribute(90, "b-ib1b52yzwm");
                __builder2.OpenElement(91, "div");
                __builder2.AddAttribute(92, "class", "chim-header-sticky");
                __builder2.AddAttribute(93, "b-ib1b52yzwm");
                __builder2.OpenElement(94, "div");
                __builder2.AddAttribute(95, "class", "chim-controls-card");
                __builder2.AddAttribute(96, "b-ib1b52yzwm");
                __builder2.OpenElement(97, "div");
                __builder2.AddAttribute(98, "class", "chim-search-inline");
                __builder2.AddAttribute(99, "b-ib1b52yzwm");
                __builder2.AddMarkupContent(100, "<i class=\"las la-search chim-search-icon\" b-ib1b52yzwm></i>\r\n                        ");
                // One-way binding: the box shows mobileSearchText, and each input event goes to
                // OnSearchInput, which reloads at once on every keystroke. Responses to older
                // keystrokes are dropped by the version check in LoadMobileData.
                __builder2.OpenElement(101, "input");
                __builder2.AddAttribute(102, "type", "text");
                __builder2.AddAttribute(103, "class", "chim-search-input");
                __builder2.AddAttribute(104, "placeholder", (string)Localizer["belgenovecariara"] + "...");
                __builder2.AddAttribute(105, "value", mobileSearchText);
                __builder2.AddAttribute<ChangeEventArgs>(106, "oninput", EventCallback.Factory.Create<ChangeEventArgs>((object)this, this.OnSearchInput));
                __builder2.AddAttribute(107, "b-ib1b52yzwm");
                __builder2.CloseElement();
                // The clear button appears only while there is search text. Stopping propagation
                // keeps its click from reaching the enclosing elements.
                if (!string.IsNullOrEmpty(mobileSearchText))
                {
                    __builder2.OpenElement(108, "button");
                    __builder2.AddAttribute(109, "class", "chim-search-clear");
                    __builder2.AddAttribute<MouseEventArgs>(110, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, this.ClearMobileSearch));
                    __builder2.AddEventStopPropagationAttribute(111, "onclick", true);
                    __builder2.AddAttribute(112, "b-ib1b52yzwm");
                    __builder2.AddMarkupContent(113, "<i class=\"las la-times\" b-ib1b52yzwm></i>");
                    __builder2.CloseElement();
                }
                __builder2.CloseElement();
                __builder2.AddMarkupContent(114, "\r\n\r\n                    ");
                __builder2.OpenElement(115, "button");
                // Gets the active class while the drawer is open. Before filterComponent is
                // captured, the ?? false leaves the button inactive.
                __builder2.AddAttribute(116, "class", "chim-filter-btn " + (filterComponent?.DrawerOpen ?? false ? "active" : ""));
                // Flips the FilterComponent's drawer directly. The click does nothing until the
                // reference has been captured.
                __builder2.AddAttribute<MouseEventArgs>(117, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, (Action)(() =>  { if (filterComponent != null) filterComponent.DrawerOpen = !filterComponent.DrawerOpen; })));
                __builder2.AddEventStopPropagationAttribute(118, "onclick", true);
                __builder2.AddAttribute(119, "b-ib1b52yzwm");
                __builder2.AddMarkupContent(120, "<i class=\"las la-filter\" b-ib1b52yzwm></i>");
                // The badge shows how many filters are active. GetActiveFilterCount runs twice per
                // render, once for the test and once for the text, and it returns 0 until
                // filterComponent exists.
                if (GetActiveFilterCount() > 0)
                {
                    __builder2.OpenElement(121, "span");
                    __builder2.AddAttribute(122, "class", "chim-filter-badge");
                    __builder2.AddAttribute(123, "b-ib1b52yzwm");
                    __builder2.AddContent(124, GetActiveFilterCount());
                    __builder2.CloseElement();
                }
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                // The loading overlay wins over everything else. Next come the cards, when the
                // last load returned rows, and otherwise the empty state.
                if (LoadingPanelVisible)
                {
                    __builder2.OpenElement(125, "div");
                    __builder2.AddAttribute(126, "class", "chim-loading-overlay");
                    __builder2.AddAttribute(127, "b-ib1b52yzwm");
                    __builder2.AddMarkupContent(128, "<div class=\"chim-spinner\" b-ib1b52yzwm><div class=\"chim-spinner-ring\" b-ib1b52yzwm></div>\r\n                        <div class=\"chim-spinner-ring\" b-ib1b52yzwm></div>\r\n                        <div class=\"chim-spinner-ring\" b-ib1b52yzwm></div></div>\r\n                    ");
                    __builder2.OpenElement(129, "p");
                    __builder2.AddAttribute(130, "class", "chim-loading-text");
                    __builder2.AddAttribute(131, "b-ib1b52yzwm");
                    __builder2.AddContent(132, (string)Localizer["verileryukleniyor"] + "...");
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }
                else if (mobileSiparisList != null && mobileSiparisList.Any())
                {
                    __builder2.OpenElement(133, "div");
                    __builder2.AddAttribute(134, "class", "chim-list-container");
                    __builder2.AddAttribute(135, "id", "chimFaturaContainer");
                    __builder2.AddAttribute(136, "b-ib1b52yzwm");
                    // PagedFaturaList sorts mobileSiparisList by Tarih, newest first, and then
                    // skips (currentPage - 1) * pageSize rows. For example, page 2 at 20 per page
                    // skips the first 20 sorted rows and shows the next 20.
                    foreach (var data in PagedFaturaList)
                    {
                        __builder2.OpenElement(137, "div");
                        __builder2.AddAttribute(138, "class", "chim-card " + (IsExpanded(data) ? "expanded" : ""));
                        // A click anywhere on the card opens or closes it. The detail area and the
                        // action area inside stop propagation, so clicks there do not close the
                        // card.
                        __builder2.AddAttribute<MouseEventArgs>(139, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, (Action)(() => ToggleExpand(data))));
                        __builder2.AddAttribute(140, "b-ib1b52yzwm");
                        __builder2.OpenElement(141, "div");
                        __builder2.AddAttribute(142, "class", "chim-card-header");
                        __builder2.AddAttribute(143, "b-ib1b52yzwm");
                        __builder2.OpenElement(144, "div");
                        __builder2.AddAttribute(145, "class", "chim-card-title-row");
                        __builder2.AddAttribute(146, "b-ib1b52yzwm");
                        __builder2.OpenElement(147, "div");
                        __builder2.AddAttribute(148, "class", "chim-card-title-block");
                        __builder2.AddAttribute(149, "b-ib1b52yzwm");
                        __builder2.OpenElement(150, "h3");
                        __builder2.AddAttribute(151, "class", "chim-card-title");
                        __builder2.AddAttribute(152, "b-ib1b52yzwm");
                        __builder2.AddContent(153, data.CariAdi);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(154, "\r\n                                        ");
                        __builder2.OpenElement(155, "span");
                        __builder2.AddAttribute(156, "class", "chim-card-subtitle");
                        __builder2.AddAttribute(157, "b-ib1b52yzwm");
                        // The header shows the date as dd/MM/yyyy. The detail grid instead shows
                        // Tarih through a plain ToString with no format.
                        __builder2.AddContent(158, data.Tarih.ToString("dd/MM/yyyy"));
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(159, "\r\n                                    ");
                        __builder2.OpenElement(160, "div");
                        __builder2.AddAttribute(161, "class", "chim-card-badge-col");
                        __builder2.AddAttribute(162, "b-ib1b52yzwm");
                        __builder2.OpenElement(163, "span");
                        __builder2.AddAttribute(164, "class", "chim-tip-badge");
                        __builder2.AddAttribute(165, "b-ib1b52yzwm");
                        __builder2.AddContent(166, data.BelgeNo);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(167, "\r\n                                        <i class=\"las la-chevron-down chim-expand-icon\" b-ib1b52yzwm></i>");
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(168, "\r\n\r\n                                ");
                        __builder2.OpenElement(169, "div");
                        __builder2.AddAttribute(170, "class", "chim-quick-stats");
                        __builder2.AddAttribute(171, "b-ib1b52yzwm");
                        __builder2.OpenElement(172, "div");
                        __builder2.AddAttribute(173, "class", "chim-stat chim-stat-primary");
                        __builder2.AddAttribute(174, "b-ib1b52yzwm");
                        __builder2.OpenElement(175, "span");
                        __builder2.AddAttribute(176, "class", "chim-stat-label");
                        __builder2.AddAttribute(177, "b-ib1b52yzwm");
                        __builder2.AddContent(178, (string)Localizer["tutar"]);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(179, "\r\n                                        ");
                        __builder2.OpenElement(180, "span");
                        __builder2.AddAttribute(181, "class", "chim-stat-value");
                        __builder2.AddAttribute(182, "b-ib1b52yzwm");
                        // N2 gives two decimals with group separators in the current culture; for
                        // example, 1234.5 shows as 1,234.50 under en-US.
                        __builder2.AddContent(183, data.ToplamTutar.ToString("N2"));
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(184, "\r\n                                    ");
                        __builder2.OpenElement(185, "div");
                        __builder2.AddAttribute(186, "class", "chim-stat chim-stat-secondary");
                        __builder2.AddAttribute(187, "b-ib1b52yzwm");
                        __builder2.OpenElement(188, "span");
                        __builder2.AddAttribute(189, "class", "chim-stat-label");
                        __builder2.AddAttribute(190, "b-ib1b52yzwm");
                        __builder2.AddContent(191, (string)Localizer["onay"]);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(192, "\r\n                                        ");
                        __builder2.OpenElement(193, "span");
                        // Kesin picks both the colour class and the text. True gives text-success
                        // with the approved label, and false gives text-warning with the waiting
                        // label.
                        __builder2.AddAttribute(194, "class", "chim-stat-value chim-stat-truncate " + (data.Kesin ? "text-success" : "text-warning"));
                        __builder2.AddAttribute(195, "b-ib1b52yzwm");
                        __builder2.AddContent(196, (string)(data.Kesin ? Localizer["onaylandi"] : Localizer["onaybekleniyor"]));
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        // Detail rows and action buttons are rendered only for cards in
                        // expandedItems.
                        if (IsExpanded(data))
                        {
                            __builder2.OpenElement(197, "div");
                            __builder2.AddAttribute(198, "class", "chim-card-content");
                            // Stopping propagation here keeps clicks on the detail rows from
                            // reaching the card's toggle.
                            __builder2.AddEventStopPropagationAttribute(199, "onclick", true);
                            __builder2.AddAttribute(200, "b-ib1b52yzwm");
                            __builder2.OpenElement(201, "div");
                            __builder2.AddAttribute(202, "class", "chim-detail-grid");
                            __builder2.AddAttribute(203, "b-ib1b52yzwm");
                            // Each GridColumns entry reads its property by name through
                            // GetPropertyValue. Entries whose value is null or empty are skipped,
                            // so a card shows no row for a missing field.
                            foreach (var (title, propName, format) in GridColumns)
                            {
                                var value = GetPropertyValue(data, propName);
                                if (!string.IsNullOrEmpty(value))
                                {
                                    __builder2.OpenElement(204, "div");
                                    __builder2.AddAttribute(205, "class", "chim-detail-item");
                                    __builder2.AddAttribute(206, "b-ib1b52yzwm");
                                    __builder2.AddMarkupContent(207, "<i class=\"las la-tag\" b-ib1b52yzwm></i>\r\n                                                    ");
                                    __builder2.OpenElement(208, "div");
                                    __builder2.AddAttribute(209, "class", "chim-detail-info");
                                    __builder2.AddAttribute(210, "b-ib1b52yzwm");
                                    __builder2.OpenElement(211, "span");
                                    __builder2.AddAttribute(212, "class", "chim-detail-label");
                                    __builder2.AddAttribute(213, "b-ib1b52yzwm");
                                    __builder2.AddContent(214, title);
                                    __builder2.CloseElement();
                                    __builder2.AddMarkupContent(215, "\r\n                                                        ");
                                    __builder2.OpenElement(216, "span");
                                    __builder2.AddAttribute(217, "class", "chim-detail-value");
                                    __builder2.AddAttribute(218, "b-ib1b52yzwm");
                                    // FormatValue applies the column's format string to the text
                                    // value; of the columns, only ToplamTutar has one, N2.
                                    __builder2.AddContent(219, FormatValue(value, format));
                                    __builder2.CloseElement();
                                    __builder2.CloseElement();
                                    __builder2.CloseElement();
                                }
                            }
                            // The action area also stops propagation. Each button passes its
                            // action name and the card's item to HandleCardClick.
                            __builder2.OpenElement(220, "div");
                            __builder2.AddAttribute(221, "class", "chim-actions");
                            __builder2.AddEventStopPropagationAttribute(222, "onclick", true);
                            __builder2.AddAttribute(223, "b-ib1b52yzwm");
                            __builder2.OpenElement(224, "button");
                            __builder2.AddAttribute(225, "class", "chim-action-btn chim-btn-success");
                            __builder2.AddAttribute<MouseEventArgs>(226, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, () => HandleCardClick("open", data)));
                            __builder2.AddAttribute(227, "b-ib1b52yzwm");
                            __builder2.AddMarkupContent(228, "<i class=\"las la-eye\" b-ib1b52yzwm></i> ");
                            __builder2.AddContent(229, (string)Localizer["incele"]);
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(230, "\r\n                                            ");
                            __builder2.OpenElement(231, "button");
                            __builder2.AddAttribute(232, "class", "chim-action-btn chim-btn-primary");
                            __builder2.AddAttribute<MouseEventArgs>(233, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, () => HandleCardClick("backup", data)));
                            __builder2.AddAttribute(234, "b-ib1b52yzwm");
                            __builder2.AddMarkupContent(235, "<i class=\"las la-copy\" b-ib1b52yzwm></i> ");
                            __builder2.AddContent(236, (string)Localizer["kopyala"]);
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(237, "\r\n                                            ");
                            __builder2.OpenElement(238, "button");
                            __builder2.AddAttribute(239, "class", "chim-action-btn chim-btn-info");
                            __builder2.AddAttribute<MouseEventArgs>(240, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, () => HandleCardClick("print", data)));
                            __builder2.AddAttribute(241, "b-ib1b52yzwm");
                            __builder2.AddMarkupContent(242, "<i class=\"las la-print\" b-ib1b52yzwm></i> ");
                            __builder2.AddContent(243, (string)Localizer["yazdir"]);
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(244, "\r\n                                            ");
                            __builder2.OpenElement(245, "button");
                            __builder2.AddAttribute(246, "class", "chim-action-btn chim-btn-danger");
                            __builder2.AddAttribute<MouseEventArgs>(247, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, () => HandleCardClick("delete", data)));
                            __builder2.AddAttribute(248, "b-ib1b52yzwm");
                            __builder2.AddMarkupContent(249, "<i class=\"las la-trash\" b-ib1b52yzwm></i> ");
                            __builder2.AddContent(250, (string)Localizer["sil"]);
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                        }
                        __builder2.CloseElement();
                    }
                    // The pager is rendered only in the branch with rows, so it is hidden while
                    // loading and in the empty state.
                    __builder2.OpenElement(251, "div");
                    __builder2.AddAttribute(252, "class", "chim-pagination-footer");
                    __builder2.AddAttribute(253, "id", "chimPaginationFooter");
                    __builder2.AddAttribute(254, "b-ib1b52yzwm");
                    __builder2.OpenElement(255, "div");
                    __builder2.AddAttribute(256, "class", "chim-pagination-controls");
                    __builder2.AddAttribute(257, "b-ib1b52yzwm");
                    __builder2.OpenElement(258, "button");
                    __builder2.AddAttribute(259, "class", "chim-page-btn");
                    // First and previous are disabled on page 1. ChangePage clamps as well, so no
                    // click can go below page 1.
                    __builder2.AddAttribute(260, "disabled", (currentPage <= 1));
                    __builder2.AddAttribute<MouseEventArgs>(261, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, () => ChangePage(1)));
                    __builder2.AddEventStopPropagationAttribute(262, "onclick", true);
                    __builder2.AddAttribute(263, "b-ib1b52yzwm");
                    __builder2.AddMarkupContent(264, "<i class=\"las la-angle-double-left\" b-ib1b52yzwm></i>");
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(265, "\r\n                            ");
                    __builder2.OpenElement(266, "button");
                    __builder2.AddAttribute(267, "class", "chim-page-btn");
                    __builder2.AddAttribute(268, "disabled", (currentPage <= 1));
                    __builder2.AddAttribute<MouseEventArgs>(269, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, () => ChangePage(currentPage - 1)));
                    __builder2.AddEventStopPropagationAttribute(270, "onclick", true);
                    __builder2.AddAttribute(271, "b-ib1b52yzwm");
                    __builder2.AddMarkupContent(272, "<i class=\"las la-angle-left\" b-ib1b52yzwm></i>");
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(273, "\r\n                            ");
                    __builder2.OpenElement(274, "div");
                    __builder2.AddAttribute(275, "class", "chim-page-info");
                    __builder2.AddAttribute(276, "b-ib1b52yzwm");
                    __builder2.OpenElement(277, "span");
                    __builder2.AddAttribute(278, "class", "chim-page-current");
                    __builder2.AddAttribute(279, "b-ib1b52yzwm");
                    __builder2.AddContent(280, (object)currentPage);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(281, "\r\n                                ");
                    __builder2.AddMarkupContent(282, "<span class=\"chim-page-sep\" b-ib1b52yzwm>/</span>\r\n                                ");
                    __builder2.OpenElement(283, "span");
                    __builder2.AddAttribute(284, "class", "chim-page-total");
                    __builder2.AddAttribute(285, "b-ib1b52yzwm");
                    // totalPages is 1 when there are no rows; otherwise it is the quotient rounded
                    // up, so 45 rows at 20 per page give ceiling(2.25) = 3.
                    __builder2.AddContent(286, (object)totalPages);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(287, "\r\n                            ");
                    __builder2.OpenElement(288, "button");
                    __builder2.AddAttribute(289, "class", "chim-page-btn");
                    // Next and last are disabled from the last page onward. Since totalPages is at
                    // least 1, a single page disables both ends.
                    __builder2.AddAttribute(290, "disabled", (currentPage >= totalPages));
                    __builder2.AddAttribute<MouseEventArgs>(291, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, () => ChangePage(currentPage + 1)));
                    __builder2.AddEventStopPropagationAttribute(292, "onclick", true);
                    __builder2.AddAttribute(293, "b-ib1b52yzwm");
                    __builder2.AddMarkupContent(294, "<i class=\"las la-angle-right\" b-ib1b52yzwm></i>");
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(295, "\r\n                            ");
                    __builder2.OpenElement(296, "button");
                    __builder2.AddAttribute(297, "class", "chim-page-btn");
                    __builder2.AddAttribute(298, "disabled", (currentPage >= totalPages));
                    __builder2.AddAttribute<MouseEventArgs>(299, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, () => ChangePage(totalPages)));
                    __builder2.AddEventStopPropagationAttribute(300, "onclick", true);
                    __builder2.AddAttribute(301, "b-ib1b52yzwm");
                    __builder2.AddMarkupContent(302, "<i class=\"las la-angle-double-right\" b-ib1b52yzwm></i>");
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(303, "\r\n\r\n                        ");
                    __builder2.OpenElement(304, "div");
                    __builder2.AddAttribute(305, "class", "chim-pagination-details");
                    __builder2.AddAttribute(306, "b-ib1b52yzwm");
                    __builder2.OpenElement(307, "select");
                    __builder2.AddAttribute(308, "class", "chim-page-size");
                    // onchange goes to OnPageSizeChanged. The onclick stop keeps a click on the
                    // select from bubbling up.
                    __builder2.AddAttribute<ChangeEventArgs>(309, "onchange", EventCallback.Factory.Create<ChangeEventArgs>((object)this, this.OnPageSizeChanged));
                    __builder2.AddEventStopPropagationAttribute(310, "onclick", true);
                    __builder2.AddAttribute(311, "b-ib1b52yzwm");
                    __builder2.OpenElement(312, "option");
                    __builder2.AddAttribute(313, "value", "20");
                    // Each option is marked selected when it matches pageSize, so after a
                    // re-render the select shows the stored size.
                    __builder2.AddAttribute(314, "selected", (pageSize == 20));
                    __builder2.AddAttribute(315, "b-ib1b52yzwm");
                    __builder2.AddContent(316, "20 " + (string)Localizer["kayit"]);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(317, "\r\n                                ");
                    __builder2.OpenElement(318, "option");
                    __builder2.AddAttribute(319, "value", "50");
                    __builder2.AddAttribute(320, "selected", (pageSize == 50));
                    __builder2.AddAttribute(321, "b-ib1b52yzwm");
                    __builder2.AddContent(322, "50 " + (string)Localizer["kayit"]);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(323, "\r\n                                ");
                    __builder2.OpenElement(324, "option");
                    __builder2.AddAttribute(325, "value", "100");
                    __builder2.AddAttribute(326, "selected", (pageSize == 100));
                    __builder2.AddAttribute(327, "b-ib1b52yzwm");
                    __builder2.AddContent(328, "100 " + (string)Localizer["kayit"]);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(329, "\r\n                            ");
                    __builder2.OpenElement(330, "span");
                    __builder2.AddAttribute(331, "class", "chim-page-text");
                    __builder2.AddAttribute(332, "b-ib1b52yzwm");
                    // Range text. With currentPage 3, pageSize 20 and totalRowCount 45 it shows
                    // 41-45 / 45, because Math.Min caps the end at the total on the last page.
                    __builder2.AddContent(333, (object)((currentPage - 1) * pageSize + 1));
                    __builder2.AddContent(334, "-");
                    __builder2.AddContent(335, (object)Math.Min(currentPage * pageSize, totalRowCount));
                    __builder2.AddContent(336, " / ");
                    __builder2.AddContent(337, (object)totalRowCount);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }
                else if (!LoadingPanelVisible)
                {
                    __builder2.OpenElement(338, "div");
                    __builder2.AddAttribute(339, "class", "chim-empty-state");
                    __builder2.AddAttribute(340, "b-ib1b52yzwm");
                    __builder2.AddMarkupContent(341, "<i class=\"las la-inbox\" b-ib1b52yzwm></i>\r\n                    ");
                    __builder2.OpenElement(342, "h3");
                    __builder2.AddAttribute(343, "b-ib1b52yzwm");
                    __builder2.AddContent(344, (string)Localizer["veribulunamadi"]);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(345, "\r\n                    ");
                    __builder2.OpenElement(346, "p");
                    __builder2.AddAttribute(347, "b-ib1b52yzwm");
                    __builder2.AddContent(348, (string)Localizer["secilenkriterlereuygunveribulunamadi"]);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }
                __builder2.CloseElement();
            })); __builder.AddComponentReferenceCapture(349, (System.Action<object>)(__value => { filterComponent = (FilterComponent)__value; })); __builder.CloseComponent(); }

        /// <summary>
        /// Finds the FilterCache entry named "sube" and converts each of its values from JObject to
        /// SubeModel. A missing entry or a null value list gives an empty list. Cast&lt;JObject&gt;
        /// throws if a value is not a JObject. The list is rebuilt on every access.
        /// </summary>
        private List<SubeModel> subeItems =>
            FilterCache.FirstOrDefault(l => l.adi == "sube")?.degerleri?
                .Cast<JObject>().Select(l => l.ToObject<SubeModel>()).ToList()
            ?? new List<SubeModel>();

        /// <summary>
        /// Same lookup as subeItems, but the cache entry is named "depo" while the drawer field it
        /// feeds is named "ambar".
        /// </summary>
        private List<AmbarModel> depoItems =>
            FilterCache.FirstOrDefault(l => l.adi == "depo")?.degerleri?
                .Cast<JObject>().Select(l => l.ToObject<AmbarModel>()).ToList()
            ?? new List<AmbarModel>();

        /// <summary>
        /// Reads the "personel" entry and converts each value to PersonelModel.
        /// </summary>
        private List<PersonelModel> personelItems =>
            FilterCache.FirstOrDefault(l => l.adi == "personel")?.degerleri?
                .Cast<JObject>().Select(l => l.ToObject<PersonelModel>()).ToList()
            ?? new List<PersonelModel>();

        /// <summary>
        /// Cari group values are cast straight to string, so this cache entry must hold strings and
        /// not JSON objects.
        /// </summary>
        private List<string> carihgItems =>
            FilterCache.FirstOrDefault(l => l.adi == "carihg")?.degerleri?
                .Cast<string>().ToList()
            ?? new List<string>();

        /// <summary>
        /// The four special-code properties differ only in the cache entry name, "ozelkod1" to
        /// "ozelkod4", and each gives a fresh list of GruplarModel.
        /// </summary>
        private List<GruplarModel> ozelkod1Items =>
            FilterCache.FirstOrDefault(l => l.adi == "ozelkod1")?.degerleri?
                .Cast<JObject>().Select(l => l.ToObject<GruplarModel>()).ToList()
            ?? new List<GruplarModel>();

        private List<GruplarModel> ozelkod2Items =>
            FilterCache.FirstOrDefault(l => l.adi == "ozelkod2")?.degerleri?
                .Cast<JObject>().Select(l => l.ToObject<GruplarModel>()).ToList()
            ?? new List<GruplarModel>();

        private List<GruplarModel> ozelkod3Items =>
            FilterCache.FirstOrDefault(l => l.adi == "ozelkod3")?.degerleri?
                .Cast<JObject>().Select(l => l.ToObject<GruplarModel>()).ToList()
            ?? new List<GruplarModel>();

        private List<GruplarModel> ozelkod4Items =>
            FilterCache.FirstOrDefault(l => l.adi == "ozelkod4")?.degerleri?
                .Cast<JObject>().Select(l => l.ToObject<GruplarModel>()).ToList()
            ?? new List<GruplarModel>();

        /// <summary>
        /// Counts the filters the FilterComponent reports, using the same GetActiveFilters(false)
        /// call as LoadMobileData. LoadMobileData also drops filters with an empty FilterValue1, so
        /// the badge can count more filters than the request sends. Returns 0 before the reference
        /// is captured.
        /// </summary>
        private int GetActiveFilterCount()
        {
            if (filterComponent == null) return 0;
            return filterComponent.GetActiveFilters(false).Count;
        }


        /// <summary>
        /// Values that are not numbers are ignored, and the page size stays as it was. A valid size
        /// returns to page 1 before reloading, because the old page may not exist at the new size;
        /// for example, page 5 of 100 rows at 20 per page becomes the only page at 100 per page.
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
        /// Title, property name and format for the detail grid. Property names must match
        /// AlinanSiparisListResultModel properties exactly, because GetPropertyValue looks them up
        /// by reflection and an unknown name gives an empty value that is then skipped. The list is
        /// rebuilt, with fresh localized titles, on each access.
        /// </summary>
        private List<(string Title, string Property, string Format)> GridColumns => new()
        {
            (Localizer["tarih"], "Tarih", ""),
            (Localizer["belgeno"], "BelgeNo", ""),
            (Localizer["chkodu"], "CariKodu", ""),
            (Localizer["chadi"], "CariAdi", ""),
            (Localizer["belgeaciklamasi"], "Aciklama", ""),
            (Localizer["tutar"], "ToplamTutar", "N2")
        };

        /// <summary>
        /// Membership uses the item objects from the current list, so items from an earlier load
        /// never match after a reload.
        /// </summary>
        private bool IsExpanded(AlinanSiparisListResultModel item) => expandedItems.Contains(item);

        /// <summary>
        /// Adds or removes the item and re-renders. The open state lasts until the next load, page
        /// change or filter apply clears the set.
        /// </summary>
        private void ToggleExpand(AlinanSiparisListResultModel item)
        {
            if (expandedItems.Contains(item))
                expandedItems.Remove(item);
            else
                expandedItems.Add(item);

            StateHasChanged();
        }

        /// <summary>
        /// Stores the typed text, with null turned into an empty string, then returns to page 1 and
        /// reloads. Text that is only whitespace stays in the box but is not sent, because
        /// LoadMobileData tests it with IsNullOrWhiteSpace.
        /// </summary>
        private async Task OnSearchInput(ChangeEventArgs e)
        {
            mobileSearchText = e.Value?.ToString() ?? "";
            currentPage = 1;
            await LoadMobileData();
        }

        /// <summary>
        /// Empties the search box, returns to page 1 and reloads without the search_text filter.
        /// </summary>
        private async Task ClearMobileSearch()
        {
            mobileSearchText = "";
            currentPage = 1;
            await LoadMobileData();
        }

        /// <summary>
        /// Does nothing when no parent handler is attached. Otherwise it awaits the parent with the
        /// action name and item.
        /// </summary>
        private async Task HandleCardClick(string action, AlinanSiparisListResultModel item)
        {
            if (OnItemClick.HasDelegate)
            {
                await OnItemClick.InvokeAsync((action, item));
            }
        }

        // Yardımcı metodlar
        private string GetPropertyValue(AlinanSiparisListResultModel item, string propName)
        {
            // Looks up a public instance property by its exact name. An unknown name gives null,
            // and the method returns an empty string, as it does for a null property value.
            var prop = typeof(AlinanSiparisListResultModel).GetProperty(propName);
            var value = prop?.GetValue(item);
            // ToString follows the current culture, so decimals and dates come out in that
            // culture's format.
            return value?.ToString() ?? "";
        }

        private string FormatValue(string value, string format)
        {
            // An empty format returns the text unchanged. Otherwise the text is parsed as a
            // decimal in the current culture and formatted again; for example, "1234.5" with N2
            // becomes 1,234.50 under en-US. Text that is not a number comes back as it was.
            if (string.IsNullOrEmpty(format))
                return value;

            if (decimal.TryParse(value, out decimal decVal))
            {
                return decVal.ToString(format);
            }
            return value;
        }

        /// <summary>
        /// Given to the FilterComponent as OnFilterApply. Returns to page 1, closes all cards and
        /// reloads with the component's current filters.
        /// </summary>
        private async Task OnFilterApply()
        {
            currentPage = 1;
            expandedItems.Clear();
            await LoadMobileData();
        }

        // Data Loading - Ortak 
        private class DevExtremeLoadResult
        {
            /// <summary>
            /// Newtonsoft fills this with no element type, so each entry becomes a JSON object.
            /// LoadMobileData serializes it again and reads it as AlinanSiparisListResultModel.
            /// </summary>
            public object[] data { get; set; }
            /// <summary>
            /// Total number of matching rows reported by the server; it becomes totalRowCount, or 0
            /// when the body is null.
            /// </summary>
            public int totalCount { get; set; }
        }


        /// <summary>
        /// Posts the search text and active filters to the order list endpoint and replaces
        /// mobileSiparisList and totalRowCount with the reply. Callers set currentPage first. The
        /// request body holds only the filter list, and PagedFaturaList then applies paging to the
        /// rows returned. Calls may overlap, and the version check drops the results of older
        /// calls.
        /// </summary>
        public async Task LoadMobileData()
        {
            // Captures this call's number, which is compared with loadVersion after every await.
            // For example, typing "ab" starts calls 1 and 2; if the response to call 1 arrives
            // after call 2 began, 1 != 2 and call 1 returns without touching the list.
            var version = ++loadVersion;
            try
            {
                // Shows the overlay and renders it before the request starts. InvokeAsync runs the
                // render on the renderer's context.
                LoadingPanelVisible = true;
                await InvokeAsync(StateHasChanged);

                // The cast throws for any other provider type, and the catch block then empties
                // the list and count.
                var token = ((CustomAuthStateProvider)authProvider).UserToken;
                var httpClient = Api.GetHttpClient(token);
                var filter = new List<Filtre>();

                // search_text is sent only when the text has at least one non-whitespace
                // character.
                if (!string.IsNullOrWhiteSpace(mobileSearchText))
                {
                    filter.Add(new Filtre
                    {
                        FilterName = "search_text",
                        FilterValue1 = mobileSearchText
                    });
                }

                // Falls back to an empty list while the FilterComponent has not been captured, so
                // a load before the first render completes sends only the search text. Filters
                // with an empty FilterValue1 are left out.
                var formFilters = filterComponent?.GetActiveFilters(false) ?? new List<Filtre>();
                foreach (var f in formFilters)
                {
                    if (!string.IsNullOrEmpty(f.FilterValue1))
                        filter.Add(f);
                }

                var absoluteUri = Navigation.ToAbsoluteUri($"{ApiHelper.BaseAddress}/siparis/siparislistpager");
                // The body is the JSON array of Filtre objects, serialized with Newtonsoft and
                // sent as UTF-8 application/json.
                var jsonStr = JsonConvert.SerializeObject(filter);
                var content = new StringContent(jsonStr, Encoding.UTF8, "application/json");

                var response = await httpClient.PostAsync(absoluteUri, content);
                // A newer call started while this request was in flight. Returning leaves that
                // call's state alone, and the finally block then skips hiding the spinner.
                if (version != loadVersion) return;
                if (response.IsSuccessStatusCode)
                {
                    var responseBody = await response.Content.ReadAsStringAsync();
                    // Checked again because reading the body is a second await during which a
                    // newer call can start.
                    if (version != loadVersion) return;

                    var result = JsonConvert.DeserializeObject<DevExtremeLoadResult>(responseBody);
                    // A null body gives a total of 0 rows, which makes totalPages 1.
                    totalRowCount = result?.totalCount ?? 0;

                    // Pulls currentPage back to the last existing page when the total has shrunk.
                    // For example, page 4 at 20 per page with a new total of 45 gives totalPages
                    // 3, so currentPage becomes 3.
                    if (currentPage > totalPages)
                        currentPage = totalPages;

                    // Each row is passed through JSON again into the model. A null data array
                    // gives an empty list, and the empty state shows.
                    mobileSiparisList = result?.data?.Select(d => JsonConvert.DeserializeObject<AlinanSiparisListResultModel>(JsonConvert.SerializeObject(d))).ToList()
                                     ?? new List<AlinanSiparisListResultModel>();
                }
                else
                {
                    // Any non-success status clears the list and count, so the empty state shows
                    // once the spinner hides.
                    mobileSiparisList = new List<AlinanSiparisListResultModel>();
                    totalRowCount = 0;
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including network errors and the provider cast, are written to the
                // console. A stale call returns here, and its finally block still runs; the
                // current call clears the list and count.
                Console.WriteLine($"Mobil veri yükleme hatası: {ex.Message}");
                if (version != loadVersion) return;
                mobileSiparisList = new List<AlinanSiparisListResultModel>();
                totalRowCount = 0;
            }
            finally
            {
                // The finally block runs on success, on failure and on an exception, so the
                // spinner is hidden once the latest load ends. The expanded set is emptied because
                // the list it pointed into has just been replaced.
                if (version == loadVersion)
                {
                    LoadingPanelVisible = false;
                    expandedItems.Clear();
                }
                // Re-renders in every case, including stale calls, which then show whatever state
                // the newer call has written.
                await InvokeAsync(StateHasChanged);
            }
        }

        // Sayfalama hesaplamaları
        private int totalPages => totalRowCount <= 0 ? 1 : (int)Math.Ceiling((double)totalRowCount / pageSize);

        /// <summary>
        /// Clamps the requested page into 1..totalPages; for example, 0 becomes 1 and 9 becomes 3
        /// when there are 3 pages. A request for the page already shown does nothing. Otherwise the
        /// cards are closed and the data reloaded.
        /// </summary>
        private async Task ChangePage(int newPage)
        {
            if (newPage < 1) newPage = 1;
            if (newPage > totalPages) newPage = totalPages;
            if (newPage == currentPage) return;

            // The page is stored before the load because LoadMobileData and PagedFaturaList both
            // read currentPage.
            currentPage = newPage;
            expandedItems.Clear();
            await LoadMobileData();
        }

        // Pagination
        private List<AlinanSiparisListResultModel> PagedFaturaList => mobileSiparisList?
            .OrderByDescending(x => x.Tarih)
            .Skip((currentPage - 1) * pageSize)
            .Take(pageSize)
            .ToList() ?? new List<AlinanSiparisListResultModel>();
    }
}
