/*
 * Blazor code-behind for a paged mobile card list of kasa records. LoadMobileData posts the
 * optional search filter twice to the kasa pagerlist endpoint, first for the row count and then
 * for one page of rows. The state it shares with the handlers is mobileKasaList, totalRowCount,
 * currentPage, pageSize and loadVersion. The search, page-size and page handlers update that
 * state, usually reset to page 1, and then reload. Card clicks are passed on to the parent through
 * OnItemClick, and expanded cards are tracked locally.
 */
using QUAVINEXModels.Models.Api;
using Client.Utilities;
using DevExpress.XtraReports.Web.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using System.Net.Http;

namespace Client.Pages.FinansYonetimi.Kasa.KasaMobil;

public partial class KasaMobil : ComponentBase
{
    /// <summary>
    /// The parent receives a tuple of the action string and the clicked item.
    /// </summary>
    [Parameter] public EventCallback<(string action, KasaListResultModel item)> OnItemClick { get; set; }
    /// <summary>
    /// When true, LoadMobileData returns at once and makes no request.
    /// </summary>
    [Parameter] public bool FromPopup { get; set; }

    [Inject] private IJSRuntime JSRuntime { get; set; }
    [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
    [Inject] private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
    [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
    [Inject] private Client.Services.MessageBoxManager messageBoxManager { get; set; }
    [Inject] private AuthenticationStateProvider authProvider { get; set; }
    [Inject] private HttpClient HttpClient { get; set; }
    [Inject] private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }
    [Inject] private Client.Services.EnumService EnumService { get; set; }
    [Inject] private Client.Services.DateTimeService DateTimeService { get; set; }
    [Inject] private IJSRuntime JsRuntime { get; set; }
    [Inject] private Client.Services.AuthStateMonitorService AuthMonitor { get; set; }
    [Inject] private Client.Services.ParametreService parametreler { get; set; }
    [Inject] private NavigationManager Navigation { get; set; }
    [Inject] private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }
    [Inject] private Client.Services.ApiService Api { get; set; }
    [Inject] private Client.Services.LoadingManager LoadingManager { get; set; }
    [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

    private bool LoadingPanelVisible { get; set; } = true;
    private List<KasaListResultModel> mobileKasaList = new();
    private string mobileSearchText = "";
    private int totalRowCount = 0;
    private int loadVersion;
    private int currentPage = 1;
    private int pageSize = 20;
    /// <summary>
    /// Rounds up so a partial last page counts, e.g. 45 rows at size 20 gives ceil(2.25) = 3, while
    /// zero rows still gives 1, so page 1 is always valid.
    /// </summary>
    private int totalPages => totalRowCount > 0 ? (int)Math.Ceiling((double)totalRowCount / pageSize) : 1;

    /// <summary>
    /// Cleared on every page change and after every load, so expansion state never carries over to
    /// a freshly deserialized list.
    /// </summary>
    private HashSet<KasaListResultModel> expandedItems = new();

    // Grid Columns
    private List<(string Title, string Property, string Format)> GridColumns => new()
    {
        (Localizer["kasakodu"], "kod", ""),
        (Localizer["kasaadi"], "adi", ""),
        (Localizer["bakiye"], "bakiye", "N2"),
        (Localizer["bakiyetur"], "bakiye_tur", ""),
        (Localizer["sube"], "sube", "")
    };

    private bool IsExpanded(KasaListResultModel item)
    {
        return expandedItems.Contains(item);
    }

    private void ToggleExpand(KasaListResultModel item)
    {
        if (expandedItems.Contains(item))
            expandedItems.Remove(item);
        else
            expandedItems.Add(item);
        StateHasChanged();
    }

    private async Task OnSearchInput(ChangeEventArgs e)
    {
        mobileSearchText = e.Value?.ToString() ?? "";
        currentPage = 1;
        await LoadMobileData();
    }

    private async Task ClearMobileSearch()
    {
        mobileSearchText = "";
        currentPage = 1;
        await LoadMobileData();
    }

    private async Task OnPageSizeChanged(ChangeEventArgs e)
    {
        // A value that does not parse as an integer is ignored, and the current size and page are
        // kept without reloading.
        if (int.TryParse(e.Value?.ToString(), out int newSize))
        {
            pageSize = newSize;
            currentPage = 1;
            await LoadMobileData();
        }
    }

    private async Task ChangePage(int newPage)
    {
        // Clamps into 1..totalPages, e.g. 5 becomes 3 when there are 3 pages. Asking for the
        // current page does not reload.
        if (newPage < 1) newPage = 1;
        if (newPage > totalPages) newPage = totalPages;
        if (newPage == currentPage) return;
        
        currentPage = newPage;
        expandedItems.Clear();
        await LoadMobileData();
    }

    private async Task HandleCardClick(string action, KasaListResultModel item)
    {
        // Without a bound handler the click is dropped silently.
        if (OnItemClick.HasDelegate)
        {
            await OnItemClick.InvokeAsync((action, item));
        }
    }

    /// <summary>
    /// Response shape used only to pull out the raw data array. The row total comes from the
    /// separate count request instead.
    /// </summary>
    private class DevExtremeLoadResult
    {
        public object[] data { get; set; }
        public int totalCount { get; set; }
    }

    public async Task LoadMobileData()
    {
        if (FromPopup) return;

        // Each call takes a new version number, and every check after an await compares it to the
        // latest. A slower, older call therefore returns without overwriting results from a newer
        // one.
        var version = ++loadVersion;
        LoadingPanelVisible = true;
        await InvokeAsync(StateHasChanged);

        try
        {
            // The provider must be the custom type that holds the token. Any other type throws
            // here, and the catch below leaves an empty list.
            string token = ((Client.Providers.CustomAuthStateProvider)authProvider).UserToken;
            var client = Api.GetHttpClient(token);

            // 1. Prepare Filters
            List<Filtre> filters = new();
            if (!string.IsNullOrWhiteSpace(mobileSearchText))
            {
                filters.Add(new Filtre { FilterName = "search_text", FilterValue1 = mobileSearchText });
            }

            // 2. Calculate Skip
            int skip = (currentPage - 1) * pageSize;
            int take = pageSize;

            // URL and PagerList Request
            var uri = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + $"/kasa/pagerlist?skip={skip}&take={take}");
            
            // Count Request
            var uriCount = new Uri(uri.ToString() + "&isCountQuery=true");
            var countRequest = new HttpRequestMessage(HttpMethod.Post, uriCount);
            
            // With no search text, both POSTs are sent without a body.
            if (filters.Any())
            {
                var jsonFilter = JsonConvert.SerializeObject(filters);
                countRequest.Content = new StringContent(jsonFilter, System.Text.Encoding.UTF8, "application/json");
            }

            var countResponse = await client.SendAsync(countRequest);
            if (countResponse.IsSuccessStatusCode)
            {
                var countJson = await countResponse.Content.ReadAsStringAsync();
                // Stops before storing a count that belongs to an outdated load.
                if (version != loadVersion) return;
                if (int.TryParse(countJson, out int count))
                    totalRowCount = count;
            }
            
            // Data Request
            var request = new HttpRequestMessage(HttpMethod.Post, uri);
            
            if (filters.Any())
            {
                var jsonFilter = JsonConvert.SerializeObject(filters);
                request.Content = new StringContent(jsonFilter, System.Text.Encoding.UTF8, "application/json");
            }

            var response = await client.SendAsync(request);
            // Checked again after each await, because a newer load may have started meanwhile.
            if (version != loadVersion) return;
            
            if (response.IsSuccessStatusCode)
            {
                var json = await response.Content.ReadAsStringAsync();
                if (version != loadVersion) return;
                var result = JsonConvert.DeserializeObject<DevExtremeLoadResult>(json);

                if (result?.data != null && result.data.Length > 0)
                {
                    // Round trip through JSON turns the untyped object array into typed list
                    // items.
                    var dataJson = JsonConvert.SerializeObject(result.data);
                    mobileKasaList = JsonConvert.DeserializeObject<List<KasaListResultModel>>(dataJson) ?? new List<KasaListResultModel>();
                }
                else
                {
                    mobileKasaList = new List<KasaListResultModel>();
                }

                // If the new total shrank, the page index is pulled back into range without
                // another request.
                if (currentPage > totalPages)
                {
                    currentPage = totalPages;
                }
            }
            else
            {
                // A non-success status shows an empty list and resets paging to one page.
                mobileKasaList = new List<KasaListResultModel>();
                totalRowCount = 0;
            }
        }
        catch (Exception ex)
        {
            // Failures of outdated loads are ignored so they cannot clear newer data.
            if (version != loadVersion) return;
            Console.WriteLine("Mobil veri yükleme hatası: " + ex.Message);
            mobileKasaList = new List<KasaListResultModel>();
            totalRowCount = 0;
        }
        finally
        {
            // Runs even after the early stale returns, so the loading panel is hidden and
            // expansion is cleared in every case.
            LoadingPanelVisible = false;
            expandedItems.Clear();
            await InvokeAsync(StateHasChanged);
        }
    }

    private List<KasaListResultModel> PagedKasaList => 
        mobileKasaList.Skip((currentPage - 1) * pageSize).Take(pageSize).ToList();

    /// <summary>
    /// Looks up a public property by exact name via reflection. An unknown name or a null value
    /// yields an empty string.
    /// </summary>
    private string GetPropertyValue(KasaListResultModel item, string propertyName)
    {
        try
        {
            var prop = typeof(KasaListResultModel).GetProperty(propertyName);
            return prop?.GetValue(item)?.ToString() ?? "";
        }
        catch { return ""; }
    }

    /// <summary>
    /// Used with GridColumns formats, e.g. "1234.5" with N2 becomes "1,234.50" in an en-US culture.
    /// Parsing and output follow the current culture. Empty formats and non-numeric text pass
    /// through unchanged.
    /// </summary>
    private string FormatValue(string value, string format)
    {
        if (string.IsNullOrEmpty(format)) return value;
        if (decimal.TryParse(value, out decimal decValue))
            return decValue.ToString(format);
        return value;
    }
}
