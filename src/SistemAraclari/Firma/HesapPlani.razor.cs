/*
 * Renders a popup that sets up the account plan for the signed-in company, either by creating a
 * new one or by copying one from another company, and reports the result through toasts. Init
 * awaits a warning message box and then opens the popup. The footer's transfer button calls
 * Submit, which picks an API endpoint from the mode held in tur. BuildRenderTree builds the popup,
 * toast provider and message box by hand and captures each into a property, so the other methods
 * only reach them after the first render.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using BYMModels.Enums;
using BYMModels.Models.Api;
using BYMModels.Utilities;
using Microsoft.Extensions.Localization;
using ApiEndPoints = Client.Utilities.EndPoints;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Utilities;
using Client.Services;
using Client.Components;


namespace Client.Pages.SistemAraclari.Firma
{
    public class HesapPlani : ComponentBase
    {
        [Inject]
        private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }

        [Inject]
        private PermissionManager permissionManager { get; set; }

        [Inject]
        private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

        [Inject]
        private MessageBoxManager messageBoxManager { get; set; }

        [Inject]
        private AuthenticationStateProvider authProvider { get; set; }

        [Inject]
        private HttpClient HttpClient { get; set; }

        [Inject]
        private TabLayoutManager TabPageManager { get; set; }

        [Inject]
        private EnumService EnumService { get; set; }

        [Inject]
        private DateTimeService DateTimeService { get; set; }

        [Inject]
        private IJSRuntime JsRuntime { get; set; }

        [Inject]
        private AuthStateMonitorService AuthMonitor { get; set; }

        [Inject]
        private ParametreService parametreler { get; set; }

        [Inject]
        private NavigationManager Navigation { get; set; }

        [Inject]
        private ShortcutManager ShortcutManager { get; set; }

        [Inject]
        private ApiService Api { get; set; }

        [Inject]
        private LoadingManager LoadingManager { get; set; }

        [Inject]
        private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Toast, MessageBox and popup are assigned by the reference captures at the end of
        /// BuildRenderTree, so they stay null until the first render, which is why Toast and popup
        /// are called with null-conditional access.
        /// </summary>
        protected ToastProvider Toast { get; set; }
        protected MessageBox MessageBox { get; set; }
        protected Popup popup { get; set; }
        /// <summary>
        /// Mode selector matching the combo box keys: 1 creates a new plan, 2 copies one from
        /// selected_firma. With any other value Submit does nothing.
        /// </summary>
        protected int tur { get; set; } = 1;
        /// <summary>
        /// Only set from the company select box, which renders only in mode 2. It keeps its value
        /// if the user switches back to mode 1.
        /// </summary>
        protected int? selected_firma { get; set; } = null;
        public async Task Init()
        {
            // The popup opens only after the awaited warning call completes, so the notice always
            // comes before the form.
            await MessageBox?.ShowWarning(Localizer["hesapplanisilemlerisuangirisyaptiginizifirmayauygulanacaktir"], "Uyarı");
            popup?.Show();
        }

        /// <summary>
        /// Api.Send is called synchronously and returns a Status and a Response. Success needs both
        /// HTTP OK and a DURUM equal to the message for NUMARATOR.Basarili. Any other outcome shows
        /// the server's MESAJ, or the localized fallback when there is no response.
        /// </summary>
        protected void Submit()
        {
            if (tur == 1)
            {
                var res = Api.Send<bool>(ApiEndPoints.HesapPlaniOlustur);
                if (res.Status == System.Net.HttpStatusCode.OK)
                {
                    if (res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                    {
                        Toast?.ShowSuccess(Localizer["hesapplaniolusturuldu"]);
                        // Returning here skips the error toast below, which would otherwise also
                        // fire after a success.
                        return;
                    }
                }

                Toast?.ShowError(res.Response?.MESAJ ?? Localizer["birhataolustu"]);
            }
            else if (tur == 2)
            {
                // When selected_firma is null, Nullable ToString yields an empty string, so the
                // firma parameter is sent empty.
                var res = Api.Send<bool>(ApiEndPoints.HesapPlaniKopyala, ("firma", selected_firma.ToString()));
                if (res.Status == System.Net.HttpStatusCode.OK)
                {
                    if (res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                    {
                        Toast?.ShowSuccess("Hesap planı kopyalandı.");
                        return;
                    }
                }

                Toast?.ShowError(res.Response?.MESAJ ?? Localizer["birhataolustu"]);
            }
        }

        /// <summary>
        /// Sequence numbers are fixed per source position so Blazor's diff can match frames between
        /// renders. Reusing or reordering them would break that matching.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Popup>(0);
            builder.AddComponentParameter(1, "HeaderText", Localizer["hesapplani"].Value);
            // The popup context argument is not used. The body only reads this component's tur and
            // selected_firma.
            builder.AddComponentParameter(2, "Body", (RenderFragment<IPopupElementInfo>)(popupContext => body =>
            {
                body.OpenElement(3, "div");
                body.AddAttribute(4, "class", "col-12 p-1");

                body.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int>>(5);
                body.AddComponentParameter(6, "AllowSearch", false);
                body.AddComponentParameter(7, "LabelCssClass", "d-none");
                body.AddComponentParameter(8, "ValueFieldName", "Key");
                body.AddComponentParameter(9, "TextFieldName", "Value");
                // The dictionary's keys 1 and 2 become the combo box values through ValueFieldName
                // "Key", and its localized strings are shown through TextFieldName "Value".
                body.AddComponentParameter(10, "Data", (IEnumerable<KeyValuePair<int, string>>)new Dictionary<int, string>
                {
                    { 1, Localizer["yeniolustur"] },
                    { 2, Localizer["olanfirmadanaktar"] }
                });
                body.AddComponentParameter(11, "DivCssClass", "align-items-center d-flex mb-0 p-2 w-100");
                body.AddComponentParameter(12, "CssClass", "w-100 p-1 d-flex");
                body.AddComponentParameter(13, "Value", tur);
                // The callback is bound to this component, so changing the mode re-renders it.
                // Picking key 2 sets tur to 2 and makes the company box below appear.
                body.AddComponentParameter(14, "ValueChanged", EventCallback.Factory.Create<int>(this, value => { tur = value; }));
                // ValueExpression lets the input identify the bound field, as Blazor's two-way
                // binding does.
                body.AddComponentParameter(15, "ValueExpression", (Expression<Func<int>>)(() => tur));
                body.CloseComponent();

                if (tur == 2)
                {
                    body.OpenComponent<BYMSelectBoxInput<QUAVINEXModels.Models.Api.FirmaModel>>(16);
                    body.AddComponentParameter(17, "InfoTooltip", Localizer["tooltip_sistemaraclari_hesapplani_firma"].Value);
                    body.AddComponentParameter(18, "Label", Localizer["firma"].Value);
                    body.AddComponentParameter(19, "Value", selected_firma);
                    body.AddComponentParameter(20, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { selected_firma = value; }));
                    body.CloseComponent();
                }

                body.CloseElement();
            }));
            builder.AddComponentParameter(21, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(popupContext => footer =>
            {
                footer.OpenComponent<DxButton>(22);
                footer.AddComponentParameter(23, "RenderStyle", ButtonRenderStyle.Primary);
                footer.AddComponentParameter(24, "CssClass", "btn btn-light-primary btn-sm me-2");
                footer.AddComponentParameter(25, "Text", Localizer["aktar"].Value);
                // Submit is synchronous, so the API calls and toasts finish within this click
                // handler.
                footer.AddComponentParameter(26, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => Submit()));
                footer.CloseComponent();
                footer.AddMarkupContent(27, "\r\n        ");
                footer.OpenComponent<DxButton>(28);
                footer.AddComponentParameter(29, "RenderStyle", ButtonRenderStyle.Primary);
                footer.AddComponentParameter(30, "CssClass", "btn btn-light-danger btn-sm");
                footer.AddComponentParameter(31, "Text", Localizer["kapat"].Value);
                // Only closes the popup and leaves tur and selected_firma as they are for the next
                // time it opens.
                footer.AddComponentParameter(32, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() => popup?.Close())));
                footer.CloseComponent();
            }));
            // After this capture Init can show the popup. A call to Init before the first render
            // finds popup null and skips Show.
            builder.AddComponentReferenceCapture(33, value => popup = (Popup)value);
            builder.CloseComponent();
            builder.AddMarkupContent(34, "\r\n\r\n\r\n");

            // The toast provider and message box are rendered outside the popup, so they stay
            // available while it is closed.
            builder.OpenComponent<ToastProvider>(35);
            builder.AddComponentReferenceCapture(36, value => Toast = (ToastProvider)value);
            builder.CloseComponent();
            builder.AddMarkupContent(37, "\r\n");

            builder.OpenComponent<MessageBox>(38);
            builder.AddComponentReferenceCapture(39, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();
        }
    }
}
