/*
 * Runs a Blazor tab page that creates, edits and deletes one stock record, and builds its whole UI
 * by hand with RenderTreeBuilder: a mobile component for small screens and an EditForm with header
 * inputs and five tab panels for wider screens. OnCreatingPage either loads the record for an "id"
 * parameter or seeds a new one with a generated code and defaults. ModelObjectStok.stok is the one
 * model object shared by the header inputs, the tab child components, the mobile view and the
 * EditContext. Validation is custom: an OnValidationRequested handler fills a
 * ValidationMessageStore, and ValidateForm keeps the result in isFormValid and asks the hosting
 * tab layout to refresh. The footer buttons and the mobile view's item clicks lead into the same
 * save, delete, record-info and close handlers, which call the stock endpoints and then open or
 * close tab pages.
 */
using QUAVINEXModels.Constants;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Utilities;
using Client.Components;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.SatisDagitim.Components;
using Client.Pages.Stok.StokKart;
using Client.Pages.Stok.StokKartıMobil;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using Starterkit.util;
using Starterkit.util.extensions;
using System.Linq.Expressions;
using System.Net;
using System.Runtime.InteropServices;
using static Client.Components.AgGridRenderer.AgGridCustomRenderer;
using static Client.Components.AgGridRenderer.AgGridFilterListRenderer;
using static Client.Components.AgGridRenderer.AgGridListSampleRenderer;
using static Client.Components.AgGridRenderer.AgGridTotalRenderer;

namespace Client.Pages.Stok.HizmetKart
{
    /// <summary>
    /// Implements ITabLayoutPage, so the page is opened, refreshed and closed through the layout
    /// returned by TabLayoutManager.GetTabLayout(). The interface members below (Title, Id,
    /// FooterType, FooterFragment, PageParameters, Parent, GUID) are what that layout works with.
    /// </summary>
    public class Hizmet : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region [Inject Manager]

        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; } = default!;
        [Inject]
        private PermissionManager permissionManager { get; set; } = default!;
        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = default!;
        [Inject]
        private MessageBoxManager messageBoxManager { get; set; } = default!;
        [Inject]
        private AuthenticationStateProvider authProvider { get; set; } = default!;
        [Inject]
        private HttpClient HttpClient { get; set; } = default!;
        /// <summary>
        /// GetTabLayout() can return null here, so every caller in this page checks for null before
        /// opening, refreshing or closing pages.
        /// </summary>
        [Inject]
        private TabLayoutManager TabPageManager { get; set; } = default!;
        [Inject]
        private EnumService EnumService { get; set; } = default!;
        [Inject]
        private DateTimeService DateTimeService { get; set; } = default!;
        [Inject]
        private IJSRuntime JsRuntime { get; set; } = default!;
        [Inject]
        private AuthStateMonitorService AuthMonitor { get; set; } = default!;
        [Inject]
        private ParametreService parametreler { get; set; } = default!;
        [Inject]
        private NavigationManager Navigation { get; set; } = default!;
        [Inject]
        private ShortcutManager ShortcutManager { get; set; } = default!;
        /// <summary>
        /// Every endpoint call in this page goes through Api.Send synchronously. The result gives
        /// an HTTP Status and a Response with DURUM, MESAJ and ICERIK, and success always needs
        /// both an OK status and DURUM equal to the OKEY message.
        /// </summary>
        [Inject]
        private ApiService Api { get; set; } = default!;
        [Inject]
        private LoadingManager LoadingManager { get; set; } = default!;
        [Inject]
        private IKTTheme KTTheme { get; set; } = null!;

        #endregion

        #region [Parameters]

        /// <summary>
        /// Page Parameters
        /// </summary>
        public string Title { get; set; } = "Hizmet";
        /// <summary>
        /// Page Parameters
        /// </summary>
        public string Id { get; set; } = "stok_hizmetpage";
        /// <summary>
        /// Page Parameters
        /// </summary>
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Buton;

        #endregion

        #region [Interface Parameters]

        /// <summary>
        /// Parent
        /// Page Parameters
        /// </summary>
        public ITabLayoutPage? Parent { get; set; }
        /// <summary>
        /// GUID
        /// Page Parameters
        /// </summary>
        public Guid GUID { get; set; }
        /// <summary>
        /// SinglePage
        /// Page Parameters
        /// </summary>
        public bool SinglePage => false;
        /// <summary>
        /// Page Parameters
        /// </summary>
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        /// <summary>
        /// Page Parameters
        /// </summary>
        public Dictionary<string, object> PageParameters { get; set; }
        /// <summary>
        /// Footer Fragment'ını ezmek veya özelleştirmek için kullanılır. Sayfa header'da gösterilecek butonlar için kullanılır.
        /// Page Parameters
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;
        /// <summary>
        /// Backed by _footerFragment, which OnInitialized assigns, so the property is null until
        /// the component has been initialized.
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment { get => _footerFragment; set => _footerFragment = value; }

        #endregion

        #region [Properties]

        /// <summary>
        /// Belirtilen popup-page ile popup içerisinde işlem yapmak isteniyorsa true gönderilmelidir.
        /// </summary>
        public bool FromPopup { get; set; }

        /// <summary>
        /// Wraps the record in stok and also carries birim_listesi, and the whole wrapper is the
        /// body of insert and update requests. The stok object is replaced when a record loads or
        /// after a delete, so code that keeps a reference to the old stok will not see the new one.
        /// </summary>
        protected virtual StokInsertModel ModelObjectStok { get; set; } = new StokInsertModel();

        protected List<StokModel> StokDataSource = new List<StokModel>();

        /// <summary>
        /// Drives the LoadingPanelComponent over the tab area and removes the scroll class while it
        /// is shown. changeActiveGuid sets it, and CloseLoader or the panel's VisibleChanged clears
        /// it.
        /// </summary>
        protected bool loader { get; set; }

        #endregion

        #region [Values]
        /// <summary>
        /// Each tab gets a new random GUID string per page instance. These strings are only
        /// compared with activeGuid and never rendered, so their values do not matter, only that
        /// they differ.
        /// </summary>
        protected string TabGuid_GenelTanimlar = Extensions.GenerateGuid();
        protected string TabGuid_FiyatBilgisi = Extensions.GenerateGuid();
        protected string TabGuid_HareketBilgisi = Extensions.GenerateGuid();
        protected string TabGuid_MuhasebeKodlari = Extensions.GenerateGuid();
        protected string TabGuid_OzelKodlar = Extensions.GenerateGuid();
        /// <summary>
        /// Holds the GUID of the tab that is shown. It is empty until OnInitialized selects the
        /// general tab.
        /// </summary>
        protected string activeGuid = "";

        /// <summary>
        /// A flag turns true the first time its tab is opened and is never reset in this page. Once
        /// true, BuildTabContent keeps rendering that tab's component while its pane is hidden, so
        /// the component and its state survive tab switches.
        /// </summary>
        protected bool TabActive_GenelTanimlar = false;
        protected bool TabActive_FiyatBilgisi = false;
        protected bool TabActive_HareketBilgisi = false;
        protected bool TabActive_MuhasebeKodlari = false;
        protected bool TabActive_OzelKodlar = false;

        #endregion

        #region [Hizmet]

        /// <summary>
        /// Switches tabs in two renders. For example, on the first click on the price tab, loader
        /// becomes true and a render shows the overlay, then activeGuid moves and
        /// TabActive_FiyatBilgisi becomes true while loader stays true until CloseLoader or
        /// VisibleChanged clears it. On a later visit the flag is already true, so loader drops at
        /// once. Clicking the tab that is already active skips all of this and only re-renders.
        /// </summary>
        private async Task changeActiveGuid(string guid)
        {
            if (guid != activeGuid)
            {
                loader = true;
                StateHasChanged();

                // Yields so that the render with loader = true reaches the browser before the
                // render that creates the tab component.
                await Task.Delay(1);

                activeGuid = guid;

                // An unknown GUID matches no branch, so activeGuid still changes but loader is
                // left true.
                if (guid == TabGuid_GenelTanimlar)
                {
                    if (TabActive_GenelTanimlar == true) loader = false;
                    else TabActive_GenelTanimlar = true;
                }
                else if (guid == TabGuid_FiyatBilgisi)
                {
                    if (TabActive_FiyatBilgisi == true) loader = false;
                    else TabActive_FiyatBilgisi = true;
                }
                else if (guid == TabGuid_HareketBilgisi)
                {
                    if (TabActive_HareketBilgisi == true) loader = false;
                    else TabActive_HareketBilgisi = true;
                }
                else if (guid == TabGuid_MuhasebeKodlari)
                {
                    if (TabActive_MuhasebeKodlari == true) loader = false;
                    else TabActive_MuhasebeKodlari = true;
                }
                else if (guid == TabGuid_OzelKodlar)
                {
                    if (TabActive_OzelKodlar == true) loader = false;
                    else TabActive_OzelKodlar = true;
                }
            }

            // Runs in every case, including a click on the current tab, so the view always
            // reflects activeGuid and loader.
            StateHasChanged();
        }
        #endregion

        /// <summary>
        /// Created in OnInitialized over the stok object that exists at that moment, and null
        /// before initialization. The desktop EditForm uses it, and ValidateForm, BelgeKodGetir and
        /// the load path call Validate on it.
        /// </summary>
        public EditContext editContext;
        /// <summary>
        /// Receives the custom error messages. It is cleared at the start of each validation
        /// request so errors do not pile up.
        /// </summary>
        private ValidationMessageStore messageStore;
        /// <summary>
        /// Result of the last ValidateForm call and false until the first one. It is passed to the
        /// mobile view, and ClickedSaveButton stops when it is false.
        /// </summary>
        private bool isFormValid;

        #region [Render]

        /// <summary>
        /// Both layouts are always rendered, and CSS breakpoint classes hide one of them, so the
        /// mobile and desktop components exist side by side and edit the same stok. The sequence
        /// numbers are fixed literals, as the diffing algorithm requires.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // Inside a popup the container fills the available height and width. Otherwise it is a
            // column with horizontal margins.
            builder.AddAttribute(1, "class", FromPopup ? "d-flex flex-column h-100 w-100 position-relative" : "d-flex flex-column mx-2");

            // Mobil görünüm
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-block d-md-none");
            builder.OpenComponent<StokKartMobil>(4);
            // The mobile view reports an action name and a record as a tuple, and HandleItemClick
            // turns that name into save, info, close or delete.
            builder.AddComponentParameter(5, "OnItemClick", EventCallback.Factory.Create<(string, StokModel)>(this, HandleItemClick));
            builder.AddComponentParameter(6, "HizmetPage", this);
            // Passes the stok reference itself, not a copy, so edits in the mobile view change the
            // same object the desktop form and the validators read.
            builder.AddComponentParameter(7, "StokData", ModelObjectStok.stok);
            builder.AddComponentParameter(8, "IsFormValid", isFormValid);
            // Keeps a reference to the mobile component instance after it renders.
            builder.AddComponentReferenceCapture(9, value => stokKartMobil = (StokKartMobil)value);
            builder.CloseComponent();
            builder.CloseElement();

            // Masaüstü görünüm
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "d-none d-md-block");
            builder.OpenComponent<EditForm>(12);
            builder.AddComponentParameter(13, "EditContext", editContext);
            // The lambda ignores the EditContext argument and returns BuildForm, which binds its
            // inputs to ModelObjectStok.stok. Validation runs against the page's editContext
            // field.
            builder.AddAttribute(14, "ChildContent", (RenderFragment<EditContext>)(formContext => BuildForm));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();

            // MessageBox, ToastProvider and KayitBilgisi are rendered outside the layout wrapper
            // and captured by reference. They are null until the first render finishes, which is
            // why every use goes through ?. .
            builder.OpenComponent<MessageBox>(15);
            builder.AddComponentReferenceCapture(16, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();

            builder.OpenComponent<ToastProvider>(17);
            builder.AddComponentReferenceCapture(18, value => Toast = (ToastProvider)value);
            builder.CloseComponent();

            builder.OpenComponent<KayitBilgisi>(19);
            builder.AddComponentReferenceCapture(20, value => KayitBilgisi = (KayitBilgisi)value);
            builder.CloseComponent();
        }

        private void BuildForm(RenderTreeBuilder builder)
        {
            // Başlık kartı
            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "card mb-2");
            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "row mt-4");
            builder.AddMarkupContent(34, "<div class=\"col-lg-2 col-xl-auto align-items-start d-none d-xxl-block\"><div class=\"align-items-center d-flex mb-2\"><div class=\"symbol symbol-100px symbol-lg-120px symbol-fixed position-relative img-thumbnail mt-3 ms-4\"><img src=\"/assets/images/hizmet_kart_image.webp\" alt=\"image\"></div></div></div>");

            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "col-md-10 col-sm-12 d-flex flex-column fs-7 m-5 mt-4 pe-10 gap-2");

            builder.OpenComponent<QUAVINEXInput<string>>(37);
            builder.AddComponentParameter(38, "InfoTooltip", Localizer["tooltip_hizmet_kod"].Value);
            builder.AddComponentParameter(39, "InputType", InputGroupType.Code);
            builder.AddComponentParameter(40, "MaxLength", (int?)50);
            builder.AddComponentParameter(41, "Label", Localizer["kod"].Value);
            builder.AddComponentParameter(42, "LabelCssClass", "col-1 text-start quavinex-default-input-text");
            builder.AddComponentParameter(43, "DivCssClass", "align-items-center col-10 d-flex");
            // Pressing F5 in the code field calls BelgeKodGetir, which fetches a new number into
            // the code.
            builder.AddComponentParameter(44, "ShortcutKeys", new List<string> { "F5" });
            builder.AddComponentParameter(45, "OnShortcut", EventCallback.Factory.Create<KeyboardEventArgs>(this, BelgeKodGetir));
            builder.AddComponentParameter(46, "Value", ModelObjectStok.stok.kod);
            // Writes straight into the stok object. That change fires EditContext.OnFieldChanged,
            // which reruns ValidateForm.
            builder.AddComponentParameter(47, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ModelObjectStok.stok.kod = value));
            builder.AddComponentParameter(48, "ValueExpression", (Expression<Func<string>>)(() => ModelObjectStok.stok.kod));
            builder.CloseComponent();

            builder.OpenElement(49, "div");
            builder.AddAttribute(50, "class", "d-flex flex-column flex-md-nowrap flex-md-row flex-wrap mt-2");

            builder.OpenComponent<QUAVINEXInput<string>>(51);
            builder.AddComponentParameter(52, "InfoTooltip", Localizer["tooltip_hizmet_adi"].Value);
            builder.AddComponentParameter(53, "InputType", InputGroupType.Text);
            builder.AddComponentParameter(54, "MaxLength", (int?)99);
            builder.AddComponentParameter(55, "Label", Localizer["adi"].Value);
            builder.AddComponentParameter(56, "DivCssClass", "align-items-center col-md-3 d-flex form-floating pb-2 w-100 w-md-75");
            builder.AddComponentParameter(57, "Value", ModelObjectStok.stok.adi);
            builder.AddComponentParameter(58, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ModelObjectStok.stok.adi = value));
            builder.AddComponentParameter(59, "ValueExpression", (Expression<Func<string>>)(() => ModelObjectStok.stok.adi));
            builder.CloseComponent();

            builder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int>>(60);
            builder.AddComponentParameter(61, "InfoTooltip", Localizer["tooltip_hizmet_aktifpasif"].Value);
            builder.AddComponentParameter(62, "Label", Localizer["aktifpasif"].Value);
            builder.AddComponentParameter(63, "DivCssClass", "align-items-center d-flex form-floating pb-2 w-100 w-md-25");
            builder.AddComponentParameter(64, "ValueFieldName", "Key");
            builder.AddComponentParameter(65, "TextFieldName", "Value");
            builder.AddComponentParameter(66, "AllowUserInput", false);
            builder.AddComponentParameter(67, "AllowSearch", false);
            // The combo stores Key into _akpas: 1 shows the localized "active" text and 0 the
            // "passive" text. New records get 1 in OnCreatingPage.
            builder.AddComponentParameter(68, "Data", new Dictionary<int, string> { { 1, Localizer["aktif"].Value }, { 0, Localizer["pasif"].Value } });
            builder.AddComponentParameter(69, "Value", ModelObjectStok.stok._akpas);
            builder.AddComponentParameter(70, "ValueChanged", EventCallback.Factory.Create<int>(this, value => ModelObjectStok.stok._akpas = value));
            builder.AddComponentParameter(71, "ValueExpression", (Expression<Func<int>>)(() => ModelObjectStok.stok._akpas));
            builder.CloseComponent();

            builder.CloseElement();

            builder.OpenComponent<QUAVINEXInput<string>>(72);
            builder.AddComponentParameter(73, "InfoTooltip", Localizer["tooltip_hizmet_alternatifadi"].Value);
            builder.AddComponentParameter(74, "InputType", InputGroupType.Text);
            builder.AddComponentParameter(75, "MaxLength", (int?)99);
            builder.AddComponentParameter(76, "Label", Localizer["alternatifadi"].Value);
            builder.AddComponentParameter(77, "LabelCssClass", "col-1 text-start quavinex-default-input-text");
            builder.AddComponentParameter(78, "DivCssClass", "align-items-center col-10 d-flex");
            builder.AddComponentParameter(79, "Value", ModelObjectStok.stok.a_aadi);
            builder.AddComponentParameter(80, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ModelObjectStok.stok.a_aadi = value));
            builder.AddComponentParameter(81, "ValueExpression", (Expression<Func<string>>)(() => ModelObjectStok.stok.a_aadi));
            builder.CloseComponent();

            // Closes the input column, the row and the header card, in that order.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Sekme başlıkları
            builder.OpenElement(82, "div");
            builder.AddAttribute(83, "class", "card mb-0");
            builder.OpenElement(84, "ul");
            builder.AddAttribute(85, "class", "nav nav-tabs flex-nowrap text-nowrap border-bottom-0");

            builder.OpenElement(86, "li");
            builder.AddAttribute(87, "class", "nav-item");
            // The handler sits on the li, not the anchor. Bootstrap's data-bs-toggle switches the
            // visible tab in the browser while changeActiveGuid tracks the same choice on the
            // Blazor side for lazy rendering. Only this first anchor starts with the "active"
            // class, which matches activeGuid being set to the general tab at start.
            builder.AddAttribute(88, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => changeActiveGuid(TabGuid_GenelTanimlar)));
            builder.OpenElement(89, "a");
            builder.AddAttribute(90, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0 active");
            builder.AddAttribute(91, "data-bs-toggle", "tab");
            builder.AddAttribute(92, "href", "#hizmetgeneltanımlar");
            builder.AddContent(93, Localizer["geneltanimlar"].Value);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(94, "li");
            builder.AddAttribute(95, "class", "nav-item");
            builder.AddAttribute(96, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => changeActiveGuid(TabGuid_FiyatBilgisi)));
            builder.OpenElement(97, "a");
            builder.AddAttribute(98, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0");
            builder.AddAttribute(99, "data-bs-toggle", "tab");
            builder.AddAttribute(100, "href", "#hizmetfiyatbilgisi");
            builder.AddContent(101, Localizer["fiyatbilgisi"].Value);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(102, "li");
            builder.AddAttribute(103, "class", "nav-item");
            builder.AddAttribute(104, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => changeActiveGuid(TabGuid_HareketBilgisi)));
            builder.OpenElement(105, "a");
            builder.AddAttribute(106, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0");
            builder.AddAttribute(107, "data-bs-toggle", "tab");
            builder.AddAttribute(108, "href", "#hizmethareketbilgisi");
            builder.AddContent(109, Localizer["hareketbilgisi"].Value);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(110, "li");
            builder.AddAttribute(111, "class", "nav-item");
            builder.AddAttribute(112, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => changeActiveGuid(TabGuid_MuhasebeKodlari)));
            builder.OpenElement(113, "a");
            builder.AddAttribute(114, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0");
            builder.AddAttribute(115, "data-bs-toggle", "tab");
            builder.AddAttribute(116, "href", "#hizmetmuhasebe");
            builder.AddContent(117, Localizer["muhasebekodlari"].Value);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(118, "li");
            builder.AddAttribute(119, "class", "nav-item");
            builder.AddAttribute(120, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => changeActiveGuid(TabGuid_OzelKodlar)));
            builder.OpenElement(121, "a");
            builder.AddAttribute(122, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0");
            builder.AddAttribute(123, "data-bs-toggle", "tab");
            builder.AddAttribute(124, "href", "#masrafmuhasebe");
            builder.AddContent(125, Localizer["ozelkodlar"].Value);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            // Sekme içerikleri
            builder.OpenElement(126, "div");
            // The scroll class is dropped while the loader is shown, so the overlay covers the
            // fixed 68vh area and does not scroll away.
            builder.AddAttribute(127, "class", "card mb-2 " + (loader ? "" : "overflow-y-scroll"));
            builder.AddAttribute(128, "style", "min-height: 68vh; height: 68vh;");
            builder.OpenComponent<LoadingPanelComponent>(129);
            builder.AddComponentParameter(130, "ApplyBackgroundShading", true);
            builder.AddComponentParameter(131, "ZIndex", (int?)10);
            builder.AddComponentParameter(132, "Visible", loader);
            // Lets the loading panel clear loader by itself, which is the second way, after
            // CloseLoader, that the overlay is removed.
            builder.AddComponentParameter(133, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => loader = value));
            builder.AddAttribute(134, "ChildContent", (RenderFragment)BuildTabContent);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Always emits all five panes and gives "show active" only to the pane whose GUID equals
        /// activeGuid. A pane's child component is created only when the pane is active or its flag
        /// is set. For example, after visiting the general and price tabs, returning to general
        /// shows that pane while the price component stays mounted but hidden. Each child receives
        /// the shared stok and this page as HizmetPage.
        /// </summary>
        private void BuildTabContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(140, "div");
            builder.AddAttribute(141, "class", "tab-content");

            builder.OpenElement(142, "div");
            builder.AddAttribute(143, "class", "tab-pane fade mb-sm-5 " + (activeGuid == TabGuid_GenelTanimlar ? "show active" : ""));
            builder.AddAttribute(144, "id", "hizmetgeneltanımlar");
            builder.AddAttribute(145, "role", "tabpanel");
            builder.AddAttribute(146, "aria-labelledby", "hizmetgeneltanımlar");
            if (activeGuid == TabGuid_GenelTanimlar || TabActive_GenelTanimlar)
            {
                builder.OpenComponent<Hizmet_GenelTanimlar>(147);
                builder.AddComponentParameter(148, "Hizmet", ModelObjectStok.stok);
                builder.AddComponentParameter(149, "HizmetPage", this);
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.OpenElement(150, "div");
            builder.AddAttribute(151, "class", "tab-pane fade mb-sm-5 " + (activeGuid == TabGuid_FiyatBilgisi ? "show active" : ""));
            builder.AddAttribute(152, "id", "hizmetfiyatbilgisi");
            builder.AddAttribute(153, "role", "tabpanel");
            builder.AddAttribute(154, "aria-labelledby", "hizmetfiyatbilgisi");
            if (activeGuid == TabGuid_FiyatBilgisi || TabActive_FiyatBilgisi)
            {
                builder.OpenComponent<Hizmet_FiyatBilgisi>(155);
                builder.AddComponentParameter(156, "Hizmet", ModelObjectStok.stok);
                builder.AddComponentParameter(157, "HizmetPage", this);
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.OpenElement(158, "div");
            builder.AddAttribute(159, "class", "tab-pane fade mb-sm-5 " + (activeGuid == TabGuid_HareketBilgisi ? "show active" : ""));
            builder.AddAttribute(160, "id", "hizmethareketbilgisi");
            builder.AddAttribute(161, "role", "tabpanel");
            builder.AddAttribute(162, "aria-labelledby", "hizmethareketbilgisi");
            if (activeGuid == TabGuid_HareketBilgisi || TabActive_HareketBilgisi)
            {
                builder.OpenComponent<Hizmet_HareketBilgisi>(163);
                builder.AddComponentParameter(164, "Hizmet", ModelObjectStok.stok);
                builder.AddComponentParameter(165, "HizmetPage", this);
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.OpenElement(166, "div");
            builder.AddAttribute(167, "class", "tab-pane fade mb-sm-5 " + (activeGuid == TabGuid_MuhasebeKodlari ? "show active" : ""));
            builder.AddAttribute(168, "id", "hizmetmuhasebe");
            builder.AddAttribute(169, "role", "tabpanel");
            builder.AddAttribute(170, "aria-labelledby", "hizmetmuhasebe");
            if (activeGuid == TabGuid_MuhasebeKodlari || TabActive_MuhasebeKodlari)
            {
                builder.OpenComponent<Hizmet_MuhasebeBilgisi>(171);
                builder.AddComponentParameter(172, "Hizmet", ModelObjectStok.stok);
                builder.AddComponentParameter(173, "HizmetPage", this);
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.OpenElement(174, "div");
            builder.AddAttribute(175, "class", "tab-pane fade mb-sm-5 " + (activeGuid == TabGuid_OzelKodlar ? "show active" : ""));
            builder.AddAttribute(176, "id", "masrafozelkodlar");
            builder.AddAttribute(177, "role", "tabpanel");
            builder.AddAttribute(178, "aria-labelledby", "masrafozelkodlar");
            if (activeGuid == TabGuid_OzelKodlar || TabActive_OzelKodlar)
            {
                builder.OpenComponent<Hizmet_OzelKod>(179);
                builder.AddComponentParameter(180, "Hizmet", ModelObjectStok.stok);
                builder.AddComponentParameter(181, "HizmetPage", this);
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.CloseElement();
        }

        #endregion

        #region [Init]

        /// <summary>
        /// Page Events
        /// </summary>
        protected override void OnInitialized()
        {
            // Starts with empty brackets. OnAfterRender replaces the title with one that contains
            // the current code.
            this.Title = $"{Localizer["hizmet"]} [ ]";

            // Selects the general tab and marks it as created, so its component renders on the
            // first pass without going through changeActiveGuid.
            activeGuid = TabGuid_GenelTanimlar;
            TabActive_GenelTanimlar = true;

            // The layout receives a fragment with save, delete, an optional record-info button and
            // close. The creating context argument is not used.
            _footerFragment = context =>
            {
                return __builder =>
                {
                    __builder.OpenElement(0, "div");
                    __builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                    __builder.OpenComponent<QuavinexTooltipButton>(2);
                    __builder.AddComponentParameter(3, "TooltipText", Localizer["kaydet"].Value);
                    __builder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    __builder.AddComponentParameter(5, "IconCssClass", "fas fa-save fs-4");
                    __builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => ClickedSaveButton()));
                    __builder.CloseComponent();

                    __builder.OpenComponent<QuavinexTooltipButton>(7);
                    __builder.AddComponentParameter(8, "TooltipText", Localizer["sil"].Value);
                    __builder.AddComponentParameter(9, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    __builder.AddComponentParameter(10, "IconCssClass", "fas fa-trash-alt fs-4");
                    __builder.AddComponentParameter(11, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickedDeleteButton));
                    __builder.CloseComponent();

                    // The info button appears only when the record has a creating user, so a
                    // record that was never loaded or stored does not show it.
                    if (ModelObjectStok.stok.kayit_kullanici.HasValue)
                    {
                        __builder.OpenComponent<QuavinexTooltipButton>(12);
                        __builder.AddComponentParameter(13, "TooltipText", Localizer["kayitbilgisi"].Value);
                        __builder.AddComponentParameter(14, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                        __builder.AddComponentParameter(15, "IconCssClass", "fas fa-circle-info fs-4");
                        __builder.AddComponentParameter(16, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                        {
                            // Passes creator, modifier, and creation and change dates and times
                            // from the current stok to the record-info component.
                            KayitBilgisi?.Init(ModelObjectStok.stok.kayit_kullanici, ModelObjectStok.stok.degistiren_kullanici,
                                               ModelObjectStok.stok.kayit_tarihi, ModelObjectStok.stok.kayit_saati,
                                               ModelObjectStok.stok.degistirilme_tarihi, ModelObjectStok.stok.degistirilme_saati);
                        }));
                        __builder.CloseComponent();
                    }

                    __builder.OpenComponent<QuavinexTooltipButton>(17);
                    __builder.AddComponentParameter(18, "TooltipText", Localizer["kapat"].Value);
                    __builder.AddComponentParameter(19, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    __builder.AddComponentParameter(20, "IconCssClass", "fas fa-times fs-4");
                    __builder.AddComponentParameter(21, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                    {
                        // Close passes true to ClosePage, while the save and delete paths pass
                        // false after a successful operation.
                        var tabPage = TabPageManager.GetTabLayout();
                        if (tabPage is not null)
                            await tabPage.ClosePage(this, true);
                    }));
                    __builder.CloseComponent();

                    __builder.CloseElement();
                };
            };

            // Binds the EditContext to the stok instance present at initialization, before
            // OnCreatingPage has loaded or seeded anything.
            editContext = new EditContext(ModelObjectStok.stok);
            messageStore = new ValidationMessageStore(editContext);

            // Field CSS classes come from CustomFieldCssClassProvider instead of the default
            // valid/invalid classes.
            editContext.SetFieldCssClassProvider(new CustomFieldCssClassProvider());

            // Validation request olayında kendi hata mesajlarımızı buraya ekleyelim
            editContext.OnValidationRequested += (sender, args) =>
            {
                messageStore.Clear();  // öncekileri temizle

                // IsNullOrWhiteSpace rejects null, empty and all-space values alike, so a code of
                // "   " is an error here even though the save null check lets it through.
                if (string.IsNullOrWhiteSpace(ModelObjectStok.stok.kod))
                    messageStore.Add(new FieldIdentifier(ModelObjectStok.stok, nameof(ModelObjectStok.stok.kod)), "Kod boş olamaz.");

                if (string.IsNullOrWhiteSpace(ModelObjectStok.stok.adi))
                    messageStore.Add(new FieldIdentifier(ModelObjectStok.stok, nameof(ModelObjectStok.stok.adi)), "Ad boş olamaz.");

                // The unit is checked as well, although none of the header inputs here edit it. A
                // record without a_birim therefore stays invalid whatever the header holds.
                if (string.IsNullOrWhiteSpace(ModelObjectStok.stok.a_birim))
                    messageStore.Add(new FieldIdentifier(ModelObjectStok.stok, nameof(ModelObjectStok.stok.a_birim)), "Birim boş olamaz.");
            };

            // Alan değiştiğinde, editContext validation'u tetikleyen event:
            editContext.OnFieldChanged += async (sender, args) =>
            {
                // Each field change reruns the full validation and, through ChangeState, refreshes
                // the hosting layout, so the footer and the mobile view get the new isFormValid.
                await ValidateForm();
            };
            base.OnInitialized();
        }
        /// <summary>
        /// editContext.Validate() raises OnValidationRequested and returns true only when the
        /// message store is empty. For example, kod "H001", adi "" and a_birim "ADET" give one
        /// message, so isFormValid becomes false.
        /// </summary>
        async Task ValidateForm()
        {
            isFormValid = editContext.Validate();
            // EditContext.Validate() fonksiyonu, yukarıda eklediğimiz validation'ları çalıştırır.
            // false dönerse form invalid (disabled), true dönerse form valid (enabled) olur.

            StateHasChanged();
            await ChangeState();
        }
        /// <summary>
        /// Asks the hosting layout to re-render this page, for example its title or footer, and
        /// then re-renders the page itself. It is virtual so derived pages can change this.
        /// </summary>
        public virtual async Task ChangeState()
        {
            var tabPage = TabPageManager.GetTabLayout();
            if (tabPage is not null)
                await tabPage.RefreshPage(this);

            StateHasChanged();
        }
        /// <summary>
        /// Public so that components holding this page, such as the tab children given HizmetPage,
        /// can remove the tab overlay once they have finished loading.
        /// </summary>
        public void CloseLoader()
        {
            loader = false;
            StateHasChanged();
        }
        /// <summary>
        /// Sayfa açılış parametrelerini handle eder.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {

            // With an "id" parameter the record is loaded on a background task that is not
            // awaited, so this method returns before the data arrives and the page first renders
            // the default model. A non-OK status, a non-OKEY result or an exception shows an error
            // message and leaves that default model in place.
            var id = e.Parameters.FirstOrDefault(p => p.Key == "id").Value?.ToString();
            // The id comes from the creating event's parameters here, while delete and save later
            // read it from PageParameters.
            if (!string.IsNullOrEmpty(id))
            {
                Task.Run(() =>
                {
                    // Runs on a pool thread, so everything that touches the UI afterwards is sent
                    // back through InvokeAsync.
                    var response = Api.Send<StokModel>(EndPoints.StokGet, [("id", id)]);
                    if (response.Status == HttpStatusCode.OK)
                    {
                        if (response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OKEY))
                        {
                            // A successful response with empty content replaces the model with a
                            // blank StokModel.
                            var model = response.Response.ICERIK ?? new StokModel();
                            ModelObjectStok.stok = model;
                            // A record whose a_tur is "12" sets AbonelikSecili, and
                            // ClickedSaveButton writes it back as "12" or "5", so the value
                            // round-trips through a save.
                            AbonelikSecili = model.a_tur == "12";
                            // Validates right after loading so the error messages and the field
                            // classes reflect the loaded record.
                            editContext.Validate();
                            // Marshals the re-render onto the renderer's context, because this
                            // code runs outside it.
                            InvokeAsync(StateHasChanged);
                            return;
                        }
                    }
                    // Reached when the status is not OK or DURUM is not the OKEY message. The
                    // server's MESAJ is shown when present.
                    InvokeAsync(() => { Toast?.ShowError(response.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]); });
                }).ContinueWith(t => InvokeAsync(() => { Toast?.ShowError(Localizer["islemtamamlanirkenhataolustu"]); }), TaskContinuationOptions.OnlyOnFaulted);
            }
            else
            {
                // A new record gets its code from the same ApiManager.Numarator call that F5 uses,
                // plus fixed starting values for _akpas, a_aon and a_son.
                ModelObjectStok.stok.kod = ApiManager.Numarator(Api, "2", "F");
                ModelObjectStok.stok._akpas = 1; // Aktif Pasif         
                ModelObjectStok.stok.a_aon = 2;
                ModelObjectStok.stok.a_son = 1;
            }
        }

        /// <summary>
        /// Rebuilds the title from the current code after every render and refreshes the layout
        /// only when the title changed. For example, with code H001 the title becomes the localized
        /// word followed by "[ H001 ]". The comparison keeps the refresh from triggering again on
        /// the render it causes.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            var newtitle = Localizer["hizmet"] + $" [ {ModelObjectStok.stok.kod} ]";
            if (Title != newtitle)
            {
                Title = newtitle;
                var tabPage = TabPageManager.GetTabLayout();
                if (tabPage is not null)
                    tabPage.RefreshPage(this);
            }
            base.OnAfterRender(firstRender);
        }
        /// <summary>
        /// Validates once after the first render, so isFormValid and the error messages reflect the
        /// initial or seeded model without waiting for a field change.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await ValidateForm();
            }
            await base.OnAfterRenderAsync(firstRender);
        }
        #endregion

        #region [Kaydet / Sil]
        /// <summary>
        /// Hizmet Silme İşlemi
        /// </summary>
        public virtual async Task ClickedDeleteButton()
        {
            // Only null is rejected here. Empty strings pass on to the id check.
            if (ModelObjectStok.stok.kod == null || ModelObjectStok.stok.adi == null)
            {
                Toast?.ShowError(Localizer["koduveyeaadibosolamaz"]);
                return;
            }

            // Without an id in PageParameters, for an unsaved record, the method does nothing and
            // shows no message.
            var id = PageParameters.FirstOrDefault(p => p.Key == "id").Value?.ToString();
            if (!string.IsNullOrEmpty(id))
            {
                // Waits for the user's answer. Any answer other than Yes ends the method without a
                // message.
                var result = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"].Value, "Soru")!;
                if (result == Components.Utilities.DialogResult.Yes)
                {
                    var response = Api.Send<bool>(EndPoints.StokDelete, [("id", id)]);

                    if (response.Status == HttpStatusCode.OK)
                    {
                        if (response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OKEY))
                        {
                            // ICERIK is the server's boolean result, and a missing value counts as
                            // failure.
                            if (response.Response?.ICERIK ?? false)
                            {
                                // Resets the model and clears PageParameters before closing the
                                // page, so any later save from this instance would take the insert
                                // path.
                                ModelObjectStok.stok = new StokModel();

                                PageParameters = new Dictionary<string, object>();

                                await InvokeAsync(StateHasChanged);

                                Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
                                var tabPage = TabPageManager.GetTabLayout();
                                if (tabPage is not null)
                                    await tabPage.ClosePage(this, false);
                                return;
                            }
                        }
                    }
                    // Shared error exit for a non-OK status, a non-OKEY DURUM or a false ICERIK.
                    Toast?.ShowError(response.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
                }
            }
        }

        /// <summary>
        /// Hizmet Kaydetme İşlemi
        /// </summary>
        public virtual async Task ClickedSaveButton(bool Kopyala = false)
        {
            // Only null is rejected here. An empty or whitespace code or name passes this check
            // and is then stopped by the form validation.
            if (ModelObjectStok.stok.kod == null || ModelObjectStok.stok.adi == null)
            {
                Toast?.ShowError(Localizer["koduveyeaadibosolamaz"]);
                return;
            }
            // The full validation runs after the null check, so empty or whitespace values and a
            // missing unit stop the save here without a toast.
            await ValidateForm();
            if (!isFormValid)
                return;
            ModelObjectStok.stok.a_tur = AbonelikSecili ? "12" : "5";
            // Sends no unit list with the request.
            ModelObjectStok.birim_listesi = null;
            // The presence of an id chooses update, and its absence chooses insert.
            var id = PageParameters?.FirstOrDefault(p => p.Key == "id").Value?.ToString();
            if (!string.IsNullOrEmpty(id))
            {
                var response = Api.Send<bool>(EndPoints.StokUpdate, ModelObjectStok);
                if (response.Status == HttpStatusCode.OK && response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OKEY))
                {
                    // The update endpoint returns a boolean, and true is treated as success.
                    if (response.Response.ICERIK)
                    {
                        Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);

                        var tabPage = TabPageManager.GetTabLayout();
                        if (tabPage is not null)
                        {
                            // From a popup the page opens StokAra and is not closed. Otherwise it
                            // reopens HizmetAra only when that page is already open, then closes
                            // itself.
                            if (FromPopup)
                            {
                                await tabPage.OpenPage<StokAra>();
                            }
                            else
                            {
                                bool isIslemlerAcik = await tabPage.IsOpen<HizmetAra>();
                                if (isIslemlerAcik)
                                    await tabPage.OpenPage<HizmetAra>();

                                await tabPage.ClosePage(this, false);
                            }
                        }
                    }
                    else Toast?.ShowError(response.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
                }
                else Toast?.ShowError(response.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
            }
            else
            {
                // The insert endpoint returns an int, and any non-zero value is treated as
                // success.
                var response = Api.Send<int>(EndPoints.StokInsert, ModelObjectStok);
                if (response.Status == HttpStatusCode.OK && response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OKEY))
                {
                    if (response.Response.ICERIK != 0)
                    {
                        Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);

                        var tabPage = TabPageManager.GetTabLayout();
                        if (tabPage is not null)
                        {
                            // After an insert HizmetAra is always opened, whether or not it was
                            // open before, and then this page closes.
                            await tabPage.OpenPage<HizmetAra>();
                            await tabPage.ClosePage(this, false);
                        }
                    }
                    else Toast?.ShowError(response.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
                }
                else Toast?.ShowError(response.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
            }
        }
        #endregion

        #region [Page Yapılandırma]

        /// <summary>
        /// Opens another instance of this page type through the layout and passes this page as the
        /// argument.
        /// </summary>
        protected virtual async Task ClickNewButton()
        {
            var tabPage = TabPageManager.GetTabLayout();
            if (tabPage is not null)
                await tabPage.OpenPage<Hizmet>(this);
        }
        /// <summary>
        /// Page Close Click
        /// </summary>
        protected virtual async Task ClickedBackBotton()
        {
            var tabPage = TabPageManager.GetTabLayout();
            if (tabPage is not null)
                await tabPage.ClosePage(this, true);
        }
        /// <summary>
        /// IDisposable
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        #region [Edit-Form-Validation]

        /// <summary>
        /// Maps the mobile view's action names to the page handlers. Save and delete use the shared
        /// ModelObjectStok, while info uses the record carried in the tuple.
        /// </summary>
        private async Task HandleItemClick((string, StokModel) e)
        {
            switch (e.Item1)
            {
                case "save":
                    await ClickedSaveButton();
                    break;
                case "info":
                    KayitBilgisi?.Init(e.Item2.kayit_kullanici, e.Item2.degistiren_kullanici,
                e.Item2.kayit_tarihi, e.Item2.kayit_saati,
                e.Item2.degistirilme_tarihi, e.Item2.degistirilme_saati);
                    break;
                case "close":
                    {
                        var tabPage = TabPageManager.GetTabLayout();
                        if (tabPage is not null)
                            await tabPage.ClosePage(this,true);
                    }
                    break;
                case "delete":
                    await ClickedDeleteButton();
                    break;
                default:
                    // Any other action name shows an error toast that includes the name.
                    Toast?.ShowError("Bilinmeyen işlem: " + e.Item1);
                    break;
            }

        }

        /// <summary>
        /// Fetches a new code and then calls NotifyFieldChanged, which fires OnFieldChanged and so
        /// ValidateForm, so a code error clears without waiting for the user to type.
        /// </summary>
        protected virtual void BelgeKodGetir()
        {
            ModelObjectStok.stok.kod = ApiManager.Numarator(Api, "2", "F");
            StateHasChanged();
           editContext.NotifyFieldChanged(FieldIdentifier.Create(() => ModelObjectStok.stok.kod));
            editContext.Validate();
        }


        #endregion

        #region [Hareket Bilgisi]
        /// <summary>
        /// Captured in BuildRenderTree. Both are null before the first render, so the delete and
        /// save paths use ?. on them.
        /// </summary>
        private MessageBox MessageBox;
        private ToastProvider Toast;
        #endregion

        #region [Form]
        /// <summary>
        /// Set by the reference capture in BuildRenderTree.
        /// </summary>
        private StokKartMobil stokKartMobil;
        #endregion

        #region [Kayıt Bilgisi]
        /// <summary>
        /// Shows creator and change information. It is filled through Init from the footer info
        /// button or the mobile "info" action.
        /// </summary>
        protected KayitBilgisi KayitBilgisi;
        #endregion

        #region Hizmet Ekle
        /// <summary>
        /// When true, a save writes a_tur as "12", and when false as "5". It is set from a_tur on
        /// load and is public so components that hold this page can read or change it.
        /// </summary>
        public bool AbonelikSecili { get; set; }
        #endregion
    }

}
