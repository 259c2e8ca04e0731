using System.Collections.Generic;
using System.Threading.Tasks;
using Client.Components.General;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

namespace Client.Pages.Comps
{
    /// <summary>
    /// Popup listing the current user's login history. Nothing loads on render; a caller triggers
    /// Init, which fetches and reformats the entries and then opens the popup.
    /// </summary>
    public class LoginLogs : ComponentBase
    {
        [Inject]
        private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject]
        private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject]
        private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject]
        private Client.Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject]
        private AuthenticationStateProvider authProvider { get; set; }
        [Inject]
        private System.Net.Http.HttpClient HttpClient { get; set; }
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
        private NavigationManager Navigation { get; set; }
        [Inject]
        private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }
        [Inject]
        private Client.Services.ApiService Api { get; set; }
        [Inject]
        private Client.Services.LoadingManager LoadingManager { get; set; }
        [Inject]
        private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        protected Popup popup { get; set; }
        protected List<QUAVINEXModels.Models.BaseBussinesModels.AuthLogModel> data { get; set; } = new List<QUAVINEXModels.Models.BaseBussinesModels.AuthLogModel>();
        protected ToastProvider Toast { get; set; }
        protected DxGrid grid { get; set; }
        /// <summary>
        /// Needs this component to have rendered first, because popup and Toast are only set by
        /// reference capture. The popup opens only when the HTTP status is OK and DURUM equals the
        /// OK message. Any other outcome shows a toast and leaves the popup closed, using the
        /// localized generic error when MESAJ is null.
        /// </summary>
        public async Task Init()
        {
            var res = Api.Send<List<QUAVINEXModels.Models.BaseBussinesModels.AuthLogModel>>(Client.Utilities.EndPoints.DashboardGetAuthLog, null);
            if (res.Status == System.Net.HttpStatusCode.OK)
            {
                if (res.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.OK))
                {
                    // The list is replaced on every call, so the rewrite of loginCompName below
                    // never runs on an already rewritten value.
                    data = res.Response?.ICERIK ?? new List<QUAVINEXModels.Models.BaseBussinesModels.AuthLogModel>();
                    // Each raw browser string becomes a label such as "Google Chrome - Mobil"; a
                    // null or empty string becomes "Bilinmiyor".
                    foreach (var item in data)
                    {
                        var ua = item.loginCompName;
                        if (!string.IsNullOrEmpty(ua))
                        {
                            var fullName = "";
                            fullName += ParseBrowser(ua);
                            fullName += " - ";
                            fullName += ParseDeviceType(ua);
                            item.loginCompName = fullName;
                        }
                        else
                            item.loginCompName = "Bilinmiyor";
                    }
                    await popup?.Show();
                }
                else
                {
                    Toast?.ShowError(res.Response?.MESAJ ?? Localizer["birhataolustu"]);
                    return;
                }
            }
            else
                Toast?.ShowError(res.Response?.MESAJ ?? Localizer["birhataolustu"]);
        }
        /// <summary>
        /// Checks run in order and the first match wins. Edge and Opera user-agent strings also
        /// contain "Chrome", and Chrome strings contain "Safari", so the more specific tests must
        /// stay ahead. For example, a string holding both "Edg" and "Chrome" yields Microsoft Edge.
        /// </summary>
        private string ParseBrowser(string ua)
        {
            if (ua.Contains("Edg")) return "Microsoft Edge";
            if (ua.Contains("OPR") || ua.Contains("Opera")) return "Opera";
            if (ua.Contains("Chrome") && !ua.Contains("Chromium") && !ua.Contains("Edg")) return "Google Chrome";
            if (ua.Contains("Firefox")) return "Mozilla Firefox";
            if (ua.Contains("Safari") && !ua.Contains("Chrome")) return "Safari";
            if (ua.Contains("MSIE") || ua.Contains("Trident")) return "Internet Explorer";
            return "Bilinmiyor";
        }
        /// <summary>
        /// Case-insensitive substring match, so "iPad" and any "mobile" count as Mobil. Everything
        /// else, including unrecognized strings, is Masaüstü.
        /// </summary>
        private string ParseDeviceType(string ua)
        {
            var mobileRegex = @"Mobile|Android|iPhone|iPad";
            if (System.Text.RegularExpressions.Regex.IsMatch(ua, mobileRegex, System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                return "Mobil";
            return "Masaüstü";
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Popup>(0);
            builder.AddComponentParameter(1, "MinWidth", "40vw");
            builder.AddComponentParameter(2, "MinHeight", "20vh");
            builder.AddAttribute(3, "Body", (RenderFragment<IPopupElementInfo>)(context => body =>
            {
                body.OpenComponent<DxGrid>(4);
                // The grid reads data when the body renders, which is why Init assigns it before
                // calling Show.
                body.AddComponentParameter(5, "Data", (object)data);
                body.AddAttribute(6, "Columns", (RenderFragment)(columns =>
                {
                    columns.OpenComponent<DxGridDataColumn>(7);
                    columns.AddComponentParameter(8, "Caption", Localizer["tarih"].Value);
                    // FieldName must match the AuthLogModel property name exactly, since the grid
                    // binds by this string; renaming the property breaks the column.
                    columns.AddComponentParameter(9, "FieldName", "loginDate");
                    columns.AddComponentParameter(10, "DisplayFormat", "dd.MM.yyyy HH:mm:ss");
                    columns.CloseComponent();
                    columns.AddMarkupContent(11, "\r\n                ");
                    columns.OpenComponent<DxGridDataColumn>(12);
                    columns.AddComponentParameter(13, "Caption", Localizer["ip"].Value);
                    columns.AddComponentParameter(14, "FieldName", "loginIP");
                    columns.CloseComponent();
                    columns.AddMarkupContent(15, "\r\n                ");
                    columns.OpenComponent<DxGridDataColumn>(16);
                    columns.AddComponentParameter(17, "Caption", Localizer["bilgisayaradi"].Value);
                    columns.AddComponentParameter(18, "FieldName", "loginCompName");
                    columns.CloseComponent();
                }));
                body.AddComponentReferenceCapture(19, value => grid = (DxGrid)value);
                body.CloseComponent();
            }));
            builder.AddAttribute(20, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => footer =>
            {
                footer.OpenComponent<DxButton>(21);
                footer.AddComponentParameter(22, "RenderStyle", ButtonRenderStyle.Light);
                footer.AddComponentParameter(23, "Text", Localizer["kapat"].Value);
                footer.AddComponentParameter(24, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => popup?.Close()));
                footer.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(25, value => popup = (Popup)value);
            builder.CloseComponent();

            builder.AddMarkupContent(26, "\r\n\r\n\r\n");

            builder.OpenComponent<ToastProvider>(27);
            builder.AddComponentReferenceCapture(28, value => Toast = (ToastProvider)value);
            builder.CloseComponent();
        }
    }
}
