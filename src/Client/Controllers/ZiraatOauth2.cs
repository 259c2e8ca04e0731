/*
 * Runs the browser side of an OAuth2 authorization-code flow for a bank connection. Redirect
 * unprotects the posted user token into a session, caches it under a random state key for five
 * minutes and redirects to the bank's authorize endpoint, requesting the accounts and
 * offline_access scopes. Callback looks the session up by state and passes the returned code to an
 * API endpoint, which performs the token exchange; no bank credentials are handled here.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text.Json;
using QUAVINEXModels.Models.Results;
using QUAVINEXModels.Utilities;
using Client.Models.Results;
using Client.Providers;
using Client.Providers.Models;
using Client.Utilities;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Caching.Memory;

namespace Client.Controllers
{
    [Route("oauth2/ziraatkatilim")]
    public class ZiraatOauth2(IMemoryCache cache) : Controller
    {
        private readonly IMemoryCache _cache = cache;
        [HttpPost]
        public IActionResult Redirect([FromForm] string userToken)
        {
            ResultsModel<UserSession>? sessionResult = DataProtectionHelper.UnProtect(userToken);
            if (sessionResult.DURUM != EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili) || sessionResult.ICERIK == null)
            {
                return BadRequest();
            }
            var token = sessionResult.ICERIK.token;

            var state = Guid.NewGuid().ToString();

            var id = "state_" + state;
            // Only the session is cached here, as the callback needs nothing from a marketplace
            // record.
            _cache.Set(id, sessionResult.ICERIK, TimeSpan.FromMinutes(5));

            var clientId = "YOUR_ZIRAAT_CLIENT_ID";
            string redirectUri = "https://app.example/oauth2/ziraatkatilim/callback";

            // The scopes are separated by an encoded space; the state GUID comes back in the
            // callback query.
            string redirectUrl = $"https://identity.ziraatkatilim.com.tr/connect/authorize?client_id={clientId}&response_type=code&redirect_uri={redirectUri}&scope=accounts%20offline_access&state={state}";

            return RedirectPermanent(redirectUrl);
        }
        /// <summary>
        /// Route carries no HTTP-verb attribute, so the callback matches any method; a provider
        /// error, a missing state or code, or an expired state returns BadRequest.
        /// </summary>
        [Route("callback")]
        public IActionResult Callback(string code, string state, string error)
        {
            if (!string.IsNullOrEmpty(error))
            {
                return BadRequest(error);
            }
            if (string.IsNullOrEmpty(state))
            {
                return BadRequest();
            }
            if (string.IsNullOrEmpty(code))
            {
                return BadRequest();
            }
            var key = "state_" + state;
            var sessionResult = _cache.Get<UserSession>(key);
            if (sessionResult == null)
            {
                return BadRequest();
            }

            var token = sessionResult.token;

            var ip = (HttpContext.Request.Headers["X-Forwarded-For"].FirstOrDefault()) ?? "";
            if (string.IsNullOrEmpty(ip))
            {
                ip = (HttpContext.Connection.RemoteIpAddress?.ToString()) ?? "";
            }
            var userAgent = HttpContext.Request.Headers.UserAgent.ToString();

            // Only the authorization code is sent, with the token cached in the first step and
            // this request's IP and user agent.
            var response = ApiHelper.Send<bool>(EndPoints.EBankaZiraatOauth2, token, ip, userAgent, "tr-TR", ("code", code));

            // A false ICERIK counts as failure, the same as a missing response or a non-success
            // DURUM.
            if (response.Response == null || response.Response.DURUM != EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili) || !response.Response.ICERIK)
            {
                return BadRequest();
            }

            return Ok("İşlem başarılı, sekmeyi kapatabilirsiniz.");
        }
    }
}
