/*
 * Renders a dashboard page with a currency filter, a date-range filter, a refresh button, a row of
 * exchange-rate cards and an embedded FinancalMetrics component, all driven by one
 * DashboardCardInfoRequestModel. On initialization it loads the currency list from the API, seeds
 * the filters and ModelRequest with the current month and the id -1 currency entry, then fetches
 * the card data. Filter clicks update the Selected* fields and go through a one-shot 800 ms
 * debounce timer, whose callback re-enters the renderer, copies the selections into ModelRequest,
 * reloads the cards and pushes the request to FinancalMetrics. The refresh button skips the
 * debounce. IsInitialized, IsUpdating and IsLoading are shared guards, so nothing loads before
 * initialization and a second update is refused while one runs; card values are animated through a
 * JavaScript function that finds counter elements by the ids the render tree gives them.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.BaseBussinesModels.ResultModels;
using QUAVINEXModels.Utilities;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.Comps.Dashboard.FinancialMetrics;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Net;
using System.Net.Http;

namespace Client.Pages
{
    /// <summary>
    /// Dashboard sayfası - Modern combo filter system ile
    /// </summary>
    public class Dashboard : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Properties

        // Component Parameters
        public string Title { get; set; } = "Dashboard";
        public string Id { get; set; } = "dashboard";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.None;
        public DashboardCardInfoModel Model { get; set; } = new();
        /// <summary>
        /// Starts with doviz_id -1, the same id as the entry LoadDovizList puts first in the
        /// currency list. InitializeComponent creates the object if a parent passed null, and
        /// SetDefaultValues overwrites its dates and currency before the first data request.
        /// </summary>
        [Parameter] public DashboardCardInfoRequestModel ModelRequest { get; set; } = new() { doviz_id = -1 };
        [Parameter] public EventCallback<DashboardCardInfoRequestModel> RequestChanged { get; set; }

        // Services
        [Inject] IJSRuntime JSRuntime { get; set; }
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] AuthenticationStateProvider authProvider { get; set; }
        [Inject] HttpClient HttpClient { get; set; }
        [Inject] TabLayoutManager TabPageManager { get; set; }
        [Inject] EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] IJSRuntime JsRuntime { get; set; }
        [Inject] AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] ParametreService parametreler { get; set; }
        [Inject] NavigationManager Navigation { get; set; }
        [Inject] ShortcutManager ShortcutManager { get; set; }
        [Inject] ApiService Api { get; set; }
        [Inject] LoadingManager LoadingManager { get; set; }
        [Inject] IKTTheme KTTheme { get; set; }

        // Page Properties
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
        public bool FromPopup { get; set; } = false;
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; } = new Guid();
        public bool SinglePage => true;

        // Modern Combo Filter Properties
        private int? SelectedDovizId { get; set; }
        private DateTime? SelectedBaslangicTarihi { get; set; }
        private DateTime? SelectedBitisTarihi { get; set; }
        /// <summary>
        /// Key of the chosen quick range, compared with the Value side of DateRangeOptions. It
        /// starts as bu_ay to match the month range that SetDefaultValues sets.
        /// </summary>
        private string SelectedDateRange { get; set; } = "bu_ay";

        // Date Input Properties
        private DateTime? TempStartDate { get; set; }
        private DateTime? TempEndDate { get; set; }
        /// <summary>
        /// Which inline calendar is open: "start", "end" or empty for none. The same two keys index
        /// manualDateInputs.
        /// </summary>
        private string ActiveDatePicker = "";
        /// <summary>
        /// Any date inside the month that the inline calendar shows; only its year and month are
        /// read when the grid is built.
        /// </summary>
        private DateTime CalendarViewDate = DateTime.Today;

        // UI State
        private bool IsCurrencyDropdownOpen = false;
        private bool IsDateDropdownOpen = false;
        /// <summary>
        /// Drives the dropdown-active class on the filter section and decides whether the overlay
        /// that closes both dropdowns is rendered.
        /// </summary>
        private bool IsAnyDropdownOpen => IsCurrencyDropdownOpen || IsDateDropdownOpen;

        /// <summary>
        /// Partly typed day, month and year for each side. A part stays null until a valid number
        /// is typed for it, and a date is built only once all three parts are set.
        /// </summary>
        private Dictionary<string, (int? Day, int? Month, int? Year)> manualDateInputs = new()
        {
            ["start"] = (null, null, null),
            ["end"] = (null, null, null)
        };

        // Data
        private List<DovizResultModel> UserDovizList = new();
        /// <summary>
        /// Set by the component reference capture in BuildRenderTree, so it stays null until the
        /// first render has created the child component.
        /// </summary>
        private FinancalMetrics FinancalMetricsRef;

        // State
        private bool IsLoading = false;
        private bool IsInitialized = false;
        private bool IsUpdating = false;

        // Debounce
        private Timer _debounceTimer;
        private readonly int _debounceMs = 800;
        /// <summary>
        /// Set by ScheduleUpdate and cleared when the update starts or when the refresh button
        /// takes over, so a timer that fires after a manual refresh finds nothing to do.
        /// </summary>
        private bool _hasPendingUpdate = false;

        // Localization
        private string[] TurkishMonths;
        private string[] TurkishDays;
        private List<(string Value, string Label)> DateRangeOptions;

        #endregion

        #region Lifecycle Methods

        /// <summary>
        /// InitializeLocalization runs synchronously before the first await, so DateRangeOptions is
        /// already filled when Blazor renders the component while InitializeComponent is still
        /// waiting. GetSelectedDateRangeText reads that list on every render.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            Title = Localizer["dashboard"];

            // Initialize localization
            InitializeLocalization();

            await InitializeComponent();
            await base.OnInitializedAsync();
        }

        protected override async Task OnParametersSetAsync()
        {
            await base.OnParametersSetAsync();
            // OnParametersSetAsync'te LoadDashboardData() çağırmıyoruz
            // Bu üst component'in güncellemelerini yakalayabilir
        }

        #endregion

        #region Rendering

        /// <summary>
        /// Builds the whole page by hand. Sequence numbers are fixed per source position, so inside
        /// the currency, option and card loops the same numbers repeat on each iteration, and
        /// Blazor matches the repeated elements by position because no key is set. Every
        /// OpenElement must be matched by a CloseElement in the same branch, as the trailing
        /// comments track.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container-fluid p-4");

            // Filter section
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "filter-section " + (IsAnyDropdownOpen ? "dropdown-active" : ""));
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "filter-container");

            // Currency pill
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "filter-pill currencypills " + (IsCurrencyDropdownOpen ? "active" : ""));
            // The pill itself toggles the currency list. Stopping propagation keeps the click from
            // reaching handlers on ancestor elements.
            builder.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleCurrencyDropdown));
            builder.AddEventStopPropagationAttribute(9, "onclick", true);
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "pill-wrapper");
            builder.AddMarkupContent(12, "<div class=\"pill-icon\"><i class=\"fas fa-coins\"></i></div>");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "pill-content currencypills");
            builder.OpenElement(15, "span");
            builder.AddAttribute(16, "class", "pill-label");
            builder.AddContent(17, Localizer["islemdovizi"].Value);
            builder.CloseElement();
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "custom-select");
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "select-trigger");
            builder.OpenElement(22, "span");
            builder.AddAttribute(23, "class", "select-value");
            builder.AddContent(24, GetSelectedCurrencyText());
            builder.CloseElement();
            builder.OpenElement(25, "i");
            builder.AddAttribute(26, "class", "select-arrow fas " + (IsCurrencyDropdownOpen ? "fa-chevron-up" : "fa-chevron-down"));
            builder.CloseElement();
            builder.CloseElement(); // .select-trigger

            if (IsCurrencyDropdownOpen)
            {
                builder.OpenElement(27, "div");
                builder.AddAttribute(28, "class", "select-dropdown");
                // One option per UserDovizList entry. The foreach variable is fresh on each
                // iteration, so each onclick closure passes its own currency id.
                foreach (var currency in UserDovizList)
                {
                    var isSelected = SelectedDovizId == currency.id;
                    builder.OpenElement(29, "div");
                    builder.AddAttribute(30, "class", "select-option " + (isSelected ? "selected" : ""));
                    builder.AddAttribute(31, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectCurrency(currency.id)));
                    // Keeps an option click from bubbling up to the pill's onclick. Without it,
                    // ToggleCurrencyDropdown would run right after SelectCurrency closes the list
                    // and would flip it open again.
                    builder.AddEventStopPropagationAttribute(32, "onclick", true);
                    builder.AddContent(33, currency.adi);
                    if (isSelected)
                    {
                        builder.AddMarkupContent(34, "<i class=\"fas fa-check option-check\"></i>");
                    }
                    builder.CloseElement();
                }
                builder.CloseElement(); // .select-dropdown
            }

            builder.CloseElement(); // .custom-select
            builder.CloseElement(); // .pill-content
            builder.CloseElement(); // .pill-wrapper
            builder.CloseElement(); // .filter-pill

            // Date range pill
            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "filter-pill modern-date-pill " + (IsDateDropdownOpen ? "active" : ""));
            builder.AddAttribute(37, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleDateDropdown));
            builder.AddEventStopPropagationAttribute(38, "onclick", true);
            builder.OpenElement(39, "div");
            builder.AddAttribute(40, "class", "pill-wrapper");
            builder.AddMarkupContent(41, "<div class=\"pill-icon\"><i class=\"fas fa-calendar-days\"></i></div>");
            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "class", "pill-content");
            builder.OpenElement(44, "span");
            builder.AddAttribute(45, "class", "pill-label");
            builder.AddContent(46, Localizer["tariharaligi"].Value);
            builder.CloseElement();
            builder.OpenElement(47, "div");
            builder.AddAttribute(48, "class", "custom-select");
            builder.OpenElement(49, "div");
            builder.AddAttribute(50, "class", "select-trigger");
            builder.OpenElement(51, "span");
            builder.AddAttribute(52, "class", "select-value");
            builder.AddContent(53, GetSelectedDateRangeText());
            builder.CloseElement();
            builder.OpenElement(54, "i");
            builder.AddAttribute(55, "class", "select-arrow fas " + (IsDateDropdownOpen ? "fa-chevron-up" : "fa-chevron-down"));
            builder.CloseElement();
            builder.CloseElement(); // .select-trigger

            if (IsDateDropdownOpen)
            {
                builder.OpenElement(56, "div");
                builder.AddAttribute(57, "class", "modern-date-dropdown");
                builder.OpenElement(58, "div");
                builder.AddAttribute(59, "class", "date-quick-options");
                builder.OpenElement(60, "div");
                builder.AddAttribute(61, "class", "quick-options-header");
                builder.AddMarkupContent(62, "<i class=\"fas fa-bolt\"></i>");
                builder.OpenElement(63, "span");
                builder.AddContent(64, Localizer["hizlisecim"].Value);
                builder.CloseElement();
                builder.CloseElement(); // .quick-options-header
                builder.OpenElement(65, "div");
                builder.AddAttribute(66, "class", "quick-options-grid");
                // Each quick option calls SelectDateRange with its key. The option whose key
                // equals SelectedDateRange gets the selected class and a check mark.
                foreach (var option in DateRangeOptions)
                {
                    builder.OpenElement(67, "div");
                    builder.AddAttribute(68, "class", "quick-option " + (SelectedDateRange == option.Value ? "selected" : ""));
                    builder.AddAttribute(69, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectDateRange(option.Value)));
                    // Same reason as for the currency options: the click must not also reach the
                    // date pill's toggle handler.
                    builder.AddEventStopPropagationAttribute(70, "onclick", true);
                    builder.OpenElement(71, "span");
                    builder.AddAttribute(72, "class", "option-text");
                    builder.AddContent(73, option.Label);
                    builder.CloseElement();
                    if (SelectedDateRange == option.Value)
                    {
                        builder.AddMarkupContent(74, "<i class=\"fas fa-check option-check\"></i>");
                    }
                    builder.CloseElement();
                }
                builder.CloseElement(); // .quick-options-grid
                builder.CloseElement(); // .date-quick-options
                builder.CloseElement(); // .modern-date-dropdown
            }

            builder.CloseElement(); // .custom-select
            builder.CloseElement(); // .pill-content
            builder.CloseElement(); // .pill-wrapper
            builder.CloseElement(); // .filter-pill
            builder.CloseElement(); // .filter-container

            // Refresh button
            builder.OpenElement(75, "button");
            builder.AddAttribute(76, "class", "refresh-btn d-flex align-items-center justify-content-center");
            builder.AddAttribute(77, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshDashboard));
            // Disabled while IsLoading. RefreshDashboard also returns early on IsLoading or
            // IsUpdating, so repeated clicks start only one load.
            builder.AddAttribute(78, "disabled", IsLoading);
            builder.OpenElement(79, "i");
            builder.AddAttribute(80, "class", "fas " + (IsLoading ? "fa-spinner fa-spin" : "fa-sync-alt"));
            builder.CloseElement();
            if (IsLoading)
            {
                builder.AddMarkupContent(81, "<div class=\"loading-spinner\"></div>");
            }
            builder.CloseElement(); // button
            builder.CloseElement(); // .filter-section

            // Currency cards
            builder.OpenElement(82, "div");
            builder.AddAttribute(83, "class", "dashboard-header p-4 d-flex justify-content-start align-items-start gap-4");
            builder.OpenElement(84, "div");
            builder.AddAttribute(85, "class", "row w-100 g-3");

            // Only these four codes get cards, and a null DovizList, as before the first
            // successful load, renders no cards. AnimateCurrencyValues applies the same filter, so
            // every id it animates exists in this markup.
            var cardCurrencies = (Model.DovizList ?? new List<DashboardCurrencyModel>())
                .Where(x => new[] { "USD", "EUR", "GBP", "XAU" }.Contains(x.Code));

            foreach (var currency in cardCurrencies)
            {
                // Example: yesterday 30.00 and today 31.50 give +5, so the card is green, shows ▲
                // and reads 5.00. A zero or missing value on either side gives 0 and the grey ●
                // neutral style.
                var percentDiff = CalculatePercentageDifference(currency.ForexYesterdayBuying, currency.ForexBuying);
                var color = percentDiff > 0 ? "#059669" : percentDiff < 0 ? "#dc2626" : "#6b7280";
                var arrow = percentDiff > 0 ? "▲" : percentDiff < 0 ? "▼" : "●";
                var statusClass = percentDiff > 0 ? "status-up" : percentDiff < 0 ? "status-down" : "status-neutral";

                builder.OpenElement(86, "div");
                builder.AddAttribute(87, "class", "col-12 col-sm-6 col-md-6 col-lg-4 col-xl-3");
                builder.OpenElement(88, "div");
                builder.AddAttribute(89, "class", "currency-pill " + statusClass);
                builder.AddAttribute(90, "data-currency", currency.Code);
                builder.OpenElement(91, "div");
                builder.AddAttribute(92, "class", "currency-container");

                builder.OpenElement(93, "div");
                builder.AddAttribute(94, "class", "currency-info-section");
                builder.OpenElement(95, "div");
                // The lowercased code gives a per-currency class such as usd-icon.
                builder.AddAttribute(96, "class", "currency-icon " + currency.Code.ToLower() + "-icon");
                builder.OpenElement(97, "span");
                builder.AddAttribute(98, "class", "currency-symbol");
                builder.AddContent(99, GetCurrencySymbol(currency.Code));
                builder.CloseElement();
                builder.CloseElement(); // .currency-icon

                builder.OpenElement(100, "div");
                builder.AddAttribute(101, "class", "currency-details");
                builder.OpenElement(102, "div");
                builder.AddAttribute(103, "class", "currency-code");
                builder.AddAttribute(104, "title", currency.Code);
                builder.AddContent(105, currency.Code);
                builder.CloseElement();
                builder.OpenElement(106, "div");
                builder.AddAttribute(107, "class", "change-item");
                builder.OpenElement(108, "div");
                builder.AddAttribute(109, "class", "change-percentage");
                // These counter-diff-, counter-yesterday- and counter-today- ids are the ones
                // AnimateCurrencyValues passes to JavaScript, so they must stay in step with that
                // method.
                builder.AddAttribute(110, "id", "counter-diff-" + currency.Code);
                builder.AddAttribute(111, "style", "color:" + color + ";");
                builder.OpenElement(112, "span");
                builder.AddAttribute(113, "class", "change-arrow");
                builder.AddContent(114, arrow);
                builder.CloseElement();
                builder.OpenElement(115, "span");
                builder.AddAttribute(116, "class", "percentage-value");
                // Shows the absolute value with two decimals, while the arrow and colour carry the
                // sign. Example: -1.234 shows ▼ and 1.23.
                builder.AddContent(117, $"{Math.Abs(percentDiff):N2}");
                builder.CloseElement();
                builder.CloseElement(); // .change-percentage
                builder.CloseElement(); // .change-item
                builder.CloseElement(); // .currency-details
                builder.CloseElement(); // .currency-info-section

                builder.OpenElement(118, "div");
                builder.AddAttribute(119, "class", "values-grid-wrapper");
                builder.OpenElement(120, "div");
                builder.AddAttribute(121, "class", "values-grid");

                builder.OpenElement(122, "div");
                builder.AddAttribute(123, "class", "value-item yesterday");
                builder.OpenElement(124, "div");
                builder.AddAttribute(125, "class", "value-label");
                builder.AddContent(126, Localizer["dun"].Value);
                builder.CloseElement();
                builder.OpenElement(127, "div");
                builder.AddAttribute(128, "class", "value-amount");
                builder.AddAttribute(129, "id", "counter-yesterday-" + currency.Code);
                builder.OpenElement(130, "span");
                builder.AddAttribute(131, "class", "amount-value");
                // A missing rate shows 0.00 here and is not animated, because
                // AnimateCurrencyValues skips null values.
                builder.AddContent(132, currency.ForexYesterdayBuying?.ToString("N2") ?? "0.00");
                builder.CloseElement();
                builder.CloseElement(); // .value-amount
                builder.CloseElement(); // .value-item.yesterday

                builder.OpenElement(133, "div");
                builder.AddAttribute(134, "class", "value-item today");
                builder.OpenElement(135, "div");
                builder.AddAttribute(136, "class", "value-label");
                builder.AddContent(137, Localizer["bugun"].Value);
                builder.CloseElement();
                builder.OpenElement(138, "div");
                builder.AddAttribute(139, "class", "value-amount current");
                builder.AddAttribute(140, "id", "counter-today-" + currency.Code);
                builder.AddAttribute(141, "style", "color:" + color + ";");
                builder.OpenElement(142, "span");
                builder.AddAttribute(143, "class", "amount-value");
                builder.AddContent(144, currency.ForexBuying?.ToString("N2") ?? "0.00");
                builder.CloseElement();
                builder.CloseElement(); // .value-amount
                builder.CloseElement(); // .value-item.today

                builder.CloseElement(); // .values-grid
                builder.CloseElement(); // .values-grid-wrapper
                builder.CloseElement(); // .currency-container
                builder.CloseElement(); // .currency-pill
                builder.CloseElement(); // column
            }

            builder.CloseElement(); // .row
            builder.CloseElement(); // .dashboard-header

            // Financial metrics
            builder.OpenElement(145, "div");
            builder.AddAttribute(146, "style", "margin-top:1rem;");
            // The child receives the same ModelRequest instance, and its ModelRequestChanged
            // callback can replace this component's ModelRequest. The captured reference is how
            // ExecutePendingUpdate and RefreshDashboard reach the child.
            builder.OpenComponent<FinancalMetrics>(147);
            builder.AddComponentParameter(148, "ModelRequest", ModelRequest);
            builder.AddComponentParameter(149, "ModelRequestChanged",
                EventCallback.Factory.Create<DashboardCardInfoRequestModel>(this, value => ModelRequest = value));
            builder.AddComponentReferenceCapture(150, value => FinancalMetricsRef = (FinancalMetrics)value);
            builder.CloseComponent();
            builder.CloseElement();

            // Rendered only while a dropdown is open. A click on this element calls
            // CloseAllDropdowns, which also closes any inline calendar.
            if (IsAnyDropdownOpen)
            {
                builder.OpenElement(151, "div");
                builder.AddAttribute(152, "class", "dropdown-overlay");
                builder.AddAttribute(153, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseAllDropdowns));
                builder.CloseElement();
            }

            builder.CloseElement(); // .container-fluid
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Defaults are applied to ModelRequest, which is made first when it is null, so the first
        /// load asks for the "this month" range the pill shows. IsInitialized must be set before
        /// LoadDashboardData, which does nothing while it is false. FinancalMetricsRef is assigned
        /// during rendering, so it may still be null here, and then the push is skipped.
        /// </summary>
        private async Task InitializeComponent()
        {
            try
            {
                await LoadDovizList();

                if (ModelRequest == null)
                {
                    ModelRequest = new DashboardCardInfoRequestModel();
                }
                SetDefaultValues();

                IsInitialized = true;
                await LoadDashboardData();

                // İlk yüklemede financial metrics'e ModelRequest'i gönder
                if (FinancalMetricsRef != null)
                {
                    await FinancalMetricsRef.UpdateModelRequest(ModelRequest);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error initializing component: {ex.Message}");
            }
        }

        /// <summary>
        /// Döviz listesini API'den yükler ve "Tümü" seçeneğini ekler.
        /// </summary>
        private async Task LoadDovizList()
        {
            // Api.Send returns its response directly here. A result counts only when the status is
            // OK and DURUM equals the message EnumsHelper gives for
            // NUMARATOR.KontenjanlarListelendi.
            try
            {
                var response = Api.Send<List<DovizResultModel>>(EndPoints.DovizGetInfos);
                if (response.Status == HttpStatusCode.OK && response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.KontenjanlarListelendi))
                {
                    UserDovizList = response.Response.ICERIK ?? new();
                    // The id -1 entry goes first, so SetDefaultValues, which takes the first
                    // entry's id, selects it and the request starts with doviz_id -1. A null
                    // ICERIK still yields a list holding just this entry.
                    UserDovizList.Insert(0, new DovizResultModel { id = -1, adi = Localizer["tumu"] });
                }
            }
            catch (Exception ex)
            {
                // On an exception the list keeps its previous contents, so on the first load the
                // currency dropdown shows no options.
                Console.WriteLine($"Error loading currency list: {ex.Message}");
            }
        }

        #endregion

        #region Default Values

        /// <summary>
        /// Seeds both the filter state and ModelRequest with the range from the first of the
        /// current month to today, plus the first currency id, or -1 when the list is empty.
        /// SelectDateRange("bu_ay") instead ends on the last day of the month. Because
        /// SelectedDateRange already holds bu_ay, clicking that option first does nothing until
        /// another range has been picked.
        /// </summary>
        private void SetDefaultValues()
        {
            var startDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            var endDate = DateTime.Today;
            var defaultDoviz = UserDovizList?.FirstOrDefault()?.id ?? -1;

            SelectedBaslangicTarihi = startDate;
            SelectedBitisTarihi = endDate;
            SelectedDovizId = defaultDoviz;
            SelectedDateRange = "bu_ay";

            TempStartDate = startDate;
            TempEndDate = endDate;
            CalendarViewDate = endDate;

            // ModelRequest must be non-null here, which InitializeComponent ensures before calling
            // this method.
            ModelRequest.baslangic_tarihi = startDate;
            ModelRequest.bitis_tarihi = endDate;
            ModelRequest.doviz_id = defaultDoviz;
        }

        #endregion

        #region Update Management

        /// <summary>
        /// Update'i debounce ile zamanlar - hızlı değişimlerde çok sayıda request'i önler
        /// </summary>
        private void ScheduleUpdate()
        {
            // The flag is set before the old timer is disposed. Disposing the previous timer stops
            // its pending callback, so repeated calls restart the 800 ms wait. Example: three
            // selections made 300 ms apart lead to one update, 800 ms after the third.
            _hasPendingUpdate = true;
            _debounceTimer?.Dispose();

            // The timer callback runs on a thread-pool thread, so InvokeAsync moves
            // ExecutePendingUpdate onto the component's renderer context before it touches state
            // or calls StateHasChanged. A period of Timeout.Infinite makes the timer fire once.
            _debounceTimer = new Timer(async _ =>
            {
                if (_hasPendingUpdate)
                {
                    await InvokeAsync(ExecutePendingUpdate);
                }
            }, null, _debounceMs, Timeout.Infinite);
        }

        /// <summary>
        /// Bekleyen güncellemeyi çalıştırır
        /// </summary>
        private async Task ExecutePendingUpdate()
        {
            // Returns if the flag was already consumed, if initialization has not finished, or
            // while another update or refresh runs. In the last case the flag stays set.
            if (!_hasPendingUpdate || !IsInitialized || IsUpdating)
                return;

            // Both flags are claimed before the first await, so a second entry stops at the guard
            // above.
            _hasPendingUpdate = false;
            IsUpdating = true;

            try
            {
                // This first render shows the spinner and disables the refresh button before the
                // API call.
                IsLoading = true;
                StateHasChanged();

                // ModelRequest'i güncelle
                if (SelectedBaslangicTarihi.HasValue)
                    ModelRequest.baslangic_tarihi = SelectedBaslangicTarihi.Value;
                // Each committed selection is copied only when it has a value, so a null keeps the
                // field from the previous request. doviz_id has usually already been written by
                // SelectCurrency.
                if (SelectedBitisTarihi.HasValue)
                    ModelRequest.bitis_tarihi = SelectedBitisTarihi.Value;
                if (SelectedDovizId.HasValue)
                    ModelRequest.doviz_id = SelectedDovizId.Value;

                // Card info'yu modüle
                await LoadDashboardData();

                // FinancalMetrics is handed the same ModelRequest instance, not a copy.
                if (FinancalMetricsRef != null)
                {
                    await FinancalMetricsRef.UpdateModelRequest(ModelRequest);
                }
            }
            finally
            {
                // Runs even when the child update throws, so the spinner and the IsUpdating guard
                // are cleared either way.
                IsLoading = false;
                IsUpdating = false;
                StateHasChanged();
            }
        }

        #endregion

        #region Custom Year/Month Selectors + Manual Input

        /// <summary>
        /// Clicking the type that is already open closes it. Opening either picker moves the
        /// calendar to the month of that side's working date, or to the current month when that
        /// date is null. Example: a TempStartDate of 15 March opens the grid on March.
        /// </summary>
        private void SetActiveDatePicker(string type)
        {
            ActiveDatePicker = ActiveDatePicker == type ? "" : type;

            // When a datepicker is open, set the calendar to show the month of the selected date
            if (!string.IsNullOrEmpty(ActiveDatePicker))
            {
                if (type == "start" && TempStartDate.HasValue)
                    CalendarViewDate = TempStartDate.Value;
                else if (type == "end" && TempEndDate.HasValue)
                    CalendarViewDate = TempEndDate.Value;
                else
                    CalendarViewDate = DateTime.Today; // Default to current month
            }

            StateHasChanged();
        }

        /// <summary>
        /// direction is -1 or +1 from the header buttons. AddMonths clamps the day, for example 31
        /// January plus one month gives the end of February, which is harmless because only the
        /// year and month are read.
        /// </summary>
        private void NavigateCalendarMonth(int direction)
        {
            CalendarViewDate = CalendarViewDate.AddMonths(direction);
            StateHasChanged();
        }

        /// <summary>
        /// Choosing a start pulls the end up to it when the end is earlier, then hands over to the
        /// end picker on the end's month. Choosing an end pulls the start down when needed and
        /// closes the picker. Example: picking the 20th as start while the end is the 10th sets
        /// both to the 20th. Both paths refresh the typed fields to match.
        /// </summary>
        private void SelectCalendarDate(DateTime date)
        {
            if (ActiveDatePicker == "start")
            {
                TempStartDate = date;
                if (TempEndDate.HasValue && TempEndDate.Value < date)
                {
                    TempEndDate = date;
                }
                UpdateManualDateInputsFromDates();
                ActiveDatePicker = "end";
                CalendarViewDate = TempEndDate ?? date;
            }
            else if (ActiveDatePicker == "end")
            {
                TempEndDate = date;
                if (TempStartDate.HasValue && TempStartDate.Value > date)
                {
                    TempStartDate = date;
                }
                UpdateManualDateInputsFromDates();
                ActiveDatePicker = "";
            }
            StateHasChanged();
        }

        /// <summary>
        /// Discards unapplied edits by copying the committed range back into the working dates and
        /// closing any inline calendar.
        /// </summary>
        private void ResetCustomDates()
        {
            TempStartDate = SelectedBaslangicTarihi;
            TempEndDate = SelectedBitisTarihi;
            ActiveDatePicker = "";
            StateHasChanged();
        }

        /// <summary>
        /// Formats a working date as dd.MM.yyyy, or returns a fixed placeholder text when the date
        /// is null.
        /// </summary>
        private string GetFormattedDate(DateTime? date)
        {
            return date?.ToString("dd.MM.yyyy") ?? "Tarih Seç";
        }

        /// <summary>
        /// True only when both dates exist, the start is not after the end, and neither lies after
        /// today. A one-day range with start equal to end passes.
        /// </summary>
        private bool IsCustomDateRangeValid()
        {
            return TempStartDate.HasValue &&
                   TempEndDate.HasValue &&
                   TempStartDate.Value <= TempEndDate.Value &&
                   TempStartDate.Value <= DateTime.Today &&
                   TempEndDate.Value <= DateTime.Today;
        }

        /// <summary>
        /// An invalid range is ignored with no feedback. A valid one is committed, the dropdown
        /// closes, and the reload goes through the debounce just like a quick selection.
        /// </summary>
        private void ApplyCustomDateRange()
        {
            if (IsCustomDateRangeValid())
            {
                SelectedBaslangicTarihi = TempStartDate;
                SelectedBitisTarihi = TempEndDate;
                ActiveDatePicker = "";
                IsDateDropdownOpen = false;
                StateHasChanged();
                ScheduleUpdate();
            }
        }

        /// <summary>
        /// Accepts one typed part at a time for the start or end side. A non-numeric or
        /// out-of-range part is ignored and the earlier value of that part kept, and years from
        /// 2000 to the current year are accepted. Once all three parts are known, the built date
        /// becomes that side's working date if it is not after today, and the other side moves when
        /// needed to keep start no later than end.
        /// </summary>
        private void UpdateManualDate(string dateType, string component, string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return;

            // The tuple is a value copy, so the parts set below reach the dictionary only through
            // the write-back after the switch. A dateType other than start or end throws
            // KeyNotFoundException here.
            var currentInputs = manualDateInputs[dateType];

            // Matching is case-insensitive, and an unknown component name changes nothing.
            switch (component.ToLower())
            {
                case "day":
                    if (int.TryParse(value, out int day) && day >= 1 && day <= 31)
                    {
                        currentInputs.Day = day;
                    }
                    break;
                case "month":
                    if (int.TryParse(value, out int month) && month >= 1 && month <= 12)
                    {
                        currentInputs.Month = month;
                    }
                    break;
                case "year":
                    if (int.TryParse(value, out int year) && year >= 2000 && year <= DateTime.Now.Year)
                    {
                        currentInputs.Year = year;
                    }
                    break;
            }

            manualDateInputs[dateType] = currentInputs;

            if (currentInputs.Day.HasValue && currentInputs.Month.HasValue && currentInputs.Year.HasValue)
            {
                try
                {
                    // The per-part checks do not know month lengths, so day 31 with month 2 gets
                    // this far and the constructor throws ArgumentOutOfRangeException, caught
                    // below. The stored parts remain, and a later valid day completes the date.
                    var newDate = new DateTime(currentInputs.Year.Value, currentInputs.Month.Value, currentInputs.Day.Value);
                    // A future date is not applied, but its parts stay stored.
                    if (newDate <= DateTime.Today)
                    {
                        if (dateType == "start")
                        {
                            TempStartDate = newDate;
                            if (TempEndDate.HasValue && TempEndDate.Value < newDate)
                            {
                                TempEndDate = newDate;
                                // The typed fields are refreshed only when the other side moved,
                                // so the side being typed keeps its raw parts.
                                UpdateManualDateInputsFromDates();
                            }
                        }
                        else if (dateType == "end")
                        {
                            TempEndDate = newDate;
                            if (TempStartDate.HasValue && TempStartDate.Value > newDate)
                            {
                                TempStartDate = newDate;
                                UpdateManualDateInputsFromDates();
                            }
                        }
                        StateHasChanged();
                    }
                }
                catch (ArgumentOutOfRangeException)
                {
                    // Invalid date, ignore silently as user is typing
                }
            }
        }

        /// <summary>
        /// Writes the working dates back into the day, month and year fields, overwriting any
        /// partial input. A null working date leaves its side as it was.
        /// </summary>
        private void UpdateManualDateInputsFromDates()
        {
            if (TempStartDate.HasValue)
            {
                manualDateInputs["start"] = (TempStartDate.Value.Day, TempStartDate.Value.Month, TempStartDate.Value.Year);
            }
            if (TempEndDate.HasValue)
            {
                manualDateInputs["end"] = (TempEndDate.Value.Day, TempEndDate.Value.Month, TempEndDate.Value.Year);
            }
        }

        /// <summary>
        /// Sets a one-day range on today for both working dates. Nothing is committed or loaded
        /// until ApplyCustomDateRange runs.
        /// </summary>
        private void SetTodayDates()
        {
            var today = DateTime.Today;
            TempStartDate = today;
            TempEndDate = today;
            UpdateManualDateInputsFromDates();
            StateHasChanged();
        }

        #endregion

        #region Dropdown Management

        /// <summary>
        /// JSInvokable lets JavaScript holding a DotNetObjectReference to this component call it,
        /// in addition to the overlay click. It also closes any inline calendar.
        /// </summary>
        [JSInvokable]
        public void CloseAllDropdowns()
        {
            IsCurrencyDropdownOpen = false;
            IsDateDropdownOpen = false;
            ActiveDatePicker = "";
            StateHasChanged();
        }

        /// <summary>
        /// Opening either dropdown always closes the other one and any inline calendar, so at most
        /// one dropdown is open at a time.
        /// </summary>
        private void ToggleCurrencyDropdown()
        {
            IsCurrencyDropdownOpen = !IsCurrencyDropdownOpen;
            IsDateDropdownOpen = false;
            ActiveDatePicker = "";
            StateHasChanged();
        }

        private void ToggleDateDropdown()
        {
            IsDateDropdownOpen = !IsDateDropdownOpen;
            IsCurrencyDropdownOpen = false;
            ActiveDatePicker = "";

            // Each opening restarts the working dates from the committed range, which drops edits
            // from an earlier opening that were never applied.
            if (IsDateDropdownOpen)
            {
                TempStartDate = SelectedBaslangicTarihi;
                TempEndDate = SelectedBitisTarihi;
            }
            StateHasChanged();
        }

        #endregion

        #region Selection Handlers

        /// <summary>
        /// Ignored before initialization, during an update, or when the same id is picked again.
        /// doviz_id is written to ModelRequest at once, with a null id becoming -1, and
        /// ExecutePendingUpdate copies SelectedDovizId into it again later.
        /// </summary>
        private void SelectCurrency(int? currencyId)
        {
            if (!IsInitialized || IsUpdating || SelectedDovizId == currencyId) return;

            SelectedDovizId = currencyId;
            IsCurrencyDropdownOpen = false;
            ModelRequest.doviz_id = currencyId ?? -1;
            StateHasChanged();
            ScheduleUpdate();
        }

        private void SelectDateRange(string dateRange)
        {
            // The same guards as SelectCurrency apply, so picking the current key again, or
            // picking any key during a load, does nothing.
            if (!IsInitialized || IsUpdating || SelectedDateRange == dateRange) return;

            SelectedDateRange = dateRange;
            var today = DateTime.Today;

            switch (dateRange)
            {
                case "bugun":
                    SelectedBaslangicTarihi = today;
                    SelectedBitisTarihi = today;
                    break;
                case "dun":
                    var yesterday = today.AddDays(-1);
                    SelectedBaslangicTarihi = yesterday;
                    SelectedBitisTarihi = yesterday;
                    break;

                case "bu_hafta":
                    // Offset of today from Monday. DayOfWeek counts Sunday as 0, so (value + 6) %
                    // 7 maps Monday to 0 and Sunday to 6. Example: on a Wednesday the range runs
                    // from that week's Monday to the following Sunday, which can end after today.
                    var startOfWeek = today.AddDays(-(((int)today.DayOfWeek + 6) % 7));
                    var endOfWeek = startOfWeek.AddDays(6);
                    SelectedBaslangicTarihi = startOfWeek;
                    SelectedBitisTarihi = endOfWeek;
                    break;

                case "son_7_gun":
                    // AddDays(-6) makes a seven-day span that includes today; son_30_gun likewise
                    // uses -29 for thirty days.
                    SelectedBaslangicTarihi = today.AddDays(-6);
                    SelectedBitisTarihi = today;
                    break;

                case "son_30_gun":
                    SelectedBaslangicTarihi = today.AddDays(-29);
                    SelectedBitisTarihi = today;
                    break;

                case "bu_ay":
                    var monthStart = new DateTime(today.Year, today.Month, 1);
                    // The first of next month minus one day gives the month's last day, for
                    // example 29 February in a leap year. This end can lie after today.
                    var monthEnd = monthStart.AddMonths(1).AddDays(-1);
                    SelectedBaslangicTarihi = monthStart;
                    SelectedBitisTarihi = monthEnd;
                    break;

                case "gecen_ay":
                    // Built from the first of the month before subtracting a month, so on 31 March
                    // it yields 1 February with no day clamping, and the end is the last day of
                    // that month.
                    var lastMonth = new DateTime(today.Year, today.Month, 1).AddMonths(-1);
                    var lastMonthEnd = lastMonth.AddMonths(1).AddDays(-1);
                    SelectedBaslangicTarihi = lastMonth;
                    SelectedBitisTarihi = lastMonthEnd;
                    break;

                // The four quarter keys are fixed calendar quarters of the current year, so their
                // ends can lie after today.
                case "q1":
                    SelectedBaslangicTarihi = new DateTime(today.Year, 1, 1);
                    SelectedBitisTarihi = new DateTime(today.Year, 3, 31);
                    break;

                case "q2":
                    SelectedBaslangicTarihi = new DateTime(today.Year, 4, 1);
                    SelectedBitisTarihi = new DateTime(today.Year, 6, 30);
                    break;

                case "q3":
                    SelectedBaslangicTarihi = new DateTime(today.Year, 7, 1);
                    SelectedBitisTarihi = new DateTime(today.Year, 9, 30);
                    break;

                case "q4":
                    SelectedBaslangicTarihi = new DateTime(today.Year, 10, 1);
                    SelectedBitisTarihi = new DateTime(today.Year, 12, 31);
                    break;

                case "gecen_yil":
                    var lastYear = today.Year - 1;
                    SelectedBaslangicTarihi = new DateTime(lastYear, 1, 1);
                    SelectedBitisTarihi = new DateTime(lastYear, 12, 31);
                    break;

                case "bu_yil":
                    SelectedBaslangicTarihi = new DateTime(today.Year, 1, 1);
                    SelectedBitisTarihi = new DateTime(today.Year, 12, 31);
                    break;

                // Copies the committed range into the working dates and returns without closing
                // the dropdown or scheduling a load. A custom range is committed only through
                // ApplyCustomDateRange.
                case "custom":
                    TempStartDate = SelectedBaslangicTarihi;
                    TempEndDate = SelectedBitisTarihi;
                    StateHasChanged();
                    return;
            }

            if (dateRange != "custom")
            {
                IsDateDropdownOpen = false;
                ActiveDatePicker = "";
                StateHasChanged();
                ScheduleUpdate();
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Looks up the selected id in UserDovizList. When nothing matches, as with an empty list,
        /// the localized text for the tumu key is shown.
        /// </summary>
        private string GetSelectedCurrencyText()
        {
            var selected = UserDovizList.FirstOrDefault(x => x.id == SelectedDovizId);
            return selected?.adi ?? Localizer["tumu"]; // "Tümü"
        }

        /// <summary>
        /// FirstOrDefault on a tuple list returns (null, null) when the key is missing, so Label
        /// falls back to the fixed string. For custom with both dates set, the committed range is
        /// shown as dd.MM.yyyy - dd.MM.yyyy.
        /// </summary>
        private string GetSelectedDateRangeText()
        {
            var selected = DateRangeOptions.FirstOrDefault(x => x.Value == SelectedDateRange);
            if (selected.Value == "custom" && SelectedBaslangicTarihi.HasValue && SelectedBitisTarihi.HasValue)
            {
                return $"{SelectedBaslangicTarihi.Value:dd.MM.yyyy} - {SelectedBitisTarihi.Value:dd.MM.yyyy}";
            }
            return selected.Label ?? "Bugün";
        }

        /// <summary>
        /// Bypasses the debounce: it clears the pending flag, disposes the timer, then reloads at
        /// once. It sends ModelRequest as it already stands and does not copy the Selected* fields.
        /// FinancalMetrics gets a fresh object holding the three fields, not the shared instance,
        /// and is then told to refresh itself.
        /// </summary>
        private async Task RefreshDashboard()
        {
            if (!IsInitialized || IsLoading || IsUpdating) return;

            // Debounce'u iptal et ve hemen güncelle
            _hasPendingUpdate = false;
            _debounceTimer?.Dispose();

            IsUpdating = true;
            try
            {
                IsLoading = true;

                await LoadDashboardData();

                if (FinancalMetricsRef != null)
                {
                    var modelRequest = new DashboardCardInfoRequestModel
                    {
                        baslangic_tarihi = ModelRequest.baslangic_tarihi,
                        bitis_tarihi = ModelRequest.bitis_tarihi,
                        doviz_id = ModelRequest.doviz_id
                    };
                    await FinancalMetricsRef.UpdateModelRequest(modelRequest);
                    await FinancalMetricsRef.RefreshDashboard();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error refreshing dashboard: {ex.Message}");
            }
            finally
            {
                IsLoading = false;
                IsUpdating = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Sends ModelRequest to the card endpoint. Model is replaced only on the same OK and DURUM
        /// check that LoadDovizList uses; any other result or an exception is logged and the
        /// previous cards stay on screen.
        /// </summary>
        private async Task LoadDashboardData()
        {
            if (!IsInitialized) return;

            try
            {
                var response = Api.Send<DashboardCardInfoModel>(EndPoints.DashboardCard, ModelRequest);

                if (response.Status == HttpStatusCode.OK &&
                    response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.KontenjanlarListelendi))
                {
                    Model = response.Response.ICERIK ?? new();
                    // StateHasChanged followed by a short delay gives the renderer a chance to
                    // write the new cards, so the counter elements exist when JavaScript looks
                    // them up.
                    StateHasChanged();

                    await Task.Delay(50);
                    await AnimateCurrencyValues();
                }
                else
                {
                    Console.WriteLine($"API Error: Status={response.Status}, Response={response.Response?.DURUM}");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error loading dashboard data: {ex.Message}");
            }
        }

        /// <summary>
        /// For each card currency, animates the today, yesterday and percentage counters from 0
        /// through the page's animateCounterNoFormat function, passing 1500 as the last argument
        /// each time. The percentage is animated as an absolute value to match the rendered text,
        /// and the calls are awaited one after another.
        /// </summary>
        private async Task AnimateCurrencyValues()
        {
            try
            {
                var currencies = Model.DovizList?.Where(x =>
                    new[] { "USD", "EUR", "GBP", "XAU" }.Contains(x.Code)).ToList() ?? new();

                foreach (var currency in currencies)
                {
                    if (currency.ForexBuying.HasValue)
                    {
                        var todayId = $"counter-today-{currency.Code}";
                        await JSRuntime.InvokeVoidAsync("animateCounterNoFormat",
                            todayId, 0, (double)currency.ForexBuying.Value, 1500);
                    }

                    if (currency.ForexYesterdayBuying.HasValue)
                    {
                        var yesterdayId = $"counter-yesterday-{currency.Code}";
                        await JSRuntime.InvokeVoidAsync("animateCounterNoFormat",
                            yesterdayId, 0, (double)currency.ForexYesterdayBuying.Value, 1500);
                    }

                    // Yüzde farkını da aynı counter üzerinden animasyonla çalıştır
                    var percentDiff = CalculatePercentageDifference(currency.ForexYesterdayBuying, currency.ForexBuying);
                    var diffId = $"counter-diff-{currency.Code}";
                    await JSRuntime.InvokeVoidAsync("animateCounterNoFormat",
                        diffId, 0, (double)Math.Abs(percentDiff), 1500);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error animating currency values: {ex.Message}");
            }
        }

        #endregion

        #region Utility Methods

        /// <summary>
        /// Returns 0 when either value is missing or yesterday is 0, which also prevents a division
        /// by zero. The result is signed, for example 50 to 45 gives -10.
        /// </summary>
        private decimal CalculatePercentageDifference(decimal? yesterday, decimal? today)
        {
            if (!yesterday.HasValue || !today.HasValue || yesterday.Value == 0)
                return 0;

            return ((today.Value - yesterday.Value) / yesterday.Value) * 100;
        }

        /// <summary>
        /// Maps a code to the symbol shown in the card icon; any code not listed gives an empty
        /// string.
        /// </summary>
        private string GetCurrencySymbol(string code)
        {
            return code switch
            {
                "USD" => "$",
                "EUR" => "€",
                "GBP" => "£",
                "CHF" => "₣",
                "XAU" => "xau",
                _ => ""
            };
        }

        #endregion

        #region Enhanced Modern Date Picker

        /// <summary>
        /// Builds a six-week calendar for the month in CalendarViewDate, marking the active
        /// picker's working date, today, and the days between the two working dates. Days outside
        /// the shown month or after today are disabled.
        /// </summary>
        private RenderFragment RenderModernInlineCalendar()
        {
            return builder =>
            {
                var viewDate = CalendarViewDate;
                // The end date is treated as selected whenever the active picker is not start,
                // including when no picker is open.
                var selectedDate = ActiveDatePicker == "start" ? TempStartDate : TempEndDate;

                // Calendar header
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "calendar-header");

                // Previous month button
                builder.OpenElement(10, "button");
                builder.AddAttribute(11, "type", "button");
                builder.AddAttribute(12, "class", "calendar-nav-btn");
                builder.AddAttribute(13, "onclick", EventCallback.Factory.Create(this, () => NavigateCalendarMonth(-1)));
                builder.AddContent(14, "‹");
                builder.CloseElement();

                // Month/Year display
                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "class", "calendar-month-year");
                // DateTime months are 1-based while TurkishMonths is 0-based, hence the minus one.
                builder.AddContent(22, $"{TurkishMonths[viewDate.Month - 1]} {viewDate.Year}");
                builder.CloseElement();

                // Next month button
                builder.OpenElement(30, "button");
                builder.AddAttribute(31, "type", "button");
                builder.AddAttribute(32, "class", "calendar-nav-btn");
                builder.AddAttribute(33, "onclick", EventCallback.Factory.Create(this, () => NavigateCalendarMonth(1)));
                builder.AddContent(34, "›");
                builder.CloseElement();

                builder.CloseElement();

                // Calendar body
                builder.OpenElement(40, "div");
                builder.AddAttribute(41, "class", "calendar-body");

                // Weekday headers
                builder.OpenElement(50, "div");
                builder.AddAttribute(51, "class", "calendar-weekdays");
                foreach (var day in TurkishDays)
                {
                    builder.OpenElement(60, "div");
                    builder.AddAttribute(61, "class", "calendar-weekday");
                    builder.AddContent(62, day);
                    builder.CloseElement();
                }
                builder.CloseElement();

                // Calendar days
                builder.OpenElement(70, "div");
                builder.AddAttribute(71, "class", "calendar-days");

                var firstDayOfMonth = new DateTime(viewDate.Year, viewDate.Month, 1);
                // Steps back to the Monday on or before the first of the month: a month starting
                // on a Sunday goes back six days, one starting on a Monday not at all.
                var startDate = firstDayOfMonth.AddDays(-(((int)firstDayOfMonth.DayOfWeek + 6) % 7));

                // 42 cells are six full weeks, enough for any month. The worst case, a 31-day
                // month starting on a Sunday, needs 6 + 31 = 37 cells.
                for (int i = 0; i < 42; i++)
                {
                    // Declared inside the loop body, so each onclick closure captures its own date
                    // rather than the last one.
                    var currentDate = startDate.AddDays(i);
                    var isCurrentMonth = currentDate.Month == viewDate.Month;
                    var isSelected = selectedDate.HasValue && selectedDate.Value.Date == currentDate.Date;
                    var isToday = currentDate.Date == DateTime.Today;
                    var isInRange = TempStartDate.HasValue && TempEndDate.HasValue &&
                                   currentDate.Date >= TempStartDate.Value.Date &&
                                   currentDate.Date <= TempEndDate.Value.Date;

                    var cssClass = "calendar-day";
                    if (!isCurrentMonth) cssClass += " other-month";
                    if (isSelected) cssClass += " selected";
                    if (isToday) cssClass += " today";
                    // A selected day gets only the selected style, never in-range as well.
                    if (isInRange && !isSelected) cssClass += " in-range";

                    builder.OpenElement(80, "button");
                    builder.AddAttribute(81, "type", "button");
                    builder.AddAttribute(82, "class", cssClass);
                    builder.AddAttribute(83, "onclick", EventCallback.Factory.Create(this, () => SelectCalendarDate(currentDate)));

                    if (!isCurrentMonth || currentDate > DateTime.Today)
                    {
                        builder.AddAttribute(84, "disabled", true);
                    }

                    builder.AddContent(85, currentDate.Day.ToString());
                    builder.CloseElement();
                }

                builder.CloseElement(); // .calendar-days
                builder.CloseElement(); // .calendar-body
            };
        }

        #endregion

        #region Turkish Localizations

        /// <summary>
        /// Must run before the first render, because BuildRenderTree and GetSelectedDateRangeText
        /// read DateRangeOptions and the calendar indexes both arrays. The month array has twelve
        /// entries and the day array seven, matching those indexes.
        /// </summary>
        private void InitializeLocalization()
        {
            TurkishMonths = new[]
            {
        Localizer["ocak"].Value, Localizer["subat"].Value, Localizer["mart"].Value, Localizer["nisan"].Value, Localizer["mayis"].Value, Localizer["haziran"].Value
        , Localizer["temmuz"].Value, Localizer["agustos"].Value, Localizer["eylul"].Value, Localizer["ekim"].Value, Localizer["kasim"].Value, Localizer["aralik"].Value
    };

            // Pazartesi ile başlayan gün isimleri (Monday = 1 ... Sunday = 0)
            TurkishDays = new[]
            {
        Localizer["pzt"].Value, Localizer["sal"].Value, Localizer["car"].Value, Localizer["per"].Value, Localizer["cum"].Value, Localizer["cmt"].Value, Localizer["paz"].Value
    };

            // Dinamik tarih aralığı seçenekleri
            DateRangeOptions = new List<(string Value, string Label)>
    {
        ("bugun", Localizer["bugun"]),
        ("dun", Localizer["dun"]),
        ("bu_hafta", Localizer["buhafta"]),
        ("son_7_gun", Localizer["son7gun"]),
        ("son_30_gun", Localizer["son30gun"]),
        ("bu_ay", Localizer["buay"]),
        ("gecen_ay", Localizer["gecenay"]),
        ("q1", Localizer["q1"]),
        ("q2", Localizer["q2"]),
        ("q3", Localizer["q3"]),
        ("q4", Localizer["q4"]),
        ("gecen_yil", Localizer["gecenyil"]),
        ("bu_yil", Localizer["buyil"])
    };
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Disposes the debounce timer so that a timer still waiting does not start an update on a
        /// disposed component.
        /// </summary>
        public void Dispose()
        {
            _debounceTimer?.Dispose();
        }

        #endregion
    }
}
