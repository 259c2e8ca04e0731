/*
 * Runs an OAuth2 authorization-code flow against a marketplace store in two requests. Redirect
 * takes a protected user token from a form post, unprotects it into a session, loads the
 * marketplace record (store subdomain, client id, secret) through the API, caches both under a
 * random state key for five minutes and sends the browser to the store's authorize page. Callback
 * finds that cache entry again by state, exchanges the code at the store's token endpoint with the
 * client credentials, then saves the access and refresh tokens through the API using the original
 * session token. Both steps build the same redirect URI from the current scheme and host.
 */
using System.Net.Http;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Mvc;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Results;
using QUAVINEXModels.Utilities;
using Client.Providers;
using Client.Providers.Models;
using Client.Utilities;
using Microsoft.Extensions.Caching.Memory;
using Client.Models.Results;

namespace Client.Controllers
{


    /// <summary>
    /// Redirect answers POST on the base route and Callback answers GET on its callback sub-route.
    /// </summary>
    [Route("oauth2/ideasoft")]
    public class IdeaSoftOauth2(IMemoryCache cache) : Controller
    {
        private readonly IMemoryCache _cache = cache;
        [HttpPost]
        public IActionResult Redirect([FromForm] string userToken)
        {
            ResultsModel<UserSession>? sessionResult = DataProtectionHelper.UnProtect(userToken);
            // Fails with BadRequest unless unprotecting gives a success DURUM and a session.
            if (sessionResult.DURUM != EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili) || sessionResult.ICERIK == null)
            {
                return BadRequest();
            }
            var token = sessionResult.ICERIK.token;
            // Client IP is the first X-Forwarded-For value, else the connection's remote address,
            // else empty; it is forwarded to the API with the user agent.
            var ip = (HttpContext.Request.Headers["X-Forwarded-For"].FirstOrDefault()) ?? "";
            if (string.IsNullOrEmpty(ip))
            {
                ip = (HttpContext.Connection.RemoteIpAddress?.ToString()) ?? "";
            }
            var userAgent = HttpContext.Request.Headers.UserAgent.ToString();
            // Loads the marketplace record by its code with the caller's session token; a missing
            // response, a non-success DURUM or an empty record ends in BadRequest.
            var PazarYeri = ApiHelper.Send<PazarYeriModel>(EndPoints.PazarYeriGet, token, ip, userAgent, "tr-TR", ("kod", "IDEASOFT"));
            if (PazarYeri.Response == null || PazarYeri.Response.DURUM != EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili) || PazarYeri.Response.ICERIK == null)
            {
                return BadRequest();
            }
            var magaza = PazarYeri.Response.ICERIK.a_url;
            var kullanici = PazarYeri.Response.ICERIK.a_kadi;
            var sifre = PazarYeri.Response.ICERIK.a_sifre;

            // Must match the redirect_uri sent in Callback's token exchange, so both are built the
            // same way from the current request.
            string redirectUri = $"{Request.Scheme}://{Request.Host}/oauth2/ideasoft/callback";
            var state = Guid.NewGuid().ToString();

            var id = "state_" + state;

            // The state GUID is the only link between the two requests; a callback after five
            // minutes finds no entry and fails.
            _cache.Set(id, new CacheModel { pazaryeri = PazarYeri.Response.ICERIK, session = sessionResult.ICERIK }, TimeSpan.FromMinutes(5));
            string redirectUrl = $"https://{magaza}.myideasoft.com/panel/auth?client_id={kullanici}&response_type=code&state={state}&redirect_uri={redirectUri}";

            // Answers with a permanent (301) redirect to the store's authorize page.
            return RedirectPermanent(redirectUrl);
        }
        [HttpGet("callback")]
        public async Task<IActionResult> Callback([FromQuery] string error, string error_description, string state, string code)
        {
            // Only error_description triggers the provider-error response; then a missing state or
            // code, or a state absent from the cache, returns BadRequest.
            if (!string.IsNullOrEmpty(error_description))
            {
                return BadRequest(error_description);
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

            var user = _cache.Get<CacheModel>(key);
            if (user == null)
            {
                return BadRequest();
            }
            var pazaryeri = user.pazaryeri;
            var magaza = pazaryeri.a_url;
            var kullanici = pazaryeri.a_kadi;
            var sifre = pazaryeri.a_sifre;
            string redirectUri = $"{Request.Scheme}://{Request.Host}/oauth2/ideasoft/callback";
            try
            {
                // The token request body carries the client id and secret from the cached
                // marketplace record plus the same redirect URI used in the authorize step.
                var data = new
                {
                    grant_type = "authorization_code",
                    client_id = kullanici,
                    client_secret = sifre,
                    code = code,
                    redirect_uri = redirectUri
                };
                using HttpClient client = new();
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, "https://" + magaza + ".myideasoft.com/oauth/v2/token");
                StringContent content = new StringContent(JsonSerializer.Serialize(data), Encoding.UTF8, "application/json");
                request.Content = content;
                using var response = await client.SendAsync(request);
                // A non-success status throws here; the catch below turns that, and any other
                // exception, into a BadRequest carrying the exception.
                response.EnsureSuccessStatusCode();
                var body = await response.Content.ReadAsStringAsync();
                var tokenResult = JsonSerializer.Deserialize<IdeasoftTokenModel>(body);
                if (tokenResult == null)
                {
                    return BadRequest();
                }
                // The API call uses the session token cached in the first step, but the IP and
                // user agent of this callback request.
                var token = user.session.token;
                var ip = (HttpContext.Request.Headers["X-Forwarded-For"].FirstOrDefault()) ?? "";

                if (string.IsNullOrEmpty(ip))
                {
                    ip = (HttpContext.Connection.RemoteIpAddress?.ToString()) ?? "";
                }
                var userAgent = HttpContext.Request.Headers.UserAgent.ToString();

                var PazarYeri = ApiHelper.Send<bool>(EndPoints.PazarYeriSetTokens, token, ip, userAgent, "tr-TR", ("kod", "IDEASOFT"), ("accessToken", tokenResult.access_token), ("refreshToken", tokenResult.refresh_token));
                // A false ICERIK counts as failure just like a missing response or a non-success
                // DURUM.
                if (PazarYeri.Response == null || PazarYeri.Response.DURUM != EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili) || !PazarYeri.Response.ICERIK)
                {
                    return BadRequest();
                }
                return Ok("İşlem başarılı, sekmeyi kapatabilirsiniz.");
            }
            catch (Exception ex)
            {
                return BadRequest(ex);
            }
        }
    }
    /// <summary>
    /// Cached value for one pending authorization: the caller's session plus the marketplace record
    /// whose credentials the callback uses.
    /// </summary>
    public class CacheModel
    {
        public UserSession session { get; set; } = new();
        public PazarYeriModel pazaryeri { get; set; } = new();
    }

}
