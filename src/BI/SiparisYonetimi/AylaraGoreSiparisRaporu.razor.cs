/*
 * Code-behind for a tab page that shows orders grouped by year and month, in either a desktop grid
 * or a mobile view. On init it builds a list of years, a list with two order types, default
 * request values, the grid columns and the footer buttons. After the first render it checks the
 * viewport width and loads the data. Each load copies the year and order-type filter values from
 * the active view's filter component into the shared request, POSTs it as JSON to the BI endpoint
 * and replaces DataSource with the result. The loading flags of both views are cleared in a
 * finally block, even when the call fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using QUAVINEXModels.Models.Rapor.Bi.BiModel;
using QUAVINEXModels.Models.Rapor.Bi.BiRequest;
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
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Starterkit._keenthemes.libs;

namespace Client.Pages.BI.SiparisYonetimi;

public partial class AylaraGoreSiparisRaporu : IDisposable, ITabLayoutPage
{
    [Inject] IJSRuntime JSRuntime { get; set; }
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
    /// Backing field for FooterFragment. SetFooterButtons assigns it, and the tab layout reads it
    /// through the property.
    /// </summary>
    private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

    public string Title { get; set; } = "Aylara Göre Sipariş Raporu";
    public string Id { get; set; } = "rapor_aylaragoresiparis";
    public TabPageFooterType FooterType { get; set; } = TabPageFooterType.None;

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

    protected YGrid<AylaraGoreSiparisRaporuModel> grid { get; set; }
    protected ToastProvider Toast { get; set; }
    protected GridViewTemplate gridView { get; set; }
    protected bool ShowChart { get; set; } = false;
    protected bool LoadingPanelVisible { get; set; } = true;

    protected AylaraGoreSiparisRaporuMobil AylaraGoreSiparisRaporuMobilRef { get; set; }
    /// <summary>
    /// Each load replaces this list with a new one instead of changing it, so a failed load keeps
    /// the previous rows.
    /// </summary>
    protected List<AylaraGoreSiparisRaporuModel> DataSource = new();
    protected List<GridColumnConfig> GridColumns { get; set; } = new();
    /// <summary>
    /// The request lives for the life of the page. A filter that is missing or cannot be parsed
    /// leaves its field at the default or at the last value loaded.
    /// </summary>
    protected AylaraGoreSiparisRaporuRequestModel request { get; set; } = new();

    // dropdown verileri
    protected List<KeyValuePair<int, string>> YilListesi { get; set; } = new();
    protected List<KeyValuePair<int, string>> SiparisTurListesi { get; set; } = new();

    protected string ComponentId { get; set; } = Guid.NewGuid().ToString();
    /// <summary>
    /// Holds "desktop" or "mobile". It picks which filter component LoadGridData reads and which
    /// side the two explicit load methods report as active.
    /// </summary>
    private string _activeViewSource = "desktop";

    protected override void OnInitialized()
    {
        Title = Localizer["aylaragoresiparisraporu"];

        // yıl listesini oluştur (son 5 yıl)
        int currentYear = DateTime.Now.Year;
        // The loop includes both ends, so it adds six entries, from currentYear - 5 up to
        // currentYear.
        for (int i = currentYear - 5; i <= currentYear; i++)
        {
            YilListesi.Add(new KeyValuePair<int, string>(i, i.ToString()));
        }

        // sipariş tur listesini oluştur
        SiparisTurListesi = new List<KeyValuePair<int, string>>
        {
            new KeyValuePair<int, string>(34, Localizer["alimsiparisi"]),
            new KeyValuePair<int, string>(33, Localizer["satissiparisi"])
        };

        // default değerler
        request.Yil = currentYear;
        // The request starts at the entry the filter shows (its DefaultValue).
        request.SiparisTur = SiparisTurListesi.First().Key;

        // The columns are built here, before the first render, so the grid has its configuration
        // when it first appears.
        InitializeColumnConfigs();
        SetFooterButtons();
        base.OnInitialized();
    }

    protected virtual void SetFooterButtons()
    {
        // The fragment is rebuilt on every call, and each button's callback is bound to this
        // component.
        _footerFragment = context => builder =>
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

            builder.OpenComponent<QuavinexTooltipButton>(2);
            builder.AddAttribute(3, "TooltipText", Localizer["yenile"].Value);
            builder.AddAttribute(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
            builder.AddAttribute(5, "IconCssClass", "bi bi-repeat fs-4");
            // Refresh goes through LoadGridData, so it checks the viewport width again instead of
            // reusing the last source.
            builder.AddAttribute(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () => { await LoadGridData(); }));
            builder.CloseComponent();

            builder.OpenComponent<QuavinexTooltipButton>(7);
            builder.AddAttribute(8, "TooltipText", Localizer["kapat"].Value);
            builder.AddAttribute(9, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
            builder.AddAttribute(10, "IconCssClass", "fas fa-times fs-4");
            builder.AddAttribute(11, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
            {
                // If no tab layout is found, the close click does nothing.
                var tabLayout = TabPageManager.GetTabLayout();
                if (tabLayout != null) await tabLayout.ClosePage(this, true);
            }));
            builder.CloseComponent();
            builder.CloseElement();
        };

        // Re-renders so the host picks up the new footer fragment. This method runs in
        // OnInitialized and again on the first render.
        StateHasChanged();
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            SetFooterButtons();
            // The JS interop call for the viewport check runs only after the first render. This is
            // why the first data load happens here and not in OnInitialized.
            await DetermineActiveViewSource();
            await LoadGridData();

            if (AylaraGoreSiparisRaporuMobilRef != null)
            {
                // The mobile view is refreshed after DataSource has been filled by the load above.
                await AylaraGoreSiparisRaporuMobilRef.RefreshData();
            }
        }
        await base.OnAfterRenderAsync(firstRender);
    }

    private async Task DetermineActiveViewSource()
    {
        try
        {
            // Any JS failure, including eval being unavailable, falls back to desktop in the
            // catch.
            var isMobile = await JSRuntime.InvokeAsync<bool>("eval", "window.innerWidth < 768");
            _activeViewSource = isMobile ? "mobile" : "desktop";
        }
        catch
        {
            _activeViewSource = "desktop";
        }
    }

    /// <summary>
    /// Called from the mobile view. It forces the mobile source and its filter without checking the
    /// width.
    /// </summary>
    protected async Task LoadGridDataFromMobile()
    {
        _activeViewSource = "mobile";
        await LoadGridDataInternal(AylaraGoreSiparisRaporuMobilRef?.filterComponent);
    }

    /// <summary>
    /// The desktop counterpart. It reads the filter of gridView, if gridView is set.
    /// </summary>
    protected async Task LoadGridDataFromDesktop()
    {
        _activeViewSource = "desktop";
        await LoadGridDataInternal(gridView?.filterComponent);
    }

    protected async Task LoadGridData()
    {
        await DetermineActiveViewSource();
        Client.Components.FilterComponent.FilterComponent activeFilterComponent = null;

        if (_activeViewSource == "mobile")
        {
            activeFilterComponent = AylaraGoreSiparisRaporuMobilRef?.filterComponent;
        }
        else
        {
            activeFilterComponent = gridView?.filterComponent;
        }

        await LoadGridDataInternal(activeFilterComponent);
    }

    /// <summary>
    /// If the filter component is null, no filters are read and the request is sent with its
    /// current values.
    /// </summary>
    private async Task LoadGridDataInternal(Client.Components.FilterComponent.FilterComponent activeFilterComponent)
    {
        LoadingPanelVisible = true;

        // filtrelerden yil ve sipariş tur değerlerini al
        if (activeFilterComponent != null)
        {
            var filters = activeFilterComponent.GetActiveFilters();

            // yil filtresi
            var yilFilter = filters.FirstOrDefault(l => l.FilterName == "yil");
            if (yilFilter != null && !string.IsNullOrEmpty(yilFilter.FilterValue1))
            {
                // Strips whitespace first and then single quotes, so a quoted value such as " '33'
                // " becomes 33.
                string cleanYilValue = yilFilter.FilterValue1.Trim().Trim('\'');
                // A value that does not parse is ignored, and the previous year stays in the
                // request.
                if (int.TryParse(cleanYilValue, out int yilValue))
                {
                    request.Yil = yilValue;
                }
            }
            
            // siparis tur filtresi
            var siparisTurFilter = filters.FirstOrDefault(l => l.FilterName == "siparistur");
            if (siparisTurFilter != null && !string.IsNullOrEmpty(siparisTurFilter.FilterValue1))
            {
                string cleanSiparisTurValue = siparisTurFilter.FilterValue1.Trim().Trim('\'');
                if (int.TryParse(cleanSiparisTurValue, out int siparisTurValue))
                {
                    request.SiparisTur = siparisTurValue;
                }
            }
        }

        if (AylaraGoreSiparisRaporuMobilRef != null)
            await AylaraGoreSiparisRaporuMobilRef.SetLoading(true);

        try
        {
            try
            {
                // Assumes the provider is a CustomAuthStateProvider. A failed cast throws inside
                // the inner try and ends up as a toast.
                var token = ((CustomAuthStateProvider)authProvider).UserToken;
                var client = Api.GetHttpClient(token);

                // ToAbsoluteUri resolves the address against the app's base URI when
                // ApiHelper.BaseAddress is relative.
                Uri requestUri = Navigation.ToAbsoluteUri(
                    $"{Client.Utilities.ApiHelper.BaseAddress}/api/Bi/AylaraGoreSiparisRaporu");
                string json = JsonConvert.SerializeObject(request);
                StringContent httpContent = new StringContent(json, System.Text.Encoding.UTF8, "application/json");

                HttpResponseMessage response = await client.PostAsync(requestUri, httpContent);

                // A non-success status clears the data silently, with no message shown.
                if (response.IsSuccessStatusCode)
                {
                    string content = await response.Content.ReadAsStringAsync();
                    var responseModel = JsonConvert.DeserializeObject<QUAVINEXModels.Models.Results.ResultsModel<List<AylaraGoreSiparisRaporuModel>>>(content);
                    // A null response body or a null ICERIK also gives an empty list.
                    DataSource = responseModel?.ICERIK?.ToList() ?? new List<AylaraGoreSiparisRaporuModel>();
                }
                else
                {
                    DataSource = new List<AylaraGoreSiparisRaporuModel>();
                }
            }
            catch (Exception err)
            {
                // On an exception DataSource is left unchanged. If Toast is null, no message is
                // shown.
                Toast?.ShowError($"Bir Sorunla karşılaştım! {err.Message}");
            }
        }
        finally
        {
            // The finally block clears both loading indicators whether the request succeeded,
            // failed or threw.
            LoadingPanelVisible = false;

            if (AylaraGoreSiparisRaporuMobilRef != null)
                await AylaraGoreSiparisRaporuMobilRef.SetLoading(false);

            // InvokeAsync runs StateHasChanged on the renderer's context, because this method can
            // be reached from callbacks of other components.
            await InvokeAsync(StateHasChanged);

            // grid reload
            if (!ShowChart && grid != null)
                grid?.Reload();
        }
    }

    protected void InitializeColumnConfigs()
    {
        var builder = new GridColumnsBuilder();
        // Post-increment gives the columns display orders 0 to 4, in the order they are added.
        int displayOrder = 0;

        // The second argument is a property name of AylaraGoreSiparisRaporuModel as a string, so
        // renaming the property breaks the binding without any compiler error.
        builder.AddReadOnlyColumn(Localizer["yil"], "Yil", displayOrder++)
            .MinWidth(80).Width("100px");

        builder.AddReadOnlyColumn(Localizer["ay"], "AyString", displayOrder++)
            .MinWidth(100).Width("150px");

        builder.AddReadOnlyColumn(Localizer["miktar"], "Miktar", displayOrder++)
            .MinWidth(100).Width("auto").AlignRight();

        builder.AddReadOnlyColumn(Localizer["kdvharicnettutar"], "KDVHaricNetTutar", displayOrder++)
            .MinWidth(100).Width("auto").AlignRight();

        builder.AddReadOnlyColumn(Localizer["geneltutar"], "GenelTutar", displayOrder++)
            .MinWidth(100).Width("auto").AlignRight();

        GridColumns = builder.Build();
    }

    /// <summary>
    /// This is an expression-bodied property, so every read creates a new GridConfig instance.
    /// </summary>
    protected GridConfig GridConfig => new GridConfig
    {
        Id = "grid-aylara-gore-siparis",
        Height = "calc(100vh - 100px)",
        EnablePaging = true,
        ShowSelectionColumn = false,
        ShowRowContextMenu = false,
        SelectionMode = GridSelectionMode.Single
    };
}
