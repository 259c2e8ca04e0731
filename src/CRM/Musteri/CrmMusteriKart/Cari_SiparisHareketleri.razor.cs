/*
 * Holds the state and logic behind the order-movements tab of a customer card: the bound filter
 * values, the document-type choices and the list the grid shows. OnInitializedAsync fills the
 * document-type choices, the search button calls CariSiparisHareketButton to load rows for the
 * current Cari, and the first finished render closes the parent page's loader.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Forms;
using QUAVINEXModels.Utilities;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using DevExpress.Blazor;
using DevExpress.Data.Filtering;
using DevExpress.Data.Linq.Helpers;
using DevExpress.Xpo;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.Extensions.Localization;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;


namespace Client.Pages.CRM.Musteri.CrmMusteriKart
{
    public partial class Cari_SiparisHareketleri : ComponentBase
    {
        [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; } = null!;
        [Inject] private PermissionManager permissionManager { get; set; } = null!;
        [Inject] private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = null!;
        [Inject] private Services.MessageBoxManager messageBoxManager { get; set; } = null!;
        [Inject] private AuthenticationStateProvider authProvider { get; set; } = null!;
        [Inject] private System.Net.Http.HttpClient HttpClient { get; set; } = null!;
        [Inject] private TabLayoutManager TabPageManager { get; set; } = null!;
        [Inject] private Services.EnumService EnumService { get; set; } = null!;
        [Inject] private Services.DateTimeService DateTimeService { get; set; } = null!;
        [Inject] private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; } = null!;
        [Inject] private Client.Services.AuthStateMonitorService AuthMonitor { get; set; } = null!;
        [Inject] private Client.Services.ParametreService parametreler { get; set; } = null!;
        [Inject] private NavigationManager Navigation { get; set; } = null!;
        [Inject] private ShortcutManager ShortcutManager { get; set; } = null!;
        [Inject] private Services.ApiService Api { get; set; } = null!;
        [Inject] private Services.LoadingManager LoadingManager { get; set; } = null!;
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; } = null!;


        /// <summary>
        /// While null, the search sends no request.
        /// </summary>
        [Parameter] public CariModel? Cari { get; set; }
        /// <summary>
        /// Must be supplied by the parent, because OnAfterRenderAsync calls it without a null check
        /// on the first render.
        /// </summary>
        [Parameter] public CrmMusteriKart Page { get; set; }
        private DateTime DateHareket1 { get; set; } = DateTime.Now;
        private DateTime DateHareket2 { get; set; } = DateTime.Now;
        /// <summary>
        /// Starts as an empty list so the grid has data before any search; a search replaces the
        /// whole list rather than adding to it.
        /// </summary>
        protected List<CariSiparisHareketModel>? CariSiparisHareketDataSource = new List<CariSiparisHareketModel>();
        private bool tarihDevir { get; set; }

        void OnCheckedChanged(bool value)
        {
            if (value) tarihDevir = true;
            else tarihDevir = false;
        }
        /// <summary>
        /// Set by the reference capture in the render code; null until the grid has rendered once.
        /// </summary>
        Components.General.GridView gridSiparisHareket = null!;

        private int ebelgeid { get; set; }
        /// <summary>
        /// Empty until OnInitializedAsync replaces it with four entries; the document-type combo
        /// box uses it as its data.
        /// </summary>
        private Dictionary<int, string> eBelgeTur = new Dictionary<int, string>();
        /// <summary>
        /// Rows are replaced only when the HTTP status is 200 and DURUM equals the read-success
        /// message; a null ICERIK then gives an empty list, while any other outcome keeps the
        /// previous rows.
        /// </summary>
        protected virtual async Task CariSiparisHareketButton()
        {
            if (Cari is not null)
            {
                // If no type was picked, ebelgeid is still 0 and is sent as "0".
                var response = Api.Send<List<CariSiparisHareketModel>?>(Client.Utilities.EndPoints.CariSiparisHareketGet, ("a_id", Cari.id.ToString()), ("ebelgeid", ebelgeid.ToString()));
                if (response.Status == HttpStatusCode.OK && response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.KAYIT_OKUMA_BASARILI))
                {
                    CariSiparisHareketDataSource = response.Response.ICERIK ?? [];
                }
            }
        }
        protected override Task OnInitializedAsync()
        {
            // The keys are what the search sends as ebelgeid.
            eBelgeTur = new()
            {
                { 33, Localizer["alinansiparisler"] },{ 34, Localizer["verilensiparisler"] },{ 126, Localizer["satisiadesiparisi"] },{ 127, Localizer["satinalmaiadesiparisi"] }
            };
            return base.OnInitializedAsync();
        }
        protected override Task OnAfterRenderAsync(bool firstRender)
        {
            // Only the first render closes the loader; re-renders after searches do not call it
            // again.
            if (firstRender)
                Page.CloseLoader();
            return base.OnAfterRenderAsync(firstRender);
        }
    }
}
