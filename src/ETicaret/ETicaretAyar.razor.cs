/*
 * Edits one marketplace integration record, chosen by the pazarAdi parameter, as a tab page. After
 * the first render, SiparisGet loads the record by sending pazarAdi as its code and stores it in
 * pazarYeriModel. That model is the single piece of state that every input in BuildRenderTree
 * reads and writes through two-way binders. BuildRenderTree picks one of four field layouts from
 * pazarAdi, and the same model fields carry different meanings in each layout. The save button
 * calls Kaydet, which updates the record when it already has a positive a_id and otherwise inserts
 * it and reloads it, reporting each outcome through the MessageBox captured at the end of the
 * render.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.FinansYonetimi.Banka;
using Client.Pages.FinansYonetimi.Cari.CariKart;
using Client.Pages.Stok.Depo;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Client.Pages.ETicaret
{
    /// <summary>
    /// Implements ITabLayoutPage so the tab layout can host it. Parent, GUID, FooterType and the
    /// other interface members near the end are plain properties the host sets or reads. Only Title
    /// is assigned by this class, from the localizer during initialization.
    /// </summary>
    public class ETicaretAyar : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Supplies the labels, tooltips, option texts and messages; a few labels in the static
        /// markup strings below are hard-coded English and do not go through it.
        /// </summary>
        [Inject] IStringLocalizer<Resource> Localizer { get; set; }

        /// <summary>
        /// One list passed unchanged as PageFunctions to every page select box in every layout, so
        /// all pickers on this page share whatever functions the host puts into it. It defaults to
        /// an empty list rather than null.
        /// </summary>
        [Parameter] public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();
        /// <summary>
        /// Marketplace code that drives the whole page: it is sent as the kod argument when
        /// loading, it chooses which field layout BuildRenderTree emits, and it decides the a_adi
        /// and a_kod written before an insert. It is read only when loading, rendering and saving,
        /// so a later change of this parameter does not reload the record by itself.
        /// </summary>
        [Parameter] public string pazarAdi { get; set; }

        [Inject] PermissionManager permissionManager { get; set; }
        [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] MessageBoxManager messageBoxManager { get; set; }
        [Inject] AuthenticationStateProvider authProvider { get; set; }
        [Inject] HttpClient HttpClient { get; set; }
        [Inject] TabLayoutManager TabPageManager { get; set; }
        [Inject] EnumService EnumService { get; set; }
        [Inject] DateTimeService DateTimeService { get; set; }
        /// <summary>
        /// Used only to read local storage during initialization.
        /// </summary>
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        /// <summary>
        /// Carries all three record calls (get, update and insert), each returning a result with
        /// Status and Response that is inspected directly without awaiting.
        /// </summary>
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private IKTTheme KTTheme { get; set; }


        /// <summary>
        /// Default caption; OnInitializedAsync replaces it with the localized text of the
        /// eticaretayarlar key.
        /// </summary>
        public string Title { get; set; } = "E-Ticaret Ayarlar";
        public string Id { get; set; } = "eticaretayar";
        /// <summary>
        /// Raw string stored under the UserSession local storage key, or null when that key is
        /// absent. It is only rendered as the hidden userToken field of the nested form in the
        /// second layout.
        /// </summary>
        public string token { get; set; }
        /// <summary>
        /// Bool view over the integer a_sipaktar, used by a switch in the fallback layout. Reading
        /// gives true only for exactly 1, so a stored 2 shows as off. Writing stores 1 or 0, so
        /// toggling that switch on and off again turns a stored 2 into 0.
        /// </summary>
        public bool SiparisAktarimi
        {
            get { return pazarYeriModel.a_sipaktar == 1; }
            set { pazarYeriModel.a_sipaktar = value ? 1 : 0; }
        }
        /// <summary>
        /// Same 1/0 mapping as SiparisAktarimi but over a_onay. The approved-document switches in
        /// the second and the fallback layouts both bind here.
        /// </summary>
        public bool BelgeOnayı
        {
            get { return pazarYeriModel.a_onay == 1; }
            set { pazarYeriModel.a_onay = value ? 1 : 0; }
        }

        /// <summary>
        /// The only editable state. Every binder lambda in BuildRenderTree writes into whatever
        /// instance this field holds when the event fires, SiparisGet replaces it wholesale, and
        /// Kaydet sends it as the request body. It starts as an empty model so the first render,
        /// which runs before anything is loaded, can read its properties.
        /// </summary>
        protected QUAVINEXModels.Models.Api.PazarYeriModel pazarYeriModel = new QUAVINEXModels.Models.Api.PazarYeriModel();

        /// <summary>
        /// Reference to the MessageBox component rendered at the end of BuildRenderTree. It stays
        /// null until that component has been attached, which is why every use in Kaydet goes
        /// through the null-conditional operator.
        /// </summary>
        private MessageBox MessageBox;

        /// <summary>
        /// Data source for every sales depot picker. It is created once in OnInitializedAsync and
        /// reused across renders, so the pickers receive the same instance each time.
        /// </summary>
        private QuavinexSelectBoxGridDataSource<AmbarModel, Stok.Depo.Depo> _ambarDataSource;
        /// <summary>
        /// Data source for the Cari picker in the fallback layout; its three type arguments match
        /// that picker's generic arguments.
        /// </summary>
        private QuavinexSelectBoxGridDataSource<CariModel, CariListModel, FinansYonetimi.Cari.CariKart.Cari> _cariDataSource;

        /// <summary>
        /// The data sources and the localized title are assigned before the first await. If the JS
        /// call does not finish synchronously, Blazor renders at that await, and that render
        /// already has them. token arrives only after the await.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Both sources come from the injected factory, so the depot and Cari pickers never
            // receive a null source once rendering starts.
            _cariDataSource = modernSelectBoxGridDataSources.Cari();
            _ambarDataSource = modernSelectBoxGridDataSources.Ambar();

            // Casting the LocalizedString gives the resource text, or the key itself when no
            // resource exists for it.
            Title = (string)Localizer["eticaretayarlar"];
            // Calls the browser's localStorage.getItem through JS interop; a missing key yields
            // null, which leaves token null.
            var sessionStr = await JsRuntime.InvokeAsync<string>("localStorage.getItem", "UserSession");
            token = sessionStr;
            // Requests a render with token in place so the hidden userToken field carries it;
            // Blazor also renders once initialization completes.
            StateHasChanged();
            await base.OnInitializedAsync();
        }

        /// <summary>
        /// Loads the record only on the first render, so loading happens once per component
        /// instance. By this point the MessageBox reference has been captured, and the model still
        /// holds the empty instance from the field initializer.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                // SiparisGet is synchronous, and its StateHasChanged on success causes a second
                // render that shows the loaded values.
                SiparisGet();
            }
            base.OnAfterRender(firstRender);
        }

        /// <summary>
        /// The result is used only when the HTTP status is OK and DURUM equals the message of
        /// ServisSonuc.Basarili. In that case ICERIK becomes the model (an empty model if ICERIK is
        /// null) and a render is requested. Any other outcome, including a null Response, falls
        /// through and replaces the model with an empty one, discarding unsaved edits. Kaydet calls
        /// this again after a successful insert.
        /// </summary>
        protected virtual void SiparisGet()
        {
            // The tuple becomes the kod argument of the PazarYeriGet endpoint, so the record
            // loaded is the one matching pazarAdi.
            var result = Api.Send<PazarYeriModel>(EndPoints.PazarYeriGet, ("kod", pazarAdi));
            if (result.Status == System.Net.HttpStatusCode.OK)
            {
                // The null-conditional makes a missing Response compare unequal, which sends the
                // flow to the reset below instead of throwing.
                if (result.Response?.DURUM == EnumsHelper.GetMessage(ServisSonuc.Basarili))
                {
                    // Replacing the instance, rather than copying fields, means the binders write
                    // into the loaded record from now on, because they read pazarYeriModel at
                    // event time.
                    pazarYeriModel = result.Response.ICERIK ?? new PazarYeriModel();
                    StateHasChanged();
                    return;
                }
            }
            // Reached on a non-OK status or a non-success DURUM, so a failed load leaves the form
            // bound to a blank model instead of keeping earlier values.
            pazarYeriModel = new PazarYeriModel();

        }

        /// <summary>
        /// Saves the model in one of two ways. When a_id is positive the record goes to
        /// PazarYeriUpdate. Otherwise a_adi and a_kod are filled from pazarAdi and the model goes
        /// to PazarYeriInsert. Both paths report the outcome in MessageBox with localized success
        /// or failure text, and only the insert path reloads the record afterwards.
        /// </summary>
        protected virtual async Task Kaydet()
        {
            if (pazarYeriModel != null)
            {
                // a_id decides between update and insert. For example, an a_id of 42 loaded by
                // SiparisGet goes to update, while a null or 0 a_id goes to insert.
                if (pazarYeriModel?.a_id > 0)
                {
                    // Sends the whole model as the body. The payload is typed bool, but only its
                    // DURUM is checked.
                    var result = Api.Send<bool>(EndPoints.PazarYeriUpdate, pazarYeriModel);
                    if (result.Status == System.Net.HttpStatusCode.OK)
                    {
                        if (result.Response?.DURUM == EnumsHelper.GetMessage(ServisSonuc.Basarili))
                        {
                            // Waits 100 ms before showing the success message; the failure
                            // messages in this method are shown at once.
                            await Task.Delay(100);

                            MessageBox?.ShowSuccess(Localizer["eticaretayarlariguncellendi"], Localizer["basarili"]);
                        }
                        else
                        {
                            // The server answered with a non-success DURUM. The same failure text
                            // is used for a non-OK HTTP status below, so the user sees the two
                            // cases alike.
                            MessageBox?.ShowError(Localizer["eticaretayarlariguncellemesirasindabirhataolustu"], Localizer["basarisiz"]);
                        }
                    }
                    else
                    {
                        MessageBox?.ShowError(Localizer["eticaretayarlariguncellemesirasindabirhataolustu"], Localizer["basarisiz"]);
                    }
                }
                else if (pazarYeriModel != null)
                {
                    // Fills the record's name and code from pazarAdi for five known codes. The
                    // first code maps to a name different from itself, and the other four use the
                    // code as the name. Any other code is inserted with whatever a_adi and a_kod
                    // the model already holds, so a code added to the form needs a branch here for
                    // the inserted record to carry it.
                    if (pazarAdi == "TCMX")
                    {
                        pazarYeriModel.a_adi = "TICIMAX";
                        pazarYeriModel.a_kod = pazarAdi;
                    }
                    else if (pazarAdi == "TRNDMRKT")
                    {
                        pazarYeriModel.a_adi = "TRNDMRKT";
                        pazarYeriModel.a_kod = pazarAdi;
                    }
                    else if (pazarAdi == "POBOL")
                    {
                        pazarYeriModel.a_adi = "POBOL";
                        pazarYeriModel.a_kod = pazarAdi;
                    }
                    else if (pazarAdi == "JTSTK")
                    {
                        pazarYeriModel.a_adi = "JTSTK";
                        pazarYeriModel.a_kod = pazarAdi;
                    }
                    else if (pazarAdi == "IDEASOFT")
                    {
                        pazarYeriModel.a_adi = "IDEASOFT";
                        pazarYeriModel.a_kod = pazarAdi;
                    }
                    // The insert returns an int payload that is not read; the stored record, with
                    // its id, comes back through the reload below instead.
                    var result = Api.Send<int>(EndPoints.PazarYeriInsert, pazarYeriModel);
                    // Same two-level check as the update: the HTTP status first, then DURUM
                    // against the Basarili message.
                    if (result.Status == System.Net.HttpStatusCode.OK)
                    {
                        if (result.Response?.DURUM == EnumsHelper.GetMessage(ServisSonuc.Basarili))
                        {
                            MessageBox?.ShowSuccess(Localizer["eticaretayarlarieklendi"], Localizer["basarili"]);
                            // Reloads the record so a_id is filled from the server. That makes the
                            // next click update it instead of inserting a second record. If the
                            // reload fails, the model is reset to blank.
                            SiparisGet();
                        }
                        else
                        {
                            MessageBox?.ShowError(Localizer["eticaretayarlarieklenmesirasindabirhataolustu"], Localizer["basarisiz"]);
                        }
                    }
                    else
                    {
                        MessageBox?.ShowError(Localizer["eticaretayarlarieklenmesirasindabirhataolustu"], Localizer["basarisiz"]);
                    }
                }
            }
        }


        /// <summary>
        /// Builds the whole form with RenderTreeBuilder. The outer div and form are always emitted,
        /// and between them one of four layouts is chosen by pazarAdi, followed by the save button
        /// and the MessageBox. Each call site has its own fixed sequence number, rising through the
        /// method with none repeated, which lets the renderer diff a layout against its previous
        /// render. New elements need fresh numbers rather than renumbering existing ones.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "container mt-4");
            __builder.OpenElement(2, "form");

            // First layout. The labels here do not match the field names: API Key edits a_kadi,
            // API Secret edits a_sifre and Cari ID edits a_token. The same model fields mean other
            // things in the other layouts.
            if (pazarAdi == "TRNDMRKT")
            {
                __builder.OpenElement(3, "div");
                __builder.AddAttribute(4, "class", "mb-3");
                __builder.AddMarkupContent(5, "<label for=\"apiKey\" class=\"form-label fw-bold\">API Key *</label>\r\n                ");
                __builder.OpenElement(6, "input");
                __builder.AddAttribute(7, "type", "text");
                __builder.AddAttribute(8, "class", "form-control");
                __builder.AddAttribute(9, "id", "apiKey");
                // Each text input is a two-way binding in three parts. value shows the current
                // field through BindConverter.FormatValue, onchange writes the new text back
                // through CreateBinder, and SetUpdatesAttributeName tells the renderer which
                // attribute that event updates. The write happens on the DOM change event, when
                // the edit is committed, not on each keystroke.
                __builder.AddAttribute(10, "value", BindConverter.FormatValue(pazarYeriModel.a_kadi));
                __builder.AddAttribute(11, "onchange", EventCallback.Factory.CreateBinder(this, __value => pazarYeriModel.a_kadi = __value, pazarYeriModel.a_kadi));
                __builder.SetUpdatesAttributeName("value");
                __builder.CloseElement();
                __builder.CloseElement();

                __builder.AddMarkupContent(12, "\r\n            ");
                __builder.OpenElement(13, "div");
                __builder.AddAttribute(14, "class", "mb-3");
                __builder.AddMarkupContent(15, "<label for=\"apiSecret\" class=\"form-label fw-bold\">API Secret *</label>\r\n                ");
                __builder.OpenElement(16, "input");
                __builder.AddAttribute(17, "type", "text");
                __builder.AddAttribute(18, "class", "form-control");
                __builder.AddAttribute(19, "id", "apiSecret");
                __builder.AddAttribute(20, "value", BindConverter.FormatValue(pazarYeriModel.a_sifre));
                __builder.AddAttribute(21, "onchange", EventCallback.Factory.CreateBinder(this, __value => pazarYeriModel.a_sifre = __value, pazarYeriModel.a_sifre));
                __builder.SetUpdatesAttributeName("value");
                __builder.CloseElement();
                __builder.CloseElement();

                __builder.AddMarkupContent(22, "\r\n            ");
                __builder.OpenElement(23, "div");
                __builder.AddAttribute(24, "class", "mb-3");
                __builder.AddMarkupContent(25, "<label for=\"cariId\" class=\"form-label fw-bold\">Cari ID *</label>\r\n                ");
                __builder.OpenElement(26, "input");
                __builder.AddAttribute(27, "type", "text");
                __builder.AddAttribute(28, "class", "form-control");
                __builder.AddAttribute(29, "id", "cariId");
                __builder.AddAttribute(30, "value", BindConverter.FormatValue(pazarYeriModel.a_token));
                __builder.AddAttribute(31, "onchange", EventCallback.Factory.CreateBinder(this, __value => pazarYeriModel.a_token = __value, pazarYeriModel.a_token));
                __builder.SetUpdatesAttributeName("value");
                __builder.CloseElement();
                __builder.CloseElement();

                __builder.AddMarkupContent(32, "\r\n            ");
                __builder.OpenElement(33, "div");
                __builder.AddAttribute(34, "class", "mb-3");
                __builder.OpenElement(35, "label");
                __builder.AddAttribute(36, "for", "belgeTuru");
                __builder.AddAttribute(37, "class", "form-label fw-bold");
                __builder.AddContent(38, Localizer["belgeturu"]);
                __builder.CloseElement();
                __builder.AddMarkupContent(39, "\r\n                ");
                __builder.OpenElement(40, "select");
                __builder.AddAttribute(41, "class", "form-select");
                __builder.AddAttribute(42, "id", "belgeTuru");
                // a_btur is an int?, and the binder parses the chosen option's string value.
                // Choosing the option labeled by the siparis key stores 33, and choosing the one
                // labeled by fatura stores 10.
                __builder.AddAttribute(43, "value", BindConverter.FormatValue(pazarYeriModel.a_btur));
                __builder.AddAttribute(44, "onchange", EventCallback.Factory.CreateBinder<int?>(this, __value => pazarYeriModel.a_btur = __value, pazarYeriModel.a_btur));
                __builder.SetUpdatesAttributeName("value");

                __builder.OpenElement(45, "option");
                __builder.AddAttribute(46, "value", "33");
                __builder.AddContent(47, Localizer["siparis"]);
                __builder.CloseElement();

                __builder.AddMarkupContent(48, "\r\n                    ");

                __builder.OpenElement(49, "option");
                __builder.AddAttribute(50, "value", "10");
                __builder.AddContent(51, Localizer["fatura"]);
                __builder.CloseElement();

                __builder.CloseElement();
                __builder.CloseElement();

                __builder.AddMarkupContent(52, "\r\n            ");
                // Bank account picker, repeated in the fallback layout. Create<int?> wraps the
                // inferred setter so the ValueChanged parameter receives an EventCallback<int?>,
                // and the picked id is written into a_banka.
                __builder.OpenComponent<Client.Components.InputGroups.QUAVINEXModernPageSelectBoxInput<BankaHesapModel, FinansYonetimi.Banka.BankaHesapAra>>(53);
                __builder.AddComponentParameter(54, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                __builder.AddComponentParameter(55, "Label", (string)Localizer["bankahesabi"]);
                __builder.AddComponentParameter(56, "InfoTooltip", (string)Localizer["tooltip_eticaret_eticaretayar_bankahesabi"]);
                __builder.AddComponentParameter(57, "Value", pazarYeriModel.a_banka);
                __builder.AddComponentParameter(58, "ValueChanged", EventCallback.Factory.Create<int?>(this, EventCallback.Factory.CreateInferred(this, __value => pazarYeriModel.a_banka = __value, pazarYeriModel.a_banka)));
                __builder.CloseComponent();
            }

            else if (this.pazarAdi == "IDEASOFT")
            {
                // IDEASOFT'a özel alanlar
                __builder.OpenElement(59, "div");
                __builder.AddAttribute(60, "class", "mb-3");
                // Second layout, beginning with a Sube picker on a_sube. Unlike the depot picker
                // below, it is given no data source by this page.
                __builder.OpenComponent<Client.Components.InputGroups.QUAVINEXModernPageSelectBoxInput<QUAVINEXModels.Models.Api.SubeModel, Client.Pages.SistemAraclari.SubeListesi>>(61);
                __builder.AddComponentParameter(62, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                __builder.AddComponentParameter(63, "Label", (string)Localizer["varsayilansube"]);
                __builder.AddComponentParameter(64, "InfoTooltip", (string)Localizer["tooltip_eticaret_eticaretayar_varsayilansube"]);
                __builder.AddComponentParameter(65, "GridColumns", Client.Components.Utilities.ModernSelectBoxGridColumns.Sube());
                __builder.AddComponentParameter(66, "Value", pazarYeriModel.a_sube);
                __builder.AddComponentParameter(67, "ValueChanged", EventCallback.Factory.Create<int?>(this, EventCallback.Factory.CreateInferred(this, __value => pazarYeriModel.a_sube = __value, pazarYeriModel.a_sube)));
                __builder.CloseComponent();
                __builder.CloseElement();

                __builder.AddMarkupContent(68, "\r\n            ");
                __builder.OpenElement(69, "div");
                __builder.AddAttribute(70, "class", "mb-3");
                __builder.OpenComponent<Client.Components.InputGroups.QUAVINEXModernPageSelectBoxInput<QUAVINEXModels.Models.Api.AmbarModel, Client.Pages.Stok.Depo.Depo>>(71);
                __builder.AddComponentParameter(72, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                __builder.AddComponentParameter(73, "Label", (string)Localizer["satisdeposu"]);
                __builder.AddComponentParameter(74, "InfoTooltip", (string)Localizer["tooltip_eticaret_eticaretayar_satisdeposu"]);
                __builder.AddComponentParameter(75, "GridColumns", Client.Components.Utilities.ModernSelectBoxGridColumns.Ambar());
                // The depot picker gets the shared _ambarDataSource, and the chosen id lands in
                // a_ambar.
                __builder.AddComponentParameter(76, "DevExtremeDataSource", _ambarDataSource);
                __builder.AddComponentParameter(77, "Value", pazarYeriModel.a_ambar);
                __builder.AddComponentParameter(78, "ValueChanged", EventCallback.Factory.Create<int?>(this, EventCallback.Factory.CreateInferred(this, __value => pazarYeriModel.a_ambar = __value, pazarYeriModel.a_ambar)));
                __builder.CloseComponent();
                __builder.CloseElement();

                __builder.AddMarkupContent(79, "\r\n            ");
                __builder.OpenElement(80, "div");
                __builder.AddAttribute(81, "class", "mb-3");
                __builder.OpenElement(82, "label");
                __builder.AddAttribute(83, "for", "belgeOnay");
                __builder.AddAttribute(84, "class", "form-label fw-bold");
                __builder.AddContent(85, Localizer["onaylibelge"]);
                __builder.CloseElement();
                __builder.AddMarkupContent(86, "\r\n                ");
                __builder.OpenElement(87, "div");
                __builder.AddAttribute(88, "class", "form-check form-switch");
                __builder.OpenElement(89, "input");
                __builder.AddAttribute(90, "class", "form-check-input");
                __builder.AddAttribute(91, "type", "checkbox");
                __builder.AddAttribute(92, "id", "belgeOnayi");
                // This layout's approved-document switch goes through BelgeOnayı, so it writes 1
                // or 0 into a_onay.
                __builder.AddAttribute(93, "checked", BindConverter.FormatValue(BelgeOnayı));
                __builder.AddAttribute(94, "onchange", EventCallback.Factory.CreateBinder(this, __value => BelgeOnayı = __value, BelgeOnayı));
                __builder.SetUpdatesAttributeName("checked");
                __builder.CloseElement();
                __builder.AddMarkupContent(95, "\r\n                    ");
                __builder.OpenElement(96, "label");
                __builder.AddAttribute(97, "class", "form-check-label");
                __builder.AddAttribute(98, "for", "belgeOnay");
                __builder.AddContent(99, Localizer["aktif"]);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.OpenElement(100, "div");
                __builder.AddAttribute(101, "class", "mb-3");
                __builder.AddMarkupContent(102, "<label for=\"magazaadi\" class=\"form-label fw-bold\">Mağaza Adı *</label>\r\n                ");
                __builder.OpenElement(103, "input");
                __builder.AddAttribute(104, "type", "text");
                __builder.AddAttribute(105, "class", "form-control");
                __builder.AddAttribute(106, "id", "magazaadi");
                // In this layout a_url holds the store name, a_kadi and a_sifre hold the client id
                // and secret, and a_token and a_refreshtoken are only displayed below.
                __builder.AddAttribute(107, "value", BindConverter.FormatValue(pazarYeriModel.a_url));
                __builder.AddAttribute(108, "onchange", EventCallback.Factory.CreateBinder(this, __value => pazarYeriModel.a_url = __value, pazarYeriModel.a_url));
                __builder.SetUpdatesAttributeName("value");
                __builder.CloseElement();
                __builder.CloseElement();

                __builder.AddMarkupContent(109, "\r\n            ");
                __builder.OpenElement(110, "div");
                __builder.AddAttribute(111, "class", "mb-3");
                __builder.AddMarkupContent(112, "<label for=\"clientid\" class=\"form-label fw-bold\">Client ID *</label>\r\n                ");
                __builder.OpenElement(113, "input");
                __builder.AddAttribute(114, "type", "text");
                __builder.AddAttribute(115, "class", "form-control");
                __builder.AddAttribute(116, "id", "clientid");
                __builder.AddAttribute(117, "value", BindConverter.FormatValue(pazarYeriModel.a_kadi));
                __builder.AddAttribute(118, "onchange", EventCallback.Factory.CreateBinder(this, __value => pazarYeriModel.a_kadi = __value, pazarYeriModel.a_kadi));
                __builder.SetUpdatesAttributeName("value");
                __builder.CloseElement();
                __builder.CloseElement();

                __builder.AddMarkupContent(119, "\r\n            ");
                __builder.OpenElement(120, "div");
                __builder.AddAttribute(121, "class", "mb-3");
                __builder.AddMarkupContent(122, "<label for=\"clientsecret\" class=\"form-label fw-bold\">Client Secret *</label>\r\n                ");
                __builder.OpenElement(123, "input");
                __builder.AddAttribute(124, "type", "text");
                __builder.AddAttribute(125, "class", "form-control");
                __builder.AddAttribute(126, "id", "clientsecret");
                __builder.AddAttribute(127, "value", BindConverter.FormatValue(pazarYeriModel.a_sifre));
                __builder.AddAttribute(128, "onchange", EventCallback.Factory.CreateBinder(this, __value => pazarYeriModel.a_sifre = __value, pazarYeriModel.a_sifre));
                __builder.SetUpdatesAttributeName("value");
                __builder.CloseElement();
                __builder.CloseElement();

                __builder.AddMarkupContent(129, "\r\n            ");
                __builder.OpenElement(130, "div");
                __builder.AddAttribute(131, "class", "mb-3");
                __builder.AddMarkupContent(132, "<label for=\"accesstoken\" class=\"form-label fw-bold\">Access Token *</label>\r\n                ");
                __builder.OpenElement(133, "input");
                __builder.AddAttribute(134, "type", "text");
                __builder.AddAttribute(135, "class", "form-control");
                // The access and refresh token inputs are disabled and have no onchange, so their
                // contents are display only and come from the loaded record alone.
                __builder.AddAttribute(136, "disabled");
                __builder.AddAttribute(137, "id", "accesstoken");
                __builder.AddAttribute(138, "value", pazarYeriModel.a_token);
                __builder.CloseElement();
                __builder.CloseElement();

                __builder.AddMarkupContent(139, "\r\n            ");
                __builder.OpenElement(140, "div");
                __builder.AddAttribute(141, "class", "mb-3");
                __builder.AddMarkupContent(142, "<label for=\"refreshtoken\" class=\"form-label fw-bold\">Refresh Token *</label>\r\n                ");
                __builder.OpenElement(143, "input");
                __builder.AddAttribute(144, "type", "text");
                __builder.AddAttribute(145, "class", "form-control");
                __builder.AddAttribute(146, "disabled");
                __builder.AddAttribute(147, "id", "refreshtoken");
                __builder.AddAttribute(148, "value", pazarYeriModel.a_refreshtoken);
                __builder.CloseElement();
                __builder.CloseElement();

                // A second form, placed inside the page form, posts to the server's OAuth2 route
                // in a new browser tab and carries token as the hidden userToken field. Its button
                // has no type attribute, which makes it a submit button in HTML, unlike the save
                // button below.
                __builder.OpenElement(149, "form");
                __builder.AddAttribute(150, "method", "post");
                __builder.AddAttribute(151, "action", "/oauth2/ideasoft");
                __builder.AddAttribute(152, "target", "_blank");
                __builder.OpenElement(153, "input");
                __builder.AddAttribute(154, "type", "hidden");
                __builder.AddAttribute(155, "name", "userToken");
                // When token is null, the renderer leaves out the value attribute, so the field is
                // posted with an empty value.
                __builder.AddAttribute(156, "value", token);
                __builder.CloseElement();
                __builder.AddMarkupContent(157, "\r\n                ");
                __builder.AddMarkupContent(158, "<button class=\"dxbl-btn dxbl-btn-primary dxbl-btn-standalone\">Oauth2 ile Giriş Yap</button>");
                __builder.CloseElement();
            }

            else if (pazarAdi == "JTSTK")
            {
                // Third layout: a_kadi is the API key and a_sifre the API password. They are
                // followed by the depot and Sube pickers and the document type select.
                __builder.OpenElement(159, "div");
                __builder.AddAttribute(160, "class", "mb-3");
                __builder.AddMarkupContent(161, "<label for=\"username\" class=\"form-label fw-bold\">Api Key</label>\r\n                ");
                __builder.OpenElement(162, "input");
                __builder.AddAttribute(163, "type", "text");
                __builder.AddAttribute(164, "class", "form-control");
                __builder.AddAttribute(165, "id", "username");
                __builder.AddAttribute(166, "placeholder", Localizer["apikeygiriniz"]);
                __builder.AddAttribute(167, "value", BindConverter.FormatValue(pazarYeriModel.a_kadi));
                __builder.AddAttribute(168, "onchange", EventCallback.Factory.CreateBinder(this, __value => pazarYeriModel.a_kadi = __value, pazarYeriModel.a_kadi));
                __builder.SetUpdatesAttributeName("value");
                __builder.CloseElement();
                __builder.CloseElement();

                __builder.OpenElement(169, "div");
                __builder.AddAttribute(170, "class", "mb-3");
                __builder.AddMarkupContent(171, "<label for=\"pas\" class=\"form-label fw-bold\">Api Password</label>\r\n                ");
                __builder.OpenElement(172, "input");
                // The password type masks the characters on screen only; the value is bound and
                // saved exactly like the text inputs.
                __builder.AddAttribute(173, "type", "password");
                __builder.AddAttribute(174, "class", "form-control");
                __builder.AddAttribute(175, "id", "pas");
                __builder.AddAttribute(176, "placeholder", Localizer["apisifregiriniz"]);
                __builder.AddAttribute(177, "value", BindConverter.FormatValue(pazarYeriModel.a_sifre));
                __builder.AddAttribute(178, "onchange", EventCallback.Factory.CreateBinder(this, __value => pazarYeriModel.a_sifre = __value, pazarYeriModel.a_sifre));
                __builder.SetUpdatesAttributeName("value");
                __builder.CloseElement();
                __builder.CloseElement();

                __builder.OpenElement(179, "div");
                __builder.AddAttribute(180, "class", "mb-3");
                // Same depot picker setup as in the second layout, again writing a_ambar.
                __builder.OpenComponent<Client.Components.InputGroups.QUAVINEXModernPageSelectBoxInput<QUAVINEXModels.Models.Api.AmbarModel, Client.Pages.Stok.Depo.Depo>>(181);
                __builder.AddComponentParameter(182, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                __builder.AddComponentParameter(183, "Label", (string)Localizer["satisdeposu"]);
                __builder.AddComponentParameter(184, "InfoTooltip", (string)Localizer["tooltip_eticaret_eticaretayar_satisdeposu"]);
                __builder.AddComponentParameter(185, "GridColumns", Client.Components.Utilities.ModernSelectBoxGridColumns.Ambar());
                __builder.AddComponentParameter(186, "DevExtremeDataSource", _ambarDataSource);
                __builder.AddComponentParameter(187, "Value", pazarYeriModel.a_ambar);
                __builder.AddComponentParameter(188, "ValueChanged", EventCallback.Factory.Create<int?>(this, EventCallback.Factory.CreateInferred(this, __value => pazarYeriModel.a_ambar = __value, pazarYeriModel.a_ambar)));
                __builder.CloseComponent();
                __builder.CloseElement();

                __builder.AddMarkupContent(189, "\r\n            ");
                __builder.OpenElement(190, "div");
                __builder.AddAttribute(191, "class", "mb-3");
                __builder.OpenComponent<Client.Components.InputGroups.QUAVINEXModernPageSelectBoxInput<QUAVINEXModels.Models.Api.SubeModel, Client.Pages.SistemAraclari.SubeListesi>>(192);
                __builder.AddComponentParameter(193, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                __builder.AddComponentParameter(194, "Label", (string)Localizer["varsayilansube"]);
                __builder.AddComponentParameter(195, "InfoTooltip", (string)Localizer["tooltip_eticaret_eticaretayar_varsayilansube"]);
                __builder.AddComponentParameter(196, "GridColumns", Client.Components.Utilities.ModernSelectBoxGridColumns.Sube());
                __builder.AddComponentParameter(197, "Value", pazarYeriModel.a_sube);
                __builder.AddComponentParameter(198, "ValueChanged", EventCallback.Factory.Create<int?>(this, EventCallback.Factory.CreateInferred(this, __value => pazarYeriModel.a_sube = __value, pazarYeriModel.a_sube)));
                __builder.CloseComponent();
                __builder.CloseElement();

                // Sipariş Belge Tür Seçimi
                __builder.AddMarkupContent(199, "\r\n            ");
                __builder.OpenElement(200, "div");
                __builder.AddAttribute(201, "class", "mb-3");
                __builder.OpenElement(202, "label");
                __builder.AddAttribute(203, "for", "belgeTuru");
                __builder.AddAttribute(204, "class", "form-label fw-bold");
                __builder.AddContent(205, Localizer["belgeturu"]);
                __builder.CloseElement();
                __builder.AddMarkupContent(206, "\r\n                ");
                // Same a_btur options and stored values as the first layout, 33 and 10.
                __builder.OpenElement(207, "select");
                __builder.AddAttribute(208, "class", "form-select");
                __builder.AddAttribute(209, "id", "belgeTuru");
                __builder.AddAttribute(210, "value", BindConverter.FormatValue(pazarYeriModel.a_btur));
                __builder.AddAttribute(211, "onchange", EventCallback.Factory.CreateBinder<int?>(this, __value => pazarYeriModel.a_btur = __value, pazarYeriModel.a_btur));
                __builder.SetUpdatesAttributeName("value");

                __builder.OpenElement(212, "option");
                __builder.AddAttribute(213, "value", "33");
                __builder.AddContent(214, Localizer["siparis"]);
                __builder.CloseElement();

                __builder.AddMarkupContent(215, "\r\n                    ");

                __builder.OpenElement(216, "option");
                __builder.AddAttribute(217, "value", "10");
                __builder.AddContent(218, Localizer["fatura"]);
                __builder.CloseElement();

                __builder.CloseElement();
                __builder.CloseElement();
            }
            else
            {
                // Fallback layout for every code not matched above, with its parts switched on and
                // off by further pazarAdi tests. The API key input bound to a_token is shown for
                // every code except the one tested here, which gets user name and password inputs
                // further down instead.
                if (pazarAdi != "POBOL")
                {
                    __builder.OpenElement(219, "div");
                    __builder.AddAttribute(220, "class", "mb-3");
                    __builder.AddMarkupContent(221, "<label for=\"apiKey\" class=\"form-label fw-bold\">API Key *</label>\r\n                    ");
                    __builder.OpenElement(222, "input");
                    __builder.AddAttribute(223, "type", "text");
                    __builder.AddAttribute(224, "class", "form-control");
                    __builder.AddAttribute(225, "id", "apiKey");
                    // In this layout the API key is stored in a_token, whereas the third layout
                    // keeps its API key in a_kadi.
                    __builder.AddAttribute(226, "value", BindConverter.FormatValue(pazarYeriModel.a_token));
                    __builder.AddAttribute(227, "onchange", EventCallback.Factory.CreateBinder(this, __value => pazarYeriModel.a_token = __value, pazarYeriModel.a_token));
                    __builder.SetUpdatesAttributeName("value");
                    __builder.CloseElement();
                    __builder.CloseElement();
                }

                // One code gets an extra key and password pair on a_kadi and a_sifre, on top of
                // the a_token key above. Further down it also gets its own Sube picker, automatic
                // transfer checkboxes and last-run information.
                if (pazarAdi == "TURPAK")
                {
                    __builder.OpenElement(228, "div");
                    __builder.AddAttribute(229, "class", "mb-3");
                    __builder.AddMarkupContent(230, "<label for=\"username\" class=\"form-label fw-bold\">Api Key</label>\r\n                    ");
                    __builder.OpenElement(231, "input");
                    __builder.AddAttribute(232, "type", "text");
                    __builder.AddAttribute(233, "class", "form-control");
                    __builder.AddAttribute(234, "id", "username");
                    __builder.AddAttribute(235, "placeholder", Localizer["apikeygiriniz"]);
                    __builder.AddAttribute(236, "value", BindConverter.FormatValue(pazarYeriModel.a_kadi));
                    __builder.AddAttribute(237, "onchange", EventCallback.Factory.CreateBinder(this, __value => pazarYeriModel.a_kadi = __value, pazarYeriModel.a_kadi));
                    __builder.SetUpdatesAttributeName("value");
                    __builder.CloseElement();
                    __builder.CloseElement();

                    __builder.OpenElement(238, "div");
                    __builder.AddAttribute(239, "class", "mb-3");
                    __builder.AddMarkupContent(240, "<label for=\"pas\" class=\"form-label fw-bold\">Api Password</label>\r\n                    ");
                    __builder.OpenElement(241, "input");
                    __builder.AddAttribute(242, "type", "password");
                    __builder.AddAttribute(243, "class", "form-control");
                    __builder.AddAttribute(244, "id", "pas");
                    __builder.AddAttribute(245, "placeholder", Localizer["apisifregiriniz"]);
                    __builder.AddAttribute(246, "value", BindConverter.FormatValue(pazarYeriModel.a_sifre));
                    __builder.AddAttribute(247, "onchange", EventCallback.Factory.CreateBinder(this, __value => pazarYeriModel.a_sifre = __value, pazarYeriModel.a_sifre));
                    __builder.SetUpdatesAttributeName("value");
                    __builder.CloseElement();
                    __builder.CloseElement();
                }

                // User name and password inputs on a_kadi and a_sifre, for the code that skips the
                // API key above.
                if (pazarAdi == "POBOL")
                {
                    __builder.OpenElement(248, "div");
                    __builder.AddAttribute(249, "class", "mb-3");
                    __builder.AddMarkupContent(250, "<label for=\"username\" class=\"form-label fw-bold\">UserName</label>\r\n                    ");
                    __builder.OpenElement(251, "input");
                    __builder.AddAttribute(252, "type", "text");
                    __builder.AddAttribute(253, "class", "form-control");
                    __builder.AddAttribute(254, "id", "username");
                    __builder.AddAttribute(255, "placeholder", Localizer["kullaniciadigiriniz"]);
                    __builder.AddAttribute(256, "value", BindConverter.FormatValue(pazarYeriModel.a_kadi));
                    __builder.AddAttribute(257, "onchange", EventCallback.Factory.CreateBinder(this, __value => pazarYeriModel.a_kadi = __value, pazarYeriModel.a_kadi));
                    __builder.SetUpdatesAttributeName("value");
                    __builder.CloseElement();
                    __builder.CloseElement();

                    __builder.OpenElement(258, "div");
                    __builder.AddAttribute(259, "class", "mb-3");
                    __builder.AddMarkupContent(260, "<label for=\"pas\" class=\"form-label fw-bold\">Password</label>\r\n                    ");
                    __builder.OpenElement(261, "input");
                    __builder.AddAttribute(262, "type", "password");
                    __builder.AddAttribute(263, "class", "form-control");
                    __builder.AddAttribute(264, "id", "pas");
                    __builder.AddAttribute(265, "placeholder", Localizer["sifregiriniz"]);
                    __builder.AddAttribute(266, "value", BindConverter.FormatValue(pazarYeriModel.a_sifre));
                    __builder.AddAttribute(267, "onchange", EventCallback.Factory.CreateBinder(this, __value => pazarYeriModel.a_sifre = __value, pazarYeriModel.a_sifre));
                    __builder.SetUpdatesAttributeName("value");
                    __builder.CloseElement();
                    __builder.CloseElement();
                }

                // Every fallback code edits a_url as the endpoint and always gets the depot, Sube
                // and bank account pickers that follow.
                __builder.OpenElement(268, "div");
                __builder.AddAttribute(269, "class", "mb-3");
                __builder.AddMarkupContent(270, "<label for=\"endPoint\" class=\"form-label fw-bold\">End Point *</label>\r\n                ");
                __builder.OpenElement(271, "input");
                __builder.AddAttribute(272, "type", "text");
                __builder.AddAttribute(273, "class", "form-control");
                __builder.AddAttribute(274, "id", "endPoint");
                __builder.AddAttribute(275, "placeholder", Localizer["magazanizinentegrasyonadresiniyaziniz"]);
                // The placeholder text comes from the localizer, so it follows the active culture
                // while the label above stays fixed.
                __builder.AddAttribute(276, "value", BindConverter.FormatValue(pazarYeriModel.a_url));
                __builder.AddAttribute(277, "onchange", EventCallback.Factory.CreateBinder(this, __value => pazarYeriModel.a_url = __value, pazarYeriModel.a_url));
                __builder.SetUpdatesAttributeName("value");
                __builder.CloseElement();
                __builder.CloseElement();

                __builder.AddMarkupContent(278, "\r\n            ");
                __builder.OpenElement(279, "div");
                __builder.AddAttribute(280, "class", "mb-3");
                __builder.OpenComponent<Client.Components.InputGroups.QUAVINEXModernPageSelectBoxInput<QUAVINEXModels.Models.Api.AmbarModel, Client.Pages.Stok.Depo.Depo>>(281);
                __builder.AddComponentParameter(282, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                __builder.AddComponentParameter(283, "Label", (string)Localizer["satisdeposu"]);
                __builder.AddComponentParameter(284, "InfoTooltip", (string)Localizer["tooltip_eticaret_eticaretayar_satisdeposu"]);
                __builder.AddComponentParameter(285, "GridColumns", Client.Components.Utilities.ModernSelectBoxGridColumns.Ambar());
                __builder.AddComponentParameter(286, "DevExtremeDataSource", _ambarDataSource);
                __builder.AddComponentParameter(287, "Value", pazarYeriModel.a_ambar);
                __builder.AddComponentParameter(288, "ValueChanged", EventCallback.Factory.Create<int?>(this, EventCallback.Factory.CreateInferred(this, __value => pazarYeriModel.a_ambar = __value, pazarYeriModel.a_ambar)));
                __builder.CloseComponent();
                __builder.CloseElement();

                __builder.AddMarkupContent(289, "\r\n            ");
                __builder.OpenElement(290, "div");
                __builder.AddAttribute(291, "class", "mb-3");
                __builder.OpenComponent<Client.Components.InputGroups.QUAVINEXModernPageSelectBoxInput<QUAVINEXModels.Models.Api.SubeModel, Client.Pages.SistemAraclari.SubeListesi>>(292);
                __builder.AddComponentParameter(293, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                __builder.AddComponentParameter(294, "Label", (string)Localizer["varsayilansube"]);
                __builder.AddComponentParameter(295, "InfoTooltip", (string)Localizer["tooltip_eticaret_eticaretayar_varsayilansube"]);
                __builder.AddComponentParameter(296, "GridColumns", Client.Components.Utilities.ModernSelectBoxGridColumns.Sube());
                __builder.AddComponentParameter(297, "Value", pazarYeriModel.a_sube);
                __builder.AddComponentParameter(298, "ValueChanged", EventCallback.Factory.Create<int?>(this, EventCallback.Factory.CreateInferred(this, __value => pazarYeriModel.a_sube = __value, pazarYeriModel.a_sube)));
                __builder.CloseComponent();
                __builder.CloseElement();

                __builder.AddMarkupContent(299, "\r\n            ");
                __builder.OpenElement(300, "div");
                __builder.AddAttribute(301, "class", "mb-3");
                __builder.OpenComponent<Client.Components.InputGroups.QUAVINEXModernPageSelectBoxInput<BankaHesapModel, FinansYonetimi.Banka.BankaHesapAra>>(302);
                __builder.AddComponentParameter(303, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                __builder.AddComponentParameter(304, "Label", (string)Localizer["bankahesabi"]);
                __builder.AddComponentParameter(305, "InfoTooltip", (string)Localizer["tooltip_eticaret_eticaretayar_bankahesabi"]);
                __builder.AddComponentParameter(306, "Value", pazarYeriModel.a_banka);
                __builder.AddComponentParameter(307, "ValueChanged", EventCallback.Factory.Create<int?>(this, EventCallback.Factory.CreateInferred(this, __value => pazarYeriModel.a_banka = __value, pazarYeriModel.a_banka)));
                __builder.CloseComponent();
                __builder.CloseElement();

                // The Cari picker is shown for every fallback code except the two tested here.
                // When it is hidden, a_cari keeps whatever the loaded record had, because nothing
                // here clears it.
                if (pazarAdi != "TURPAK" && pazarAdi != "TICIMAX")
                {
                    __builder.OpenElement(308, "div");
                    __builder.AddAttribute(309, "class", "mb-3");
                    // This is the _1 variant of the picker, with three type arguments and the
                    // _cariDataSource created at initialization; the picked id goes to a_cari.
                    __builder.OpenComponent<Client.Components.InputGroups.QUAVINEXModernPageSelectBoxInput_1<CariModel, CariListModel, FinansYonetimi.Cari.CariKart.Cari>>(310);
                    __builder.AddComponentParameter(311, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                    __builder.AddComponentParameter(312, "Label", (string)Localizer["varsayilancarihesabi"]);
                    __builder.AddComponentParameter(313, "InfoTooltip", (string)Localizer["tooltip_eticaret_eticaretayar_varsayilancarihesabi"]);
                    __builder.AddComponentParameter(314, "PopupModelIsTModel", false);
                    __builder.AddComponentParameter(315, "GridColumns", Client.Components.Utilities.ModernSelectBoxGridColumns.Cari());
                    __builder.AddComponentParameter(316, "DevExtremeDataSource", _cariDataSource);
                    __builder.AddComponentParameter(317, "Value", pazarYeriModel.a_cari);
                    __builder.AddComponentParameter(318, "ValueChanged", EventCallback.Factory.Create<int?>(this, EventCallback.Factory.CreateInferred(this, __value => pazarYeriModel.a_cari = __value, pazarYeriModel.a_cari)));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                }
                // Extra fields for one code. Its Sube picker binds the same a_sube as the one
                // above, so the record holds one Sube value whichever of the two pickers sets it.
                if (pazarAdi == "TURPAK")
                {
                    // Turpak'a özel alanlar
                    __builder.OpenElement(319, "div");
                    __builder.AddAttribute(320, "class", "mb-3");
                    __builder.OpenComponent<Client.Components.InputGroups.QUAVINEXModernPageSelectBoxInput<QUAVINEXModels.Models.Api.SubeModel, Client.Pages.SistemAraclari.SubeListesi>>(321);
                    __builder.AddComponentParameter(322, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                    __builder.AddComponentParameter(323, "Label", (string)Localizer["varsayilansube"]);
                    __builder.AddComponentParameter(324, "InfoTooltip", (string)Localizer["tooltip_eticaret_eticaretayar_varsayilansube"]);
                    __builder.AddComponentParameter(325, "GridColumns", Client.Components.Utilities.ModernSelectBoxGridColumns.Sube());
                    __builder.AddComponentParameter(326, "Value", pazarYeriModel.a_sube);
                    __builder.AddComponentParameter(327, "ValueChanged", EventCallback.Factory.Create<int?>(this, EventCallback.Factory.CreateInferred(this, __value => pazarYeriModel.a_sube = __value, pazarYeriModel.a_sube)));
                    __builder.CloseComponent();
                    __builder.CloseElement();

                    // Otomatik Belge Aktarimi Checkbox'u
                    __builder.AddMarkupContent(328, "\r\n                ");
                    __builder.OpenElement(329, "div");
                    __builder.AddAttribute(330, "class", "mb-3");
                    // QUAVINEXCheckboxInput takes a bool value and callback, so these two
                    // checkboxes bind turpak_otomatik_belge and turpak_otomatik_aktarim directly,
                    // without the 1/0 mapping the switches use.
                    __builder.OpenComponent<Client.Components.InputGroups.QUAVINEXCheckboxInput>(331);
                    __builder.AddComponentParameter(332, "InfoTooltip", (string)Localizer["tooltip_eticaret_eticaretayar_otomatikbelgeaktarimi"]);
                    __builder.AddComponentParameter(333, "Label", (string)Localizer["otomatikbelgeaktarimi"]);
                    __builder.AddComponentParameter(334, "DivCssClass", "col-12");
                    __builder.AddComponentParameter(335, "CheckboxValue", pazarYeriModel.turpak_otomatik_belge);
                    __builder.AddComponentParameter(336, "CheckboxValueChanged", EventCallback.Factory.Create<bool>(this, EventCallback.Factory.CreateInferred(this, __value => pazarYeriModel.turpak_otomatik_belge = __value, pazarYeriModel.turpak_otomatik_belge)));
                    __builder.CloseComponent();
                    __builder.CloseElement();

                    // Otomatik Belge Fatura Aktarimi Checkbox'u
                    __builder.AddMarkupContent(337, "\r\n                ");
                    __builder.OpenElement(338, "div");
                    __builder.AddAttribute(339, "class", "mb-3");
                    __builder.OpenComponent<Client.Components.InputGroups.QUAVINEXCheckboxInput>(340);
                    __builder.AddComponentParameter(341, "InfoTooltip", (string)Localizer["tooltip_eticaret_eticaretayar_otomatikbelgefaturalandirma"]);
                    __builder.AddComponentParameter(342, "Label", (string)Localizer["otomatikbelgefaturalandirma"]);
                    __builder.AddComponentParameter(343, "DivCssClass", "col-12");
                    __builder.AddComponentParameter(344, "CheckboxValue", pazarYeriModel.turpak_otomatik_aktarim);
                    __builder.AddComponentParameter(345, "CheckboxValueChanged", EventCallback.Factory.Create<bool>(this, EventCallback.Factory.CreateInferred(this, __value => pazarYeriModel.turpak_otomatik_aktarim = __value, pazarYeriModel.turpak_otomatik_aktarim)));
                    __builder.CloseComponent();
                    __builder.CloseElement();

                    // The last-run fields appear only when the loaded record carries an emir
                    // object; both show values read from emir.
                    if (pazarYeriModel.emir != null)
                    {
                        __builder.OpenElement(346, "div");
                        __builder.AddAttribute(347, "class", "mb-3");
                        // a_pdate is nullable. When it is present it is formatted with the pattern
                        // dd.MM.yyyy HH:mm:ss, and when it is absent null is passed as the value.
                        global::__Blazor.Client.Pages.ETicaret.ETicaretAyar.TypeInference.CreateQUAVINEXInput_0(__builder, 348, 349, (string)Localizer["tooltip_eticaret_eticaretayar_ensonfaturaaktarimzamani"], 350, Client.Components.Models.InputGroupType.String, 351, true, 352, (string)Localizer["ensonfaturaaktarimzamani"], 353, pazarYeriModel.emir.a_pdate?.ToString("dd.MM.yyyy HH:mm:ss"), 354, "align-items-center col-12 d-flex p-2");
                        __builder.CloseElement();

                        __builder.AddMarkupContent(355, "\r\n                    ");
                        __builder.OpenElement(356, "div");
                        __builder.AddAttribute(357, "class", "mb-3");
                        // Shows emir.a_ack as given, with the same arguments as the field above
                        // apart from the tooltip, label and value.
                        global::__Blazor.Client.Pages.ETicaret.ETicaretAyar.TypeInference.CreateQUAVINEXInput_1(__builder, 358, 359, (string)Localizer["tooltip_eticaret_eticaretayar_ensonfaturaaktarimsonucu"], 360, Client.Components.Models.InputGroupType.String, 361, true, 362, (string)Localizer["ensonfaturaaktarimsonucu"], 363, pazarYeriModel.emir.a_ack, 364, "align-items-center col-12 d-flex p-2");
                        __builder.CloseElement();
                    }
                }

                // Document type select on a_btur for every fallback code except the two tested
                // here. One of those uses a_btur for its stock matching select below, so the
                // meaning of a_btur depends on the code.
                if (pazarAdi != "POBOL" && pazarAdi != "TURPAK")
                {
                    __builder.OpenElement(365, "div");
                    __builder.AddAttribute(366, "class", "mb-3");
                    __builder.OpenElement(367, "label");
                    __builder.AddAttribute(368, "for", "belgeTuru");
                    __builder.AddAttribute(369, "class", "form-label fw-bold");
                    __builder.AddContent(370, Localizer["belgeturu"]);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(371, "\r\n                    ");
                    __builder.OpenElement(372, "select");
                    __builder.AddAttribute(373, "class", "form-select");
                    __builder.AddAttribute(374, "id", "belgeTuru");
                    __builder.AddAttribute(375, "value", BindConverter.FormatValue(pazarYeriModel.a_btur));
                    __builder.AddAttribute(376, "onchange", EventCallback.Factory.CreateBinder<int?>(this, __value => pazarYeriModel.a_btur = __value, pazarYeriModel.a_btur));
                    __builder.SetUpdatesAttributeName("value");

                    __builder.OpenElement(377, "option");
                    __builder.AddAttribute(378, "value", "33");
                    __builder.AddContent(379, Localizer["siparis"]);
                    __builder.CloseElement();

                    __builder.AddMarkupContent(380, "\r\n                        ");

                    __builder.OpenElement(381, "option");
                    __builder.AddAttribute(382, "value", "10");
                    __builder.AddContent(383, Localizer["fatura"]);
                    __builder.CloseElement();

                    __builder.CloseElement();
                    __builder.CloseElement();
                }

                // Stock transfer switch for the same set of codes. It binds SiparisAktarimi, so it
                // stores 1 or 0 in a_sipaktar.
                if (pazarAdi != "POBOL" && pazarAdi != "TURPAK")
                {
                    __builder.OpenElement(384, "div");
                    __builder.AddAttribute(385, "class", "mb-3");
                    __builder.OpenElement(386, "label");
                    __builder.AddAttribute(387, "for", "stokAktarimi");
                    __builder.AddAttribute(388, "class", "form-label fw-bold");
                    __builder.AddContent(389, Localizer["stokaktarimi"]);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(390, "\r\n                    ");
                    __builder.OpenElement(391, "div");
                    __builder.AddAttribute(392, "class", "form-check form-switch");
                    __builder.OpenElement(393, "input");
                    __builder.AddAttribute(394, "class", "form-check-input");
                    __builder.AddAttribute(395, "type", "checkbox");
                    __builder.AddAttribute(396, "id", "siparisAktarimi");
                    __builder.AddAttribute(397, "checked", BindConverter.FormatValue(SiparisAktarimi));
                    __builder.AddAttribute(398, "onchange", EventCallback.Factory.CreateBinder(this, __value => SiparisAktarimi = __value, SiparisAktarimi));
                    __builder.SetUpdatesAttributeName("checked");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(399, "\r\n                        ");
                    __builder.OpenElement(400, "label");
                    __builder.AddAttribute(401, "class", "form-check-label");
                    __builder.AddAttribute(402, "for", "stokAktarimi");
                    __builder.AddContent(403, Localizer["aktif"]);
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                }

                // For this code a_btur holds the stock matching mode. It is 1 for the option
                // labeled by kodileeslestir and 2 for the one labeled by barkodileeslestir, rather
                // than the 33 and 10 other layouts store there.
                if (pazarAdi == "POBOL")
                {
                    __builder.OpenElement(404, "div");
                    __builder.AddAttribute(405, "class", "mb-3");
                    __builder.OpenElement(406, "label");
                    __builder.AddAttribute(407, "for", "stokaktarım");
                    __builder.AddAttribute(408, "class", "form-label fw-bold");
                    __builder.AddContent(409, Localizer["stokaktarimi"]);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(410, "\r\n                    ");
                    __builder.OpenElement(411, "select");
                    __builder.AddAttribute(412, "class", "form-select");
                    __builder.AddAttribute(413, "id", "stokaktarım");
                    __builder.AddAttribute(414, "value", BindConverter.FormatValue(pazarYeriModel.a_btur));
                    __builder.AddAttribute(415, "onchange", EventCallback.Factory.CreateBinder<int?>(this, __value => pazarYeriModel.a_btur = __value, pazarYeriModel.a_btur));
                    __builder.SetUpdatesAttributeName("value");

                    __builder.OpenElement(416, "option");
                    __builder.AddAttribute(417, "value", "1");
                    __builder.AddContent(418, Localizer["kodileeslestir"]);
                    __builder.CloseElement();

                    __builder.AddMarkupContent(419, "\r\n                        ");

                    __builder.OpenElement(420, "option");
                    __builder.AddAttribute(421, "value", "2");
                    __builder.AddContent(422, Localizer["barkodileeslestir"]);
                    __builder.CloseElement();

                    __builder.CloseElement();
                    __builder.CloseElement();
                }


                // Approved-document and integration-active switches for every fallback code except
                // the one tested here. The first goes through BelgeOnayı, and the second binds
                // a_akpas directly, without the 1/0 mapping.
                if (pazarAdi != "POBOL")
                {
                    __builder.OpenElement(423, "div");
                    __builder.AddAttribute(424, "class", "mb-3");
                    __builder.OpenElement(425, "label");
                    __builder.AddAttribute(426, "for", "belgeOnay");
                    __builder.AddAttribute(427, "class", "form-label fw-bold");
                    __builder.AddContent(428, Localizer["onaylibelge"]);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(429, "\r\n                    ");
                    __builder.OpenElement(430, "div");
                    __builder.AddAttribute(431, "class", "form-check form-switch");
                    __builder.OpenElement(432, "input");
                    __builder.AddAttribute(433, "class", "form-check-input");
                    __builder.AddAttribute(434, "type", "checkbox");
                    __builder.AddAttribute(435, "id", "belgeOnayi");
                    __builder.AddAttribute(436, "checked", BindConverter.FormatValue(BelgeOnayı));
                    __builder.AddAttribute(437, "onchange", EventCallback.Factory.CreateBinder(this, __value => BelgeOnayı = __value, BelgeOnayı));
                    __builder.SetUpdatesAttributeName("checked");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(438, "\r\n                        ");
                    __builder.OpenElement(439, "label");
                    __builder.AddAttribute(440, "class", "form-check-label");
                    __builder.AddAttribute(441, "for", "belgeOnay");
                    __builder.AddContent(442, Localizer["aktif"]);
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();

                    __builder.AddMarkupContent(443, "\r\n                ");
                    __builder.OpenElement(444, "div");
                    __builder.AddAttribute(445, "class", "mb-3");
                    __builder.OpenElement(446, "label");
                    __builder.AddAttribute(447, "for", "entegreaktif");
                    __builder.AddAttribute(448, "class", "form-label fw-bold");
                    __builder.AddContent(449, Localizer["entegrasyonaktif"]);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(450, "\r\n                    ");
                    __builder.OpenElement(451, "div");
                    __builder.AddAttribute(452, "class", "form-check form-switch");
                    __builder.OpenElement(453, "input");
                    __builder.AddAttribute(454, "class", "form-check-input");
                    __builder.AddAttribute(455, "type", "checkbox");
                    __builder.AddAttribute(456, "id", "entegreaktif");
                    // The checked attribute is paired with SetUpdatesAttributeName("checked")
                    // below, so a click updates a_akpas and the switch stays in step with the
                    // model.
                    __builder.AddAttribute(457, "checked", BindConverter.FormatValue(pazarYeriModel.a_akpas));
                    __builder.AddAttribute(458, "onchange", EventCallback.Factory.CreateBinder(this, __value => pazarYeriModel.a_akpas = __value, pazarYeriModel.a_akpas));
                    __builder.SetUpdatesAttributeName("checked");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(459, "\r\n                        ");
                    __builder.OpenElement(460, "label");
                    __builder.AddAttribute(461, "class", "form-check-label");
                    __builder.AddAttribute(462, "for", "entegreaktif");
                    __builder.AddContent(463, Localizer["aktif"]);
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
            }

            // Save button shared by all layouts. Its button type keeps it from submitting the
            // surrounding form, so a click only runs Kaydet.
            __builder.OpenElement(464, "button");
            __builder.AddAttribute(465, "type", "button");
            __builder.AddAttribute(466, "class", "btn btn-primary mt-10 form-control");
            // The callback's receiver is this component, so Blazor re-renders this page once
            // Kaydet's task finishes, and the new values appear.
            __builder.AddAttribute(467, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Kaydet));
            __builder.AddContent(468, Localizer["kaydet"]);
            __builder.CloseElement();



            __builder.CloseElement();
            __builder.CloseElement();

            __builder.AddMarkupContent(469, "\r\n\r\n");
            // Rendered after the form in every layout, so the captured reference exists for Kaydet
            // whichever layout is showing.
            __builder.OpenComponent<Client.Components.General.MessageBox>(470);
            // Runs when the component is attached and assigns MessageBox; until then, the
            // null-conditional calls in Kaydet show nothing.
            __builder.AddComponentReferenceCapture(471, (__value) => { MessageBox = (Client.Components.General.MessageBox)__value; });
            __builder.CloseComponent();
        }


        /// <summary>
        /// Set by the host; nothing in this class reads it.
        /// </summary>
        public Client.Components.Interface.ITabLayoutPage Parent { get; set; }

        /// <summary>
        /// Identity the host assigns to this tab instance; this class neither sets nor reads it.
        /// </summary>
        public Guid GUID { get; set; }

        /// <summary>
        /// Always true, and there is no setter, so the host cannot change it.
        /// </summary>
        public bool SinglePage
        {
            get { return true; }
        }
        /// <summary>
        /// FooterType and IgnoreFooterButtons keep their default values unless the host sets them;
        /// this class does not read them.
        /// </summary>
        public Client.Components.Models.TabPageFooterType FooterType { get; set; }
        public Client.Components.Models.TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        /// <summary>
        /// Passes through to _footerFragment, which starts as null until the host assigns a
        /// fragment.
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }

        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment = default;



        /// <summary>
        /// Set by the host; this class does not branch on it.
        /// </summary>
        public bool FromPopup { get; set; }

        /// <summary>
        /// Does no work when the page is disposed.
        /// </summary>
        public void Dispose()
        {

        }
    }
}
