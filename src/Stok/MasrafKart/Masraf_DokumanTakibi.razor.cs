/*
 * Declares the state behind a Blazor component that works with CariDokumanModel records: injected
 * services, one current record, a grid reference and a list of records. The services arrive
 * through property injection, and both the record and the list start non-null.
 */
using System.Collections.Generic;
using QUAVINEXModels.Models.Api;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data.Filtering;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace Client.Pages.Stok.MasrafKart;

public partial class Masraf_DokumanTakibi : ComponentBase
{
    /// <summary>
    /// Blazor sets these [Inject] properties after the component is constructed and before its
    /// lifecycle methods run, so they are still null inside a constructor.
    /// </summary>
    [Inject] IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
    [Inject] Client.Components.Utilities.PermissionManager permissionManager { get; set; }
    [Inject] Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
    [Inject] Client.Services.MessageBoxManager messageBoxManager { get; set; }
    [Inject] Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider authProvider { get; set; }
    [Inject] System.Net.Http.HttpClient HttpClient { get; set; }
    [Inject] Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }
    [Inject] Client.Services.EnumService EnumService { get; set; }
    [Inject] Client.Services.DateTimeService DateTimeService { get; set; }
    [Inject] Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; }
    [Inject] Client.Services.AuthStateMonitorService AuthMonitor { get; set; }
    [Inject] Client.Services.ParametreService parametreler { get; set; }
    [Inject] Microsoft.AspNetCore.Components.NavigationManager Navigation { get; set; }
    [Inject] Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }
    [Inject] Client.Services.ApiService Api { get; set; }
    [Inject] Client.Services.LoadingManager LoadingManager { get; set; }
    [Inject] Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

    /// <summary>
    /// Starts as a new instance, so it is non-null until reassigned; derived classes can override
    /// it because it is virtual.
    /// </summary>
    protected virtual CariDokumanModel ModelObjectDokuman { get; set; } = new CariDokumanModel {  };
    /// <summary>
    /// Has no initializer, so it stays null until a grid is assigned.
    /// </summary>
    Client.Components.General.GridView gridDokuman;

    /// <summary>
    /// Starts as an empty list rather than null, so it can be enumerated at once.
    /// </summary>
    protected List<CariDokumanModel> CariDokumanDataSource = new List<CariDokumanModel>();

}
