/*
 * Lets the user pick a currency and enter an amount, derives the amount in that currency from the
 * rate, and hands currency, rate, amount and derived amount back through onSubmit. OpenPopup
 * reloads the currencies, keeps the current choice if it is still listed or else takes the first
 * one, and shows the popup; Onayla submits and closes it.
 */
using Client.Components.General;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using QUAVINEXModels.Models.Api;

namespace Client.Pages.SatisDagitim.Components
{
    public partial class DovizBilgisiPopup : ComponentBase
    {
        [Inject] public ApiService Api { get; set; }

        // (doviz, kur, tutar, dovizli tutar)
        [Parameter] public EventCallback<(DovizResultModel, double, double, double)> onSubmit { get; set; }

        protected Popup? popup { get; set; }
        protected List<DovizResultModel> Dovizler { get; set; } = new();
        protected int DovizId { get; set; }
        protected double Kur { get; set; } = 1;
        protected double Tutar { get; set; }

        protected DovizResultModel? SeciliDoviz => Dovizler.FirstOrDefault(d => d.id == DovizId);
        /// <summary>
        /// Divides the amount by the rate and rounds to two places, so 1000 at rate 32.5 gives
        /// 30.77; a zero rate yields 0 instead of dividing by zero.
        /// </summary>
        protected double DovizliTutar => Kur == 0 ? 0 : Math.Round(Tutar / Kur, 2);

        public void OpenPopup()
        {
            var result = Api.Send<List<DovizResultModel>>(EndPoints.DovizGetInfos);
            Dovizler = result.Response?.ICERIK ?? new List<DovizResultModel>();
            // With an empty list this selects id 0, which matches nothing, so the rate falls back
            // to 1.
            if (SeciliDoviz == null)
                DovizSecildi(Dovizler.FirstOrDefault()?.id ?? 0);
            StateHasChanged();
            _ = popup?.Show();
        }

        protected void DovizSecildi(int id)
        {
            DovizId = id;
            Kur = SeciliDoviz?.mbsatis ?? 1;
        }

        protected async Task Onayla()
        {
            // Without a selected currency nothing is submitted and the popup stays open.
            if (SeciliDoviz == null)
                return;
            await onSubmit.InvokeAsync((SeciliDoviz, Kur, Tutar, DovizliTutar));
            await Kapat();
        }

        protected async Task Kapat()
        {
            if (popup != null)
                await popup.Close();
        }
    }
}
