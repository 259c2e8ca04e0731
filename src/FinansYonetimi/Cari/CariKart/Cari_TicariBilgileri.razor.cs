/*
 * Backs a Razor component that shows trade details for the bound Cari model. It loads a branch
 * list and a string list from the API on first property read and caches them. On init it sets the
 * edit flag from a permission check and builds two localized lookup tables. After the first render
 * it closes the parent Page's loader, and TurmobRequest sends the record's vn value to an
 * endpoint, reporting failures through a toast.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.Models;
using Client.Models.Results;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using System.Linq.Expressions;
using System.Net;
using Client.Components.InputGroups;
using Client.Components.General;

namespace Client.Pages.FinansYonetimi.Cari.CariKart
{
    public partial class Cari_TicariBilgileri : ComponentBase
    {
        [Parameter]
        public CariModel Cari { get; set; }
        [Parameter]
        public Cari Page { get; set; }
        public List<SubeModel> seciliSubeler { get; set; } = [];
        private string secsube = "";
        private Dictionary<int, string> hesapDict = new Dictionary<int, string>();
        private Dictionary<int, string> bakiyeDict = new Dictionary<int, string>();
        private bool BelgeKilit { get; set; } = true;
        protected ToastProvider Toast { get; set; }
        #region Değişkenler
        private List<SubeModel>? subeler;
        /// <summary>
        /// The list is cached only on success. After a failed request subeler stays null, so each
        /// later read calls the API again and gets an empty list.
        /// </summary>
        protected virtual List<SubeModel> Subeler
        {
            get
            {
                if (subeler != null)
                    return subeler;

                RequestResultModel<List<SubeModel>> response = Api.Send<List<SubeModel>>(EndPoints.SubeGetList, null);
                if (response.Status == HttpStatusCode.OK)
                {
                    if (response.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                    {
                        subeler = response.Response?.ICERIK ?? [];
                    }
                }

                // This runs only on a read that finds subeler null, so the id 0 entry is added
                // once per successful load. For branches A and B, secsube becomes "<subesiz text>,
                // A, B".
                subeler?.Insert(0, new SubeModel { id = 0, adi = Localizer["subesiz"] });

                // seciliSubeler now refers to the same list instance as subeler, not a copy.
                if (subeler != null)
                    seciliSubeler = subeler;


                // If the load failed, seciliSubeler is unchanged, so secsube lists its earlier
                // entries. At first that list is empty, which gives "".
                secsube = string.Join(", ", seciliSubeler.Select(f => f.adi));

                return subeler ?? new List<SubeModel>();
            }
        }
        private List<string>? vnList;
        /// <summary>
        /// Caching matches Subeler: a failed request leaves vnList null, so each read retries.
        /// </summary>
        protected virtual List<string> VNList
        {
            get
            {
                if (vnList == null)
                {
                    RequestResultModel<List<string>> response = Api.Send<List<string>>(EndPoints.AzureVergiDairesiList, null);
                    if (response.Status == HttpStatusCode.OK)
                    {
                        if (response.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                        {
                            vnList = response.Response?.ICERIK ?? [];
                        }
                    }
                }
                return vnList ?? [];
            }
        }
        #endregion
        protected override Task OnInitializedAsync()
        {
            // BelgeKilit starts true and becomes false only when the edit permission is missing.
            if (!permissionManager.HasPermission("Finans.Cari.Kart.Duzenle"))
            {
                BelgeKilit = false;
            }
            // Keys 1–3 map the codes to localized labels.
            hesapDict = new Dictionary<int, string>
            {
                { 1, Localizer["musteri"] },
                { 2, Localizer["tedarikci"] },
                { 3, Localizer["musteri + tedarikci"] }
            };

            bakiyeDict = new Dictionary<int, string>
            {
                { 1, Localizer["mumkun"] },
                { 2, Localizer["uyar"] },
                { 3, Localizer["durdur"] }
            };


            return base.OnInitializedAsync();
        }
        protected override Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Page must be set by the time of the first render. Later renders skip this call.
                Page.CloseLoader();
            }
            return base.OnAfterRenderAsync(firstRender);
        }

        #region Turmob Api İşlemleri
        protected void TurmobRequest()
        {
            // The record's vn value is sent under the "vkn" key.
            var response = Api.Send<string>(EndPoints.CariTurmobRequest, ("vkn", Cari.vn));
            if (response.Status != HttpStatusCode.OK || response.Response?.DURUM != EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
            {
                // The server message is shown when present, otherwise a generic localized error.
                // If Toast is null, nothing is shown.
                Toast?.ShowError(response.Response?.MESAJ ?? Localizer["birhataolustu"]);
                return;
            }
        }
        #endregion
    }
}
