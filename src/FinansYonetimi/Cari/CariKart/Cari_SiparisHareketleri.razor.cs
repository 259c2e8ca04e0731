/*
 * Backs a Blazor component that lists the order movements of one account card. On initialization
 * it fills a lookup from numeric document-type codes to localized labels, and after the first
 * render it closes the parent page's loader. The button handler asks the API for movements of the
 * current account's id and the selected ebelgeid. It replaces the grid's data only when the HTTP
 * status is OK and the response's DURUM equals the successful-fetch message.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Models.Results;
using Client.Utilities;
using DevExpress.Data;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using System.Net;

namespace Client.Pages.FinansYonetimi.Cari.CariKart
{
    public partial class Cari_SiparisHareketleri
    {
        [Parameter]
        public CariModel Cari { get; set; }

        [Parameter]
        public Cari Page { get; set; }

        DateTime DateHareket1 { get; set; } = DateTime.Now;

        DateTime DateHareket2 { get; set; } = DateTime.Now;

        protected List<CariSiparisHareketModel> CariSiparisHareketDataSource = new();


        private bool tarihDevir { get; set; }

        private GridView gridSiparisHareket;

        /// <summary>
        /// Copies the checkbox state into tarihDevir; both branches only mirror value.
        /// </summary>
        private void OnCheckedChanged(bool value)
        {
            if (value)
            {
                tarihDevir = true;
            }
            else
            {
                tarihDevir = false;
            }
        }

        /// <summary>
        /// Sent as the ebelgeid parameter with every request; it is 0 until something sets it.
        /// </summary>
        private int ebelgeid { get; set; }

        /// <summary>
        /// Keys are document-type codes (33, 34, 126, 127), filled with localized labels in
        /// OnInitializedAsync.
        /// </summary>
        Dictionary<int, string> eBelgeTur = new();

        protected virtual async Task CariSiparisHareketButton()
        {
            // With no account bound, nothing is requested and the list keeps its current rows.
            if (Cari != null)
            {
                RequestResultModel<List<CariSiparisHareketModel>> response = Api.Send<List<CariSiparisHareketModel>>(EndPoints.CariSiparisHareketGet, ("a_id", Cari.id.ToString()), ("ebelgeid", ebelgeid.ToString()));

                // A non-OK status or a DURUM mismatch leaves the previously shown list untouched.
                if (response.Status == HttpStatusCode.OK)
                {
                    if (response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basariyla_getirildi))
                    {
                        // A null ICERIK becomes an empty list, so the grid never gets a null
                        // source.
                        CariSiparisHareketDataSource = response.Response.ICERIK ?? new List<CariSiparisHareketModel>();
                    }
                }

            }
        }

        protected override async Task OnInitializedAsync()
        {
            eBelgeTur = new Dictionary<int, string>()
            {  
                { 33, Localizer["alinansiparisler"]},
                { 34, Localizer["verilensiparisler"]},                
                { 126, Localizer["satisiadesiparisi"]},
                { 127, Localizer["satinalmaiadesiparisi"]},
            };

            await base.OnInitializedAsync();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Runs only on the first render, so the loader closes once.
                Page.CloseLoader();
            }
            await base.OnAfterRenderAsync(firstRender);
        }

    }
}
