/*
 * Hand-built Blazor render tree for a list page of documents whose type is
 * IslemTurleri.AlinanTeklif. Below the Bootstrap md breakpoint it shows a mobile list; above it, a
 * filterable, paged YGrid. OnInitialized builds the column set and the footer buttons and fills
 * FilterCache synchronously through Api.Send. The first render captures the component references,
 * and OnAfterRender then creates the DevExtreme data source, which merges the filter panel's
 * values with a fixed a_tur filter on every request. The grid context menu, the footer buttons and
 * the mobile component's OnItemClick all lead to the same handlers, which open editor, copy or
 * report pages in the tab layout or delete records through the DeleteTeklif endpoint.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.FilterComponent;
using Client.Components.General;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Pages.FinansYonetimi.Cari;
using Client.Pages.SatisDagitim.Fatura.Raporlar;
using Client.Pages.SatinAlma.Teklifler.AlinanTekliflerMobil;
using Client.Pages.Stok;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Starterkit._keenthemes.libs;
using Client.Utilities;
using Starterkit.components._base;
using System.Data;
using Client.Providers;
using System.Net;
using Client.Components.Interface;
using Microsoft.JSInterop;
using Client.Components.Grid;
using System.Net.Http.Headers;
using Client.Models.Results;
using System.ComponentModel;
using Microsoft.AspNetCore.Mvc;
using System.Net.Http.Json;
using Client.Components.General.Y_Grid;
using Client.Pages.SatisDagitim.Siparis;
using Newtonsoft.Json.Linq;

namespace Client.Pages.SatinAlma.Teklifler
{
    /// <summary>
    /// The ITabLayoutPage members are grouped in the two regions below. Within this file the
    /// component itself fills Title, FooterFragment and the popup callback list, and never assigns
    /// Parent, GUID or PageParameters.
    /// </summary>
    public class AlinanTeklifler : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region ────────── Inject Services ──────────
        /// <summary>
        /// Supplies every user-visible caption, filter label and toast text. Keys such as "tarih"
        /// or "sube" are looked up each time the tree is built, so the text follows the current UI
        /// culture.
        /// </summary>
        [Inject] private IStringLocalizer<Components.Resources.Resource> Localizer { get; set; }
        /// <summary>
        /// Used for the Goruntule permission check on double click. It is also handed to
        /// GridHelper, together with permission strings, for the edit and delete context menu
        /// items.
        /// </summary>
        [Inject] private Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private Services.MessageBoxManager messageBoxManager { get; set; }
        /// <summary>
        /// Cast to CustomAuthStateProvider inside the data source callback to read the user token
        /// for grid paging requests.
        /// </summary>
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        /// <summary>
        /// Every navigation in this page goes through GetTabLayout(). When it returns null, the
        /// open, copy, print or close action silently does nothing.
        /// </summary>
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private Services.EnumService EnumService { get; set; }
        [Inject] private Services.DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private Services.AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private Services.ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; } = default!;
        /// <summary>
        /// Send returns its RequestResultModel directly rather than as a Task. It is used that way
        /// for the filter list and for each delete, while GetHttpClient builds the token-bearing
        /// client for grid paging.
        /// </summary>
        [Inject] private Services.ApiService Api { get; set; }
        [Inject] private Services.LoadingManager LoadingManager { get; set; }
        [Inject] private IKTTheme KTTheme { get; set; }
        #endregion
        #region ────────── Component References ──────────
        /// <summary>
        /// Captured from the MessageBox rendered at the end of BuildRenderTree. It is null until
        /// that first render completes, which is why callers reach it through the null-conditional
        /// operator.
        /// </summary>
        protected MessageBox MessageBox { get; set; }
        /// <summary>
        /// Captured from the ToastProvider in BuildRenderTree. Every error and success message on
        /// this page goes through it, and calls before the first render are skipped by the ?.
        /// operator.
        /// </summary>
        protected ToastProvider Toast { get; set; }
        /// <summary>
        /// Set by the reference capture inside the GridBody fragment. It stays null until the
        /// desktop grid has rendered, so every use goes through ?. and a null grid turns reloads,
        /// selection reads and item lookups into no-ops or nulls.
        /// </summary>
        protected YGrid<VerilenTekliflerListResultModel>? grid { get; set; }
        /// <summary>
        /// Source of the user's filter values. Both the data source callback and KayitSayisiAc call
        /// GetFilters(false) on it and fall back to an empty list when it, or its result, is null.
        /// </summary>
        protected GridViewTemplate gridViewTemplate { get; set; }
        /// <summary>
        /// Record-count component rendered after the toast provider. KayitSayisiAc hands it the
        /// same filter set the grid request uses.
        /// </summary>
        protected Client.Pages.SatisDagitim.Components.KayitSayisi KayitSayisi { get; set; }
        /// <summary>
        /// Created in LoadGridData, first from OnAfterRender and again on every refresh. The grid
        /// only receives it through the DevExtremeDataSource parameter on the next render.
        /// </summary>
        protected GridDevExtremeDataSource<VerilenTekliflerListResultModel>? VerilenTekliflerDataSource { get; set; }
        /// <summary>
        /// Captured from the DxContextMenu in the footer fragment. The footer copy button opens it
        /// with ShowAsync, and its two items call BelgeKopyala(38) and BelgeKopyala(39).
        /// </summary>
        private DxContextMenu? FooterAddContextMenu_BelgeKopyala { get; set; }
        #endregion
        #region ────────── ITabLayoutPage. Required Properties ──────────
        public ITabLayoutPage? Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// Overwritten in OnInitialized with the localized "alinanteklifler" text. This literal
        /// only holds until that runs.
        /// </summary>
        public string Title { get; set; } = "Alınan Teklifler";
        /// <summary>
        /// Also passed to GridViewTemplate as its pageId parameter, so a change here changes what
        /// the template receives.
        /// </summary>
        public string Id { get; set; } = "satinalma_teklifler_alinantekliflerlist";
        /// <summary>
        /// Fixed to true and has no setter.
        /// </summary>
        public bool SinglePage { get { return true; } }
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Single;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        #endregion
        #region ────────── ITabLayoutPage Custom Properties ──────────
        /// <summary>
        /// Captured from the mobile list in BuildRenderTree. It is used to load that list's data
        /// after the first render and to reload it after a delete started from the mobile list.
        /// </summary>
        AlinanTekliflerMobil.AlinanTekliflerMobil? alinanTeklifMobil;


        /// <summary>
        /// Assigned once in OnInitialized. FooterFragment only wraps this field, so anything that
        /// sets FooterFragment replaces the buttons built there.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }
        /// <summary>
        /// The same list instance is passed as PageFunctions to both PageRangeFilterComponent
        /// filters, along with CurrentPage = this. OnPopupItemSelected calls and then drains
        /// whatever has been added to it, while ClearPopupSelectedFunctions empties it without
        /// calling anything.
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();
        /// <summary>
        /// When true, the outer div fills its container and GridConfig uses the shorter calc(80vh -
        /// 110px) height. Both are read at render time, so the flag must be set before the
        /// component renders.
        /// </summary>
        public bool FromPopup { get; set; } = false;

        #endregion

        #region ────────── Local Properties ──────────

        /// <summary>
        /// Starts true so the panel covers the grid until the first data request finishes. The data
        /// source sets it true at the start of every request, and sets it false only when
        /// GridHelper.CheckRequestLoadingState accepts that request's url.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; } = true;
        /// <summary>
        /// Filled in OnInitialized from the TeklifFiltreListesi endpoint. Each entry is found by
        /// its adi value, and its degerleri hold the options for one filter box. If the request
        /// fails, the list stays empty and those filter boxes render with no items.
        /// </summary>
        protected List<FiltreDegerListesi> FilterCache { get; set; } = new List<FiltreDegerListesi>();
        /// <summary>
        /// Replaced by InitializeColumnConfigs before the first render. The grid receives this list
        /// as its Columns parameter.
        /// </summary>
        protected List<GridColumnConfig> GridColumns { get; set; } = new List<GridColumnConfig>();
        #endregion

        #region ────────── ITabLayoutPage Required Methods ──────────
        /// <summary>
        /// Only reloads the grid. Nothing happens if the grid has not been captured yet.
        /// </summary>
        public async Task OnSinglePageAlreadyOpenOpened(TabLayoutCreatingPageEventArgs e)
        {
            grid?.Reload();
        }
        /// <summary>
        /// Empties the callback list without invoking any of the callbacks.
        /// </summary>
        public async Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
        }


        /// <summary>
        /// Calls every registered callback in registration order, awaiting each before starting the
        /// next, then clears the list so one selection is delivered only once. The data reaches
        /// callbacks typed as object, so each must cast it itself. If a callback throws, the
        /// exception propagates and the list is not cleared.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            // Her bir callback fonksiyonunu TData ile çağır
            foreach (var callback in PageSelectBox_PopupSelectFunctions)
            {
                await callback(data);
            }
            // Sonrasında listeyi temizle
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        public void Dispose()
        {
            ;
        }
        #endregion

        #region Layout
        /// <summary>
        /// Written directly against RenderTreeBuilder. Blazor diffing needs each call site to keep
        /// a fixed sequence number, which is why the filter fragment (23–102) and the grid fragment
        /// (103–112) use separate ranges. Both layouts are always rendered and Bootstrap classes
        /// only hide one of them, so the mobile list and the desktop grid both exist and both load
        /// data.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // In popup mode the wrapper takes the full height and width of its host; otherwise it
            // only adds horizontal margin.
            builder.AddAttribute(1, "class", FromPopup ? "d-flex flex-column h-100 w-100 position-relative" : "d-flex flex-column mx-2");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-block d-md-none");
            builder.OpenComponent<AlinanTekliflerMobil.AlinanTekliflerMobil>(4);
            // The mobile list reports row actions as (action, item) tuples. HandleItemClick maps
            // those strings to the same handlers the desktop uses.
            builder.AddComponentParameter(5, "OnItemClick", EventCallback.Factory.Create<(string, VerilenTekliflerListResultModel)>(this, HandleItemClick));
            // The shared FilterCache is already filled here, because OnInitialized loads it
            // synchronously before the first render.
            builder.AddComponentParameter(6, "FilterCache", FilterCache);
            builder.AddComponentReferenceCapture(7, value => alinanTeklifMobil = (AlinanTekliflerMobil.AlinanTekliflerMobil)value);
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(8, "\r\n\r\n    \r\n    ");

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "d-none d-md-block");
            builder.OpenComponent<LoadingPanelComponent>(11);
            builder.AddComponentParameter(12, "Text", (string)Localizer["yukleniyor"]);
            builder.AddComponentParameter(13, "ApplyBackgroundShading", true);
            builder.AddComponentParameter(14, "ZIndex", (int?)10);
            builder.AddComponentParameter(15, "Visible", LoadingPanelVisible);
            // Visible together with VisibleChanged binds LoadingPanelVisible both ways. If the
            // panel hides itself, the field follows.
            builder.AddComponentParameter(16, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => LoadingPanelVisible = value));
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(templateBuilder =>
            {
                templateBuilder.OpenComponent<GridViewTemplate>(18);
                // On the first render grid is still null, so GridViewTemplate receives null here.
                // Later renders pass the captured grid's GridRef.
                templateBuilder.AddComponentParameter(19, "grid", grid?.GridRef);
                templateBuilder.AddComponentParameter(20, "pageId", Id);
                templateBuilder.AddComponentParameter(21, "gridId", "VerilenTekliflerListResultModel");
                // BuildFilters is passed as a method-group RenderFragment, so the filter panel is
                // rebuilt from FilterCache every time the template renders it.
                templateBuilder.AddAttribute(22, "Filters", (RenderFragment)BuildFilters);
                templateBuilder.AddAttribute(103, "GridBody", (RenderFragment)(gridBuilder =>
                {
                    gridBuilder.OpenComponent<YGrid<VerilenTekliflerListResultModel>>(104);
                    // GridConfig is a computed property, so a fresh config object is built on
                    // every render.
                    gridBuilder.AddComponentParameter(105, "Config", GridConfig);
                    gridBuilder.AddComponentParameter(106, "Columns", GridColumns);
                    gridBuilder.AddComponentParameter(107, "IsReadOnly", true);
                    gridBuilder.AddComponentParameter(108, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
                    // Null on the first render, because LoadGridData only runs in OnAfterRender.
                    gridBuilder.AddComponentParameter(109, "DevExtremeDataSource", VerilenTekliflerDataSource);
                    gridBuilder.AddComponentParameter(110, "OnRowContextMenu", EventCallback.Factory.Create<RowContextMenuArgs>(this, OnGridRowContextMenu));
                    // This capture is what makes grid non-null for every handler and for the data
                    // source callback.
                    gridBuilder.AddComponentReferenceCapture(111, value => grid = (YGrid<VerilenTekliflerListResultModel>)value);
                    gridBuilder.CloseComponent();
                }));
                templateBuilder.AddComponentReferenceCapture(112, value => gridViewTemplate = (GridViewTemplate)value);
                templateBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(113, "\r\n");
            builder.OpenComponent<MessageBox>(114);
            builder.AddComponentReferenceCapture(115, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();

            builder.AddMarkupContent(116, "\r\n");
            builder.OpenComponent<ToastProvider>(117);
            builder.AddComponentReferenceCapture(118, value => Toast = (ToastProvider)value);
            builder.CloseComponent();

            builder.AddMarkupContent(119, "\r\n\r\n");
            builder.OpenComponent<Client.Pages.SatisDagitim.Components.KayitSayisi>(120);
            builder.AddComponentReferenceCapture(121, value => KayitSayisi = (Client.Pages.SatisDagitim.Components.KayitSayisi)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders the filter panel shown by GridViewTemplate. Option lists come from FilterCache
        /// entries looked up by adi, and a missing entry or missing degerleri gives an empty list
        /// rather than null. JObject entries are converted with ToObject into the model each
        /// component is typed for, so the cached JSON must carry the fields named by TextFieldName
        /// and ValueFieldName.
        /// </summary>
        private void BuildFilters(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DateFilterComponent>(23);
            builder.AddComponentParameter(24, "Caption", (string)Localizer["tarih"]);
            builder.AddComponentParameter(25, "Name", "tarih");
            builder.CloseComponent();

            builder.AddMarkupContent(26, "\r\n                    ");
            builder.OpenComponent<CustomFilterComponent<KeyValuePair<int, string>>>(27);
            // The approval filter has two fixed options, keyed 1 and 0, showing the "onayli" and
            // "onaysiz" texts. ValueFieldName "Key" and TextFieldName "Value" bind to those pair
            // members.
            builder.AddComponentParameter(28, "Items", new Dictionary<int, string>
            {
                { 1, Localizer["onayli"].Value },
                { 0, Localizer["onaysiz"].Value }
            }.ToList());
            // Both options are listed as defaults, so both start preselected.
            builder.AddComponentParameter(29, "DefaultValues", new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(1, Localizer["onayli"].Value),
                new KeyValuePair<int, string>(0, Localizer["onaysiz"].Value)
            });
            builder.AddComponentParameter(30, "TextFieldName", "Value");
            builder.AddComponentParameter(31, "ValueFieldName", "Key");
            builder.AddComponentParameter(32, "Caption", Localizer["onaydurumu"].Value);
            builder.AddComponentParameter(33, "Name", "onay");
            builder.CloseComponent();

            builder.AddMarkupContent(34, "\r\n                    ");
            builder.OpenComponent<CustomFilterComponent<SubeModel>>(35);
            // Items and DefaultValues come from the same cache entry, so every branch starts
            // preselected. Each list is deserialized separately, giving two distinct sets of
            // objects.
            builder.AddComponentParameter(36, "Items",
                FilterCache.FirstOrDefault(l => l.adi == "sube")?.degerleri?.Cast<JObject>().Select(l => l.ToObject<SubeModel>()).ToList()
                ?? new List<SubeModel>());
            builder.AddComponentParameter(37, "DefaultValues",
                FilterCache.FirstOrDefault(l => l.adi == "sube")?.degerleri?.Cast<JObject>().Select(l => l.ToObject<SubeModel>()).ToList()
                ?? new List<SubeModel>());
            builder.AddComponentParameter(38, "Caption", (string)Localizer["sube"]);
            builder.AddComponentParameter(39, "Name", "sube");
            builder.AddComponentParameter(40, "TextFieldName", "adi");
            builder.AddComponentParameter(41, "ValueFieldName", "id");
            builder.CloseComponent();

            builder.AddMarkupContent(42, "\r\n                    ");
            builder.OpenComponent<CustomFilterComponent<AmbarModel>>(43);
            builder.AddComponentParameter(44, "Items",
                FilterCache.FirstOrDefault(l => l.adi == "depo")?.degerleri?.Cast<JObject>().Select(l => l.ToObject<AmbarModel>()).ToList()
                ?? new List<AmbarModel>());
            builder.AddComponentParameter(45, "Caption", (string)Localizer["depo"]);
            builder.AddComponentParameter(46, "Name", "ambar");
            builder.AddComponentParameter(47, "TextFieldName", "adi");
            builder.AddComponentParameter(48, "ValueFieldName", "id");
            builder.CloseComponent();

            builder.AddMarkupContent(49, "\r\n                    ");
            builder.OpenComponent<CustomFilterComponent<PersonelModel>>(50);
            // Personnel options bind to a_adi and a_id rather than adi and id, and the filter Name
            // is personel_id.
            builder.AddComponentParameter(51, "Items",
                FilterCache.FirstOrDefault(l => l.adi == "personel")?.degerleri?.Cast<JObject>().Select(l => l.ToObject<PersonelModel>()).ToList()
                ?? new List<PersonelModel>());
            builder.AddComponentParameter(52, "Caption", (string)Localizer["personel"]);
            builder.AddComponentParameter(53, "Name", "personel_id");
            builder.AddComponentParameter(54, "TextFieldName", "a_adi");
            builder.AddComponentParameter(55, "ValueFieldName", "a_id");
            builder.CloseComponent();

            builder.AddMarkupContent(56, "\r\n                    ");
            // Range filters pick records through a separate search page (CariAra here, StokAra
            // below) rather than from FilterCache. They receive the shared callback list and this
            // page as CurrentPage, and OnPopupItemSelected later calls whatever they have added to
            // that list.
            builder.OpenComponent<PageRangeFilterComponent<CariModel, CariAra>>(57);
            builder.AddComponentParameter(58, "Caption", (string)Localizer["carikod"]);
            builder.AddComponentParameter(59, "Name", "cari");
            builder.AddComponentParameter(60, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(61, "CurrentPage", this);
            builder.AddComponentParameter(62, "TextFieldName", "kod");
            builder.CloseComponent();

            builder.AddMarkupContent(63, "\r\n                    ");
            builder.OpenComponent<PageRangeFilterComponent<StokModel, StokAra>>(64);
            builder.AddComponentParameter(65, "Caption", (string)Localizer["stokkod"]);
            builder.AddComponentParameter(66, "Name", "stok");
            builder.AddComponentParameter(67, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(68, "CurrentPage", this);
            builder.AddComponentParameter(69, "TextFieldName", "kod");
            builder.CloseComponent();

            builder.AddMarkupContent(70, "\r\n                    ");
            builder.OpenComponent<CustomFilterComponent<string>>(71);
            builder.AddComponentParameter(72, "Items",
                FilterCache.FirstOrDefault(l => l.adi == "carihg")?.degerleri?.Cast<string>().ToList()
                ?? new List<string>());
            builder.AddComponentParameter(73, "Caption", (string)Localizer["carihesapgrubu"]);
            builder.AddComponentParameter(74, "Name", "carihg");
            builder.CloseComponent();

            builder.AddMarkupContent(75, "\r\n                    ");
            builder.OpenComponent<CustomFilterComponent<GruplarModel>>(76);
            // The four ozelkod filters differ only in cache key, caption and Name, and all bind
            // adi and id.
            builder.AddComponentParameter(77, "Items",
                FilterCache.FirstOrDefault(l => l.adi == "ozelkod1")?.degerleri?.Cast<JObject>().Select(l => l.ToObject<GruplarModel>()).ToList()
                ?? new List<GruplarModel>());
            builder.AddComponentParameter(78, "Caption", (string)Localizer["ozelkod1"]);
            builder.AddComponentParameter(79, "Name", "ozelkod1");
            builder.AddComponentParameter(80, "TextFieldName", "adi");
            builder.AddComponentParameter(81, "ValueFieldName", "id");
            builder.CloseComponent();

            builder.AddMarkupContent(82, "\r\n                    ");
            builder.OpenComponent<CustomFilterComponent<GruplarModel>>(83);
            builder.AddComponentParameter(84, "Items",
                FilterCache.FirstOrDefault(l => l.adi == "ozelkod2")?.degerleri?.Cast<JObject>().Select(l => l.ToObject<GruplarModel>()).ToList()
                ?? new List<GruplarModel>());
            builder.AddComponentParameter(85, "Caption", (string)Localizer["ozelkod2"]);
            builder.AddComponentParameter(86, "Name", "ozelkod2");
            builder.AddComponentParameter(87, "TextFieldName", "adi");
            builder.AddComponentParameter(88, "ValueFieldName", "id");
            builder.CloseComponent();

            builder.AddMarkupContent(89, "\r\n                    ");
            builder.OpenComponent<CustomFilterComponent<GruplarModel>>(90);
            builder.AddComponentParameter(91, "Items",
                FilterCache.FirstOrDefault(l => l.adi == "ozelkod3")?.degerleri?.Cast<JObject>().Select(l => l.ToObject<GruplarModel>()).ToList()
                ?? new List<GruplarModel>());
            builder.AddComponentParameter(92, "Caption", (string)Localizer["ozelkod3"]);
            builder.AddComponentParameter(93, "Name", "ozelkod3");
            builder.AddComponentParameter(94, "TextFieldName", "adi");
            builder.AddComponentParameter(95, "ValueFieldName", "id");
            builder.CloseComponent();

            builder.AddMarkupContent(96, "\r\n                    ");
            builder.OpenComponent<CustomFilterComponent<GruplarModel>>(97);
            builder.AddComponentParameter(98, "Items",
                FilterCache.FirstOrDefault(l => l.adi == "ozelkod4")?.degerleri?.Cast<JObject>().Select(l => l.ToObject<GruplarModel>()).ToList()
                ?? new List<GruplarModel>());
            builder.AddComponentParameter(99, "Caption", (string)Localizer["ozelkod4"]);
            builder.AddComponentParameter(100, "Name", "ozelkod4");
            builder.AddComponentParameter(101, "TextFieldName", "adi");
            builder.AddComponentParameter(102, "ValueFieldName", "id");
            builder.CloseComponent();
        }

        /// <summary>
        /// Selects the row under the pointer, then builds each menu entry through
        /// GridHelper.AddCustomItem. Item actions read their row by e.VisibleIndex when they run,
        /// not when the menu is built.
        /// </summary>
        private void OnGridRowContextMenu(RowContextMenuArgs e)
        {
            grid?.SelectRow(e.VisibleIndex, true);

            // Refresh builds a new data source instead of calling grid.Reload.
            GridHelper.AddCustomItem(e, Localizer["yenile"], () => LoadGridData(), "fas fa-arrows-rotate", true, false, "", null);

            // Opens AlinanTekliflerYeni with only the id. teklifAc, by contrast, also passes tur.
            GridHelper.AddCustomItem(e, Localizer["duzenle"], async () =>
            {
                if (grid?.GetDataItem(e.VisibleIndex) is VerilenTekliflerListResultModel item)
                {
                    TabPageLayout? TabManager = TabPageManager.GetTabLayout();
                    if (TabManager != null)
                    {
                        await TabManager.OpenPage<AlinanTekliflerYeni>(("id", item.id));
                    }
                }
            }, "fas fa-edit", grid?.SelectedDataItems.Count <= 1, false, "SatinAlma.AlinanTeklifler.Goruntule", permissionManager);

            // AddCustomItem without an action returns a parent item. Its two children copy the
            // right-clicked row with yenitur 38 or 39, the same values the footer copy menu uses.
            IContextMenuItem copyItem = GridHelper.AddCustomItem(e, Localizer["kopyala"], "fas fa-arrow-right-from-bracket", true, false, "", null);
            GridHelper.AddCustomItem(copyItem, Localizer["satinalma_teklifi"], async () => await BelgeKopyala(e.VisibleIndex, 38), "", true, false, "", null);
            GridHelper.AddCustomItem(copyItem, Localizer["satis_teklifi"], async () => await BelgeKopyala(e.VisibleIndex, 39), "", true, false, "", null);

            // Delete goes through DeleteSelectedItems, which acts on the whole selection rather
            // than only the right-clicked row.
            GridHelper.AddCustomItem(e, Localizer["sil"], async () => await DeleteSelectedItems(), "fas fa-x", grid?.SelectedDataItems.Count <= 1, false, "SatinAlma.AlinanTeklifler.Sil", permissionManager);

            GridHelper.AddCustomItem(e, Localizer["kayitsayisi"], () => KayitSayisiAc(), "fas fa-flag", true, true, "", null);

            // Prints the right-clicked row, not the selection. Yazdir still rejects it if it is
            // unapproved.
            GridHelper.AddCustomItem(e, Localizer["yazdir"], async () =>
            {
                if (grid?.GetDataItem(e.VisibleIndex) is VerilenTekliflerListResultModel item)
                {
                    await Yazdir(item);
                }
            }, "fas fa-print", true, false, "", null);
        }
        #endregion

        protected override void OnInitialized()
        {
            // Columns are built here, before the first render, because BuildRenderTree passes
            // GridColumns to the grid.
            InitializeColumnConfigs();
            Title = Localizer["alinanteklifler"];

            // The footer is a fragment, not part of BuildRenderTree, so it renders wherever the
            // tab layout places FooterFragment. Its closures use this component's fields at click
            // time.
            _footerFragment = context => builder =>
            {
                builder.OpenComponent<DxContextMenu>(22221);
                builder.AddComponentParameter(22224, "CssClass", $"fs-4 mb-6");
                builder.AddAttribute(22225, "Items", (RenderFragment)(itemsBuilder =>
                {
                    itemsBuilder.OpenComponent<DxContextMenuItem>(22226);
                    itemsBuilder.AddComponentParameter(22227, "Text", (string)Localizer["satinalmateklifialinan"]);
                    // 38 and 39 are passed on unchanged as yenitur to AlinanTekliflerKopyala. The
                    // source row is the first selected one.
                    itemsBuilder.AddComponentParameter(22228, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => BelgeKopyala(38)));
                    itemsBuilder.AddComponentParameter(22229, "IconCssClass", "menu-icon-sort-by menu-icon");
                    itemsBuilder.CloseComponent();

                    itemsBuilder.AddMarkupContent(22230, "\r\n                    ");
                    itemsBuilder.OpenComponent<DxContextMenuItem>(22231);
                    itemsBuilder.AddComponentParameter(22232, "Text", (string)Localizer["satisteklifiverilen"]);
                    itemsBuilder.AddComponentParameter(22233, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => BelgeKopyala(39)));
                    itemsBuilder.AddComponentParameter(22234, "IconCssClass", "menu-icon-sort-by menu-icon");
                    itemsBuilder.CloseComponent();
                }));
                // This capture is what lets the copy button further down open this menu.
                builder.AddComponentReferenceCapture(131811, (__value) => FooterAddContextMenu_BelgeKopyala = (DevExpress.Blazor.DxContextMenu)__value);
                builder.CloseComponent();

                builder.OpenElement(33340, "div");
                builder.AddAttribute(33341, "class", $"d-flex align-items-center mt-2 py-2 mb-6 fs-4");

                builder.OpenComponent<QuavinexTooltipButton>(3);
                builder.AddComponentParameter(5, "TooltipText", $"{Localizer["ekle"]}");
                builder.AddComponentParameter(8, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-1");
                builder.AddComponentParameter(15, "IconCssClass", $"fas fa-plus fs-4");
                builder.AddComponentParameter(17, "Permission", "SatinAlma.AlinanTeklifler.Ekle");
                // With no arguments, teklifAc uses its defaults: id 0 and tur AlinanTeklif.
                builder.AddComponentParameter(22, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => teklifAc()));
                builder.CloseComponent();

                builder.AddMarkupContent(21, "\r\n\r\n                ");

                builder.OpenComponent<QuavinexTooltipButton>(32);
                builder.AddComponentParameter(34, "TooltipText", $"{Localizer["yenile"]}");
                builder.AddComponentParameter(37, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-1");
                builder.AddComponentParameter(44, "IconCssClass", $"fas fa-repeat fs-4");
                builder.AddComponentParameter(46, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, _ =>
                {
                    // Replaces the data source rather than reloading it. The grid gets the new
                    // source on the re-render that the event callback triggers.
                    LoadGridData();
                }));
                builder.CloseComponent();

                builder.AddMarkupContent(51, "\r\n\r\n                ");

                builder.OpenComponent<QuavinexTooltipButton>(54);
                builder.AddComponentParameter(56, "TooltipText", $"{Localizer["yazdir"]}");
                builder.AddComponentParameter(59, "CssClass", "d-none d-md-inline-flex w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-1");
                builder.AddComponentParameter(66, "IconCssClass", $"fas fa-print fs-4");
                builder.AddComponentParameter(68, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async _ =>
                {
                    // Prints the last selected row. With nothing selected the value is null, and
                    // Yazdir then does nothing.
                    var selectedItem = grid?.GetSelectedDatas<VerilenTekliflerListResultModel>()?.LastOrDefault();
                    await Yazdir(selectedItem);
                }));
                builder.CloseComponent();

                builder.AddMarkupContent(34, "\r\n\r\n                ");

                builder.OpenComponent<QuavinexTooltipButton>(47);
                builder.AddComponentParameter(49, "TooltipText", $"{Localizer["kopyala"]}");
                builder.AddComponentParameter(52, "CssClass", "d-none d-md-inline-flex w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-1");
                builder.AddComponentParameter(59, "IconCssClass", "fas fa-copy fs-4");
                // Opens the captured copy menu with the click's MouseEventArgs. If the menu has
                // not been captured yet, nothing happens.
                builder.AddComponentParameter(61, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, e => FooterAddContextMenu_BelgeKopyala?.ShowAsync(e)));
                builder.CloseComponent();

                builder.AddMarkupContent(60, "\r\n\r\n                ");

                builder.OpenComponent<QuavinexTooltipButton>(63);
                builder.AddComponentParameter(65, "TooltipText", $"{Localizer["sil"]}");
                builder.AddComponentParameter(68, "CssClass", "d-none d-md-inline-flex w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-1");
                builder.AddComponentParameter(75, "IconCssClass", $"fas fa-trash-alt fs-4");
                builder.AddComponentParameter(77, "Permission", "SatinAlma.AlinanTeklifler.Sil");
                // Same handler as the context-menu delete, so it works on every selected row.
                builder.AddComponentParameter(79, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteSelectedItems()));
                builder.CloseComponent();

                builder.AddMarkupContent(69, "\r\n\r\n                ");

                builder.OpenComponent<QuavinexTooltipButton>(73);
                builder.AddComponentParameter(74, "TooltipText", $"{Localizer["kapat"]}");
                builder.AddComponentParameter(77, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-1");
                builder.AddComponentParameter(84, "IconCssClass", "fas fa-times fs-4");
                builder.AddComponentParameter(85, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async _ =>
                {
                    TabPageLayout? TabManager = TabPageManager.GetTabLayout();
                    if (TabManager != null)
                    {
                        // Closes this page through the tab layout, passing true as the second
                        // argument.
                        await TabManager.ClosePage(this, true);
                    }
                }));
                builder.CloseComponent();

                builder.CloseElement();
            };

            // Runs synchronously inside OnInitialized, before the first render, so BuildFilters
            // and the mobile list see the loaded values on their first pass.
            Models.Results.RequestResultModel<List<FiltreDegerListesi>> result = Api.Send<List<FiltreDegerListesi>>(EndPoints.TeklifFiltreListesi, null);
            if (result.Status == HttpStatusCode.OK)
            {
                // Both HTTP 200 and a DURUM equal to the Basarili message are required. In any
                // other case, and when ICERIK is null, FilterCache keeps an empty list.
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    FilterCache = result.Response.ICERIK ?? new List<FiltreDegerListesi>();
                }   
            }
            base.OnInitialized();
        }
        #region Data Loading
        /// <summary>
        /// Built anew on each read. MultipleSelectedRows allows several rows to be selected, which
        /// is how DeleteSelectedItems can remove more than one document in a single run.
        /// </summary>
        protected GridConfig GridConfig =>
            new GridConfig
            {
                Id = "grid-verilenteklifler-ara",
                Height = FromPopup ? "calc(80vh - 110px);" : "calc(100vh - 100px)",
                EnablePaging = true,
                ShowSelectionColumn = true,
                ShowCommandColumn = true,
                ShowRowContextMenu = true,
                SelectionMode = Components.General.Y_Grid.GridSelectionMode.MultipleSelectedRows,
            };
        /// <summary>
        /// visibleIndex is post-incremented, so tarih gets 0, the same index as the open-document
        /// command column. Then belge_no gets 1 and kod gets 2, continuing through 34 data columns
        /// until proje_kod gets 33.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var builder = new GridColumnsBuilder();
            int visibleIndex = 0;

            builder
                .AddOpenDocumentCommandColumn(0);
            // Descending sort with SortIndex 0 makes the date the first sort key, newest first.
            builder
                .AddReadOnlyColumn(Localizer["tarih"], "tarih", visibleIndex++)
                    .MinWidth(90)
                    .SortOrder(Components.General.Y_Grid.GridColumnSortOrder.Descending)
                    .SortIndex(0);
            builder
                .AddReadOnlyColumn(Localizer["belgeno"], "belge_no", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90);
            builder
                .AddReadOnlyColumn(Localizer["islemno"], "kod", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90);
            builder
                .AddReadOnlyColumn(Localizer["chkodu"], "cari_kod", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90);
            builder
                .AddReadOnlyColumn(Localizer["chadi"], "cari_adi", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90);
            // N2 shows two decimals with group separators. For example, 1234.5 appears as 1,234.50
            // under an en-US culture.
            builder
                .AddReadOnlyColumn(Localizer["tutar"], "tutar_toplam", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90)
                    .AlignRight()
                    .Format("N2");
            // onay is the flag that Yazdir, DeleteSelectedItems and DeleteSelectedItem check
            // before acting.
            builder
                .AddCheckboxColumn(Localizer["onay"], "onay", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90);
            builder
                .AddReadOnlyColumn(Localizer["durum"], "durum_adi", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90);
            builder
                .AddReadOnlyColumn(Localizer["teklifaciklamasi"], "aciklama", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90);
            
            // From here on every column is hidden. Each still takes the next visibleIndex value,
            // so inserting a column shifts the indexes of all later ones.
            builder
                .AddReadOnlyColumn(Localizer["evraktur"], "tur", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90)
                    .Hidden();
            builder
                .AddReadOnlyColumn(Localizer["evrakid"], "id", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90)
                    .Hidden();
            builder
                .AddReadOnlyColumn(Localizer["durumid"], "durum", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90)
                    .Hidden();
            builder
                .AddReadOnlyColumn(Localizer["turadi"], "tur_adi", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90)
                    .Hidden();
            builder
                .AddReadOnlyColumn(Localizer["teklifchadi"], "fatura_cari", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90)
                    .Hidden();
            // Both address columns reuse the "teklifchadres1" caption, with " 1" or " 2" appended.
            builder
                .AddReadOnlyColumn(Localizer["teklifchadres1"] + " 1", "fatura_adres1", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90)
                    .Hidden();
            builder
                .AddReadOnlyColumn(Localizer["teklifchadres1"] + " 2", "fatura_adres2", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90)
                    .Hidden();
            builder
                .AddReadOnlyColumn(Localizer["teklifchvd"], "fatura_vergid", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90)
                    .Hidden();
            builder
                .AddReadOnlyColumn(Localizer["teklifchvno"], "fatura_vergino", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90)
                    .Hidden();
            builder
                .AddReadOnlyColumn(Localizer["dovizturu"], "doviz_adi", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90)
                    .Hidden();
            builder
                .AddReadOnlyColumn(Localizer["dovizkuru"], "doviz_kur", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90)
                    .AlignRight()
                    .Hidden()
                    .Format("N2");
            builder
                .AddReadOnlyColumn(Localizer["doviztutar"], "doviz_tutar", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90)
                    .AlignRight()
                    .Hidden()
                    .Format("N2");
            builder
                .AddReadOnlyColumn(Localizer["dovizid"], "doviz_id", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90)
                    .Hidden();
            builder
                .AddReadOnlyColumn(Localizer["tevkifatturu"], "tevkifat_turu", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90)
                    .Hidden();
            builder
                .AddReadOnlyColumn(Localizer["ekleyenkullanici"], "kayit_kullanici_adi", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90)
                    .Hidden();
            builder
                .AddReadOnlyColumn(Localizer["eklemetarihi"], "kayit_tarihi", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90)
                    .Hidden();
            // Time columns use the HH:mm:ss pattern, so a value at a quarter past two in the
            // afternoon shows as 14:15:00.
            builder
                .AddReadOnlyColumn(Localizer["eklemezamani"], "kayit_saati", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90)
                    .Hidden()
                    .Format("HH:mm:ss");
            builder
                .AddReadOnlyColumn(Localizer["duzenleyenkullanici"], "degistiren_kullanici_adi", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90)
                    .Hidden();
            builder
                .AddReadOnlyColumn(Localizer["duzenlemetarihi"], "degistirilme_tarihi", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90)
                    .Hidden();
            builder
                .AddReadOnlyColumn(Localizer["duzenlemezamani"], "degistirilme_saati", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90)
                    .Hidden()
                    .Format("HH:mm:ss");
            builder
                .AddReadOnlyColumn(Localizer["carivergid"], "vergi_dairesi", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90)
                    .Hidden();
            builder
                .AddReadOnlyColumn(Localizer["carivno"], "vergi_no", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90)
                    .Hidden();
            builder
                .AddReadOnlyColumn(Localizer["personel"], "personel_adi", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90)
                    .Hidden();
            builder
                .AddReadOnlyColumn(Localizer["projeadi"], "proje_adi", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90)
                    .Hidden();
            builder
                .AddReadOnlyColumn(Localizer["projekodu"], "proje_kod", visibleIndex++)
                    .Width("auto")
                    .MinWidth(90)
                    .Hidden();

            // Build produces the list that replaces GridColumns; changes made to builder after
            // this call are not seen.
            GridColumns = builder.Build();
        }
        /// <summary>
        /// Loading waits for the first render because the captures for grid, gridViewTemplate and
        /// alinanTeklifMobil only run while rendering. By this point the filter template exists
        /// when the data source asks for filters. Later renders do not reload.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                LoadGridData();

                if (firstRender && alinanTeklifMobil != null)
                {
                    // The mobile list loads its own data here, independently of the grid's data
                    // source.
                    alinanTeklifMobil?.LoadMobileData();
                }
            }
            base.OnAfterRender(firstRender);
        }
        /// <summary>
        /// Replaces VerilenTekliflerDataSource with a new source bound to the
        /// verilentekliflistpager URI. The grid runs the callback below for each data request it
        /// makes. Being virtual, derived pages can replace the whole loading step.
        /// </summary>
        protected virtual void LoadGridData()
        {
            var uri = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + "/teklif/verilentekliflistpager");
            VerilenTekliflerDataSource = new GridDevExtremeDataSource<VerilenTekliflerListResultModel>((url, cancellationToken) =>
            {
                return Task.Run(async () =>
                {
                    // The callback runs inside Task.Run on a thread-pool thread, so the re-render
                    // is marshalled through InvokeAsync.
                    LoadingPanelVisible = true;
                    await InvokeAsync(StateHasChanged);

                    // The cast assumes authProvider is a CustomAuthStateProvider; any other
                    // provider throws InvalidCastException here.
                    var token = ((CustomAuthStateProvider)authProvider).UserToken;

                    var client = Api.GetHttpClient(token);

                    // A null result becomes an empty list, so the fixed type filter below can
                    // always be added.
                    List<Filtre>? filters = gridViewTemplate?.GetFilters(false);
                    filters = filters ?? new List<Filtre>();
                    // a_tur is always limited to IslemTurleri.AlinanTeklif, so the pager endpoint
                    // returns only that document type whatever the user picks. KayitSayisiAc adds
                    // the same filter, so the two must change together.
                    filters.Add(new Filtre
                    {
                        FilterActive = true,
                        FilterName = "a_tur",
                        FilterType = (int)QUAVINEXModels.Filter.FilterType.Alan,
                        FilterValue1 = ((int)IslemTurleri.AlinanTeklif).ToString()
                    });
                    // GridHelper sends the request with the filters and returns the rows plus a
                    // total count. A count of -1 is treated as no count.
                    var (res, totalCount) = await GridHelper.ExecuteDataSourceHttpRequest(
                        url, cancellationToken, client, filters, grid?.GridRef);

                    if (totalCount != -1 && grid != null && grid.GridRef != null)
                    {
                        // The grid's ItemCount drives paging, so it is only overwritten when the
                        // request reported a real total.
                        grid.GridRef.ItemCount = totalCount;
                    }
                    // The panel is hidden only when GridHelper.CheckRequestLoadingState returns
                    // true for this url; otherwise it stays visible after this request.
                    if (GridHelper.CheckRequestLoadingState(url))
                    {
                        LoadingPanelVisible = false;
                    }
                    await InvokeAsync((StateHasChanged));
                    return res;
                });
            }, uri);
            // Request failures go to GridHelper.GridException together with the NavigationManager,
            // instead of reaching the grid.
            VerilenTekliflerDataSource.ExceptionHandler = (e) =>
            {
                GridHelper.GridException(Navigation, e);
            };
        }
        /// <summary>
        /// Does nothing without the Goruntule permission. Otherwise it opens the double-clicked
        /// row's own tur and id through teklifAc.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            if (!permissionManager.HasPermission("SatinAlma.AlinanTeklifler.Goruntule"))
            {
                return;
            }
            await Task.Delay(0);

            VerilenTekliflerListResultModel? item = grid?.GetDataItem(e.VisibleIndex) as VerilenTekliflerListResultModel;
            if (item != null)
            {
                await teklifAc(item.tur, item.id);
            }
        }
        #endregion
        #region Selected Row Methods
        /// <summary>
        /// The defaults, id 0 and tur AlinanTeklif, are what the footer add button passes.
        /// </summary>
        private async Task teklifAc(int tur = (int)IslemTurleri.AlinanTeklif, int id = 0)
        {
            TabPageLayout? TabManager = TabPageManager.GetTabLayout();
            if (TabManager != null)
            {
                await TabManager.OpenPage<AlinanTekliflerYeni>(
                    ("id", id),
                    ("tur", tur)
                );
            }
        }
        /// <summary>
        /// Used by the mobile "open" action; it passes the row's own id and tur.
        /// </summary>
        private async Task teklifAc(VerilenTekliflerListResultModel teklif)
        {
            TabPageLayout? TabManager = TabPageManager.GetTabLayout();
            if (TabManager != null)
            {
                await TabManager.OpenPage<AlinanTekliflerYeni>(
                    ("id", teklif.id),
                    ("tur", teklif.tur)
                );
            }
        }
        /// <summary>
        /// Copies from the grid selection. Only the first selected row is used, even when several
        /// are selected. The argument becomes yenitur, while the row's own tur is sent as tur.
        /// </summary>
        private async Task BelgeKopyala(int tur)
        {
            List<VerilenTekliflerListResultModel>? selectedItems = grid?.GetSelectedDatas<VerilenTekliflerListResultModel>();
            if (selectedItems == null)
            {
                Toast?.ShowError(Localizer["satirseciniz"]);
                return;
            }

            TabPageLayout? TabManager = TabPageManager.GetTabLayout();
            if (TabManager != null)
            {
                await TabManager.OpenPage<AlinanTekliflerKopyala>(
                    ("id", selectedItems.First().id),
                    ("tur", selectedItems.First().tur),
                    ("yenitur", tur)
                );
            }
        }
        /// <summary>
        /// Mobile copy passes the row's own tur as both tur and yenitur, so the copy keeps the
        /// source document's type.
        /// </summary>
        private async Task BelgeKopyala(VerilenTekliflerListResultModel? teklif)
        {
            VerilenTekliflerListResultModel? selectedItem = teklif;
            if (selectedItem == null)
            {
                Toast?.ShowError(Localizer["satirseciniz"]);
                return;
            }

            TabPageLayout? TabManager = TabPageManager.GetTabLayout();
            if (TabManager != null)
            {
                await TabManager.OpenPage<AlinanTekliflerKopyala>(
                    ("id", selectedItem.id),
                    ("tur", selectedItem.tur),
                    ("yenitur", selectedItem.tur)
                );
            }
        }
        /// <summary>
        /// Context-menu copy takes the row under the pointer rather than the selection, with the
        /// menu's value as yenitur.
        /// </summary>
        private async Task BelgeKopyala(int visibleIndex, int tur)
        {
            VerilenTekliflerListResultModel? selectedItem = grid?.GetDataItem(visibleIndex) as VerilenTekliflerListResultModel;
            if (selectedItem == null)
            {
                Toast?.ShowError(Localizer["satirseciniz"]);
                return;
            }

            TabPageLayout? TabManager = TabPageManager.GetTabLayout();
            if (TabManager != null)
            {
                await TabManager.OpenPage<AlinanTekliflerKopyala>(
                    ("id", selectedItem.id),
                    ("tur", selectedItem.tur),
                    ("yenitur", tur)
                );
            }
        }
        /// <summary>
        /// A null model does nothing, and an unapproved one (onay false) shows an error and opens
        /// nothing. Otherwise it opens FaturaRaporu with this page and false ahead of the row's id,
        /// its tur and the fixed rapor_id 30.
        /// </summary>
        protected virtual async Task Yazdir(VerilenTekliflerListResultModel? model)
        {
            if (model != null)
            {
                if (model.onay == false)
                {
                    Toast?.ShowError(Localizer["onaylanmamisbelgeyazdirilamaz"]);
                    return;
                }
                TabPageLayout? TabManager = TabPageManager.GetTabLayout();
                if (TabManager != null)
                {
                    await TabManager.OpenPage<Client.Pages.SatisDagitim.Fatura.Raporlar.FaturaRaporu>(this, false,
                        ("id", model.id),
                        ("tur", model.tur),
                        ("rapor_id", 30));
                }
            }
        }
        protected virtual async Task DeleteSelectedItems()
        {
            // The question is asked before the selection is read, so the user confirms even when
            // nothing is selected.
            DialogResult result = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");
            if (result == DialogResult.Yes)
            {
                List<VerilenTekliflerListResultModel>? selectedItems = grid?.GetSelectedDatas<VerilenTekliflerListResultModel>();
                // Only a null list shows this message. An empty selection passes through the loop
                // with no work; silinen (0) then equals Count (0), so the success toast is shown.
                if (selectedItems == null)
                {
                    Toast?.ShowError(Localizer["satirseciniz"]);
                    return;
                }
                int silinen = 0;
                string hata = "";
                // Approved rows are never sent to the server, and each adds a line to hata. Every
                // other row is deleted with its own DeleteTeklif request carrying tur and id, and
                // a failed request appends the server's MESAJ.
                foreach (var item in selectedItems)
                {
                    if (item.onay)
                    {
                        hata += $"{item.kod} {Localizer["silinemedionaylibelgelsilinemez"]}<br />";
                    }
                    else
                    {
                        RequestResultModel<bool> result2 = Api.Send<bool>(EndPoints.DeleteTeklif, new (string, string)[] { ("tur", item.tur.ToString()), ("id", item.id.ToString()) });
                        if (result2.Status == HttpStatusCode.OK && result2.Response != null && result2.Response.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                        {
                            silinen++;
                        }
                        else
                        {
                            hata += $"{item.kod} {Localizer["silinemedi"]} {result2.Response?.MESAJ}.<br />";
                        }
                    }

                }
                // With 3 selected rows, one approved and two deleted, silinen is 2. The error
                // toast then reads "2/3" followed by the approved row's line.
                if (silinen == selectedItems.Count)
                {
                    Toast?.ShowSuccess(Localizer["belgelerbasariylasilindi"]);
                }
                else
                {
                    Toast?.ShowError($"{silinen}/{selectedItems.Count} {Localizer["adetbelgesilindi"]}<br />{hata}");
                }
                // The grid reloads after every confirmed run, whether or not all deletes
                // succeeded.
                grid?.Reload();
            }
        }
        /// <summary>
        /// Single-item variant used by the mobile list. It uses the same confirmation, approval
        /// check and DeleteTeklif request, but refreshes the mobile list instead of the grid.
        /// </summary>
        protected virtual async Task DeleteSelectedItem(VerilenTekliflerListResultModel? teklif)
        {
            DialogResult result = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");
            if (result == DialogResult.Yes)
            {
                if (teklif == null)
                {
                    Toast?.ShowError(Localizer["satirseciniz"]);
                    return;
                }
                if (teklif.onay)
                {
                    Toast?.ShowError($"{teklif.kod} {Localizer["silinemedionaylibelgelsilinemez"]}");
                    return;
                }
                else
                {
                    RequestResultModel<bool> result2 = Api.Send<bool>(EndPoints.DeleteTeklif, new (string, string)[] { ("tur", teklif.tur.ToString()), ("id", teklif.id.ToString()) });
                    if (result2.Status == HttpStatusCode.OK && result2.Response != null && result2.Response.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                    {
                        Toast?.ShowSuccess(Localizer["belgebasariylasilindi"]);
                    }
                    else
                    {
                        Toast?.ShowError($"{teklif.kod} {Localizer["silinemedi"]} {result2.Response?.MESAJ}");
                    }
                }
                // Runs after both success and a failed request, but not after the null or approved
                // early returns.
                alinanTeklifMobil?.LoadMobileData();
            }
        }
        #endregion
        /// <summary>
        /// Builds the same filter set the data source sends, including the fixed a_tur filter, and
        /// initializes the record-count component with it under "TEKLIF".
        /// </summary>
        protected virtual void KayitSayisiAc()
        {
            var filter = gridViewTemplate?.GetFilters(false);
            filter = filter ?? new List<Filtre>();
            filter.Add(new Filtre
            { 
                FilterActive = true,
                FilterName = "a_tur",
                FilterType = (int)QUAVINEXModels.Filter.FilterType.Alan,
                FilterValue1 = ((int)IslemTurleri.AlinanTeklif).ToString()
            });
            KayitSayisi?.Init("TEKLIF", filter);
        }

        /// <summary>
        /// Dispatches the mobile list's actions by string: delete, print, copy and open. Any other
        /// string shows an error toast containing the action text, so these strings must match what
        /// the mobile component emits.
        /// </summary>
        private async Task HandleItemClick((string Action, VerilenTekliflerListResultModel Item) e)
        {
            switch (e.Action)
            {
                case "delete":
                    await DeleteSelectedItem(e.Item);
                    break;
                case "print":
                    await Yazdir(e.Item);
                    break;
                case "copy":
                    await BelgeKopyala(e.Item);
                    break;
                case "open":
                    await teklifAc(e.Item);
                    break;
                default:
                    Toast?.ShowError("Bilinmeyen işlem: " + e.Action);
                    break;
            }
        }
    }
}
