/*
 * Shows a bank account card inside the tab layout and lets the user create, edit or delete one
 * account record, which it keeps in BankaHesap. OnCreatingPage runs first: it loads the bank
 * branch list, then loads the account named by an "id" page parameter, or fills defaults for a new
 * account. BuildRenderTree draws the header form, the tab strip and the tab panes. Every pane
 * receives the same BankaHesap instance. The footer fragment built in OnInitialized wires the
 * save, delete, record-info and close buttons. PageSelectBox_PopupSelectFunctions is shared with
 * the branch select box and one pane, and OnPopupItemSelected drains it.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Pages.FinansYonetimi.Components;
using Client.Pages.SatisDagitim.Components;
using Client.Pages.SistemAraclari;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;

namespace Client.Pages.FinansYonetimi.Banka.BankaHesap
{
    public class BankaHesapKarti : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Fixed markup for the bank image column, added as raw markup at sequence 4. The d-none
        /// d-lg-block classes hide it below the large breakpoint, so small screens show only the
        /// form column.
        /// </summary>
        private const string BankaImageMarkup =
            "<div class=\"col-lg-2 col-xl-auto align-items-start d-none d-lg-block\">" +
            "<div class=\"align-items-center d-flex mb-2\">" +
            "<div class=\"symbol symbol-100px symbol-lg-120px symbol-fixed position-relative img-thumbnail mt-3 ms-4\">" +
            "<img src=\"/assets/images/banka_kart_image.jpg\" alt=\"image\">" +
            "</div></div></div>";

        /// <summary>
        /// Base classes for every tab link. AddTabLink appends " active" only for the tab that
        /// starts selected.
        /// </summary>
        private const string TabLinkCssClass = "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0";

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
        /// This initial text is overwritten twice: with the localized title in OnInitialized, then
        /// with "Banka Hesap [ kod ]" in OnAfterRender.
        /// </summary>
        public string Title { get; set; } = "Banka Hesap Kartı";
        public string Id { get; set; } = "finansyonetimi_banka_bankahesapkarti";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Buttons;
        /// <summary>
        /// One list instance is handed to the branch select box and to the BankaHareketleri pane.
        /// Callbacks they add here are run and then removed by OnPopupItemSelected, or removed by
        /// ClearPopupSelectedFunctions.
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new();
        /// <summary>
        /// The record all inputs and panes bind to. OnCreatingPage swaps in a loaded instance and a
        /// successful delete swaps in a blank one. Panes get the reference as a parameter, so after
        /// a swap the next render hands them the new object.
        /// </summary>
        protected virtual BankaHesapModel BankaHesap { get; set; } = new BankaHesapModel();
        public List<SubeModel> seciliSubeler { get; set; } = new List<SubeModel>();
        protected MessageBox MessageBox { get; set; }
        protected ToastProvider Toast { get; set; }
        /// <summary>
        /// Each read sends a BankaGetList request; the render tree reads it once per render. The
        /// result replaces the cached banka field only when HTTP status is OK and DURUM matches the
        /// success message. Otherwise the last cached list is returned, or an empty list if nothing
        /// was cached yet.
        /// </summary>
        protected virtual List<BankaKartModel> Banka
        {
            get
            {
                var result = Api.Send<List<BankaKartModel>>(EndPoints.BankaGetList);

                if (result.Status == System.Net.HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı))
                    {
                        banka = result.Response?.ICERIK ?? [];
                    }
                }

                return banka ??= [];
            }
        }
        /// <summary>
        /// Holds branches of every bank, filled by OnCreatingPage; empty until that call succeeds.
        /// The branch combo filters it by the selected bank.
        /// </summary>
        protected virtual List<BankaSubeModel> BankaSubeList { get; set; } = new List<BankaSubeModel>();
        protected FirmaListPopup? selectCompany;
        private List<DovizResultModel>? dovizler;
        private List<BankaKartModel>? banka;
        /// <summary>
        /// Set through component reference capture during rendering, so it is null before the first
        /// render completes.
        /// </summary>
        protected KayitBilgisi KayitBilgisi;

        /// <summary>
        /// Draws the whole page by hand. Each helper call opens a region at its own outer sequence
        /// number, so the helper's inner numbers restart at 0 and stay stable between renders even
        /// though helpers are called many times.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card mb-2");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row mt-4");
            builder.AddMarkupContent(4, BankaImageMarkup);

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "col-md-10 col-sm-12 d-flex flex-column fs-7 m-5 mt-4 pe-10 gap-2");

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "align-items-center col-12 d-flex");
            // Code input with an F5 hotkey. The hotkey overwrites kod with a fresh value from
            // GetFirmaZmxLastKod, the same call OnCreatingPage uses for new records.
            AddTextInput(builder, 9, Localizer["tooltip_finans_banka_bankahesapkarti_kodu"], InputGroupType.Code, 30, Localizer["kodu"],
                BankaHesap.kod, value => BankaHesap.kod = value, () => BankaHesap.kod,
                new List<string>() { "F5" }, e => BankaHesap.kod = ApiManager.GetFirmaZmxLastKod(Api, 4, false));
            AddTextInput(builder, 10, Localizer["tooltip_finans_banka_bankahesapkarti_adi"], InputGroupType.Text, 30, Localizer["adi"],
                BankaHesap.adi, value => BankaHesap.adi = value, () => BankaHesap.adi);
            builder.CloseElement();

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "align-items-center col-12 d-flex");
            // Bank combo fed from the Banka property, which triggers a request on this render. It
            // shows adi and stores id into banka_id.
            AddComboBox(builder, 13, Localizer["tooltip_finans_banka_bankahesapkarti_banka"], Localizer["banka"],
                Banka, "adi", "id", "Banka Seçiniz", null,
                BankaHesap.banka_id, value => BankaHesap.banka_id = value, () => BankaHesap.banka_id);
            // Only branches of the chosen bank are offered. Example: with banka_id 3 only entries
            // whose banka_id is 3 appear. Changing the bank does not clear banka_sube_id.
            AddComboBox(builder, 14, Localizer["tooltip_finans_banka_bankahesapkarti_bankasubesi"], Localizer["bankasubesi"],
                BankaSubeList.Where(l => l.banka_id == BankaHesap.banka_id), "adi", "id", "Banka Şubesi Seçiniz", null,
                BankaHesap.banka_sube_id, value => BankaHesap.banka_sube_id = value, () => BankaHesap.banka_sube_id);
            builder.CloseElement();

            // IBAN input passes null tooltip and max length. AddTextInput then omits those
            // parameters, and the component keeps its own defaults for them.
            AddTextInput(builder, 15, null, InputGroupType.Iban, null, "İBAN",
                BankaHesap.iban, value => BankaHesap.iban = value, () => BankaHesap.iban);

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "align-items-center col-12 d-flex");
            AddTextInput(builder, 18, Localizer["tooltip_finans_banka_bankahesapkarti_hesapadi"], InputGroupType.Text, 30, Localizer["hesapadi"],
                BankaHesap.hesap_adi, value => BankaHesap.hesap_adi = value, () => BankaHesap.hesap_adi);
            AddTextInput(builder, 19, Localizer["tooltip_finans_banka_bankahesapkarti_hesapno"], InputGroupType.Text, 30, Localizer["hesapno"],
                BankaHesap.hesap_nosu, value => BankaHesap.hesap_nosu = value, () => BankaHesap.hesap_nosu);
            builder.CloseElement();

            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "align-items-center col-12 d-flex");
            // Company branch picker. PageFunctions receives the shared callback list, so a popup
            // selection made through the layout can reach this picker. The chosen value is written
            // back to sube_id through ValueChanged.
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<SubeModel, SubeTanimlari>>(22);
            builder.AddComponentParameter(23, "Label", (string)Localizer["baglioldugusube"]);
            builder.AddComponentParameter(24, "InfoTooltip", (string)Localizer["tooltip_finans_banka_bankahesapkarti_baglioldugusube"]);
            builder.AddComponentParameter(25, "HeaderText", (string)Localizer["baglioldugusube"]);
            builder.AddComponentParameter(26, "NullText", (string)Localizer["subeseciniz"]);
            builder.AddComponentParameter(27, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(28, "GridColumns", ModernSelectBoxGridColumns.Sube());
            builder.AddComponentParameter(29, "Value", BankaHesap.sube_id);
            builder.AddComponentParameter(30, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => BankaHesap.sube_id = value));
            builder.CloseComponent();
            // Status combo built from an inline dictionary: 1 shows "Aktif", 0 shows "Pasif".
            // Value is displayed and Key is stored in akpas. The null text is omitted and user
            // input is turned off with false.
            AddComboBox(builder, 31, Localizer["tooltip_finans_banka_bankahesapkarti_durum"], Localizer["durum"],
                new Dictionary<int, string>() { { 1, "Aktif" }, { 0, "Pasif" } }, "Value", "Key", null, false,
                BankaHesap.akpas, value => BankaHesap.akpas = value, () => BankaHesap.akpas);
            builder.CloseElement();

            // Closes the form column, the row and the top card opened at sequences 5, 2 and 0.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "card mb-0");
            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "mb-0");
            builder.OpenElement(36, "ul");
            builder.AddAttribute(37, "class", "nav nav-tabs flex-nowrap text-nowrap border-bottom-0");
            // Each target must equal a pane id passed to AddTabPane, because Bootstrap's tab
            // toggle finds the pane through the "#target" href. Only the first link and the first
            // pane start active.
            AddTabLink(builder, 38, "bankagenel", Localizer["genelbilgiler"], true);
            AddTabLink(builder, 39, "bankakredikartı", Localizer["kredikartioranlari"], false);
            AddTabLink(builder, 40, "bankahareketleri", Localizer["bankahareketleri"], false);
            AddTabLink(builder, 41, "bankadövizhareket", Localizer["dovizhareketleri"], false);
            AddTabLink(builder, 42, "bankamuhasebekodları", Localizer["muhasebekodlari"], false);
            AddTabLink(builder, 43, "bankahesapcekler", Localizer["muhasebealtcekler"], false);
            AddTabLink(builder, 44, "bankatahsil", Localizer["tahsilatteminatcs"], false);
            AddTabLink(builder, 45, "bankaposblokaj", Localizer["posblokaj"], false);
            AddTabLink(builder, 46, "bankaebanka", Localizer["ebanka"], false);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(47, "div");
            builder.AddAttribute(48, "class", "card mb-2 overflow-y-scroll");
            builder.AddAttribute(49, "style", "min-height: 68vh; height: 68vh;");
            builder.OpenElement(50, "div");
            builder.AddAttribute(51, "class", "tab-content");
            // Only the bank-movements pane is created with withPageFunctions true. It alone gets
            // this page and the shared popup callback list.
            AddTabPane<BankaHesapKarti_GenelBilgiler>(builder, 52, "bankagenel", true, false);
            // Kredi Kartı Sekmesi
            AddTabPane<BankaHesapKarti_KrediKartiOran>(builder, 53, "bankakredikartı", false, false);
            // Banka Hareketleri Sekmesi
            AddTabPane<BankaHesapKarti_BankaHareketleri>(builder, 54, "bankahareketleri", false, true);
            // Döviz Hareketleri Sekmesi
            AddTabPane<BankaHesapKarti_DovizHareketler>(builder, 55, "bankadövizhareket", false, false);
            // Muhasebe Kodları Sekmesi
            AddTabPane<BankaHesapKarti_MuhasebeKodlari>(builder, 56, "bankamuhasebekodları", false, false);
            // Üst Cekler Sekmesi
            AddTabPane<BankaHesapKarti_Cekler>(builder, 57, "bankahesapcekler", false, false);
            // Tahsilat Teminat Sekmesi
            AddTabPane<BankaHesapKarti_Tahsil>(builder, 58, "bankatahsil", false, false);
            // POS Blokaj Sekmesi
            AddTabPane<BankaHesapKarti_PosBlokaj>(builder, 59, "bankaposblokaj", false, false);
            // E-Banka Sekmesi
            AddTabPane<BankaHesapKarti_EBanka>(builder, 60, "bankaebanka", false, false);
            builder.CloseElement();
            builder.CloseElement();

            // The message box, toast, company popup and record-info component exist only once
            // rendered. For this reason the handlers reach Toast and KayitBilgisi with
            // null-conditional calls.
            builder.OpenComponent<MessageBox>(61);
            builder.AddComponentReferenceCapture(62, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();

            builder.OpenComponent<ToastProvider>(63);
            builder.AddComponentReferenceCapture(64, value => Toast = (ToastProvider)value);
            builder.CloseComponent();

            builder.OpenComponent<FirmaListPopup>(65);
            builder.AddComponentReferenceCapture(66, value => selectCompany = (FirmaListPopup)value);
            builder.CloseComponent();

            builder.OpenComponent<KayitBilgisi>(67);
            builder.AddComponentReferenceCapture(68, value => KayitBilgisi = (KayitBilgisi)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Adds one QUAVINEXInput&lt;string&gt; bound to a string property. Optional tooltip, max
        /// length, hotkeys and hotkey handler are emitted only when non-null; skipped sequence
        /// numbers inside the region are allowed. setValue becomes the ValueChanged callback, and
        /// valueExpression feeds the component's ValueExpression.
        /// </summary>
        private void AddTextInput(RenderTreeBuilder builder, int sequence, string? infoTooltip, InputGroupType groupType, int? maxLength, string label,
            string value, Action<string> setValue, Expression<Func<string>> valueExpression,
            List<string>? hotKeys = null, Action<Microsoft.AspNetCore.Components.Web.KeyboardEventArgs>? hotKeyClick = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<QUAVINEXInput<string>>(0);
            if (infoTooltip != null)
                builder.AddComponentParameter(1, "InfoTooltip", infoTooltip);
            builder.AddComponentParameter(2, "GroupType", groupType);
            if (maxLength != null)
                builder.AddComponentParameter(3, "MaxLength", maxLength);
            builder.AddComponentParameter(4, "Label", label);
            if (hotKeys != null)
                builder.AddComponentParameter(5, "HotKeys", hotKeys);
            if (hotKeyClick != null)
                builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.KeyboardEventArgs>(this, hotKeyClick));
            builder.AddComponentParameter(7, "Value", value);
            builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddComponentParameter(9, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Adds one ComboBoxInput over any data type with an int? value. textFieldName and
        /// valueFieldName name the member to display and the member to store. NullText is sent only
        /// when not null, and AllowUserInput only when it has a value, so passing null leaves
        /// either at the component default.
        /// </summary>
        private void AddComboBox<TData>(RenderTreeBuilder builder, int sequence, string infoTooltip, string label, IEnumerable<TData> data,
            string textFieldName, string valueFieldName, string? nullText, bool? allowUserInput,
            int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<ComboBoxInput<TData, int?>>(0);
            builder.AddComponentParameter(1, "InfoTooltip", infoTooltip);
            builder.AddComponentParameter(2, "Label", label);
            builder.AddComponentParameter(3, "Data", data);
            builder.AddComponentParameter(4, "TextFieldName", textFieldName);
            builder.AddComponentParameter(5, "ValueFieldName", valueFieldName);
            if (nullText != null)
                builder.AddComponentParameter(6, "NullText", nullText);
            if (allowUserInput.HasValue)
                builder.AddComponentParameter(7, "AllowUserInput", allowUserInput.Value);
            builder.AddComponentParameter(8, "Value", value);
            builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
            builder.AddComponentParameter(10, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Emits one list item with a tab anchor. Its href is "#" plus target, and its classes gain
        /// " active" when active is true.
        /// </summary>
        private void AddTabLink(RenderTreeBuilder builder, int sequence, string target, string text, bool active)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "li");
            builder.AddAttribute(1, "class", "nav-item");
            builder.OpenElement(2, "a");
            builder.AddAttribute(3, "class", active ? TabLinkCssClass + " active" : TabLinkCssClass);
            builder.AddAttribute(4, "data-bs-toggle", "tab");
            builder.AddAttribute(5, "href", "#" + target);
            builder.AddContent(6, text);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Emits one tab pane div and hosts TComponent in it, passing the current BankaHesap. When
        /// withPageFunctions is true it also passes this page as ITabLayoutPage and the shared
        /// popup callback list. The target component must accept these parameter names, or Blazor
        /// rejects the parameters at render.
        /// </summary>
        private void AddTabPane<TComponent>(RenderTreeBuilder builder, int sequence, string paneId, bool active, bool withPageFunctions)
            where TComponent : IComponent
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", active ? "tab-pane fade show active" : "tab-pane fade");
            builder.AddAttribute(2, "id", paneId);
            builder.AddAttribute(3, "role", "tabpanel");
            builder.AddAttribute(4, "aria-labelledby", paneId);
            builder.OpenComponent<TComponent>(5);
            builder.AddComponentParameter(6, "BankaHesap", BankaHesap);
            if (withPageFunctions)
            {
                builder.AddComponentParameter(7, "page", (ITabLayoutPage)this);
                builder.AddComponentParameter(8, "PageSelectBox_PopupSelectFunctions", PageSelectBox_PopupSelectFunctions);
            }
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Called by the tab layout while the page is being created, before the account is shown.
        /// Api.Send calls here are not awaited, so the branch list and the record are assigned in
        /// order on the same call.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            var subeler = Api.Send<List<BankaSubeModel>>(EndPoints.GetBankaSubeList);

            if (subeler.Status == System.Net.HttpStatusCode.OK)
            {
                if (subeler.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı))
                {
                    // A success with null content still yields an empty list, so the branch combo
                    // filter never runs on null.
                    BankaSubeList = subeler.Response?.ICERIK ?? [];
                }
            }

            // When the parameters hold no "id" key, FirstOrDefault returns a default pair whose
            // Value is null, so id is null. The page then takes the new-record branch.
            var id = e.Parameters.FirstOrDefault(p => p.Key == "id").Value?.ToString();

            if (!string.IsNullOrEmpty(id))
            {
                var bankaHesap = Api.Send<BankaHesapModel>(EndPoints.BankaHesapGet, ("id", id));

                if (bankaHesap.Status == System.Net.HttpStatusCode.OK)
                {
                    if (bankaHesap.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı))
                    {
                        // If the server reports success but sends no content, a blank model
                        // replaces the current one instead of null. This keeps later reads like
                        // BankaHesap.kod from failing.
                        var response = bankaHesap.Response.ICERIK ?? new BankaHesapModel();
                        BankaHesap = response;
                    }
                }
            }
            else
            {
                // Defaults for a new record: status active (1), e-bank off (0), the localized
                // commercial-account type and a generated code. They are set on the model that
                // already exists, so the first render shows them.
                BankaHesap.akpas = 1;
                BankaHesap.ebanka = 0;
                BankaHesap.tur = Localizer["ticarihesap"];
                BankaHesap.kod = ApiManager.GetFirmaZmxLastKod(Api, 4, false);
            }
        }
        /// <summary>
        /// Builds the tab title from the current code, for example kod "B001" gives "Banka Hesap [
        /// B001 ]". The layout is asked to refresh this page only when that text differs from
        /// Title, so unchanged renders don't refresh it again.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            var text = $"Banka Hesap [ {BankaHesap.kod} ]";
            if (Title != text)
            {
                Title = text;

                TabPageLayout layout = TabPageManager.GetTabLayout();
                if (layout != null)
                    layout.RefreshPage(this);
            }

            base.OnAfterRender(firstRender);
        }
        /// <summary>
        /// Save handler wired to the footer's save button. Only null is rejected for the model,
        /// code and name, so empty strings pass this check. Whether to update or insert depends on
        /// an "id" key in PageParameters, not on any field of BankaHesap.
        /// </summary>
        protected virtual async Task ClickedSaveButton()
        {
            if (BankaHesap == null || BankaHesap.kod == null || BankaHesap.adi == null)
            {
                Toast?.ShowError(Localizer["bankakoduveadibosoalamaz"]);
                return;
            }

            var id = PageParameters.FirstOrDefault(p => p.Key == "id").Value?.ToString();

            if (!string.IsNullOrEmpty(id))
            {
                // Update reports success through DURUM alone; the bool content is not read. On
                // success it opens the search page and closes this tab, in that order.
                var cariKart = Api.Send<bool>(EndPoints.BankaHesapUpdate, BankaHesap);

                if (cariKart.Status == System.Net.HttpStatusCode.OK)
                {
                    if (cariKart.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı))
                    {
                        Toast?.ShowSuccess(Localizer["isleminizbasarilibirsekildegerceklestirildi"]);

                        var layout = TabPageManager.GetTabLayout();
                        if (layout == null) return;
                        await layout.OpenPage<BankaHesapAra>();
                        await layout.ClosePage(this);

                        return;
                    }
                }

                // Falls through here on any non-OK status or non-success DURUM. It shows the
                // server's MESAJ when present, otherwise a localized save-failure text.
                Toast?.ShowError(cariKart?.Response?.MESAJ ?? Localizer["kayitislemisirasindabirhataolustu"]);
            }
            else
            {
                // Insert follows the same success and failure flow as update. The returned int
                // content is not read.
                var cariKart = Api.Send<int>(EndPoints.BankaHesapInsert, BankaHesap);

                if (cariKart.Status == System.Net.HttpStatusCode.OK)
                {
                    if (cariKart.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı))
                    {
                        Toast?.ShowSuccess(Localizer["isleminizbasarilibirsekildegerceklestirildi"]);

                        var layout = TabPageManager.GetTabLayout();
                        if (layout == null) return;
                        await layout.OpenPage<BankaHesapAra>();
                        await layout.ClosePage(this);

                        return;
                    }
                }

                Toast?.ShowError(cariKart?.Response?.MESAJ ?? Localizer["kayitislemisirasindabirhataolustu"]);
            }
        }
        /// <summary>
        /// Delete handler wired to the footer's delete button. It runs the same null check on name
        /// and code as save. After that it does nothing unless the page was opened with an "id"
        /// parameter, so a new, unsaved record cannot be deleted.
        /// </summary>
        protected virtual async Task ClickedDeleteButton()
        {
            if (BankaHesap.adi == null || BankaHesap.kod == null)
            {
                Toast?.ShowError(Localizer["bankakoduveoradibosoalamaz"]);
                return;
            }

            var id = PageParameters.FirstOrDefault(p => p.Key == "id").Value?.ToString();

            if (!string.IsNullOrEmpty(id))
            {
                // Waits for the user's answer to the confirmation question. Only Yes sends the
                // delete request; No or any other result ends without change.
                var dialogResult = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru")!;

                switch (dialogResult)
                {
                    case DialogResult.No:
                        break;

                    case DialogResult.Yes:
                        var bankaKart = Api.Send<bool>(EndPoints.BankaHesapDelete, ("id", id));

                        if (bankaKart.Status == System.Net.HttpStatusCode.OK)
                        {
                            if (bankaKart.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı))
                            {
                                // Deletion counts as done only when HTTP is OK, DURUM is success
                                // and the returned bool is true. Any other outcome drops through
                                // to the error toast below.
                                if (bankaKart.Response?.ICERIK ?? false)
                                {
                                    // Clears the model and the page parameters, then re-renders. A
                                    // later save on this page would then take the insert path.
                                    BankaHesap = new BankaHesapModel();
                                    PageParameters = new Dictionary<string, object>();
                                    await InvokeAsync(StateHasChanged);

                                    Toast?.ShowSuccess(Localizer["silmeislemibasariylatamamlandi"]);


                                    var layout = TabPageManager.GetTabLayout();
                                    if (layout == null) return;
                                    await layout.OpenPage<BankaHesapAra>(("id", BankaHesap?.id ?? 0));
                                    // Closes with true as the second argument, the same form
                                    // ClickedBackBotton uses. Save closes without it.
                                    await layout.ClosePage(this, true);

                                    return;
                                }
                            }
                        }

                        if (bankaKart.Response != null)
                            if (bankaKart.Response.MESAJ != null)
                                Toast?.ShowError(Localizer["silmeislemisirasindabirhataolustu"]);
                            else
                                Toast?.ShowError(Localizer["silmeislemisirasindabirhataolustu"]);
                        break;

                }
            }
        }
        /// <summary>
        /// Close button handler. It closes the tab without saving and does nothing when no tab
        /// layout is available.
        /// </summary>
        protected virtual async Task ClickedBackBotton()
        {
            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
                await layout.ClosePage(this, true);
        }

        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// Fixed to true for this page; the tab layout reads it through ITabLayoutPage.
        /// </summary>
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        /// <summary>
        /// Set from outside; save, delete and the footer read its "id" entry. Delete replaces it
        /// with an empty dictionary.
        /// </summary>
        public Dictionary<string, object> PageParameters { get; set; }
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        /// <summary>
        /// Backed by a field that OnInitialized fills. The layout renders it with its own context
        /// to draw this page's footer.
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
        public bool FromPopup { get; set; }
        /// <summary>
        /// Sets the localized title and builds the footer fragment once. The fragment runs at each
        /// footer render, so conditions inside it, like the record-info check, use the model
        /// current at that moment.
        /// </summary>
        protected override void OnInitialized()
        {
            Title = Localizer["bankahesapkarti"];

            _footerFragment = context => builder =>
            {
                var id = PageParameters.FirstOrDefault(p => p.Key == "id");

                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "col-3 d-flex mt-2 py-2 align-items-center");

                builder.OpenComponent<QuavinexTooltipButton>(2);
                // Parameter sequence numbers restart at 1 for each button; they only need to be
                // unique within a single component's parameters.
                builder.AddComponentParameter(1, "TooltipText", (string)Localizer["kaydet"]);
                builder.AddComponentParameter(2, "RenderStyle", ButtonRenderStyle.Primary);
                builder.AddComponentParameter(3, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(4, "IconCssClass", "fas fa-save fs-4");
                builder.AddComponentParameter(5, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, ClickedSaveButton));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(6);
                builder.AddComponentParameter(1, "TooltipText", (string)Localizer["sil"]);
                builder.AddComponentParameter(2, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(3, "IconCssClass", "fas fa-trash-alt fs-4");
                builder.AddComponentParameter(4, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, ClickedDeleteButton));
                builder.CloseComponent();

                // The record-info button appears only when the loaded record has a creating user,
                // which a new record built in OnCreatingPage does not set.
                if (BankaHesap.kayit_kullanici != null)
                {
                    builder.OpenComponent<QuavinexTooltipButton>(7);
                    builder.AddComponentParameter(1, "TooltipText", (string)Localizer["kayitbilgisi"]);
                    builder.AddComponentParameter(2, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    builder.AddComponentParameter(3, "IconCssClass", "fas fa-circle-info fs-4");
                    builder.AddComponentParameter(4, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () =>
                    {
                        // Passes the creating and modifying user, dates and times to the
                        // record-info component, which is reached only after it has been rendered.
                        KayitBilgisi?.Init(BankaHesap.kayit_kullanici, BankaHesap.degistiren_kullanici, BankaHesap.kayit_tarihi, BankaHesap.kayit_saati, BankaHesap.degistirilme_tarihi, BankaHesap.degistirilme_saati);
                    }));
                    builder.CloseComponent();
                }

                builder.OpenComponent<QuavinexTooltipButton>(16);
                builder.AddComponentParameter(1, "TooltipText", (string)Localizer["kapat"]);
                builder.AddComponentParameter(2, "RenderStyle", ButtonRenderStyle.Secondary);
                builder.AddComponentParameter(3, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(4, "IconCssClass", "fas fa-times fs-4");
                builder.AddComponentParameter(5, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, ClickedBackBotton));
                builder.CloseComponent();

                builder.CloseElement();
            };

            base.OnInitialized();
        }
        /// <summary>
        /// Present to meet IDisposable; the page holds nothing here that needs releasing.
        /// </summary>
        public void Dispose()
        {
        }
        /// <summary>
        /// Empties the shared callback list that the select box and pane also hold. The method has
        /// no await, so it completes synchronously.
        /// </summary>
        public async Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        /// <summary>
        /// Runs each registered callback in order, awaiting each before the next and passing the
        /// selected item as object. It then clears the list so a later popup starts with no
        /// callbacks. If a callback throws, the exception propagates and the clear is skipped.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            foreach (Func<object, Task> func in PageSelectBox_PopupSelectFunctions)
            {
                await func(data);
            }
            PageSelectBox_PopupSelectFunctions.Clear();
        }
    }
}
