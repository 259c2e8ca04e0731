/*
 * Shows a customer's currency-based account movements and per-currency balance totals, loaded
 * through the shared API service. HareketGetir sends the customer, currency, date range and
 * carry-over flag. It fills the movement grid, writes the derived balance onto the shared Cari
 * model and then asks the parent page to refresh. ToplamHareketleriGetir fills the totals grid
 * separately. The date and checkbox handlers only set fields that the next HareketGetir call
 * reads.
 */
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Blazor.Reporting.Models;
using DevExpress.Blazor.Reporting.Services;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web.Extensions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Net;
using QUAVINEXModels.Enums;

namespace Client.Pages.CRM.Musteri.CrmMusteriKart
{
    public partial class Cari_DovizliHareket
    {
        #region Parameters 


        [Parameter]
        public CariModel Cari { get; set; }

        [Parameter]
        public CrmMusteriKart Page { get; set; }

        #endregion

        #region Inject 
        [Inject] IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] PermissionManager permissionManager { get; set; }

        [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = null!;
        [Inject] MessageBoxManager messageBoxManager { get; set; }


        [Inject] AuthenticationStateProvider authProvider { get; set; }
        [Inject] HttpClient HttpClient { get; set; }
        [Inject] TabLayoutManager TabPageManager { get; set; }
        [Inject] EnumService EnumService { get; set; }
        [Inject] DateTimeService DateTimeService { get; set; }
        [Inject] IJSRuntime JsRuntime { get; set; }
        [Inject] AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] ParametreService parametreler { get; set; }
        [Inject] NavigationManager Navigation { get; set; }
        [Inject] ShortcutManager ShortcutManager { get; set; }
        [Inject] ApiService Api { get; set; }
        [Inject] LoadingManager LoadingManager { get; set; }
        [Inject] Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }
        #endregion

        #region Props
        GridView grid;
        GridView grid_bakiyeToplamlari;
        /// <summary>
        /// Both bounds start at the current moment, but only their date part is sent, because
        /// HareketGetir formats them with a fixed midnight time.
        /// </summary>
        DateTime DateHareket1 { get; set; } = DateTime.Now;
        DateTime DateHareket2 { get; set; } = DateTime.Now;
        bool tarihDevir { get; set; }
        /// <summary>
        /// Currency id sent as doviz_id; it stays 0 until the markup sets it.
        /// </summary>
        int doviz { get; set; }

        List<CariHareketResultModels> DataSource = new List<CariHareketResultModels>();
        List<DovizliBakiyeToplamlariModel> bakiyeToplamlariDataSource = new List<DovizliBakiyeToplamlariModel>();

        #endregion

        #region DataSource

        List<DovizResultModel> dovizler;

        protected virtual List<DovizResultModel> Dovizler
        {
            get
            {
                if (dovizler is not null)
                    return dovizler;

                // A non-OK status or a DURUM other than the success message leaves dovizler null
                // here.
                var _list = Api.Send<List<DovizResultModel>>(EndPoints.DovizGetInfos);
                if (_list.Status == HttpStatusCode.OK)
                    if (_list.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                        dovizler = _list.Response?.ICERIK ?? new();


                // An empty list is cached on failure, so a failed load is not retried while this
                // component lives.
                return dovizler ??= new();
            }
        }


        #endregion

        /// <summary>
        /// Routes a date picker change by field name; any other name is ignored.
        /// </summary>
        private void OnDateChanged(DateTime newValue, string degisken)
        {
            switch (degisken)
            {
                case "DateHareket1":
                    DateHareket1 = newValue;
                    break;
                case "DateHareket2":
                    DateHareket2 = newValue;
                    break;
            }
        }

        /// <summary>
        /// The net effect is tarihDevir = value.
        /// </summary>
        private void OnCheckedChanged(bool value)
        {
            if (value == true)
                tarihDevir = true;


            else
                tarihDevir = false;
        }

        /// <summary>
        /// Does nothing when Cari is null. On a non-OK status or an unsuccessful DURUM it keeps the
        /// previous DataSource and balances and shows no message.
        /// </summary>
        protected virtual async Task HareketGetir()
        {
            if (Cari is not null)
            {
                var _params = new (string Key, string Value)[]
                    {
                    ("cariID",Cari.id.ToString()),
                    ("devir",tarihDevir.ToString()),
                    ("doviz_id",doviz.ToString()),
                    ("basTarih",DateHareket1.ToString("yyyy-MM-dd 00:00:00")),
                    ("bitTar",DateHareket2.ToString("yyyy-MM-dd 00:00:00"))
                    };
                var _request = Api.Send<List<CariHareketResultModels>>(EndPoints.CariDovizliHareketGet, _params);

                if (_request.Status == HttpStatusCode.OK)
                {
                    if (_request.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                    {
                        DataSource = _request.Response.ICERIK ?? new();

                        // Alacak sums into abakiye and Borc into bbakiye over all returned rows;
                        // an empty result gives zero for both.
                        Cari.abakiye = DataSource.Sum(l => l.Alacak);
                        Cari.bbakiye = DataSource.Sum(l => l.Borc);

                        // The net balance is debit minus credit, stored as a positive amount with
                        // its side in bakiyetur. Borc 500 and Alacak 800 give -300, which is
                        // flipped to 300 with "A". Swapping the sums gives 300 with "B", and equal
                        // sums give 0 with an empty type.
                        Cari.bakiye = Cari.bbakiye - Cari.abakiye;
                        Cari.bakiyetur = "B";
                        if (Cari.bakiye < 0)
                        {
                            Cari.bakiye *= -1;
                            Cari.bakiyetur = "A";
                        }
                        else if (Cari.bakiye == 0)
                        {
                            Cari.bakiyetur = "";

                        }
                        // Re-renders this component, then awaits the parent so that other views of
                        // the shared Cari balance refresh too.
                        StateHasChanged();
                        await Page.ChangeState();

                    }
                }
            }
        }

        /// <summary>
        /// Loads per-currency totals by customer id only, ignoring the date, currency and
        /// carry-over selections; failures are dropped silently, as in HareketGetir.
        /// </summary>
        protected virtual async Task ToplamHareketleriGetir()
        {
            if (Cari is not null)
            {
                var _params = new (string Key, string Value)[]
                    {
                    ("id",Cari.id.ToString()),
                    };
                var _request = Api.Send<List<DovizliBakiyeToplamlariModel>>(EndPoints.CariDovizliBakiyeToplamlari, _params);

                if (_request.Status == HttpStatusCode.OK)
                {
                    if (_request.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                    {
                        bakiyeToplamlariDataSource = _request.Response.ICERIK ?? new();
                        StateHasChanged();
                    }
                }
            }
        }
        protected override Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender == true)
            {
                // Closes the parent page's loader once, after this component's first render.
                Page.CloseLoader();
            }
            return base.OnAfterRenderAsync(firstRender);
        }

    }
}
