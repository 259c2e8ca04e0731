/*
 * Razor code-behind for a collection status report page that opens as a tab. On first render it
 * checks the browser width to choose the desktop or mobile view. It then reads date, branch and
 * collection-type filters from that view's filter component, merges them into the shared request
 * object and posts the request as JSON to the BI collection status endpoint. The returned rows
 * feed a grid with cash, POS and cheque columns, and a pie series built from the first row.
 * Defaults set in OnInitialized stay in the request until a filter replaces them, and the footer
 * refresh button repeats the same load.
 */
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.ApiModel;
using QUAVINEXModels.Models.ApiModel.Sube;
using QUAVINEXModels.Models.Common;
using QUAVINEXModels.Models.Frame;
using QUAVINEXModels.Models.Stok;
using QUAVINEXModels.Models.Rapor.Bi.BiModel;
using QUAVINEXModels.Models.Rapor.Bi.BiRequest;
using QUAVINEXModels.Models.Results;
using Client.Components.FilterComponent;
using Starterkit._keenthemes.libs;
using Client.Components;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Threading.Tasks;
using static System.Net.WebRequestMethods;
using Client.Services;
using Client.Utilities;
using Client.Providers;
using Client.Pages.BI.FinansYonetimi.FinansYonetimiMobil;

namespace Client.Pages.BI.FinansYonetimi
{
    public partial class TahsilatDurumu : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Parameters
        public string Title { get; set; } = "Tahsilat Durum Raporu";
        public string Id { get; set; } = "rapor_tahsilatDurumRaporu";
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.CustomButtonAtTheBeginning;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        /// <summary>
        /// Backing field filled by SetFooterButtons; the tab layout reads it through FooterFragment
        /// to draw this page's footer.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }
        public bool FromPopup { get; set; }

        #endregion

        #region Injects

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
        #endregion

        #region Component References
        protected GridViewTemplate gridView { get; set; }
        protected YGrid<TahsilatDurumRaporuModel> grid { get; set; }
        protected bool ShowChart { get; set; } = false;
        protected TahsilatDurumuMobil TahsilatDurumRaporuMobilRef { get; set; }
        /// <summary>
        /// Holds either "desktop" or "mobile" and decides which view's filter component the load
        /// reads.
        /// </summary>
        private string _activeViewSource = "desktop";
        #endregion

        #region Toast and Dialog
        protected ToastProvider Toast { get; set; }
        #endregion

        #region Properties
        protected List<GridColumnConfig> GridColumns { get; set; } = new();
        protected List<TahsilatDurumRaporuModel> DataSource { get; set; } = new();
        /// <summary>
        /// Starts true so the loading panel shows until the first load reaches its finally block.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; } = true;
        /// <summary>
        /// Shared request state sent on every load; a list holding only -1 stands for all branches
        /// or all types.
        /// </summary>
        protected TahsilatDurumRaporuRequestModel request { get; set; } = new();
        protected List<SubeModel> SubeListesi { get; set; } = new();
        protected List<KeyValuePair<int, string>> SubeDropdownData { get; set; } = new();
        protected List<KeyValuePair<int, string>> TurDropdownData { get; set; } = new();
        protected IEnumerable<KeyValuePair<int, string>> SelectedSubeList { get; set; } = new List<KeyValuePair<int, string>>();
        /// <summary>
        /// Recomputed on each read from the first row only, skipping zero amounts: Nakit 500, Pos
        /// 0, Cek 200 gives two slices, cash and cheque, with localized labels.
        /// </summary>
        private List<TahsilatPieItem> PieData
        {
            get
            {
                if (DataSource == null || !DataSource.Any())
                    return new List<TahsilatPieItem>();

                var item = DataSource.First();
                var result = new List<TahsilatPieItem>();

                if (item.Nakit != 0)
                    result.Add(new TahsilatPieItem { Tur = Localizer["nakit"], Tutar = item.Nakit });

                if (item.Pos != 0)
                    result.Add(new TahsilatPieItem { Tur = Localizer["pos"], Tutar = item.Pos });

                if (item.Cek != 0)
                    result.Add(new TahsilatPieItem { Tur = Localizer["cek"], Tutar = item.Cek });

                return result;
            }
        }
        #endregion

        #region Initialization
        /// <summary>
        /// Branch options come from ApiManager.GetSubeList, preceded by a localized "all" entry
        /// with key -1. Type options are -1 for all, then 1 cash, 2 POS and 3 cheque. Both default
        /// to all, and the date range defaults to 1 January through 31 December of the current
        /// year.
        /// </summary>
        protected override void OnInitialized()
        {
            SubeListesi = ApiManager.GetSubeList(Api);
            SubeDropdownData = new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(-1,Localizer["tumu"])
            };
            SubeDropdownData.AddRange(SubeListesi.Select(s => new KeyValuePair<int, string>(s.id, s.adi)));
            // First always finds the entry, since the -1 item was added two lines above.
            SelectedSubeList = new List<KeyValuePair<int, string>>() { SubeDropdownData.First(x => x.Key == -1) };
            request.Subeler = new List<int>() { -1 };

            TurDropdownData = new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(-1,Localizer["tumu"]),
                new KeyValuePair<int, string>(1,"Nakit"),
                new KeyValuePair<int, string>(2,"Pos"),
                new KeyValuePair<int, string>(3,"Çek"),
            };
            request.TahsilatTuru = new List<int>() { -1 };

            request.BaslangicTarihi = new DateTime(DateTime.Now.Year, 1, 1);
            request.BitisTarihi = new DateTime(DateTime.Now.Year, 12, 31);

            base.OnInitialized();
            // Columns and footer are prepared here so the first render already has them; data
            // waits for OnAfterRenderAsync.
            InitializeColumnConfigs();
            SetFooterButtons();
        }

        /// <summary>
        /// Builds the footer with a refresh button that calls LoadGridData and a close button that
        /// closes this tab. The render-tree sequence numbers 0 to 11 are fixed literals.
        /// StateHasChanged lets the new fragment render; the method runs from OnInitialized and
        /// again after the first render.
        /// </summary>
        protected virtual void SetFooterButtons()
        {
            _footerFragment = context => builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                builder.OpenComponent<QuavinexTooltipButton>(2);
                builder.AddComponentParameter(3, "TooltipText", Localizer["yenile"].Value);
                builder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddComponentParameter(5, "IconCssClass", "bi bi-repeat fs-4");
                builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    await LoadGridData();
                }));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(7);
                builder.AddComponentParameter(8, "TooltipText", Localizer["kapat"].Value);
                builder.AddComponentParameter(9, "CssClass", "w-35px h-35px btn btn-icon btn-light-priamry hover-elevate-up me-2");
                builder.AddComponentParameter(10, "IconCssClass", "fas fa-times fs-4");
                builder.AddComponentParameter(11, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // The page is closed only when the manager returns a tab layout; otherwise the
                    // click does nothing.
                    var tabLayout = TabPageManager.GetTabLayout();
                    if (tabLayout != null)
                    {
                        await tabLayout.ClosePage(this, true);
                    }
                }));
                builder.CloseComponent();

                builder.CloseElement();
            };
            StateHasChanged();
        }
        #endregion

        #region Lifecycle Methods
        /// <summary>
        /// JS interop and component references are usable only after rendering, so view detection
        /// and the first data load wait for the first render instead of running in OnInitialized.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                SetFooterButtons();
                await DetermineActiveViewSource();
                await LoadGridData();
            }
            await base.OnAfterRenderAsync(firstRender);
        }
        /// <summary>
        /// Evaluates window.innerWidth &lt; 768 in the browser, so an 800px window counts as
        /// desktop and a 600px window as mobile; any interop failure falls back to desktop.
        /// </summary>
        private async Task DetermineActiveViewSource()
        {
            try
            {
                var isMobile = await JSRuntime.InvokeAsync<bool>("eval", "window.innerWidth < 768");
                _activeViewSource = isMobile ? "mobile" : "desktop";
            }
            catch
            {
                _activeViewSource = "desktop"; // Varsayılan olarak desktop
            }
        }
        /// <summary>
        /// The view is detected again on every call, so a resize between loads changes which filter
        /// component is read. A missing reference yields null, which LoadGridDataInternal handles
        /// by returning early.
        /// </summary>
        protected async Task LoadGridData()
        {
            await DetermineActiveViewSource();
            FilterComponent activeFilterComponent = null;
            if (_activeViewSource == "mobile")
            {
                activeFilterComponent = TahsilatDurumRaporuMobilRef?.filterComponent;
            }
            else
            {
                activeFilterComponent = gridView?.filterComponent;
            }

            await LoadGridDataInternal(activeFilterComponent);
        }
        /// <summary>
        /// The loading flag is set before the null check, so with no filter component the method
        /// returns before any request and leaves LoadingPanelVisible true.
        /// </summary>
        protected async Task LoadGridDataInternal(FilterComponent activeFilterComponent)
        {
            LoadingPanelVisible = true;
            if (activeFilterComponent == null)
                return;

            var filters = activeFilterComponent.GetActiveFilters(false);

            // Dates are replaced only when both bounds are present; otherwise the earlier dates in
            // the request stay. DateTime.Parse runs with the current culture, outside the try
            // block.
            var tarihFilter = filters.FirstOrDefault(l => l.FilterName == "tarih");
            if (tarihFilter != null && !string.IsNullOrEmpty(tarihFilter.FilterValue1) && !string.IsNullOrEmpty(tarihFilter.FilterValue2))
            {
                request.BaslangicTarihi = DateTime.Parse(tarihFilter.FilterValue1);
                request.BitisTarihi = DateTime.Parse(tarihFilter.FilterValue2);
            }
            var subeFilter = filters.FirstOrDefault(l => l.FilterName == "sube");
            if (subeFilter != null && !string.IsNullOrEmpty(subeFilter.FilterValue1))
            {
                // Splits the value on commas and strips spaces and single quotes, keeping only
                // integers: "'3', '7',x" becomes [3, 7]. If nothing survives, or the filter is
                // absent, the request falls back to all (-1).
                var selectedSubeIds = subeFilter.FilterValue1.Split(',')
                                            .Select(x => x.Trim().Trim('\''))
                                            .Where(x => int.TryParse(x, out _))
                                            .Select(x => int.Parse(x))
                                            .ToList();
                request.Subeler = selectedSubeIds.Any() ? selectedSubeIds : new List<int>() { -1 };
            }
            else
            {
                request.Subeler = new List<int>() { -1 };
            }

            var turFilter = filters.FirstOrDefault(l => l.FilterName == "tur");
            if (turFilter != null && !string.IsNullOrEmpty(turFilter.FilterValue1))
            {
                // Same parsing as for branches; the ids match the type dropdown: 1 cash, 2 POS, 3
                // cheque.
                var selectedTurIds = turFilter.FilterValue1.Split(',')
                                            .Select(x => x.Trim().Trim('\''))
                                            .Where(x => int.TryParse(x, out _))
                                            .Select(x => int.Parse(x))
                                            .ToList();
                request.TahsilatTuru = selectedTurIds.Any() ? selectedTurIds : new List<int>() { -1 };
            }
            else
            {
                request.TahsilatTuru = new List<int>() { -1 };
            }

            try
            {
                // Casts the provider to CustomAuthStateProvider to get the token; any failure here
                // lands in the catch block and shows a toast.
                var token = ((CustomAuthStateProvider)authProvider).UserToken;
                var httpClient = Api.GetHttpClient(token);
                // ToAbsoluteUri resolves the address against the app's base URI when
                // ApiHelper.BaseAddress is relative.
                var requestUri = Navigation.ToAbsoluteUri($"{ApiHelper.BaseAddress}/api/Bi/TahsilatDurumRaporu");
                var JsonStr = JsonConvert.SerializeObject(request);
                var stringContent = new StringContent(JsonStr, Encoding.UTF8, "application/json");
                var response = await httpClient.PostAsync(requestUri, stringContent);

                if (response.IsSuccessStatusCode)
                {
                    var resultString = await response.Content.ReadAsStringAsync();
                    var result = JsonConvert.DeserializeObject<ResultsModel<List<TahsilatDurumRaporuModel>>>(resultString);
                    // A null result or a null ICERIK payload gives an empty list instead of null,
                    // which keeps PieData and the grid working.
                    DataSource = result?.ICERIK?.ToList() ?? new List<TahsilatDurumRaporuModel>();
                }
                else
                {
                    // A non-success status clears the data without showing any message.
                    DataSource = new List<TahsilatDurumRaporuModel>();
                }
            }
            catch (Exception ex)
            {
                // On an exception DataSource keeps its previous rows; if Toast is null, no message
                // appears.
                Toast?.ShowError("Bir Sorunla karşılaştım! " + ex.Message);
            }
            finally
            {
                // Runs after success, failure and exceptions alike, so the loading panel is always
                // hidden once a request was attempted.
                LoadingPanelVisible = false;
                await InvokeAsync(StateHasChanged);
                // The grid is reloaded only in grid mode and only when its reference exists, so
                // the chart view skips the grid refresh.
                if (!ShowChart && grid != null)
                {
                    grid?.Reload();
                }
            }
        }
        /// <summary>
        /// Entry point for the mobile view; it forces the mobile source and skips the load entirely
        /// when the mobile filter component is missing.
        /// </summary>
        protected async Task LoadGridDataFromMobile()
        {
            _activeViewSource = "mobile";
            if (TahsilatDurumRaporuMobilRef?.filterComponent != null)
            {
                await LoadGridDataInternal(TahsilatDurumRaporuMobilRef.filterComponent);
            }
        }

        /// <summary>
        /// Desktop counterpart; it passes the filter component even when null and relies on the
        /// early return in LoadGridDataInternal.
        /// </summary>
        protected async Task LoadGridDataFromDesktop()
        {
            _activeViewSource = "desktop";
            await LoadGridDataInternal(gridView?.filterComponent);
        }
        #endregion
        #region Grid Configuration

        /// <summary>
        /// Kolonfigürasyonlarını bir kerelik tanım olarak tutuyoruz.
        /// GridColumns değişkeni artık her seferinde yeniden oluşturulmayacak.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            // Builds three read-only, right-aligned columns bound to the Nakit, Pos and Cek
            // properties, each with a minimum width of 150 and indexes 0, 1 and 2 in that order.
            var builder = new GridColumnsBuilder();
            int index = 0;
            builder.AddReadOnlyColumn(Localizer["nakit"], "Nakit", index++)
                   .MinWidth(150)
                   .Width("auto")
                   .AlignRight();

            builder.AddReadOnlyColumn(Localizer["pos"], "Pos", index++)
                   .MinWidth(150)
                   .Width("auto")
                   .AlignRight();

            builder.AddReadOnlyColumn(Localizer["cek"], "Cek", index++)
                   .MinWidth(150)
                   .Width("auto")
                   .AlignRight();

            GridColumns = builder.Build();
        }

        /// <summary>
        /// Grid'in temel konfigürasyonu (sayfalama, satır seçimi vb.)
        /// </summary>
        protected GridConfig GridConfig => new GridConfig
        {
            Id = $"grid-tahsilat-durum-raporu",
            Height = "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = false,
            ShowRowContextMenu = false,
            SelectionMode = GridSelectionMode.Single,
        };
        #endregion

        /// <summary>
        /// Does nothing; the component holds no subscriptions or handles that need releasing here.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// One pie slice: a localized type label and its amount, produced by PieData.
        /// </summary>
        public class TahsilatPieItem
        {
            public string Tur { get; set; }
            public double Tutar { get; set; }
        }
    }
}
