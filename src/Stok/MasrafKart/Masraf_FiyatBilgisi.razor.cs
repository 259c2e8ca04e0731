/*
 * Code-behind for a component that receives a StokModel as Masraf and the parent Masraf page, and
 * loads two lists from the API. The tevkifat list is requested once on a background task at
 * initialization. Its result is applied on the renderer, which re-renders and closes the parent's
 * loader. The currency list is fetched only when Dovizler is first read. Each load keeps the
 * response only when the HTTP status is OK and DURUM equals the OKEY message.
 */
using QUAVINEXModels;
using QUAVINEXModels.Classes;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client;
using Client.Components;
using Client.Components.General;
using Client.Components.Models;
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
using System.Collections.Generic;
using System.Net;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace Client.Pages.Stok.MasrafKart
{
    public partial class Masraf_FiyatBilgisi
    {
        #region Parameters

        [Parameter] public StokModel Masraf { get; set; }
        [Parameter] public Masraf MasrafPage { get; set; }

        #endregion

        #region Variable

        protected List<TevkifatModel> TevkifatList { get; set; } = new List<TevkifatModel>();
        private List<string> ComboData { get; set; }
        private List<DovizResultModel> dovizler;

        /// <summary>
        /// Maps index 0 to "D" and index 1 to "H".
        /// </summary>
        Dictionary<int, string> kdvDH = new Dictionary<int, string>()
        {
            {0, "D"},
            {1, "H" }
        };
        /// <summary>
        /// Maps an index to a numeric string, for example index 3 gives "8" and index 6 gives "20".
        /// </summary>
        Dictionary<int, string> kdvOran = new Dictionary<int, string>()
        {
            {0, "0"},
            {1, "1"},
            {2, "5"},
            {3, "8"},
            {4, "10"},
            {5, "18"},
            {6, "20"},
        };

        #endregion

        /// <summary>
        /// Calls the API synchronously on the first read, blocking the caller until the response
        /// arrives.
        /// </summary>
        protected virtual List<DovizResultModel> Dovizler
        {
            get
            {
                if (dovizler == null)
                {
                    var DovizlerResult = Api.Send<List<DovizResultModel>>(EndPoints.DovizGetInfos, null);
                    if (DovizlerResult.Status == HttpStatusCode.OK)
                    {
                        if (DovizlerResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OKEY))
                        {
                            dovizler = DovizlerResult.Response?.ICERIK ?? new List<DovizResultModel>();
                        }
                    }
                }
                // If the request failed or DURUM did not match, dovizler is still null here and
                // becomes an empty list, so later reads return it without calling the API again.
                return dovizler ?? (dovizler = new());
            }
        }

        protected override void OnInitialized()
        {
            // OnInitialized returns before the request ends, so the first render sees the initial
            // empty TevkifatList.
            _ = Task.Run(() =>
            {
                var tevkifatResult = Api.Send<List<TevkifatModel>>(EndPoints.AzureTevkifatGetList, null);
                // Setting state and calling StateHasChanged must happen on the component's
                // dispatcher, so the result is marshalled back through InvokeAsync.
                _ = InvokeAsync(() =>
                {
                    if (tevkifatResult.Status == HttpStatusCode.OK)
                    {
                        if (tevkifatResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OKEY))
                        {
                            TevkifatList = tevkifatResult.Response?.ICERIK ?? new List<TevkifatModel>();
                        }
                    }

                    if(TevkifatList == null)
				        TevkifatList = new List<TevkifatModel>();

                    StateHasChanged();

                    // Runs whether or not the list loaded, so the parent's loader is always
                    // closed, and MasrafPage must be supplied by the parent.
                    MasrafPage.CloseLoader();
                });
            });

            base.OnInitialized();
        }

        protected override Task OnAfterRenderAsync(bool firstRender)
        {
            return base.OnAfterRenderAsync(firstRender);
        }
    }
}
