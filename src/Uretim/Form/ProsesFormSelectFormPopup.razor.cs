/*
 * Loads the process form definitions from the API, shows the popup and waits for it to finish,
 * then returns the definition whose id equals selectedData, or a new empty model when none
 * matches.
 */
using BYMModels.Enums;
using BYMModels.Models.Api;
using BYMModels.Utilities;
using Client.Components.General;
using Client.Models.Results;
using Client.Utilities;
using DevExpress.Data;
using DevExpress.Data.Helpers;

namespace Client.Pages.Uretim.Form
{
    public partial class ProsesFormSelectFormPopup
    {
        private long selectedData;

        private Popup popup { get; set; }

        private List<ProsesFormTanimlariModel> DataSource { get; set; } = new List<ProsesFormTanimlariModel>();

        public async Task<ProsesFormTanimlariModel> Init()
        {
            // Reset so that a selection from an earlier call cannot carry into this one.
            selectedData = default;

            var getApiResult = Api.Send<List<ProsesFormTanimlariModel>>(EndPoints.UretimProsesFormTanimlariGetList);
            // On a non-OK status or a non-success DURUM, DataSource keeps whatever list it already
            // held.
            if (getApiResult.Status == System.Net.HttpStatusCode.OK)
            {
                if (getApiResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.SUCCESS))
                {
                    DataSource = getApiResult.Response.ICERIK ?? new List<ProsesFormTanimlariModel>();
                }
            }

            DataSource ??= [];

            await popup?.ShowWait();

            // With no match, for example when selectedData is still 0 and no item has id 0, an
            // empty model is returned instead of null.
            if (DataSource.Any(l => l.id == selectedData))
            {
                return DataSource.FirstOrDefault(l => l.id == selectedData);
            }

            return new ProsesFormTanimlariModel() { };
        }
    }
}
