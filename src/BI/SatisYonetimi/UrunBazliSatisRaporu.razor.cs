/*
 * Product-based sales report page that loads lookup lists, turns each into a filter dropdown, and
 * posts a filter request to the report API to fill a grid or a mobile view. OnInitializedAsync
 * fetches customers, branches, stock items, brands and stock groups one after another, adds a
 * leading -1 "all" entry to each dropdown, and seeds the shared request with -1 for every filter
 * and the current calendar year as the date range. After the first render the footer is built, the
 * screen width picks mobile or desktop, and the data is loaded. Every load goes through
 * LoadGridDataInternal, which copies the active filter component's values into the same request
 * object, posts it as JSON, replaces DataSource, and toggles both loading indicators.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Rapor.Bi;
using QUAVINEXModels.Models.Rapor.Bi.BiModel;
using QUAVINEXModels.Models.Rapor.Bi.BiRequest;
using QUAVINEXModels.Models.Results;
using QUAVINEXModels.Utilities;
using Client.Components.General.Y_Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Pages.BI.SatisYonetimi.SatisYonetimiMobil;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Newtonsoft.Json;
using Starterkit._keenthemes.libs;
using Microsoft.JSInterop;
using System.Net;
using System.Text;

namespace Client.Pages.BI.SatisYonetimi
{
    public partial class UrunBazliSatisRaporu : ITabLayoutPage, IDisposable
    {
        #region ITabLayoutPage Implementation
        /// <summary>
        /// Backing field for FooterFragment; SetFooterButtons overwrites it, and the tab layout
        /// reads it back through the property.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }

        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }
        public bool FromPopup { get; set; } = false;
        /// <summary>
        /// Releases nothing; the method exists to satisfy IDisposable.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion
        #region [-- Properties --]

        [Inject] 
        private Microsoft.JSInterop.IJSRuntime JSRuntime { get; set; }
        [Inject] private Microsoft.Extensions.Localization.IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject] private Client.Components.Utilities.PermissionManager permissionManager { get; set; }

        #endregion
        #region [--Injects--]
        [Inject] private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private Client.Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject] Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }
        [Inject] private Client.Services.EnumService EnumService { get; set; }
        [Inject] private Client.Services.DateTimeService DateTimeService { get; set; }
        [Inject] private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; }
        [Inject] private Client.Services.AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private Client.Services.ParametreService parametreler { get; set; }
        [Inject] private Microsoft.AspNetCore.Components.NavigationManager Navigation { get; set; }
        [Inject] private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }
        [Inject] private Client.Services.ApiService Api { get; set; }
        [Inject] private Client.Services.LoadingManager LoadingManager { get; set; }
        [Inject] private IKTTheme KTTheme { get; set; }
        #endregion
        #region [-- Properties --]

        /// <summary>
        /// Page Identifier (for TabPageManager)
        /// </summary>
        public string Title { get; set; } = "Ürün Bazlı Satış Raporu";
        public string Id { get; set; } = "rapor_urunbazlisatis";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Create;
        #endregion

        #region [-- Fields & Services --]
        protected Client.Components.General.ToastProvider? Toast { get; set; }
        protected Client.Components.General.GridViewTemplate? gridView { get; set; }
        protected Client.Components.Grid.YGrid<UrunBazliSatisRaporuModel>? grid { get; set; }

        /// <summary>
        /// Starts true so the desktop loading panel shows until the first LoadGridDataInternal
        /// clears it in its finally block.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; } = true;
        /// <summary>
        /// Read only when deciding whether to reload the grid after a load; while it is true,
        /// grid.Reload is skipped.
        /// </summary>
        protected bool ShowChart { get; set; } = false;

        protected List<GridColumnConfig> GridColumns { get; set; } = new();
        /// <summary>
        /// Replaced as a whole on every load, never appended to, and emptied at the start of each
        /// load, so a failed load leaves an empty list rather than the previous rows.
        /// </summary>
        protected List<UrunBazliSatisRaporuModel> DataSource = new();
        /// <summary>
        /// Shared across loads. A filter field is overwritten only when a filter component is
        /// available; otherwise it keeps the values from the previous load or from initialization.
        /// </summary>
        protected UrunBazliSatisRaporuRequestModel request = new();

        /// <summary>
        /// Each lookup follows the same three-part pattern: the raw list from the API, dropdown
        /// pairs with a leading -1 "all" entry, and the selection initialized to just that entry.
        /// </summary>
        protected List<CariModel> MusteriListesi { get; set; } = new List<CariModel>();
        protected List<KeyValuePair<int, string>> MusteriDropdownData { get; set; } = new List<KeyValuePair<int, string>>();
        protected IEnumerable<KeyValuePair<int, string>> SelectedMusteriList { get; set; } = new List<KeyValuePair<int, string>>();

        protected List<SubeModel> SubeListesi { get; set; } = new List<SubeModel>();
        protected List<KeyValuePair<int, string>> SubeDropdownData { get; set; } = new List<KeyValuePair<int, string>>();
        protected IEnumerable<KeyValuePair<int, string>> SelectedSubeList { get; set; } = new List<KeyValuePair<int, string>>();

        protected List<StokModel> StokListesi { get; set; } = new List<StokModel>();
        protected List<KeyValuePair<int, string>> StokDropdownData { get; set; } = new List<KeyValuePair<int, string>>();
        protected IEnumerable<KeyValuePair<int, string>> SelectedStokList { get; set; } = new List<KeyValuePair<int, string>>();

        protected List<GruplarModel> GrupListesi { get; set; } = new List<GruplarModel>();
        protected List<KeyValuePair<int, string>> GrupDropdownData { get; set; } = new List<KeyValuePair<int, string>>();
        protected IEnumerable<KeyValuePair<int, string>> SelectedGrupList { get; set; } = new List<KeyValuePair<int, string>>();

        // Lokal değişken olarak stok grup listesi
        private List<StokturModel> StokGrup1List = new List<StokturModel>();

        // YENİ: StokMarka değişkenleri EKLENDİ
        protected List<StokMarkaModel> MarkaListesi { get; set; } = new List<StokMarkaModel>();
        /// <summary>
        /// Keys in this dropdown are positional indexes assigned in OnInitializedAsync, not brand
        /// IDs.
        /// </summary>
        protected List<KeyValuePair<int, string>> MarkaDropdownData { get; set; } = new List<KeyValuePair<int, string>>();
        protected IEnumerable<KeyValuePair<int, string>> SelectedMarkaList { get; set; } = new List<KeyValuePair<int, string>>();

        // YENİ: Belge Türü değişkenleri EKLENDİ
        protected List<KeyValuePair<int, string>> BelgeTuriDropdownData { get; set; } = new List<KeyValuePair<int, string>>();
        protected IEnumerable<KeyValuePair<int, string>> SelectedBelgeTurList { get; set; } = new List<KeyValuePair<int, string>>();

        /// <summary>
        /// Reference to the mobile view component; it is null when that view is not rendered, so
        /// every use of it is null-checked.
        /// </summary>
        protected UrunBazliSatisRaporuMobil UrunBazliSatisRaporuMobil { get; set; }

        // ── Aktif bileşeni belirleyen alan ────────────────────────────────────────
        // "mobile"  = kullanıcı şu an mobil cihazda, UrunBazliSatisRaporuMobil devrede
        // "desktop" = kullanıcı masaüstünde,         GridViewTemplate devrede
        private string _activeViewSource = "desktop";
        #endregion

        #region [-- Lifecycle Methods --]

        /// <summary>
        /// Api.Send returns its result directly, so each lookup finishes before the next one
        /// starts. A lookup whose HTTP status or DURUM is not the success value keeps its empty
        /// initial list, which leaves its dropdown with only the "all" entry.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {

            // *** MÜŞTERİ LİSTESİ YÜKLEME BAŞLANGIÇ ***

            var musteriResult = Api.Send<List<CariModel>>(Client.Utilities.EndPoints.GetAllCariList, null);

            // Both the HTTP status and the DURUM text must match success; if either differs,
            // MusteriListesi stays empty.
            if (musteriResult.Status == HttpStatusCode.OK)
            {
                if (musteriResult.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                {
                    MusteriListesi = musteriResult.Response.ICERIK ?? new List<CariModel>();
                }
            }

            // -1 is the "all" sentinel for every filter. It goes first so it is the default entry,
            // and the same value is written into the request below.
            MusteriDropdownData = new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(-1, Localizer["tumu"])
            };

            // Customers with a null id are skipped because the dropdown key must be an int; the
            // remaining ids are unwrapped with .Value.
            MusteriDropdownData.AddRange(
                MusteriListesi
                    .Where(s => s.id != null)
                    .Select(s => new KeyValuePair<int, string>(s.id.Value, s.adi))
            );

            // First cannot throw here because the -1 entry was added just above.
            SelectedMusteriList = new List<KeyValuePair<int, string>>
            {
                MusteriDropdownData.First(x => x.Key == -1)
            };

            // ₺ÖNEMLİ: request.CariId başlangıçta -1 olarak set edilmeli (DROP iÇÇİN)
            request.CariId = new List<int> { -1 };
            // *** MÜŞTERİ LİSTESİ YÜKLEME BİTİŞ ***


            // *** ŞUBE LİSTESİ YÜKLEME BAŞLANGIÇ ***

            SubeListesi = ApiManager.GetSubeList(Api);

            // *** ŞUBE DROPDOWN DATA OLUŞTURMA ***
            SubeDropdownData = new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(-1, Localizer["tumu"])
            };
            // Branches come from ApiManager.GetSubeList instead of a direct Api.Send call, but
            // they are shaped into the same id/name pairs.
            SubeDropdownData.AddRange(
                SubeListesi.Where(s => s.id != null)
                          .Select(s => new KeyValuePair<int, string>(s.id, s.adi))
            );

            SelectedSubeList = new List<KeyValuePair<int, string>>
            {
                SubeDropdownData.First(x => x.Key == -1)
            };

            // ₺ÖNEMLİ: request.Subeler başlangıçta -1 olarak set edilmeli (DROP iÇÇİN)
            request.Subeler = new List<int> { -1 };


            // *** STOK LİSTESİ YÜKLEME BAŞLANGIÇ ***

            var stokResult = Api.Send<List<StokModel>>(Client.Utilities.EndPoints.StokGetList, null);
            if (stokResult.Status == HttpStatusCode.OK)
            {
                if (stokResult.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                {
                    StokListesi = stokResult.Response.ICERIK ?? new List<StokModel>();
                }
            }

            // *** STOK DROPDOWN DATA OLUŞTURMA ***
            StokDropdownData = new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(-1, Localizer["tumu"])
            };
            // A null stock name becomes "" so no dropdown label is null.
            StokDropdownData.AddRange(
                StokListesi.Where(s => s.id != null)
                          .Select(s => new KeyValuePair<int, string>(s.id, s.adi ?? ""))
            );

            SelectedStokList = new List<KeyValuePair<int, string>>
            {
                StokDropdownData.First(x => x.Key == -1)
            };

            // ₺ÖNEMLİ: request.StokId başlangıçta -1 olarak set edilmeli (DROP iÇÇİN)
            request.StokId = new List<int> { -1 };


            // *** STOK MARKA LİSTESİ YÜKLEME BAŞLANGIÇ ***

            var markaResult = Api.Send<List<StokMarkaModel>>(Client.Utilities.EndPoints.MarkaGetList, null);
            // Same two-level success check as the customer lookup; on failure MarkaListesi stays
            // empty.
            if (markaResult.Status == HttpStatusCode.OK)
            {
                if (markaResult.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                {
                    MarkaListesi = markaResult.Response.ICERIK ?? new List<StokMarkaModel>();
                }
            }

            MarkaDropdownData = new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(-1, Localizer["tumu"])
            };

            // markaIndex is captured by the lambda and incremented as Select enumerates. Because
            // Where runs first, skipped names use up no index: names "A", "", "B" give keys 0 and
            // 1.
            int markaIndex = 0;
            MarkaDropdownData.AddRange(
                MarkaListesi
                    .Where(m => !string.IsNullOrEmpty(m.adi))
                    .Select(m => new KeyValuePair<int, string>(markaIndex++, m.adi))
            );

            // The brand filter's request value is a list of strings, so its "all" sentinel is
            // written as "-1" rather than -1.
            SelectedMarkaList = new List<KeyValuePair<int, string>>
            {
                MarkaDropdownData.First(x => x.Key == -1)
            };

            // ₺ÖNEMLİ: request.Marka başlangıçta "-1" olarak set edilmeli (DROP iÇÇİN)
            request.Marka = new List<string> { "-1" };


            // *** BELGE TÜRÜ DATA OLUŞTURMA ***

            BelgeTuriDropdownData = new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(-1, Localizer["tumu"]),
                new KeyValuePair<int, string>(10, Localizer["perakendesatisfaturasi"]),
                new KeyValuePair<int, string>(11, Localizer["toptansatisfaturasi"]),
                new KeyValuePair<int, string>(12, Localizer["perakendesatisiadefaturasi"]),
                new KeyValuePair<int, string>(13, Localizer["toptansatisiadefaturasi"]),
                new KeyValuePair<int, string>(14, Localizer["verilenhizmetfaturasi"]),
                new KeyValuePair<int, string>(70, Localizer["satisfisi"]),
                new KeyValuePair<int, string>(123, Localizer["possatisfaturasi"]),
                new KeyValuePair<int, string>(124, Localizer["possatisfisi"]),
            };

            // Document types are a fixed list rather than fetched. Their int keys are what a
            // document-type selection contributes to request.BelgeTurId.
            SelectedBelgeTurList = new List<KeyValuePair<int, string>>
            {
                BelgeTuriDropdownData.First(x => x.Key == -1)
            };

            // ₺ÖNEMLİ: request.BelgeTurId başlangıçta -1 olarak set edilmeli (DROP iÇÇİN)
            request.BelgeTurId = new List<int> { -1 };

            // *** YENİ: STOK GRUP LİSTESİ YÜKLEME ***
            await StokGrupGetir();

            // *** STOK GRUP DROPDOWN DATA OLUŞTURMA (YENİ EKLENEN KISIM) ***
            GrupDropdownData = new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(-1, Localizer["tumu"])
            };
            // StokGrupGetir has just run and already keeps only active groups (a_akpas == 1). If
            // the list were null, the ?? fallback would leave only the "all" entry.
            GrupDropdownData.AddRange(
                StokGrup1List?.Where(s => s.a_id != null)
                              .Select(s => new KeyValuePair<int, string>(s.a_id, s.a_adi ?? ""))
                              ?? new List<KeyValuePair<int, string>>()
            );

            // Like the other dropdowns, the group selection starts at the -1 entry, matching
            // request.UrunGrup.
            SelectedGrupList = new List<KeyValuePair<int, string>>
            {
                GrupDropdownData.First(x => x.Key == -1)
            };

            // ₺ÖNEMLİ: request.UrunGrup başlangıçta -1 olarak set edilmeli (DROP iÇÇİN)
            request.UrunGrup = new List<int> { -1 };

            // *** VARSAYILAN TARİH ARALIKLARI ***
            request.BaslangicTarihi = new DateTime(DateTime.Now.Year, 1, 1);  // 1 Ocak
            // Default range covers the whole current year by the local clock; the end value is
            // midnight at the start of 31 December and has no time-of-day part.
            request.BitisTarihi = new DateTime(DateTime.Now.Year, 12, 31);      // 31 Aralık

            // Column configurations
            InitializeColumnConfigs();
            // Also called again on first render in OnAfterRenderAsync, so the footer is rebuilt
            // once the component has rendered.
            SetFooterButtons();

        }
        /// <summary>
        /// Builds the footer by hand with the render tree builder: one div holding a refresh button
        /// and a close button. Sequence numbers 0–11 identify each call site, so they must stay
        /// constant and unique if buttons are added.
        /// </summary>
        protected virtual void SetFooterButtons()
        {
            _footerFragment = new RenderFragment<TabPageLayoutFooterCreatingContext>((context) =>
            {
                return __builder =>
                {
                    __builder.OpenElement(0, "div");
                    __builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                    __builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(2);
                    __builder.AddComponentParameter(3, "TooltipText", Localizer["yenile"].Value);
                    __builder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                    __builder.AddComponentParameter(5, "IconCssClass", "bi bi-repeat fs-4");
                    // Refresh goes through LoadGridData, which measures the width again, so it
                    // uses the filter component of whichever layout is currently shown.
                    __builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                    {
                        // Footer buton veya herhangi bir yenile işlemi
                        await LoadGridData();
                    }));
                    __builder.CloseComponent();

                    __builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(7);
                    __builder.AddComponentParameter(8, "TooltipText", Localizer["kapat"].Value);
                    __builder.AddComponentParameter(9, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                    __builder.AddComponentParameter(10, "IconCssClass", "fas fa-times fs-4");
                    __builder.AddComponentParameter(11, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                    {
                        // Asks the tab layout to close this page; if no tab layout is returned,
                        // the click does nothing.
                        var tabPage = TabPageManager.GetTabLayout();
                        if (tabPage is not null)
                        {
                            await tabPage.ClosePage(this, true);
                        }
                    }));
                    __builder.CloseComponent();

                    __builder.CloseElement();
                };
            });

            // Re-renders so the new footer fragment is used.
            StateHasChanged();
        }


        /// <summary>
        /// Fetches stock groups when sira is null or 1, or when the cached list is empty; any other
        /// sira with a filled list keeps the cache and only re-renders. OnInitializedAsync passes
        /// no argument, so it always fetches. Only entries with a_akpas == 1 are kept, and a failed
        /// call leaves an empty list.
        /// </summary>
        protected virtual async Task StokGrupGetir(int? sira = null)
        {
            if (sira == null || sira == 1 || StokGrup1List == null || StokGrup1List.Count == 0)
            {
                var response = Api.Send<List<QUAVINEXModels.Models.Api.StokturModel>>(Client.Utilities.EndPoints.StokturGetList, null);

                if (response.Status == HttpStatusCode.OK &&
                    response.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                {
                    // The null-conditional chain falls back to a new list, so StokGrup1List is
                    // never left null after a fetch.
                    StokGrup1List = response.Response?.ICERIK?.Where(l => l.a_akpas == 1)?.ToList() ?? new();
                }
                else
                {
                    StokGrup1List = new();
                }
            }
            // InvokeAsync runs StateHasChanged on the renderer's synchronization context, so it is
            // safe to call from either lifecycle code or a later continuation.
            await InvokeAsync(StateHasChanged);
        }
        /// <summary>
        /// The work waits for the first render because JS interop, used for width detection, is not
        /// available before it, and the gridView and mobile component references are assigned only
        /// by rendering.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                SetFooterButtons();

                // Mobil mi masaüstü mü? ---
                await DetermineActiveViewSource();

                await LoadGridData();

                // The mobile component is told to refresh only after the shared load has
                // completed; it is skipped when the mobile view is not rendered.
                if (UrunBazliSatisRaporuMobil != null) {

                    await UrunBazliSatisRaporuMobil.RefreshData();
                }
            }
            await base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// Evaluates window.innerWidth &lt; 768 in the browser: a width of 767 gives "mobile" and
        /// 768 gives "desktop". Any interop failure falls back to "desktop".
        /// </summary>
        private async Task DetermineActiveViewSource()
        {
            try
            {
                bool isMobile = await JSRuntime.InvokeAsync<bool>("eval", "window.innerWidth < 768");
                _activeViewSource = isMobile ? "mobile" : "desktop";
            }
            catch
            {
                // SSR / JS hazır değilse masaüstü varsay
                _activeViewSource = "desktop";
            }
        }
        /// <summary>
        /// Called by the mobile filter. It records the mobile source and uses the mobile filter
        /// component directly, without measuring the width as LoadGridData does.
        /// </summary>
        protected async Task LoadGridDataFromMobile()
        {
            // Mobil FilterComponent tetikledi → tercihi mobil olarak kaydet
            _activeViewSource = "mobile";
            await LoadGridDataInternal(UrunBazliSatisRaporuMobil?.filterComponent);
        }
        /// <summary>
        /// Desktop counterpart of LoadGridDataFromMobile; it uses gridView's filter component.
        /// </summary>
        protected async Task LoadGridDataFromDesktop()
        {
            // Masaüstü FilterComponent tetikledi → tercihi desktop olarak kaydet
            _activeViewSource = "desktop";
            await LoadGridDataInternal(gridView?.filterComponent);
        }

        /// <summary>
        /// Entry point for triggers that do not know which view is shown, such as the refresh
        /// button and the first render: it measures the width, then picks the matching filter
        /// component.
        /// </summary>
        protected async Task LoadGridData()
        {
            // Yenile butonu veya OnAfterRender gibi basit tetikleyiciler için:
            // Aktif ekranı ölçerek uygun filterComponent'i seç
            await DetermineActiveViewSource();

            Client.Components.FilterComponent.FilterComponent? activeFilterComponent = null;

            // If the chosen component reference is null, LoadGridDataInternal still runs but sends
            // the request with its existing values.
            if (_activeViewSource == "mobile")
            {
                activeFilterComponent = UrunBazliSatisRaporuMobil?.filterComponent;
            }
            else
            {
                activeFilterComponent = gridView?.filterComponent;
            }

            await LoadGridDataInternal(activeFilterComponent);
        }
        /// <summary>
        /// Core load: show the loading indicators, copy the filters into request, POST it, replace
        /// DataSource, then clear the indicators and redraw in finally, which runs on success, on
        /// error and on a non-success status alike.
        /// </summary>
        private async Task LoadGridDataInternal(Client.Components.FilterComponent.FilterComponent? activeFilterComponent)
        {
            LoadingPanelVisible = true;

            // ── Mobil loading'i aç ───
            if (UrunBazliSatisRaporuMobil != null)
            {
                await UrunBazliSatisRaporuMobil.SetLoading(true);
            }

            try
            {

                // Cleared before the request so that an exception leaves an empty grid.
                DataSource = new List<UrunBazliSatisRaporuModel>();

                // Filtreleri request'e doldur
                Client.Components.FilterComponent.FilterComponent? filterComponent = activeFilterComponent;

                // With no filter component, request is sent unchanged from the last load or from
                // initialization.
                if (filterComponent != null)
                {
                    var filters = filterComponent.GetActiveFilters(false);

                    // Tarih filtresi
                    var tarihFilter = filters.FirstOrDefault(l => l.FilterName == "tarih");
                    // The dates change only when both ends are present; otherwise the previous
                    // range stays. DateTime.Parse uses the current culture, and an unparseable
                    // value throws into the catch below, which shows a toast and skips the POST.
                    if (tarihFilter != null && !string.IsNullOrEmpty(tarihFilter.FilterValue1) &&
                        !string.IsNullOrEmpty(tarihFilter.FilterValue2))
                    {
                        request.BaslangicTarihi = DateTime.Parse(tarihFilter.FilterValue1);
                        request.BitisTarihi = DateTime.Parse(tarihFilter.FilterValue2);
                    }


                    // Şube filtresi
                    var subeFilter = filters.FirstOrDefault(l => l.FilterName == "sube");
                    if (subeFilter != null && !string.IsNullOrEmpty(subeFilter.FilterValue1))
                    {
                        // Example: "'3', '7',x" splits into tokens, the spaces and single quotes
                        // are trimmed to give "3", "7" and "x", the non-integer "x" is dropped,
                        // and the result is [3, 7]. If no token parses, the list ends up empty
                        // rather than -1.
                        request.Subeler = subeFilter.FilterValue1.Split(',')
                            .Select(x => x.Trim().Trim('\''))
                            .Where(x => int.TryParse(x, out _))
                            .Select(int.Parse)
                            .ToList();
                    }
                    else
                    {
                        // A missing or empty filter resets to the -1 sentinel, so an earlier
                        // selection does not carry over.
                        request.Subeler = new List<int> { -1 };
                    }

                    // Stok filtresi
                    var stokFilter = filters.FirstOrDefault(l => l.FilterName == "stok");
                    if (stokFilter != null && !string.IsNullOrEmpty(stokFilter.FilterValue1))
                    {
                        // Same quote-trimming and int parsing as the branch filter, applied to
                        // stock ids.
                        request.StokId = stokFilter.FilterValue1.Split(',')
                            .Select(x => x.Trim().Trim('\''))
                            .Where(x => int.TryParse(x, out _))
                            .Select(int.Parse)
                            .ToList();
                    }
                    else
                    {
                        request.StokId = new List<int> { -1 };
                    }

                    // Müşteri filtresi
                    var musteriFilter = filters.FirstOrDefault(l => l.FilterName == "musteri");
                    if (musteriFilter != null && !string.IsNullOrEmpty(musteriFilter.FilterValue1))
                    {
                        // Same parsing for customer ids; a missing filter falls back to -1 below.
                        request.CariId = musteriFilter.FilterValue1.Split(',')
                            .Select(x => x.Trim().Trim('\''))
                            .Where(x => int.TryParse(x, out _))
                            .Select(int.Parse)
                            .ToList();
                    }
                    else
                    {
                        request.CariId = new List<int> { -1 };
                    }

                    // Marka filtresi
                    var markaFilter = filters.FirstOrDefault(l => l.FilterName == "marka");
                    if (markaFilter != null && !string.IsNullOrEmpty(markaFilter.FilterValue1))
                    {
                        // Brand values stay strings; only empty tokens are removed and no numeric
                        // check is applied.
                        request.Marka = markaFilter.FilterValue1.Split(',')
                            .Select(x => x.Trim().Trim('\''))
                            .Where(x => !string.IsNullOrEmpty(x))
                            .ToList();
                    }
                    else
                    {
                        request.Marka = new List<string> { "-1" };
                    }

                    // Grup filtresi
                    var grupFilter = filters.FirstOrDefault(l => l.FilterName == "grup");
                    if (grupFilter != null && !string.IsNullOrEmpty(grupFilter.FilterValue1))
                    {
                        // Same int parsing for product groups.
                        request.UrunGrup = grupFilter.FilterValue1.Split(',')
                            .Select(x => x.Trim().Trim('\''))
                            .Where(x => int.TryParse(x, out _))
                            .Select(int.Parse)
                            .ToList();
                    }
                    else
                    {
                        request.UrunGrup = new List<int> { -1 };
                    }

                    // Belge türü filtresi
                    var belgeTurFilter = filters.FirstOrDefault(l => l.FilterName == "belgeturu");
                    if (belgeTurFilter != null && !string.IsNullOrEmpty(belgeTurFilter.FilterValue1))
                    {
                        // Same int parsing for document types; the values correspond to the fixed
                        // keys in BelgeTuriDropdownData.
                        request.BelgeTurId = belgeTurFilter.FilterValue1.Split(',')
                            .Select(x => x.Trim().Trim('\''))
                            .Where(x => int.TryParse(x, out _))
                            .Select(int.Parse)
                            .ToList();
                    }
                    else
                    {
                        request.BelgeTurId = new List<int> { -1 };
                    }
                }
                // The cast requires the injected provider to be CustomAuthStateProvider; any other
                // type throws into the catch block. The token is used to build an authenticated
                // client.
                var token = ((CustomAuthStateProvider)authProvider).UserToken;
                var httpClient = Api.GetHttpClient(token);

                // Built from ApiHelper.BaseAddress; ToAbsoluteUri resolves it against the app's
                // base URI if it is relative.
                var url = Navigation.ToAbsoluteUri($"{ApiHelper.BaseAddress}/api/Bi/UrunBazliSatisRaporu");
                // The whole request is serialized, including any -1 or "-1" sentinels, so the
                // server receives "all" markers as ordinary list values.
                var jsonRequest = JsonConvert.SerializeObject(request);
                var content = new StringContent(jsonRequest, Encoding.UTF8, "application/json");
                var rawResponse = await httpClient.PostAsync(url, content);

                // A non-success status simply yields an empty list with no toast; only exceptions
                // produce a message.
                if (rawResponse.IsSuccessStatusCode)
                {
                    var responseString = await rawResponse.Content.ReadAsStringAsync();
                    var response = JsonConvert.DeserializeObject<ResultsModel<List<UrunBazliSatisRaporuModel>>>(responseString);
                    // A null ICERIK becomes an empty list, so DataSource is never null after a
                    // load.
                    DataSource = response.ICERIK?.ToList() ?? new List<UrunBazliSatisRaporuModel>();
                }
                else
                {
                    DataSource = new List<UrunBazliSatisRaporuModel>();
                }

            }
            catch (Exception ex)
            {
                // Toast is null-conditional, so an error is dropped silently if the toast
                // component is not bound.
                Toast?.ShowError("Bir Sorunla karşılaştım! " + ex.Message);
            }
            finally
            {
                // ── Masaüstü loading'i kapat ──────────────────────────────
                LoadingPanelVisible = false;

                // ── Mobil loading'i kapat ─────────────────────────────────
                if (UrunBazliSatisRaporuMobil != null)
                {
                    // Mirrors the SetLoading(true) call at the start, so the mobile spinner is
                    // cleared even after an exception.
                    await UrunBazliSatisRaporuMobil.SetLoading(false);
                }

                // Re-renders before the grid reload so the grid's bound data already refers to the
                // new DataSource.
                await InvokeAsync(StateHasChanged);

                // The grid is reloaded only when the chart is hidden and the grid reference
                // exists.
                if (!ShowChart && grid != null)
                {
                    grid?.Reload();
                }
            }
        }
        /// <summary>
        /// Column order comes from order++, giving 0 through 6 in the order written. Field keys use
        /// nameof, so renaming a model property breaks the build instead of leaving an empty
        /// column.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var builder = new GridColumnsBuilder();

            int order = 0;

            builder.AddReadOnlyColumn(Localizer["urun"], nameof(UrunBazliSatisRaporuModel.Stok), order++).MinWidth(150).Width("auto");
            builder.AddReadOnlyColumn(Localizer["miktar"], nameof(UrunBazliSatisRaporuModel.Miktar), order++).MinWidth(150).Width("auto");
            builder.AddReadOnlyColumn(Localizer["iademiktari"], nameof(UrunBazliSatisRaporuModel.IadeMiktar), order++).MinWidth(150).Width("auto");
            builder.AddReadOnlyColumn(Localizer["netmiktar"], nameof(UrunBazliSatisRaporuModel.NetMiktar), order++).MinWidth(150).Width("auto");
            builder.AddReadOnlyColumn(Localizer["kdvharicnettutar"], nameof(UrunBazliSatisRaporuModel.KDVHaricNetTutar), order++).MinWidth(150).Width("auto");
            builder.AddReadOnlyColumn(Localizer["kdvtutari"], nameof(UrunBazliSatisRaporuModel.KDVTutari), order++).MinWidth(150).Width("auto");
            builder.AddReadOnlyColumn(Localizer["geneltutar"], nameof(UrunBazliSatisRaporuModel.GenelTutar), order++).MinWidth(150).Width("auto");

            GridColumns = builder.Build();
        }


        /// <summary>
        /// An expression-bodied property, so every read creates a new GridConfig with the same
        /// fixed values.
        /// </summary>
        protected GridConfig GridConfig => new GridConfig
        {
            Id = "grid-urun-bazli-satis",
            Height = "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = false,
            ShowRowContextMenu = false,
            SelectionMode = GridSelectionMode.Single
        };

        #endregion
    }
}
