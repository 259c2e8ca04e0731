/*
 * Defines a popup for entering one group name and sending it to the server as a new record. The
 * render tree is written out by hand: a text input two-way bound to the item field, a footer
 * button wired to Save, and a toast provider for messages. A caller fills the input and opens the
 * popup through Init. Save checks the text, posts it, and on a confirmed insert shows success,
 * raises ItemSaved and closes the popup.
 */
using Client.Components.General;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using Starterkit._keenthemes.libs;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;
using Client.Components.InputGroups;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Utilities;

namespace Client.Pages.CRM.Musteri.CrmMusteriKart.Grup
{
    public class CariHesapTuruPopupComponent : ComponentBase
    {
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = null!;

        [Inject] private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject] private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private Client.Services.MessageBoxManager messageBoxManager { get; set; }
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

        [Parameter]
        public EventCallback<bool> ItemSaved { get; set; }

        #region Değişenler

        Popup? popup { get; set; }

        /// <summary>
        /// Holds the text being edited; the input reads it through Value and writes it back through
        /// ValueChanged, so Save always sees the latest typed value.
        /// </summary>
        string item { get; set; } = "";
        ToastProvider? Toast { get; set; }
        /// <summary>
        /// Request descriptor used by Save to post the new name under the "adi" key.
        /// </summary>
        ApiRequestOption InsertOption { get; set; } = EndPoints.CariHesapTuruInsert;
        ApiRequestOption GetOption { get; set; } = EndPoints.CariHesapTuruGet;
        #endregion

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The sequence numbers 0 to 17 are fixed per source position so Blazor's diffing can
            // match frames between renders; they must stay unique and in increasing order.
            builder.OpenComponent<Popup>(0);
            builder.AddComponentParameter(1, "HeaderText", "Cari Grup Tanımı");
            builder.AddAttribute(2, "Body", (RenderFragment<IPopupElementInfo>)(context => body =>
            {
                body.OpenComponent<QUAVINEXInput<string>>(3);
                body.AddComponentParameter(4, "Tooltip", Localizer["tooltip_finans_cari_carihesapturu_hesapturuadi"].Value);
                body.AddComponentParameter(5, "Label", Localizer["hesapturuadi"].Value);
                body.AddComponentParameter(6, "CssClass", "align-items-center d-flex p-2");
                body.AddComponentParameter(7, "Value", item);
                body.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, new Action<string>(value => item = value)));
                // The expression points at the item field itself, which input components use to
                // identify the bound field, for example in validation.
                body.AddComponentParameter(9, "ValueExpression", (Expression<Func<string>>)(() => item));
                body.CloseComponent();
            }));
            builder.AddAttribute(10, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => footer =>
            {
                footer.OpenComponent<QuavinexTooltipButton>(11);
                footer.AddComponentParameter(12, "Text", Localizer["grubukaydet"].Value);
                footer.AddComponentParameter(13, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
                footer.CloseComponent();
            }));
            // Captured references are only set once the popup and toast have been rendered, so
            // popup and Toast are null before the first render.
            builder.AddComponentReferenceCapture(14, value => popup = (Popup)value);
            builder.CloseComponent();
            builder.AddMarkupContent(15, "\r\n\r\n");
            builder.OpenComponent<ToastProvider>(16);
            builder.AddComponentReferenceCapture(17, value => Toast = (ToastProvider)value);
            builder.CloseComponent();
        }

        #region Gelenler

        /// <summary>
        /// Passing null opens the popup with an empty input; any other string preloads it, for
        /// example Init("Retail") shows "Retail" ready to edit.
        /// </summary>
        public async Task Init(string? adi)
        {
            if (adi == null)
            {
                item = "";
                await popup?.Show();
            }

            else
            {
                item = adi;
                await popup?.Show();
            }

        }
        #endregion
        private async Task Save()
        {
            // An empty or null name stops the save with an error toast and leaves the popup open
            // for correction.
            if (string.IsNullOrEmpty(item))
            {
                Toast?.ShowError(Localizer["hesapturubilgilerinieksiksizdoldurunuz"]);
                return;
            }

            // The call is synchronous and returns the whole result model, holding the HTTP status
            // and the server's DURUM and ICERIK fields.
            RequestResultModel<bool> response = Api.Send<bool>(InsertOption, ("adi", item!));

            if (response.Status is System.Net.HttpStatusCode.OK)
            {
                // Success needs both the status text for NUMARATOR.Kayıt_eklendi and a true
                // ICERIK; any other outcome, including a non-OK status, shows no message and keeps
                // the popup open.
                if (response.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(NUMARATOR.Kayıt_eklendi) && response.Response?.ICERIK == true)
                {
                    Toast?.ShowSuccess(Localizer["hesapturubasariylaeklendi"]);
                   
                    // Listeners are only notified when a parent actually bound ItemSaved, and this
                    // happens before the popup closes.
                    if (ItemSaved.HasDelegate)
                    {
                        await ItemSaved.InvokeAsync(response.Response.ICERIK);
                    }

                    popup?.Close();

                }
            }

            
        }
    }
}
