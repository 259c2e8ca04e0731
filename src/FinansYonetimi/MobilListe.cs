/*
 * Base for small-screen record lists. A derived page names the API route in Rota, and this class
 * pages through it twenty records at a time, filtered by the search text. Searching and paging
 * first change aramaMetni or currentPage and then call LoadMobileData. That method posts to the
 * route and replaces liste and totalRowCount. Card actions are passed on to the parent through
 * OnItemClick.
 */
using QUAVINEXModels.Models.Api;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;

namespace Client.Pages.FinansYonetimi;

/// <summary>
/// The small-screen list of a card type's records: a search box, one card a record with open and delete
/// actions (handed to the page through OnItemClick) and a pager, read from the route Rota.
/// </summary>
public abstract class MobilListe<TModel> : ComponentBase
{
    [Parameter] public EventCallback<(string action, TModel item)> OnItemClick { get; set; }
    [Parameter] public bool FromPopup { get; set; }

    [Inject] protected IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; } = null!;
    [Inject] private AuthenticationStateProvider authProvider { get; set; } = null!;
    [Inject] private NavigationManager Navigation { get; set; } = null!;
    [Inject] private Client.Services.ApiService Api { get; set; } = null!;

    protected abstract string Rota { get; }

    protected bool LoadingPanelVisible { get; set; } = true;
    protected List<TModel> liste = new();
    protected string aramaMetni = "";
    protected int totalRowCount;
    private int loadVersion;
    protected int currentPage = 1;
    protected const int pageSize = 20;
    /// <summary>
    /// Rounds up: 45 rows give 3 pages. No rows still give 1, so ChangePage always clamps into a
    /// valid range.
    /// </summary>
    protected int totalPages => totalRowCount > 0 ? (int)Math.Ceiling((double)totalRowCount / pageSize) : 1;

    protected async Task OnSearchInput(ChangeEventArgs e)
    {
        aramaMetni = e.Value?.ToString() ?? "";
        // A new search starts again from the first page.
        currentPage = 1;
        await LoadMobileData();
    }

    protected async Task ChangePage(int sayfa)
    {
        // Out-of-range requests are clamped: 0 becomes 1, and a page past the end becomes the last
        // one. Asking for the current page reloads nothing.
        sayfa = Math.Clamp(sayfa, 1, totalPages);
        if (sayfa == currentPage) return;
        currentPage = sayfa;
        await LoadMobileData();
    }

    protected async Task HandleCardClick(string action, TModel item)
    {
        if (OnItemClick.HasDelegate)
            await OnItemClick.InvokeAsync((action, item));
    }

    private class SayfaSonucu
    {
        public List<TModel> data { get; set; } = new();
        public int totalCount { get; set; }
    }

    public async Task LoadMobileData()
    {
        if (FromPopup) return;

        // Each load takes a new number. A load whose number is no longer the latest drops its
        // result, so a slow older response never overwrites a newer one.
        var version = ++loadVersion;
        LoadingPanelVisible = true;
        await InvokeAsync(StateHasChanged);
        try
        {
            string token = ((Client.Providers.CustomAuthStateProvider)authProvider).UserToken;
            var client = Api.GetHttpClient(token);
            // Page 3 asks for skip=40&take=20.
            var uri = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + $"/{Rota}?skip={(currentPage - 1) * pageSize}&take={pageSize}");
            var request = new HttpRequestMessage(HttpMethod.Post, uri);
            // The filter body is sent only for non-blank search text; otherwise the POST has no
            // content.
            if (!string.IsNullOrWhiteSpace(aramaMetni))
            {
                var filtreler = new List<Filtre> { new Filtre { FilterName = "search_text", FilterValue1 = aramaMetni } };
                request.Content = new StringContent(JsonConvert.SerializeObject(filtreler), System.Text.Encoding.UTF8, "application/json");
            }

            var response = await client.SendAsync(request);
            // A failing status leaves sonuc null, which empties the list and sets the count to 0.
            var sonuc = response.IsSuccessStatusCode ? JsonConvert.DeserializeObject<SayfaSonucu>(await response.Content.ReadAsStringAsync()) : null;
            if (version != loadVersion) return;
            liste = sonuc?.data ?? new();
            totalRowCount = sonuc?.totalCount ?? 0;
        }
        catch (Exception ex)
        {
            if (version != loadVersion) return;
            Console.WriteLine("Mobil veri yükleme hatası: " + ex.Message);
            liste = new();
            totalRowCount = 0;
        }
        finally
        {
            // The panel is hidden even when the result was dropped as outdated.
            LoadingPanelVisible = false;
            await InvokeAsync(StateHasChanged);
        }
    }
}
