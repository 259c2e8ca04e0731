/*
 * Shows rows of AlacaklilarHesapDurumRaporuModel in a paged, expandable mobile list, with the rows
 * and filter option lists supplied by a parent component. Reloading is left to the parent.
 * ApplyFiltersAndLoadData copies the FilterComponent's active filters into the shared request
 * object and then raises OnDataLoad. Paging is done in memory over DataSource. Paging, page-size
 * changes, view switches and RefreshData all reset the expanded set. The loading panel is set by
 * SetLoading or ToggleView and is hidden when parameters arrive with rows or when RefreshData
 * runs.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Rapor.Bi.BiModel;
using QUAVINEXModels.Models.Rapor.Bi.BiRequest;
using Client.Components.FilterComponent;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Blazor.Reporting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Data;
using static QUAVINEXModels.Models.Rapor.Bi.BiRequest.AlacaklilarHesapDurumRaporuRequestModel;

namespace Client.Pages.BI.FinansYonetimi.FinansYonetimiMobil
{
    public partial class AlacaklilarHesapDurumuMobil : ComponentBase
    {
        #region Inject Services
        [Inject] private IJSRuntime JSRuntime { get; set; }
        [Inject] IStringLocalizer<Components.Resources.Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private Client.Services.MessageBoxManager messageBoxManager { get; set; }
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
        #endregion

        #region Parameters
        /// <summary>
        /// No data is fetched here. ApplyFiltersAndLoadData and ToggleView invoke this callback,
        /// and each call is skipped when no handler is bound.
        /// </summary>
        [Parameter] public EventCallback OnDataLoad { get; set; }
        [Parameter] public List<AlacaklilarHesapDurumRaporuModel> DataSource { get; set; } = new();
        /// <summary>
        /// ApplyFiltersAndLoadData writes the filter selections into this object's properties just
        /// before OnDataLoad is raised.
        /// </summary>
        [Parameter] public AlacaklilarHesapDurumRaporuRequestModel request { get; set; } = new();
        [Parameter] public List<KeyValuePair<int, string>> CariDropdownData { get; set; } = new();
        [Parameter] public IEnumerable<KeyValuePair<int, string>> SelectedCariList { get; set; } = new List<KeyValuePair<int, string>>();
        [Parameter] public List<KeyValuePair<int, string>> PersonelDropdownData { get; set; } = new();
        [Parameter] public IEnumerable<KeyValuePair<int, string>> SelectedPersonelList { get; set; } = new List<KeyValuePair<int, string>>();
        [Parameter] public List<KeyValuePair<int, string>> SubeDropdownData { get; set; } = new();
        [Parameter] public IEnumerable<KeyValuePair<int, string>> SelectedSubeList { get; set; } = new List<KeyValuePair<int, string>>();
        [Parameter] public List<KeyValuePair<int, string>> HesapTuruDropdownData { get; set; } = new();
        [Parameter] public IEnumerable<KeyValuePair<int, string>> SelectedHesapTuruList { get; set; } = new List<KeyValuePair<int, string>>();
        [Parameter] public List<KeyValuePair<int, string>> HesapGrubuDropdownData { get; set; } = new();
        [Parameter] public IEnumerable<KeyValuePair<int, string>> SelectedHesapGrubuList { get; set; } = new List<KeyValuePair<int, string>>();
        [Parameter] public List<KeyValuePair<int, string>> HesapDurumuDropdownData { get; set; } = new();
        #endregion

        #region State
        /// <summary>
        /// Holds the rows currently drawn expanded. It is cleared whenever the set of visible rows
        /// can change, so expansion never carries over to rows on another page or view.
        /// </summary>
        private HashSet<AlacaklilarHesapDurumRaporuModel> expandedItems = new();
        public FilterComponent filterComponent { get; set; }
        private string uniqueId = Guid.NewGuid().ToString("N");
        private bool LoadingPanelVisible { get; set; } = false;
        private bool ShowChart { get; set; } = false;
        /// <summary>
        /// The page index is 1-based. ChangePage keeps it between 1 and totalPages.
        /// </summary>
        private int currentPage = 1;
        private int pageSize = 10;
        private int totalRowCount => DataSource?.Count ?? 0;
        /// <summary>
        /// For example, 23 rows at pageSize 10 give Ceiling(2.3) = 3 pages. With no rows the result
        /// is 1, so the pager still shows a single page.
        /// </summary>
        private int totalPages => totalRowCount > 0 ? (int)Math.Ceiling((double)totalRowCount / pageSize) : 1;

        private List<AlacaklilarHesapDurumRaporuModel> PagedDataList
        {
            get
            {
                if (DataSource == null || !DataSource.Any())
                    return new List<AlacaklilarHesapDurumRaporuModel>();
                // Page 3 at size 10 skips 20 rows and takes up to 10, so with 23 rows it returns
                // 3. If DataSource shrinks while currentPage is past its end, this returns an
                // empty list until the page is reset.
                return DataSource.Skip((currentPage - 1) * pageSize).Take(pageSize).ToList();
            }
        }
        #endregion

        public string gridId { get; set; } = "alacaklilar-hesap-durumu-mobil";
        public string pageId { get; set; } = "rapor_alacaklilarhesapdurumu_mobil";

        /// <summary>
        /// The panel is hidden only when rows have arrived. An empty or null DataSource leaves
        /// LoadingPanelVisible as it was.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            if (DataSource != null && DataSource.Any())
                LoadingPanelVisible = false;
            await base.OnParametersSetAsync();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
                await Task.CompletedTask;
        }

        /// <summary>
        /// Returns without raising OnDataLoad when filterComponent is null, so no reload happens in
        /// that case.
        /// </summary>
        private async Task ApplyFiltersAndLoadData()
        {
            if (filterComponent == null) return;
            var activeFilters = filterComponent.GetActiveFilters();

            // Each list filter arrives as one comma-separated string whose items may be quoted.
            // For example, "'3', '7',x" is trimmed and unquoted, "x" fails TryParse, and the
            // result is [3, 7].
            var hesapFilter = activeFilters.FirstOrDefault(l => l.FilterName == "hesapturu");
            if (hesapFilter != null && !string.IsNullOrEmpty(hesapFilter.FilterValue1))
            {
                List<int> selectedHesapTurleri = hesapFilter.FilterValue1
                    .Split(',')
                    .Select(x => x.Trim().Trim('\''))
                    .Where(x => int.TryParse(x, out _))
                    .Select(x => int.Parse(x))
                    .ToList();
                // If nothing in the string parses, { -1 } is sent instead of an empty list. When
                // the filter is absent or its value empty, this block is skipped and the earlier
                // value in request stays in place.
                request.HesapTuru = selectedHesapTurleri.Any() ? selectedHesapTurleri : new List<int> { -1 };
            }

            var cariFilter = activeFilters.FirstOrDefault(l => l.FilterName == "cari");
            if (cariFilter != null && !string.IsNullOrEmpty(cariFilter.FilterValue1))
            {
                List<int> selectedCariIds = cariFilter.FilterValue1
                    .Split(',')
                    .Select(x => x.Trim().Trim('\''))
                    .Where(x => int.TryParse(x, out _))
                    .Select(x => int.Parse(x))
                    .ToList();
                // Same parsing as the account-type filter, applied to the "cari" filter and stored
                // in request.Cariler.
                request.Cariler = selectedCariIds.Any() ? selectedCariIds : new List<int> { -1 };
            }

            var personelFilter = activeFilters.FirstOrDefault(l => l.FilterName == "personel");
            if (personelFilter != null && !string.IsNullOrEmpty(personelFilter.FilterValue1))
            {
                List<int> selectedPersonelIds = personelFilter.FilterValue1
                    .Split(',')
                    .Select(x => x.Trim().Trim('\''))
                    .Where(x => int.TryParse(x, out _))
                    .Select(x => int.Parse(x))
                    .ToList();
                // Same pattern for "personel", with { -1 } when no item parses.
                request.Personeller = selectedPersonelIds.Any() ? selectedPersonelIds : new List<int> { -1 };
            }

            var hesapGrubuFilter = activeFilters.FirstOrDefault(l => l.FilterName == "hesapgrubu");
            if (hesapGrubuFilter != null && !string.IsNullOrEmpty(hesapGrubuFilter.FilterValue1))
            {
                List<int> selectedHesapGruplari = hesapGrubuFilter.FilterValue1
                    .Split(',')
                    .Select(x => x.Trim().Trim('\''))
                    .Where(x => int.TryParse(x, out _))
                    .Select(x => int.Parse(x))
                    .ToList();
                // Same pattern for "hesapgrubu", stored in request.HesapGrubu.
                request.HesapGrubu = selectedHesapGruplari.Any() ? selectedHesapGruplari : new List<int> { -1 };
            }

            var hesapDurumuFilter = activeFilters.FirstOrDefault(l => l.FilterName == "hesapdurumu");
            if (hesapDurumuFilter != null && !string.IsNullOrEmpty(hesapDurumuFilter.FilterValue1))
            {
                // This filter holds a single value and is not split, so "'2'" becomes 2. A value
                // that does not parse leaves request.HesapDurumu unchanged.
                var hesapDurumStr = hesapDurumuFilter.FilterValue1.Trim().Trim('\'');
                if (int.TryParse(hesapDurumStr, out int selectedHesapDurumu))
                    request.HesapDurumu = selectedHesapDurumu;
            }

            var subeFilter = activeFilters.FirstOrDefault(l => l.FilterName == "sube");
            if (subeFilter != null && !string.IsNullOrEmpty(subeFilter.FilterValue1))
            {
                List<int> selectedSubeIds = subeFilter.FilterValue1
                    .Split(',')
                    .Select(x => x.Trim().Trim('\''))
                    .Where(x => int.TryParse(x, out _))
                    .Select(x => int.Parse(x))
                    .ToList();
                // Same list pattern for "sube", stored in request.Subeler.
                request.Subeler = selectedSubeIds.Any() ? selectedSubeIds : new List<int> { -1 };
            }

            // Raised only after all filters are copied, so the handler sees the complete request.
            if (OnDataLoad.HasDelegate)
                await OnDataLoad.InvokeAsync();
        }

        /// <summary>
        /// Switches between the list and the chart. Expansion is cleared because the visible rows
        /// change with the view.
        /// </summary>
        private async Task ToggleView(bool showChart)
        {
            ShowChart = showChart;
            expandedItems.Clear();

            if (showChart)
            {
                if (DataSource == null || !DataSource.Any())
                {
                    // The panel is shown and rendered before awaiting OnDataLoad, so it stays
                    // visible while the handler runs. Switching to the chart with rows already
                    // present triggers no reload.
                    LoadingPanelVisible = true;
                    await InvokeAsync(StateHasChanged);
                    if (OnDataLoad.HasDelegate)
                        await OnDataLoad.InvokeAsync();
                }
            }

            // Renders again after any reload, so the view reflects ShowChart and the latest
            // DataSource.
            await InvokeAsync(StateHasChanged);
        }

        private bool IsExpanded(AlacaklilarHesapDurumRaporuModel item) => expandedItems.Contains(item);

        /// <summary>
        /// Adds the row to expandedItems or removes it, then re-renders synchronously because this
        /// handler does not await.
        /// </summary>
        private void ToggleExpand(AlacaklilarHesapDurumRaporuModel item)
        {
            if (expandedItems.Contains(item))
                expandedItems.Remove(item);
            else
                expandedItems.Add(item);
            StateHasChanged();
        }

        /// <summary>
        /// Reports 0 when filterComponent is null. Otherwise it counts the active filters afresh on
        /// every call.
        /// </summary>
        private int GetActiveFilterCount() => filterComponent == null ? 0 : filterComponent.GetActiveFilters().Count;

        private async Task ChangePage(int newPage)
        {
            // Ignores pages outside 1..totalPages and the page already shown, so these cause no
            // re-render and keep the expanded rows.
            if (newPage < 1 || newPage > totalPages || newPage == currentPage) return;
            currentPage = newPage;
            expandedItems.Clear();
            await InvokeAsync(StateHasChanged);
        }

        private async Task OnPageSizeChanged(ChangeEventArgs e)
        {
            // Only a value that parses as an int changes the size. The page returns to 1 because
            // the old index may not exist at the new size. For example, page 3 at size 10 does not
            // exist at size 50 with 23 rows.
            if (int.TryParse(e.Value?.ToString(), out int newSize))
            {
                pageSize = newSize;
                currentPage = 1;
                expandedItems.Clear();
                await InvokeAsync(StateHasChanged);
            }
        }

        /// <summary>
        /// Lets the parent show or hide the panel around its own load and forces a render either
        /// way.
        /// </summary>
        public async Task SetLoading(bool loading)
        {
            LoadingPanelVisible = loading;
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Returns to the first page, clears expansion and hides the panel, so a new DataSource is
        /// always shown from its start.
        /// </summary>
        public async Task RefreshData()
        {
            currentPage = 1;
            expandedItems.Clear();
            LoadingPanelVisible = false;
            await InvokeAsync(StateHasChanged);
        }
    }
}
