/*
 * Lists order documents of types 34 and 127 in a paged, filterable grid and lets the user open,
 * copy, print and delete them from a footer toolbar, a row context menu or a separate mobile list.
 * OnInitialized builds the column set, the footer fragment and the filter cache before the first
 * render. BuildRenderTree and BuildFilters lay out the mobile block, the filter panel and the
 * grid, and capture references to the grid, the template and the dialogs. Only after the first
 * render does LoadGridData create the data source, whose callback reads the panel's filters and
 * forces the type restriction on each request. The actions share the captured grid selection and
 * reach other pages through the tab layout manager.
 */
using Microsoft.AspNetCore.Components.Authorization;
using System.Net;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.FilterComponent;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.FinansYonetimi.Cari;
using Client.Pages.SatinAlma.Siparis.VerilenSiparisMobil;
using Client.Pages.SatisDagitim.Components;
using Client.Pages.SatisDagitim.Fatura;
using Client.Pages.SatisDagitim.Fatura.Raporlar;
using Client.Pages.SatisDagitim.Siparis;
using Client.Pages.Stok;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DevExpress.XtraPrinting;
using Starterkit._keenthemes.libs;
using System.Net.Http.Headers;
using DevExpress.XtraReports.UI;
using Microsoft.JSInterop;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DevExpress.Data;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json.Linq;
using GridColumnSortOrder = Client.Components.General.Y_Grid.GridColumnSortOrder;
using GridSelectionMode = Client.Components.General.Y_Grid.GridSelectionMode;

namespace Client.Pages.SatinAlma.Siparis
{
    /// <summary>
    /// Tab page component that is also a Blazor component with a hand-written render tree. The tab
    /// layout drives it through ITabLayoutPage, and it talks to the API either directly or through
    /// the grid data source.
    /// </summary>
    public class VerilenSiparisler : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Tab Page Impelementation

        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public string Title { get; set; } = "Verilen Siparişler";
        public string Id { get; set; } = "satinalma_siparis_verilensiparislerlist";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.ClosePageButton;
        /// <summary>
        /// Returning true asks the tab layout to keep one instance of this page, so opening it
        /// again goes to OnSinglePageAlreadyOpenOpened instead of creating a second tab.
        /// </summary>
        public bool SinglePage { get { return true; } }
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        /// <summary>
        /// Backing field assigned once in OnInitialized. The tab layout reads it through
        /// FooterFragment and renders it, so the footer buttons are not part of BuildRenderTree.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get { return _footerFragment; } set { _footerFragment = value; } }
        public bool FromPopup { get; set; } = false;
        /// <summary>
        /// Shared callback list handed to both range filters as PageFunctions. OnPopupItemSelected
        /// runs whatever callbacks it holds when a popup picker returns an item, then empties it.
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();

        /// <summary>
        /// Empties the callback list. The method contains no await, so it finishes synchronously.
        /// </summary>
        public async Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        /// <summary>
        /// Awaits each stored callback in list order with the picked item, then clears the list so
        /// the next pick does not fire the same callbacks again. If a callback throws, the loop
        /// stops and the list is left as it was.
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
        /// Runs when the tab layout is asked to open this page while it is already open. The grid
        /// reloads with the current filters instead of a new instance being built. The null check
        /// covers a grid reference that has not been captured yet.
        /// </summary>
        public async Task OnSinglePageAlreadyOpenOpened(TabLayoutCreatingPageEventArgs e)
        {
            grid?.Reload();
        }

        #endregion

        #region Injectable Servises

        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        /// <summary>
        /// Cast to CustomAuthStateProvider in LoadGridData to read UserToken. The cast throws if
        /// another provider type is registered.
        /// </summary>
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        /// <summary>
        /// Used both for synchronous calls read through Status and Response (filter list, delete)
        /// and to create the token-bearing HttpClient that the grid requests use.
        /// </summary>
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private IKTTheme KTTheme { get; set; }

        #endregion

        #region Blazor Component Reference
        /// <summary>
        /// These component references are filled by AddComponentReferenceCapture during rendering
        /// and are null before the first render, which is why most uses go through the
        /// null-conditional operator.
        /// </summary>
        protected MessageBox MessageBox { get; set; }
        protected ToastProvider Toast { get; set; }
        /// <summary>
        /// Captured inside the GridBody fragment. GetDataItem, SelectedDataItems, GetSelectedDatas
        /// and Reload on it back every row-based action in this page.
        /// </summary>
        protected YGrid<AlinanSiparisListResultModel> grid { get; set; }
        protected KayitSayisi KayitSayisi { get; set; }
        #endregion


        #region Veriler       
        /// <summary>
        /// Display name and type id pairs for the two document types this page handles, 34 and 127.
        /// The list is built in OnInitialized.
        /// </summary>
        protected IEnumerable<MaxIdModel> Filter_FaturaTurId { get; set; }

        /// <summary>
        /// Starts true so the loading overlay covers the grid until the first data request decides
        /// to hide it. The data source callback sets it again on every request.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; } = true;
        /// <summary>
        /// Captured from the rendered GridViewTemplate. Its GetFilters result feeds both the grid
        /// requests and the record count dialog.
        /// </summary>
        protected GridViewTemplate gridViewTemplate { get; set; }
        #endregion
        #region Data Cache

        /// <summary>
        /// Filter value lists from the SiparisFiltreListesi endpoint, keyed by the adi of each
        /// entry. It stays an empty list when that call fails, so the filters that read it then
        /// show no items.
        /// </summary>
        protected List<FiltreDegerListesi> FilterCache { get; set; } = new List<FiltreDegerListesi>();
        #endregion

        #region Blazor Razor
        /// <summary>
        /// Filled by InitializeColumnConfigs before the first render and passed to YGrid as
        /// Columns.
        /// </summary>
        protected List<GridColumnConfig> GridColumns { get; set; } = new List<GridColumnConfig>();

        /// <summary>
        /// The outer div holds two alternative blocks chosen by CSS breakpoint: the mobile list
        /// below the md width and the desktop filter panel and grid from md up. MessageBox,
        /// ToastProvider and KayitSayisi sit outside both blocks, so they exist at every width.
        /// Sequence numbers must stay unique and stable across renders for Blazor's diffing, which
        /// is why BuildFilters owns the range 24–120 and the grid resumes at 121.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            // In a popup the page fills its container. Otherwise it takes a column layout with
            // horizontal margins.
            __builder.AddAttribute(1, "class", FromPopup ? "d-flex flex-column h-100 w-100 position-relative" : "d-flex flex-column mx-2");

            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "class", "d-block d-md-none");
            __builder.OpenComponent<VerilenSiparisMobil.VerilenSiparisMobil>(4);
            // The mobile list reports actions as an (action, item) tuple, and HandleItemClick maps
            // the action string to an operation.
            __builder.AddComponentParameter(5, "OnItemClick", EventCallback.Factory.Create<(string, AlinanSiparisListResultModel)>(this, HandleItemClick));
            // Kept so OnAfterRender and the single-item delete can ask the mobile list to load or
            // refresh its own data.
            __builder.AddComponentReferenceCapture(6, value => verilenSiparisMobil = (VerilenSiparisMobil.VerilenSiparisMobil)value);
            __builder.CloseComponent();
            __builder.CloseElement();

            __builder.OpenElement(8, "div");
            __builder.AddAttribute(9, "class", "d-none d-md-block");
            __builder.OpenElement(10, "div");
            __builder.AddAttribute(11, "class", "d-flex align-items-center flex-wrap mx-2");

            __builder.OpenComponent<LoadingPanelComponent>(12);
            __builder.AddComponentParameter(13, "Text", (string)Localizer["yukleniyor"]);
            __builder.AddComponentParameter(14, "ApplyBackgroundShading", true);
            __builder.AddComponentParameter(15, "ZIndex", (int?)10);
            __builder.AddComponentParameter(16, "Visible", LoadingPanelVisible);
            // Two-way binding: when the panel changes its own visibility, the new value is written
            // back to LoadingPanelVisible so the next render does not override it.
            __builder.AddComponentParameter(17, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { LoadingPanelVisible = value; }));
            __builder.AddAttribute(18, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<GridViewTemplate>(19);
                // On the first render grid has not been captured yet, because its capture happens
                // later in this same render, so the template receives null. The StateHasChanged
                // call in OnAfterRender triggers the render that passes the real GridRef.
                __builder2.AddComponentParameter(20, "grid", grid?.GridRef);
                __builder2.AddComponentParameter(21, "pageId", Id);
                __builder2.AddComponentParameter(22, "gridId", "AlinanSiparisListResultModel");
                // BuildFilters is passed as a method-group RenderFragment, so the filter
                // components are rebuilt from FilterCache on each render of the template.
                __builder2.AddAttribute(23, "Filters", (RenderFragment)BuildFilters);
                __builder2.AddAttribute(121, "GridBody", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenComponent<YGrid<AlinanSiparisListResultModel>>(122);
                    __builder3.AddComponentParameter(123, "Config", GridConfig);
                    __builder3.AddComponentParameter(124, "Columns", GridColumns);
                    __builder3.AddComponentParameter(125, "IsReadOnly", true);
                    __builder3.AddComponentParameter(126, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
                    // Null on the first render. LoadGridData assigns it after that render, and the
                    // following StateHasChanged hands the new source to the grid.
                    __builder3.AddComponentParameter(127, "DevExtremeDataSource", VerilenSiparislerDataSource);
                    // The menu is built again on every right-click from the clicked row's
                    // VisibleIndex, so each action closure captures that row index.
                    __builder3.AddComponentParameter(128, "OnRowContextMenu", EventCallback.Factory.Create<RowContextMenuArgs>(this, (RowContextMenuArgs e) =>
                    {
                        // Selects the clicked row first so that selection-based actions, such as
                        // Sil through DeleteSelectedItems, act on the row that was right-clicked.
                        // The grid is in Single selection mode.
                        grid?.SelectRow(e.VisibleIndex, true);

                        GridHelper.AddCustomItem(e, Localizer["yenile"], async () =>
                        {
                            // Builds a new data source instead of reloading the current one. The
                            // grid sees it on its next render.
                            LoadGridData();
                        }, "fas fa-arrows-rotate", true, false, "", null);

                        GridHelper.AddCustomItem(e, Localizer["duzenle"], async () =>
                        {
                            if (grid?.GetDataItem(e.VisibleIndex) is AlinanSiparisListResultModel siparis)
                            {
                                await siparisAc(siparis.Tur, siparis.Id);
                            }
                        }, "fas fa-edit", grid?.SelectedDataItems.Count <= 1, false, "SatinAlma.VerilenSiparisler.Goruntule", permissionManager);

                        // Parent item with no action of its own. Its two children copy the clicked
                        // row, not the selection, into a new document of type 34 or 33.
                        IContextMenuItem kopyalaItem = GridHelper.AddCustomItem(e, Localizer["kopyala"], "fas fa-arrow-right-from-bracket", true, false, "", null);
                        GridHelper.AddCustomItem(kopyalaItem, Localizer["satinalmasiparisiverilen"], async () =>
                        {
                            await BelgeKopyala(e.VisibleIndex, 34);
                        }, "", true, false, "", null);
                        GridHelper.AddCustomItem(kopyalaItem, Localizer["satissiparisialinan"], async () =>
                        {
                            await BelgeKopyala(e.VisibleIndex, 33);
                        }, "", true, false, "", null);

                        GridHelper.AddCustomItem(e, Localizer["sil"], async () =>
                        {
                            // Deletes the current selection, which the SelectRow call above has
                            // just set to the clicked row.
                            await DeleteSelectedItems();
                        }, "fas fa-x", grid?.SelectedDataItems.Count <= 1, false, "SatinAlma.VerilenSiparisler.Sil", permissionManager);

                        GridHelper.AddCustomItem(e, Localizer["kayitsayisi"], () =>
                        {
                            KayitSayisiAc();
                        }, "fas fa-flag", true, true, "", null);

                        // Printing goes through Yazdir, which silently ignores a missing row and
                        // refuses documents whose Kesin flag is false.
                        GridHelper.AddCustomItem(e, Localizer["yazdir"], async () =>
                        {
                            if (grid?.GetDataItem(e.VisibleIndex) is AlinanSiparisListResultModel siparis)
                            {
                                await Yazdir(siparis);
                            }
                        }, "fas fa-print", true, false, "", null);
                    }));
                    __builder3.AddComponentReferenceCapture(129, value => grid = (YGrid<AlinanSiparisListResultModel>)value);
                    __builder3.CloseComponent();
                }));
                __builder2.AddComponentReferenceCapture(130, value => gridViewTemplate = (GridViewTemplate)value);
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();

            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();

            // Dialog and toast hosts captured for MessageBox and Toast. Rendered after the grid,
            // so they are available once the first render completes.
            __builder.OpenComponent<MessageBox>(132);
            __builder.AddComponentReferenceCapture(133, value => MessageBox = (MessageBox)value);
            __builder.CloseComponent();

            __builder.OpenComponent<ToastProvider>(135);
            __builder.AddComponentReferenceCapture(136, value => Toast = (ToastProvider)value);
            __builder.CloseComponent();

            // Record count dialog, opened from the context menu through KayitSayisiAc.
            __builder.OpenComponent<KayitSayisi>(138);
            __builder.AddComponentReferenceCapture(139, value => KayitSayisi = (KayitSayisi)value);
            __builder.CloseComponent();
        }

        /// <summary>
        /// Declares the filter panel. Each filter's Name is the key it carries, and some Names
        /// differ from the FilterCache key that supplies their values: depo feeds ambar, and
        /// personel feeds PersonelAdi. None of these filters is named Tur, which matters for the
        /// default Tur filter added in LoadGridData and KayitSayisiAc.
        /// </summary>
        private void BuildFilters(RenderTreeBuilder __builder3)
        {
            __builder3.OpenComponent<DateFilterComponent>(24);
            __builder3.AddComponentParameter(25, "Caption", (string)Localizer["tarih"]);
            __builder3.AddComponentParameter(26, "Name", "Tarih");
            __builder3.CloseComponent();

            __builder3.OpenComponent<CustomFilterComponent<KeyValuePair<int, string>>>(28);
            // Approval filter values are 1 and 0. Both are selected by default, so approved and
            // unapproved documents appear until the user narrows the filter.
            __builder3.AddComponentParameter(29, "Items", new Dictionary<int, string>()
            {
                { 1, Localizer["onayli"].Value },
                { 0, Localizer["onaysiz"].Value }
            }.ToList());
            __builder3.AddComponentParameter(30, "DefaultValues", new List<KeyValuePair<int, string>>()
            {
                new KeyValuePair<int, string>(1, Localizer["onayli"].Value),
                new KeyValuePair<int, string>(0, Localizer["onaysiz"].Value)
            });
            __builder3.AddComponentParameter(31, "TextFieldName", "Value");
            __builder3.AddComponentParameter(32, "ValueFieldName", "Key");
            __builder3.AddComponentParameter(33, "Caption", Localizer["onaydurumu"].Value);
            __builder3.AddComponentParameter(34, "Name", "onay");
            __builder3.CloseComponent();

            __builder3.OpenComponent<CustomFilterComponent<KeyValuePair<int, string>>>(36);
            __builder3.AddComponentParameter(37, "Items", new Dictionary<int, string>()
            {
                { 0, Localizer["r1"].Value },
                { 1, Localizer["b2c"].Value },
                { 2, Localizer["web"].Value }
            }.ToList());
            // Order channel filter. It uses DefaultValue rather than DefaultValues, so only key 0
            // is preselected.
            __builder3.AddComponentParameter(38, "DefaultValue", new KeyValuePair<int, string>(0, Localizer["r1"].Value));
            __builder3.AddComponentParameter(39, "TextFieldName", "Value");
            __builder3.AddComponentParameter(40, "ValueFieldName", "Key");
            __builder3.AddComponentParameter(41, "Caption", Localizer["sipariskanali"].Value);
            __builder3.AddComponentParameter(42, "Name", "sipkanal");
            __builder3.CloseComponent();

            __builder3.OpenComponent<CustomFilterComponent<KeyValuePair<int, string>>>(44);
            __builder3.AddComponentParameter(45, "Items", new Dictionary<int, string>()
            {
                { 0, Localizer["tumu"].Value },
                { 1, Localizer["kapananlar"].Value },
                { 2, Localizer["kapanmayanlar"].Value },
                { 3, Localizer["hepsikapali"].Value },
                { 4, Localizer["hepsiacik"].Value }
            }.ToList());
            // Status filter with five keys, 0 to 4. It starts at key 0 and allows a single choice
            // because MultipleSelect is false.
            __builder3.AddComponentParameter(46, "DefaultValue", new KeyValuePair<int, string>(0, Localizer["tumu"].Value));
            __builder3.AddComponentParameter(47, "TextFieldName", "Value");
            __builder3.AddComponentParameter(48, "ValueFieldName", "Key");
            __builder3.AddComponentParameter(49, "Caption", Localizer["durum"].Value);
            __builder3.AddComponentParameter(50, "Name", "durum");
            __builder3.AddComponentParameter(51, "MultipleSelect", false);
            __builder3.CloseComponent();

            __builder3.OpenComponent<CustomFilterComponent<SubeModel>>(53);
            // Items and DefaultValues both come from the sube cache entry, so every branch is
            // preselected. Each GetFilterValues call builds its own list.
            __builder3.AddComponentParameter(54, "Items", GetFilterValues<SubeModel>("sube"));
            __builder3.AddComponentParameter(55, "DefaultValues", GetFilterValues<SubeModel>("sube"));
            __builder3.AddComponentParameter(56, "Caption", (string)Localizer["sube"]);
            __builder3.AddComponentParameter(57, "Name", "sube");
            __builder3.AddComponentParameter(58, "TextFieldName", "adi");
            __builder3.AddComponentParameter(59, "ValueFieldName", "id");
            __builder3.CloseComponent();

            __builder3.OpenComponent<CustomFilterComponent<AmbarModel>>(61);
            // Values come from the depo cache entry, but the filter is named ambar. There are no
            // default values, so nothing is preselected.
            __builder3.AddComponentParameter(62, "Items", GetFilterValues<AmbarModel>("depo"));
            __builder3.AddComponentParameter(63, "Caption", (string)Localizer["depo"]);
            __builder3.AddComponentParameter(64, "Name", "ambar");
            __builder3.AddComponentParameter(65, "TextFieldName", "adi");
            __builder3.AddComponentParameter(66, "ValueFieldName", "id");
            __builder3.CloseComponent();

            __builder3.OpenComponent<CustomFilterComponent<PersonelModel>>(68);
            __builder3.AddComponentParameter(69, "Items", GetFilterValues<PersonelModel>("personel"));
            __builder3.AddComponentParameter(70, "Caption", (string)Localizer["personel"]);
            __builder3.AddComponentParameter(71, "Name", "PersonelAdi");
            __builder3.AddComponentParameter(72, "TextFieldName", "a_adi");
            __builder3.AddComponentParameter(73, "ValueFieldName", "a_id");
            __builder3.CloseComponent();

            // Range filter over CariModel codes with a CariAra picker. It receives the shared
            // callback list and this page, so OnPopupItemSelected can route a picked row back to
            // it.
            __builder3.OpenComponent<PageRangeFilterComponent<CariModel, CariAra>>(75);
            __builder3.AddComponentParameter(76, "Caption", (string)Localizer["carikod"]);
            __builder3.AddComponentParameter(77, "Name", "cari");
            __builder3.AddComponentParameter(78, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            __builder3.AddComponentParameter(79, "CurrentPage", (ITabLayoutPage)this);
            __builder3.AddComponentParameter(80, "TextFieldName", "kod");
            __builder3.CloseComponent();

            __builder3.OpenComponent<PageRangeFilterComponent<StokModel, StokAra>>(82);
            __builder3.AddComponentParameter(83, "Caption", (string)Localizer["stokkod"]);
            __builder3.AddComponentParameter(84, "Name", "stok");
            __builder3.AddComponentParameter(85, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            __builder3.AddComponentParameter(86, "CurrentPage", (ITabLayoutPage)this);
            __builder3.AddComponentParameter(87, "TextFieldName", "kod");
            __builder3.CloseComponent();

            __builder3.OpenComponent<CustomFilterComponent<string>>(89);
            // Unlike GetFilterValues, the carihg values are cast straight to string. Cast<string>
            // throws InvalidCastException if the cached elements are JSON objects rather than
            // strings, and a missing entry gives an empty list.
            __builder3.AddComponentParameter(90, "Items", FilterCache.FirstOrDefault(l => l.adi == "carihg")?.degerleri?.Cast<string>().ToList() ?? new List<string>());
            __builder3.AddComponentParameter(91, "Caption", (string)Localizer["carihesapgrubu"]);
            __builder3.AddComponentParameter(92, "Name", "carihg");
            __builder3.CloseComponent();

            __builder3.OpenComponent<CustomFilterComponent<GruplarModel>>(94);
            __builder3.AddComponentParameter(95, "Items", GetFilterValues<GruplarModel>("ozelkod1"));
            __builder3.AddComponentParameter(96, "Caption", (string)Localizer["ozelkod1"]);
            __builder3.AddComponentParameter(97, "Name", "ozelkod1");
            __builder3.AddComponentParameter(98, "TextFieldName", "adi");
            __builder3.AddComponentParameter(99, "ValueFieldName", "id");
            __builder3.CloseComponent();

            __builder3.OpenComponent<CustomFilterComponent<GruplarModel>>(101);
            __builder3.AddComponentParameter(102, "Items", GetFilterValues<GruplarModel>("ozelkod2"));
            __builder3.AddComponentParameter(103, "Caption", (string)Localizer["ozelkod2"]);
            __builder3.AddComponentParameter(104, "Name", "ozelkod2");
            __builder3.AddComponentParameter(105, "TextFieldName", "adi");
            __builder3.AddComponentParameter(106, "ValueFieldName", "id");
            __builder3.CloseComponent();

            __builder3.OpenComponent<CustomFilterComponent<GruplarModel>>(108);
            __builder3.AddComponentParameter(109, "Items", GetFilterValues<GruplarModel>("ozelkod3"));
            __builder3.AddComponentParameter(110, "Caption", (string)Localizer["ozelkod3"]);
            __builder3.AddComponentParameter(111, "Name", "ozelkod3");
            __builder3.AddComponentParameter(112, "TextFieldName", "adi");
            __builder3.AddComponentParameter(113, "ValueFieldName", "id");
            __builder3.CloseComponent();

            __builder3.OpenComponent<CustomFilterComponent<GruplarModel>>(115);
            __builder3.AddComponentParameter(116, "Items", GetFilterValues<GruplarModel>("ozelkod4"));
            __builder3.AddComponentParameter(117, "Caption", (string)Localizer["ozelkod4"]);
            __builder3.AddComponentParameter(118, "Name", "ozelkod4");
            __builder3.AddComponentParameter(119, "TextFieldName", "adi");
            __builder3.AddComponentParameter(120, "ValueFieldName", "id");
            __builder3.CloseComponent();
        }

        /// <summary>
        /// Finds the first FilterCache entry whose adi equals name and converts each value, which
        /// must be a JObject, to T with ToObject&lt;T&gt;. A missing entry or a null value list
        /// returns an empty list. A non-JObject element makes Cast throw. Example: an entry "sube"
        /// holding two JSON objects yields two SubeModel items.
        /// </summary>
        private List<T> GetFilterValues<T>(string name)
        {
            return FilterCache.FirstOrDefault(l => l.adi == name)?.degerleri?.Cast<JObject>().Select(l => l.ToObject<T>()).ToList() ?? new List<T>();
        }

        #endregion

        #region Sayfa Vars
        /// <summary>
        /// Captured from the footer fragment. Shown by the dropdown button next to the add button
        /// and by the copy button.
        /// </summary>
        private DxContextMenu FooterAddContextMenu_SiparisOlustur { get; set; }
        private DxContextMenu FooterAddContextMenu_BelgeKopyala { get; set; }
        #endregion

        /// <summary>
        /// Everything the first render needs is prepared here, in order: the columns, the localized
        /// title, the footer fragment, the type list and the filter cache. The data source is
        /// deliberately left to OnAfterRender.
        /// </summary>
        protected override void OnInitialized()
        {
            InitializeColumnConfigs();
            Title = Localizer["verilensiparisler"];
            // The context argument from the tab layout is not read. The fragment is evaluated each
            // time the layout renders the footer, so the permission check inside it is re-run
            // every time.
            _footerFragment = context => __builder =>
            {
                __builder.OpenComponent<DxContextMenu>(140);
                __builder.AddComponentParameter(141, "CssClass", "fs-4 mb-6");
                // Anchors this menu to a fixed selector rather than the click position. The copy
                // menu below has no PositionTarget.
                __builder.AddComponentParameter(142, "PositionTarget", "#section-Overview .target-container");
                __builder.AddAttribute(143, "Items", (RenderFragment)(__builder2 =>
                {
                    __builder2.OpenComponent<DxContextMenuItem>(144);
                    __builder2.AddComponentParameter(145, "Text", (string)Localizer["verilensiparisler"]);
                    __builder2.AddComponentParameter(146, "IconCssClass", "menu-icon-sort-by menu-icon");
                    // Opens a blank editor of type 34 through siparisAc. The next item does the
                    // same with type 127.
                    __builder2.AddComponentParameter(147, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, async () => await siparisAc(34)));
                    __builder2.CloseComponent();

                    __builder2.OpenComponent<DxContextMenuItem>(149);
                    __builder2.AddComponentParameter(150, "Text", (string)Localizer["satinalmaiadesiparisi"]);
                    __builder2.AddComponentParameter(151, "IconCssClass", "menu-icon-sort-by menu-icon");
                    __builder2.AddComponentParameter(152, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, async () => await siparisAc(127)));
                    __builder2.CloseComponent();
                }));
                __builder.AddComponentReferenceCapture(153, value => FooterAddContextMenu_SiparisOlustur = (DxContextMenu)value);
                __builder.CloseComponent();

                __builder.OpenComponent<DxContextMenu>(154);
                __builder.AddComponentParameter(155, "CssClass", "fs-4 mb-6");
                __builder.AddAttribute(156, "Items", (RenderFragment)(__builder2 =>
                {
                    __builder2.OpenComponent<DxContextMenuItem>(157);
                    __builder2.AddComponentParameter(158, "Text", (string)Localizer["satinalmasiparisi"]);
                    // Copies the first selected grid row into a new document of type 34. The item
                    // below targets type 33. With nothing selected, BelgeKopyala shows the
                    // select-a-row error.
                    __builder2.AddComponentParameter(159, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => BelgeKopyala(34)));
                    __builder2.AddComponentParameter(160, "IconCssClass", "menu-icon-sort-by menu-icon");
                    __builder2.CloseComponent();

                    __builder2.OpenComponent<DxContextMenuItem>(162);
                    __builder2.AddComponentParameter(163, "Text", (string)Localizer["satissiparisi"]);
                    __builder2.AddComponentParameter(164, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => BelgeKopyala(33)));
                    __builder2.AddComponentParameter(165, "IconCssClass", "menu-icon-sort-by menu-icon");
                    __builder2.CloseComponent();
                }));
                __builder.AddComponentReferenceCapture(166, value => FooterAddContextMenu_BelgeKopyala = (DxContextMenu)value);
                __builder.CloseComponent();

                __builder.OpenElement(167, "div");
                __builder.AddAttribute(168, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                // Without the Ekle permission the whole add group, including the dropdown, is
                // omitted. The buttons also receive the same permission key through their
                // Permission parameter.
                if (permissionManager.HasPermission("SatinAlma.VerilenSiparisler.Ekle"))
                {
                    __builder.OpenElement(169, "div");
                    __builder.AddAttribute(170, "class", "d-flex flex-nowrap flex-row input-group me-2 pe-2 w-70px hover-elevate-up");

                    __builder.OpenComponent<QuavinexTooltipButton>(171);
                    __builder.AddComponentParameter(172, "TooltipText", (string)Localizer["yenisiparisekle"]);
                    __builder.AddComponentParameter(173, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control p-2");
                    __builder.AddComponentParameter(174, "IconCssClass", "fas fa-plus fs-4");
                    __builder.AddComponentParameter(175, "Permission", "SatinAlma.VerilenSiparisler.Ekle");
                    // siparisAc with its defaults opens the editor with id 0 and tur 34.
                    __builder.AddComponentParameter(176, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await siparisAc()));
                    __builder.CloseComponent();

                    __builder.OpenComponent<QuavinexTooltipButton>(178);
                    __builder.AddComponentParameter(179, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control p-2");
                    __builder.AddComponentParameter(180, "IconCssClass", "fas fa-angle-down fs-4");
                    __builder.AddComponentParameter(181, "Permission", "SatinAlma.VerilenSiparisler.Ekle");
                    // Opens the order-type menu at the mouse event position. The menu reference is
                    // captured in this same fragment, so it exists by the time a click arrives.
                    __builder.AddComponentParameter(182, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async (MouseEventArgs e) => await FooterAddContextMenu_SiparisOlustur.ShowAsync(e)));
                    __builder.CloseComponent();

                    __builder.CloseElement();
                }

                __builder.OpenComponent<QuavinexTooltipButton>(183);
                __builder.AddComponentParameter(184, "TooltipText", (string)Localizer["yenile"]);
                __builder.AddComponentParameter(185, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(186, "IconCssClass", "fas fa-repeat fs-4");
                // Same action as the context menu's refresh: it replaces the grid's data source
                // through LoadGridData.
                __builder.AddComponentParameter(187, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(189);
                __builder.AddComponentParameter(190, "TooltipText", (string)Localizer["yazdir"]);
                __builder.AddComponentParameter(191, "CssClass", "d-none d-md-inline-flex w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(192, "IconCssClass", "fas fa-print fs-4");
                __builder.AddComponentParameter(193, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // In Single selection mode at most one row is selected, so LastOrDefault
                    // returns that row, or null when none is selected. In the null case Yazdir
                    // does nothing and shows no message.
                    List<AlinanSiparisListResultModel> selected = grid?.GetSelectedDatas<AlinanSiparisListResultModel>();
                    await Yazdir(selected?.LastOrDefault());
                }));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(195);
                __builder.AddComponentParameter(196, "TooltipText", (string)Localizer["sil"]);
                __builder.AddComponentParameter(197, "CssClass", "d-none d-md-inline-flex w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(198, "IconCssClass", "fas fa-trash-alt fs-4");
                __builder.AddComponentParameter(199, "Permission", "SatinAlma.VerilenSiparisler.Sil");
                // The button is gated by the Sil permission key and deletes the current selection
                // after confirmation.
                __builder.AddComponentParameter(200, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteSelectedItems()));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(202);
                __builder.AddComponentParameter(203, "TooltipText", (string)Localizer["kopyala"]);
                __builder.AddComponentParameter(204, "CssClass", "d-none d-md-inline-flex w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(205, "IconCssClass", "fas fa-copy fs-4");
                // The null-conditional operator lets a click before the menu is captured do
                // nothing.
                __builder.AddComponentParameter(206, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, (MouseEventArgs e) => FooterAddContextMenu_BelgeKopyala?.ShowAsync(e)));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(208);
                __builder.AddComponentParameter(209, "TooltipText", (string)Localizer["kapat"]);
                __builder.AddComponentParameter(210, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(211, "IconCssClass", "fas fa-times fs-4");
                __builder.AddComponentParameter(212, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // Closes this tab through the layout manager. Nothing happens if no layout is
                    // registered.
                    TabPageLayout cmp = TabPageManager.GetTabLayout();
                    if (cmp != null)
                    {
                        await cmp.ClosePage(this, true);
                    }
                }));
                __builder.CloseComponent();

                __builder.CloseElement();
            };

            // Type 34 uses the localized page title as its display name, and type 127 uses a fixed
            // Turkish string.
            Filter_FaturaTurId = new List<MaxIdModel>()
            {
                new()
                {
                    Adi = Localizer["verilensiparisler"],
                    Id = 34
                },
                new()
                {
                    Adi = "Satınalma İade Siparişi",
                    Id = 127
                }
            };

            // The filter list is requested here, without await, before the first render, so
            // BuildFilters already sees the cache on that render. Only an OK status whose DURUM
            // equals the success message from NUMARATOR.Başarılı replaces the empty default.
            var fres = Api.Send<List<FiltreDegerListesi>>(EndPoints.SiparisFiltreListesi, null);
            if (fres.Status == HttpStatusCode.OK)
            {
                if (fres.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı))
                {
                    // A successful response with a null ICERIK still leaves an empty list, so
                    // filter lookups never see null.
                    FilterCache = fres.Response.ICERIK ?? new();
                }
            }

            base.OnInitialized();
        }



        #region Settings
        /// <summary>
        /// A new GridConfig is built on every access, so each render passes YGrid a fresh object.
        /// Inside a popup the height is reduced to fit the dialog. Single selection is what makes
        /// LastOrDefault and First in the actions refer to the one selected row.
        /// </summary>
        protected GridConfig GridConfig
        {
            get
            {
                return new()
                {
                    Id = "grid-verilensiparisler-ara",
                    Height = FromPopup ? "calc(80vh - 110px);" : "calc(100vh - 100px)",
                    EnablePaging = true,
                    ShowSelectionColumn = true,
                    ShowCommandColumn = true,
                    ShowRowContextMenu = true,
                    SelectionMode = GridSelectionMode.Single,
                };
            }
        }

        /// <summary>
        /// Demo : Column config ile datagrid sütunları
        /// ayarlanıyor. Back-end kolon tanımlama gibi
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            GridColumnsBuilder builder = new();

            // i supplies each column's visible index. Tarih gets 0, the same index given to the
            // open-document command column above, and the counter then runs BelgeNo 1, Kod 2 and
            // so on up to Kesin 7. The hidden columns continue from Tur 8.
            int i = 0;

            builder.AddOpenDocumentCommandColumn(0);

            // SortIndex 0 with Descending makes date the primary sort, newest first.
            builder.AddReadOnlyColumn(Localizer["tarih"], nameof(AlinanSiparisListResultModel.Tarih), i++).Width("auto").MinWidth(90).SortOrder(GridColumnSortOrder.Descending).SortIndex(0);
            builder.AddReadOnlyColumn(Localizer["belgeno"], nameof(AlinanSiparisListResultModel.BelgeNo), i++).Width("auto").MinWidth(90);
            builder.AddReadOnlyColumn(Localizer["islemno"], nameof(AlinanSiparisListResultModel.Kod), i++).Width("auto").MinWidth(90);
            builder.AddReadOnlyColumn(Localizer["chkodu"], nameof(AlinanSiparisListResultModel.CariKodu), i++).Width("auto").MinWidth(90);
            builder.AddReadOnlyColumn(Localizer["chadi"], nameof(AlinanSiparisListResultModel.CariAdi), i++).Width("auto").MinWidth(90);
            builder.AddReadOnlyColumn(Localizer["belgeaciklamasi"], nameof(AlinanSiparisListResultModel.Aciklama), i++).Width("auto").MinWidth(90);
            // N2 shows two decimals, for example 1234.5 becomes 1,234.50, with separators that
            // depend on the culture.
            builder.AddReadOnlyColumn(Localizer["tutar"], nameof(AlinanSiparisListResultModel.ToplamTutar), i++).Width("auto").MinWidth(90).AlignRight().Format("N2");
            // Kesin is shown as the approval checkbox. The same flag blocks printing in Yazdir and
            // deletion in DeleteSelectedItems.
            builder.AddCheckboxColumn(Localizer["onay"], nameof(AlinanSiparisListResultModel.Kesin), i++).Width("auto").MinWidth(90);

            // Columns marked Hidden start out invisible. Tur and Id are also read straight from
            // the row objects by the open, copy, print and delete actions.
            builder.AddReadOnlyColumn(Localizer["evraktur"], nameof(AlinanSiparisListResultModel.Tur), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["evrakid"], nameof(AlinanSiparisListResultModel.Id), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["cyan"], nameof(AlinanSiparisListResultModel.Cyansit), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["syan"], nameof(AlinanSiparisListResultModel.Syansit), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["toplamkapanan"], nameof(AlinanSiparisListResultModel.TopKapama), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["toplammiktar"], nameof(AlinanSiparisListResultModel.TopMiktar), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddCheckboxColumn(Localizer["onay"], nameof(AlinanSiparisListResultModel.Kapat), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["subeadi"], nameof(AlinanSiparisListResultModel.SubeAdi), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["depokodu"], nameof(AlinanSiparisListResultModel.DepoKodu), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["depoadi"], nameof(AlinanSiparisListResultModel.DepoAdi), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["webonay"], nameof(AlinanSiparisListResultModel.WebOnay), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["toplamkalan"], nameof(AlinanSiparisListResultModel.TopKalan), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddCheckboxColumn(Localizer["gelsip"], nameof(AlinanSiparisListResultModel.GelenSiparis), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["siparischadi"], nameof(AlinanSiparisListResultModel.FaturaCari), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["siparischadres1"] + " 1", nameof(AlinanSiparisListResultModel.FaturaAdres1), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["siparischadres1"] + " 2", nameof(AlinanSiparisListResultModel.FaturaAdres2), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["siparischvd"], nameof(AlinanSiparisListResultModel.FaturaVergiDairesi), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["siparischvno"], nameof(AlinanSiparisListResultModel.FaturaVergiNo), i++).Width("auto").MinWidth(90).Hidden();
            // SiparisKanal is bound twice, here and under the sipariskanali caption further down,
            // each with its own visible index.
            builder.AddReadOnlyColumn(Localizer["siparisdurumu"], nameof(AlinanSiparisListResultModel.SiparisKanal), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["sevkiyatchadi"], nameof(AlinanSiparisListResultModel.SevkCari), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["sevkiyatchadres1"] + " 1", nameof(AlinanSiparisListResultModel.SevkAdres1), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["sevkiyatchadres1"] + " 2", nameof(AlinanSiparisListResultModel.SevkAdres2), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["sevkiyatchvd"], nameof(AlinanSiparisListResultModel.SevkVergiDairesi), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["sevkiyatchvno"], nameof(AlinanSiparisListResultModel.SevkVergiNo), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["odemesekli"], nameof(AlinanSiparisListResultModel.Odenecek), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["sevkiyatsekli"], nameof(AlinanSiparisListResultModel.SevkEdilecek), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["ambalajsekli"], nameof(AlinanSiparisListResultModel.Ambalajlanacak), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["nakliyasekli"], nameof(AlinanSiparisListResultModel.NakliyeEdilecek), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["sipariskanali"], nameof(AlinanSiparisListResultModel.SiparisKanal), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["dovizturu"], nameof(AlinanSiparisListResultModel.DovizKodu), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["dovizkuru"], nameof(AlinanSiparisListResultModel.DovizKuru), i++).Width("auto").MinWidth(90).Hidden().Format("N2");
            builder.AddReadOnlyColumn(Localizer["doviztutar"], nameof(AlinanSiparisListResultModel.DovizTutari), i++).Width("auto").MinWidth(90).AlignRight().Hidden().Format("N2");
            builder.AddReadOnlyColumn(Localizer["dovizid"], nameof(AlinanSiparisListResultModel.DovizId), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["teslimtarihi"], nameof(AlinanSiparisListResultModel.TeslimTarihi), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["ekleyenkullanici"], nameof(AlinanSiparisListResultModel.CuserAdi), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["eklemetarihi"], nameof(AlinanSiparisListResultModel.OlusturmaTarihi), i++).Width("auto").MinWidth(90).Hidden();
            // The time-of-creation column is formatted as 24-hour hours, minutes and seconds. The
            // update time column below uses the same format.
            builder.AddReadOnlyColumn(Localizer["eklemezamani"], nameof(AlinanSiparisListResultModel.OlusturmaSaati), i++).Width("auto").MinWidth(90).Hidden().Format("HH:mm:ss");
            builder.AddReadOnlyColumn(Localizer["duzenleyenkullanici"], nameof(AlinanSiparisListResultModel.MuserAdi), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["duzenlemeTarihi"], nameof(AlinanSiparisListResultModel.GuncellemeTarihi), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["duzenlemeZamani"], nameof(AlinanSiparisListResultModel.GuncellemeSaati), i++).Width("auto").MinWidth(90).Hidden().Format("HH:mm:ss");
            builder.AddReadOnlyColumn(Localizer["carivergid"], nameof(AlinanSiparisListResultModel.CariVD), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["carivno"], nameof(AlinanSiparisListResultModel.CariVN), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["personel"], nameof(AlinanSiparisListResultModel.PersonelAdi), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["kdvharictutar"], nameof(AlinanSiparisListResultModel.KdvHaricTutar), i++).Width("auto").MinWidth(90).AlignRight().Hidden().Format("N2");
            builder.AddReadOnlyColumn(Localizer["referansno"], nameof(AlinanSiparisListResultModel.MsipNo), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["projeadi"], nameof(AlinanSiparisListResultModel.proje_adi), i++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["projekodu"], nameof(AlinanSiparisListResultModel.proje_kod), i++).Width("auto").MinWidth(90).Hidden();

            GridColumns = builder.Build();
        }

        #endregion

        /// <summary>
        /// Data loading waits until after the first render because LoadGridData and the data source
        /// callback need the captured grid and gridViewTemplate. StateHasChanged then re-renders so
        /// the grid receives the new data source and the template receives GridRef.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                LoadGridData();
                StateHasChanged();

                if (firstRender)
                {
                    // The mobile list loads its own data separately from the desktop grid.
                    verilenSiparisMobil?.LoadMobileData();
                }
            }
            base.OnAfterRender(firstRender);
        }

        #region Data Grid Events
        /// <summary>
        /// Replaces VerilenSiparislerDataSource with a source that calls the siparislistpager
        /// endpoint. Each request runs the callback below, which shows the loading panel, collects
        /// filters, delegates the HTTP call to GridHelper, updates the item count and re-renders.
        /// Calling it again discards the previous source.
        /// </summary>
        protected virtual void LoadGridData()
        {
            var _token = ((CustomAuthStateProvider)authProvider).UserToken;
            var url = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + "/siparis/siparislistpager");
            var httpclient = Api.GetHttpClient(_token);

            // Inside the callback, url is the per-request address the data source passes in. The
            // outer url is only the base address given as the second argument.
            VerilenSiparislerDataSource = new GridDevExtremeDataSource<AlinanSiparisListResultModel>(async (url, cancellationToken) =>
            {
                // Shown before the request. InvokeAsync marshals the re-render onto the
                // component's dispatcher, because the callback may run outside it.
                LoadingPanelVisible = true;
                await InvokeAsync(StateHasChanged);

                // The token is read again on every request, so a token replaced after LoadGridData
                // ran is still used.
                string userToken = ((CustomAuthStateProvider)authProvider).UserToken;
                var httpclient = Api.GetHttpClient(userToken);
                List<Filtre> gridFilters = gridViewTemplate?.GetFilters() ?? new();
                // After the ?? fallback gridFilters is never null. When no filter named Tur
                // exists, one limiting results to types 34 and 127 is added. Because BuildFilters
                // declares no Tur filter, this normally applies to every request.
                if (gridFilters != null && !gridFilters.Any(l => l.FilterName == "Tur"))
                {
                    gridFilters.Add(new()
                    {
                        FilterName = "Tur",
                        FilterActive = true,
                        FilterValue1 = "34,127",
                        FilterType = 1
                    });
                }
                (Stream, int) res = await GridHelper.ExecuteDataSourceHttpRequest(url, cancellationToken, httpclient, gridFilters, grid?.GridRef);

                if (res.Item2 != -1 && grid != null && grid.GridRef != null)
                    grid.GridRef.ItemCount = res.Item2;

                // The panel is hidden only when GridHelper reports this url as one that ends the
                // loading state. Otherwise it stays visible after this request.
                if (GridHelper.CheckRequestLoadingState(url))
                    LoadingPanelVisible = false;

                await InvokeAsync(StateHasChanged);

                return res.Item1;
            }, url);

            // Exceptions raised by the data source are passed to GridHelper.GridException together
            // with the NavigationManager.
            VerilenSiparislerDataSource.ExceptionHandler = (e) =>
            {
                GridHelper.GridException(Navigation, e);
            };
        }

        /// <summary>
        /// Without the view permission a double-click does nothing. Otherwise the double-clicked
        /// row opens in the editor with its own type and id.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            if (!permissionManager.HasPermission("SatinAlma.VerilenSiparisler.Goruntule"))
                return;

            await Task.Delay(0);

            var row = grid?.GetDataItem(e.VisibleIndex);

            if (row is AlinanSiparisListResultModel siparis)
            {
                await siparisAc(siparis.Tur, siparis.Id);
            }
        }


        /// <summary>
        /// Opens the editor tab with the given id and type. With the defaults (tur 34, id 0) it
        /// matches the add button. Nothing happens when the layout manager returns no layout.
        /// </summary>
        private async Task siparisAc(int tur = 34, int id = 0)
        {
            TabPageLayout cmp = TabPageManager.GetTabLayout();
            if (cmp != null)
            {
                await cmp.OpenPage<VerilenSiparislerYeni>(("id", id), ("tur", tur));
            }
        }


        /// <summary>
        /// Overload used by the mobile list. It opens the given item with its own Id and Tur.
        /// </summary>
        private async Task siparisAc(AlinanSiparisListResultModel siparis)
        {
            TabPageLayout cmp = TabPageManager.GetTabLayout();
            if (cmp != null)
            {
                await cmp.OpenPage<VerilenSiparislerYeni>(("id", siparis.Id), ("tur", siparis.Tur));
            }
        }

        /// <summary>
        /// Copies the first selected row into a new document of type tur, passing the source id and
        /// type plus yenitur. Used by the footer copy menu. A null or empty selection shows the
        /// select-a-row error and opens nothing.
        /// </summary>
        private async Task BelgeKopyala(int tur)
        {
            List<AlinanSiparisListResultModel> selected = grid?.GetSelectedDatas<AlinanSiparisListResultModel>();
            if (selected == null || selected.Any() == false)
            {
                Toast?.ShowError(Localizer["satirseciniz"]);
                return;
            }

            TabPageLayout cmp = TabPageManager.GetTabLayout();
            if (cmp != null)
            {
                await cmp.OpenPage<VerilenSiparislerKopyala>(("id", selected.First().Id), ("tur", selected.First().Tur), ("yenitur", tur));
            }
        }

        /// <summary>
        /// Mobile variant: it copies the given item into a document of the same type, so yenitur
        /// equals the source Tur.
        /// </summary>
        private async Task BelgeKopyala(AlinanSiparisListResultModel siparis)
        {
            if (siparis == null)
            {
                Toast?.ShowError(Localizer["satirseciniz"]);
                return;
            }

            TabPageLayout cmp = TabPageManager.GetTabLayout();
            if (cmp != null)
            {
                await cmp.OpenPage<VerilenSiparislerKopyala>(("id", siparis.Id), ("tur", siparis.Tur), ("yenitur", siparis.Tur));
            }
        }
        /// <summary>
        /// Context-menu variant: it copies the row at the clicked VisibleIndex rather than the
        /// selection, into the target type chosen in the submenu.
        /// </summary>
        private async Task BelgeKopyala(int visibleIndex, int tur)
        {
            var row = grid?.GetDataItem(visibleIndex) as AlinanSiparisListResultModel;
            if (row == null)
            {
                Toast?.ShowError(Localizer["satirseciniz"]);
                return;
            }

            TabPageLayout cmp = TabPageManager.GetTabLayout();
            if (cmp != null)
            {
                await cmp.OpenPage<VerilenSiparislerKopyala>(("id", row.Id), ("tur", row.Tur), ("yenitur", tur));
            }
        }

        /// <summary>
        /// A null model is ignored. An unapproved document (Kesin false) is refused with an error
        /// toast. Otherwise the report page opens with the document's id and type and rapor_id 27.
        /// </summary>
        protected virtual async Task Yazdir(AlinanSiparisListResultModel model)
        {
            if (model is not null)
            {
                if (model.Kesin == false)
                {
                    Toast?.ShowError(Localizer["onaylanmamisbelgeyazdirilamaz"]);
                    return;
                }
                TabPageLayout page = TabPageManager.GetTabLayout();
                if (page is not null)
                {
                    await page.OpenPage<FaturaRaporu>(this, false, ("id", model.Id), ("tur", model.Tur), ("rapor_id", 27));
                }
            }
        }

        /// <summary>
        /// Asks for confirmation through the MessageBox reference, which must already be captured.
        /// Awaiting the null-conditional result when MessageBox is null throws
        /// NullReferenceException. Only a Yes answer proceeds.
        /// </summary>
        protected virtual async Task DeleteSelectedItems()
        {
            var result = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");

            if (result == DialogResult.Yes)
            {
                List<AlinanSiparisListResultModel> selected = grid?.GetSelectedDatas<AlinanSiparisListResultModel>();
                if (selected == null)
                {
                    Toast?.ShowError(Localizer["satirseciniz"]);
                    return;
                }

                int saved = 0;
                string msg = "";

                foreach (var siparis in selected)
                {
                    // Approved documents are never sent to the server. Each one adds a line to the
                    // message and counts as not deleted.
                    if (siparis.Kesin)
                    {
                        msg += $"{siparis.Kod} {Localizer["silinemedionaylibelgelersilinemez"]}<br />";
                    }
                    else
                    {
                        // Each unapproved document gets its own delete call with its type and id,
                        // so one failure does not stop the others. Success requires an OK status,
                        // a response and the success DURUM. Any other outcome adds the server's
                        // MESAJ to the message.
                        var res = Api.Send<bool>(EndPoints.DeleteSiparis, ("tur", siparis.Tur.ToString()), ("id", siparis.Id.ToString()));

                        if (res.Status == HttpStatusCode.OK && res.Response != null && res.Response.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı))
                        {
                            saved++;
                        }
                        else
                        {
                            msg += $"{siparis.Kod} {Localizer["silinemedi"]} {res.Response?.MESAJ}.<br />";
                        }
                    }
                }

                // Example: 3 selected, 1 approved, 2 deleted on the server. saved is 2, not 3, so
                // the error toast reads "2/3" followed by the approved document's line.
                if (saved == selected.Count)
                {
                    Toast?.ShowSuccess(Localizer["belgelerbasariylasilindi"]);
                }
                else
                {
                    Toast?.ShowError($"{saved}/{selected.Count} {Localizer["adetbelgesilindi"]}<br />" + msg);
                }

                // The desktop grid reloads with its current filters after any attempt, whether or
                // not every delete succeeded.
                grid?.Reload();
            }
        }

        /// <summary>
        /// Single-item delete used by the mobile list, with the same confirmation and the same
        /// approval and server rules as the selection version. It refreshes the mobile list instead
        /// of the grid.
        /// </summary>
        protected virtual async Task DeleteSelectedItems(AlinanSiparisListResultModel siparis)
        {
            var result = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");

            if (result == DialogResult.Yes)
            {
                if (siparis == null)
                {
                    Toast?.ShowError(Localizer["satirseciniz"]);
                    return;
                }

                int saved = 0;
                string msg = "";


                if (siparis.Kesin)
                {
                    msg += $"{siparis.Kod} {Localizer["silinemedionaylibelgesilinemez"]}.<br />";
                }
                else
                {
                    var res = Api.Send<bool>(EndPoints.DeleteSiparis, ("tur", siparis.Tur.ToString()), ("id", siparis.Id.ToString()));

                    if (res.Status == HttpStatusCode.OK && res.Response != null && res.Response.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı))
                    {
                        saved++;
                    }
                    else
                    {
                        msg += $"{siparis.Kod} {Localizer["silinemedi"]}, {res.Response?.MESAJ}.<br />";
                    }
                }
                // saved can only be 0 or 1 here, so any refusal or server failure shows "0/1"
                // followed by the reason.
                if (saved == 1)
                {
                    Toast?.ShowSuccess(Localizer["belgelerbasariylasilindi"]);
                }
                else
                {
                    Toast?.ShowError($"{saved}/1 {Localizer["adetbelgesilindi"]}<br />" + msg);
                }

                verilenSiparisMobil?.LoadMobileData();
            }
        }

        /// <summary>
        /// Opens the record count dialog with the same filters the grid would send, including the
        /// default Tur filter for types 34 and 127 when none is present. The dialog is identified
        /// by the key "SIPFIS".
        /// </summary>
        protected virtual void KayitSayisiAc()
        {
            List<Filtre> gridFilters = gridViewTemplate?.GetFilters() ?? new();

            if (gridFilters != null && !gridFilters.Any(l => l.FilterName == "Tur"))
            {
                gridFilters.Add(new()
                {
                    FilterName = "Tur",
                    FilterActive = true,
                    FilterValue1 = "34,127",
                    FilterType = 1
                });
            }

            KayitSayisi?.Init("SIPFIS", gridFilters);
        }

        #endregion

        /// <summary>
        /// Dispatches the mobile list's action strings: delete, backup (copy into the same type),
        /// print and open. Any other string shows an error toast containing the action text.
        /// </summary>
        private async Task HandleItemClick((string action, AlinanSiparisListResultModel siparis) e)
        {
            string action = e.action;
            AlinanSiparisListResultModel siparis = e.siparis;

            switch (action)
            {
                case "delete":
                    await DeleteSelectedItems(siparis);
                    break;

                case "backup":
                    await BelgeKopyala(siparis);
                    break;

                case "print":
                    await Yazdir(siparis);
                    break;

                case "open":
                    await siparisAc(siparis);
                    break;

                default:
                    Toast?.ShowError("Bilinmeyen işlem: " + action);
                    break;
            }
        }

        /// <summary>
        /// Captured in BuildRenderTree. OnAfterRender and the single-item delete use it to load and
        /// refresh mobile data.
        /// </summary>
        private VerilenSiparisMobil.VerilenSiparisMobil verilenSiparisMobil;
        /// <summary>
        /// Set by LoadGridData after the first render and passed to YGrid as DevExtremeDataSource.
        /// It stays null until then.
        /// </summary>
        protected GridDevExtremeDataSource<AlinanSiparisListResultModel> VerilenSiparislerDataSource;
    }

}
