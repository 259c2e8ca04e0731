/*
 * Renders a tab page with two text inputs bound to the key and password of a JetStokTokenModel,
 * plus a footer with save and close buttons that the hosting tab layout gets through
 * FooterFragment. Blazor runs OnInitialized before OnInitializedAsync. OnInitialized fetches the
 * user's firm record from the GetUserFirma endpoint and fills the inputs from its a_jetstokapikey
 * and a_jetstokapipassword fields. OnInitializedAsync then localizes Title and builds the footer
 * fragment. Edits in the inputs flow straight into model through the binding callbacks, and the
 * save button reads them from there.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Client.Utilities;

namespace Client.Pages.JetStok
{
    /// <summary>
    /// Implements ITabLayoutPage so the tab layout host can read Title, Id, FooterFragment,
    /// FooterType and the other page flags from this component.
    /// </summary>
    public class JetStokAyarlar : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// This literal is only the initial value; OnInitializedAsync replaces it with localized
        /// text.
        /// </summary>
        public string Title { get; set; } = "QUAVINEX Pazaryeri Ayarları";

        public string Id { get; set; } = "jet_stok_islemleri";

        [Inject] IStringLocalizer<Components.Resources.Resource> Localizer { get; set; }

        [Inject] Components.Utilities.PermissionManager permissionManager { get; set; }

        [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

        [Inject] Client.Services.MessageBoxManager messageBoxManager { get; set; }

        [Inject] AuthenticationStateProvider authProvider { get; set; }

        [Inject] HttpClient HttpClient { get; set; }

        [Inject] Components.Utilities.TabLayoutManager TabPageManager { get; set; }

        [Inject] Services.EnumService EnumService { get; set; }

        [Inject] Services.DateTimeService DateTimeService { get; set; }

        [Inject] Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; }

        [Inject] Services.AuthStateMonitorService AuthMonitor { get; set; }

        [Inject] Services.ParametreService parametreler { get; set; }

        [Inject] NavigationManager Navigation { get; set; }

        [Inject] Components.Utilities.ShortcutManager ShortcutManager { get; set; }

        [Inject] Services.ApiService Api { get; set; }

        [Inject] Services.LoadingManager LoadingManager { get; set; }

        [Inject] Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Holds the values the two inputs show and edit; it is seeded from modelFirma when loading
        /// succeeds and stays empty otherwise.
        /// </summary>
        protected virtual JetStokTokenModel model { get; set; } = new JetStokTokenModel();

        /// <summary>
        /// Starts as an empty instance so the page has a firm object even when the server call
        /// fails; it is replaced only on a successful response.
        /// </summary>
        protected virtual FirmaModel modelFirma { get; set; } = new FirmaModel();

        /// <summary>
        /// Stays null until OnInitializedAsync assigns the footer fragment, so a host reading it
        /// earlier gets no footer.
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        private Components.General.ToastProvider Toast;

        public ITabLayoutPage Parent { get; set; }

        public Guid GUID { get; set; }

        /// <summary>
        /// Always true; it has no setter, so the host cannot change it.
        /// </summary>
        public bool SinglePage => true;

        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

        public bool FromPopup { get; set; }

        public Dictionary<string, object> PageParameters { get; set; }

        /// <summary>
        /// Defaults to a close-only footer type, while the fragment itself adds a save button as
        /// well.
        /// </summary>
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.onlyclose;

        /// <summary>
        /// Sequence numbers are fixed literals so Blazor's diffing can match elements across
        /// renders; the five nested divs opened here are closed by the five CloseElement calls
        /// after the tree content component.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(2, "style", "border-start-start-radius: 0px;");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "w-100 overflow-hidden");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "row mx-0");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "row mt-4 mx-2");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "col-12");
            builder.OpenComponent<Components.General.QuavinexTreeContent>(11);
            builder.AddComponentParameter(12, "Title", (string)Localizer["ayarlar"]);
            builder.AddComponentParameter(13, "TreeViewOpened", true);
            builder.AddComponentParameter(14, "AccordionContainerCssClass", "d-flex flex-row flex-wrap fs-7 mt-4");
            // The child content reads model at render time, so values loaded in OnInitialized
            // appear on the first render.
            builder.AddAttribute(15, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<Components.InputGroups.QUAVINEXInput<string>>(16);
                content.AddComponentParameter(17, "TooltipText", (string)Localizer["tooltip_eticaret_jetstokayar_apikey"]);
                content.AddComponentParameter(18, "InputType", InputGroupType.text);
                content.AddComponentParameter(19, "MaxLength", (int?)100);
                content.AddComponentParameter(20, "LabelText", (string)Localizer["apikey"]);
                content.AddComponentParameter(21, "CssClass", "align-items-center col-4 d-flex p-2");
                // Value, ValueChanged and ValueExpression together form the two-way binding: a
                // typed value is written back to model.key and shown again on the next render.
                content.AddComponentParameter(22, "Value", model.key);
                content.AddComponentParameter(23, "ValueChanged", EventCallback.Factory.Create<string>(this, value => model.key = value));
                content.AddComponentParameter(24, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => model.key));
                content.CloseComponent();
                content.AddMarkupContent(25, "\r\n                        ");
                content.OpenComponent<Components.InputGroups.QUAVINEXInput<string>>(26);
                content.AddComponentParameter(27, "TooltipText", (string)Localizer["tooltip_eticaret_jetstokayar_apipassword"]);
                content.AddComponentParameter(28, "InputType", InputGroupType.text);
                content.AddComponentParameter(29, "MaxLength", (int?)100);
                content.AddComponentParameter(30, "LabelText", (string)Localizer["apipassword"]);
                content.AddComponentParameter(31, "CssClass", "align-items-center col-4 d-flex p-2");
                // Same binding pattern as the key input, targeting model.password instead.
                content.AddComponentParameter(32, "Value", model.password);
                content.AddComponentParameter(33, "ValueChanged", EventCallback.Factory.Create<string>(this, value => model.password = value));
                content.AddComponentParameter(34, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => model.password));
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(35, "\r\n");
            builder.OpenComponent<Components.General.ToastProvider>(36);
            // Stores the rendered toast provider in Toast; until the first render has run, Toast
            // is still null.
            builder.AddComponentReferenceCapture(37, value => Toast = (Components.General.ToastProvider)value);
            builder.CloseComponent();
        }

        protected override async Task OnInitializedAsync()
        {
            // Replaces the placeholder Title with the localized page name.
            this.Title = Localizer["bympazaryeriayarlari"];

            // The context argument from the layout is ignored; sequence numbers continue from 38
            // so they do not collide with those in BuildRenderTree.
            _footerFragment = context => footer =>
            {
                footer.OpenElement(38, "div");
                footer.AddAttribute(39, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                footer.OpenComponent<Components.General.QuavinexTooltipButton>(40);
                footer.AddComponentParameter(41, "TooltipText", (string)Localizer["kaydet"]);
                footer.AddComponentParameter(42, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                footer.AddComponentParameter(43, "IconCssClass", "fas fa-save fs-4");
                // Wires the save button to ClickedSaveButton, which reads the values currently
                // bound to model.
                footer.AddComponentParameter(44, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickedSaveButton));
                footer.CloseComponent();
                footer.AddMarkupContent(45, "\r\n                ");
                footer.OpenComponent<Components.General.QuavinexTooltipButton>(46);
                footer.AddComponentParameter(47, "TooltipText", (string)Localizer["kapat"]);
                footer.AddComponentParameter(48, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                footer.AddComponentParameter(49, "IconCssClass", "fas fa-times fs-4");
                footer.AddComponentParameter(50, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // The close action needs the current tab layout; if none is returned, clicking
                    // close does nothing.
                    var TabPageLayout = TabPageManager.GetTabLayout();

                    if (TabPageLayout != null)
                        await TabPageLayout.ClosePage(this, true);
                }));
                footer.CloseComponent();
                footer.CloseElement();
            };
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Loads the firm record synchronously through Api.Send and uses the result at once to seed
        /// the inputs.
        /// </summary>
        protected override void OnInitialized()
        {
            var returnValue = Api.Send<FirmaModel>(Client.Utilities.EndPoints.GetUserFirma, null);

            if (returnValue.Status == System.Net.HttpStatusCode.OK)
            {
                // Success needs three things: HTTP 200, a DURUM equal to the message text of
                // NUMARATOR.SUCCESS, and non-null ICERIK. The ?. checks keep a null Response from
                // throwing.
                if (returnValue.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(NUMARATOR.SUCCESS) && returnValue.Response?.ICERIK is not null)
                {
                    this.modelFirma = returnValue.Response.ICERIK;

                    model.key = modelFirma.a_jetstokapikey;
                    model.password = modelFirma.a_jetstokapipassword;

                    // Returning here skips the error toast below, which is reached only when one
                    // of the success checks fails.
                    return;
                }
            }

            // Covers a non-OK status, a DURUM mismatch and missing content; MESAJ is appended when
            // present, and ?. on Toast avoids a null reference if the provider has not been
            // captured.
            Toast?.ShowError($"{Localizer["isleminizsirasindabirhataolustu"]}  {returnValue.Response?.MESAJ}");
        }

        /// <summary>
        /// Runs when the footer's save button is clicked and copies the current key and password
        /// into a new token model.
        /// </summary>
        protected virtual async Task ClickedSaveButton()
        {

            // This local variable shadows the model property, so the property is reached through
            // this.model on the next two lines.
            JetStokTokenModel model = new JetStokTokenModel();

            model.key = this.model.key;
            model.password = this.model.password;
        }
    }
}
