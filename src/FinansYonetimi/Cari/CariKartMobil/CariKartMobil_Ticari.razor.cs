/*
 * Component code-behind that takes a CariModel and a parent CariKart.Cari page as parameters and,
 * on initialization, loads a SubeModel list into subeler.
 */
using QUAVINEXModels.Models.Api;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Client.Pages.FinansYonetimi.Cari.CariKartMobil
{
    public partial class CariKartMobil_Ticari
    {

        /// <summary>
        /// Starts empty rather than null, so it can be enumerated without a null check.
        /// </summary>
        public List<SubeModel> seciliSubeler { get; set; } = new List<SubeModel>();
        string secsube = "";
        List<SubeModel>? subeler;


        [Parameter] public CariModel CariData { get; set; }


        [Parameter] public CariKart.Cari CariPage { get; set; }

        protected override async Task OnInitializedAsync()
        {
            // Not awaited, so subeler is assigned before the first render.
            subeler = ApiManager.GetSubeList(Api);

        }


    }
}
