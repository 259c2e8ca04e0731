/*
 * Backs a mobile card list of depot transfer slips whose paging, search and filtering all happen
 * on the server. Search input, clearing the search, filter apply, page changes and page-size
 * changes each update the current page or search state, and all of them funnel into
 * LoadMobileData. LoadMobileData merges the filter component's active filters with an optional
 * search_text filter, posts them as JSON together with skip/take, and replaces the card list and
 * total count with the reply. A version counter lets only the most recent load write its result,
 * and a set of expanded cards is cleared whenever a different page is loaded.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Response;
using Client.Components.FilterComponent;
using Client.Components.Utilities;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace Client.Pages.Stok.DepoTransferFisiMobil
{
    public partial class DepoTransferFisiMobil
    {
        #region Parameters
        [Parameter]
        public string SearchText { get; set; } = "";

        [Parameter]
        public DevExpress.Blazor.GridDetailRowTemplateContext context { get; set; }
        /// <summary>
        /// Receives an action string and the clicked item; HandleCardClick raises it only when the
        /// parent has bound a handler.
        /// </summary>
        [Parameter]
        public EventCallback<(string action, DepoTransferFisiListModel item)> OnItemClick { get; set; }
        [Parameter]
        public EventCallback<DepoTransferFisiListModel> OnSelect { get; set; }
        [Parameter]
        public bool IsFirstRow { get; set; }
        [Parameter]
        public int TotalRows { get; set; }
        [Parameter]
        public EventCallback<string> SearchTextChanged { get; set; }
        [Parameter]
        public int FilteredCount { get; set; }
        [Parameter]
        public bool FromPopup { get; set; }
        #endregion

        #region UI State
        /// <summary>
        /// Can be null before the filter component is rendered, so GetActiveFilterCount and
        /// LoadMobileData both fall back to an empty result.
        /// </summary>
        private Client.Components.FilterComponent.FilterComponent filterComponent { get; set; }
        /// <summary>
        /// Starts true so the loading panel shows until the first LoadMobileData call finishes.
        /// </summary>
        private bool LoadingPanelVisible { get; set; } = true;
        #endregion

        #region Mobil card view state
        /// <summary>
        /// Holds only the rows of the current page as returned by the server, not the full data
        /// set.
        /// </summary>
        private List<DepoTransferFisiListModel> mobileDepoTransferList = new List<DepoTransferFisiListModel>();
        private string mobileSearchText = "";

        // Mobil şablonu sayfalama ve genişletme state'i
        private int currentPage = 1;
        /// <summary>
        /// Used both as the take size of each request and as the divisor for totalPages.
        /// </summary>
        private int pageSize = 20;
        /// <summary>
        /// Each load builds new model objects, so the set is cleared on page and page-size changes
        /// rather than carried over.
        /// </summary>
        private HashSet<DepoTransferFisiListModel> expandedItems = new HashSet<DepoTransferFisiListModel>();

        // Benzersiz ID oluştur (DevExpress grid ile çakışmayı önler)
        private string uniqueId = Guid.NewGuid().ToString("N");
        #endregion
        #region DevExpress Grid configs
        public string gridId { get; set; } = "grid-depotransferfisi-ara-mobil-v2";
        public string pageId { get; set; } = "stok_depotransferfisilist_mobil_v2";
        #endregion
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Veri yükleme Index.razor tarafından yapılıyor,
                // burada tekrar LoadMobileData çağırmaya gerek yok
                await Task.CompletedTask;
            }
        }

        // Sayfa başı gösterim değiştiğinde
        private async Task OnPageSizeChanged(ChangeEventArgs e)
        {
            // Non-numeric values are ignored. The page is reset to 1 because the old page may no
            // longer exist: 95 rows on page 5 at size 20 give only 2 pages at size 50.
            if (int.TryParse(e.Value?.ToString(), out int newPageSize))
            {
                pageSize = newPageSize;
                currentPage = 1;
                expandedItems.Clear();
                await LoadMobileData();
            }
        }

        // Grid'deki kolonlarla aynı yapıyı kullan
        private List<(string Title, string FieldName, string Format)> GridColumns => new()
        {
            (Localizer["tarih"], "tarih", ""),
            (Localizer["islemno"], "kod", ""),
            (Localizer["belgeno"], "belge_no", ""),
            (Localizer["fisaciklama"], "aciklama", ""),
            (Localizer["tutar"], "tutar_toplam", "N2"),
            (Localizer["cikisdeposu"], "cikis_depo", ""),
            (Localizer["girisdeposu"], "giris_depo", ""),
            (Localizer["miktar"], "miktar", "")
        };

        // Liste'nin belirli bir öğesinin genişletilmiş olup olmadığını kontrol et
        private bool IsExpanded(DepoTransferFisiListModel item)
        {
            return expandedItems.Contains(item);
        }

        // Öğeyi genişlet/daralt
        private void ToggleExpand(DepoTransferFisiListModel item)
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

        private async Task OnSearchInput(ChangeEventArgs e)
        {
            // A null value becomes an empty string, which LoadMobileData treats as no search.
            mobileSearchText = e.Value?.ToString() ?? "";
            currentPage = 1; // Search yapıldığında ilk sayfaya git
            await LoadMobileData();
        }

        // Kart tıklanma olayını işle
        private async Task HandleCardClick(string action, DepoTransferFisiListModel item)
        {
            if (OnItemClick.HasDelegate)
            {
                await OnItemClick.InvokeAsync((action, item));
            }
        }

        // String'den property değeri al
        private string GetPropertyValue(DepoTransferFisiListModel item, string propName)
        {
            // Looks up a public property by the FieldName from GridColumns; an unknown name or a
            // null value yields an empty string.
            var prop = typeof(DepoTransferFisiListModel).GetProperty(propName);
            return prop?.GetValue(item)?.ToString() ?? "";
        }

        // Format değeri döndür
        private string FormatValue(string value, string format)
        {
            // Only values that parse as decimal are reformatted; "1234.5" with "N2" gives
            // "1,234.50" under an en-US culture, and anything else is returned unchanged.
            if (string.IsNullOrEmpty(format) || !decimal.TryParse(value, out decimal decimalValue))
                return value;

            return decimalValue.ToString(format);
        }

        // Mobil arama alanını temizle
        private async Task ClearMobileSearch()
        {
            mobileSearchText = "";
            currentPage = 1;
            await LoadMobileData();
        }

        // Aktif filtreleri say
        private int GetActiveFilterCount()
        {
            // Without a rendered filter component there is nothing to count.
            if (filterComponent == null)
                return 0;

            var filters = filterComponent.GetActiveFilters(false);
            return filters.Count;
        }

        private int totalRowCount = 0;
        /// <summary>
        /// Generation counter: each load takes a new number and gives up if a newer load started
        /// while it awaited.
        /// </summary>
        private int loadVersion;

        // Mobil view için veri yükle - SP'den pagination + search + filtreler ile
        public async Task LoadMobileData()
        {
            // The check is repeated after every await, so a slow earlier response cannot overwrite
            // the list of a later search or page.
            var version = ++loadVersion;
            try
            {
                LoadingPanelVisible = true;
                await InvokeAsync(StateHasChanged);

                // The current user's token from the auth provider is handed to Api.GetHttpClient
                // to build the client for this request.
                var token = ((CustomAuthStateProvider)authProvider).UserToken;
                var WebApi = Api.GetHttpClient(token);

                // FilterComponent'ta yapılan filtreleri al
                var filtreler = filterComponent?.GetActiveFilters(false) ?? new List<Filtre>();

                // Search metni varsa filtrelere ekle
                if (!string.IsNullOrWhiteSpace(mobileSearchText))
                {
                    // The search text travels as one more filter named search_text in the same
                    // list as the filter component's filters.
                    filtreler.Add(new QUAVINEXModels.Models.Api.Filtre
                    {
                        FilterName = "search_text",
                        FilterValue1 = mobileSearchText
                    });
                }

                // SP'ye pagination + filtreler (search dahil) gönder
                var skip = (currentPage - 1) * pageSize;
                // Page 3 with size 20 gives skip 40 and take 20.
                var take = pageSize;
                var dataUrl = new Uri(Client.Utilities.ApiHelper.BaseAddress + $"/ambar/depotransferpagerlist?skip={skip}&take={take}");

                var jsonFiltreler = JsonConvert.SerializeObject(filtreler);
                var dataContent = new StringContent(jsonFiltreler, Encoding.UTF8, "application/json");
                // Filters go in the JSON body, paging in the query string.
                var dataResponse = await WebApi.PostAsync(dataUrl, dataContent);
                // A newer load started while this request was pending, so its result is discarded.
                if (version != loadVersion) return;

                if (dataResponse.IsSuccessStatusCode)
                {
                    var dataJsonResult = await dataResponse.Content.ReadAsStringAsync();
                    if (version != loadVersion) return;
                    // The reply carries an untyped data array plus the total row count used for
                    // paging.
                    var result = JsonConvert.DeserializeObject<DevExtremeLoadResult>(dataJsonResult);

                    // Toplam kayıt sayısı
                    totalRowCount = result?.totalCount ?? 0;

                    // Each row is serialized and deserialized again to map the untyped object onto
                    // the model; a missing result or data array yields an empty list.
                    mobileDepoTransferList = result?.data?
                        .Select(d => JsonConvert.DeserializeObject<DepoTransferFisiListModel>(JsonConvert.SerializeObject(d)))
                        .ToList() ?? new List<DepoTransferFisiListModel>();
                }
                else
                {
                    // A non-success status shows an empty list and a single page.
                    mobileDepoTransferList = new List<DepoTransferFisiListModel>();
                    totalRowCount = 0;
                }
            }
            catch (Exception ex)
            {
                // Errors from a superseded load are dropped; otherwise the error is written to the
                // console and the list is emptied.
                if (version != loadVersion) return;
                Console.WriteLine($"Mobil veri yükleme hatası: {ex.Message}");
                mobileDepoTransferList = new List<DepoTransferFisiListModel>();
                totalRowCount = 0;
            }
            finally
            {
                // Runs on every exit, including the early returns of a superseded load.
                LoadingPanelVisible = false;
                await InvokeAsync(StateHasChanged);
            }
        }

        // Sayfalanmış liste (SP'den gelen data zaten o sayfanın verisi)
        private List<DepoTransferFisiListModel> PagedDepoList => mobileDepoTransferList;

        // DevExtreme load result modeli
        private class DevExtremeLoadResult
        {
            /// <summary>
            /// Rows of the requested page only, as loosely typed objects.
            /// </summary>
            public object[] data { get; set; }
            /// <summary>
            /// Total rows matching the filters across all pages, not just this page.
            /// </summary>
            public int totalCount { get; set; }
        }

        // Toplam sayfa sayısı (totalRowCount SP'den geliyor)
        private int totalPages => totalRowCount <= 0 ? 1 : (int)Math.Ceiling((double)totalRowCount / pageSize);

        // Sayfa değiştir
        private async Task ChangePage(int newPage)
        {
            // Out-of-range or same-page requests are ignored: 45 rows at size 20 give 3 pages, so
            // ChangePage(4) or re-selecting the current page does nothing.
            if (newPage >= 1 && newPage <= totalPages && newPage != currentPage)
            {
                currentPage = newPage;
                expandedItems.Clear();
                await LoadMobileData();
            }
        }

        // Filtre apply olunca mobil view'ı da güncelle
        private async Task OnFilterApply()
        {
            // New filters can shrink the result, so paging restarts at the first page.
            currentPage = 1;
            expandedItems.Clear();
            await LoadMobileData();
        }
    }
}
