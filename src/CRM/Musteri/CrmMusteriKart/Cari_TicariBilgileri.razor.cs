/*
 * Code-behind for a customer card's commercial-details component. It lazily loads a branch list
 * and a tax office list through synchronous API calls and caches each in a private field. It fills
 * two lookups keyed 1 to 3 for account type and balance handling. After the first render it closes
 * the parent page's loader. It can also send the customer's tax number to an API endpoint and show
 * a toast when that request fails.
 */
using Client.Components.General;
using Client.Components;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.SistemAraclari;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using System.Net;
using System.Net.Http.Json;
using TicariBilgileri = Client.Pages.CRM.Musteri.CrmMusteriKart.Cari_TicariBilgileri;
using Microsoft.Extensions.Primitives;
using Microsoft.AspNetCore.Http.HttpResults;

namespace Client.Pages.CRM.Musteri.CrmMusteriKart
{
    public partial class Cari_TicariBilgileri
    {
        #region Senkronize Parameter,Field,Injection,Property

        #region Parameter
        [Parameter] public QUAVINEXModels.Models.Api.CariModel Cari { get; set; }
        [Parameter] public CrmMusteriKart Page { get; set; }
        #endregion

        #region Field
        /// <summary>
        /// Stays null until a load succeeds, so a failed request leaves it null and the next read
        /// of Subeler calls the API again.
        /// </summary>
        private List<SubeModel>? subeler;
        private List<string>? vnList;
        private string secsube = "";
        /// <summary>
        /// After a successful load this holds the same list reference as subeler, so changes made
        /// through one show in the other.
        /// </summary>
        public List<SubeModel> seciliSubeler { get; set; } = new();
        Dictionary<int, string> hesapDict = new();
        Dictionary<int, string> bakiyeDict = new();
        #endregion

        #region Propert
        protected ToastProvider Toast { get; set; }
        protected virtual List<SubeModel> Subeler
        {
            get
            {
                // Later reads return the cached list, even if it is empty.
                if (subeler is not null)
                    return subeler;

                #region Api
                RequestResultModel<List<SubeModel>> resultApi = Api.Send<List<SubeModel>>(EndPoints.SubeGetList);
                if (resultApi.Status == HttpStatusCode.OK)
                {
                    // The list is cached only when the HTTP status is OK and the response reports
                    // success.
                    if (resultApi.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.ISLEM_BASARILI))
                    {
                        subeler = resultApi.Response?.ICERIK ?? [];
                    }
                }

                // Adds an id 0 "no branch" entry at the front. For example, [A, B] becomes
                // [subesiz, A, B], and secsube becomes "subesiz, A, B".
                subeler?.Insert(0, new SubeModel() { id = 0, adi = Localizer["subesiz"] });
                if (subeler != null)
                    seciliSubeler = subeler;
                secsube = string.Join(", ", seciliSubeler.Select(f => f.adi));
                #endregion

                return subeler ?? [];
            }
        }
        protected virtual List<string> VNList
        {
            get
            {
                if (vnList is not null)
                    return vnList;
                #region Api
                RequestResultModel<List<string>> resultApi = Api.Send<List<string>>(EndPoints.AzureVergiDairesiList);
                if (resultApi.Status == HttpStatusCode.OK)
                {
                    if (resultApi.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.ISLEM_BASARILI))
                    {
                        vnList = resultApi.Response?.ICERIK ?? [];
                    }
                }
                #endregion
                // On failure this returns a new empty list without caching it, so each read
                // retries.
                return vnList ?? [];
            }
        }
        #endregion
        #endregion

        #region Blazor
        protected override Task OnInitializedAsync()
        {
            // The integer keys 1 to 3 map to localized labels: customer, supplier, or both.
            hesapDict = new()
            {
                { 1 , Localizer["musteri"]},
                { 2 , Localizer["tedarikci"]},
                { 3 , Localizer["musteri + tedarikci"]}
            };
            // Keys 1 to 3 map to the balance actions allow, warn and stop.
            bakiyeDict = new()
            {
                { 1 , Localizer["mumkun"]},
                { 2 , Localizer["uyar"]},
                { 3 , Localizer["durdur"]}
            };

            return base.OnInitializedAsync();
        }
        protected override Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // The loader closes only after the first render, not on later re-renders.
                Page.CloseLoader();
            }
            return base.OnAfterRenderAsync(firstRender);
        }
        #endregion

        protected void TurmobRequest()
        {
            #region Api
            RequestResultModel<string> resultApi = Api.Send<string>(EndPoints.CariTurmobRequest , ("vkn" , Cari.vn));
            // Any non-OK status or non-success response shows the server's message, or a localized
            // generic error if there is none. Success shows nothing.
            if (resultApi.Status != HttpStatusCode.OK || resultApi.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.ISLEM_BASARILI))
            {
                Toast?.ShowError(resultApi.Response?.MESAJ ?? Localizer["birhataolustu"]);
            }
            #endregion
        }
    }
}
