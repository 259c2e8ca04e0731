/*
 * Shows a supplier-based purchase report as a Blazor tab page, with a read-only grid or a top-10
 * bar chart on desktop and a separate mobile component that shares the same state. On
 * initialization it loads the supplier list into a dropdown headed by a -1 "all" entry, sets the
 * request to the current year and builds the grid columns. After the first render it uses the
 * window width to pick the active filter source and loads data through LoadGridDataInternal. That
 * method copies the date and supplier filters into the shared request, posts it as JSON, replaces
 * DataSource, then re-renders and reloads the grid. The request, DataSource and _activeViewSource
 * fields are shared by both views, so whichever view starts a load decides which filter component
 * is read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Configuration;
using DevExpress.Blazor;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.FilterComponent;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using Client.Models.Results;
using Client.Pages.BI.SatinAlmaYonetimi.SatinAlmaYonetimiMobil;
using Client.Providers;

using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Rapor.Bi.BiModel;
using QUAVINEXModels.Models.Rapor.Bi.BiRequest;
using QUAVINEXModels.Models.Results;
using QUAVINEXModels.Models.Rapor.Stok.StokModel;
using Newtonsoft.Json;
using QUAVINEXModels.Enums;
using System.ComponentModel.DataAnnotations;
using QUAVINEXModels.Models.Scs;
using Starterkit._keenthemes.libs;

namespace Client.Pages.BI.SatinAlmaYonetimi
{
    /// <summary>
    /// Implements ITabLayoutPage so the tab layout can host the page through Title, Id,
    /// FooterFragment and the page properties at the bottom of the class.
    /// </summary>
    public class TedarikciBazliAlimRaporu : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Injected Dependencies
        /// <summary>
        /// Used by DetermineActiveViewSource to evaluate the window width in the browser.
        /// </summary>
        [Inject] private IJSRuntime JSRuntime { get; set; }
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        /// <summary>
        /// Serves two purposes: the synchronous supplier list call in OnInitialized, and building
        /// the token-carrying HttpClient used for the report post.
        /// </summary>
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private IKTTheme KTTheme { get; set; }
        #endregion

        #region Page Properties
        public string Title { get; set; } = "Tedarikçi Bazlı Alım Raporu";
        /// <summary>
        /// Also passed as pageId to GridViewTemplate, so it ties the filter and grid template to
        /// this page.
        /// </summary>
        public string Id { get; set; } = "rapor_tedarikcibazlialim";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Standard;
        #endregion
        #region Component Properties

        protected ToastProvider Toast { get; set; }
        protected GridViewTemplate gridView { get; set; }
        /// <summary>
        /// Set by the reference capture in BuildGridBody, so it stays null until the table view has
        /// rendered at least once.
        /// </summary>
        protected YGrid<TedarikciBazliAliimRaporuModel> grid { get; set; }

        // Loading durumu
        protected bool LoadingPanelVisible { get; set; } = true;

        // Grid konfigürasyonu
        protected List<GridColumnConfig> GridColumns { get; set; } = new();

        // Data sources
        protected List<TedarikciBazliAliimRaporuModel> DataSource { get; set; } = new();

        // Request model
        protected TedarikciBazliAliimRaporuRequestModel request { get; set; } = new();

        // Tedarikçi dropdown data
        protected List<CariModel> TedarikciListesi { get; set; } = new();
        /// <summary>
        /// Key is the supplier id, or 0 when the id is null, and Value is the display title; key -1
        /// is the "all" sentinel, which the request also uses.
        /// </summary>
        protected List<KeyValuePair<int, string>> TedarikciDropdownData { get; set; } = new();
        protected IEnumerable<KeyValuePair<int, string>> SelectedTedarikciList { get; set; } = new List<KeyValuePair<int, string>>();

        // Chart toggle
        protected bool ShowChart { get; set; } = false;

        // Mobil komponent referansı
        protected TedarikciBazliAlimRaporuMobil TedarikciBazliAlimRaporuMobil { get; set; }
        #endregion

        #region Rendering
        /// <summary>
        /// Both views are always rendered and only hidden by the Bootstrap md breakpoint classes,
        /// so both components exist and both reference captures get set whatever the screen size.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // Inside a popup the page fills its host height; otherwise it uses a plain column with
            // side margins.
            builder.AddAttribute(1, "class", FromPopup ? "d-flex flex-column h-100 w-100 position-relative" : "d-flex flex-column mx-2");

            // Mobil görünüm
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-block d-md-none");
            builder.OpenComponent<TedarikciBazliAlimRaporuMobil>(4);
            // The mobile view receives the same list and request objects; because loading assigns
            // a new DataSource list, the mobile sees the new rows only when this component
            // re-renders and passes the new reference.
            builder.AddComponentParameter(5, "DataSource", DataSource);
            builder.AddComponentParameter(6, "request", request);
            builder.AddComponentParameter(7, "TedarikciDropdownData", TedarikciDropdownData);
            builder.AddComponentParameter(8, "SelectedTedarikciList", SelectedTedarikciList);
            // Mobile-triggered loads go through LoadGridDataFromMobile, which forces the mobile
            // filter component to be read.
            builder.AddComponentParameter(9, "OnDataLoad", EventCallback.Factory.Create(this, LoadGridDataFromMobile));
            builder.AddComponentReferenceCapture(10, reference => TedarikciBazliAlimRaporuMobil = (TedarikciBazliAlimRaporuMobil)reference);
            builder.CloseComponent();
            builder.CloseElement();

            // Masaüstü görünüm
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "d-none d-md-block");
            builder.OpenComponent<LoadingPanelComponent>(13);
            builder.AddComponentParameter(14, "Visible", LoadingPanelVisible);
            // Writes the panel's visibility back into LoadingPanelVisible so the flag and the
            // panel stay in step.
            builder.AddComponentParameter(15, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => { LoadingPanelVisible = value; }));
            // The whole desktop filter and grid template is rendered as the loading panel's
            // content.
            builder.AddComponentParameter(16, "ChildContent", (RenderFragment)BuildGridView);
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();

            // Rendered outside the view containers, so one toast host serves both views; Toast is
            // null until after the first render, which is why calls use Toast?.
            builder.OpenComponent<ToastProvider>(17);
            builder.AddComponentReferenceCapture(18, reference => Toast = (ToastProvider)reference);
            builder.CloseComponent();

            // The style block is emitted as raw markup on every render.
            builder.AddMarkupContent(19, PageStyles);
        }

        private void BuildGridView(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridViewTemplate>(0);
            builder.AddComponentParameter(1, "pageId", Id);
            builder.AddComponentParameter(2, "gridId", "TedarikciBazliAliimRaporuModel");
            // Applying desktop filters loads through LoadGridDataFromDesktop, which reads this
            // template's filter component.
            builder.AddComponentParameter(3, "FilterApply", EventCallback.Factory.Create(this, LoadGridDataFromDesktop));
            // The filter names "tarih" and "tedarikci" must match the FilterName lookups in
            // LoadGridDataInternal, or the filters are silently ignored.
            builder.AddComponentParameter(4, "Filters", (RenderFragment)BuildFilters);
            builder.AddComponentParameter(5, "GridBody", (RenderFragment)BuildGridBody);
            builder.AddComponentReferenceCapture(6, reference => gridView = (GridViewTemplate)reference);
            builder.CloseComponent();
        }

        private void BuildFilters(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DateFilterComponent>(0);
            builder.AddComponentParameter(1, "Caption", Localizer["tarih"].Value);
            builder.AddComponentParameter(2, "Name", "tarih");
            // Picks the preset whose key is the ThisYear enum value; when none matches,
            // FirstOrDefault passes the element type's default value instead of throwing.
            builder.AddComponentParameter(3, "DefaultDate", Client.Utilities.Constants.GetDateSelectionDates().FirstOrDefault(x => x.Key == (int)DateSelectionFilterEnum.ThisYear));
            builder.CloseComponent();

            builder.OpenComponent<CustomFilterComponent<KeyValuePair<int, string>>>(4);
            builder.AddComponentParameter(5, "Items", TedarikciDropdownData);
            builder.AddComponentParameter(6, "Caption", Localizer["tedarikci"].Value);
            builder.AddComponentParameter(7, "Name", "tedarikci");
            builder.AddComponentParameter(8, "TextFieldName", "Value");
            builder.AddComponentParameter(9, "ValueFieldName", "Key");
            // The default is the -1 "all" entry, matching the first dropdown item and the
            // request's initial supplier list.
            builder.AddComponentParameter(10, "DefaultValue", new KeyValuePair<int, string>(-1, Localizer["tumu"].Value));
            builder.CloseComponent();
        }

        private void BuildGridBody(RenderTreeBuilder builder)
        {
            // Tablo / grafik seçimi
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex justify-content-end align-items-center mb-3 gap-2");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "toggle-container-compact");

            builder.OpenElement(4, "button");
            // The active class follows ShowChart; the click handler is an EventCallback bound to
            // this component, so setting the flag triggers a re-render that swaps the view.
            builder.AddAttribute(5, "class", "view-btn " + (!ShowChart ? "active" : ""));
            builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => { ShowChart = false; }));
            builder.AddMarkupContent(7, "<i class=\"fas fa-table\"></i>");
            builder.CloseElement();

            builder.OpenElement(8, "button");
            builder.AddAttribute(9, "class", "view-btn " + (ShowChart ? "active" : ""));
            builder.AddAttribute(10, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => { ShowChart = true; }));
            builder.AddMarkupContent(11, "<i class=\"fas fa-chart-line\"></i>");
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            // Table mode: the grid gets a fresh GridConfig instance on each render because
            // GridConfig is an expression-bodied property.
            if (!ShowChart)
            {
                builder.OpenComponent<YGrid<TedarikciBazliAliimRaporuModel>>(12);
                builder.AddComponentParameter(13, "Config", GridConfig);
                builder.AddComponentParameter(14, "Columns", GridColumns);
                builder.AddComponentParameter(15, "DataSource", DataSource);
                builder.AddComponentParameter(16, "IsReadOnly", true);
                builder.AddComponentReferenceCapture(17, reference => grid = (YGrid<TedarikciBazliAliimRaporuModel>)reference);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(18, "div");
                builder.AddAttribute(19, "class", "ultra-chart-card");
                builder.AddAttribute(20, "style", "height: calc(100vh - 100px)");
                builder.OpenElement(21, "div");
                builder.AddAttribute(22, "class", "chart-body");
                builder.AddAttribute(23, "style", "height: 100%;");
                builder.OpenComponent<DxChart<TedarikciBazliAliimRaporuModel>>(24);
                // The chart shows only the ten rows with the highest GenelTutar. For example, with
                // 25 suppliers, 10 appear, and ties keep their source order because
                // OrderByDescending is a stable sort.
                builder.AddComponentParameter(25, "Data", DataSource.OrderByDescending(a => a.GenelTutar).Take(10));
                builder.AddComponentParameter(26, "Width", "100%");
                builder.AddComponentParameter(27, "Height", "100%");
                builder.AddComponentParameter(28, "ChildContent", (RenderFragment)BuildChartContent);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }

            // Kayıt sayısı
            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "d-flex justify-content-end pt-3");
            builder.OpenElement(31, "span");
            builder.AddAttribute(32, "class", "record-badge");
            // Prefers the grid's item count and falls back to DataSource.Count when the grid
            // reference or its GridRef is null, such as before the table has rendered; the count
            // is the first format argument of the localized text.
            builder.AddContent(33, string.Format(Localizer["kayitbulundu"].Value, grid?.GridRef?.ItemCount ?? DataSource.Count));
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Three bar series share Cari as the argument, so each supplier gets three bars: net
        /// amount excluding VAT, general total and net quantity. Only GenelTutar decides which
        /// suppliers make the top ten.
        /// </summary>
        private void BuildChartContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxChartLegend>(0);
            builder.AddComponentParameter(1, "Visible", true);
            builder.AddComponentParameter(2, "Position", RelativePosition.Outside);
            builder.AddComponentParameter(3, "HorizontalAlignment", DevExpress.Blazor.HorizontalAlignment.Center);
            builder.CloseComponent();

            builder.OpenComponent<DxChartTooltip>(4);
            builder.AddComponentParameter(5, "Enabled", true);
            builder.CloseComponent();

            builder.OpenComponent<DxChartBarSeries<TedarikciBazliAliimRaporuModel, string, double>>(6);
            builder.AddComponentParameter(7, "Name", Localizer["kdvharicnettutar"].Value);
            builder.AddComponentParameter(8, "ArgumentField", (Expression<Func<TedarikciBazliAliimRaporuModel, string>>)(item => item.Cari));
            builder.AddComponentParameter(9, "ValueField", (Expression<Func<TedarikciBazliAliimRaporuModel, double>>)(item => item.KDVHaricNetTutar));
            builder.CloseComponent();

            builder.OpenComponent<DxChartBarSeries<TedarikciBazliAliimRaporuModel, string, double>>(10);
            builder.AddComponentParameter(11, "Name", Localizer["geneltutar"].Value);
            builder.AddComponentParameter(12, "ArgumentField", (Expression<Func<TedarikciBazliAliimRaporuModel, string>>)(item => item.Cari));
            builder.AddComponentParameter(13, "ValueField", (Expression<Func<TedarikciBazliAliimRaporuModel, double>>)(item => item.GenelTutar));
            builder.CloseComponent();

            builder.OpenComponent<DxChartBarSeries<TedarikciBazliAliimRaporuModel, string, double>>(14);
            builder.AddComponentParameter(15, "Name", Localizer["netmiktar"].Value);
            builder.AddComponentParameter(16, "ArgumentField", (Expression<Func<TedarikciBazliAliimRaporuModel, string>>)(item => item.Cari));
            builder.AddComponentParameter(17, "ValueField", (Expression<Func<TedarikciBazliAliimRaporuModel, double>>)(item => item.NetMiktar));
            builder.CloseComponent();
        }

        /// <summary>
        /// Defines colour variables with overrides under the dark Bootstrap theme attribute, and
        /// styles the view toggle, record badge and chart card used by the grid body.
        /// </summary>
        private const string PageStyles = @"<style>
    :root {
        --primary-gradient: linear-gradient(135deg, #667eea 0%, #764ba2 100%);
        --success-gradient: linear-gradient(135deg, #48bb78 0%, #38a169 100%);
        --card-bg: #ffffff;
        --border-color: #e2e8f0;
        --shadow-sm: 0 2px 8px rgba(0, 0, 0, 0.08);
    }

    [data-bs-theme=""dark""] {
        --card-bg: #1e293b;
        --border-color: #334155;
        --shadow-sm: 0 2px 8px rgba(0, 0, 0, 0.3);
    }

    .toggle-container-compact {
        display: flex;
        background: var(--card-bg);
        border: 1px solid var(--border-color);
        border-radius: 8px;
        padding: 4px;
        gap: 4px;
    }

    .view-btn {
        padding: 8px 16px;
        border: none;
        background: transparent;
        border-radius: 6px;
        cursor: pointer;
        transition: all 0.2s ease;
        color: #64748b;
    }

        .view-btn:hover {
            background: rgba(102, 126, 234, 0.1);
            color: #667eea;
        }

        .view-btn.active {
            background: var(--primary-gradient);
            color: white;
            box-shadow: var(--shadow-sm);
        }

    .record-badge {
        background: var(--card-bg);
        border: 1px solid var(--border-color);
        padding: 8px 16px;
        border-radius: 8px;
        font-size: 0.875rem;
        font-weight: 500;
    }

    .ultra-chart-card {
        background: var(--card-bg);
        border: 1px solid var(--border-color);
        border-radius: 12px;
        padding: 20px;
        box-shadow: var(--shadow-sm);
    }

    .chart-body {
        position: relative;
    }
</style>";
        #endregion

        #region Lifecycle Methods
        /// <summary>
        /// The supplier list is fetched synchronously; when the call result, its content or the
        /// list is missing or empty, TedarikciListesi stays empty and the dropdown holds only the
        /// "all" entry.
        /// </summary>
        protected override void OnInitialized()
        {
            var cariList = Api.Send<List<CariModel>>(Client.Utilities.EndPoints.GetAllCariList, null);
            if (cariList != null && cariList.Response.ICERIK != null && cariList.Response.ICERIK.Any())
            {
                TedarikciListesi = cariList.Response.ICERIK.ToList();
            }
            // The "all" entry is always added first, so every later First(x => x.Key == -1) lookup
            // on this list finds it.
            TedarikciDropdownData = new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(-1, Localizer["tumu"])
            };
            // Entries are kept only when aadi is non-null, are keyed by id with null mapped to 0,
            // and are shown by unvan1; several null ids therefore produce several entries with key
            // 0.
            TedarikciDropdownData.AddRange(TedarikciListesi
                .Where(t => t.aadi != null)
                .Select(t => new KeyValuePair<int, string>(t.id ?? 0, t.unvan1)));
            SelectedTedarikciList = new List<KeyValuePair<int, string>>
            {
                TedarikciDropdownData.First(x => x.Key == -1)
            };
            // Defaults are all suppliers and the first to last day of the current local year,
            // taken from DateTime.Now; they stay in effect until a filter component supplies other
            // values.
            request.TedarikciList = new List<int> { -1 };
            request.BaslangicTarihi = new DateTime(DateTime.Now.Year, 1, 1);
            request.BitisTarihi = new DateTime(DateTime.Now.Year, 12, 31);

            // Columns are built before the first render so the grid has its column set when it
            // first appears.
            InitializeColumnConfigs();
            // Called here and again after the first render; each call rebuilds the footer fragment
            // and requests a re-render.
            SetFooterButtons();
            base.OnInitialized();
        }

        /// <summary>
        /// Stores the footer in _footerFragment, which the tab layout reads through FooterFragment.
        /// The refresh button runs LoadGridData with its width check; the close button asks the tab
        /// layout to close this page.
        /// </summary>
        protected virtual void SetFooterButtons()
        {
            _footerFragment = context => builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                builder.OpenComponent<QuavinexTooltipButton>(3);
                builder.AddComponentParameter(4, "TooltipText", Localizer["yenile"].Value);
                builder.AddComponentParameter(5, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddComponentParameter(6, "IconCssClass", "bi bi-repeat fs-4");
                builder.AddComponentParameter(7, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
                {
                    await LoadGridData();
                }));
                builder.CloseComponent();
                builder.AddMarkupContent(9, "\r\n\r\n                ");
                builder.OpenComponent<QuavinexTooltipButton>(10);
                builder.AddComponentParameter(11, "TooltipText", Localizer["kapat"].Value);
                builder.AddComponentParameter(12, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddComponentParameter(13, "IconCssClass", "fas fa-times fs-4");
                builder.AddComponentParameter(14, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
                {
                    // When no tab layout is available the close button does nothing.
                    var frm = TabPageManager.GetTabLayout();
                    if (frm != null)
                        await frm.ClosePage(this, true);
                }));
                builder.CloseComponent();
                builder.CloseElement();
            };
            StateHasChanged();
        }

        /// <summary>
        /// Loading waits until the first render because the captured references to gridView, grid,
        /// the mobile component and Toast exist only after it, and LoadGridData needs a filter
        /// component to read.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                SetFooterButtons();

                // Aktif görünümü belirle
                await DetermineActiveViewSource();

                await LoadGridData();

                // Mobil komponenti yenile
                if (TedarikciBazliAlimRaporuMobil != null)
                {
                    // After the initial load the mobile component is asked to refresh, so it picks
                    // up the data already fetched.
                    await TedarikciBazliAlimRaporuMobil.RefreshData();
                }
            }

            await base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// The 768 pixel threshold matches the md breakpoint used to hide one of the two views. Any
        /// JS interop failure falls back to the desktop source.
        /// </summary>
        private async Task DetermineActiveViewSource()
        {
            try
            {
                // Window width'i kontrol et (Blazor JS interop)
                var isMobile = await JSRuntime.InvokeAsync<bool>("eval", "window.innerWidth < 768");
                _activeViewSource = isMobile ? "mobile" : "desktop";
            }
            catch
            {
                _activeViewSource = "desktop"; // Fallback
            }
        }
        #endregion

        #region Data Loading Methods

        /// <summary>
        /// Skips the width check because the caller is known to be the mobile component.
        /// </summary>
        protected async Task LoadGridDataFromMobile()
        {
            _activeViewSource = "mobile";
            await LoadGridDataInternal(TedarikciBazliAlimRaporuMobil?.filterComponent);
        }

        /// <summary>
        /// Skips the width check because the caller is the desktop filter template.
        /// </summary>
        protected async Task LoadGridDataFromDesktop()
        {
            _activeViewSource = "desktop";
            await LoadGridDataInternal(gridView?.filterComponent);
        }

        /// <summary>
        /// Re-checks the window width on every call, so after a resize the refresh button reads the
        /// filter set of the view now shown.
        /// </summary>
        protected async Task LoadGridData()
        {
            await DetermineActiveViewSource();

            Client.Components.FilterComponent.FilterComponent activeFilterComponent = null;

            if (_activeViewSource == "mobile")
            {
                activeFilterComponent = TedarikciBazliAlimRaporuMobil?.filterComponent;
            }
            else
            {
                activeFilterComponent = gridView?.filterComponent;
            }

            await LoadGridDataInternal(activeFilterComponent);
        }

        /// <summary>
        /// With a null filter component the request keeps its previous values and is still posted.
        /// </summary>
        private async Task LoadGridDataInternal(Client.Components.FilterComponent.FilterComponent activeFilterComponent)
        {
            try
            {
                LoadingPanelVisible = true;

                // Filtreleri al ve request'e set et
                if (activeFilterComponent != null)
                {
                    var activeFilters = activeFilterComponent.GetActiveFilters(false);

                    var tarihFilter = activeFilters.FirstOrDefault(l => l.FilterName == "tarih");
                    // Both dates are needed; with only one present the previous range stays.
                    // DateTime.Parse uses the current culture and throws on unparsable text, which
                    // the outer catch turns into a toast before any request is sent.
                    if (tarihFilter != null && !string.IsNullOrEmpty(tarihFilter.FilterValue1) &&
                        !string.IsNullOrEmpty(tarihFilter.FilterValue2))
                    {
                        request.BaslangicTarihi = DateTime.Parse(tarihFilter.FilterValue1);
                        request.BitisTarihi = DateTime.Parse(tarihFilter.FilterValue2);
                    }

                    var tedarikciFilter = activeFilters.FirstOrDefault(l => l.FilterName == "tedarikci");
                    if (tedarikciFilter != null && !string.IsNullOrEmpty(tedarikciFilter.FilterValue1))
                    {
                        // The value is split on commas and trimmed of spaces and single quotes,
                        // and only integer tokens are kept. For example "'12', '7', x" gives 12
                        // and 7; if nothing parses, the list falls back to -1.
                        var selectedIds = tedarikciFilter.FilterValue1
                            .Split(',')
                            .Select(x => x.Trim().Trim('\''))
                            .Where(x => int.TryParse(x, out _))
                            .Select(x => int.Parse(x))
                            .ToList();

                        request.TedarikciList = selectedIds.Any() ? selectedIds : new List<int> { -1 };
                    }
                    else
                    {
                        // A missing or empty supplier filter resets to all, so an earlier
                        // selection is not carried over.
                        request.TedarikciList = new List<int> { -1 };
                    }
                }

                try
                {
                    // The cast needs the registered provider to be CustomAuthStateProvider;
                    // otherwise the InvalidCastException is caught below and shown as a toast.
                    var token = ((CustomAuthStateProvider)authProvider).UserToken;
                    var httpClient = Api.GetHttpClient(token);

                    // ToAbsoluteUri resolves the address against the app's base URI when
                    // ApiHelper.BaseAddress is relative.
                    var baseUrl = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + "/api/Bi/TedarikciBazliAlimRaporu");
                    // The whole request, including dates and the supplier id list with -1 meaning
                    // all, is serialized with default Newtonsoft settings and sent as UTF-8 JSON.
                    string jsonData = Newtonsoft.Json.JsonConvert.SerializeObject(request);
                    var content = new StringContent(jsonData, System.Text.Encoding.UTF8, "application/json");

                    var response = await httpClient.PostAsync(baseUrl, content);

                    if (response.IsSuccessStatusCode)
                    {
                        var jsonResult = await response.Content.ReadAsStringAsync();
                        var result = Newtonsoft.Json.JsonConvert.DeserializeObject<ResultsModel<List<TedarikciBazliAliimRaporuModel>>>(jsonResult);
                        // A null ICERIK gives an empty list, and a non-success status also empties
                        // the grid without a message; an exception keeps the previous DataSource
                        // and shows a toast instead.
                        DataSource = result.ICERIK?.ToList() ?? new List<TedarikciBazliAliimRaporuModel>();
                    }
                    else
                    {
                        DataSource = new List<TedarikciBazliAliimRaporuModel>();
                    }
                }
                catch (Exception ex)
                {
                    Toast?.ShowError($"Bir Sorunla karşılaştım! {ex.Message}");
                }
                finally
                {
                    // Runs on success and failure of the request: it hides the desktop panel,
                    // stops the mobile spinner, re-renders and then reloads the grid.
                    LoadingPanelVisible = false;

                    // Spinner'ı gizle
                    if (TedarikciBazliAlimRaporuMobil != null)
                    {
                        await TedarikciBazliAlimRaporuMobil.SetLoading(false);
                    }

                    // InvokeAsync runs the re-render on the renderer's context, so the grid and
                    // mobile view get the new DataSource reference before Reload runs.
                    await InvokeAsync(StateHasChanged);

                    if (!ShowChart && grid != null)
                    {
                        // Reload runs only in table mode; the chart reads DataSource directly when
                        // it renders.
                        grid?.Reload();
                    }
                }
            }
            catch (Exception exC)
            {
                Toast?.ShowError($"Message: {exC.Message}");
            }
        }
        #endregion

        #region Grid Configuration
        /// <summary>
        /// Post-increment gives positions 0 to 3 in the order supplier, net quantity, net amount
        /// excluding VAT and general total; the field name strings must match the model's property
        /// names.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var colBuilder = new GridColumnsBuilder();
            int position = 0;

            colBuilder.AddReadOnlyColumn(Localizer["tedarikci"], "Cari", position++)
                .MinWidth(200).Width("auto");

            colBuilder.AddReadOnlyColumn(Localizer["netmiktar"], "NetMiktar", position++)
                .MinWidth(150).Width("auto");

            colBuilder.AddReadOnlyColumn(Localizer["kdvharicnettutar"], "KDVHaricNetTutar", position++)
                .MinWidth(150).Width("auto");

            colBuilder.AddReadOnlyColumn(Localizer["geneltutar"], "GenelTutar", position++)
                .MinWidth(150).Width("auto");

            GridColumns = colBuilder.Build();
        }

        /// <summary>
        /// A new configuration object is created on every access; the Id and Height give the grid
        /// its identity and a viewport-relative height.
        /// </summary>
        protected GridConfig GridConfig => new GridConfig
        {
            Id = "grid-tedarikci-bazli-alim",
            Height = "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = false,
            ShowRowContextMenu = false,
            SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.Single
        };
        #endregion

        #region Event Handlers
        /// <summary>
        /// "All" takes precedence: if the selection contains key -1, it collapses to only the "all"
        /// entry. For example, selecting -1 and 12 sends just -1.
        /// </summary>
        private async Task OnTedarikciChanged(IEnumerable<KeyValuePair<int, string>> selectedTedarikciler)
        {
            // "Tümü" seçilirse
            if (selectedTedarikciler.Any(x => x.Key == -1))
            {
                SelectedTedarikciList = new List<KeyValuePair<int, string>>
                {
                    TedarikciDropdownData.First(x => x.Key == -1)
                };
                request.TedarikciList = new List<int> { -1 };
            }
            else
            {
                SelectedTedarikciList = selectedTedarikciler;
                request.TedarikciList = selectedTedarikciler.Select(x => x.Key).ToList();
            }

            // LoadGridData may replace request.TedarikciList again from the active filter
            // component, so the value set above holds only when no filter component is available.
            await LoadGridData();
        }

        /// <summary>
        /// The new start date survives loading only when the active filter component does not
        /// supply both date values, since LoadGridDataInternal then overwrites both dates.
        /// </summary>
        private async Task OnBaslangicTarihiChanged(DateTime date)
        {
            request.BaslangicTarihi = date;
            await LoadGridData();
        }

        /// <summary>
        /// Same as the start date: a filter component holding both dates overrides this value
        /// during loading.
        /// </summary>
        private async Task OnBitisTarihiChanged(DateTime date)
        {
            request.BitisTarihi = date;
            await LoadGridData();
        }

        /// <summary>
        /// Resets only the supplier selection to "all"; the date range is left as it is.
        /// </summary>
        private async Task ClearAllFilters()
        {
            SelectedTedarikciList = new List<KeyValuePair<int, string>>
            {
                TedarikciDropdownData.First(x => x.Key == -1)
            };
            request.TedarikciList = new List<int> { -1 };
            await LoadGridData();
            StateHasChanged();
        }
        #endregion

        #region ITabLayoutPage Implementation

        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// Returns true, which the tab layout can use to keep a single instance of this page.
        /// </summary>
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        /// <summary>
        /// Backed by _footerFragment; a fragment assigned from outside is replaced when
        /// SetFooterButtons runs again after the first render.
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }
        /// <summary>
        /// Read in BuildRenderTree to choose the popup or standard outer layout.
        /// </summary>
        public bool FromPopup { get; set; }
        #endregion

        #region Private Fields
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        #endregion

        #region Disposal
        public void Dispose()
        {
        }
        #endregion

        // Görünüm durumunu takip et
        private string _activeViewSource = "desktop"; // "desktop" veya "mobile"
    }

}
