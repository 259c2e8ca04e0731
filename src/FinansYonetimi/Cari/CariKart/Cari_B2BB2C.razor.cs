/*
 * Blazor code-behind for the B2B/B2C part of a cari card, bound to a CariModel and to the parent
 * Cari page. On initialization it sets the BelgeKilit flag from the current user's permission and
 * fills two localized option dictionaries. After the first render it closes the parent page's
 * loader. Three lookup properties load the sevk country, province and district lists from the API,
 * and the district lookup depends on the province list that SevkIl has already stored.
 */
using Client.Components.Utilities;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Utilities;
using Client.Controllers;
using Client.Models;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Serilog;
using System.Net;
using System.Net.Http.Json;
using System.Security.Claims;
using System.Security.Cryptography;
using static System.Net.WebRequestMethods;

namespace Client.Pages.FinansYonetimi.Cari.CariKart;
using Components = global::Client.Components;

public partial class Cari_B2BB2C
{

    protected override Task OnInitializedAsync()
    {
        // BelgeKilit starts as true and is set to false only when the user lacks the card edit
        // permission.
        if (!permissionManager.HasPermission("Finans.Cari.Kart.Duzenle"))
        {
            BelgeKilit = false;
        }
        // Keys 0 and 1 map to the localized "no" and "yes" labels, so selections can store integer
        // values.
        kararDict = new()
        {
                    { 0, Localizer["hayir"] },
                    { 1, Localizer["evet"] }
        };
        // Keys 0 to 2 map to the localized e-fatura choices, with 0 meaning none.
        eFaturaDict = new()
        {
                    { 0, Localizer["hicbiri"] },
                    { 1, Localizer["temelfatura"] },
                    { 2, Localizer["ticarifatura"] }
        };
        return base.OnInitializedAsync();
    }


    protected override Task OnAfterRenderAsync(bool firstRender)
    {
        // The loader is closed only once, on the first render, so re-renders leave the parent page
        // alone.
        if (firstRender)
        {
            Page.CloseLoader();
        }
        return base.OnAfterRenderAsync(firstRender);
    }

    [Parameter] public CariModel Cari { get; set; }
    /// <summary>
    /// The parent page is used here only to close its loader after the first render.
    /// </summary>
    [Parameter] public Cari Page { get; set; }
    private Dictionary<int, string> kararDict = new();
    private Dictionary<int, string> eFaturaDict = new();
    private bool BelgeKilit { get; set; } = true;
    protected virtual List<UlkeModel> SevkUlkeler
    {
        get
        {
            // Every read of this getter sends a new blocking request. The backing field keeps the
            // last list that came back successfully. On a non-OK status or an unsuccessful DURUM,
            // the earlier list is returned instead.
            var ilResult = Api.Send<List<UlkeModel>>(EndPoints.AzureUlkeGetList);
            if (ilResult.Status == System.Net.HttpStatusCode.OK)
            {
                if (ilResult.Response?.DURUM == NUMARATOR.BASARILI.GetMessage())
                {
                    sevkulkeler = ilResult.Response?.ICERIK ?? [];
                }
            }

            // The ??= makes sure callers get an empty list rather than null before any successful
            // load.
            return sevkulkeler ??= [];
        }
    }
    private List<UlkeModel> sevkulkeler;

    protected virtual List<IlModel> SevkIl
    {
        get
        {
            // The country id comes from Cari.sulke and falls back to 0 when it is null.
            var ilResult = Api.Send<List<IlModel>>(EndPoints.AzureIlGetList, ("ulke_id", $"{Cari.sulke ?? 0}"));
            if (ilResult.Status == System.Net.HttpStatusCode.OK)
            {
                if (ilResult.Response?.DURUM == NUMARATOR.BASARILI.GetMessage())
                {
                    sevkiller = ilResult.Response?.ICERIK ?? [];
                }
            }

            return sevkiller ??= [];
        }
    }

    private List<IlModel> sevkiller;

    protected virtual List<IlceModel> SevkIlce
    {
        get
        {
            // The plaka_kod is looked up in sevkiller, the list last stored by SevkIl, by matching
            // a_adi to Cari.ssehir. If SevkIl has not loaded yet or no name matches, the parameter
            // is sent as null.
            var ilceResult = Api.Send<List<IlceModel>>(EndPoints.AzureIlceGetList, ("plaka_kod", sevkiller?.FirstOrDefault(p => p.a_adi == Cari.ssehir)?.a_id.ToString()));
            if (ilceResult.Status == System.Net.HttpStatusCode.OK)
            {
                if (ilceResult.Response?.DURUM == NUMARATOR.BASARILI.GetMessage())
                {
                    sevkilceler = ilceResult.Response?.ICERIK ?? [];
                }
            }

            return sevkilceler ??= [];
        }
    }

    private List<IlceModel> sevkilceler;


    [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
    [Inject] private PermissionManager permissionManager { get; set; }
    [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
    [Inject] private MessageBoxManager messageBoxManager { get; set; }
    [Inject] private AuthenticationStateProvider authProvider { get; set; }
    [Inject] private HttpClient HttpClient { get; set; }
    [Inject] private Components.Utilities.TabLayoutManager TabPageManager { get; set; }
    [Inject] private EnumService EnumService { get; set; }
    [Inject] private DateTimeService DateTimeService { get; set; }
    [Inject] private IJSRuntime JsRuntime { get; set; }
    [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
    [Inject] private ParametreService parametreler { get; set; }
    [Inject] private NavigationManager Navigation { get; set; }
    [Inject] private Components.Utilities.ShortcutManager ShortcutManager { get; set; }
    [Inject] private ApiService Api { get; set; }
    [Inject] private LoadingManager LoadingManager { get; set; }
    [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }
}
