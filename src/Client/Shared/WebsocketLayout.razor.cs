/*
 * Keeps a browser WebSocket, held by a JavaScript ws object, in step with the user's session.
 * Prepare creates the socket, registers this component as the target of its message, error, close
 * and connected callbacks, and then connects. Once connected, OnConnected sends the current token
 * as a BYMTKN message. ReceiveMessage reacts to server commands: BYMEXIT ends the session,
 * BYMTOKEN replaces the stored token and echoes it back, and BYMCONFLICT asks the user which
 * session to keep. The MessageBox rendered by this component is how those commands reach the user.
 */
using QUAVINEXModels.Models.BaseBussinesModels;
using Client.Components.General;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Providers;
using Client.Providers.Models;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

namespace Client.Shared;

public class WebsocketLayout : ComponentBase
{
    [Inject] private AuthenticationStateProvider authStateProvider { get; set; }
    [Inject] private IJSRuntime JS { get; set; }
    [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
    [Inject] private PermissionManager permissionManager { get; set; }
    [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
    [Inject] private MessageBoxManager? messageBoxManager { get; set; }
    [Inject] private AuthenticationStateProvider authProvider { get; set; }
    [Inject] private HttpClient HttpClient { get; set; }
    [Inject] private TabLayoutManager TabPageManager { get; set; }
    [Inject] private EnumService EnumService { get; set; }
    [Inject] private DateTimeService DateTimeService { get; set; }
    [Inject] private IJSRuntime JsRuntime { get; set; }
    [Inject] AuthStateMonitorService AuthMonitor { get; set; } = default!;
    [Inject] private ParametreService parametreler { get; set; }
    [Inject] private NavigationManager Navigation { get; set; }
    [Inject] private ShortcutManager ShortcutManager { get; set; }
    [Inject] private ApiService Api { get; set; }
    [Inject] private LoadingManager LoadingManager { get; set; }
    [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; } = null!;
    /// <summary>
    /// Assigned by the reference capture during render, so it is null until the component has
    /// rendered once. The component must therefore have rendered before ReceiveMessage handles
    /// BYMEXIT or BYMCONFLICT.
    /// </summary>
    protected MessageBox messageBox { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<MessageBox>(0);
        __builder.AddComponentReferenceCapture(1, (__value) =>
        {
            messageBox = (MessageBox)__value;
        }
        );
        __builder.CloseComponent();
    }

    /// <summary>
    /// All callbacks are registered before ws.connect, so the connected callback and any early
    /// messages already have a .NET target to call.
    /// </summary>
    public async Task Prepare()
    {
        var dotNetReference = DotNetObjectReference.Create(this);
        await JS.InvokeVoidAsync("ws.newWs");
        await JS.InvokeVoidAsync("ws.setOnMessage", dotNetReference);
        await JS.InvokeVoidAsync("ws.setOnError", dotNetReference);
        await JS.InvokeVoidAsync("ws.setOnClose", dotNetReference);
        await JS.InvokeVoidAsync("ws.setOnConnected", dotNetReference);
        await JS.InvokeVoidAsync("ws.connect");
    }

    /// <summary>
    /// Casts the provider to CustomAuthStateProvider to read UserToken and prefixes it with
    /// BYMTKN:. For example, a token abc is sent as BYMTKN:abc.
    /// </summary>
    public async Task SendTokenMessage()
    {
        var provider = (CustomAuthStateProvider)authStateProvider;
        var token = provider.UserToken;
        await SendMessage($"BYMTKN:{token}");
    }

    public async Task SendMessage(string message)
    {
        await JS.InvokeVoidAsync("ws.send", message);
    }

    public async Task DisconnectWebSocket()
    {
        await JS.InvokeVoidAsync("ws.disconnect");
    }

    [JSInvokable]
    public async void ReceiveMessage(string message)
    {

        // Messages are compared exactly. Any text other than BYMEXIT, a BYMTOKEN: prefix or
        // BYMCONFLICT falls through every branch and is ignored.
        if (message == "BYMEXIT")
        {
            await JS.InvokeVoidAsync("ws.disconnect");
            // The socket is already closed when this error appears, telling the user that someone
            // else has signed in with the same credentials. The auth state is then cleared, and
            // the forced load of auth/login discards the in-memory app state.
            await messageBox.ShowError("Bilgileriniz ile başka bir kullanıcı giriş yapmış durumda, oturumunuz sonlandırılıyor.", "Hata");
            await ((CustomAuthStateProvider)authStateProvider).UpdateAuthenticationState(null);
            Navigation.NavigateTo("auth/login", true);
        }
        else if (message.StartsWith("BYMTOKEN:"))
        {
            // For BYMTOKEN:abc the new token is abc. The session is rebuilt with that token plus
            // the provider's existing user id, name, firm name and user record (an empty
            // UserFrmModel when there is none), and the token is then sent back as BYMTKN:abc.
            var newToken = message.Substring("BYMTOKEN:".Length);
            var provider = (CustomAuthStateProvider)authStateProvider;
            var tempUser = new UserSession
            {
                token = newToken,
                userId = provider.UserId,
                userName = provider.UserName,
                firmaName = provider.FirmaName,
                userFrmModel = provider.UserFrm ?? new UserFrmModel()
            };
            await provider.UpdateAuthenticationState(tempUser);
            await SendMessage($"BYMTKN:{newToken}");
        }
        else if (message == "BYMCONFLICT")
        {
            // The dialog runs through InvokeAsync so that it executes on the renderer's context,
            // because this method is entered from a JavaScript callback.
            await InvokeAsync(async () =>
            {
                var result = await messageBox.Show(
                    "Bilgileriniz ile başka bir cihazda oturum açıldı.<br/><br/><b>Evet</b>: Mevcut oturumunuzu sürdürün (yeni oturum kapatılır)<br/><b>Hayır</b>: Oturumunuzu kapatın (yeni oturum devam eder)",
                    "Çoklu Oturum Uyarısı",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning);

                // Yes keeps this session by sending BYMKEEPALIVE. Any other result closes the
                // socket, clears the auth state and reloads to the login page.
                if (result == DialogResult.Yes)
                {
                    await JS.InvokeVoidAsync("ws.send", "BYMKEEPALIVE");
                }
                else
                {
                    await JS.InvokeVoidAsync("ws.disconnect");
                    await ((CustomAuthStateProvider)authStateProvider).UpdateAuthenticationState(null);
                    Navigation.NavigateTo("auth/login", true);
                }
            });
        }
    }


    /// <summary>
    /// The error and close callbacks only write to the console. Nothing here reconnects the socket.
    /// </summary>
    [JSInvokable]
    public void HandleError(object error)
    {
        Console.WriteLine($"Error occurred: {error}");
    }

    [JSInvokable]
    public void HandleClose(object closeInfo)
    {
        Console.WriteLine($"Connection closed: {closeInfo}");
    }

    /// <summary>
    /// Each connected callback sends the current token. The returned task is not awaited, so the
    /// callback returns to JavaScript at once.
    /// </summary>
    [JSInvokable]
    public void OnConnected(object closeInfo)
    {
        var _ = SendTokenMessage();
    }
}
