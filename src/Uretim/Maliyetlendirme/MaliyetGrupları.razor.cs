/*
 * Declares the injected services and the grid and message box fields of the cost groups component,
 * grouped in a region of standard members. CA1050, the analyzer warning for types declared outside
 * a namespace, is turned off here and again inside the namespace.
 */
#pragma warning disable CA1050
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

namespace Client.Pages.Uretim.Maliyetlendirme
{
    #pragma warning disable CA1050

    public partial class MaliyetGrupları : ComponentBase
    {
        #region [ Standart store işlemleri ]

        /// <summary>
        /// Supplies the grid column captions and button labels from Resource keys. This component
        /// is shown inside the cost-groups popup of MaliyetKartları.
        /// </summary>
        [Inject] IStringLocalizer<Resource> Localizer { get; set; } = default!;
        /// <summary>
        /// The default! initialisers only silence nullable warnings, because Blazor sets every
        /// [Inject] property before the component initialises.
        /// </summary>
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

        /// <summary>
        /// Neither field has an initialiser, so both stay null until something assigns them.
        /// </summary>
        GridView grid;
        MessageBox MessageBox;

        #endregion [ Standart store işlemleri ]
    }
}
