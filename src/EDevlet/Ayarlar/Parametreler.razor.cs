/*
 * Loads the E-Devlet parameter list from the API when the tab page is created, keeps it in one
 * protected list, and posts that same list to an update endpoint when the footer save button is
 * clicked. OnInitialized builds that footer, so the save button and its link to Submit exist only
 * after initialization. Both calls count a response as successful only when the HTTP status is OK
 * and DURUM equals the message for NUMARATOR.NORMAL_DONUS. Other outcomes are reported as toast
 * errors.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Net;

namespace Client.Pages.EDevlet.Ayarlar
{
    public partial class Parametreler : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        /// <summary>
        /// Not marked for injection. Every use goes through ?., so while this is unset, no toast is
        /// shown and failures pass silently.
        /// </summary>
        protected ToastProvider Toast { get; set; }
       
     
        /// <summary>
        /// Shared by load and save. Submit posts whatever this holds, which is the empty list from
        /// this initializer until a load succeeds.
        /// </summary>
        protected List<EBelgeParametreModel> list = new List<EBelgeParametreModel>();
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {

            // Send is not awaited and its result is read at once, so this method runs to
            // completion synchronously.
            var result = Api.Send<List<EBelgeParametreModel>>(EndPoints.EDevletParametreList);

            if (result.Status == HttpStatusCode.OK)
            {
                // A null ICERIK is treated as a failure, so the list is never set to null. On any
                // failure, the previous contents stay in place.
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.NORMAL_DONUS) && result.Response.ICERIK != null)
                {
                    list = result.Response.ICERIK;
                }
                else
                {
                    Toast?.ShowError(Localizer["parametreleryuklenemedi"]);
                }
            }
            else
            {
                Toast?.ShowError(Localizer["parametreleryuklenemedi"]);
            }
        }

        protected void Submit()
        {
            // The whole list is posted, not only the entries that changed.
            var result = Api.Send<bool>(EndPoints.EDevletParametreUpdate, list);

            if (result.Status == HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.NORMAL_DONUS))
                {
                    Toast?.ShowSuccess(Localizer["parametrelerbasariylaguncellendi"]);
                }
                else
                {
                    // Shows the server's own message when there is one. Falls back to the
                    // localized text when Response or MESAJ is null.
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["parametrelerguncellenemedi"]);
                }
            }
            else
            {
                // On a non-OK status the same fallback applies, so a body that still carries MESAJ
                // is shown as-is.
                Toast?.ShowError(result.Response?.MESAJ ?? Localizer["parametrelerguncellenemedi"]);
            }
        }

        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private IKTTheme KTTheme { get; set; }

        public string Title { get; set; } = "E-Devlet Parametreleri";
        public string Id { get; set; } = "edevlet_parametre";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.None;
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// Fixed to true; there is no setter.
        /// </summary>
        public bool SinglePage { get { return true; } }
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }

        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }
        public bool FromPopup { get; set; }

        protected override void OnInitialized()
        {
            Title = Localizer["edevletparametleri"];
            // Builds the footer by hand: a div holding a single QuavinexTooltipButton. The context
            // argument is not used. Sequence numbers 0 to 7 are constants, because render tree
            // diffing needs each position to keep a stable sequence value.
            _footerFragment = (context) => builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                builder.OpenComponent<QuavinexTooltipButton>(2);
                builder.AddAttribute(3, "TooltipText", "Kaydet");
                builder.AddAttribute(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddAttribute(5, "IconCssClass", "fas fa-save fs-4");
                // Created with this component as receiver, so Blazor rerenders it after Submit
                // runs.
                builder.AddAttribute(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Submit));
                builder.AddAttribute(7, "Permission", "EDevlet.Parametreler.Duzenle");
                builder.CloseComponent();
                builder.CloseElement();
            };

            base.OnInitialized();
        }


        /// <summary>
        /// Empty: the component holds nothing that needs releasing.
        /// </summary>
        public void Dispose() { }



    }
}
