/*
 * Blazor partial component for a sales-averages grid. It fills `GridData` from the `GrafikSatis`
 * parameter when that already holds rows, and otherwise fetches the report itself through
 * `Api.Send`, using the parent `GrafikRaporPage` model with `page_index` set to 4. The parent can
 * later push new data through `UpdateDataFromParent` or force a refetch with `RefreshDataAsync`.
 * Every failure path empties the lists and shows a toast instead of throwing.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Rapor;
using QUAVINEXModels.Utilities;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;

namespace Client.Pages.SatisDagitim.Fatura.Raporlar.GrafikSatisRaporu
{
    public partial class SatisOrtalamalari
    {
        [Parameter]
        public FaturaGrafikSatisRaporuModel GrafikSatis { get; set; } = new FaturaGrafikSatisRaporuModel();

        protected List<string> SubeNames { get; set; } = new List<string>();
        protected List<SatisOrtalamalariList> GridData { get; set; } = new List<SatisOrtalamalariList>();

        [Inject]
        private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject]
        private PermissionManager permissionManager { get; set; }

        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject]
        private MessageBoxManager messageBoxManager { get; set; }
        [Inject]
        private AuthenticationStateProvider authProvider { get; set; }
        [Inject]
        private HttpClient HttpClient { get; set; }
        [Inject]
        private TabLayoutManager TabPageManager { get; set; }
        [Inject]
        private EnumService EnumService { get; set; }
        [Inject]
        private DateTimeService DateTimeService { get; set; }
        [Inject]
        private IJSRuntime JsRuntime { get; set; }
        [Inject]
        private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject]
        private ParametreService parametreler { get; set; }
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
        /// <summary>
        /// Toasts are called with `?.`, so messages are skipped while this reference is unset.
        /// </summary>
        private Client.Components.General.ToastProvider Toast;

        protected override async Task OnInitializedAsync()
        {
            if (GrafikSatis?.SatisOrtalamalarList != null && GrafikSatis.SatisOrtalamalarList.Any())
            {
                UpdateGridData();
            }
            else
            {
                await LoadDataAsync();
            }

            // Runs after the first fill, so a pending filter change on the parent causes a second
            // fetch. The flag is then cleared so the change is not handled again.
            if (GrafikRaporPage?.HasFilterChanged == true)
            {
                await RefreshDataAsync();
                GrafikRaporPage?.ClearFilterChangeFlag();
            }

            // Sends the negation of the current `Loader` value back to the parent. For example,
            // `Loader` false sends true.
            await LoaderChanged.InvokeAsync(!Loader);
        }

        private async Task LoadDataAsync()
        {
            try
            {
                StateHasChanged();

                // Writes into the parent's shared model before sending it, so the parent's
                // `page_index` stays at 4 after this call.
                GrafikRaporPage.model.page_index = 4;
                var response = Api.Send<FaturaGrafikSatisRaporuModel>(EndPoints.GrafikliSatisRaporu, GrafikRaporPage.model);

                if (response.Status == System.Net.HttpStatusCode.OK)
                {
                    // A 200 status alone is not enough. The payload's `DURUM` must also equal the
                    // message for `NUMARATOR.BASARILI`.
                    if (response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                    {
                        var satisOrtalamalari = response.Response.ICERIK;

                        // A successful response with a null or empty list is treated like a
                        // failure: data is cleared and a "no data found" toast is shown.
                        if (satisOrtalamalari?.SatisOrtalamalarList != null &&
                           satisOrtalamalari.SatisOrtalamalarList.Any())
                        {
                            GrafikSatis = satisOrtalamalari;
                            UpdateGridData();
                        }
                        else
                        {
                            ClearData();
                            Toast?.ShowError(Localizer["herhangibirveribulunamadi"]);
                        }
                    }
                    else
                    {
                        ClearData();
                        // `DURUM` is appended to the message so the server's status text is
                        // visible. It is blank when the response body is null.
                        Toast?.ShowError($"{Localizer["verilergetirilemedi"]} {response.Response?.DURUM}");
                    }
                }
                else
                {
                    ClearData();
                    Toast?.ShowError($"{Localizer["verilergetirilemedi"]} {response.Response?.DURUM}");
                }
            }
            catch (Exception ex)
            {
                // Any exception here is absorbed, including one from a null `GrafikRaporPage`,
                // leaving an empty grid and an error toast.
                ClearData();
                Toast?.ShowError($"{Localizer["verilergetirilemedi"]} Error: {ex.Message}");
            }
            finally
            {
                // Re-renders after every outcome, success or failure.
                StateHasChanged();
            }
        }

        /// <summary>
        /// Replaces both lists with new empty instances rather than clearing the existing ones.
        /// </summary>
        private void ClearData()
        {
            SubeNames = new List<string>();
            GridData = new List<SatisOrtalamalariList>();
        }

        private void UpdateGridData()
        {
            if (GrafikSatis?.SatisOrtalamalarList != null && GrafikSatis.SatisOrtalamalarList.Any())
            {
                // `ToList` builds a new list, so the grid holds its own list object, although the
                // row objects are shared with `GrafikSatis`.
                GridData = GrafikSatis.SatisOrtalamalarList.ToList();
            }
            else
            {
                GridData = new List<SatisOrtalamalariList>();
            }
        }

        public async Task RefreshDataAsync()
        {
            await LoadDataAsync();
        }

        public async Task UpdateDataFromParent(FaturaGrafikSatisRaporuModel newData)
        {
            try
            {
                // A null argument becomes an empty model, which makes `UpdateGridData` produce an
                // empty grid.
                GrafikSatis = newData ?? new FaturaGrafikSatisRaporuModel();
                UpdateGridData();
                StateHasChanged();
            }
            catch (Exception ex)
            {
                // On error the toast is shown first, then the data is cleared and the component
                // re-rendered.
                Toast?.ShowError($"Veri güncellenirken hata oluştu: {ex.Message}");
                ClearData();
                StateHasChanged();
            }
        }

        [Parameter]
        public bool Loader { get; set; } = false;
        [Parameter]
        public EventCallback<bool> LoaderChanged { get; set; }
        /// <summary>
        /// `LoadDataAsync` reads `model` from this without a null check, so a fetch needs it set.
        /// </summary>
        [Parameter]
        public FaturaGrafikSatisRaporu GrafikRaporPage { get; set; }
        protected Client.Components.General.GridView? grid { get; set; }
        protected Client.Components.General.GridViewTemplate? gridView { get; set; }
    }
}
