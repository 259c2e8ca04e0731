/*
 * Fetches stock quantities per branch and warehouse for one stock id and shows them in a popup.
 * SetStok loads the list, queues a render with it, and then opens the popup.
 */
using Client.Components.General;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;

namespace Client.Pages.SatisDagitim.Components
{
    public partial class DepoSubeBazindaStokMiktariPopup : ComponentBase
    {
        [Inject] public ApiService Api { get; set; }

        protected Popup? popup { get; set; }
        protected List<DepoSubeStokMiktarModel> Miktarlar { get; set; } = new();

        public async Task SetStok(int stokId)
        {
            var result = Api.Send<List<DepoSubeStokMiktarModel>>(EndPoints.GetSubeDepoBazliStokMiktar, ("stokId", stokId.ToString()));
            // Any status other than the success message, or a missing response, leaves an empty
            // list. A failed call therefore shows an empty popup and no rows from the previous
            // stock.
            Miktarlar = result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI)
                ? result.Response.ICERIK ?? new()
                : new();
            // The new list is handed to the renderer before Show runs.
            StateHasChanged();
            if (popup != null)
                await popup.Show();
        }
    }
}
