/*
 * Loads the price list entries for one stock and customer into a popup grid. Clicking a row passes
 * that entry to onSelected and then closes the popup. SetStokFiyat has to run first, because it
 * fills the list and opens the popup.
 */
using Client.Components.General;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;

namespace Client.Pages.SatisDagitim.Components
{
    public partial class FiyatListesiPopup : ComponentBase
    {
        [Inject] public ApiService Api { get; set; }

        [Parameter] public EventCallback<StokFiyatListeKayitlariDetayModel> onSelected { get; set; }

        protected Popup? popup { get; set; }
        protected List<StokFiyatListeKayitlariDetayModel> Fiyatlar { get; set; } = new();

        public async Task SetStokFiyat(int stokId, int cariId)
        {
            var result = Api.Send<List<StokFiyatListeKayitlariDetayModel>>(EndPoints.StokFiyatListesi, ("stokId", stokId.ToString()), ("cariId", cariId.ToString()));
            // A missing response or a status other than success leaves the grid empty.
            Fiyatlar = result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI)
                ? result.Response.ICERIK ?? new()
                : new();
            StateHasChanged();
            if (popup != null)
                await popup.Show();
        }

        protected async Task FiyatSecildi(GridRowClickEventArgs e)
        {
            // If the clicked row's data item is not a price entry, nothing is sent and the popup
            // stays open.
            if (e.Grid.GetDataItem(e.VisibleIndex) is not StokFiyatListeKayitlariDetayModel fiyat)
                return;
            await onSelected.InvokeAsync(fiyat);
            if (popup != null)
                await popup.Close();
        }
    }
}
