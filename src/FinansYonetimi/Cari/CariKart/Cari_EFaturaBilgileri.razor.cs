/*
 * Provides the lookup data for a customer card section and manages its loading state. Two
 * localized dictionaries are built once at initialization: a 0/1 choice and a three-entry choice
 * keyed 0 to 2. The country, province and district lists are fetched synchronously from the API
 * each time their properties are read, and the last successful result is cached in a backing
 * field. The district lookup uses the province list cached by the most recent SevkIl read, so
 * SevkIl must be read before SevkIlce. After the first render, the parent page's loader is closed.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http.Headers;

namespace Client.Pages.FinansYonetimi.Cari.CariKart
{
    public partial class Cari_EFaturaBilgileri : ComponentBase
    {
        /// <summary>
        /// Its sulke and ssehir values filter the province and district requests.
        /// </summary>
        [Parameter] public CariModel Cari { get; set; }
        /// <summary>
        /// Parent component, used only to close its loader after the first render.
        /// </summary>
        [Parameter] public Client.Pages.FinansYonetimi.Cari.CariKart.Cari Page { get; set; }
        #region Inject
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
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private IKTTheme KTTheme { get; set; }
        #endregion
        /// <summary>
        /// Replaced in OnInitializedAsync by 0/1 entries with localized text.
        /// </summary>
        Dictionary<int, string> kararDict = new Dictionary<int, string>();
        Dictionary<int, string> eFaturaDict = new Dictionary<int, string>();


        /// <summary>
        /// On a non-OK status, or when DURUM differs from the success message, the previously
        /// cached list is returned unchanged. If nothing has ever loaded, an empty list is cached
        /// and returned.
        /// </summary>
        protected virtual List<UlkeModel> SevkUlkeler
        {
            get
            {
                var response = Api.Send<List<UlkeModel>>(EndPoints.AzureUlkeGetList);
                if (response.Status == HttpStatusCode.OK)
                {
                    if (response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                    {
                        sevkulkeler = response.Response?.ICERIK ?? new List<UlkeModel>();
                    }
                }
                return sevkulkeler ??= new List<UlkeModel>();
            }
        }

        protected virtual List<IlModel> SevkIl
        {
            get
            {
                // When Cari.sulke is null, "0" is sent as the country id.
                var response = Api.Send<List<IlModel>>(EndPoints.AzureIlGetList, ("ulke_id", Cari.sulke?.ToString() ?? "0"));
                if (response.Status == HttpStatusCode.OK)
                {
                    if (response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                    {
                        sevkiller = response.Response?.ICERIK ?? new List<IlModel>();
                    }
                }
                return sevkiller ??= new List<IlModel>();
            }
        }

        protected virtual List<IlceModel> SevkIlce
        {
            get
            {
                // Finds the province in sevkiller whose a_adi equals Cari.ssehir and sends its
                // a_id. If sevkiller was never loaded or nothing matches, the value sent is null.
                var response = Api.Send<List<IlceModel>>(EndPoints.AzureIlceGetList, ("plaka_kod", sevkiller?.FirstOrDefault(p => p.a_adi == Cari.ssehir)?.a_id.ToString()));
                if (response.Status == HttpStatusCode.OK)
                {
                    if (response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                    {
                        sevkilceler = response.Response?.ICERIK ?? new List<IlceModel>();
                    }
                }
                return sevkilceler ??= new List<IlceModel>();
            }
        }

        /// <summary>
        /// Backing caches that keep the last successful response for each list between property
        /// reads.
        /// </summary>
        List<UlkeModel> sevkulkeler;
        List<IlModel> sevkiller;
        List<IlceModel> sevkilceler;

        /// <summary>
        /// Starts true and is switched to false only when the user lacks the edit permission
        /// checked below.
        /// </summary>
        private bool BelgeKilit { get; set; } = true;
        #region Methods
        protected override Task OnInitializedAsync()
        {
            if (!permissionManager.HasPermission("Finans.Cari.Kart.Duzenle"))
            {
                BelgeKilit = false;
            }

            // Both dictionaries are rebuilt with the localizer, so the displayed text follows the
            // current culture at initialization.
            kararDict = new Dictionary<int, string>
            {
                {0, Localizer["hayir"]},
                {1, Localizer["evet"]}
            };
            eFaturaDict = new Dictionary<int, string>
            {
                {0, Localizer["hicbiri"]},
                {1, Localizer["temelfatura"]},
                {2, Localizer["ticarifatura"]}
            };
            return base.OnInitializedAsync();
        }

        /// <summary>
        /// This runs after every render, but only the first one closes the loader, so later
        /// re-renders leave the parent page untouched.
        /// </summary>
        protected override Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                Page.CloseLoader();
            }
            return base.OnAfterRenderAsync(firstRender);
        }
        #endregion
    }
}
