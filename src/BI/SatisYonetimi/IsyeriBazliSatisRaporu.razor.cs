/*
 * Loads a per-branch sales report from the API into a grid, with a mobile sub-component that
 * shares the same loading flow. On initialization it fetches the branch list, adds an "all" entry
 * to the dropdown, sets the current calendar year as the date range, builds the grid columns and
 * builds the footer buttons. After the first render it picks mobile or desktop from the window
 * width and loads data. Every load path ends in LoadGridDataInternal, which copies the active
 * filter component's values into the shared request, sends a GET with one Subeler parameter per
 * branch and replaces DataSource. Branch and date handlers update the request and reload.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Rapor.Bi.BiModel;
using QUAVINEXModels.Models.Rapor.Bi.BiRequest;
using QUAVINEXModels.Models.Results;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Pages.BI.SatisYonetimi.SatisYonetimiMobil;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Starterkit._keenthemes.libs;
using System.Net.Http;
using ApiService = Client.Services.ApiService;
using DevExpress.XtraReports.Security;
using Client.Components.Grid;
using System.Linq;
using Client.Components.Interface;
using Client.Components.General;
using System.Net.Http.Json;
using DevExpress.Blazor;
using System.Linq.Expressions;

namespace Client.Pages.BI.SatisYonetimi;

public partial class IsyeriBazliSatisRaporu : ComponentBase, ITabLayoutPage, IDisposable
{
    public string Title { get; set; } = "Şube Bazlı Satış Raporu";
    public string Id { get; set; } = "rapor_subebazlisatis";

    public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Inherited;

    #region Inject

    /// <summary>
    /// DetermineActiveViewSource uses this instance to measure the window width.
    /// </summary>
    [Inject] private IJSRuntime JSRuntime { get; set; }

    [Inject] IStringLocalizer<Resource> Localizer { get; set; }

    [Inject] private PermissionManager permissionManager { get; set; }

    [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

    [Inject] private MessageBoxManager messageBoxManager { get; set; }

    [Inject] private AuthenticationStateProvider authProvider { get; set; }

    [Inject] private HttpClient HttpClient { get; set; }

    [Inject] private TabLayoutManager TabPageManager { get; set; }

    [Inject] private EnumService EnumService { get; set; }

    [Inject] private DateTimeService DateTimeService { get; set; }

    [Inject] private IJSRuntime JsRuntime { get; set; }

    [Inject] private AuthStateMonitorService AuthMonitor { get; set; }

    [Inject] private ParametreService parametreler { get; set; }

    [Inject] private NavigationManager Navigation { get; set; } = null!;

    [Inject] private ShortcutManager ShortcutManager { get; set; }

    [Inject] private ApiService Api { get; set; }

    [Inject] private LoadingManager LoadingManager { get; set; }

    [Inject] private IKTTheme KTTheme { get; set; }

    #endregion

    #region Properties - Parameters

    public ITabLayoutPage Parent { get; set; }

    public Guid GUID { get; set; }

    public bool SinglePage => true;

    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

    public Dictionary<string, object> PageParameters { get; set; }

    /// <summary>
    /// Backing field for FooterFragment, filled by SetFooterButtons.
    /// </summary>
    private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;
    public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment { get => _footerFragment; set => _footerFragment = value; }

    public bool FromPopup { get; set; } = false;

    public void Dispose()
    {
    }

    #endregion

    #region Properties - Grid

    protected Client.Components.General.ToastProvider Toast { get; set; }

    protected Client.Components.General.GridViewTemplate gridView { get; set; }

    protected List<Client.Components.General.Y_Grid.GridColumnConfig> GridColumns { get; set; } = new();

    /// <summary>
    /// Starts true so the loading panel shows until the first load's finally block clears it.
    /// </summary>
    protected bool LoadingPanelVisible { get; set; } = true;

    protected List<IsyeriBazliSatisRaporuModel> DataSource { get; set; } = new();

    protected YGrid<IsyeriBazliSatisRaporuModel> grid { get; set; }

    /// <summary>
    /// Shared query state, written by OnInitialized, the event handlers and the filter-reading step
    /// in LoadGridDataInternal, and read when the request URL is built.
    /// </summary>
    protected IsyeriBazliSatisRaporuRequestModel request { get; set; } = new();

    protected List<SubeModel> SubeListesi { get; set; } = new();
    /// <summary>
    /// Key -1 is the "all branches" entry; the real branches follow it with their ids as keys.
    /// </summary>
    protected List<KeyValuePair<int, string>> SubeDropdownData { get; set; } = new();
    /// <summary>
    /// Starts as the "all" entry alone; LoadGridDataInternal falls back to it when no branch filter
    /// is active.
    /// </summary>
    protected IEnumerable<KeyValuePair<int, string>> SelectedSubeList { get; set; } = new List<KeyValuePair<int, string>>();

    /// <summary>
    /// While false, every load ends with a grid reload.
    /// </summary>
    protected bool ShowChart { get; set; } = false;

    protected IsyeriBazliSatisRaporuMobil IsyeriBazliSatisRaporuMobilRef { get; set; }

    #endregion

    #region Lifecycle

    protected override void OnInitialized()
    {
        // The branch list is fetched synchronously, and the dropdown data and the default request
        // are built from it.
        SubeListesi = Api.GetSubeList();

        SubeDropdownData = new List<KeyValuePair<int, string>>
        {
            new KeyValuePair<int, string>(-1, Localizer["tumu"])
        };
        SubeDropdownData.AddRange(SubeListesi.Select(s => new KeyValuePair<int, string>(s.id, s.adi)));

        // The -1 entry was added just above, so First always finds it.
        SelectedSubeList = new List<KeyValuePair<int, string>> { SubeDropdownData.First(x => x.Key == -1) };

        // The default request covers every known branch; with an empty branch list no Subeler
        // parameter is sent.
        request.Subeler = SubeListesi.Select(s => s.id).ToList();

        // The default range runs from 1 January to 31 December of the current year, taken from
        // local time.
        request.BaslangicTarihi = new DateTime(DateTime.Now.Year, 1, 1);
        request.BitisTarihi = new DateTime(DateTime.Now.Year, 12, 31);

        InitializeColumnConfigs();
        SetFooterButtons();

        base.OnInitialized();
    }

    protected virtual void SetFooterButtons()
    {
        // The fragment holds a refresh button and a close button; the builder sequence numbers
        // 0–11 are fixed literals, which Blazor's diffing expects.
        _footerFragment = context => builder =>
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");
            {
                builder.OpenComponent<QuavinexTooltipButton>(2);
                builder.AddAttribute(3, nameof(QuavinexTooltipButton.TooltipText), Localizer["yenile"].Value);
                builder.AddAttribute(4, nameof(QuavinexTooltipButton.CssClass), "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddAttribute(5, nameof(QuavinexTooltipButton.IconCssClass), "bi bi-repeat fs-4");
                // Refresh goes through LoadGridData, so the view source is measured again on each
                // click.
                builder.AddAttribute(6, nameof(QuavinexTooltipButton.Click), EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () => await LoadGridData()));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(7);
                builder.AddAttribute(8, nameof(QuavinexTooltipButton.TooltipText), Localizer["kapat"].Value);
                builder.AddAttribute(9, nameof(QuavinexTooltipButton.CssClass), "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddAttribute(10, nameof(QuavinexTooltipButton.IconCssClass), "fas fa-times fs-4");
                builder.AddAttribute(11, nameof(QuavinexTooltipButton.Click), EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
                {
                    TabPageLayout TabLayout = TabPageManager.GetTabLayout();
                    // With no tab layout available, the close click does nothing.
                    if (TabLayout != null)
                        await TabLayout.ClosePage(this, true);
                }));
                builder.CloseComponent();
            }
            builder.CloseElement();
        };

        StateHasChanged();
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Component references such as gridView and the mobile ref are assigned only after
        // rendering, so the first load waits until here.
        if (firstRender)
        {
            SetFooterButtons();
            // LoadGridData measures the width again itself, so this first call only primes
            // _activeViewSource.
            await DetermineActiveViewSource();
            await LoadGridData();

            // Force mobile component to refresh its data when tab opens
            if (IsyeriBazliSatisRaporuMobilRef != null)
            {
                await IsyeriBazliSatisRaporuMobilRef.RefreshData();
            }
        }

        await base.OnAfterRenderAsync(firstRender);
    }

    #endregion

    #region Data Loading - Architecture

    /// <summary>
    /// Holds either "mobile" or "desktop" and decides which filter component a generic load reads.
    /// </summary>
    private string _activeViewSource = "desktop";

    private async Task DetermineActiveViewSource()
    {
        try
        {
            // The script returns the comparison itself, so the value is true when the viewport is
            // under 768 pixels wide.
            var width = await JSRuntime.InvokeAsync<bool>("eval", "window.innerWidth < 768");
            _activeViewSource = width ? "mobile" : "desktop";
        }
        catch
        {
            // Any interop failure falls back to the desktop filters.
            _activeViewSource = "desktop";
        }
    }

    protected async Task LoadGridDataFromMobile()
    {
        _activeViewSource = "mobile";
        // Forces the mobile source without measuring; if the mobile ref is null, a null filter is
        // passed and the request is sent unchanged.
        await LoadGridDataInternal(IsyeriBazliSatisRaporuMobilRef?.filterComponent);
    }

    protected async Task LoadGridDataFromDesktop()
    {
        _activeViewSource = "desktop";
        // Forces the desktop source without measuring; a missing gridView likewise leaves the
        // request unchanged.
        await LoadGridDataInternal(gridView?.filterComponent);
    }

    protected async Task LoadGridData()
    {
        await DetermineActiveViewSource();

        // We rely on _activeViewSource to pick the correct filter component
        Client.Components.FilterComponent.FilterComponent filterComponent = null;

        if (_activeViewSource == "mobile")
        {
            filterComponent = IsyeriBazliSatisRaporuMobilRef?.filterComponent;
        }
        else
        {
            filterComponent = gridView?.filterComponent;
        }

        await LoadGridDataInternal(filterComponent);
    }

    private async Task LoadGridDataInternal(Client.Components.FilterComponent.FilterComponent activeFilterComponent)
    {
        LoadingPanelVisible = true;

        try
        {
            // With no filter component, the request keeps the values set by OnInitialized or the
            // handlers.
            if (activeFilterComponent != null)
            {
                var activeFilters = activeFilterComponent.GetActiveFilters();

                var dateFilter = activeFilters.FirstOrDefault(l => l.FilterName == "tarih");
                // Dates are replaced only when both ends are present. DateTime.Parse uses the
                // current culture, and a value it cannot read throws outside the inner catch, so
                // the finally block runs and the exception leaves the method without a toast.
                if (dateFilter != null && !string.IsNullOrEmpty(dateFilter.FilterValue1) && !string.IsNullOrEmpty(dateFilter.FilterValue2))
                {
                    request.BaslangicTarihi = DateTime.Parse(dateFilter.FilterValue1);
                    request.BitisTarihi = DateTime.Parse(dateFilter.FilterValue2);
                }

                var subeFilter = activeFilters.FirstOrDefault(l => l.FilterName == "sube");
                if (subeFilter != null && !string.IsNullOrEmpty(subeFilter.FilterValue1))
                {
                    // Example: "'3', '7',x" splits into "3", "7" and "x" after trimming spaces and
                    // quotes, and keeps 3 and 7. If no piece parses, every branch is requested.
                    var selectedIds = subeFilter.FilterValue1.Split(',')
                        .Select(x => x.Trim().Trim('\''))
                        .Where(x => int.TryParse(x, out _))
                        .Select(x => int.Parse(x))
                        .ToList();

                    request.Subeler = selectedIds.Any() ? selectedIds : SubeListesi.Select(s => s.id).ToList();
                }
                else
                {
                    // Without a branch filter the dropdown selection decides, and a selection
                    // containing -1 means every branch.
                    request.Subeler = SelectedSubeList.Any(x => x.Key == -1)
                        ? SubeListesi.Select(s => s.id).ToList()
                        : SelectedSubeList.Select(x => x.Key).ToList();
                }
            }

            if (IsyeriBazliSatisRaporuMobilRef != null)
                await IsyeriBazliSatisRaporuMobilRef.SetLoading(true);

            try
            {
                // The cast requires the custom provider. Any other provider throws here, and the
                // inner catch reports it as a toast.
                var authState = (Client.Providers.CustomAuthStateProvider)authProvider;
                string userToken = authState.UserToken;
                var httpClient = Api.GetHttpClient(userToken);

                // Build query with multiple Subeler params
                var queryParams = new List<string>();
                // Only the date part is sent. With Subeler [3, 7] the query becomes
                // BaslangicTarihi=…&BitisTarihi=…&Subeler=3&Subeler=7.
                queryParams.Add($"BaslangicTarihi={request.BaslangicTarihi:yyyy-MM-dd}");
                queryParams.Add($"BitisTarihi={request.BitisTarihi:yyyy-MM-dd}");
                if (request.Subeler != null && request.Subeler.Any())
                {
                    foreach (var sube in request.Subeler)
                    {
                        queryParams.Add($"Subeler={sube}");
                    }
                }

                string queryString = string.Join("&", queryParams);
                // ToAbsoluteUri resolves the API base address against the app's base URI when the
                // address is relative.
                var requestUrl = Navigation.ToAbsoluteUri($"{ApiHelper.BaseAddress}/api/Bi/IsyeriBazliSatisRaporu?{queryString}");

                var response = await httpClient.GetAsync(requestUrl);
                // A non-success status clears the grid without a message; the early return still
                // runs the finally block.
                if (!response.IsSuccessStatusCode)
                {
                    DataSource = new List<IsyeriBazliSatisRaporuModel>();
                    return;
                }

                var responseContent = await response.Content.ReadAsStringAsync();
                var results = JsonConvert.DeserializeObject<ResultsModel<List<IsyeriBazliSatisRaporuModel>>>(responseContent);
                // A missing result or a null ICERIK yields an empty list rather than null.
                DataSource = results?.ICERIK?.ToList() ?? new List<IsyeriBazliSatisRaporuModel>();
            }
            catch (Exception ex)
            {
                // On an exception DataSource keeps the rows from the previous load.
                Toast?.ShowError("Bir Sorunla karşılaştım! " + ex.Message);
            }
        }
        finally
        {
            // Runs after success, failure and early return alike, so the loading indicators are
            // always cleared and the page re-renders.
            LoadingPanelVisible = false;

            if (IsyeriBazliSatisRaporuMobilRef != null)
                await IsyeriBazliSatisRaporuMobilRef.SetLoading(false);

            await InvokeAsync(StateHasChanged);

            // Chart mode skips the grid reload; the re-render above is what updates the view
            // there.
            if (!ShowChart && grid != null)
            {
                grid?.Reload();
            }
        }
    }

    #endregion

    #region Column Configuration

    /// <summary>
    /// idx gives the column order: branch, quantity, net amount excluding VAT, then the overall
    /// amount. The three numeric columns are right-aligned.
    /// </summary>
    protected void InitializeColumnConfigs()
    {
        var builder = new Client.Components.General.Y_Grid.GridColumnsBuilder();
        int idx = 0;

        builder.AddReadOnlyColumn(Localizer["sube"], nameof(IsyeriBazliSatisRaporuModel.Sube), idx++).MinWidth(150).Width("auto");
        builder.AddReadOnlyColumn(Localizer["miktar"], nameof(IsyeriBazliSatisRaporuModel.Miktar), idx++).MinWidth(120).Width("auto").AlignRight();
        builder.AddReadOnlyColumn(Localizer["kdvharicnettutar"], nameof(IsyeriBazliSatisRaporuModel.KDVHaricNetTutar), idx++).MinWidth(150).Width("auto").AlignRight();
        builder.AddReadOnlyColumn(Localizer["geneltutar"], nameof(IsyeriBazliSatisRaporuModel.GenelTutar), idx++).MinWidth(120).Width("auto").AlignRight();

        GridColumns = builder.Build();
    }

    /// <summary>
    /// A new config object is built on every read of this property.
    /// </summary>
    protected Client.Components.General.Y_Grid.GridConfig GridConfig => new Client.Components.General.Y_Grid.GridConfig
    {
        Id = "grid-subelere-gore-satis",
        Height = "calc(100vh - 100px)",
        EnablePaging = true,
        ShowSelectionColumn = false,
        ShowRowContextMenu = false,
        SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.None
    };

    #endregion

    #region Event Handlers

    private async Task OnSubeChanged(IEnumerable<KeyValuePair<int, string>> selectedSubeler)
    {
        // If "all" is among the chosen items, the selection collapses to that entry alone and
        // every branch is requested.
        if (selectedSubeler.Any(x => x.Key == -1))
        {
            SelectedSubeList = new List<KeyValuePair<int, string>> { SubeDropdownData.First(x => x.Key == -1) };
            request.Subeler = SubeListesi.Select(s => s.id).ToList();
        }
        else
        {
            SelectedSubeList = selectedSubeler;
            request.Subeler = selectedSubeler.Select(x => x.Key).ToList();
        }

        // LoadGridData can then overwrite request.Subeler with an active branch filter from the
        // filter component.
        await LoadGridData();
    }

    private async Task OnBaslangicTarihiChanged(DateTime date)
    {
        // The reload that follows can replace this date when the active filter component carries
        // both date values.
        request.BaslangicTarihi = date;
        await LoadGridData();
    }

    private async Task OnBitisTarihiChanged(DateTime date)
    {
        // The end date is stored as given; the same filter override applies on reload.
        request.BitisTarihi = date;
        await LoadGridData();
    }

    #endregion
}
