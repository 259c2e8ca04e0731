/*
 * Opens a copy of an existing record in a tab page. On the first render it fetches the record
 * named by the "id" page parameter. It then clears the copy's id and balance fields and puts the
 * result into the inherited ModelObject for the base editor to show. The page takes part in the
 * tab layout through ITabLayoutPage and supplies its own footer, built in OnInitialized, with
 * save, delete and close buttons and three balance inputs. The footer lambda reads ModelObject
 * each time it renders, so the StateHasChanged after loading is what makes those inputs show the
 * cleared values.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.FinansYonetimi.Cari.CariKart;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Data.Linq.Helpers;
using DevExpress.Data.ODataLinq.Helpers;
using DevExpress.Xpo.DB;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Microsoft.VisualBasic;
using Starterkit._keenthemes.libs;
using System.Net;

namespace Client.Pages.FinansYonetimi.Cari

{
    /// <summary>
    /// ModelObject, activeGuid, TabGuid_FaturaSevk and ClickedSaveButton come from the base Cari
    /// class. This class adds the tab-page members, the footer and the copy-loading step.
    /// </summary>
    public class Cari_Kopyala : CariKart.Cari, ITabLayoutPage, IDisposable
    {

        #region Inject

        [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; } = default!;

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

        [Inject] private Client.Services.ParametreService parametreler { get; set; } = default!;

        [Inject] private NavigationManager Navigation { get; set; } = default!;

        [Inject] private ShortcutManager ShortcutManager { get; set; } = default!;

        [Inject] private ApiService Api { get; set; } = default!;

        [Inject] private LoadingManager LoadingManager { get; set; } = default!;

        [Inject] private IKTTheme KTTheme { get; set; } = default!;
        #endregion

        #region TabLayout Page

        public string Title { get; set; } = "Cari Kopyala";
        public string Id { get; set; } = "cari_cari_kopyala";
        private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;
        public ITabLayoutPage? Parent { get; set; } = null;
        public Guid GUID { get; set; }
        /// <summary>
        /// Custom goes together with the FooterFragment that OnInitialized assigns, so the footer
        /// is this page's own markup rather than a stock button set.
        /// </summary>
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; } = TabLayoutFooterButtonType.None;
        public Dictionary<string, object?>? PageParameters { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }
        public bool FromPopup { get; set; }
        /// <summary>
        /// Nothing to release: this class subscribes to no events and holds no handles of its own.
        /// </summary>
        public void Dispose()
        {

        }
        #endregion

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The base class renders the editor body, and this class adds nothing to it here. Its
            // own markup reaches the layout only through FooterFragment.
            base.BuildRenderTree(builder);
        }

        protected override void OnInitialized()
        {
            // activeGuid is set before base.OnInitialized runs, so the base initialization already
            // sees this value.
            activeGuid = TabGuid_FaturaSevk;
            // The sequence numbers are fixed literals so Blazor's diffing can match frames between
            // renders. Reordering or reusing them would make inputs lose state or be rebuilt.
            // ModelObject is read inside the lambda, so each render shows the model's current
            // balances.
            _footerFragment = context => builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center justify-content-between flex-nowrap flex-row");
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                builder.OpenComponent<QuavinexTooltipButton>(4);
                builder.AddComponentParameter(5, "TooltipText", (string)Localizer["kaydet"]);
                builder.AddComponentParameter(6, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(7, "IconCssClass", "fas fa-save fs-4");
                // Save is handed to the inherited ClickedSaveButton with true; what that flag
                // changes lies in the base class.
                builder.AddComponentParameter(8, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => ClickedSaveButton(true)));
                builder.CloseComponent();
                builder.AddMarkupContent(9, "\r\n                    ");
                builder.OpenComponent<QuavinexTooltipButton>(10);
                // The delete button has no Click handler and is always disabled on this page.
                builder.AddComponentParameter(11, "Enabled", false);
                builder.AddComponentParameter(12, "TooltipText", (string)Localizer["sil"]);
                builder.AddComponentParameter(13, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(14, "IconCssClass", "fas fa-trash-alt fs-4");
                builder.CloseComponent();
                builder.AddMarkupContent(15, "\r\n                    ");
                builder.OpenComponent<QuavinexTooltipButton>(16);
                builder.AddComponentParameter(17, "TooltipText", (string)Localizer["kapat"]);
                builder.AddComponentParameter(18, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(19, "IconCssClass", "fas fa-times fs-4");
                builder.AddComponentParameter(20, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
                {
                    // If no tab layout is available, the click does nothing. Otherwise the layout
                    // closes this page, passing true as the second argument.
                    var tabLayout = TabPageManager.GetTabLayout();
                    if (tabLayout != null)
                    {
                        await tabLayout.ClosePage(this, true);
                    }
                }));
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(21, "\r\n                ");
                builder.OpenElement(22, "div");
                builder.AddAttribute(23, "class", "align-items-center d-flex flex-end mb-6 mt-2 py-2 w-100");
                // The helper takes each frame's sequence number next to its value. These three
                // calls use the separate ranges 24–29, 31–36 and 38–43, so they never collide with
                // the literal numbers around them.
                CreateQUAVINEXInput(builder, 24, 25, Localizer["borc"], 26, false, 27, "N2", 28, ModelObject.bbakiye, 29, "align-items-center d-flex p-2");
                builder.AddMarkupContent(30, "\r\n                    ");
                CreateQUAVINEXInput(builder, 31, 32, Localizer["alacak"], 33, false, 34, "N2", 35, ModelObject.abakiye, 36, "align-items-center d-flex p-2");
                builder.AddMarkupContent(37, "\r\n                    ");
                CreateQUAVINEXInput(builder, 38, 39, "Bakiye", 40, false, 41, "N2", 42, ModelObject.bakiye, 43, "align-items-center d-flex p-2");
                builder.CloseElement();
                builder.CloseElement();
            };
            base.OnInitialized();
        }

        /// <summary>
        /// Opens one QUAVINEXInput&lt;double?&gt; and sets five parameters by property name. nameof
        /// keeps the parameter names in step with the component if its properties are renamed.
        /// </summary>
        private static void CreateQUAVINEXInput(RenderTreeBuilder builder, int seq, int labelTextSeq, string labelText, int labelReadOnlySeq, bool labelReadOnly, int maskCheckTypeSeq, string maskCheckType, int valueSeq, double? value, int cssClassSeq, string cssClass)
        {
            builder.OpenComponent<QUAVINEXInput<double?>>(seq);
            builder.AddComponentParameter(labelTextSeq, nameof(QUAVINEXInput<double?>.LeftLabelText), labelText);
            builder.AddComponentParameter(labelReadOnlySeq, nameof(QUAVINEXInput<double?>.LeftLabelReadOnly), labelReadOnly);
            builder.AddComponentParameter(maskCheckTypeSeq, nameof(QUAVINEXInput<double?>.DxMaskCheckType), maskCheckType);
            builder.AddComponentParameter(valueSeq, nameof(QUAVINEXInput<double?>.Value), value);
            builder.AddComponentParameter(cssClassSeq, nameof(QUAVINEXInput<double?>.CssClass), cssClass);
            builder.CloseComponent();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // If PageParameters is null or has no "id" key, Value ends up null and nothing is
                // loaded. The form then keeps whatever the base class set up.
                var Value = PageParameters?.FirstOrDefault(p => p.Key == "id").Value?.ToString();
                if (!string.IsNullOrEmpty(Value))
                {
                    // The API call is synchronous and runs on the render callback. A slow response
                    // therefore holds up this handler until it returns.
                    RequestResultModel<CariModel> result = Api.Send<CariModel>(EndPoints.CariGet, ("id", Value));
                    if (result.Status == HttpStatusCode.OK)
                    {
                        // The copy goes ahead only if the HTTP status is OK and the response's
                        // DURUM equals the message for the BASARILI warning type. Any other
                        // combination leaves the form unchanged, with no message shown.
                        if (result.Response?.DURUM == EnumsHelper.GetMessage(UYARI_TURLERI.BASARILI))
                        {
                            // A missing ICERIK becomes an empty model, and the id > 0 check below
                            // then decides whether anything is copied. For example, a fetched
                            // record with id 15 passes, while a null or zero id skips the copy.
                            CariModel carimodel = result.Response.ICERIK ?? new();
                            if (carimodel.id > 0)
                            {
                                ModelObject = carimodel;
                                // The copy keeps the source's other fields but carries no id. The
                                // borrow, credit and net balances are set to 0 and the balance
                                // type to an empty string, so the footer shows 0 in all three
                                // inputs.
                                ModelObject.id = null;
                                ModelObject.bakiye = 0;
                                ModelObject.abakiye = 0;
                                ModelObject.bbakiye = 0;
                                ModelObject.bakiyetur = "";
                                // The change happens after rendering, so a re-render is asked for
                                // explicitly. InvokeAsync runs it on the renderer's dispatcher.
                                await InvokeAsync(StateHasChanged);
                            }
                        }
                    }
                }
            }
            // The base handler runs on every render, including the first, after the copy step.
            await base.OnAfterRenderAsync(false);
        }
    }
}
