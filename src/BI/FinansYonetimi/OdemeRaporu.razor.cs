/*
 * Shows a payment report of cash, POS and cheque totals, fetched from the Bi OdemeRaporu API, in a
 * grid or pie chart with desktop and mobile layouts. OnInitialized fills the branch and type
 * dropdowns, sets a default request (all branches, all types, the current calendar year), builds
 * the columns and builds the footer. After the first render the page checks the viewport width and
 * calls LoadGridData. LoadGridDataInternal copies the chosen filter component's active filters
 * into the shared request, posts it, replaces DataSource and reloads the grid. The mobile and
 * desktop entry points set the view source themselves before loading.
 */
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
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Xpo.DB.Helpers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Starterkit._keenthemes.libs;
using System.Net.Http;
using System.Text;

namespace Client.Pages.BI.FinansYonetimi
{
    public partial class OdemeRaporu : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject] private IJSRuntime JSRuntime { get; set; }
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        /// <summary>
        /// A second IJSRuntime handle; the viewport check uses JSRuntime, not this one.
        /// </summary>
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Backing field for FooterFragment, filled by SetFooterButtons with the refresh and close
        /// buttons.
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

        public bool FromPopup { get; set; }

        public string Title { get; set; } = "Ödeme Raporu";
        public string Id { get; set; } = "rapor_odemeRaporu";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.SingleActionButton;

        protected ToastProvider? Toast { get; set; }
        /// <summary>
        /// Starts true so the loading panel stays up until the first load in OnAfterRenderAsync
        /// finishes.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; } = true;
        protected GridViewTemplate? gridView { get; set; }
        protected YGrid<OdemeRaporuModel>? grid { get; set; }
        protected List<GridColumnConfig> GridColumns { get; set; } = new();
        protected List<OdemeRaporuModel> DataSource { get; set; } = new();
        protected OdemeRaporuRequestModel request { get; set; } = new();
        protected List<SubeModel> SubeListesi { get; set; } = new();
        protected List<KeyValuePair<int, string>> SubeDropdownData { get; set; } = new();
        protected List<KeyValuePair<int, string>> TurDropdownData { get; set; } = new();
        /// <summary>
        /// Defaults to the single "all" entry (key -1) in OnInitialized.
        /// </summary>
        protected IEnumerable<KeyValuePair<int, string>> SelectedSubeList { get; set; } = new List<KeyValuePair<int, string>>();
        /// <summary>
        /// When true, LoadGridDataInternal skips grid.Reload after fetching, because the table is
        /// not the view on screen.
        /// </summary>
        protected bool ShowChart { get; set; } = false;

        /// <summary>
        /// Holds either "desktop" or "mobile". It decides whether LoadGridData reads filters from
        /// gridView's filter component or sends none.
        /// </summary>
        private string _activeViewSource = "desktop";

        /// <summary>
        /// Component reference whose filterComponent LoadGridDataFromMobile reads. It is null until
        /// the mobile view has rendered.
        /// </summary>
        protected OdemeRaporuMobil? OdemeRaporuMobilRef { get; set; }

        /// <summary>
        /// One pie slice: a localized payment-type label and its amount.
        /// </summary>
        public class OdemePieItem
        {
            public string Tur { get; set; }
            public double Tutar { get; set; }
        }

        /// <summary>
        /// Built from the first DataSource row only, one slice per non-zero total. For example
        /// Nakit 500, Pos 0, Cek 200 gives two slices, cash and cheque. Negative amounts are kept.
        /// </summary>
        private List<OdemePieItem> PieData
        {
            get
            {
                if (DataSource == null || !DataSource.Any())
                    return new List<OdemePieItem>();

                var d = DataSource.First();
                var list = new List<OdemePieItem>();

                if (d.Nakit != 0)
                    list.Add(new OdemePieItem { Tur = Localizer["nakit"], Tutar = d.Nakit });

                if (d.Pos != 0)
                    list.Add(new OdemePieItem { Tur = Localizer["pos"], Tutar = d.Pos });

                if (d.Cek != 0)
                    list.Add(new OdemePieItem { Tur = Localizer["cek"], Tutar = d.Cek });

                return list;
            }
        }

        /// <summary>
        /// Holds no subscriptions or resources, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }

        protected override void OnInitialized()
        {
            // Şube listesi için API'den verileri al
            SubeListesi = ApiManager.GetSubeList(Api);
            // Key -1 is the "all" sentinel. It is put first so it heads the dropdown, and the
            // request lists use the same value.
            SubeDropdownData = new List<KeyValuePair<int, string>>() { new KeyValuePair<int, string>(-1, Localizer["tumu"]) };
            SubeDropdownData.AddRange(SubeListesi.Select(s => new KeyValuePair<int, string>(s.id, s.adi)).ToList());
            // This First call cannot fail, because the -1 entry was added two lines above.
            SelectedSubeList = new List<KeyValuePair<int, string>>() { SubeDropdownData.First(x => x.Key == -1) };

            request.Subeler = new List<int> { -1 };

            // Payment type codes 1 = cash, 2 = POS, 3 = cheque, with -1 for all. These are the
            // integers sent in request.Turler.
            TurDropdownData = new List<KeyValuePair<int, string>>() {
                new KeyValuePair<int,string>(-1, Localizer["tumu"]),
                new KeyValuePair<int,string>(1, "Nakit"),
                new KeyValuePair<int,string>(2, "Pos"),
                new KeyValuePair<int,string>(3, "Çek")
            };

            request.Turler = new List<int> { -1 };

            // The default range runs from midnight on January 1 to midnight on December 31 of the
            // current year, using local time.
            request.BaslangicTarihi = new DateTime(DateTime.Now.Year, 1, 1);
            request.BitisTarihi = new DateTime(DateTime.Now.Year, 12, 31);

            base.OnInitialized();
            InitializeColumnConfigs();
            // The footer is built here and rebuilt after the first render, so the tab layout has a
            // fragment either way.
            SetFooterButtons();
        }

        protected virtual void SetFooterButtons()
        {
            // The fragment renders a wrapper div with two tooltip buttons. The sequence numbers
            // are fixed per element so Blazor's diffing stays stable between renders.
            _footerFragment = context => builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                builder.OpenComponent<QuavinexTooltipButton>(10);
                builder.AddAttribute(11, nameof(QuavinexTooltipButton.TooltipText), Localizer["yenile"]);
                builder.AddAttribute(12, nameof(QuavinexTooltipButton.CssClass), "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddAttribute(13, nameof(QuavinexTooltipButton.IconCssClass), "bi bi-repeat fs-4");
                // Refresh goes through LoadGridData, so the viewport width is checked again on
                // each click.
                builder.AddAttribute(14, nameof(QuavinexTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    await LoadGridData();
                }));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(20);
                builder.AddAttribute(21, nameof(QuavinexTooltipButton.TooltipText), Localizer["kapat"]);
                builder.AddAttribute(22, nameof(QuavinexTooltipButton.CssClass), "w-35px h-35px btn btn-icon btn-light-priamry hover-elevate-up me-2");
                builder.AddAttribute(23, nameof(QuavinexTooltipButton.IconCssClass), "fas fa-times fs-4");
                builder.AddAttribute(24, nameof(QuavinexTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // The close button asks the current tab layout to close this page. If there is
                    // no layout, the click does nothing.
                    var tabLayout = TabPageManager.GetTabLayout();
                    if (tabLayout != null)
                        await tabLayout.ClosePage(this, true);
                }));
                builder.CloseComponent();

                builder.CloseElement();
            };

            // Requests a re-render so a fragment swapped in after initialization shows up.
            StateHasChanged();
        }

        /// <summary>
        /// Loading waits for the first render because gridView is a component reference, and Blazor
        /// only sets it once the markup has rendered.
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

        private async Task DetermineActiveViewSource()
        {
            try
            {
                // Uses the browser's eval to test window width; below 768 px counts as mobile. Any
                // JS interop failure falls back to desktop.
                bool isMobile = await JSRuntime.InvokeAsync<bool>("eval", "window.innerWidth < 768");
                _activeViewSource = isMobile ? "mobile" : "desktop";
            }
            catch
            {
                _activeViewSource = "desktop";
            }
        }

        protected async Task LoadGridData()
        {
            await DetermineActiveViewSource();
            // On mobile this stays null, so the request keeps whatever filter values it already
            // had.
            FilterComponent? activeFilterComponent = null;

            if (_activeViewSource != "mobile")
            {
                activeFilterComponent = gridView.filterComponent;
            }

            await LoadGridDataInternal(activeFilterComponent);
        }

        /// <summary>
        /// Takes the filter component to read. When it is null, the request built earlier (defaults
        /// or the last filters) is sent unchanged.
        /// </summary>
        protected async Task LoadGridDataInternal(FilterComponent activeFilterComponent)
        {
            try
            {
                LoadingPanelVisible = true;

                if (activeFilterComponent != null)
                {
                    var FiltreListesi = activeFilterComponent.GetActiveFilters();

                    #region Tarih Filtresi
                    var TarihFiltre = FiltreListesi
                        .FirstOrDefault(l => l.FilterName == "tarih");

                    // Dates change only when both bounds are non-empty; otherwise the previous
                    // range stays. DateTime.Parse uses the current culture, and a bad value throws
                    // into the outer catch.
                    if (TarihFiltre != null && !string.IsNullOrEmpty(TarihFiltre.FilterValue1) && !string.IsNullOrEmpty(TarihFiltre.FilterValue2))
                    {
                        request.BaslangicTarihi = DateTime.Parse(TarihFiltre.FilterValue1);
                        request.BitisTarihi = DateTime.Parse(TarihFiltre.FilterValue2);
                    }
                    #endregion

                    #region Şube Filtresi
                    var SubeFiltre = FiltreListesi
                        .FirstOrDefault(l => l.FilterName == "sube");

                    if (SubeFiltre != null && !string.IsNullOrEmpty(SubeFiltre.FilterValue1))
                    {
                        // This local list hides the SubeListesi property, which stays unchanged.
                        // The filter value is split on commas, spaces and single quotes are
                        // stripped, and non-integers are dropped. For example "'3', '7',x" yields
                        // [3, 7].
                        var SubeListesi = SubeFiltre.FilterValue1
                            .Split(',')
                            .Select(x => x.Trim().Trim('\''))
                            .Where(x => int.TryParse(x, out _))
                            .Select(x => int.Parse(x))
                            .ToList();

                        // If nothing parses, the list becomes -1 so the API gets "all branches"
                        // rather than an empty list.
                        request.Subeler = SubeListesi.Any()
                            ? SubeListesi
                            : new List<int> { -1 };
                    }
                    else
                    {
                        // A missing branch filter resets to all branches, unlike the date filter,
                        // which keeps its previous value.
                        request.Subeler = new List<int> { -1 };
                    }
                    #endregion

                    #region Tür Filtresi
                    var TurFiltre = FiltreListesi
                        .FirstOrDefault(l => l.FilterName == "tur");

                    if (TurFiltre != null && !string.IsNullOrEmpty(TurFiltre.FilterValue1))
                    {
                        var TurListesi = TurFiltre.FilterValue1
                            .Split(',')
                            .Select(x => x.Trim().Trim('\''))
                            .Where(x => int.TryParse(x, out _))
                            .Select(x => int.Parse(x))
                            .ToList();

                        // Same parsing rule as branches, applied to type codes 1 to 3. An empty
                        // result falls back to -1.
                        request.Turler = TurListesi.Any()
                            ? TurListesi
                            : new List<int> { -1 };
                    }
                    else
                    {
                        request.Turler = new List<int> { -1 };
                    }
                    #endregion
                }


                try
                {
                    // The cast assumes the registered provider is CustomAuthStateProvider. Any
                    // failure in this block is caught below and shown as a toast.
                    var token = ((CustomAuthStateProvider)authProvider).UserToken;
                    var client = Api.GetHttpClient(token);
                    // ToAbsoluteUri resolves the address against the app's base URI when
                    // ApiHelper.BaseAddress is relative.
                    var requestUri = Navigation.ToAbsoluteUri($"{ApiHelper.BaseAddress}/api/Bi/OdemeRaporu");
                    var json = JsonConvert.SerializeObject(request);
                    var content = new StringContent(json, Encoding.UTF8, "application/json");
                    var response = await client.PostAsync(requestUri, content);

                    if (response.IsSuccessStatusCode)
                    {
                        var responseString = await response.Content.ReadAsStringAsync();
                        // The rows sit in the ICERIK property of the result wrapper. A null body
                        // or a null ICERIK gives an empty list.
                        var product = JsonConvert.DeserializeObject<ResultsModel<List<OdemeRaporuModel>>>(responseString);
                        DataSource = product?.ICERIK?.ToList() ?? new List<OdemeRaporuModel>();
                    }
                    else
                    {
                        // A non-success status clears the report without showing any message.
                        DataSource = new List<OdemeRaporuModel>();
                    }
                }
                catch (Exception ex)
                {
                    // On an exception DataSource keeps its previous rows; the code below still
                    // hides the loading panel and re-renders.
                    Toast?.ShowError("Bir Sorunla karşılaştım! " + ex.Message);
                }
                LoadingPanelVisible = false;
                // InvokeAsync makes the re-render safe when this runs from a button callback or
                // after an await.
                await InvokeAsync(StateHasChanged);

                // The grid's own data is reloaded only when the table, not the chart, is shown.
                if (!ShowChart && grid != null)
                {
                    grid?.Reload();
                }
            }
            catch (Exception ex)
            {
                // This outer catch handles filter parsing errors, such as an unparseable date,
                // before any request is sent.
                LoadingPanelVisible = false;
                Toast?.ShowError("Bir Sorunla karşılaştım! " + ex.Message);
                await InvokeAsync(StateHasChanged);
            }
        }

        /// <summary>
        /// Marks the view as mobile and loads only when the mobile component and its filter exist;
        /// otherwise it does nothing.
        /// </summary>
        protected async Task LoadGridDataFromMobile()
        {
            _activeViewSource = "mobile";

            if (OdemeRaporuMobilRef?.filterComponent != null)
            {
                await LoadGridDataInternal(OdemeRaporuMobilRef.filterComponent);
            }
        }

        protected async Task LoadGridDataFromDesktop()
        {
            _activeViewSource = "desktop";
            // If gridView is not rendered yet, null is passed and the request goes out with its
            // current values.
            await LoadGridDataInternal(gridView?.filterComponent);
        }

        protected void InitializeColumnConfigs()
        {
            var column_builder = new GridColumnsBuilder();
            var columnOrder = 0;

            // Three read-only, right-aligned amount columns, ordered 0, 1, 2. Their field names
            // must match the OdemeRaporuModel property names.
            column_builder.AddReadOnlyColumn(Localizer["nakit"], nameof(OdemeRaporuModel.Nakit), columnOrder++).MinWidth(150).Width("auto").AlignRight();
            column_builder.AddReadOnlyColumn(Localizer["pos"], nameof(OdemeRaporuModel.Pos), columnOrder++).MinWidth(150).Width("auto").AlignRight();
            column_builder.AddReadOnlyColumn(Localizer["cek"], nameof(OdemeRaporuModel.Cek), columnOrder++).MinWidth(150).Width("auto").AlignRight();

            GridColumns = column_builder.Build();

        }

        /// <summary>
        /// A new config object is created on every access. The grid fills the viewport height minus
        /// 100 px and allows single-row selection.
        /// </summary>
        protected GridConfig GridConfig => new()
        {
            Id = "grid-odeme-raporu",
            Height = "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = false,
            ShowRowContextMenu = false,
            SelectionMode = GridSelectionMode.Single
        };
    }
}
