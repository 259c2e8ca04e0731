/*
 * Lists received sales orders in a grid on wider screens and in a mobile list on narrow ones, both
 * rendered at once with CSS deciding which one shows. OnInitialized builds the column set and
 * fetches the filter value cache with a blocking API call. The render tree wraps a filter panel
 * and a YGrid in a loading panel. After the first render, LoadGridData creates a paged data source
 * whose requests carry the filters read from gridViewTemplate. OnCreatingPage stores a footer
 * fragment holding add, refresh, print, copy, delete and close buttons, plus a production-order
 * button when the page is opened with the SiparistenUretim parameter. Opening, copying and
 * printing open other pages through the tab layout from TabPageManager, while deleting calls the
 * API row by row.
 */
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
using Client.Comps;
using Client.Models.Results;
using Client.Pages.SatisDagitim.Siparis;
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
using Newtonsoft.Json.Linq;
using System.Net;
using System.Threading.Channels;
using DevExpress.XtraPrinting;
using System.Data;

namespace Client.Pages.SatisDagitim.Siparis
{
    /// <summary>
    /// Acts as a tab-layout page through the ITabLayoutPage members near the end of the class, such
    /// as FooterFragment, SinglePage, PageParameters and the popup-selection callbacks. The markup
    /// is written by hand with RenderTreeBuilder, so every child component reference below is
    /// filled by a reference capture during rendering rather than by markup attributes.
    /// </summary>
    public class AlinanSiparisler : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Captured at render time by the reference capture inside BuildRenderTree, so it is null
        /// until the first render finishes. OnAfterRender and both delete paths reach it with
        /// null-conditional calls so that mobile reloads are skipped while it is unset.
        /// </summary>
        private AlinanSiparisMobil.AlinanSiparisMobil alinanSiparisMobil = null!;

        /// <summary>
        /// Becomes true only in OnCreatingPage, when the SiparistenUretim page parameter is true.
        /// The footer fragment reads it each time it renders and adds the production-order button,
        /// which sends the selected rows to SiparistenUretimOlustur.
        /// </summary>
        protected bool UretimPopup { get; set; } = false;

        /// <summary>
        /// These references are assigned by reference captures in BuildRenderTree and stay null
        /// until the first render completes. Code that runs earlier, or from the mobile list before
        /// the desktop part exists, uses null-conditional access on them.
        /// </summary>
        protected GridViewTemplate gridViewTemplate { get; set; } = null!;
        protected MessageBox MessageBox { get; set; } = null!;
        protected ToastProvider Toast { get; set; } = null!;
        protected EvrakKopyala EvrakKopyala { get; set; } = null!;
        protected Client.Pages.SatisDagitim.Components.KayitSayisi KayitSayisi { get; set; } = null!;


        /// <summary>
        /// The grid reference is captured at the end of the grid's render frame. The data source is
        /// replaced on every LoadGridData call and handed to YGrid only as a render parameter, so a
        /// new instance reaches the grid only after this component renders again.
        /// </summary>
        protected YGrid<AlinanSiparisListResultModel> grid { get; set; } = null!;
        protected GridDevExtremeDataSource<AlinanSiparisListResultModel> AlinanSiparislerDataSource { get; set; } = null!;
        [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; } = null!;
        [Inject] private PermissionManager permissionManager { get; set; } = null!;
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = null!;

        [Inject] private MessageBoxManager messageBoxManager { get; set; } = null!;


        [Inject] private AuthenticationStateProvider authProvider { get; set; } = null!;
        [Inject] private HttpClient HttpClient { get; set; } = null!;
        [Inject] private TabLayoutManager TabPageManager { get; set; } = null!;
        [Inject] private EnumService EnumService { get; set; } = null!;
        [Inject] private DateTimeService DateTimeService { get; set; } = null!;
        [Inject] private IJSRuntime JsRuntime { get; set; } = null!;
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; } = null!;
        [Inject] private ParametreService parametreler { get; set; } = null!;
        [Inject] private NavigationManager Navigation { get; set; } = null!;
        [Inject] private ShortcutManager ShortcutManager { get; set; } = null!;
        [Inject] private ApiService Api { get; set; } = null!;
        [Inject] private LoadingManager LoadingManager { get; set; } = null!;
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; } = null!;


        public string Title { get; set; } = "Alınan Siparişler";
        /// <summary>
        /// Passed to GridViewTemplate as pageId, and the grid itself is identified separately as
        /// "AlinanSiparisListResultModel".
        /// </summary>
        public string Id { get; set; } = "satisdagitim_siparis_alinansiparislerlist";

        /// <summary>
        /// Starts true so the loading panel covers the grid until the first data request settles.
        /// The data source loader sets it on each request, and the VisibleChanged callback writes
        /// back changes made by the panel itself.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; } = true;
        /// <summary>
        /// Filled once in OnInitialized from the order filter endpoint. Each entry is matched by
        /// its adi, and its degerleri hold JSON objects converted by GetFilterValues, or plain
        /// strings for the "carihg" entry. The same list instance is also passed to the mobile
        /// component.
        /// </summary>
        protected List<FiltreDegerListesi> FilterCache { get; set; } = new();
        /// <summary>
        /// Produced by InitializeColumnConfigs before the first render and then passed unchanged to
        /// YGrid as Columns.
        /// </summary>
        protected List<GridColumnConfig> GridColumns { get; set; } = new();

        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.FooterAddButton;

        /// <summary>
        /// A list shared with the two range filters for cari and stok, which receive it as
        /// PageFunctions and can add callbacks to it. OnPopupItemSelected runs every callback in
        /// order with the picked item and then empties the list, and ClearPopupSelectedFunctions
        /// empties it without running any.
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new();

        /// <summary>
        /// Both menus are created inside the footer fragment and captured there, so they stay null
        /// until the footer has rendered. The add button's down arrow opens the first menu, and the
        /// copy button opens the second.
        /// </summary>
        protected DxContextMenu FooterAddContextMenu_FaturaOlustur { get; set; } = null!;
        protected DxContextMenu FooterAddContextMenu_BelgeKopyala { get; set; } = null!;

        /// <summary>
        /// Builds two sibling blocks, a mobile block shown below the md breakpoint and a desktop
        /// block shown from md up, followed by the message box, toast, document copy and record
        /// count helpers. Both blocks are created on every render, so both load data even though
        /// CSS hides one of them.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // Inside a popup the container fills the host's full height and width so that the
            // popup-specific grid height from GridConfig fits.
            builder.AddAttribute(1, "class", FromPopup ? "d-flex flex-column h-100 w-100 position-relative" : "d-flex flex-column mx-2");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-block d-md-none");
            builder.OpenComponent<AlinanSiparisMobil.AlinanSiparisMobil>(4);
            // The mobile list reports an action name together with the affected row, and
            // HandleItemClick routes that pair to delete, copy, print or open.
            builder.AddComponentParameter(5, "OnItemClick", EventCallback.Factory.Create<(string, AlinanSiparisListResultModel)>(this, HandleItemClick));
            builder.AddComponentParameter(6, "FilterCache", FilterCache);
            builder.AddComponentReferenceCapture(7, __value => alinanSiparisMobil = (AlinanSiparisMobil.AlinanSiparisMobil)__value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(8, "\r\n    ");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "d-none d-md-block");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "d-flex align-items-center flex-wrap mx-2");
            builder.OpenComponent<LoadingPanelComponent>(13);
            builder.AddComponentParameter(14, "Text", (string)Localizer["yukleniyor"]);
            builder.AddComponentParameter(15, "ApplyBackgroundShading", true);
            builder.AddComponentParameter(16, "ZIndex", (int?)10);
            builder.AddComponentParameter(17, "Visible", LoadingPanelVisible);
            // Writing the value back keeps the field in step when the loading panel changes its
            // own visibility. Without it, the next render would pass the stale value back to the
            // panel.
            builder.AddComponentParameter(18, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool __value) => { LoadingPanelVisible = __value; }));
            builder.AddAttribute(19, "ChildContent", (RenderFragment)(builder2 =>
            {
                builder2.OpenComponent<GridViewTemplate>(20);
                // On the first render grid is still null because its reference is captured later
                // in the same pass, so GridViewTemplate receives null here. It gets the real grid
                // reference on the re-render that OnAfterRender triggers.
                builder2.AddComponentParameter(21, "grid", grid?.GridRef);
                builder2.AddComponentParameter(22, "pageId", Id);
                builder2.AddComponentParameter(23, "gridId", "AlinanSiparisListResultModel");
                // The filter fragment is built by BuildFilters, which uses the constant sequence
                // numbers 25 to 121. That is why the next attribute continues at 122.
                builder2.AddAttribute(24, "Filters", (RenderFragment)BuildFilters);
                builder2.AddAttribute(122, "GridBody", (RenderFragment)(builder3 =>
                {
                    builder3.OpenComponent<YGrid<AlinanSiparisListResultModel>>(123);
                    builder3.AddComponentParameter(124, "Config", GridConfig);
                    builder3.AddComponentParameter(125, "Columns", GridColumns);
                    builder3.AddComponentParameter(126, "IsReadOnly", true);
                    // The double-click handler checks the view permission itself, so rows still
                    // respond to double-clicks but do nothing for users without that permission.
                    builder3.AddComponentParameter(127, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
                    builder3.AddComponentParameter(128, "DevExtremeDataSource", AlinanSiparislerDataSource);
                    builder3.AddComponentParameter(129, "OnRowContextMenu", EventCallback.Factory.Create<RowContextMenuArgs>(this, (RowContextMenuArgs e) =>
                    {
                        // Selects the right-clicked row before the menu items are built, so
                        // actions that read the selection, such as delete, include the row under
                        // the pointer.
                        grid?.SelectRow(e.VisibleIndex, true);
                        // The menu action is not an EventCallback, so nothing re-renders
                        // automatically. StateHasChanged is therefore called explicitly so that
                        // YGrid receives the data source that LoadGridData just created.
                        Client.Utilities.GridHelper.AddCustomItem(e, (string)Localizer["yenile"], async () => { LoadGridData(); await InvokeAsync(StateHasChanged); }, "fas fa-arrows-rotate", true, false, "", null);
                        // Enabled only when at most one row is selected. If grid or its selection
                        // is null, the lifted comparison null <= 1 evaluates to false and the item
                        // is disabled. The view permission key and permissionManager are passed so
                        // the helper can also gate the item by permission.
                        Client.Utilities.GridHelper.AddCustomItem(e, (string)Localizer["duzenle"], async () =>
                        {
                            var siparis = grid?.GetDataItem(e.VisibleIndex) as AlinanSiparisListResultModel;
                            if (siparis != null)
                            {
                                await siparisAc(siparis.Tur, siparis.Id);
                            }
                        }, "fas fa-edit", grid?.SelectedDataItems.Count <= 1, false, "SatisDagitim.AlinanSiparisler.Goruntule", permissionManager);
                        // A parent item without its own action, holding the two copy targets
                        // below. Each child copies the right-clicked row, not the selection, into
                        // the document type given as the second argument of BelgeKopyala.
                        IContextMenuItem kopyalaItem = Client.Utilities.GridHelper.AddCustomItem(e, (string)Localizer["kopyala"], "fas fa-arrow-right-from-bracket", true, false, "", null);
                        Client.Utilities.GridHelper.AddCustomItem(kopyalaItem, (string)Localizer["satin_alma_siparisi_verilen"], async () =>
                        {
                            await BelgeKopyala(e.VisibleIndex, 34);
                        }, "", true, false, "", null);
                        Client.Utilities.GridHelper.AddCustomItem(kopyalaItem, (string)Localizer["satis_siparisi_alinan"], async () =>
                        {
                            await BelgeKopyala(e.VisibleIndex, 33);
                        }, "", true, false, "", null);
                        // Unlike edit, this deletes every selected row through
                        // DeleteSelectedItems, and it is gated by the delete permission key.
                        Client.Utilities.GridHelper.AddCustomItem(e, (string)Localizer["sil"], async () =>
                        {
                            await DeleteSelectedItems();
                        }, "fas fa-x", grid?.SelectedDataItems.Count <= 1, false, "SatisDagitim.AlinanSiparisler.Sil", permissionManager);
                        Client.Utilities.GridHelper.AddCustomItem(e, (string)Localizer["kayitsayisi"], () =>
                        {
                            // Counts records with the "SIPFIS" key, using the same filter set that
                            // the data source sends.
                            KayitSayisi?.Init("SIPFIS", gridViewTemplate?.GetFilters(false));
                        }, "fas fa-flag", true, true, "", null);
                        Client.Utilities.GridHelper.AddCustomItem(e, (string)Localizer["yazdir"], async () =>
                        {
                            var siparis = grid?.GetDataItem(e.VisibleIndex) as AlinanSiparisListResultModel;
                            if (siparis != null)
                            {
                                await Yazdir(siparis);
                            }
                        }, "fas fa-print", true, false, "", null);
                    }));
                    // Stores the grid instance for the context menu, selection reads and Reload
                    // calls. This is also where grid?.GridRef starts returning a value on later
                    // renders.
                    builder3.AddComponentReferenceCapture(130, __value => grid = (YGrid<AlinanSiparisListResultModel>)__value);
                    builder3.CloseComponent();
                }));
                builder2.AddComponentReferenceCapture(131, __value => gridViewTemplate = (GridViewTemplate)__value);
                builder2.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(132, "\r\n\r\n");
            // These helper components sit outside both responsive blocks, so they exist for the
            // mobile and desktop views alike and can be used by HandleItemClick paths too.
            builder.OpenComponent<MessageBox>(133);
            builder.AddComponentReferenceCapture(134, __value => MessageBox = (MessageBox)__value);
            builder.CloseComponent();
            builder.AddMarkupContent(135, "\r\n");
            builder.OpenComponent<ToastProvider>(136);
            builder.AddComponentReferenceCapture(137, __value => Toast = (ToastProvider)__value);
            builder.CloseComponent();
            builder.AddMarkupContent(138, "\r\n");
            builder.OpenComponent<EvrakKopyala>(139);
            builder.AddComponentReferenceCapture(140, __value => EvrakKopyala = (EvrakKopyala)__value);
            builder.CloseComponent();
            builder.AddMarkupContent(141, "\r\n");
            builder.OpenComponent<Client.Pages.SatisDagitim.Components.KayitSayisi>(142);
            builder.AddComponentReferenceCapture(143, __value => KayitSayisi = (Client.Pages.SatisDagitim.Components.KayitSayisi)__value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds the filter panel fragment that GridViewTemplate shows. Values chosen here reach
        /// the server only through gridViewTemplate.GetFilters(false), which the data source calls
        /// on every request and the record count item calls when clicked. Item lists come from
        /// FilterCache, so they are empty when the cache request in OnInitialized failed.
        /// </summary>
        private void BuildFilters(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DateFilterComponent>(25);
            builder.AddComponentParameter(26, "Caption", (string)Localizer["tarih"]);
            builder.AddComponentParameter(27, "Name", "Tarih");
            builder.CloseComponent();
            builder.AddMarkupContent(28, "\r\n                        ");
            builder.OpenComponent<CustomFilterComponent<KeyValuePair<int, string>>>(29);
            // Both approval states are items and also defaults, so approved and unapproved orders
            // are both selected at first. Example: unticking value 0 leaves only key 1 in the
            // filter.
            builder.AddComponentParameter(30, "Items", new Dictionary<int, string> { { 1, Localizer["onayli"].Value }, { 0, Localizer["onaysiz"].Value } }.ToList());
            builder.AddComponentParameter(31, "DefaultValues", new List<KeyValuePair<int, string>> { new(1, Localizer["onayli"].Value), new(0, Localizer["onaysiz"].Value) });
            builder.AddComponentParameter(32, "TextFieldName", "Value");
            builder.AddComponentParameter(33, "ValueFieldName", "Key");
            builder.AddComponentParameter(34, "Caption", Localizer["onaydurumu"].Value);
            builder.AddComponentParameter(35, "Name", "onay");
            builder.CloseComponent();
            builder.AddMarkupContent(36, "\r\n                        ");
            builder.OpenComponent<CustomFilterComponent<KeyValuePair<int, string>>>(37);
            // All three channel values are preselected, so no channel is excluded until the user
            // removes one.
            builder.AddComponentParameter(38, "Items", new Dictionary<int, string> { { 0, Localizer["r1"].Value }, { 1, Localizer["b2c"].Value }, { 2, Localizer["web"].Value } }.ToList());
            builder.AddComponentParameter(39, "DefaultValues", new Dictionary<int, string> { { 0, Localizer["r1"].Value }, { 1, Localizer["b2c"].Value }, { 2, Localizer["web"].Value } }.ToList());
            builder.AddComponentParameter(40, "TextFieldName", "Value");
            builder.AddComponentParameter(41, "ValueFieldName", "Key");
            builder.AddComponentParameter(42, "Caption", Localizer["sipariskanali"].Value);
            builder.AddComponentParameter(43, "Name", "sipkanal");
            builder.CloseComponent();
            builder.AddMarkupContent(44, "\r\n                        ");
            builder.OpenComponent<CustomFilterComponent<KeyValuePair<int, string>>>(45);
            // A single-select filter with five states, whose default is key 0 rather than a list
            // of defaults because MultipleSelect is false below.
            builder.AddComponentParameter(46, "Items", new Dictionary<int, string>
            {
                { 0, Localizer["tumu"].Value },
                { 1, Localizer["kapananlar"].Value },
                { 2, Localizer["kapanmayanlar"].Value },
                { 3, Localizer["hepsikapali"].Value },
                { 4, Localizer["hepsiacik"].Value }
            }.ToList());
            builder.AddComponentParameter(47, "DefaultValue", new KeyValuePair<int, string>(0, Localizer["tumu"].Value));
            builder.AddComponentParameter(48, "TextFieldName", "Value");
            builder.AddComponentParameter(49, "ValueFieldName", "Key");
            builder.AddComponentParameter(50, "Caption", Localizer["durum"].Value);
            builder.AddComponentParameter(51, "Name", "durum");
            builder.AddComponentParameter(52, "MultipleSelect", false);
            builder.CloseComponent();
            builder.AddMarkupContent(53, "\r\n                        ");
            builder.OpenComponent<CustomFilterComponent<SubeModel>>(54);
            // Called twice, so Items and DefaultValues are two separate lists holding the same
            // branches. Every branch is therefore selected at first, while the warehouse and staff
            // filters below start with no defaults.
            builder.AddComponentParameter(55, "Items", GetFilterValues<SubeModel>("sube"));
            builder.AddComponentParameter(56, "DefaultValues", GetFilterValues<SubeModel>("sube"));
            builder.AddComponentParameter(57, "Caption", (string)Localizer["sube"]);
            builder.AddComponentParameter(58, "Name", "sube");
            builder.AddComponentParameter(59, "TextFieldName", "adi");
            builder.AddComponentParameter(60, "ValueFieldName", "id");
            builder.CloseComponent();
            builder.AddMarkupContent(61, "\r\n                        ");
            builder.OpenComponent<CustomFilterComponent<AmbarModel>>(62);
            builder.AddComponentParameter(63, "Items", GetFilterValues<AmbarModel>("depo"));
            builder.AddComponentParameter(64, "Caption", (string)Localizer["depo"]);
            builder.AddComponentParameter(65, "Name", "ambar");
            builder.AddComponentParameter(66, "TextFieldName", "adi");
            builder.AddComponentParameter(67, "ValueFieldName", "id");
            builder.CloseComponent();
            builder.AddMarkupContent(68, "\r\n                        ");
            builder.OpenComponent<CustomFilterComponent<PersonelModel>>(69);
            builder.AddComponentParameter(70, "Items", GetFilterValues<PersonelModel>("personel"));
            builder.AddComponentParameter(71, "Caption", (string)Localizer["personel"]);
            builder.AddComponentParameter(72, "Name", "PersonelAdi");
            builder.AddComponentParameter(73, "TextFieldName", "a_adi");
            builder.AddComponentParameter(74, "ValueFieldName", "a_id");
            builder.CloseComponent();
            builder.AddMarkupContent(75, "\r\n                        ");
            // A range filter that opens the CariAra page to pick a value. It receives the shared
            // callback list and this page as CurrentPage, so a record picked in that page comes
            // back through OnPopupItemSelected.
            builder.OpenComponent<PageRangeFilterComponent<CariModel, Client.Pages.FinansYonetimi.Cari.CariAra>>(76);
            builder.AddComponentParameter(77, "Caption", (string)Localizer["carikod"]);
            builder.AddComponentParameter(78, "Name", "cari");
            builder.AddComponentParameter(79, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(80, "CurrentPage", (ITabLayoutPage)this);
            builder.AddComponentParameter(81, "TextFieldName", "kod");
            builder.CloseComponent();
            builder.AddMarkupContent(82, "\r\n                        ");
            builder.OpenComponent<PageRangeFilterComponent<StokModel, Client.Pages.Stok.StokAra>>(83);
            builder.AddComponentParameter(84, "Caption", (string)Localizer["stokkod"]);
            builder.AddComponentParameter(85, "Name", "stok");
            builder.AddComponentParameter(86, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(87, "CurrentPage", (ITabLayoutPage)this);
            builder.AddComponentParameter(88, "TextFieldName", "kod");
            builder.CloseComponent();
            builder.AddMarkupContent(89, "\r\n                        ");
            builder.OpenComponent<CustomFilterComponent<string>>(90);
            // The "carihg" entry holds plain strings rather than JSON objects, so it is cast to
            // string directly instead of going through GetFilterValues. If the entry or its values
            // are missing, the filter gets an empty list.
            builder.AddComponentParameter(91, "Items", FilterCache.FirstOrDefault(l => l.adi == "carihg")?.degerleri?.Cast<string>().ToList() ?? new List<string>());
            builder.AddComponentParameter(92, "Caption", (string)Localizer["carihesapgrubu"]);
            builder.AddComponentParameter(93, "Name", "carihg");
            builder.CloseComponent();
            builder.AddMarkupContent(94, "\r\n                        ");
            builder.OpenComponent<CustomFilterComponent<GruplarModel>>(95);
            builder.AddComponentParameter(96, "Items", GetFilterValues<GruplarModel>("ozelkod1"));
            builder.AddComponentParameter(97, "Caption", (string)Localizer["ozelkod1"]);
            builder.AddComponentParameter(98, "Name", "ozelkod1");
            builder.AddComponentParameter(99, "TextFieldName", "adi");
            builder.AddComponentParameter(100, "ValueFieldName", "id");
            builder.CloseComponent();
            builder.AddMarkupContent(101, "\r\n                        ");
            builder.OpenComponent<CustomFilterComponent<GruplarModel>>(102);
            builder.AddComponentParameter(103, "Items", GetFilterValues<GruplarModel>("ozelkod2"));
            builder.AddComponentParameter(104, "Caption", (string)Localizer["ozelkod2"]);
            builder.AddComponentParameter(105, "Name", "ozelkod2");
            builder.AddComponentParameter(106, "TextFieldName", "adi");
            builder.AddComponentParameter(107, "ValueFieldName", "id");
            builder.CloseComponent();
            builder.AddMarkupContent(108, "\r\n                        ");
            builder.OpenComponent<CustomFilterComponent<GruplarModel>>(109);
            builder.AddComponentParameter(110, "Items", GetFilterValues<GruplarModel>("ozelkod3"));
            builder.AddComponentParameter(111, "Caption", (string)Localizer["ozelkod3"]);
            builder.AddComponentParameter(112, "Name", "ozelkod3");
            builder.AddComponentParameter(113, "TextFieldName", "adi");
            builder.AddComponentParameter(114, "ValueFieldName", "id");
            builder.CloseComponent();
            builder.AddMarkupContent(115, "\r\n                        ");
            builder.OpenComponent<CustomFilterComponent<GruplarModel>>(116);
            builder.AddComponentParameter(117, "Items", GetFilterValues<GruplarModel>("ozelkod4"));
            builder.AddComponentParameter(118, "Caption", (string)Localizer["ozelkod4"]);
            builder.AddComponentParameter(119, "Name", "ozelkod4");
            builder.AddComponentParameter(120, "TextFieldName", "adi");
            builder.AddComponentParameter(121, "ValueFieldName", "id");
            builder.CloseComponent();
        }

        /// <summary>
        /// Finds the first cache entry whose adi equals the argument, casts each value to JObject
        /// and converts it to T with ToObject. If the entry is missing or its degerleri is null,
        /// the method returns an empty list. A value that is not a JObject makes the cast throw.
        /// Example: "depo" yields a new list of AmbarModel on every call.
        /// </summary>
        private List<T> GetFilterValues<T>(string adi)
        {
            return FilterCache.FirstOrDefault(l => l.adi == adi)?.degerleri?.Cast<JObject>().Select(l => l.ToObject<T>()!).ToList() ?? new List<T>();
        }

        /// <summary>
        /// Columns are built first so that the first render already has them. The filter cache
        /// request then returns its result without await, blocking initialization until it
        /// completes.
        /// </summary>
        protected override void OnInitialized()
        {
            InitializeColumnConfigs();

            var filterCacheRequest = Api.Send<List<FiltreDegerListesi>>(EndPoints.SiparisFiltreListesi);
            // FilterCache is replaced only when the status is 200 and DURUM equals the success
            // message. In any other case it stays the empty list it was created with, and every
            // cache-driven filter shows no items.
            if (filterCacheRequest.Status == HttpStatusCode.OK)
            {
                if (filterCacheRequest.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                {
                    // A successful response with a null ICERIK still leaves an empty list, so the
                    // filter code never sees a null cache.
                    FilterCache = filterCacheRequest.Response.ICERIK ?? new();
                }
            }

            base.OnInitialized();
        }

        /// <summary>
        /// An expression-bodied property, so a new config is built on every read, which means on
        /// every render. The height depends on FromPopup at that moment. Multiple selection is what
        /// lets delete and the footer copy and print work on more than one selected row.
        /// </summary>
        protected GridConfig GridConfig => new()
        {
            Id = "grid-alinansiparisler-ara",
            Height = FromPopup ? $"calc(80vh - 110px);" : "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = true,
            ShowCommandColumn = true,
            ShowRowContextMenu = true,
            SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.Multiple
        };

        /// <summary>
        /// Adds the open-document command column, then the data columns with a running index. Only
        /// the first eight data columns are visible and the rest are added hidden. Because every
        /// visible label is a Localizer lookup, the headers follow the current culture at the time
        /// this method runs.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var builder = new GridColumnsBuilder();
            int index = 0;

            builder.AddOpenDocumentCommandColumn(0);
            // Tarih is the first sort column and sorts in descending order, so the newest dates
            // come first unless the user changes the sort.
            builder.AddReadOnlyColumn(Localizer["tarih"], "Tarih", index++).MinWidth(90).SortOrder(Client.Components.General.Y_Grid.GridColumnSortOrder.Descending).SortIndex(0);
            builder.AddReadOnlyColumn(Localizer["belgeno"], "BelgeNo", index++).Width("auto").MinWidth(90);
            builder.AddReadOnlyColumn(Localizer["islemno"], "Kod", index++).Width("auto").MinWidth(90);
            builder.AddReadOnlyColumn(Localizer["chkodu"], "CariKodu", index++).Width("auto").MinWidth(90);
            builder.AddReadOnlyColumn(Localizer["chadi"], "CariAdi", index++).Width("auto").MinWidth(90);
            builder.AddReadOnlyColumn(Localizer["belgeaciklamasi"], "Aciklama", index++).Width("auto").MinWidth(90);
            // N2 shows two decimals with group separators, so 1234.5 is shown as 1,234.50 under an
            // English culture.
            builder.AddReadOnlyColumn(Localizer["tutar"], "ToplamTutar", index++).Width("auto").MinWidth(90).AlignRight().Format("N2");
            builder.AddCheckboxColumn(Localizer["onay"], "Kesin", index++).Width("auto").MinWidth(90);
            // Tur and Id are hidden, but the row objects still carry them. Opening, copying,
            // printing and deleting read these values from the model properties rather than from
            // the columns.
            builder.AddReadOnlyColumn(Localizer["evrakturu"], "Tur", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["evrakid"], "Id", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["cyan"], "Cyansit", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["syan"], "Syansit", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["toplamkapanan"], "TopKapama", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["toplammiktar"], "TopMiktar", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddCheckboxColumn(Localizer["onay"], "Kapat", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["subeadi"], "SubeAdi", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["depokodu"], "DepoKodu", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["depoadi"], "DepoAdi", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["webonay"], "WebOnay", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["toplamkalan"], "TopKalan", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddCheckboxColumn(Localizer["gelsip"], "GelenSiparis", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["siparischadi"], "FaturaCari", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["siparischadres1"], "FaturaAdres1", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["siparischadres2"], "FaturaAdres2", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["siparischvd"], "FaturaVergiDairesi", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["siparischvno"], "FaturaVergiNo", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["siparisdurumu"], "SiparisKanal", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["sevkiyatchadi"], "SevkCari", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["sevkiyatchadres1"] + " 1", "SevkAdres1", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["sevkiyatchadres1"] + " 2", "SevkAdres2", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["sevkiyatschvd"], "SevkVergiDairesi", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["sevkiyatschvno"], "SevkVergiNo", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["odemesekli"], "Odenecek", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["sevkiyatsekli"], "SevkEdilecek", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["ambalajsekli"], "Ambalajlanacak", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["nakliyasekli"], "NakliyeEdilecek", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["sipariskanali"], "SiparisKanal", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["dovizturu"], "DovizKodu", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["dovizkuru"], "DovizKuru", index++).Width("auto").MinWidth(90).AlignRight().Hidden();
            builder.AddReadOnlyColumn(Localizer["doviztutar"], "DovizTutari", index++).Width("auto").MinWidth(90).AlignRight().Hidden().Format("N2");
            builder.AddReadOnlyColumn(Localizer["dovizid"], "DovizId", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["teslimtarihi"], "TeslimTarihi", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["ekleyenkullanici"], "CuserAdi", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["eklemetarihi"], "OlusturmaTarihi", index++).Width("auto").MinWidth(90).Hidden();
            // Formatted as time of day, so a value of 14:05:09 is shown as "14:05:09" instead of a
            // full date-time.
            builder.AddReadOnlyColumn(Localizer["eklemezamani"], "OlusturmaSaati", index++).Width("auto").MinWidth(90).Hidden().Format("HH:mm:ss");
            builder.AddReadOnlyColumn(Localizer["duzenleyenkullanici"], "MuserAdi", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["duzenlemetarihi"], "GuncellemeTarihi", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["duzenlemezamani"], "GuncellemeSaati", index++).Width("auto").MinWidth(90).Hidden().Format("HH:mm:ss");
            builder.AddReadOnlyColumn(Localizer["carivergid"], "CariVD", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["carivno"], "CariVN", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["personel"], "PersonelAdi", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["kdvharictutar"], "KdvHaricTutar", index++).Width("auto").MinWidth(90).AlignRight().Hidden().Format("N2");
            builder.AddReadOnlyColumn(Localizer["referansno"], "MsipNo", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["projeadi"], "proje_adi", index++).Width("auto").MinWidth(90).Hidden();
            builder.AddReadOnlyColumn(Localizer["projekodu"], "proje_kod", index++).Width("auto").MinWidth(90).Hidden();

            GridColumns = builder.Build();
        }


        /// <summary>
        /// Runs when the tab layout creates the page. It sets UretimPopup from the parameters and
        /// stores the footer as a fragment that is evaluated later, so the permission checks and
        /// the UretimPopup test inside it run at footer render time, not here.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            // When Parameters is null or has no SiparistenUretim key, FirstOrDefault returns a
            // default pair whose Value is null, and the ?? turns that into false. A stored value
            // that is not a bool makes the cast throw.
            if ((bool)(e.Parameters?.FirstOrDefault(l => l.Key == "SiparistenUretim").Value ?? false))
            {
                UretimPopup = true;
            }
            // Takes the footer context but builds the same content for any context. Setting Title
            // here means the localized title only replaces the default text once the footer
            // renders.
            _footerFragment = (context) => builder =>
            {
                Title = Localizer["alinansiparisler"];
                builder.OpenComponent<DxContextMenu>(144);
                builder.AddComponentParameter(145, "CssClass", "fs-4 mb-6");
                // Positions this menu relative to an element found by that CSS selector instead of
                // the clicked button.
                builder.AddComponentParameter(146, "PositionTarget", "#section-Overview .target-container");
                builder.AddAttribute(147, "Items", (RenderFragment)(builder2 =>
                {
                    builder2.OpenComponent<DxContextMenuItem>(148);
                    builder2.AddComponentParameter(149, "Text", (string)Localizer["alinansiparisler"]);
                    builder2.AddComponentParameter(150, "IconCssClass", "menu-icon-sort-by menu-icon");
                    builder2.AddComponentParameter(151, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, async () =>
                    {
                        await siparisAc();
                    }));
                    builder2.CloseComponent();
                    builder2.AddMarkupContent(152, "\r\n                    ");
                    builder2.OpenComponent<DxContextMenuItem>(153);
                    builder2.AddComponentParameter(154, "Text", (string)Localizer["satisiadesiparisi"]);
                    builder2.AddComponentParameter(155, "IconCssClass", "menu-icon-sort-by menu-icon");
                    builder2.AddComponentParameter(156, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, async () =>
                    {
                        // Opens AlinanSiparislerYeni with tur 126 and the default id of 0, whereas
                        // the first item uses the defaults tur 33 and id 0.
                        await siparisAc(126);
                    }));
                    builder2.CloseComponent();
                }));
                builder.AddComponentReferenceCapture(157, __value => FooterAddContextMenu_FaturaOlustur = (DxContextMenu)__value);
                builder.CloseComponent();
                builder.OpenComponent<DxContextMenu>(158);
                builder.AddComponentParameter(159, "CssClass", "fs-4 mb-6");
                builder.AddAttribute(160, "Items", (RenderFragment)(builder2 =>
                {
                    builder2.OpenComponent<DxContextMenuItem>(161);
                    builder2.AddComponentParameter(162, "Text", (string)Localizer["satinalmasiparisi"]);
                    // Copies only the first selected row into type 34, and the next item copies
                    // into type 33. With no selection, an error toast is shown instead.
                    builder2.AddComponentParameter(163, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => BelgeKopyala(34)));
                    builder2.AddComponentParameter(164, "IconCssClass", "menu-icon-sort-by menu-icon");
                    builder2.CloseComponent();
                    builder2.AddMarkupContent(165, "\r\n                    ");
                    builder2.OpenComponent<DxContextMenuItem>(166);
                    builder2.AddComponentParameter(167, "Text", (string)Localizer["satissiparisi"]);
                    builder2.AddComponentParameter(168, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => BelgeKopyala(33)));
                    builder2.AddComponentParameter(169, "IconCssClass", "menu-icon-sort-by menu-icon");
                    builder2.CloseComponent();
                }));
                builder.AddComponentReferenceCapture(170, __value => FooterAddContextMenu_BelgeKopyala = (DxContextMenu)__value);
                builder.CloseComponent();
                builder.OpenElement(171, "div");
                builder.AddAttribute(172, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                // Both the add button and its down-arrow menu trigger are left out of the tree
                // without the add permission, and each button also receives the same permission
                // key.
                if (permissionManager.HasPermission("SatisDagitim.AlinanSiparisler.Ekle"))
                {
                    builder.OpenElement(173, "div");
                    builder.AddAttribute(174, "class", "d-flex flex-nowrap flex-row input-group me-2 pe-2 w-70px hover-elevate-up");
                    builder.OpenComponent<QuavinexTooltipButton>(175);
                    builder.AddComponentParameter(176, "TooltipText", (string)Localizer["yenisiparisekle"]);
                    builder.AddComponentParameter(177, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control p-2");
                    builder.AddComponentParameter(178, "IconCssClass", "fas fa-plus fs-4");
                    builder.AddComponentParameter(179, "Permission", "SatisDagitim.AlinanSiparisler.Ekle");
                    builder.AddComponentParameter(180, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                    {
                        await siparisAc();
                    }));
                    builder.CloseComponent();
                    builder.AddMarkupContent(181, "\r\n                        ");
                    builder.OpenComponent<QuavinexTooltipButton>(182);
                    builder.AddComponentParameter(183, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control p-2");
                    builder.AddComponentParameter(184, "IconCssClass", "fas fa-angle-down fs-4");
                    builder.AddComponentParameter(185, "Permission", "SatisDagitim.AlinanSiparisler.Ekle");
                    builder.AddComponentParameter(186, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async (MouseEventArgs c) =>
                    {
                        // Opens the first context menu at the mouse event's position. The menu is
                        // captured earlier in this same fragment, so it exists by the time a click
                        // can happen.
                        await FooterAddContextMenu_FaturaOlustur.ShowAsync(c);
                    }));
                    builder.CloseComponent();
                    builder.CloseElement();
                }
                builder.OpenComponent<QuavinexTooltipButton>(187);
                builder.AddComponentParameter(188, "TooltipText", (string)Localizer["yenile"]);
                builder.AddComponentParameter(189, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(190, "IconCssClass", "fas fa-repeat fs-4");
                // Because the callback is bound to this component, Blazor re-renders it after
                // LoadGridData returns, which hands the new data source to the grid without an
                // explicit StateHasChanged.
                builder.AddComponentParameter(191, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
                builder.CloseComponent();
                builder.AddMarkupContent(192, "\r\n                ");
                builder.OpenComponent<QuavinexTooltipButton>(193);
                builder.AddComponentParameter(194, "TooltipText", (string)Localizer["yazdir"]);
                builder.AddComponentParameter(195, "CssClass", "d-none d-md-inline-flex w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(196, "IconCssClass", "fas fa-print fs-4");
                builder.AddComponentParameter(197, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // Prints only the last selected row. With no selection or no grid, null is
                    // passed and Yazdir returns without any message.
                    var gridAciklar = grid?.GetSelectedDatas<AlinanSiparisListResultModel>();
                    var grid1 = gridAciklar?.LastOrDefault();
                    await Yazdir(grid1);
                }));
                builder.CloseComponent();
                builder.AddMarkupContent(198, "\r\n                ");
                builder.OpenComponent<QuavinexTooltipButton>(199);
                builder.AddComponentParameter(200, "TooltipText", (string)Localizer["kopyala"]);
                builder.AddComponentParameter(201, "CssClass", "d-none d-md-inline-flex w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(202, "IconCssClass", "fas fa-copy fs-4");
                builder.AddComponentParameter(203, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, (MouseEventArgs f) =>
                {
                    // If the copy menu has not been captured yet, a completed task is returned so
                    // the click does nothing instead of throwing.
                    return FooterAddContextMenu_BelgeKopyala?.ShowAsync(f) ?? Task.CompletedTask;
                }));
                builder.CloseComponent();
                builder.AddMarkupContent(204, "\r\n                ");
                builder.OpenComponent<QuavinexTooltipButton>(205);
                builder.AddComponentParameter(206, "TooltipText", (string)Localizer["sil"]);
                builder.AddComponentParameter(207, "CssClass", "d-none d-md-inline-flex w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(208, "IconCssClass", "fas fa-trash-alt fs-4");
                builder.AddComponentParameter(209, "Permission", "SatisDagitim.AlinanSiparisler.Sil");
                // The delete button carries the delete permission key, while the add buttons above
                // are removed from the tree entirely without their own permission.
                builder.AddComponentParameter(210, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteSelectedItems));
                builder.CloseComponent();
                builder.AddMarkupContent(211, "\r\n                ");
                builder.OpenComponent<QuavinexTooltipButton>(212);
                builder.AddComponentParameter(213, "TooltipText", (string)Localizer["kapat"]);
                builder.AddComponentParameter(214, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(215, "IconCssClass", "fas fa-times fs-4");
                builder.AddComponentParameter(216, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // Closes this page through the tab layout, passing true as the second
                    // argument. Nothing happens when no layout is available.
                    var layout = TabPageManager.GetTabLayout();
                    if (layout != null)
                    {
                        await layout.ClosePage(this, true);
                    }
                }));
                builder.CloseComponent();
                // Shown only when the page was opened with SiparistenUretim set. Clicking it
                // passes the current selection back through the layout's popup data channel.
                if (UretimPopup)
                {
                    builder.OpenComponent<QuavinexTooltipButton>(217);
                    builder.AddComponentParameter(218, "TooltipText", (string)Localizer["uretimemirleriniolustur"]);
                    builder.AddComponentParameter(219, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    builder.AddComponentParameter(220, "IconCssClass", "fas fa-check-double fs-4");
                    builder.AddComponentParameter(221, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, SiparistenUretimOlustur));
                    builder.CloseComponent();
                }
                builder.CloseElement();
            };
        }

        /// <summary>
        /// On the first render the grid reference has just been captured, so the data source is
        /// created then and StateHasChanged renders again to pass both the data source and
        /// grid.GridRef down. The mobile list loads its own data at the same point, but only once
        /// its reference exists.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                LoadGridData();
                StateHasChanged();
                if (firstRender && this.alinanSiparisMobil != null)
                {
                    alinanSiparisMobil?.LoadMobileData();
                }
            }
            base.OnAfterRender(firstRender);
        }

        /// <summary>
        /// Creates a new server-paged data source for the list endpoint. The grid calls the loader
        /// delegate with a request URL and a cancellation token. The delegate shows the loading
        /// panel, reads the current token and filters, runs the HTTP request through GridHelper,
        /// updates the grid's item count and returns the response stream. Calling this again
        /// discards the previous source.
        /// </summary>
        protected virtual void LoadGridData()
        {
            string userToken = ((CustomAuthStateProvider)authProvider).UserToken!;
            var uri = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + "/siparis/siparislistpager");
            var httpClient = Api.GetHttpClient(userToken);
            AlinanSiparislerDataSource = new GridDevExtremeDataSource<AlinanSiparisListResultModel>(
                   async (url, cancellationToken) =>
                   {
                       // The loader body runs on a thread-pool thread through Task.Run. For that
                       // reason every StateHasChanged inside it goes through InvokeAsync, which
                       // moves the call onto the component's dispatcher.
                       return await Task.Run(async () =>
                       {
                           LoadingPanelVisible = true;
                           await InvokeAsync(StateHasChanged);
                           // The token and client are read again on every request, so a token
                           // refreshed after the page loaded is used for later pages.
                           string userToken = ((CustomAuthStateProvider)authProvider).UserToken!;
                           var httpClient = Api.GetHttpClient(userToken);
                           // The filters are read at request time, so each page, sort or refresh
                           // request sends whatever the filter panel holds at that moment. When
                           // gridViewTemplate is not captured yet, null is passed.
                           List<Filtre>? filters = gridViewTemplate?.GetFilters(false);
                           var res = await Client.Utilities.GridHelper.ExecuteDataSourceHttpRequest(url, cancellationToken, httpClient, filters, grid?.GridRef);
                           // ItemCount is set only when totalCount is not -1, and only when both
                           // the grid and its GridRef exist at the moment the response arrives.
                           if (res.totalCount != -1)
                           {
                               if (grid != null)
                               {
                                   if (grid.GridRef != null)
                                   {
                                       grid.GridRef.ItemCount = res.totalCount;
                                   }
                               }
                           }
                           // The panel is hidden only when GridHelper confirms this URL as the
                           // request that ends loading. Otherwise it stays visible after this
                           // response and waits for a later request.
                           if (Client.Utilities.GridHelper.CheckRequestLoadingState(url))
                           {
                               LoadingPanelVisible = false;
                           }
                           await InvokeAsync(StateHasChanged);
                           return res.stream;
                       });
                   },
                   uri
            );

            // Load errors are passed to GridHelper.GridException together with the navigation
            // manager instead of surfacing through the grid.
            AlinanSiparislerDataSource.ExceptionHandler = (DevExpress.Blazor.GridCustomDataSourceExceptionHandlerArgs e) =>
            {
                Client.Utilities.GridHelper.GridException(Navigation, e);
            };
        }

        /// <summary>
        /// Without the view permission the double-click does nothing. Otherwise the row at the
        /// clicked visible index opens in an AlinanSiparislerYeni page with its own Tur and Id.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            if (!permissionManager.HasPermission("SatisDagitim.AlinanSiparisler.Goruntule")) return;
            await Task.Delay(0);
            // The local variable shadows the grid field, so the field is reached explicitly
            // through this.grid.
            var grid = this.grid?.GetDataItem(e.VisibleIndex) as AlinanSiparisListResultModel;
            if (grid != null)
            {
                await siparisAc(grid.Tur, grid.Id);
            }
        }

        /// <summary>
        /// Used with no arguments by the add buttons, which therefore pass tur 33 and id 0. When
        /// there is no tab layout, nothing opens and no message is shown.
        /// </summary>
        private async Task siparisAc(int tur = 33, int id = 0)
        {
            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
            {
                await layout.OpenPage<AlinanSiparislerYeni>(("id", id), ("tur", tur));
            }
        }

        /// <summary>
        /// Takes the whole row model and is used by the mobile list's "open" action, with the same
        /// Id and Tur mapping as the overload above.
        /// </summary>
        private async Task siparisAc(AlinanSiparisListResultModel siparis)
        {
            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
            {
                await layout.OpenPage<AlinanSiparislerYeni>(("id", siparis.Id), ("tur", siparis.Tur));
            }
        }

        /// <summary>
        /// Copies the first selected row only, sending its Id and Tur along with the requested type
        /// as yenitur. Example: with three rows selected and tur 33, the copy page opens for the
        /// first row with yenitur 33. An empty or missing selection shows an error toast.
        /// </summary>
        private async Task BelgeKopyala(int tur)
        {
            var dataArray = grid?.GetSelectedDatas<AlinanSiparisListResultModel>();
            if (dataArray == null || dataArray.Count == 0)
            {
                Toast?.ShowError(Localizer["satirseciniz"]);
                return;
            }

            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
            {
                await layout.OpenPage<AlinanSiparislerKopyala>(
                    ("id", dataArray.First().Id),
                    ("tur", dataArray.First().Tur),
                    ("yenitur", tur));
            }
        }

        /// <summary>
        /// Used by the mobile "backup" action. It passes the row's own Tur both as tur and as
        /// yenitur.
        /// </summary>
        private async Task BelgeKopyala(AlinanSiparisListResultModel siparis)
        {
            if (siparis == null)
            {
                Toast?.ShowError(Localizer["satirseciniz"]);
                return;
            }

            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
            {
                await layout.OpenPage<AlinanSiparislerKopyala>(
                    ("id", siparis.Id),
                    ("tur", siparis.Tur),
                    ("yenitur", siparis.Tur));
            }
        }

        /// <summary>
        /// Used by the grid's context menu. It copies the row at the given visible index, not the
        /// selection, and shows an error toast if no row is found there.
        /// </summary>
        private async Task BelgeKopyala(int visibleIndex, int tur)
        {
            var siparis = grid?.GetDataItem(visibleIndex) as AlinanSiparisListResultModel;
            if (siparis == null)
            {
                Toast?.ShowError(Localizer["satirseciniz"]);
                return;
            }

            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
            {
                await layout.OpenPage<AlinanSiparislerKopyala>(
                    ("id", siparis.Id),
                    ("tur", siparis.Tur),
                    ("yenitur", tur));
            }
        }

        /// <summary>
        /// A null model does nothing. A row whose Kesin is false shows an error toast and stops.
        /// Otherwise the FaturaRaporu page opens with this page and false as leading arguments,
        /// followed by the row's id and tur and rapor_id 27.
        /// </summary>
        protected virtual async Task Yazdir(AlinanSiparisListResultModel? model)
        {
            if (model != null)
            {
                if (model.Kesin == false)
                {
                    Toast?.ShowError((string)Localizer["onaylanmamisbelgeyazdirilamaz"]);
                    return;
                }
                TabPageLayout? tabPageManager = TabPageManager.GetTabLayout();
                if (tabPageManager != null)
                {

                    await tabPageManager.OpenPage<Client.Pages.SatisDagitim.Fatura.Raporlar.FaturaRaporu>(
                        this,
                        false,
                        ("id", model.Id),
                        ("tur", model.Tur),
                        ("rapor_id", 27));
                }
            }
        }

        /// <summary>
        /// Deletes the selected rows one request at a time after confirmation. Rows with Kesin set
        /// are skipped with a message, while the others count as deleted only on a successful
        /// response. Example: with three rows, where one is approved and one fails, the toast shows
        /// "1/3" followed by two error lines. The mobile list and grid reload afterwards.
        /// </summary>
        protected virtual async Task DeleteSelectedItems()
        {
            var selectedDatas = grid?.GetSelectedDatas<AlinanSiparisListResultModel>();
            if (selectedDatas == null)
            {
                Toast?.ShowError((string)Localizer["satirseciniz"]);
                return;
            }

            // The question dialog's answer decides everything. Any answer other than Yes leaves
            // all rows untouched and shows no toast.
            var result = await MessageBox?.ShowQuestion((string)Localizer["silmekistediginizdeneminmisiniz"], "Soru")!;
            if (result == DialogResult.Yes)
            {
                int successCount = 0;
                string errors = "";
                foreach (var data in selectedDatas)
                {
                    if (data.Kesin)
                    {
                        errors += $"{data.Kod} {Localizer["silinemedionaylibelgesilinemez"]}.<br />";
                        continue;
                    }

                    // Each delete is a separate blocking call. A failure on one row is recorded
                    // and the loop continues with the next.
                    var result2 = Api.Send<bool>(EndPoints.DeleteSiparis, ("tur", data.Tur.ToString()), ("id", data.Id.ToString()));
                    // Success requires status 200, a non-null response and a DURUM equal to the
                    // success message. Anything else adds that row's Kod and the server's MESAJ to
                    // the error text.
                    if (result2.Status == HttpStatusCode.OK && result2.Response != null &&
                        result2.Response.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                    {
                        successCount++;
                    }
                    else
                    {
                        errors += $"{data.Kod} {Localizer["silinemedi"]}, {result2.Response?.MESAJ}.<br />";
                    }
                }

                // Both views are refreshed whatever the outcome, because deletions that succeeded
                // before a failure still removed those rows.
                alinanSiparisMobil?.LoadMobileData();
                if (successCount == selectedDatas.Count)
                {
                    Toast?.ShowSuccess((string)Localizer["belgelerbasariylasilindi"]);
                }
                else
                {
                    Toast?.ShowError($"{successCount}/{selectedDatas.Count} {Localizer["adetbelgesilindi"]}<br />{errors}");
                }
                grid?.Reload();
            }
        }

        /// <summary>
        /// The single-row delete used by the mobile list. It asks for confirmation before the null
        /// check, and afterwards it reloads only the mobile list, not the grid.
        /// </summary>
        protected virtual async Task DeleteSelectedItems(AlinanSiparisListResultModel siparis)
        {
            var result = await MessageBox?.ShowQuestion((string)Localizer["silmekistediginizdeneminmisiniz"], "Soru")!;
            if (result == DialogResult.Yes)
            {
                if (siparis == null)
                {
                    Toast?.ShowError((string)Localizer["satirseciniz"]);
                    return;
                }

                int successCount = 0;
                string errors = "";
                // An approved row is never sent to the server. It only adds an error line, which
                // makes the toast read "0/1" with that line.
                if (siparis.Kesin)
                {
                    errors += $"{siparis.Kod} {Localizer["silinemedionaylibelgesilinemez"]}.<br />";
                }
                else
                {
                    var result2 = Api.Send<bool>(EndPoints.DeleteSiparis, ("tur", siparis.Tur.ToString()), ("id", siparis.Id.ToString()));
                    if (result2.Status == HttpStatusCode.OK && result2.Response != null &&
                        result2.Response.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                    {
                        successCount++;
                    }
                    else
                    {
                        errors += $"{siparis.Kod} {Localizer["silinemedi"]}, {result2.Response?.MESAJ}.<br />";
                    }
                }

                if (successCount == 1)
                {
                    Toast?.ShowSuccess((string)Localizer["belgelerbasariylasilindi"]);
                }
                else
                {
                    Toast?.ShowError($"{successCount}/1 {Localizer["adetbelgesilindi"]}<br />{errors}");
                }

                alinanSiparisMobil?.LoadMobileData();
            }
        }

        /// <summary>
        /// Takes the selected rows, or an empty list when there is no grid, closes the layout's
        /// popups and then sends the rows as popup data, in that order. It does nothing when there
        /// is no tab layout.
        /// </summary>
        protected async Task SiparistenUretimOlustur()
        {
            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
            {
                var data = grid?.GetSelectedDatas<AlinanSiparisListResultModel>() ?? new();
                await layout.ClosePopups();
                await layout.SendPopupData(data);
            }
        }

        public ITabLayoutPage Parent { get; set; } = null!;
        public Guid GUID { get; set; }
        /// <summary>
        /// Returns true for every instance. When the already open page is reached again,
        /// OnSinglePageAlreadyOpenOpened reloads the grid instead of building a new page.
        /// </summary>
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object?>? PageParameters { get; set; }
        private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;
        /// <summary>
        /// Backed by the fragment that OnCreatingPage assigns, so it is null until that method has
        /// run.
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment { get => _footerFragment; set => _footerFragment = value; }
        /// <summary>
        /// Read by BuildRenderTree for the container classes and by GridConfig for the grid height,
        /// so changing it takes effect on the next render.
        /// </summary>
        public bool FromPopup { get; set; } = false;

        public async Task OnSinglePageAlreadyOpenOpened(TabLayoutCreatingPageEventArgs e)
        {
            // Reloading the grid makes a reopened page show changes made elsewhere since it was
            // last displayed.
            grid?.Reload();
        }


        public async Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
        }
        /// <summary>
        /// Runs every registered range-filter callback with the picked item, awaiting each in turn,
        /// and then clears the list so a later pick does not reach stale callbacks. A callback that
        /// throws stops the loop before the list is cleared.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            foreach (var func in PageSelectBox_PopupSelectFunctions)
            {
                await func.Invoke(data);
            }
            PageSelectBox_PopupSelectFunctions.Clear();
        }


        public void Dispose()
        {

        }

        /// <summary>
        /// Routes the mobile list's action names "delete", "backup", "print" and "open" to the
        /// single-row methods. Any other name shows an error toast containing the action text.
        /// </summary>
        private async Task HandleItemClick((string action, AlinanSiparisListResultModel data) e)
        {
            switch (e.action)
            {
                case "delete":
                    await DeleteSelectedItems(e.data);
                    break;
                case "backup":
                    await BelgeKopyala(e.data);
                    break;
                case "print":
                    await Yazdir(e.data);
                    break;
                case "open":
                    await siparisAc(e.data);
                    break;
                default:
                    Toast?.ShowError($"Bilinmeyen işlem: {e.action}");
                    break;
            }
        }
    }
}
