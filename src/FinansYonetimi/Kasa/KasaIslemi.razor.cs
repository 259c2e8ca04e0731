/*
 * Shows and saves one kasa voucher inside a popup, with a form built by hand in BuildRenderTree. A
 * caller opens it through Init, which loads an existing record or builds a new one, loads the
 * expense list through MasrafGetir and then shows the popup. Input callbacks write straight into
 * the shared `item`, and the three currency handlers keep `mebla`, `doviz_kuru` and `doviz_tutari`
 * in step with each other. The footer buttons submit, copy the voucher to other companies, open a
 * receipt report or close the popup. Closing the popup runs Dispose, which resets the form state
 * and notifies the parent through onClose.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.BaseBussinesModels;
using QUAVINEXModels.Models.Printer;
using QUAVINEXModels.Models.Rapor;
using QUAVINEXModels.Utilities;
using Client.Components;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.InputGroups;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.Comps;
using Client.Pages.FinansYonetimi.Cari.CariKart;
using Client.Pages.FinansYonetimi.Kasa.KasaKart;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Fleck;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Runtime;

namespace Client.Pages.FinansYonetimi.Kasa;

public class KasaIslemi : ComponentBase
{
    /// <summary>
    /// Services come from Blazor dependency injection. `authProvider` is cast to
    /// CustomAuthStateProvider in several places to read UserFrm, so the registered provider must
    /// be of that type or the cast throws InvalidCastException.
    /// </summary>
    [Inject] private IJSRuntime JS { get; set; } = null!;
    [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = null!;
    [Inject] private PermissionManager permissionManager { get; set; } = null!;
    [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = null!;
    [Inject] private MessageBoxManager messageBoxManager { get; set; } = null!;
    [Inject] private AuthenticationStateProvider authProvider { get; set; } = null!;
    [Inject] private HttpClient HttpClient { get; set; } = null!;
    [Inject] private TabLayoutManager TabPageManager { get; set; } = null!;
    [Inject] private EnumService EnumService { get; set; } = null!;
    [Inject] private DateTimeService DateTimeService { get; set; } = null!;
    [Inject] private IJSRuntime JsRuntime { get; set; } = null!;
    [Inject] private AuthStateMonitorService AuthMonitor { get; set; } = null!;
    [Inject] private ParametreService parametreler { get; set; } = null!;
    [Inject] private NavigationManager Navigation { get; set; } = null!;
    [Inject] private ShortcutManager ShortcutManager { get; set; } = null!;
    [Inject] private ApiService Api { get; set; } = null!;
    [Inject] private LoadingManager LoadingManager { get; set; } = null!;
    [Inject] private IKTTheme KTTheme { get; set; } = null!;

    /// <summary>
    /// Compared with "Fatura" in DuzenlenebilirMi, so a host that passes "Fatura" keeps
    /// invoice-linked records editable.
    /// </summary>
    [Parameter] public string Yer { get; set; } = "";
    /// <summary>
    /// Invoked from Dispose after the popup closes, so the parent can refresh.
    /// </summary>
    [Parameter] public EventCallback onClose { get; set; }
    [Parameter] public ITabLayoutPage? CurrentPage { get; set; }
    /// <summary>
    /// Passed unchanged to every page select box in the body, so they can open their source pages.
    /// </summary>
    [Parameter] public List<Func<object, Task>>? PageSelectBox_PopupSelectFunctions { get; set; }

    /// <summary>
    /// These references are filled by the reference captures in BuildRenderTree. They stay null
    /// until the first render, which is why calls on Toast and KayitBilgisi use `?.`.
    /// </summary>
    protected MessageBox MessageBox = null!;
    protected ToastProvider Toast = null!;
    protected Client.Pages.SatisDagitim.Components.KayitBilgisi KayitBilgisi = null!;
    protected Popup KasaEkstrePopup = null!;
    protected Popup popup { get; set; } = null!;
    private Popup HeaderColumnSettingPopup { get; set; } = null!;
    private Client.Pages.SatisDagitim.Fatura.Raporlar.RaporComponent raporComponent { get; set; } = null!;
    private Client.Pages.Comps.SelectCompanyList SelectCompanyList { get; set; } = null!;
    protected int tur = 0;
    protected int KasaEkstrePopup_Siralama { get; set; }
    protected int KasaEkstrePopup_KasaId { get; set; }
    /// <summary>
    /// Null means a new record. It decides whether Submit inserts or updates, and it locks the
    /// cari, virman kasa and kasa pickers while editing.
    /// </summary>
    protected int? id;
    protected string aciklama = "";
    public string Id { get; set; } = "rapor_kasa_ekstre";
    public int reportId { get; set; } = 69;
    /// <summary>
    /// Filled by MasrafGetir with a placeholder entry (id -1) at index 0. Both masraf combos and
    /// the masraf yeri combo read from it.
    /// </summary>
    protected List<MasrafModel> masrafList { get; set; } = new List<MasrafModel>();
    /// <summary>
    /// The record every input binds to. Init replaces it with a loaded or newly built instance, and
    /// Dispose replaces it with an empty one.
    /// </summary>
    protected KasaIslemModel item { get; set; } = new();
    /// <summary>
    /// Result of GetMaxId. Its Adi is the popup header, and for a new record its Id becomes
    /// `item.tur`.
    /// </summary>
    protected MaxIdModel maxId { get; set; } = new();
    protected MuhasebeModel muhpln { get; set; } = new();
    /// <summary>
    /// Set by the kasa picker's Selecting event. Its audit fields decide whether the footer shows
    /// the record-info button and what that button displays.
    /// </summary>
    protected KasaModel kasa { get; set; } = new();
    /// <summary>
    /// Set only by the picker that appears when `tur` is 72.
    /// </summary>
    protected KasaModel virmanKasa { get; set; } = new();
    protected KasaEkstreRaporuRequest ekstreRaporuRequest { get; set; } = new();
    protected DateTime KasaEkstrePopup_BaslangicTarihi { get; set; } = DateTime.Now;
    protected DateTime KasaEkstrePopup_BitisTarihi { get; set; } = DateTime.Now;
    protected QUAVINEXSelectBoxInput<KasaModel> KasaSelectBoxInput { get; set; } = null!;
    protected bool DateInput_ReadOnly { get; set; }
    QuavinexSelectBoxGridDataSource<CariModel, CariListModel, Client.Pages.FinansYonetimi.Cari.CariKart.Cari> _cariDataSource = null!;
    protected bool Bno_IsFirstFocused;

    /// <summary>
    /// Returns true only when the record is tied to an invoice and the host's Yer is not "Fatura".
    /// The value is passed as ReadOnly, so true locks the inputs. Example: faturaya_bagli true with
    /// Yer "" gives true (locked); the same record with Yer "Fatura" gives false.
    /// </summary>
    private bool DuzenlenebilirMi
    {
        get
        {
            if (item.faturaya_bagli && Yer != "Fatura") return true;
            return false;
        }
    }

    /// <summary>
    /// The popup, toast, record-info and company-list components are emitted in order, and each
    /// one's instance is captured for later calls. Sequence numbers must stay unique constants for
    /// Blazor's diffing. The body fragment uses 5–216 and the footer uses 218–245, inside the same
    /// numbering, so any new element needs an unused number.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Popup>(0);
        builder.AddComponentParameter(1, "MinWidth", "70vw");
        builder.AddComponentParameter(2, "MinHeight", "40vh");
        // Closing the popup by any route runs Dispose, which clears the form and raises onClose.
        builder.AddComponentParameter(3, "Closed", EventCallback.Factory.Create<PopupClosedEventArgs>(this, e => Dispose()));
        // The popup's context argument is ignored. The private render methods are converted to
        // fragments, so each popup render rebuilds body and footer from the current `item`.
        builder.AddAttribute(4, "Body", (RenderFragment<IPopupElementInfo>)(context => RenderPopupBody));
        builder.AddAttribute(217, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => RenderPopupFooter));
        builder.AddComponentReferenceCapture(246, value => popup = (Popup)value);
        builder.CloseComponent();
        builder.AddMarkupContent(247, "\r\n\r\n\r\n\r\n\r\n");
        builder.OpenComponent<ToastProvider>(248);
        builder.AddComponentReferenceCapture(249, value => Toast = (ToastProvider)value);
        builder.CloseComponent();
        builder.AddMarkupContent(250, "\r\n");
        builder.OpenComponent<Client.Pages.SatisDagitim.Components.KayitBilgisi>(251);
        builder.AddComponentReferenceCapture(252, value => KayitBilgisi = (Client.Pages.SatisDagitim.Components.KayitBilgisi)value);
        builder.CloseComponent();
        builder.AddMarkupContent(253, "\r\n");
        builder.OpenComponent<Client.Pages.Comps.SelectCompanyList>(254);
        builder.AddComponentReferenceCapture(255, value => SelectCompanyList = (Client.Pages.Comps.SelectCompanyList)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Lays out a header and then three `w-100` columns. Which fields appear depends on `item.tur`,
    /// and most inputs take DuzenlenebilirMi as their ReadOnly flag.
    /// </summary>
    private void RenderPopupBody(RenderTreeBuilder builder)
    {
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "border-light flex-row h-100 mx-0 p-3");
        builder.AddAttribute(7, "style", "border-start-start-radius: 0px;");
        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "w-100 overflow-hidden");
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "row mx-0");
        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "col-12");
        builder.OpenElement(14, "span");
        builder.AddAttribute(15, "class", "bg-gray-300i bg-opacity-25 d-block fs-3 py-1 rounded-2 rounded-bottom-0 text-center w-100");
        // The header joins maxId.Adi with a localized suffix, so it stays empty until Init has
        // loaded maxId.
        builder.AddContent(16, maxId.Adi);
        builder.AddContent(17, " ");
        builder.AddContent(18, (string)Localizer["dekontu"]);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(19, "\r\n                    ");
        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "row mt-4 mx-2");
        builder.OpenElement(22, "div");
        builder.AddAttribute(23, "class", "d-flex flex-column-fluid flex-md-nowrap flex-wrap gap-0 gap-md-5");

        builder.OpenElement(24, "div");
        builder.AddAttribute(25, "class", "w-100");

        builder.OpenComponent<QUAVINEXInput<string>>(26);
        builder.AddComponentParameter(27, "InfoTooltip", (string)Localizer["tooltip_kasaislemi_islemno"]);
        builder.AddComponentParameter(28, "Type", InputGroupType.IslemNo);
        builder.AddComponentParameter(29, "Label", (string)Localizer["islemno"]);
        builder.AddComponentParameter(30, "ReadOnly", DuzenlenebilirMi);
        builder.AddComponentParameter(31, "DivCssClass", "align-items-center col-12 col-md-4 d-flex p-2");
        builder.AddComponentParameter(32, "ShortcutKeys", new List<string>() { "F5" });
        // F5 in the islem no field replaces `item.islem_no` with the value
        // ApiManager.GetPeriyotZmxLastKod returns for the current `tur`.
        builder.AddComponentParameter(33, "ShortcutKeyDown", EventCallback.Factory.Create<KeyboardEventArgs>(this, e =>
        {
            item.islem_no = ApiManager.GetPeriyotZmxLastKod(Api, item.tur, true);
        }));
        builder.AddComponentParameter(34, "Value", item.islem_no);
        builder.AddComponentParameter(35, "ValueChanged", EventCallback.Factory.Create<string>(this, __value => { item.islem_no = __value; }));
        builder.AddComponentParameter(36, "ValueExpression", (Expression<Func<string>>)(() => item.islem_no));
        builder.CloseComponent();

        // The cari picker appears only for tur 29 or 30. It writes `item.ref_id` and becomes
        // read-only once an existing record is loaded.
        if (item.tur == 29 || item.tur == 30)
        {
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput_1<CariModel, CariListModel, Client.Pages.FinansYonetimi.Cari.CariKart.Cari>>(37);
            builder.AddComponentParameter(38, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(39, "IsReadOnly", id.HasValue);
            builder.AddComponentParameter(40, "Label", (string)Localizer["cari"]);
            builder.AddComponentParameter(41, "InfoTooltip", (string)Localizer["tooltip_kasaislemi_carş"]);
            builder.AddComponentParameter(42, "HeaderText", (string)Localizer["cari"]);
            builder.AddComponentParameter(43, "PopupModelIsTModel", false);
            builder.AddComponentParameter(44, "GridColumns", ModernSelectBoxGridColumns.Cari());
            builder.AddComponentParameter(45, "DevExtremeDataSource", _cariDataSource);
            builder.AddComponentParameter(46, "Value", item.ref_id);
            builder.AddComponentParameter(47, "ValueChanged", EventCallback.Factory.Create<int?>(this, __value => { item.ref_id = __value; }));
            builder.CloseComponent();
        }

        // For tur 72 a second kasa picker writes the same `item.ref_id`. This tur does not overlap
        // 29 or 30, so at most one of the two ref_id pickers is rendered.
        if (item.tur == 72)
        {
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<KasaModel, Client.Pages.FinansYonetimi.Kasa.KasaKart.Kasa>>(48);
            builder.AddComponentParameter(49, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<KasaModel>>(this, e => { virmanKasa = e.Model; }));
            builder.AddComponentParameter(50, "IsReadOnly", id.HasValue);
            builder.AddComponentParameter(51, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(52, "Label", (string)Localizer["kasa"]);
            builder.AddComponentParameter(53, "InfoTooltip", (string)Localizer["tooltip_kasaislemi_virmankasa"]);
            builder.AddComponentParameter(54, "HeaderText", (string)Localizer["kasa"]);
            builder.AddComponentParameter(55, "GridColumns", ModernSelectBoxGridColumns.Kasa());
            builder.AddComponentParameter(56, "Value", item.ref_id);
            builder.AddComponentParameter(57, "ValueChanged", EventCallback.Factory.Create<int?>(this, __value => { item.ref_id = __value; }));
            builder.CloseComponent();
        }

        builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<SubeModel, Client.Pages.SistemAraclari.SubeTanimlari>>(58);
        builder.AddComponentParameter(59, "PageFunctions", PageSelectBox_PopupSelectFunctions);
        builder.AddComponentParameter(60, "IsReadOnly", DuzenlenebilirMi);
        builder.AddComponentParameter(61, "Label", (string)Localizer["islemsubesi"]);
        builder.AddComponentParameter(62, "InfoTooltip", (string)Localizer["tooltip_kasaislemi_islemsubesi"]);
        builder.AddComponentParameter(63, "HeaderText", (string)Localizer["islemsubesi"]);
        builder.AddComponentParameter(64, "NullText", (string)Localizer["subeseciniz"]);
        builder.AddComponentParameter(65, "GridColumns", ModernSelectBoxGridColumns.Sube());
        builder.AddComponentParameter(66, "Value", item.sube_id);
        builder.AddComponentParameter(67, "ValueChanged", EventCallback.Factory.Create<int?>(this, __value => { item.sube_id = __value; }));
        builder.CloseComponent();
        builder.AddMarkupContent(68, "\r\n\r\n                                ");

        // Changes go through TutarChanged instead of direct binding, so the foreign amount is
        // recomputed from the new amount.
        builder.OpenComponent<QUAVINEXInput<double?>>(69);
        builder.AddComponentParameter(70, "Type", InputGroupType.Decimal);
        builder.AddComponentParameter(71, "Label", (string)Localizer["tutar"]);
        builder.AddComponentParameter(72, "InfoTooltip", (string)Localizer["tooltip_kasaislemi_tutar"]);
        builder.AddComponentParameter(73, "Value", item.mebla);
        builder.AddComponentParameter(74, "ValueExpression", (Expression<Func<double?>>)(() => item.mebla));
        builder.AddComponentParameter(75, "ValueChanged", EventCallback.Factory.Create<double?>(this, val => { TutarChanged(val); }));
        builder.AddComponentParameter(76, "ReadOnly", DuzenlenebilirMi);
        builder.AddComponentParameter(77, "DivCssClass", "align-items-center col-12 col-md-4 d-flex p-2");
        builder.AddComponentParameter(78, "NullText", "0.00");
        builder.CloseComponent();
        builder.AddMarkupContent(79, "\r\n                                ");

        builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<ProjeModel, Client.Pages.ProjeYonetimi.List>>(80);
        builder.AddComponentParameter(81, "PageFunctions", PageSelectBox_PopupSelectFunctions);
        builder.AddComponentParameter(82, "Label", (string)Localizer["proje"]);
        builder.AddComponentParameter(83, "InfoTooltip", (string)Localizer["tooltip_kasaislemi_proje"]);
        builder.AddComponentParameter(84, "HeaderText", (string)Localizer["projesecimi"]);
        builder.AddComponentParameter(85, "NullText", (string)Localizer["projeseciniz"]);
        builder.AddComponentParameter(86, "DivCssClass", "align-items-center d-flex p-2");
        builder.AddComponentParameter(87, "IsReadOnly", DuzenlenebilirMi);
        builder.AddComponentParameter(88, "GridColumns", ModernSelectBoxGridColumns.Proje());
        builder.AddComponentParameter(89, "Value", item.proje);
        builder.AddComponentParameter(90, "ValueChanged", EventCallback.Factory.Create<int?>(this, __value => { item.proje = __value; }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(91, "\r\n                            ");

        builder.OpenElement(92, "div");
        builder.AddAttribute(93, "class", "w-100");

        builder.OpenComponent<QUAVINEXInput<string>>(94);
        builder.AddComponentParameter(95, "InfoTooltip", (string)Localizer["tooltip_kasaislemi_belgeno"]);
        builder.AddComponentParameter(96, "Type", InputGroupType.BelgeNo);
        builder.AddComponentParameter(97, "Label", (string)Localizer["belgeno"]);
        builder.AddComponentParameter(98, "ReadOnly", DuzenlenebilirMi);
        builder.AddComponentParameter(99, "DivCssClass", "align-items-center col-12 col-md-4 d-flex p-2");
        // A plain onfocus attribute on the component. It calls Bno_FirstFocus, which records the
        // first focus only.
        builder.AddAttribute(100, "onfocus", EventCallback.Factory.Create<FocusEventArgs>(this, Bno_FirstFocus));
        builder.AddComponentParameter(101, "Value", item.belge_no);
        builder.AddComponentParameter(102, "ValueChanged", EventCallback.Factory.Create<string>(this, __value => { item.belge_no = __value; }));
        builder.AddComponentParameter(103, "ValueExpression", (Expression<Func<string>>)(() => item.belge_no));
        builder.CloseComponent();

        // The taksit checkbox, bound to `item.yansitma`, appears only for tur 30.
        if (item.tur == 30)
        {
            builder.OpenComponent<QUAVINEXCheckboxInput>(104);
            builder.AddComponentParameter(105, "InfoTooltip", (string)Localizer["tooltip_kasaislemi_taksitodemeplaniniyansit"]);
            builder.AddComponentParameter(106, "Label", (string)Localizer["taksitodemeplaninayansit"]);
            builder.AddComponentParameter(107, "ReadOnly", DuzenlenebilirMi);
            builder.AddComponentParameter(108, "DivCssClass", "align-items-center col-12 col-md-4 d-flex p-2");
            builder.AddComponentParameter(109, "CheckboxValue", item.yansitma);
            builder.AddComponentParameter(110, "CheckboxValueChanged", EventCallback.Factory.Create<bool>(this, __value => { item.yansitma = __value; }));
            builder.CloseComponent();
        }

        builder.OpenComponent<QUAVINEXInput<string>>(111);
        builder.AddComponentParameter(112, "InfoTooltip", (string)Localizer["tooltip_kasaislemi_aciklama"]);
        builder.AddComponentParameter(113, "Type", InputGroupType.TextArea);
        // The description is capped at 50 characters by the input.
        builder.AddComponentParameter(114, "MaxLength", (int?)50);
        builder.AddComponentParameter(115, "Label", (string)Localizer["aciklama"]);
        builder.AddComponentParameter(116, "ReadOnly", DuzenlenebilirMi);
        builder.AddComponentParameter(117, "DivCssClass", "align-items-center col-12 col-md-4 d-flex p-2");
        builder.AddComponentParameter(118, "ShortcutKeys", new List<string>() { "F5" });
        // F5 copies the component's `aciklama` field into `item.aciklama`.
        builder.AddComponentParameter(119, "ShortcutKeyDown", EventCallback.Factory.Create<KeyboardEventArgs>(this, e => { item.aciklama = aciklama; }));
        builder.AddComponentParameter(120, "Value", item.aciklama);
        builder.AddComponentParameter(121, "ValueChanged", EventCallback.Factory.Create<string>(this, __value => { item.aciklama = __value; }));
        builder.AddComponentParameter(122, "ValueExpression", (Expression<Func<string>>)(() => item.aciklama));
        builder.CloseComponent();
        builder.AddMarkupContent(123, "\r\n                                ");

        builder.OpenComponent<QUAVINEXInput<double?>>(124);
        builder.AddComponentParameter(125, "InfoTooltip", (string)Localizer["tooltip_kasaislemi_dovizkur"]);
        builder.AddComponentParameter(126, "Type", InputGroupType.Decimal);
        builder.AddComponentParameter(127, "Label", (string)Localizer["dovizkur"]);
        builder.AddComponentParameter(128, "Value", item.doviz_kuru);
        builder.AddComponentParameter(129, "ValueChanged", EventCallback.Factory.Create<double?>(this, val => { DovizKurChanged(val); }));
        builder.AddComponentParameter(130, "ValueExpression", (Expression<Func<double?>>)(() => item.doviz_kuru));
        builder.AddComponentParameter(131, "ReadOnly", DuzenlenebilirMi);
        builder.AddComponentParameter(132, "DivCssClass", "align-items-center col-12 col-md-4 d-flex p-2");
        builder.CloseComponent();
        builder.AddMarkupContent(133, "\r\n                                ");

        builder.OpenComponent<QUAVINEXInput<double?>>(134);
        builder.AddComponentParameter(135, "InfoTooltip", (string)Localizer["tooltip_kasaislemi_doviztutar"]);
        builder.AddComponentParameter(136, "Type", InputGroupType.Decimal);
        builder.AddComponentParameter(137, "Label", (string)Localizer["doviztutar"]);
        builder.AddComponentParameter(138, "Value", item.doviz_tutari);
        builder.AddComponentParameter(139, "ValueChanged", EventCallback.Factory.Create<double?>(this, val => { DovizTutarChanged(val); }));
        builder.AddComponentParameter(140, "ValueExpression", (Expression<Func<double?>>)(() => item.doviz_tutari));
        builder.AddComponentParameter(141, "ReadOnly", DuzenlenebilirMi);
        builder.AddComponentParameter(142, "DivCssClass", "align-items-center col-12 col-md-4 d-flex p-2");
        builder.CloseComponent();

        // For any tur other than 30 the masraf merkezi combo appears here in the middle column.
        // For tur 30 it appears at the end of the right column instead, so exactly one copy is
        // ever rendered.
        if (item.tur != 30)
        {
            builder.OpenComponent<ComboBoxInput<MasrafModel, long?>>(143);
            builder.AddComponentParameter(144, "InfoTooltip", (string)Localizer["tooltip_kasaislemi_masrafmerkezi"]);
            builder.AddComponentParameter(145, "Label", "Masraf Merkezi");
            builder.AddComponentParameter(146, "TextFieldName", "adi");
            builder.AddComponentParameter(147, "ValueFieldName", "id");
            builder.AddComponentParameter(148, "Value", item.masraf_merkez_id);
            builder.AddComponentParameter(149, "ValueChanged", EventCallback.Factory.Create<long?>(this, (long? e) =>
            {
                item.masraf_merkez_id = e;
                // Choosing a centre also resets the place to that centre's first yer entry. It
                // falls back to 0 when the centre is not found or has no places. Example: picking
                // the placeholder (-1) sets masraf_yer_id to -1.
                item.masraf_yer_id = masrafList.Where(l => l.id == e).FirstOrDefault()?.yer_listesi.FirstOrDefault()?.id ?? 0;
            }));
            builder.AddComponentParameter(150, "ValueExpression", (Expression<Func<long?>>)(() => item.masraf_merkez_id));
            builder.AddComponentParameter(151, "Data", (IEnumerable<MasrafModel>)masrafList);
            builder.CloseComponent();
        }
        builder.CloseElement();
        builder.AddMarkupContent(152, "\r\n                            ");

        builder.OpenElement(153, "div");
        builder.AddAttribute(154, "class", "w-100");

        // Read on every render, so a change to the user's DegKasa flag shows up on the next
        // render.
        UserFrmModel? rol = ((CustomAuthStateProvider)authProvider).UserFrm;
        builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<KasaModel, Client.Pages.FinansYonetimi.Kasa.KasaKart.Kasa>>(155);
        builder.AddComponentParameter(156, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<KasaModel>>(this, e => { kasa = e.Model ?? new KasaModel(); }));
        // The kasa is locked while editing, or when the user's DegKasa is 0. A missing user form
        // leaves `rol?.DegKasa == 0` false, so the picker stays open for new records.
        builder.AddComponentParameter(157, "IsReadOnly", id.HasValue || rol?.DegKasa == 0);
        builder.AddComponentParameter(158, "PageFunctions", PageSelectBox_PopupSelectFunctions);
        builder.AddComponentParameter(159, "Label", (string)Localizer["kasa"]);
        builder.AddComponentParameter(160, "InfoTooltip", (string)Localizer["tooltip_kasaislemi_kasa"]);
        builder.AddComponentParameter(161, "HeaderText", (string)Localizer["kasa"]);
        builder.AddComponentParameter(162, "GridColumns", ModernSelectBoxGridColumns.Kasa());
        // The explanatory tooltip shows under the same DegKasa == 0 condition that locks the
        // picker.
        builder.AddComponentParameter(163, "TooltipForInput", (bool?)(((CustomAuthStateProvider)authProvider).UserFrm?.DegKasa == 0));
        builder.AddComponentParameter(164, "TooltipForInputText", "Kasa değiştirme yetkiniz bulunmamaktadır.");
        builder.AddComponentParameter(165, "Value", item.kasa_id);
        builder.AddComponentParameter(166, "ValueChanged", EventCallback.Factory.Create<int?>(this, __value => { item.kasa_id = __value; }));
        builder.CloseComponent();
        builder.AddMarkupContent(167, "\r\n\r\n                                ");

        builder.OpenComponent<QUAVINEXInput<DateTime?>>(168);
        builder.AddComponentParameter(169, "InfoTooltip", (string)Localizer["tooltip_kasaislemi_belgetarihi"]);
        builder.AddComponentParameter(170, "Type", InputGroupType.Date);
        builder.AddComponentParameter(171, "Mask", DateTimeMask.ShortDate);
        // Uses DateInput_ReadOnly, which Init computes from both DuzenlenebilirMi and the user's
        // DegTari, rather than DuzenlenebilirMi alone.
        builder.AddComponentParameter(172, "ReadOnly", DateInput_ReadOnly);
        builder.AddComponentParameter(173, "Label", (string)Localizer["belgetarihi"]);
        builder.AddComponentParameter(174, "DivCssClass", "align-items-center col-12 col-md-4 d-flex p-2");
        builder.AddComponentParameter(175, "Value", item.tarih);
        builder.AddComponentParameter(176, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, __value => { item.tarih = __value; }));
        builder.AddComponentParameter(177, "ValueExpression", (Expression<Func<DateTime?>>)(() => item.tarih));
        builder.CloseComponent();
        builder.AddMarkupContent(178, "\r\n                                ");

        builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<DovizResultModel, Client.Pages.SistemAraclari.DovizTanimlari>>(179);
        builder.AddComponentParameter(180, "PageFunctions", PageSelectBox_PopupSelectFunctions);
        builder.AddComponentParameter(181, "IsReadOnly", DuzenlenebilirMi);
        builder.AddComponentParameter(182, "Label", (string)Localizer["doviz"]);
        builder.AddComponentParameter(183, "InfoTooltip", (string)Localizer["tooltip_kasaislemi_doviz"]);
        builder.AddComponentParameter(184, "HeaderText", (string)Localizer["dovizturu"]);
        builder.AddComponentParameter(185, "NullText", (string)Localizer["dovizturu"]);
        // Selecting a currency resets the rate and the foreign amount through
        // DovizSelectboxSelected. ValueChanged separately stores `doviz_id`.
        builder.AddComponentParameter(186, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<DovizResultModel>>(this, DovizSelectboxSelected));
        builder.AddComponentParameter(187, "DivCssClass", "align-items-center col-12 d-flex p-2");
        builder.AddComponentParameter(188, "GridColumns", ModernSelectBoxGridColumns.Doviz());
        builder.AddComponentParameter(189, "Value", item.doviz_id);
        builder.AddComponentParameter(190, "ValueChanged", EventCallback.Factory.Create<int?>(this, __value => { item.doviz_id = __value; }));
        builder.CloseComponent();

        // The accounting-code picker appears only for tur 114 or 115. Its Selecting handler can
        // reject the choice and reset `hplan_id`.
        if (item.tur == 114 || item.tur == 115)
        {
            builder.OpenComponent<QuavinexModernSelectBoxInput<MuhasebeModel>>(191);
            builder.AddComponentParameter(192, "Label", (string)Localizer["muhasebekodu"]);
            builder.AddComponentParameter(193, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<MuhasebeModel>>(this, MuhasebeSelectBoxSelected));
            builder.AddComponentParameter(194, "InfoTooltip", (string)Localizer["tooltip_kasaislemi_muhasebekodu"]);
            builder.AddComponentParameter(195, "IsReadOnly", DuzenlenebilirMi);
            builder.AddComponentParameter(196, "DisplayTextExpression", (Expression<Func<MuhasebeModel, string>>)(e => e.a_adi + " - " + e.a_kod));
            builder.AddComponentParameter(197, "Value", item.hplan_id);
            builder.AddComponentParameter(198, "ValueChanged", EventCallback.Factory.Create<int?>(this, __value => { item.hplan_id = __value; }));
            builder.CloseComponent();
        }

        builder.OpenComponent<ComboBoxInput<MasrafYerModel, long?>>(199);
        builder.AddComponentParameter(200, "InfoTooltip", (string)Localizer["tooltip_kasaislemi_masrafyeri"]);
        builder.AddComponentParameter(201, "Label", (string)Localizer["masrafyeri"]);
        builder.AddComponentParameter(202, "TextFieldName", "adi");
        builder.AddComponentParameter(203, "ValueFieldName", "id");
        // The place list is the `yer_listesi` of the currently chosen centre, or empty when no
        // centre matches, so it follows the centre combo on each render.
        builder.AddComponentParameter(204, "Data", (IEnumerable<MasrafYerModel>)(masrafList.Where(l => l.id == item.masraf_merkez_id).FirstOrDefault()?.yer_listesi ?? new List<MasrafYerModel>()));
        builder.AddComponentParameter(205, "Value", item.masraf_yer_id);
        builder.AddComponentParameter(206, "ValueChanged", EventCallback.Factory.Create<long?>(this, __value => { item.masraf_yer_id = __value; }));
        builder.AddComponentParameter(207, "ValueExpression", (Expression<Func<long?>>)(() => item.masraf_yer_id));
        builder.CloseComponent();

        // The tur 30 copy of the masraf merkezi combo. It uses the same reset rule for the place
        // as the middle-column copy.
        if (item.tur == 30)
        {
            builder.OpenComponent<ComboBoxInput<MasrafModel, long?>>(208);
            builder.AddComponentParameter(209, "InfoTooltip", (string)Localizer["tooltip_kasaislemi_masrafmerkezi"]);
            builder.AddComponentParameter(210, "Label", (string)Localizer["masrafmerkezi"]);
            builder.AddComponentParameter(211, "TextFieldName", "adi");
            builder.AddComponentParameter(212, "ValueFieldName", "id");
            builder.AddComponentParameter(213, "Value", item.masraf_merkez_id);
            builder.AddComponentParameter(214, "ValueChanged", EventCallback.Factory.Create<long?>(this, (long? e) =>
            {
                item.masraf_merkez_id = e;
                item.masraf_yer_id = masrafList.Where(l => l.id == e).FirstOrDefault()?.yer_listesi.FirstOrDefault()?.id ?? 0;
            }));
            builder.AddComponentParameter(215, "ValueExpression", (Expression<Func<long?>>)(() => item.masraf_merkez_id));
            builder.AddComponentParameter(216, "Data", (IEnumerable<MasrafModel>)masrafList);
            builder.CloseComponent();
        }

        // The first close ends the right column. The next five unwind, in reverse order, the
        // wrapper divs opened at the top of the body, so the count must match any wrappers added
        // or removed above.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Shows the record-info button only when `kasa` carries a creating user. The save, copy,
    /// receipt and close buttons always show.
    /// </summary>
    private void RenderPopupFooter(RenderTreeBuilder builder)
    {
        if (kasa.kayit_kullanici.HasValue)
        {
            builder.OpenComponent<QuavinexTooltipButton>(218);
            builder.AddComponentParameter(219, "TooltipText", (string)Localizer["kayitbilgisi"]);
            builder.AddComponentParameter(220, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            builder.AddComponentParameter(221, "IconCssClass", "fas fa-circle-info fs-4");
            builder.AddComponentParameter(222, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                // Passes the audit fields of the selected `kasa`, not of `item`, to the
                // record-info component.
                KayitBilgisi?.Init(kasa.kayit_kullanici, kasa.degistiren_kullanici, kasa.kayit_tarihi, kasa.kayit_saati, kasa.degistirilme_tarihi, kasa.degistirilme_saati);
            }));
            builder.CloseComponent();
        }

        builder.OpenComponent<DxButton>(223);
        builder.AddComponentParameter(224, "RenderStyle", ButtonRenderStyle.Primary);
        builder.AddComponentParameter(225, "CssClass", "w-35px h-35px btn btn-light-success btn-sm me-2");
        builder.AddComponentParameter(226, "IconCssClass", "fas fa-save fs-4");
        // Submit returns void, so the click handler only starts it. Results are reported through
        // toasts.
        builder.AddComponentParameter(227, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => { Submit(); }));
        builder.CloseComponent();
        builder.AddMarkupContent(228, "\r\n\r\n        ");

        builder.OpenComponent<QuavinexTooltipButton>(229);
        builder.AddComponentParameter(230, "TooltipText", (string)Localizer["yedekle"]);
        builder.AddComponentParameter(231, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
        builder.AddComponentParameter(232, "IconCssClass", "fas fa-copy fs-4");
        builder.AddComponentParameter(233, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Yedekle));
        builder.CloseComponent();
        builder.AddMarkupContent(234, "\r\n\r\n        ");

        builder.OpenComponent<QuavinexTooltipButton>(235);
        builder.AddComponentParameter(236, "TooltipText", (string)Localizer["makbuz"]);
        builder.AddComponentParameter(237, "CssClass", "w-35px h-35px btn btn-icon btn-light-info hover-elevate-up form-control me-2 p-2");
        builder.AddComponentParameter(238, "IconCssClass", "fas fa-file fs-4");
        // Uses the loaded record's id and tur. MakbuzYazdir does nothing when either is null, as
        // for a record that has not yet been saved.
        builder.AddComponentParameter(239, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => MakbuzYazdir(item.id, item.tur)));
        builder.CloseComponent();
        builder.AddMarkupContent(240, "\r\n\r\n        ");

        builder.OpenComponent<DxButton>(241);
        builder.AddComponentParameter(242, "RenderStyle", ButtonRenderStyle.Primary);
        builder.AddComponentParameter(243, "CssClass", "w-35px h-35px btn btn-light-danger btn-sm");
        builder.AddComponentParameter(244, "IconCssClass", "fas fa-times fs-4");
        builder.AddComponentParameter(245, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => popup?.Close()!));
        builder.CloseComponent();
    }

    /// <summary>
    /// The cari grid data source is built once per component instance and reused by every render of
    /// the tur 29/30 picker.
    /// </summary>
    protected override void OnInitialized()
    {
        _cariDataSource = modernSelectBoxGridDataSources.Cari();
    }

    /// <summary>
    /// The path depends on `tur` and `id`. With both set, it loads the existing record. With only
    /// `tur`, it builds a new record with defaults. With `tur` 0, it skips both loads and only
    /// refreshes the read-only flags and the expense list.
    /// </summary>
    public async Task Init(int tur, int? id, int? cari = null)
    {
        UserFrmModel? rol = ((CustomAuthStateProvider)authProvider).UserFrm;

        if (tur != 0 && id != null)
        {
            // Both paths fetch maxId first, because the header and, for new records, `item.tur`
            // depend on it. A failure returns before the popup is shown.
            RequestResultModel<MaxIdModel> maxidres = Api.Send<MaxIdModel>(EndPoints.GetMaxId, ("id", tur.ToString()), ("fp", "P"));

            // Success needs HTTP 200 and a DURUM equal to the success message. The same two-level
            // check is used for every call in this class.
            if (maxidres.Status == System.Net.HttpStatusCode.OK && maxidres.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                maxId = maxidres.Response.ICERIK!;
            else
            {
                Toast?.ShowError(maxidres.Response?.MESAJ ?? Localizer["belgeturugetirilirkenhataolustu"]);
                return;
            }

            // A failed record fetch only shows a toast and does not return. The read-only flags
            // and the expense list below still load, while the popup stays closed.
            RequestResultModel<KasaIslemModel> res = Api.Send<KasaIslemModel>(EndPoints.KasaIslemGet, ("id", id.ToString()!), ("tur", tur.ToString()));

            if (res.Status == System.Net.HttpStatusCode.OK && res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
            {
                item = res.Response.ICERIK ?? new KasaIslemModel();
                tur = maxId?.Id ?? 0;
                this.id = id;
                // State is refreshed before the popup is shown, so its body renders with the
                // loaded record.
                StateHasChanged();
                await popup?.Show()!;
            }
            else
                Toast?.ShowError(res.Response?.MESAJ ?? Localizer["belcegetirilirkenhataolustu"]);
        }
        else if (!id.HasValue && tur != 0)
        {
            RequestResultModel<MaxIdModel> maxidres = Api.Send<MaxIdModel>(EndPoints.GetMaxId, ("id", tur.ToString()), ("fp", "P"));

            if (maxidres.Status == System.Net.HttpStatusCode.OK && maxidres.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
            {
                maxId = maxidres.Response.ICERIK ?? new MaxIdModel();

                item = new KasaIslemModel();

                // A new record takes its tur from the maxId response, not directly from the
                // argument.
                this.item.tur = maxId.Id;
                tur = maxId.Id;
                this.id = null;

                item.mebla = 0;
                item.tarih = DateTime.Now;
                // The document number from the numbering service also seeds `belge_no`, so both
                // start out equal.
                item.islem_no = ApiManager.Numarator(Api, item.tur.ToString(), "P", null, null, null)!;
                item.belge_no = item.islem_no;
                // Kasa and branch default to the user's own, or 0 when there is no user form. The
                // currency starts at id 0 with rate 1 and foreign amount 0.
                item.kasa_id = rol?.KasaId ?? 0;
                item.sube_id = rol?.SubeId ?? 0;
                item.doviz_id = 0;
                item.doviz_kuru = 1;
                item.doviz_tutari = 0;

                // An optional `cari` preselects the reference, for example when the form is opened
                // from a customer.
                if (cari.HasValue) item.ref_id = cari.Value;

                StateHasChanged();
                await popup?.Show()!;
            }
            else
            {
                Toast?.ShowError(maxidres.Response?.MESAJ ?? Localizer["belgeturugetirilirkenhataolustu"]);
                return;
            }
        }

        // The date is locked when the record is locked. Otherwise it is editable only when the
        // user's DegTari is 1. Example: with no user form DegTari is null, so the date is
        // read-only.
        DateInput_ReadOnly = DuzenlenebilirMi;
        if (!DuzenlenebilirMi)
        {
            if (rol?.DegTari != 1)
                DateInput_ReadOnly = true;
            else
                DateInput_ReadOnly = false;
        }

        // When a kasa input reference is present, its ReadOnly is forced from the user's DegKasa:
        // anything but 1 locks it.
        if (KasaSelectBoxInput != null)
        {
            if (rol?.DegKasa != 1)
                KasaSelectBoxInput.ReadOnly = true;
            else
                KasaSelectBoxInput.ReadOnly = false;
        }

        // Runs after `item` is set, because MasrafGetir rewrites `item.masraf_merkez_id` and
        // `masraf_yer_id` to match entries in the loaded list.
        MasrafGetir();

        // Goes through InvokeAsync so the final render runs on the renderer's context after the
        // awaits above.
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Inserts when `id` is null and updates otherwise, sending the whole `item` in both cases. The
    /// popup closes only when the status is OK, DURUM is the success message and ICERIK is true.
    /// Otherwise an error toast shows the server message or a localized fallback.
    /// </summary>
    protected async void Submit()
    {
        UserFrmModel? rol = ((CustomAuthStateProvider)authProvider).UserFrm;

        if (!id.HasValue)
        {
            RequestResultModel<bool> res = Api.Send<bool>(EndPoints.KasaIslemInsert, item);

            if (res.Status == System.Net.HttpStatusCode.OK)
            {
                if (res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                {
                    // A successful response with ICERIK false still counts as a failure, and the
                    // popup stays open for another attempt.
                    if (!res.Response.ICERIK)
                    {
                        Toast?.ShowError(Localizer["isleminizgerceklestirilemedilutfentekrardeneyiniz"]);
                    }
                    else
                    {
                        popup?.Close();
                        Toast?.ShowSuccess(Localizer["islembasariylagerceklestirildi"]);

                        StateHasChanged();
                    }
                }
                else
                    Toast?.ShowError(res.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
            }
            else
                Toast?.ShowError(res.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
        }
        else
        {
            RequestResultModel<bool> res = Api.Send<bool>(EndPoints.KasaIslemUpdate, item);

            if (res.Status == System.Net.HttpStatusCode.OK)
            {
                if (res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                {
                    if (!res.Response.ICERIK)
                    {
                        Toast?.ShowError(Localizer["isleminizgerceklestirilemedilutfentekrardeneyiniz"]);
                    }
                    else
                    {
                        popup?.Close();
                        Toast?.ShowSuccess(Localizer["islembasariylagerceklestirildi"]);

                        StateHasChanged();
                    }
                }
                else
                    Toast?.ShowError(res.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
            }
            else
                Toast?.ShowError(res.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
        }
    }

    /// <summary>
    /// Sets the flag once, on the first focus of the belge no field after a non-blank islem no
    /// exists. It returns early when already set, when `item` is null, when tur is 0 or when
    /// islem_no is null. Dispose clears it for the next use.
    /// </summary>
    protected void Bno_FirstFocus(FocusEventArgs focus)
    {
        if (Bno_IsFirstFocused) return;
        if (item == null || item.tur == 0 || item.islem_no == null) return;
        if (item.islem_no.Trim() != "")
            Bno_IsFirstFocused = true;
    }

    /// <summary>
    /// A null selection is treated as an empty model. Entries whose a_tur is "A" are refused:
    /// `muhpln` and `hplan_id` are cleared and an error toast is shown. Any other entry is stored
    /// and its a_id becomes `hplan_id`.
    /// </summary>
    protected void MuhasebeSelectBoxSelected(SelectBoxSelectingEventArgs<MuhasebeModel> e)
    {
        e.Model ??= new MuhasebeModel();
        if (e.Model.a_tur == "A")
        {
            muhpln = new MuhasebeModel();
            item.hplan_id = 0;
            Toast?.ShowError(Localizer["anahesapmuhasebekoduolaraksecilemez"]);
            return;
        }
        muhpln = e.Model;
        item.hplan_id = e.Model.a_id;
    }

    /// <summary>
    /// The rate becomes the selected currency's mbsatis, or 1 when there is no model or no value. A
    /// null `mebla` makes the foreign amount null.
    /// </summary>
    protected void DovizSelectboxSelected(SelectBoxSelectingEventArgs<DovizResultModel> e)
    {
        item.doviz_kuru = e.Model?.mbsatis ?? 1;
        // Example: amount 300 at rate 30 gives a foreign amount of 10.
        item.doviz_tutari = item.mebla / item.doviz_kuru;
    }

    /// <summary>
    /// Sets the rate to the entered value and recomputes the amount as rate × foreign amount.
    /// Example: rate 30 with foreign amount 10 gives mebla 300. A cleared rate (null) makes mebla
    /// null.
    /// </summary>
    protected void DovizKurChanged(double? val)
    {
        item.doviz_kuru ??= 1;
        item.doviz_kuru = val;
        item.mebla = item.doviz_kuru * item.doviz_tutari;
        StateHasChanged();
    }

    /// <summary>
    /// A missing rate is first set to 1, so entering 10 with no rate gives mebla 10. Example: rate
    /// 2.5 with foreign amount 40 gives mebla 100.
    /// </summary>
    protected void DovizTutarChanged(double? val)
    {
        item.doviz_kuru ??= 1;
        item.doviz_tutari = val;
        item.mebla = val * item.doviz_kuru;
        StateHasChanged();
    }

    /// <summary>
    /// Works in the opposite direction from the two handlers above: the foreign amount is derived
    /// from the amount. Example: mebla 150 at rate 1 gives 150. A null rate gives a null foreign
    /// amount.
    /// </summary>
    protected void TutarChanged(double? val)
    {
        item.mebla = val;
        item.doviz_tutari = item.mebla / item.doviz_kuru;
    }

    /// <summary>
    /// Runs from the popup's Closed callback. It clears the focus flag and the record, then starts
    /// onClose without awaiting it when the parent has bound one.
    /// </summary>
    private void Dispose()
    {
        Bno_IsFirstFocused = false;
        item = new KasaIslemModel();
        if (onClose.HasDelegate)
            onClose.InvokeAsync();
    }

    /// <summary>
    /// Runs only when both arguments are set. It closes this popup and then opens the receipt
    /// report in a new tab with the component's `id`, the voucher id and tur, and report id 70.
    /// When there is no tab layout, the popup is still closed but no tab opens.
    /// </summary>
    protected virtual async Task MakbuzYazdir(int? fisId, int? fisTur)
    {
        if (fisId != null && fisTur != null)
        {
            popup?.Close();
            TabPageLayout? page = TabPageManager.GetTabLayout();
            if (page != null)
            {
                await page.OpenPage<Client.Pages.FinansYonetimi.Kasa.Raporlar.KasaMakbuzu>(
                    ("id", id),
                    ("fisId", fisId.Value),
                    ("fisTur", fisTur.Value),
                    ("rapor_id", 70));
            }
        }
    }

    /// <summary>
    /// Copies the voucher to each company the user picks. One request entry is built per
    /// selected database/company pair.
    /// </summary>
    protected virtual async Task Yedekle()
    {
        if (item is not null)
        {
            List<YedeklemeRequestModelWithTur> yedeklenecekTurler = new List<YedeklemeRequestModelWithTur>();

            // Only a list result from the company picker continues. Any other result ends the
            // method silently. An empty selection still sends an empty request.
            if (await SelectCompanyList?.Show()! is List<(int Database, int Company)?> result && result is not null)
            {
                // The loop variable `item` hides the field, so the voucher's id and tur are read
                // through `this.item`.
                foreach (var item in result)
                {
                    // Null entries in the picker's result are skipped.
                    if (!item.HasValue) continue;

                    yedeklenecekTurler.Add(new()
                    {
                        target_company = item.Value.Company,
                        resource_id = this.item.id,
                        resource_tur = this.item.tur,
                        target_database = item.Value.Database,
                    });
                }

                RequestResultModel<bool> res = Api.Send<bool>(EndPoints.KasaIslemYedekle, yedeklenecekTurler);

                if (res.Status == System.Net.HttpStatusCode.OK)
                {
                    if (res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                    {
                        // Only ICERIK true shows the success toast and returns. Every other
                        // outcome falls through to a single error toast that appends the server
                        // message.
                        if (res.Response?.ICERIK == true)
                        {
                            Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
                            return;
                        }
                    }
                }


                Toast?.ShowError($"{Localizer["islemtamamlanirkenhataolustu"]} {res.Response?.MESAJ}");
            }
        }
    }

    /// <summary>
    /// Loads the expense centres, puts a placeholder centre (id -1, with one place also id -1)
    /// first, and then normalizes `item`'s centre and place ids against the list.
    /// </summary>
    protected void MasrafGetir()
    {
        RequestResultModel<List<MasrafModel>> res = Api.Send<List<MasrafModel>>(EndPoints.GetMasrafList);
        if (res.Status == System.Net.HttpStatusCode.OK)
        {
            if (res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
            {
                masrafList = res.Response.ICERIK ?? new List<MasrafModel>();
                masrafList.Insert(0, new MasrafModel() { adi = "Hiçbiri", id = -1, kod = null, yer_listesi = new List<MasrafYerModel>() { new MasrafYerModel() { adi = "Hiçbiri", id = -1 } } });
                MasrafModel l = masrafList.First();
                // A null or 0 centre id maps to the placeholder. Any other id must exist in the
                // list, because First throws InvalidOperationException when nothing matches.
                if (item.masraf_merkez_id != null && item.masraf_merkez_id != 0)
                    l = masrafList.Where(l => l.id == item.masraf_merkez_id).First();
                item.masraf_merkez_id = l.id;
                MasrafYerModel l2 = new MasrafYerModel() { adi = "Hiçbiri", id = -1 };
                // The place is looked up inside the chosen centre under the same rule. Example:
                // centre 5 with place 0 keeps centre 5 and sets the place to -1. A new record with
                // both ids null ends with -1 and -1.
                if (item.masraf_yer_id != null && item.masraf_yer_id != 0)
                    l2 = masrafList.Where(l => l.id == item.masraf_merkez_id).First().yer_listesi.Where(l => l.id == item.masraf_yer_id).First();
                item.masraf_yer_id = l2.id;
                StateHasChanged();
            }
            else
                Toast?.ShowError(res.Response?.MESAJ ?? Localizer["masraflistesigetirilirkenbirhataolustu"]);
        }
        else
            Toast?.ShowError(res.Response?.MESAJ ?? Localizer["masraflistesigetirilirkenbirhataolustu"]);
    }
}
