/*
 * Fetches the waybills that can be linked for an account and document type, shows them in a popup
 * grid, and passes the rows the user selects to the parent through OnSubmit. The owner must call
 * Init; it runs a synchronous ApiService.Send and opens the popup only when the request returns OK
 * with content.
 */
using System.Net;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using QUAVINEXModels.Models.Api;

namespace Client.Pages.SatinAlma.Fatura
{
    /// <summary>
    /// Lists the supplier's waybills that can be linked to a purchase invoice; the ones chosen
    /// are handed to OnSubmit.
    /// </summary>
    public partial class FaturaIrsaliyeBagla : ComponentBase
    {
        [Inject] IStringLocalizer<global::Client.Components.Resources.Resource>? Localizer { get; set; }
        [Inject] ApiService Api { get; set; } = default!;

        [Parameter] public EventCallback<List<FaturaIrsaliyeModel>> OnSubmit { get; set; }

        protected Client.Components.General.Popup? Popup { get; set; }
        protected Client.Components.General.GridView? Grid { get; set; }
        protected List<FaturaIrsaliyeModel> DataSource { get; set; } = [];

        public void Init(long? cariId, int tur)
        {
            var response = Api.Send<List<FaturaIrsaliyeModel>>(EndPoints.GetFaturaIrsaliyeBagla, ("cariId", cariId.ToString()), ("tur", tur.ToString()));
            // On any other status, or when there is no content, the previous list stays and the
            // popup is not shown.
            if (response.Status == HttpStatusCode.OK && response.Response?.ICERIK != null)
            {
                DataSource = response.Response.ICERIK;
                // The re-render is queued without awaiting, so Init can stay synchronous while the
                // grid picks up the new list.
                _ = InvokeAsync(StateHasChanged);
                Popup?.Show();
            }
        }

        protected async Task Aktar()
        {
            var secilenler = Grid?.GetSelectedDatas<FaturaIrsaliyeModel>() ?? [];
            // The popup closes even when nothing is selected, but OnSubmit fires only for a
            // non-empty selection, so the parent never gets an empty list.
            Popup?.Close();
            if (secilenler.Count > 0)
                await OnSubmit.InvokeAsync(secilenler);
        }
    }
}
