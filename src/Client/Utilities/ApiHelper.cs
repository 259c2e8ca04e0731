/*
 * Routes every Send, Get, Post, Put and Delete overload into one private synchronous Request
 * method. That method builds the URL, headers and body, sends them over one shared HttpClient, and
 * blocks until the reply arrives. Callers never see an exception: a transport or parse failure
 * comes back as a ServiceUnavailable status with no envelope. Each call is timed into a log entry,
 * which is stored per token through LogService only when a token was given.
 */
using Client.Models.Results;
using Newtonsoft.Json;
using QUAVINEXModels.Models.Results;
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Encodings.Web;

namespace Client.Utilities
{
    /// <summary>
    /// Sends the requests to the backend API whose address is the "Custom:ApiAddress" setting.
    /// Tuples go out as a query string; an object goes out as a JSON body for POST and PUT and
    /// as a query string for GET and DELETE. The reply envelope is read into RequestResultModel.
    /// </summary>
    public static class ApiHelper
    {
        /// <summary>
        /// Read from configuration on every access; a trailing slash is trimmed so the "/" joins
        /// below never produce a double slash.
        /// </summary>
        public static string BaseAddress => ConfigManager.Get("Custom:ApiAddress").TrimEnd('/');

        /// <summary>
        /// One client is shared by all requests; when the 100-second timeout is exceeded, the call
        /// throws and Request reports ServiceUnavailable.
        /// </summary>
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(100) };

        /// <summary>
        /// Returns a new client on each call, with a base address ending in "/" so relative paths
        /// resolve beneath it; the Bearer header is set only for a non-empty token.
        /// </summary>
        public static HttpClient GetHttpClient(string token = null)
        {
            var http = new HttpClient { BaseAddress = new Uri(BaseAddress + "/") };
            if (!string.IsNullOrEmpty(token))
                http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            return http;
        }

        public static RequestResultModel<T> Send<T>(ApiRequestOption option, string token, string ip, string userAgent, string acceptLanguage, object actionParam = null)
        {
            return Request<T>(option.RequestType, option.Controller, option.Action, token, ip, userAgent, acceptLanguage, actionParam);
        }

        /// <summary>
        /// Passing tuples selects this overload; the array still reaches Request as an object and
        /// is recognised there by its type.
        /// </summary>
        public static RequestResultModel<T> Send<T>(ApiRequestOption option, string token, string ip, string userAgent, string acceptLanguage, params (string, string)[] actionParams)
        {
            return Request<T>(option.RequestType, option.Controller, option.Action, token, ip, userAgent, acceptLanguage, actionParams);
        }

        /// <summary>
        /// These two overloads pass empty token, ip and user agent, so the request has no
        /// Authorization header and is not logged.
        /// </summary>
        public static RequestResultModel<T> Send<T>(ApiRequestOption option, string acceptLanguage, object actionParam = null)
        {
            return Request<T>(option.RequestType, option.Controller, option.Action, "", "", "", acceptLanguage, actionParam);
        }

        public static RequestResultModel<T> Send<T>(ApiRequestOption option, string acceptLanguage, params (string, string)[] actionParams)
        {
            return Request<T>(option.RequestType, option.Controller, option.Action, "", "", "", acceptLanguage, actionParams);
        }

        /// <summary>
        /// The fixed-verb helpers share Request with the Send overloads and differ only in the
        /// RequestType they pass.
        /// </summary>
        public static RequestResultModel<T> Get<T>(string controller, string action, string token, string ip, string userAgent, string acceptLanguage, bool fromCache, object actionParam = null)
            => Request<T>(RequestType.GET, controller, action, token, ip, userAgent, acceptLanguage, actionParam);

        public static RequestResultModel<T> Get<T>(string controller, string action, string token, string ip, string userAgent, string acceptLanguage, bool fromCache, params (string, string)[] actionParams)
            => Request<T>(RequestType.GET, controller, action, token, ip, userAgent, acceptLanguage, actionParams);

        public static RequestResultModel<T> Post<T>(string controller, string action, string token, string ip, string userAgent, string acceptLanguage, bool fromCache, object actionParam = null)
            => Request<T>(RequestType.POST, controller, action, token, ip, userAgent, acceptLanguage, actionParam);

        public static RequestResultModel<T> Post<T>(string controller, string action, string token, string ip, string userAgent, string acceptLanguage, bool fromCache, params (string, string)[] actionParams)
            => Request<T>(RequestType.POST, controller, action, token, ip, userAgent, acceptLanguage, actionParams);

        public static RequestResultModel<T> Put<T>(string controller, string action, string token, string ip, string userAgent, string acceptLanguage, bool fromCache, object actionParam = null)
            => Request<T>(RequestType.PUT, controller, action, token, ip, userAgent, acceptLanguage, actionParam);

        public static RequestResultModel<T> Put<T>(string controller, string action, string token, string ip, string userAgent, string acceptLanguage, bool fromCache, params (string, string)[] actionParams)
            => Request<T>(RequestType.PUT, controller, action, token, ip, userAgent, acceptLanguage, actionParams);

        public static RequestResultModel<T> Delete<T>(string controller, string action, string token, string ip, string userAgent, string acceptLanguage, bool fromCache, object actionParam = null)
            => Request<T>(RequestType.DELETE, controller, action, token, ip, userAgent, acceptLanguage, actionParam);

        public static RequestResultModel<T> Delete<T>(string controller, string action, string token, string ip, string userAgent, string acceptLanguage, bool fromCache, params (string, string)[] actionParams)
            => Request<T>(RequestType.DELETE, controller, action, token, ip, userAgent, acceptLanguage, actionParams);

        private static RequestResultModel<T> Request<T>(RequestType type, string controller, string action, string token, string ip, string userAgent, string acceptLanguage, object actionParam)
        {
            string query = "";
            HttpContent body = null;
            // Tuples are checked first, so they always become a query string, even for POST or
            // PUT; e.g. ("id","5"),("tur","27") give "id=5&tur=27", with only the values
            // URL-encoded and a null value sent as empty.
            if (actionParam is (string, string)[] pairs)
                query = string.Join('&', pairs.Select(p => $"{p.Item1}={UrlEncoder.Default.Encode(p.Item2 ?? "")}"));
            else if (actionParam != null && (type == RequestType.POST || type == RequestType.PUT))
                body = new StringContent(JsonConvert.SerializeObject(actionParam), Encoding.UTF8, "application/json");
            else if (actionParam != null)
                query = string.Join('&', QueryPairs(actionParam).Select(p => $"{p.Item1}={UrlEncoder.Default.Encode(p.Item2 ?? "")}"));

            // E.g. controller "cari", action "get" and query "id=5" give BaseAddress +
            // "/cari/get?id=5"; an empty action drops its segment and an empty query drops the
            // "?".
            string url = BaseAddress + "/" + controller + (string.IsNullOrEmpty(action) ? "" : "/" + action) + (query == "" ? "" : "?" + query);
            // Content stays null for tuple calls and for GET or DELETE, so those requests carry no
            // body.
            var request = new HttpRequestMessage(new HttpMethod(type.ToString()), url) { Content = body };
            if (!string.IsNullOrEmpty(token))
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            // Both headers are always sent, with an empty value when null; TryAddWithoutValidation
            // adds them without header-format checks.
            request.Headers.TryAddWithoutValidation("X-Request-Ip", ip ?? "");
            request.Headers.TryAddWithoutValidation("X-Request-UserAgent", userAgent ?? "");
            if (!string.IsNullOrEmpty(acceptLanguage))
                request.Headers.AcceptLanguage.Add(new StringWithQualityHeaderValue(acceptLanguage));

            // The start time is taken before sending, so the logged duration covers the whole
            // round trip.
            var log = new Client.Services.LogModel { StartTimestamp = DateTime.Now, Type = type.ToString(), Url = url, Request = actionParam, Token = token };
            try
            {
                // The synchronous Send blocks the calling thread until the reply arrives; the
                // response is disposed when the try block ends.
                using var response = client.Send(request);
                string text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                ResultsModel<T> envelope = null;
                // The body is parsed only for 200 with non-empty text; any other status returns
                // its real code with a null Response, so callers test both Status and Response.
                if (response.StatusCode == HttpStatusCode.OK && !string.IsNullOrEmpty(text))
                    envelope = JsonConvert.DeserializeObject<ResultsModel<T>>(text);
                log.Code = response.StatusCode;
                log.Response = envelope;
                return new RequestResultModel<T> { Status = response.StatusCode, Response = envelope };
            }
            catch (Exception)
            {
                // Every failure is reported the same way here, including timeouts and a 200 body
                // that fails to parse as JSON.
                log.Code = HttpStatusCode.ServiceUnavailable;
                return new RequestResultModel<T> { Status = HttpStatusCode.ServiceUnavailable };
            }
            finally
            {
                // The request log screen (RequestLogs) lists a signed-in user's requests by token.
                log.EndTimestamp = DateTime.Now;
                // Calls without a token, such as those from the overloads taking only
                // acceptLanguage, leave no log entry.
                if (!string.IsNullOrEmpty(token))
                    Client.Services.LogService.AddLog(token, log);
            }
        }

        /// <summary>
        /// Reads the object's public instance properties. A list property repeats its name once per
        /// item, e.g. ids [3,4] gives "ids=3&amp;ids=4". A DateTime is written in a fixed format
        /// without a time zone, and null becomes an empty value.
        /// </summary>
        private static IEnumerable<(string, string)> QueryPairs(object actionParam)
        {
            foreach (var prop in actionParam.GetType().GetProperties())
            {
                var value = prop.GetValue(actionParam);
                if (value is System.Collections.IList list)
                    foreach (var item in list) yield return (prop.Name, item?.ToString());
                else if (value is DateTime date)
                    yield return (prop.Name, date.ToString("yyyy-MM-ddTHH:mm:ss"));
                else
                    yield return (prop.Name, value?.ToString());
            }
        }
    }
}
