/*
 * Shows and edits one account record (a CariModel) inside a tab layout, with the whole UI built in
 * code through RenderTreeBuilder. OnCreatingPage either loads the record named by the "id" page
 * parameter or seeds a new one with a generated code and server-defined defaults. An EditContext
 * then checks the code, the name and the server's required-field rules on every field change. Tab
 * panes mount on their first visit and receive this page and the model. A quick-action sidebar and
 * a context menu start new documents for the saved record, and a footer built once holds the save,
 * delete, info and close buttons and the balances.
 */
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Models;
using Client.Models.Results;
using Client.Pages.FinansYonetimi.Banka;
using Client.Pages.FinansYonetimi.Cari;
using Client.Pages.FinansYonetimi.CekSenet;
using Client.Pages.FinansYonetimi.Components;
using Client.Pages.FinansYonetimi.Kasa;
using Client.Pages.SatinAlma.Siparis;
using Client.Pages.SatinAlma.Teklifler;
using Client.Pages.SatisDagitim.Components;
using Client.Pages.SatisDagitim.Fatura;
using Client.Pages.SatisDagitim.Siparis;
using Client.Pages.SatisDagitim.Teklifler;
using Client.Pages.SatisDagitim.İrsaliye;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Client.Components.Utilities;
using Client.Components.General;
using QUAVINEXModels.Utilities;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Enums;
using Client.Components;

namespace Client.Pages.CRM.Musteri.CrmMusteriKart
{
    /// <summary>
    /// Implements ITabLayoutPage. The page reaches its host through TabPageManager.GetTabLayout()
    /// for OpenPage, RefreshPage and ClosePage, and every call site checks the result for null
    /// first, so the page works when no layout is registered.
    /// </summary>
    public class CrmMusteriKart : ComponentBase, IDisposable, ITabLayoutPage
    {
        #region Injects

        [Inject]
        IStringLocalizer<Resource> Localizer { set; get; }
        [Inject]
        PermissionManager permissionManager { get; set; }
        [Inject]
        ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject]
        MessageBoxManager messageBoxManager { get; set; }
        [Inject]
        AuthenticationStateProvider authProvider { get; set; }
        [Inject]
        HttpClient HttpClient { set; get; }
        [Inject]
        TabLayoutManager TabPageManager { get; set; }
        [Inject]
        EnumService EnumService { get; set; }
        [Inject]
        DateTimeService DateTimeService { get; set; }
        [Inject]
        IJSRuntime JsRuntime { get; set; }
        [Inject]
        AuthStateMonitorService AuthMonitor { get; set; }
        [Inject]
        ParametreService parametreler { get; set; }
        [Inject]
        NavigationManager Navigation { get; set; }
        [Inject]
        ShortcutManager ShortcutManager { get; set; }
        [Inject]
        ApiService Api { get; set; }
        [Inject]
        private LoadingManager LoadingManager { get; set; }
        [Inject]
        private IKTTheme KTTheme { get; set; }
        [Inject] private IJSRuntime JS { set; get; }



        #endregion

        /// <summary>
        /// Shared by all four footer buttons (save, delete, record info, close), so they keep the
        /// same size and spacing.
        /// </summary>
        private const string FooterButtonCssClass = "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2";

        /// <summary>
        /// Replaced by the localized "cari" text in OnInitializedAsync. After each later render it
        /// becomes "&lt;localized cari&gt;   [ &lt;kod&gt; ]", for example "…   [ C0001 ]" when kod
        /// is C0001.
        /// </summary>
        public string Title { get; set; } = "Cari ";
        public string Id { get; set; } = "finansyonetimi_cari_carigenelbilgiler";

        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Detail;
        /// <summary>
        /// Callbacks waiting for a popup selection. The same list instance goes to the
        /// Cari_GrupBilgileri tab as a parameter, so entries that tab adds are run here by
        /// OnPopupItemSelected and then cleared.
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();

        /// <summary>
        /// Replaced as a whole in OnCreatingPage and after a delete. The render lambdas, footer and
        /// validation handler read this property each time they run, so they always see the current
        /// object rather than the one present at startup.
        /// </summary>
        protected virtual QUAVINEXModels.Models.Api.CariModel ModelObject { get; set; } = new QUAVINEXModels.Models.Api.CariModel();
        /// <summary>
        /// Drives the quick-action sidebar. When false, the panel gets its hide class, its links
        /// get pointer-events-none, and the toggle arrow loses its 180 degree rotation.
        /// </summary>
        protected bool SolIslemlerShow { get; set; } = true;

        /// <summary>
        /// Each tab gets a fresh id per component instance. The id is the pane element's id and the
        /// key compared with activeGuid, so two cards open in separate tabs never share pane ids.
        /// </summary>
        protected string TabGuid_FaturaSevk = Client.Utilities.Extensions.GenerateGuid();
        protected string TabGuid_TicariBilgiler = Client.Utilities.Extensions.GenerateGuid();
        protected string TabGuid_Risk = Client.Utilities.Extensions.GenerateGuid();
        protected string TabGuid_Grup = Client.Utilities.Extensions.GenerateGuid();
        protected string TabGuid_Hareket = Client.Utilities.Extensions.GenerateGuid();
        protected string TabGuid_Banka = Client.Utilities.Extensions.GenerateGuid();
        protected string TabGuid_Calisan = Client.Utilities.Extensions.GenerateGuid();
        protected string TabGuid_Ozelgun = Client.Utilities.Extensions.GenerateGuid();
        protected string TabGuid_Dokuman = Client.Utilities.Extensions.GenerateGuid();
        protected string TabGuid_SatAl = Client.Utilities.Extensions.GenerateGuid();
        protected string TabGuid_DovizHareket = Client.Utilities.Extensions.GenerateGuid();
        protected string TabGuid_Gorusmeler = Client.Utilities.Extensions.GenerateGuid();
        protected string TabGuid_Siparis = Client.Utilities.Extensions.GenerateGuid();
        protected string TabGuid_EFatura = Client.Utilities.Extensions.GenerateGuid();
        protected string TabGuid_B2bB2c = Client.Utilities.Extensions.GenerateGuid();
        /// <summary>
        /// Empty until OnInitializedAsync selects the first tab. While empty, no header gets the
        /// "active" class and every pane without a set TabActive flag stays empty.
        /// </summary>
        protected string activeGuid = "";
        /// <summary>
        /// Each entry is one document type offered in the context menu. Tur groups entries by
        /// sidebar action, and Id is the value YeniBelge receives to decide which editor or dialog
        /// to open.
        /// </summary>
        protected List<MaxIdModel> RightMenuList { get; set; } = new List<MaxIdModel>();
        /// <summary>
        /// Server rules for this form. The validation handler and the new-record defaults in
        /// OnCreatingPage use each entry the same way: obje is mapped to a model property through
        /// ZorunluAlanlar_R1InputToModelProp, deger == true turns the rule on, metin prefixes the
        /// error text, and ilkleme is an initial value.
        /// </summary>
        protected List<ZorunluAlanlarModel> ZorunluAlanlarData { get; set; } = new List<ZorunluAlanlarModel>();

        // JSInterop modülü
        private IJSObjectReference? _jsModule;

        /// <summary>
        /// Created once in OnInitialized. It carries the custom validation below, and messageStore
        /// holds its messages. isFormValid holds the last Validate() result and enables the
        /// non-popup save button.
        /// </summary>
        private EditContext editContext;
        private ValidationMessageStore messageStore;
        private bool isFormValid;

        /// <summary>
        /// Assigned by reference capture in BuildRenderTree, so both are null until the first
        /// render finishes. YeniBelge therefore checks each one before calling Init.
        /// </summary>
        private KasaIslemi KasaIslem { get; set; }
        private BankaHesapIslemi BankaIslem { get; set; }
        private FirmaListPopup selectCompany;

        /// <summary>
        /// Rebuilds the context menu's items on every open from the RightMenuList entries whose Tur
        /// equals the clicked group, then shows the menu at the mouse position. For tur "kasa" the
        /// menu gets two items, with Ids 30 and 29. Clicking one calls YeniBelge with that Id.
        /// Nothing happens until the menu component has been captured.
        /// </summary>
        protected virtual void OpenRightContextMenu(MouseEventArgs e, string tur)
        {
            var _tempData = RightMenuList.Where(l => l.Tur == tur).ToList();
            if (RightContextMenu is not null)
            {
                RightContextMenu.Items = builder =>
                {
                    foreach (var item in _tempData)
                    {
                        builder.OpenComponent<DxContextMenuItem>(0);
                        builder.AddAttribute(1, "Text", item.Adi);
                        builder.AddAttribute(2, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, b =>
                        {
                            return YeniBelge(item.Id);
                        }
                        ));
                        builder.CloseComponent();
                    }
                };
                RightContextMenu.ShowAsync(e);
            }

        }

        /// <summary>
        /// Starts a new document for the loaded record and passes its id as "cari". Most types open
        /// an editor tab with ("tur", tur). The kasa ids 29/30 and the banka ids 27/28 instead open
        /// the captured dialog components through Init. For example, tur 11 matches the invoice set
        /// and opens SatisFaturasiYeni with tur 11. An id not listed in any branch does nothing.
        /// </summary>
        protected virtual async Task YeniBelge(int tur)
        {
            // A document can only be started for a saved record. A new, unsaved model has a null
            // or zero id, so every menu choice is ignored until the first save.
            if (ModelObject is not null && ModelObject.id is not null && ModelObject.id > 0)
            {
                if (tur == 38)
                {
                    var tabPage = TabPageManager.GetTabLayout();

                    if (tabPage is not null)
                    {
                        await tabPage.OpenPage<AlinanTekliflerYeni>(("tur", 38), ("cari", ModelObject.id));
                    }
                }
                else if (tur == 39)
                {
                    var tabPage = TabPageManager.GetTabLayout();

                    if (tabPage is not null)
                    {
                        await tabPage.OpenPage<VerilenTeklifYeni>(("tur", 39), ("cari", ModelObject.id));
                    }
                }
                else if (tur == 33)
                {
                    var tabPage = TabPageManager.GetTabLayout();

                    if (tabPage is not null)
                    {
                        await tabPage.OpenPage<AlinanSiparislerYeni>(("tur", 33), ("cari", ModelObject.id));
                    }
                }
                else if (tur == 34)
                {
                    var tabPage = TabPageManager.GetTabLayout();

                    if (tabPage is not null)
                    {
                        await tabPage.OpenPage<VerilenSiparislerYeni>(("tur", 34), ("cari", ModelObject.id));
                    }
                }
                else if (tur == 43 || tur == 40 || tur == 41 || tur == 94 || tur == 95 || tur == 69)
                {
                    var tabPage = TabPageManager.GetTabLayout();

                    if (tabPage is not null)
                    {
                        await tabPage.OpenPage<SatisIrsaliyesiYeni>(("tur", tur), ("cari", ModelObject.id));
                    }
                }
                else if (tur == 10 || tur == 11 || tur == 14 || tur == 17 || tur == 18 || tur == 20 || tur == 12 || tur == 13 || tur == 16)
                {

                    var tabPage = TabPageManager.GetTabLayout();

                    if (tabPage is not null)
                    {
                        await tabPage.OpenPage<SatisFaturasiYeni>(("tur", tur), ("cari", ModelObject.id));
                    }

                }
                else if (tur == 29 || tur == 30)
                {

                    // The cash and bank branches pass null as the second Init argument and the
                    // record id as the third. These dialogs open in place, not as a new tab.
                    if (KasaIslem is not null)
                    {
                        KasaIslem.Init(tur, null, ModelObject.id);
                    }

                }
                else if (tur == 27 || tur == 28)
                {
                    if (BankaIslem is not null)
                    {
                        BankaIslem.Init(tur, null, ModelObject.id);
                    }

                }
                else if (tur == 103 || tur == 101 || tur == 102 || tur == 100)
                {
                    var tabPage = TabPageManager.GetTabLayout();
                    if (tabPage is not null)
                    {
                        await tabPage.OpenPage<CekSenetBordroKayit>(("tur", tur), ("cari", ModelObject.id));
                    }
                }
            }
        }

        /// <summary>
        /// Builds the EditContext before the first render, because BuildRenderTree passes it
        /// straight to EditForm. It also wires custom validation in place of data-annotation
        /// validation.
        /// </summary>
        protected override void OnInitialized()
        {
            editContext = new EditContext(ModelObject);
            messageStore = new ValidationMessageStore(editContext);
            editContext.SetFieldCssClassProvider(new Client.Utilities.CustomFieldCssClassProvider());

            // Runs on every Validate() call. It first clears the store, so messages from the
            // previous pass never linger. Then it adds errors for a blank kod, a blank adi, and
            // each enabled server rule. Whitespace-only text counts as blank.
            editContext.OnValidationRequested += (sender, args) =>
            {
                messageStore.Clear();
                if (string.IsNullOrWhiteSpace(ModelObject.kod))
                {
                    var field = new FieldIdentifier(ModelObject, nameof(ModelObject.kod));
                    messageStore.Add(field, "Kod boş olamaz.");
                }

                if (string.IsNullOrWhiteSpace(ModelObject.adi))
                {
                    var field2 = new FieldIdentifier(ModelObject, nameof(ModelObject.adi));
                    messageStore.Add(field2, "Ad boş olamaz.");
                }
                // Worked example: an entry with obje "TextBox18", deger true and metin "Vergi
                // dairesi" maps to property "vd". If ModelObject.vd is null, empty or whitespace,
                // "Vergi dairesi boş olamaz!" is added on that field. Entries with an unknown obje
                // map to null and are skipped, as are names the model type does not have.
                ZorunluAlanlarData.ForEach(item =>
               {
                   if (item.deger == true)
                   {
                       var t = ZorunluAlanlar_R1InputToModelProp(item.obje);
                       if (t != null)
                       {
                           var prop = ModelObject.GetType().GetProperty(t.Value.propertyName);
                           if (prop is not null)
                           {
                               if (string.IsNullOrWhiteSpace(prop.GetValue(ModelObject)?.ToString()))
                               {
                                   var field2 = new FieldIdentifier(ModelObject, prop.Name);
                                   messageStore.Add(field2, item.metin + " boş olamaz!");
                               }
                           }
                       }
                   }
               });
            };
            
            // Every field edit revalidates and refreshes the host tab. This keeps isFormValid, and
            // with it the save button's Enabled state, in step with the form.
            editContext.OnFieldChanged += async (sender, args) => await ValidateForm();
            base.OnInitialized();
        }

        /// <summary>
        /// Runs once per instance. It sets the title, selects the first tab, builds the document
        /// menu, loads the required-field rules and builds the footer fragment.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            Title = Localizer["cari"];
            // Setting the flag as well as activeGuid lets the first pane mount at once, with no
            // loader cycle through changeActiveGuid.
            activeGuid = TabGuid_FaturaSevk;
            TabActive_FaturaSevk = true;
            // The menu list in display order. YeniBelge branches on the same Id values, so an Id
            // added here also needs a matching branch there, or its menu item will do nothing.
            RightMenuList = new List<MaxIdModel>
            {
                new MaxIdModel { Id = 38, Tur = "teklif", Adi = Localizer["alinanteklifler"] },
                new MaxIdModel { Id = 39, Tur = "teklif", Adi = Localizer["verilenteklifler"] },
                new MaxIdModel { Id = 33, Tur = "siparis", Adi = Localizer["alinansiparisler"] },
                new MaxIdModel { Id = 34, Tur = "siparis", Adi = Localizer["verilensiparisler"] },
                new MaxIdModel { Id = 43, Tur = "irsaliye", Adi = Localizer["malalimirsaliyesi"] },
                new MaxIdModel { Id = 40, Tur = "irsaliye", Adi = Localizer["perakendesatisirsaliyesi"] },
                new MaxIdModel { Id = 41, Tur = "irsaliye", Adi = Localizer["taptansatisirsaliyesi"] },
                new MaxIdModel { Id = 94, Tur = "irsaliye", Adi = Localizer["perakendesatisiadeirsaliyesi"] },
                new MaxIdModel { Id = 95, Tur = "irsaliye", Adi = Localizer["toptansatisiadeirsaliyesi"] },
                new MaxIdModel { Id = 69, Tur = "irsaliye", Adi = Localizer["malalimiadeirsaliyesi"] },
                new MaxIdModel { Id = 10, Tur = "fatura", Adi = Localizer["perakendesatisfaturasi"] },
                new MaxIdModel { Id = 11, Tur = "fatura", Adi = Localizer["toptansatisfaturasi"] },
                new MaxIdModel { Id = 14, Tur = "fatura", Adi = Localizer["verilenhizmetfaturasi"] },
                new MaxIdModel { Id = 17, Tur = "fatura", Adi = Localizer["malalimfaturasi"] },
                new MaxIdModel { Id = 18, Tur = "fatura", Adi = Localizer["alinanhizmetfaturasi"] },
                new MaxIdModel { Id = 20, Tur = "fatura", Adi = Localizer["alimadefaturasi"] },
                new MaxIdModel { Id = 12, Tur = "fatura", Adi = Localizer["perakendesatisiadefaturasi"] },
                new MaxIdModel { Id = 13, Tur = "fatura", Adi = Localizer["toptansatisiadefaturasi"] },
                new MaxIdModel { Id = 16, Tur = "fatura", Adi = Localizer["verilenfiyatfarkifaturasi"] },
                new MaxIdModel { Id = 30, Tur = "kasa", Adi = Localizer["kasaodeme"] },
                new MaxIdModel { Id = 29, Tur = "kasa", Adi = Localizer["kasatahsilat"] },
                new MaxIdModel { Id = 27, Tur = "banka", Adi = Localizer["alinanhavale"] },
                new MaxIdModel { Id = 28, Tur = "banka", Adi = Localizer["gonderilenhavale"] },
                new MaxIdModel { Id = 103, Tur = "ceksenet", Adi = Localizer["senetcikisi"] },
                new MaxIdModel { Id = 101, Tur = "ceksenet", Adi = Localizer["senetgirisi"] },
                new MaxIdModel { Id = 102, Tur = "ceksenet", Adi = Localizer["cekcikisi"] },
                new MaxIdModel { Id = 100, Tur = "ceksenet", Adi = Localizer["cekgirisi"] }
            };

            // Fetches the rules for form "CARI". The list is replaced only when HTTP status is OK,
            // DURUM equals the success message and ICERIK is not null. On any other result it
            // stays empty, and only the kod/adi checks apply.
            var zorunluRes = Api.Send<List<ZorunluAlanlarModel>>(EndPoints.ZorunluAlanlarGetList, ("form", "CARI"));
            if (zorunluRes.Status == HttpStatusCode.OK)
            {
                if (zorunluRes.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Success) && zorunluRes.Response.ICERIK != null)
                {
                    ZorunluAlanlarData = zorunluRes.Response.ICERIK;
                }
            }

            // Built once, but the lambda reads FromPopup, isFormValid and ModelObject each time
            // the host renders it, so the buttons and balances reflect current state. The left
            // group holds the buttons. The right group holds four disabled inputs showing bbakiye,
            // abakiye and bakiye in N2 format, plus bakiyetur.
            _footerFragment = context => builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center justify-content-between flex-nowrap flex-row");
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                // In popup mode the save button is always enabled, and ClickedSaveButton does its
                // own vn/adi checks. Outside popup mode the button is enabled only while
                // isFormValid is true.
                if (FromPopup)
                {
                    builder.OpenComponent<QuavinexTooltipButton>(4);
                    builder.AddComponentParameter(5, "TooltipText", (string)Localizer["kaydet"]);
                    builder.AddComponentParameter(6, "CssClass", FooterButtonCssClass);
                    builder.AddComponentParameter(7, "IconCssClass", "las la-save fs-4");
                    builder.AddComponentParameter(8, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => ClickedSaveButton(false)));
                    builder.CloseComponent();
                }
                else
                {
                    builder.OpenComponent<QuavinexTooltipButton>(9);
                    builder.AddComponentParameter(10, "Enabled", isFormValid);
                    builder.AddComponentParameter(11, "TooltipText", (string)Localizer["kaydet"]);
                    builder.AddComponentParameter(12, "CssClass", FooterButtonCssClass);
                    builder.AddComponentParameter(13, "IconCssClass", "las la-save fs-4");
                    builder.AddComponentParameter(14, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => ClickedSaveButton(false)));
                    builder.CloseComponent();
                }

                builder.OpenComponent<QuavinexTooltipButton>(15);
                builder.AddComponentParameter(16, "TooltipText", (string)Localizer["sil"]);
                builder.AddComponentParameter(17, "CssClass", FooterButtonCssClass);
                builder.AddComponentParameter(18, "IconCssClass", "las la-trash-alt fs-4");
                builder.AddComponentParameter(19, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(ClickedDeleteButton)));
                builder.CloseComponent();

                // The record-info button appears only once kayit_kullanici has a value. It passes
                // the creator, the modifier and their dates and times to the captured KayitBilgisi
                // dialog.
                if (ModelObject.kayit_kullanici.HasValue)
                {
                    builder.OpenComponent<QuavinexTooltipButton>(20);
                    builder.AddComponentParameter(21, "TooltipText", (string)Localizer["kayitbilgisi"]);
                    builder.AddComponentParameter(22, "CssClass", FooterButtonCssClass);
                    builder.AddComponentParameter(23, "IconCssClass", "fas fa-circle-info fs-4");
                    builder.AddComponentParameter(24, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                    {
                        KayitBilgisi?.Init(ModelObject.kayit_kullanici, ModelObject.degistiren_kullanici, ModelObject.kayit_tarihi, ModelObject.kayit_saati, ModelObject.degistirilme_tarihi, ModelObject.degistirilme_saati);
                    }));
                    builder.CloseComponent();
                }

                builder.OpenComponent<QuavinexTooltipButton>(25);
                builder.AddComponentParameter(26, "TooltipText", (string)Localizer["kapat"]);
                builder.AddComponentParameter(27, "CssClass", FooterButtonCssClass);
                builder.AddComponentParameter(28, "IconCssClass", "fas fa-times fs-4");
                builder.AddComponentParameter(29, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    var tabPage = TabPageManager.GetTabLayout();
                    if (tabPage is not null)
                    {
                        await tabPage.ClosePage(this, true);
                    }
                }));
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenElement(30, "div");
                builder.AddAttribute(31, "class", "align-items-center d-flex flex-end mb-6 mt-2 py-2 w-100");

                // These balance fields are display-only (Enabled false) and are not bound back to
                // the model, so nothing typed here can change them.
                builder.OpenComponent<QUAVINEXInput<double?>>(32);
                builder.AddComponentParameter(33, "Label", (string)Localizer["borc"]);
                builder.AddComponentParameter(34, "Enabled", false);
                builder.AddComponentParameter(35, "DisplayFormat", "N2");
                builder.AddComponentParameter(36, "Value", ModelObject.bbakiye);
                builder.AddComponentParameter(37, "DivCssClass", "align-items-center d-flex form-floating");
                builder.CloseComponent();

                builder.OpenComponent<QUAVINEXInput<double?>>(38);
                builder.AddComponentParameter(39, "Label", (string)Localizer["alacak"]);
                builder.AddComponentParameter(40, "Enabled", false);
                builder.AddComponentParameter(41, "DisplayFormat", "N2");
                builder.AddComponentParameter(42, "Value", ModelObject.abakiye);
                builder.AddComponentParameter(43, "DivCssClass", "align-items-center d-flex form-floating");
                builder.CloseComponent();

                builder.OpenComponent<QUAVINEXInput<double?>>(44);
                builder.AddComponentParameter(45, "Label", (string)Localizer["bakiye"]);
                builder.AddComponentParameter(46, "Enabled", false);
                builder.AddComponentParameter(47, "DisplayFormat", "N2");
                builder.AddComponentParameter(48, "Value", ModelObject.bakiye);
                builder.AddComponentParameter(49, "DivCssClass", "align-items-center d-flex form-floating");
                builder.CloseComponent();

                builder.OpenComponent<QUAVINEXInput<string>>(50);
                builder.AddComponentParameter(51, "Label", "");
                builder.AddComponentParameter(52, "LabelCssClass", "d-none");
                builder.AddComponentParameter(53, "Enabled", false);
                builder.AddComponentParameter(54, "Value", ModelObject.bakiyetur);
                builder.AddComponentParameter(55, "DivCssClass", "align-items-center d-flex form-floating");
                builder.CloseComponent();

                builder.CloseElement();
                builder.CloseElement();
            };
        }

        /// <summary>
        /// Validate() runs the OnValidationRequested handler and returns true only when the store
        /// has no messages. The re-render and ChangeState then let both the page and the host's
        /// footer show the new isFormValid.
        /// </summary>
        private async Task ValidateForm()
        {
            isFormValid = editContext.Validate();
            StateHasChanged();
            await ChangeState();
        }

        /// <summary>
        /// Maps a server rule's control name to a model property and its type. Example: "TextBox58"
        /// becomes ("vguns", typeof(int)). Any name not listed gives null, and callers skip that
        /// rule. The returned type is not read by the shown callers.
        /// </summary>
        private (string propertyName, Type propertyType)? ZorunluAlanlar_R1InputToModelProp(string prop)
        {
            return prop switch
            {
                "ComboBox6" => ("perid", typeof(int)),
                "TextBox31" => ("aadi", typeof(string)),
                "TextBox3" => ("ilgili", typeof(string)),
                "TextBox28" => ("unvan1", typeof(string)),
                "TextBox47" => ("tckimlik", typeof(string)),
                "TextBox29" => ("unvan2", typeof(string)),
                "TextBox4" => ("fadres1", typeof(string)),
                "TextBox5" => ("fadres2", typeof(string)),
                "TextBox6" => ("fadres3", typeof(string)),
                "TextBox7" => ("ftel", typeof(string)),
                "TextBox8" => ("ffax", typeof(string)),
                "TextBox9" => ("fgsm", typeof(string)),
                "TextBox88" => ("fpkod", typeof(string)),
                "TextBox10" => ("femail", typeof(string)),
                "TextBox11" => ("fweb", typeof(string)),
                "TextBox26" => ("sadres1", typeof(string)),
                "TextBox25" => ("sadres2", typeof(string)),
                "TextBox17" => ("sadres3", typeof(string)),
                "TextBox89" => ("spkod", typeof(string)),
                "TextBox16" => ("stel", typeof(string)),
                "TextBox15" => ("sfax", typeof(string)),
                "TextBox14" => ("sgsm", typeof(string)),
                "TextBox13" => ("semail", typeof(string)),
                "TextBox12" => ("sweb", typeof(string)),
                "TextBox18" => ("vd", typeof(string)),
                "TextBox19" => ("vn", typeof(string)),
                "TextBox58" => ("vguns", typeof(int)),
                "TextBox65" => ("ayvadeor", typeof(int)),
                "TextBox59" => ("vguna", typeof(int)),
                "TextBox20" => ("htur", typeof(string)),
                "TextBox21" => ("hgrp", typeof(string)),
                "G1" => ("grup1", typeof(string)),
                "G2" => ("grup2", typeof(string)),
                "G3" => ("grup3", typeof(string)),
                "TextBox64" => ("sevnot", typeof(string)),
                "MUH_TEXT" => ("hpid", typeof(int)),
                "TextBox57" => ("hpidsat", typeof(int)),
                "TextBox30" => ("barkod", typeof(string)),
                "TextBox54" => ("ogrup1_id", typeof(int)),
                "TextBox53" => ("ogrup2_id", typeof(int)),
                "TextBox52" => ("ogrup3_id", typeof(int)),
                _ => null
            };
        }

        #region Loader
        /// <summary>
        /// Bound to the LoadingPanelComponent that wraps the tab content. VisibleChanged writes it
        /// back, so the panel itself can hide the loader.
        /// </summary>
        protected bool loader { set; get; }
        /// <summary>
        /// Switches tabs. Clicking the current tab does nothing. Otherwise the loader is shown and
        /// rendered before activeGuid changes. If the target tab was visited before, its content is
        /// already mounted and the loader is turned off at once. On a first visit its TabActive
        /// flag is set so the pane mounts, and the loader stays on until CloseLoader or the panel
        /// clears it.
        /// </summary>
        private async Task changeActiveGuid(string guid)
        {
            if (guid != activeGuid)
            {
                loader = true;
                StateHasChanged();
                // The one-millisecond delay yields so the loader render reaches the browser before
                // the heavier pane content is built.
                await Task.Delay(1);
                activeGuid = guid;
                if (guid == TabGuid_FaturaSevk)
                {
                    if (TabActive_FaturaSevk == true)
                        loader = false;
                    else
                        TabActive_FaturaSevk = true;
                }
                else if (guid == TabGuid_TicariBilgiler)
                {
                    if (TabActive_TicariBilgiler == true)
                        loader = false;
                    else
                        TabActive_TicariBilgiler = true;
                }
                else if (guid == TabGuid_Risk)
                {
                    if (TabActive_Risk == true)
                        loader = false;
                    else
                        TabActive_Risk = true;
                }
                else if (guid == TabGuid_Grup)
                {
                    if (TabActive_Grup == true)
                        loader = false;
                    else
                        TabActive_Grup = true;
                }
                else if (guid == TabGuid_Hareket)
                {
                    if (TabActive_Hareket == true)
                        loader = false;
                    else
                        TabActive_Hareket = true;
                }
                else if (guid == TabGuid_Banka)
                {
                    if (TabActive_Banka == true)
                        loader = false;
                    else
                        TabActive_Banka = true;
                }
                else if (guid == TabGuid_Calisan)
                {
                    if (TabActive_Calisan == true)
                        loader = false;
                    else
                        TabActive_Calisan = true;
                }
                else if (guid == TabGuid_Ozelgun)
                {
                    if (TabActive_Ozelgun == true)
                        loader = false;
                    else
                        TabActive_Ozelgun = true;
                }
                else if (guid == TabGuid_Dokuman)
                {
                    if (TabActive_Dokuman == true)
                        loader = false;
                    else
                        TabActive_Dokuman = true;
                }
                else if (guid == TabGuid_SatAl)
                {
                    if (TabActive_SatAl == true)
                        loader = false;
                    else
                        TabActive_SatAl = true;
                }
                else if (guid == TabGuid_DovizHareket)
                {
                    if (TabActive_DovizHareket == true)
                        loader = false;
                    else
                        TabActive_DovizHareket = true;
                }
                else if (guid == TabGuid_Gorusmeler)
                {
                    if (TabActive_Gorusmeler == true)
                        loader = false;
                    else
                        TabActive_Gorusmeler = true;
                }
                else if (guid == TabGuid_Siparis)
                {
                    if (TabActive_Siparis == true)
                        loader = false;
                    else
                        TabActive_Siparis = true;
                }
                else if (guid == TabGuid_EFatura)
                {
                    if (TabActive_EFatura == true)
                        loader = false;
                    else
                        TabActive_EFatura = true;
                }
                else if (guid == TabGuid_B2bB2c)
                {
                    if (TabActive_B2bB2c == true)
                        loader = false;
                    else
                        TabActive_B2bB2c = true;
                }
            }
        }


        /// <summary>
        /// Public so that code outside this method, for example a tab pane holding this page
        /// through its Page parameter, can hide the loader once it has finished loading.
        /// </summary>
        public void CloseLoader()
        {
            loader = false;
            StateHasChanged();
        }

        /// <summary>
        /// Each flag is set on a tab's first visit and never reset, so RenderTabPane keeps
        /// rendering that pane's content after the user leaves the tab. Component state therefore
        /// survives tab switches.
        /// </summary>
        protected bool TabActive_FaturaSevk;
        protected bool TabActive_TicariBilgiler;
        protected bool TabActive_Risk;
        protected bool TabActive_Grup;
        protected bool TabActive_Hareket;
        protected bool TabActive_Banka;
        protected bool TabActive_Calisan;
        protected bool TabActive_Ozelgun;
        protected bool TabActive_Dokuman;
        protected bool TabActive_SatAl;
        protected bool TabActive_DovizHareket;
        protected bool TabActive_Gorusmeler;
        protected bool TabActive_Siparis;
        protected bool TabActive_EFatura;
        protected bool TabActive_B2bB2c;

        /// <summary>
        /// Assigned by reference capture after the first render. OpenRightContextMenu replaces its
        /// Items before each ShowAsync.
        /// </summary>
        private DevExpress.Blazor.DxContextMenu RightContextMenu { get; set; }
        /// <summary>
        /// Child lists sent with the record on save. Each stays null unless its tab pushes a list
        /// back through the matching Changed callback set up in RenderTabContent.
        /// </summary>
        public List<BankaHesaplarıModel> Cari_BankaHesaplari { set; get; }
        public List<CariCalisanModel> Cari_Calisan { set; get; }
        public List<CariOzelgunModel> Cari_OzelGun { set; get; }
        public List<CariGorusmelerModel> Cari_Gorusmeler { set; get; }
        /// <summary>
        /// Used as the id of the canvas in the header. The same value goes to the JS
        /// WriteProfilePicture call so the script draws into this card's canvas.
        /// </summary>
        private string ProfilePictureGuid = Client.Utilities.Extensions.GenerateGuid();

        /// <summary>
        /// On first render, imports the page's JS module and draws the profile picture from adi on
        /// a background task. The first render therefore does not wait for the import. On later
        /// renders it only keeps the title in step with kod.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                Task.Run(async () =>
                {
                    _jsModule ??= await JS.InvokeAsync<IJSObjectReference>("import", $"./Pages/FinansYonetimi/Cari/CariKart/Cari.razor.js");
                    await _jsModule.InvokeVoidAsync("WriteProfilePicture", ModelObject.adi, ProfilePictureGuid);
                });
                StateHasChanged();
            }
            else
            {
                // The tab is refreshed only when the computed title differs from Title. Refreshing
                // on every render would trigger further renders of this page.
                var _title = $"{Localizer["cari"]}   [ {ModelObject.kod} ]";
                if (Title != _title)
                {
                    Title = _title;
                    var tab = TabPageManager.GetTabLayout();
                    if (tab != null)
                        tab.RefreshPage(this);
                }
            }
            base.OnAfterRender(firstRender);
        }

        private FirmaListPopup popupx { set; get; }

        /// <summary>
        /// First render only: validates so the save button starts in the right state, then asks the
        /// JS module to focus the first input. Because the import runs on the background task, the
        /// focus call is skipped when the module has not loaded yet.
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



        /// <summary>
        /// Called with the tab's parameters. An "id" value that is present and not empty loads that
        /// record. Anything else prepares a new record. When a load fails, the model is left
        /// unchanged.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {

            // Matches only when the "id" entry exists and its value's ToString() is a non-empty
            // string. A missing key gives a default KeyValuePair whose null Value fails the
            // pattern.
            if (e.Parameters?.FirstOrDefault(p => p.Key == "id").Value?.ToString() is string id && !string.IsNullOrEmpty(id))
            {
                var res = Api.Send<CariModel>(EndPoints.CariGet, ("id", id));
                if (res.Status == HttpStatusCode.OK)
                {
                    if (res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Success))
                    {
                        // A successful reply with null ICERIK still replaces the model, but with
                        // an empty CariModel. The picture is redrawn only if the JS module has
                        // already been imported.
                        var _mo = res.Response.ICERIK ?? new CariModel();
                        ModelObject = _mo;
                        await InvokeAsync(StateHasChanged);
                        if (_jsModule != null)
                        {
                            await _jsModule.InvokeVoidAsync("WriteProfilePicture", ModelObject.adi, ProfilePictureGuid);
                        }
                    }
                }
            }
            else
            {
                // A new record gets a generated code from the same numbering call used by the F5
                // button and Kod_OnKeyDown, akpas "1" and caritur 2. Server-defined initial values
                // for enabled rules are applied afterwards, so they can override these.
                ModelObject = new QUAVINEXModels.Models.Api.CariModel();
                ModelObject.kod = Client.Utilities.ApiManager.Numarator(Api, "1", "F", null, null, null);
                ModelObject.akpas = "1";
                ModelObject.caritur = 2;
                // Only enabled rules with a non-null ilkleme supply defaults. Example: a rule
                // mapped to an int? property with ilkleme "15" gives targetType int, TryParse
                // yields 15, and the property is set to 15. With ilkleme "abc", converted is null,
                // and SetValue is called with null.
                ZorunluAlanlarData.ForEach(item =>
                {
                    if (item.deger == true)
                    {
                        var t = ZorunluAlanlar_R1InputToModelProp(item.obje);
                        if (t != null)
                        {
                            var prop = ModelObject.GetType().GetProperty(t.Value.propertyName);
                            if (prop is not null && item.ilkleme is not null)
                            {
                                // Unwraps Nullable<T> so that int? and double? properties take the
                                // int and double parse paths.
                                var targetType = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                                object? converted = null;
                                converted = targetType switch
                                {
                                    Type type when type == typeof(int) => int.TryParse(item.ilkleme.ToString(), out var i) ? i : null,
                                    Type type when type == typeof(double) => double.TryParse(item.ilkleme.ToString(), out var d) ? d : null,
                                    Type type when type == typeof(string) => item.ilkleme.ToString(),
                                    _ => Convert.ChangeType(item.ilkleme, targetType)
                                };
                                // Guards SetValue against a converted value whose type the
                                // property cannot accept, such as a double for a string property.
                                if (converted is null || prop.PropertyType.IsAssignableFrom(converted.GetType()))
                                {
                                    prop.SetValue(ModelObject, converted);
                                }
                            }
                        }
                    }
                });
                StateHasChanged();
            }
        }

        /// <summary>
        /// Closes this page through the host layout, passing true, the same argument the footer's
        /// close button uses.
        /// </summary>
        protected virtual async Task ClickedBackBotton()
        {
            var tabPage = TabPageManager.GetTabLayout();

            if (tabPage is not null)
            {
                await tabPage.ClosePage(this, true);
            }
        }

        /// <summary>
        /// Refreshes this page inside the host layout, so host-rendered parts such as the footer
        /// fragment pick up new state, and then re-renders the component itself.
        /// </summary>
        public virtual async Task ChangeState()
        {
            var tabPage = TabPageManager.GetTabLayout();

            if (tabPage is not null)
            {
                await tabPage.RefreshPage(this);
            }
            StateHasChanged();
        }

        /// <summary>
        /// Works only for a record opened with an "id" parameter. It asks for confirmation and
        /// calls the delete endpoint. It treats the call as successful only when status is OK,
        /// DURUM is the success message and ICERIK is true. Any other reply shows an error toast
        /// with the server's MESAJ appended.
        /// </summary>
        protected virtual async Task ClickedDeleteButton()
        {
            if (PageParameters?.FirstOrDefault(p => p.Key == "id").Value?.ToString() is string id && !string.IsNullOrEmpty(id))
            {
                var _messageBoxResult = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"].Value, "Soru");
                if (_messageBoxResult == Client.Components.Utilities.DialogResult.Yes)
                {
                    var res = Api.Send<bool>(EndPoints.CariDelete, ("id", id));
                    if (res.Status == HttpStatusCode.OK && res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Success) && (res.Response?.ICERIK ?? false))
                    {
                        ModelObject = new QUAVINEXModels.Models.Api.CariModel();
                        // Clearing the parameters together with the model keeps a later save on
                        // this instance from sending an update for the deleted id.
                        PageParameters = new Dictionary<string, object>();
                        await InvokeAsync(StateHasChanged);
                        Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
                        var tabPage = TabPageManager.GetTabLayout();

                        if (tabPage is not null)
                        {
                            await tabPage.ClosePage(this, false);
                        }
                    }
                    else
                    {
                        Toast?.ShowError(Localizer["islemtamamlanirkenhataolustu"].Value + " " + res.Response?.MESAJ);
                    }

                }

            }

        }

        /// <summary>
        /// The Kopyala argument is not read in the shown body. When PageParameters has an "id", the
        /// record and the four child lists are sent to the update endpoint, which returns a bool.
        /// Otherwise they go to the insert endpoint, which returns the new id as an int. On success
        /// the page opens CrmMusteriAra and then closes itself.
        /// </summary>
        protected virtual async Task ClickedSaveButton(bool Kopyala = false)
        {
            // The popup footer's save button is always enabled. These checks make sure the tax
            // number and name are present before anything is sent.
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

            // The key is read from PageParameters, not from ModelObject.id. A record loaded
            // through OnCreatingPage keeps its "id" parameter and is always updated.
            var _stringId = PageParameters?.FirstOrDefault(p => p.Key == "id").Value?.ToString();
            if (!string.IsNullOrEmpty(_stringId))
            {
                var res = Api.Send<bool>(EndPoints.CariUpdate, new QUAVINEXModels.Models.Api.CariInsertModel() { cari = ModelObject, banka_hesaplari = Cari_BankaHesaplari, calisanlar = Cari_Calisan, ozel_gunler = Cari_OzelGun, gorusmeler = Cari_Gorusmeler });

                if (res.Status == HttpStatusCode.OK && res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Success))
                {
                    if (res.Response.ICERIK)
                    {
                        Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
                        var tabPage = TabPageManager.GetTabLayout();

                        if (tabPage is not null)
                        {
                            // The search page is opened before this one closes, so the host always
                            // has a tab to switch to.
                            await tabPage.OpenPage<CrmMusteriAra>();

                            await tabPage.ClosePage(this, false);
                        }
                    }
                    else
                    {
                        Toast?.ShowError(res.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
                    }
                }
                else
                {
                    Toast?.ShowError(res.Response?.MESAJ ?? $"{Localizer["islemtamamlanirkenhataolustu"]} {res.Response?.MESAJ}");
                }
            }
            else
            {
                // Only null is rejected here. Blank strings are left to the form validation that
                // enables the save button outside popup mode.
                if (ModelObject.kod == null || ModelObject.adi == null)
                {
                    Toast?.ShowError(Localizer["carikoduveyaadibosolamaz"]);
                    return;
                }

                var res = Api.Send<int>(EndPoints.CariInsert, new QUAVINEXModels.Models.Api.CariInsertModel() { cari = ModelObject, banka_hesaplari = Cari_BankaHesaplari, calisanlar = Cari_Calisan, ozel_gunler = Cari_OzelGun, gorusmeler = Cari_Gorusmeler });

                if (res.Status == HttpStatusCode.OK && res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Success))
                {
                    // Success is decided by the returned id: 0 is treated as a failed insert, and
                    // the server's MESAJ or the generic error text is shown.
                    if (res.Response.ICERIK != 0)
                    {
                        Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
                        var tabPage = TabPageManager.GetTabLayout();

                        if (tabPage is not null)
                        {
                            await tabPage.OpenPage<CrmMusteriAra>();

                            await tabPage.ClosePage(this, false);
                        }
                    }
                    else
                    {
                        Toast?.ShowError(res.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
                    }
                }
                else
                {
                    Toast?.ShowError(res.Response?.MESAJ ?? $"{Localizer["islemtamamlanirkenhataolustu"]} {res.Response?.MESAJ}");
                }
            }
        }

        /// <summary>
        /// Replaces the code with a fresh generated number and clears old messages. It then
        /// renders, notifies the EditContext that kod changed (which also triggers ValidateForm
        /// through OnFieldChanged), and validates once more directly.
        /// </summary>
        protected virtual async Task Kod_OnKeyDown(KeyboardEventArgs e)
        {
            ModelObject.kod = Client.Utilities.ApiManager.Numarator(Api, "1", "F", null, null, null);
            messageStore.Clear();
            await Task.Delay(1);
            StateHasChanged();
            var field = new FieldIdentifier(ModelObject, nameof(ModelObject.kod));
            editContext.NotifyFieldChanged(field);
            await ValidateForm();
        }

        /// <summary>
        /// Dispatches footer-style actions by id. The "info" case reads the audit fields from the
        /// CariModel passed in, not from ModelObject. Unknown ids show an error toast naming the
        /// id.
        /// </summary>
        private async Task HandleItemClick((string id, CariModel e) e)
        {
            switch (e.id)
            {
                case "save":
                    {
                        await ClickedSaveButton(false);
                    }
                    break;
                case "info":
                    {
                        if (KayitBilgisi != null)
                        {
                            KayitBilgisi.Init(e.e.kayit_kullanici, e.e.degistiren_kullanici, e.e.kayit_tarihi, e.e.kayit_saati, e.e.degistirilme_tarihi, e.e.degistirilme_saati);
                        }
                    }
                    break;
                case "close":
                    {
                        var tabPage = TabPageManager.GetTabLayout();

                        if (tabPage is not null)
                        {
                            await tabPage.ClosePage(this, true);
                        }
                    }
                    break;
                case "delete":
                    {
                        await ClickedDeleteButton();
                    }
                    break;
                default:
                    Toast?.ShowError("Bilinmeyen işlem: " + e.id);
                    break;
            }
        }

        /// <summary>
        /// Both are captured during rendering and are null before the first render, which is why
        /// every use goes through ?.
        /// </summary>
        private MessageBox MessageBox { get; set; }
        private ToastProvider Toast { get; set; }

        protected Client.Pages.SatisDagitim.Components.KayitBilgisi KayitBilgisi { get; set; }

        /// <summary>
        /// Switches the page to its embedded layout. The root container changes, the save button
        /// ignores isFormValid, extra save checks apply, and the quick-action sidebar is hidden.
        /// </summary>
        public bool FromPopup { get; set; }

        private bool LoadingPanelVisible { set; get; }

        /// <summary>
        /// Parent, GUID and SinglePage are set or read only outside this file's shown methods.
        /// SinglePage is always false.
        /// </summary>
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => false;

        /// <summary>
        /// Drops any pending popup callbacks without running them.
        /// </summary>
        public async Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        /// <summary>
        /// Runs every registered callback in order with the selected item, awaiting each one, then
        /// clears the list, so each registration fires for one selection only. With an empty list
        /// this only clears.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            foreach (var func in PageSelectBox_PopupSelectFunctions)
            {
                await func(data);
            }
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        public Client.Components.Models.TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        /// <summary>
        /// Tab parameters. Besides OnCreatingPage, the delete and save methods look up "id" here to
        /// decide between a new and an existing record.
        /// </summary>
        public Dictionary<string, object> PageParameters { get; set; }
        /// <summary>
        /// Holds the footer built in OnInitializedAsync. The public setter lets the host replace
        /// it.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment
        {
            get { return _footerFragment; }
            set { _footerFragment = value; }
        }

        #region Render

        /// <summary>
        /// The root holds the EditForm around the form content, followed by the helper components
        /// the page drives in code. Their references are captured here, which is why none exist
        /// before the first render completes.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", FromPopup ? "d-flex flex-column h-100 w-100 position-relative" : "d-flex flex-column mx-2");
            builder.AddMarkupContent(2, "<div class=\"d-block d-md-none\">{{-- Mobil Faz 2 --}}</div>");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "d-none d-md-block");
            builder.OpenComponent<EditForm>(5);
            builder.AddComponentParameter(6, "EditContext", editContext);
            // The form's context argument is ignored. RenderFormContent reads the component's own
            // fields instead.
            builder.AddComponentParameter(7, "ChildContent", (RenderFragment<EditContext>)(formContext => RenderFormContent));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            // Sequence numbers 8 to 22 are fixed per call site. Each helper is a single instance
            // reused for the whole lifetime of the page.
            builder.OpenComponent<MessageBox>(8);
            builder.AddComponentReferenceCapture(9, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();

            builder.OpenComponent<ToastProvider>(10);
            builder.AddComponentReferenceCapture(11, value => Toast = (ToastProvider)value);
            builder.CloseComponent();

            builder.OpenComponent<FirmaListPopup>(12);
            builder.AddComponentReferenceCapture(13, value => selectCompany = (FirmaListPopup)value);
            builder.CloseComponent();

            builder.OpenComponent<DxContextMenu>(14);
            builder.AddComponentReferenceCapture(15, value => RightContextMenu = (DxContextMenu)value);
            builder.CloseComponent();

            builder.OpenComponent<KasaIslemi>(16);
            builder.AddComponentReferenceCapture(17, value => KasaIslem = (KasaIslemi)value);
            builder.CloseComponent();

            builder.OpenComponent<BankaHesapIslemi>(18);
            builder.AddComponentReferenceCapture(19, value => BankaIslem = (BankaHesapIslemi)value);
            builder.CloseComponent();

            builder.OpenComponent<Client.Pages.SatisDagitim.Components.KayitBilgisi>(20);
            builder.AddComponentReferenceCapture(21, value => KayitBilgisi = (Client.Pages.SatisDagitim.Components.KayitBilgisi)value);
            builder.CloseComponent();

            builder.AddMarkupContent(22, "<script>\n    export function focusFirstInput() {\n    setTimeout(() => {\n    const firstInput = document.querySelector('input:not([disabled]):not([readonly])');\n    if (firstInput) {\n    firstInput.focus();\n    }\n    }, 100);\n    }\n</script>");
        }

        /// <summary>
        /// Header card with the profile canvas, code, name, active/passive and type selectors,
        /// alternative name and contact. Below it come the tab strip and the tab content inside the
        /// loading panel.
        /// </summary>
        private void RenderFormContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card mb-2");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row mt-4");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "col-lg-2 col-xl-auto align-items-start d-none d-xxl-block");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "align-items-center d-flex mb-2");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "symbol symbol-100px symbol-lg-120px symbol-fixed position-relative img-thumbnail mt-3 ms-4");
            // The canvas carries ProfilePictureGuid as its id. The JS WriteProfilePicture call
            // targets this element, so the id must not change between renders.
            builder.OpenElement(10, "canvas");
            builder.AddAttribute(11, "id", ProfilePictureGuid);
            builder.AddAttribute(12, "width", "100");
            builder.AddAttribute(13, "height", "100");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "col-md-10 col-sm-12 d-flex flex-column fs-7 m-5 mt-4 pe-10");

            builder.OpenComponent<QUAVINEXInput<string>>(16);
            builder.AddComponentParameter(17, "Tooltip", (string)Localizer["tooltip_finans_cari_kodu"]);
            builder.AddComponentParameter(18, "InputGroupType", InputGroupType.SolButton);
            builder.AddComponentParameter(19, "MaxLength", (int?)30);
            builder.AddComponentParameter(20, "Label", (string)Localizer["kodu"]);
            builder.AddComponentParameter(21, "LabelCssClass", "col-1 text-start quavinex-default-input-text");
            builder.AddComponentParameter(22, "DivCssClass", "align-items-center col-10 d-flex");
            // The "F5" button regenerates the code through the numbering call and revalidates, the
            // same steps as Kod_OnKeyDown apart from the message clear and the field notification.
            builder.AddComponentParameter(23, "ButtonCssClasses", new List<string> { "F5" });
            builder.AddComponentParameter(24, "ButtonClicked", EventCallback.Factory.Create<KeyboardEventArgs>(this, e =>
            {
                ModelObject.kod = Client.Utilities.ApiManager.Numarator(Api, "1", "F", null, null, null);
                ValidateForm();
            }));
            builder.AddComponentParameter(25, "Value", ModelObject.kod);
            builder.AddComponentParameter(26, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ModelObject.kod = value));
            builder.AddComponentParameter(27, "ValueExpression", (Expression<Func<string>>)(() => ModelObject.kod));
            builder.CloseComponent();

            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "row g-3 mt-1");

            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "col-12 col-md-6");
            builder.OpenComponent<QUAVINEXInput<string>>(32);
            builder.AddComponentParameter(33, "Tooltip", (string)Localizer["tooltip_finans_cari_adi"]);
            builder.AddComponentParameter(34, "InputGroupType", InputGroupType.Normal);
            builder.AddComponentParameter(35, "MaxLength", (int?)100);
            builder.AddComponentParameter(36, "Label", (string)Localizer["adi"]);
            builder.AddComponentParameter(37, "DivCssClass", "align-items-center d-flex form-floating w-100");
            builder.AddComponentParameter(38, "Value", ModelObject.adi);
            builder.AddComponentParameter(39, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ModelObject.adi = value));
            builder.AddComponentParameter(40, "ValueExpression", (Expression<Func<string>>)(() => ModelObject.adi));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "col-12 col-md-3");
            builder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int>>(43);
            builder.AddComponentParameter(44, "InfoTooltip", (string)Localizer["tooltip_finans_cari_aktifpasif"]);
            builder.AddComponentParameter(45, "Label", (string)Localizer["aktifpasif"]);
            builder.AddComponentParameter(46, "DivCssClass", "align-items-center d-flex form-floating w-100");
            builder.AddComponentParameter(47, "ValueFieldName", "Key");
            builder.AddComponentParameter(48, "TextFieldName", "Value");
            builder.AddComponentParameter(49, "AllowUserInput", false);
            builder.AddComponentParameter(50, "AllowSearch", false);
            // The value options are 1 and 0, bound through the int property _akpas.
            builder.AddComponentParameter(51, "Data", new Dictionary<int, string> { { 1, Localizer["aktif"] }, { 0, Localizer["pasif"] } });
            builder.AddComponentParameter(52, "Value", ModelObject._akpas);
            builder.AddComponentParameter(53, "ValueChanged", EventCallback.Factory.Create<int>(this, value => ModelObject._akpas = value));
            builder.AddComponentParameter(54, "ValueExpression", (Expression<Func<int>>)(() => ModelObject._akpas));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(55, "div");
            builder.AddAttribute(56, "class", "col-12 col-md-3");
            builder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int>>(57);
            builder.AddComponentParameter(58, "InfoTooltip", (string)Localizer["tooltip_finans_cari_caritur"]);
            builder.AddComponentParameter(59, "Label", (string)Localizer["cariTuru"]);
            builder.AddComponentParameter(60, "DivCssClass", "align-items-center d-flex form-floating w-100");
            builder.AddComponentParameter(61, "ValueFieldName", "Key");
            builder.AddComponentParameter(62, "TextFieldName", "Value");
            builder.AddComponentParameter(63, "AllowUserInput", false);
            builder.AddComponentParameter(64, "AllowSearch", false);
            // The value options are 1 and 2, bound through _caritur. A new record starts with
            // caritur 2 from OnCreatingPage.
            builder.AddComponentParameter(65, "Data", new Dictionary<int, string> { { 1, Localizer["cariGercek"] }, { 2, Localizer["cariPotansiyel"] } });
            builder.AddComponentParameter(66, "Value", ModelObject._caritur);
            builder.AddComponentParameter(67, "ValueChanged", EventCallback.Factory.Create<int>(this, value => ModelObject._caritur = value));
            builder.AddComponentParameter(68, "ValueExpression", (Expression<Func<int>>)(() => ModelObject._caritur));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();

            builder.OpenComponent<QUAVINEXInput<string>>(69);
            builder.AddComponentParameter(70, "Tooltip", (string)Localizer["tooltip_finans_cari_alternatifadi"]);
            builder.AddComponentParameter(71, "InputGroupType", InputGroupType.Normal);
            builder.AddComponentParameter(72, "MaxLength", (int?)250);
            builder.AddComponentParameter(73, "Label", (string)Localizer["alternatifadi"]);
            builder.AddComponentParameter(74, "LabelCssClass", "col-1 text-start quavinex-default-input-text");
            builder.AddComponentParameter(75, "DivCssClass", "align-items-center col-10 d-flex mt-2");
            builder.AddComponentParameter(76, "Value", ModelObject.aadi);
            builder.AddComponentParameter(77, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ModelObject.aadi = value));
            builder.AddComponentParameter(78, "ValueExpression", (Expression<Func<string>>)(() => ModelObject.aadi));
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXInput<string>>(79);
            builder.AddComponentParameter(80, "Tooltip", (string)Localizer["tooltip_finans_cari_ilgili"]);
            builder.AddComponentParameter(81, "InputGroupType", InputGroupType.Normal);
            builder.AddComponentParameter(82, "MaxLength", (int?)99);
            builder.AddComponentParameter(83, "Label", (string)Localizer["ilgili"]);
            builder.AddComponentParameter(84, "LabelCssClass", "col-1 text-start quavinex-default-input-text");
            builder.AddComponentParameter(85, "DivCssClass", "align-items-center col-10 d-flex mt-2");
            builder.AddComponentParameter(86, "Value", ModelObject.ilgili);
            builder.AddComponentParameter(87, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ModelObject.ilgili = value));
            builder.AddComponentParameter(88, "ValueExpression", (Expression<Func<string>>)(() => ModelObject.ilgili));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(89, "div");
            builder.AddAttribute(90, "class", "card mb-0");
            builder.OpenElement(91, "ul");
            builder.AddAttribute(92, "class", "nav nav-tabs flex-nowrap text-nowrap border-bottom-0");
            // Header order on screen. The headers are 13 entries, each pairing a tab id with its
            // Localizer key.
            var tabs = new (string Guid, string Key)[]
            {
                (TabGuid_FaturaSevk, "faturasevkbilgileri"),
                (TabGuid_TicariBilgiler, "ticaribilgiler"),
                (TabGuid_Risk, "riskbilgileri"),
                (TabGuid_Grup, "grupbilgileri"),
                (TabGuid_Hareket, "ihareketbilgisid"),
                (TabGuid_Banka, "bankahesaplari"),
                (TabGuid_Calisan, "calisanbilgileri"),
                (TabGuid_Ozelgun, "ozelgunler"),
                (TabGuid_SatAl, "satilanlaralinanlar"),
                (TabGuid_DovizHareket, "dovizlihareetbilgisi"),
                (TabGuid_Gorusmeler, "gorusmeler"),
                (TabGuid_EFatura, "efaturabilgileri"),
                (TabGuid_B2bB2c, "b2bb2c")
            };
            foreach (var tab in tabs)
            {
                // Each header is wrapped in its own region, so RenderTabHeader can reuse sequence
                // numbers 0 to 5 on every pass of the loop without the diff confusing one tab with
                // another.
                builder.OpenRegion(93);
                RenderTabHeader(builder, tab.Guid, tab.Key);
                builder.CloseRegion();
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(94, "div");
            builder.AddAttribute(95, "class", "card mb-2 overflow-y-scroll");
            builder.AddAttribute(96, "style", "min-height: 60vh; height: 60vh;");
            // The whole tab content area sits inside the loading panel, so changeActiveGuid can
            // cover it while a pane mounts. The fixed 60vh height lets the content scroll inside
            // the card.
            builder.OpenComponent<LoadingPanelComponent>(97);
            builder.AddComponentParameter(98, "Visible", loader);
            builder.AddComponentParameter(99, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => loader = value));
            builder.AddComponentParameter(100, "ChildContent", (RenderFragment)RenderTabContent);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// A click calls changeActiveGuid with this tab's id. Only the header whose id equals
        /// activeGuid gets the "active" class.
        /// </summary>
        private void RenderTabHeader(RenderTreeBuilder builder, string guid, string textKey)
        {
            builder.OpenElement(0, "li");
            builder.AddAttribute(1, "class", "nav-item");
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => changeActiveGuid(guid)));
            builder.OpenElement(3, "a");
            builder.AddAttribute(4, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0 " + (activeGuid == guid ? "active" : ""));
            builder.AddContent(5, (string)Localizer[textKey]);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders every pane, each inside its own region (the same reason as the headers),
        /// followed by the quick-action sidebar when the page is not in popup mode.
        /// </summary>
        private void RenderTabContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "tab-content");

            // Each pane pairs its id and first-visit flag with an aria label and a component
            // fragment. The Grup, Banka, Calisan, Ozelgun and Gorusmeler fragments add extra
            // parameters. The Changed callbacks of the last four write back the lists that the
            // save sends.
            var panes = new (string Guid, bool Active, string LabelledBy, RenderFragment Content)[]
            {
                (TabGuid_FaturaSevk, TabActive_FaturaSevk, "cari_faturasevkbilgileri", TabComponent<Client.Pages.CRM.Musteri.CrmMusteriKart.Cari_FaturaSevkBilgileri>()),
                (TabGuid_TicariBilgiler, TabActive_TicariBilgiler, "cari_ticaribilgileri", TabComponent<Client.Pages.CRM.Musteri.CrmMusteriKart.Cari_TicariBilgileri>()),
                (TabGuid_Risk, TabActive_Risk, "caririskyönetimi", TabComponent<Client.Pages.CRM.Musteri.CrmMusteriKart.Cari_RiskYonetimi>()),
                (TabGuid_Grup, TabActive_Grup, "carigrupbilgileri", TabComponent<Client.Pages.CRM.Musteri.CrmMusteriKart.Cari_GrupBilgileri>(b =>
                {
                    b.AddComponentParameter(3, "PageSelectBox_PopupSelectFunctions", PageSelectBox_PopupSelectFunctions);
                })),
                (TabGuid_Hareket, TabActive_Hareket, "carihareketbilgisi", TabComponent<Client.Pages.CRM.Musteri.CrmMusteriKart.Cari_HareketBilgileri>()),
                (TabGuid_Banka, TabActive_Banka, "caribanka", TabComponent<Client.Pages.CRM.Musteri.CrmMusteriKart.Cari_BankaHesaplari>(b =>
                {
                    b.AddComponentParameter(3, "BankaHesapDataSource", Cari_BankaHesaplari);
                    b.AddComponentParameter(4, "BankaHesapDataSourceChanged", EventCallback.Factory.Create<List<BankaHesaplarıModel>>(this, value => Cari_BankaHesaplari = value));
                })),
                (TabGuid_Calisan, TabActive_Calisan, "carical?an", TabComponent<Client.Pages.CRM.Musteri.CrmMusteriKart.Cari_CalisanBilgileri>(b =>
                {
                    b.AddComponentParameter(3, "DataSource", Cari_Calisan);
                    b.AddComponentParameter(4, "DataSourceChanged", EventCallback.Factory.Create<List<CariCalisanModel>>(this, value => Cari_Calisan = value));
                })),
                (TabGuid_Ozelgun, TabActive_Ozelgun, "cariozelgun", TabComponent<Client.Pages.CRM.Musteri.CrmMusteriKart.Cari_OzelGunler>(b =>
                {
                    b.AddComponentParameter(3, "DataSource", Cari_OzelGun);
                    b.AddComponentParameter(4, "DataSourceChanged", EventCallback.Factory.Create<List<CariOzelgunModel>>(this, value => Cari_OzelGun = value));
                })),
                (TabGuid_SatAl, TabActive_SatAl, "carisat?lanal?nan", TabComponent<Client.Pages.CRM.Musteri.CrmMusteriKart.CrmMusteriKart_Satilan_Alinan>()),
                (TabGuid_DovizHareket, TabActive_DovizHareket, "carid?vizhareket", TabComponent<Client.Pages.CRM.Musteri.CrmMusteriKart.Cari_DovizliHareket>()),
                (TabGuid_Gorusmeler, TabActive_Gorusmeler, "carig?r?smeler", TabComponent<Client.Pages.CRM.Musteri.CrmMusteriKart.Cari_Gorusmeler>(b =>
                {
                    b.AddComponentParameter(3, "DataSource", Cari_Gorusmeler);
                    b.AddComponentParameter(4, "DataSourceChanged", EventCallback.Factory.Create<List<CariGorusmelerModel>>(this, value => Cari_Gorusmeler = value));
                })),
                (TabGuid_Siparis, TabActive_Siparis, "carisiparis", TabComponent<Client.Pages.CRM.Musteri.CrmMusteriKart.Cari_SiparisHareketleri>()),
                (TabGuid_EFatura, TabActive_EFatura, "cariefatura", TabComponent<Client.Pages.CRM.Musteri.CrmMusteriKart.Cari_EFaturaBilgileri>()),
                (TabGuid_B2bB2c, TabActive_B2bB2c, "carib2bb2c", TabComponent<Cari_B2BB2C>())
            };
            foreach (var pane in panes)
            {
                builder.OpenRegion(2);
                RenderTabPane(builder, pane.Guid, pane.Active, pane.LabelledBy, pane.Content);
                builder.CloseRegion();
            }

            // One sidebar link per document group, followed by a toggle button that flips
            // SolIslemlerShow. Each link opens the context menu filtered to its group.
            if (!FromPopup)
            {
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "d-none d-lg-flex");
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "app-engage " + (SolIslemlerShow ? "pointer-events-all " : "app-engage-hide pointer-events-none"));

                // PathCount is the number of path spans the duotone icon needs. IconMarkup turns
                // it into markup.
                var actions = new (string Tur, string IconCssClass, int PathCount)[]
                {
                    ("teklif", "ki-delivery-3 ki-duotone fs-2tx mb-1 pt-1", 3),
                    ("siparis", "ki-duotone ki-delivery-2 fs-2tx mb-1 pt-1", 9),
                    ("irsaliye", "ki-duotone ki-truck fs-2tx mb-1 pt-1", 5),
                    ("fatura", "ki-duotone ki-file fs-2tx mb-1 pt-1", 2),
                    ("kasa", "ki-duotone ki-wallet fs-2tx mb-1 pt-1", 4),
                    ("banka", "ki-duotone ki-bank fs-2tx mb-1 pt-1", 2),
                    ("ceksenet", "ki-duotone ki-scroll fs-2tx mb-1 pt-1", 3)
                };
                foreach (var action in actions)
                {
                    builder.OpenRegion(7);
                    RenderQuickAction(builder, action.Tur, IconMarkup(action.IconCssClass, action.PathCount));
                    builder.CloseRegion();
                }

                builder.OpenComponent<QuavinexTooltipButton>(8);
                builder.AddComponentParameter(9, "RenderStyle", ButtonRenderStyle.Primary);
                builder.AddComponentParameter(10, "TooltipText", "Hızlı İşlemler");
                builder.AddComponentParameter(11, "CssClass", (SolIslemlerShow ? "app-engage-btn-toggle-off" : "app-engage-btn-toggle-on") + " app-engage-btn text-hover-primary p-0 pointer-events-all");
                // Toggling only flips the flag. The next render applies the hide classes,
                // pointer-events-none, and the arrow's rotation.
                builder.AddComponentParameter(12, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => SolIslemlerShow = !SolIslemlerShow));
                builder.AddComponentParameter(13, "ChildContent", (RenderFragment<RenderFragment>)(context => b =>
                {
                    b.OpenElement(0, "i");
                    b.AddAttribute(1, "class", "ki-duotone ki-double-down fs-2qx");
                    b.AddAttribute(2, "style", (SolIslemlerShow ? "transform: rotate(180deg);" : "") + " transition: transform 0.3s ease;");
                    b.AddMarkupContent(3, "<span class=\"path1\"></span><span class=\"path2\"></span><span class=\"path3\"></span>");
                    b.CloseElement();
                }));
                builder.CloseComponent();

                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// The pane element is always emitted, so the Bootstrap "show active" classes can switch
        /// panes. Its content is added only when it is the active tab or has been visited, so
        /// unvisited tabs never create their components.
        /// </summary>
        private void RenderTabPane(RenderTreeBuilder builder, string guid, bool tabActive, string labelledBy, RenderFragment content)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "tab-pane fade " + (activeGuid == guid ? "show active" : ""));
            builder.AddAttribute(2, "id", guid);
            builder.AddAttribute(3, "role", "tabpanel");
            builder.AddAttribute(4, "aria-labelledby", labelledBy);
            if (activeGuid == guid || tabActive)
            {
                builder.AddContent(5, content);
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Every tab component gets this page as "Page" and the current model as "Cari" at sequence
        /// 1 and 2. Extra parameters must start at sequence 3, as all callers do.
        /// </summary>
        private RenderFragment TabComponent<TComponent>(Action<RenderTreeBuilder>? parameters = null) where TComponent : IComponent
        {
            return builder =>
            {
                builder.OpenComponent<TComponent>(0);
                builder.AddComponentParameter(1, "Page", this);
                builder.AddComponentParameter(2, "Cari", ModelObject);
                parameters?.Invoke(builder);
                builder.CloseComponent();
            };
        }

        /// <summary>
        /// The href "#" anchor opens the context menu for its group. While the sidebar is hidden,
        /// pointer-events-none blocks clicks. The label is the Localizer text for the group key.
        /// </summary>
        private void RenderQuickAction(RenderTreeBuilder builder, string tur, string iconMarkup)
        {
            builder.OpenElement(0, "a");
            builder.AddAttribute(1, "href", "#");
            builder.AddAttribute(2, "class", "app-engage-btn bg-hover-gray-200 hover-elevate-up " + (SolIslemlerShow ? "" : "pointer-events-none"));
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, e => OpenRightContextMenu(e, tur)));
            builder.AddMarkupContent(4, iconMarkup);
            builder.AddContent(5, (string)Localizer[tur]);
            builder.CloseElement();
        }

        /// <summary>
        /// Example: pathCount 2 gives &lt;i class="…"&gt;&lt;span
        /// class="path1"&gt;&lt;/span&gt;&lt;span class="path2"&gt;&lt;/span&gt;&lt;/i&gt;. A
        /// pathCount of 0 gives an empty &lt;i&gt; element.
        /// </summary>
        private static string IconMarkup(string cssClass, int pathCount)
        {
            var paths = string.Concat(Enumerable.Range(1, pathCount).Select(i => $"<span class=\"path{i}\"></span>"));
            return $"<i class=\"{cssClass}\">{paths}</i>";
        }

        #endregion

        /// <summary>
        /// Present only to satisfy IDisposable. The body does no work.
        /// </summary>
        public void Dispose()
        {

        }

    }
}
