/*
 * A mobile order list that loads one page of 20 rows at a time. Each load posts a filter list to
 * the order pager endpoint with skip and take values. Searching, the paging buttons and deletes
 * all reload through LoadMobileData, and item actions are passed on to the parent. A version
 * counter lets only the most recent load write its results, so a slow earlier response cannot
 * overwrite a newer one.
 */
using System.Text;
using Client.Components.Resources;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;

namespace Client.Pages.SatinAlma.Siparis.VerilenSiparisMobil
{
    public partial class VerilenSiparisMobil : ComponentBase
    {
        [Inject] IStringLocalizer<Resource> Localizer { get; set; } = null!;
        [Inject] private AuthenticationStateProvider authProvider { get; set; } = null!;
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ApiService Api { get; set; }

        [Parameter] public EventCallback<(string, AlinanSiparisListResultModel)> OnItemClick { get; set; }

        private bool LoadingPanelVisible { get; set; } = true;
        private List<AlinanSiparisListResultModel> mobileSiparisList = new();
        private string mobileSearchText = "";
        private int currentPage = 1;
        private int pageSize = 20;
        private int totalRowCount;
        /// <summary>
        /// Increased at the start of every load; a load whose version no longer matches returns
        /// without touching the list.
        /// </summary>
        private int loadVersion;
        /// <summary>
        /// Never less than 1, even with no rows, so clamping and the page display always have a
        /// valid range; for example, 41 rows at 20 per page give ceil(2.05) = 3 pages.
        /// </summary>
        private int totalPages => Math.Max(1, (int)Math.Ceiling(totalRowCount / (double)pageSize));

        protected override async Task OnInitializedAsync()
        {
            await LoadMobileData();
        }

        public async Task LoadMobileData()
        {
            var version = ++loadVersion;
            LoadingPanelVisible = true;
            // The loading panel is rendered before the network call is awaited.
            await InvokeAsync(StateHasChanged);
            try
            {
                var userToken = ((CustomAuthStateProvider)authProvider).UserToken;
                var httpClient = Api.GetHttpClient(userToken);
                var search = new List<Filtre>();
                if (!string.IsNullOrWhiteSpace(mobileSearchText))
                    search.Add(new Filtre() { FilterName = "search_text", FilterValue1 = mobileSearchText });
                // This type filter is always sent with the fixed value "34,127", whether or not
                // there is search text.
                search.Add(new Filtre() { FilterActive = true, FilterName = "Tur", FilterType = 1, FilterValue1 = "34,127" });
                // skip is derived from the page number; page 3 with a page size of 20 gives
                // skip=40, and the server is asked for the total count as well.
                var url = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + "/siparis/siparislistpager?skip=" + ((currentPage - 1) * pageSize) + "&take=" + pageSize + "&requireTotalCount=true");
                var content = new StringContent(JsonConvert.SerializeObject(search), Encoding.UTF8, "application/json");
                var response = await httpClient.PostAsync(url, content);
                if (version != loadVersion) return;
                if (response.IsSuccessStatusCode)
                {
                    var result = JsonConvert.DeserializeObject<DevExtremeLoadResult>(await response.Content.ReadAsStringAsync());
                    if (version != loadVersion) return;
                    totalRowCount = result?.totalCount ?? 0;
                    // When the total has shrunk, for example after a delete, the current page is
                    // pulled back to the last page that still exists.
                    if (currentPage > totalPages)
                        currentPage = totalPages;
                    // data arrives as plain objects, so each row is serialised and deserialised
                    // again to turn it into AlinanSiparisListResultModel; a missing result or
                    // missing data gives an empty list.
                    mobileSiparisList = result?.data?
                        .Select(d => JsonConvert.DeserializeObject<AlinanSiparisListResultModel>(JsonConvert.SerializeObject(d)))
                        .ToList() ?? new List<AlinanSiparisListResultModel>();
                }
                else
                    mobileSiparisList = new();
            }
            catch
            {
                // Errors are swallowed: a stale load just exits, while the current one shows an
                // empty list.
                if (version != loadVersion) return;
                mobileSiparisList = new();
            }
            finally
            {
                // finally runs on every path, including the early returns, so the loading panel is
                // always hidden afterwards.
                LoadingPanelVisible = false;
                await InvokeAsync(StateHasChanged);
            }
        }

        private async Task Ara()
        {
            // A new search always starts again from the first page.
            currentPage = 1;
            await LoadMobileData();
        }

        private async Task SayfaDegistir(int adim)
        {
            // The step is clamped to 1 through totalPages; at page 3 of 3, a step of +1 stays on 3
            // but still reloads.
            currentPage = Math.Clamp(currentPage + adim, 1, totalPages);
            await LoadMobileData();
        }

        private async Task ItemClicked(string action, AlinanSiparisListResultModel item)
        {
            if (OnItemClick.HasDelegate)
                await OnItemClick.InvokeAsync((action, item));
            // For "delete", the list reloads only after the parent's handler has finished.
            if (action == "delete")
                await LoadMobileData();
        }

        private class DevExtremeLoadResult
        {
            public object[] data { get; set; }
            public int totalCount { get; set; }
        }
    }
}
