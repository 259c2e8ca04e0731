/*
 * Shows a yearly sales report broken down by month, in a mobile view and a desktop view that are
 * both rendered, with CSS deciding which one is visible at each screen width. On the first render
 * the page reads the window width through JS interop and records which view is active. It then
 * reads the year from that view's filter, falling back to SelectedYil, and fetches the month rows
 * from the BI API with the user's token. The rows go into DataSource, which feeds the mobile
 * component, the read-only grid, the bar chart and the record-count badge. Loads can start on
 * first render, from the mobile OnDataLoad callback, from the desktop FilterApply callback or from
 * the footer refresh button.
 */
using System.Linq.Expressions;
using DevExpress.Blazor;
using DevExpress.Blazor.Reporting;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Rapor.Bi.BiModel;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Net.Http;

namespace Client.Pages.BI.SatisYonetimi
{
    /// <summary>
    /// Acts as a tab page through ITabLayoutPage, so the tab layout can host it, close it and read
    /// its footer fragment; the render tree is built in code rather than markup, so every sequence
    /// number below must stay fixed for Blazor's diffing to work.
    /// </summary>
    public class AylaraGoreSatisRaporu : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject] private IJSRuntime JSRuntime { get; set; } = default!;
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = default!;
        [Inject] private Client.Components.Utilities.PermissionManager permissionManager { get; set; } = default!;
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = default!;
        [Inject] private MessageBoxManager messageBoxManager { get; set; } = default!;
        [Inject] private AuthenticationStateProvider authProvider { get; set; } = default!;
        [Inject] private HttpClient HttpClient { get; set; } = default!;
        [Inject] private TabLayoutManager TabPageManager { get; set; } = default!;
        [Inject] private EnumService EnumService { get; set; } = default!;
        [Inject] private DateTimeService DateTimeService { get; set; } = default!;
        [Inject] private IJSRuntime JsRuntime { get; set; } = default!;
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; } = default!;
        [Inject] private ParametreService parametreler { get; set; } = default!;
        [Inject] private NavigationManager Navigation { get; set; } = default!;
        [Inject] private ShortcutManager ShortcutManager { get; set; } = default!;
        [Inject] private ApiService Api { get; set; } = default!;
        [Inject] private LoadingManager LoadingManager { get; set; } = default!;
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; } = default!;

        /// <summary>
        /// Backing field for FooterFragment; it stays null until SetFooterButtons runs, and the
        /// getter hands it out with the null-forgiving operator.
        /// </summary>
        RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;
        public string Title { get; set; } = "Aylara Göre Satış Raporu";
        public string Id { get; set; } = "rapor_aylaragoresatis";
        protected Client.Components.Grid.YGrid<AylaraGoreSatisRaporuModel>? grid { get; set; }
        public ITabLayoutPage? Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// Always true for this page; the value is a constant expression, not a settable property.
        /// </summary>
        public bool SinglePage => true;

        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.RBFF_F2_F4_F3;
        public Client.Components.Models.TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object>? PageParameters { get; set; }

        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment!;
            set => _footerFragment = value;
        }

        public bool FromPopup { get; set; }

        /// <summary>
        /// Starts as true so the desktop loading panel covers the grid until the first
        /// LoadGridDataInternal call reaches its finally block.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; } = true;

        /// <summary>
        /// Shared by the mobile component, grid, chart and record badge; loads assign a new list
        /// instead of changing this one, so every child gets a new reference on the next render.
        /// </summary>
        protected List<AylaraGoreSatisRaporuModel> DataSource = new();
        protected ToastProvider Toast { get; set; }
        protected GridViewTemplate gridView { get; set; }
        /// <summary>
        /// Filled once in OnInitializedAsync with six consecutive years; the desktop year filter
        /// and the mobile component both receive this same list instance.
        /// </summary>
        protected List<KeyValuePair<int, string>> YilListesi { get; set; } = new();
        /// <summary>
        /// Fallback year for LoadGridDataInternal when the active filter gives no usable year; it
        /// is set to the current year during initialization.
        /// </summary>
        protected int SelectedYil { get; set; }
        /// <summary>
        /// Chooses between the grid (false) and the chart (true) inside the desktop GridBody; it is
        /// flipped by the two toggle buttons.
        /// </summary>
        protected bool ShowChart { get; set; } = false;
        protected string ComponentId { get; set; } = Guid.NewGuid().ToString();

        /// <summary>
        /// Captured when the mobile component renders, so it is null before the first render; loads
        /// use it to get the mobile filter and to drive the mobile loading state.
        /// </summary>
        protected SatisYonetimi.SatisYonetimiMobil.AylaraGoreSatisRaporuMobil? AylaraGoreSatisRaporuMobilRef { get; set; }

        // Aktif görünüm kaynağını takip etmek için
        private string _activeViewSource = "desktop";

        // ==================== LAYOUT ====================
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // Inside a popup the root fills its container with h-100 w-100; otherwise it only gets
            // horizontal margins.
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", FromPopup ? "d-flex flex-column h-100 w-100 position-relative" : "d-flex flex-column mx-2");

            // Mobil görünüm
            __builder.OpenElement(2, "div");
            // With Bootstrap classes this wrapper shows only below the md breakpoint; the desktop
            // wrapper does the reverse, so both views stay mounted and keep their component
            // references.
            __builder.AddAttribute(3, "class", "d-block d-md-none");
            __builder.OpenComponent<SatisYonetimi.SatisYonetimiMobil.AylaraGoreSatisRaporuMobil>(4);
            __builder.AddComponentParameter(5, "DataSource", DataSource);
            __builder.AddComponentParameter(6, "YilListesi", YilListesi);
            // The mobile component calls this when it wants a reload; the handler marks the mobile
            // view as active before it loads.
            __builder.AddComponentParameter(7, "OnDataLoad", EventCallback.Factory.Create(this, new Func<Task>(LoadGridDataFromMobile)));
            __builder.AddComponentReferenceCapture(8, value => AylaraGoreSatisRaporuMobilRef = (SatisYonetimi.SatisYonetimiMobil.AylaraGoreSatisRaporuMobil)value);
            __builder.CloseComponent();
            __builder.CloseElement();

            // Masaüstü görünüm
            __builder.OpenElement(9, "div");
            // The desktop wrapper shows from the md breakpoint up; its loading panel, filter and
            // grid or chart live inside this div.
            __builder.AddAttribute(10, "class", "d-none d-md-block");
            __builder.OpenComponent<LoadingPanelComponent>(11);
            __builder.AddComponentParameter(12, "Visible", LoadingPanelVisible);
            // Two-way binding for the loading panel, so the panel can hide itself and the page's
            // flag stays in step.
            __builder.AddComponentParameter(13, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { LoadingPanelVisible = value; }));
            __builder.AddAttribute(14, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<GridViewTemplate>(15);
                __builder2.AddComponentParameter(16, "pageId", Id);
                __builder2.AddComponentParameter(17, "gridId", "AylaraGoreSatisRaporuModel");
                // Applying the desktop filter reloads through LoadGridDataFromDesktop, which reads
                // the year from gridView's filter component.
                __builder2.AddComponentParameter(18, "FilterApply", EventCallback.Factory.Create(this, new Func<Task>(LoadGridDataFromDesktop)));
                __builder2.AddAttribute(19, "Filters", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<KeyValuePair<int, string>>>(20);
                    __builder3.AddComponentParameter(21, "Items", YilListesi);
                    __builder3.AddComponentParameter(22, "Caption", Localizer["yil"].Value);
                    __builder3.AddComponentParameter(23, "Name", "yil");
                    __builder3.AddComponentParameter(24, "MultipleSelect", false);
                    __builder3.AddComponentParameter(25, "ValueFieldName", "Key");
                    __builder3.AddComponentParameter(26, "TextFieldName", "Value");
                    // The desktop filter is preselected to the current year, the same value that
                    // initialization puts into SelectedYil.
                    __builder3.AddComponentParameter(27, "DefaultValue", new KeyValuePair<int, string>(DateTime.Now.Year, DateTime.Now.Year.ToString()));
                    __builder3.CloseComponent();
                }));
                __builder2.AddAttribute(28, "GridBody", (RenderFragment)(__builder3 =>
                {
                    // Tablo / grafik geçişi
                    __builder3.OpenElement(29, "div");
                    __builder3.AddAttribute(30, "class", "d-flex justify-content-end align-items-center mb-3 gap-2");
                    __builder3.OpenElement(31, "div");
                    __builder3.AddAttribute(32, "class", "toggle-container-compact");
                    __builder3.OpenElement(33, "button");
                    // The active class follows ShowChart, so exactly one of the two toggle buttons
                    // is highlighted at a time.
                    __builder3.AddAttribute(34, "class", "view-btn " + (!ShowChart ? "active" : ""));
                    // An EventCallback created with this as receiver rerenders the page after the
                    // handler runs, so setting ShowChart is enough to swap the grid for the chart.
                    __builder3.AddAttribute(35, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { ShowChart = false; }));
                    __builder3.AddMarkupContent(36, "<i class=\"fas fa-table\"></i>");
                    __builder3.CloseElement();
                    __builder3.OpenElement(37, "button");
                    __builder3.AddAttribute(38, "class", "view-btn " + (ShowChart ? "active" : ""));
                    __builder3.AddAttribute(39, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { ShowChart = true; }));
                    __builder3.AddMarkupContent(40, "<i class=\"fas fa-chart-line\"></i>");
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                    __builder3.CloseElement();

                    // The grid and chart branches use separate sequence ranges (41–46 and 47–87),
                    // so switching views removes one subtree and builds the other.
                    if (!ShowChart)
                    {
                        __builder3.OpenComponent<Client.Components.Grid.YGrid<AylaraGoreSatisRaporuModel>>(41);
                        __builder3.AddComponentParameter(42, "Config", GridConfig);
                        __builder3.AddComponentParameter(43, "Columns", GridColumns);
                        __builder3.AddComponentParameter(44, "DataSource", DataSource);
                        __builder3.AddComponentParameter(45, "IsReadOnly", true);
                        // Only this branch sets the grid reference, and nothing clears it; the
                        // finally block in LoadGridDataInternal checks ShowChart before it calls
                        // Reload.
                        __builder3.AddComponentReferenceCapture(46, value => grid = (Client.Components.Grid.YGrid<AylaraGoreSatisRaporuModel>)value);
                        __builder3.CloseComponent();
                    }
                    else
                    {
                        __builder3.OpenElement(47, "div");
                        __builder3.AddAttribute(48, "class", "ultra-chart-card");
                        // The card height matches the grid height in GridConfig, so switching
                        // between table and chart keeps the layout the same.
                        __builder3.AddAttribute(49, "style", "height: calc(100vh - 100px)");
                        __builder3.OpenElement(50, "div");
                        __builder3.AddAttribute(51, "class", "chart-body");
                        __builder3.AddAttribute(52, "style", "height: 100%;");
                        // The chart binds to the same DataSource as the grid, so each load
                        // refreshes the chart on the next render without a separate reload call.
                        __builder3.OpenComponent<DxChart<AylaraGoreSatisRaporuModel>>(53);
                        __builder3.AddComponentParameter(54, "Data", DataSource);
                        __builder3.AddComponentParameter(55, "Width", "100%");
                        __builder3.AddComponentParameter(56, "Height", "100%");
                        __builder3.AddAttribute(57, "ChildContent", (RenderFragment)(__builder4 =>
                        {
                            __builder4.OpenComponent<DxChartLegend>(58);
                            __builder4.AddComponentParameter(59, "Visible", true);
                            __builder4.AddComponentParameter(60, "Position", RelativePosition.Outside);
                            __builder4.AddComponentParameter(61, "HorizontalAlignment", HorizontalAlignment.Left);
                            __builder4.CloseComponent();

                            __builder4.OpenComponent<DxChartTooltip>(62);
                            __builder4.AddComponentParameter(63, "Enabled", true);
                            __builder4.CloseComponent();

                            // All six bar series use AyString as their argument, so each month on
                            // the axis shows a group of six bars: quantity, returns, net quantity,
                            // net amount without VAT, VAT and total.
                            __builder4.OpenComponent<DxChartBarSeries<AylaraGoreSatisRaporuModel, string, double>>(64);
                            __builder4.AddComponentParameter(65, "Name", Localizer["miktar"].Value);
                            __builder4.AddComponentParameter(66, "ArgumentField", (Expression<Func<AylaraGoreSatisRaporuModel, string>>)(item => item.AyString));
                            __builder4.AddComponentParameter(67, "ValueField", (Expression<Func<AylaraGoreSatisRaporuModel, double>>)(item => item.Miktar));
                            __builder4.CloseComponent();

                            __builder4.OpenComponent<DxChartBarSeries<AylaraGoreSatisRaporuModel, string, double>>(68);
                            __builder4.AddComponentParameter(69, "Name", Localizer["iademiktar"].Value);
                            __builder4.AddComponentParameter(70, "ArgumentField", (Expression<Func<AylaraGoreSatisRaporuModel, string>>)(item => item.AyString));
                            __builder4.AddComponentParameter(71, "ValueField", (Expression<Func<AylaraGoreSatisRaporuModel, double>>)(item => item.IadeMiktar));
                            __builder4.CloseComponent();

                            __builder4.OpenComponent<DxChartBarSeries<AylaraGoreSatisRaporuModel, string, double>>(72);
                            __builder4.AddComponentParameter(73, "Name", Localizer["netmiktar"].Value);
                            __builder4.AddComponentParameter(74, "ArgumentField", (Expression<Func<AylaraGoreSatisRaporuModel, string>>)(item => item.AyString));
                            __builder4.AddComponentParameter(75, "ValueField", (Expression<Func<AylaraGoreSatisRaporuModel, double>>)(item => item.NetMiktar));
                            __builder4.CloseComponent();

                            __builder4.OpenComponent<DxChartBarSeries<AylaraGoreSatisRaporuModel, string, double>>(76);
                            __builder4.AddComponentParameter(77, "Name", Localizer["kdvharicnettutar"].Value);
                            __builder4.AddComponentParameter(78, "ArgumentField", (Expression<Func<AylaraGoreSatisRaporuModel, string>>)(item => item.AyString));
                            __builder4.AddComponentParameter(79, "ValueField", (Expression<Func<AylaraGoreSatisRaporuModel, double>>)(item => item.KdvHaricNetTutar));
                            __builder4.CloseComponent();

                            __builder4.OpenComponent<DxChartBarSeries<AylaraGoreSatisRaporuModel, string, double>>(80);
                            __builder4.AddComponentParameter(81, "Name", Localizer["kdvtutari"].Value);
                            __builder4.AddComponentParameter(82, "ArgumentField", (Expression<Func<AylaraGoreSatisRaporuModel, string>>)(item => item.AyString));
                            __builder4.AddComponentParameter(83, "ValueField", (Expression<Func<AylaraGoreSatisRaporuModel, double>>)(item => item.KdvTutari));
                            __builder4.CloseComponent();

                            __builder4.OpenComponent<DxChartBarSeries<AylaraGoreSatisRaporuModel, string, double>>(84);
                            __builder4.AddComponentParameter(85, "Name", Localizer["geneltutar"].Value);
                            __builder4.AddComponentParameter(86, "ArgumentField", (Expression<Func<AylaraGoreSatisRaporuModel, string>>)(item => item.AyString));
                            __builder4.AddComponentParameter(87, "ValueField", (Expression<Func<AylaraGoreSatisRaporuModel, double>>)(item => item.GenelTutar));
                            __builder4.CloseComponent();
                        }));
                        __builder3.CloseComponent();
                        __builder3.CloseElement();
                        __builder3.CloseElement();
                    }

                    // Kayıt sayısı
                    __builder3.OpenElement(88, "div");
                    __builder3.AddAttribute(89, "class", "d-flex justify-content-end pt-3");
                    __builder3.OpenElement(90, "span");
                    __builder3.AddAttribute(91, "class", "record-badge");
                    // Uses the grid's item count when the grid and its GridRef both exist;
                    // otherwise, for example in chart view before a grid was ever rendered, it
                    // falls back to DataSource.Count.
                    __builder3.AddContent(92, string.Format(Localizer["kayitbulundu"].Value, grid?.GridRef?.ItemCount ?? DataSource.Count));
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                }));
                // The captured GridViewTemplate supplies the desktop filterComponent that
                // LoadGridData and LoadGridDataFromDesktop read.
                __builder2.AddComponentReferenceCapture(93, value => gridView = (GridViewTemplate)value);
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();

            // The captured toast is where LoadGridDataInternal shows exceptions; the call uses ?.
            // because the reference may not exist yet.
            __builder.OpenComponent<ToastProvider>(94);
            __builder.AddComponentReferenceCapture(95, value => Toast = (ToastProvider)value);
            __builder.CloseComponent();

            // Inline styles for the toggle, badge and chart card; the dark theme selector
            // overrides only the card background, border and shadow variables.
            __builder.AddMarkupContent(96, "<style>\r\n    :root {\r\n        --primary-gradient: linear-gradient(135deg, #667eea 0%, #764ba2 100%);\r\n        --success-gradient: linear-gradient(135deg, #48bb78 0%, #38a169 100%);\r\n        --card-bg: #ffffff;\r\n        --border-color: #e2e8f0;\r\n        --shadow-sm: 0 2px 8px rgba(0, 0, 0, 0.08);\r\n    }\r\n\r\n    [data-bs-theme=\"dark\"] {\r\n        --card-bg: #1e293b;\r\n        --border-color: #334155;\r\n        --shadow-sm: 0 2px 8px rgba(0, 0, 0, 0.3);\r\n    }\r\n\r\n    .toggle-container-compact {\r\n        display: flex;\r\n        background: var(--card-bg);\r\n        border: 1px solid var(--border-color);\r\n        border-radius: 8px;\r\n        padding: 4px;\r\n        gap: 4px;\r\n    }\r\n\r\n    .view-btn {\r\n        padding: 8px 16px;\r\n        border: none;\r\n        background: transparent;\r\n        border-radius: 6px;\r\n        cursor: pointer;\r\n        transition: all 0.2s ease;\r\n        color: #64748b;\r\n    }\r\n\r\n        .view-btn:hover {\r\n            background: rgba(102, 126, 234, 0.1);\r\n            color: #667eea;\r\n        }\r\n\r\n        .view-btn.active {\r\n            background: var(--primary-gradient);\r\n            color: white;\r\n            box-shadow: var(--shadow-sm);\r\n        }\r\n\r\n    .record-badge {\r\n        background: var(--card-bg);\r\n        border: 1px solid var(--border-color);\r\n        padding: 8px 16px;\r\n        border-radius: 8px;\r\n        font-size: 0.875rem;\r\n        font-weight: 500;\r\n    }\r\n\r\n    .ultra-chart-card {\r\n        background: var(--card-bg);\r\n        border: 1px solid var(--border-color);\r\n        border-radius: 12px;\r\n        padding: 20px;\r\n        box-shadow: var(--shadow-sm);\r\n    }\r\n\r\n    .chart-body {\r\n        position: relative;\r\n    }\r\n</style>");
        }

        // ==================== LIFECYCLE ====================
        protected override async Task OnInitializedAsync()
        {
            // YGrid için kolon yapılandırmasını başlat
            InitializeColumnConfigs();

            // The localized title replaces the default Turkish title set in the property
            // initializer.
            Title = Localizer["aylaragoresatisraporu"];

            // Yıl listesini oluştur (son 5 yıl + bu yıl)
            var currentYear = DateTime.Now.Year;
            // Inclusive on both ends, so if the current year is Y the list runs from Y-5 to Y, six
            // entries in ascending order.
            for (int i = currentYear - 5; i <= currentYear; i++)
            {
                YilListesi.Add(new KeyValuePair<int, string>(i, i.ToString()));
            }

            // A positive SelectedYil means the fallback in LoadGridDataInternal always gives a
            // year unless something sets it back to zero or below.
            SelectedYil = currentYear;

            // The footer fragment is set during initialization, before the first render, so the
            // tab layout has footer content as early as possible.
            SetFooterButtons();
            await base.OnInitializedAsync();
        }

        protected virtual void SetFooterButtons()
        {
            // The fragment builds a flex row with a refresh button and a close button; its
            // sequence numbers start at 400 to stay apart from the page's own tree.
            this._footerFragment = (TabPageLayoutFooterCreatingContext context) => (__builder) =>
            {
                __builder.OpenElement(400, "div");
                __builder.AddAttribute(401, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                // Yenile Butonu
                __builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(402);
                __builder.AddComponentParameter(403, "TooltipText", (object)Localizer["yenile"].Value);
                __builder.AddComponentParameter(404, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                __builder.AddComponentParameter(405, "IconCssClass", "bi bi-repeat fs-4");
                __builder.AddComponentParameter(406, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
                {
                    // Refresh goes through LoadGridData, so it checks the window width again and
                    // reads whichever filter is visible at that moment.
                    await LoadGridData();
                }));
                __builder.CloseComponent();

                // Kapat Butonu
                __builder.AddMarkupContent(407, "\r\n\r\n                ");
                __builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(408);
                __builder.AddComponentParameter(409, "TooltipText", Localizer["kapat"].Value);
                __builder.AddComponentParameter(410, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                __builder.AddComponentParameter(411, "IconCssClass", "fas fa-times fs-4");
                __builder.AddComponentParameter(412, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
                {
                    // Closing needs a tab layout from TabPageManager; if none is found the click
                    // does nothing.
                    Client.Components.General.TabPageLayout? tabLayout = TabPageManager.GetTabLayout();
                    if (tabLayout != null)
                    {
                        await tabLayout.ClosePage(this as ITabLayoutPage, true);
                    }
                }));
                __builder.CloseComponent();

                __builder.CloseElement();
            };
            // Requests a rerender so that a newly built footer fragment gets picked up.
            StateHasChanged();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // The work waits for the first render because JS interop and the captured references
            // to gridView and the mobile component only exist after rendering.
            if (firstRender)
            {
                // The footer is set a second time after the first render, and its StateHasChanged
                // schedules another render.
                this.SetFooterButtons();

                // Aktif görünüm kaynağını belirle
                await DetermineActiveViewSource();

                await LoadGridData();
            }
            await base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// Ekran genişliğine göre aktif görünüm kaynağını belirle
        /// </summary>
        private async Task DetermineActiveViewSource()
        {
            // If the interop call throws, the catch falls back to desktop, so a load still goes
            // ahead with the desktop filter.
            try
            {
                // The 768px threshold matches Bootstrap's md breakpoint used by d-md-none and
                // d-md-block, so the view picked here is the one the CSS shows.
                var isMobile = await JSRuntime.InvokeAsync<bool>("eval", "window.innerWidth < 768");
                _activeViewSource = isMobile ? "mobile" : "desktop";
            }
            catch
            {
                // Varsayılan olarak desktop
                _activeViewSource = "desktop";
            }
        }

        /// <summary>
        /// Event handler: Mobile'dan liste yenileme isteği geldiğinde çağrılır
        /// </summary>
        protected async Task LoadGridDataFromMobile()
        {
            // Recording the source here keeps a later automatic or refresh load consistent with
            // the view that last asked for data, until LoadGridData checks the width again.
            _activeViewSource = "mobile";
            await LoadGridDataInternal(AylaraGoreSatisRaporuMobilRef?.filterComponent);
        }

        /// <summary>
        /// Event handler: Desktop'tan liste yenileme isteği geldiğinde çağrılır
        /// </summary>
        protected async Task LoadGridDataFromDesktop()
        {
            // Same as the mobile handler but for the desktop filter panel; gridView may be null,
            // and then the year comes from SelectedYil.
            _activeViewSource = "desktop";
            await LoadGridDataInternal(gridView?.filterComponent);
        }

        /// <summary>
        /// Aktif görünüm kaynağına göre doğru filterComponent'i kullanır
        /// </summary>
        public async Task LoadGridData()
        {
            // Aktif görünüm kaynağını tekrar kontrol et
            await DetermineActiveViewSource();

            // Hangi görünüm aktif ise onun filterComponent'ini kullan
            Client.Components.FilterComponent.FilterComponent? activeFilterComponent = null;

            // Either reference may still be null here; LoadGridDataInternal handles a null filter
            // by skipping to the SelectedYil fallback.
            if (_activeViewSource == "mobile")
            {
                activeFilterComponent = AylaraGoreSatisRaporuMobilRef?.filterComponent;
            }
            else
            {
                activeFilterComponent = gridView?.filterComponent;
            }

            await LoadGridDataInternal(activeFilterComponent);
        }

        /// <summary>
        /// Ortak veri yükleme metodu - filterComponent dışarıdan alınır
        /// </summary>
        private async Task LoadGridDataInternal(Client.Components.FilterComponent.FilterComponent? activeFilterComponent)
        {
            // Set at the start so the desktop panel covers the grid during the request; every exit
            // path clears it again.
            LoadingPanelVisible = true;

            int? yil = null;

            // Öncelik 1: FilterComponent'ten yıl filtresini al (aktif görünümdeki)
            if (activeFilterComponent != null)
            {
                // Only the entry named "yil", matching the Name given to the desktop filter, is
                // read; a missing entry leaves yil null.
                var activeFilters = activeFilterComponent.GetActiveFilters(false);
                var yilFiltre = activeFilters.FirstOrDefault(f => f.FilterName == "yil");
                if (yilFiltre != null && !string.IsNullOrWhiteSpace(yilFiltre.FilterValue1))
                {
                    // Outer quotes are removed in this order: whitespace, single quotes, double
                    // quotes; for example "'2024'" becomes 2024, and a value such as "abc" or 1850
                    // fails the next check and is ignored.
                    var yilDegeri = yilFiltre.FilterValue1.Trim().Trim('\'').Trim('"');
                    if (int.TryParse(yilDegeri, out int filterYil) && filterYil > 1900)
                    {
                        yil = filterYil;
                    }
                }
            }

            // Öncelik 2: Desktop SelectBox'tan al
            if (!yil.HasValue && SelectedYil > 0)
            {
                // Reached when the filter is missing, empty, not numeric or not above 1900;
                // SelectedYil then provides the year.
                yil = SelectedYil;
            }

            // Geçerli yıl yoksa listeyi boşalt
            if (!yil.HasValue)
            {
                // With no year the method clears the list, stops both loading indicators and
                // returns before any HTTP call; it does not call StateHasChanged itself.
                LoadingPanelVisible = false;
                DataSource = new();
                if (AylaraGoreSatisRaporuMobilRef is not null)
                    await AylaraGoreSatisRaporuMobilRef.SetLoading(false);
                return;
            }
            // The mobile component is told that loading has started only once a year is known, so
            // it never spins for a request that never begins.
            if (AylaraGoreSatisRaporuMobilRef is not null)
                await AylaraGoreSatisRaporuMobilRef.SetLoading(true);

            try
            {
                // The cast assumes the registered provider is CustomAuthStateProvider; if it is
                // not, the InvalidCastException lands in the catch below and is shown as a toast.
                var token = ((CustomAuthStateProvider)authProvider).UserToken;
                var client = Api.GetHttpClient(token);

                // The year is the only query parameter; for yil 2024 the path ends in
                // AylaraGoreSatisRaporu?Yil=2024, and ToAbsoluteUri resolves it against the app's
                // base URI if BaseAddress is relative.
                var url = Navigation.ToAbsoluteUri($"{Utilities.ApiHelper.BaseAddress}/api/Bi/AylaraGoreSatisRaporu?Yil={yil.Value}");
                var response = await client.GetAsync(url);

                if (response.IsSuccessStatusCode)
                {
                    var json = await response.Content.ReadAsStringAsync();
                    // The response is a ResultsModel envelope whose ICERIK holds the month rows; a
                    // null result or null ICERIK gives an empty list in the next line.
                    var result = Newtonsoft.Json.JsonConvert.DeserializeObject<QUAVINEXModels.Models.Results.ResultsModel<List<AylaraGoreSatisRaporuModel>>>(json);
                    DataSource = result?.ICERIK?.ToList() ?? new List<AylaraGoreSatisRaporuModel>();
                }
                else
                {
                    // Any non-success status clears the report, so a failed request never leaves
                    // the previous year's rows on screen.
                    DataSource = new();
                }
            }
            catch (Exception ex)
            {
                // On an exception DataSource is not reassigned, so whatever rows were loaded
                // before stay visible next to the error toast.
                Toast?.ShowError("Bir Sorunla karşılaştım! " + ex.Message);
            }
            finally
            {
                // Runs on success, failure and exception alike, so both the desktop panel and the
                // mobile loader always stop.
                LoadingPanelVisible = false;
                if (AylaraGoreSatisRaporuMobilRef is not null)
                    await AylaraGoreSatisRaporuMobilRef.SetLoading(false);
                // Goes through InvokeAsync so the rerender runs on the renderer's context even
                // when the method is resumed from an event callback or after an await.
                await InvokeAsync(StateHasChanged);
                // Grid'i yenile
                if (!ShowChart && grid != null)
                {
                    // Reload runs only while the table is visible; in chart view the grid
                    // component is not mounted, and the chart picks up the new DataSource through
                    // the rerender.
                    grid.Reload();
                }
            }
        }

        protected void InitializeColumnConfigs()
        {
            // Builds the column list once during initialization; the grid gets it through
            // GridColumns on every render.
            var builder = new GridColumnsBuilder();

            // The counter gives each column its position, so the columns run from 0 (year) to 7
            // (total) in the order they are added.
            int i = 0;

            builder.AddReadOnlyColumn(Localizer["yil"], nameof(AylaraGoreSatisRaporuModel.Yil), i++).MinWidth(80).Width("100px").ToString();
            builder.AddReadOnlyColumn(Localizer["ay"], nameof(AylaraGoreSatisRaporuModel.AyString), i++).MinWidth(100).Width("150px");
            builder.AddReadOnlyColumn(Localizer["miktar"], nameof(AylaraGoreSatisRaporuModel.Miktar), i++).MinWidth(100).Width("auto").AlignRight();
            builder.AddReadOnlyColumn(Localizer["iademiktar"], nameof(AylaraGoreSatisRaporuModel.IadeMiktar), i++).MinWidth(100).Width("auto").AlignRight();
            builder.AddReadOnlyColumn(Localizer["netmiktar"], nameof(AylaraGoreSatisRaporuModel.NetMiktar), i++).MinWidth(100).Width("auto").AlignRight();
            builder.AddReadOnlyColumn(Localizer["kdvharicnettutar"], nameof(AylaraGoreSatisRaporuModel.KdvHaricNetTutar), i++).MinWidth(120).Width("auto").AlignRight();
            builder.AddReadOnlyColumn(Localizer["kdvtutari"], nameof(AylaraGoreSatisRaporuModel.KdvTutari), i++).MinWidth(100).Width("auto").AlignRight();
            builder.AddReadOnlyColumn(Localizer["geneltutar"], nameof(AylaraGoreSatisRaporuModel.GenelTutar), i++).MinWidth(120).Width("auto").AlignRight();

            // Replaces the empty initial list; this has to happen before the first render or the
            // grid starts with no columns.
            GridColumns = builder.Build();
        }

        // Grid konfigürasyonu
        protected GridConfig GridConfig => new()
        {
            Id = "grid-aylara-gore-satis",
            Height = "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = false,
            ShowRowContextMenu = false,
            SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.Single
        };

        /// <summary>
        /// Filled only by InitializeColumnConfigs and passed straight to the grid's Columns
        /// parameter.
        /// </summary>
        protected List<GridColumnConfig> GridColumns { get; set; } = new();

        public void Dispose()
        {
        }
    }
}
