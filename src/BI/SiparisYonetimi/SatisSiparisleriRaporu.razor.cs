/*
 * Drives a sales order report page. On init it seeds a shared request with default date, branch
 * and status filters, builds the dropdown options and defines read-only grid columns. After the
 * first render it picks desktop or mobile by window width and loads data. Each load reads the
 * active view's filter component into the request, POSTs it as JSON with the user's token, and
 * stores the returned rows in DataSource. Loading flags on the page and the mobile child are
 * raised before the call and cleared in finally, then the page re-renders and the grid reloads
 * when visible.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Rapor.Bi.BiModel;
using QUAVINEXModels.Models.Rapor.Bi.BiRequest;
using Client.Components.FilterComponent;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Pages.BI.SiparisYonetimi.SiparisYonetimiMobil;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Starterkit._keenthemes.libs;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Client.Pages.BI.SiparisYonetimi
{
    public partial class SatisSiparisleriRaporu : IDisposable, ITabLayoutPage
    {
        #region Injections
        [Inject] private IJSRuntime JSRuntime { get; set; }
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] DateTimeService DateTimeService { get; set; }
        [Inject] IJSRuntime JsRuntime { get; set; }
        [Inject] AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] ParametreService parametreler { get; set; }
        [Inject] NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private IKTTheme KTTheme { get; set; }

        #endregion
        #region Parameters
        public string Title { get; set; } = "Satış Siparişleri Raporu";
        public string Id { get; set; } = "rapor_satissiparisleri";
        public Components.Models.TabPageFooterType FooterType { get; set; } = Components.Models.TabPageFooterType.BottomLeft;
        /// <summary>
        /// Starts true so the loading panel shows until the first load, triggered after the first
        /// render, clears it in its finally block.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; } = true;
        protected List<GridColumnConfig> GridColumns { get; set; } = new List<GridColumnConfig>();

        protected List<SatisSiparisleriRaporuModel> DataSource { get; set; } = new();

        /// <summary>
        /// One request object is reused for every load: OnInitialized seeds it, and
        /// LoadGridDataInternal overwrites fields from the filters before each POST, so anything
        /// not overwritten carries over from the previous load.
        /// </summary>
        protected SatisSiparisleriRaporuRequestModel request { get; set; } = new();

        // Profesyonel Filtre Verileri
        protected List<SubeModel> SubeListesi { get; set; } = new();
        /// <summary>
        /// Holds the -1 "all" entry first, then one pair per branch id and name from SubeListesi.
        /// </summary>
        protected List<KeyValuePair<int, string>> SubeDropdownData { get; set; } = new();
        protected IEnumerable<KeyValuePair<int, string>> SelectedSubeList { get; set; } = new List<KeyValuePair<int, string>>();
        /// <summary>
        /// Status codes here are the ones sent in request.SiparisDurumu: -1 all, 0 pending, 1
        /// completed.
        /// </summary>
        protected List<KeyValuePair<int, string>> SiparisDurumuDropdownData { get; set; } = new();

        #region Yeni View Toggle ve Grafik Görünüm Parametreleri
        /// <summary>
        /// Either "desktop" or "mobile"; decides which filter component LoadGridData reads.
        /// </summary>
        private string _activeViewSource = "desktop";
        protected ToastProvider Toast { get; set; }
        protected GridViewTemplate gridView { get; set; }
        protected YGrid<SatisSiparisleriRaporuModel> grid { get; set; }
        /// <summary>
        /// While true, a finished load skips the grid reload.
        /// </summary>
        protected bool ShowChart { get; set; } = false;

        // Mobil görünüm referansı
        protected SatisSiparisleriRaporuMobil SatisSiparisleriRaporuMobilRef { get; set; }
        #endregion
        #endregion

        #region CallBacks
        protected override void OnInitialized()
        {
            // Önce formu başlat, sonra filtreleri güncelle
            request.BaslangicTarihi = new DateTime(DateTime.Now.Year, 1, 1);
            request.BitisTarihi = DateTime.Now.Date;
            request.SiparisDurumu = -1; // Tümü

            SubeListesi = ApiManager.GetSubeList(Api);

            // İlk veri yüklemesinden ÖNCE dropdown datalarını tamamla
            SubeDropdownData = new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(-1, Localizer["tumu"])
            };
            SubeDropdownData.AddRange(SubeListesi.Select(s => new KeyValuePair<int, string>(s.id, s.adi)));

            // Şube Key eşleşmesini yaparak ekrana basın
            SelectedSubeList = new List<KeyValuePair<int, string>> { SubeDropdownData.First(x => x.Key == -1) };
            request.Subeler = new List<int> { -1 };

            // Tüm Siparişleri default yapma
            SiparisDurumuDropdownData = new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(-1, Localizer["tumu"]),
                new KeyValuePair<int, string>(0, Localizer["bekleyen"]),
                new KeyValuePair<int, string>(1, Localizer["tamamlanan"])
            };

            InitializeColumnConfigs();
            SetFooterButtons();

            base.OnInitialized();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Data is fetched automatically only on the first render; later loads come through
            // LoadGridData or the FromMobile/FromDesktop entry points.
            if (firstRender)
            {
                SetFooterButtons();
                await DetermineActiveViewSource();
                // LoadGridData measures the window again itself, so on first render the width is
                // checked twice.
                await LoadGridData();

                // After the page's own load, the mobile child, when rendered, is asked to refresh
                // too.
                if (SatisSiparisleriRaporuMobilRef != null)
                    await SatisSiparisleriRaporuMobilRef.RefreshData();
            }

            await base.OnAfterRenderAsync(firstRender);
        }

        private async Task DetermineActiveViewSource()
        {
            try
            {
                // Evaluates a width expression through JS interop: a 767 px window counts as
                // mobile, 768 px as desktop.
                var isMobile = await JSRuntime.InvokeAsync<bool>("eval", "window.innerWidth < 768");
                _activeViewSource = isMobile ? "mobile" : "desktop";
            }
            catch
            {
                // Any interop failure falls back to desktop instead of stopping the load.
                _activeViewSource = "desktop"; // Varsayılan
            }
        }

        protected async Task LoadGridDataFromMobile()
        {
            // Forces the mobile source whatever the width; if the mobile reference is unset, null
            // is passed and the request goes out with its existing values.
            _activeViewSource = "mobile";
            await LoadGridDataInternal(SatisSiparisleriRaporuMobilRef?.filterComponent);
        }

        protected async Task LoadGridDataFromDesktop()
        {
            _activeViewSource = "desktop";
            await LoadGridDataInternal(gridView?.filterComponent);
        }

        /// <summary>
        /// Unlike the two explicit variants, this one re-measures the window on every call before
        /// choosing the filter component.
        /// </summary>
        protected async Task LoadGridData()
        {
            await DetermineActiveViewSource();

            FilterComponent activeFilterComponent = null;
            if (_activeViewSource == "mobile")
                activeFilterComponent = SatisSiparisleriRaporuMobilRef?.filterComponent;
            else
                activeFilterComponent = gridView?.filterComponent;

            await LoadGridDataInternal(activeFilterComponent);
        }

        /// <summary>
        /// Copies filter values into the shared request, POSTs it, and replaces DataSource with the
        /// result; the finally block resets both loading flags and re-renders even on early return
        /// or exception.
        /// </summary>
        private async Task LoadGridDataInternal(FilterComponent activeFilterComponent)
        {
            LoadingPanelVisible = true;

            // Request parametrelerini FilterComponent'ten al
            if (activeFilterComponent != null)
            {
                var filters = activeFilterComponent.GetActiveFilters(false);

                // Tarih filtresi
                var tarihFilter = filters.FirstOrDefault(l => l.FilterName == "tarih");
                // Both dates must be present; if either is empty, the previous range stays.
                // DateTime.Parse reads them with the current culture.
                if (tarihFilter != null && !string.IsNullOrEmpty(tarihFilter.FilterValue1) && !string.IsNullOrEmpty(tarihFilter.FilterValue2))
                {
                    request.BaslangicTarihi = DateTime.Parse(tarihFilter.FilterValue1);
                    request.BitisTarihi = DateTime.Parse(tarihFilter.FilterValue2);
                }

                // Şube filtresi
                var subeFilter = filters.FirstOrDefault(l => l.FilterName == "sube");
                if (subeFilter != null && !string.IsNullOrEmpty(subeFilter.FilterValue1))
                {
                    // The branch value is a comma-separated list that may be quoted; e.g. "'3',
                    // '7',x" trims to 3, 7 and x, drops x as non-numeric and yields [3, 7].
                    var selectedList = subeFilter.FilterValue1.Split(',')
                        .Select(x => x.Trim().Trim('\''))
                        .Where(x => int.TryParse(x, out _))
                        .Select(x => int.Parse(x))
                        .ToList();
                    // If nothing in the list parses, the request falls back to -1, meaning all
                    // branches.
                    request.Subeler = selectedList.Any() ? selectedList : new List<int> { -1 };
                }
                else
                {
                    // A missing or empty branch filter resets to all branches, unlike the dates,
                    // which persist.
                    request.Subeler = new List<int> { -1 };
                }

                // Sipariş Durumu filtresi (0=bekleyen, 1=tamamlanan, -1=tümü)
                var durumFilter = filters.FirstOrDefault(l => l.FilterName == "siparisdurumu");
                if (durumFilter != null && !string.IsNullOrEmpty(durumFilter.FilterValue1))
                {
                    // The same quote trimming applies: "'0'" becomes 0 (pending), while any
                    // non-numeric text becomes -1.
                    if (int.TryParse(durumFilter.FilterValue1.Trim().Trim('\''), out int durumVal))
                        request.SiparisDurumu = durumVal;
                    else
                        request.SiparisDurumu = -1;
                }
                else
                {
                    request.SiparisDurumu = -1;
                }
            }

            // Loading state'i mobilde ayarla
            if (SatisSiparisleriRaporuMobilRef != null)
                await SatisSiparisleriRaporuMobilRef.SetLoading(true);

            try
            {
                // The cast requires the registered provider to be CustomAuthStateProvider; any
                // other type throws, and the catch below reports it.
                var key = ((CustomAuthStateProvider)authProvider).UserToken;
                var httpClient = Api.GetHttpClient(key);
                // ToAbsoluteUri resolves the configured base address plus the report path against
                // the app's base URI.
                var url = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + "/api/Bi/SatisSiparisleriRaporu");

                // Request nesnesini serialize et ve POST metodu ile gönder
                string jsonBody = JsonConvert.SerializeObject(request);
                var content = new StringContent(jsonBody, Encoding.UTF8, "application/json");

                // The using declaration disposes the response when the try block ends.
                using var res = await httpClient.PostAsync(url, content);

                // A non-success status silently empties the grid with no toast; returning here
                // still runs finally, so the loading flags are cleared.
                if (!res.IsSuccessStatusCode)
                {
                    DataSource = new List<SatisSiparisleriRaporuModel>();
                    return;
                }

                var jsonString = await res.Content.ReadAsStringAsync();
                // The body is wrapped in ResultsModel, whose ICERIK carries the report rows.
                var results = JsonConvert.DeserializeObject<QUAVINEXModels.Models.Results.ResultsModel<List<SatisSiparisleriRaporuModel>>>(jsonString);
                // A null result or null ICERIK gives an empty list rather than null, so the grid
                // always has a list to bind.
                DataSource = results?.ICERIK?.ToList() ?? new List<SatisSiparisleriRaporuModel>();
            }
            catch (Exception ex)
            {
                // On an exception DataSource keeps its previous rows; if Toast is null, no message
                // is shown.
                Toast?.ShowError("Bir Sorunla karşılaştım! " + ex.Message);
            }
            finally
            {
                LoadingPanelVisible = false;

                if (SatisSiparisleriRaporuMobilRef != null)
                    await SatisSiparisleriRaporuMobilRef.SetLoading(false);

                // InvokeAsync runs StateHasChanged on the renderer's synchronization context,
                // since this can resume after awaits.
                await InvokeAsync(StateHasChanged);

                // Grid göründüğünde yenile
                if (!ShowChart && grid != null)
                {
                    // The reload runs after the state change so the grid reads the new DataSource;
                    // it is skipped while the chart view is shown.
                    grid?.Reload();
                }
            }
        }

        /// <summary>
        /// Columns take positions 0 to 10 from index++ in the order added, and bind through nameof
        /// so a renamed model property breaks the build instead of the binding. Text columns keep
        /// default alignment, dates are centered and amounts and quantities are right-aligned.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var builder = new GridColumnsBuilder();
            int index = 0;

            builder.AddReadOnlyColumn(Localizer["belge"], nameof(SatisSiparisleriRaporuModel.BelgeId), index++)
                .MinWidth(100)
                .Width("auto");

            builder.AddReadOnlyColumn(Localizer["cari"], nameof(SatisSiparisleriRaporuModel.CariAdi), index++)
                .MinWidth(150)
                .Width("auto");

            builder.AddReadOnlyColumn(Localizer["siparistarihi"], nameof(SatisSiparisleriRaporuModel.SiparisTarihi), index++)
                .MinWidth(120)
                .Width("auto")
                .AlignCenter();

            builder.AddReadOnlyColumn(Localizer["termintarihi"], nameof(SatisSiparisleriRaporuModel.TerminTarihi), index++)
                .MinWidth(120)
                .Width("auto")
                .AlignCenter();

            builder.AddReadOnlyColumn(Localizer["siparistutari"], nameof(SatisSiparisleriRaporuModel.SiparisTutari), index++)
                .MinWidth(120)
                .Width("auto")
                .AlignRight();

            builder.AddReadOnlyColumn(Localizer["kdvtutari"], nameof(SatisSiparisleriRaporuModel.KdvTutari), index++)
                .MinWidth(120)
                .Width("auto")
                .AlignRight();

            builder.AddReadOnlyColumn(Localizer["siparismiktari"], nameof(SatisSiparisleriRaporuModel.SiparisMiktari), index++)
                .MinWidth(120)
                .Width("auto")
                .AlignRight();

            builder.AddReadOnlyColumn(Localizer["sevkedilenmiktar"], nameof(SatisSiparisleriRaporuModel.SevkedilenMiktar), index++)
                .MinWidth(130)
                .Width("auto")
                .AlignRight();

            builder.AddReadOnlyColumn(Localizer["bekleyenmiktar"], nameof(SatisSiparisleriRaporuModel.BekleyenMiktar), index++)
                .MinWidth(120)
                .Width("auto")
                .AlignRight();

            builder.AddReadOnlyColumn(Localizer["sevktutari"], nameof(SatisSiparisleriRaporuModel.SevkTutari), index++)
                .MinWidth(120)
                .Width("auto")
                .AlignRight();

            builder.AddReadOnlyColumn(Localizer["bekleyentutar"], nameof(SatisSiparisleriRaporuModel.BekleyenTutar), index++)
                .MinWidth(120)
                .Width("auto")
                .AlignRight();

            GridColumns = builder.Build();
        }


        /// <summary>
        /// Each get builds a new GridConfig, so changes to a returned instance are not kept;
        /// selection mode is Multiple while the selection column is hidden.
        /// </summary>
        protected GridConfig GridConfig
        {
            get
            {
                return new GridConfig
                {
                    Id = "grid-satis-siparisleri",
                    Height = "calc(100vh - 100px)",
                    EnablePaging = true,
                    ShowSelectionColumn = false,
                    ShowRowContextMenu = false,
                    SelectionMode = GridSelectionMode.Multiple,
                };
            }
        }
        #endregion
    }
}
