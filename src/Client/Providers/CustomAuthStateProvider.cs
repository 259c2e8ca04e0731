/*
 * Keeps the Blazor authentication state for a signed-in user in protected browser local storage.
 * GetAuthenticationStateAsync reads the stored session, asks the server whether its token is still
 * valid, and builds a principal from it. UpdateAuthenticationState writes the session at sign-in,
 * clears it at sign-out, and then raises the change notification. Both paths copy the session's
 * fields into the public properties, which other code reads as the current user. When a check or a
 * storage access fails, both fall back to an anonymous principal.
 */
using BYMModels.Models.BaseBussinesModels;
using BYMModels.Models.Results;
using BYMModels.Utilities;
using Client.Providers.Models;
using Client.Utilities;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Server.ProtectedBrowserStorage;
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Text.Json;

namespace Client.Providers
{
    public class CustomAuthStateProvider : AuthenticationStateProvider
    {
        private readonly ProtectedLocalStorage sessionStorage;
        public int UserId { get; private set; } = 0;
        public bool SuperUser { get; set; }
        public string UserToken { get; private set; } = "";
        public string UserName { get; set; } = "";
        public string FirmaName { get; set; } = "";

        /// <summary>
        /// Parses UserToken as a JWT without validating it. An empty or malformed token gives null
        /// rather than an exception, because CanReadToken rejects it first and any read failure is
        /// caught.
        /// </summary>
        public JwtSecurityToken? Token
        {
            get
            {
                var tokenHandler = new JwtSecurityTokenHandler();
                if (tokenHandler.CanReadToken(UserToken))
                {
                    try
                    {
                        return tokenHandler.ReadToken(UserToken) as JwtSecurityToken;
                    }
                    catch { }
                }
                return null;
            }
        }
        public UserFrmModel UserFrm { get; private set; } = new UserFrmModel();
        private readonly ClaimsPrincipal anonymous = new ClaimsPrincipal(new ClaimsIdentity());

        public CustomAuthStateProvider(ProtectedLocalStorage sessionStorage)
        {
            this.sessionStorage = sessionStorage;
        }
        public override async Task<AuthenticationState> GetAuthenticationStateAsync()
        {
            try
            {
                // ProtectedLocalStorage decrypts with the given purpose string, so this read only
                // succeeds for values written with the same purpose, as UpdateAuthenticationState
                // does.
                var result = await sessionStorage.GetAsync<string>("BYM_SESSION_PURPOSE_KEY_2025", "UserSession");
                var userSession = result.Success && !string.IsNullOrEmpty(result.Value)
              ? JsonSerializer.Deserialize<UserSession>(result.Value)
              : null;
                if (userSession == null || string.IsNullOrEmpty(userSession.token))
                    return new AuthenticationState(anonymous);

                // The token is checked against the server on every state request, with the current
                // UI culture name, and the call is not awaited. A missing response, or an ICERIK
                // other than true, counts as invalid.
                var controlResult = ApiHelper.Send<bool>(EndPoints.AuthCheckToken, System.Globalization.CultureInfo.CurrentUICulture.Name, ("token", userSession.token));
                if (! (controlResult.Response?.ICERIK??false))
                    return new AuthenticationState(anonymous);

                string userFrm = JsonSerializer.Serialize(userSession.userFrmModel);
                // The non-empty authentication type "CustomAuth" is what makes this identity
                // authenticated. The token is carried under the Anonymous claim type and the user
                // model as JSON under UserData.
                var claims = new ClaimsPrincipal(new ClaimsIdentity(new List<Claim>
                {
                 new Claim(ClaimTypes.Anonymous, userSession.token),
                 new Claim(ClaimTypes.UserData, userFrm)
                }, "CustomAuth"));

                // State'e senkronize et
                UserToken = userSession.token;
                UserFrm = userSession.userFrmModel;
                UserId = userSession.userId ?? 0;
                UserName = userSession.userName ?? "";
                FirmaName = userSession.firmaName ?? "";

                return new AuthenticationState(claims);
            }
            catch
            {
                // Any failure, such as unreachable storage or bad JSON, yields anonymous, and the
                // public properties keep whatever values they had before.
                return new AuthenticationState(anonymous);
            }
        }

        /// <summary>
        /// Call with a session after sign-in and with null at sign-out. Components are notified in
        /// every case; if storage access throws, the published state is anonymous.
        /// </summary>
        public async Task UpdateAuthenticationState(UserSession? userSession)
        {
            ClaimsPrincipal claimsPrincipal;
            try
            {
                if (userSession != null)
                {
                    string userFrm = JsonSerializer.Serialize(userSession.userFrmModel);

                    // The whole session is stored as JSON under the purpose that
                    // GetAuthenticationStateAsync reads with. If this write throws, the properties
                    // below stay unchanged.
                    await sessionStorage.SetAsync("BYM_SESSION_PURPOSE_KEY_2025", "UserSession", JsonSerializer.Serialize(userSession));

                    claimsPrincipal = new ClaimsPrincipal(new ClaimsIdentity(new List<Claim>
                               {
                                 new Claim(ClaimTypes.Anonymous, userSession.token??""),
                                 new Claim(ClaimTypes.UserData, userFrm??"")
                               }, "CustomAuth"));
                    UserToken = userSession.token??"";
                    UserFrm = userSession.userFrmModel;
                    UserId = userSession.userId ?? 0;
                    UserName = userSession.userName ?? "";
                    FirmaName = userSession.firmaName ?? "";
                }
                else
                {
                    await sessionStorage.DeleteAsync("UserSession");
                    claimsPrincipal = anonymous;
                    UserToken = "";
                    UserId = 0;
                    UserName = "";
                    UserFrm = new UserFrmModel();
                    FirmaName = "";
                }
            }
            catch (Exception)
            {
                claimsPrincipal = anonymous;
            }

            NotifyAuthenticationStateChanged(Task.FromResult(new AuthenticationState(claimsPrincipal)));
        }
    }
}
