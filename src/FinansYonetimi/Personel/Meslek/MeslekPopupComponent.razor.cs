/*
 * Blazor component that shows a popup form for one profession record, with a code and a name, next
 * to a toast area. Init prepares the shared item, either a new model or one loaded by id through
 * the API, and then opens the popup. The two inputs read and write that same item. Save checks it,
 * then calls update or insert depending on its id, shows a toast, raises ItemSaved and closes the
 * popup. The popup and toast references are only set after the component has rendered, so every
 * use of them is null-checked.
 */
using System;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Starterkit._keenthemes.libs;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Client.Components.Resources;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;

namespace Client.Pages.FinansYonetimi.Personel.Meslek
{
    public class MeslekPopupComponent : ComponentBase
    {
        /// <summary>
        /// The render tree is built by hand with fixed sequence numbers so that Blazor's diffing
        /// stays stable. Each AddTextInput call uses seven numbers, from sequence to sequence+6, so
        /// the first input takes 3–9 and the second 11–17, leaving 10 and 18 free.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Popup>(0);
            builder.AddComponentParameter(1, "HeaderText", "Meslek Tanımı");
            // The popup context argument is ignored. The lambdas capture item, so each re-render
            // reads whatever model Init last assigned.
            builder.AddAttribute(2, "Body", (RenderFragment<IPopupElementInfo>)(context => body =>
            {
                // The current value goes in, the setter writes edits back to item, and the
                // expression identifies the bound property, as Blazor bind-style inputs expect.
                AddTextInput(body, 3,
                    (string)Localizer["tooltip_meslekpopup_meslekkodu"],
                    (string)Localizer["meslekkodu"],
                    item.kod,
                    value => item.kod = value,
                    () => item.kod);
                body.AddMarkupContent(10, "\r\n        ");
                AddTextInput(body, 11,
                    (string)Localizer["tooltip_meslekpopup_meslekadi"],
                    (string)Localizer["meslekadi"],
                    item.adi,
                    value => item.adi = value,
                    () => item.adi);
            }));
            builder.AddAttribute(18, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => footer =>
            {
                footer.OpenComponent<QuavinexTooltipButton>(19);
                footer.AddComponentParameter(20, "Text", (string)Localizer["meslegikaydet"]);
                // The callback is created with this as its receiver, so this component re-renders
                // after Save finishes.
                footer.AddComponentParameter(21, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
                footer.CloseComponent();
            }));
            // popup stays null until this capture runs after the first render. Init and Save
            // therefore skip Show or Close if they run before that.
            builder.AddComponentReferenceCapture(22, value => popup = (Popup)value);
            builder.CloseComponent();
            builder.AddMarkupContent(23, "\r\n\r\n");
            builder.OpenComponent<ToastProvider>(24);
            builder.AddComponentReferenceCapture(25, value => Toast = (ToastProvider)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// The caller must reserve seven consecutive sequence numbers starting at sequence, or the
        /// numbers will clash with its next frame.
        /// </summary>
        private void AddTextInput(RenderTreeBuilder builder, int sequence, string tooltip, string label, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            builder.OpenComponent<QUAVINEXInput<string>>(sequence);
            builder.AddComponentParameter(sequence + 1, "Tooltip", tooltip);
            builder.AddComponentParameter(sequence + 2, "Label", label);
            builder.AddComponentParameter(sequence + 3, "CssClass", "align-items-center d-flex p-2");
            builder.AddComponentParameter(sequence + 4, "Value", value);
            // After setValue runs, the factory-created callback makes this component re-render,
            // keeping the displayed value in sync.
            builder.AddComponentParameter(sequence + 5, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddComponentParameter(sequence + 6, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// Receives the record id: item.id after an update, or the id returned by the server after
        /// an insert.
        /// </summary>
        [Parameter]
        public EventCallback<int> ItemSaved { get; set; }
        private Popup popup { get; set; }
        private ToastProvider Toast { get; set; }

        /// <summary>
        /// With no id, the popup opens on a blank model. With an id, it opens only when the load
        /// fully succeeds; otherwise item is left unchanged, nothing is shown and no message
        /// appears.
        /// </summary>
        public async Task Init(int? id = null)
        {
            if (id == null)
            {
                this.item = new MeslekModel();
                if (popup != null)
                {
                    await popup.Show();
                }
            }
            else
            {
                // Loading needs an HTTP 200 status, DURUM equal to the success message and a
                // non-null ICERIK. Failing any of these falls through silently.
                var result = Api.Send<MeslekModel>(EndPoints.MeslekGet, ("id", id.ToString()));
                if (result.Status == System.Net.HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                    {
                        if (result.Response.ICERIK != null)
                        {
                            this.item = result.Response.ICERIK;
                            if (popup != null)
                            {
                                await popup.Show();
                            }

                        }
                    }
                }

            }
        }

        private async Task Save()
        {
            // Only the name is required. For example, kod "A1" with an empty adi shows the error
            // toast and stops, while an empty kod with adi "Muhasebeci" goes on to the API.
            if (string.IsNullOrEmpty(this.item.adi))
            {
                if (Toast != null)
                {
                    Toast.ShowError(Localizer["meslekbilgilerinieksiksizdoldurunuz"]);
                }
                return;
            }

            // A non-zero id means an existing record and is updated. Zero is treated as a new
            // record and inserted.
            if (this.item.id != 0)
            {
                var result = Api.Send<bool>(EndPoints.MeslekUpdate, this.item);
                if (result.Status == System.Net.HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                    {
                        // The update returns a bool. A false ICERIK gives no toast and no event,
                        // and the popup stays open.
                        if (result.Response.ICERIK)
                        {
                            if (Toast != null)
                            {
                                Toast.ShowSuccess(Localizer["meslekbasariylaguncellendi"]);
                            }

                            if (ItemSaved.HasDelegate)
                            {
                                await ItemSaved.InvokeAsync(item.id);
                            }

                            if (popup != null)
                            {
                                popup.Close();
                            }

                        }

                    }

                }
            }
            else
            {
                var result = Api.Send<int>(EndPoints.MeslekInsert, this.item);
                if (result.Status == System.Net.HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                    {
                        // The insert returns the new id. Zero counts as failure and leaves the
                        // popup open.
                        if (result.Response.ICERIK != 0)
                        {
                            if (Toast != null)
                            {
                                Toast.ShowSuccess(Localizer["meslekbasariylaeklendi"]);
                            }

                            if (ItemSaved.HasDelegate)
                            {
                                // The new id is passed on through the event only; item.id itself
                                // is not changed here.
                                await ItemSaved.InvokeAsync(result.Response.ICERIK);
                            }

                            if (popup != null)
                            {
                                popup.Close();
                            }

                        }

                    }

                }
            }
        }
        /// <summary>
        /// Supplies every header, label, tooltip and toast text through resource keys.
        /// </summary>
        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject]
        private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject]
        private MessageBoxManager messageBoxManager { get; set; }
        [Inject]
        private AuthenticationStateProvider authProvider { get; set; }
        [Inject]
        private HttpClient HttpClient { get; set; }
        [Inject]
        private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }
        [Inject]
        private EnumService EnumService { get; set; }
        [Inject]
        private DateTimeService DateTimeService { get; set; }
        [Inject]
        private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; }
        [Inject]
        private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject]
        private ParametreService parametreler { get; set; }
        [Inject]
        private NavigationManager Navigation { get; set; }
        [Inject]
        private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }
        /// <summary>
        /// Sends all three requests: MeslekGet, MeslekUpdate and MeslekInsert.
        /// </summary>
        [Inject]
        private ApiService Api { get; set; }
        [Inject]
        private LoadingManager LoadingManager { get; set; }
        [Inject]
        private IKTTheme KTTheme { get; set; }
        /// <summary>
        /// Starts as an empty model so the first render can bind kod and adi before Init runs.
        /// </summary>
        MeslekModel item { get; set; } = new MeslekModel();
    }
}
