/*
 * Builds a stock inventory report page that renders a mobile child view and a desktop
 * filter-and-grid view together, and leaves it to CSS breakpoints to decide which one is visible.
 * Before the first render it fetches the stock list to fill the filter dropdowns, sets request
 * defaults covering the current calendar year and builds the fixed grid columns. After the first
 * render it measures the window width through JavaScript and loads data. Both views write into one
 * shared request object and read one shared DataSource list. A load copies the active view's
 * filter values into the request, posts it to the report endpoint, then rebuilds the grid columns
 * from the warehouse names found in the response, while choosing a group type reloads the
 * product-group dropdown from one of four list endpoints.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Rapor.Bi.BiModel;
using QUAVINEXModels.Models.Rapor.Bi.BiRequest;
using QUAVINEXModels.Models.Results;
using QUAVINEXModels.Utilities;
using Client.Components.FilterComponent;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.InputGroups;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.BI.StokYonetimi.StokYonetimiMobil;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Starterkit._keenthemes.libs;
using System.Net;
using System.Text;


namespace Client.Pages.BI.StokYonetimi
{
    /// <summary>
    /// Implements the tab-layout page contract so the tab manager can host, title and close this
    /// page; SinglePage is fixed to true, and IDisposable is implemented with an empty Dispose.
    /// </summary>
    public class StokEnvanterRaporu : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Backing store for the footer built by SetFooterButtons, exposed through FooterFragment
        /// so the hosting tab layout can render the refresh and close buttons.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        /// <summary>
        /// Captured from the ToastProvider rendered at the end of BuildRenderTree, so it is null
        /// until the first render completes; every error path calls it with the null-conditional
        /// operator for that reason.
        /// </summary>
        protected ToastProvider Toast { get; set; }
        /// <summary>
        /// Captured from the GridViewTemplate in the desktop block; its filterComponent is the
        /// filter source for desktop loads, and it stays null until after the first render.
        /// </summary>
        protected GridViewTemplate gridView { get; set; }
        /// <summary>
        /// Captured from the YGrid inside GridBody; LoadGridDataInternal calls Reload on it and the
        /// record badge reads its item count, both through null checks because the reference exists
        /// only after rendering.
        /// </summary>
        protected YGrid<StokEnvanterRaporuModel> grid { get; set; }
        /// <summary>
        /// Reference to the mobile child; the loaders use its filterComponent, SetLoading and
        /// RefreshData, each behind a null check.
        /// </summary>
        protected StokYonetimiMobil.StokEnvanterRaporuMobil StokEnvanterRaporuMobil { get; set; }

        /// <summary>
        /// Also passed as pageId to GridViewTemplate, so it identifies this page to the grid
        /// template as well as to the tab layout.
        /// </summary>
        public string Id { get; set; } = "rapor_stokenvanter";
        public string Title { get; set; } = "Stok Envanter Raporu";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.WithoutFooter;

        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        public bool FromPopup { get; set; }

        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }

        /// <summary>
        /// Starts true so the desktop grid sits under the loading panel until the finally block of
        /// the first load sets it to false.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; } = true;
        protected List<GridColumnConfig> GridColumns { get; set; } = new();

        /// <summary>
        /// The same list reference is handed to the mobile child and to the grid. Loads assign a
        /// new list instead of changing the old one, so the children only see new rows after the
        /// next render passes the new reference down.
        /// </summary>
        protected List<StokEnvanterRaporuModel> DataSource = new();
        /// <summary>
        /// Single request shared with the mobile child and posted as JSON. Initialization defaults,
        /// the date input, the group selection handler and the filter parsing in
        /// LoadGridDataInternal all write into it.
        /// </summary>
        protected StokEnvanterRaporuRequestModel request = new();

        /// <summary>
        /// Stok listesi
        /// </summary>
        protected List<StokModel> StokListesi { get; set; } = new();

        /// <summary>
        /// Stok dropdown verileri
        /// </summary>
        protected List<KeyValuePair<int, string>> StokDropdownData { get; set; } = new();

        /// <summary>
        /// Stok seçimi
        /// </summary>
        protected IEnumerable<KeyValuePair<int, string>> SelectedStokList { get; set; } = new List<KeyValuePair<int, string>>();

        /// <summary>
        /// Grup dropdown verileri
        /// </summary>
        protected List<KeyValuePair<int, string>> GrupDropdownData { get; set; } = new();

        /// <summary>
        /// Grup tipi seçimi
        /// </summary>
        protected IEnumerable<KeyValuePair<int, string>> SelectedGrupList { get; set; } = new List<KeyValuePair<int, string>>();

        /// <summary>
        /// Ürün grubu dropdown verileri
        /// </summary>
        protected List<KeyValuePair<string, string>> UrunGrupDropdownData { get; set; } = new();

        /// <summary>
        /// Ürün grubu seçimi
        /// </summary>
        protected IEnumerable<KeyValuePair<string, string>> SelectedUrunGrupList { get; set; } = new List<KeyValuePair<string, string>>();

        /// <summary>
        /// Ambar isimleri (dinamik kolonlar için)
        /// </summary>
        private List<string> _ambarAdlari = new();

        /// <summary>
        /// Hangi görünüm kaynağının aktif olduğunu takip eder ("desktop" veya "mobile")
        /// </summary>
        private string _activeViewSource = "desktop";


        //Injects 
        #region Injects =========

        /// <summary>
        /// This parameter represents javascript functions
        /// </summary>
        [Inject] private IJSRuntime JSRuntime { get; set; }

        /// <summary>
        /// This parameter represents localization functions
        /// </summary>
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }

        /// <summary>
        /// This parameter represents PermissionManager functions
        /// </summary>
        [Inject] private PermissionManager permissionManager { get; set; }

        /// <summary>
        /// This parameter represents modern select box data source functions
        /// </summary>
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

        /// <summary>
        /// This parameter represents message box functions
        /// </summary>
        [Inject] private MessageBoxManager messageBoxManager { get; set; }

        /// <summary>
        /// This parameter represents auth state provider
        /// </summary>
        [Inject] AuthenticationStateProvider authProvider { get; set; }

        /// <summary>
        /// This parameter represents http client
        /// </summary>
        [Inject] HttpClient HttpClient { get; set; }

        /// <summary>
        /// This parameter represents tabpage functions
        /// </summary>
        [Inject] TabLayoutManager TabPageManager { get; set; }

        /// <summary>
        /// This parameter represents enum functions
        /// </summary>
        [Inject] EnumService EnumService { get; set; }

        /// <summary>
        /// This parameter represents DateTime functions
        /// </summary>
        [Inject] DateTimeService DateTimeService { get; set; }

        /// <summary>
        /// This parameter represents javascript functions
        /// </summary>
        [Inject] IJSRuntime JsRuntime { get; set; }

        /// <summary>
        /// This parameter represents auth monitor service functions
        /// </summary>
        [Inject] AuthStateMonitorService AuthMonitor { get; set; }

        /// <summary>
        /// This parameter represents parameteler functions
        /// </summary>
        [Inject] ParametreService parametreler { get; set; }

        /// <summary>
        /// This parameter represents NavigationManager functions
        /// </summary>
        [Inject] NavigationManager Navigation { get; set; }

        /// <summary>
        /// This parameter represents ShortcutManager functions
        /// </summary>
        [Inject] ShortcutManager ShortcutManager { get; set; }

        /// <summary>
        /// This parameter represents ApıService functions
        /// </summary>
        [Inject] ApiService Api { get; set; }

        /// <summary>
        /// This parameter represents loadingPanel functions
        /// </summary>
        [Inject] LoadingManager LoadingManager { get; set; }

        /// <summary>
        /// This parameter represents KTTheme functions
        /// </summary>
        [Inject] IKTTheme KTTheme { get; set; }

        #endregion

        /// <summary>
        /// Writes the markup by hand. It produces an outer div, a mobile block shown only below the
        /// md breakpoint, a desktop block shown from md upward, a toast host and an inline style
        /// block. Both view blocks are always rendered and only CSS hides one, so both child
        /// components and their references exist at the same time. Sequence numbers must stay
        /// unique and fixed per position, because Blazor's diffing relies on them.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            // Inside a popup the root fills its container with full height and width; otherwise it
            // only gets horizontal margins.
            __builder.AddAttribute(1, "class", FromPopup ? "d-flex flex-column h-100 w-100 position-relative" : "d-flex flex-column mx-2");

            // Mobil görünüm
            __builder.OpenElement(2, "div");
            // Shown only below the md breakpoint (768 px), the same threshold
            // DetermineActiveViewSource checks in script.
            __builder.AddAttribute(3, "class", "d-block d-md-none");
            // The mobile child receives the same data list, request and dropdown lists as the
            // desktop view, and its OnDataLoad callback is routed to LoadGridDataFromMobile.
            __builder.OpenComponent<StokYonetimiMobil.StokEnvanterRaporuMobil>(4);
            __builder.AddComponentParameter(5, "DataSource", DataSource);
            __builder.AddComponentParameter(6, "request", request);
            __builder.AddComponentParameter(7, "StokDropdownData", StokDropdownData);
            __builder.AddComponentParameter(8, "SelectedStokList", SelectedStokList);
            __builder.AddComponentParameter(9, "GrupDropdownData", GrupDropdownData);
            __builder.AddComponentParameter(10, "SelectedGrupList", SelectedGrupList);
            __builder.AddComponentParameter(11, "UrunGrupDropdownData", UrunGrupDropdownData);
            __builder.AddComponentParameter(12, "SelectedUrunGrupList", SelectedUrunGrupList);
            __builder.AddComponentParameter(13, "OnDataLoad", EventCallback.Factory.Create(this, LoadGridDataFromMobile));
            __builder.AddComponentReferenceCapture(14, value => StokEnvanterRaporuMobil = (StokYonetimiMobil.StokEnvanterRaporuMobil)value);
            __builder.CloseComponent();
            __builder.CloseElement();

            // Masaüstü görünüm
            __builder.OpenElement(16, "div");
            // Shown only from the md breakpoint upward, the complement of the mobile block's
            // classes.
            __builder.AddAttribute(17, "class", "d-none d-md-block");
            __builder.OpenComponent<LoadingPanelComponent>(18);
            // Visible together with VisibleChanged forms a two-way binding to LoadingPanelVisible,
            // so the panel can hide itself and update the field.
            __builder.AddComponentParameter(19, "Visible", LoadingPanelVisible);
            __builder.AddComponentParameter(20, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => LoadingPanelVisible = value));
            __builder.AddAttribute(21, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<GridViewTemplate>(22);
                __builder2.AddComponentParameter(23, "pageId", Id);
                __builder2.AddComponentParameter(24, "gridId", "StokEnvanterRaporuModel");
                // Applying the desktop filters goes through LoadGridDataFromDesktop, which
                // refreshes the product groups for the chosen group type before loading.
                __builder2.AddComponentParameter(25, "FilterApply", EventCallback.Factory.Create(this, LoadGridDataFromDesktop));
                __builder2.AddAttribute(26, "Filters", (RenderFragment)(__builder3 =>
                {
                    // Tarih filtresi
                    __builder3.OpenComponent<CustomFilterComponent<int>>(27);
                    __builder3.AddComponentParameter(28, "Caption", "Tarih");
                    __builder3.AddComponentParameter(29, "UseHeaderText", true);
                    // The header shows only the end date in day.month.year form, for example
                    // 31.12.2024 after initialization in 2024, because the input below edits
                    // BitisTarihi only.
                    __builder3.AddComponentParameter(30, "HeaderText", request.BitisTarihi.ToString("dd.MM.yyyy"));
                    __builder3.AddAttribute(31, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        __builder4.OpenComponent<QUAVINEXInput<DateTime>>(32);
                        __builder4.AddComponentParameter(33, "Type", InputGroupType.Date);
                        __builder4.AddComponentParameter(34, "DivCssClass", "align-items-center d-flex p-2 col-6");
                        __builder4.AddComponentParameter(35, "Label", Localizer["tarih"].Value);
                        __builder4.AddComponentParameter(36, "Value", request.BitisTarihi);
                        __builder4.AddComponentParameter(37, "CssClass", "form-control p-2 d-flex");
                        // Writes the picked date straight into request.BitisTarihi. It is sent on
                        // the next load unless a "tarih" filter carrying two values replaces both
                        // dates.
                        __builder4.AddComponentParameter(38, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, e => request.BitisTarihi = e));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();

                    // Stok filtresi
                    __builder3.OpenComponent<CustomFilterComponent<KeyValuePair<int, string>>>(40);
                    __builder3.AddComponentParameter(41, "Items", StokDropdownData);
                    __builder3.AddComponentParameter(42, "Caption", Localizer["stok"].Value);
                    __builder3.AddComponentParameter(43, "Name", "stok");
                    __builder3.AddComponentParameter(44, "TextFieldName", "Value");
                    __builder3.AddComponentParameter(45, "ValueFieldName", "Key");
                    // A -1 "all" item is the default. The loader also maps a missing or empty stok
                    // filter to the list containing only -1, so both paths send the same value.
                    __builder3.AddComponentParameter(46, "DefaultValue", new KeyValuePair<int, string>(-1, Localizer["tumu"].Value));
                    __builder3.CloseComponent();

                    // Grup filtresi
                    __builder3.OpenComponent<CustomFilterComponent<KeyValuePair<int, string>>>(48);
                    __builder3.AddComponentParameter(49, "Items", GrupDropdownData);
                    __builder3.AddComponentParameter(50, "Caption", Localizer["grup"].Value);
                    __builder3.AddComponentParameter(51, "Name", "grup");
                    __builder3.AddComponentParameter(52, "TextFieldName", "Value");
                    // Single selection only. OnGrupSelectionChanged reads just the first selected
                    // key.
                    __builder3.AddComponentParameter(53, "MultipleSelect", false);
                    __builder3.AddComponentParameter(54, "ValueFieldName", "Key");
                    __builder3.AddComponentParameter(55, "DefaultValue", new KeyValuePair<int, string>(-1, Localizer["tumu"].Value));
                    // Changing the group reloads the product-group dropdown at once, before the
                    // user applies the filters.
                    __builder3.AddComponentParameter(56, "OnSelectionChanged", EventCallback.Factory.Create<IEnumerable<KeyValuePair<int, string>>>(this, OnGrupSelectionChanged));
                    __builder3.CloseComponent();

                    // Ürün grubu filtresi
                    __builder3.OpenComponent<CustomFilterComponent<KeyValuePair<string, string>>>(58);
                    __builder3.AddComponentParameter(59, "Items", UrunGrupDropdownData);
                    __builder3.AddComponentParameter(60, "Caption", Localizer["urungrup"].Value);
                    __builder3.AddComponentParameter(61, "Name", "urungrup");
                    __builder3.AddComponentParameter(62, "TextFieldName", "Value");
                    __builder3.AddComponentParameter(63, "ValueFieldName", "Key");
                    // The default key is the string "-1" because product-group keys are ids turned
                    // into text. The loader sends null when it reads this value.
                    __builder3.AddComponentParameter(64, "DefaultValue", new KeyValuePair<string, string>("-1", Localizer["tumu"].Value));
                    __builder3.CloseComponent();
                }));
                __builder2.AddAttribute(65, "GridBody", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenComponent<YGrid<StokEnvanterRaporuModel>>(66);
                    // GridConfig is a computed property, so each render passes a newly built
                    // configuration object.
                    __builder3.AddComponentParameter(67, "Config", GridConfig);
                    __builder3.AddComponentParameter(68, "Columns", GridColumns);
                    __builder3.AddComponentParameter(69, "DataSource", DataSource);
                    __builder3.AddComponentParameter(70, "IsReadOnly", true);
                    __builder3.AddComponentReferenceCapture(71, value => grid = (YGrid<StokEnvanterRaporuModel>)value);
                    __builder3.CloseComponent();

                    __builder3.OpenElement(73, "div");
                    __builder3.AddAttribute(74, "class", "d-flex justify-content-end pt-3");
                    __builder3.OpenElement(75, "span");
                    __builder3.AddAttribute(76, "class", "record-badge");
                    // The count comes from the grid's own item count once the grid and its GridRef
                    // exist, and from DataSource.Count before that. The localized text is used as
                    // a format string with one placeholder for the number.
                    __builder3.AddContent(77, string.Format(Localizer["kayitbulundu"].Value, grid?.GridRef?.ItemCount ?? DataSource.Count));
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                }));
                __builder2.AddComponentReferenceCapture(78, value => gridView = (GridViewTemplate)value);
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();

            __builder.OpenComponent<ToastProvider>(80);
            __builder.AddComponentReferenceCapture(81, value => Toast = (ToastProvider)value);
            __builder.CloseComponent();

            // Defines color and shadow variables for the light and dark themes, and styles the
            // record-count badge with them.
            __builder.AddMarkupContent(83, "<style>\r\n    :root {\r\n        --primary-gradient: linear-gradient(135deg, #667eea 0%, #764ba2 100%);\r\n        --card-bg: #ffffff;\r\n        --border-color: #e2e8f0;\r\n        --shadow-sm: 0 2px 8px rgba(0, 0, 0, 0.08);\r\n    }\r\n\r\n    [data-bs-theme=\"dark\"] {\r\n        --card-bg: #1e293b;\r\n        --border-color: #334155;\r\n        --shadow-sm: 0 2px 8px rgba(0, 0, 0, 0.3);\r\n    }\r\n\r\n    .record-badge {\r\n        background: var(--card-bg);\r\n        border: 1px solid var(--border-color);\r\n        padding: 8px 16px;\r\n        border-radius: 8px;\r\n        font-size: 0.875rem;\r\n        font-weight: 500;\r\n    }\r\n</style>");
        }

        /// <summary>
        /// Runs before the first render, so the dropdown lists and request defaults exist when the
        /// filter components are first built. Api.Send is used without await and its result is read
        /// directly. Filters and data are not loaded here, because the components that hold the
        /// filters do not exist until after rendering.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Stok listesi yükle
            var stokResult = Api.Send<List<StokModel>>(EndPoints.StokGetList);
            // StokListesi is filled only on HTTP 200 with a DURUM equal to the success message.
            // Any other outcome leaves it empty, so the stock dropdown then holds just the "all"
            // entry.
            if (stokResult.Status == HttpStatusCode.OK)
            {
                if (stokResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı))
                {
                    StokListesi = stokResult.Response.ICERIK ?? new List<StokModel>();
                }
            }

            // Stok dropdown verisi
            StokDropdownData = new();
            // The "all" entry goes first with key -1; the default selection below looks it up by
            // that key.
            StokDropdownData.Add(new KeyValuePair<int, string>(-1, Localizer["tumu"]));
            // Each stock becomes an id-to-name pair, and a null name is shown as empty text.
            StokDropdownData.AddRange(StokListesi
                .Where(s => s.id != null)
                .Select(s => new KeyValuePair<int, string>(s.id, s.adi ?? ""))
                .ToList());

            // Varsayılan olarak "Tümü" (-1) seçili
            SelectedStokList = new List<KeyValuePair<int, string>>
            {
                StokDropdownData.First(x => x.Key == -1) // "Tümü" varsayılan
            };

            // Starts the request with -1, meaning all stocks, to match the default selection.
            request.StokId = new List<int> { -1 };

            // Grup dropdown verisi
            GrupDropdownData = new()
            {
                new(1, "Grup 1"), new(2, "Grup 2"), new(3, "Grup 3"), new(4, "Grup 4")
            };
            // The group defaults to the first entry (key 1), and request.Grup is set to 1 to
            // match. This list has no "all" entry.
            SelectedGrupList = new List<KeyValuePair<int, string>> { GrupDropdownData.First() };
            request.Grup = GrupDropdownData.First().Key;
            
            // Ürün grubu dropdown verisi
            UrunGrupDropdownData = new()
            {
                new("-1", Localizer["tumu"])
            };
            SelectedUrunGrupList = new List<KeyValuePair<string, string>> { UrunGrupDropdownData.First() };
            // The product group starts as -1 in the request. Later loads send null for "-1" when
            // the filter carries it.
            request.UrunGrup = -1;

            // The default range covers the whole current year, for example 1 January to 31
            // December of the same year.
            request.BaslangicTarihi = new DateTime(DateTime.Now.Year, 1, 1);
            request.BitisTarihi = new DateTime(DateTime.Now.Year, 12, 31);
            
            // The first column build has no warehouse columns because _ambarAdlari is still empty.
            // Columns are rebuilt after each successful load.
            InitializeColumnConfigs();
            // Called here and again after the first render, so the host has a footer both before
            // and after rendering.
            SetFooterButtons();
        }

        /// <summary>
        /// Builds a footer with a refresh button and a close button, then calls StateHasChanged so
        /// the page re-renders with the new fragment. It is virtual so a derived page can supply a
        /// different footer.
        /// </summary>
        protected virtual void SetFooterButtons()
        {
            _footerFragment = context =>
                __builder =>
                {
                    {
                        __builder.OpenElement(0, "div");
                        __builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                        __builder.OpenComponent<QuavinexTooltipButton>(2);
                        __builder.AddAttribute(3, "TooltipText", Localizer["yenile"].Value);
                        __builder.AddAttribute(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                        __builder.AddAttribute(5, "IconCssClass", "bi bi-repeat fs-4");
                        __builder.AddAttribute(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                        {
                            // Refresh goes through LoadGridData, which checks the window width
                            // again and reads the filters of whichever view is visible now.
                            await LoadGridData();
                        }));
                        __builder.CloseComponent();

                        __builder.AddMarkupContent(7, "\r\n                ");

                        __builder.OpenComponent<QuavinexTooltipButton>(8);
                        __builder.AddAttribute(9, "TooltipText", Localizer["kapat"].Value);
                        __builder.AddAttribute(10, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                        __builder.AddAttribute(11, "IconCssClass", "fas fa-times fs-4");
                        __builder.AddAttribute(12, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                        {
                            // Closing asks the tab manager for the current layout and closes this
                            // page through it; nothing happens if no layout is returned.
                            var tabLayout = TabPageManager.GetTabLayout();

                            if (tabLayout is not null)
                                await tabLayout.ClosePage(this, true);
                        }));
                        __builder.CloseComponent();

                        __builder.CloseElement();
                    }
                };
            StateHasChanged();
        }

        /// <summary>
        /// Only on the first render, when the references to the mobile child, grid template and
        /// toast exist, does it rebuild the footer, detect the view and load data. It then tells
        /// the mobile child to refresh because that child shares DataSource. Later renders only
        /// call the base method.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                SetFooterButtons();
                // Hangi görünüm kaynağının kullanılacağını belirle
                await DetermineActiveViewSource();
                // Veriyi yükle; DataSource mobil görünümle paylaşılır.
                await LoadGridData();
                
                if (StokEnvanterRaporuMobil != null)
                {
                    await StokEnvanterRaporuMobil.RefreshData();
                }
            }
            await base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// Ekran genişliğine göre hangi görünüm kaynağının kullanılacağını belirler
        /// </summary>
        private async Task DetermineActiveViewSource()
        {
            try
            {
                // Evaluates the width check in the browser. The 768 px threshold matches the md
                // breakpoint used by the d-md-none and d-md-block classes, so the filter source
                // matches the visible view; a width of 500 gives "mobile".
                var isMobile = await JSRuntime.InvokeAsync<bool>("eval", "window.innerWidth < 768");
                _activeViewSource = isMobile ? "mobile" : "desktop";
            }
            catch
            {
                // Any interop failure falls back to desktop, so loads then read the desktop
                // filters.
                _activeViewSource = "desktop";
            }
        }


        /// <summary>
        /// Mobil görünümden gelen veri yükleme isteği
        /// </summary>
        protected async Task LoadGridDataFromMobile()
        {
            // Marks mobile as the active view and loads with the mobile child's filter component.
            // If that reference is null, the loader skips filter parsing and posts the request as
            // it stands.
            _activeViewSource = "mobile";
            await LoadGridDataInternal(StokEnvanterRaporuMobil?.filterComponent);
        }

        /// <summary>
        /// Masaüstü görünümden (FilterApply) gelen veri yükleme isteği.
        /// Grup seçiliyse ürün grubu dropdown'unu yükler.
        /// </summary>
        protected async Task LoadGridDataFromDesktop()
        {
            // Marks the desktop view as active before loading.
            _activeViewSource = "desktop";

            // Grup seçimine göre ürün grubunu güncelle
            var grupFilters = gridView?.filterComponent?.GetActiveFilters(false);
            var grupFilter = grupFilters?.FirstOrDefault(l => l.FilterName == "grup");
            if (grupFilter != null)
            {
                // Filter values may arrive quoted, so whitespace and single quotes are trimmed:
                // "'2'" becomes "2" and then id 2. Only ids above zero reload the dropdown, so a
                // -1 or unparseable value leaves the product groups as they are.
                var grupVal = grupFilter.FilterValue1?.Trim().Trim('\'');
                if (int.TryParse(grupVal, out var grupId) && grupId > 0)
                {
                    await LoadUrunGrupDropdown(grupId);
                    // Re-render so the desktop product-group filter shows the reloaded items.
                    await InvokeAsync(StateHasChanged);
                }
            }

            // LoadUrunGrupDropdown has just cleared request.UrunGrup, so the urungrup value read
            // from the filters during this load decides what is sent.
            await LoadGridDataInternal(gridView?.filterComponent);
        }

        /// <summary>
        /// Ürün grubu dropdown verilerini grup tipine göre yükler
        /// </summary>
        private async Task LoadUrunGrupDropdown(int selectedGrupId)
        {
            // First resets the list to the single "all" entry and clears request.UrunGrup. Group
            // ids 1 to 4 each pick one list endpoint; any other id leaves only "all".
            try
            {
                UrunGrupDropdownData = new()
                {
                    new("-1", Localizer["tumu"])
                };

                request.UrunGrup = null; // Ürün grubu seçimini sıfırla

                if (selectedGrupId == 1)
                {
                    var result = Api.Send<List<StokturModel>>(EndPoints.StokturGetList);
                    if (result.Status == HttpStatusCode.OK)
                    {
                        if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı))
                        {
                            // Keeps rows whose a_akpas is 1 that have an id and a non-empty name.
                            // Ids become string keys, so id 7 named "Gida" becomes the pair ("7",
                            // "Gida"). The other three branches apply the same filter to their own
                            // model types.
                            UrunGrupDropdownData.AddRange((result.Response.ICERIK ?? new List<StokturModel>())
                                .Where(x => x.a_akpas == 1 && x.a_id != null && !string.IsNullOrEmpty(x.a_adi))
                                .Select(x => new KeyValuePair<string, string>(x.a_id.ToString(), x.a_adi!))
                                .ToList());
                        }
                    }
                }
                else if (selectedGrupId == 2)
                {
                    var result = Api.Send<List<Stoktur1Model>>(EndPoints.Stoktur1GetList);
                    if (result.Status == HttpStatusCode.OK)
                    {
                        if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı))
                        {
                            UrunGrupDropdownData.AddRange((result.Response.ICERIK ?? new List<Stoktur1Model>())
                                .Where(x => x.a_akpas == 1 && x.a_id != null && !string.IsNullOrEmpty(x.a_adi))
                                .Select(x => new KeyValuePair<string, string>(x.a_id.ToString(), x.a_adi!))
                                .ToList());
                        }
                    }
                }
                else if (selectedGrupId == 3)
                {
                    var result = Api.Send<List<Stoktur2Model>>(EndPoints.Stoktur2GetList);
                    if (result.Status == HttpStatusCode.OK)
                    {
                        if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı))
                        {
                            UrunGrupDropdownData.AddRange((result.Response.ICERIK ?? new List<Stoktur2Model>())
                                .Where(x => x.a_akpas == 1 && x.a_id != null && !string.IsNullOrEmpty(x.a_adi))
                                .Select(x => new KeyValuePair<string, string>(x.a_id.ToString(), x.a_adi!))
                                .ToList());
                        }
                    }
                }
                else if (selectedGrupId == 4)
                {
                    var result = Api.Send<List<Stoktur3Model>>(EndPoints.Stoktur3GetList);
                    if (result.Status == HttpStatusCode.OK)
                    {
                        if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı))
                        {
                            UrunGrupDropdownData.AddRange((result.Response.ICERIK ?? new List<Stoktur3Model>())
                                .Where(x => x.a_akpas == 1 && x.a_id != null && !string.IsNullOrEmpty(x.a_adi))
                                .Select(x => new KeyValuePair<string, string>(x.a_id.ToString(), x.a_adi!))
                                .ToList());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception shows a toast with its message, and the list keeps the entries
                // added before the failure, which is at least the "all" entry.
                Toast?.ShowError($"Ürün grubu yüklenemedi: {ex.Message}");
            }

            // Re-renders after both success and failure so the dropdown reflects the current list.
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Used after the first render and by the refresh button. It re-reads the window width each
        /// time, then hands the visible view's filter component to LoadGridDataInternal.
        /// </summary>
        protected async Task LoadGridData()
        {
            await DetermineActiveViewSource();
            var activeFilterComponent = _activeViewSource == "mobile" ? 
                StokEnvanterRaporuMobil?.filterComponent : 
                gridView?.filterComponent;
            await LoadGridDataInternal(activeFilterComponent);
        }

        /// <summary>
        /// Copies the filter values into the shared request, shows loading on both views, posts the
        /// request, and on success replaces DataSource and rebuilds the columns. A null filter
        /// component leaves the request as it is. The finally block hides loading on both views,
        /// re-renders and reloads the grid, even after a caught exception.
        /// </summary>
        private async Task LoadGridDataInternal(FilterComponent activeFilterComponent)
        {
            LoadingPanelVisible = true;

            // Filtre değerlerini al
            if (activeFilterComponent != null)
            {
                var activeFilters = activeFilterComponent.GetActiveFilters(false);

                // Tarih filtresi
                var tarihFilter = activeFilters.FirstOrDefault(l => l.FilterName == "tarih");
                // The dates change only when the "tarih" filter has both values, parsed with
                // DateTime.Parse in the current culture. Otherwise the existing range, the year
                // default or the date input's end date, is kept.
                if (tarihFilter != null && !string.IsNullOrEmpty(tarihFilter.FilterValue1) && !string.IsNullOrEmpty(tarihFilter.FilterValue2))
                {
                    request.BaslangicTarihi = DateTime.Parse(tarihFilter.FilterValue1);
                    request.BitisTarihi = DateTime.Parse(tarihFilter.FilterValue2);
                }

                // Stok filtresi
                var stokFilter = activeFilters.FirstOrDefault(l => l.FilterName == "stok");
                // The stok value is a comma-separated list of ids that may be quoted, so "'3',
                // '5'" gives [3, 5]. Tokens that do not parse are dropped, so all-invalid input
                // gives an empty list. A missing or empty filter gives [-1].
                request.StokId = stokFilter == null || string.IsNullOrEmpty(stokFilter.FilterValue1) ? 
                    new List<int> { -1 } : 
                    stokFilter.FilterValue1.Split(',').Select(x => x.Trim().Trim('\'')).Where(x => int.TryParse(x, out _)).Select(int.Parse).ToList();

                // Grup filtresi
                var grupFilter = activeFilters.FirstOrDefault(l => l.FilterName == "grup");
                if (grupFilter != null && !string.IsNullOrEmpty(grupFilter.FilterValue1))
                {
                    var grupValue = grupFilter.FilterValue1.Trim().Trim('\'');
                    // A value that does not parse falls back to -1; a missing or empty group
                    // filter also sends -1.
                    request.Grup = int.TryParse(grupValue, out int grupId) ? grupId : -1;
                }
                else
                {
                    request.Grup = -1;
                }

                // Ürün Grup filtresi
                var urunGrupFilter = activeFilters.FirstOrDefault(l => l.FilterName == "urungrup");
                if (urunGrupFilter != null && !string.IsNullOrEmpty(urunGrupFilter.FilterValue1))
                {
                    var urunGrupValue = urunGrupFilter.FilterValue1.Trim().Trim('\'');
                    // "-1" means no product group restriction and is sent as null. Any other value
                    // is parsed as the numeric id, and is sent as null when it does not parse.
                    request.UrunGrup = urunGrupValue == "-1" ? null : (int.TryParse(urunGrupValue, out int urunGrupId) ? urunGrupId : (int?)null);
                }
                else
                {
                    request.UrunGrup = null;
                }
            }

            // Mobil loading durumu
            if (StokEnvanterRaporuMobil != null)
            {
                // Switches the mobile child into its loading state before the request is sent.
                await StokEnvanterRaporuMobil.SetLoading(true);
            }

            try
            {
                try
                {
                    // Reads the token from the registered auth provider cast to
                    // CustomAuthStateProvider. If a different provider is registered the cast
                    // throws, and the catch below turns that into a toast.
                    var token = ((CustomAuthStateProvider)authProvider).UserToken;
                    var httpClient = Api.GetHttpClient(token);
                    // Combines ApiHelper.BaseAddress with the report path, and ToAbsoluteUri
                    // resolves it against the app's base URI when it is relative.
                    var url = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + "/api/Bi/StokEnvanterRaporu");
                    // Serialized with Newtonsoft's default settings, so property names are sent as
                    // declared on the request model.
                    var serializedObj = JsonConvert.SerializeObject(request);
                    var content = new StringContent(serializedObj, Encoding.UTF8, "application/json");
                    var httpResponse = await httpClient.PostAsync(url, content);

                    // A non-success status clears DataSource without any message; the columns and
                    // warehouse names stay as they were.
                    if (httpResponse.IsSuccessStatusCode)
                    {
                        var jsonString = await httpResponse.Content.ReadAsStringAsync();
                        var response = JsonConvert.DeserializeObject<ResultsModel<List<StokEnvanterRaporuModel>>>(jsonString);
                        
                        // DataSource ve ambar listesini güncelle
                        DataSource = response?.ICERIK?.ToList() ?? new List<StokEnvanterRaporuModel>();
                        // Collects the keys of every row's AmbarKalanlar, removes duplicates and
                        // sorts them. Rows with keys {B, A} and {A, C} give A, B, C, and these
                        // names drive the dynamic columns built next.
                        _ambarAdlari = DataSource.SelectMany(x => x.AmbarKalanlar.Keys).Distinct().OrderBy(x => x).ToList();
                        InitializeColumnConfigs();
                    }
                    else
                    {
                        DataSource = new List<StokEnvanterRaporuModel>();
                    }
                }
                catch (Exception ex)
                {
                    // A failure in the token cast, the request or deserialization shows a toast.
                    // DataSource keeps its previous list.
                    Toast?.ShowError("Bir Sorunla karşılaştım! " + ex.Message);
                }
            }
            finally
            {
                // Runs whether the load succeeded or failed, so the desktop panel never stays
                // visible after a load.
                LoadingPanelVisible = false;

                // Mobil loading kapat
                if (StokEnvanterRaporuMobil != null)
                {
                    await StokEnvanterRaporuMobil.SetLoading(false);
                }

                // UI güncelle
                await InvokeAsync(StateHasChanged);
                // Reload runs after the re-render has handed the grid the new DataSource and
                // column list.
                grid?.Reload();
            }
        }

        /// <summary>
        /// Builds a fresh column list each time: 18 fixed read-only columns, then one column per
        /// name in _ambarAdlari in sorted order. The sequence counter gives consecutive positions,
        /// so warehouse columns start at position 18.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var builder = new GridColumnsBuilder();
            int sequence = 0;

            builder.AddReadOnlyColumn(Localizer["stokadi"], nameof(StokEnvanterRaporuModel.StokAdi), sequence++)
                .MinWidth(180).Width("auto");
            builder.AddReadOnlyColumn(Localizer["stokaadi"], nameof(StokEnvanterRaporuModel.StokAadi), sequence++)
                .MinWidth(150).Width("auto");
            builder.AddReadOnlyColumn(Localizer["kod"], nameof(StokEnvanterRaporuModel.Kod), sequence++)
                .MinWidth(100).Width("auto");
            builder.AddReadOnlyColumn(Localizer["barkod"], nameof(StokEnvanterRaporuModel.Barkod), sequence++)
                .MinWidth(120).Width("auto");
            builder.AddReadOnlyColumn(Localizer["alisfiyat"], nameof(StokEnvanterRaporuModel.AlisFiyat), sequence++)
                .MinWidth(120).Width("auto");
            builder.AddReadOnlyColumn(Localizer["satisfiyat"], nameof(StokEnvanterRaporuModel.SatisFiyat), sequence++)
                .MinWidth(120).Width("auto");
            builder.AddReadOnlyColumn(Localizer["alkdvor"], nameof(StokEnvanterRaporuModel.AlKdvOr), sequence++)
                .MinWidth(100).Width("auto");
            builder.AddReadOnlyColumn(Localizer["birim"], nameof(StokEnvanterRaporuModel.Birim), sequence++)
                .MinWidth(80).Width("auto");
            builder.AddReadOnlyColumn(Localizer["grup"], nameof(StokEnvanterRaporuModel.Grup), sequence++)
                .MinWidth(120).Width("auto");
            builder.AddReadOnlyColumn(Localizer["grup1"], nameof(StokEnvanterRaporuModel.Grup1), sequence++)
                .MinWidth(120).Width("auto");
            builder.AddReadOnlyColumn(Localizer["grup2"], nameof(StokEnvanterRaporuModel.Grup2), sequence++)
                .MinWidth(120).Width("auto");
            builder.AddReadOnlyColumn(Localizer["grup3"], nameof(StokEnvanterRaporuModel.Grup3), sequence++)
                .MinWidth(120).Width("auto");
            builder.AddReadOnlyColumn(Localizer["grup4"], nameof(StokEnvanterRaporuModel.Grup4), sequence++)
                .MinWidth(120).Width("auto");
            builder.AddReadOnlyColumn(Localizer["grup5"], nameof(StokEnvanterRaporuModel.Grup5), sequence++)
                .MinWidth(120).Width("auto");
            builder.AddReadOnlyColumn(Localizer["birim1"], nameof(StokEnvanterRaporuModel.Birim1), sequence++)
                .MinWidth(80).Width("auto");
            builder.AddReadOnlyColumn(Localizer["birim1carpan"], nameof(StokEnvanterRaporuModel.Birim1Carpan), sequence++)
                .MinWidth(100).Width("auto");
            builder.AddReadOnlyColumn(Localizer["birim2"], nameof(StokEnvanterRaporuModel.Birim2), sequence++)
                .MinWidth(80).Width("auto");
            builder.AddReadOnlyColumn(Localizer["birim2carpan"], nameof(StokEnvanterRaporuModel.Birim2Carpan), sequence++)
                .MinWidth(100).Width("auto");

            // Ambar kolonları dinamik olarak ekle
            foreach (var ambar in _ambarAdlari)
            {
                // Copied per iteration so each value provider reads its own warehouse name.
                var capturedAmbar = ambar;
                // The field name is made up from the position, so the first warehouse gets
                // "AmbarKalan_18". The interpolation is evaluated before sequence++ runs, so the
                // name and the position agree. Values come from the custom provider, not from a
                // model property.
                builder.AddReadOnlyColumn(ambar, $"AmbarKalan_{(sequence)}", sequence++)
                    .MinWidth(130).Width("auto")
                    .SetCustomValueProvider(item =>
                    {
                        var model = item as StokEnvanterRaporuModel;
                        if (model != null && model.AmbarKalanlar.TryGetValue(capturedAmbar, out var value))
                        {
                            // N2 formats with two decimals and group separators in the current
                            // culture, so 1234.5 shows as "1.234,50" under Turkish culture.
                            return value.ToString("N2");
                        }
                        // A warehouse the row has no entry for, or an item that is not a report
                        // model, shows the fixed text "0,00".
                        return "0,00";
                    });
            }

            GridColumns = builder.Build();
        }

        /// <summary>
        /// Returns a new configuration on every access. The grid fills the viewport height minus
        /// 100 px with paging on and the selection column and row context menu hidden.
        /// </summary>
        protected GridConfig GridConfig => new GridConfig
        {
            Id = "grid-stok-envanter",
            Height = "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = false,
            ShowRowContextMenu = false,
            SelectionMode = GridSelectionMode.Multiple
        };

        /// <summary>
        /// Takes the first selected key. An empty selection gives the default pair with key 0,
        /// which writes 0 to request.Grup and skips the product-group load. In every case the
        /// product-group list and request.UrunGrup are reset before a load, and
        /// LoadUrunGrupDropdown resets them once more.
        /// </summary>
        private async Task OnGrupSelectionChanged(IEnumerable<KeyValuePair<int, string>> values)
        {
            var selectedGrupId = values.FirstOrDefault().Key;
            
            request.Grup = selectedGrupId;
            
            // Ürün grubu dropdown'unu sıfırla
            UrunGrupDropdownData = new()
            {
                new("-1", Localizer["tumu"])
            };
            request.UrunGrup = null;

            // Yeni grup tipinin ürün gruplarını yükle
            if (selectedGrupId > 0)
            {
                await LoadUrunGrupDropdown(selectedGrupId);
            }
            
            // Re-renders so the product-group filter shows either the reloaded list or only the
            // "all" entry.
            await InvokeAsync(StateHasChanged);
        }

        public void Dispose()
        {
        }
    }

}
