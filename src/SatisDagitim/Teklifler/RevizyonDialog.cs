/*
 * A modal dialog that asks for a revision note and returns it as a string. Init clears the note,
 * shows the popup and awaits the base class's WaitAsync. While the popup is open, the memo input
 * writes every edit into RevAck. The footer button calls Close, which hides the popup and passes
 * RevAck to EndWait. The caller of Init therefore gets the typed text, or an empty string when the
 * result is null.
 */
using Client.Components.General;
using Client.Components.Models;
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

namespace Client.Pages.SatisDagitim.Teklifler
{
    public class RevizyonDialog : DialogComponent<string>
    {
        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; }

        [Inject]
        private PermissionManager permissionManager { get; set; }

        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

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
        private IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Filled in by the component reference capture in BuildRenderTree; Show and Close act on
        /// this instance.
        /// </summary>
        private Popup Popup { get; set; }

        public string RevAck { get; set; } //Bu kısma revizyon açıklaması giriliyor

        public async Task<string> Init()
        {
            // Resetting the note keeps text from an earlier use from prefilling the memo;
            // StateHasChanged re-renders the empty value before the popup appears.
            RevAck = "";

            StateHasChanged();

            await Popup?.Show();

            // The null-coalescing return means callers of Init always get a non-null string.
            string result = await WaitAsync();

            return result ?? "";
        }

        public async Task Close()
        {
            // The popup is hidden first, and then EndWait releases the pending Init call with the
            // current note.
            await Popup?.Close();
            EndWait(RevAck);
        }

        /// <summary>
        /// Blazor diffs by these sequence numbers, so each stays a unique fixed constant;
        /// renumbering or reusing one would confuse re-renders of the popup.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Popup>(0);
            // With the close button, Escape and outside clicks all disabled, the footer button is
            // the only way out of the dialog, so the wait in Init ends through Close.
            builder.AddComponentParameter(1, "ShowCloseButton", false);
            builder.AddComponentParameter(2, "CloseOnEscape", false);
            builder.AddComponentParameter(3, "CloseOnOutsideClick", false);
            builder.AddComponentParameter(4, "HeaderText", "Revizyon");
            builder.AddAttribute(5, "Body", (RenderFragment<IPopupElementInfo>)(context => bodyBuilder =>
            {
                bodyBuilder.OpenElement(6, "div");
                bodyBuilder.AddAttribute(7, "class", "p-5");
                bodyBuilder.OpenComponent<QUAVINEXInput<string>>(8);
                bodyBuilder.AddComponentParameter(9, "Tooltip", (string)Localizer["tooltip_satisdagitim_revizyondialog_revizyonaciklamasi"]);
                bodyBuilder.AddComponentParameter(10, "Caption", (string)Localizer["revizyonaciklamasi"]);
                bodyBuilder.AddComponentParameter(11, "InputGroupType", InputGroupType.Memo);
                bodyBuilder.AddComponentParameter(12, "CssClass", "align-items-center col-12 d-flex p-2");
                // Value, ValueChanged and ValueExpression together form a two-way binding: each
                // edit in the memo is written straight into RevAck.
                bodyBuilder.AddComponentParameter(13, "Value", RevAck);
                bodyBuilder.AddComponentParameter(14, "ValueChanged", EventCallback.Factory.Create<string>(this, value => RevAck = value));
                bodyBuilder.AddComponentParameter(15, "ValueExpression", (Expression<Func<string>>)(() => RevAck));
                bodyBuilder.CloseComponent();
                bodyBuilder.CloseElement();
            }));
            builder.AddAttribute(16, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => footerBuilder =>
            {
                footerBuilder.OpenComponent<QuavinexTooltipButton>(17);
                footerBuilder.AddComponentParameter(18, "RenderStyle", ButtonRenderStyle.Warning);
                footerBuilder.AddComponentParameter(19, "Text", "Onay İptal");
                // Clicking "Onay İptal" runs Close, so the dialog returns whatever was typed, not
                // an empty string.
                footerBuilder.AddComponentParameter(20, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Close));
                footerBuilder.CloseComponent();
            }));
            // Stores the rendered Popup instance so that Init and Close can show and hide it.
            builder.AddComponentReferenceCapture(21, value => Popup = (Popup)value);
            builder.CloseComponent();
        }
    }
}
