/*
 * Wraps API calls with the caller's context and session handling. Each public request method reads
 * the client IP, the current UI culture and the browser User-Agent from the current HTTP context.
 * It passes them, together with the stored user token, to the static ApiHelper. The result then
 * goes through CheckTokenAndRefreshPage, which turns a 401 into a background logout and page
 * reload. The SendWithQuestion pair adds a confirm-and-resend loop for server responses that ask
 * the user a question. GetParameters and GetHttpClient build query strings and preconfigured
 * HttpClients for callers that send requests themselves.
 */
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Providers;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Server.ProtectedBrowserStorage;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Primitives;
using Newtonsoft.Json;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Reflection;
using System.Text.Encodings.Web;

namespace Client.Services
{
    public class ApiService
    {
        /// <summary>
        /// Held as the concrete CustomAuthStateProvider so that UserToken and
        /// UpdateAuthenticationState can be reached; the constructor casts the injected base
        /// provider to it.
        /// </summary>
        private readonly CustomAuthStateProvider authStateProvider;
        private readonly NavigationManager navigation;
        private readonly MessageBoxManager messageBoxManager;
        private readonly LoadingManager loadingManger;
        private readonly TabLayoutManager TabPageManager;
        private readonly IHttpClientFactory httpClientFactory;
        private readonly IHttpContextAccessor httpContextAccessor;
        /// <summary>
        /// Dialog used by SendWithQuestion and AskQuestion, which await it, so it must be assigned
        /// before those run; the forced-logout path uses messageBoxManager instead.
        /// </summary>
        public MessageBox? MessageBox { get; set; }

        public ApiService(AuthenticationStateProvider authStateProvider, NavigationManager navigation, IHttpClientFactory httpClientFactory, IHttpContextAccessor httpContextAccessor, MessageBoxManager messageBox, LoadingManager loadingManger, TabLayoutManager tabPageManager)
        {
            this.navigation = navigation;
            // If the registered AuthenticationStateProvider is not a CustomAuthStateProvider, this
            // cast throws InvalidCastException and construction fails.
            this.authStateProvider = (CustomAuthStateProvider)authStateProvider;
            this.httpClientFactory = httpClientFactory;
            this.httpContextAccessor = httpContextAccessor;
            this.messageBoxManager = messageBox;
            this.loadingManger = loadingManger;
            TabPageManager = tabPageManager;
        }

        /// <summary>
        /// Delegates to the provider on every read, so it reflects sign-ins and sign-outs that
        /// happen after this service was created.
        /// </summary>
        public string UserToken => authStateProvider.UserToken;



        public RequestResultModel<T> Send<T>(Client.Utilities.ApiRequestOption option, object actionParam = null)
        {
            // IP and User-Agent come from the HttpContext current at call time and are empty when
            // there is none; the culture comes from the thread's CurrentUICulture.
            string ipAdress = getIp();
            string acceptLanguage = GetCulture();
            string userAgent = httpContextAccessor.HttpContext?.Request.Headers["User-Agent"] ?? "";

            RequestResultModel<T> tempData = Client.Utilities.ApiHelper.Send<T>(option, authStateProvider.UserToken, ipAdress, userAgent, acceptLanguage, actionParam);

            // Must run before returning: on 401 it replaces tempData with an empty result, so
            // callers see Status 0 rather than Unauthorized.
            CheckTokenAndRefreshPage(ref tempData);

            return tempData;
        }

        /// <summary>
        /// Same flow as the object overload, but parameters are given as name/value tuples, e.g.
        /// ("id", "5").
        /// </summary>
        public RequestResultModel<T> Send<T>(Client.Utilities.ApiRequestOption option, params (string, string)[] actionParams)
        {
            string ipAdress = getIp();
            string acceptLanguage = GetCulture();
            string userAgent = httpContextAccessor.HttpContext?.Request.Headers["User-Agent"] ?? "";

            RequestResultModel<T> tempData = Client.Utilities.ApiHelper.Send<T>(option, authStateProvider.UserToken, ipAdress, userAgent, acceptLanguage, actionParams);

            CheckTokenAndRefreshPage(ref tempData);

            return tempData;
        }

        /// <summary>
        /// Sends once. If DURUM equals the SORU message, the server is asking for confirmation, and
        /// the text in MESAJ is shown as a yes/no question. On Yes, the request is resent with that
        /// text added to the ApprovedQuestions parameter. Each resend can raise another question,
        /// so the cycle ends only when the server stops asking or the user answers anything but
        /// Yes. In that case the question response itself is returned.
        /// </summary>
        public async Task<RequestResultModel<T>> SendWithQuestion<T>(Client.Utilities.ApiRequestOption option, params (string, string)[] actionParams)
        {
            string ipAdress = getIp();
            string acceptLanguage = GetCulture();
            string userAgent = httpContextAccessor.HttpContext?.Request.Headers["User-Agent"] ?? "";
            RequestResultModel<T> tempData = Client.Utilities.ApiHelper.Send<T>(option, authStateProvider.UserToken, ipAdress, userAgent, acceptLanguage, actionParams);

            if (tempData.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.SORU))
            {
                // Requires MessageBox to be set; "Soru" is the dialog title.
                DialogResult result = await MessageBox?.ShowQuestion(tempData.Response.MESAJ, "Soru");


                if (result == DialogResult.Yes)
                {
                    List<string> approvedQuestions = new List<string>();

                    // Approved texts build up across rounds: an existing ApprovedQuestions value
                    // is parsed as a JSON string array and the new text appended. Example: with no
                    // such parameter, question "A" gives ["A"]; if the server then asks "B", Yes
                    // gives ["A","B"].
                    if (actionParams.Any(l => l.Item1 == "ApprovedQuestions"))
                    {
                        approvedQuestions = JsonConvert.DeserializeObject<List<string>>(actionParams.FirstOrDefault(l => l.Item1 == "ApprovedQuestions").Item2);
                        approvedQuestions.Add(tempData.Response.MESAJ);
                    }
                    else
                    {
                        approvedQuestions.Add(tempData.Response.MESAJ);
                    }

                    // Removes every earlier ApprovedQuestions tuple and appends the updated JSON,
                    // so exactly one such parameter is sent and the others keep their order.
                    actionParams = actionParams?.Where(p => p.Item1 != "ApprovedQuestions")
                                     .Append(("ApprovedQuestions", JsonConvert.SerializeObject(approvedQuestions)))
                                      .ToArray();

                    // The resend goes back through this same method, so a follow-up question is
                    // handled the same way.
                    var result1 = await SendWithQuestion<T>(option, actionParams);

                    // The recursive call already applied the 401 check; a replaced result carries
                    // Status 0, so this second check does not fire again.
                    CheckTokenAndRefreshPage(ref result1);

                    return result1;
                }
            }

            CheckTokenAndRefreshPage(ref tempData);

            return tempData;
        }

        /// <summary>
        /// Object-parameter variant of the confirm-and-resend loop; unlike the tuple overload, it
        /// also stores the user's answer in QuestionResult. ApprovedQuestions is located by
        /// reflection. It is looked up first as a property of actionParam itself. Otherwise, when
        /// actionParam is a List&lt;&gt;, it is looked up on the element type, and every element
        /// gets the same update.
        /// </summary>
        public async Task<RequestResultModel<T>> SendWithQuestion<T>(Client.Utilities.ApiRequestOption option, object actionParam = null)
        {
            string ipAdress = getIp();
            string acceptLanguage = GetCulture();
            string userAgent = httpContextAccessor.HttpContext?.Request.Headers["User-Agent"] ?? "";
            RequestResultModel<T> tempData = Client.Utilities.ApiHelper.Send<T>(option, authStateProvider.UserToken, ipAdress, userAgent, acceptLanguage, actionParam);

            if (tempData.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.SORU))
            {
                DialogResult result = await MessageBox?.ShowQuestion(tempData.Response.MESAJ, "Soru");
                tempData.QuestionResult = result;

                if (result == DialogResult.Yes)
                {
                    // Once a question is answered Yes, this path requires actionParam to be
                    // non-null.
                    var actionParamType = actionParam.GetType();
                    var approvedQuestionsProperty = actionParamType.GetProperty("ApprovedQuestions");
                    // The element-type search runs only when the top-level type lacks the property
                    // and its runtime type is List<T> itself; arrays and other collections are not
                    // searched.
                    if (approvedQuestionsProperty == null && actionParamType.IsGenericType && actionParamType.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        var firstItemType = actionParamType.GenericTypeArguments.First();
                        approvedQuestionsProperty = firstItemType.GetProperty("ApprovedQuestions");
                        if (approvedQuestionsProperty != null)
                        {
                            var items = ((System.Collections.IEnumerable)actionParam).Cast<object>();
                            foreach (var item in items)
                            {
                                // The property must hold a string containing a JSON array. A null
                                // value starts a fresh list, and JSON that deserializes to null is
                                // treated the same way.
                                var approvedQuestionsValue = (string)approvedQuestionsProperty.GetValue(item);
                                var approvedQuestions = new List<string>();
                                if (approvedQuestionsValue != null)
                                {
                                    approvedQuestions = JsonConvert.DeserializeObject<List<string>>(approvedQuestionsValue)
                                    ?? new List<string>();
                                    approvedQuestions.Add(tempData.Response.MESAJ);
                                }
                                else
                                {
                                    approvedQuestions.Add(tempData.Response.MESAJ);
                                }
                                // Written back onto each element, so every item in the resent list
                                // carries the accumulated approvals.
                                approvedQuestionsProperty.SetValue(item, JsonConvert.SerializeObject(approvedQuestions));
                            }
                        }
                    }
                    else if (approvedQuestionsProperty != null)
                    {
                        var approvedQuestionsValue = (string)approvedQuestionsProperty.GetValue(actionParam);
                        var approvedQuestions = new List<string>();
                        if (approvedQuestionsValue != null)
                        {
                            approvedQuestions = JsonConvert.DeserializeObject<List<string>>(approvedQuestionsValue)
                            ?? new List<string>();
                            approvedQuestions.Add(tempData.Response.MESAJ);
                        }
                        else
                        {
                            approvedQuestions.Add(tempData.Response.MESAJ);
                        }
                        // Updates actionParam through reflection before the resend; if no
                        // ApprovedQuestions property was found, the same parameters are resent
                        // unchanged.
                        approvedQuestionsProperty.SetValue(actionParam, JsonConvert.SerializeObject(approvedQuestions));
                    }

                    // Resends through this method, so further questions repeat the same dialog and
                    // accumulation.
                    var result1 = await SendWithQuestion<T>(option, actionParam);

                    CheckTokenAndRefreshPage(ref result1);

                    return result1;
                }
            }

            CheckTokenAndRefreshPage(ref tempData);

            return tempData;
        }

        /// <summary>
        /// The verb wrappers (Get, Delete, Post, Put) address the API by controller and action
        /// names instead of an ApiRequestOption, and each passes the literal false to ApiHelper.
        /// </summary>
        public RequestResultModel<T> Get<T>(string controller, string action, object actionParam = null)
        {
            string ipAdress = getIp();
            string acceptLanguage = GetCulture();
            string userAgent = httpContextAccessor.HttpContext?.Request.Headers["User-Agent"] ?? "";
            RequestResultModel<T> tempData = Client.Utilities.ApiHelper.Get<T>(controller, action, authStateProvider.UserToken, ipAdress, userAgent, acceptLanguage, false, actionParam);

            CheckTokenAndRefreshPage(ref tempData);

            return tempData;
        }

        /// <summary>
        /// Tuple overload of Get; each tuple is one name/value pair handed to ApiHelper.
        /// </summary>
        public RequestResultModel<T> Get<T>(string controller, string action, params (string, string)[] actionParams)
        {
            string ipAdress = getIp();
            string acceptLanguage = GetCulture();
            string userAgent = httpContextAccessor.HttpContext?.Request.Headers["User-Agent"] ?? "";
            RequestResultModel<T> tempData = Client.Utilities.ApiHelper.Get<T>(controller, action, authStateProvider.UserToken, ipAdress, userAgent, acceptLanguage, false, actionParams);

            CheckTokenAndRefreshPage(ref tempData);
            return tempData;
        }

        public RequestResultModel<T> Delete<T>(string controller, string action, object actionParam = null)
        {
            string ipAdress = getIp();
            string acceptLanguage = GetCulture();
            string userAgent = httpContextAccessor.HttpContext?.Request.Headers["User-Agent"] ?? "";
            RequestResultModel<T> tempData = Client.Utilities.ApiHelper.Delete<T>(controller, action, authStateProvider.UserToken, ipAdress, userAgent, acceptLanguage, false, actionParam);

            CheckTokenAndRefreshPage(ref tempData);
            return tempData;
        }

        public RequestResultModel<T> Delete<T>(string controller, string action, params (string, string)[] actionParams)
        {
            string ipAdress = getIp();
            string acceptLanguage = GetCulture();
            string userAgent = httpContextAccessor.HttpContext?.Request.Headers["User-Agent"] ?? "";
            RequestResultModel<T> tempData = Client.Utilities.ApiHelper.Delete<T>(controller, action, authStateProvider.UserToken, ipAdress, userAgent, acceptLanguage, false, actionParams);

            CheckTokenAndRefreshPage(ref tempData);
            return tempData;
        }

        public RequestResultModel<T> Post<T>(string controller, string action, object actionParam = null)
        {
            string ipAdress = getIp();
            string acceptLanguage = GetCulture();
            string userAgent = httpContextAccessor.HttpContext?.Request.Headers["User-Agent"] ?? "";
            RequestResultModel<T> tempData = Client.Utilities.ApiHelper.Post<T>(controller, action, authStateProvider.UserToken, ipAdress, userAgent, acceptLanguage, false, actionParam);

            CheckTokenAndRefreshPage(ref tempData);
            return tempData;
        }

        public RequestResultModel<T> Post<T>(string controller, string action, params (string, string)[] actionParams)
        {
            string ipAdress = getIp();
            string acceptLanguage = GetCulture();
            string userAgent = httpContextAccessor.HttpContext?.Request.Headers["User-Agent"] ?? "";
            RequestResultModel<T> tempData = Client.Utilities.ApiHelper.Post<T>(controller, action, authStateProvider.UserToken, ipAdress, userAgent, acceptLanguage, false, actionParams);

            CheckTokenAndRefreshPage(ref tempData);
            return tempData;
        }

        public RequestResultModel<T> Put<T>(string controller, string action, object actionParam = null)
        {
            string ipAdress = getIp();
            string acceptLanguage = GetCulture();
            string userAgent = httpContextAccessor.HttpContext?.Request.Headers["User-Agent"] ?? "";
            RequestResultModel<T> tempData = Client.Utilities.ApiHelper.Put<T>(controller, action, authStateProvider.UserToken, ipAdress, userAgent, acceptLanguage, false, actionParam);

            CheckTokenAndRefreshPage(ref tempData);
            return tempData;
        }

        public RequestResultModel<T> Put<T>(string controller, string action, params (string, string)[] actionParams)
        {
            string ipAdress = getIp();
            string acceptLanguage = GetCulture();
            string userAgent = httpContextAccessor.HttpContext?.Request.Headers["User-Agent"] ?? "";
            RequestResultModel<T> tempData = Client.Utilities.ApiHelper.Put<T>(controller, action, authStateProvider.UserToken, ipAdress, userAgent, acceptLanguage, false, actionParams);

            CheckTokenAndRefreshPage(ref tempData);
            return tempData;
        }

        /// <summary>
        /// Session guard applied to every result. On 401, the logout dialog, the auth reset and the
        /// page reload start on a thread-pool task that is not awaited, so the current call returns
        /// at once. tempData is replaced through ref with a new model whose Status is
        /// default(HttpStatusCode), i.e. 0, so neither the Unauthorized status nor its payload
        /// reaches the caller.
        /// </summary>
        private void CheckTokenAndRefreshPage<T>(ref RequestResultModel<T> tempData)
        {
            if (tempData.Status == HttpStatusCode.Unauthorized)
            {
                _ = Task.Run(ShowChangePlatformMessageBox<T>);

                tempData = new RequestResultModel<T>() { Status = default(HttpStatusCode) };
            }
        }
        /// <summary>
        /// Shows any yes/no question through the same MessageBox as SendWithQuestion and returns
        /// the answer.
        /// </summary>
        public async Task<DialogResult> AskQuestion(string question)
        {

            DialogResult result = await MessageBox?.ShowQuestion(question, "Soru");

            return result;
        }
        /// <summary>
        /// Builds a query string from an object's public properties as name=value pairs joined by
        /// '&amp;'; only the values are URL-encoded. Example: new { Id = 5, Tags = new
        /// List&lt;string&gt; { "a b", "c" } } yields the pairs Id=5, Tags=a%20b and Tags=c. A null
        /// property value becomes "Name=".
        /// </summary>
        public string GetParameters(object actionParam)
        {
            var prameters = GetActionParams(actionParam);
            if (prameters != null)
            {
                var operationsArray = new List<string>();
                foreach (var (name, value) in prameters)
                {
                    operationsArray.Add($"{name}={UrlEncoder.Default.Encode(value?.ToString() ?? "")}");
                }
                return string.Join('&', operationsArray);
            }
            return "";
        }
        /// <summary>
        /// Tuple form of the same encoding; a null array gives an empty string, and a null value
        /// gives "name=".
        /// </summary>
        public string GetParameters(params (string, string)[] actionParams)
        {
            if (actionParams != null)
            {
                var operationsArray = new List<string>();
                foreach (var (name, value) in actionParams)
                {
                    operationsArray.Add($"{name}={UrlEncoder.Default.Encode(value?.ToString() ?? "")}");
                }
                return string.Join('&', operationsArray);
            }
            return "";
        }
        /// <summary>
        /// Flattens properties into name/value pairs. Any IList property expands into one pair per
        /// item under the same name. A DateTime is written with the fixed pattern below, without
        /// offset or fractional seconds. Everything else uses ToString, and null values stay null.
        /// </summary>
        private List<(string Name, string Value)> GetActionParams(object actionParam)
        {
            List<(string Name, string Value)> operations = new List<(string Name, string Value)>();
            foreach (var prop in actionParam.GetType().GetProperties())
            {
                var propValue = prop.GetValue(actionParam);
                if (propValue is System.Collections.IList list)
                {
                    foreach (var item in list)
                    {
                        operations.Add((prop.Name, item.ToString()));
                    }
                }
                else if (propValue is DateTime dateTimeValue)
                {
                    // 'T' is copied literally and ':' is the culture's time separator.
                    operations.Add((prop.Name, ((DateTime?)propValue)?.ToString("yyyy-MM-ddTHH:mm:ss")));
                }
                else
                {
                    operations.Add((prop.Name, propValue?.ToString()));
                }
            }
            return operations;
        }
        public HttpClient GetHttpClient(string token)
        {
            // Named client "TestClient"; its configuration comes from how that name is registered
            // with the factory. The headers below are set on DefaultRequestHeaders, so they apply
            // to every request sent with this instance.
            var _client = httpClientFactory.CreateClient("TestClient");

            var localIp = getIp();
            var acceptLanguage = GetCulture();
            var userAgent = httpContextAccessor.HttpContext?.Request.Headers["User-Agent"].ToString() ?? "";

            // Uses the token argument rather than UserToken, so the caller chooses which token is
            // sent.
            _client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            // Custom headers carry the end user's address from getIp and the browser's User-Agent.
            _client.DefaultRequestHeaders.Add("X-Request-Ip", localIp);
            _client.DefaultRequestHeaders.Add("X-Request-UserAgent", userAgent);

            // Accept-Language is added only when the current UI culture has a name, such as
            // "tr-TR".
            if (!string.IsNullOrEmpty(acceptLanguage))
            {
                _client.DefaultRequestHeaders.AcceptLanguage.Add(new StringWithQualityHeaderValue(acceptLanguage));
            }

            return _client;
        }

        /// <summary>
        /// Name of the thread's current UI culture, e.g. "en-US". It is passed as the
        /// accept-language value to ApiHelper and used for the Accept-Language header in
        /// GetHttpClient.
        /// </summary>
        public string GetCulture()
        {
            return System.Globalization.CultureInfo.CurrentUICulture.Name;
        }
        /// <summary>
        /// Resolves the client address in this order: CF-Connecting-IP, then the first
        /// X-Forwarded-For entry, then the connection's remote address. It returns an empty string
        /// when there is no HttpContext.
        /// </summary>
        public string getIp()
        {
            string localIp = "";

            var t = httpContextAccessor.HttpContext;
            if (t != null)
            {
                if (t.Request.Headers.ContainsKey("CF-Connecting-IP"))
                {
                    // Parsing and reformatting normalizes the text; a header value that is not an
                    // IP address makes IPAddress.Parse throw FormatException.
                    localIp = IPAddress.Parse(t.Request.Headers["CF-Connecting-IP"].ToString() ?? "").ToString();
                }
                else if (t.Request.Headers.ContainsKey("X-Forwarded-For"))
                {
                    localIp = t.Request.Headers["X-Forwarded-For"].ToString().Split(',').FirstOrDefault() ?? string.Empty;

                    // An empty first entry, such as a header starting with a comma, skips parsing
                    // and leaves an empty string.
                    if (!string.IsNullOrEmpty(localIp))
                    {
                        localIp = IPAddress.Parse(localIp.Trim()).ToString();
                    }
                }
                else
                {
                    localIp = t.Connection?.RemoteIpAddress?.ToString() ?? "";
                }
            }
            return localIp;
        }

        /// <summary>
        /// Runs on the background task from CheckTokenAndRefreshPage and blocks on each step in
        /// turn. It shows an error saying the account was signed in on another platform and the
        /// session is ending, and waits for that task. It then resets the authentication state and
        /// forces a full page reload.
        /// </summary>
        private void ShowChangePlatformMessageBox<T>()
        {
            messageBoxManager?.ShowError("Kullanıcı bilgilerinizle başka bir platformda giriş yapılmıştır. Oturum sonlandırılıyor.").ConfigureAwait(true).GetAwaiter().GetResult();

            authStateProvider.UpdateAuthenticationState(null).ConfigureAwait(false).GetAwaiter().GetResult();

            navigation.Refresh(true);
        }
    }

}
