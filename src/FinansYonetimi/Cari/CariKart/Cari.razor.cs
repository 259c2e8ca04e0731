/*
 * Shows and edits one current-account (cari) record as a tab page. The page has a header form,
 * detail tabs that are created the first time they are opened, and a custom footer with save,
 * delete, record-info and close buttons plus read-only balances. A quick-action menu opens new
 * documents for the account. OnInitialized builds an EditContext whose validation requires kod,
 * adi and every field that the server's required-field rules mark; OnInitializedAsync loads those
 * rules and builds the footer. OnCreatingPage either loads the record named by the "id" parameter
 * or prepares a new record with a generated code and the rule defaults. Tab panes receive this
 * page and ModelObject, some hand their lists back through DataSourceChanged callbacks, and
 * ClickedSaveButton sends ModelObject together with those lists to be updated or inserted.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Results;
using QUAVINEXModels.Utilities;
using Client.Components;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.FinansYonetimi.Banka;
using Client.Pages.FinansYonetimi.Cari.CariKartMobil;
using Client.Pages.FinansYonetimi.Components;
using Client.Pages.FinansYonetimi.CekSenet;
using Client.Pages.FinansYonetimi.Kasa;
using Client.Pages.SatinAlma.Siparis;
using Client.Pages.SatinAlma.Teklifler;
using Client.Pages.SatisDagitim.Components;
using Client.Pages.SatisDagitim.Fatura;
using Client.Pages.SatisDagitim.İrsaliye;
using Client.Pages.SatisDagitim.Siparis;
using Client.Pages.SatisDagitim.Teklifler;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Data;
using System.Linq.Expressions;
using System.Net;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using IJSRuntime = Microsoft.JSInterop.IJSRuntime;

namespace Client.Pages.FinansYonetimi.Cari.CariKart
{
    public class Cari : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Shared CSS for every footer icon button, so the save, delete, info and close buttons
        /// render at the same size and spacing.
        /// </summary>
        private const string FooterButtonCssClass = "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2";

        /// <summary>
        /// Captured from the DxContextMenu rendered in BuildRenderTree and null until the first
        /// render completes. OpenRightContextMenu replaces its Items before each ShowAsync, so one
        /// menu instance serves every quick-action button.
        /// </summary>
        private DevExpress.Blazor.DxContextMenu RightContextMenu { get; set; } = null!;

        /// <summary>
        /// Tab caption: OnInitializedAsync sets it to the localized word, and OnAfterRender later
        /// appends the kod in brackets, refreshing the tab when the text changes.
        /// </summary>
        public string Title { get; set; } = $"Cari ";

        public string Id { get; set; } = "finansyonetimi_cari_carigenelbilgiler";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;

        /// <summary>
        /// Record bound to every header input and passed to each tab pane as "Cari". OnCreatingPage
        /// and ClickedDeleteButton replace the whole object rather than editing it, so bindings and
        /// panes pick up a new reference on the next render.
        /// </summary>
        protected virtual QUAVINEXModels.Models.Api.CariModel ModelObject { get; set; } = new QUAVINEXModels.Models.Api.CariModel();

        /// <summary>
        /// Tab keys generated per page instance. BuildTabHeader and BuildTabPane compare them with
        /// activeGuid, and BuildTabPane also writes them as the pane element's id and aria target.
        /// </summary>
        protected string TabGuid_FaturaSevk = Extensions.GenerateGuid();
        protected string TabGuid_TicariBilgiler = Extensions.GenerateGuid();
        protected string TabGuid_Risk = Extensions.GenerateGuid();
        protected string TabGuid_Grup = Extensions.GenerateGuid();
        protected string TabGuid_Hareket = Extensions.GenerateGuid();
        protected string TabGuid_Banka = Extensions.GenerateGuid();
        protected string TabGuid_Calisan = Extensions.GenerateGuid();
        protected string TabGuid_Ozelgun = Extensions.GenerateGuid();
        protected string TabGuid_Dokuman = Extensions.GenerateGuid();
        protected string TabGuid_SatAl = Extensions.GenerateGuid();
        protected string TabGuid_DovizHareket = Extensions.GenerateGuid();
        protected string TabGuid_Gorusmeler = Extensions.GenerateGuid();
        protected string TabGuid_Siparis = Extensions.GenerateGuid();
        protected string TabGuid_EFatura = Extensions.GenerateGuid();
        protected string TabGuid_B2bB2c = Extensions.GenerateGuid();

        /// <summary>
        /// Key of the visible tab. OnInitializedAsync points it at the FaturaSevk tab; afterwards
        /// it changes only through changeActiveGuid.
        /// </summary>
        protected string activeGuid = "";

        [Inject]
        private IStringLocalizer<Resource> Localizer { set; get; } = null!;

        [Inject]
        private PermissionManager permissionManager { get; set; } = null!;

        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = null!;

        [Inject]
        private MessageBoxManager messageBoxManager { set; get; } = null!;

        [Inject]
        private AuthenticationStateProvider authProvider { set; get; } = null!;

        [Inject]
        private HttpClient HttpClient { set; get; } = null!;

        [Inject]
        private TabLayoutManager TabPageManager { set; get; } = null!;

        [Inject]
        private EnumService EnumService { set; get; } = null!;

        [Inject]
        private DateTimeService DateTimeService { set; get; } = null!;

        [Inject]
        private IJSRuntime JsRuntime { set; get; } = null!;

        [Inject]
        private AuthStateMonitorService AuthMonitor { set; get; } = null!;

        [Inject]
        private ParametreService parametreler { get; set; } = null!;

        [Inject]
        private NavigationManager Navigation { set; get; } = null!;

        [Inject]
        private ShortcutManager ShortcutManager { set; get; } = null!;

        [Inject]
        private ApiService Api { set; get; } = null!;

        [Inject]
        private LoadingManager LoadingManager { set; get; } = null!;

        [Inject]
        private Starterkit._keenthemes.libs.IKTTheme KTTheme { set; get; } = null!;

        /// <summary>
        /// Document kinds offered by the quick-action menu. Tur groups entries per quick-action
        /// button, and Id is the document type that YeniBelge routes on.
        /// </summary>
        protected List<MaxIdModel> RightMenuList { get; set; } = new List<MaxIdModel>();

        /// <summary>
        /// Creation parameters. ClickedSaveButton and ClickedDeleteButton look up "id" here: an
        /// entry means an existing record is being edited, and no entry means a save inserts.
        /// </summary>
        public Dictionary<string, object> PageParameters { get; set; }

        /// <summary>
        /// Required-field rules for the "CARI" form. Each entry names a control (obje), whether it
        /// is required (deger), a display text used in messages (metin) and an optional default
        /// value (ilkleme).
        /// </summary>
        protected List<ZorunluAlanlarModel> ZorunluAlanlarData { get; set; } = new();

        /// <summary>
        /// The tab layout renders the footer from this fragment. It is assigned once in
        /// OnInitializedAsync, but because the lambda reads this page's fields, every render
        /// reflects the current ModelObject, FromPopup and isFormValid.
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }

        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment = null;
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// Always false for this page.
        /// </summary>
        public bool SinglePage
        {
            get { return false; }
        }
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        /// <summary>
        /// Popup mode changes the outer layout classes, hides the quick-action panel, drops the
        /// Enabled binding on the save button and adds vn and adi checks in ClickedSaveButton.
        /// </summary>
        public bool FromPopup { get; set; }
        /// <summary>
        /// Callbacks waiting for the next popup selection. The same list object is handed to the
        /// Cari_GrupBilgileri pane, so items added there are run here.
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();

        /// <summary>
        /// Drops queued callbacks without running them.
        /// </summary>
        public async Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
        }
        /// <summary>
        /// Runs each queued callback in order with the selected item, then empties the list, so a
        /// callback fires at most once per selection. If one throws, the later ones are not run and
        /// the list is not cleared.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            foreach (var f in PageSelectBox_PopupSelectFunctions)
            {
                await f.Invoke(data);
            }
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// When true, the header inputs are editable. OnCreatingPage sets it to false for an
        /// existing record if the user lacks "Finans.Cari.Kart.Duzenle", and nothing in this class
        /// sets it back.
        /// </summary>
        private bool BelgeKilit { get; set; } = true;

        protected override async Task OnInitializedAsync()
        {
            Title = Localizer["cari"];

            // Marks the first tab as created, so BuildTabPane renders its component on the first
            // render without going through changeActiveGuid.
            activeGuid = TabGuid_FaturaSevk;
            TabActive_FaturaSevk = true;
            // Each entry's Tur must match a tur string passed to BuildQuickActionLink; for
            // example, the "kasa" button filters to Ids 30 and 29. Each Id also needs a branch in
            // YeniBelge, or clicking the entry opens nothing.
            RightMenuList = new List<MaxIdModel>(){
                new(){Id = 38 ,Tur = "teklif",Adi = Localizer["alinanteklifler"]},
                new(){Id = 39 ,Tur = "teklif",Adi = Localizer["verilenteklifler"]},
                new(){Id = 33 ,Tur = "siparis",Adi = Localizer["alinansiparisler"]},
                new(){Id = 34 ,Tur = "siparis",Adi = Localizer["verilensiparisler"]},
                new(){Id = 43 ,Tur = "irsaliye",Adi = Localizer["malalimirsaliyesi"]},
                new(){Id = 40 ,Tur = "irsaliye",Adi = Localizer["perakendesatisirsaliyesi"]},
                new(){Id = 41 ,Tur = "irsaliye",Adi = Localizer["taptansatisirsaliyesi"]},
                new(){Id = 94 ,Tur = "irsaliye",Adi = Localizer["perakendesatisiadeirsaliyesi"]},
                new(){Id = 95 ,Tur = "irsaliye",Adi = Localizer["toptansatisiadeirsaliyesi"]},
                new(){Id = 69 ,Tur = "irsaliye",Adi = Localizer["malalimiadeirsaliyesi"]},
                new(){Id = 10 ,Tur = "fatura",Adi = Localizer["perakendesatisfaturasi"]},
                new(){Id = 11 ,Tur = "fatura",Adi = Localizer["toptansatisfaturasi"]},
                new(){Id = 14 ,Tur = "fatura",Adi = Localizer["verilenhizmetfaturasi"]},
                new(){Id = 17 ,Tur = "fatura",Adi = Localizer["malalimfaturasi"]},
                new(){Id = 18 ,Tur = "fatura",Adi = Localizer["alinanhizmetfaturasi"]},
                new(){Id = 20 ,Tur = "fatura",Adi = Localizer["alimadefaturasi"]},
                new(){Id = 12 ,Tur = "fatura",Adi = Localizer["perakendesatisiadefaturasi"]},
                new(){Id = 13 ,Tur = "fatura",Adi = Localizer["toptansatisiadefaturasi"]},
                new(){Id = 16 ,Tur = "fatura",Adi = Localizer["verilenfiyatfarkifaturasi"]},
                new(){Id = 30, Tur = "kasa", Adi = Localizer["kasaodeme"]},
                new(){Id = 29, Tur = "kasa", Adi = Localizer["kasatahsilat"]},
                new(){Id = 27, Tur = "banka", Adi = Localizer["alinanhavale"]},
                new(){Id = 28, Tur = "banka", Adi = Localizer["gonderilenhavale"]},
                new(){Id = 103, Tur = "ceksenet", Adi = Localizer["senetcikisi"]},
                new(){Id = 101, Tur = "ceksenet", Adi = Localizer["senetgirisi"]},
                new(){Id = 102, Tur = "ceksenet", Adi = Localizer["cekcikisi"]},
                new(){Id = 100, Tur = "ceksenet", Adi = Localizer["cekgirisi"]},
            };
            // Fetches the required-field rules for this form. A non-OK status, a non-success DURUM
            // or a null ICERIK leaves ZorunluAlanlarData empty, and validation then checks only
            // kod and adi.
            var ZorunluAlanlar = Api.Send<List<ZorunluAlanlarModel>>(EndPoints.ZorunluAlanlarGetList, ("form", "CARI"));
            if (ZorunluAlanlar.Status == HttpStatusCode.OK)
            {
                if (ZorunluAlanlar.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Success))
                {
                    if (ZorunluAlanlar.Response.ICERIK != null)
                    {
                        ZorunluAlanlarData = ZorunluAlanlar.Response.ICERIK;
                    }
                }
            }

            // Built once here, but as a lambda it reads FromPopup, isFormValid and ModelObject
            // each time the layout renders it. That way the button states and balance values
            // follow the current record.
            _footerFragment = context => builder =>
            {
                builder.OpenElement(434, "div");
                builder.AddAttribute(435, "class", "d-flex align-items-center justify-content-between flex-nowrap flex-row");
                builder.OpenElement(436, "div");
                builder.AddAttribute(437, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                // In popup mode the save button is always clickable and ClickedSaveButton checks
                // vn and adi itself. On the normal page the button is disabled until editContext
                // validates.
                if (FromPopup)
                {
                    builder.OpenComponent<QuavinexTooltipButton>(438);
                    builder.AddComponentParameter(439, "TooltipText", Localizer["kaydet"].Value);
                    builder.AddComponentParameter(440, "CssClass", FooterButtonCssClass);
                    builder.AddComponentParameter(441, "IconCssClass", "las la-save fs-4");
                    builder.AddComponentParameter(442, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => ClickedSaveButton(false)));
                    builder.CloseComponent();
                }
                else
                {
                    builder.OpenComponent<QuavinexTooltipButton>(443);
                    builder.AddComponentParameter(444, "Enabled", isFormValid);
                    builder.AddComponentParameter(445, "TooltipText", Localizer["kaydet"].Value);
                    builder.AddComponentParameter(446, "CssClass", FooterButtonCssClass);
                    builder.AddComponentParameter(447, "IconCssClass", "las la-save fs-4");
                    builder.AddComponentParameter(448, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => ClickedSaveButton(false)));
                    builder.CloseComponent();
                }

                builder.OpenComponent<QuavinexTooltipButton>(449);
                builder.AddComponentParameter(450, "TooltipText", Localizer["sil"].Value);
                builder.AddComponentParameter(451, "CssClass", FooterButtonCssClass);
                builder.AddComponentParameter(452, "IconCssClass", "las la-trash-alt fs-4");
                builder.AddComponentParameter(453, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickedDeleteButton));
                builder.CloseComponent();

                // The record-info button is added only when kayit_kullanici has a value. Clicking
                // it passes the six audit fields of ModelObject to the KayitBilgisi component.
                if (ModelObject.kayit_kullanici.HasValue)
                {
                    builder.OpenComponent<QuavinexTooltipButton>(454);
                    builder.AddComponentParameter(455, "TooltipText", Localizer["kayitbilgisi"].Value);
                    builder.AddComponentParameter(456, "CssClass", FooterButtonCssClass);
                    builder.AddComponentParameter(457, "IconCssClass", "fas fa-circle-info fs-4");
                    builder.AddComponentParameter(458, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                    {
                        KayitBilgisi?.Init(ModelObject.kayit_kullanici, ModelObject.degistiren_kullanici, ModelObject.kayit_tarihi, ModelObject.kayit_saati, ModelObject.degistirilme_tarihi, ModelObject.degistirilme_saati);
                    }));
                    builder.CloseComponent();
                }

                builder.OpenComponent<QuavinexTooltipButton>(459);
                builder.AddComponentParameter(460, "TooltipText", Localizer["kapat"].Value);
                builder.AddComponentParameter(461, "CssClass", FooterButtonCssClass);
                builder.AddComponentParameter(462, "IconCssClass", "fas fa-times fs-4");
                // Closes the page with true, the same flag the back button and the mobile "close"
                // action use. Successful save and delete close it with false instead.
                builder.AddComponentParameter(463, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    var tabLayout = TabPageManager.GetTabLayout();
                    if (tabLayout != null)
                        await tabLayout.ClosePage(this, true);
                }));
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenElement(465, "div");
                builder.AddAttribute(466, "class", "align-items-center d-flex flex-end mb-6 mt-2 py-2 w-100");

                // Balances are display-only (Enabled false) and shown with two decimals by the N2
                // format; borc, alacak and bakiye come straight from ModelObject.
                builder.OpenComponent<QUAVINEXInput<double?>>(467);
                builder.AddComponentParameter(468, "Label", Localizer["borc"].Value);
                builder.AddComponentParameter(469, "Enabled", false);
                builder.AddComponentParameter(470, "DisplayFormat", "N2");
                builder.AddComponentParameter(471, "Value", ModelObject.bbakiye);
                builder.AddComponentParameter(472, "CssClass", "align-items-center d-flex form-floating");
                builder.CloseComponent();

                builder.OpenComponent<QUAVINEXInput<double?>>(474);
                builder.AddComponentParameter(475, "Label", Localizer["alacak"].Value);
                builder.AddComponentParameter(476, "Enabled", false);
                builder.AddComponentParameter(477, "DisplayFormat", "N2");
                builder.AddComponentParameter(478, "Value", ModelObject.abakiye);
                builder.AddComponentParameter(479, "CssClass", "align-items-center d-flex form-floating");
                builder.CloseComponent();

                builder.OpenComponent<QUAVINEXInput<double?>>(481);
                builder.AddComponentParameter(482, "Label", Localizer["bakiye"].Value);
                builder.AddComponentParameter(483, "Enabled", false);
                builder.AddComponentParameter(484, "DisplayFormat", "N2");
                builder.AddComponentParameter(485, "Value", ModelObject.bakiye);
                builder.AddComponentParameter(486, "CssClass", "align-items-center d-flex form-floating");
                builder.CloseComponent();

                // bakiyetur is placed after the balance with an empty label, and its input element
                // is hidden by d-none.
                builder.OpenComponent<QUAVINEXInput<string>>(488);
                builder.AddComponentParameter(489, "Label", "");
                builder.AddComponentParameter(490, "InputCssClass", "d-none");
                builder.AddComponentParameter(491, "Enabled", false);
                builder.AddComponentParameter(492, "Value", ModelObject.bakiyetur);
                builder.AddComponentParameter(493, "CssClass", "align-items-center d-flex form-floating");
                builder.CloseComponent();

                builder.CloseElement();
                builder.CloseElement();
            };
        }

        private bool LoadingPanelVisible { get; set; } = false;

        /// <summary>
        /// Runs the OnValidationRequested handler set up in OnInitialized, stores the result for
        /// the save button, re-renders, and refreshes the tab layout so the footer fragment sees
        /// the new isFormValid.
        /// </summary>
        async Task ValidateForm()
        {
            isFormValid = editContext.Validate();
            StateHasChanged();
            await ChangeState();
        }

        #region [ Sayfa Düzeni ]

        /// <summary>
        /// The mobile CariKartMobil and the desktop EditForm are both always rendered, and
        /// Bootstrap display classes hide one of them by screen width. Both therefore work on the
        /// same ModelObject and page state.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", FromPopup ? "d-flex flex-column h-100 w-100 position-relative" : "d-flex flex-column mx-2");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-block d-md-none");
            builder.OpenComponent<CariKartMobil.CariKartMobil>(4);
            // The mobile view reports its buttons as (action, record) tuples, which
            // HandleItemClick dispatches to the same save, delete and close methods.
            builder.AddComponentParameter(5, "OnItemClick", EventCallback.Factory.Create<(string, QUAVINEXModels.Models.Api.CariModel)>(this, HandleItemClick));
            builder.AddComponentParameter(6, "CariPage", this);
            builder.AddComponentParameter(7, "CariData", ModelObject);
            builder.AddComponentParameter(8, "IsFormValid", isFormValid);
            builder.AddComponentReferenceCapture(9, value => cariKartMobil = (CariKartMobil.CariKartMobil)value);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "d-none d-md-block");
            builder.OpenComponent<EditForm>(13);
            builder.AddComponentParameter(14, "EditContext", editContext);
            // The EditContext argument is ignored; BuildFormContent reads editContext and
            // ModelObject directly from the page.
            builder.AddAttribute(15, "ChildContent", (RenderFragment<EditContext>)(formContext => BuildFormContent));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();

            // Helper components rendered once at the page root. Their references are only captured
            // after rendering, which is why callers reach MessageBox, Toast, KasaIslem, BankaIslem
            // and KayitBilgisi through ?..
            builder.OpenComponent<MessageBox>(412);
            builder.AddComponentReferenceCapture(413, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();

            builder.OpenComponent<ToastProvider>(415);
            builder.AddComponentReferenceCapture(416, value => Toast = (ToastProvider)value);
            builder.CloseComponent();

            builder.OpenComponent<FirmaListPopup>(418);
            builder.AddComponentReferenceCapture(419, value => selectCompany = (FirmaListPopup)value);
            builder.CloseComponent();

            builder.OpenComponent<DevExpress.Blazor.DxContextMenu>(421);
            builder.AddComponentReferenceCapture(422, value => RightContextMenu = (DevExpress.Blazor.DxContextMenu)value);
            builder.CloseComponent();

            builder.OpenComponent<KasaIslemi>(424);
            builder.AddComponentReferenceCapture(425, value => KasaIslem = (KasaIslemi)value);
            builder.CloseComponent();

            builder.OpenComponent<BankaHesapIslemi>(427);
            builder.AddComponentReferenceCapture(428, value => BankaIslem = (BankaHesapIslemi)value);
            builder.CloseComponent();

            builder.OpenComponent<KayitBilgisi>(430);
            builder.AddComponentReferenceCapture(431, value => KayitBilgisi = (KayitBilgisi)value);
            builder.CloseComponent();

            builder.AddMarkupContent(433, "<script>\r\n    export function focusFirstInput() {\r\n    setTimeout(() => {\r\n    const firstInput = document.querySelector('input:not([disabled]):not([readonly])');\r\n    if (firstInput) {\r\n    firstInput.focus();\r\n    }\r\n    }, 100);\r\n    }\r\n</script>");
        }

        /// <summary>
        /// Header card and tab strip. Every header input binds directly to a ModelObject property,
        /// and all of them are enabled or disabled together by BelgeKilit.
        /// </summary>
        private void BuildFormContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "card mb-2");
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "row mt-4");

            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "col-lg-2 col-xl-auto align-items-start d-none d-xxl-block");
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "align-items-center d-flex mb-2");
            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "symbol symbol-100px symbol-lg-120px symbol-fixed position-relative img-thumbnail mt-3 ms-4");
            // Canvas whose id is this instance's ProfilePictureGuid; the JS function
            // WriteProfilePicture draws into it from adi, after the first render and after a
            // record loads.
            builder.OpenElement(26, "canvas");
            builder.AddAttribute(27, "id", ProfilePictureGuid);
            builder.AddAttribute(28, "width", "100");
            builder.AddAttribute(29, "height", "100");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "col-md-10 col-sm-12 d-flex flex-column fs-7 m-5 mt-4 pe-10");

            builder.OpenComponent<QUAVINEXInput<string>>(33);
            builder.AddComponentParameter(34, "InfoTooltip", Localizer["tooltip_finans_cari_kodu"].Value);
            builder.AddComponentParameter(35, "InputGroupType", InputGroupType.Numarator);
            builder.AddComponentParameter(36, "MaxLength", 30);
            builder.AddComponentParameter(37, "Label", Localizer["kodu"].Value);
            builder.AddComponentParameter(38, "ShortcutKeys", new List<string>() { "F5" });
            // The handler does not inspect e. It regenerates kod through the numbering call and
            // starts ValidateForm without awaiting it.
            builder.AddComponentParameter(39, "OnKeyDown", EventCallback.Factory.Create<KeyboardEventArgs>(this, e =>
            {
                ModelObject.kod = ApiManager.Numarator(Api, "1", "F");
                _ = ValidateForm();
            }));
            builder.AddComponentParameter(40, "Enabled", BelgeKilit);
            builder.AddComponentParameter(41, "Value", ModelObject.kod);
            builder.AddComponentParameter(42, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ModelObject.kod = value));
            builder.AddComponentParameter(43, "ValueExpression", (Expression<Func<string>>)(() => ModelObject.kod));
            builder.CloseComponent();

            builder.OpenElement(45, "div");
            builder.AddAttribute(46, "class", "row g-3 mt-1");

            builder.OpenElement(47, "div");
            builder.AddAttribute(48, "class", "col-12 col-md-6");
            builder.OpenComponent<QUAVINEXInput<string>>(49);
            builder.AddComponentParameter(50, "InfoTooltip", Localizer["tooltip_finans_cari_adi"].Value);
            builder.AddComponentParameter(51, "InputGroupType", InputGroupType.Text);
            builder.AddComponentParameter(52, "MaxLength", 100);
            builder.AddComponentParameter(53, "Label", Localizer["adi"].Value);
            builder.AddComponentParameter(54, "CssClass", "align-items-center d-flex form-floating w-100");
            builder.AddComponentParameter(55, "Enabled", BelgeKilit);
            builder.AddComponentParameter(56, "Value", ModelObject.adi);
            builder.AddComponentParameter(57, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ModelObject.adi = value));
            builder.AddComponentParameter(58, "ValueExpression", (Expression<Func<string>>)(() => ModelObject.adi));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(60, "div");
            builder.AddAttribute(61, "class", "col-12 col-md-3");
            builder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int>>(62);
            builder.AddComponentParameter(63, "InfoTooltip", Localizer["tooltip_finans_cari_aktifpasif"].Value);
            builder.AddComponentParameter(64, "Label", Localizer["aktifpasif"].Value);
            builder.AddComponentParameter(65, "ValueFieldName", "Key");
            builder.AddComponentParameter(66, "TextFieldName", "Value");
            builder.AddComponentParameter(67, "AllowUserInput", false);
            builder.AddComponentParameter(68, "AllowSearch", false);
            // The active/passive choice maps 1 to active and 0 to passive and is stored in _akpas.
            builder.AddComponentParameter(69, "Data", (IEnumerable<KeyValuePair<int, string>>)new Dictionary<int, string>() { { 1, Localizer["aktif"] }, { 0, Localizer["pasif"] } });
            builder.AddComponentParameter(70, "Enabled", BelgeKilit);
            builder.AddComponentParameter(71, "Value", ModelObject._akpas);
            builder.AddComponentParameter(72, "ValueChanged", EventCallback.Factory.Create<int>(this, value => ModelObject._akpas = value));
            builder.AddComponentParameter(73, "ValueExpression", (Expression<Func<int>>)(() => ModelObject._akpas));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(75, "div");
            builder.AddAttribute(76, "class", "col-12 col-md-3");
            builder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int>>(77);
            builder.AddComponentParameter(78, "InfoTooltip", Localizer["tooltip_finans_cari_caritur"].Value);
            builder.AddComponentParameter(79, "Label", Localizer["cariTuru"].Value);
            builder.AddComponentParameter(80, "ValueFieldName", "Key");
            builder.AddComponentParameter(81, "TextFieldName", "Value");
            builder.AddComponentParameter(82, "AllowUserInput", false);
            builder.AddComponentParameter(83, "AllowSearch", false);
            // The account-type choice maps 1 to real and 2 to potential and is stored in _caritur.
            builder.AddComponentParameter(84, "Data", (IEnumerable<KeyValuePair<int, string>>)new Dictionary<int, string>() { { 1, Localizer["cariGercek"] }, { 2, Localizer["cariPotansiyel"] } });
            builder.AddComponentParameter(85, "Enabled", BelgeKilit);
            builder.AddComponentParameter(86, "Value", ModelObject._caritur);
            builder.AddComponentParameter(87, "ValueChanged", EventCallback.Factory.Create<int>(this, value => ModelObject._caritur = value));
            builder.AddComponentParameter(88, "ValueExpression", (Expression<Func<int>>)(() => ModelObject._caritur));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();

            builder.OpenComponent<QUAVINEXInput<string>>(90);
            builder.AddComponentParameter(91, "InfoTooltip", Localizer["tooltip_finans_cari_alternatifadi"].Value);
            builder.AddComponentParameter(92, "InputGroupType", InputGroupType.Text);
            builder.AddComponentParameter(93, "MaxLength", 250);
            builder.AddComponentParameter(94, "Label", Localizer["alternatifadi"].Value);
            builder.AddComponentParameter(95, "Enabled", BelgeKilit);
            builder.AddComponentParameter(96, "Value", ModelObject.aadi);
            builder.AddComponentParameter(97, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ModelObject.aadi = value));
            builder.AddComponentParameter(98, "ValueExpression", (Expression<Func<string>>)(() => ModelObject.aadi));
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXInput<string>>(100);
            builder.AddComponentParameter(101, "InfoTooltip", Localizer["tooltip_finans_cari_ilgili"].Value);
            builder.AddComponentParameter(102, "InputGroupType", InputGroupType.Text);
            builder.AddComponentParameter(103, "MaxLength", 99);
            builder.AddComponentParameter(104, "Label", Localizer["ilgili"].Value);
            builder.AddComponentParameter(105, "Enabled", BelgeKilit);
            builder.AddComponentParameter(106, "Value", ModelObject.ilgili);
            builder.AddComponentParameter(107, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ModelObject.ilgili = value));
            builder.AddComponentParameter(108, "ValueExpression", (Expression<Func<string>>)(() => ModelObject.ilgili));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(110, "div");
            builder.AddAttribute(111, "class", "card mb-0");
            builder.OpenElement(112, "ul");
            builder.AddAttribute(113, "class", "nav nav-tabs flex-nowrap text-nowrap border-bottom-0");
            // Each header is its own region, so its inner sequence numbers restart at 0. These
            // outer numbers only need to be distinct and ascending, which the step of 7 keeps.
            BuildTabHeader(builder, 114, TabGuid_FaturaSevk, "faturasevkbilgileri");
            BuildTabHeader(builder, 121, TabGuid_TicariBilgiler, "ticaribilgiler");
            BuildTabHeader(builder, 128, TabGuid_Hareket, "ihareketbilgisid");
            BuildTabHeader(builder, 135, TabGuid_DovizHareket, "dovizlihareetbilgisi");
            BuildTabHeader(builder, 142, TabGuid_SatAl, "satilanlaralinanlar");
            BuildTabHeader(builder, 149, TabGuid_Grup, "grupbilgileri");
            BuildTabHeader(builder, 156, TabGuid_Risk, "riskbilgileri");
            BuildTabHeader(builder, 163, TabGuid_Banka, "bankahesaplari");
            BuildTabHeader(builder, 170, TabGuid_EFatura, "efaturabilgileri");
            BuildTabHeader(builder, 177, TabGuid_Calisan, "calisanbilgileri");
            BuildTabHeader(builder, 184, TabGuid_Ozelgun, "ozelgunler");
            BuildTabHeader(builder, 191, TabGuid_Gorusmeler, "gorusmeler");
            BuildTabHeader(builder, 198, TabGuid_B2bB2c, "b2bb2c");
            builder.CloseElement();
            builder.CloseElement();

            // The tab area has a fixed height of half the viewport and scrolls. The loading panel
            // covers it while changeActiveGuid builds a tab, and its VisibleChanged callback can
            // clear loader itself.
            builder.OpenElement(205, "div");
            builder.AddAttribute(206, "class", "card mb-2 overflow-y-scroll");
            builder.AddAttribute(207, "style", "min-height: 50vh; height: 50vh;");
            builder.OpenComponent<LoadingPanelComponent>(208);
            builder.AddComponentParameter(209, "Visible", loader);
            builder.AddComponentParameter(210, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => loader = value));
            builder.AddAttribute(211, "ChildContent", (RenderFragment)BuildTabContent);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Each pane is a region starting at its own outer sequence. BuildTabPane uses 0 to 7
        /// inside the region, so extra parameters must use 8 and above, as the lambdas below do.
        /// </summary>
        private void BuildTabContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(212, "div");
            builder.AddAttribute(213, "class", "tab-content");

            // Panes without extra parameters get only Page and Cari. Panes given
            // DataSource/DataSourceChanged keep their list in this page, so ClickedSaveButton can
            // send it with the record.
            BuildTabPane<Cari_FaturaSevkBilgileri>(builder, 214, TabGuid_FaturaSevk, TabActive_FaturaSevk, "cari_faturasevkbilgileri");
            BuildTabPane<Cari_TicariBilgileri>(builder, 223, TabGuid_TicariBilgiler, TabActive_TicariBilgiler, "cari_ticaribilgileri");
            BuildTabPane<Cari_RiskYonetimi>(builder, 232, TabGuid_Risk, TabActive_Risk, "caririskyönetimi");
            BuildTabPane<Cari_GrupBilgileri>(builder, 241, TabGuid_Grup, TabActive_Grup, "carigrupbilgileri", paneBuilder =>
            {
                paneBuilder.AddComponentParameter(8, "PageSelectBox_PopupSelectFunctions", PageSelectBox_PopupSelectFunctions);
            });
            BuildTabPane<Cari_HareketBilgileri>(builder, 251, TabGuid_Hareket, TabActive_Hareket, "carihareketbilgisi");
            BuildTabPane<Cari_BankaHesaplari>(builder, 260, TabGuid_Banka, TabActive_Banka, "caribanka", paneBuilder =>
            {
                paneBuilder.AddComponentParameter(8, "BankaHesapDataSource", this.Cari_BankaHesaplari);
                paneBuilder.AddComponentParameter(9, "BankaHesapDataSourceChanged", EventCallback.Factory.Create<List<BankaHesaplarıModel>>(this, value => this.Cari_BankaHesaplari = value));
            });
            BuildTabPane<Cari_CalisanBilgileri>(builder, 271, TabGuid_Calisan, TabActive_Calisan, "caricalısan", paneBuilder =>
            {
                paneBuilder.AddComponentParameter(8, "DataSource", Cari_Calisan);
                paneBuilder.AddComponentParameter(9, "DataSourceChanged", EventCallback.Factory.Create<List<CariCalisanModel>>(this, value => Cari_Calisan = value));
            });
            BuildTabPane<Cari_OzelGunler>(builder, 282, TabGuid_Ozelgun, TabActive_Ozelgun, "cariozelgun", paneBuilder =>
            {
                paneBuilder.AddComponentParameter(8, "DataSource", Cari_OzelGun);
                paneBuilder.AddComponentParameter(9, "DataSourceChanged", EventCallback.Factory.Create<List<CariOzelgunModel>>(this, value => Cari_OzelGun = value));
            });
            BuildTabPane<Cari_SatilanAlinan>(builder, 293, TabGuid_SatAl, TabActive_SatAl, "carisatılanalınan");
            BuildTabPane<Cari_DovizliHareket>(builder, 302, TabGuid_DovizHareket, TabActive_DovizHareket, "caridövizhareket");
            BuildTabPane<Cari_Gorusmeler>(builder, 311, TabGuid_Gorusmeler, TabActive_Gorusmeler, "carigörusmeler", paneBuilder =>
            {
                paneBuilder.AddComponentParameter(8, "DataSource", this.Cari_Gorusmeler);
                paneBuilder.AddComponentParameter(9, "DataSourceChanged", EventCallback.Factory.Create<List<CariGorusmelerModel>>(this, value => this.Cari_Gorusmeler = value));
            });
            BuildTabPane<Cari_SiparisHareketleri>(builder, 322, TabGuid_Siparis, TabActive_Siparis, "carisiparis");
            BuildTabPane<Cari_EFaturaBilgileri>(builder, 331, TabGuid_EFatura, TabActive_EFatura, "cariefatura");
            BuildTabPane<Cari_B2BB2C>(builder, 340, TabGuid_B2bB2c, TabActive_B2bB2c, "carib2bb2c");

            // The quick-action panel and its toggle are left out entirely in popup mode.
            if (!FromPopup)
            {
                builder.OpenElement(348, "div");
                builder.AddAttribute(349, "class", "d-none d-lg-flex");
                builder.OpenElement(350, "div");
                // When closed, the panel gets app-engage-hide and pointer-events-none, and
                // BuildQuickActionLink also disables pointer events on each link, so hidden links
                // do not react to clicks.
                builder.AddAttribute(351, "class", "app-engage " + (SolIslemlerShow ? "pointer-events-all " : "app-engage-hide pointer-events-none"));

                BuildQuickActionLink(builder, 352, "teklif", "ki-delivery-3 ki-duotone", 3);
                BuildQuickActionLink(builder, 359, "siparis", "ki-duotone ki-delivery-2", 9);
                BuildQuickActionLink(builder, 366, "irsaliye", "ki-duotone ki-truck", 5);
                BuildQuickActionLink(builder, 373, "fatura", "ki-duotone ki-file", 2);
                BuildQuickActionLink(builder, 380, "kasa", "ki-duotone ki-wallet", 4);
                BuildQuickActionLink(builder, 387, "banka", "ki-duotone ki-bank", 2);
                BuildQuickActionLink(builder, 394, "ceksenet", "ki-duotone ki-scroll", 3);

                builder.OpenComponent<QuavinexTooltipButton>(401);
                builder.AddComponentParameter(402, "RenderStyle", DevExpress.Blazor.ButtonRenderStyle.Primary);
                builder.AddComponentParameter(403, "TooltipText", "Hızlı İşlemler");
                builder.AddComponentParameter(404, "CssClass", (SolIslemlerShow ? "app-engage-btn-toggle-off" : "app-engage-btn-toggle-on") + " app-engage-btn text-hover-primary p-0 pointer-events-all");
                // Toggling SolIslemlerShow re-renders the panel classes and rotates the arrow icon
                // 180 degrees while the panel is open.
                builder.AddComponentParameter(405, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => SolIslemlerShow = !SolIslemlerShow));
                builder.AddAttribute(406, "ChildContent", (RenderFragment<RenderFragment>)(context => iconBuilder =>
                {
                    iconBuilder.OpenElement(407, "i");
                    iconBuilder.AddAttribute(408, "class", "ki-duotone ki-double-down fs-2qx");
                    iconBuilder.AddAttribute(409, "style", (SolIslemlerShow ? "transform: rotate(180deg);" : "") + " transition: transform 0.3s ease;");
                    iconBuilder.AddMarkupContent(410, "<span class=\"path1\"></span><span class=\"path2\"></span><span class=\"path3\"></span>");
                    iconBuilder.CloseElement();
                }));
                builder.CloseComponent();

                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Renders one tab header. Clicking it passes this guid to changeActiveGuid, and the link
        /// gets "active" when the guid equals activeGuid.
        /// </summary>
        private void BuildTabHeader(RenderTreeBuilder builder, int sequence, string guid, string textKey)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "li");
            builder.AddAttribute(1, "class", "nav-item");
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => changeActiveGuid(guid)));
            builder.OpenElement(3, "a");
            builder.AddAttribute(4, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0 " + (activeGuid == guid ? "active" : ""));
            builder.AddContent(5, Localizer[textKey].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Always emits the pane div so Bootstrap can show or hide it, but creates TComponent only
        /// when this tab is active or was opened before (tabActive). Once created, the component
        /// stays in the tree while hidden, so its loaded data and unsaved edits survive tab
        /// switches.
        /// </summary>
        private void BuildTabPane<TComponent>(RenderTreeBuilder builder, int sequence, string guid, bool tabActive, string labelledBy, Action<RenderTreeBuilder>? extraParameters = null)
            where TComponent : IComponent
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "tab-pane fade " + (activeGuid == guid ? "show active" : ""));
            builder.AddAttribute(2, "id", guid);
            builder.AddAttribute(3, "role", "tabpanel");
            builder.AddAttribute(4, "aria-labelledby", labelledBy);
            // Example: open Risk, then switch to Banka. activeGuid is now Banka, but
            // TabActive_Risk stays true, so Cari_RiskYonetimi keeps rendering inside a pane
            // without "show active".
            if (activeGuid == guid || tabActive)
            {
                builder.OpenComponent<TComponent>(5);
                builder.AddComponentParameter(6, "Page", this);
                builder.AddComponentParameter(7, "Cari", ModelObject);
                // Runs inside the same component frame after sequences 6 and 7, so callers add
                // their parameters to TComponent.
                extraParameters?.Invoke(builder);
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders one quick-action link whose label is the localized tur. Clicking it opens the
        /// shared context menu filtered to entries with that Tur.
        /// </summary>
        private void BuildQuickActionLink(RenderTreeBuilder builder, int sequence, string tur, string iconClass, int pathCount)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "a");
            builder.AddAttribute(1, "href", "#");
            builder.AddAttribute(2, "class", "app-engage-btn bg-hover-gray-200 hover-elevate-up " + (SolIslemlerShow ? "" : "pointer-events-none"));
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, e => OpenRightContextMenu(e, tur)));

            var icon = new System.Text.StringBuilder($"<i class=\"{iconClass} fs-2tx mb-1 pt-1\">");
            // Duotone icons need one span per path. For example, pathCount 3 gives path1, path2
            // and path3 spans inside the i element.
            for (int i = 1; i <= pathCount; i++)
            {
                icon.Append($"<span class=\"path{i}\"></span>");
            }
            icon.Append("</i>");
            builder.AddMarkupContent(4, icon.ToString());

            builder.AddContent(5, Localizer[tur].Value);
            builder.CloseElement();
            builder.CloseRegion();
        }

        #endregion

        #region [ Cari Kart Mobil ]
        /// <summary>
        /// Open state of the quick-action panel; it starts closed.
        /// </summary>
        protected bool SolIslemlerShow = false;

        /// <summary>
        /// Reference captured from BuildRenderTree for the mobile view.
        /// </summary>
        public CariKartMobil.CariKartMobil cariKartMobil;
        private MessageBox MessageBox = null!;
        private ToastProvider Toast = null!;
        protected KayitBilgisi KayitBilgisi = null!;

        private FirmaListPopup selectCompany = null!;
        /// <summary>
        /// Rebuilds the menu items on every open from the RightMenuList entries whose Tur equals
        /// tur. If the menu reference is not yet captured, nothing is shown.
        /// </summary>
        protected virtual void OpenRightContextMenu(MouseEventArgs e, string tur)
        {
            List<MaxIdModel> RightMenuListFilter = RightMenuList.Where(l => l.Tur == tur).ToList();

            if (RightContextMenu != null)
            {
                RightContextMenu.Items = builder =>
                {
                    foreach (var item in RightMenuListFilter)
                    {
                        builder.OpenComponent<DevExpress.Blazor.DxContextMenuItem>(0);
                        builder.AddAttribute(1, "Text", item.Adi);
                        // Each item's Click passes that entry's Id to YeniBelge. Because foreach
                        // gives each iteration its own item, every menu entry keeps its own Id.
                        builder.AddAttribute(2, "Click", EventCallback.Factory.Create<DevExpress.Blazor.ContextMenuItemClickEventArgs>(this, async b => await YeniBelge(item.Id)));
                        builder.CloseComponent();
                    }
                };

                // Shown without awaiting, so the click handler returns at once.
                _ = RightContextMenu.ShowAsync(e);
            }
        }

        /// <summary>
        /// Works only for a record that has an id; for a new, unsaved record every choice does
        /// nothing. Document types open a new-document tab with ("tur", type) and ("cari", id).
        /// Cash and bank types open the in-page dialogs instead, and any Id not listed opens
        /// nothing.
        /// </summary>
        protected virtual async Task YeniBelge(int tur)
        {
            if (ModelObject?.id != null && ModelObject.id != null)
            {
                if (tur == 38)
                {
                    var satınAlmaAlinanTeklifler = TabPageManager.GetTabLayout();
                    if (satınAlmaAlinanTeklifler != null)
                        await satınAlmaAlinanTeklifler.OpenPage<AlinanTekliflerYeni>(("tur", 38), ("cari", ModelObject.id));
                }
                else if (tur == 39)
                {
                    var satınAlmaAlinanTeklifler = TabPageManager.GetTabLayout();
                    if (satınAlmaAlinanTeklifler != null)
                        await satınAlmaAlinanTeklifler.OpenPage<VerilenTeklifYeni>(("tur", 39), ("cari", ModelObject.id));
                }
                else if (tur == 33)
                {
                    var satınAlmaAlinanTeklifler = TabPageManager.GetTabLayout();
                    if (satınAlmaAlinanTeklifler != null)
                        await satınAlmaAlinanTeklifler.OpenPage<AlinanSiparislerYeni>(("tur", 33), ("cari", ModelObject.id));
                }
                else if (tur == 34)
                {
                    var satınAlmaAlinanTeklifler = TabPageManager.GetTabLayout();
                    if (satınAlmaAlinanTeklifler != null)
                        await satınAlmaAlinanTeklifler.OpenPage<VerilenSiparislerYeni>(("tur", 34), ("cari", ModelObject.id));
                }
                else if (tur == 43 || tur == 40 || tur == 41 || tur == 94 || tur == 95 || tur == 69)
                {
                    // All six waybill types share one page and are distinguished by the tur passed
                    // in; for example, 95 opens SatisIrsaliyesiYeni with ("tur", 95).
                    var satınAlmaAlinanTeklifler = TabPageManager.GetTabLayout();
                    if (satınAlmaAlinanTeklifler != null)
                        await satınAlmaAlinanTeklifler.OpenPage<SatisIrsaliyesiYeni>(("tur", tur), ("cari", ModelObject.id));
                }
                else if (tur == 10 || tur == 11 || tur == 14 || tur == 17 || tur == 18 || tur == 20 || tur == 12 || tur == 13 || tur == 16)
                {
                    var satınAlmaAlinanTeklifler = TabPageManager.GetTabLayout();
                    if (satınAlmaAlinanTeklifler != null)
                        await satınAlmaAlinanTeklifler.OpenPage<SatisFaturasiYeni>(("tur", tur), ("cari", ModelObject.id));
                }
                else if (tur == 29 || tur == 30)
                {
                    // Cash (29, 30) and bank (27, 28) entries initialize the captured dialog
                    // component with the type, null and the account id, so no new tab is opened.
                    KasaIslem?.Init(tur, null, ModelObject.id);
                }
                else if (tur == 27 || tur == 28)
                {
                    BankaIslem?.Init(tur, null, ModelObject.id);
                }
                else if (tur == 103 || tur == 101 || tur == 102 || tur == 100)
                {
                    // Cheque and note entries 100 to 103 share the bordro page and are
                    // distinguished by the tur parameter.
                    var satınAlmaAlinanTeklifler = TabPageManager.GetTabLayout();
                    if (satınAlmaAlinanTeklifler != null)
                        await satınAlmaAlinanTeklifler.OpenPage<CekSenetBordroKayit>(("tur", tur), ("cari", ModelObject.id));
                }
            }
        }
        #endregion

        #region [ Banka Bilgileri ]

        /// <summary>
        /// This list and the ones below start null and are filled only when the matching pane
        /// reports through DataSourceChanged. ClickedSaveButton sends them as they are, so a tab
        /// never opened contributes null.
        /// </summary>
        public List<BankaHesaplarıModel> Cari_BankaHesaplari { get; set; }

        #endregion

        #region [ Calisan Bilgileri ]
        public List<CariCalisanModel> Cari_Calisan { get; set; }
        /// <summary>
        /// Set to true the first time its tab is opened and never reset, which keeps that pane
        /// mounted; see BuildTabPane.
        /// </summary>
        protected bool TabActive_Calisan { get; set; } = false;
        #endregion

        #region [ Ozelgun ]
        public List<CariOzelgunModel> Cari_OzelGun { get; set; }
        #endregion

        #region [ Gorusmeler ]
        public List<CariGorusmelerModel> Cari_Gorusmeler { get; set; }
        #endregion

        /// <summary>
        /// Like the other TabActive flags, each one only ever goes from false to true and tells
        /// BuildTabPane to keep that pane's component created.
        /// </summary>
        protected bool TabActive_FaturaSevk { get; set; } = false;
        protected bool TabActive_TicariBilgiler { get; set; } = false;
        protected bool TabActive_Risk { get; set; } = false;
        protected bool TabActive_Grup { get; set; } = false;
        protected bool TabActive_Hareket { get; set; } = false;
        protected bool TabActive_Banka { get; set; } = false;
        protected bool TabActive_Ozelgun { get; set; } = false;
        protected bool TabActive_Dokuman { get; set; } = false;
        protected bool TabActive_SatAl { get; set; } = false;
        protected bool TabActive_DovizHareket { get; set; } = false;
        protected bool TabActive_Gorusmeler { get; set; } = false;
        protected bool TabActive_Siparis { get; set; } = false;
        protected bool TabActive_EFatura { get; set; } = false;
        protected bool TabActive_B2bB2c { get; set; } = false;

        private FirmaListPopup popupx { get; set; } = null!;

        /// <summary>
        /// Two-way bound to the loading panel that covers the tab area.
        /// </summary>
        protected bool loader { get; set; }

        /// <summary>
        /// Switches tabs in two renders: the loader is shown and the method yields, then activeGuid
        /// changes. A tab already created just hides the loader again. A tab opened for the first
        /// time sets its flag and leaves the loader on until CloseLoader runs or the panel clears
        /// it. Clicking the current tab does nothing.
        /// </summary>
        private async Task changeActiveGuid(string guid)
        {
            if (guid != activeGuid)
            {
                loader = true;
                StateHasChanged();
                // Yielding here lets the StateHasChanged above paint the loader before the pane
                // for the new tab is built.
                await Task.Delay(1);
                activeGuid = guid;

                if (guid == TabGuid_FaturaSevk)
                {
                    if (TabActive_FaturaSevk)
                    {
                        loader = false;
                    }
                    else
                    {
                        TabActive_FaturaSevk = true;
                    }
                }
                else if (guid == TabGuid_TicariBilgiler)
                {
                    if (TabActive_TicariBilgiler)
                    {
                        loader = false;
                    }
                    else
                    {
                        TabActive_TicariBilgiler = true;
                    }
                }
                else if (guid == TabGuid_Risk)
                {
                    if (TabActive_Risk)
                    {
                        loader = false;
                    }
                    else
                    {
                        TabActive_Risk = true;
                    }
                }
                else if (guid == TabGuid_Grup)
                {
                    if (TabActive_Grup)
                    {
                        loader = false;
                    }
                    else
                    {
                        TabActive_Grup = true;
                    }
                }
                else if (guid == TabGuid_Hareket)
                {
                    if (TabActive_Hareket)
                    {
                        loader = false;
                    }
                    else
                    {
                        TabActive_Hareket = true;
                    }
                }
                else if (guid == TabGuid_Banka)
                {
                    if (TabActive_Banka)
                    {
                        loader = false;
                    }
                    else
                    {
                        TabActive_Banka = true;
                    }
                }
                else if (guid == TabGuid_Calisan)
                {
                    if (TabActive_Calisan)
                    {
                        loader = false;
                    }
                    else
                    {
                        TabActive_Calisan = true;
                    }
                }
                else if (guid == TabGuid_Ozelgun)
                {
                    if (TabActive_Ozelgun)
                    {
                        loader = false;
                    }
                    else
                    {
                        TabActive_Ozelgun = true;
                    }
                }
                else if (guid == TabGuid_Dokuman)
                {
                    if (TabActive_Dokuman)
                    {
                        loader = false;
                    }
                    else
                    {
                        TabActive_Dokuman = true;
                    }
                }
                else if (guid == TabGuid_SatAl)
                {
                    if (TabActive_SatAl)
                    {
                        loader = false;
                    }
                    else
                    {
                        TabActive_SatAl = true;
                    }
                }
                else if (guid == TabGuid_DovizHareket)
                {
                    if (TabActive_DovizHareket)
                    {
                        loader = false;
                    }
                    else
                    {
                        TabActive_DovizHareket = true;
                    }
                }
                else if (guid == TabGuid_Gorusmeler)
                {
                    if (TabActive_Gorusmeler)
                    {
                        loader = false;
                    }
                    else
                    {
                        TabActive_Gorusmeler = true;
                    }
                }
                else if (guid == TabGuid_Siparis)
                {
                    if (TabActive_Siparis)
                    {
                        loader = false;
                    }
                    else
                    {
                        TabActive_Siparis = true;
                    }
                }
                else if (guid == TabGuid_EFatura)
                {
                    if (TabActive_EFatura)
                    {
                        loader = false;
                    }
                    else
                    {
                        TabActive_EFatura = true;
                    }
                }
                else if (guid == TabGuid_B2bB2c)
                {
                    if (TabActive_B2bB2c)
                    {
                        loader = false;
                    }
                    else
                    {
                        TabActive_B2bB2c = true;
                    }
                }
            }
        }

        /// <summary>
        /// Hides the tab loading panel and re-renders. It is public, and the panes receive this
        /// page as Page, so they can call it.
        /// </summary>
        public void CloseLoader()
        {
            loader = false;
            StateHasChanged();
        }

        #region Cari Profil Resmi

        /// <summary>
        /// Separate injected JS runtime; the module import in OnAfterRender goes through this
        /// property.
        /// </summary>
        [Inject]
        private IJSRuntime JS { get; set; }
        /// <summary>
        /// Element id of the profile canvas, generated per page instance so several open account
        /// tabs do not share a canvas id.
        /// </summary>
        private string ProfilePictureGuid = Extensions.GenerateGuid();

        /// <summary>
        /// The first render starts the JS module import and the picture drawing on a background
        /// task without waiting. Later renders rebuild the title from the localized "cari" plus the
        /// kod in brackets; for example, kod "C001" ends in "[ C001 ]". The tab is refreshed only
        /// when the text differs, so unchanged renders do not trigger another refresh.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                // Because this runs in the background, _jsModule can still be null when
                // OnAfterRenderAsync or OnCreatingPage reach it; both skip their JS calls in that
                // case.
                _ = Task.Run(async () =>
                {
                    _jsModule ??= await JS.InvokeAsync<IJSObjectReference>("import", "./Pages/FinansYonetimi/Cari/CariKart/Cari.razor.js");

                    await _jsModule!.InvokeVoidAsync("WriteProfilePicture", ModelObject.adi, ProfilePictureGuid);
                });

                // Requests another render, so OnAfterRender runs again with firstRender false and
                // the title logic in the else branch applies.
                StateHasChanged();
            }
            else
            {
                var tmpTitle = $"{Localizer["cari"]}   [ {ModelObject.kod} ]";
                if (Title != tmpTitle)
                {
                    Title = tmpTitle;
                    var tabLayout = TabPageManager.GetTabLayout();
                    tabLayout?.RefreshPage(this);
                }
            }
            base.OnAfterRender(firstRender);
        }

        /// <summary>
        /// The first render validates once, so the save button starts in the right state. Focusing
        /// the first input runs only if the background import in OnAfterRender has already
        /// finished.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await ValidateForm();
                if (_jsModule != null)
                {
                    await _jsModule.InvokeVoidAsync("focusFirstInput");
                }
            }

            await base.OnAfterRenderAsync(firstRender);
        }
        #endregion

        #region [ Saklı Sayfa ]
        /// <summary>
        /// With an "id" parameter, loads that record; without one, prepares a new record. A non-OK
        /// status or non-success DURUM leaves ModelObject unchanged and shows no message, and a
        /// successful reply with null ICERIK gives an empty model.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            var id = e.Parameters?.FirstOrDefault(p => p.Key == "id").Value?.ToString();
            if (!string.IsNullOrEmpty(id))
            {
                // The edit permission is checked only for existing records; a new record always
                // stays editable.
                if (!permissionManager.HasPermission("Finans.Cari.Kart.Duzenle"))
                {
                    BelgeKilit = false;
                }

                var result = Api.Send<QUAVINEXModels.Models.Api.CariModel>(EndPoints.CariGet, ("id", id));
                if (result.Status == HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Success))
                    {
                        var model = result.Response.ICERIK ?? new QUAVINEXModels.Models.Api.CariModel();
                        this.ModelObject = model;
                        await InvokeAsync(StateHasChanged);
                        // Redraws the profile picture from the loaded name when the JS module is
                        // already available.
                        if (_jsModule != null)
                        {
                            await _jsModule.InvokeVoidAsync("WriteProfilePicture", ModelObject.adi, ProfilePictureGuid);
                        }
                    }
                }
            }
            else
            {
                // A new record gets a generated kod, akpas "1" and caritur 1, then the defaults
                // from ZorunluAlanlarData, which OnInitializedAsync fills. If that list is still
                // empty at this point, no defaults are applied.
                ModelObject = new QUAVINEXModels.Models.Api.CariModel();
                ModelObject.kod = ApiManager.Numarator(Api, "1", "F");
                ModelObject.akpas = "1";

                ModelObject.caritur = 1;

                // Only rules that are required (deger true), map to a known property and carry an
                // ilkleme value contribute a default.
                ZorunluAlanlarData.ForEach(item =>
                {
                    if (item.deger == true)
                    {
                        var propResult = ZorunluAlanlar_R1InputToModelProp(item.obje);
                        if (propResult != null)
                        {
                            PropertyInfo? prop = ModelObject.GetType().GetProperty(propResult.Value.prop);
                            if (prop != null && item.ilkleme != null)
                            {
                                // Nullable properties are converted to their underlying type, so
                                // an int? target is parsed as int.
                                Type propType = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;

                                object? value = null;

                                // Example: rule TextBox58 with ilkleme "30" maps to vguns, and
                                // int.TryParse yields 30. Text such as "abc" fails to parse,
                                // leaves value null, and that null is what the check below passes
                                // to SetValue.
                                if (propType == typeof(int))
                                {
                                    if (int.TryParse(item.ilkleme.ToString(), out int intValue))
                                    {
                                        value = intValue;
                                    }
                                }
                                else if (propType == typeof(double))
                                {
                                    if (double.TryParse(item.ilkleme.ToString(), out double doubleValue))
                                    {
                                        value = doubleValue;
                                    }
                                }
                                else if (propType == typeof(string))
                                {
                                    value = item.ilkleme.ToString();
                                }
                                else
                                {
                                    // Any other property type goes through Convert.ChangeType,
                                    // which throws when the default cannot be converted; nothing
                                    // in this method catches it.
                                    value = Convert.ChangeType(item.ilkleme, propType);
                                }

                                // Writes the value only if it is null or of a type the property
                                // can hold, so a converted value of the wrong type is dropped
                                // instead of reaching SetValue.
                                if (value == null || prop.PropertyType.IsAssignableFrom(value.GetType()))
                                {
                                    prop.SetValue(ModelObject, value);
                                }
                            }
                        }
                    }
                });

                StateHasChanged();
            }
        }

        /// <summary>
        /// Closes the tab the same way as the footer close button.
        /// </summary>
        protected virtual async Task ClickedBackBotton()
        {
            var tabLayout = TabPageManager.GetTabLayout();
            if (tabLayout != null)
                await tabLayout.ClosePage(this, true);
        }

        /// <summary>
        /// Refreshes this page in the tab layout and re-renders it; ValidateForm calls it so the
        /// footer reflects the new isFormValid.
        /// </summary>
        public virtual async Task ChangeState()
        {
            var tabLayout = TabPageManager.GetTabLayout();

            if (tabLayout != null)
                await tabLayout.RefreshPage(this);
            StateHasChanged();
        }

        /// <summary>
        /// Deletes only an existing record (an "id" in PageParameters), and only after a yes/no
        /// question. Success needs an OK status, a success DURUM and ICERIK true; then the model
        /// and parameters are cleared and the tab closes. Any other server answer falls through to
        /// a single error toast with MESAJ appended.
        /// </summary>
        protected virtual async Task ClickedDeleteButton()
        {
            var id = PageParameters.FirstOrDefault(p => p.Key == "id").Value?.ToString();
            if (!string.IsNullOrEmpty(id))
            {
                DialogResult messageResult;
                // MessageBox is the component captured in BuildRenderTree; the dialog result
                // decides whether the delete request is sent.
                messageResult = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"].Value, "Soru")!;
                if (messageResult == DialogResult.Yes)
                {
                    var result = Api.Send<bool>(EndPoints.CariDelete, ("id", id));

                    if (result.Status == HttpStatusCode.OK)
                    {
                        if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Success))
                        {
                            if (result.Response?.ICERIK ?? false)
                            {
                                this.ModelObject = new QUAVINEXModels.Models.Api.CariModel();
                                // With PageParameters emptied, a later save on this instance would
                                // take the insert path instead of updating.
                                PageParameters = new Dictionary<string, object>();
                                await InvokeAsync(StateHasChanged);
                                Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
                                var tabLayout = TabPageManager.GetTabLayout();
                                if (tabLayout != null)
                                    await tabLayout.ClosePage(this, false);
                                return;
                            }
                        }
                    }

                    Toast?.ShowError(Localizer["islemtamamlanirkenhataolustu"].Value + " " + result.Response?.MESAJ);
                }
            }
        }

        /// <summary>
        /// Updates when PageParameters holds an "id" and inserts otherwise; a copy (Kopyala) always inserts. In popup mode vn and
        /// adi must be filled before either path runs. The child lists start null and are filled
        /// through the tab panes' DataSourceChanged callbacks. An update succeeds when ICERIK is
        /// true, an insert when the returned id is above 0. On success the account search page
        /// opens and this tab closes.
        /// </summary>
        protected virtual async Task ClickedSaveButton(bool Kopyala = false)
        {
            if (FromPopup)
            {
                if (string.IsNullOrEmpty(ModelObject.vn))
                {
                    Toast?.ShowError(Localizer["cariverginumarasibosolamaz"]);
                    return;
                }

                if (string.IsNullOrEmpty(ModelObject.adi))
                {
                    Toast?.ShowError(Localizer["cariadibosolamaz"]);
                    return;
                }
            }

            // Copy mode ignores any id and always falls through to the insert branch.
            var id = PageParameters?.FirstOrDefault(p => p.Key == "id").Value?.ToString();
            if (!string.IsNullOrEmpty(id) && !Kopyala)
            {
                var result = Api.Send<bool>(EndPoints.CariUpdate, new CariInsertModel()
                {
                    cari = ModelObject,
                    banka_hesaplari = Cari_BankaHesaplari,
                    calisanlar = Cari_Calisan,
                    ozel_gunler = Cari_OzelGun,
                    gorusmeler = Cari_Gorusmeler
                });

                // An OK status with a success DURUM but ICERIK false shows MESAJ, or the generic
                // message when MESAJ is null.
                if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Success))
                {
                    if (result.Response.ICERIK)
                    {
                        Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
                        var tabLayout = TabPageManager.GetTabLayout();
                        if (tabLayout != null)
                        {
                            await tabLayout.OpenPage<CariAra>();
                            await tabLayout.ClosePage(this, false);
                        }
                    }
                    else
                    {
                        Toast?.ShowError(result.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
                    }
                }
                else
                {
                    // When MESAJ is non-null it is shown alone; when it is null, the interpolated
                    // text reduces to the generic message followed by a space.
                    Toast?.ShowError(result.Response?.MESAJ ?? $"{Localizer["islemtamamlanirkenhataolustu"]} {result.Response?.MESAJ}");
                }
            }
            else
            {
                // Only null is rejected here, so an empty kod or adi passes; this method does not
                // consult editContext.
                if (ModelObject.kod == null || ModelObject.adi == null)
                {
                    Toast?.ShowError(Localizer["carikoduveyaadibosolamaz"]);
                }
                else
                {
                    var result = Api.Send<int>(EndPoints.CariInsert, new CariInsertModel()
                    {
                        cari = ModelObject,
                        banka_hesaplari = Cari_BankaHesaplari,
                        calisanlar = Cari_Calisan,
                        ozel_gunler = Cari_OzelGun,
                        gorusmeler = Cari_Gorusmeler
                    });

                    if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Success))
                    {
                        // The insert returns the new id, and 0 or less counts as failure.
                        if (result.Response.ICERIK > 0)
                        {
                            Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
                            var tabLayout = TabPageManager.GetTabLayout();
                            if (tabLayout != null)
                            {
                                await tabLayout.OpenPage<CariAra>();
                                await tabLayout.ClosePage(this, false);
                            }
                        }
                        else
                        {
                            Toast?.ShowError(result.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
                        }
                    }
                    else
                    {
                        Toast?.ShowError(result.Response?.MESAJ ?? $"{Localizer["islemtamamlanirkenhataolustu"]} {result.Response?.MESAJ}");
                    }
                }
            }
        }

        #endregion

        #region [ Cari ]

        #region [ Kod ]

        /// <summary>
        /// Regenerates kod the same way as the kod input's key handler. It also clears the
        /// validation messages and notifies editContext that kod changed, which fires
        /// OnFieldChanged and with it another validation.
        /// </summary>
        protected virtual async Task Kod_OnKeyDown(KeyboardEventArgs e)
        {
            ModelObject.kod = ApiManager.Numarator(Api, "1", "F");
            messageStore.Clear();
            await Task.Delay(1);
            StateHasChanged();
            editContext.NotifyFieldChanged(new FieldIdentifier(ModelObject, "kod"));
            await ValidateForm();
        }

        #endregion

        #region [ ComboBox 22 Cari Profil Resmi ]
        /// <summary>
        /// JS module imported on first render; it stays null until that background import
        /// completes.
        /// </summary>
        private IJSObjectReference? _jsModule;

        #endregion

        #region [ Cari Kart Mobil ]

        /// <summary>
        /// Dispatches mobile actions to the same methods the desktop footer uses. "info" reads the
        /// audit fields from the record passed by the mobile view rather than ModelObject, and an
        /// unknown action string shows an error toast.
        /// </summary>
        private async Task HandleItemClick((string action, QUAVINEXModels.Models.Api.CariModel item) e)
        {
            string action = e.action;
            QUAVINEXModels.Models.Api.CariModel item = e.item;

            switch (action)
            {
                case "save":
                    await ClickedSaveButton();
                    break;
                case "info":
                    KayitBilgisi?.Init(item.kayit_kullanici, item.degistiren_kullanici, item.kayit_tarihi, item.kayit_saati, item.degistirilme_tarihi, item.degistirilme_saati);
                    break;
                case "close":
                    var tabLayout = TabPageManager.GetTabLayout();
                    if (tabLayout != null)
                        await tabLayout.ClosePage(this, true);
                    break;
                case "delete":
                    await ClickedDeleteButton();
                    break;
                default:
                    Toast?.ShowError("Bilinmeyen işlem: " + action);
                    break;
            }

        }

        #endregion

        #region [ FormValidate ]
        /// <summary>
        /// Created once in OnInitialized around the ModelObject present at that moment.
        /// </summary>
        private EditContext editContext;
        private ValidationMessageStore messageStore;
        /// <summary>
        /// Result of the last ValidateForm; it drives the desktop save button's Enabled state and
        /// is passed to the mobile view.
        /// </summary>
        private bool isFormValid;

        /// <summary>
        /// Validation is custom: each request clears messageStore and re-adds errors for an empty
        /// kod or adi and for every required rule whose mapped property is empty. OnFieldChanged
        /// revalidates after each field change.
        /// </summary>
        protected override void OnInitialized()
        {
            editContext = new EditContext(ModelObject);
            messageStore = new ValidationMessageStore(editContext);

            editContext.SetFieldCssClassProvider(new CustomFieldCssClassProvider());
            editContext.OnValidationRequested += (sender, args) =>
            {
                messageStore.Clear();
                // Whitespace counts as empty, so a kod of "  " fails the same as null.
                if (string.IsNullOrWhiteSpace(ModelObject.kod))
                {
                    messageStore.Add(new FieldIdentifier(ModelObject, nameof(ModelObject.kod)), "Kod boş olamaz.");
                }

                if (string.IsNullOrWhiteSpace(ModelObject.adi))
                {
                    messageStore.Add(new FieldIdentifier(ModelObject, nameof(ModelObject.adi)), "Ad boş olamaz.");
                }

                ZorunluAlanlarData.ForEach(item =>
                {
                    if (item.deger == true)
                    {
                        var prop = ZorunluAlanlar_R1InputToModelProp(item.obje);
                        if (prop != null)
                        {
                            var propObj = ModelObject.GetType().GetProperty(prop.Value.prop);
                            // The value is tested through ToString, so a required int property
                            // holding 0 passes ("0" is not empty) while null fails. Unmapped
                            // controls and property names not found on the model are skipped.
                            if (propObj != null && string.IsNullOrWhiteSpace(propObj.GetValue(ModelObject)?.ToString()))
                            {
                                messageStore.Add(new FieldIdentifier(ModelObject, propObj.Name), item.metin + " boş olamaz!");
                            }
                        }
                    }
                });
            };

            // The handler is an async lambda on an event, so EditContext does not wait for
            // ValidateForm to finish.
            editContext.OnFieldChanged += async (sender, args) =>
            {
                await ValidateForm();
            };

            base.OnInitialized();
        }


        /// <summary>
        /// Maps a control name from the required-field rules to a ModelObject property name and its
        /// type. Names not listed return null, and both callers then ignore that rule.
        /// </summary>
        private (string prop, Type type)? ZorunluAlanlar_R1InputToModelProp(string prop)
        {
            switch (prop)
            {
                case "ComboBox6": return ("perid", typeof(int));
                case "TextBox31": return ("aadi", typeof(string));
                case "TextBox3": return ("ilgili", typeof(string));
                case "TextBox28": return ("unvan1", typeof(string));
                case "TextBox47": return ("tckimlik", typeof(string));
                case "TextBox29": return ("unvan2", typeof(string));
                case "TextBox4": return ("fadres1", typeof(string));
                case "TextBox5": return ("fadres2", typeof(string));
                case "TextBox6": return ("fadres3", typeof(string));
                case "TextBox7": return ("ftel", typeof(string));
                case "TextBox8": return ("ffax", typeof(string));
                case "TextBox9": return ("fgsm", typeof(string));
                case "TextBox88": return ("fpkod", typeof(string));
                case "TextBox10": return ("femail", typeof(string));
                case "TextBox11": return ("fweb", typeof(string));
                case "TextBox26": return ("sadres1", typeof(string));
                case "TextBox25": return ("sadres2", typeof(string));
                case "TextBox17": return ("sadres3", typeof(string));
                case "TextBox89": return ("spkod", typeof(string));
                case "TextBox16": return ("stel", typeof(string));
                case "TextBox15": return ("sfax", typeof(string));
                case "TextBox14": return ("sgsm", typeof(string));
                case "TextBox13": return ("semail", typeof(string));
                case "TextBox12": return ("sweb", typeof(string));
                case "TextBox18": return ("vd", typeof(string));
                case "TextBox19": return ("vn", typeof(string));
                case "TextBox58": return ("vguns", typeof(int));
                case "TextBox65": return ("ayvadeor", typeof(int));
                case "TextBox59": return ("vguna", typeof(int));
                case "TextBox20": return ("htur", typeof(string));
                case "TextBox21": return ("hgrp", typeof(string));
                case "G1": return ("grup1", typeof(string));
                case "G2": return ("grup2", typeof(string));
                case "G3": return ("grup3", typeof(string));
                case "TextBox64": return ("sevnot", typeof(string));
                case "MUH_TEXT": return ("hpid", typeof(int));
                case "TextBox57": return ("hpidsat", typeof(int));
                case "TextBox30": return ("barkod", typeof(string));
                case "TextBox54": return ("ogrup1_id", typeof(int));
                case "TextBox53": return ("ogrup2_id", typeof(int));
                case "TextBox52": return ("ogrup3_id", typeof(int));
                default: return null;
            }
        }


        #endregion

        #region [ Kasa İşlemi ]
        /// <summary>
        /// Cash-operation dialog captured in BuildRenderTree; YeniBelge initializes it for types 29
        /// and 30.
        /// </summary>
        private KasaIslemi? KasaIslem { set; get; }

        #endregion

        #region [ Banka Hesap İşlemi ]
        /// <summary>
        /// Bank-operation dialog captured in BuildRenderTree; YeniBelge initializes it for types 27
        /// and 28.
        /// </summary>
        private BankaHesapIslemi? BankaIslem { set; get; }
        #endregion

        #endregion
    }
}
