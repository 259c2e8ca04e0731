/*
 * Shows a paged, filterable list of records in a DevExpress grid on wide screens and in a separate
 * mobile component on narrow ones. During initialization it builds the column list, the footer
 * buttons and the filter lists, and it loads FilterCache synchronously before the first render so
 * the filter components have values to show. After the first render, LoadGridData creates a
 * DevExtreme data source. Each time that source loads, it sends the template's current filters
 * plus a fixed a_tur filter to the pager endpoint. Row double-clicks, context-menu items, footer
 * buttons and mobile item clicks all lead to teklifAc, BelgeKopyala, Yazdir or the delete methods,
 * which either open another page in the tab layout from TabPageManager or call Api.Send directly.
 * The ITabLayoutPage members let the tab layout take the footer, reopen the single instance and
 * pass popup selections back to the range filters.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using QUAVINEXModels.Validators;
using Client.Components.FilterComponent;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json.Linq;
using System.Data;
using System.Net;
using System.Net.Http.Json;
using Client.Pages.SatisDagitim.Teklifler.VerilenTekliflerMobil;

namespace Client.Pages.SatisDagitim.Teklifler
{
    public partial class VerilenTeklifler : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// The injected services below are set by Blazor before OnInitialized runs, so they can be
        /// used from OnInitialized onward but not from a constructor.
        /// </summary>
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
        /// <summary>
        /// Send returns a result whose Status and Response are read straight away, without await,
        /// both in OnInitialized and in the delete methods.
        /// </summary>
        [Inject]
        private ApiService Api { get; set; }
        [Inject]
        private LoadingManager LoadingManager { get; set; }
        [Inject]
        private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Set by a reference capture while rendering, so it is null until the first render has
        /// finished.
        /// </summary>
        protected MessageBox MessageBox;
        /// <summary>
        /// Set by a reference capture like MessageBox. Every call uses ?., so a message raised
        /// before the first render is dropped without an error.
        /// </summary>
        protected ToastProvider Toast;
        /// <summary>
        /// Captured from the component of the same type that is rendered below the confirmation and
        /// toast components.
        /// </summary>
        protected Client.Comps.EvrakKopyala EvrakKopyala;

        /// <summary>
        /// Starts as true so the panel covers the grid until the first load clears it. The data
        /// loader sets it to true again at the start of each request.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; } = true;
        /// <summary>
        /// The only source of the user's filter selections, through GetFilters(false). Both the
        /// grid loader and the record-count action read from it.
        /// </summary>
        protected GridViewTemplate gridViewTemplate { get; set; }
        /// <summary>
        /// Captured reference to the record-count component. The context menu calls Init on it with
        /// the grid's current filters.
        /// </summary>
        protected Pages.SatisDagitim.Components.KayitSayisi KayitSayisi { get; set; }
        /// <summary>
        /// Wrapper around the DevExpress grid. Its GridRef is handed to the template, and the
        /// loader sets GridRef.ItemCount on it after each request.
        /// </summary>
        protected YGrid<VerilenTekliflerListResultModel> grid { get; set; }
        /// <summary>
        /// A list of named value lists, each with an adi key and a degerleri list of values. It
        /// starts empty and is replaced only when the filter-list request succeeds. The same list
        /// is given to the mobile component.
        /// </summary>
        protected List<FiltreDegerListesi> FilterCache { get; set; } = new();
        /// <summary>
        /// Null until LoadGridData runs. Each call to LoadGridData replaces it with a new source
        /// pointing at the pager endpoint.
        /// </summary>
        protected GridDevExtremeDataSource<VerilenTekliflerListResultModel> VerilenTekliflerDataSource { get; set; }
        /// <summary>
        /// Captured while the footer renders. The footer's copy button shows this menu at the
        /// pointer position.
        /// </summary>
        protected DxContextMenu FooterAddContextMenu_BelgeKopyala { get; set; }
        /// <summary>
        /// Filled once by InitializeColumnConfigs and passed to the grid on every render.
        /// </summary>
        protected List<GridColumnConfig> GridColumns { get; set; } = new();
        /// <summary>
        /// Replaced by the localized title each time the footer fragment renders.
        /// </summary>
        public string Title { get; set; } = "Verilen Teklifler";
        /// <summary>
        /// Passed to GridViewTemplate as pageId, together with a fixed gridId.
        /// </summary>
        public string Id { get; set; } = "satisdagitim_teklifler_verilentekliflerlist";

        /// <summary>
        /// Captured mobile list. OnAfterRender and DeleteSelectedItem call LoadMobileData on it
        /// when it is present.
        /// </summary>
        VerilenTekliflerMobil.VerilenTekliflerMobil verilenTeklifMobil;

        /// <summary>
        /// Both layouts are always rendered, and the CSS classes d-block d-md-none and d-none
        /// d-md-block decide which one is visible. This is why both the mobile and the grid
        /// references get captured. Each builder call has a fixed sequence number that the renderer
        /// uses to compare renders, so every number must stay unique and unchanged at its position.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            // When the page is shown as a popup, the outer container fills its parent with full
            // height and width. Otherwise it is a column with side margins.
            __builder.AddAttribute(1, "class", FromPopup ? "d-flex flex-column h-100 w-100 position-relative" : "d-flex flex-column mx-2");
            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "class", "d-block d-md-none");
            __builder.OpenComponent<Client.Pages.SatisDagitim.Teklifler.VerilenTekliflerMobil.VerilenTekliflerMobil>(4);
            // The mobile component reports each user action as a pair of an action name and a row,
            // and HandleItemClick dispatches on the name.
            __builder.AddComponentParameter(5, "OnItemClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<(string, QUAVINEXModels.Models.Api.VerilenTekliflerListResultModel)>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<(string, QUAVINEXModels.Models.Api.VerilenTekliflerListResultModel)>(this, HandleItemClick)));
            __builder.AddComponentParameter(6, "FilterCache", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<QUAVINEXModels.Models.Api.FiltreDegerListesi>>(FilterCache));
            __builder.AddComponentReferenceCapture(7, (__value) => {
                verilenTeklifMobil = (Client.Pages.SatisDagitim.Teklifler.VerilenTekliflerMobil.VerilenTekliflerMobil)__value;
            }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(8, "\r\n\r\n    \r\n    ");
            __builder.OpenElement(9, "div");
            __builder.AddAttribute(10, "class", "d-none d-md-block");
            // The loading panel wraps the whole desktop grid template. Its Visible value is
            // two-way bound to LoadingPanelVisible.
            __builder.OpenComponent<Client.Components.General.LoadingPanelComponent>(11);
            __builder.AddComponentParameter(12, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["yukleniyor"]));
            __builder.AddComponentParameter(13, "ApplyBackgroundShading", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
            __builder.AddComponentParameter(14, "ZIndex", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(10));
            __builder.AddComponentParameter(15, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(LoadingPanelVisible));
            // Writes the panel's own visibility changes back into LoadingPanelVisible, so the
            // field and the panel stay in step.
            __builder.AddComponentParameter(16, "VisibleChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => LoadingPanelVisible = __value, LoadingPanelVisible))));
            __builder.AddAttribute(17, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<Client.Components.General.GridViewTemplate>(18);
                // On the first render grid has not been captured yet, so this passes null. The
                // template receives the real GridRef only on a later render.
                __builder2.AddComponentParameter(19, "grid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Client.Components.General.GridView>(grid?.GridRef));
                __builder2.AddComponentParameter(20, "pageId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Id));
                __builder2.AddComponentParameter(21, "gridId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("VerilenTekliflerListResultModel"));
                // Each filter's Name is the key it reports through GetFilters. Some Names differ
                // from their FilterCache keys; for example, the values come from depo but the
                // filter is named ambar.
                __builder2.AddAttribute(22, "Filters", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<Client.Components.FilterComponent.DateFilterComponent>(23);
                    __builder3.AddComponentParameter(24, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["tarih"]));
                    __builder3.AddComponentParameter(25, "Name", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("tarih"));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(26, "\r\n                    ");
                    __builder3.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<System.Collections.Generic.KeyValuePair<System.Int32, System.String>>>(27);
                    // A fixed list of two entries keyed 1 and 0, built from a dictionary. Keys are
                    // used as values and localized texts as captions.
                    __builder3.AddComponentParameter(28, "Items", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<System.Int32, System.String>>>(
                        new Dictionary<int, string>
                        {
                            { 1, Localizer["onayli"] },
                            { 0 , Localizer["onaysiz"]}
                        }.ToList()
                    ));
                    // Both keys are selected by default, so the initial filter covers records with
                    // either onay value.
                    __builder3.AddComponentParameter(29, "DefaultValues", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<System.Int32, System.String>>>(
                        new List<KeyValuePair<int, string>>
                        {
                            new KeyValuePair<int, string>(1, Localizer["onayli"]),
                            new KeyValuePair<int, string>(0, Localizer["onaysiz"])
                        }
                    ));
                    __builder3.AddComponentParameter(30, "TextFieldName", "Value");
                    __builder3.AddComponentParameter(31, "ValueFieldName", "Key");
                    __builder3.AddComponentParameter(32, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["onaydurumu"]));
                    __builder3.AddComponentParameter(33, "Name", "onay");
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(34, "\r\n                    ");
                    __builder3.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<QUAVINEXModels.Models.Api.SubeModel>>(35);
                    // Takes the sube entry from FilterCache and turns each value, which must be a
                    // JObject or the cast fails, into a SubeModel. A missing entry or a null value
                    // list gives an empty list.
                    __builder3.AddComponentParameter(36, "Items", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<QUAVINEXModels.Models.Api.SubeModel>>(
                        FilterCache.FirstOrDefault(l => l.adi == "sube")?.degerleri?.Cast<dynamic>().Select(l => ((JObject)l).ToObject<SubeModel>()).ToList() ?? new List<SubeModel>()
                    ));
                    // Uses the same list as Items, so every sube value starts out selected.
                    __builder3.AddComponentParameter(37, "DefaultValues", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<QUAVINEXModels.Models.Api.SubeModel>>(
                        FilterCache.FirstOrDefault(l => l.adi == "sube")?.degerleri?.Cast<dynamic>().Select(l => ((JObject)l).ToObject<SubeModel>()).ToList() ?? new List<SubeModel>()
                    ));
                    __builder3.AddComponentParameter(38, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["sube"]));
                    __builder3.AddComponentParameter(39, "Name", "sube");
                    __builder3.AddComponentParameter(40, "TextFieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("adi"));
                    __builder3.AddComponentParameter(41, "ValueFieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("id"));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(42, "\r\n                    ");
                    __builder3.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<QUAVINEXModels.Models.Api.AmbarModel>>(43);
                    // Reads the depo cache entry but reports under the Name ambar. It has no
                    // DefaultValues, so no value starts selected.
                    __builder3.AddComponentParameter(44, "Items", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<QUAVINEXModels.Models.Api.AmbarModel>>(
                        FilterCache.FirstOrDefault(l => l.adi == "depo")?.degerleri?.Cast<dynamic>().Select(l => ((JObject)l).ToObject<AmbarModel>()).ToList() ?? new List<AmbarModel>()
                    ));
                    __builder3.AddComponentParameter(45, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["depo"]));
                    __builder3.AddComponentParameter(46, "Name", "ambar");
                    __builder3.AddComponentParameter(47, "TextFieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("adi"));
                    __builder3.AddComponentParameter(48, "ValueFieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("id"));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(49, "\r\n                    ");
                    __builder3.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<QUAVINEXModels.Models.Api.PersonelModel>>(50);
                    // Personnel values use a_adi as text and a_id as value, and the filter reports
                    // under personel_id.
                    __builder3.AddComponentParameter(51, "Items", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<QUAVINEXModels.Models.Api.PersonelModel>>(
                        FilterCache.FirstOrDefault(l => l.adi == "personel")?.degerleri?.Cast<dynamic>().Select(l => ((JObject)l).ToObject<PersonelModel>()).ToList() ?? new List<PersonelModel>()
                    ));
                    __builder3.AddComponentParameter(52, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["personel"]));
                    __builder3.AddComponentParameter(53, "Name", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("personel_id"));
                    __builder3.AddComponentParameter(54, "TextFieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("a_adi"));
                    __builder3.AddComponentParameter(55, "ValueFieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("a_id"));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(56, "\r\n                    ");
                    // A range filter that picks from CariAra. It passes this page as CurrentPage
                    // and registers callbacks in PageSelectBox_PopupSelectFunctions, which
                    // OnPopupItemSelected later runs with the chosen record.
                    __builder3.OpenComponent<Client.Components.FilterComponent.PageRangeFilterComponent<QUAVINEXModels.Models.Api.CariModel, Client.Pages.FinansYonetimi.Cari.CariAra>>(57);
                    __builder3.AddComponentParameter(58, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["carikod"]));
                    __builder3.AddComponentParameter(59, "Name", "cari");
                    __builder3.AddComponentParameter(60, "PageFunctions", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<System.Func<System.Object, System.Threading.Tasks.Task>>>(PageSelectBox_PopupSelectFunctions));
                    __builder3.AddComponentParameter(61, "CurrentPage", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Client.Components.Interface.ITabLayoutPage>(this));
                    __builder3.AddComponentParameter(62, "TextFieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("kod"));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(63, "\r\n                    ");
                    // Same pattern as the cari range filter, but it picks StokModel rows from
                    // StokAra and shows their kod.
                    __builder3.OpenComponent<Client.Components.FilterComponent.PageRangeFilterComponent<QUAVINEXModels.Models.Api.StokModel, Client.Pages.Stok.StokAra>>(64);
                    __builder3.AddComponentParameter(65, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["stokkod"]));
                    __builder3.AddComponentParameter(66, "Name", "stok");
                    __builder3.AddComponentParameter(67, "PageFunctions", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<System.Func<System.Object, System.Threading.Tasks.Task>>>(PageSelectBox_PopupSelectFunctions));
                    __builder3.AddComponentParameter(68, "CurrentPage", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Client.Components.Interface.ITabLayoutPage>(this));
                    __builder3.AddComponentParameter(69, "TextFieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("kod"));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(70, "\r\n                    ");
                    __builder3.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<System.String>>(71);
                    __builder3.AddComponentParameter(72, "Items", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<System.String>>(
                        FilterCache.FirstOrDefault(l => l.adi == "carihg")?.degerleri?.Cast<string>().ToList() ?? new List<string>()
                    ));
                    __builder3.AddComponentParameter(73, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["carihesapgrubu"]));
                    __builder3.AddComponentParameter(74, "Name", "carihg");
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(75, "\r\n                    ");
                    __builder3.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<QUAVINEXModels.Models.Api.GruplarModel>>(76);
                    __builder3.AddComponentParameter(77, "Items", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<QUAVINEXModels.Models.Api.GruplarModel>>(
                        FilterCache.FirstOrDefault(l => l.adi == "ozelkod1")?.degerleri?.Cast<dynamic>().Select(l => ((JObject)l).ToObject<GruplarModel>()).ToList() ?? new List<GruplarModel>()
                    ));
                    __builder3.AddComponentParameter(78, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["ozelkod1"]));
                    __builder3.AddComponentParameter(79, "Name", "ozelkod1");
                    __builder3.AddComponentParameter(80, "TextFieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("adi"));
                    __builder3.AddComponentParameter(81, "ValueFieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("id"));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(82, "\r\n                    ");
                    __builder3.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<QUAVINEXModels.Models.Api.GruplarModel>>(83);
                    __builder3.AddComponentParameter(84, "Items", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<QUAVINEXModels.Models.Api.GruplarModel>>(
                        FilterCache.FirstOrDefault(l => l.adi == "ozelkod2")?.degerleri?.Cast<dynamic>().Select(l => ((JObject)l).ToObject<GruplarModel>()).ToList() ?? new List<GruplarModel>()
                    ));
                    __builder3.AddComponentParameter(85, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["ozelkod2"]));
                    __builder3.AddComponentParameter(86, "Name", "ozelkod2");
                    __builder3.AddComponentParameter(87, "TextFieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("adi"));
                    __builder3.AddComponentParameter(88, "ValueFieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("id"));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(89, "\r\n                    ");
                    __builder3.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<QUAVINEXModels.Models.Api.GruplarModel>>(90);
                    __builder3.AddComponentParameter(91, "Items", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<QUAVINEXModels.Models.Api.GruplarModel>>(
                        FilterCache.FirstOrDefault(l => l.adi == "ozelkod3")?.degerleri?.Cast<dynamic>().Select(l => ((JObject)l).ToObject<GruplarModel>()).ToList() ?? new List<GruplarModel>()
                    ));
                    __builder3.AddComponentParameter(92, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["ozelkod3"]));
                    __builder3.AddComponentParameter(93, "Name", "ozelkod3");
                    __builder3.AddComponentParameter(94, "TextFieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("adi"));
                    __builder3.AddComponentParameter(95, "ValueFieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("id"));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(96, "\r\n                    ");
                    __builder3.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<QUAVINEXModels.Models.Api.GruplarModel>>(97);
                    __builder3.AddComponentParameter(98, "Items", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<QUAVINEXModels.Models.Api.GruplarModel>>(
                        FilterCache.FirstOrDefault(l => l.adi == "ozelkod4")?.degerleri?.Cast<dynamic>().Select(l => ((JObject)l).ToObject<GruplarModel>()).ToList() ?? new List<GruplarModel>()
                    ));
                    __builder3.AddComponentParameter(99, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["ozelkod4"]));
                    __builder3.AddComponentParameter(100, "Name", "ozelkod4");
                    __builder3.AddComponentParameter(101, "TextFieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("adi"));
                    __builder3.AddComponentParameter(102, "ValueFieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("id"));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.AddAttribute(103, "GridBody", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // Read-only grid fed by the DevExtreme data source, not by an in-memory
                    // collection.
                    __builder3.OpenComponent<Client.Components.Grid.YGrid<QUAVINEXModels.Models.Api.VerilenTekliflerListResultModel>>(104);
                    // GridConfig is a computed property, so a fresh config object is created on
                    // every render.
                    __builder3.AddComponentParameter(105, "Config", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Client.Components.General.Y_Grid.GridConfig>(GridConfig));
                    __builder3.AddComponentParameter(106, "Columns", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<List<Client.Components.General.Y_Grid.GridColumnConfig>>(GridColumns));
                    __builder3.AddComponentParameter(107, "IsReadOnly", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                    __builder3.AddComponentParameter(108, "RowDoubleClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<DevExpress.Blazor.GridRowClickEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DevExpress.Blazor.GridRowClickEventArgs>(this, gridDoubleClickedRow)));
                    // Null during the first render. LoadGridData assigns it in OnAfterRender.
                    __builder3.AddComponentParameter(109, "DevExtremeDataSource", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.GridDevExtremeDataSource<QUAVINEXModels.Models.Api.VerilenTekliflerListResultModel>>(VerilenTekliflerDataSource));
                    // The menu is rebuilt on every right-click. The clicked row is selected first,
                    // adding to any existing selection, so actions that read the selection include
                    // it.
                    __builder3.AddComponentParameter(110, "OnRowContextMenu", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Client.Components.Models.RowContextMenuArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Client.Components.Models.RowContextMenuArgs>(this, (Client.Components.Models.RowContextMenuArgs e) => {
                        grid?.SelectRow(e.VisibleIndex, true);
                        // Refresh calls LoadGridData, which replaces the data source instead of
                        // reloading the current one.
                        GridHelper.AddCustomItem(e, Localizer["yenile"], actionId: async () => LoadGridData(), iconCssClass: "fas fa-arrows-rotate");
                        // Opens VerilenTeklifYeni with only the row's id, unlike teklifAc, which
                        // also passes tur. It is enabled only when at most one row is selected;
                        // when grid is null the lifted comparison null <= 1 is false, so it is
                        // disabled.
                        GridHelper.AddCustomItem(e, Localizer["duzenle"], actionId: async () =>
                        {
                            if (grid?.GetDataItem(e.VisibleIndex) is VerilenTekliflerListResultModel item)
                            {
                                var parentPage = TabPageManager.GetTabLayout();
                                if (parentPage is not null)
                                {
                                    await parentPage.OpenPage<Client.Pages.SatisDagitim.Teklifler.VerilenTeklifYeni>([("id", item?.id ?? 0)]);
                                }
                            }
                        }, iconCssClass: "fas fa-edit", grid?.SelectedDataItems.Count <= 1, permission: "SatisDagitim.VerilenTeklifler.Goruntule", permissionManager: permissionManager);

                        // A parent item with no action of its own. Its two children copy the
                        // clicked row with target tur 38 or 39.
                        var copyItem = GridHelper.AddCustomItem(e, Localizer["kopyala"], iconCssClass: "fas fa-arrow-right-from-bracket");
                        GridHelper.AddCustomItem(copyItem, Localizer["satinalma"], actionId: async () => { await BelgeKopyala(e.VisibleIndex, 38); });
                        GridHelper.AddCustomItem(copyItem, Localizer["satis"], actionId: async () => { await BelgeKopyala(e.VisibleIndex, 39); });
                        // Enabled under the same at-most-one-selected rule and guarded by the
                        // delete permission. It calls DeleteSelectedItems, which works on the
                        // whole selection.
                        GridHelper.AddCustomItem(e, Localizer["sil"], actionId: async () => await DeleteSelectedItems(), iconCssClass: "fas fa-x", grid?.SelectedDataItems.Count <= 1, permission: "SatisDagitim.VerilenTeklifler.Sil", permissionManager: permissionManager);
                        // Counts records for the TEKLIF key using the same filters the grid sends,
                        // minus the a_tur filter that the loader appends.
                        GridHelper.AddCustomItem(e, Localizer["kayitsayisi"], actionId: () => KayitSayisi?.Init("TEKLIF", gridViewTemplate?.GetFilters(false)), iconCssClass: "fas fa-flag", dividerStart: true);
                        // Prints only when the clicked row resolves to a data item. Yazdir then
                        // refuses rows whose onay is false.
                        GridHelper.AddCustomItem(e, Localizer["yazdir"], actionId: async () =>
                        {
                            if (grid?.GetDataItem(e.VisibleIndex) is VerilenTekliflerListResultModel teklif)
                            {
                                await Yazdir(teklif);
                            }
                        }, iconCssClass: "fas fa-print");
                    }
                    )));
                    __builder3.AddComponentReferenceCapture(111, (__value) => {
                        grid = (Client.Components.Grid.YGrid<QUAVINEXModels.Models.Api.VerilenTekliflerListResultModel>)__value;
                    }
                    );
                    __builder3.CloseComponent();
                }
                ));
                __builder2.AddComponentReferenceCapture(112, (__value) => {
                    gridViewTemplate = (Client.Components.General.GridViewTemplate)__value;
                }
                );
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(113, "\r\n\r\n");
            // The message box, toast, copy and record-count components sit outside both layout
            // containers, so they work on mobile and desktop alike.
            __builder.OpenComponent<Client.Components.General.MessageBox>(114);
            __builder.AddComponentReferenceCapture(115, (__value) => {
                MessageBox = (Client.Components.General.MessageBox)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(116, "\r\n");
            __builder.OpenComponent<Client.Components.General.ToastProvider>(117);
            __builder.AddComponentReferenceCapture(118, (__value) => {
                Toast = (Client.Components.General.ToastProvider)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(119, "\r\n");
            __builder.OpenComponent<Client.Comps.EvrakKopyala>(120);
            __builder.AddComponentReferenceCapture(121, (__value) => {
                EvrakKopyala = (Client.Comps.EvrakKopyala)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(122, "\r\n");
            __builder.OpenComponent<Client.Pages.SatisDagitim.Components.KayitSayisi>(123);
            __builder.AddComponentReferenceCapture(124, (__value) => {
                KayitSayisi = (Client.Pages.SatisDagitim.Components.KayitSayisi)__value;
            }
            );
            __builder.CloseComponent();
        }

        /// <summary>
        /// Builds the columns first, then the footer fragment, then loads the filter lists
        /// synchronously. All of this happens before the first render, so the filter components see
        /// FilterCache already filled.
        /// </summary>
        protected override void OnInitialized()
        {
            InitializeColumnConfigs();
            // The tab layout renders this fragment in its footer. The context argument is not
            // read.
            FooterFragment = context =>
            {
                return __builder =>
                {
                    // Setting Title here means the localized title appears only once the footer
                    // has rendered.
                    Title = Localizer["verilenteklifler"];
                    // A context menu with two copy targets. It stays hidden until the copy button
                    // calls ShowAsync with the click event.
                    __builder.OpenComponent<DxContextMenu>(125);
                    __builder.AddComponentParameter(126, "CssClass", "fs-4 mb-6");
                    __builder.AddAttribute(127, "Items", (RenderFragment)((__builder2) =>
                    {
                        __builder2.OpenComponent<DxContextMenuItem>(128);
                        __builder2.AddComponentParameter(129, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["satinalmateklifi"]));
                        // Both items use the overload that copies the selected rows, passing 38 or
                        // 39 as the new tur.
                        __builder2.AddComponentParameter(130, "Click", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<ContextMenuItemClickEventArgs>>(EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => BelgeKopyala(38))));
                        __builder2.AddComponentParameter(131, "IconCssClass", "menu-icon-sort-by menu-icon");
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(132, "\r\n                    ");
                        __builder2.OpenComponent<DxContextMenuItem>(133);
                        __builder2.AddComponentParameter(134, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["satisteklifi"]));
                        __builder2.AddComponentParameter(135, "Click", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<ContextMenuItemClickEventArgs>>(EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => BelgeKopyala(39))));
                        __builder2.AddComponentParameter(136, "IconCssClass", "menu-icon-sort-by menu-icon");
                        __builder2.CloseComponent();
                    }));
                    __builder.AddComponentReferenceCapture(137, (__value) =>
                    {
                        FooterAddContextMenu_BelgeKopyala = (DxContextMenu)__value;
                    });
                    __builder.CloseComponent();
                    __builder.OpenElement(138, "div");
                    __builder.AddAttribute(139, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                    // Opens an empty record through teklifAc with tur 39 and id 0. The button
                    // checks the Ekle permission.
                    __builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(140);
                    __builder.AddComponentParameter(141, "TooltipText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["ekle"]));
                    __builder.AddComponentParameter(142, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    __builder.AddComponentParameter(143, "IconCssClass", "fas fa-plus fs-4");
                    __builder.AddComponentParameter(144, "Permission", "SatisDagitim.VerilenTeklifler.Ekle");
                    __builder.AddComponentParameter(145, "Click", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<MouseEventArgs>>(EventCallback.Factory.Create<MouseEventArgs>(this, () => teklifAc(39, 0))));
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(146, "\r\n                ");
                    __builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(147);
                    __builder.AddComponentParameter(148, "TooltipText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["yenile"]));
                    __builder.AddComponentParameter(149, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    __builder.AddComponentParameter(150, "IconCssClass", "fas fa-repeat fs-4");
                    // Same action as the context-menu refresh: it rebuilds the data source.
                    __builder.AddComponentParameter(151, "Click", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<MouseEventArgs>>(EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData)));
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(152, "\r\n                ");
                    __builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(153);
                    __builder.AddComponentParameter(154, "TooltipText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["yazdir"]));
                    // Print, copy and delete are hidden below the md breakpoint, because the
                    // mobile component offers these actions per item.
                    __builder.AddComponentParameter(155, "CssClass", "d-none d-md-inline-flex w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    __builder.AddComponentParameter(156, "IconCssClass", "fas fa-print fs-4");
                    __builder.AddComponentParameter(157, "Click", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<MouseEventArgs>>(EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                    {
                        // Prints only the last item that GetSelectedDatas returns. With no
                        // selection nothing happens and no message is shown.
                        var selecteData = grid?.GetSelectedDatas<VerilenTekliflerListResultModel>()?.LastOrDefault();
                        if (selecteData is not null)
                            await Yazdir(selecteData);
                    })));
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(158, "\r\n                ");
                    __builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(159);
                    __builder.AddComponentParameter(160, "TooltipText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["kopyala"]));
                    __builder.AddComponentParameter(161, "CssClass", "d-none d-md-inline-flex w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    __builder.AddComponentParameter(162, "IconCssClass", "fas fa-copy fs-4");
                    // Shows the copy menu at the click position. It does nothing before the menu
                    // reference has been captured.
                    __builder.AddComponentParameter(163, "Click", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<MouseEventArgs>>(EventCallback.Factory.Create<MouseEventArgs>(this, (MouseEventArgs e) => FooterAddContextMenu_BelgeKopyala?.ShowAsync(e))));
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(164, "\r\n                ");
                    __builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(165);
                    __builder.AddComponentParameter(166, "TooltipText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["sil"]));
                    __builder.AddComponentParameter(167, "CssClass", "d-none d-md-inline-flex w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    __builder.AddComponentParameter(168, "IconCssClass", "fas fa-trash-alt fs-4");
                    __builder.AddComponentParameter(169, "Permission", "SatisDagitim.VerilenTeklifler.Sil");
                    // Deletes every selected row after one confirmation. The button checks the Sil
                    // permission.
                    __builder.AddComponentParameter(170, "Click", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<MouseEventArgs>>(EventCallback.Factory.Create<MouseEventArgs>(this, DeleteSelectedItems)));
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(171, "\r\n                ");
                    __builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(172);
                    __builder.AddComponentParameter(173, "TooltipText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["kapat"]));
                    __builder.AddComponentParameter(174, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    __builder.AddComponentParameter(175, "IconCssClass", "fas fa-times fs-4");
                    // Asks the tab layout to close this page, passing true. Nothing happens when
                    // no layout is found.
                    __builder.AddComponentParameter(176, "Click", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<MouseEventArgs>>(EventCallback.Factory.Create<MouseEventArgs>(this, async () => { var parentPage = TabPageManager.GetTabLayout(); if (parentPage is not null) await parentPage.ClosePage(this, true); })));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                };
            };

            // This request must succeed both at HTTP level and with a DURUM equal to the success
            // message. Otherwise FilterCache stays empty and every filter that reads it shows no
            // items.
            var response = Api.Send<List<FiltreDegerListesi>>(EndPoints.TeklifFiltreListesi);
            if (response.Status == HttpStatusCode.OK)
            {
                if (response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    // A null ICERIK becomes an empty list, so the lookups in the filter bindings
                    // never see a null cache.
                    FilterCache = response.Response.ICERIK ?? new();
                }
            }
            base.OnInitialized();
        }
        /// <summary>
        /// Selection is multiple and paging is on. When the page is shown as a popup, the height is
        /// 80vh minus 110px; otherwise it is 100vh minus 100px.
        /// </summary>
        protected GridConfig GridConfig => new GridConfig
        {
            Id = "grid-verilenteklifler-ara",
            Height = FromPopup ? "calc(80vh - 110px);" : "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = true,
            ShowCommandColumn = true,
            ShowRowContextMenu = true,
            SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.Multiple,
        };
        /// <summary>
        /// The open-document command column is added without an index. The counter then numbers the
        /// 34 data columns in order: tur gets 0, id 1, kod 2, and so on up to proje_kod at 33.
        /// Inserting a column in the middle shifts every later index.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var builder = new GridColumnsBuilder();

            int index = 0;
            builder.AddOpenDocumentCommandColumn();
            // Hidden columns still take an index, so they keep their place if the user shows them.
            builder.AddReadOnlyColumn(Localizer["evraktur"], "tur", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["evrakid"], "id", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["islemno"], "kod", index++).Width("auto").MinWidth(90);
            builder.AddReadOnlyColumn(Localizer["belgeno"], "belge_no", index++).Width("auto").MinWidth(90);
            // The only column with a sort: descending with SortIndex 0, so the newest tarih values
            // come first.
            builder.AddReadOnlyColumn(Localizer["tarih"], "tarih", index++).Width("auto").MinWidth(90).SortOrder(Client.Components.General.Y_Grid.GridColumnSortOrder.Descending).SortIndex(0);
            builder.AddReadOnlyColumn(Localizer["chkodu"], "cari_kod", index++).Width("auto").MinWidth(90);
            builder.AddReadOnlyColumn(Localizer["chadi"], "cari_adi", index++).Width("auto").MinWidth(90);
            // Amounts are right-aligned and use N2, which shows two decimals with group
            // separators, so 1234.5 appears as 1,234.50 under the invariant culture.
            builder.AddReadOnlyColumn(Localizer["tutar"], "tutar_toplam", index++).Width("auto").MinWidth(90).AlignRight().Format("N2");
            builder.AddCheckboxColumn(Localizer["onay"], "onay", index++).Width("auto").MinWidth(90);
            builder.AddReadOnlyColumn(Localizer["durumid"], "durum", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["durum"], "durum_adi", index++).Width("auto").MinWidth(90);
            builder.AddReadOnlyColumn(Localizer["teklifaciklamasi"], "aciklama", index++).Width("auto").MinWidth(100) ;
            builder.AddReadOnlyColumn(Localizer["turadi"], "tur_adi", index++).Width("auto").MinWidth(90) ;
            builder.AddReadOnlyColumn(Localizer["teklifchadi"], "fatura_cari", index++).Width("auto").MinWidth(90).Hidden();
            // Both address columns use the same localized caption with " 1" or " 2" added to it.
            builder.AddReadOnlyColumn(Localizer["teklifchadres1"] + " 1", "fatura_adres1", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["teklifchadres1"] + " 2", "fatura_adres2", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["teklifchvd"], "fatura_vergid", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["teklifchvno"], "fatura_vergino", index++).Width("auto").MinWidth(90);
            builder.AddReadOnlyColumn(Localizer["dovizturu"], "doviz_adi", index++).Width("auto").MinWidth(90);
            builder.AddReadOnlyColumn(Localizer["dovizkuru"], "doviz_kur", index++).Width("auto").MinWidth(90).AlignRight().Hidden().Format("N2");
            builder.AddReadOnlyColumn(Localizer["doviztutar"], "doviz_tutar", index++).Width("auto").MinWidth(90).AlignRight().Format("N2");
            builder.AddReadOnlyColumn(Localizer["dovizid"], "doviz_id", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["tevkifatturu"], "tevkifat_turu", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["ekleyenkullanici"], "kayit_kullanici_adi", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["eklemetarihi"], "kayit_tarihi", index++).Width("auto").MinWidth(90).Hidden();
            // Time columns use HH:mm:ss, a 24-hour clock, so 14:05:09 stays 14:05:09.
            builder.AddReadOnlyColumn(Localizer["eklemezamani"], "kayit_saati", index++).Width("auto").MinWidth(90).Hidden().Format("HH:mm:ss");
            builder.AddReadOnlyColumn(Localizer["duzenleyenkullanici"], "degistiren_kullanici_adi", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["duzenlemetarihi"], "degistirilme_tarihi", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["duzenlemezamani"], "degistirilme_saati", index++).Width("auto").MinWidth(90).Hidden().Format("HH:mm:ss");
            builder.AddReadOnlyColumn(Localizer["carivergid"], "vergi_dairesi", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["carivno"], "vergi_no", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["personel"], "personel_adi", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["projeadi"], "proje_adi", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["projekodu"], "proje_kod", index++).Width("auto").MinWidth(90).Hidden();

            GridColumns = builder.Build();
        }

        /// <summary>
        /// The data source is created only after the first render, because its loader reads grid
        /// and gridViewTemplate, which exist only once their reference captures have run.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                LoadGridData();
                if (firstRender && verilenTeklifMobil != null)
                {
                    // The mobile list starts loading at the same time, but only if its reference
                    // has been captured.
                    verilenTeklifMobil?.LoadMobileData();
                }
            }
            base.OnAfterRender(firstRender);
        }
        /// <summary>
        /// Each call creates a new data source for the pager endpoint. The loader runs inside
        /// Task.Run and uses InvokeAsync to push loading-panel changes back to the component.
        /// </summary>
        protected virtual void LoadGridData()
        {
            Uri uri = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + "/teklif/verilentekliflistpager");
            VerilenTekliflerDataSource = new GridDevExtremeDataSource<VerilenTekliflerListResultModel>(
            (url, cancellationToken) => Task.Run(async () =>
            {
                LoadingPanelVisible = true;
                await InvokeAsync(StateHasChanged);
                // The provider must be a CustomAuthStateProvider, or this cast throws. Its
                // UserToken is used to build an authorised HttpClient.
                var authState = ((CustomAuthStateProvider)authProvider).UserToken;
                var httpClient = Api.GetHttpClient(authState);
                var filters = gridViewTemplate?.GetFilters(false);
                // If the template is not there yet or returns null, an empty list is used so the
                // a_tur filter can still be added.
                if (filters == null) filters = [];
                // Every request carries a_tur with FilterType 1 and FilterValue1 "39", whatever
                // the user has chosen.
                filters.Add(new Filtre { FilterActive = true, FilterName = "a_tur", FilterType = 1, FilterValue1 = "39"});
                (Stream Stream, int count) result = await GridHelper.ExecuteDataSourceHttpRequest(url, cancellationToken, httpClient, filters, grid?.GridRef);
                // A count of -1 means the response gave no total, so ItemCount keeps its earlier
                // value.
                if (result.count != -1)
                {
                    if (grid is not null && grid.GridRef is not null) grid.GridRef.ItemCount = result.count;
                }
                // The panel is hidden only when CheckRequestLoadingState accepts this url. For
                // other requests it stays as it was.
                if (GridHelper.CheckRequestLoadingState(url))
                {
                    LoadingPanelVisible = false;
                }
                await InvokeAsync(StateHasChanged);

                return result.Stream;
            }), uri);
            // Load failures are passed to GridHelper.GridException together with the
            // NavigationManager.
            VerilenTekliflerDataSource.ExceptionHandler = e => { GridHelper.GridException(Navigation, e); };
        }

        /// <summary>
        /// Without the Goruntule permission the double-click does nothing. Otherwise the row at the
        /// clicked visible index is opened with its own tur and id.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(DevExpress.Blazor.GridRowClickEventArgs e)
        {
            if (!permissionManager.HasPermission("SatisDagitim.VerilenTeklifler.Goruntule")) return;
            await Task.Delay(0);
            if (grid?.GetDataItem(e.VisibleIndex) is VerilenTekliflerListResultModel item)
            {
                await teklifAc(item.tur, item.id);            
            }
        }

        /// <summary>
        /// With no arguments this opens VerilenTeklifYeni for a new record, using id 0 and tur 39.
        /// Nothing happens when TabPageManager returns no layout.
        /// </summary>
        private async Task teklifAc(int tur = 39, int id = 0)
        {
            var parentPage = TabPageManager.GetTabLayout();
            if (parentPage is not null)
            {
                await parentPage.OpenPage<Client.Pages.SatisDagitim.Teklifler.VerilenTeklifYeni>([("id", id),("tur", tur)]);
            }
        }
        /// <summary>
        /// Used by the mobile open action. It passes the row's own id and tur.
        /// </summary>
        private async Task teklifAc(VerilenTekliflerListResultModel teklif)
        {
            var parentPage = TabPageManager.GetTabLayout();
            if (parentPage is not null)
            {
                await parentPage.OpenPage<Client.Pages.SatisDagitim.Teklifler.VerilenTeklifYeni>([("id", teklif.id), ("tur", teklif.tur)]);
            }
        }

        /// <summary>
        /// Only datas.First() is copied, and any other selected rows are ignored. The new page
        /// receives the source id and tur plus the target type as yenitur.
        /// </summary>
        private async Task BelgeKopyala(int tur)
        {
            var datas = grid?.GetSelectedDatas<VerilenTekliflerListResultModel>();
            if (datas is null)
            {
                Toast?.ShowError(Localizer["satirseciniz"]);
                return;
            }
            var parentPage = TabPageManager.GetTabLayout();
            if (parentPage is not null)
            {
                await parentPage.OpenPage<Client.Pages.SatisDagitim.Teklifler.VerilenTekliflerKopyala>([("id", datas.First().id), ("tur", datas.First().tur),("yenitur", tur)]);
            }
        }

        /// <summary>
        /// Copies the row at the given visible index. The early return means the toast appears only
        /// when no data item is found at that index.
        /// </summary>
        private async Task BelgeKopyala(int visibleIndex, int tur)
        {            
            if (grid?.GetDataItem(visibleIndex) is VerilenTekliflerListResultModel data)
            {
                var parentPage = TabPageManager.GetTabLayout();
                if (parentPage is not null)
                {
                    await parentPage.OpenPage<Client.Pages.SatisDagitim.Teklifler.VerilenTekliflerKopyala>([("id", data.id), ("tur", data.tur), ("yenitur", tur)]);
                }
                return;
            }            
            Toast?.ShowError(Localizer["satirseciniz"]);
        }

        /// <summary>
        /// Used by the mobile copy action. Here yenitur is set to the row's own tur, not to a
        /// chosen target.
        /// </summary>
        private async Task BelgeKopyala(VerilenTekliflerListResultModel teklif)
        {
            var data = teklif;
            if (data is null)
            {
                Toast?.ShowError(Localizer["satirseciniz"]);
                return;
            }
            var parentPage = TabPageManager.GetTabLayout();
            if (parentPage is not null)
            {
                await parentPage.OpenPage<Client.Pages.SatisDagitim.Teklifler.VerilenTekliflerKopyala>([("id", data.id), ("tur", data.tur), ("yenitur", data.tur)]);
            }
        }


        /// <summary>
        /// A null model is ignored, and a row whose onay is false gets an error toast instead of a
        /// report. Otherwise FaturaRaporu opens with this page, false, and the row's id and tur
        /// plus rapor_id 29.
        /// </summary>
        protected virtual async Task Yazdir(VerilenTekliflerListResultModel model)
        {
            if (model is not null)
            {
                if (model.onay == false)
                {
                    Toast?.ShowError(Localizer["onaylanmamisbelgeyazdirilamaz"]);
                    return;
                }
                var parentPage = TabPageManager.GetTabLayout();
                if (parentPage is not null)
                {
                    await parentPage.OpenPage<Pages.SatisDagitim.Fatura.Raporlar.FaturaRaporu>(this, false,
                            ("id", model.id)
                            , ("tur", model.tur)
                            // teklifin raporu id 29 oluyor
                            , ("rapor_id", 29));
                }
            }
        }

        /// <summary>
        /// Runs only when the user answers Yes. Rows with onay set are skipped with a message, and
        /// every other row is deleted with its own DeleteTeklif request. For example, with three
        /// selected rows, one approved and one failing, the toast reads 1/3 followed by both
        /// messages.
        /// </summary>
        protected virtual async Task DeleteSelectedItems()
        {
            if (await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru") == DialogResult.Yes)
            {
                var selecteds = grid?.GetSelectedDatas<VerilenTekliflerListResultModel>();
                if (selecteds == null)
                {
                    Toast?.ShowError(Localizer["satirseciniz"]);
                    return;
                }

                var itemCount = 0;
                var message = "";
                foreach (var selected in selecteds)
                {
                    if (selected.onay)
                    {
                        message += $"{selected.kod} {Localizer["silinmedionaylibelgelersilinemez"]}";
                        continue;
                    }
                    var result = Api.Send<bool>(EndPoints.DeleteTeklif, ("tur",selected.tur.ToString()),("id",selected.id.ToString()));
                    if (result.Status == HttpStatusCode.OK && result.Response is not null && result.Response.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                    {
                        itemCount++;
                    }
                    else
                    {
                        message += $"{selected.kod} {Localizer["silinemedi"]} {result.Response?.MESAJ}.<br />";
                    }
                }

                // Success requires every selected row to be deleted, so a non-null empty selection
                // also counts as success, since 0 equals 0. The grid reloads whatever the outcome.
                if (itemCount == selecteds.Count)
                {
                    Toast?.ShowSuccess(Localizer["belgelerbasariylasilindi"]);                    
                }
                else
                {
                    Toast?.ShowError($"{itemCount}/{selecteds.Count} {Localizer["adetbelgesilindi"]}.<br />{message}");
                }
                grid?.Reload();
            }
        }

        /// <summary>
        /// The single-row delete used by the mobile component. It refuses approved rows before
        /// sending anything, and afterwards it reloads the mobile list rather than the grid.
        /// </summary>
        protected virtual async Task DeleteSelectedItem(VerilenTekliflerListResultModel teklif)
        {
            if (await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru") == DialogResult.Yes)
            {
                var selected = teklif;
                if (selected is null)
                {
                    Toast?.ShowError(Localizer["satirseciniz"]);
                    return;
                }

                if (selected.onay)
                {
                    Toast?.ShowError($"{selected.kod} {Localizer["silinemedionaylibelgelsilinemez"]}");
                    return;
                }
                var result = Api.Send<bool>(EndPoints.DeleteTeklif, ("tur", selected.tur.ToString()), ("id", selected.id.ToString()));
                if (result.Status == HttpStatusCode.OK && result.Response is not null && result.Response.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {                    
                    Toast?.ShowSuccess(Localizer["belgebasariylasilindi"]);

                }
                else
                {
                    Toast?.ShowError($"{selected.kod} {Localizer["silinemedi"]} {result.Response?.MESAJ}");
                }
                
                verilenTeklifMobil?.LoadMobileData();
            }
        }

        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// Always true, so the tab layout keeps one instance. Opening the page again calls
        /// OnSinglePageAlreadyOpenOpened, which reloads the grid.
        /// </summary>
        public bool SinglePage { get => true; }
        public Client.Components.Models.TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
        /// <summary>
        /// The footer type defaults to Refresh. Which buttons that means is decided by the tab
        /// layout.
        /// </summary>
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Refresh;
        /// <summary>
        /// Changes the outer container classes and the grid height when the page is shown inside a
        /// popup.
        /// </summary>
        public bool FromPopup { get; set; }
        /// <summary>
        /// Callbacks that the range filters register before opening their pick pages. They are used
        /// once by OnPopupItemSelected and then cleared.
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = [];
        public async Task OnSinglePageAlreadyOpenOpened(TabLayoutCreatingPageEventArgs e)
        {
            grid?.Reload();
        }
        /// <summary>
        /// Lets the tab layout drop pending callbacks, for example when a pick popup closes without
        /// a selection.
        /// </summary>
        public async Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
        }
        /// <summary>
        /// Awaits each callback in registration order with the selected item, then empties the list
        /// so the next popup starts clean. If a callback throws, the list is not cleared.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            foreach (var func in PageSelectBox_PopupSelectFunctions)
            {
                await func(data);
            }
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Maps the mobile action names delete, print, copy and open to the single-row methods. Any
        /// other name shows an error toast that includes that name.
        /// </summary>
        private async Task HandleItemClick((string islem, VerilenTekliflerListResultModel item) e)
        {
            switch (e.islem)
            {
                case "delete":
                    await DeleteSelectedItem(e.item);
                    break;
                case "print":
                    await Yazdir(e.item);
                    break;
                case "copy":
                    await BelgeKopyala(e.item);
                    break;
                case "open":
                    await teklifAc(e.item);
                    break;
                default:
                    Toast?.ShowError("Bilinmeyen işlem: " + e.islem);
                    break;
            }
        }
    }
}
