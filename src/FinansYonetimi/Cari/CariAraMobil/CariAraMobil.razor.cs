/*
 * Backs a mobile search page for cari records. It collects the search box text and the active
 * filters from the filter component, posts them to the cari pager-list endpoint and turns the
 * returned rows into card data. The search, filter, page-size and page-change handlers each reset
 * or clamp currentPage and then call LoadMobileData, which is the only place that refreshes the
 * list, the total count and the loading flag. A version counter lets only the newest of several
 * overlapping loads update the page. Cards show the GridColumns entries, read by reflection and
 * optionally number-formatted, and each card can be expanded on its own.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.FilterComponent;
using Client.Components.Utilities;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor.Navigation;
using DevExpress.Blazor.RichEdit;
using DevExpress.Blazor.Scheduling.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Client.Components.Resources;
using Microsoft.Extensions.Localization;

namespace Client.Pages.FinansYonetimi.Cari.CariAraMobil
{
    public partial class CariAraMobil : ComponentBase
    {
        [Inject] private IJSRuntime JSRuntime { get; set; }

        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }

        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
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
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        [Parameter]
        public string SearchText { get; set; } = "";

        [Parameter]
        public List<FiltreDegerListesi> FilterCache { get; set; } = new List<FiltreDegerListesi>();

        /// <summary>
        /// Starts true, so the loading panel shows before any data arrives. Only the newest
        /// LoadMobileData call sets it back to false.
        /// </summary>
        private bool LoadingPanelVisible { get; set; } = true;

        #region Mobile Variables
        private List<CariListModel> mobileCariList = new List<CariListModel>();
        private string mobileSearchText = "";
        /// <summary>
        /// Incremented at the start of every LoadMobileData call. A call whose captured number no
        /// longer matches has been overtaken by a later call and must not touch shared state.
        /// </summary>
        private int loadVersion;

        // Pagination
        private int currentPage = 1;
        /// <summary>
        /// Rows per page. OnPageSizeChanged replaces it, and both totalPages and PagedCariList
        /// divide or slice by it.
        /// </summary>
        private int pageSize = 20;
        /// <summary>
        /// Set from the server's totalCount, or to 0 when the response is empty or the load fails.
        /// </summary>
        private int totalRowCount;
        private HashSet<CariListModel> expandedItems = new HashSet<CariListModel>();
        #endregion

        #region Parameters
        /// <summary>
        /// DrillDown içinde kullanıldığında validation bypass için
        /// </summary>
        [Parameter]
        public DevExpress.Blazor.GridDetailRowTemplateContext context { get; set; }

        /// <summary>
        /// Item clicked parent'a bildir (Edit, Delete, vb.)
        /// </summary>
        [Parameter]
        public EventCallback<(string action, CariListModel item)> OnItemClick { get; set; }

        /// <summary>
        /// Popup modda item seçildiğinde parent'a bildir
        /// </summary>
        [Parameter]
        public EventCallback<CariListModel> OnSelect { get; set; }

        /// <summary>
        /// DrillDown modda ilk row mı? (search box göstermek için)
        /// </summary>
        [Parameter]
        public bool IsFirstRow { get; set; }

        /// <summary>
        /// Total row count (DrillDown içinde parent'tan gelir)
        /// </summary>
        [Parameter]
        public int TotalRows { get; set; }

        /// <summary>
        /// Search text değiştiğinde parent'a bildir
        /// </summary>
        [Parameter]
        public EventCallback<string> SearchTextChanged { get; set; }

        [Parameter]
        public int FilteredCount { get; set; }

        /// <summary>
        /// Cari Popup'tan açıldıysa true - Detay kartındaki Düzenle butonu gizlenir
        /// </summary>
        [Parameter]
        public bool FromPopup { get; set; }
        #endregion

        public string gridId { get; set; } = "grid-cari-ara-mobil";
        public string pageId { get; set; } = "cari_ara_mobil";

        /// <summary>
        /// Stays null until the rendered component reference is assigned. GetActiveFilterCount and
        /// LoadMobileData both treat null as "no filters".
        /// </summary>
        private FilterComponent filterComponent { get; set; } // Components/FilterComponent.razor dosyasındaki class adı

        private int GetActiveFilterCount()
        {
            if (filterComponent == null)
                return 0;

            var activeFilters = filterComponent.GetActiveFilters(false);
            return activeFilters.Count;
        }


        /// <summary>
        /// Input that does not parse as an integer is ignored with no reload. A valid size sends
        /// the view back to page 1 so the old page number cannot point past the new page count.
        /// </summary>
        private async Task OnPageSizeChanged(ChangeEventArgs e)
        {
            if (int.TryParse(e.Value?.ToString(), out int newSize))
            {
                pageSize = newSize;
                currentPage = 1;
                await LoadMobileData();
            }
        }


        #region Columns Config

        /// <summary>
        /// Each tuple pairs a localized caption with a CariListModel property name, which
        /// GetPropertyValue reads, and a numeric format, which FormatValue applies. The list is
        /// rebuilt on every access, so the captions follow the localizer's current culture.
        /// </summary>
        private List<(string Title, string PropName, string Format)> GridColumns => new()
        {
            (Localizer["carikodu"], "cari_kod", ""),
            (Localizer["cariadi"], "cari_adi", ""),
            (Localizer["unvan"]+" 1", "unvan1", ""),
            (Localizer["ilgilikisi"], "ilgili", ""),
            (Localizer["unvan"]+" 2", "unvan2", ""),
            (Localizer["issehir"], "is_sehir", ""),
            (Localizer["alacakbakiye"], "alacak_bakiye", "N2"),
            (Localizer["borcbakiye"], "borc_bakiye", "N2"),
            (Localizer["ceptelefonu"], "cep_telefon", ""),
            (Localizer["barkod"], "barkod", ""),
            (Localizer["alternatifadi"], "alternatif_adi", ""),
            (Localizer["risklimiti"], "risk_limiti", "N2"),
            (Localizer["vergino"], "vergi_numarasi", ""),
            (Localizer["vergidairesi"], "vergi_dairesi", ""),
            (Localizer["hesapturu"], "hesap_turu", ""),
            (Localizer["hesapgrubu"], "hesap_grubu", "")
        };

        #endregion

        #region Helper Methods


        private bool IsExpanded(CariListModel item)
        {
            return expandedItems.Contains(item);
        }

        /// <summary>
        /// Flips one card between its open and closed state, then re-renders so the change shows at
        /// once.
        /// </summary>
        private void ToggleExpand(CariListModel item)
        {
            if (expandedItems.Contains(item))
            {
                expandedItems.Remove(item);
            }
            else
            {
                expandedItems.Add(item);
            }

            StateHasChanged();
        }


        /// <summary>
        /// A null input value becomes an empty string, which LoadMobileData treats as no search.
        /// Paging restarts at 1 for every keystroke-driven reload.
        /// </summary>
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

        /// <summary>
        /// When the parent supplied no OnItemClick handler, a card action does nothing.
        /// </summary>
        private async Task HandleCardClick(string action, CariListModel item)
        {
            if (OnItemClick.HasDelegate)
            {
                await OnItemClick.InvokeAsync((action, item));
            }
        }

        /// <summary>
        /// Looks up the property by exact name through reflection. A missing property or a null
        /// value yields an empty string instead of throwing.
        /// </summary>
        private string GetPropertyValue(CariListModel item, string propName)
        {
            var prop = typeof(CariListModel).GetProperty(propName);
            return prop?.GetValue(item)?.ToString() ?? "";
        }

        /// <summary>
        /// Only applies the format when the text parses as a decimal under the current culture. For
        /// example, "1500" with "N2" becomes "1,500.00" in en-US, while non-numeric text or an
        /// empty format returns the value unchanged.
        /// </summary>
        private string FormatValue(string value, string format)
        {
            if (string.IsNullOrEmpty(format))
                return value;

            if (decimal.TryParse(value, out var num))
                return num.ToString(format);

            return value;
        }


        #endregion

        #region Mobile View Methods


        /// <summary>
        /// Collapses the open cards before the reload, so no card stays expanded while the filtered
        /// data is on its way.
        /// </summary>
        private async Task OnFilterApply()
        {
            currentPage = 1;
            expandedItems.Clear(); // Filtre değişince açık itemları kapat
            await LoadMobileData();
        }


        public async Task LoadMobileData()
        {
            // Captures this call's version so that later checks can tell whether a newer call has
            // started in the meantime.
            var version = ++loadVersion;
            // Loading göster
            LoadingPanelVisible = true;
            // Renders the loading panel before the network wait begins.
            await InvokeAsync(StateHasChanged);

            try
            {
                // Requires the provider to be CustomAuthStateProvider. With any other provider the
                // cast throws, the catch block runs, and the list is emptied.
                var token = ((CustomAuthStateProvider)authProvider).UserToken;
                var client = Api.GetHttpClient(token);

                var filtreler = new List<Filtre>();

                // The free-text search travels as a filter named search_text, placed ahead of the
                // filter component's entries.
                if (!string.IsNullOrWhiteSpace(mobileSearchText))
                {
                    filtreler.Add(new Filtre
                    {
                        FilterName = "search_text",
                        FilterValue1 = mobileSearchText
                    });
                }

                var activeFilters = filterComponent?.GetActiveFilters(false) ?? new List<Filtre>();

                foreach (var filter in activeFilters)
                {
                    // Filters with an empty first value are dropped, so filters the user left
                    // blank are never sent.
                    if (!string.IsNullOrEmpty(filter.FilterValue1))
                    {
                        filtreler.Add(filter);
                    }
                }

                var uri = new Uri(Client.Utilities.ApiHelper.BaseAddress + "/cari/pagerlist");
                var request = new HttpRequestMessage(HttpMethod.Post, uri);

                // With no filters the POST goes out without a body.
                if (filtreler.Any())
                {
                    var newJson = Newtonsoft.Json.JsonConvert.SerializeObject(filtreler);
                    request.Content = new StringContent(newJson, Encoding.UTF8, "application/json");
                }

                var response = await client.SendAsync(request);
                if (response.IsSuccessStatusCode)
                {
                    var json = await response.Content.ReadAsStringAsync();
                    // A response that arrives after a newer call has started is thrown away before
                    // it can overwrite the newer results.
                    if (version != loadVersion)
                        return;
                    var result = JsonConvert.DeserializeObject<DevExtremeLoadResult>(json);

                    totalRowCount = result?.totalCount ?? 0;

                    // Pulls the page back when the result set has shrunk. For example, page 4 with
                    // 45 rows and pageSize 20 drops to page 3.
                    if (currentPage > totalPages)
                        currentPage = totalPages;

                    // Each row arrives as an untyped JSON object, so it is serialized again and
                    // deserialized into CariListModel to get typed fields.
                    mobileCariList = result?.data != null
                        ? result.data.Select(d => JsonConvert.DeserializeObject<CariListModel>(
                            JsonConvert.SerializeObject(d))).ToList()
                        : new List<CariListModel>();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Mobil veri yükleme hatası: " + ex.Message);
                // A stale call that fails leaves the current data alone. Only the newest call
                // clears the list on error.
                if (version == loadVersion)
                {
                    mobileCariList = new List<CariListModel>();
                    totalRowCount = 0;
                }
            }
            finally
            {
                if (version == loadVersion)
                {
                    LoadingPanelVisible = false;
                    // The cards are collapsed after the latest load, whether it succeeded or failed.
                    expandedItems.Clear(); // Veri değişince açık itemları kapat
                }
                // Every call re-renders, stale ones included, so the UI always reflects whatever
                // state is current.
                await InvokeAsync(StateHasChanged);
            }
        }

        // Server'dan gelen veri totalCount alanıyla gelir
        private class DevExtremeLoadResult
        {
            public object[] data { get; set; }
            public int totalCount { get; set; }
        }


        /// <summary>
        /// Rounds up so a partial page counts. For example, 45 rows at 20 per page gives ceil(2.25)
        /// = 3 pages. Zero rows still reports 1 page, which keeps currentPage at 1 or higher after
        /// clamping.
        /// </summary>
        private int totalPages => totalRowCount > 0 ? (int)Math.Ceiling((double)totalRowCount / pageSize) : 1;

        /// <summary>
        /// Clamps the requested page into the range 1 to totalPages. For example, 0 becomes 1, and
        /// 5 becomes 3 when there are 3 pages. Asking for the page already shown triggers no
        /// reload.
        /// </summary>
        private async Task ChangePage(int newPage)
        {
            if (newPage < 1)
                newPage = 1;
            if (newPage > totalPages)
                newPage = totalPages;
            if (newPage == currentPage)
                return;

            currentPage = newPage;
            expandedItems.Clear();
            await LoadMobileData();
        }

        /// <summary>
        /// Slices the loaded list on the client. For example, page 2 with pageSize 20 skips 20 rows
        /// and takes rows 21 to 40. Fewer rows than skip yields an empty list.
        /// </summary>
        private List<CariListModel> PagedCariList
        {
            get
            {
                var skip = (currentPage - 1) * pageSize;
                return mobileCariList
                    .Skip(skip)
                    .Take(pageSize)
                    .ToList();
            }
        }



        #endregion


    }
}
