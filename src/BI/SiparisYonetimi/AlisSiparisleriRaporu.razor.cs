/*
 * Builds a report page that posts a date range and a list of branch ids to the
 * /api/Bi/AlisSiparisleriRaporu endpoint and shows the returned rows in a read-only grid.
 * OnInitialized fills the branch dropdown, sets the default request and builds the column
 * definitions and footer. After the first render the page checks the window width to pick the
 * desktop or mobile view. It then loads data through the filter component of that view.
 * LoadGridDataInternal copies the "tarih" and "sube" filters into the shared request object,
 * replaces DataSource with the response, re-renders and reloads the grid. The footer's refresh
 * button repeats the same load path, and its close button removes the page from the tab layout.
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
using Client.Providers;
using Client.Services;
using Client.Utilities;
using System.Linq.Expressions;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Serilog;
using Starterkit._keenthemes.libs;
namespace Client.Pages.BI.SiparisYonetimi;

public partial class AlisSiparisleriRaporu() : ComponentBase, ITabLayoutPage, IDisposable
{

    #region layout

    /// <summary>
    /// Used by DetermineActiveViewSource to read the browser window width through JS interop.
    /// </summary>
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
    [Inject] private IJSRuntime JsRuntime { get; set; }
    [Inject] private AuthStateMonitorService AuthMonitor { get; set; }

    [Inject] private ParametreService parametreler { get; set; }

    [Inject] private NavigationManager Navigation { get; set; }
    [Inject] private ShortcutManager ShortcutManager { get; set; }

    [Inject] private ApiService Api { get; set; }
    [Inject] private LoadingManager LoadingManager { get; set; }
    [Inject] private IKTTheme KTTheme { get; set; }

    /// <summary>
    /// Backing field for FooterFragment; SetFooterButtons replaces it.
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

    public void Dispose()
    {
    }

    /// <summary>
    /// The dropdown gets -1 as its first entry, labelled with the localized "tumu" text, and that
    /// entry starts selected. request.Subeler is set to [-1] so the first request matches what the
    /// dropdown shows.
    /// </summary>
    protected override void OnInitialized()
    {
        SubeListesi = ApiManager.GetSubeList(Api);
        SubeDropdownData = new List<KeyValuePair<int, string>>
        {
            new KeyValuePair<int, string>(-1, Localizer["tumu"])
        };
        SubeDropdownData.AddRange(
            SubeListesi.Select(s => new KeyValuePair<int, string>(s.id, s.adi))
        );
        SelectedSubeList =
        [
            SubeDropdownData.First(x => x.Key == -1)
        ];
        request.Subeler = [-1];
        base.OnInitialized();
        InitializeColumnConfigs();
        SetFooterButtons();
    }
    /// <summary>
    /// Render-tree sequence numbers 0–11 are fixed literals, so Blazor can diff the footer across
    /// renders. This method runs from OnInitialized and again on the first render.
    /// </summary>
    protected virtual void SetFooterButtons()
    {
        _footerFragment = context => builder =>
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

            // Yenile butonu
            builder.OpenComponent<QuavinexTooltipButton>(2);
            builder.AddComponentParameter(3, "TooltipText", Localizer["yenile"]);
            builder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
            builder.AddComponentParameter(5, "IconCssClass", "bi bi-repeat fs-4");
            // Goes through LoadGridData rather than the internal method, so the view is detected
            // again before every refresh.
            builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
            {
                await LoadGridData();
            }));
            builder.CloseComponent();

            // Kapat butonu
            builder.OpenComponent<QuavinexTooltipButton>(7);
            builder.AddComponentParameter(8, "TooltipText", Localizer["kapat"]);
            builder.AddComponentParameter(9, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
            builder.AddComponentParameter(10, "IconCssClass", "fas fa-times fs-4");
            builder.AddComponentParameter(11, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
            {
                var popupContainer = TabPageManager.GetTabLayout();
                // If no tab layout is returned, clicking close does nothing.
                if (popupContainer != null)
                {
                    await popupContainer.ClosePage(this);
                }
            }));
            builder.CloseComponent();
            builder.CloseElement();
        };
        // Triggers a re-render so the layout picks up the newly assigned fragment.
        StateHasChanged();
    }
    #endregion

    #region Variable

    protected List<SubeModel> SubeListesi { get; set; } = new();
    protected List<KeyValuePair<int, string>> SubeDropdownData { get; set; } = new();
    protected IEnumerable<KeyValuePair<int, string>> SelectedSubeList { get; set; } = new List<KeyValuePair<int, string>>();

    /// <summary>
    /// Holds either "desktop" or "mobile". LoadGridData uses it to decide which filter component to
    /// read.
    /// </summary>
    private string _activeViewSource = "desktop";

    public string Title { get; set; } = "Alış Siparişleri Raporu";

    public string Id { get; set; } = "rapor_alissiparisleri";

    public TabPageFooterType FooterType { get; set; } =
        TabPageFooterType.FormControlButton;


    /// <summary>
    /// Nullable; the error path uses ?. so a failed load shows no toast when this is unset.
    /// </summary>
    protected ToastProvider? Toast { get; set; }

    protected GridViewTemplate? gridView { get; set; }

    protected YGrid<AlisSiparisleriRaporuModel>? grid { get; set; }

    /// <summary>
    /// Starts true so the loading panel stays visible until the first load completes.
    /// </summary>
    protected bool LoadingPanelVisible { get; set; } = true;

    protected List<GridColumnConfig> GridColumns { get; set; } = new();

    protected List<AlisSiparisleriRaporuModel> DataSource { get; set; } = new();

    /// <summary>
    /// Kept across loads. The dates are overwritten only when both date values are present, so an
    /// incomplete date filter reuses the previous range.
    /// </summary>
    protected AlisSiparisleriRaporuRequestModel request { get; set; } = new();

    /// <summary>
    /// When true, LoadGridDataInternal skips the grid reload after new data arrives.
    /// </summary>
    protected bool ShowChart { get; set; } = false;

    protected Client.Pages.BI.SiparisYonetimi.SiparisYonetimiMobil.AlisSiparisleriRaporuMobil AlisSiparisleriRaporuMobilRef { get; set; }

    #endregion
    #region Events

    /// <summary>
    /// JS interop is only usable after rendering, so view detection and the first data load run
    /// here on the first render rather than in OnInitialized.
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
            // The breakpoint is 768px: a 767px-wide window counts as mobile and a 768px-wide
            // window counts as desktop. Any interop failure falls back to desktop in the catch.
            var isMobile = await JSRuntime.InvokeAsync<bool>("eval", "window.innerWidth < 768");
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
        FilterComponent? activeFilterComponent = null;

        // On mobile the filter comes from the mobile view, so both views reload through the call below.
        if (_activeViewSource != "mobile")
        {
            activeFilterComponent = gridView.filterComponent;
        }
        else
        {
            activeFilterComponent = AlisSiparisleriRaporuMobilRef?.filterComponent;
        }

        await LoadGridDataInternal(activeFilterComponent);
    }

    /// <summary>
    /// If the filter component is null, the method hides the loading panel and returns without
    /// sending a request, and DataSource keeps its previous rows.
    /// </summary>
    protected async Task LoadGridDataInternal(FilterComponent? activeFilterComponent)
    {
        LoadingPanelVisible = true;
        if (activeFilterComponent is null)
        {
            LoadingPanelVisible = false;
            return;
        }

        var activeFiltrelerApi = activeFilterComponent.GetActiveFilters(false);
        var tarihFilter = activeFiltrelerApi.FirstOrDefault(l => l.FilterName == "tarih");
        // Both date values must be non-null and non-empty. DateTime.Parse runs before the try
        // block, so an unparsable date propagates to the caller instead of showing a toast.
        if (tarihFilter is { FilterValue1: not null and not "" } && tarihFilter.FilterValue2 is not null and not "")
        {
            request.BaslangicTarihi = DateTime.Parse(tarihFilter.FilterValue1);
            request.BitisTarihi = DateTime.Parse(tarihFilter.FilterValue2);
        }

        var subeFilter = activeFiltrelerApi.FirstOrDefault(l => l.FilterName == "sube");
        if (subeFilter is not null && !string.IsNullOrEmpty(subeFilter.FilterValue1))
        {
            // Each comma-separated token has surrounding spaces and single quotes trimmed, and
            // non-integers are dropped. For example, "'3', '5', 'x'" becomes [3, 5]. If nothing
            // valid is left, the request falls back to [-1].
            var subeler = subeFilter.FilterValue1.Split(',')
                .Select(x => x.Trim().Trim('\''))
                .Where(x => int.TryParse(x, out _))
                .Select(x => int.Parse(x))
                .ToList();
            // Geçerli şube gelmezse tüm şubeler (-1) gönderilir
            request.Subeler = subeler.Any() ? subeler : new List<int> { -1 };
        }
        else
        {
            request.Subeler = new List<int> { -1 };
        }

        try
        {
            // The cast assumes the registered provider is CustomAuthStateProvider. If it is not,
            // the cast throws inside the try and ends in the error toast.
            var userToken = ((CustomAuthStateProvider)authProvider).UserToken;

            var httpClient = Api.GetHttpClient(userToken);
            var url = Navigation.ToAbsoluteUri($"{ApiHelper.BaseAddress}/api/Bi/AlisSiparisleriRaporu");

            // Newtonsoft serializes the whole request, including whatever dates the earlier loads
            // left on it.
            var jsonContent = JsonConvert.SerializeObject(request);
            var content = new StringContent(jsonContent, Encoding.UTF8, "application/json");
            // A non-success status clears the grid without any message to the user.
            var response = await httpClient.PostAsync(url, content);
            if (response.IsSuccessStatusCode)
            {
                var responseContent = await response.Content.ReadAsStringAsync();
                var rc = JsonConvert.DeserializeObject<ResultsModel<List<AlisSiparisleriRaporuModel>>>(responseContent);
                // A null body or a null ICERIK becomes an empty list, so the grid never binds to
                // null.
                DataSource = rc?.ICERIK?.ToList() ?? new List<AlisSiparisleriRaporuModel>();
            }
            else
            {
                DataSource = new List<AlisSiparisleriRaporuModel>();
            }
        }
        catch (Exception ex)
        {
            // On an exception DataSource is left unchanged, so the grid keeps the rows from the
            // previous successful load.
            Toast?.ShowError("Bir Sorunla karşılaştım! " + ex.Message);
        }

        LoadingPanelVisible = false;

        // Veri yükleme tamamlandıktan sonra arayüzü yeniden çiziyoruz
        await InvokeAsync(StateHasChanged);

        if (!ShowChart && grid is not null)
        {
            // The reload runs after the re-render so that the grid works from the new DataSource.
            grid?.Reload();
        }
    }
    /// <summary>
    /// Entry point for the mobile view. If the mobile filter is missing it returns without touching
    /// the loading panel.
    /// </summary>
    protected async Task LoadGridDataFromMobile()
    {
        _activeViewSource = "mobile";
        if (AlisSiparisleriRaporuMobilRef?.filterComponent is not null)
        {
            await LoadGridDataInternal(AlisSiparisleriRaporuMobilRef.filterComponent);
        }
    }

    /// <summary>
    /// Entry point for the desktop view. A missing grid view passes null, which
    /// LoadGridDataInternal handles by hiding the panel and returning.
    /// </summary>
    protected async Task LoadGridDataFromDesktop()
    {
        _activeViewSource = "desktop";
        await LoadGridDataInternal(gridView?.filterComponent);
    }

    protected void InitializeColumnConfigs()
    {
        var builder = new GridColumnsBuilder();

        // The counter gives the eight columns consecutive order indexes 0 through 7, matching the
        // order of the calls below.
        int i = 0;
        builder.AddReadOnlyColumn(Localizer["sube"], nameof(AlisSiparisleriRaporuModel.Sube), i++)
            .MinWidth(100)
            .Width("auto");
        builder.AddReadOnlyColumn(Localizer["miktar"], nameof(AlisSiparisleriRaporuModel.Miktar), i++)
            .MinWidth(150)
            .Width("auto");
        builder.AddReadOnlyColumn(Localizer["odememiktari"], nameof(AlisSiparisleriRaporuModel.OdemeMiktari), i++)
            .MinWidth(120)
            .Width("auto")
            .AlignCenter();
        builder.AddReadOnlyColumn(Localizer["netmiktar"], nameof(AlisSiparisleriRaporuModel.NetMiktar), i++)
            .MinWidth(120)
            .Width("auto")
            .AlignCenter();
        builder.AddReadOnlyColumn(Localizer["tutar"], nameof(AlisSiparisleriRaporuModel.Tutar), i++)
            .MinWidth(120)
            .Width("auto")
            .AlignRight();
        builder.AddReadOnlyColumn(Localizer["kdvharicnettutar"], nameof(AlisSiparisleriRaporuModel.KdvHaricNetTutar), i++)
            .MinWidth(120)
            .Width("auto")
            .AlignRight();
        builder.AddReadOnlyColumn(Localizer["kdvtutari"], nameof(AlisSiparisleriRaporuModel.KdvTutari), i++)
            .MinWidth(130)
            .Width("auto")
            .AlignRight();
        builder.AddReadOnlyColumn(Localizer["geneltutar"], nameof(AlisSiparisleriRaporuModel.GenelTutar), i++)
            .MinWidth(120)
            .Width("auto")
            .AlignRight();

        GridColumns = builder.Build();

    }

    /// <summary>
    /// A new GridConfig is created on every access. The height fills the viewport minus 100px, and
    /// multiple selection is enabled while the selection column stays hidden.
    /// </summary>
    protected GridConfig GridConfig => new GridConfig
    {
        Id = "grid-alis-siparisleri",
        Height = "calc(100vh - 100px)",
        EnablePaging = true,
        ShowSelectionColumn = false,
        ShowRowContextMenu = false,
        SelectionMode = GridSelectionMode.Multiple
    };

    #endregion
}
