#pragma warning disable 1591

using System;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

namespace Client.Pages.CRM.Aktivite.AktiviteKart
{
    /// <summary>
    /// Form body for an activity's notes and result description. It keeps no state of its own and
    /// edits the Model it is given in place.
    /// </summary>
    public class Aktivite_Notlar : ComponentBase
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

        /// <summary>
        /// Defaults to an empty model so the memo bindings have an object to read and write when
        /// the parent passes none. Edits are assigned onto this instance, so a parent sharing the
        /// same object sees them without a change callback.
        /// </summary>
        [Parameter]
        public QUAVINEXModels.Models.Api.CrmAktiviteModel Model { get; set; } = new QUAVINEXModels.Models.Api.CrmAktiviteModel();

        /// <summary>
        /// Sequence numbers are hand-assigned constants, one per source position, and they continue
        /// across the nested child-content lambdas. Keep them unique and literal when adding
        /// frames, or the renderer's diffing is weakened.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "p-3");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row w-100");

            builder.OpenComponent<Client.Components.General.QuavinexTreeContent>(4);
            builder.AddComponentParameter(5, "Title", Localizer["notlar"].Value);
            builder.AddComponentParameter(6, "TreeViewOpened", true);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(8, "div");
                content.AddAttribute(9, "class", "align-items-center d-flex form-floating pb-2 w-100");
                content.OpenComponent<Client.Components.InputGroups.QUAVINEXMemo>(10);
                content.AddComponentParameter(11, "InfoTooltip", "Alan bilgisi");
                content.AddComponentParameter(12, "Label", Localizer["aktivitenotu"].Value);
                content.AddComponentParameter(13, "Rows", 5);
                content.AddComponentParameter(14, "CssClass", "w-100 form-control");
                content.AddComponentParameter(15, "ResizeMode", DevExpress.Blazor.MemoResizeMode.Disabled);
                content.AddComponentParameter(16, "DivCssClass", "align-items-center col-12 d-flex p-2");
                // Text, TextChanged and TextExpression together form a two-way binding; the
                // expression names Model.notlar so validation messages attach to this field.
                content.AddComponentParameter(17, "Text", Model.notlar);
                // Creating the callback with this as receiver re-renders this component after each
                // edit.
                content.AddComponentParameter(18, "TextChanged", EventCallback.Factory.Create<string>(this, value => Model.notlar = value));
                content.AddComponentParameter(19, "TextExpression", (Expression<Func<string>>)(() => Model.notlar));
                content.CloseComponent();
                content.CloseElement();
            }));
            builder.CloseComponent();

            builder.AddMarkupContent(20, "\r\n\r\n            ");

            builder.OpenComponent<Client.Components.General.QuavinexTreeContent>(21);
            builder.AddComponentParameter(22, "Title", Localizer["sonuc"].Value);
            builder.AddComponentParameter(23, "TreeViewOpened", true);
            builder.AddAttribute(24, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(25, "div");
                content.AddAttribute(26, "class", "align-items-center d-flex form-floating pb-2 w-100");
                content.OpenComponent<Client.Components.InputGroups.QUAVINEXMemo>(27);
                content.AddComponentParameter(28, "InfoTooltip", "Alan bilgisi");
                content.AddComponentParameter(29, "Label", Localizer["sonucaciklamasi"].Value);
                // A fixed five rows with resizing disabled keeps both memos the same height.
                content.AddComponentParameter(30, "Rows", 5);
                content.AddComponentParameter(31, "CssClass", "w-100 form-control");
                content.AddComponentParameter(32, "ResizeMode", DevExpress.Blazor.MemoResizeMode.Disabled);
                content.AddComponentParameter(33, "DivCssClass", "align-items-center col-12 d-flex p-2");
                content.AddComponentParameter(34, "Text", Model.sonuc_aciklamasi);
                content.AddComponentParameter(35, "TextChanged", EventCallback.Factory.Create<string>(this, value => Model.sonuc_aciklamasi = value));
                content.AddComponentParameter(36, "TextExpression", (Expression<Func<string>>)(() => Model.sonuc_aciklamasi));
                content.CloseComponent();
                content.CloseElement();
            }));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
#pragma warning restore 1591
