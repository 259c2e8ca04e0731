/*
 * Code-behind for a Blazor component that fills an open-account sales grid. On initialization it
 * uses the sales list passed in by the parent model if it has entries, and otherwise requests the
 * report from the API with page index 5. A pending filter change on the parent report page then
 * triggers one more request, after which the flag is cleared. The parent can later push a new
 * model through UpdateDataFromParent or force a reload through RefreshDataAsync. Every failure
 * path empties the grid and, when a toast provider is set, shows an error.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Rapor;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Linq.Expressions;
using String = QUAVINEXModels.Utilities.String;

namespace Client.Pages.SatisDagitim.Fatura.Raporlar.GrafikSatisRaporu
{


    public partial class AcikHesapSatislar
    {
        private ToastProvider Toast;
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private ApiService Api { get; set; }

        [Parameter] public FaturaGrafikSatisRaporu GrafikRaporPage { get; set; }
        [Parameter] public bool Loader { get; set; }
        [Parameter] public EventCallback<bool> LoaderChanged { get; set; }
        protected GridView grid { get; set; }
        protected GridViewTemplate gridView { get; set; }

        [Parameter] public FaturaGrafikSatisRaporuModel GrafikSatis { get; set; } = new FaturaGrafikSatisRaporuModel();
        protected List<string> SubeNames { get; set; } = new List<string>();
        protected List<AcikHesapSatislarList> GridData { get; set; } = new List<AcikHesapSatislarList>();


        /// <summary>
        /// When parent data is missing and the filter-changed flag is set, the API is called twice:
        /// once to load and once to refresh.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Gelen veri kontrolü ve işlenmesi
            if (GrafikSatis?.AcikHesapSatislar != null && GrafikSatis.AcikHesapSatislar.Any())
            {
                UpdateGridData();
            }
            else
            {
                // Eğer parent'tan veri gelmezse kendi API'sinden al
                await LoadDataAsync();
            }
            // Filtre değişikliği bayrağını kontrol et
            if (GrafikRaporPage?.HasFilterChanged == true)
            {
                await RefreshDataAsync();
                GrafikRaporPage?.ClearFilterChangeFlag();
            }

            // Sends the negation of the current Loader value to the parent. For example, Loader
            // true is reported as false.
            await LoaderChanged.InvokeAsync(!Loader);
        }

        private async Task LoadDataAsync()
        {
            // A null GrafikRaporPage or a thrown Send call ends up in the catch block, so the grid
            // is cleared instead of the exception reaching the caller.
            try
            {
                StateHasChanged();

                // Page index'i 5 olarak set et (Açık Hesap Satışlar için)
                GrafikRaporPage.model.page_index = 5;

                // API'den veri çek
                RequestResultModel<FaturaGrafikSatisRaporuModel> response = Api.Send<FaturaGrafikSatisRaporuModel>(
                    EndPoints.GrafikliSatisRaporu,
                    GrafikRaporPage.model
                );

                if (response.Status == System.Net.HttpStatusCode.OK)
                {
                    // Success means the DURUM string equals the message of NUMARATOR.Success. Any
                    // other value, including null, is treated as a failure.
                    if (response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Success))
                    {
                        var responseData = response.Response.ICERIK;

                        // Veri geldi mi kontrol et
                        if (responseData?.AcikHesapSatislar != null && responseData.AcikHesapSatislar.Any())
                        {
                            // Replaces the whole report model, not only the open-account list, so
                            // other sections of GrafikSatis take the response values too.
                            GrafikSatis = responseData;
                            UpdateGridData();
                        }
                        else
                        {
                            ClearData();
                            // An OK response with an empty list still counts as "no data", and the
                            // grid is cleared.
                            Toast?.ShowError(Localizer["herhangibirveribulunamadi"]);
                        }
                    }
                    else
                    {
                        ClearData();
                        Toast?.ShowError(Localizer["verilergetirilemedi"] + " " + response.Response?.DURUM);
                    }
                }
                else
                {
                    ClearData();
                    Toast?.ShowError(Localizer["verilergetirilemedi"] + " " + response.Response?.DURUM);
                }
            }
            catch (Exception ex)
            {
                ClearData();
                Toast?.ShowError(Localizer["verilergetirilemedi"] + " Error: " + ex.Message);
            }
            finally
            {
                StateHasChanged();
            }
        }

        /// <summary>
        /// SubeNames is reset only here. Successful loads and parent updates leave it unchanged.
        /// </summary>
        private void ClearData()
        {
            SubeNames = new();

            GridData = new();
        }

        private void UpdateGridData()
        {
            // GridData'yı GrafikSatis.AcikHesapSatislar'ın çalışan kopyası yapıyoruz
            if (GrafikSatis?.AcikHesapSatislar != null && GrafikSatis.AcikHesapSatislar.Any())
            {
                // ToList builds a new list, so adding or removing rows in GridData does not change
                // the model's collection, although the row objects are shared.
                GridData = GrafikSatis.AcikHesapSatislar.ToList();
            }
            else
            {
                GridData = new();
            }
        }

        // Parent'tan yeni veri gelirse güncelle
        public async Task RefreshDataAsync()
        {
            await LoadDataAsync();
        }

        // Parent component'ten gelen data değişikliklerini handle et
        public async Task UpdateDataFromParent(FaturaGrafikSatisRaporuModel newData)
        {
            try
            {
                // A null argument becomes an empty model, so UpdateGridData leaves the grid empty
                // rather than throwing.
                GrafikSatis = newData ?? new FaturaGrafikSatisRaporuModel();
                UpdateGridData();
                StateHasChanged();
            }
            catch (Exception ex)
            {
                Toast?.ShowError($"Veri güncellenirken hata oluştu: {ex.Message}");
                ClearData();
                StateHasChanged();
            }
        }
    }
}
