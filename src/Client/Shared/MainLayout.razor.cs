/*
 * Builds the application shell: when the auth provider holds a user token it wires API-backed
 * callbacks into shared helper services and renders the main layout, otherwise it renders a login
 * redirect. During each render with a token, reflection over the static EndPoints properties
 * registers select-box load, get, search and input-lookup actions with SelectBoxManager, and grid
 * layout, filter and Excel-import callbacks are assigned on ComponentsHelper. The render captures
 * references to the Index page, WebsocketLayout and WelcomeModal. Lifecycle hooks then set body
 * attributes, start page scripts through JS interop, re-render once the Index reference exists and
 * either redirect to login or prepare the websocket layout.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using QUAVINEXModels.Models.Api;
using Client.Services;
using Client.Utilities;

namespace Client.Shared
{
        /// <summary>
        /// Requires an authorized user and enables streaming rendering; implements IDisposable so
        /// the LocationChanged subscription made in OnInitialized is removed.
        /// </summary>
        [global::Microsoft.AspNetCore.Authorization.AuthorizeAttribute]
    [global::Microsoft.AspNetCore.Components.StreamRenderingAttribute(true)]
    public class MainLayout : LayoutComponentBase, IDisposable
    {
        #pragma warning disable 1998
        /// <summary>
        /// The integer passed with each builder call is a sequence number used by render-tree
        /// diffing, so each call site keeps its own fixed number.
        /// </summary>
        protected override void BuildRenderTree(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The registered AuthenticationStateProvider must be CustomAuthStateProvider or this
            // cast throws; the same token test gates every branch below, and the branch at 216 is
            // its opposite, so exactly one of the login redirect and the main layout is rendered.
            if( !string.IsNullOrEmpty(((Client.Providers.CustomAuthStateProvider)authStateProvider).UserToken) ){
            // Picks the first public Send overload that has an object parameter; if none exists
            // sendMethod is null and the MakeGenericMethod call below throws.
            var sendMethod = Api.GetType().GetMethods()
                .FirstOrDefault(p => p.Name == "Send" && p.GetParameters().FirstOrDefault(g => g.ParameterType == typeof(object)) != null);
            // Picks the Send overload that has a (string, string)[] parameter, used for the calls
            // that send named query values.
            var sendWithTuplearrayMethod = Api.GetType().GetMethods()
                .FirstOrDefault(p => p.Name == "Send" && p.GetParameters().FirstOrDefault(g => g.ParameterType == typeof((string, string)[])) != null);

            // Every attributed property's value is read with GetValue(null), so it must be static;
            // its value is cast with as to ApiRequestOption and becomes null if it is another
            // type.
            var endPointsProperties = typeof(EndPoints).GetProperties();
            foreach (var item in endPointsProperties)
            {
                //SelectBox list controller action register
                var endPointsAttrubute = item.GetCustomAttribute<QUAVINEXModels.Attributes.SelectBoxEndPointAttribute>();
                // A property with SelectBoxEndPointAttribute registers a list loader keyed by the
                // attribute's model type.
                if (endPointsAttrubute != null)
                {
                    var dataModelType = endPointsAttrubute.GetEndPointType();

                    // For a model type X this closes Send over List<X>, so the response content is
                    // read as a list of X.
                    var genericSendMethod = sendMethod.MakeGenericMethod(typeof(List<>).MakeGenericType(dataModelType));
                    // SelectBox controller action register
                    selectBoxManager.AddAction(dataModelType, () =>
                    {
                        // Each closure captures its own item and genericSendMethod, because a
                        // foreach variable is fresh per iteration, so every registered action
                        // calls its own endpoint; the second argument is null because a list load
                        // sends no query values.
                        var sendResult = genericSendMethod.Invoke(Api, new object[] { item.GetValue(null) as Client.Utilities.ApiRequestOption, null });
                        // Response and ICERIK are read by name through reflection; if the result,
                        // the Response value or the property itself is missing, the chain yields
                        // null instead of throwing.
                        var reqResultModel = sendResult?.GetType().GetProperty("Response")?.GetValue(sendResult);
                        return reqResultModel?.GetType().GetProperty("ICERIK")?.GetValue(reqResultModel);
                    });
                }
                //SelectBox get controller action register
                var singleGetAttributeTypes = item.GetCustomAttributes<QUAVINEXModels.Attributes.SelectBoxSingleGetAttribute>();
                // GetCustomAttributes returns an empty sequence rather than null, so a property
                // without these attributes simply runs the loop zero times.
                if (singleGetAttributeTypes != null)
                {
                    foreach (var singleGetAttribute in singleGetAttributeTypes)
                    {
                        var dataModelType = singleGetAttribute.GetModelType();
                        var genericSendMethod = sendWithTuplearrayMethod.MakeGenericMethod(dataModelType);
                        // The registered action receives an id and sends it as the single query
                        // value ("id", id.ToString()).
                        selectBoxManager.AddGetAction(dataModelType, (id) =>
                        {
                            var sendResult = genericSendMethod.Invoke(Api, new object[] { item.GetValue(null) as Client.Utilities.ApiRequestOption, new (string, string)[] { ("id", id.ToString()) } });
                            var reqResultModel = sendResult?.GetType().GetProperty("Response")?.GetValue(sendResult);
                            return reqResultModel?.GetType().GetProperty("ICERIK")?.GetValue(reqResultModel);
                        });
                    }
                }

                //SelectBox search controller action register
                var searchAttributeTypes = item.GetCustomAttributes<QUAVINEXModels.Attributes.SelectBoxSearchAttribute>();
                if (searchAttributeTypes != null)
                {
                    foreach (var searchAttribute in searchAttributeTypes)
                    {
                        var dataModelType = searchAttribute.GetSearchType();
                        var genericSendMethod = sendWithTuplearrayMethod.MakeGenericMethod(dataModelType);
                        // The key pairs the model type with the attribute's column name, so one
                        // model type can carry several search actions over different columns.
                        selectBoxManager.AddSearchAction((dataModelType, searchAttribute.GetColumnName()), (param) =>
                        {
                            // The user's search text is sent unchanged under the query name
                            // "param".
                            var sendResult = genericSendMethod.Invoke(Api, new object[] { item.GetValue(null) as Client.Utilities.ApiRequestOption, new (string, string)[]{("param", param)}});
                            var reqResultModel = sendResult?.GetType().GetProperty("Response")?.GetValue(sendResult);
                            return reqResultModel?.GetType().GetProperty("ICERIK")?.GetValue(reqResultModel);
                        });
                    }
                }
                //SelectBoxInputIdentityGet controller action register
                var inputIdentityGetAttributeTypes = item.GetCustomAttributes<QUAVINEXModels.Attributes.SelectBoxInputIdentityGetAttribute>();
                if (inputIdentityGetAttributeTypes != null)
                {
                    foreach (var attribute in inputIdentityGetAttributeTypes)
                    {
                        var dataModelType = attribute.GetModelType();
                        var genericSendMethod = sendWithTuplearrayMethod.MakeGenericMethod(dataModelType);

                        // Looks up the model's input identity column once per attribute, at
                        // registration time, not on each call.
                        var InputIdentityColumnName = Client.Components.Utilities.SelectBoxHelper.GetInputIdentityColumn(dataModelType);
                       
                        selectBoxManager.AddInputGetAction(dataModelType, (inputValue) =>
                        {
                            // A null input returns null without any API call.
                            if (inputValue != null)
                            {
                                // The query name is the identity column's Name, or "kod" when the
                                // model has none; for example input 42 with no identity column
                                // sends ("kod", "42").
                                var sendResult = genericSendMethod.Invoke(Api, new object[] { item.GetValue(null) as Client.Utilities.ApiRequestOption, new (string, string)[]
                                        { (InputIdentityColumnName is null ? "kod" : InputIdentityColumnName.Name, inputValue.ToString()) } });
                                var reqResultModel = sendResult?.GetType().GetProperty("Response")?.GetValue(sendResult);
                                return reqResultModel?.GetType().GetProperty("ICERIK")?.GetValue(reqResultModel);
                            }
                            else
                            {
                                return null;
                            }
                        });
                    }
                }
            }
            }
            if(  !string.IsNullOrEmpty(((Client.Providers.CustomAuthStateProvider)authStateProvider).UserToken) ){
            // Each grid callback below returns content only when the HTTP status is 200 and DURUM
            // equals the message that EnumsHelper gives for NUMARATOR.BASARILI; a 200 response
            // with any other DURUM falls through to the same fallback as a failed request.
            gridViewHelper.GetLayout = (page, gridName) =>
            {
                // Fetches the saved layout string for one grid on one page; returns null if there
                // is none or the request fails.
                var getLayout = Api.Get<string>("grid", "", ("page", page), ("gridName", gridName));
                if (getLayout.Status == System.Net.HttpStatusCode.OK)
                {
                    if (getLayout.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                    {
                        return getLayout.Response?.ICERIK;
                    }
                }
                return null;
            };
            // Saves a grid layout by posting a GridSetModel filled from the three arguments; the
            // result is false both on failure and when the server reports false.
            gridViewHelper.SetLayout = (page, gridName, data) =>
            {
                var gridsetmodel = new QUAVINEXModels.Models.Api.GridSetModel();
                gridsetmodel.page = page;
                gridsetmodel.data = data;
                gridsetmodel.gridName = gridName;
                var setLayout = Api.Post<bool>("grid", "", gridsetmodel);
                if (setLayout.Status == System.Net.HttpStatusCode.OK)
                {
                    if (setLayout.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                    {
                        return setLayout.Response?.ICERIK ?? false;
                    }
                }
                return false;
            };

            // Loads saved filters, sending the page as "sayfa" and the grid name as "grid".
            gridViewHelper.GetFilterList = (page, gridName) =>
            {
                var getfilters = Api.Get<List<FiltreModel>>("filtre", "getlist", ("sayfa", page), ("grid", gridName));
                if (getfilters.Status == System.Net.HttpStatusCode.OK)
                {
                    if (getfilters.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                    {
                        return getfilters.Response?.ICERIK;
                    }
                }
                return null;
            };

            gridViewHelper.SetFilterList = (FiltreModel model) =>
            {
                // Returns the int content the server sends on success, or 0 otherwise, so callers
                // cannot tell a returned 0 from a failure.
                var setfilter = Api.Post<int>("filtre", "", model);
                if (setfilter.Status == System.Net.HttpStatusCode.OK)
                {
                    if (setfilter.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                    {
                        return setfilter.Response?.ICERIK ?? 0;
                    }
                }
                return 0;
            };

            gridViewHelper.DeleteFilterList = (FiltreModel model) =>
            {
                // Only model.master.id is sent, so master must be set on the model or this throws
                // before any request.
                var delfilter = Api.Delete<bool>("filtre", "", new { id = model.master.id });
                if (delfilter.Status == System.Net.HttpStatusCode.OK)
                {
                    if (delfilter.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                    {
                        return delfilter.Response?.ICERIK ?? false;
                    }
                }
                return false;
            };

            gridViewHelper.UpdateFilterList = (FiltreModel model) =>
            {
                var putfilter = Api.Put<bool>("filtre", "", model);
                if (putfilter.Status == System.Net.HttpStatusCode.OK)
                {
                    if (putfilter.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                    {
                        return putfilter.Response?.ICERIK ?? false;
                    }
                }
                return false;
            };

            // Polls the import job status by jobId and returns null whenever the status is
            // unavailable.
            gridViewHelper.ExcelImportStatus = jobId =>
            {
                var excelimport = Api.Get<QUAVINEXModels.Models.Api.ExcelImportStatusModel>("excelimport", "status", ("jobId", jobId));
                if (excelimport.Status == System.Net.HttpStatusCode.OK)
                {
                    if (excelimport.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                    {
                        return excelimport.Response?.ICERIK;
                    }
                }
                return null;
            };


            // Returns the runtime type of the active tab page, or null when there is no tab layout
            // or no active page.
            gridViewHelper.GetCurrentPage = () =>
            {
                var tabLayoutManager = TabPageManager.GetTabLayout();
                return tabLayoutManager?.GetActivePage()?.GetType();
            };
        }
            // Without a token only the login redirect component is rendered.
            if(  string.IsNullOrEmpty(((Client.Providers.CustomAuthStateProvider)authStateProvider).UserToken) ){
            __builder.OpenComponent<Client.Components.General.RedirectLogin>(0);
            __builder.CloseComponent();
        }
            if(  !string.IsNullOrEmpty(((Client.Providers.CustomAuthStateProvider)authStateProvider).UserToken) ){
            __builder.OpenComponent<PageTitle>(1);
            __builder.AddAttribute(2, "ChildContent", (RenderFragment)((__builder2) =>
            {
                __builder2.AddContent(3, "QUAVINEX");
            }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(4, "\r\n    ");
            // ErrorBoundary shows ErrorContent instead of the child content after an exception
            // from the child content.
            __builder.OpenComponent<ErrorBoundary>(5);
            __builder.AddAttribute(6, "ErrorContent", (RenderFragment<Exception>)((context) => (__builder2) =>
            {
                // The error content logs before it shows anything, so each rendering of it writes
                // one UI EXCEPTION entry.
                var logs = Client.Services.LogService.GetLogs(Api.UserToken);
                // The LogContext properties are pushed before Serilog.Log.Error so they are
                // attached to that entry; userId comes from the "userid" claim and falls back to
                // "-1" when the token or claim is missing.
                Serilog.Context.LogContext.PushProperty("userId", ((Client.Providers.CustomAuthStateProvider)authStateProvider).Token?.Claims.FirstOrDefault(l => l.Type == "userid")?.Value ?? "-1");
                Serilog.Context.LogContext.PushProperty("domain", Navigation.BaseUri);
                Serilog.Context.LogContext.PushProperty("ipAddress", GetIpAddress());
                // Only the last five entries from the log service are serialized with
                // Newtonsoft.Json and attached.
                Serilog.Context.LogContext.PushProperty("last5Requests", Newtonsoft.Json.JsonConvert.SerializeObject(logs.TakeLast(5)));
                Serilog.Context.LogContext.PushProperty("activePage", IndexPage?.TabLayout?.GetActivePage()?.GetType().FullName);
                Serilog.Log.Error(context, "UI EXCEPTION");
                // The script shows an error dialog; once it is closed it clears localStorage and
                // sessionStorage and navigates to "/", so the client restarts with empty browser
                // storage.
                __builder2.AddMarkupContent(20, "<script b-ocnk4r8tjs>\r\n                        Swal.fire({\r\n                            title: \"Hata!\",\r\n                            text: \"Bir hata oluştu.\",\r\n                            icon: \"error\"\r\n                        }).then((result) => {\r\n                            window.localStorage.clear();\r\n                            window.sessionStorage.clear();\r\n                            window.location = \"/\";\r\n                        });\r\n                    </script>");
            }));
            __builder.AddAttribute(21, "ChildContent", (RenderFragment)((__builder2) =>
            {
                __builder2.OpenComponent<CascadingValue<Client.Components.General.TabPageLayout>>(22);
                // IndexPage is assigned by the reference capture at 272 only after a render
                // completes, so on the first render this cascades null; OnAfterRenderAsync
                // re-renders so the captured page's TabLayout reaches descendants.
                __builder2.AddComponentParameter(23, "Value", IndexPage?.TabLayout);
                __builder2.AddAttribute(24, "ChildContent", (RenderFragment)((__builder3) =>
                {
                    __builder3.OpenElement(25, "div");
                    __builder3.AddAttribute(26, "class", "d-flex flex-column flex-root app-root");
                    __builder3.AddAttribute(27, "id", "kt_app_root");
                    __builder3.AddAttribute(28, "b-ocnk4r8tjs");
                    __builder3.OpenElement(29, "div");
                    __builder3.AddAttribute(30, "class", "app-page flex-column flex-column-fluid");
                    __builder3.AddAttribute(31, "id", "kt_app_page");
                    __builder3.AddAttribute(32, "b-ocnk4r8tjs");
                    __builder3.OpenElement(33, "div");
                    __builder3.AddAttribute(34, "class", "app-wrapper flex-column flex-row-fluid");
                    __builder3.AddAttribute(35, "id", "kt_app_wrapper");
                    __builder3.AddAttribute(36, "b-ocnk4r8tjs");
                    __builder3.OpenComponent<Client.Pages.Comps.LeftMenu>(37);
                    // LeftMenu gets the same TabLayout directly, so it is null on the first render
                    // for the same reason.
                    __builder3.AddComponentParameter(38, "TabLayout", IndexPage?.TabLayout);
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(39, "\r\n                            ");
                    __builder3.OpenElement(40, "div");
                    __builder3.AddAttribute(41, "class", "app-main flex-column flex-row-fluid");
                    __builder3.AddAttribute(42, "id", "kt_app_main");
                    __builder3.AddAttribute(43, "style", "overflow-x: hidden;overflow-y: hidden;");
                    __builder3.AddAttribute(44, "b-ocnk4r8tjs");
                    __builder3.OpenElement(45, "div");
                    __builder3.AddAttribute(46, "style", "min-height: calc(100vh - 40px)");
                    __builder3.AddAttribute(47, "class", "p-2 position-relative");
                    __builder3.AddAttribute(48, "b-ocnk4r8tjs");
                    // The Index page hosts the tab layout; its reference is stored in IndexPage
                    // for the cascade and for the active page name used in error logs.
                    __builder3.OpenComponent<Client.Pages.Index>(49);
                    __builder3.AddComponentReferenceCapture(50, (__value) =>
                    {
                        IndexPage = (Client.Pages.Index)__value;
                    });
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                }));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
            // The captured WebsocketLayout is prepared in OnAfterRenderAsync once the first render
            // has finished.
            __builder.OpenComponent<WebsocketLayout>(51);
            __builder.AddComponentReferenceCapture(52, (__value) =>
            {
                wsLayout = (WebsocketLayout)__value;
            });
            __builder.CloseComponent();
            __builder.AddMarkupContent(53, "\r\n    ");
            __builder.OpenComponent<WelcomeModal>(54);
            __builder.AddComponentReferenceCapture(55, (__value) =>
            {
                welcomeModal = (WelcomeModal)__value;
            });
            __builder.CloseComponent();
        }
        }
       
    /// <summary>
    /// Set by reference capture; default! only silences the nullability warning, and the value is
    /// null until the first render completes.
    /// </summary>
    private Client.Pages.Index IndexPage { get; set; } = default!;
    /// <summary>
    /// Captured from the render; read in OnAfterRenderAsync, which checks it for null before
    /// calling Prepare.
    /// </summary>
    private WebsocketLayout wsLayout { get; set; }

    private WelcomeModal welcomeModal { get; set; } = default!;


    /// <summary>
    /// Layout üzerinde bazı KeenThemes tanımlamalarını eklemek için kullanılan class
    /// </summary>
    private Layout._Helpers.IKTThemeHelpers KTHelper;

    [Inject]
    AuthenticationStateProvider authStateProvider { get; set; } = default!;

    /// <summary>
    /// Receives the grid layout, filter, Excel import and current page delegates each time the tree
    /// is built with a token.
    /// </summary>
    [Inject]
    Client.Components.Utilities.ComponentsHelper gridViewHelper { get; set; } = default!;

    /// <summary>
    /// Receives the reflected select-box actions registered while the tree is built.
    /// </summary>
    [Inject]
    Client.Components.Utilities.SelectBoxManager selectBoxManager { get; set; } = default!;

    /// <summary>
    /// Used for the sidebar cookie and for client address headers; HttpContext may be null, and
    /// both uses check for that.
    /// </summary>
    [Inject]
    Microsoft.AspNetCore.Http.IHttpContextAccessor HttpContextAccessor { get; set; } = default!;

    [Inject]
    IJSRuntime JS { get; set; } = default!;

    [Inject]
    NavigationManager NavigationManager { get; set; } = default!;

    [Inject]
    IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; } = default!;

    /// <summary>
    /// Yetki kontrollerini yapan sınıf
    /// </summary>
    [Inject]
    Client.Components.Utilities.PermissionManager permissionManager { get; set; } = default!;

    [Inject]
    ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = default!;

    [Inject]
    MessageBoxManager messageBoxManager { get; set; } = default!;


    [Inject]
    AuthenticationStateProvider authProvider { get; set; } = default!;

    [Inject]
    HttpClient HttpClient { get; set; } = default!;

    [Inject]
    Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; } = default!;

    [Inject]
    EnumService EnumService { get; set; } = default!;
    [Inject]
    DateTimeService DateTimeService { get; set; } = default!;

    [Inject]
    IJSRuntime JsRuntime { get; set; } = default!;

    [Inject]
    private AuthStateMonitorService AuthMonitor { get; set; } = default!;
    [Inject]
    private ParametreService parametreler { get; set; } = default!;
    [Inject]
    NavigationManager Navigation { get; set; } = default!;

    [Inject]
    Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; } = default!;

    /// <summary>
    /// The reflective Send lookups and the grid callbacks all go through this service.
    /// </summary>
    [Inject]
    ApiService Api { get; set; } = default!;

    [Inject]
    LoadingManager LoadingManager { get; set; } = default!;


    [Inject]
    Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; } = default!;



    /// <summary>
    /// Layout açtığında kullanıcının sitdebarını kapalı olarak bırakıp bırakmayacağını kontrol eder.
    /// </summary>
    public bool SidebarMinimizeState;


    /// <summary>
    /// Runs before the first render, so KTHelper exists by the time OnAfterRender uses it.
    /// </summary>
    protected override void OnInitialized()
    {
        //Helper sınıfından KTThemeHelpers oluşturulup instance alındı.
        KTHelper = new Layout._Helpers.KTThemeHelpers(JS);

        //Keenthemes tarafından istenen attiributlar eklendi.
        KTHelper.addBodyAttribute("data-kt-app-page-loading", "on");

        //Locationchang eventine eklendi.
        NavigationManager.LocationChanged += OnLocationChanged;
    }

    /// <summary>
    /// Removes the handler added in OnInitialized so a disposed layout no longer receives
    /// navigation events.
    /// </summary>
    public void Dispose()
    {
        NavigationManager.LocationChanged -= OnLocationChanged;
    }

    /// <summary>
    /// Declared async void because it is an event handler; exceptions are caught here because an
    /// async void method has no task to carry them to a caller.
    /// </summary>
    private async void OnLocationChanged(object? sender, Microsoft.AspNetCore.Components.Routing.LocationChangedEventArgs args)
    {

        try
        {
            // After each navigation, scrolls to the top, re-initializes the page components and
            // marks the menu item for the new path; a relative path of orders/list is passed as
            // "/orders/list".
            await JS.InvokeVoidAsync("scrollTo", 0, 0);
            await JS.InvokeVoidAsync("KTComponents.init");
            await JS.InvokeVoidAsync("KTMenu.updateByLinkAttribute", "/" + NavigationManager.ToBaseRelativePath(args.Location));
        }
        catch (Exception)
        {
            // do nothing if the EventHandler doesn't get removed
        }
    }

    /// <summary>
    /// On the first render sets the layout attributes and classes of the document body.
    /// </summary>
    /// <param name="firstRender">Is it first render</param>
    protected override void OnAfterRender(bool firstRender)
    {

        // Holds the current HttpContext, not a cookie; when it is null the cookie check is skipped
        // and SidebarMinimizeState keeps its default false.
        var ClassesCookie = HttpContextAccessor.HttpContext;

        //First render operations
        if (firstRender)
        {
            // Only an exact, case-sensitive "on" in the sidebar_minimize_state cookie minimizes
            // the sidebar.
            if (ClassesCookie is not null)
            {


                //Sidebar state check from cookies
                SidebarMinimizeState = String.Equals(ClassesCookie.Request.Cookies["sidebar_minimize_state"], "on");
                if (SidebarMinimizeState is true)
                {
                    KTHelper.addBodyAttribute("data-kt-app-sidebar-minimize", "on");
                }

            }

            // These body attributes and the class are added on every first render, whatever the
            // cookie held.
            KTHelper.addBodyAttribute("data-kt-app-layout", "dark-sidebar");


            KTHelper.addBodyAttribute("data-kt-app-header-fixed", "false");
            KTHelper.addBodyAttribute("data-kt-app-sidebar-fixed", "true");
            KTHelper.addBodyAttribute("data-kt-app-sidebar-hoverable", "false");
            KTHelper.addBodyAttribute("data-kt-app-sidebar-push-header", "true");
            KTHelper.addBodyAttribute("data-kt-app-sidebar-push-toolbar", "true");
            KTHelper.addBodyAttribute("data-kt-app-sidebar-push-footer", "true");
            KTHelper.addBodyAttribute("data-kt-app-toolbar-enabled", "true");
            KTHelper.addBodyClass("app-default");


            // This method is synchronous, so these interop calls are started without being awaited
            // and none of them waits for the one before it.
            JS.InvokeVoidAsync("InitTooltips");
            JS.InvokeVoidAsync("KTModalUpgradePlan.init");
            JS.InvokeVoidAsync("KTCreateApp.init");
            JS.InvokeVoidAsync("KTModalUserSearch.init");
            JS.InvokeVoidAsync("KTModalNewTarget.init");
            JS.InvokeVoidAsync("KTAppSidebar.init");
            JS.InvokeVoidAsync("KTThemeMode.init");

            #region RemoveBodyAttr
            JS.InvokeVoidAsync("emptyBody");

            #endregion



            JS.InvokeVoidAsync("scrollTo", 0, 0);
            //Bayrak Alma Hatası
            JS.InvokeVoidAsync("KTComponents.init");
            // Does for the initial URL what OnLocationChanged does for later navigations, because
            // LocationChanged is not raised for the first page.
            JS.InvokeVoidAsync("KTMenu.updateByLinkAttribute", "/" + NavigationManager.ToBaseRelativePath(NavigationManager.Uri));


            //İlk yüklemede aramanın çalışmamasından dolayı firstrendera eklendi.
            JS.InvokeVoidAsync("KTLayoutSearch.init");


        }

    }
    /// <summary>
    /// Runs after OnAfterRender for the same render; all work here happens only after the first
    /// render.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await base.OnAfterRenderAsync(firstRender);
        if (firstRender)
        {

            // Waits 300 ms and then re-renders so the references captured during the first render,
            // such as IndexPage, are used by the second render.
            await Task.Delay(300);
            await InvokeAsync(StateHasChanged);

            // The token is checked again after the delay; without one it navigates to auth/login
            // without forcing a full page load.
            if (string.IsNullOrEmpty(((Client.Providers.CustomAuthStateProvider)authStateProvider).UserToken) )
            {
                
                Navigation.NavigateTo("auth/login", false);
            }else{
                // Prepare is awaited only when the WebsocketLayout reference was captured.
                if (wsLayout is not null)
                    await (wsLayout).Prepare();
            }
            
        }
    }


    /// <summary>
    /// Returns an empty string when there is no HttpContext; otherwise it prefers the
    /// CF-Connecting-IP header, then X-Forwarded-For, then the connection's remote address.
    /// </summary>
    protected string GetIpAddress()
    {
        var ipAddress = "";
        var context = HttpContextAccessor.HttpContext;
        if (context is not null)
        {
            if (context.Request.Headers.ContainsKey("CF-Connecting-IP"))
            {
                // Parse turns the header text into an IPAddress and back, giving its standard
                // string form; text that is not an address makes Parse throw.
                ipAddress = (System.Net.IPAddress.Parse(context.Request.Headers["CF-Connecting-IP"].ToString() ?? ""))
                    .ToString();
            }
            else if (context.Request.Headers.ContainsKey("X-Forwarded-For"))
            {
                // Takes the first comma-separated entry, so "A, B" yields "A"; an empty header
                // gives a single empty entry, and then Parse is skipped and "" is returned.
                ipAddress = context.Request.Headers["X-Forwarded-For"]
                   .ToString()
                   .Split(',')
                   .FirstOrDefault() ?? String.Empty;
                if (!String.IsNullOrEmpty(ipAddress))
                {
                    ipAddress = System.Net.IPAddress.Parse(ipAddress.Trim()).ToString();
                }
            }
            else
            {
                // Used when neither header is present; a missing connection or remote address
                // gives "".
                ipAddress = context.Connection?.RemoteIpAddress?.ToString() ?? "";
            }
        }
        return ipAddress;
    }

    }
}
#pragma warning restore 1591
