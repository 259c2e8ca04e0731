/*
 * A mobile report component for branch-based sales. It shows rows supplied by its parent page,
 * splits them into pages in memory, lets rows expand, and switches between a list view and a chart
 * view. It never fetches data itself. ApplyFiltersAndLoadData copies the filter values into the
 * request parameter and then raises OnDataLoad. The parent then fills DataSource, and
 * OnParametersSetAsync hides the loading panel once rows arrive. Changing the page, the page size
 * or the view clears the expanded rows, and the parent can call SetLoading and RefreshData
 * directly.
 */
#nullable disable
#pragma warning disable 1591

namespace Client.Pages.BI.SatisYonetimi.SatisYonetimiMobil
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.ComponentModel.DataAnnotations;
    using System.Security.Claims;
    using System.Net.Http;
    using Microsoft.AspNetCore;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Authorization;
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.AspNetCore.Routing;
    using Microsoft.AspNetCore.Http;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.Extensions.Localization;
    using Microsoft.Extensions.ObjectPool;
    using Microsoft.AspNetCore.Components.Forms;  
    using Microsoft.Extensions.Http; 
    using Microsoft.JSInterop;
    using QUAVINEXModels.Models;
    using QUAVINEXModels.Models.Api;
    using QUAVINEXModels.Models.Common;
    using QUAVINEXModels.Enum;
    using QUAVINEXModels.Extension;
    using QUAVINEXModels.Models.Db;
    using Client.Components.Utilities;
    using DevExpress.Blazor;
    using Client.Utilities;
    using QUAVINEXModels.ComplexModel;
    using QUAVINEXModels.Response;
    using Client.Components.FilterComponent;
    using QUAVINEXModels.Models.Rapor.Bi.BiModel;
    using QUAVINEXModels.Models.Rapor.Bi.BiRequest;

    public partial class IsyeriBazliSatisRaporuMobil : ComponentBase
    {
                // Inject Services
        [Inject] private IJSRuntime JSRuntime { get; set; } = default!;
        [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; } = default!; 
        [Inject] private PermissionManager permissionManager { get; set; } = default!; 
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = default!; 
        [Inject] private Client.Services.MessageBoxManager messageBoxManager { get; set; } = default!;
        [Inject] private AuthenticationStateProvider authProvider { get; set; } = default!;   
        [Inject] private HttpClient HttpClient { get; set; } = default!;
        [Inject] private TabLayoutManager TabPageManager { get; set; } = default!;
        [Inject] private Client.Services.EnumService EnumService { get; set; } = default!;  
        [Inject] private Client.Services.DateTimeService DateTimeService { get; set; } = default!;
        [Inject] private IJSRuntime JsRuntime { get; set; } = default!;
        [Inject] private Client.Services.AuthStateMonitorService AuthMonitor { get; set; } = default!;
        [Inject] private Client.Services.ParametreService parametreler { get; set; } = default!; 
        [Inject] private Microsoft.AspNetCore.Components.NavigationManager Navigation { get; set; } = default!;
        [Inject] private ShortcutManager ShortcutManager { get; set; } = default!;
        [Inject] private Client.Services.ApiService Api { get; set; } = default!; 
        [Inject] private Client.Services.LoadingManager LoadingManager { get; set; } = default!;
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; } = default!;

        [Parameter] public EventCallback<DateTime> OnBaslangicTarihiChanged { get; set; }
        [Parameter] public EventCallback<DateTime> OnBitisTarihiChanged { get; set; }
        [Parameter] public List<IsyeriBazliSatisRaporuModel> DataSource { get; set; } = new();
        /// <summary>
        /// ApplyFiltersAndLoadData writes the date range and branch list into this object before
        /// raising OnDataLoad, so the parent's handler reads the updated values from here.
        /// </summary>
        [Parameter] public IsyeriBazliSatisRaporuRequestModel request { get; set; } = new();
        [Parameter] public EventCallback<IEnumerable<KeyValuePair<int, string>>> OnSubeChanged { get; set; }
        [Parameter] public EventCallback OnClearFilters { get; set; }
        [Parameter] public EventCallback OnDataLoad { get; set; }
        [Parameter] public List<KeyValuePair<int, string>> SubeDropdownData { get; set; } = new List<KeyValuePair<int, string>>();
        [Parameter] public IEnumerable<KeyValuePair<int, string>> SelectedSubeList { get; set; } = new List<KeyValuePair<int, string>>();
        
        /// <summary>
        /// Holds the rows that are currently expanded, matched by the model's equality. Every page,
        /// page-size or view change clears it, so an expanded row does not stay in the set after it
        /// leaves the screen.
        /// </summary>
        private HashSet<QUAVINEXModels.Models.Rapor.Bi.BiModel.IsyeriBazliSatisRaporuModel> expandedItems = new HashSet<QUAVINEXModels.Models.Rapor.Bi.BiModel.IsyeriBazliSatisRaporuModel>();
        public FilterComponent? filterComponent { get; set; } 
        
        // Unique ID for the element ids of this component instance
        private string uniqueId = System.Guid.NewGuid().ToString("N");
        
        // Loading state
        private bool LoadingPanelVisible { get; set; } = false;
        
        // View Toggle State
        private bool ShowChart { get; set; } = false;
        
        // Grid identifier
        public string gridId { get; set; } = "isyeri-bazli-satis-mobil";
        
        // Page identifier
        public string pageId { get; set; } = "rapor_subebazlisatis_mobil";
        
        // Pagination state
        private int currentPage = 1;
        /// <summary>
        /// Starts at 10 rows and is replaced by OnPageSizeChanged when the user picks another size.
        /// </summary>
        private int pageSize = 10;
         
        // Computed properties
        private int totalRowCount => DataSource?.Count ?? 0;
        /// <summary>
        /// For example, 23 rows at 10 per page gives Math.Ceiling(2.3) = 3 pages. With no rows the
        /// count stays at 1, so the pager still shows page 1 of 1.
        /// </summary>
        private int totalPages => totalRowCount > 0 ? (int)Math.Ceiling((double)totalRowCount / pageSize) : 1;
        
        // Parameter set handler - clear loading when data arrives
        protected override async Task OnParametersSetAsync()
        {
            // Clear loading panel when DataSource becomes available
            if (DataSource != null && DataSource.Any())
            {
                // The panel is cleared only when rows are present. An empty result leaves
                // LoadingPanelVisible as it was, unless SetLoading or RefreshData resets it.
                LoadingPanelVisible = false;
            }
            
            // Runs after the loading flag is updated so the base lifecycle works on the settled
            // state.
            await base.OnParametersSetAsync();
        }
        
        // After render - just complete normal rendering, no forced loading
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Nothing is loaded on the first render; loading waits until a filter is applied or
            // the chart view is opened.
            if (firstRender)
            {
                // Just complete first render normally
                // Data will be loaded via OnDataLoad callback when page calls it
                await Task.CompletedTask;
            }
        }

        private async Task ApplyFiltersAndLoadData()
        {
            // Without a filter component there are no filter values to read, so no load is raised.
            if (filterComponent == null) return;
            var activeFilters = filterComponent.GetActiveFilters(false);
            var dateFilter = activeFilters.FirstOrDefault(l => l.FilterName == "tarih");
            // Both dates must be present. Otherwise the request keeps its previous range.
            // DateTime.Parse uses the current culture and throws if either value cannot be parsed.
            if (dateFilter != null && !string.IsNullOrEmpty(dateFilter.FilterValue1) && !string.IsNullOrEmpty(dateFilter.FilterValue2))
            {
                request.BaslangicTarihi = DateTime.Parse(dateFilter.FilterValue1);
                request.BitisTarihi = DateTime.Parse(dateFilter.FilterValue2);
            }
            // The branch filter value is a single comma-separated string of ids.
            var subeFilter = activeFilters.FirstOrDefault(l => l.FilterName == "sube");
            if (subeFilter != null && !string.IsNullOrEmpty(subeFilter.FilterValue1))
            {
                // For example, "'3', '7',x" splits into "'3'", " '7'" and "x". Trimming spaces and
                // single quotes gives "3", "7" and "x", and the TryParse filter drops "x", leaving
                // [3, 7].
                var subeIds = subeFilter.FilterValue1.Split(',').Select(x => x.Trim().Trim('\'')).Where(x => int.TryParse(x, out _)).Select(x => int.Parse(x)).ToList();
                // If no valid id remains, the request uses a single -1 entry, the same value sent
                // when no branch filter is active at all.
                request.Subeler = subeIds.Any() ? subeIds : new List<int> { -1 };
            }
            else
            {
                request.Subeler = new List<int> { -1 };
            }
            // The load only happens if the parent subscribed; otherwise the request is updated but
            // no data is fetched.
            if (OnDataLoad.HasDelegate)
            {
                await OnDataLoad.InvokeAsync();
            }
        }

        private async Task ToggleView(bool showChart)
        {
            ShowChart = showChart;
            // Expanded rows are cleared on every view switch.
            expandedItems.Clear();
            if (showChart)
            {
                // Opening the chart with no rows triggers a load. Returning to the list, or
                // opening the chart when rows already exist, does not.
                if (DataSource == null || !DataSource.Any())
                {
                    LoadingPanelVisible = true;
                    // Rendering before awaiting the load makes the loading panel visible while the
                    // parent fetches.
                    await InvokeAsync(StateHasChanged);
                    if (OnDataLoad.HasDelegate)
                    {
                        await OnDataLoad.InvokeAsync();
                    }
                }
            }
            // A final render shows the new view even when no load was needed.
            await InvokeAsync(StateHasChanged);
        }

        private bool IsExpanded(QUAVINEXModels.Models.Rapor.Bi.BiModel.IsyeriBazliSatisRaporuModel item) => expandedItems.Contains(item);

        private void ToggleExpand(QUAVINEXModels.Models.Rapor.Bi.BiModel.IsyeriBazliSatisRaporuModel item)
        {
            if (expandedItems.Contains(item))
                expandedItems.Remove(item);
            else
                expandedItems.Add(item);
            // Called from a row click, so the component renders directly without InvokeAsync.
            StateHasChanged();
        }

        /// <summary>
        /// Returns 0 while the filter component reference has not been set.
        /// </summary>
        private int GetActiveFilterCount() => filterComponent?.GetActiveFilters(false).Count ?? 0;
        
        /// <summary>
        /// Get paginated data
        /// </summary>
        private List<QUAVINEXModels.Models.Rapor.Bi.BiModel.IsyeriBazliSatisRaporuModel> PagedDataList
        {
            get
            {
                // Returns a new empty list rather than null, so the markup can loop over the
                // result without a check.
                if (DataSource == null || !DataSource.Any())
                    return new List<QUAVINEXModels.Models.Rapor.Bi.BiModel.IsyeriBazliSatisRaporuModel>();
                
                // For example, page 3 with 10 rows per page skips 20 rows and takes up to 10. The
                // last page may hold fewer rows.
                return DataSource
                    .Skip((currentPage - 1) * pageSize)
                    .Take(pageSize)
                    .ToList();
            }
        }
        
        // Pagination handlers
        private async Task ChangePage(int newPage)
        {
            // Requests outside 1..totalPages, or for the page already shown, are ignored without a
            // re-render.
            if (newPage < 1 || newPage > totalPages || newPage == currentPage)
                return;
                
            currentPage = newPage;
            expandedItems.Clear();
            await InvokeAsync(StateHasChanged);
        }
        
        private async Task OnPageSizeChanged(Microsoft.AspNetCore.Components.ChangeEventArgs e)
        {
            // A value that does not parse as an integer leaves the page size, the current page and
            // the expanded rows unchanged.
            if (int.TryParse(e.Value?.ToString(), out int newSize))
            {
                pageSize = newSize;
                // Returns to page 1, since the old page number may not exist under the new size.
                currentPage = 1; // Reset to first page
                expandedItems.Clear();
                await InvokeAsync(StateHasChanged);
            }
        }
        
        /// <summary>
        /// Set external loading state
        /// </summary>
        public async Task SetLoading(bool loading)
        {
            // Lets the parent show or hide the panel around its own load, through InvokeAsync
            // because the caller may not be on the render context.
            LoadingPanelVisible = loading;
            await InvokeAsync(StateHasChanged);
        }
        
        /// <summary>
        /// Reset pagination and expansion state and re-render
        /// </summary>
        public async Task RefreshData()
        {
            // Called by the parent after new data arrives. It returns to page 1, collapses all
            // rows and hides the loading panel whether or not rows arrived.
            currentPage = 1;
            expandedItems.Clear();
            LoadingPanelVisible = false;
            await InvokeAsync(StateHasChanged);
        }
    }
}
