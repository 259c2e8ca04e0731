/*
 * A tab component on the account card that lists items sold to and bought from one account over a
 * date range. The parent supplies the account and the page, and the page's loader is closed once
 * after the first render. HareketGetir sends the account id and the two dates to the API and
 * replaces DataSource with the returned rows. RaporGoster only shows an informational toast.
 */
using BYMModels.Enums;
using BYMModels.Models.Base;
using BYMModels.Models.Api;
using BYMModels.Utilities;
using CariSatilanAlinanListModel = QUAVINEXModels.Models.Api.CariSatilanAlinanListModel;
using Client.Components.General;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using DevExpress.Blazor;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Net;

namespace Client.Pages.FinansYonetimi.Cari.CariKart
{
    public partial class Cari_SatilanAlinan
    {
        /// <summary>
        /// The id of this account filters the query, and a null account or an id of 0 makes
        /// HareketGetir return without calling the API.
        /// </summary>
        [Parameter]
        public CariModel? Cari { get; set; }

        /// <summary>
        /// This must be set before the first render, because OnAfterRenderAsync calls CloseLoader
        /// on it then.
        /// </summary>
        [Parameter]
        public Cari Page { get; set; }

        #region SERVİCE +++++++++

        #region BLAZOR +++++++++
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        #endregion

        #region NİTRO ++++++++
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private IKTTheme KTTheme { get; set; }

        #endregion

        #endregion

        #region INIT ++++++++

        protected override Task OnAfterRenderAsync(bool firstRender)
        {
            // The loader is closed only once, so later re-renders, such as the one HareketGetir
            // triggers, do not call it again.
            if (firstRender)
            {
                Page.CloseLoader();
            }

            return base.OnAfterRenderAsync(firstRender);
        }

        #endregion

        #region DEĞİŞKENLER +++++++++
        /// <summary>
        /// The default start is the first day of the current month at midnight, so a visit on 17
        /// March starts the range at 1 March.
        /// </summary>
        DateTime DateHareket1 { get; set; } = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
        DateTime DateHareket2 { get; set; } = DateTime.Now.GetDate();

        /// <summary>
        /// The list starts empty instead of null so the grid can bind before any query runs.
        /// </summary>
        List<CariSatilanAlinanListModel> DataSource { get; set; } = new List<CariSatilanAlinanListModel>();
        #endregion 

        #region METOTLAR +++++++

        protected void HareketGetir()
        {
            if (Cari is null || Cari.id == 0) return;

            // The start bound is sent with a 00:00:00 time and the end bound with 23:59:59,
            // whatever time the picked dates carry.
            var result = Api.Send<List<CariSatilanAlinanListModel>>(EndPoints.CariGetSatilanAlinanList,
                ("cariId", Cari.id.ToString()!),
                ("baslangicTarih", DateHareket1.ToString("yyyy-MM-dd 00:00:00")),
                ("bitisTarih", DateHareket2.ToString("yyyy-MM-dd 23:59:59")));

            // On a non-OK HTTP status the previous rows stay in place and no message is shown.
            if (result.Status != HttpStatusCode.OK) return;

            // The rows are replaced only when DURUM matches the success message, and any other
            // value leaves DataSource unchanged.
            if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Success))
            {
                // A null ICERIK becomes an empty list, which clears the grid.
                DataSource = result.Response.ICERIK ?? new();
                StateHasChanged();
            }
        }

        protected void RaporGoster()
        {
            // The null-conditional call means nothing is shown while Toast is unassigned.
            Toast?.ShowInfo("Çok Yakında...");
        }

        #endregion

        ToastProvider Toast;
        GridView grid;
    }
}
