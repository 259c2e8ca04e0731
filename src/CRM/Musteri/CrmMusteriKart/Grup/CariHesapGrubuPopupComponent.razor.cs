/*
 * Shows a popup form for entering a customer account group's name and rate, built directly as a
 * render tree. A parent calls Init with a name: null opens an empty form, otherwise the group is
 * fetched by that name and loaded into the shared item field when the call succeeds. Both inputs
 * write straight into item, so Save always sends whatever is currently on screen. Save requires
 * both fields, posts item to the insert endpoint, and on a true result shows a toast, raises
 * ItemSaved and closes the popup. The popup and toast references exist only after the first
 * render.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Utilities;
using Client.Models.Results;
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

namespace Client.Pages.CRM.Musteri.CrmMusteriKart.Grup
{

    public class CariHesapGrubuPopupComponent : ComponentBase
    {
        
        [Inject] private IStringLocalizer<Components.Resources.Resource> Localizer { get; set; }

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

        Popup popup { get; set; }

        ToastProvider Toast { get; set; }

        [Parameter] public EventCallback<bool> ItemSaved { get; set; }

        /// <summary>
        /// Single working model shared by the inputs, Init and Save; Init replaces it rather than
        /// editing it.
        /// </summary>
        CariHesapGrubuModel item { get; set; } = new();

        ApiRequestOption InsertOption { get; set; } = EndPoints.CariHesapGrubuInsert;

        ApiRequestOption GetOption { get; set; } = EndPoints.CariHesapGrubuGet;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The integer arguments are render-tree sequence numbers used by Blazor's diffing;
            // they must stay fixed and ascending in source order when lines are added or removed.
            builder.OpenComponent<Popup>(0);
            builder.AddComponentParameter(1, "HeaderText", "Cari Grup Tanımı");
            builder.AddAttribute(2, "Body", (RenderFragment<IPopupElementInfo>)(context => body =>
            {
                body.OpenComponent<QUAVINEXInput<string>>(3);
                body.AddComponentParameter(4, "Tooltip", (string)Localizer["tooltip_finans_cari_carihesapgrubu_hesapgrubuadi"]);
                body.AddComponentParameter(5, "Label", (string)Localizer["hesapgrubuadi"]);
                body.AddComponentParameter(6, "CssClass", "align-items-center d-flex p-2");
                // Value and ValueChanged together form a two-way binding: the input shows item.adi
                // and writes every change back into it.
                body.AddComponentParameter(7, "Value", item.adi);
                body.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, value => item.adi = value));
                // ValueExpression tells the input which model member it is bound to, which Blazor
                // form components use to build the field identifier.
                body.AddComponentParameter(9, "ValueExpression", (Expression<Func<string>>)(() => item.adi));
                body.CloseComponent();
                body.AddMarkupContent(10, "\r\n        ");
                body.OpenComponent<QUAVINEXInput<double?>>(11);
                body.AddComponentParameter(12, "Tooltip", (string)Localizer["tooltip_finans_cari_carihesapgrubu_hesapgrubuorani"]);
                body.AddComponentParameter(13, "Label", (string)Localizer["hesaogrubuorani"]);
                body.AddComponentParameter(14, "CssClass", "align-items-center d-flex p-2");
                // Rate is a nullable double, so an untouched field stays null rather than 0.
                body.AddComponentParameter(15, "Value", item.oran);
                body.AddComponentParameter(16, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => item.oran = value));
                body.AddComponentParameter(17, "ValueExpression", (Expression<Func<double?>>)(() => item.oran));
                body.CloseComponent();
            }));
            builder.AddAttribute(18, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => footer =>
            {
                footer.OpenComponent<QuavinexTooltipButton>(19);
                footer.AddComponentParameter(20, "Text", (string)Localizer["grubukaydet"]);
                footer.AddComponentParameter(21, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
                footer.CloseComponent();
            }));
            // Reference capture fills popup once the Popup component renders; Init and Save reach
            // it only through this field.
            builder.AddComponentReferenceCapture(22, value => popup = (Popup)value);
            builder.CloseComponent();
            builder.AddMarkupContent(23, "\r\n\r\n");
            builder.OpenComponent<ToastProvider>(24);
            builder.AddComponentReferenceCapture(25, value => Toast = (ToastProvider)value);
            builder.CloseComponent();
        }

        public async Task Init(string? adi)
        {
            if (adi == null)
            {

                // A fresh model clears values left over from a previous edit before the empty form
                // is shown.
                item = new();
                await popup?.Show();

            }
            else
            {
                RequestResultModel<CariHesapGrubuModel> result = Api.Send<CariHesapGrubuModel>(GetOption, ("adi", adi));
                // Both the HTTP status and the response's DURUM text must match; an OK status
                // carrying a non-ok DURUM is treated as failure and item keeps its previous
                // contents.
                if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(EnResponseDurum.ok))
                {
                    // An ok response with no ICERIK falls back to an empty model, so the inputs
                    // never bind to null.
                    item = result.Response?.ICERIK != null ? result.Response.ICERIK : new();
                }

                // The popup opens whether or not the fetch succeeded.
                await popup?.Show();
            }
        }

        private async Task Save()
        {
            // Nullable<double>.ToString returns an empty string when there is no value, so this
            // catches a missing rate; a rate of 0 gives "0" and passes.
            if (String.IsNullOrEmpty(item.adi) || String.IsNullOrEmpty(item.oran.ToString()))
            {
                Toast?.ShowError(Localizer["hesapgrububilgilerinieksiksizdoldurunuz"]);
                return;
            }

            RequestResultModel<bool> result = Api.Send<bool>(InsertOption, item);
            // Success also needs ICERIK to be true; any failed condition shows no message and the
            // popup stays open with the entered values.
            if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(EnResponseDurum.ok) && result.Response.ICERIK)
            {
                Toast?.ShowSuccess(Localizer["hesapgrububasarilyaeklendi"]);
                if (ItemSaved.HasDelegate)
                {
                    // ICERIK is known to be true here, so listeners always receive true.
                    await ItemSaved.InvokeAsync(result.Response.ICERIK);
                }
                popup?.Close();
            }
        }


    }
}
