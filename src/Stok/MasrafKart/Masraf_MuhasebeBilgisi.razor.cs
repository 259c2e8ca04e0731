/*
 * Blazor component code that receives a parent Masraf page and a StokModel, and asks the parent
 * page to close its loader once the component has first rendered.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Net.Http.Json;
using QUAVINEXModels.Models;
using Client.Services;
using Client.Utilities;
using Starterkit.Helpers;
using Microsoft.Extensions.Localization;
using Client.Components.Resources;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Cari;
using Client.Components.InputGroups;
using Client.Components.General;

namespace Client.Pages.Stok.MasrafKart
{
    public partial class Masraf_MuhasebeBilgisi
    {
        /// <summary>
        /// Must be set by the parent before the first render, since OnAfterRenderAsync calls
        /// CloseLoader on it.
        /// </summary>
        [Parameter] public Masraf MasrafPage { get; set; }

        /// <summary>
        /// Starts as an empty StokModel, so the component has an instance even when no value is
        /// bound.
        /// </summary>
        [Parameter] public QUAVINEXModels.Models.Api.StokModel Masraf { get; set; } = new QUAVINEXModels.Models.Api.StokModel();

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Checked so the loader is closed once, not again on later re-renders.
            if (firstRender)
            {
                MasrafPage.CloseLoader();
            }
            await base.OnAfterRenderAsync(firstRender);
        }
    }
}
