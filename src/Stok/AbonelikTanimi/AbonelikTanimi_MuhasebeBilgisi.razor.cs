/*
 * Blazor code-behind for the AbonelikTanimi_MuhasebeBilgisi component, which the AbonelikTanimi
 * page hosts. It receives that page and a StokModel as parameters, and its only shown logic is a
 * first-render hook. In that hook it calls back into the page to close the page's loader once the
 * component has rendered.
 */
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Tables;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System;
using System.Threading.Tasks;
using Starterkit._keenthemes.libs;
using System.Net.Http;

namespace Client.Pages.Stok.AbonelikTanimi
{
    public partial class AbonelikTanimi_MuhasebeBilgisi : ComponentBase
    {
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = default!;
        [Inject] private PermissionManager permissionManager { get; set; } = default!;
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = default!;
        [Inject] private MessageBoxManager messageBoxManager { get; set; } = default!;
        [Inject] private AuthenticationStateProvider authProvider { get; set; } = default!;
        [Inject] private HttpClient HttpClient { get; set; } = default!;
        [Inject] private TabLayoutManager TabPageManager { get; set; } = default!;
        [Inject] private EnumService EnumService { get; set; } = default!;
        [Inject] private DateTimeService DateTimeService { get; set; } = default!;
        [Inject] private IJSRuntime JsRuntime { get; set; } = default!;
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; } = default!;
        [Inject] private ParametreService parametreler { get; set; } = default!;
        [Inject] private NavigationManager Navigation { get; set; } = default!;
        [Inject] private ShortcutManager ShortcutManager { get; set; } = default!;
        [Inject] private ApiService Api { get; set; } = default!;
        [Inject] private Services.LoadingManager LoadingManager { get; set; } = default!;
        /// <summary>
        /// The parent page has to pass itself in here, because OnAfterRenderAsync dereferences it
        /// on the first render to close its loader.
        /// </summary>
        [Parameter] public AbonelikTanimi HizmetPage { get; set; } = default!;
        [Inject] private IKTTheme KTTheme { get; set; } = default!;
        /// <summary>
        /// Starting with a new StokModel means the component still has a model to bind to if the
        /// parent passes none.
        /// </summary>
        [Parameter] public StokModel Hizmet { get; set; } = new(); // parent component'tan gelen model

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // firstRender is true only once per component instance, so the loader is closed right
            // after the first markup reaches the DOM and not on later re-renders.
            if (firstRender)
            {
                HizmetPage.CloseLoader();
            }
            // The base call comes after the loader step and runs on every render, first or not.
            await base.OnAfterRenderAsync(firstRender);
        }
    }
}
