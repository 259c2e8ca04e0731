/*
 * Drives a paged, expandable card list and a chart toggle over a report row list that the parent
 * passes in as DataSource. The component never fetches rows itself. ApplyFiltersAndLoadData copies
 * the filter component's active values into the shared request parameter and then raises
 * OnDataLoad. Switching to the chart view with no rows raises OnDataLoad as well. Paging is done
 * in memory over DataSource. Expanded cards are tracked in a set that is cleared whenever the
 * visible slice or the view changes.
 */
using QUAVINEXModels.Models.Rapor.Bi.BiModel;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Microsoft.Extensions.Localization;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using DevExpress.Blazor;
using Client.Utilities;
using Microsoft.AspNetCore.Components.Authorization;
using System.Net.Http;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Rapor.Bi.BiRequest;

namespace Client.Pages.BI.FinansYonetimi.FinansYonetimiMobil
{
    public partial class CekSenetDurumRaporuMobil : ComponentBase
    {
        // Dependency Injections
        [Inject]
        private IJSRuntime JSRuntime { get; set; } = default!;
        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; } = default!;
        [Inject] private PermissionManager permissionManager { get; set; } = default!;
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject]
        private MessageBoxManager messageBoxManager { get; set; } = default!;

        [Inject]
        private AuthenticationStateProvider authProvider { get; set; } = default!;

        [Inject]
        private HttpClient HttpClient { get; set; } = default!;

        [Inject]
        private TabLayoutManager TabPageManager { get; set; } = default!;

        [Inject]
        private EnumService EnumService { get; set; } = default!;

        [Inject]
        private DateTimeService DateTimeService { get; set; } = default!;
        [Inject]
        private IJSRuntime JsRuntime { get; set; } = default!;
        [Inject]
        private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject]
        private ParametreService parametreler { get; set; } = default!;

        [Inject] NavigationManager Navigation { get; set; } = default!;

        [Inject]
        private ShortcutManager ShortcutManager { get; set; } = default!;

        [Inject]
        private ApiService Api { get; set; } = default!;

        [Inject] private LoadingManager LoadingManager { get; set; } = default!;

        [Inject]
        private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; } = default!;

        // Parameters
        [Parameter] public List<QUAVINEXModels.Models.Rapor.Bi.BiModel.CekSenetDurumuModel> DataSource { get; set; } =
            new List<QUAVINEXModels.Models.Rapor.Bi.BiModel.CekSenetDurumuModel>();
        /// <summary>
        /// ApplyFiltersAndLoadData writes into this instance in place before raising OnDataLoad. A
        /// handler sees the new values only if it reads this same object, and fields whose filter
        /// is inactive keep their earlier values.
        /// </summary>
        [Parameter] public QUAVINEXModels.Models.Rapor.Bi.BiRequest.CekSenetDurumuRequestModel request { get; set; } =
            new QUAVINEXModels.Models.Rapor.Bi.BiRequest.CekSenetDurumuRequestModel();

        [Parameter] public List<KeyValuePair<int, string>> CariDropdownData { get; set; } = new List<KeyValuePair<int, string>>();
        [Parameter] public IEnumerable<KeyValuePair<int, string>> SelectedCariList { get; set; } = new List<KeyValuePair<int, string>>();

        [Parameter] public List<KeyValuePair<int, string>> SubeDropdownData { get; set; } = new List<KeyValuePair<int, string>>();
        [Parameter] public IEnumerable<KeyValuePair<int, string>> SelectedSubeList { get; set; } = new List<KeyValuePair<int, string>>();

        [Parameter] public List<KeyValuePair<int, string>> DurumDropdownData { get; set; } = new List<KeyValuePair<int, string>>();
        [Parameter] public IEnumerable<KeyValuePair<int, string>> SelectedDurumList { get; set; } = new List<KeyValuePair<int, string>>();

        [Parameter] public List<KeyValuePair<int, string>> TurDropdownData { get; set; } = new List<KeyValuePair<int, string>>();
        [Parameter] public List<KeyValuePair<int, string>> TarihTuruDropdownData { get; set; } = new List<KeyValuePair<int, string>>();
        /// <summary>
        /// Filtering and the empty-chart toggle both hand loading to this callback, and both skip
        /// it when no handler is bound.
        /// </summary>
        [Parameter] public EventCallback OnDataLoad { get; set; }

        // State Properties
        private HashSet<QUAVINEXModels.Models.Rapor.Bi.BiModel.CekSenetDurumuModel> expandedItems = new HashSet<QUAVINEXModels.Models.Rapor.Bi.BiModel.CekSenetDurumuModel>();
        /// <summary>
        /// A fresh 32-character hex GUID without hyphens, different for each component instance.
        /// </summary>
        private string uniqueId = Guid.NewGuid().ToString("N");
        /// <summary>
        /// Page numbers are 1-based, and the 10-row default below applies until the user picks
        /// another size.
        /// </summary>
        private int currentPage = 1;
        private int pageSize = 10;
        private bool LoadingPanelVisible { get; set; } = false;
        private bool ShowChart { get; set; } = false;

        // COMPUTED PROPERTIES
        private int totalRowCount => DataSource?.Count ?? 0;
        /// <summary>
        /// For example, 23 rows at size 10 gives ceil(2.3) = 3 pages; with no rows the count is 1,
        /// so page 1 is always in range.
        /// </summary>
        private int totalPages => totalRowCount <= 0 ? 1 : (int)Math.Ceiling((double)totalRowCount / pageSize);
        private List<QUAVINEXModels.Models.Rapor.Bi.BiModel.CekSenetDurumuModel> PagedDataList
        {
            get
            {
                if (DataSource == null || !DataSource.Any())
                    return new List<QUAVINEXModels.Models.Rapor.Bi.BiModel.CekSenetDurumuModel>();

                // Page 3 at size 10 skips 20 rows and takes up to 10, which yields rows 21–23 of a
                // 23-row list.
                return DataSource
                    .Skip((currentPage - 1) * pageSize)
                    .Take(pageSize)
                    .ToList();
            }
        }

        public string gridId { get; set; } = "cek-senet-durumu-mobil";
        public string pageId { get; set; } = "rapor_ceksenetdurumu_mobil";
        public Client.Components.FilterComponent.FilterComponent filterComponent { get; set; }

        protected override async Task OnParametersSetAsync()
        {
            // Data geldiğinde loading'i kapat
            if (DataSource != null && DataSource.Any())
            {
                // Only a non-empty data set hides the spinner here. An empty result leaves it as
                // it is until SetLoading or RefreshData changes it.
                LoadingPanelVisible = false;
            }

            await base.OnParametersSetAsync();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // The first render needs no setup, so this completes without work.
            if (firstRender)
            {
                await Task.CompletedTask;
            }
        }

        // FILTER METHODS
        private async Task ApplyFiltersAndLoadData()
        {
            // Without a bound filter component, nothing is copied into the request and OnDataLoad
            // is not raised.
            if (filterComponent == null) return;

            var filters = filterComponent.GetActiveFilters(false);

            // Tarih filtreleri
            var tarihFilter = filters.FirstOrDefault(l => l.FilterName == "tarih");
            // The date range is applied only when both bounds are present. DateTime.Parse uses the
            // current culture and throws on text it cannot read.
            if (tarihFilter != null && !string.IsNullOrEmpty(tarihFilter.FilterValue1) &&
                !string.IsNullOrEmpty(tarihFilter.FilterValue2))
            {
                request.BaslangicTarihi = DateTime.Parse(tarihFilter.FilterValue1);
                request.BitisTarihi = DateTime.Parse(tarihFilter.FilterValue2);
            }

            // Tarih türü filtresi
            var tarihTuruFilter = filters.FirstOrDefault(l => l.FilterName == "tarihturu");
            if (tarihTuruFilter != null && !string.IsNullOrEmpty(tarihTuruFilter.FilterValue1))
            {
                // Values may arrive quoted, so "'2'" becomes "2". byte.TryParse rejects
                // non-numeric text or anything above 255, and the previous TarihTuru is then kept.
                var cleanValue = tarihTuruFilter.FilterValue1.Trim().Trim('\'');
                if (byte.TryParse(cleanValue, out byte tarihTuru))
                {
                    request.TarihTuru = tarihTuru;
                }
            }

            // Tür filtresi
            var turFilter = filters.FirstOrDefault(l => l.FilterName == "tur");
            if (turFilter != null && !string.IsNullOrEmpty(turFilter.FilterValue1))
            {
                var cleanValue = turFilter.FilterValue1.Trim().Trim('\'');
                // The same quote stripping and byte parsing as the date-type filter, so an
                // unparsable value leaves Tur unchanged.
                if (byte.TryParse(cleanValue, out byte tur))
                {
                    request.Tur = tur;
                }
            }

            // Durum filtresi
            var durumFilter = filters.FirstOrDefault(l => l.FilterName == "durum");
            if (durumFilter != null && !string.IsNullOrEmpty(durumFilter.FilterValue1))
            {
                // Splits a comma list and keeps only integer items: "'1', '3',x" becomes [1, 3].
                request.Durum = durumFilter.FilterValue1
                    .Split(',', StringSplitOptions.None)
                    .Select(x => x.Trim().Trim('\''))
                    .Where(x => int.TryParse(x, out _))
                    .Select(x => int.Parse(x))
                    .ToList();
                // If no item parses, the list is set to [-1] rather than left empty.
                if (!request.Durum.Any()) request.Durum = new List<int> { -1 };
            }

            // Cari filtresi
            var cariFilter = filters.FirstOrDefault(l => l.FilterName == "cari");
            if (cariFilter != null && !string.IsNullOrEmpty(cariFilter.FilterValue1))
            {
                // Same parsing as the status list: quotes and spaces are trimmed, non-integers are
                // dropped, and [-1] replaces an empty result.
                request.Cariler = cariFilter.FilterValue1
                    .Split(',', StringSplitOptions.None)
                    .Select(x => x.Trim().Trim('\''))
                    .Where(x => int.TryParse(x, out _))
                    .Select(x => int.Parse(x))
                    .ToList();
                if (!request.Cariler.Any()) request.Cariler = new List<int> { -1 };
            }

            // Şube filtresi
            var subeFilter = filters.FirstOrDefault(l => l.FilterName == "sube");
            if (subeFilter != null && !string.IsNullOrEmpty(subeFilter.FilterValue1))
            {
                // Same parsing and [-1] replacement as the other list filters.
                request.Subeler = subeFilter.FilterValue1
                    .Split(',', StringSplitOptions.None)
                    .Select(x => x.Trim().Trim('\''))
                    .Where(x => int.TryParse(x, out _))
                    .Select(x => int.Parse(x))
                    .ToList();
                if (!request.Subeler.Any()) request.Subeler = new List<int> { -1 };
            }

            // The callback runs only after every filter field has been written, so the handler
            // sees the complete request.
            if (OnDataLoad.HasDelegate)
            {
                await OnDataLoad.InvokeAsync();
            }
        }

        // DURUM TEXT BELİRLEYİCİ
        private string GetDurumText(int durumId)
        {
            // Ids 0–7 map to localized labels. Any other id falls back to its number as text, so 9
            // shows as "9".
            return durumId switch
            {
                0 => Localizer["portfoyde"],
                1 => Localizer["tahsilde"],
                2 => Localizer["tahsiledildi"],
                3 => Localizer["cirolandi"],
                4 => Localizer["iadeedildi"],
                5 => Localizer["karsiliksiz"],
                6 => Localizer["protestolu"],
                7 => Localizer["teminat"],
                _ => durumId.ToString()
            };
        }

        // VIEW TOGGLE
        private async Task ToggleView(bool showChart)
        {
            ShowChart = showChart;
            // Cards expanded in one view are dropped so they do not carry over into the other.
            expandedItems.Clear();

            if (showChart) // Chart'a geçerken veri kontrolü
            {
                // Data yoksa veya boşsa verileri yükle
                if (DataSource == null || !DataSource.Any())
                {
                    // The spinner is turned on and rendered before the callback is awaited, so it
                    // stays visible during the load. OnParametersSetAsync hides it once rows
                    // arrive.
                    LoadingPanelVisible = true;
                    await InvokeAsync(StateHasChanged);

                    if (OnDataLoad.HasDelegate)
                    {
                        await OnDataLoad.InvokeAsync();
                    }
                }
            }

            // Renders the new view even when no load was needed, as in the list view or a chart
            // with existing rows.
            await InvokeAsync(StateHasChanged);
        }

        // CARD METHODS
        private bool IsExpanded(QUAVINEXModels.Models.Rapor.Bi.BiModel.CekSenetDurumuModel item) => expandedItems.Contains(item);

        /// <summary>
        /// Called from a card's click handler on the renderer's context, so StateHasChanged is
        /// called directly.
        /// </summary>
        private void ToggleExpand(QUAVINEXModels.Models.Rapor.Bi.BiModel.CekSenetDurumuModel item)
        {
            if (expandedItems.Contains(item))
                expandedItems.Remove(item);
            else
                expandedItems.Add(item);
            StateHasChanged();
        }

        // FILTER COUNT
        private int GetActiveFilterCount() => filterComponent?.GetActiveFilters(false).Count ?? 0;

        // PAGINATION METHODS

        private async Task ChangePage(int newPage)
        {
            // Ignores pages outside 1..totalPages and the current page. With 3 pages,
            // ChangePage(4) or ChangePage(0) does nothing.
            if (newPage < 1 || newPage > totalPages || newPage == currentPage) return;
            currentPage = newPage;
            expandedItems.Clear();
            await InvokeAsync(StateHasChanged);
        }

        private async Task OnPageSizeChanged(ChangeEventArgs e)
        {
            // A value that does not parse as an integer leaves the page size unchanged.
            if (int.TryParse(e.Value?.ToString(), out int newSize))
            {
                pageSize = newSize;
                // Returns to page 1, because the old page number may be past the end at the new
                // size: page 3 at size 10 does not exist at size 25 with 23 rows.
                currentPage = 1;
                expandedItems.Clear();
                await InvokeAsync(StateHasChanged);
            }
        }
        /// <summary>
        /// Public so the parent can show or hide the spinner around its own loading work.
        /// </summary>
        public async Task SetLoading(bool loading)
        {
            LoadingPanelVisible = loading;
            await InvokeAsync(StateHasChanged);
        }

        // Data yenileme için method
        public async Task RefreshData()
        {
            // Resets paging, expansions and the spinner and re-renders without fetching. New rows
            // have to come through DataSource.
            currentPage = 1;
            expandedItems.Clear();
            LoadingPanelVisible = false;
            await InvokeAsync(StateHasChanged);
        }
    }
}
