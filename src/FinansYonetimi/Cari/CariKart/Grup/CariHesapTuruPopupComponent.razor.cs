/*
 * A Blazor component that shows a popup with one text input and a save button, so a user can enter
 * a name and send it to an insert endpoint. The markup is built in code by BuildRenderTree, and
 * the input is two-way bound to the item field. A parent holding a reference to this component
 * calls Init to prefill or clear item and open the popup. Save then checks item, posts it, and on
 * a positive reply shows a toast, raises ItemSaved and closes the popup. popup and Toast are only
 * set by reference capture during rendering, so Init and Save depend on the component having
 * rendered first.
 */
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Utilities;
using Client.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Microsoft.Extensions.Localization;
using Starterkit._keenthemes.libs;
using System;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;

namespace Client.Pages.FinansYonetimi.Cari.CariKart.Grup
{
    using Components = global::Client.Components;
    public class CariHesapTuruPopupComponent : ComponentBase
    {
        #region Components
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
        private Popup popup { get; set; }
        /// <summary>
        /// Assigned by the reference capture at the end of BuildRenderTree; Save uses it for error
        /// and success messages.
        /// </summary>
        private ToastProvider Toast { get; set; }
        /// <summary>
        /// Raised by Save with the ICERIK value of a successful insert reply.
        /// </summary>
        [Parameter] public EventCallback<bool> ItemSaved { get; set; }
        #endregion
        #region Variables
        /// <summary>
        /// Text shown in the input; Init writes it, the ValueChanged callback updates it on each
        /// edit, and Save sends it.
        /// </summary>
        private string item { get; set; } = "";
        private ApiRequestOption InsertOption { get; set; } = EndPoints.CariHesapTuruInsert;
        private ApiRequestOption GetOption { get; set; } = EndPoints.CariHesapTuruGet;
        #endregion
        #region Layout
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Popup>(0);
            builder.AddComponentParameter(1, "HeaderText", "Cari Grup Tanımı");
            // The popup context argument is ignored; the body only renders the single bound input.
            builder.AddAttribute(2, "Body", (RenderFragment<IPopupElementInfo>)(context => body =>
            {
                body.OpenComponent<QUAVINEXInput<string>>(3);
                body.AddComponentParameter(4, "Tooltip", (string)Localizer["tooltip_finans_cari_carihesapturu_hesapturuadi"]);
                body.AddComponentParameter(5, "Caption", (string)Localizer["hesapturuadi"]);
                body.AddComponentParameter(6, "CssClass", "align-items-center d-flex p-2");
                body.AddComponentParameter(7, "Value", item);
                // Writing back to item here, together with passing Value, forms the two-way
                // binding; ValueExpression tells the input which field it is bound to.
                body.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, new Action<string>(value => { item = value; })));
                body.AddComponentParameter(9, "ValueExpression", (Expression<Func<string>>)(() => item));
                body.CloseComponent();
            }));
            builder.AddAttribute(10, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => footer =>
            {
                footer.OpenComponent<QuavinexTooltipButton>(11);
                footer.AddComponentParameter(12, "Text", (string)Localizer["grubukaydet"]);
                // The button's click runs Save, so the footer is the only path that triggers an
                // insert.
                footer.AddComponentParameter(13, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(Save)));
                footer.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(14, value => popup = (Popup)value);
            builder.CloseComponent();

            builder.OpenComponent<ToastProvider>(16);
            builder.AddComponentReferenceCapture(17, value => Toast = (ToastProvider)value);
            builder.CloseComponent();
        }
        #endregion
        #region Init & Load
        #endregion
        #region CRUD Operations
        /// <summary>
        /// A null name resets item to empty so a previous entry does not stay in the box, while any
        /// other value prefills it. For example, Init("Bayi") opens the popup showing "Bayi".
        /// </summary>
        public async Task Init(string adi)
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
        private async Task Save()
        {
            // Null or empty input shows an error toast and stops before any request is sent.
            if (string.IsNullOrEmpty(item))
            {
                Toast?.ShowError(Localizer["hesapturubilgilerinieksiksizdoldurunuz"]);
                return;
            }

            // The name goes out as one parameter keyed "adi".
            var parametrelerListesi = new (string, string)[]
            {
                ("adi", item)
            };

            var response = Api.Send<bool>(InsertOption, parametrelerListesi);
            if (response.Status == System.Net.HttpStatusCode.OK)
            {
                // The save counts as a success only when DURUM matches the message for
                // NUMARATOR.WARNING and ICERIK is true. Any other reply, or a non-OK status,
                // leaves the popup open with no message.
                if (response.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.WARNING) && response.Response.ICERIK)
                {
                    Toast?.ShowSuccess(Localizer["hesapturubasariylaeklendi"]);
                          
                    // Skipping the invoke when no parent handler is attached avoids a pointless
                    // call.
                    if (ItemSaved.HasDelegate)
                    {
                        await ItemSaved.InvokeAsync(response.Response.ICERIK);
                    }
                    // Closing comes after the callback, so the parent gets the result before the
                    // popup is dismissed.
                    popup?.Close();
                }
            }
        }
        #endregion
        #region Validation
        #endregion
        #region Filter
        #endregion
        #region Event Handlers
        #endregion
        #region Helper Methods
        #endregion
        #region Lifecycle Methods
        #endregion
    }
}
