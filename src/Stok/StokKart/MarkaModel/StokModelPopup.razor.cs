/*
 * Shows a popup for creating or editing a stock model record, with a name, a brand picked from a
 * combo box, and a save button in the footer. The brand list is loaded once when the component
 * initializes. A caller then opens the popup through Init, which either starts a blank model or
 * fetches an existing record by id before showing it. Both inputs bind to the shared model field,
 * and Save sends that same object. Save checks the fields, sends an update when the model id is
 * non-zero and an insert otherwise, reports the saved id through ItemSaved and closes the popup.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Request;
using QUAVINEXModels.Nesneler;
using QUAVINEXModels.Utilities;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using System.Net;

namespace Client.Pages.Stok.StokKart.MarkaModel
{
    public class StokModelPopupComponent : ComponentBase
    {
        /// <summary>
        /// The record being edited. Init replaces the whole object, so the inputs pick up the new
        /// values on the next render. An id of 0 marks a record that has not been saved yet, which
        /// Save treats as an insert.
        /// </summary>
        StokModelModel model { get; set; } = new StokModelModel();
        /// <summary>
        /// These three references are filled by the reference captures in BuildRenderTree. They
        /// stay null until the first render, which is why later calls use null-conditional access.
        /// </summary>
        Client.Components.General.Popup popup;
        Client.Components.General.MessageBox MessageBox;
        Client.Components.General.ToastProvider Toast;
        /// <summary>
        /// Starts empty, so the combo box simply has no items if the brand load fails.
        /// </summary>
        List<StokMarkaModel> MarkaList { get; set; } = new List<StokMarkaModel>();

        /// <summary>
        /// Raised after a successful save with the record id: model.id for an update, or the id
        /// returned by the server for an insert.
        /// </summary>
        [Parameter]
        public EventCallback<int> ItemSaved { get; set; }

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
        private NavigationManager Navigation { get; set; }

        [Inject]
        private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }

        [Inject]
        private Client.Services.ApiService Api { get; set; }

        [Inject]
        private Client.Services.LoadingManager LoadingManager { get; set; }

        [Inject]
        private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        /// <summary>
        /// The render tree is built by hand. Each sequence number must stay fixed for its call site
        /// so the renderer's diffing can match frames between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Client.Components.General.Popup>(0);
            builder.AddComponentParameter(1, "HeaderText", (string)Localizer["modeltanimi"]);
            // Each input gets a Value, ValueChanged and ValueExpression triple, which gives
            // two-way binding. ValueChanged writes the edited value straight into model.
            builder.AddAttribute(2, "Body", (RenderFragment<IPopupElementInfo>)(context => body =>
            {
                body.OpenComponent<Client.Components.InputGroups.QUAVINEXInput<string>>(3);
                body.AddComponentParameter(4, "InfoTooltip", (string)Localizer["tooltip_stok_model_modeladi"]);
                body.AddComponentParameter(5, "Label", (string)Localizer["modeladi"]);
                body.AddComponentParameter(6, "DivCssClass", "align-items-center d-flex p-2");
                body.AddComponentParameter(7, "Value", model.adi);
                body.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => model.adi = value));
                body.AddComponentParameter(9, "ValueExpression", (Expression<Func<string>>)(() => model.adi));
                body.CloseComponent();

                // The combo box shows a brand's adi and stores its id. The value is int?, so null
                // means no brand has been chosen, and Save rejects that.
                body.OpenComponent<Client.Components.ComboBoxInput<StokMarkaModel, int?>>(11);
                body.AddComponentParameter(12, "Label", (string)Localizer["marka"]);
                body.AddComponentParameter(13, "InfoTooltip", (string)Localizer["tooltip_stok_model_marka"]);
                body.AddComponentParameter(14, "TextFieldName", "adi");
                body.AddComponentParameter(15, "ValueFieldName", "id");
                body.AddComponentParameter(16, "Data", (IEnumerable<StokMarkaModel>)MarkaList);
                body.AddComponentParameter(17, "DivCssClass", "align-items-center d-flex p-2");
                body.AddComponentParameter(18, "LabelCssClass", "col-4 text-start quavinex-default-input-text me-3");
                body.AddComponentParameter(19, "CssClass", "w-100 p-1");
                body.AddComponentParameter(20, "Value", model.marka_id);
                body.AddComponentParameter(21, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? value) => model.marka_id = value));
                body.AddComponentParameter(22, "ValueExpression", (Expression<Func<int?>>)(() => model.marka_id));
                body.CloseComponent();
            }));
            builder.AddAttribute(23, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => footer =>
            {
                footer.OpenComponent<Client.Components.General.QuavinexTooltipButton>(24);
                footer.AddComponentParameter(25, "Text", (string)Localizer["modelikaydet"]);
                // Wrapping Save in an EventCallback created on this component makes the component
                // re-render once the save finishes.
                footer.AddComponentParameter(26, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
                footer.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(27, value => popup = (Client.Components.General.Popup)value);
            builder.CloseComponent();

            builder.OpenComponent<Client.Components.General.MessageBox>(29);
            builder.AddComponentReferenceCapture(30, value => MessageBox = (Client.Components.General.MessageBox)value);
            builder.CloseComponent();

            builder.OpenComponent<Client.Components.General.ToastProvider>(32);
            builder.AddComponentReferenceCapture(33, value => Toast = (Client.Components.General.ToastProvider)value);
            builder.CloseComponent();
        }

        protected override async Task OnInitializedAsync()
        {
            // The list is replaced only when three things hold: the HTTP status is OK, DURUM
            // equals the success message, and ICERIK is non-null. In every other case MarkaList
            // stays as it was and no message is shown.
            var markalistresult = Api.Send<List<StokMarkaModel>>(EndPoints.MarkaGetList, null);
            if (markalistresult.Status == HttpStatusCode.OK)
            {
                if(markalistresult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                {
                    if(markalistresult.Response.ICERIK != null)
                    {
                        MarkaList = markalistresult.Response.ICERIK;
                    }
                }
            }
            await base.OnInitializedAsync();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

        }

        /// <summary>
        /// With no argument, this opens an empty form for a new record. With a value, it loads that
        /// record and opens the form only if the load succeeds.
        /// </summary>
        public async Task Init(int? markaid = null)
        {
            if(markaid == null)
            {
                model = new StokModelModel();
                await popup?.Show();
            }
            else
            {
                // The value is sent as the "id" query pair. If any check below fails, the popup
                // stays hidden and model keeps its previous content.
                var result = Api.Send<StokModelModel>(EndPoints.ModelGet, new (string, string)[] { ("id", markaid.ToString()) });
                if(result.Status == HttpStatusCode.OK)
                {
                    if(result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && result.Response.ICERIK != null)
                    {
                        model = result.Response.ICERIK;
                        await popup?.Show();
                    }
                }
            }
        }

        async Task Save()
        {
            // Fields are checked on the client before any request is sent. An empty name or a
            // missing brand shows an error toast and stops the save.
            if(string.IsNullOrEmpty(model.adi) || model.marka_id == null || model.marka_id == null)
            {
                Toast?.ShowError(Localizer["modelbilgilerinieksiksizdoldurun"]);
                return;
            }
            // A non-zero id means the record already exists on the server, so it is updated rather
            // than inserted.
            if(model.id != 0)
            {
                var result = Api.Send<bool>(EndPoints.ModelUpdate, model);
                if(result.Status == HttpStatusCode.OK)
                {
                    // For an update, the response content is a bool, and it must be true alongside
                    // the success status.
                    if(result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && result.Response.ICERIK)
                    {
                        Toast?.ShowSuccess(Localizer["modelbasariylaguncellendi"]);
                        if (ItemSaved.HasDelegate)
                        {
                            // The parent is notified before the popup closes, so any refresh it
                            // runs sees the saved data.
                            await ItemSaved.InvokeAsync(model.id);
                        }
                        popup?.Close();
                    }
                }
            }
            else
            {
                // An insert returns the new record's id. A value of 0 is treated as failure, so no
                // toast appears and the popup stays open.
                var result = Api.Send<int>(EndPoints.ModelInsert, model);
                if (result.Status == HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && result.Response.ICERIK != 0)
                    {
                        Toast?.ShowSuccess(Localizer["modelbasariylaeklendi"]);
                        if (ItemSaved.HasDelegate)
                        {
                            // The server-assigned id is passed on because model.id is still 0
                            // locally after an insert.
                            await ItemSaved.InvokeAsync(result.Response.ICERIK);
                        }
                        popup?.Close();
                    }
                }
            }
        }
    }
}
