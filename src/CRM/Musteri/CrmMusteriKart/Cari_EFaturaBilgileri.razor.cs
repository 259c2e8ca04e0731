/*
 * Code-behind for a customer-card section that supplies localized option labels and location
 * lookup lists to its markup, working on the bound Cari model. OnInitializedAsync fills two
 * integer-keyed label dictionaries, and OnAfterRenderAsync closes the parent page's loader once.
 * Each location getter sends a new API request on every read and caches the last good result in a
 * backing field. The district list is looked up from the province list cached by SevkIl, so SevkIl
 * must be read before SevkIlce for a province match to be found.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Grid;
using QUAVINEXModels.Utilities;
using Client.Components;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Net;
using System.Runtime.CompilerServices;
using QUAVINEXModels.Enums;
using DevExpress.XtraReports.Native.BarCode;
using System.Linq;

namespace Client.Pages.CRM.Musteri.CrmMusteriKart;

public partial class Cari_EFaturaBilgileri : ComponentBase
{
    /// <summary>
    /// Cari supplies the sulke and ssehir values used as API filters. Page is the parent whose
    /// loader is closed after first render.
    /// </summary>
    [Parameter] public CariModel Cari { get; set; }
    [Parameter] public CrmMusteriKart Page { get; set; }

    [Inject] private IStringLocalizer<Resource> Localizer {  get; set; }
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
    [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

    /// <summary>
    /// Keys are the stored integer codes; values are the localized labels, filled in
    /// OnInitializedAsync.
    /// </summary>
    Dictionary<int, string> kararDict = new();
    Dictionary<int, string> eFaturaDict = new();

    List<UlkeModel> sevkulkeler;

    protected virtual List<UlkeModel> SevkUlkeler
    {
        get
        {
            // The field is only replaced when the HTTP status is OK and DURUM equals the
            // normal-message text. Otherwise the previous list is returned, or an empty list is
            // created and kept.
            var response = Api.Send<List<UlkeModel>>(EndPoints.AzureUlkeGetList);
            if (response.Status == HttpStatusCode.OK)
            {
                if (response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.NormalMesaj))
                {
                    sevkulkeler = response.Response?.ICERIK ?? new();
                }
            }

            
            return sevkulkeler ?? (sevkulkeler = new List<UlkeModel>());
        }
    }

    List<IlModel> sevkiller;

    protected virtual List<IlModel> SevkIl
    {
        get
        {
            // When Cari.sulke is null, "0" is sent as ulke_id.
            var response = Api.Send<List<IlModel>>(EndPoints.AzureIlGetList, ("ulke_id", Cari.sulke?.ToString() ?? "0"));
            if (response.Status == HttpStatusCode.OK)
            {
                if (response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.NormalMesaj))
                {
                    sevkiller = response.Response?.ICERIK ?? new();
                }
            }

            return sevkiller ?? (sevkiller = new List<IlModel>());
        }
    }

    List<IlceModel> sevkilceler;

    protected virtual List<IlceModel> SevkIlce
    {
        get
        {
            // The plaka_kod is the a_id of the cached province whose a_adi equals Cari.ssehir. For
            // example, a match with a_id 6 sends "6". If sevkiller is null or no name matches,
            // null is sent.
            var response = Api.Send<List<IlceModel>>(EndPoints.AzureIlceGetList, ("plaka_kod", sevkiller?.FirstOrDefault(p => p.a_adi == Cari.ssehir)?.a_id.ToString()));
            if (response.Status == HttpStatusCode.OK)
            {
                if (response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.NormalMesaj))
                {
                    sevkilceler = response.Response?.ICERIK ?? new();
                }
            }

            return sevkilceler ?? (sevkilceler = new List<IlceModel>());
        }
    }


    protected override Task OnInitializedAsync()
    {
        // Maps 0 to the "no" label and 1 to the "yes" label.
        kararDict = new()
        {
            { 0, Localizer["hayir"] },
            { 1, Localizer["evet"] },
        };

        // Maps codes 0, 1 and 2 to three localized invoice-type labels.
        eFaturaDict = new()
        {
            { 0, Localizer["hicbiri"] },
            { 1, Localizer["temelfatura"] },
            { 2, Localizer["ticarifatura"] },
        };

        return base.OnInitializedAsync();
    }

    protected override Task OnAfterRenderAsync(bool firstRender)
    {
        // Later re-renders leave the parent loader alone, so it is closed exactly once.
        if (firstRender)
        {
            Page.CloseLoader();
        }


        return base.OnAfterRenderAsync(firstRender);
    }

    /// <summary>
    /// Holds one value of T in a public field set by the constructor.
    /// </summary>
    private sealed class BoundValue<T>
    {
        public T val;

        public BoundValue(T value)
        {
            val = value;
        }
    }
}
