/*
 * Loads a monthly purchase report for one year and shows it in a desktop grid or a mobile child
 * component. On init it builds the grid columns and a year list, defaults the selected year to the
 * current one, and sets up the footer buttons. After the first render it checks the window width
 * to pick the active view, then loads data. LoadGridData chooses that view's filter component,
 * reads a "yil" year filter from it or falls back to SelectedYil, and calls the report API. The
 * result replaces DataSource, the loading indicators are turned off and the grid is reloaded.
 * _activeViewSource, DataSource and LoadingPanelVisible are the state these steps share.
 */
using QUAVINEXModels.Models.Rapor.Bi.BiModel;
using Client.Components.FilterComponent;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Pages.BI.SatinAlmaYonetimi.SatinAlmaYonetimiMobil;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Linq.Expressions;

namespace Client.Pages.BI.SatinAlmaYonetimi
{
    public partial class AylaraGoreAlimRaporu : ITabLayoutPage, IDisposable
    {
        #region Inject Properties
        [Inject] private IJSRuntime JSRuntime { get; set; }
        [Inject] IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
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
        [Inject] private ApiService Api { get; set; }
        [Inject] LoadingManager LoadingManager { get; set; }
        [Inject] IKTTheme KTTheme { get; set; }
        #endregion

        #region Properties

        /// <summary>
        /// Backing field for FooterFragment; SetFooterButtons assigns it.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get { return _footerFragment; }
            set { _footerFragment = value; }
        }
        public bool FromPopup { get; set; }

        /// <summary>
        /// Default text only; OnInitializedAsync replaces it with the localized title.
        /// </summary>
        public string Title { get; set; } = "Aylara Göre Alış Raporu";
        public string Id { get; set; } = "rapor_aylaragorealis";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.SaveAndClose;
        protected bool LoadingPanelVisible { get; set; } = true;
        /// <summary>
        /// Replaced with a new list on every load rather than changed in place; it becomes empty
        /// when no year is known or the API answers with a non-success status.
        /// </summary>
        protected List<AylaraGoreAlimRaporuModel> DataSource = new();
        protected Client.Components.Grid.YGrid<AylaraGoreAlimRaporuModel> grid { get; set; }
        protected List<KeyValuePair<int, string>> YilListesi { get; set; } = new();
        protected ToastProvider Toast { get; set; }
        protected GridViewTemplate gridView { get; set; }
        protected string ComponentId { get; set; } = Guid.NewGuid().ToString();
        /// <summary>
        /// Fallback year used when the active filter has no valid year; set to the current year
        /// during init, so loads normally have a year to send.
        /// </summary>
        protected int SelectedYil { get; set; }
        /// <summary>
        /// When true, the grid is not reloaded after data arrives.
        /// </summary>
        protected bool ShowChart { get; set; } = false;
        protected SatinAlmaYonetimiMobil.AylaraGoreAlimRaporuMobil AylaraGoreAlisRaporuMobilRef { get; set; }
        /// <summary>
        /// Decides which filter component LoadGridData reads; DetermineActiveViewSource overwrites
        /// it on every LoadGridData call.
        /// </summary>
        private string _activeViewSource = "desktop"; // "desktop" veya "mobile"
        protected List<GridColumnConfig> GridColumns { get; set; } = new();

        #endregion

        #region Lifecycle Methods

        protected override async Task OnInitializedAsync()
        {
            InitializeColumnConfigs();
            Title = Localizer["aylaragorealisraporu"];

            int currentYear = DateTime.Now.Year;
            // Adds six entries, from five years back up to the current year inclusive, in
            // ascending order.
            for (int year = currentYear - 5; year <= currentYear; year++)
            {
                YilListesi.Add(new KeyValuePair<int, string>(year, year.ToString()));
            }

            SelectedYil = currentYear;

            // Builds the footer here and again after the first render; each call replaces the
            // fragment and requests a re-render.
            SetFooterButtons();
            await base.OnInitializedAsync();
        }

        protected virtual void SetFooterButtons()
        {
            // Footer with two buttons. Refresh runs LoadGridData, which measures the view again.
            // Close asks the tab layout to close this page and does nothing if no layout is found.
            // The builder sequence numbers are fixed constants so Blazor's diffing can match the
            // elements across renders.
            this.FooterFragment = context => builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                builder.OpenComponent<QuavinexTooltipButton>(2);
                builder.AddComponentParameter(3, "TooltipText", Localizer["yenile"].Value);
                builder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddComponentParameter(5, "IconCssClass", "bi bi-repeat fs-4");
                builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(
                    this,
                    async () => await LoadGridData()));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(8);
                builder.AddComponentParameter(9, "TooltipText", Localizer["kapat"].Value);
                builder.AddComponentParameter(10, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddComponentParameter(11, "IconCssClass", "fas fa-times fs-4");
                builder.AddComponentParameter(12, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(
                    this,
                    async () =>
                    {
                        var layout = TabPageManager.GetTabLayout();
                        if (layout != null)
                        {
                            await layout.ClosePage(this, true);
                        }
                    }));
                builder.CloseComponent();

                builder.CloseElement();
            };
            // Re-render so the new footer fragment is shown.
            StateHasChanged();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                SetFooterButtons();
                // İlk renderde aktif görünüm kaynağını belirle
                await DetermineActiveViewSource();

                // Loading waits for the first render because component references such as gridView
                // and AylaraGoreAlisRaporuMobilRef are only assigned after rendering; before that,
                // no filter could be read.
                await LoadGridData();
            }
            await base.OnAfterRenderAsync(firstRender);
        }

        public void Dispose()
        {
        }
        #endregion

        #region İşlevler
        /// <summary>
        /// Asks the browser, through an eval call, whether the window is narrower than 768 pixels.
        /// A width of 767 gives "mobile" and 768 gives "desktop". Any JS failure falls back to
        /// "desktop".
        /// </summary>
        private async Task DetermineActiveViewSource()
        {
            try
            {
                // Basit bir JavaScript çağrısı ile ekran genişliğini kontrol et
                var isMobile = await JSRuntime.InvokeAsync<bool>("eval", "window.innerWidth < 768");
                _activeViewSource = isMobile ? "mobile" : "desktop";
            }
            catch
            {
                _activeViewSource = "desktop"; // Varsayılan desktop
            }
        }

        /// <summary>
        /// Sets the view source directly instead of measuring the window, then loads using the
        /// mobile component's filter, or none if that reference is null.
        /// </summary>
        protected async Task LoadGridDataFromMobile()
        {
            _activeViewSource = "mobile";
            await LoadGridDataInternal(AylaraGoreAlisRaporuMobilRef?.filterComponent);
        }

        /// <summary>
        /// Desktop counterpart: forces "desktop" and loads with the grid view's filter component.
        /// </summary>
        protected async Task LoadGridDataFromDesktop()
        {
            _activeViewSource = "desktop";
            await LoadGridDataInternal(gridView?.filterComponent);
        }

        /// <summary>
        /// Measures the window on each call, so a resize between loads changes which filter is
        /// read. A null component reference passes a null filter, and the year then comes from
        /// SelectedYil.
        /// </summary>
        public async Task LoadGridData()
        {
            await DetermineActiveViewSource();

            FilterComponent activeFilterComponent = null;

            if (_activeViewSource == "mobile")
            {
                activeFilterComponent = AylaraGoreAlisRaporuMobilRef?.filterComponent;
            }
            else
            {
                activeFilterComponent = gridView?.filterComponent;
            }

            await LoadGridDataInternal(activeFilterComponent);
        }

        /// <summary>
        /// Works out the year (filter first, SelectedYil second), fetches the rows, and always
        /// clears the loading states at the end, whether the request succeeded, returned an error
        /// status or threw.
        /// </summary>
        private async Task LoadGridDataInternal(FilterComponent activeFilterComponent)
        {
            LoadingPanelVisible = true;

            int? filterYil = null;

            if (activeFilterComponent != null)
            {
                var filters = activeFilterComponent.GetActiveFilters(false);
                var yilFilter = filters.FirstOrDefault(f => f.FilterName == "yil");
                if (yilFilter != null && !string.IsNullOrWhiteSpace(yilFilter.FilterValue1))
                {
                    // Strips surrounding whitespace, then single and double quotes, so a quoted
                    // number parses as a bare number. Non-numeric text or a value of 1900 or lower
                    // (for example "abc" or "0") is ignored, and the fallback below applies.
                    var cleanValue = yilFilter.FilterValue1.Trim().Trim('\'').Trim('"');
                    if (int.TryParse(cleanValue, out int parsedYil) && parsedYil > 1900)
                    {
                        filterYil = parsedYil;
                    }
                }
            }

            // The filter year wins over SelectedYil; SelectedYil is used only when it is positive.
            if (!filterYil.HasValue && SelectedYil > 0)
            {
                filterYil = SelectedYil;
            }

            // With no year at all, no request is sent: the data is cleared and the mobile loading
            // indicator is stopped before returning.
            if (!filterYil.HasValue)
            {
                LoadingPanelVisible = false;
                DataSource = new List<AylaraGoreAlimRaporuModel>();

                if (AylaraGoreAlisRaporuMobilRef != null) await AylaraGoreAlisRaporuMobilRef.SetLoading(false);
                return;
            }
            else
            {
                // Start the mobile loading indicator only when a request will actually be sent.
                if (AylaraGoreAlisRaporuMobilRef != null) await AylaraGoreAlisRaporuMobilRef.SetLoading(true);
            }

            try
            {
                // The cast throws if the auth provider is not a CustomAuthStateProvider; the catch
                // below turns that into an error toast.
                var token = ((CustomAuthStateProvider)authProvider).UserToken;
                var apiClient = Api.GetHttpClient(token);
                // The chosen year is the only query parameter; ToAbsoluteUri resolves the address
                // against the app's base URI.
                var apiUrl = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + $"/api/Bi/AylaraGoreAlimRaporu?Yil={filterYil.Value}");

                var response = await apiClient.GetAsync(apiUrl);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    // The body is a ResultsModel wrapping the row list in ICERIK; a null result or
                    // null ICERIK yields an empty list instead of null.
                    var result = Newtonsoft.Json.JsonConvert.DeserializeObject<QUAVINEXModels.Models.Results.ResultsModel<List<AylaraGoreAlimRaporuModel>>>(content);
                    DataSource = result?.ICERIK?.ToList() ?? [];
                }
                else
                {
                    DataSource = new List<AylaraGoreAlimRaporuModel>();
                }
            }
            catch (Exception ex)
            {
                // On an exception DataSource keeps its previous rows, and the message is shown
                // only if a Toast instance is set.
                Toast?.ShowError($"Bir Sorunla karşılaştım! {ex.Message}");
            }
            finally
            {
                // Runs after every path through the try. It hides the desktop panel and stops the
                // mobile indicator, re-renders through InvokeAsync so the call is safe from any
                // context, and reloads the grid unless the chart is showing.
                LoadingPanelVisible = false;

                if (AylaraGoreAlisRaporuMobilRef != null) await AylaraGoreAlisRaporuMobilRef.SetLoading(false);
                await InvokeAsync(StateHasChanged);

                if (!this.ShowChart && grid != null)
                {
                    grid.Reload();
                }
            }
        }
        #endregion
        #region Grid
        /// <summary>
        /// Defines eight read-only columns in display order 0 to 7 through the incrementing index.
        /// The headers are localized keys, and nameof ties each column to a model property, so
        /// renaming a property breaks the build instead of silently emptying a column.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var builder = new GridColumnsBuilder();
            // Sütunları ekle ve özel ayarlarını yapın
            int index = 0;
            builder.AddReadOnlyColumn(Localizer["yil"], nameof(AylaraGoreAlimRaporuModel.yil), index++)
                .MinWidth(80)
                .Width("100px");

            // Ay - Metin: Sola hizalanmalı
            builder.AddReadOnlyColumn(Localizer["ay"], nameof(AylaraGoreAlimRaporuModel.AyString), index++)
                .MinWidth(100)
                .Width("150px");

            // Miktar - Sayısal: Sağa hizalanmalı
            builder.AddReadOnlyColumn(Localizer["miktar"], nameof(AylaraGoreAlimRaporuModel.Miktar), index++)
                .MinWidth(100)
                .Width("auto")
                .AlignRight();

            // İade Miktar - Sayısal: Sağa hizalanmalı
            builder.AddReadOnlyColumn(Localizer["iademiktar"], nameof(AylaraGoreAlimRaporuModel.IadeMiktar), index++)
                .MinWidth(100)
                .Width("auto")
                .AlignRight();

            // Net Miktar - Sayısal: Sağa hizalanmalı
            builder.AddReadOnlyColumn(Localizer["netmiktar"], nameof(AylaraGoreAlimRaporuModel.NetMiktar), index++)
                .MinWidth(100)
                .Width("auto")
                .AlignRight();

            // KDV Hariç Net Tutar - Sayısal: Sağa hizalanmalı
            builder.AddReadOnlyColumn(Localizer["kdvharicnettutar"], nameof(AylaraGoreAlimRaporuModel.KDVHaricNetTutar), index++)
                .MinWidth(120)
                .Width("auto")
                .AlignRight();

            // KDV Tutarı - Sayısal: Sağa hizalanmalı
            builder.AddReadOnlyColumn(Localizer["kdvtutari"], nameof(AylaraGoreAlimRaporuModel.KDVTutari), index++)
                .MinWidth(100)
                .Width("auto")
                .AlignRight();

            // Genel Tutar - Sayısal: Sağa hizalanmalı
            builder.AddReadOnlyColumn(Localizer["geneltutar"], nameof(AylaraGoreAlimRaporuModel.GenelTutar), index++)
                .MinWidth(120)
                .Width("auto")
                .AlignRight();

            GridColumns = builder.Build();
        }

        /// <summary>
        /// Expression-bodied, so every access creates a new GridConfig with the same settings.
        /// </summary>
        protected GridConfig GridConfig => new GridConfig
        {
            Id = "grid-aylara-gore-alis",
            Height = "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = false,
            ShowRowContextMenu = false,
            SelectionMode = GridSelectionMode.Single
        };
        #endregion
    }
}
