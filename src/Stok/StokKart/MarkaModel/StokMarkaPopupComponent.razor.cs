/*
 * Renders a popup in which the user edits one brand record's name, with a toast provider beside it
 * for messages. A caller opens it through Init, which either starts a blank record or loads an
 * existing one by id through Api.Send with MarkaGet before showing the popup. Save checks the
 * name, sends MarkaUpdate when the record has a nonzero id and MarkaInsert otherwise, and on
 * success raises ItemSaved and closes the popup. The popup and toast references are only set once
 * BuildRenderTree has run, so Init and Save depend on the component having rendered.
 */
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using System.Net.Http;
using System.Text.Json;
using Client.Components.Resources;
using System.Net;
using QUAVINEXModels.Models.Api;

namespace Client.Pages.Stok.StokKart.MarkaModel
{

    /// <summary>
    /// Builds its markup in code rather than in a Razor template, and holds the edited record as
    /// component state.
    /// </summary>
    public class StokMarkaPopupComponent : ComponentBase
    {
        #region Injections
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private Services.EnumService EnumService { get; set; }
        [Inject] private Services.DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private Services.AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private Services.ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private Services.ApiService Api { get; set; }
        [Inject] private Services.LoadingManager LoadingManager { get; set; }
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }
        #endregion

        #region Declerations
        /// <summary>
        /// Set by the reference capture in BuildRenderTree, so it is null until the first render.
        /// </summary>
        Components.General.Popup popup { get; set; }

        /// <summary>
        /// Receives the existing id after an update, or the id the server returns after an insert.
        /// </summary>
        [Parameter] public EventCallback<int> ItemSaved { get; set; }

        /// <summary>
        /// Bound to the name input; Init replaces the whole object, so the input shows whatever
        /// record was loaded last.
        /// </summary>
        StokMarkaModel marka { get; set; } = new();

        /// <summary>
        /// The sequence numbers are fixed constants, so the renderer can match frames across
        /// renders; the IPopupElementInfo context in Body and FooterTemplate is not read.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Components.General.Popup>(0);
            builder.AddComponentParameter(1, "HeaderText", (string)Localizer["markatanimi"]);
            builder.AddAttribute(2, "Body", (RenderFragment<IPopupElementInfo>)(context => bodyBuilder =>
            {
                bodyBuilder.OpenComponent<Components.InputGroups.QUAVINEXInput<string>>(3);
                bodyBuilder.AddComponentParameter(4, "Tooltip", (string)Localizer["tooltip_stok_marka_markaadi"]);
                bodyBuilder.AddComponentParameter(5, "Label", (string)Localizer["markadi"]);
                bodyBuilder.AddComponentParameter(6, "CssClass", "align-items-center d-flex p-2");
                bodyBuilder.AddComponentParameter(7, "Value", marka.adi);
                // Value, ValueChanged and ValueExpression together give two-way binding, so typing
                // writes straight into marka.adi.
                bodyBuilder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, value => marka.adi = value));
                bodyBuilder.AddComponentParameter(9, "ValueExpression", (Expression<Func<string>>)(() => marka.adi));
                bodyBuilder.CloseComponent();
            }));
            builder.AddAttribute(10, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => footerBuilder =>
            {
                footerBuilder.OpenComponent<Components.General.QuavinexTooltipButton>(11);
                footerBuilder.AddComponentParameter(12, "Text", (string)Localizer["markayikaydet"]);
                // Because the callback is created with this as its receiver, the component
                // re-renders when Save finishes.
                footerBuilder.AddComponentParameter(13, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
                footerBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(14, value => popup = (Components.General.Popup)value);
            builder.CloseComponent();
            builder.AddMarkupContent(15, "\r\n\r\n");
            builder.OpenComponent<Components.General.ToastProvider>(16);
            builder.AddComponentReferenceCapture(17, value => Toast = (Components.General.ToastProvider)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// No code runs on any render, including the first.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
            }
        }



        /// <summary>
        /// Pass no id to create a new brand, or an id to edit that brand; for example, Init(5)
        /// requests MarkaGet with id=5.
        /// </summary>
        public async Task Init(int? markaid = null)
        {

            if (markaid == null)
            {
                marka = new();
                await popup?.Show();
                return;
            }

            // The call is not awaited and returns its result directly, and the id travels as a
            // named "id" parameter.
            RequestResultModel<StokMarkaModel> response = Api.Send<StokMarkaModel>(
            EndPoints.MarkaGet, ("id", markaid.ToString()));
            if (response.Status == HttpStatusCode.OK)
            {
                // The popup opens only if the status is 200, the envelope is present and DURUM
                // equals the success message; no error is shown otherwise.
                if (response.Response != null && response.Response.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.ISLEM_BASARILI))
                {
                    // A null payload leaves the popup closed.
                    if (response.Response.ICERIK != null)
                    {
                        marka = response.Response.ICERIK;
                        await popup?.Show();
                    }
                }
            }
        }

        async Task Save()
        {
            // A null or empty name shows an error toast and stops before any request is sent.
            if (string.IsNullOrEmpty(marka.adi))
            {
                Toast?.ShowError(Localizer["markabilgilerinieksiksizokutun"]);
                return;
            }

            // A nonzero id means the record exists. For example, id 7 leads to MarkaUpdate and
            // ItemSaved(7), while id 0 leads to MarkaInsert.
            if (marka.id != 0)
            {
                RequestResultModel<bool> response = Api.Send<bool>(
             EndPoints.MarkaUpdate, marka);
                if (response.Status == HttpStatusCode.OK)
                {
                    if (response.Response != null && response.Response.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.ISLEM_BASARILI))
                    {
                        // A false payload leaves the popup open, with no toast.
                        if (response.Response.ICERIK)
                        {
                            Toast?.ShowSuccess(Localizer["markabasariylaguncellendi"]);
                            if (ItemSaved.HasDelegate)
                            {
                                await ItemSaved.InvokeAsync(marka.id);
                            }

                            // The popup closes after the parent's handler has finished running.
                            popup?.Close();
                        }

                    }
                }
            }
            else
            {
                RequestResultModel<int> response = Api.Send<int>(
         EndPoints.MarkaInsert, marka);
                if (response.Status == HttpStatusCode.OK)
                {
                    if (response.Response != null && response.Response.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.ISLEM_BASARILI))
                    {
                        // A returned id of 0 counts as failure, so no toast appears and the popup
                        // stays open; if the server returns 42, ItemSaved receives 42.
                        if (response.Response.ICERIK != 0)
                        {
                            Toast?.ShowSuccess(Localizer["markabasariylaeklendi"]);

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
        /// <summary>
        /// Set by the reference capture in BuildRenderTree; the null-conditional calls skip the
        /// toast when it is not yet set.
        /// </summary>
        private Components.General.ToastProvider Toast { get; set; }
    }
    #endregion
}
