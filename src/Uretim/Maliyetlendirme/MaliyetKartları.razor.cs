/*
 * Loads a list of stock cost records from the API when the page initializes and keeps it in
 * StokDataSource for the page to display. OnInitializedAsync calls LoadGridData. LoadGridData
 * replaces the list only when the HTTP status is OK and the body's DURUM matches the success
 * message, then asks Blazor to re-render. Any other outcome leaves the current list in place. A
 * further re-render is also requested after the first render.
 */
using Client.Components.General;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Net.Http;
using static BYMModels.Enums.LogsEnumsHelper;
using static Client.Models.GenelParametreler;

namespace Client.Pages.Uretim.Maliyetlendirme;

public partial class MaliyetKartları : ComponentBase
{
    #region [ Standart store işlemleri ]

    [Inject] IStringLocalizer<Resource> Localizer { get; set; } = default!;
    [Inject] PermissionManager permissionManager { get; set; } = default!;
    [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = default!;
    [Inject] MessageBoxManager messageBoxManager { get; set; } = default!;
    [Inject] AuthenticationStateProvider authProvider { get; set; } = default!;
    [Inject] HttpClient HttpClient { get; set; } = default!;
    [Inject] TabLayoutManager TabPageManager { get; set; } = default!;
    [Inject] EnumService EnumService { get; set; } = default!;
    [Inject] DateTimeService DateTimeService { get; set; } = default!;
    [Inject] IJSRuntime JsRuntime { get; set; } = default!;
    [Inject] AuthStateMonitorService AuthMonitor { get; set; } = default!;
    [Inject] ParametreService parametreler { get; set; } = default!;
    [Inject] NavigationManager Navigation { get; set; } = default!;
    [Inject] ShortcutManager ShortcutManager { get; set; } = default!;
    [Inject] ApiService Api { get; set; } = default!;
    [Inject] LoadingManager LoadingManager { get; set; } = default!;
    [Inject] IKTTheme KTTheme { get; set; } = default!;
    GridView grid;
    Popup maliyetEkle;
    Popup maliyetGruplari;

    MessageBox MessageBox;

    #endregion [ Standart store işlemleri ]




    /// <summary>
    /// Starts as an empty list so the page has a non-null source before loading finishes;
    /// LoadGridData assigns a new list rather than changing this one.
    /// </summary>
    protected List<BYMModels.Models.Api.StokMasrafResultModel> StokDataSource = new List<BYMModels.Models.Api.StokMasrafResultModel>();

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // Requests one extra render after the first; later renders skip this branch, so it
            // does not repeat.
            await InvokeAsync(StateHasChanged);
        }
        await base.OnAfterRenderAsync(firstRender);
    }
    protected virtual async Task LoadGridData()
    {
        // The result is checked in two layers: the HTTP status first, then the DURUM field of the
        // response body.
        var response = Api.Send<List<BYMModels.Models.Api.StokMasrafResultModel>?>(EndPoints.StokMasrafList);
        if (response.Status == System.Net.HttpStatusCode.OK)
        {
            // Standart olarak RequestResultModel yapısı kullanılır.
            if (response.Response?.DURUM == BYMModels.Utilities.EnumsHelper.GetMessage(BYMModels.Enums.NUMARATOR.Success))
            {
                // Reaching here means Response was non-null, because a null Response makes the
                // DURUM comparison false; a null ICERIK becomes an empty list.
                StokDataSource = response.Response.ICERIK ?? new List<BYMModels.Models.Api.StokMasrafResultModel>();
                await InvokeAsync(StateHasChanged);
            }

        }
    }
    protected override async Task OnInitializedAsync()
    {
        // If the request fails or reports no success, StokDataSource keeps the empty list it
        // started with.
        await LoadGridData();
    }
}
