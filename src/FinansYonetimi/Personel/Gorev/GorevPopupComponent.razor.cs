/*
 * Blazor component that renders a modal popup with code and name inputs, a save button and a toast
 * area. The parent calls Init with an optional id: without one it shows a blank model, with one it
 * loads the record from the API and shows the popup only if the response reports success and
 * carries content. The inputs bind two-way to the shared item field, so edits land on the model
 * that Save sends. Save checks the name, sends an update when the model id is nonzero and an
 * insert otherwise, and on success shows a toast, raises ItemSaved with the record id and closes
 * the popup.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;

namespace Client.Pages.FinansYonetimi.Personel.Gorev
{
    public class GorevPopupComponent : ComponentBase
    {
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = default!;
        [Inject] private PermissionManager permissionManager { get; set; } = default!;
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = default!;
        [Inject] private MessageBoxManager messageBoxManager { get; set; } = default!;
        [Inject] private AuthenticationStateProvider authProvider { get; set; } = default!;
        [Inject] private HttpClient HttpClient { get; set; } = default!;
        [Inject] private TabLayoutManager TabPageManager { get; set; } = default!;
        [Inject] private EnumService EnumService { get; set; } = default!;
        [Inject] private DateTimeService DateTimeService { get; set; } = default!;
        [Inject] private IJSRuntime JsRuntime { get; set; } = default!;
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; } = default!;
        [Inject] private ParametreService parametreler { get; set; } = default!;
        [Inject] private NavigationManager Navigation { get; set; } = default!;
        [Inject] private ShortcutManager ShortcutManager { get; set; } = default!;
        [Inject] private ApiService Api { get; set; } = default!;
        [Inject] private LoadingManager LoadingManager { get; set; } = default!;
        [Inject] private IKTTheme KTTheme { get; set; } = default!;

        /// <summary>
        /// Init replaces this model as a whole, and the input bindings read it again on each
        /// render, so a new instance shows up after the next render.
        /// </summary>
        private GorevModel item { get; set; } = new GorevModel();
        /// <summary>
        /// Set by the reference capture during rendering, so it stays null until the first render
        /// has happened.
        /// </summary>
        private Popup? popup;
        /// <summary>
        /// Filled by its own reference capture, which is why every toast call uses the
        /// null-conditional operator.
        /// </summary>
        private ToastProvider? Toast;

        /// <summary>
        /// Receives the existing id after an update and the id returned by the API after an insert.
        /// </summary>
        [Parameter]
        public EventCallback<int> ItemSaved { get; set; } = new();

        /// <summary>
        /// The sequence numbers are fixed constants, which lets the renderer diff each frame by
        /// position.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Popup>(0);
            builder.AddComponentParameter(1, "HeaderText", "Görev Tanımı");
            // The popup context argument is not used, and the body reads only the item field.
            builder.AddAttribute(2, "Body", (RenderFragment<IPopupElementInfo>)(context => bodyBuilder =>
            {
                bodyBuilder.OpenComponent<QUAVINEXInput<string>>(3);
                bodyBuilder.AddComponentParameter(4, "Tooltip", (string)Localizer["tooltip_gorevpopup_gorevkodu"]);
                bodyBuilder.AddComponentParameter(5, "Label", (string)Localizer["gorevkodu"]);
                bodyBuilder.AddComponentParameter(6, "CssClass", "align-items-center d-flex p-2");
                bodyBuilder.AddComponentParameter(7, "Value", item.kod);
                // The callback writes straight into item.kod, and ValueExpression gives the input
                // component the field identity it uses for binding.
                bodyBuilder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, value => item.kod = value));
                bodyBuilder.AddComponentParameter(9, "ValueExpression", (Expression<Func<string>>)(() => item.kod));
                bodyBuilder.CloseComponent();
                bodyBuilder.AddMarkupContent(10, "\r\n        ");
                bodyBuilder.OpenComponent<QUAVINEXInput<string>>(11);
                bodyBuilder.AddComponentParameter(12, "Tooltip", (string)Localizer["tooltip_gorevpopup_gorevadi"]);
                bodyBuilder.AddComponentParameter(13, "Label", (string)Localizer["gorevadi"]);
                bodyBuilder.AddComponentParameter(14, "CssClass", "align-items-center d-flex p-2");
                bodyBuilder.AddComponentParameter(15, "Value", item.adi);
                bodyBuilder.AddComponentParameter(16, "ValueChanged", EventCallback.Factory.Create<string>(this, value => item.adi = value));
                bodyBuilder.AddComponentParameter(17, "ValueExpression", (Expression<Func<string>>)(() => item.adi));
                bodyBuilder.CloseComponent();
            }));
            builder.AddAttribute(18, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => footerBuilder =>
            {
                footerBuilder.OpenComponent<QuavinexTooltipButton>(19);
                footerBuilder.AddComponentParameter(20, "Text", (string)Localizer["gorevikaydet"]);
                footerBuilder.AddComponentParameter(21, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
                footerBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(22, value => popup = (Popup)value);
            builder.CloseComponent();
            builder.AddMarkupContent(23, "\r\n\r\n");
            builder.OpenComponent<ToastProvider>(24);
            builder.AddComponentReferenceCapture(25, value => Toast = (ToastProvider)value);
            builder.CloseComponent();
        }

        public async Task Init(int? id = null)
        {
            // A missing id means a new entry, so no request is made and a fresh model is shown.
            if (id == null)
            {
                item = new GorevModel();
                await popup?.Show();
                return;
            }

            var result = Api.Send<GorevModel>(EndPoints.GorevGet, new[] { ("id", id.ToString()) });

            // All three conditions must hold: HTTP 200, a DURUM equal to the success message text,
            // and non-null content. If any fails, the method returns without showing the popup or
            // any message.
            if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili) && result.Response.ICERIK != null)
            {
                item = result.Response.ICERIK;
                await popup?.Show();
            }
        }

        private async Task Save()
        {
            // Only the name is required, so an empty code still gets through to the API.
            if (string.IsNullOrEmpty(item.adi))
            {
                Toast?.ShowError(Localizer["gorevbilgilerinieksiksizdoldurunuz"]);
                return;
            }

            // A nonzero id marks a record that was loaded through Init, so it is sent as an
            // update.
            if (item.id != 0)
            {
                var result = Api.Send<bool>(EndPoints.GorevUpdate, item);
                // The update succeeds only when the API also returns true in ICERIK; a false
                // result leaves the popup open with no toast.
                if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili) && result.Response.ICERIK)
                {
                    Toast?.ShowSuccess(Localizer["gorevbasarilaguncellendi"]);
                    // The HasDelegate check skips the callback when the parent has not bound
                    // ItemSaved.
                    if (ItemSaved.HasDelegate)
                        await ItemSaved.InvokeAsync(item.id);
                    // The callback is awaited before the popup closes, so the parent's handler
                    // finishes first.
                    popup?.Close();
                }
            }
            else
            {
                var result = Api.Send<int>(EndPoints.GorevInsert, item);
                // The insert returns the new record id, and an id of 0 counts as failure, so the
                // popup stays open.
                if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili) && result.Response.ICERIK != 0)
                {
                    Toast?.ShowSuccess(Localizer["gorevbasarilaeklendi"]);
                    if (ItemSaved.HasDelegate)
                        await ItemSaved.InvokeAsync(result.Response.ICERIK);
                    // The model is not reset here; the next Init call replaces it.
                    popup?.Close();
                }
            }
        }
    }
}
