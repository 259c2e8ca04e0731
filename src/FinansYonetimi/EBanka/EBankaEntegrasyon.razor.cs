/*
 * Provides a tab page for setting up electronic banking integrations one bank at a time.
 * PopupClick loads one bank's settings into the shared model and opens the popup. Submit sends the
 * edited model back and closes the popup when the save succeeds. DownloadForm opens a
 * bank-specific document that it picks from model.ebankaid. Every API call goes through Api.Send
 * and is used without awaiting. The Banka getter and Submit count a call as successful only on
 * HTTP OK with DURUM equal to the Basarili message.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Models.Results;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

namespace Client.Pages.FinansYonetimi.EBanka
{
    using Components = global::Client.Components;
    public partial class EBankaEntegrasyon : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject]
        private IStringLocalizer<Components.Resources.Resource> Localizer { get; set; }

        [Inject]
        private Components.Utilities.PermissionManager permissionManager { get; set; }

        [Inject]
        private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

        [Inject]
        private Client.Services.MessageBoxManager messageBoxManager { get; set; }

        [Inject]
        private AuthenticationStateProvider authProvider { get; set; }

        [Inject]
        private HttpClient HttpClient { get; set; }

        [Inject]
        private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }

        [Inject]
        private Client.Services.EnumService EnumService { get; set; }

        [Inject]
        private Client.Services.DateTimeService DateTimeService { get; set; }

        [Inject]
        private IJSRuntime JsRuntime { get; set; }

        [Inject]
        private Client.Services.AuthStateMonitorService AuthMonitor { get; set; }

        [Inject]
        private Client.Services.ParametreService parametreler { get; set; }

        [Inject]
        NavigationManager Navigation { get; set; }

        [Inject]
        private Components.Utilities.ShortcutManager ShortcutManager { get; set; }

        [Inject]
        private Client.Services.ApiService Api { get; set; }

        [Inject]
        private Client.Services.LoadingManager LoadingManager { get; set; }

        [Inject]
        private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        /// <summary>
        /// PopupClick, Submit and DownloadForm share this model. Each successful PopupClick
        /// replaces it, so Submit and DownloadForm always act on the bank loaded most recently.
        /// </summary>
        protected EBankaEntegrasyonGetModel model { get; set; } = new EBankaEntegrasyonGetModel();

        public string Title { get; set; } = "E-Banka Entegrasyon";

        public string Id { get; set; } = "finansyonetimi_ebanka_ebankaentegrasyon";

        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.None;

        public ITabLayoutPage Parent { get; set; }

        public Guid GUID { get; set; }

        public bool SinglePage => true;

        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

        public Dictionary<string, object> PageParameters { get; set; }

        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }

        public bool FromPopup { get; set; }

        public string token { get; set; }

        /// <summary>
        /// Toast is not injected, and every call to it uses the null-conditional operator. While it
        /// is unset, success and error messages are skipped without any error.
        /// </summary>
        protected Client.Components.General.ToastProvider Toast { get; set; }

        protected bool IsPopupVisible { get; set; } = false;

        private List<BankaKartModel> banka;

        /// <summary>
        /// Each read of this getter sends a new request. A failed read keeps the list from the last
        /// successful read. For example, if the first read returns three banks and a later read
        /// fails, the later read still returns those three. If no read has ever succeeded, the
        /// getter caches and returns an empty list.
        /// </summary>
        protected virtual List<BankaKartModel> Banka
        {
            get
            {
                var bankaResult = Api.Send<List<BankaKartModel>>(EndPoints.BankaGetList);

                if (bankaResult.Status == System.Net.HttpStatusCode.OK)
                {
                    if (bankaResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                        banka = bankaResult.Response?.ICERIK ?? [];
                }

                return banka ?? (banka = []);
            }
        }

        protected override async Task OnInitializedAsync()
        {
            // Reads the UserSession entry from the browser's local storage. If the key is missing,
            // the token is null.
            token = await JsRuntime.InvokeAsync<string>("localStorage.getItem", "UserSession");

            await base.OnInitializedAsync();
        }

        private void PopupClick(EBANKA item)
        {
            // The bank is identified by its enum value, sent as an integer string in the id
            // parameter.
            var list = Api.Send<EBankaEntegrasyonGetModel>(EndPoints.EBankaGetEntegrasyon, ("id", ((int)item).ToString()));

            // Here success needs only HTTP OK and non-null ICERIK; unlike Submit, DURUM is not
            // checked.
            if (list.Status == System.Net.HttpStatusCode.OK && list.Response is not null && list.Response.ICERIK is not null)
            {
                IsPopupVisible = true;

                model = list.Response.ICERIK ?? new();
                return;
            }

            // Any failure, including a status other than OK, shows the server's MESAJ when there
            // is one and a localized generic message otherwise.
            Toast?.ShowError(list.Response?.MESAJ ?? Localizer["isleminizgerceklestirilemedilutfentekrardeneyiniz"]);
        }

        protected void Submit()
        {

            // Sends the whole model. On failure the popup stays open with the user's edits intact,
            // so the user can try again.
            var result = Api.Send<bool>(EndPoints.EBankaUpdateEntegrasyon, model);

            if (result.Status == System.Net.HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
                    IsPopupVisible = false;
                    return;
                }
            }

            Toast?.ShowError(result.Response?.MESAJ ?? Localizer["isleminizgerceklestirilemedilutfentekrardeneyiniz"]);
        }

        protected void DownloadForm()
        {
            string filename = "";

            // Banks not listed below leave filename empty, and then nothing is opened.
            switch ((EBANKA)model.ebankaid!)
            {
                case EBANKA.AKBANK:
                    filename = "AKBANK.xls";
                    break;
                case EBANKA.VAKIFKATILIM:
                    filename = "VAKIFKATILIM.docx";
                    break;
                case EBANKA.TURKIYEFINANS:
                    filename = "TURKIYEFINANS.docx";
                    break;
                case EBANKA.ALBARAKA:
                    filename = "ALBARAKA.docx";
                    break;

                case EBANKA.KUVEYTTURK:
                    filename = "KUVEYTTURK.docx";
                    break;
            }

            if (filename != "")
                JsRuntime.InvokeVoidAsync("open", "assets/media/ebankadocs/" + filename);
        }

        public void Dispose()
        {
        }
    }
}
