/*
 * Displays an order report as a grid. Each load reads the date range and branch filter from the
 * desktop or mobile filter component, posts them to the report API and shows the rows that come
 * back. OnInitialized sets the default request (1 January of the current year to today, every
 * branch), the grid columns and the footer. After the first render, the component checks the
 * viewport width to pick the active view and then loads data. The request object, DataSource and
 * _activeViewSource are kept on the component and reused across loads, so each load starts from
 * the previous request values.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Enums;
using QUAVINEXModels.Models.Fatura.Tanimlamalar;
using QUAVINEXModels.Models.Filter;
using QUAVINEXModels.Models.General;
using QUAVINEXModels.Models.Rapor;
using QUAVINEXModels.Models.Rapor.Bi;
using QUAVINEXModels.Models.Rapor.Bi.BiModel;
using QUAVINEXModels.Models.Rapor.Bi.BiRequest;
using QUAVINEXModels.Models.Results;
using QUAVINEXModels.Models.Y_Grid;
using Client.Components.FilterComponent;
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
using Client.Shared;
using Client.Utilities;
using DevExpress.CodeParser;
using DevExpress.Data.Browsing.Design;
using DevExpress.Printing.Preview.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Starterkit._keenthemes.libs;
using System.Net.Mail;

namespace Client.Pages.BI.SiparisYonetimi
{
    public partial class SiparisYeterlilikRaporu : Microsoft.AspNetCore.Components.ComponentBase, Client.Components.Interface.ITabLayoutPage, System.IDisposable
    {
        #nullable disable
        /// <summary>
        /// Backing field for FooterFragment, which the tab layout reads. SetFooterButtons replaces
        /// it with a fragment holding the refresh and close buttons.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        [Inject]
        private IJSRuntime JSRuntime { get; set; }

        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; }

        [Inject]
        private PermissionManager permissionManager { get; set; }

        [Inject]
        private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

        [Inject]
        private Client.Services.MessageBoxManager messageBoxManager { get; set; }

        [Inject]
        private AuthenticationStateProvider authProvider { get; set; }

        [Inject]
        private HttpClient HttpClient { get; set; }

        [Inject]
        private TabLayoutManager TabPageManager { get; set; }

        [Inject]
        private EnumService EnumService { get; set; }

        [Inject]
        private Client.Services.DateTimeService DateTimeService { get; set; }

        [Inject]
        private IJSRuntime JsRuntime { get; set; }

        [Inject]
        private Client.Services.AuthStateMonitorService AuthMonitor { get; set; }

        [Inject]
        private Client.Services.ParametreService parametreler { get; set; }

        [Inject]
        private NavigationManager Navigation { get; set; }

        [Inject]
        private ShortcutManager ShortcutManager { get; set; }

        [Inject]
        private ApiService Api { get; set; }

        [Inject]
        private LoadingManager LoadingManager { get; set; }

        [Inject]
        private IKTTheme KTTheme { get; set; }

        public string Title { get; set; } = "Sipariş Yeterlilik Raporu";

        public string Id { get; set; } = "rapor_siparisyeterlilik";

        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;

        public ITabLayoutPage Parent { get; set; }

        public Guid GUID { get; set; }

        /// <summary>
        /// Starts true so the loading panel shows until the first load after the first render ends.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; } = true;

        public bool SinglePage => true;

        protected ToastProvider Toast { get; set; }

        protected Client.Components.General.GridViewTemplate gridView { get; set; }

        protected List<Client.Components.General.Y_Grid.GridColumnConfig> GridColumns { get; set; } = new List<Client.Components.General.Y_Grid.GridColumnConfig>();

        protected List<QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel> DataSource { get; set; } = new List<QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel>();

        protected Client.Components.Grid.YGrid<QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel> grid { get; set; }

        protected QUAVINEXModels.Models.Rapor.Bi.BiRequest.SiparisYeterlilikRaporuRequestModel request { get; set; } = new QUAVINEXModels.Models.Rapor.Bi.BiRequest.SiparisYeterlilikRaporuRequestModel();

        protected List<SubeModel> SubeListesi { get; set; } = new List<SubeModel>();

        /// <summary>
        /// Dropdown entries as branch id and display name. Key -1 is the localized "all" entry, and
        /// the API request uses the same -1 to mean every branch.
        /// </summary>
        protected List<KeyValuePair<int, string>> SubeDropdownData { get; set; } = new List<KeyValuePair<int, string>>();

        protected IEnumerable<KeyValuePair<int, string>> SelectedSubeList { get; set; } = new List<KeyValuePair<int, string>>();

        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

        public System.Collections.Generic.Dictionary<string, object> PageParameters { get; set; }

        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }

        protected SiparisYeterlilikRaporuMobil SiparisYeterlilikRaporuMobilRef { get; set; }

        public bool FromPopup { get; set; } = false;

        /// <summary>
        /// While true, a finished load does not call grid.Reload.
        /// </summary>
        protected bool ShowChart { get; set; } = false;

        // Hangi grid aktif: "mobile" veya "desktop"
        private string _activeViewSource = "desktop";

        public void Dispose()
        {
        }

        /// <summary>
        /// Sets the default range from midnight on 1 January of the current year to midnight today.
        /// The time of day is dropped from the end date by Date, so a call at 14:30 still ends the
        /// range at 00:00 of the same day.
        /// </summary>
        protected override void OnInitialized()
        {
            var today = DateTime.Now;
            request.BaslangicTarihi = new DateTime(today.Year, 1, 1);
            request.BitisTarihi = today.Date;

            // The branch list is fetched synchronously through ApiManager with the injected Api
            // service.
            SubeListesi = Client.Utilities.ApiManager.GetSubeList(Api);
            SubeDropdownData = new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(-1, Localizer["tumu"])
            };
            // The "all" entry stays first, followed by one entry per branch in the order the list
            // returned them.
            SubeDropdownData.AddRange(SubeListesi.Select(s => new KeyValuePair<int, string>(s.id, s.adi)));

            SelectedSubeList = new List<KeyValuePair<int, string>>
            {
                SubeDropdownData.First(x => x.Key == -1)
            };
            // Matches the preselected "all" entry, so the request and the dropdown agree before
            // any filter is read.
            request.Subeler = new List<int> { -1 };

            base.OnInitialized();

            // Columns and footer are prepared here so both exist when the first render happens.
            InitializeColumnConfigs();
            SetFooterButtons();
        }

        protected virtual void SetFooterButtons()
        {
            // The render tree sequence numbers 0 to 11 are fixed literals, so the two buttons keep
            // stable positions when the fragment is rendered again.
            _footerFragment = context => builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                builder.OpenComponent<QuavinexTooltipButton>(2);
                builder.AddComponentParameter(3, "TooltipText", Localizer["yenile"]);
                builder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddComponentParameter(5, "IconCssClass", "bi bi-repeat fs-4");
                builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(
                    this,
                    async () =>
                    {
                        // Refresh goes through LoadGridData, so the viewport width is checked
                        // again and the filter of whichever view is now active is used.
                        await LoadGridData();
                    }));
                builder.CloseComponent();
                builder.OpenComponent<QuavinexTooltipButton>(7);
                builder.AddComponentParameter(8, "TooltipText", Localizer["kapat"]);
                builder.AddComponentParameter(9, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddComponentParameter(10, "IconCssClass", "fas fa-times fs-4");
                builder.AddComponentParameter(11, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(
                    this,
                    async () =>
                    {
                        // The close button closes this tab only when a tab layout is available,
                        // otherwise it does nothing.
                        var page = TabPageManager.GetTabLayout();
                        if (page != null)
                            await page.ClosePage(this, true);
                    }));
                builder.CloseComponent();
                builder.CloseElement();
            };
            // Requests a render so the layout picks up the new footer fragment.
            StateHasChanged();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Rebuilds the footer after the first render as well, then triggers another
                // render.
                SetFooterButtons();

                // Hangi grid'in aktif olduğunu belirle
                await DetermineActiveViewSource();

                // The first load waits for the first render because component references such as
                // gridView and SiparisYeterlilikRaporuMobilRef are assigned only during rendering,
                // so their filter components cannot be read before it.
                await LoadGridData();
            }
            await base.OnAfterRenderAsync(firstRender);
        }

        // Aktif grid'i ekran genişliğine göre belirle
        private async Task DetermineActiveViewSource()
        {
            try
            {
                // Runs a JavaScript expression in the browser: a 767-pixel-wide window counts as
                // mobile, and a 768-pixel-wide one counts as desktop.
                var isMobile = await JSRuntime.InvokeAsync<bool>("eval", "window.innerWidth < 768");
                _activeViewSource = isMobile ? "mobile" : "desktop";
            }
            catch
            {
                // Any failure of the JavaScript call falls back to the desktop view.
                _activeViewSource = "desktop"; // Varsayılan olarak desktop
            }
        }

        // LoadGridData çağrıldığında aktif filtreyi otomatik al
        protected async Task LoadGridData()
        {
            // Aktif grid'i tespit et
            await DetermineActiveViewSource();

            Client.Components.FilterComponent.FilterComponent activeFilterComponent = null;

            // Eğer desktop aktifse, gridView'den al
            if (_activeViewSource != "mobile")
            {
                // Desktop reads the filter from the grid view template that hosts the grid.
                activeFilterComponent = gridView.filterComponent;
            }
            // Mobile ise, mobile görünümün filtresini al
            else
            {
                // When the mobile view reference is not set yet, the filter is null and
                // LoadGridDataInternal returns without loading.
                activeFilterComponent = SiparisYeterlilikRaporuMobilRef?.filterComponent;
            }

            await LoadGridDataInternal(activeFilterComponent);
        }

        protected async Task LoadGridDataInternal(Client.Components.FilterComponent.FilterComponent activeFilterComponent)
        {
            // Set before the null check so the early return below has a defined state to reset.
            LoadingPanelVisible = true;

            // Filtre bileşeni yoksa veri yüklenmez
            if (activeFilterComponent == null)
            {
                LoadingPanelVisible = false;
                return;
            }

            // Filtreleri al
            var filterList = activeFilterComponent.GetActiveFilters(false);

            // The dates change only when both range values are present. Otherwise the request
            // keeps its earlier dates, either the defaults or those from the last load. Parsing
            // uses the current culture.
            var tarihFiltre = filterList.FirstOrDefault(l => l.FilterName == "tarih");
            if (tarihFiltre != null && !string.IsNullOrEmpty(tarihFiltre.FilterValue1) && !string.IsNullOrEmpty(tarihFiltre.FilterValue2))
            {
                request.BaslangicTarihi = DateTime.Parse(tarihFiltre.FilterValue1);
                request.BitisTarihi = DateTime.Parse(tarihFiltre.FilterValue2);
            }

            var subeFiltre = filterList.FirstOrDefault(l => l.FilterName == "sube");
            if (subeFiltre != null && !string.IsNullOrEmpty(subeFiltre.FilterValue1))
            {
                // Example: the value "'3', '7', x" splits into "'3'", " '7'" and " x". Trimming
                // gives "3", "7" and "x", "x" fails TryParse, and the result is [3, 7].
                var subeIds = subeFiltre.FilterValue1
                    .Split(',')
                    .Select(x => x.Trim().Trim('\'')) // boşluk ve SQL tek tırnaklarını kaldır
                    .Where(x => int.TryParse(x, out _)) // sadece sayısal değerleri geçir
                    .Select(x => int.Parse(x)) // int listesine çevir
                    .ToList();

                // A filter that yields no numeric id falls back to -1, meaning every branch.
                request.Subeler = subeIds.Any() ? subeIds : new List<int> { -1 };
            }
            else
            {
                // Reset explicitly because request persists between loads, and an earlier branch
                // selection would otherwise stay in effect.
                request.Subeler = new List<int> { -1 };
            }

            try
            {
                // API çağrısı
                var httpClient = Api.GetHttpClient(((Client.Providers.CustomAuthStateProvider)authProvider).UserToken);
                // The cast to CustomAuthStateProvider throws if another provider is registered.
                // That exception is raised inside the try block, so it ends as an error toast.
                var endpoint = Navigation.ToAbsoluteUri(Client.Utilities.ApiHelper.BaseAddress + "/api/Bi/SiparisYeterlilikRaporu");
                // The whole request, dates and branch list alike, is sent as the JSON body.
                var jsonPayload = Newtonsoft.Json.JsonConvert.SerializeObject(request);
                var content = new System.Net.Http.StringContent(jsonPayload, System.Text.Encoding.UTF8, "application/json");

                var response = await httpClient.PostAsync(endpoint, content);

                if (response.IsSuccessStatusCode)
                {
                    var jsonResponse = await response.Content.ReadAsStringAsync();
                    var contentApi = Newtonsoft.Json.JsonConvert.DeserializeObject<QUAVINEXModels.Models.Results.ResultsModel<List<QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel>>>(jsonResponse);

                    // A missing result object or a null ICERIK gives an empty list instead of
                    // null, so the grid always has a list to bind.
                    DataSource = contentApi?.ICERIK?.ToList() ?? new List<QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel>();
                }
                else
                {
                    // A non-success status clears the rows without showing any message.
                    DataSource = new List<QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel>();
                }
            }
            catch (System.Exception ex)
            {
                // On an exception DataSource keeps the rows from the previous load. The toast
                // appears only when the Toast reference is set.
                Toast?.ShowError("Bir Sorunla karşılaştım! " + ex.Message);
            }
            finally
            {
                // Runs after success, failure and exceptions alike, so the loading panel is always
                // hidden when a load ends.
                LoadingPanelVisible = false;

                // InvokeAsync runs the render request on the component's dispatcher, since this
                // code continues after awaited calls.
                await InvokeAsync(StateHasChanged);
                // The grid reloads only when the chart is hidden and the grid reference exists.
                if (!ShowChart && grid != null)
                {
                    grid?.Reload();
                }
            }
        }

        protected async Task LoadGridDataFromMobile()
        {
            // Marks mobile as active even when no mobile filter exists. In that case nothing is
            // loaded and LoadingPanelVisible is left as it was.
            _activeViewSource = "mobile";
            // Mobile'daki aktif filterComponent'i al
            if (SiparisYeterlilikRaporuMobilRef?.filterComponent != null)
            {
                await LoadGridDataInternal(SiparisYeterlilikRaporuMobilRef.filterComponent);
            }
        }

        protected async Task LoadGridDataFromDesktop()
        {
            // With a null gridView the null-conditional passes null, so LoadGridDataInternal just
            // hides the loading panel.
            _activeViewSource = "desktop";
            await LoadGridDataInternal(gridView?.filterComponent);
        }


        /// <summary>
        /// orderIndex is post-incremented, so the seven read-only columns get order values 0
        /// through 6 in the order they are added.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var builder = new Client.Components.General.Y_Grid.GridColumnsBuilder();
            int orderIndex = 0;

            // The branch column is the only one left-aligned; the quantity and amount columns that
            // follow are right-aligned.
            builder.AddReadOnlyColumn(Localizer["sube"], "Sube", orderIndex++)
                .MinWidth(100).Width("auto");

            builder.AddReadOnlyColumn(Localizer["miktar"], "Miktar", orderIndex++)
                .MinWidth(150).Width("auto").AlignRight();

            builder.AddReadOnlyColumn(Localizer["iademiktar"], "IadeMiktar", orderIndex++)
                .MinWidth(120).Width("auto").AlignRight();

            builder.AddReadOnlyColumn(Localizer["netmiktar"], "NetMiktar", orderIndex++)
                .MinWidth(120).Width("auto").AlignRight();

            builder.AddReadOnlyColumn(Localizer["kdvharicnettutar"], "KdvHaricNetTutar", orderIndex++)
                .MinWidth(120).Width("auto").AlignRight();

            builder.AddReadOnlyColumn(Localizer["kdvtutari"], "KdvTutari", orderIndex++)
                .MinWidth(120).Width("auto").AlignRight();

            builder.AddReadOnlyColumn(Localizer["geneltutar"], "GenelTutar", orderIndex++)
                .MinWidth(120).Width("auto").AlignRight();

            GridColumns = builder.Build();
        }

        /// <summary>
        /// Expression-bodied, so each read creates a new config object. The height leaves 100
        /// pixels of the viewport for the content outside the grid.
        /// </summary>
        protected Client.Components.General.Y_Grid.GridConfig GridConfig => new Client.Components.General.Y_Grid.GridConfig
        {
            Id = "grid-siparis-yeterlilik",
            Height = "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = false,
            ShowRowContextMenu = false,
            SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.Multiple
        };
    }
}
