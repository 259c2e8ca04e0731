/*
 * Runs a read-only stock analysis tab page for one stock record. It shows a filter bar (date range
 * and branches), three summary cards and three tabbed panels: documents, prices and inventory. Tab
 * switches and filter changes go through LoadData, which asks the StokAnalizGet endpoint for one
 * named section, either "giris" or a group-prefixed tab key such as "process_Faturalar". The
 * request carries the stock id and the current filters, and LoadData copies only that section into
 * the shared Model. BuildRenderTree reads Model, active_tabs, the three active-tab strings, the
 * loading flags and MaximizedSection on every render. stok_id is set only through Init, which
 * OnCreatingPage calls after parsing the "id" page parameter.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.FilterComponent;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Starterkit._keenthemes.libs;
using System.Net;

namespace Client.Pages.Stok.StokKart
{
    /// <summary>
    /// A tab-layout page component whose markup is built by hand in BuildRenderTree instead of a
    /// Razor template. It implements ITabLayoutPage so a tab layout can create it through
    /// OnCreatingPage and read its title, footer and popup hooks.
    /// </summary>
    public class StokAnaliz : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Injections

        [Inject] private ITabLayoutSessionManager sessionManager { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] private IStringLocalizer<Components.Resources.Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private System.Net.Http.HttpClient HttpClient { get; set; }
        /// <summary>
        /// Used twice: LoadData gets the hosting tab layout to close this page when a request
        /// fails, and KartAc gets it to open the stock card page.
        /// </summary>
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        /// <summary>
        /// The API client. OnCreatingPage passes it to ApiManager.GetSubeList for the branch list,
        /// and LoadData calls Api.Send against EndPoints.StokAnalizGet.
        /// </summary>
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private IKTTheme KTTheme { get; set; }

        #endregion

        #region Properties & Fields

        /// <summary>
        /// This literal is only the initial value; OnInitialized replaces it with the localized
        /// "stokanalizdetay" text.
        /// </summary>
        public string Title { get; set; } = "Stok Analiz Detay";
        /// <summary>
        /// Starts as null, and BuildRenderTree shows only a spinner until it is set. Init creates
        /// it, LoadData creates it again if it is still null, and FilterChanged replaces it with an
        /// empty instance. Each section's list stays null until its own request succeeds, and
        /// LoadData uses that null as the "not loaded yet" signal.
        /// </summary>
        private QUAVINEXModels.Models.Api.StokAnalizModel Model;
        /// <summary>
        /// The page declares a custom footer type and supplies the footer content through
        /// FooterFragment, which OnInitialized fills.
        /// </summary>
        public Components.Models.TabPageFooterType FooterType { get; set; } = Components.Models.TabPageFooterType.CUSTOM_FOOTER;
        /// <summary>
        /// The branch list is filled in OnCreatingPage. It is passed to the branch filter both as
        /// the selectable items and as the default values, so every branch starts selected as a
        /// default.
        /// </summary>
        protected List<QUAVINEXModels.Models.Api.SubeModel> subeList { get; set; } = new();

        /// <summary>
        /// The backing field for FooterFragment. It holds the fragment built in OnInitialized,
        /// which renders the "go to card" button.
        /// </summary>
        private RenderFragment<Components.Models.TabPageLayoutFooterCreatingContext> _footerFragment;

        /// <summary>
        /// Set by the reference capture at the end of BuildRenderTree, so it is null before the
        /// first render. LoadData calls it with ?. for that reason.
        /// </summary>
        public ToastProvider Toast { get; set; }
        /// <summary>
        /// Captured from the rendered GridViewTemplate component. LoadData serializes its
        /// GetFilters() result into the "filtre" query value. Before the first render the reference
        /// is null, and Newtonsoft serializes null as the text "null".
        /// </summary>
        public GridViewTemplate GridViewTemplate { get; set; }
        /// <summary>
        /// The id of the stock record being analysed. Init sets it, LoadData sends it as the "id"
        /// value, and KartAc passes it to the stock card page.
        /// </summary>
        public int stok_id { get; set; }

        // ITabLayoutPage
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public string Id { get; set; }
        public bool SinglePage { get; }
        public Components.Models.TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        public bool FromPopup { get; set; }
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new();

        public RenderFragment<Components.Models.TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }

        // ---------------------------------------------------------
        // UI STATE VARIABLES (SPLIT VERSION)
        // ---------------------------------------------------------

        // 1. Sol Panel Grupları (Process & Inventory)
        private string ActiveTabProcess = "Hareketler";
        /// <summary>
        /// Tab names without their group prefix. ChangeTabProcess, ChangeTabInventory and
        /// ChangeTabAnalyze add "process_", "inventory_" or "analyze_" to form the keys used by
        /// active_tabs and LoadData. The default tabs (Hareketler, Depo, FiyatDegisimi) have no
        /// case in LoadData's switch, because their data arrives with the "giris" section.
        /// </summary>
        private string ActiveTabInventory = "Depo";

        // 2. Sağ Panel Grupları (Analyze)
        private string ActiveTabAnalyze = "FiyatDegisimi"; // Varsayılan sağ

        /// <summary>
        /// Keys of every tab that has been selected at least once, such as "process_Faturalar". The
        /// render builds a tab's grid only after its key appears here. No shown code removes keys,
        /// so once a tab's grid exists it stays in the tree and is only hidden with d-none.
        /// </summary>
        public List<string> active_tabs { get; set; } = new();

        // Loading Flags (Split Tab Groups)
        private bool LoadingTabProcess = true;
        /// <summary>
        /// One flag per panel group, each bound to that panel's LoadingPanelComponent. All three
        /// start true, so every panel shows its loading overlay until the first successful
        /// response. A successful response clears all three at once.
        /// </summary>
        private bool LoadingTabInventory = true;
        private bool LoadingTabAnalyze = true;

        // ---------------------------------------------------------
        // MAXIMIZE / RESTORE LOGIC (GOOGLE TASKS STYLE)
        // ---------------------------------------------------------
        private string MaximizedSection { get; set; } = "";

        /// <summary>
        /// Clicking the maximize button of a card that is already maximized restores the split
        /// view; clicking any other card maximizes that card. Starting from "", clicking "Fiyat"
        /// gives "Fiyat", and clicking "Fiyat" again gives "". Clicking "Envanter" while "Fiyat" is
        /// maximized goes straight to "Envanter".
        /// </summary>
        private void ToggleMaximize(string sectionName)
        {
            if (MaximizedSection == sectionName)
                MaximizedSection = "";
            else
                MaximizedSection = sectionName;

            StateHasChanged();
        }

        // Parent sınıflarındaki hesaplanmış class stringlerini döndürür
        private string GetLeftColumnClass()
        {
            // Sol panel ("Hareketler" ve "Fiyat Analizi" odaklı)
            string baseClass = "animated-column";

            // Maps MaximizedSection to the left column's CSS. With nothing maximized it is
            // col-lg-8, beside the right column's col-lg-4. "Hareketler" or "Fiyat" widens it to
            // col-12. Any other value, in practice "Envanter", gives hidden-column so the right
            // column can take the row.
            if (string.IsNullOrEmpty(MaximizedSection)) return $"{baseClass} col-lg-8";

            // Hareketler veya Fiyat maximize edilirse Sol Panel Full olur
            if (MaximizedSection == "Hareketler" || MaximizedSection == "Fiyat")
                return $"{baseClass} col-12";

            // Envanter maximize edilirse Sol Panel kaybolur (sağa aksın)
            return $"{baseClass} hidden-column";
        }

        /// <summary>
        /// The mirror of GetLeftColumnClass. With nothing maximized it is col-lg-4, "Envanter"
        /// gives col-12, and "Hareketler" or "Fiyat" gives hidden-column. The two methods together
        /// always leave exactly one full-width column whenever any section is maximized.
        /// </summary>
        private string GetRightColumnClass()
        {
            // Sağ panel ("Envanter" odaklı)
            string baseClass = "animated-column";

            if (string.IsNullOrEmpty(MaximizedSection)) return $"{baseClass} col-lg-4";

            // Envanter maximize edilirse Sağ Panel Full olur
            if (MaximizedSection == "Envanter")
                return $"{baseClass} col-12";

            // Hareketler veya Fiyat maximize edilirse Sağ Panel kaybolur (sola aksın)
            return $"{baseClass} hidden-column";
        }

        /// <summary>
        /// Decides whether a card is rendered at all. With nothing maximized all three cards
        /// render; otherwise only the card whose name equals MaximizedSection does. For example,
        /// maximizing "Hareketler" drops the Fiyat card from the left column as well as the whole
        /// Envanter card.
        /// </summary>
        private bool IsCardVisible(string sectionName)
        {
            // Eğer hiçbiri maximize değilse: Her şey görünür (Split Mode)
            if (string.IsNullOrEmpty(MaximizedSection)) return true;

            // Maximize durumunda SADECE seçili olan görünür
            return MaximizedSection == sectionName;
        }

        /// <summary>
        /// Height for grids in the left column while it holds two stacked cards. It is about half
        /// of the viewport, minus a fixed allowance for headers and the summary row.
        /// </summary>
        private string SplitHeight => "calc(50vh - 215px)";



        // Üst toolbar vs düşülünce kalan alan
        private string FullHeight => "calc(100vh - 335px)";

        // ---------------------------------------------------------
        // GRID CONFIGS
        // ---------------------------------------------------------


        protected GridConfig DepoGridConfig => new GridConfig { Id = "grid-depo", Height = FullHeight, EnableVirtualScrolling = true };
        /// <summary>
        /// The inventory grids always use FullHeight, because the right column holds a single card
        /// whether or not anything is maximized.
        /// </summary>
        protected GridConfig SubeGridConfig => new GridConfig { Id = "grid-sube", Height = FullHeight, EnableVirtualScrolling = true };
        protected GridConfig BarkodGridConfig => new GridConfig { Id = "grid-barkod", Height = FullHeight, EnableVirtualScrolling = true };

        /// <summary>
        /// These are expression-bodied properties, so each render builds a new config from the
        /// current MaximizedSection. The document grids switch to FullHeight only when the
        /// "Hareketler" card is maximized; in split view they share the column with the Fiyat card
        /// and use SplitHeight.
        /// </summary>
        protected GridConfig HareketGridConfig => new GridConfig { Id = "grid-hareket", Height = MaximizedSection == "Hareketler" ? FullHeight : SplitHeight, EnableVirtualScrolling = true };
        protected GridConfig FaturaGridConfig => new GridConfig { Id = "grid-fatura", Height = MaximizedSection == "Hareketler" ? FullHeight : SplitHeight, EnableVirtualScrolling = true };
        protected GridConfig SiparisGridConfig => new GridConfig { Id = "grid-siparis", Height = MaximizedSection == "Hareketler" ? FullHeight : SplitHeight, EnableVirtualScrolling = true };
        protected GridConfig IrsaliyeGridConfig => new GridConfig { Id = "grid-irsaliye", Height = MaximizedSection == "Hareketler" ? FullHeight : SplitHeight, EnableVirtualScrolling = true };
        protected GridConfig TeklifGridConfig => new GridConfig { Id = "grid-teklif", Height = MaximizedSection == "Hareketler" ? FullHeight : SplitHeight, EnableVirtualScrolling = true };
        protected GridConfig IsEmriGridConfig => new GridConfig { Id = "grid-isemri", Height = MaximizedSection == "Hareketler" ? FullHeight : SplitHeight, EnableVirtualScrolling = true };

        /// <summary>
        /// The price grids get FullHeight only when the "Fiyat" card is maximized, and SplitHeight
        /// otherwise, the same way the document grids depend on "Hareketler".
        /// </summary>
        protected GridConfig FiyatGridConfig => new GridConfig { Id = "grid-fiyat", Height = MaximizedSection == "Fiyat" ? FullHeight : SplitHeight, EnableVirtualScrolling = true };
        protected GridConfig FiyatListesiGridConfig => new GridConfig { Id = "grid-fiyatlistesi", Height = MaximizedSection == "Fiyat" ? FullHeight : SplitHeight, EnableVirtualScrolling = true };
        protected GridConfig MaliyetGridConfig => new GridConfig { Id = "grid-maliyet", Height = MaximizedSection == "Fiyat" ? FullHeight : SplitHeight, EnableVirtualScrolling = true };
        protected GridConfig OzelFiyatGridConfig => new GridConfig { Id = "grid-ozelfiyat", Height = MaximizedSection == "Fiyat" ? FullHeight : SplitHeight, EnableVirtualScrolling = true };


        // ---------------------------------------------------------
        // COLUMNS
        // ---------------------------------------------------------
        protected List<GridColumnConfig> DepoColumns { get; set; } = new();
        /// <summary>
        /// All column lists start empty and are replaced once, in BuildColumns, during
        /// OnInitialized. Nothing in the shown code changes them afterwards.
        /// </summary>
        protected List<GridColumnConfig> SubeColumns { get; set; } = new();
        protected List<GridColumnConfig> BarkodColumns { get; set; } = new();

        // Yeni Tab Kolonları
        protected List<GridColumnConfig> HareketColumns { get; set; } = new();
        protected List<GridColumnConfig> FaturaColumns { get; set; } = new();
        protected List<GridColumnConfig> SiparisColumns { get; set; } = new();
        protected List<GridColumnConfig> IrsaliyeColumns { get; set; } = new();
        protected List<GridColumnConfig> TeklifColumns { get; set; } = new();
        protected List<GridColumnConfig> IsEmriColumns { get; set; } = new();

        protected List<GridColumnConfig> FiyatColumns { get; set; } = new();
        protected List<GridColumnConfig> MaliyetColumns { get; set; } = new();
        protected List<GridColumnConfig> OzelFiyatColumns { get; set; } = new();
        protected List<GridColumnConfig> FiyatListesiColumns { get; set; } = new();

        #endregion

        #region Lifecycle & Initialization

        /// <summary>
        /// Entry point used by the tab layout when it creates the page. It makes sure a parameter
        /// dictionary exists, reads the stock id, loads the branch list for the filter, then hands
        /// off to Init.
        /// </summary>
        public async Task OnCreatingPage(Components.Models.TabLayoutCreatingPageEventArgs e)
        {
            if (e.Parameters == null)
                e.Parameters = new Dictionary<string, object>();

            // FirstOrDefault on a dictionary returns a default pair with a null Value when "id" is
            // missing. The null-conditional then gives null, TryParse fails and id becomes 0. A
            // non-numeric value such as "abc" also ends as 0. Either way Init still runs with
            // stok_id 0.
            int.TryParse(e.Parameters.FirstOrDefault(p => p.Key == "id").Value?.ToString(), out int id);
            // The branch list is fetched before Init so it is already in place when the filter bar
            // first renders.
            subeList = ApiManager.GetSubeList(Api);
            await Init(id);
        }

        /// <summary>
        /// Sets the stock id, installs an empty Model so the page renders its layout instead of the
        /// spinner, then opens the default tab of each group.
        /// </summary>
        public async Task Init(int id)
        {
            this.stok_id = id;
            Model = new QUAVINEXModels.Models.Api.StokAnalizModel();

            // İlk açılışta tüm default taplar
            await ChangeTabProcess(ActiveTabProcess);
            // Each ChangeTab call adds the default key (for example "process_Hareketler") to
            // active_tabs and calls LoadData. Those keys match no case in LoadData, so no request
            // is sent here. The loading flags stay true, and the default grids get their data only
            // through a "giris" load, which FilterChanged issues.
            await ChangeTabInventory(ActiveTabInventory);
            await ChangeTabAnalyze(ActiveTabAnalyze);
        }

        /// <summary>
        /// Builds the grid columns and the localized title, and prepares the footer fragment. None
        /// of this depends on stok_id, so it can run independently of OnCreatingPage.
        /// </summary>
        protected override void OnInitialized()
        {
            BuildColumns();
            Title = Localizer["stokanalizdetay"];
            // The footer is a function of the layout's footer context, which it ignores. It
            // renders a row with one tooltip button whose click runs KartAc to open the full stock
            // card for the same id.
            _footerFragment = context =>
            {
                return __builder =>
                {
                    // These sequence numbers belong to the footer's own render tree, so they do
                    // not clash with those used in BuildRenderTree.
                    __builder.OpenElement(479, "div");
                    __builder.AddAttribute(480, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                    __builder.OpenComponent<Components.General.QuavinexTooltipButton>(482);
                    __builder.AddComponentParameter(483, "TooltipText", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["kartagit"]));
                    __builder.AddComponentParameter(484, "CssClass", (object)"w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                    __builder.AddComponentParameter(485, "IconCssClass", (object)"bi bi-arrow-bar-right fs-4");
                    // EventCallback.Factory.Create with this as receiver means the component
                    // re-renders after KartAc completes.
                    __builder.AddComponentParameter(486, "Click", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(KartAc))));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                };
            };
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Part of the ITabLayoutPage contract. It empties the popup selection callbacks list and
        /// completes synchronously.
        /// </summary>
        public Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
            return Task.CompletedTask;
        }

        public Task OnPopupItemSelected<TData>(TData data)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Fills every column list in one pass. Each AddReadOnlyColumn call takes a caption, a data
        /// field name and a number, and the chain can add Width, Hidden, Format and sort settings.
        /// Captions are Turkish literals, not localized resource keys. Columns marked Hidden are
        /// still defined in the list.
        /// </summary>
        private void BuildColumns()
        {
            var depoColsBuilder = new GridColumnsBuilder();
            depoColsBuilder.AddReadOnlyColumn("Depo Kodu", "depo_kod", 0).Width("70px");
            depoColsBuilder.AddReadOnlyColumn("Depo Adı", "depo_adi", 1).Width("auto");
            depoColsBuilder.AddReadOnlyColumn("Min. Stok", "min_stok", 2).Hidden().Width("auto");
            depoColsBuilder.AddReadOnlyColumn("Max. Stok", "max_stok", 3).Hidden().Width("auto");
            depoColsBuilder.AddReadOnlyColumn("Giren Stok", "giren_stok", 4).Width("auto");
            depoColsBuilder.AddReadOnlyColumn("Çıkan Stok", "cikan_stok", 5).Width("auto");
            depoColsBuilder.AddReadOnlyColumn("Kalan Stok", "kalan_stok", 6).Width("auto");
            DepoColumns = depoColsBuilder.Build();

            var subeColsBuilder = new GridColumnsBuilder();
            subeColsBuilder.AddReadOnlyColumn("Şube Adı", "sube_adi", 0).Width("70px");
            subeColsBuilder.AddReadOnlyColumn("Giren Miktar", "giren_miktar", 1).Width("auto");
            subeColsBuilder.AddReadOnlyColumn("Çıkan Miktar", "cikan_miktar", 2).Width("auto");
            subeColsBuilder.AddReadOnlyColumn("Kalan Miktar", "kalan_miktar", 3).Width("auto");
            SubeColumns = subeColsBuilder.Build();

            var barkodColsBuilder = new GridColumnsBuilder();
            barkodColsBuilder.AddReadOnlyColumn("Barkod", "barkod", 0).Width("auto");
            barkodColsBuilder.AddReadOnlyColumn("Birim", "birim", 1).Width("auto");
            barkodColsBuilder.AddReadOnlyColumn("Birim Çarpan", "birim_carpan", 2).Width("auto");
            barkodColsBuilder.AddReadOnlyColumn("Fiyat", "fiyat", 3).Width("auto");
            barkodColsBuilder.AddReadOnlyColumn("Barkod Tipi", "barkod_tip", 4).Width("auto");
            barkodColsBuilder.AddReadOnlyColumn("Stok Giren", "stok_giren", 5).Width("auto");
            barkodColsBuilder.AddReadOnlyColumn("Stok Çıkan", "stok_cikan", 6).Width("auto");
            barkodColsBuilder.AddReadOnlyColumn("Stok Kalan", "stok_kalan", 7).Width("auto");
            BarkodColumns = barkodColsBuilder.Build();

            // ---------------------------------------------------
            // YENİ SÜTUN YAPILARI (FATURA / HAREKET)
            // ---------------------------------------------------

            var hareketColsBuilder = new GridColumnsBuilder();
            // Columns for the default "Hareketler" grid, bound to the devirli_hareket rows that
            // arrive with the "giris" section. Its field names use a different style from the
            // document grids (for example "Evrak_Adi" and "a_mik" against "belge_tur" and
            // "miktar"), and its numbers are not in caption order: "Miktar" uses 11 while "Çıkış
            // Miktar" uses 5.
            hareketColsBuilder.AddReadOnlyColumn("Tarih", "a_tarih", 0).Width("auto");
            hareketColsBuilder.AddReadOnlyColumn("Evrak Adı", "Evrak_Adi", 1).Width("auto");
            hareketColsBuilder.AddReadOnlyColumn("Cari Kodu", "Musteri_Kodu", 2).Width("auto");
            hareketColsBuilder.AddReadOnlyColumn("Cari Adı", "Musteri_Adi", 3).Width("auto");
            hareketColsBuilder.AddReadOnlyColumn("Belge No", "Belge_No", 4).Width("auto");
            hareketColsBuilder.AddReadOnlyColumn("Miktar", "a_mik", 11).Width("auto");
            hareketColsBuilder.AddReadOnlyColumn("Giriş Miktar", "GMik", 6).Width("auto");
            hareketColsBuilder.AddReadOnlyColumn("Çıkış Miktar", "CMik", 5).Width("auto");
            hareketColsBuilder.AddReadOnlyColumn("Kalan Miktar", "KMik", 7).Width("auto");
            // Entry and exit amounts are defined but hidden, so only quantities and the net unit
            // price show by default.
            hareketColsBuilder.AddReadOnlyColumn("Giriş Tutarı", "GTutar", 8).Hidden().Width("auto");
            hareketColsBuilder.AddReadOnlyColumn("Çıkış Tutarı", "CTutar", 9).Hidden().Width("auto");
            hareketColsBuilder.AddReadOnlyColumn("Net Birim Fiyat", "Birim_Fiyat", 10).Width("auto");
            HareketColumns = hareketColsBuilder.Build();

            var faturaColsBuilder = new GridColumnsBuilder();
            // Invoice columns. The date column has sort index 0 in descending order, so the newest
            // invoices list first. The five individual discount rates, the document number, the
            // warehouse and the internal id and type are hidden, leaving the total discount rate
            // and amount visible.
            faturaColsBuilder.AddReadOnlyColumn("Tarih", "tarih", 0).Width("100px").SortIndex(0).SortOrder(GridColumnSortOrder.DESC);
            faturaColsBuilder.AddReadOnlyColumn("Evrak Adı", "belge_tur", 1).Width("100px");
            faturaColsBuilder.AddReadOnlyColumn("Cari Kodu", "cari_kod", 2).Width("auto");
            faturaColsBuilder.AddReadOnlyColumn("Cari Adı", "cari_adi", 3).Width("auto");
            faturaColsBuilder.AddReadOnlyColumn("Belge No", "belge_no", 4).Width("auto");
            faturaColsBuilder.AddReadOnlyColumn("Evrak No", "evrak_no", 5).Hidden().Width("auto");
            faturaColsBuilder.AddReadOnlyColumn("Kdv%", "kdv", 6).Width("auto");
            faturaColsBuilder.AddReadOnlyColumn("Kdv Tutarı", "kdv_tutari", 7).Width("auto");
            faturaColsBuilder.AddReadOnlyColumn("İsk%", "isk", 8).Width("auto");
            faturaColsBuilder.AddReadOnlyColumn("İsk1%", "isk1", 9).Hidden().Width("auto");
            faturaColsBuilder.AddReadOnlyColumn("İsk2%", "isk2", 10).Hidden().Width("auto");
            faturaColsBuilder.AddReadOnlyColumn("İsk3%", "isk3", 11).Hidden().Width("auto");
            faturaColsBuilder.AddReadOnlyColumn("İsk4%", "isk4", 12).Hidden().Width("auto");
            faturaColsBuilder.AddReadOnlyColumn("İsk5%", "isk5", 13).Hidden().Width("auto");
            faturaColsBuilder.AddReadOnlyColumn("İskonto Tutarı", "iskonto_tutari", 14).Width("auto");
            faturaColsBuilder.AddReadOnlyColumn("Miktar", "miktar", 15).Width("auto");
            faturaColsBuilder.AddReadOnlyColumn("Birim Fiyat", "birim_fiyat", 16).Width("auto");
            faturaColsBuilder.AddReadOnlyColumn("Tutar", "tutar", 17).Width("auto");
            faturaColsBuilder.AddReadOnlyColumn("Şube", "sube", 18).Width("auto");
            faturaColsBuilder.AddReadOnlyColumn("Depo Kodu", "depo_kod", 19).Hidden().Width("auto");
            faturaColsBuilder.AddReadOnlyColumn("Depo Adı", "depo_adi", 20).Hidden().Width("auto");
            faturaColsBuilder.AddReadOnlyColumn("Id", "id", 21).Hidden().Width("auto");
            faturaColsBuilder.AddReadOnlyColumn("Tur", "tur", 22).Hidden().Width("auto");
            FaturaColumns = faturaColsBuilder.Build();

            var siparisColsBuilder = new GridColumnsBuilder();
            // Order columns follow the invoice layout but add "kapanan_miktar" and "kalan_miktar"
            // after the quantity. That shifts every later column's number up by two compared with
            // FaturaColumns.
            siparisColsBuilder.AddReadOnlyColumn("Tarih", "tarih", 0).Width("100px").SortIndex(0).SortOrder(GridColumnSortOrder.DESC);
            siparisColsBuilder.AddReadOnlyColumn("Evrak Adı", "belge_tur", 1).Width("100px");
            siparisColsBuilder.AddReadOnlyColumn("Cari Kodu", "cari_kod", 2).Width("auto");
            siparisColsBuilder.AddReadOnlyColumn("Cari Adı", "cari_adi", 3).Width("auto");
            siparisColsBuilder.AddReadOnlyColumn("Belge No", "belge_no", 4).Width("auto");
            siparisColsBuilder.AddReadOnlyColumn("Evrak No", "evrak_no", 5).Hidden().Width("auto");
            siparisColsBuilder.AddReadOnlyColumn("Kdv%", "kdv", 6).Width("auto");
            siparisColsBuilder.AddReadOnlyColumn("Kdv Tutarı", "kdv_tutari", 7).Width("auto");
            siparisColsBuilder.AddReadOnlyColumn("İsk%", "isk", 8).Width("auto");
            siparisColsBuilder.AddReadOnlyColumn("İsk1%", "isk1", 9).Hidden().Width("auto");
            siparisColsBuilder.AddReadOnlyColumn("İsk2%", "isk2", 10).Hidden().Width("auto");
            siparisColsBuilder.AddReadOnlyColumn("İsk3%", "isk3", 11).Hidden().Width("auto");
            siparisColsBuilder.AddReadOnlyColumn("İsk4%", "isk4", 12).Hidden().Width("auto");
            siparisColsBuilder.AddReadOnlyColumn("İsk5%", "isk5", 13).Hidden().Width("auto");
            siparisColsBuilder.AddReadOnlyColumn("İskonto Tutarı", "iskonto_tutari", 14).Width("auto");
            siparisColsBuilder.AddReadOnlyColumn("Miktar", "miktar", 15).Width("auto");
            siparisColsBuilder.AddReadOnlyColumn("Kapanan Miktar", "kapanan_miktar", 16).Width("auto");
            siparisColsBuilder.AddReadOnlyColumn("Kalan Miktar", "kalan_miktar", 17).Width("auto");
            siparisColsBuilder.AddReadOnlyColumn("Birim Fiyat", "birim_fiyat", 18).Width("auto");
            siparisColsBuilder.AddReadOnlyColumn("Tutar", "tutar", 19).Width("auto");
            siparisColsBuilder.AddReadOnlyColumn("Şube", "sube", 20).Width("auto");
            siparisColsBuilder.AddReadOnlyColumn("Depo Kodu", "depo_kod", 21).Hidden().Width("auto");
            siparisColsBuilder.AddReadOnlyColumn("Depo Adı", "depo_adi", 22).Hidden().Width("auto");
            siparisColsBuilder.AddReadOnlyColumn("Id", "id", 23).Hidden().Width("auto");
            siparisColsBuilder.AddReadOnlyColumn("Tur", "tur", 24).Hidden().Width("auto");
            SiparisColumns = siparisColsBuilder.Build();

            var irsaliyeColsBuilder = new GridColumnsBuilder();
            // Waybill columns are field-for-field the same as the invoice columns. BuildRenderTree
            // binds them to the same FaturaHareket row type.
            irsaliyeColsBuilder.AddReadOnlyColumn("Tarih", "tarih", 0).Width("100px").SortIndex(0).SortOrder(GridColumnSortOrder.DESC);
            irsaliyeColsBuilder.AddReadOnlyColumn("Evrak Adı", "belge_tur", 1).Width("100px");
            irsaliyeColsBuilder.AddReadOnlyColumn("Cari Kodu", "cari_kod", 2).Width("auto");
            irsaliyeColsBuilder.AddReadOnlyColumn("Cari Adı", "cari_adi", 3).Width("auto");
            irsaliyeColsBuilder.AddReadOnlyColumn("Belge No", "belge_no", 4).Width("auto");
            irsaliyeColsBuilder.AddReadOnlyColumn("Evrak No", "evrak_no", 5).Hidden().Width("auto");
            irsaliyeColsBuilder.AddReadOnlyColumn("Kdv%", "kdv", 6).Width("auto");
            irsaliyeColsBuilder.AddReadOnlyColumn("Kdv Tutarı", "kdv_tutari", 7).Width("auto");
            irsaliyeColsBuilder.AddReadOnlyColumn("İsk%", "isk", 8).Width("auto");
            irsaliyeColsBuilder.AddReadOnlyColumn("İsk1%", "isk1", 9).Hidden().Width("auto");
            irsaliyeColsBuilder.AddReadOnlyColumn("İsk2%", "isk2", 10).Hidden().Width("auto");
            irsaliyeColsBuilder.AddReadOnlyColumn("İsk3%", "isk3", 11).Hidden().Width("auto");
            irsaliyeColsBuilder.AddReadOnlyColumn("İsk4%", "isk4", 12).Hidden().Width("auto");
            irsaliyeColsBuilder.AddReadOnlyColumn("İsk5%", "isk5", 13).Hidden().Width("auto");
            irsaliyeColsBuilder.AddReadOnlyColumn("İskonto Tutarı", "iskonto_tutari", 14).Width("auto");
            irsaliyeColsBuilder.AddReadOnlyColumn("Miktar", "miktar", 15).Width("auto");
            irsaliyeColsBuilder.AddReadOnlyColumn("Birim Fiyat", "birim_fiyat", 16).Width("auto");
            irsaliyeColsBuilder.AddReadOnlyColumn("Tutar", "tutar", 17).Width("auto");
            irsaliyeColsBuilder.AddReadOnlyColumn("Şube", "sube", 18).Width("auto");
            irsaliyeColsBuilder.AddReadOnlyColumn("Depo Kodu", "depo_kod", 19).Hidden().Width("auto");
            irsaliyeColsBuilder.AddReadOnlyColumn("Depo Adı", "depo_adi", 20).Hidden().Width("auto");
            irsaliyeColsBuilder.AddReadOnlyColumn("Id", "id", 21).Hidden().Width("auto");
            irsaliyeColsBuilder.AddReadOnlyColumn("Tur", "tur", 22).Hidden().Width("auto");
            IrsaliyeColumns = irsaliyeColsBuilder.Build();

            var teklifColsBuilder = new GridColumnsBuilder();
            // Quote columns match the order layout, including the closed and remaining quantity
            // columns, and are also sorted newest first by date.
            teklifColsBuilder.AddReadOnlyColumn("Tarih", "tarih", 0).Width("100px").SortIndex(0).SortOrder(GridColumnSortOrder.DESC);
            teklifColsBuilder.AddReadOnlyColumn("Evrak Adı", "belge_tur", 1).Width("100px");
            teklifColsBuilder.AddReadOnlyColumn("Cari Kodu", "cari_kod", 2).Width("auto");
            teklifColsBuilder.AddReadOnlyColumn("Cari Adı", "cari_adi", 3).Width("auto");
            teklifColsBuilder.AddReadOnlyColumn("Belge No", "belge_no", 4).Width("auto");
            teklifColsBuilder.AddReadOnlyColumn("Evrak No", "evrak_no", 5).Hidden().Width("auto");
            teklifColsBuilder.AddReadOnlyColumn("Kdv%", "kdv", 6).Width("auto");
            teklifColsBuilder.AddReadOnlyColumn("Kdv Tutarı", "kdv_tutari", 7).Width("auto");
            teklifColsBuilder.AddReadOnlyColumn("İsk%", "isk", 8).Width("auto");
            teklifColsBuilder.AddReadOnlyColumn("İsk1%", "isk1", 9).Hidden().Width("auto");
            teklifColsBuilder.AddReadOnlyColumn("İsk2%", "isk2", 10).Hidden().Width("auto");
            teklifColsBuilder.AddReadOnlyColumn("İsk3%", "isk3", 11).Hidden().Width("auto");
            teklifColsBuilder.AddReadOnlyColumn("İsk4%", "isk4", 12).Hidden().Width("auto");
            teklifColsBuilder.AddReadOnlyColumn("İsk5%", "isk5", 13).Hidden().Width("auto");
            teklifColsBuilder.AddReadOnlyColumn("İskonto Tutarı", "iskonto_tutari", 14).Width("auto");
            teklifColsBuilder.AddReadOnlyColumn("Miktar", "miktar", 15).Width("auto");

            teklifColsBuilder.AddReadOnlyColumn("Kapanan Miktar", "kapanan_miktar", 16).Width("auto");
            teklifColsBuilder.AddReadOnlyColumn("Kalan Miktar", "kalan_miktar", 17).Width("auto");

            teklifColsBuilder.AddReadOnlyColumn("Birim Fiyat", "birim_fiyat", 18).Width("auto");
            teklifColsBuilder.AddReadOnlyColumn("Tutar", "tutar", 19).Width("auto");
            teklifColsBuilder.AddReadOnlyColumn("Şube", "sube", 20).Width("auto");
            teklifColsBuilder.AddReadOnlyColumn("Depo Kodu", "depo_kod", 21).Hidden().Width("auto");
            teklifColsBuilder.AddReadOnlyColumn("Depo Adı", "depo_adi", 22).Hidden().Width("auto");
            teklifColsBuilder.AddReadOnlyColumn("Id", "id", 23).Hidden().Width("auto");
            teklifColsBuilder.AddReadOnlyColumn("Tur", "tur", 24).Hidden().Width("auto");
            TeklifColumns = teklifColsBuilder.Build();

            var isEmriColsBuilder = new GridColumnsBuilder();
            // Work order columns have no account code or account name. Unlike the other document
            // grids, the warehouse code and name are visible here.
            isEmriColsBuilder.AddReadOnlyColumn("Tarih", "tarih", 0).Width("100px").SortIndex(0).SortOrder(GridColumnSortOrder.DESC);
            isEmriColsBuilder.AddReadOnlyColumn("Evrak Adı", "belge_tur", 1).Width("100px");
            isEmriColsBuilder.AddReadOnlyColumn("Belge No", "belge_no", 2).Width("auto");
            isEmriColsBuilder.AddReadOnlyColumn("Evrak No", "evrak_no", 3).Hidden().Width("auto");
            isEmriColsBuilder.AddReadOnlyColumn("Miktar", "miktar", 4).Width("auto");
            isEmriColsBuilder.AddReadOnlyColumn("Birim Fiyat", "birim_fiyat", 5).Width("auto");
            isEmriColsBuilder.AddReadOnlyColumn("Tutar", "tutar", 6).Width("auto");
            isEmriColsBuilder.AddReadOnlyColumn("Şube", "sube", 7).Width("auto");
            isEmriColsBuilder.AddReadOnlyColumn("Depo Kodu", "depo_kod", 8).Width("auto");
            isEmriColsBuilder.AddReadOnlyColumn("Depo Adı", "depo_adi", 9).Width("auto");
            IsEmriColumns = isEmriColsBuilder.Build();

            // FIYAT DEGISIMI
            var fiyatColsBuilder = new GridColumnsBuilder();
            // Price change history: one row per change, showing who changed it and when, with each
            // price as an old/new pair. The change date is formatted as dd.MM.yyyy HH:mm:ss and
            // sorted descending, so the most recent change is on top.
            fiyatColsBuilder.AddReadOnlyColumn("Değiştiren Kullanıcı", "degistiren_kullanici", 0).Width("auto");
            fiyatColsBuilder.AddReadOnlyColumn("Değiştirme Tarihi", "degisim_tarihi", 1).Width("auto").Format("dd.MM.yyyy HH:mm:ss").SortIndex(0).SortOrder(GridColumnSortOrder.DESC);
            fiyatColsBuilder.AddReadOnlyColumn("Eski Alış Fiyatı", "eski_alis_fiyati", 2).Width("auto");
            fiyatColsBuilder.AddReadOnlyColumn("Yeni Alış Fiyatı", "yeni_alis_fiyati", 3).Width("auto");
            fiyatColsBuilder.AddReadOnlyColumn("Eski Satış Fiyatı", "eski_satis_fiyati", 4).Width("auto");
            fiyatColsBuilder.AddReadOnlyColumn("Yeni Satış Fiyatı", "yeni_satis_fiyati", 5).Width("auto");
            fiyatColsBuilder.AddReadOnlyColumn("Eski Özel Fiyat 1", "eski_ozel_fiyat1", 6).Width("auto");
            fiyatColsBuilder.AddReadOnlyColumn("Yeni Özel Fiyat 1", "yeni_ozel_fiyat1", 7).Width("auto");
            fiyatColsBuilder.AddReadOnlyColumn("Eski Özel Fiyat 2", "eski_ozel_fiyat2", 8).Width("auto");
            fiyatColsBuilder.AddReadOnlyColumn("Yeni Özel Fiyat 2", "yeni_ozel_fiyat2", 9).Width("auto");
            fiyatColsBuilder.AddReadOnlyColumn("Eski Özel Fiyat 3", "eski_ozel_fiyat3", 10).Width("auto");
            fiyatColsBuilder.AddReadOnlyColumn("Yeni Özel Fiyat 3", "yeni_ozel_fiyat3", 11).Width("auto");
            fiyatColsBuilder.AddReadOnlyColumn("Eski Özel Fiyat 4", "eski_ozel_fiyat4", 12).Width("auto");
            fiyatColsBuilder.AddReadOnlyColumn("Yeni Özel Fiyat 4", "yeni_ozel_fiyat4", 13).Width("auto");
            fiyatColsBuilder.AddReadOnlyColumn("Eski Özel Fiyat 5", "eski_ozel_fiyat5", 14).Width("auto");
            fiyatColsBuilder.AddReadOnlyColumn("Yeni Özel Fiyat 5", "yeni_ozel_fiyat5", 15).Width("auto");
            fiyatColsBuilder.AddReadOnlyColumn("Eski Özel Fiyat 6", "eski_ozel_fiyat6", 16).Width("auto");
            fiyatColsBuilder.AddReadOnlyColumn("Yeni Özel Fiyat 6", "yeni_ozel_fiyat6", 17).Width("auto");

            // Unit and floor price pairs are defined but hidden by default, so the grid opens with
            // purchase, sale and the six special prices.
            fiyatColsBuilder.AddReadOnlyColumn("Eski 1. Birim Fiyatı", "eski_1_birim_fiyat", 18).Hidden().Width("auto");
            fiyatColsBuilder.AddReadOnlyColumn("Yeni 1. Birim Fiyatı", "yeni_1_birim_fiyat", 19).Hidden().Width("auto");
            fiyatColsBuilder.AddReadOnlyColumn("Eski 2. Birim Fiyatı", "eski_2_birim_fiyat", 20).Hidden().Width("auto");
            fiyatColsBuilder.AddReadOnlyColumn("Yeni 2. Birim Fiyatı", "yeni_2_birim_fiyat", 21).Hidden().Width("auto");
            fiyatColsBuilder.AddReadOnlyColumn("Eski Dip Fiyatı", "eski_dip_fiyati", 22).Hidden().Width("auto");
            fiyatColsBuilder.AddReadOnlyColumn("Yeni Dip Fiyatı", "yeni_dip_fiyati", 23).Hidden().Width("auto");

            FiyatColumns = fiyatColsBuilder.Build();

            // MALIYETLER
            var maliyetColsBuilder = new GridColumnsBuilder();
            // Cost rows have just a definition, a date and an amount, with no formatting or sort
            // set.
            maliyetColsBuilder.AddReadOnlyColumn("Tanım", "tanim", 0).Width("auto");
            maliyetColsBuilder.AddReadOnlyColumn("Tarih", "tarih", 1).Width("auto");
            maliyetColsBuilder.AddReadOnlyColumn("Tutar", "tutar", 2).Width("auto");

            MaliyetColumns = maliyetColsBuilder.Build();

            // OZEL FIYATLAR
            var ozelFiyatColsBuilder = new GridColumnsBuilder();
            // Special price rows show the currency and its rate alongside the price, the discount
            // rate, the resulting amount and a profit/loss ratio.
            ozelFiyatColsBuilder.AddReadOnlyColumn("Tanım", "tanim", 0).Width("auto");
            ozelFiyatColsBuilder.AddReadOnlyColumn("Döviz", "doviz", 1).Width("auto");
            ozelFiyatColsBuilder.AddReadOnlyColumn("Döviz Kur", "doviz_kur", 2).Width("auto");
            ozelFiyatColsBuilder.AddReadOnlyColumn("Fiyat", "fiyat", 3).Width("auto");
            ozelFiyatColsBuilder.AddReadOnlyColumn("İskonto Oranı", "iskonto_orani", 4).Width("auto");
            ozelFiyatColsBuilder.AddReadOnlyColumn("Tutar", "tutar", 5).Width("auto");
            ozelFiyatColsBuilder.AddReadOnlyColumn("Kar/Zarar Oranı", "kar_zarar_orani", 6).Width("auto");

            OzelFiyatColumns = ozelFiyatColsBuilder.Build();


            // FIYAT LISTELERI
            var fiyatListesiColsBuilder = new GridColumnsBuilder();
            // Price list rows carry list metadata (code, name, notes, open/closed, status,
            // validity dates, branch, VAT-included flag) followed by current and old price fields.
            fiyatListesiColsBuilder.AddReadOnlyColumn("Kod", "kod", 0).Width("auto");
            fiyatListesiColsBuilder.AddReadOnlyColumn("Adı", "adi", 1).Width("auto");
            fiyatListesiColsBuilder.AddReadOnlyColumn("Notlar", "notlar", 2).Width("auto");
            fiyatListesiColsBuilder.AddReadOnlyColumn("Açık/Kapalı", "acik_kapali", 3).Width("auto");
            fiyatListesiColsBuilder.AddReadOnlyColumn("Durum", "durum", 4).Width("auto");
            fiyatListesiColsBuilder.AddReadOnlyColumn("Başlangıç Tarihi", "baslangic_tarih", 5).Width("auto");
            fiyatListesiColsBuilder.AddReadOnlyColumn("Bitiş Tarihi", "bitis_tarih", 6).Width("auto");
            fiyatListesiColsBuilder.AddReadOnlyColumn("Şube Adı", "sube_adi", 7).Width("auto");
            fiyatListesiColsBuilder.AddReadOnlyColumn("KDV Dahil/Hariç", "kdv_dh", 8).Width("auto");
            fiyatListesiColsBuilder.AddReadOnlyColumn("Alış Fiyatı", "alis_fiyati", 9).Width("auto");
            fiyatListesiColsBuilder.AddReadOnlyColumn("Satış Fiyatı", "satis_fiyati", 10).Width("auto");
            fiyatListesiColsBuilder.AddReadOnlyColumn("Fiyat", "fiyat", 11).Width("auto");

            fiyatListesiColsBuilder.AddReadOnlyColumn("Özel Fiyat 1", "ozel_fiyat1", 12).Width("auto");
            fiyatListesiColsBuilder.AddReadOnlyColumn("Özel Fiyat 2", "ozel_fiyat2", 13).Width("auto");
            fiyatListesiColsBuilder.AddReadOnlyColumn("Özel Fiyat 3", "ozel_fiyat3", 14).Width("auto");
            fiyatListesiColsBuilder.AddReadOnlyColumn("Özel Fiyat 4", "ozel_fiyat4", 15).Width("auto");
            fiyatListesiColsBuilder.AddReadOnlyColumn("Özel Fiyat 5", "ozel_fiyat5", 16).Width("auto");
            fiyatListesiColsBuilder.AddReadOnlyColumn("Özel Fiyat 6", "ozel_fiyat6", 17).Width("auto");
            fiyatListesiColsBuilder.AddReadOnlyColumn("Dip Fiyat", "dip_fiyat", 18).Width("auto");
            fiyatListesiColsBuilder.AddReadOnlyColumn("Eski Özel Fiyat 1", "eski_ozel_fiyat1", 19).Width("auto");
            fiyatListesiColsBuilder.AddReadOnlyColumn("Eski Özel Fiyat 2", "eski_ozel_fiyat2", 20).Width("auto");
            fiyatListesiColsBuilder.AddReadOnlyColumn("Eski Özel Fiyat 3", "eski_ozel_fiyat3", 21).Width("auto");
            fiyatListesiColsBuilder.AddReadOnlyColumn("Eski Özel Fiyat 4", "eski_ozel_fiyat4", 22).Width("auto");
            fiyatListesiColsBuilder.AddReadOnlyColumn("Eski Özel Fiyat 5", "eski_ozel_fiyat5", 23).Width("auto");
            fiyatListesiColsBuilder.AddReadOnlyColumn("Eski Özel Fiyat 6", "eski_ozel_fiyat6", 24).Width("auto");
            fiyatListesiColsBuilder.AddReadOnlyColumn("Eski Dip Fiyat", "eski_dip_fiyat", 25).Width("auto");
            // The audit columns (created and changed by, date and time) are hidden. Here Hidden is
            // chained after Width, the reverse of the other builders' order.
            fiyatListesiColsBuilder.AddReadOnlyColumn("Kayıt Kullanıcı", "kayit_kullanici", 26).Width("auto").Hidden();
            fiyatListesiColsBuilder.AddReadOnlyColumn("Kayıt Tarihi", "kayit_tarihi", 27).Width("auto").Hidden();
            fiyatListesiColsBuilder.AddReadOnlyColumn("Kayıt Saati", "kayit_saati", 28).Width("auto").Hidden();
            fiyatListesiColsBuilder.AddReadOnlyColumn("Değiştiren Kullanıcı", "degistiren_kullanici", 29).Width("auto").Hidden();
            fiyatListesiColsBuilder.AddReadOnlyColumn("Değişitirlme Tarihi", "degistirilme_tarihi", 30).Width("auto").Hidden();
            fiyatListesiColsBuilder.AddReadOnlyColumn("Değişitirlme Saati", "degistirilme_saati", 31).Width("auto").Hidden();

            FiyatListesiColumns = fiyatListesiColsBuilder.Build();


        }

        #endregion

        #region Data Loading Methods
        /// <summary>
        /// Loads one section of the analysis, named by yer, and merges it into Model. "giris"
        /// always requests and raises all three loading flags. A tab key requests only if its Model
        /// field is still null, and raises only its own group's flag. Keys with no case, such as
        /// "process_Hareketler", never request. After a successful request only the matching field
        /// is copied, so data loaded earlier for other sections stays in place.
        /// </summary>
        private async Task LoadData(string yer)
        {
            // This guard lets LoadData be called before Init has created a Model, so the field
            // assignments below never hit a null Model.
            if (Model == null) Model = new QUAVINEXModels.Models.Api.StokAnalizModel();

            bool shouldLoad = false;

            // "giris" carries the summary values and the data of the three default tabs, so it is
            // fetched every time it is asked for and shows all three loading overlays.
            if (yer == "giris")
            {
                shouldLoad = true;
                LoadingTabAnalyze = true;
                LoadingTabInventory = true;
                LoadingTabProcess = true;
            }
            else
            {
                // Each case acts as a cache check. For example, a second click on "Faturalar"
                // finds fatura_hareket already set and sends nothing. After FilterChanged replaces
                // Model, every field is null again, so the next visit to a tab requests it with
                // the new filters.
                switch (yer)
                {
                    // PROCESS TABS
                    case "process_Faturalar":
                        if (Model.fatura_hareket == null) { shouldLoad = true; LoadingTabProcess = true; }
                        break;
                    case "process_Irsaliyeler":
                        if (Model.irsaliye_hareket == null) { shouldLoad = true; LoadingTabProcess = true; }
                        break;
                    case "process_Siparisler":
                        if (Model.siparis_hareket == null) { shouldLoad = true; LoadingTabProcess = true; }
                        break;
                    case "process_Teklifler":
                        if (Model.teklif_hareket == null) { shouldLoad = true; LoadingTabProcess = true; }
                        break;
                    case "process_IsEmirleri":
                        if (Model.uretim_hareket == null) { shouldLoad = true; LoadingTabProcess = true; }
                        break;
                    case "process_Resim":
                        if (Model.resim_listesi == null) { shouldLoad = true; LoadingTabProcess = true; }
                        break;

                    // INVENTORY TABS
                    case "inventory_Sube":
                        if (Model.sube_bazli_envanter == null) { shouldLoad = true; LoadingTabInventory = true; }
                        break;
                    case "inventory_Barkod":
                        if (Model.barkod_listesi == null) { shouldLoad = true; LoadingTabInventory = true; }
                        break;

                    // ANALYZE TABS
                    case "analyze_Maliyet":
                        if (Model.maliyetler == null) { shouldLoad = true; LoadingTabAnalyze = true; }
                        break;
                    case "analyze_OzelFiyatlar":
                        if (Model.ozel_fiyatlar == null) { shouldLoad = true; LoadingTabAnalyze = true; }
                        break;
                    case "analyze_FiyatListesi":
                        if (Model.fiyat_listesi == null) { shouldLoad = true; LoadingTabAnalyze = true; }
                        break;
                }
            }

            // The page is re-rendered before the request so a raised loading flag can show its
            // overlay. The one-millisecond delay yields so that render can actually take place
            // before the request runs.
            StateHasChanged();
            await Task.Delay(1); // Render refresh

            if (shouldLoad)
            {
                // Sends the stock id, the section name and the serialized current filters. The
                // response wraps a StokAnalizModel that is expected to fill at least the fields
                // for the requested section.
                RequestResultModel<QUAVINEXModels.Models.Api.StokAnalizModel> response = Api.Send<QUAVINEXModels.Models.Api.StokAnalizModel>(EndPoints.StokAnalizGet, ("id", stok_id.ToString()), ("yer", yer), ("filtre", JsonConvert.SerializeObject(GridViewTemplate?.GetFilters())));

                // A response counts as successful only if HTTP status is 200, DURUM equals the
                // message text of NUMARATOR.KAYIT_VAR, and ICERIK is not null. Any other
                // combination, including a 200 with another DURUM value, goes to the failure
                // branch.
                if (response.Status == HttpStatusCode.OK
                    && response.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.KAYIT_VAR) && response.Response?.ICERIK != null)
                {
                    switch (yer)
                    {
                        // The landing section copies the warehouse plus and minus counts, the
                        // total stock, the last purchase and sale prices with their change rates
                        // and dates, and the lists behind the three default tabs.
                        case "giris":
                            Model.depo_arti_miktar = response.Response.ICERIK.depo_arti_miktar;
                            Model.depo_eksi_miktar = response.Response.ICERIK.depo_eksi_miktar;
                            Model.toplam_stok_miktari = response.Response.ICERIK.toplam_stok_miktari;
                            Model.fiyat_analizi = response.Response.ICERIK.fiyat_analizi;
                            Model.son_alis_fiyati = response.Response.ICERIK.son_alis_fiyati;
                            Model.son_alis_degisim_orani = response.Response.ICERIK.son_alis_degisim_orani;
                            Model.son_alis_degisim_tarihi = response.Response.ICERIK.son_alis_degisim_tarihi;
                            Model.devirli_hareket = response.Response.ICERIK.devirli_hareket;
                            Model.son_satis_fiyati = response.Response.ICERIK.son_satis_fiyati;
                            Model.son_satis_degisim_orani = response.Response.ICERIK.son_satis_degisim_orani;
                            Model.son_satis_degisim_tarihi = response.Response.ICERIK.son_satis_degisim_tarihi;
                            Model.depo_bazli_envanter = response.Response.ICERIK.depo_bazli_envanter;
                            Model.fiyat_degisim = response.Response.ICERIK.fiyat_degisim;
                            break;
                        // Each tab key copies exactly one list from the response, matching the
                        // null check in the first switch, so a tab is fetched at most once per
                        // Model instance.
                        case "process_Faturalar": Model.fatura_hareket = response.Response.ICERIK.fatura_hareket; break;
                        case "process_Irsaliyeler": Model.irsaliye_hareket = response.Response.ICERIK.irsaliye_hareket; break;
                        case "process_Siparisler": Model.siparis_hareket = response.Response.ICERIK.siparis_hareket; break;
                        case "process_Teklifler": Model.teklif_hareket = response.Response.ICERIK.teklif_hareket; break;
                        case "process_IsEmirleri": Model.uretim_hareket = response.Response.ICERIK.uretim_hareket; break;
                        case "inventory_Sube": Model.sube_bazli_envanter = response.Response.ICERIK.sube_bazli_envanter; break;
                        case "inventory_Barkod": Model.barkod_listesi = response.Response.ICERIK.barkod_listesi; break;
                        case "analyze_Maliyet": Model.maliyetler = response.Response.ICERIK.maliyetler; break;
                        case "analyze_OzelFiyatlar": Model.ozel_fiyatlar = response.Response.ICERIK.ozel_fiyatlar; break;
                        case "analyze_FiyatListesi": Model.fiyat_listesi = response.Response.ICERIK.fiyat_listesi; break;
                        case "process_Resim": Model.resim_listesi = response.Response.ICERIK.resim_listesi; break;
                    }

                    // All three flags are cleared after any successful section, even when only one
                    // group asked for data.
                    LoadingTabAnalyze = false;
                    LoadingTabInventory = false;
                    LoadingTabProcess = false;
                    StateHasChanged();
                }
                else
                {
                    // On failure the page closes itself if the current tab layout is a
                    // TabPageLayout, then shows the server's MESAJ or a generic Turkish error
                    // text. The toast is rendered outside the Model check in BuildRenderTree, so
                    // it exists whenever a render has happened.
                    if (TabPageManager.GetTabLayout() is Components.General.TabPageLayout parent)
                        await parent.ClosePage(this);
                    Toast?.ShowError(response.Response?.MESAJ ?? "Bir hata oluştu");
                }
            }
        }

        /// <summary>
        /// Tüm tablar için filtre değiştiğinde çalışır
        /// </summary>
        private async Task FilterChanged()
        {
            // Modeli sıfırla
            Model = new QUAVINEXModels.Models.Api.StokAnalizModel();

            // Flags
            bool processReloaded = false;

            // Öncelikle process group check
            if (ActiveTabProcess == "Hareketler" && !processReloaded) { await LoadData("giris"); processReloaded = true; }
            // Runs when the filter bar applies, after Model has been replaced by an empty
            // instance. processReloaded makes "giris" go out at most once, and only if at least
            // one group shows its default tab. Example: active tabs Faturalar, Depo and Maliyet.
            // The first check fails, the Depo check sends "giris", and the FiyatDegisimi check is
            // skipped because the flag is set. With Faturalar, Sube and Maliyet, no "giris" is
            // sent and the summary cards show the empty model's values.
            if (ActiveTabInventory == "Depo" && !processReloaded) { await LoadData("giris"); processReloaded = true; }
            if (ActiveTabAnalyze == "FiyatDegisimi" && !processReloaded) { await LoadData("giris"); processReloaded = true; }

            // Tüm tabları tekrar yükle
            await LoadData("process_" + ActiveTabProcess);
            // Reloads the active tab of each group with the new filters. Default-tab keys hit no
            // case in LoadData and do nothing here, because "giris" already covered them. Tabs
            // opened earlier but not active keep their grids with null data until they are
            // selected again, and then the null check fetches them.
            await LoadData("inventory_" + ActiveTabInventory);
            await LoadData("analyze_" + ActiveTabAnalyze);
        }

        #endregion

        /// <summary>
        /// Records the tab as opened so its grid is built, makes it active, loads it if its data is
        /// missing, then re-renders. The key is added before loading so the grid container is
        /// already in the tree when the data arrives.
        /// </summary>
        private async Task ChangeTabProcess(string newTab)
        {
            if (!active_tabs.Contains("process_" + newTab)) active_tabs.Add("process_" + newTab);
            ActiveTabProcess = newTab;
            await LoadData("process_" + newTab);
            StateHasChanged();
        }

        /// <summary>
        /// Same sequence as ChangeTabProcess, for the inventory group with the "inventory_" prefix.
        /// </summary>
        private async Task ChangeTabInventory(string newTab)
        {
            if (!active_tabs.Contains("inventory_" + newTab)) active_tabs.Add("inventory_" + newTab);
            ActiveTabInventory = newTab;
            await LoadData("inventory_" + newTab);
            StateHasChanged();
        }

        /// <summary>
        /// Same sequence as ChangeTabProcess, for the price analysis group with the "analyze_"
        /// prefix.
        /// </summary>
        private async Task ChangeTabAnalyze(string newTab)
        {
            if (!active_tabs.Contains("analyze_" + newTab)) active_tabs.Add("analyze_" + newTab);
            ActiveTabAnalyze = newTab;
            await LoadData("analyze_" + newTab);
            StateHasChanged();
        }

        /// <summary>
        /// Opens the full stock card page in the current tab layout, passing stok_id as the "id"
        /// parameter. If no tab layout is found, nothing happens.
        /// </summary>
        private async Task KartAc()
        {
            var tabLayout = TabPageManager.GetTabLayout();
            if (tabLayout != null)
            {
                await tabLayout.OpenPage<Client.Pages.Stok.StokKart.Stok>(new (string, object)[] { ("id", stok_id) });
            }
        }

        #region Rendering

        /// <summary>
        /// Builds the whole page by hand. While Model is null it shows a spinner; otherwise it
        /// builds a GridViewTemplate whose filter slot holds the date and branch filters and whose
        /// body holds the summary cards and the two columns of tabbed cards. A ToastProvider is
        /// appended in both cases.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            if (Model == null)
            {
                // Only happens before Init or LoadData has created a Model; from then on the
                // layout renders with empty grids instead.
                __builder.AddMarkupContent(0, "<div class=\"d-flex justify-content-center mt-5\"><div class=\"spinner-border text-primary\" role=\"status\"></div></div>");
            }
            else
            {
                // GridViewTemplate supplies the filter bar and the body frame. Its filters are
                // what LoadData serializes into each request.
                __builder.OpenComponent<GridViewTemplate>(1);
                __builder.AddComponentParameter(2, "ShowFooterText", false);
                // Applying filters calls FilterChanged, which resets the Model and reloads the
                // landing data and the active tabs.
                __builder.AddComponentParameter(3, "FilterApply", EventCallback.Factory.Create(this, new Func<Task>(FilterChanged)));
                __builder.AddAttribute(4, "Filters", (RenderFragment)(__builder2 =>
                {
                    __builder2.OpenComponent<DateFilterComponent>(5);
                    __builder2.AddComponentParameter(6, "Caption", (string)Localizer["tarih"]);
                    __builder2.AddComponentParameter(7, "Name", "tarih");
                    // The date filter defaults to January 1 through December 31 of the current
                    // year, captioned "Bu Yıl". The key 14 is passed as-is.
                    __builder2.AddComponentParameter(8, "DefaultDate", new KeyValuePair<int, Tuple<string, DateTime, DateTime>>(14, Tuple.Create("Bu Yıl", new DateTime(DateTime.Now.Year, 1, 1), new DateTime(DateTime.Now.Year, 12, 31))));
                    __builder2.CloseComponent();

                    // The branch filter shows SubeModel items by their "adi" field and uses "id"
                    // as the value. The same subeList is passed as items and as defaults.
                    __builder2.OpenComponent<CustomFilterComponent<QUAVINEXModels.Models.Api.SubeModel>>(10);
                    __builder2.AddComponentParameter(11, "Items", subeList);
                    __builder2.AddComponentParameter(12, "DefaultValues", subeList);
                    __builder2.AddComponentParameter(13, "Caption", (string)Localizer["sube"]);
                    __builder2.AddComponentParameter(14, "Name", "sube");
                    __builder2.AddComponentParameter(15, "TextFieldName", "adi");
                    __builder2.AddComponentParameter(16, "ValueFieldName", "id");
                    __builder2.CloseComponent();
                }));
                // The body is a full-height column: a fixed-height row of summary cards, then a
                // growing row that holds the left and right panels.
                __builder.AddAttribute(17, "GridBody", (RenderFragment)(__builder2 =>
                {
                    __builder2.OpenElement(18, "div");
                    __builder2.AddAttribute(19, "class", "d-flex flex-column h-100 overflow-hidden pb-1 flex-1");

                    // Özet kartları
                    __builder2.OpenElement(21, "div");
                    __builder2.AddAttribute(22, "class", "flex-shrink-0 row g-3 mb-3");

                    // Toplam Stok
                    __builder2.OpenElement(24, "div");
                    __builder2.AddAttribute(25, "class", "col-md-4");
                    __builder2.OpenElement(27, "div");
                    __builder2.AddAttribute(28, "class", "card shadow-sm border-0 border-start border-4 border-info h-100");
                    __builder2.OpenElement(30, "div");
                    __builder2.AddAttribute(31, "class", "card-body");
                    __builder2.AddMarkupContent(33, "<small class=\"text-muted text-uppercase fw-bold\" style=\"font-size:0.7rem;\">Toplam Stok</small>");
                    __builder2.OpenElement(34, "div");
                    __builder2.AddAttribute(35, "class", "d-flex justify-content-between align-items-end mt-2");
                    __builder2.OpenElement(37, "h3");
                    __builder2.AddAttribute(38, "class", "mb-0 fw-bold text-dark");
                    // N2 formats with two decimals and group separators in the current culture. An
                    // empty Model gives 0 in that format.
                    __builder2.AddContent(40, Model.toplam_stok_miktari.ToString("N2"));
                    __builder2.CloseElement();
                    __builder2.OpenElement(42, "div");
                    __builder2.AddAttribute(43, "class", "d-flex gap-2 mt-2");
                    __builder2.OpenComponent<QuavinexTooltipButton>(45);
                    __builder2.AddComponentParameter(46, "IconCssClass", "bi bi-building-add");
                    // These badges only show the counts of warehouses with positive and negative
                    // stock from the "giris" data. They have no click handler.
                    __builder2.AddComponentParameter(47, "Text", Model.depo_arti_miktar.ToString() + " Depo (+)");
                    __builder2.AddComponentParameter(48, "TooltipText", "Artı miktar veren depolar");
                    __builder2.AddComponentParameter(49, "CssClass", "badge bg-success-subtle text-success border border-success px-1");
                    __builder2.CloseComponent();
                    __builder2.OpenComponent<QuavinexTooltipButton>(51);
                    __builder2.AddComponentParameter(52, "IconCssClass", "bi bi-building-dash");
                    __builder2.AddComponentParameter(53, "Text", Model.depo_eksi_miktar.ToString() + " Depo (-)");
                    __builder2.AddComponentParameter(54, "TooltipText", "Eksi miktar veren depolar");
                    __builder2.AddComponentParameter(55, "CssClass", "badge bg-danger-subtle text-danger border border-danger px-1");
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.CloseElement();

                    // Son Alış Fiyatı
                    __builder2.OpenElement(57, "div");
                    __builder2.AddAttribute(58, "class", "col-md-4");
                    __builder2.OpenElement(60, "div");
                    __builder2.AddAttribute(61, "class", "card shadow-sm border-0 border-start border-4 border-warning h-100");
                    __builder2.OpenElement(63, "div");
                    __builder2.AddAttribute(64, "class", "card-body");
                    __builder2.AddMarkupContent(66, "<small class=\"text-muted text-uppercase fw-bold\" style=\"font-size:0.7rem;\">Son Alış Fiyatı</small>");
                    __builder2.OpenElement(67, "div");
                    __builder2.AddAttribute(68, "class", "d-flex justify-content-between align-items-end mt-2");
                    __builder2.OpenElement(70, "h3");
                    __builder2.AddAttribute(71, "class", "mb-0 fw-bold text-dark");
                    // C2 uses the current culture's currency symbol and two decimals.
                    __builder2.AddContent(73, Model.son_alis_fiyati.ToString("C2"));
                    __builder2.CloseElement();
                    // For the purchase price, an increase uses the red (danger) style and a
                    // decrease the green one. The sale price card below passes the styles the
                    // other way round.
                    RenderChangeBadge(__builder2, 74, Model.son_alis_degisim_orani, "Son alış değişim oranı",
                        "badge bg-danger-subtle text-danger border border-danger",
                        "badge bg-success-subtle text-success border border-success");
                    __builder2.CloseElement();
                    __builder2.OpenElement(90, "small");
                    __builder2.AddAttribute(91, "class", "text-muted");
                    __builder2.AddAttribute(92, "style", "font-size: 0.7rem;");
                    // The date is nullable. When it is missing, the null-conditional yields null,
                    // so only the " tarihinde güncellendi" text appears.
                    __builder2.AddContent(94, Model.son_alis_degisim_tarihi?.ToString("dd.MM.yyyy"));
                    __builder2.AddMarkupContent(95, " tarihinde güncellendi");
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.CloseElement();

                    // Son Satış Fiyatı
                    __builder2.OpenElement(97, "div");
                    __builder2.AddAttribute(98, "class", "col-md-4");
                    __builder2.OpenElement(100, "div");
                    __builder2.AddAttribute(101, "class", "card shadow-sm border-0 border-start border-4 border-success h-100");
                    __builder2.OpenElement(103, "div");
                    __builder2.AddAttribute(104, "class", "card-body");
                    __builder2.AddMarkupContent(106, "<small class=\"text-muted text-uppercase fw-bold\" style=\"font-size:0.7rem;\">Son Satış Fiyatı</small>");
                    __builder2.OpenElement(107, "div");
                    __builder2.AddAttribute(108, "class", "d-flex justify-content-between align-items-end mt-2");
                    __builder2.OpenElement(110, "h3");
                    __builder2.AddAttribute(111, "class", "mb-0 fw-bold text-dark");
                    __builder2.AddContent(113, Model.son_satis_fiyati.ToString("C2"));
                    __builder2.CloseElement();
                    // For the sale price, an increase uses the green (success) style and a
                    // decrease the red one, the reverse of the purchase card.
                    RenderChangeBadge(__builder2, 114, Model.son_satis_degisim_orani, "Son satış değişim oranı",
                        "badge bg-success-subtle text-success border border-success",
                        "badge bg-danger-subtle text-danger border border-danger");
                    __builder2.CloseElement();
                    __builder2.OpenElement(130, "small");
                    __builder2.AddAttribute(131, "class", "text-muted");
                    __builder2.AddAttribute(132, "style", "font-size: 0.7rem;");
                    __builder2.AddContent(134, Model.son_satis_degisim_tarihi?.ToString("dd.MM.yyyy"));
                    __builder2.AddMarkupContent(135, " tarihinde güncellendi");
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.CloseElement();

                    // Alt bölüm (sol / sağ paneller)
                    __builder2.OpenElement(137, "div");
                    __builder2.AddAttribute(138, "class", "flex-grow-1 row g-3");
                    __builder2.AddAttribute(139, "style", "min-height: 0;");

                    // Sol panel
                    __builder2.OpenElement(141, "div");
                    // The column's width or hidden state comes from GetLeftColumnClass, so
                    // maximizing a card in either column reshapes this one too.
                    __builder2.AddAttribute(142, "class", GetLeftColumnClass() + " d-flex flex-column h-100");
                    __builder2.AddAttribute(143, "style", "min-height: 0;");

                    // The document card is skipped entirely when another section is maximized, not
                    // just hidden, so its tab grids leave the render tree until the card returns.
                    if (IsCardVisible("Hareketler"))
                    {
                        __builder2.OpenElement(145, "div");
                        // The bottom margin separating it from the Fiyat card is added only when
                        // that card is also visible.
                        __builder2.AddAttribute(146, "class", "card shadow-sm border-0 d-flex flex-column " + (IsCardVisible("Fiyat") ? "mb-3" : ""));
                        __builder2.AddAttribute(147, "style", "flex: 1 1 auto; min-height: 0;");
                        __builder2.OpenElement(149, "div");
                        __builder2.AddAttribute(150, "class", "card-header bg-white pt-3 pb-0 border-bottom-0 flex-shrink-0");
                        // The helper wraps its output in a region, so its inner sequence numbers
                        // start from 0. The caller skips from 152 to 165 to keep the outer numbers
                        // distinct.
                        RenderCardTitle(__builder2, 152, "text-primary", "bi bi-file-earmark-text-fill", "BELGE VE SİPARİŞ HAREKETLERİ", "Hareketler");
                        __builder2.OpenElement(165, "ul");
                        __builder2.AddAttribute(166, "class", "nav nav-tabs card-header-tabs");
                        __builder2.AddAttribute(167, "role", "tablist");
                        // Each tab button gets its own lambda that calls ChangeTabProcess with a
                        // fixed name, and isActive is recomputed each render from
                        // ActiveTabProcess.
                        RenderTabItem(__builder2, 169, ActiveTabProcess == "Hareketler", "bi bi-arrow-left-right", "Hareketler", () => ChangeTabProcess("Hareketler"));
                        RenderTabItem(__builder2, 178, ActiveTabProcess == "Faturalar", "bi bi-receipt", "Faturalar", () => ChangeTabProcess("Faturalar"));
                        RenderTabItem(__builder2, 187, ActiveTabProcess == "Irsaliyeler", "bi bi-truck", "İrsaliyeler", () => ChangeTabProcess("Irsaliyeler"));
                        RenderTabItem(__builder2, 196, ActiveTabProcess == "Siparisler", "bi bi-cart-check", "Siparişler", () => ChangeTabProcess("Siparisler"));
                        RenderTabItem(__builder2, 205, ActiveTabProcess == "Teklifler", "bi bi-file-earmark-text", "Teklifler", () => ChangeTabProcess("Teklifler"));
                        RenderTabItem(__builder2, 214, ActiveTabProcess == "IsEmirleri", "bi bi-gear-wide-connected", "İş Emirleri", () => ChangeTabProcess("IsEmirleri"));
                        RenderTabItem(__builder2, 223, ActiveTabProcess == "Resim", "bi bi-card-image", "Resimler", () => ChangeTabProcess("Resim"));
                        __builder2.CloseElement();
                        __builder2.CloseElement();

                        __builder2.OpenElement(232, "div");
                        __builder2.AddAttribute(233, "class", "card-body p-0 d-flex flex-column");
                        __builder2.AddAttribute(234, "style", "min-height: 0; overflow: hidden;");
                        __builder2.OpenComponent<LoadingPanelComponent>(236);
                        __builder2.AddComponentParameter(237, "ApplyBackgroundShading", false);
                        __builder2.AddComponentParameter(238, "CssClass", "h-100 w-100");
                        // The overlay follows LoadingTabProcess. VisibleChanged writes the panel's
                        // new visibility back into the same flag, so the overlay and the field
                        // stay in sync in both directions.
                        __builder2.AddComponentParameter(239, "Visible", LoadingTabProcess);
                        __builder2.AddComponentParameter(240, "VisibleChanged", EventCallback.Factory.Create<bool>(this, new Action<bool>(value => LoadingTabProcess = value)));
                        __builder2.AddAttribute(241, "ChildContent", (RenderFragment)(__builder3 =>
                        {
                            // Each tab's grid is built only after its key reaches active_tabs.
                            // Unvisited tabs cost nothing, and visited ones keep their grid
                            // component when the user switches away.
                            if (active_tabs.Contains("process_Hareketler"))
                            {
                                __builder3.OpenElement(242, "div");
                                // Inactive but opened tabs stay in the tree with d-none. Switching
                                // back just removes the class instead of creating a new grid.
                                __builder3.AddAttribute(243, "class", "h-100 " + (ActiveTabProcess == "Hareketler" ? "" : "d-none"));
                                __builder3.OpenComponent<YGrid<QUAVINEXModels.Models.Api.StokDevirliHareketModel>>(245);
                                __builder3.AddComponentParameter(246, "Config", HareketGridConfig);
                                __builder3.AddComponentParameter(247, "Columns", HareketColumns);
                                __builder3.AddComponentParameter(248, "DataSource", Model.devirli_hareket);
                                __builder3.CloseComponent();
                                __builder3.CloseElement();
                            }
                            if (active_tabs.Contains("process_Faturalar"))
                            {
                                __builder3.OpenElement(249, "div");
                                __builder3.AddAttribute(250, "class", "h-100 " + (ActiveTabProcess == "Faturalar" ? "" : "d-none"));
                                __builder3.OpenComponent<YGrid<QUAVINEXModels.Models.Api.StokAnalizModel.FaturaHareket>>(252);
                                __builder3.AddComponentParameter(253, "Config", FaturaGridConfig);
                                __builder3.AddComponentParameter(254, "Columns", FaturaColumns);
                                __builder3.AddComponentParameter(255, "DataSource", Model.fatura_hareket);
                                __builder3.CloseComponent();
                                __builder3.CloseElement();
                            }
                            if (active_tabs.Contains("process_Irsaliyeler"))
                            {
                                __builder3.OpenElement(256, "div");
                                __builder3.AddAttribute(257, "class", "h-100 " + (ActiveTabProcess == "Irsaliyeler" ? "" : "d-none"));
                                // The waybill grid reuses the invoice row type FaturaHareket,
                                // matching the identical column set in BuildColumns.
                                __builder3.OpenComponent<YGrid<QUAVINEXModels.Models.Api.StokAnalizModel.FaturaHareket>>(259);
                                __builder3.AddComponentParameter(260, "Config", IrsaliyeGridConfig);
                                __builder3.AddComponentParameter(261, "Columns", IrsaliyeColumns);
                                __builder3.AddComponentParameter(262, "DataSource", Model.irsaliye_hareket);
                                __builder3.CloseComponent();
                                __builder3.CloseElement();
                            }
                            if (active_tabs.Contains("process_Siparisler"))
                            {
                                __builder3.OpenElement(263, "div");
                                __builder3.AddAttribute(264, "class", "h-100 " + (ActiveTabProcess == "Siparisler" ? "" : "d-none"));
                                __builder3.OpenComponent<YGrid<QUAVINEXModels.Models.Api.StokAnalizModel.SiparisHareket>>(266);
                                __builder3.AddComponentParameter(267, "Config", SiparisGridConfig);
                                __builder3.AddComponentParameter(268, "Columns", SiparisColumns);
                                __builder3.AddComponentParameter(269, "DataSource", Model.siparis_hareket);
                                __builder3.CloseComponent();
                                __builder3.CloseElement();
                            }
                            if (active_tabs.Contains("process_Teklifler"))
                            {
                                __builder3.OpenElement(270, "div");
                                __builder3.AddAttribute(271, "class", "h-100 " + (ActiveTabProcess == "Teklifler" ? "" : "d-none"));
                                __builder3.OpenComponent<YGrid<QUAVINEXModels.Models.Api.StokAnalizModel.TeklifHareket>>(273);
                                __builder3.AddComponentParameter(274, "Config", TeklifGridConfig);
                                __builder3.AddComponentParameter(275, "Columns", TeklifColumns);
                                __builder3.AddComponentParameter(276, "DataSource", Model.teklif_hareket);
                                __builder3.CloseComponent();
                                __builder3.CloseElement();
                            }
                            if (active_tabs.Contains("process_IsEmirleri"))
                            {
                                __builder3.OpenElement(277, "div");
                                __builder3.AddAttribute(278, "class", "h-100 " + (ActiveTabProcess == "IsEmirleri" ? "" : "d-none"));
                                __builder3.OpenComponent<YGrid<QUAVINEXModels.Models.Api.StokAnalizModel.UretimHareket>>(280);
                                __builder3.AddComponentParameter(281, "Config", IsEmriGridConfig);
                                __builder3.AddComponentParameter(282, "Columns", IsEmriColumns);
                                __builder3.AddComponentParameter(283, "DataSource", Model.uretim_hareket);
                                __builder3.CloseComponent();
                                __builder3.CloseElement();
                            }
                            if (active_tabs.Contains("process_Resim"))
                            {
                                __builder3.OpenElement(284, "div");
                                __builder3.AddAttribute(285, "class", "h-100 " + (ActiveTabProcess == "Resim" ? "" : "d-none"));
                                // The image tab uses the stock image component in read-only mode.
                                // It gets the loaded image list and this page as its owning tab
                                // page.
                                __builder3.OpenComponent<Stok_Resim>(287);
                                __builder3.AddComponentParameter(288, "ResimData", Model.resim_listesi);
                                __builder3.AddComponentParameter(289, "StokPage", (ITabLayoutPage)this);
                                __builder3.AddComponentParameter(290, "IsReadOnly", true);
                                __builder3.CloseComponent();
                                __builder3.CloseElement();
                            }
                        }));
                        __builder2.CloseComponent();
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                    }

                    // The price analysis card sits below the document card in the left column and
                    // is driven by ActiveTabAnalyze and LoadingTabAnalyze. It follows the same
                    // pattern of tab buttons, a loading overlay and grids built lazily from
                    // active_tabs.
                    if (IsCardVisible("Fiyat"))
                    {
                        __builder2.OpenElement(291, "div");
                        __builder2.AddAttribute(292, "class", "card shadow-sm border-0 d-flex flex-column");
                        __builder2.AddAttribute(293, "style", "flex: 1 1 auto; min-height: 0;");
                        __builder2.OpenElement(295, "div");
                        __builder2.AddAttribute(296, "class", "card-header bg-white pt-3 pb-0 border-bottom-0 flex-shrink-0");
                        RenderCardTitle(__builder2, 298, "text-warning", "bi bi-tag-fill", "FİYAT VE MALİYET ANALİZİ", "Fiyat");
                        __builder2.OpenElement(311, "ul");
                        __builder2.AddAttribute(312, "class", "nav nav-tabs card-header-tabs");
                        __builder2.AddAttribute(313, "role", "tablist");
                        RenderTabItem(__builder2, 315, ActiveTabAnalyze == "FiyatDegisimi", "bi bi-currency-dollar", "Fiyat Değişimi", () => ChangeTabAnalyze("FiyatDegisimi"));
                        RenderTabItem(__builder2, 324, ActiveTabAnalyze == "FiyatListesi", "bi bi-tag", "Fiyat Listesi", () => ChangeTabAnalyze("FiyatListesi"));
                        RenderTabItem(__builder2, 333, ActiveTabAnalyze == "Maliyet", "bi bi-calculator", "Maliyet", () => ChangeTabAnalyze("Maliyet"));
                        RenderTabItem(__builder2, 342, ActiveTabAnalyze == "OzelFiyatlar", "bi bi-star", "Özel Fiyatlar", () => ChangeTabAnalyze("OzelFiyatlar"));
                        __builder2.CloseElement();
                        __builder2.CloseElement();

                        __builder2.OpenElement(351, "div");
                        __builder2.AddAttribute(352, "class", "card-body p-0 d-flex flex-column");
                        __builder2.AddAttribute(353, "style", "min-height: 0; overflow: hidden;");
                        __builder2.OpenComponent<LoadingPanelComponent>(355);
                        __builder2.AddComponentParameter(356, "ApplyBackgroundShading", false);
                        __builder2.AddComponentParameter(357, "CssClass", "h-100 w-100");
                        __builder2.AddComponentParameter(358, "Visible", LoadingTabAnalyze);
                        __builder2.AddComponentParameter(359, "VisibleChanged", EventCallback.Factory.Create<bool>(this, new Action<bool>(value => LoadingTabAnalyze = value)));
                        __builder2.AddAttribute(360, "ChildContent", (RenderFragment)(__builder3 =>
                        {
                            if (active_tabs.Contains("analyze_FiyatDegisimi"))
                            {
                                __builder3.OpenElement(361, "div");
                                __builder3.AddAttribute(362, "class", "h-100 " + (ActiveTabAnalyze == "FiyatDegisimi" ? "" : "d-none"));
                                __builder3.OpenComponent<YGrid<QUAVINEXModels.Models.Api.StokAnalizModel.FiyatDegisim>>(364);
                                __builder3.AddComponentParameter(365, "Config", FiyatGridConfig);
                                __builder3.AddComponentParameter(366, "Columns", FiyatColumns);
                                __builder3.AddComponentParameter(367, "DataSource", Model.fiyat_degisim);
                                __builder3.CloseComponent();
                                __builder3.CloseElement();
                            }
                            if (active_tabs.Contains("analyze_FiyatListesi"))
                            {
                                __builder3.OpenElement(368, "div");
                                __builder3.AddAttribute(369, "class", "h-100 " + (ActiveTabAnalyze == "FiyatListesi" ? "" : "d-none"));
                                __builder3.OpenComponent<YGrid<QUAVINEXModels.Models.Api.StokAnalizModel.FiyatListesi>>(371);
                                __builder3.AddComponentParameter(372, "Config", FiyatListesiGridConfig);
                                __builder3.AddComponentParameter(373, "Columns", FiyatListesiColumns);
                                __builder3.AddComponentParameter(374, "DataSource", Model.fiyat_listesi);
                                __builder3.CloseComponent();
                                __builder3.CloseElement();
                            }
                            if (active_tabs.Contains("analyze_Maliyet"))
                            {
                                __builder3.OpenElement(375, "div");
                                __builder3.AddAttribute(376, "class", "h-100 " + (ActiveTabAnalyze == "Maliyet" ? "" : "d-none"));
                                __builder3.OpenComponent<YGrid<QUAVINEXModels.Models.Api.StokAnalizModel.Maliyetler>>(378);
                                __builder3.AddComponentParameter(379, "Config", MaliyetGridConfig);
                                __builder3.AddComponentParameter(380, "Columns", MaliyetColumns);
                                __builder3.AddComponentParameter(381, "DataSource", Model.maliyetler);
                                __builder3.CloseComponent();
                                __builder3.CloseElement();
                            }
                            if (active_tabs.Contains("analyze_OzelFiyatlar"))
                            {
                                __builder3.OpenElement(382, "div");
                                __builder3.AddAttribute(383, "class", "h-100 " + (ActiveTabAnalyze == "OzelFiyatlar" ? "" : "d-none"));
                                __builder3.OpenComponent<YGrid<QUAVINEXModels.Models.Api.StokAnalizModel.OzelFiyat>>(385);
                                __builder3.AddComponentParameter(386, "Config", OzelFiyatGridConfig);
                                __builder3.AddComponentParameter(387, "Columns", OzelFiyatColumns);
                                __builder3.AddComponentParameter(388, "DataSource", Model.ozel_fiyatlar);
                                __builder3.CloseComponent();
                                __builder3.CloseElement();
                            }
                        }));
                        __builder2.CloseComponent();
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                    }
                    __builder2.CloseElement();

                    // Sağ panel
                    __builder2.OpenElement(390, "div");
                    // The right column's class comes from GetRightColumnClass. It is full width
                    // when "Envanter" is maximized and hidden when a left-column card is.
                    __builder2.AddAttribute(391, "class", GetRightColumnClass() + " d-flex flex-column h-100");
                    __builder2.AddAttribute(392, "style", "min-height: 0;");

                    // The inventory card is the right column's only card. Its grids always use
                    // FullHeight.
                    if (IsCardVisible("Envanter"))
                    {
                        __builder2.OpenElement(394, "div");
                        __builder2.AddAttribute(395, "class", "card shadow-sm border-0 d-flex flex-column");
                        __builder2.AddAttribute(396, "style", "flex: 1 1 auto; min-height: 0;");
                        __builder2.OpenElement(398, "div");
                        __builder2.AddAttribute(399, "class", "card-header bg-white pt-3 pb-0 border-bottom-0 flex-shrink-0");
                        RenderCardTitle(__builder2, 401, "text-success", "bi bi-boxes", "ENVANTER VE DEPO DURUMU", "Envanter");
                        __builder2.OpenElement(414, "ul");
                        __builder2.AddAttribute(415, "class", "nav nav-tabs card-header-tabs");
                        __builder2.AddAttribute(416, "role", "tablist");
                        RenderTabItem(__builder2, 418, ActiveTabInventory == "Depo", "bi bi-building", "Depo Bazlı", () => ChangeTabInventory("Depo"));
                        RenderTabItem(__builder2, 427, ActiveTabInventory == "Sube", "bi bi-shop", "Şube Bazlı", () => ChangeTabInventory("Sube"));
                        RenderTabItem(__builder2, 436, ActiveTabInventory == "Barkod", "bi bi-upc", "Barkodlar", () => ChangeTabInventory("Barkod"));
                        __builder2.CloseElement();
                        __builder2.CloseElement();

                        __builder2.OpenElement(445, "div");
                        __builder2.AddAttribute(446, "class", "card-body p-0 d-flex flex-column");
                        __builder2.AddAttribute(447, "style", "min-height: 0; overflow: hidden;");
                        __builder2.OpenComponent<LoadingPanelComponent>(449);
                        __builder2.AddComponentParameter(450, "ApplyBackgroundShading", false);
                        __builder2.AddComponentParameter(451, "CssClass", "h-100 w-100");
                        __builder2.AddComponentParameter(452, "Visible", LoadingTabInventory);
                        __builder2.AddComponentParameter(453, "VisibleChanged", EventCallback.Factory.Create<bool>(this, new Action<bool>(value => LoadingTabInventory = value)));
                        __builder2.AddAttribute(454, "ChildContent", (RenderFragment)(__builder3 =>
                        {
                            // "inventory_Depo" is added by Init, and its data is
                            // depo_bazli_envanter from the "giris" section, so this grid has no
                            // request of its own.
                            if (active_tabs.Contains("inventory_Depo"))
                            {
                                __builder3.OpenElement(455, "div");
                                __builder3.AddAttribute(456, "class", "h-100 " + (ActiveTabInventory == "Depo" ? "" : "d-none"));
                                __builder3.OpenComponent<YGrid<QUAVINEXModels.Models.Api.StokAnalizModel.DepoDurumu>>(458);
                                __builder3.AddComponentParameter(459, "Config", DepoGridConfig);
                                __builder3.AddComponentParameter(460, "Columns", DepoColumns);
                                __builder3.AddComponentParameter(461, "DataSource", Model.depo_bazli_envanter);
                                __builder3.CloseComponent();
                                __builder3.CloseElement();
                            }
                            if (active_tabs.Contains("inventory_Sube"))
                            {
                                __builder3.OpenElement(462, "div");
                                __builder3.AddAttribute(463, "class", "h-100 " + (ActiveTabInventory == "Sube" ? "" : "d-none"));
                                __builder3.OpenComponent<YGrid<QUAVINEXModels.Models.Api.StokAnalizModel.SubeBazliDepoDurumu>>(465);
                                __builder3.AddComponentParameter(466, "Config", SubeGridConfig);
                                __builder3.AddComponentParameter(467, "Columns", SubeColumns);
                                __builder3.AddComponentParameter(468, "DataSource", Model.sube_bazli_envanter);
                                __builder3.CloseComponent();
                                __builder3.CloseElement();
                            }
                            if (active_tabs.Contains("inventory_Barkod"))
                            {
                                __builder3.OpenElement(469, "div");
                                __builder3.AddAttribute(470, "class", "h-100 " + (ActiveTabInventory == "Barkod" ? "" : "d-none"));
                                __builder3.OpenComponent<YGrid<QUAVINEXModels.Models.Api.StokAnalizModel.BarkodModel>>(472);
                                __builder3.AddComponentParameter(473, "Config", BarkodGridConfig);
                                __builder3.AddComponentParameter(474, "Columns", BarkodColumns);
                                __builder3.AddComponentParameter(475, "DataSource", Model.barkod_listesi);
                                __builder3.CloseComponent();
                                __builder3.CloseElement();
                            }
                        }));
                        __builder2.CloseComponent();
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                    }
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }));
                // Captures the GridViewTemplate instance so LoadData can read its current filters
                // for each request.
                __builder.AddComponentReferenceCapture(476, value => GridViewTemplate = (GridViewTemplate)value);
                __builder.CloseComponent();
            }

            // The toast provider is rendered in both the spinner and the loaded states, so the
            // failure branch in LoadData can show a message once any render has happened.
            __builder.OpenComponent<ToastProvider>(477);
            __builder.AddComponentReferenceCapture(478, value => Toast = (ToastProvider)value);
            __builder.CloseComponent();
        }

        // Kart başlığı ve tam ekran butonu
        private void RenderCardTitle(RenderTreeBuilder builder, int sequence, string titleCssClass, string iconCssClass, string title, string sectionName)
        {
            // A region gives this helper its own sequence space from 0. The same method can then
            // be called for several cards at different outer sequences without the numbers
            // colliding.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex justify-content-between align-items-center mb-2");
            builder.AddMarkupContent(2, $"<h6 class=\"{titleCssClass} fw-bold px-2 mb-0\" style=\"font-size:0.85rem\"><i class=\"{iconCssClass}\"></i> {title}</h6>");
            builder.OpenElement(3, "button");
            builder.AddAttribute(4, "class", "btn btn-sm btn-icon btn-active-light-primary");
            // The button captures sectionName, so each card toggles its own section. The title and
            // icon switch between "Küçült" with exit-fullscreen and "Tam Ekran" with fullscreen,
            // depending on whether this section is the maximized one.
            builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => ToggleMaximize(sectionName))));
            builder.AddAttribute(6, "title", MaximizedSection == sectionName ? "Küçült" : "Tam Ekran");
            builder.OpenElement(7, "i");
            builder.AddAttribute(8, "class", "bi " + (MaximizedSection == sectionName ? "bi-fullscreen-exit" : "bi-arrows-fullscreen") + " fs-4");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        // Sekme başlığı
        private void RenderTabItem(RenderTreeBuilder builder, int sequence, bool isActive, string iconCssClass, string text, Func<Task> onClick)
        {
            // Renders one tab button in a region of its own. The active tab gets the "active
            // text-dark border-top-primary" classes and the others "text-muted".
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "li");
            builder.AddAttribute(1, "class", "nav-item");
            builder.OpenElement(2, "button");
            builder.AddAttribute(3, "class", "nav-link fw-bold " + (isActive ? "active text-dark border-top-primary" : "text-muted"));
            // The callback is created from a Func<Task>, so the event system awaits the tab change
            // and re-renders this component when it completes.
            builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddMarkupContent(5, $"<i class=\"{iconCssClass}\"></i> {text}");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        // Fiyat değişim oranı rozeti
        private void RenderChangeBadge(RenderTreeBuilder builder, int sequence, double rate, string tooltipText, string increaseCssClass, string decreaseCssClass)
        {
            // Shows a percentage badge for a price change rate. Example: 5.2 gives an up arrow
            // with "%5.20" in the increase style; -3.456 gives a down arrow with its absolute
            // value, "%3.46", in the decrease style. The number uses N2, so the decimal separator
            // follows the current culture.
            builder.OpenRegion(sequence);
            if (rate > 0d)
            {
                builder.OpenComponent<QuavinexTooltipButton>(0);
                builder.AddComponentParameter(1, "IconCssClass", "bi bi-arrow-up-short");
                builder.AddComponentParameter(2, "Text", "%" + rate.ToString("N2"));
                builder.AddComponentParameter(3, "TooltipText", tooltipText);
                builder.AddComponentParameter(4, "CssClass", increaseCssClass);
                builder.CloseComponent();
            }
            else if (rate < 0d)
            {
                // Each branch opens its component at a different sequence number (0, 5, 10). When
                // the rate's sign changes between renders, the diff then replaces the badge
                // instead of patching its parameters.
                builder.OpenComponent<QuavinexTooltipButton>(5);
                builder.AddComponentParameter(6, "IconCssClass", "bi bi-arrow-down-short");
                builder.AddComponentParameter(7, "Text", "%" + Math.Abs(rate).ToString("N2"));
                builder.AddComponentParameter(8, "TooltipText", tooltipText);
                builder.AddComponentParameter(9, "CssClass", decreaseCssClass);
                builder.CloseComponent();
            }
            else
            {
                // Zero falls through to this neutral badge. So does NaN, because both comparisons
                // above are false for it, and it shows "%0".
                builder.OpenComponent<QuavinexTooltipButton>(10);
                builder.AddComponentParameter(11, "IconCssClass", "bi bi-dash");
                builder.AddComponentParameter(12, "Text", "%0");
                builder.AddComponentParameter(13, "TooltipText", tooltipText);
                builder.AddComponentParameter(14, "CssClass", "badge bg-light text-muted border");
                builder.CloseComponent();
            }
            builder.CloseRegion();
        }

        #endregion

    }
}
