/*
 * Extends the DevExpress masked input so a grid can react to the Enter key. After the first render
 * it imports a companion script, turns off focus on edit start, gives the input a unique Id,
 * re-renders, and then passes the script that Id and a .NET reference to this instance. Calls from
 * the script into HandleEnterKeyPress raise OnEnterPressed only when the key name is Enter.
 */
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;

namespace Client.Pages.Uretim.IsEmri;

public class GridInput<T> : DxMaskedInput<T>
{
    [Parameter]
    public EventCallback OnEnterPressed { get; set; }

    /// <summary>
    /// JSInvokable lets script code call this method through the DotNetObjectReference created in
    /// OnAfterRenderAsync.
    /// </summary>
    [JSInvokable]
    public void HandleEnterKeyPress(string Key)
    {
        // The comparison is exact and case-sensitive, so every other key name is ignored.
        if (Key == "Enter")
        {
            OnEnterPressed.InvokeAsync();
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // The base input's markup is emitted unchanged, wrapped in a single fragment at sequence
        // 0.
        __builder.AddContent(0, new RenderFragment(builder => base.BuildRenderTree(builder)));
    }

    [Inject] private IJSRuntime JS { get; set; }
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

    /// <summary>
    /// Cached module reference; the ??= keeps a loaded module from being imported again.
    /// </summary>
    private IJSObjectReference? _jsModule;

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Runs only on the first render, so the script is loaded and given the Id, with a
        // reference through which it calls HandleEnterKeyPress, once per instance.
        if (firstRender)
        {
            _jsModule ??= await JS.InvokeAsync<IJSObjectReference>("import", "./Pages/Uretim/IsEmri/GridInput.razor.js");

            FocusOnEditStart = false;
            // The "N" format gives 32 hex digits with no hyphens, so each instance gets an Id
            // distinct from any other input.
            Id = $"gridinput-{Guid.NewGuid():N}";

            // Queues a re-render so the markup picks up the new Id and the FocusOnEditStart change
            // before the Id is handed to the script.
            await InvokeAsync(StateHasChanged);

            await _jsModule.InvokeVoidAsync("HandleEnterKeyPress", Id, DotNetObjectReference.Create(this));
        }

        await base.OnAfterRenderAsync(firstRender);
    }
}
