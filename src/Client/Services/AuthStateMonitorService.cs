/*
 * Clears ParametreService whenever the authentication state changes to a user who is not
 * authenticated. The handler is subscribed in the constructor, so clearing happens only once this
 * service has been constructed, and it stays subscribed for the provider's lifetime.
 */
using QUAVINEXModels.Constant;
using QUAVINEXModels.Utilities;
using Microsoft.AspNetCore.Components.Authorization;

namespace Client.Services
{
    public class AuthStateMonitorService
    {
        private readonly AuthenticationStateProvider _authStateProvider;
        private readonly ParametreService _parameterService;

        public AuthStateMonitorService(AuthenticationStateProvider authStateProvider, ParametreService parameterService)
        {
            _authStateProvider = authStateProvider;
            _parameterService = parameterService;

            // Subscribe to the AuthenticationStateChanged event
            _authStateProvider.AuthenticationStateChanged += OnAuthStateChanged;
        }

        /// <summary>
        /// A null identity also counts as signed out, because the test is "!= true".
        /// </summary>
        private async void OnAuthStateChanged(Task<AuthenticationState> task)
        {
            var authenticationState = await task;

            // Check if the user is logged out (not authenticated)
            if (authenticationState.User.Identity?.IsAuthenticated != true)
            {
                _parameterService.Clear();
            }
        }
    }
}
