/*
 * Holds the signed-in user's header data and account actions. After the first render it imports a
 * JavaScript module, fetches the dashboard record to fill the user name, e-mail and company name,
 * draws a profile picture from the name on a canvas, and copies the name and company into the
 * custom authentication state provider. The three fields start as the text "NULL" and fall back to
 * it whenever the fetch returns nothing, and OnMouseEnterHeader uses that marker to decide whether
 * to fetch again. Sign-out, company switching and language change each end in a full page reload
 * when they succeed.
 */
using QUAVINEXModels.Models.BaseBussinesModels;
using QUAVINEXModels.Models.BaseBussinesModels.ResultModels;
using QUAVINEXModels.Utilities;
using Client.Models.Results;
using Client.Providers.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
namespace Client.Pages.Comps
{
    [Microsoft.AspNetCore.Authorization.Authorize]
    [Microsoft.AspNetCore.Components.StreamRendering(true)]
    public class NavBar : ComponentBase
    {
        /// <summary>
        /// ChangeFirmaClicked returns without switching when this picker is null and the server
        /// response carries no direct token.
        /// </summary>
        SelectCompany selectCompany;
        LoginLogs LoginLogs;
        IJSObjectReference _jsModule;
        System.Globalization.CultureInfo selectedCulture;
        /// <summary>
        /// "NULL" is a sentinel meaning "not loaded yet"; OnMouseEnterHeader compares against this
        /// exact text.
        /// </summary>
        string userName = "NULL";
        string email = "NULL";
        string companyName = "NULL";
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            

        }

        public string UserName { get => userName;}
        public string Email { get => email;}
        public string CompanyName { get => companyName;}

        [Microsoft.AspNetCore.Components.InjectAttribute] private NavigationManager uriHelper { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private IJSRuntime JS { get; set; }

        [Microsoft.AspNetCore.Components.InjectAttribute] private AuthenticationStateProvider authStateProvider { get; set; }

        [Microsoft.AspNetCore.Components.InjectAttribute] private Microsoft.Extensions.Localization.IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private Client.Services.MessageBoxManager messageBoxManager { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private AuthenticationStateProvider authProvider { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private HttpClient HttpClient { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private Client.Services.EnumService EnumService { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private Client.Services.DateTimeService DateTimeService { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private Client.Services.AuthStateMonitorService AuthMonitor { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private Client.Services.ParametreService parametreler { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private NavigationManager Navigation { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private Client.Services.ApiService Api { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private Client.Services.LoadingManager LoadingManager { get; set; }
        [Microsoft.AspNetCore.Components.InjectAttribute] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        private System.Globalization.CultureInfo[] supportedCultures = new[]
        {
            new System.Globalization.CultureInfo("tr-TR"),
            new System.Globalization.CultureInfo("en-US"),
        };
        /// <summary>
        /// Api.Send is called without await and its result is read at once. The page reloads only
        /// when the status is OK, DURUM matches the expected message and ICERIK is true; any other
        /// outcome leaves the user on the page with no message. forceLoad true discards all
        /// in-memory client state.
        /// </summary>
        protected virtual void SingOutClicked()
        {
            var response = Api.Send<bool>(global::Client.Utilities.EndPoints.AuthSingOut);

            if (response.Status == System.Net.HttpStatusCode.OK)
            {
                if (response.Response?.DURUM == EnumsHelper.GetMessage((QUAVINEXModels.Enums.NUMARATOR)1))
                {
                    if (response.Response?.ICERIK ?? false)
                    {
                        Navigation.NavigateTo("/", true);
                    }
                }
            }
        }
        protected virtual async Task ShowLoginLogs()
        {
            await this.LoginLogs?.Init();
        }

        /// <summary>
        /// The code below casts authStateProvider to CustomAuthStateProvider, so the registered
        /// provider must be that type or the cast throws InvalidCastException.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // ??= imports the module only if no reference is held yet. The path is relative to
                // the app base.
                _jsModule ??= await JS.InvokeAsync<IJSObjectReference>("import", "./Pages/Comps/NavBar.razor.js");


                // If Response or ICERIK is null, each field falls back to "NULL" instead of
                // throwing.
                var result = Api.Send<DashboardResultModel>(global::Client.Utilities.EndPoints.DashboardGet);
                userName = result.Response?.ICERIK?.kullanici_adi ?? "NULL";
                email = result.Response?.ICERIK?.e_posta ?? "NULL";
                companyName = result.Response?.ICERIK?.firma_adi ?? "NULL";
                // StateHasChanged is routed through InvokeAsync so the new values render on the
                // component's dispatcher.
                await InvokeAsync(StateHasChanged);
                // UserName is passed even when it is still "NULL", so the picture is then drawn
                // from that text. The canvas element id must match "profile-picture-canvas".
                await _jsModule.InvokeVoidAsync("WriteProfilePicture", UserName, "profile-picture-canvas");
                ((Providers.CustomAuthStateProvider)authStateProvider).FirmaName = companyName;
                ((Providers.CustomAuthStateProvider)authStateProvider).UserName = userName;
            }
            // On the first render only, any field still "NULL" is fetched once more; later
            // renders do not fetch.
            if (firstRender) await OnMouseEnterHeader();
            await base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// Refetches when any one of the three fields is still "NULL" and then overwrites all
        /// three. For example, with the name and e-mail loaded but the company missing, the name
        /// and e-mail are replaced too. Unlike the first-render path, this updates only FirmaName
        /// on the provider and does not redraw the picture.
        /// </summary>
        protected virtual async Task OnMouseEnterHeader()
        {
            if (userName == "NULL" || email == "NULL" || companyName == "NULL")
            {
                var result = Api.Send<DashboardResultModel>(global::Client.Utilities.EndPoints.DashboardGet);
                userName = result.Response?.ICERIK?.kullanici_adi ?? "NULL";
                email = result.Response?.ICERIK?.e_posta ?? "NULL";
                companyName = result.Response?.ICERIK?.firma_adi ?? "NULL";
                ((Providers.CustomAuthStateProvider)authStateProvider).FirmaName = companyName;

                await InvokeAsync(StateHasChanged);
            }
        }

        /// <summary>
        /// Switches the active company. If the server answers with a token directly, that session
        /// is applied at once. Otherwise the user picks a company and a second request gets the
        /// token.
        /// </summary>
        private async Task ChangeFirmaClicked()
        {
            await LoadingManager.Show();
            var result = Api.Send<List<LoginResultModel>>(global::Client.Utilities.EndPoints.AuthChangeFirma);

            // The overlay is hidden right after the call and before any branch, so later returns
            // need not hide it.
            await LoadingManager.Hide();
            if (result.Status == System.Net.HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage((QUAVINEXModels.Enums.NUMARATOR)1))
                {
                    var content = result.Response.ICERIK ?? new();
                    // The first entry decides: when it carries a token, the session is replaced
                    // and the page reloads without showing the picker. An empty list gives a null
                    // entry here, and the code falls through to the picker with no choices.
                    if (!string.IsNullOrEmpty(content.FirstOrDefault()?.token))
                    {

                        await ((Client.Providers.CustomAuthStateProvider)authStateProvider).UpdateAuthenticationState(new UserSession()
                        {
                            token = content.First().token!,
                            userFrmModel = content.First().userFrm
                        });

                        uriHelper.NavigateTo("/", true);
                        return;
                    }


                    if (selectCompany == null) return;
                    // The picker receives the whole list and returns a nullable pair of dbId and
                    // compId.
                    var companySelectResult = await selectCompany.Show(content);

                    // Seçim yapılmadıysa çık
                    if (companySelectResult==null) return;


                    // Seçili firmayı bul
                    var selectedCompany = content
                        .Where(f => f.a_id == companySelectResult.Value.dbId)
                        .First()
                        .firma
                        .Where(l => l.a_id == companySelectResult.Value.compId)
                        .FirstOrDefault();
                  
                    // Her durumda istek gönder
                    var res = Api.Send<TokenResultModel>(global::Client.Utilities.EndPoints.AuthChangeFirmaToken, new TokenModel()
                    {
                        dbId = companySelectResult.Value.dbId,
                        firmaId = companySelectResult.Value.compId
                    });

                   

                    // The new session is stored only when the status is OK, DURUM matches, ICERIK
                    // is present and TOKEN is non-empty; if any check fails, the method ends with
                    // the current session unchanged.
                    if (res.Status == System.Net.HttpStatusCode.OK)
                    {
                        if (res.Response?.DURUM == EnumsHelper.GetMessage((QUAVINEXModels.Enums.NUMARATOR)1) && res.Response.ICERIK != null)
                        {
                            if (!string.IsNullOrEmpty(res.Response.ICERIK.TOKEN))
                            {
                                await ((Client.Providers.CustomAuthStateProvider)authStateProvider).UpdateAuthenticationState(new UserSession()
                                {
                                    token = res.Response.ICERIK.TOKEN,
                                    userFrmModel = res.Response.ICERIK.userFrm
                                });

                                uriHelper.NavigateTo("/", true);
                                return;
                            }


                        }
                    }

                    
                }
            }
        }

        /// <summary>
        /// The new CultureInfo throws CultureNotFoundException for an unknown code. When the
        /// requested name equals the current culture's name, nothing happens.
        /// </summary>
        private void LangChanged(string cultureCode)
        {
            var culture = new System.Globalization.CultureInfo(cultureCode);

            if (culture != null && System.Globalization.CultureInfo.CurrentCulture.Name != culture.Name)
            {
                // Only the path and query are kept, so a fragment is dropped. For example,
                // "/orders?id=5" is escaped below to "%2Forders%3Fid%3D5" so it survives as one
                // query value.
                var returnUrl = new Uri(Navigation.Uri).GetComponents(UriComponents.PathAndQuery, UriFormat.Unescaped);
                var cultureEscaped = Uri.EscapeDataString(culture.Name);
                var redirectUriEscaped = Uri.EscapeDataString(returnUrl);

                // The current thread culture is switched before navigating; the forced reload then
                // rebuilds the app.
                System.Globalization.CultureInfo.CurrentCulture = culture;
                System.Globalization.CultureInfo.CurrentUICulture = culture;
                

                // The relative URL resolves against the app base, and forceLoad true makes the
                // browser issue a real request to Culture/Set instead of client-side routing.
                Navigation.NavigateTo(
                    $"Culture/Set?culture={cultureEscaped}&redirectUri={redirectUriEscaped}", true);
            }
        }
    }
}
