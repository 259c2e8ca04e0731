/*
 * Renders the price section of a stock card editor as a Blazor component built in C# instead of
 * Razor markup, binding every input directly to fields of the Stok parameter model. OnInitialized
 * makes two blocking API calls to load the currency list and the withholding list. A list that
 * does not arrive with an OK status and a success marker stays empty. It then tells the parent
 * Stok page to close its loader. BuildRenderTree lays out five collapsible sections, and each
 * Render* method builds its section from shared helpers for labels, number and date inputs and
 * combo boxes. Edits flow back through ValueChanged callbacks that assign into Stok, and picking a
 * withholding entry also rewrites the withholding ratio text.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using QUAVINEXModels;
using Client.Components.Resources;
using Microsoft.Extensions.Localization;

namespace Client.Pages.Stok.StokKart;

/// <summary>
/// Derives straight from ComponentBase and overrides BuildRenderTree, so every element, attribute
/// and sequence number below is written by hand. Each helper wraps its output in a region so its
/// numbering can restart at 0 without colliding with the caller's.
/// </summary>
public class Stok_FiyatBilgisi : ComponentBase
{
    #region Inject

    /// <summary>
    /// Supplies every section title and column label by resource key. IStringLocalizer returns the
    /// key name itself when no translation exists, so a missing entry shows the raw key instead of
    /// failing.
    /// </summary>
    [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
    [Inject] private PermissionManager permissionManager { get; set; }
    [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

    [Inject] private MessageBoxManager messageBoxManager { get; set; }
    [Inject] private AuthenticationStateProvider authProvider { get; set; }
    [Inject] private HttpClient HttpClient { get; set; }
    [Inject] private TabLayoutManager TabPageManager { get; set; }
    [Inject] private EnumService EnumService { get; set; }
    [Inject] private DateTimeService DateTimeService { get; set; }
    [Inject] private IJSRuntime JsRuntime { get; set; }
    [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
    [Inject] private ParametreService parametreler { get; set; }


    [Inject] private NavigationManager Navigation { get; set; }
    [Inject] private ShortcutManager ShortcutManager { get; set; }
    /// <summary>
    /// Used in OnInitialized for both lookup requests; Send returns its result directly, so
    /// initialization waits for each call in turn.
    /// </summary>
    [Inject] private ApiService Api { get; set; }
    [Inject] private LoadingManager LoadingManager { get; set; }

    [Inject] private IKTTheme KTTheme { get; set; }

    #endregion

    #region PageField

    /// <summary>
    /// Feeds the two VAT rate combos. RenderTextComboBox uses the Value both as display text and as
    /// the bound value, so the integer keys are never stored. Choosing "18" writes the string "18"
    /// into _saKdvOran or _alKdvOran, and the keys only have to be distinct.
    /// </summary>
    private Dictionary<int, string> kdvOran = new()
    {
        { 0, "0" },
        { 1, "1" },
        { 2, "5" },
        { 3, "8" },
        { 4, "10" },
        { 5, "18" },
        { 6, "20" }
    };

    /// <summary>
    /// Feeds the two VAT included/excluded combos in the same way: the stored value is the letter
    /// itself, "D" or "H", written into a_kdvdh or a_akdvdh.
    /// </summary>
    private Dictionary<int, string> kdvDH = new()
    {
        { 0, "D" },
        { 1, "H" }
    };

    /// <summary>
    /// Stays null until OnInitialized assigns it; the Dovizler property guards every read.
    /// </summary>
    private List<DovizResultModel> dovizler;

    #endregion

    #region Parameter

    /// <summary>
    /// Every render method dereferences Stok without a null check, so the model must be non-null
    /// whenever the component renders. The default instance only covers the case where the parent
    /// omits the parameter.
    /// </summary>
    [Parameter] public StokModel? Stok { get; set; } = new();
    /// <summary>
    /// Must be supplied before initialization, because OnInitialized calls CloseLoader on it
    /// unconditionally.
    /// </summary>
    [Parameter] public Stok StokPage { get; set; }
    /// <summary>
    /// Lazily replaces a null backing list with an empty one, so the currency combos always receive
    /// a non-null Data sequence. The property is virtual, so a derived component can supply its own
    /// list.
    /// </summary>
    protected virtual List<DovizResultModel> Dovizler => dovizler ??= [];

    /// <summary>
    /// Starts as an empty list so the withholding combo has data even before OnInitialized fills
    /// it.
    /// </summary>
    protected List<TevkifatModel> TevkifatList { get; set; } = [];

    #endregion

    /// <summary>
    /// Loads the two lookup lists in a fixed order, currencies first and then withholding entries.
    /// A result is accepted only when the HTTP status is OK and DURUM equals the success message.
    /// Any other outcome leaves the list empty instead of throwing.
    /// </summary>
    protected override void OnInitialized()
    {
        var response1 = Api.Send<List<DovizResultModel>>(EndPoints.DovizGetInfos, null);
        if (response1.Status == HttpStatusCode.OK)
        {
            // An OK response whose DURUM is not the success message skips this assignment, leaves
            // dovizler null and falls through to the guard below.
            if (response1.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
            {
                dovizler = response1.Response?.ICERIK ?? [];
            }
        }

        // Covers both failure paths, a non-OK status and a non-success DURUM, so later renders see
        // an empty currency list, not null.
        if (dovizler is null)
            dovizler = [];

        var response2 = Api.Send<List<TevkifatModel>>(EndPoints.AzureTevkifatGetList, null);
        if (response2.Status == HttpStatusCode.OK)
        {
            if (response2.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
            {
                TevkifatList = response2.Response?.ICERIK ?? [];
            }
        }

        // The ?? [] above already turns a null ICERIK into an empty list; this guard keeps the
        // list non-null on every path.
        if (TevkifatList is null)
            TevkifatList = [];

        // Runs only after both lookups finish, so the parent's loading indicator stays visible
        // until the combo data is in place, whether or not the calls succeeded.
        StokPage.CloseLoader();

        base.OnInitialized();
    }

    protected override void OnAfterRender(bool firstRender)
    {
        base.OnAfterRender(firstRender);
    }
    /// <summary>
    /// Runs when the user picks a withholding entry. It multiplies the item's pay by ten and stores
    /// the text in a_tevora. The ratio field in RenderTevkifatOranlari is read-only, so this
    /// handler is the only place in the component that changes it.
    /// </summary>
    protected void TevkifatChanged(DevExpress.Blazor.SelectedDataItemChangedEventArgs<TevkifatModel> model)
    {
        Stok.a_tevora = (model.DataItem.pay * 10).ToString();
    }

    #region Render

    /// <summary>
    /// Builds five nested wrapper divs, then two rows. The first row holds the price info, costing,
    /// price policy and withholding sections, and the second holds the price list. Sequence numbers
    /// 0 to 19 are unique within this method. The five CloseElement calls at the end must stay
    /// matched to the five outer OpenElement calls, or the tree becomes unbalanced.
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
        builder.AddAttribute(10, "class", "d-flex flex-column flex-md-row gap-10");

        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "row w-100");
        // Each section method is passed as a RenderFragment, so it runs later with the child
        // component's own builder. Its sequence numbers are therefore independent of this
        // method's.
        RenderTreeContent(builder, 13, Localizer["fiyatbilgisi"], RenderFiyatBilgisi);
        RenderTreeContent(builder, 14, Localizer["maliyetlendirme"], RenderMaliyetlendirme);
        RenderTreeContent(builder, 15, Localizer["fiyatpolitikasi"], RenderFiyatPolitikasi);
        RenderTreeContent(builder, 16, Localizer["tevkifatoranlari"], RenderTevkifatOranlari);
        builder.CloseElement();

        builder.OpenElement(17, "div");
        builder.AddAttribute(18, "class", "row w-100");
        RenderTreeContent(builder, 19, Localizer["fiyatlistesi"], RenderFiyatListesi);
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Draws a header row of four column captions, then a sales row and a purchase row. Each row
    /// binds price, VAT included/excluded, VAT rate and currency, in the same column order as the
    /// header.
    /// </summary>
    private void RenderFiyatBilgisi(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "align-items-center d-flex p-2");
        // The empty col-2 label takes up the space of the row captions below, so the header
        // captions line up over their inputs.
        RenderLabel(builder, 2, "", "quavinex-default-input-text col-2");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "w-100 d-flex p-0 d-flex justify-content-around");
        RenderLabel(builder, 5, Localizer["fiyat"], "quavinex-default-input-text");
        RenderLabel(builder, 6, Localizer["kdvdahilharic"], "quavinex-default-input-text");
        RenderLabel(builder, 7, Localizer["kdvorani"], "quavinex-default-input-text");
        RenderLabel(builder, 8, Localizer["doviz"], "quavinex-default-input-text");
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "align-items-center d-flex p-2");
        RenderLabel(builder, 11, Localizer["satisbilgileri"], "quavinex-default-input-text col-2");
        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "w-100 d-flex p-0");
        // An empty string, unlike null, still sets the Label parameter, though the helper hides it
        // with d-none either way.
        RenderNumberInput(builder, 14, "", InputGroupType.Number, Stok.a_sfiyat, v => Stok.a_sfiyat = v, () => Stok.a_sfiyat);
        RenderTextComboBox(builder, 15, kdvDH, Stok.a_kdvdh, v => Stok.a_kdvdh = v, () => Stok.a_kdvdh);
        RenderTextComboBox(builder, 16, kdvOran, Stok._saKdvOran, v => Stok._saKdvOran = v, () => Stok._saKdvOran);
        RenderDovizComboBox(builder, 17, Stok._sfkurid, v => Stok._sfkurid = v, () => Stok._sfkurid);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(18, "div");
        builder.AddAttribute(19, "class", "align-items-center d-flex p-2");
        RenderLabel(builder, 20, Localizer["alisbilgileri"], "quavinex-default-input-text col-2");
        builder.OpenElement(21, "div");
        builder.AddAttribute(22, "class", "w-100 d-flex p-0");
        RenderNumberInput(builder, 23, "", InputGroupType.Number, Stok.a_afiyat, v => Stok.a_afiyat = v, () => Stok.a_afiyat);
        RenderTextComboBox(builder, 24, kdvDH, Stok.a_akdvdh, v => Stok.a_akdvdh = v, () => Stok.a_akdvdh);
        RenderTextComboBox(builder, 25, kdvOran, Stok._alKdvOran, v => Stok._alKdvOran = v, () => Stok._alKdvOran);
        RenderDovizComboBox(builder, 26, Stok._afkurid, v => Stok._afkurid = v, () => Stok._afkurid);
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Draws four costing rows, each pairing an editable amount with an editable date. The FIFO row
    /// passes a null label, so RenderNumberInput leaves the input's Label parameter at its default
    /// instead of setting it to an empty string.
    /// </summary>
    private void RenderMaliyetlendirme(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex align-items-center ");
        RenderLabel(builder, 2, "FIFO", "quavinex-default-input-text col-2");
        RenderNumberInput(builder, 3, null, InputGroupType.Number, Stok.a_mailkgilkc, v => Stok.a_mailkgilkc = v, () => Stok.a_mailkgilkc);
        RenderDateInput(builder, 4, Stok.a_mailkgilkctar, v => Stok.a_mailkgilkctar = v, () => Stok.a_mailkgilkctar);
        builder.CloseElement();

        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "d-flex align-items-center ");
        RenderLabel(builder, 7, Localizer["ortalamamaliyet"], "quavinex-default-input-text col-2");
        RenderNumberInput(builder, 8, null, InputGroupType.Number, Stok.a_maagort, v => Stok.a_maagort = v, () => Stok.a_maagort);
        RenderDateInput(builder, 9, Stok.a_maagorttar, v => Stok.a_maagorttar = v, () => Stok.a_maagorttar);
        builder.CloseElement();

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "d-flex align-items-center ");
        RenderLabel(builder, 12, Localizer["sonmaliyet"], "quavinex-default-input-text col-2");
        RenderNumberInput(builder, 13, "", InputGroupType.Number, Stok.a_sonmaliyet, v => Stok.a_sonmaliyet = v, () => Stok.a_sonmaliyet);
        RenderDateInput(builder, 14, Stok.a_masongilkctar, v => Stok.a_masongilkctar = v, () => Stok.a_masongilkctar);
        builder.CloseElement();

        builder.OpenElement(15, "div");
        builder.AddAttribute(16, "class", "d-flex align-items-center ");
        RenderLabel(builder, 17, Localizer["uretimmaliyett"], "quavinex-default-input-text col-2");
        RenderNumberInput(builder, 18, "", InputGroupType.Number, Stok.a_mauretim, v => Stok.a_mauretim = v, () => Stok.a_mauretim);
        RenderDateInput(builder, 19, Stok.a_mauretimtar, v => Stok.a_mauretimtar = v, () => Stok.a_mauretimtar);
        builder.CloseElement();
    }

    /// <summary>
    /// Both combos read from the same shared FiyatPolitikasiList and store the selected Key as an
    /// int? in a_son or a_aon. Unlike the other combos, these keep their label visible.
    /// </summary>
    private void RenderFiyatPolitikasi(RenderTreeBuilder builder)
    {
        RenderPolitikaComboBox(builder, 0, Localizer["satis"], Stok.a_son, v => Stok.a_son = v, () => Stok.a_son);
        RenderPolitikaComboBox(builder, 1, Localizer["alis"], Stok.a_aon, v => Stok.a_aon = v, () => Stok.a_aon);
    }

    /// <summary>
    /// Shows the withholding ratio as read-only text, a combo over TevkifatList, and two
    /// checkboxes. The combo both stores the selected id in _tevtur and raises
    /// SelectedDataItemChanged. That second event drives TevkifatChanged, which rewrites the ratio
    /// shown above it.
    /// </summary>
    private void RenderTevkifatOranlari(RenderTreeBuilder builder)
    {
        builder.OpenComponent<QUAVINEXInput<string>>(0);
        builder.AddComponentParameter(1, "Label", (string)Localizer["satistevkifatorani"]);
        builder.AddComponentParameter(2, "InputType", InputGroupType.Mask);
        // The pattern allows an optional 1 to 10 followed by "/10", for example "3/10", "10/10" or
        // just "/10". MaxLength 5 fits the longest form, "10/10".
        builder.AddComponentParameter(3, "Mask", "([1-9]|10)?/(10)");
        builder.AddComponentParameter(4, "MaskMode", MaskMode.RegEx);
        builder.AddComponentParameter(5, "MaxLength", 5);
        builder.AddComponentParameter(6, "ReadOnly", true);
        builder.AddComponentParameter(7, "Value", Stok.a_tevora);
        builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, v => Stok.a_tevora = v));
        builder.AddComponentParameter(9, "ValueExpression", (Expression<Func<string>>)(() => Stok.a_tevora));
        builder.CloseComponent();

        // The combo shows each entry's aciklama text and binds its id, matching the nullable int?
        // type of _tevtur.
        builder.OpenComponent<ComboBoxInput<TevkifatModel, int?>>(10);
        builder.AddComponentParameter(11, "Label", (string)Localizer["tevkifatoranlari"]);
        builder.AddComponentParameter(12, "TextFieldName", "aciklama");
        builder.AddComponentParameter(13, "ValueFieldName", "id");
        builder.AddComponentParameter(14, "Data", (IEnumerable<TevkifatModel>)TevkifatList);
        builder.AddComponentParameter(15, "SelectedDataItemChanged", EventCallback.Factory.Create<SelectedDataItemChangedEventArgs<TevkifatModel>>(this, TevkifatChanged));
        builder.AddComponentParameter(16, "Value", Stok._tevtur);
        builder.AddComponentParameter(17, "ValueChanged", EventCallback.Factory.Create<int?>(this, v => Stok._tevtur = v));
        builder.AddComponentParameter(18, "ValueExpression", (Expression<Func<int?>>)(() => Stok._tevtur));
        builder.CloseComponent();

        // These checkboxes bind a byte? flag through CheckboxValueByte rather than a bool, writing
        // straight into a_tevalaktif and a_tevsataktif.
        builder.OpenComponent<QUAVINEXCheckboxInput>(19);
        builder.AddComponentParameter(20, "Label", (string)Localizer["tevkifatalistagecerli"]);
        builder.AddComponentParameter(21, "CheckboxValueByte", Stok.a_tevalaktif);
        builder.AddComponentParameter(22, "CheckboxValueByteChanged", EventCallback.Factory.Create<byte?>(this, v => Stok.a_tevalaktif = v));
        builder.CloseComponent();

        builder.OpenComponent<QUAVINEXCheckboxInput>(23);
        builder.AddComponentParameter(24, "Label", (string)Localizer["tevkifatsatistagecerli"]);
        builder.AddComponentParameter(25, "CheckboxValueByte", Stok.a_tevsataktif);
        builder.AddComponentParameter(26, "CheckboxValueByteChanged", EventCallback.Factory.Create<byte?>(this, v => Stok.a_tevsataktif = v));
        builder.CloseComponent();
    }

    /// <summary>
    /// Draws a five-column header, then six special price rows that differ only in their field
    /// index. Each row has an editable price, a read-only profit/loss ratio, a currency, a discount
    /// percent and a read-only amount. A floor price row and two online price rows follow. Each
    /// block uses its own run of ten sequence numbers, for example 10 to 19 for the first special
    /// price row.
    /// </summary>
    private void RenderFiyatListesi(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "align-items-center d-flex p-2");
        RenderLabel(builder, 2, "", "quavinex-default-input-text col-2");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "w-100 d-flex p-0 d-flex justify-content-around");
        RenderLabel(builder, 5, Localizer["fiyat"], "quavinex-default-input-text");
        RenderLabel(builder, 6, Localizer["karzararorani"], "quavinex-default-input-text");
        RenderLabel(builder, 7, Localizer["doviz"], "quavinex-default-input-text");
        RenderLabel(builder, 8, Localizer["iskontoorani"], "quavinex-default-input-text");
        RenderLabel(builder, 9, Localizer["tutar"], "quavinex-default-input-text");
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "align-items-center d-flex");
        RenderLabel(builder, 12, Localizer["ozelfiyat"] + " (1)", "quavinex-default-input-text col-2");
        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "w-100 d-flex p-0");
        RenderNumberInput(builder, 15, "", InputGroupType.Number, Stok.a_ofiyat1, v => Stok.a_ofiyat1 = v, () => Stok.a_ofiyat1);
        // The ratio and amount fields are never written by this component. They show whatever the
        // Stok model holds and refresh only when the component re-renders. N2 formats the ratio
        // with two decimals, so 12.5 is shown as 12.50.
        RenderReadOnlyNumber(builder, 16, Stok._ofkz1, () => Stok._ofkz1, "N2");
        RenderDovizComboBox(builder, 17, Stok._ofkurid1, v => Stok._ofkurid1 = v, () => Stok._ofkurid1);
        // The discount uses the Percent input type, while the price beside it uses plain Number.
        RenderNumberInput(builder, 18, "", InputGroupType.Percent, Stok.a_ofiyisk1, v => Stok.a_ofiyisk1 = v, () => Stok.a_ofiyisk1);
        RenderReadOnlyNumber(builder, 19, Stok._oftut1, () => Stok._oftut1, null);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "align-items-center d-flex");
        RenderLabel(builder, 22, Localizer["ozelfiyat"] + " (2)", "quavinex-default-input-text col-2");
        builder.OpenElement(23, "div");
        builder.AddAttribute(24, "class", "w-100 d-flex p-0");
        RenderNumberInput(builder, 25, "", InputGroupType.Number, Stok.a_ofiyat2, v => Stok.a_ofiyat2 = v, () => Stok.a_ofiyat2);
        RenderReadOnlyNumber(builder, 26, Stok._ofkz2, () => Stok._ofkz2, "N2");
        RenderDovizComboBox(builder, 27, Stok._ofkurid2, v => Stok._ofkurid2 = v, () => Stok._ofkurid2);
        RenderNumberInput(builder, 28, "", InputGroupType.Percent, Stok.a_ofiyisk2, v => Stok.a_ofiyisk2 = v, () => Stok.a_ofiyisk2);
        RenderReadOnlyNumber(builder, 29, Stok._oftut2, () => Stok._oftut2, null);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(30, "div");
        builder.AddAttribute(31, "class", "align-items-center d-flex");
        RenderLabel(builder, 32, Localizer["ozelfiyat"] + " (3)", "quavinex-default-input-text col-2");
        builder.OpenElement(33, "div");
        builder.AddAttribute(34, "class", "w-100 d-flex p-0");
        RenderNumberInput(builder, 35, "", InputGroupType.Number, Stok.a_ofiyat3, v => Stok.a_ofiyat3 = v, () => Stok.a_ofiyat3);
        RenderReadOnlyNumber(builder, 36, Stok._ofkz3, () => Stok._ofkz3, "N2");
        RenderDovizComboBox(builder, 37, Stok._ofkurid3, v => Stok._ofkurid3 = v, () => Stok._ofkurid3);
        RenderNumberInput(builder, 38, "", InputGroupType.Percent, Stok.a_ofiyisk3, v => Stok.a_ofiyisk3 = v, () => Stok.a_ofiyisk3);
        RenderReadOnlyNumber(builder, 39, Stok._oftut3, () => Stok._oftut3, null);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(40, "div");
        builder.AddAttribute(41, "class", "align-items-center d-flex");
        RenderLabel(builder, 42, Localizer["ozelfiyat"] + " (4)", "quavinex-default-input-text col-2");
        builder.OpenElement(43, "div");
        builder.AddAttribute(44, "class", "w-100 d-flex p-0");
        RenderNumberInput(builder, 45, "", InputGroupType.Number, Stok.a_ofiyat4, v => Stok.a_ofiyat4 = v, () => Stok.a_ofiyat4);
        RenderReadOnlyNumber(builder, 46, Stok._ofkz4, () => Stok._ofkz4, "N2");
        RenderDovizComboBox(builder, 47, Stok._ofkurid4, v => Stok._ofkurid4 = v, () => Stok._ofkurid4);
        RenderNumberInput(builder, 48, "", InputGroupType.Percent, Stok.a_ofiyisk4, v => Stok.a_ofiyisk4 = v, () => Stok.a_ofiyisk4);
        RenderReadOnlyNumber(builder, 49, Stok._oftut4, () => Stok._oftut4, null);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(50, "div");
        builder.AddAttribute(51, "class", "align-items-center d-flex");
        RenderLabel(builder, 52, Localizer["ozelfiyat"] + " (5)", "quavinex-default-input-text col-2");
        builder.OpenElement(53, "div");
        builder.AddAttribute(54, "class", "w-100 d-flex p-0");
        RenderNumberInput(builder, 55, "", InputGroupType.Number, Stok.a_ofiyat5, v => Stok.a_ofiyat5 = v, () => Stok.a_ofiyat5);
        RenderReadOnlyNumber(builder, 56, Stok._ofkz5, () => Stok._ofkz5, "N2");
        RenderDovizComboBox(builder, 57, Stok._ofkurid5, v => Stok._ofkurid5 = v, () => Stok._ofkurid5);
        RenderNumberInput(builder, 58, "", InputGroupType.Percent, Stok.a_ofiyisk5, v => Stok.a_ofiyisk5 = v, () => Stok.a_ofiyisk5);
        RenderReadOnlyNumber(builder, 59, Stok._oftut5, () => Stok._oftut5, null);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(60, "div");
        builder.AddAttribute(61, "class", "align-items-center d-flex");
        RenderLabel(builder, 62, Localizer["ozelfiyat"] + "(6)", "quavinex-default-input-text col-2");
        builder.OpenElement(63, "div");
        builder.AddAttribute(64, "class", "w-100 d-flex p-0");
        RenderNumberInput(builder, 65, "", InputGroupType.Number, Stok.a_ofiyat6, v => Stok.a_ofiyat6 = v, () => Stok.a_ofiyat6);
        RenderReadOnlyNumber(builder, 66, Stok._ofkz6, () => Stok._ofkz6, "N2");
        RenderDovizComboBox(builder, 67, Stok._ofkurid6, v => Stok._ofkurid6 = v, () => Stok._ofkurid6);
        RenderNumberInput(builder, 68, "", InputGroupType.Percent, Stok.a_ofiyisk6, v => Stok.a_ofiyisk6 = v, () => Stok.a_ofiyisk6);
        RenderReadOnlyNumber(builder, 69, Stok._oftut6, () => Stok._oftut6, null);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(70, "div");
        builder.AddAttribute(71, "class", "align-items-center d-flex");
        RenderLabel(builder, 72, Localizer["satisdipfiyati"], "quavinex-default-input-text col-2");
        builder.OpenElement(73, "div");
        builder.AddAttribute(74, "class", "w-100 d-flex p-0");
        RenderNumberInput(builder, 75, "", InputGroupType.Number, Stok.a_dipfiyat, v => Stok.a_dipfiyat = v, () => Stok.a_dipfiyat);
        // Empty spacer divs stand in for the ratio, discount and amount columns, so the floor
        // price currency combo sits under the header's currency column.
        builder.AddMarkupContent(76, "<div class=\"align-items-center d-flex p-2 w-100\"></div>");
        RenderDovizComboBox(builder, 77, Stok._dipdov, v => Stok._dipdov = v, () => Stok._dipdov);
        builder.AddMarkupContent(78, "<div class=\"align-items-center d-flex p-2 w-100\"></div>\r\n<div class=\"align-items-center d-flex p-2 w-100\"></div>");
        builder.CloseElement();
        builder.CloseElement();

        // A larger semibold caption with no left padding marks the start of the online sales price
        // rows.
        RenderLabel(builder, 79, Localizer["eticaretinternetsatisfiyatlari"], "quavinex-default-input-text fs-4 fw-semibold p-2 ps-0");

        builder.OpenElement(80, "div");
        builder.AddAttribute(81, "class", "align-items-center d-flex");
        RenderLabel(builder, 82, Localizer["internetsatisfiyatitoptan"], "quavinex-default-input-text col-2");
        builder.OpenElement(83, "div");
        builder.AddAttribute(84, "class", "w-100 d-flex p-0");
        RenderNumberInput(builder, 85, "", InputGroupType.Number, Stok.a_intpfiyat, v => Stok.a_intpfiyat = v, () => Stok.a_intpfiyat);
        RenderDovizComboBox(builder, 86, Stok._pesfkurid, v => Stok._pesfkurid = v, () => Stok._pesfkurid);
        // In the online rows the discount uses the Number input type, unlike the Percent type used
        // for the special price discounts.
        RenderNumberInput(builder, 87, "", InputGroupType.Number, Stok.a_intpfisk, v => Stok.a_intpfisk = v, () => Stok.a_intpfisk);
        RenderReadOnlyNumber(builder, 88, Stok._intptut, () => Stok._intptut, null);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(89, "div");
        builder.AddAttribute(90, "class", "align-items-center d-flex");
        RenderLabel(builder, 91, Localizer["internetsatisfiyatiperakende"], "quavinex-default-input-text col-2");
        builder.OpenElement(92, "div");
        builder.AddAttribute(93, "class", "w-100 d-flex p-0");
        RenderNumberInput(builder, 94, "", InputGroupType.Number, Stok.a_intvfiyat, v => Stok.a_intvfiyat = v, () => Stok.a_intvfiyat);
        RenderDovizComboBox(builder, 95, Stok._vadfkurid, v => Stok._vadfkurid = v, () => Stok._vadfkurid);
        RenderNumberInput(builder, 96, "", InputGroupType.Number, Stok.a_intvfisk, v => Stok.a_intvfisk = v, () => Stok.a_intvfisk);
        RenderReadOnlyNumber(builder, 97, Stok._intvtut, () => Stok._intvtut, null);
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Wraps a section in QuavinexTreeContent with TreeViewOpened set to true, so every section
    /// starts expanded. The region keeps the fixed sequence numbers 0 to 3 from clashing with the
    /// caller's numbering.
    /// </summary>
    private static void RenderTreeContent(RenderTreeBuilder builder, int sequence, string title, RenderFragment childContent)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<QuavinexTreeContent>(0);
        builder.AddComponentParameter(1, "Title", title);
        builder.AddComponentParameter(2, "TreeViewOpened", true);
        builder.AddComponentParameter(3, "ChildContent", childContent);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Emits a TooltipLabel with the given text and CSS class; the sections use it for both column
    /// headers and row captions.
    /// </summary>
    private static void RenderLabel(RenderTreeBuilder builder, int sequence, string label, string labelCssClass)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<TooltipLabel>(0);
        builder.AddComponentParameter(1, "Label", label);
        builder.AddComponentParameter(2, "LabelCssClass", labelCssClass);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Binds a nullable double input. Label is added only when non-null and is then hidden by
    /// d-none. MaxLength caps entry at 15 characters. EventCallback.Factory.Create with this as the
    /// receiver makes Blazor re-render this component after the assignment runs. ValueExpression
    /// lets the input identify the bound model field.
    /// </summary>
    private void RenderNumberInput(RenderTreeBuilder builder, int sequence, string? label, InputGroupType inputType, double? value, Action<double?> valueChanged, Expression<Func<double?>> valueExpression)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<QUAVINEXInput<double?>>(0);
        if (label is not null)
            builder.AddComponentParameter(1, "Label", label);
        builder.AddComponentParameter(2, "LabelCssClass", "d-none");
        builder.AddComponentParameter(3, "InputType", inputType);
        builder.AddComponentParameter(4, "MaxLength", 15);
        builder.AddComponentParameter(5, "Value", value);
        builder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create(this, valueChanged));
        builder.AddComponentParameter(7, "ValueExpression", valueExpression);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// This helper is static because it creates no callbacks bound to the instance. With no
    /// ValueChanged and ReadOnly set, the bound value is display-only. DisplayFormat is added only
    /// when a format is given, so a null format leaves the input's default formatting.
    /// </summary>
    private static void RenderReadOnlyNumber(RenderTreeBuilder builder, int sequence, double value, Expression<Func<double>> valueExpression, string? displayFormat)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<QUAVINEXInput<double>>(0);
        builder.AddComponentParameter(1, "Label", "");
        builder.AddComponentParameter(2, "LabelCssClass", "d-none");
        builder.AddComponentParameter(3, "InputType", InputGroupType.Number);
        builder.AddComponentParameter(4, "MaxLength", 15);
        builder.AddComponentParameter(5, "Value", value);
        builder.AddComponentParameter(6, "ValueExpression", valueExpression);
        if (displayFormat is not null)
            builder.AddComponentParameter(7, "DisplayFormat", displayFormat);
        builder.AddComponentParameter(8, "ReadOnly", true);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// No Label parameter is passed at all, and ReadOnly is set to false explicitly. The date
    /// writes straight back into the model field through valueChanged.
    /// </summary>
    private void RenderDateInput(RenderTreeBuilder builder, int sequence, DateTime? value, Action<DateTime?> valueChanged, Expression<Func<DateTime?>> valueExpression)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<QUAVINEXInput<DateTime?>>(0);
        builder.AddComponentParameter(1, "InputType", InputGroupType.Date);
        builder.AddComponentParameter(2, "LabelCssClass", "d-none");
        builder.AddComponentParameter(3, "ReadOnly", false);
        builder.AddComponentParameter(4, "Value", value);
        builder.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create(this, valueChanged));
        builder.AddComponentParameter(6, "ValueExpression", valueExpression);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// TextFieldName and ValueFieldName both point at Value, so the dictionary's keys are ignored
    /// and the selected display string is what gets stored. The dictionary is handed over as a
    /// sequence of key/value pairs.
    /// </summary>
    private void RenderTextComboBox(RenderTreeBuilder builder, int sequence, Dictionary<int, string> data, string value, Action<string> valueChanged, Expression<Func<string>> valueExpression)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, string>>(0);
        builder.AddComponentParameter(1, "Label", "");
        builder.AddComponentParameter(2, "LabelCssClass", "d-none");
        builder.AddComponentParameter(3, "TextFieldName", "Value");
        builder.AddComponentParameter(4, "ValueFieldName", "Value");
        builder.AddComponentParameter(5, "Data", (IEnumerable<KeyValuePair<int, string>>)data);
        builder.AddComponentParameter(6, "Value", value);
        builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create(this, valueChanged));
        builder.AddComponentParameter(8, "ValueExpression", valueExpression);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Lists currencies by kod and stores the chosen id. The bound value is a non-nullable int, so
    /// an unset currency holds 0 and matches an item only if a currency has id 0. Data is read from
    /// Dovizler on every render, so it reflects whatever OnInitialized loaded.
    /// </summary>
    private void RenderDovizComboBox(RenderTreeBuilder builder, int sequence, int value, Action<int> valueChanged, Expression<Func<int>> valueExpression)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<ComboBoxInput<DovizResultModel, int>>(0);
        builder.AddComponentParameter(1, "Label", "");
        builder.AddComponentParameter(2, "LabelCssClass", "d-none");
        builder.AddComponentParameter(3, "ValueFieldName", "id");
        builder.AddComponentParameter(4, "TextFieldName", "kod");
        builder.AddComponentParameter(5, "Data", (IEnumerable<DovizResultModel>)Dovizler);
        builder.AddComponentParameter(6, "Value", value);
        builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create(this, valueChanged));
        builder.AddComponentParameter(8, "ValueExpression", valueExpression);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Unlike RenderTextComboBox, this binds the pair's Key as an int? and shows its Value text.
    /// AsEnumerable passes the shared constant list as a plain sequence.
    /// </summary>
    private void RenderPolitikaComboBox(RenderTreeBuilder builder, int sequence, string label, int? value, Action<int?> valueChanged, Expression<Func<int?>> valueExpression)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int?>>(0);
        builder.AddComponentParameter(1, "Label", label);
        builder.AddComponentParameter(2, "ValueFieldName", "Key");
        builder.AddComponentParameter(3, "TextFieldName", "Value");
        builder.AddComponentParameter(4, "Data", Constants.FiyatPolitikasiList.AsEnumerable());
        builder.AddComponentParameter(5, "Value", value);
        builder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create(this, valueChanged));
        builder.AddComponentParameter(7, "ValueExpression", valueExpression);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    #endregion

}
