/*
 * Fetches one section of the graphic sales report through the shared report endpoint and keeps it
 * in GrafikSatis for display. RefreshDataAsync assigns this section's page_index on the parent
 * page's model, sends the model, and keeps the result only when the HTTP status is OK and the
 * status message is success; in every other case a toast reports the error. The first load runs at
 * initialisation and is followed by a loader update to the parent.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Rapor;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Resources;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace Client.Pages.SatisDagitim.Fatura.Raporlar.GrafikSatisRaporu
{
    public partial class UrunGrupluSatislar
    {
        [Parameter] public FaturaGrafikSatisRaporuModel GrafikSatis { get; set; } = new FaturaGrafikSatisRaporuModel();
        [Parameter] public FaturaGrafikSatisRaporu GrafikRaporPage { get; set; }
        [Parameter] public bool Loader { get; set; }
        [Parameter] public EventCallback<bool> LoaderChanged { get; set; }

        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private ApiService Api { get; set; }
        private ToastProvider Toast;

        protected override async Task OnInitializedAsync()
        {
            await RefreshDataAsync();
            // Once the first load ends, with or without data, the parent gets the negated Loader
            // value, because RefreshDataAsync catches its own errors.
            await LoaderChanged.InvokeAsync(!Loader);
        }

        public async Task RefreshDataAsync()
        {
            try
            {
                // Each section sends the one shared parent model, so page_index is set to 1 just
                // before the call and stays 1 on the parent afterwards.
                GrafikRaporPage.model.page_index = 1;
                var response = Api.Send<FaturaGrafikSatisRaporuModel>(EndPoints.GrafikliSatisRaporu, GrafikRaporPage.model);
                // A null content in a success reply swaps the data for an empty model.
                if (response.Status == System.Net.HttpStatusCode.OK && response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                    GrafikSatis = response.Response.ICERIK ?? new FaturaGrafikSatisRaporuModel();
                else
                    Toast?.ShowError($"{Localizer["verilergetirilemedi"]} {response.Response?.DURUM}");
            }
            catch (Exception ex)
            {
                // An exception is shown as a toast and not rethrown, so StateHasChanged below is
                // still reached.
                Toast?.ShowError($"{Localizer["verilergetirilemedi"]} Error: {ex.Message}");
            }
            StateHasChanged();
            await Task.CompletedTask;
        }
    }
}
