/*
 * Shows the stock movement records of one stock item for one account in a popup, fetched through
 * synchronous Api.Send calls. A parent calls Init with the stock, account and invoice type. Init
 * loads the movement-code filter list, then GetGridData posts the header filters and either fills
 * DataSource and shows the popup or shows an error and closes it. OnInitialized separately loads
 * the warehouse list on a background task, and GetGridData reads the warehouse selection as it
 * stands when it runs.
 */
using Client.Components.General;
using Client.Components.Resources;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using Microsoft.Extensions.Localization;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Entities;
using QUAVINEXModels.Utilities;
using Microsoft.AspNetCore.Components;
using System.Net;
using DevExpress.Xpo;

namespace Client.Pages.SatisDagitim.Components
{
    public partial class StokHareketKayitlariPopup : ComponentBase
    {
        protected Popup? popup { get; set; }
        protected int CariId { get; set; }
        protected int StokId { get; set; }
        protected int FaturaTur { get; set; }

        protected MessageBox? messageBox { get; set; }

        /// <summary>
        /// A null stokId returns at once, leaving the earlier ids, filters and grid untouched and
        /// the popup unshown.
        /// </summary>
        public void Init(int? stokId, int cariId, int faturaTur)
        {
            if (stokId == null)
            {
                return;
            }

            CariId = cariId;
            StokId = stokId.Value;
            FaturaTur = faturaTur;

            // The movement codes are asked for the account and type just set.
            RequestResultModel<List<HareketKodu6Model>> requestResult =  Api.Send<List<HareketKodu6Model>>(EndPoints.HareketKodu6GetList,
                ("cariId",CariId.ToString()),("tur", FaturaTur.ToString()));


            // If the status is not OK or DURUM is not the success message, the code list keeps its
            // previous contents, but the grid still loads below.
            if (requestResult.Status == HttpStatusCode.OK)
            {
                if (requestResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                {
                    if (requestResult.Response != null)
                    {
                        HeaderFilter_HareketKodList = requestResult.Response.ICERIK ?? [];
                        // Every returned code starts out selected.
                        HeaderFilter_HareketKodListSelectedValues = HeaderFilter_HareketKodList;
                        // StateHasChanged goes through InvokeAsync so the re-render runs on the
                        // component's dispatcher even when Init is called from elsewhere.
                        InvokeAsync(StateHasChanged);
                    }
                }
            }

            // Runs whether or not the movement-code request succeeded.
            GetGridData();
        }

        protected virtual void GetGridData()
        {
            var request = new StokFaturaHareketRequestModel
            {
                StokId = StokId,

                CariId           = CariId,
                BaslangicTarihi  = HeaderFilter_StartDate,
                BitisTarihi      = HeaderFilter_EndDate,
                BelgeTuru        = HeaderFilter_BelgeTuru,
                CariHesapTuru    = HeaderFilter_CariHesap,
                Depo             = ((List<AmbarModel>)HeaderFilter_DepoListSelectedValues).Select(l => l.id).ToList(),
                HareketKod = new List<int> { 0 }
            };

            RequestResultModel<List<StokHareketModel>> requestResult = Api.Send<List<StokHareketModel>>(EndPoints.StokFaturaHareket, request);


            if (requestResult.Status == HttpStatusCode.OK)
            {
                if (requestResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                {
                    if (requestResult.Response != null && requestResult.Response.ICERIK != null)
                    {
                        // A successful reply with null ICERIK also falls through to the error path
                        // and closes the popup. Only a reply that carries the list shows it.
                        DataSource = requestResult.Response.ICERIK;
                        popup?.Show();
                        return;
                    }
                }
            }

            // Falls back to the localized "stokbulunamadi" text when the reply or its MESAJ is
            // null.
            messageBox?.ShowError(requestResult.Response?.MESAJ ?? Localizer["stokbulunamadi"], "Hata");
            popup?.Close();
        }

        /// <summary>
        /// Both dates take the current time when the component is created.
        /// </summary>
        protected DateTime HeaderFilter_StartDate { get; set; } = DateTime.Now;
        protected DateTime HeaderFilter_EndDate { get; set; } = DateTime.Now;

        protected int HeaderFilter_CariHesap { get; set; } = 1;

        protected int HeaderFilter_BelgeTuru { get; set; } = 1;

        protected List<AmbarModel> HeaderFilter_DepoList { get; set; } = new();
        /// <summary>
        /// Held as object so it can take a multi-select's value; OnInitialized later sets it to the
        /// full warehouse list.
        /// </summary>
        protected object HeaderFilter_DepoListSelectedValues { get; set; } = new List<AmbarModel>();

        protected List<HareketKodu6Model> HeaderFilter_HareketKodList { get; set; } = new();
        protected object HeaderFilter_HareketKodListSelectedValues { get; set; } = new List<AmbarModel>();

        protected List<StokHareketModel> DataSource { get; set; } = new();

        protected override void OnInitialized()
        {
            base.OnInitialized();

            // Runs on a background thread; until it finishes, the selection is the empty default,
            // so an earlier GetGridData sends no warehouse ids.
            Task.Run(() =>
            {
                // Depo Listesi
                HeaderFilter_DepoList = ApiManager.GetAmbarList(Api);
                HeaderFilter_DepoListSelectedValues = HeaderFilter_DepoList;
                InvokeAsync(StateHasChanged);
            });
        }

    }
}
