/*
 * Builds an editing page for one expense record stored as a stock card. The page is rendered by
 * hand through a RenderTreeBuilder, with a mobile component and a desktop form that both bind to
 * the same ModelObjectStok.stok object and the same Masraf_Birim unit list. The tab layout host
 * supplies page parameters: OnCreatingPage either loads the record named by "id" from the API or
 * fills a new card with a numerator code and default values. OnInitialized builds the footer
 * buttons and the EditContext, whose handler requires kod, adi and a_birim. Field changes, the
 * first render and each save run ValidateForm, which stores isFormValid and asks the tab layout to
 * refresh this page. Save and delete call the API, check HTTP status, DURUM and ICERIK in turn,
 * report through the toast, and close the tab on success.
 */
using BYMModels.Enums;
using BYMModels.Models;
using BYMModels.Models.Api;
using BYMModels.Models.Custom;
using BYMModels.Utilities;
using Client.Components;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.FinansYonetimi.Components;
using Client.Pages.SatisDagitim;
using Client.Pages.SatisDagitim.Components;
using Client.Pages.Stok.StokKartıMobil;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.DataAccess.Native.Web;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Net; 
namespace Client.Pages.Stok.MasrafKart
{
    /// <summary>
    /// Masraf Kartı sayfasını temsil eder. Bu sınıf, masraf kartlarının yönetimi için gerekli tüm işlemleri kapsar.
    /// </summary>
    public class Masraf : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Services
        ////////////////////////////////////////////////////
        // Injected Services ve Bileşenler
        ////////////////////////////////////////////////////

        /// <summary>
        /// Lokalizasyon hizmeti, kaynak dizelerini (resource strings) bir dilden diğerine çevirmek için kullanılır.
        /// </summary>
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = default!;

        /// <summary>
        /// Kullanıcı izinlerini yönetmek için kullanılır.
        /// </summary>
        [Inject] private PermissionManager permissionManager { get; set; } = default!;

        /// <summary>
        /// Select box gridleri için veri kaynakları sağlar.
        /// </summary>
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = default!;

        /// <summary>
        /// Mesaj kutusu yöneticisi.
        /// </summary>
        [Inject] private MessageBoxManager messageBoxManager { get; set; } = default!;

        /// <summary>
        /// Kimlik doğrulama sağlayıcısı.
        /// </summary>
        [Inject] private AuthenticationStateProvider authProvider { get; set; } = default!;

        /// <summary>
        /// HTTP istemcisi.
        /// </summary>
        [Inject] private HttpClient HttpClient { get; set; } = default!;

        /// <summary>
        /// Sekme düzeni yönetimi için kullanılır.
        /// </summary>
        [Inject] private TabLayoutManager TabPageManager { get; set; } = default!;

        /// <summary>
        /// Enum işlemlerini yönetir.
        /// </summary>
        [Inject] private EnumService EnumService { get; set; } = default!;

        /// <summary>
        /// Tarih ve saat işlemleri için hizmet.
        /// </summary>
        [Inject] private DateTimeService DateTimeService { get; set; } = default!;

        /// <summary>
        /// JavaScript çalışma zamanı (JS interop) hizmeti.
        /// </summary>
        [Inject] private IJSRuntime JsRuntime { get; set; } = default!;

        /// <summary>
        /// Kimlik doğrulama durum monitörü.
        /// </summary>
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; } = default!;

        /// <summary>
        /// Uygulama parametrelerini yönetir.
        /// </summary>
        [Inject] private ParametreService parametreler { get; set; } = default!;

        /// <summary>
        /// Sayfalar arası navigasyonu yönetir.
        /// </summary>
        [Inject] private NavigationManager Navigation { get; set; } = default!;

        /// <summary>
        /// Klavye kısayollarını yönetir.
        /// </summary>
        [Inject] private ShortcutManager ShortcutManager { get; set; } = default!;

        /// <summary>
        /// API isteklerini yönetmek için kullanılır.
        /// </summary>
        [Inject] private ApiService Api { get; set; } = default!;

        /// <summary>
        /// Yükleme durumu yönetimi için kullanılır.
        /// </summary>
        [Inject] private LoadingManager LoadingManager { get; set; } = default!;

        /// <summary>
        /// Tema yönetimi için kullanılır.
        /// </summary>
        [Inject] private IKTTheme KTTheme { get; set; } = default!;
        #endregion

        #region Page Parameters
        ////////////////////////////////////////////////////
        // Sayfa Parametreleri ve Sekme Sekme GUID'leri
        ////////////////////////////////////////////////////

        /// <summary>
        /// Model nesnesi, masraf kartlarını temsil eden veri setini içerir.
        /// </summary>
        protected virtual QUAVINEXModels.Models.Api.StokInsertModel ModelObjectStok { get; set; } = new QUAVINEXModels.Models.Api.StokInsertModel();

        /// <summary>
        /// "Genel Tanımlar" sekmesi için benzersiz bir GUID.
        /// </summary>
        protected string TabGuid_GenelTanimlar = Extensions.GenerateGuid();

        /// <summary>
        /// "Fiyat Bilgisi" sekmesi için benzersiz bir GUID.
        /// </summary>
        protected string TabGuid_FiyatBilgisi = Extensions.GenerateGuid();

        /// <summary>
        /// "Hareket Bilgisi" sekmesi için benzersiz bir GUID.
        /// </summary>
        protected string TabGuid_HareketBilgisi = Extensions.GenerateGuid();

        /// <summary>
        /// "Muhasebe Kodları" sekmesi için benzersiz bir GUID.
        /// </summary>
        protected string TabGuid_MuhasebeKodlari = Extensions.GenerateGuid();

        /// <summary>
        /// "Özel Kodlar" sekmesi için benzersiz bir GUID.
        /// </summary>
        protected string TabGuid_OzelKodlar = Extensions.GenerateGuid();

        /// <summary>
        /// "Birim" sekmesi için benzersiz bir GUID.
        /// </summary>
        protected string TabGuid_Birim = Extensions.GenerateGuid();

        /// <summary>
        /// Şu anda aktif olan sekmenin GUID'ı.
        /// </summary>
        protected string activeGuid = "";

        /// <summary>
        /// Yükleme durumu. Sayfa veya modüller yüklenirken bu değer true olarak ayarlanır.
        /// </summary>
        protected bool loader { get; set; }
        /// <summary>
        /// Filled by the reference capture at the end of BuildRenderTree, so it stays null until
        /// the first render has completed. ClickedDeleteButton awaits its question dialog before
        /// sending anything to the API.
        /// </summary>
        private MessageBox MessageBox = default!;
        /// <summary>
        /// Captured the same way as MessageBox, and every success and error message on this page
        /// goes through it. Callers use the null-conditional operator, so a message raised before
        /// the first render is silently dropped instead of throwing.
        /// </summary>
        private ToastProvider Toast = default!;
        /// <summary>
        /// Captured from the FirmaListPopup that BuildRenderTree places after both views.
        /// </summary>
        private FirmaListPopup selectCompany = default!;
        /// <summary>
        /// Each flag turns true the first time its tab is opened, and no code in this class sets
        /// one back to false. BuildRenderTree keeps rendering a tab's component once its flag is
        /// set, so a tab visited earlier keeps its component instance and state while hidden. Only
        /// GenelTanimlar starts as visited, set in OnInitialized.
        /// </summary>
        protected bool TabActive_GenelTanimlar = false;
        protected bool TabActive_FiyatBilgisi = false;
        protected bool TabActive_HareketBilgisi = false;
        protected bool TabActive_MuhasebeKodlari = false;
        protected bool TabActive_OzelKodlar = false;
        protected bool TabActive_Birim = false;

        /// <summary>
        /// Form durumunu yöneten EditContext nesnesi.
        /// </summary>
        public EditContext editContext = null!;
        /// <summary>
        /// Created in OnInitialized against editContext. The validation handler clears it and
        /// refills it on every Validate call, so messages from an earlier run never pile up.
        /// </summary>
        private ValidationMessageStore? messageStore;
        /// <summary>
        /// Holds the result of the last ValidateForm run. It is passed to the mobile component as
        /// IsFormValid, and both save paths return early while it is false. It stays false until
        /// the first-render validation in OnAfterRenderAsync has run.
        /// </summary>
        private bool isFormValid = false;  // Form geçerlilik kontrolü
        #endregion
        #region Gereçler

        ////////////////////////////////////////////////////
        // Gereçler ve mobil stok kart bileşeni
        ////////////////////////////////////////////////////

        private StokKartMobil stokKartMobil; // Mobil stok kart bileşeni
        /// <summary>
        /// Switches the desktop tab shown. Clicking the tab that is already active skips the whole
        /// block and only re-renders. For a different tab, loader is first set to true and
        /// rendered, then activeGuid moves and the tab's visited flag decides whether loader stays
        /// on. Example: the first click on Fiyat Bilgisi finds TabActive_FiyatBilgisi false, so
        /// loader stays true and the flag becomes true. A later click back on that tab finds the
        /// flag true and clears loader at once.
        /// </summary>
        private async Task changeActiveGuid(string guid)
        {
            // Sekme değiştirildiğinde yeni sekmeyi aktif yapar ve sekmeye ait veriyi yükler
            if (guid != activeGuid)
            {
                loader = true;
                StateHasChanged();
                // Awaiting here yields control, so the render queued by the StateHasChanged above
                // can draw the loading panel before activeGuid changes.
                await Task.Delay(1); // Geçici gecikme
                activeGuid = guid;

                // Sekmeleri kontrol ederek yükleniyor mu kontrolü yapar
                if (guid == TabGuid_GenelTanimlar)
                {
                    // An unvisited tab keeps loader on because its component is created in the
                    // coming render; the loader then stays on until CloseLoader or the panel's
                    // VisibleChanged sets it to false. A tab visited before still has a live
                    // component, so the loader is turned off immediately.
                    loader = TabActive_GenelTanimlar ? false : true;
                    TabActive_GenelTanimlar = true;
                }
                else if (guid == TabGuid_FiyatBilgisi)
                {
                    loader = TabActive_FiyatBilgisi ? false : true;
                    TabActive_FiyatBilgisi = true;
                }
                else if (guid == TabGuid_HareketBilgisi)
                {
                    loader = TabActive_HareketBilgisi ? false : true;
                    TabActive_HareketBilgisi = true;
                }
                else if (guid == TabGuid_MuhasebeKodlari)
                {
                    loader = TabActive_MuhasebeKodlari ? false : true;
                    TabActive_MuhasebeKodlari = true;
                }
                else if (guid == TabGuid_OzelKodlar)
                {
                    loader = TabActive_OzelKodlar ? false : true;
                    TabActive_OzelKodlar = true;
                }
                else if (guid == TabGuid_Birim)
                {
                    loader = TabActive_Birim ? false : true;
                    TabActive_Birim = true;
                }
            }
            StateHasChanged(); // UI güncellemesi
        }

        /// <summary>
        /// Public so that components given this page as MasrafPage can hide the loading panel that
        /// changeActiveGuid turned on for a newly opened tab.
        /// </summary>
        public void CloseLoader()
        {
            loader = false;
            StateHasChanged();
        }

        /// <summary>
        /// EditContext.Validate runs the OnValidationRequested handler set up in OnInitialized and
        /// returns true only when no validation messages remain. The result is kept in isFormValid
        /// before the layout refresh, so the mobile component and the save paths see the new value.
        /// The method is called on every field change, on the first render, from both save
        /// branches, and indirectly from BelgeKodGetir.
        /// </summary>
        private async Task ValidateForm()
        {
            isFormValid = editContext.Validate();
            StateHasChanged();
            await ChangeState();
        }

        /// <summary>
        /// Looks up the current tab layout and asks it to refresh this page. If no layout is found,
        /// only this component re-renders. The method is virtual, so a derived page can change what
        /// a state change triggers.
        /// </summary>
        public virtual async Task ChangeState()
        {
            TabPageLayout? Tablayout = TabPageManager.GetTabLayout();
            if (Tablayout is not null)
            {
                await Tablayout.RefreshPage(this);
            }
            StateHasChanged();
        }

        #endregion

        #region Sayfa Düzeni
        /// <summary>
        /// The sequence numbers are fixed literals, as Blazor's diffing needs them stable from one
        /// render to the next; conditional blocks keep their own numbers whether or not they are
        /// emitted. Both the mobile and desktop containers are always built and are only shown or
        /// hidden by the responsive d-md classes. Both containers bind to the same
        /// ModelObjectStok.stok and Masraf_Birim, so an edit in one view is what the other view
        /// shows on its next render.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // FromPopup chooses a full-height, relatively positioned root. Outside a popup the
            // root gets only horizontal margins.
            builder.AddAttribute(1, "class", FromPopup ? "d-flex flex-column h-100 w-100 position-relative" : "d-flex flex-column mx-2");

            // Mobil görünüm
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-block d-md-none");
            builder.OpenComponent<StokKartMobil>(4);
            // The mobile component reports its actions as (key, StokModel) tuples, and
            // HandleItemClick dispatches them by key.
            builder.AddComponentParameter(5, "OnItemClick", EventCallback.Factory.Create<(string, QUAVINEXModels.Models.Api.StokModel)>(this, HandleItemClick));
            builder.AddComponentParameter(6, "MasrafPage", this);
            builder.AddComponentParameter(7, "StokData", ModelObjectStok.stok);
            // Passes the last validation result, so the mobile view receives the new value each
            // time ValidateForm re-renders this page.
            builder.AddComponentParameter(8, "IsFormValid", isFormValid);
            builder.AddComponentParameter(9, "BirimData", Masraf_Birim);
            // Two-way binding: when the mobile component raises a changed unit list, Masraf_Birim
            // is replaced. The next save copies that list into birim_listesi.
            builder.AddComponentParameter(10, "BirimDataChanged", EventCallback.Factory.Create<List<QUAVINEXModels.Models.Api.StokBirimListModel>>(this, value => Masraf_Birim = value));
            // Keeps a reference to the rendered mobile component in the stokKartMobil field.
            builder.AddComponentReferenceCapture(11, value => stokKartMobil = (StokKartMobil)value);
            builder.CloseComponent();
            builder.CloseElement();

            // Masaüstü görünüm
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "d-none d-md-block");
            builder.OpenComponent<EditForm>(14);
            // The EditForm gets the EditContext built in OnInitialized. Its field CSS classes
            // therefore come from CustomFieldCssClassProvider, and its messages come from the
            // handler registered there.
            builder.AddComponentParameter(15, nameof(EditForm.EditContext), editContext);
            builder.AddComponentParameter(16, nameof(EditForm.ChildContent), (RenderFragment<EditContext>)(formContext => formBuilder =>
            {
                formBuilder.OpenElement(17, "div");
                formBuilder.AddAttribute(18, "class", "card mb-2");
                formBuilder.OpenElement(19, "div");
                formBuilder.AddAttribute(20, "class", "row mt-4");
                // A static image column, shown only from the xxl breakpoint up.
                formBuilder.AddMarkupContent(21, "<div class=\"col-lg-2 col-xl-auto align-items-start d-none d-xxl-block\"><div class=\"align-items-center d-flex mb-2\"><div class=\"symbol symbol-100px symbol-lg-120px symbol-fixed position-relative img-thumbnail mt-3 ms-4\"><img src=\"/assets/images/hizmet_kart_image.webp\" alt=\"image\"></div></div></div>");
                formBuilder.OpenElement(22, "div");
                formBuilder.AddAttribute(23, "class", "col-md-10 col-sm-12 d-flex flex-column fs-7 m-5 mt-4 pe-10 gap-2");

                // Code input, limited to 50 characters. Pressing F5 in it calls BelgeKodGetir,
                // which replaces kod with a fresh numerator value.
                formBuilder.OpenComponent<BYMInput<string>>(24);
                formBuilder.AddComponentParameter(25, "InfoTooltip", Localizer["tooltip_masraf_kodu"].Value);
                formBuilder.AddComponentParameter(26, "InputGroupType", InputGroupType.Code);
                formBuilder.AddComponentParameter(27, "MaxLength", 50);
                formBuilder.AddComponentParameter(28, "Label", Localizer["kodu"].Value);
                formBuilder.AddComponentParameter(29, "LabelCssClass", "col-1 text-start bym-default-input-text");
                formBuilder.AddComponentParameter(30, "DivCssClass", "align-items-center col-10 d-flex");
                formBuilder.AddComponentParameter(31, "ShortcutKeys", new List<string> { "F5" });
                formBuilder.AddComponentParameter(32, "OnShortcutKey", EventCallback.Factory.Create<KeyboardEventArgs>(this, BelgeKodGetir));
                formBuilder.AddComponentParameter(33, "Value", ModelObjectStok.stok.kod);
                formBuilder.AddComponentParameter(34, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ModelObjectStok.stok.kod = value));
                // The ValueExpression lets the input resolve the field identifier (stok, "kod").
                // The validation handler adds its "Kod boş olamaz." message under that same field
                // name, so the message and the error styling attach to this input.
                formBuilder.AddComponentParameter(35, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => ModelObjectStok.stok.kod));
                formBuilder.CloseComponent();

                formBuilder.OpenElement(36, "div");
                formBuilder.AddAttribute(37, "class", "d-flex flex-column flex-md-nowrap flex-md-row flex-wrap mt-2");

                formBuilder.OpenComponent<BYMInput<string>>(38);
                formBuilder.AddComponentParameter(39, "InfoTooltip", Localizer["tooltip_masraf_adi"].Value);
                formBuilder.AddComponentParameter(40, "InputGroupType", InputGroupType.Text);
                formBuilder.AddComponentParameter(41, "MaxLength", 99);
                formBuilder.AddComponentParameter(42, "Label", Localizer["adi"].Value);
                formBuilder.AddComponentParameter(43, "DivCssClass", "align-items-center col-md-3 d-flex form-floating pb-2 w-100 w-md-75");
                formBuilder.AddComponentParameter(44, "Value", ModelObjectStok.stok.adi);
                formBuilder.AddComponentParameter(45, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ModelObjectStok.stok.adi = value));
                formBuilder.AddComponentParameter(46, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => ModelObjectStok.stok.adi));
                formBuilder.CloseComponent();

                // Active/passive selector. The dictionary enumerates as KeyValuePair<int,string>,
                // so ValueFieldName "Key" binds the integer stored in _akpas and TextFieldName
                // "Value" shows the localized label. Typing and search are disabled, so only 1 or
                // 0 can be chosen here.
                formBuilder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int>>(47);
                formBuilder.AddComponentParameter(48, "InfoTooltip", Localizer["tooltip_masraf_aktidpasif"].Value);
                formBuilder.AddComponentParameter(49, "Label", Localizer["aktifpasif"].Value);
                formBuilder.AddComponentParameter(50, "DivCssClass", "align-items-center d-flex form-floating pb-2 w-100 w-md-25");
                formBuilder.AddComponentParameter(51, "ValueFieldName", "Key");
                formBuilder.AddComponentParameter(52, "TextFieldName", "Value");
                formBuilder.AddComponentParameter(53, "AllowUserInput", false);
                formBuilder.AddComponentParameter(54, "AllowSearch", false);
                // Key 1 is the active entry and 0 the passive one. A new card sets _akpas to 1 in
                // OnCreatingPage, so it opens as active. The dictionary is built again on every
                // render.
                formBuilder.AddComponentParameter(55, "Data", new Dictionary<int, string> { { 1, Localizer["aktif"].Value }, { 0, Localizer["pasif"].Value } });
                formBuilder.AddComponentParameter(56, "Value", ModelObjectStok.stok._akpas);
                formBuilder.AddComponentParameter(57, "ValueChanged", EventCallback.Factory.Create<int>(this, value => ModelObjectStok.stok._akpas = value));
                formBuilder.AddComponentParameter(58, "ValueExpression", (System.Linq.Expressions.Expression<Func<int>>)(() => ModelObjectStok.stok._akpas));
                formBuilder.CloseComponent();
                formBuilder.CloseElement();

                // Alternate name input, limited to 99 characters. No validation rule covers
                // a_aadi, so it may be left empty.
                formBuilder.OpenComponent<BYMInput<string>>(59);
                formBuilder.AddComponentParameter(60, "InfoTooltip", Localizer["tooltip_masraf_alternatifadi"].Value);
                formBuilder.AddComponentParameter(61, "InputGroupType", InputGroupType.Text);
                formBuilder.AddComponentParameter(62, "MaxLength", 99);
                formBuilder.AddComponentParameter(63, "Label", Localizer["alternatifadi"].Value);
                formBuilder.AddComponentParameter(64, "LabelCssClass", "col-1 text-start bym-default-input-text");
                formBuilder.AddComponentParameter(65, "DivCssClass", "align-items-center col-10 d-flex");
                formBuilder.AddComponentParameter(66, "Value", ModelObjectStok.stok.a_aadi);
                formBuilder.AddComponentParameter(67, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ModelObjectStok.stok.a_aadi = value));
                formBuilder.AddComponentParameter(68, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => ModelObjectStok.stok.a_aadi));
                formBuilder.CloseComponent();

                formBuilder.CloseElement();
                formBuilder.CloseElement();
                formBuilder.CloseElement();

                // Sekme başlıkları
                formBuilder.OpenElement(69, "div");
                formBuilder.AddAttribute(70, "class", "card mb-0");
                formBuilder.OpenElement(71, "ul");
                formBuilder.AddAttribute(72, "class", "nav nav-tabs flex-nowrap text-nowrap border-bottom-0");

                formBuilder.OpenElement(73, "li");
                formBuilder.AddAttribute(74, "class", "nav-item");
                // Each header calls changeActiveGuid with its own tab GUID. Which pane is shown
                // and created is driven by activeGuid and the TabActive flags in the pane block
                // below.
                formBuilder.AddAttribute(75, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => changeActiveGuid(TabGuid_GenelTanimlar)));
                formBuilder.OpenElement(76, "a");
                formBuilder.AddAttribute(77, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0 active");
                formBuilder.AddAttribute(78, "data-bs-toggle", "tab");
                // The href must match the pane id "masrafgeneltanımlar" below character for
                // character, including the dotless ı. The data-bs-toggle tab behavior finds the
                // target pane by that id.
                formBuilder.AddAttribute(79, "href", "#masrafgeneltanımlar");
                formBuilder.AddContent(80, Localizer["geneltanimlar"].Value);
                formBuilder.CloseElement();
                formBuilder.CloseElement();

                formBuilder.OpenElement(81, "li");
                formBuilder.AddAttribute(82, "class", "nav-item");
                formBuilder.AddAttribute(83, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => changeActiveGuid(TabGuid_FiyatBilgisi)));
                formBuilder.OpenElement(84, "a");
                formBuilder.AddAttribute(85, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0");
                formBuilder.AddAttribute(86, "data-bs-toggle", "tab");
                formBuilder.AddAttribute(87, "href", "#masraffiyatbilgisi");
                formBuilder.AddContent(88, Localizer["fiyatbilgisi"].Value);
                formBuilder.CloseElement();
                formBuilder.CloseElement();

                formBuilder.OpenElement(89, "li");
                formBuilder.AddAttribute(90, "class", "nav-item");
                formBuilder.AddAttribute(91, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => changeActiveGuid(TabGuid_HareketBilgisi)));
                formBuilder.OpenElement(92, "a");
                formBuilder.AddAttribute(93, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0");
                formBuilder.AddAttribute(94, "data-bs-toggle", "tab");
                formBuilder.AddAttribute(95, "href", "#masrafhareketbilgisi");
                formBuilder.AddContent(96, Localizer["hareketbilgisi"].Value);
                formBuilder.CloseElement();
                formBuilder.CloseElement();

                formBuilder.OpenElement(97, "li");
                formBuilder.AddAttribute(98, "class", "nav-item");
                formBuilder.AddAttribute(99, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => changeActiveGuid(TabGuid_MuhasebeKodlari)));
                formBuilder.OpenElement(100, "a");
                formBuilder.AddAttribute(101, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0");
                formBuilder.AddAttribute(102, "data-bs-toggle", "tab");
                formBuilder.AddAttribute(103, "href", "#masrafmuhasebe");
                formBuilder.AddContent(104, Localizer["muhasebekodlari"].Value);
                formBuilder.CloseElement();
                formBuilder.CloseElement();

                formBuilder.OpenElement(105, "li");
                formBuilder.AddAttribute(106, "class", "nav-item");
                formBuilder.AddAttribute(107, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => changeActiveGuid(TabGuid_OzelKodlar)));
                formBuilder.OpenElement(108, "a");
                formBuilder.AddAttribute(109, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0");
                formBuilder.AddAttribute(110, "data-bs-toggle", "tab");
                formBuilder.AddAttribute(111, "href", "#masrafozelkodlar");
                formBuilder.AddContent(112, Localizer["ozelkodlar"].Value);
                formBuilder.CloseElement();
                formBuilder.CloseElement();

                formBuilder.OpenElement(113, "li");
                formBuilder.AddAttribute(114, "class", "nav-item");
                formBuilder.AddAttribute(115, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => changeActiveGuid(TabGuid_Birim)));
                formBuilder.OpenElement(116, "a");
                formBuilder.AddAttribute(117, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0");
                formBuilder.AddAttribute(118, "data-bs-toggle", "tab");
                formBuilder.AddAttribute(119, "href", "#masrafbirim");
                formBuilder.AddContent(120, Localizer["birimler"].Value);
                formBuilder.CloseElement();
                formBuilder.CloseElement();

                formBuilder.CloseElement();
                formBuilder.CloseElement();

                // Sekme içerikleri
                formBuilder.OpenElement(121, "div");
                // Scrolling is removed while the loader is on, so the loading panel covers a fixed
                // 68vh area that does not scroll.
                formBuilder.AddAttribute(122, "class", "card mb-2 " + (loader ? "" : "overflow-y-scroll"));
                formBuilder.AddAttribute(123, "style", "min-height: 68vh; height: 68vh;");
                formBuilder.OpenComponent<LoadingPanelComponent>(124);
                // Panel visibility follows loader. VisibleChanged writes the panel's own value
                // back into loader, which is a second way, besides CloseLoader, for the loading
                // state to end.
                formBuilder.AddComponentParameter(125, "Visible", loader);
                formBuilder.AddComponentParameter(126, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => loader = value));
                formBuilder.AddComponentParameter(127, "ChildContent", (RenderFragment)(paneBuilder =>
                {
                    paneBuilder.OpenElement(128, "div");
                    paneBuilder.AddAttribute(129, "class", "tab-content");

                    paneBuilder.OpenElement(130, "div");
                    // The pane gets "show active" only while its GUID is active, but its component
                    // is emitted while it is active or was visited before. Example: open Fiyat
                    // Bilgisi, then return to Genel Tanımlar. The Fiyat Bilgisi pane loses "show
                    // active", yet Masraf_FiyatBilgisi stays rendered because
                    // TabActive_FiyatBilgisi is true.
                    paneBuilder.AddAttribute(131, "class", "tab-pane fade mb-sm-5 " + (activeGuid == TabGuid_GenelTanimlar ? "show active" : ""));
                    paneBuilder.AddAttribute(132, "id", "masrafgeneltanımlar");
                    paneBuilder.AddAttribute(133, "role", "tabpanel");
                    paneBuilder.AddAttribute(134, "aria-labelledby", "masrafgeneltanımlar");
                    if (activeGuid == TabGuid_GenelTanimlar || TabActive_GenelTanimlar)
                    {
                        paneBuilder.OpenComponent<Masraf_GenelTanimlar>(135);
                        // The tab receives the same stok instance the header inputs edit, so its
                        // changes go into the model that save sends. It also receives this page,
                        // which gives it access to the public members of this page.
                        paneBuilder.AddComponentParameter(136, "Masraf", ModelObjectStok.stok);
                        paneBuilder.AddComponentParameter(137, "MasrafPage", this);
                        paneBuilder.CloseComponent();
                    }
                    paneBuilder.CloseElement();

                    paneBuilder.OpenElement(138, "div");
                    paneBuilder.AddAttribute(139, "class", "tab-pane fade mb-sm-5 " + (activeGuid == TabGuid_FiyatBilgisi ? "show active" : ""));
                    paneBuilder.AddAttribute(140, "id", "masraffiyatbilgisi");
                    paneBuilder.AddAttribute(141, "role", "tabpanel");
                    paneBuilder.AddAttribute(142, "aria-labelledby", "masraffiyatbilgisi");
                    if (activeGuid == TabGuid_FiyatBilgisi || TabActive_FiyatBilgisi)
                    {
                        paneBuilder.OpenComponent<Masraf_FiyatBilgisi>(143);
                        paneBuilder.AddComponentParameter(144, "Masraf", ModelObjectStok.stok);
                        paneBuilder.AddComponentParameter(145, "MasrafPage", this);
                        paneBuilder.CloseComponent();
                    }
                    paneBuilder.CloseElement();

                    paneBuilder.OpenElement(146, "div");
                    paneBuilder.AddAttribute(147, "class", "tab-pane fade mb-sm-5 " + (activeGuid == TabGuid_HareketBilgisi ? "show active" : ""));
                    paneBuilder.AddAttribute(148, "id", "masrafhareketbilgisi");
                    paneBuilder.AddAttribute(149, "role", "tabpanel");
                    paneBuilder.AddAttribute(150, "aria-labelledby", "masrafhareketbilgisi");
                    if (activeGuid == TabGuid_HareketBilgisi || TabActive_HareketBilgisi)
                    {
                        paneBuilder.OpenComponent<Masraf_HareketBilgisi>(151);
                        paneBuilder.AddComponentParameter(152, "Masraf", ModelObjectStok.stok);
                        paneBuilder.AddComponentParameter(153, "MasrafPage", this);
                        paneBuilder.CloseComponent();
                    }
                    paneBuilder.CloseElement();

                    paneBuilder.OpenElement(154, "div");
                    paneBuilder.AddAttribute(155, "class", "tab-pane fade mb-sm-5 " + (activeGuid == TabGuid_MuhasebeKodlari ? "show active" : ""));
                    paneBuilder.AddAttribute(156, "id", "masrafmuhasebe");
                    paneBuilder.AddAttribute(157, "role", "tabpanel");
                    paneBuilder.AddAttribute(158, "aria-labelledby", "masrafmuhasebe");
                    if (activeGuid == TabGuid_MuhasebeKodlari || TabActive_MuhasebeKodlari)
                    {
                        paneBuilder.OpenComponent<Masraf_MuhasebeBilgisi>(159);
                        paneBuilder.AddComponentParameter(160, "Masraf", ModelObjectStok.stok);
                        paneBuilder.AddComponentParameter(161, "MasrafPage", this);
                        paneBuilder.CloseComponent();
                    }
                    paneBuilder.CloseElement();

                    paneBuilder.OpenElement(162, "div");
                    paneBuilder.AddAttribute(163, "class", "tab-pane fade mb-sm-5 " + (activeGuid == TabGuid_OzelKodlar ? "show active" : ""));
                    paneBuilder.AddAttribute(164, "id", "masrafozelkodlar");
                    paneBuilder.AddAttribute(165, "role", "tabpanel");
                    paneBuilder.AddAttribute(166, "aria-labelledby", "masrafozelkodlar");
                    if (activeGuid == TabGuid_OzelKodlar || TabActive_OzelKodlar)
                    {
                        paneBuilder.OpenComponent<Masraf_OzelKod>(167);
                        paneBuilder.AddComponentParameter(168, "Masraf", ModelObjectStok.stok);
                        paneBuilder.AddComponentParameter(169, "MasrafPage", this);
                        paneBuilder.CloseComponent();
                    }
                    paneBuilder.CloseElement();

                    paneBuilder.OpenElement(170, "div");
                    paneBuilder.AddAttribute(171, "class", "tab-pane fade mb-sm-5 " + (activeGuid == TabGuid_Birim ? "show active" : ""));
                    paneBuilder.AddAttribute(172, "id", "masrafbirim");
                    paneBuilder.AddAttribute(173, "role", "tabpanel");
                    paneBuilder.AddAttribute(174, "aria-labelledby", "masrafbirim");
                    if (activeGuid == TabGuid_Birim || TabActive_Birim)
                    {
                        paneBuilder.OpenComponent<Masraf_Birim>(175);
                        paneBuilder.AddComponentParameter(176, "Masraf", ModelObjectStok.stok);
                        paneBuilder.AddComponentParameter(177, "MasrafPage", this);
                        // The units tab uses the same two-way binding on Masraf_Birim as the
                        // mobile component. Whichever view raised the last change decides the list
                        // that both views render next and that ClickedSaveButton sends.
                        paneBuilder.AddComponentParameter(178, "BirimData", Masraf_Birim);
                        paneBuilder.AddComponentParameter(179, "BirimDataChanged", EventCallback.Factory.Create<List<QUAVINEXModels.Models.Api.StokBirimListModel>>(this, value => Masraf_Birim = value));
                        paneBuilder.CloseComponent();
                    }
                    paneBuilder.CloseElement();

                    paneBuilder.CloseElement();
                }));
                formBuilder.CloseComponent();
                formBuilder.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            // The message box, toast, company popup and record-info component are rendered outside
            // both view containers, so they exist whichever layout the breakpoint shows.
            builder.OpenComponent<MessageBox>(180);
            builder.AddComponentReferenceCapture(181, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();

            builder.OpenComponent<ToastProvider>(182);
            builder.AddComponentReferenceCapture(183, value => Toast = (ToastProvider)value);
            builder.CloseComponent();

            builder.OpenComponent<FirmaListPopup>(184);
            builder.AddComponentReferenceCapture(185, value => selectCompany = (FirmaListPopup)value);
            builder.CloseComponent();

            // The captured instance fills the KayitBilgisi field that the "info" action and the
            // footer's info button call Init on.
            builder.OpenComponent<Client.Pages.SatisDagitim.Components.KayitBilgisi>(186);
            builder.AddComponentReferenceCapture(187, value => KayitBilgisi = (Client.Pages.SatisDagitim.Components.KayitBilgisi)value);
            builder.CloseComponent();
        }
        #endregion

        #region Tabs
        /// <summary>
        /// Dispatches the mobile view's actions by key. "save" runs a normal save with Kopyala
        /// false, "info" opens the record details, "close" closes the tab, and "delete" runs the
        /// delete flow. Any other key shows an error toast that includes the key text, for example
        /// "Bilinmeyen işlem: print".
        /// </summary>
        private async Task HandleItemClick((string key, QUAVINEXModels.Models.Api.StokModel item) e)
        {
            string key = e.key;
            QUAVINEXModels.Models.Api.StokModel item = e.item;
            switch (key)
            {
                case "save":
                    await ClickedSaveButton();
                    break;
                case "info":
                    // The details come from the item sent with the event, not from
                    // ModelObjectStok.stok. The footer's info button reads ModelObjectStok.stok
                    // instead.
                    KayitBilgisi?.Init(item.kayit_kullanici, item.degistiren_kullanici, item.kayit_tarihi, item.kayit_saati, item.degistirilme_tarihi, item.degistirilme_saati);
                    break;
                case "close":
                    TabPageLayout? page = TabPageManager.GetTabLayout();
                    if (page is not null)
                    {
                        // The user-driven close passes true, the same as the desktop footer's
                        // close button. The closes after a successful save or delete pass false.
                        await page.ClosePage(this, true);
                    }
                    break;
                case "delete":
                    await ClickedDeleteButton();
                    break;
                default:
                    Toast?.ShowError($"Bilinmeyen işlem: {key}");
                    break;
            }
        }
        /// <summary>
        /// It has no initializer, so it stays null until a unit component or the mobile component
        /// raises BirimDataChanged. ClickedSaveButton copies it into birim_listesi as it is.
        /// </summary>
        public List<QUAVINEXModels.Models.Api.StokBirimListModel> Masraf_Birim { get; set; }
        #endregion

        #region Base Save Methods
        /// <summary>
        /// Sets the title placeholder and marks Genel Tanımlar as both the active and the visited
        /// tab. It then builds the footer fragment and the EditContext with its validation
        /// handlers. The title's empty brackets are replaced with the record code by OnAfterRender
        /// once the page has rendered.
        /// </summary>
        protected override void OnInitialized()
        {
            Title = $"{Localizer["masraf"]} [  ]";
            activeGuid = TabGuid_GenelTanimlar;
            TabActive_GenelTanimlar = true;

            #region Footer Tanımlamaları

            // The host reads this fragment through FooterFragment, since FooterType is Custom. Its
            // sequence numbers skip 12 to 15, and the conditional info button uses 16 to 20, so
            // the numbers stay stable whether or not that button is present.
            _footerFragment = (context) => builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                builder.OpenComponent<BymTooltipButton>(2);
                builder.AddAttribute(3, nameof(BymTooltipButton.TooltipText), Localizer["kaydet"].Value);
                builder.AddAttribute(4, nameof(BymTooltipButton.CssClass), "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddAttribute(5, nameof(BymTooltipButton.IconCssClass), "fas fa-save fs-4");
                // The lambda calls ClickedSaveButton without an argument, so the footer always
                // saves with Kopyala false.
                builder.AddAttribute(6, nameof(BymTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, () => ClickedSaveButton()));
                builder.CloseComponent();



                builder.OpenComponent<BymTooltipButton>(7);
                builder.AddAttribute(8, nameof(BymTooltipButton.TooltipText), Localizer["sil"].Value);
                builder.AddAttribute(9, nameof(BymTooltipButton.CssClass), "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddAttribute(10, nameof(BymTooltipButton.IconCssClass), "fas fa-trash-alt fs-4");
                // The delete button runs the same flow as the mobile "delete" action: a null-code
                // check, then a confirmation dialog, then the API call.
                builder.AddAttribute(11, nameof(BymTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, ClickedDeleteButton));
                builder.CloseComponent();

                // The fragment reads the model on every footer render. The info button therefore
                // appears only once kayit_kullanici has a value, such as after a record carrying
                // it has been loaded.
                if (ModelObjectStok.stok.kayit_kullanici is not null)
                {
                    builder.OpenComponent<BymTooltipButton>(16);
                    builder.AddAttribute(17, nameof(BymTooltipButton.TooltipText), Localizer["kayitbilgisi"].Value);
                    builder.AddAttribute(18, nameof(BymTooltipButton.CssClass), "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    builder.AddAttribute(19, nameof(BymTooltipButton.IconCssClass), "fas fa-circle-info fs-4");
                    builder.AddAttribute(20, nameof(BymTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, () => KayitBilgisi?.Init(ModelObjectStok.stok.kayit_kullanici!, ModelObjectStok.stok.degistiren_kullanici, ModelObjectStok.stok.kayit_tarihi, ModelObjectStok.stok.kayit_saati, ModelObjectStok.stok.degistirilme_tarihi, ModelObjectStok.stok.degistirilme_saati)));
                    builder.CloseComponent();
                }

                builder.OpenComponent<BymTooltipButton>(21);
                builder.AddAttribute(22, nameof(BymTooltipButton.TooltipText), Localizer["kapat"].Value);
                builder.AddAttribute(23, nameof(BymTooltipButton.CssClass), "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddAttribute(24, nameof(BymTooltipButton.IconCssClass), "fas fa-times fs-4");
                // Closing from the footer passes true, like the mobile close action. Nothing is
                // saved first.
                builder.AddAttribute(25, nameof(BymTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    TabPageLayout? layoutPage = TabPageManager.GetTabLayout();
                    if (layoutPage is not null)
                    {
                        await layoutPage.ClosePage(this, true);
                    }
                }));
                builder.CloseComponent();

                builder.CloseElement();
            };
            #endregion
            #region Edit Form
            // The EditContext is created on the stok object present at this moment. The validation
            // handler below reads ModelObjectStok.stok afresh on each run, so its checks follow
            // whatever object is currently assigned.
            editContext = new EditContext(ModelObjectStok.stok);
            messageStore = new ValidationMessageStore(editContext);
            // Field CSS classes come from CustomFieldCssClassProvider rather than the framework
            // default.
            editContext.SetFieldCssClassProvider(new CustomFieldCssClassProvider());

            // Three fields are required: kod, adi and a_birim. Each check uses IsNullOrWhiteSpace,
            // so null, empty and whitespace-only values all fail. Example: kod "  " with adi and
            // a_birim filled adds one message under kod, and Validate returns false. No input
            // built in this file edits a_birim.
            editContext.OnValidationRequested += (sender, args) =>
            {
                // The store is cleared first, so a field that has since been fixed loses its old
                // message on this run.
                messageStore.Clear();

                if (string.IsNullOrWhiteSpace(ModelObjectStok.stok.kod))
                {
                    var field = new FieldIdentifier(ModelObjectStok.stok, nameof(ModelObjectStok.stok.kod));
                    messageStore.Add(in field, "Kod boş olamaz.");
                }

                if (string.IsNullOrWhiteSpace(ModelObjectStok.stok.adi))
                {
                    var field = new FieldIdentifier(ModelObjectStok.stok, nameof(ModelObjectStok.stok.adi));
                    messageStore.Add(in field, "Ad boş olamaz.");
                }

                if (string.IsNullOrWhiteSpace(ModelObjectStok.stok.a_birim))
                {
                    var field = new FieldIdentifier(ModelObjectStok.stok, nameof(ModelObjectStok.stok.a_birim));
                    messageStore.Add(in field, "Birim boş olamaz.");
                }


            };


            // Every field change reruns the full validation and the tab layout refresh through
            // ValidateForm, not only the check for the changed field.
            editContext.OnFieldChanged += async (sender, args) =>
            {
                await ValidateForm();
            };
            #endregion
            base.OnInitialized();
        }


        /// <summary>
        /// Called by the tab layout host with the page's creation parameters. A non-empty "id"
        /// starts the background load of that record. Otherwise a new card is prepared with a
        /// numbered code and default values.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            // When there is no "id" key, FirstOrDefault returns a default pair whose Value is
            // null. The id is then null and the new-card branch runs.
            string? id = e.Parameters.FirstOrDefault(p => p.Key == "id").Value?.ToString();

            if (!string.IsNullOrEmpty(id))
            {
                // The load runs in a background task that is not awaited, so this method returns
                // before the record arrives and the first renders show the empty model. A non-OK
                // status or a non-success DURUM leaves the empty model in place and shows an error
                // message.
                _ = Task.Run(() =>
                {
                    RequestResultModel<QUAVINEXModels.Models.Api.StokModel> res = Api.Send<QUAVINEXModels.Models.Api.StokModel>(EndPoints.StokGet, ("id", id!));
                    if (res.Status == System.Net.HttpStatusCode.OK)
                    {
                        if (res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                        {
                            // A successful response with a null ICERIK still replaces the model,
                            // in that case with an empty StokModel.
                            QUAVINEXModels.Models.Api.StokModel stok = res.Response.ICERIK ?? new QUAVINEXModels.Models.Api.StokModel();
                            ModelObjectStok.stok = stok;
                            // Validation runs right after the record arrives, so messages and
                            // isFormValid-dependent styling reflect the loaded values.
                            editContext.Validate();
                            // The work runs on a thread-pool thread, so the re-render is
                            // marshalled to the component's dispatcher through InvokeAsync.
                            InvokeAsync(StateHasChanged);
                            return;
                        }
                    }
                    InvokeAsync(() => Toast?.ShowError(res.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]));
                });
            }
            else
            {
                // The code comes from the same numerator call that BelgeKodGetir makes on F5. The
                // remaining fields get fixed starting values: _akpas 1 selects the active entry of
                // the header combo, the two D values are set on the KDV fields, and the price,
                // rate and currency id fields start at 0.
                ModelObjectStok.stok.kod = ApiManager.Numarator(Api, "2", "F");
                ModelObjectStok.stok.a_son = 1;
                ModelObjectStok.stok.a_aon = 2;
                ModelObjectStok.stok._akpas = 1;
                ModelObjectStok.stok._atur = 1;
                ModelObjectStok.stok.a_akdvdh = "D";
                ModelObjectStok.stok.a_kdvdh = "D";
                ModelObjectStok.stok.a_alkdvor = 0;
                ModelObjectStok.stok.a_sakdvor = 0;
                ModelObjectStok.stok.a_afkurid = 0;
                ModelObjectStok.stok.a_sfkurid = 0;
                ModelObjectStok.stok.a_sfiyat = 0;
                ModelObjectStok.stok.a_afiyat = 0;
                StateHasChanged();

            }
        }

        /// <summary>
        /// Keeps the tab title in line with the current code. Example: kod "M-12" gives "&lt;masraf
        /// text&gt; [ M-12 ]". Because the title is compared first, the layout refresh runs only
        /// when the code, and so the title, has actually changed, not after every render.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            string title = $"{Localizer["masraf"]} [ {ModelObjectStok.stok.kod} ]";

            if (Title != title)
            {
                Title = title;

                TabPageLayout? page = TabPageManager.GetTabLayout();
                if (page is not null)
                {
                    page.RefreshPage(this);
                }
            }

            base.OnAfterRender(firstRender);
        }
        /// <summary>
        /// On the first render, validation runs once so that isFormValid, the field messages and
        /// the layout reflect the initial model before the user edits anything.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await ValidateForm();
            }

            await base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// Masraf silme işlemi gerçekleştiren metot.
        /// </summary>
        public virtual async Task ClickedDeleteButton()
        {
            // Only null is rejected here. An empty code or name passes this check and goes on to
            // the confirmation dialog.
            if (ModelObjectStok.stok.kod is null || ModelObjectStok.stok.adi is null)
            {
                Toast?.ShowError(Localizer["koduveyeaadibosolamaz"]);
                return;
            }
            // The record id comes from the page parameters, not from the model. PageParameters is
            // read without a null check, and a card opened without an id leaves this method with
            // no message.
            string? id = PageParameters.FirstOrDefault(p => p.Key == "id").Value?.ToString();
            if (!string.IsNullOrEmpty(id))
            {
                // MessageBox is available only after the first render. Nothing is sent unless the
                // user answers Yes.
                var result = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru")!;
                if (result == DialogResult.Yes)
                {
                    // Success needs three levels in turn: HTTP OK, DURUM equal to the success
                    // message, and an ICERIK of true, where a null ICERIK counts as false. A
                    // failure at any level shows the server's MESAJ, or the generic error when
                    // MESAJ is null.
                    RequestResultModel<bool>? res = Api.Send<bool>(EndPoints.StokDelete, ("id", id!));
                    if (res.Status == HttpStatusCode.OK)
                    {
                        if (res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                        {
                            if (res.Response?.ICERIK ?? false)
                            {
                                Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
                                TabPageLayout? page = TabPageManager.GetTabLayout();
                                if (page is not null)
                                {
                                    // After a successful delete the tab closes with false.
                                    await page.ClosePage(this, false);
                                }
                            }
                            else
                            {
                                Toast?.ShowError(res.Response.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
                            }

                        }
                        else
                        {
                            Toast?.ShowError(res.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
                        }
                    }
                    else
                    {
                        Toast?.ShowError(res.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
                    }

                }
            }

        }

        /// <summary>
        /// Masraf kaydetme işlemini gerçekleştiren metot.
        /// </summary>
        public virtual async Task ClickedSaveButton(bool Kopyala = false)
        {
            // Both assignments happen before the insert/update branch, so every save sends the
            // current unit list and forces a_tur to "7", whatever value was loaded. A copy goes in
            // without the id of the card it was loaded from.
            ModelObjectStok.birim_listesi = Masraf_Birim;
            ModelObjectStok.stok.a_tur = "7";
            if (Kopyala) ModelObjectStok.stok.id = 0;
            // A non-empty id parameter selects the update endpoint, and its absence selects
            // insert. The null-conditional on PageParameters lets a page without parameters fall
            // through to insert.
            string? id = PageParameters?.FirstOrDefault(p => p.Key == "id").Value?.ToString();
            if (!string.IsNullOrEmpty(id))
            {
                // The update path has no separate null check for kod and adi, because the
                // validation handler's IsNullOrWhiteSpace check also rejects null.
                await ValidateForm();
                if (!isFormValid)
                {
                    return;
                }

                // Update returns a bool. Only HTTP OK, a success DURUM and an ICERIK of true count
                // as saved.
                RequestResultModel<bool>? res = Api.Send<bool>(EndPoints.StokUpdate, ModelObjectStok);
                if (res.Status == HttpStatusCode.OK)
                {
                    if (res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                    {
                        if (res.Response.ICERIK)
                        {
                            Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
                            TabPageLayout? page = TabPageManager.GetTabLayout();
                            if (page is not null)
                            {
                                // The opened search page depends on how this page was opened: from
                                // a popup it is StokAra, otherwise MasrafAra, but only if that tab
                                // is already open. The search page is opened before this tab is
                                // closed.
                                if (FromPopup)
                                {
                                    await page.OpenPage<StokAra>();
                                }
                                else if (await page.IsOpen<MasrafAra>())
                                {
                                    await page.OpenPage<MasrafAra>();
                                }
                                await page.ClosePage(this, false);
                            }

                        }
                        else
                        {
                            Toast?.ShowError(res.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
                        }
                    }
                    else
                    {
                        Toast?.ShowError(res.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
                    }
                }
                else
                {
                    Toast?.ShowError(res.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
                }
            }
            else
            {
                // The insert path rejects a null kod or adi before calling the API. Only null is
                // caught here; whitespace is then stopped by the form validation.
                if (ModelObjectStok.stok.kod is null || ModelObjectStok.stok.adi is null)
                {
                    Toast?.ShowError(Localizer["koduveyeaadibosolamaz"]);
                    return;
                }
                await ValidateForm();
                if (!isFormValid)
                {
                    return;
                }
                // Insert returns an int, and any non-zero ICERIK counts as success. Example:
                // ICERIK 57 succeeds, while 0 goes to the error branch below.
                RequestResultModel<int>? res = Api.Send<int>(EndPoints.StokInsert, ModelObjectStok);
                if (res.Status == HttpStatusCode.OK)
                {
                    if (res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                    {
                        if (res.Response.ICERIK != 0)
                        {
                            Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
                            TabPageLayout? page = TabPageManager.GetTabLayout();
                            if (page is not null)
                            {
                                if (FromPopup)
                                {
                                    await page.OpenPage<StokAra>();
                                }
                                else if (await page.IsOpen<MasrafAra>())
                                {
                                    await page.OpenPage<MasrafAra>();
                                }
                                await page.ClosePage(this, false);
                            }
                        }
                        else
                        {
                            // This branch shows only the generic error text, even when the
                            // response carries a MESAJ.
                            Toast?.ShowError(Localizer["islemtamamlanirkenhataolustu"]);
                        }
                    }
                    else
                    {
                        Toast?.ShowError(res.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
                    }
                }
                else
                {
                    Toast?.ShowError(res.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
                }


            }
        }

        /// <summary>
        /// Belge kodu getiren metot.
        /// </summary>
        protected virtual void BelgeKodGetir()
        {

            // The new code is written straight to the model, which bypasses the input's
            // ValueChanged path. The method is triggered by the F5 shortcut on the code input.
            ModelObjectStok.stok.kod = ApiManager.Numarator(Api, "2", "F");
            StateHasChanged();
            // Notifying the field marks kod as modified and fires the OnFieldChanged handler,
            // which starts ValidateForm with its layout refresh. The synchronous Validate call
            // after it refreshes the messages immediately.
            editContext.NotifyFieldChanged(FieldIdentifier.Create(() => ModelObjectStok.stok.kod));
            editContext.Validate();
        }

        #endregion

        #region Temel Değerler

        public ITabLayoutPage? Parent { get; set; }
        public System.Guid GUID { get; set; }
        /// <summary>
        /// This default is replaced in OnInitialized and then kept in line with the record code by
        /// OnAfterRender.
        /// </summary>
        public string Title { get; set; } = "Masraf Kartı";
        public string Id { get; set; } = "stok_masrafpage";
        /// <summary>
        /// The footer type is Custom, and FooterFragment returns the button fragment built in
        /// OnInitialized.
        /// </summary>
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;
        /// <summary>
        /// Always false for this page.
        /// </summary>
        public bool SinglePage { get => false; }
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        /// <summary>
        /// This dictionary has no initializer. ClickedDeleteButton reads it without a null check,
        /// so it must be set before delete is used, while ClickedSaveButton tolerates null.
        /// </summary>
        public Dictionary<string, dynamic> PageParameters { get; set; }

        /// <summary>
        /// Stays null until OnInitialized assigns the footer. The public setter lets the host
        /// replace it.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }

        /// <summary>
        /// It chooses the root container's CSS and, after a successful save, whether StokAra or
        /// MasrafAra is opened.
        /// </summary>
        public bool FromPopup { get; set; }
        public void Dispose()
        {
        }

        #endregion

        #region Layout Fragment
        /// <summary>
        /// Set by the reference capture in BuildRenderTree. Both info actions call Init on it
        /// through the null-conditional operator, so a call made before the first render does
        /// nothing.
        /// </summary>
        protected Client.Pages.SatisDagitim.Components.KayitBilgisi KayitBilgisi = default!;
        #endregion
    }
}
