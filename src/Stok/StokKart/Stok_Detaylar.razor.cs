/*
 * Code-behind for a Blazor stock-detail component that edits a StokModel passed in by its parent
 * page. Country and model lookup lists are fetched through ApiService each time they are read. A
 * response counts only when the HTTP status is OK and its DURUM equals the message for
 * NUMARATOR.BASARILI. Picking a model writes its marka_id back onto Stok, and the model-list query
 * then sends that value as its id. After the first render, the component closes the parent
 * StokPage's loader.
 */
using QUAVINEXModels.Models.Api;
using Client.Components;
using Client.Components.Grid;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.Stok.StokKart.MarkaModel;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Net;
using static Client.Components.sayfa_temasi;

namespace Client.Pages.Stok.StokKart
{
    public partial class Stok_Detaylar
    {
        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; }

        [Inject]
        private PermissionManager permissionManager { get; set; }

        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }


        [Inject]
        MessageBoxManager messageBoxManager { get; set; }

        [Inject]
        private AuthenticationStateProvider authProvider { get; set; }

        [Inject]
        private HttpClient HttpClient { get; set; }

        [Inject]
        private TabLayoutManager TabPageManager { get; set; }

        [Inject]
        private EnumService EnumService { get; set; }

        [Inject]
        private DateTimeService DateTimeService { get; set; }

        [Inject]
        IJSRuntime JsRuntime { get; set; }

        [Inject]
        private AuthStateMonitorService AuthMonitor { get; set; }

        [Inject]
        private ParametreService parametreler { get; set; }

        [Inject]
        private NavigationManager Navigation { get; set; }

        [Inject]
        private ShortcutManager ShortcutManager { get; set; }

        [Inject]
        ApiService Api { get; set; }

        [Inject]
        LoadingManager LoadingManager { get; set; }

        [Inject]
        Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        [Parameter]
        public Client.Pages.Stok.StokKart.Stok StokPage { get; set; }

        /// <summary>
        /// Defaults to an empty StokModel, so OnInitializedAsync can read a_selo even when the
        /// parent binds no value.
        /// </summary>
        [Parameter]
        public StokModel Stok { get; set; } = new StokModel();

        [Parameter]
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; }

        /// <summary>
        /// Backing store for Ulkeler, holding the last successfully fetched country list.
        /// </summary>
        private List<UlkeModel> ulkeler;
        /// <summary>
        /// Copies the chosen model's marka_id onto Stok, so the record's brand matches the picked
        /// model.
        /// </summary>
        void modelselected(SelectBoxSelectingEventArgs<StokModelModel> model)
        {
            Stok.marka_id = model.Model.marka_id;
        }
        protected virtual List<UlkeModel> Ulkeler
        {
            get
            {
                // The getter sends the request on every read and does not check the cached field
                // first.
                var resUlke = Api.Send<List<UlkeModel>>(Client.Utilities.EndPoints.AzureUlkeGetList);
                if (resUlke.Status == HttpStatusCode.OK)
                {
                    if (resUlke.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                    {
                        ulkeler = resUlke.Response?.ICERIK ?? new List<UlkeModel>();
                    }
                }
                // If the call fails, this returns the previous successful list, or an empty list
                // the first time, so it never returns null.
                return ulkeler ?? (ulkeler = new List<UlkeModel>());
            }
        }

        protected override async Task OnInitializedAsync()
        {
            // A null a_selo becomes 0 before the first render.
            if (Stok.a_selo == null)
                Stok.a_selo = 0;
            await base.OnInitializedAsync();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender == true)
            {
                // Runs only once, and needs StokPage to be bound by the parent.
                StokPage.CloseLoader();
            }

            await base.OnAfterRenderAsync(firstRender);
        }

        protected virtual List<StokModelModel> SelectBox_GetStokModelList()
        {
            var resUlke = Api.Send<List<StokModelModel>>(Client.Utilities.EndPoints.ModelGetList, [("id", Stok.marka_id.ToString())]);
            if (resUlke.Status == System.Net.HttpStatusCode.OK)
            {
                if (resUlke.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                {
                    return resUlke.Response?.ICERIK ?? new List<StokModelModel>();
                }
            }
            // A non-OK status or an unsuccessful DURUM returns an empty list, so the select box
            // shows no options instead of an error.
            return new List<StokModelModel>();
        }
    }
}
