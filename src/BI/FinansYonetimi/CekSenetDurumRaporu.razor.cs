/*
 * Backs a report page that lists cheques and promissory notes by status, with a desktop grid view
 * and a mobile view. OnInitialized loads account and branch lists, builds the dropdown data, and
 * fills the shared `request` object with defaults. In these defaults -1 means "all", and the date
 * range is the current year. After the first render the page measures the browser width to choose
 * desktop or mobile. Each load then copies that view's active filters into `request`, posts it as
 * JSON to the BI endpoint, and stores the reply in DataSource. Finally it clears the loading
 * states, re-renders, and reloads the grid.
 */
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Rapor.Bi.BiModel;
using QUAVINEXModels.Models.Rapor.Bi.BiRequest;
using QUAVINEXModels.Models.Results;
using Client.Components.FilterComponent;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Pages.BI.FinansYonetimi.FinansYonetimiMobil;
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
using System.Net.Http;

namespace Client.Pages.BI.FinansYonetimi
{
    public partial class CekSenetDurumRaporu : ITabLayoutPage, IDisposable
    {
        #region Properties
        /// <summary>
        /// Used by DetermineActiveViewSource to run the viewport-width check in the browser.
        /// </summary>
        [Inject] private IJSRuntime JSRuntime { get; set; } = null!;
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = null!;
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
        [Inject] private IKTTheme KTTheme { get; set; } = null!;

        /// <summary>
        /// Not injected; every use goes through `?.`, so an error message is shown only when this
        /// reference is non-null.
        /// </summary>
        protected ToastProvider? Toast { get; set; }
        #endregion

        #region Tab Page
        /// <summary>
        /// Backing field for FooterFragment; SetFooterButtons replaces it each time it runs.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;

        public ITabLayoutPage? Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// Always true regardless of state; the getter is a constant.
        /// </summary>
        public bool SinglePage
        {
            get { return true; }
        }
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object>? PageParameters { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment
        {
            get { return _footerFragment; }
            set { _footerFragment = value; }
        }
        public bool FromPopup { get; set; }

        public void Dispose()
        {
        }
        #endregion

        #region UI Properties
        /// <summary>
        /// Default caption; it is a settable property, so the hosting tab layout can replace it.
        /// </summary>
        public string Title { get; set; } = "Çek/Senet Durum Raporu";
        public string Id { get; set; } = "rapor_ceksenetdurumu";

        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Button;

        /// <summary>
        /// Starts true so the loading panel is visible until the first LoadGridDataInternal reaches
        /// its finally block and clears it.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; } = true;

        /// <summary>
        /// Set through component references; either may still be null before the first render, so
        /// every use checks for null.
        /// </summary>
        protected GridViewTemplate? gridView { get; set; }
        protected YGrid<CekSenetDurumuModel>? grid { get; set; }
        /// <summary>
        /// The mobile view component; LoadGridDataFromMobile and LoadGridData (in mobile mode) read
        /// its filterComponent, and its loading state is toggled around each request.
        /// </summary>
        protected CekSenetDurumRaporuMobil? CekSenetDurumuMobilRef { get; set; }
        protected List<GridColumnConfig> GridColumns { get; set; } = new List<GridColumnConfig>();
        protected List<CekSenetDurumuModel> DataSource { get; set; } = new List<CekSenetDurumuModel>();

        // Chart/Grid toggle için
        protected bool ShowChart { get; set; } = false;

        // Request Model
        protected CekSenetDurumuRequestModel request { get; set; } = new CekSenetDurumuRequestModel();

        // Dropdown Data (Representing full lists for filtering)
        protected List<CariModel> CariListesi { get; set; } = new List<CariModel>();

        /// <summary>
        /// Dropdown items are (id, label) pairs whose first entry is the sentinel -1 "all"; the
        /// matching request lists use the same sentinel.
        /// </summary>
        protected List<KeyValuePair<int, string>> CariDropdownData { get; set; } = new List<KeyValuePair<int, string>>();
        protected IEnumerable<KeyValuePair<int, string>> SelectedCariList { get; set; } = new List<KeyValuePair<int, string>>();

        protected List<SubeModel> SubeListesi { get; set; } = new List<SubeModel>();
        protected List<KeyValuePair<int, string>> SubeDropdownData { get; set; } = new List<KeyValuePair<int, string>>();
        protected IEnumerable<KeyValuePair<int, string>> SelectedSubeList { get; set; } = new List<KeyValuePair<int, string>>();

        protected List<KeyValuePair<int, string>> DurumDropdownData { get; set; } = new List<KeyValuePair<int, string>>();
        protected IEnumerable<KeyValuePair<int, string>> SelectedDurumList { get; set; } = new List<KeyValuePair<int, string>>();

        protected List<KeyValuePair<int, string>> TurDropdownData { get; set; } = new List<KeyValuePair<int, string>>();
        protected List<KeyValuePair<int, string>> TarihTuruDropdownData { get; set; } = new List<KeyValuePair<int, string>>();

        /// <summary>
        /// Holds either "desktop" or "mobile"; LoadGridData uses it to pick which filter
        /// component's values go into the request.
        /// </summary>
        private string _activeViewSource = "desktop";
        #endregion

        #region Lifecycle Methods
        /// <summary>
        /// Runs synchronously before the first render, so the account and branch lists are fetched
        /// with blocking calls. All request defaults are set here before any load can run.
        /// </summary>
        protected override void OnInitialized()
        {
            // Cari listesi
            var cariResult = Api.Send<List<CariModel>>(EndPoints.GetAllCariList, null);
            // The list is used only when the HTTP status is OK and the DURUM field matches the OK
            // message text; any other outcome leaves an empty list, so the dropdown holds only
            // "all".
            if (cariResult.Status == System.Net.HttpStatusCode.OK && cariResult.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.OK))
            {
                CariListesi = cariResult.Response.ICERIK ?? new List<CariModel>();
            }
            else
            {
                CariListesi = new List<CariModel>();
            }

            // Cari listesi için dropdown data oluştur
            CariDropdownData = new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(-1, Localizer["tumu"])
            };

            // Accounts with a null id are skipped because the dropdown key is a non-nullable int.
            // For example, ids {5, null, 9} give keys -1, 5, 9.
            CariDropdownData.AddRange(
                CariListesi
                    .Where(s => s.id != null)
                    .Select(s => new KeyValuePair<int, string>(s.id.Value, s.adi))
            );

            // Varsayılan olarak "Tümü" seçili
            SelectedCariList = new List<KeyValuePair<int, string>>
            {
                CariDropdownData.First(x => x.Key == -1)
            };
            // Kept in step with SelectedCariList, so a load without a filter component still sends
            // "all".
            request.Cariler = new List<int> { -1 };

            // Şube listesi
            // ApiManager kullanarak şubeleri çek
            SubeListesi = ApiManager.GetSubeList(Api);

            // Şube listesi için dropdown data oluştur
            SubeDropdownData = new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(-1, Localizer["tumu"])
            };

            // Only ids above zero are added, so a branch can never share the -1 "all" key; a
            // branch with id 0 simply does not appear.
            SubeDropdownData.AddRange(
                SubeListesi
                    .Where(s => s.id > 0)
                    .Select(s => new KeyValuePair<int, string>(s.id, s.adi))
            );

            // Varsayılan olarak "Tümü" seçili
            SelectedSubeList = new List<KeyValuePair<int, string>>
            {
                SubeDropdownData.First(x => x.Key == -1)
            };
            // Same "all" default as the account list, matching SelectedSubeList.
            request.Subeler = new List<int> { -1 };

            // Durum listesi
            DurumDropdownData = new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(-1, Localizer["tumu"]),
                new KeyValuePair<int, string>(0, Localizer["portfoyde"]),
                new KeyValuePair<int, string>(1, Localizer["tahsilde"]),
                new KeyValuePair<int, string>(2, Localizer["tahsiledildi"]),
                new KeyValuePair<int, string>(3, Localizer["cirolandi"]),
                new KeyValuePair<int, string>(4, Localizer["iadeedildi"]),
                new KeyValuePair<int, string>(5, Localizer["karsiliksiz"]),
                new KeyValuePair<int, string>(6, Localizer["protestolu"]),
                new KeyValuePair<int, string>(7, Localizer["teminat"])
            };
            // The status codes 0–7 are the values the filter sends back; -1 is prepended as "all"
            // and selected by default.
            SelectedDurumList = new List<KeyValuePair<int, string>>
            {
                DurumDropdownData.First(x => x.Key == -1)
            };
            // The request starts with status "all", the same as the selection above.
            request.Durum = new List<int> { -1 };

            // Çek/Senet listesi (Tür)
            TurDropdownData = new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(0, Localizer["cek"]),
                new KeyValuePair<int, string>(1, Localizer["senet"])
            };

            // Tarih Türü listesi
            TarihTuruDropdownData = new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(0, Localizer["vadetarihi"]),
                new KeyValuePair<int, string>(1, Localizer["tanzimtarihi"])
            };

            // Default request değerleri
            request.TarihTuru = 0; // Vade Tarihi
            // The default range covers the current local calendar year, from January 1 to December
            // 31.
            request.BaslangicTarihi = new DateTime(DateTime.Now.Year, 1, 1);
            request.BitisTarihi = new DateTime(DateTime.Now.Year, 12, 31);

            // Grid kolonlarını initialize et
            InitializeColumnConfigs();

            // Builds the footer early so the tab layout has buttons from the first render; it is
            // built again after the first render.
            SetFooterButtons();
            base.OnInitialized();
        }

        /// <summary>
        /// Produces a footer with two icon buttons, refresh and close. The render-tree sequence
        /// numbers 0–11 are fixed literals, as Blazor's diffing requires.
        /// </summary>
        protected virtual void SetFooterButtons()
        {
            // The footer context parameter is not used; the same markup is produced for any
            // context.
            _footerFragment = (TabPageLayoutFooterCreatingContext context) => (RenderTreeBuilder builder) =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                builder.OpenComponent<QuavinexTooltipButton>(2);
                builder.AddAttribute(3, "TooltipText", Localizer["yenile"].Value);
                builder.AddAttribute(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddAttribute(5, "IconCssClass", "bi bi-repeat fs-4");
                // Refresh goes through LoadGridData, which measures the viewport again, so
                // resizing between clicks can switch which filter component is read.
                builder.AddAttribute(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    await LoadGridData();
                }));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(7);
                builder.AddAttribute(8, "TooltipText", Localizer["kapat"].Value);
                builder.AddAttribute(9, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddAttribute(10, "IconCssClass", "fas fa-times fs-4");
                builder.AddAttribute(11, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // If the tab layout cannot be found, the click does nothing.
                    var tabLayout = TabPageManager.GetTabLayout();
                    if (tabLayout != null)
                        await tabLayout.ClosePage(this, true);
                }));
                builder.CloseComponent();

                builder.CloseElement();
            };

            StateHasChanged();
        }

        /// <summary>
        /// Only on the first render, when JS interop is available: re-set the footer, detect the
        /// view, load the data, then ask the mobile component to refresh after DataSource and the
        /// request are up to date.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                SetFooterButtons();

                // Kaynak ekranı belirle (masaüstü veya mobil)
                await DetermineActiveViewSource();

                await LoadGridData();

                if (CekSenetDurumuMobilRef != null)
                {
                    await CekSenetDurumuMobilRef.RefreshData();
                }
            }

            await base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// Asks the browser whether the viewport is narrower than 768 px. For example, a width of
        /// 600 gives "mobile" and 1024 gives "desktop".
        /// </summary>
        private async Task DetermineActiveViewSource()
        {
            try
            {
                var isMobile = await JSRuntime.InvokeAsync<bool>(
                    "eval",
                    "window.innerWidth < 768"
                );
                _activeViewSource = isMobile ? "mobile" : "desktop";
            }
            catch
            {
                // Any interop failure falls back to the desktop view, so a load can still proceed.
                _activeViewSource = "desktop";
            }
        }
        #endregion

        #region Data Loading
        /// <summary>
        /// Called from the mobile view; it sets the source directly instead of measuring width and
        /// reads the mobile filter component.
        /// </summary>
        protected async Task LoadGridDataFromMobile()
        {
            _activeViewSource = "mobile";
            await LoadGridDataInternal(CekSenetDurumuMobilRef?.filterComponent);
        }

        /// <summary>
        /// The desktop counterpart, which reads the grid template's filter component.
        /// </summary>
        protected async Task LoadGridDataFromDesktop()
        {
            _activeViewSource = "desktop";
            await LoadGridDataInternal(gridView?.filterComponent);
        }

        /// <summary>
        /// Measures the viewport on every call before choosing a filter component. If the chosen
        /// component is null, the stored request values are sent unchanged.
        /// </summary>
        protected async Task LoadGridData()
        {
            await DetermineActiveViewSource();

            FilterComponent? activeFilterComponent = null;
            if (_activeViewSource == "mobile")
            {
                activeFilterComponent = CekSenetDurumuMobilRef?.filterComponent;
            }
            else
            {
                activeFilterComponent = gridView?.filterComponent;
            }

            await LoadGridDataInternal(activeFilterComponent);
        }

        /// <summary>
        /// Mutates the shared `request` in place. Values not overwritten here, such as the dates
        /// when the date filter is incomplete, carry over from the defaults or from the previous
        /// load.
        /// </summary>
        private async Task LoadGridDataInternal(FilterComponent? activeFilterComponent)
        {
            LoadingPanelVisible = true;

            // Filtre component'ten parametreleri al ve request'e aktar
            if (activeFilterComponent != null)
            {
                var filters = activeFilterComponent.GetActiveFilters(false);

                // Tarih aralığı filtresi
                var dateFilter = filters.FirstOrDefault(l => l.FilterName == "tarih");
                // Both ends of the range must be present; otherwise the previous range is kept.
                // The values are parsed with the current culture's date format.
                if (dateFilter != null && !string.IsNullOrEmpty(dateFilter.FilterValue1) && !string.IsNullOrEmpty(dateFilter.FilterValue2))
                {
                    request.BaslangicTarihi = DateTime.Parse(dateFilter.FilterValue1);
                    request.BitisTarihi = DateTime.Parse(dateFilter.FilterValue2);
                }

                // Tarih Türü filtresi (vade tarihi / tanzim tarihi)
                var tarihTuruFilter = filters.FirstOrDefault(l => l.FilterName == "tarihturu");
                if (tarihTuruFilter != null && !string.IsNullOrEmpty(tarihTuruFilter.FilterValue1))
                {
                    // Surrounding whitespace is trimmed first, then single quotes. For example, "
                    // '1' " becomes "1" and gives TarihTuru 1. A missing or non-byte value falls
                    // back to 0, the due date.
                    if (byte.TryParse(tarihTuruFilter.FilterValue1.Trim().Trim('\''), out byte tarihTuruValue))
                    {
                        request.TarihTuru = tarihTuruValue;
                    }
                    else
                    {
                        request.TarihTuru = 0;
                    }
                }
                else
                {
                    request.TarihTuru = 0; // Default: Vade Tarihi
                }

                // Çek/Senet filtresi (Tür)
                var turFilter = filters.FirstOrDefault(l => l.FilterName == "tur");
                if (turFilter != null && !string.IsNullOrEmpty(turFilter.FilterValue1))
                {
                    // The value is trimmed the same way, so "'0'" gives Tur 0. A missing or
                    // unparsable value gives 255, which the code treats as both types.
                    if (byte.TryParse(turFilter.FilterValue1.Trim().Trim('\''), out byte turValue))
                    {
                        request.Tur = turValue;
                    }
                    else
                    {
                        request.Tur = 255; // Hepsi
                    }
                }
                else
                {
                    request.Tur = 255; // Default: Hepsi
                }

                // Durum filtresi (Multi-Select) -> List<int>
                var durumFilter = filters.FirstOrDefault(l => l.FilterName == "durum");
                if (durumFilter != null && !string.IsNullOrEmpty(durumFilter.FilterValue1))
                {
                    // Parses a comma-separated multi-select value. For example, "'0', '3',x"
                    // splits into three parts, trims to "0", "3" and "x", keeps the parseable
                    // ones, and gives [0, 3]. If nothing parses, the list falls back to [-1] so it
                    // is never empty.
                    var valuesStr = durumFilter.FilterValue1.Split(',');
                    var intValues = valuesStr
                        .Select(x => x.Trim().Trim('\''))
                        .Where(x => int.TryParse(x, out _))
                        .Select(x => int.Parse(x))
                        .ToList();

                    // Listenin dolu olmasını garanti et (Backend hata vermesin diye)
                    request.Durum = intValues.Any() ? intValues : new List<int> { -1 };
                }
                else
                {
                    request.Durum = new List<int> { -1 };
                }

                // Cari filtresi (Multi-Select) -> List<int>
                var cariFilter = filters.FirstOrDefault(l => l.FilterName == "cari");
                if (cariFilter != null && !string.IsNullOrEmpty(cariFilter.FilterValue1))
                {
                    // Same parsing as the status filter. For example, "'12','40'" gives [12, 40],
                    // while an empty or fully invalid value gives [-1].
                    var valuesStr = cariFilter.FilterValue1.Split(',');
                    var intValues = valuesStr
                        .Select(x => x.Trim().Trim('\''))
                        .Where(x => int.TryParse(x, out _))
                        .Select(x => int.Parse(x))
                        .ToList();

                    // Listenin dolu olmasını garanti et
                    request.Cariler = intValues.Any() ? intValues : new List<int> { -1 };
                }
                else
                {
                    request.Cariler = new List<int> { -1 };
                }

                // Şube filtresi (Multi-Select) -> List<int>
                var subeFilter = filters.FirstOrDefault(l => l.FilterName == "sube");
                if (subeFilter != null && !string.IsNullOrEmpty(subeFilter.FilterValue1))
                {
                    // Same parsing again for branches; the list is never left empty.
                    var valuesStr = subeFilter.FilterValue1.Split(',');
                    var intValues = valuesStr
                        .Select(x => x.Trim().Trim('\''))
                        .Where(x => int.TryParse(x, out _))
                        .Select(x => int.Parse(x))
                        .ToList();

                    // Listenin dolu olmasını garanti et
                    request.Subeler = intValues.Any() ? intValues : new List<int> { -1 };
                }
                else
                {
                    request.Subeler = new List<int> { -1 };
                }
            }

            // Mobil komponenti loading state'e al
            if (CekSenetDurumuMobilRef != null)
            {
                // Puts the mobile view into its loading state before the request; the finally
                // block below always clears it.
                await CekSenetDurumuMobilRef.SetLoading(true);
            }

            try
            {
                // The cast assumes the registered auth provider is CustomAuthStateProvider. If it
                // is not, the cast throws inside this try, and the error is shown as a toast
                // instead of loading data.
                var token = ((Providers.CustomAuthStateProvider)authProvider).UserToken;
                var httpClient = Api.GetHttpClient(token);

                // Builds the URI from ApiHelper.BaseAddress; if that address is relative, it is
                // resolved against the app's base URI.
                var endpoint = Navigation.ToAbsoluteUri(
                    $"{ApiHelper.BaseAddress}/api/Bi/CekSenetDurumRaporu"
                );

                // The whole request, including all the sentinel values, is serialized with
                // Newtonsoft.Json and posted as UTF-8 JSON.
                var json = JsonConvert.SerializeObject(request);
                var content = new StringContent(
                    json,
                    System.Text.Encoding.UTF8,
                    "application/json"
                );

                var response = await httpClient.PostAsync(endpoint, content);

                // A non-success status clears the list without any message. Only exceptions reach
                // the toast below.
                if (response.IsSuccessStatusCode)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    var model = JsonConvert.DeserializeObject<
                        ResultsModel<List<CekSenetDurumuModel>>
                    >(result);

                    // Model null veya ICERIK null ise boş liste ata
                    DataSource = model?.ICERIK?.ToList() ?? new List<CekSenetDurumuModel>();
                }
                else
                {
                    DataSource = new List<CekSenetDurumuModel>();
                }
            }
            catch (Exception ex)
            {
                Toast?.ShowError($"Bir Sorunla karşılaştım! {ex.Message}");
            }
            finally
            {
                // Runs on success, failure and exception alike. It hides the panel, takes the
                // mobile view out of loading, then re-renders through InvokeAsync so the UI is
                // updated.
                LoadingPanelVisible = false;

                // Mobil komponenti normal state'e al
                if (CekSenetDurumuMobilRef != null)
                {
                    await CekSenetDurumuMobilRef.SetLoading(false);
                }

                await InvokeAsync(StateHasChanged);

                // The grid is reloaded only when the table, not the chart, is showing and the grid
                // reference exists.
                if (!ShowChart && grid != null)
                {
                    grid?.Reload();
                }
            }
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Defines the five read-only columns in display order, with indexes 0–4 taken from the
        /// incrementing counter. The status column shows each row's durumId field.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var builder = new GridColumnsBuilder();

            int index = 0;
            builder.AddReadOnlyColumn(Localizer["cari"], nameof(CekSenetDurumuModel.Cari), index++).MinWidth(150).Width("auto");
            builder.AddReadOnlyColumn(Localizer["tutar"], nameof(CekSenetDurumuModel.Tutar), index++).MinWidth(120).Width("auto").AlignRight();
            builder.AddReadOnlyColumn(Localizer["vadetarihi"], nameof(CekSenetDurumuModel.VadeTarihi), index++).MinWidth(120).Width("auto");
            builder.AddReadOnlyColumn(Localizer["tanzimtarihi"], nameof(CekSenetDurumuModel.TanzimTarihi), index++).MinWidth(120).Width("auto");
            builder.AddReadOnlyColumn(Localizer["durum"], nameof(CekSenetDurumuModel.durumId), index++).MinWidth(120).Width("auto");

            // Replaces the column list as a whole, so calling this again does not add duplicate
            // columns.
            GridColumns = builder.Build();
        }

        /// <summary>
        /// Each read returns a new GridConfig. Paging is on, and the height fills the viewport
        /// minus 100 px.
        /// </summary>
        protected GridConfig GridConfig
        {
            get
            {
                return new GridConfig
                {
                    Id = "grid-cek-senet-durumu",
                    Height = "calc(100vh - 100px)",
                    EnablePaging = true,
                    ShowSelectionColumn = false,
                    ShowRowContextMenu = false,
                    SelectionMode = GridSelectionMode.Multiple
                };
            }
        }
        #endregion
    }
}
