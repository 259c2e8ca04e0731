/*
 * Stores tab-layout values through ProtectedLocalStorage behind ITabLayoutSessionManager, even
 * though the field is named sessionStorage. It also exposes the current token objects read from
 * CustomAuthStateProvider. Every storage call catches its own exceptions and does not rethrow
 * them.
 */
using Client.Components.Interface;
using Client.Providers;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Server.ProtectedBrowserStorage;
using System.IdentityModel.Tokens.Jwt;
using System.Text.Json;

namespace Client.Utilities
{
    public class TabLayoutSessionManager : ITabLayoutSessionManager
    {
        private readonly AuthenticationStateProvider authStateProvider;       
        private readonly ProtectedLocalStorage sessionStorage;

        public TabLayoutSessionManager(ProtectedLocalStorage sessionStorage, AuthenticationStateProvider authStateProvider)
        {
            this.authStateProvider = authStateProvider;
            this.sessionStorage = sessionStorage;
        }

        /// <summary>
        /// Reads the token through a cast to CustomAuthStateProvider; assigning to this property
        /// has no effect.
        /// </summary>
        public JwtSecurityToken Token
        {
            get
            {
                return ((CustomAuthStateProvider)authStateProvider).Token;
            }
            set
            {
                return;

            }   
        }

        public string UserToken
        {
            get
            {
                return ((CustomAuthStateProvider)authStateProvider).UserToken;
            }
        }

        /// <summary>
        /// Any exception from the delete is caught, so the returned task still completes normally.
        /// </summary>
        public async Task DeleteAsync(string key)
        {
            try
            {
                await sessionStorage.DeleteAsync(key);               
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Returns result.Value directly; when the read throws, the method returns default(TValue),
        /// so callers cannot tell a failed read from a stored default value.
        /// </summary>
        public async Task<TValue> GetAsync<TValue>(string key)
        {
            try
            {

                ProtectedBrowserStorageResult<TValue> result = await sessionStorage.GetAsync<TValue>(key);
                return result.Value;
            }
            catch (Exception ex)
            {
                return await Task.FromResult<TValue>(default(TValue));
            }
        }

        /// <summary>
        /// Any exception from the write is caught, so the returned task completes normally whether
        /// or not the value was stored.
        /// </summary>
        public async Task SetAsync(string key, object value)
        {
            try
            {
                await sessionStorage.SetAsync(key, value);               
            }
            catch (Exception ex)
            {

            }
        }
    }
}
