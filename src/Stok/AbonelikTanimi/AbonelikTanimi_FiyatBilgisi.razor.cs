/*
 * Renders an editing panel with three collapsible sections: sales and purchase price rows, two
 * price-policy selectors, and withholding settings. Every input writes straight back into the
 * StokModel passed as Hizmet through its ValueChanged callback, and the component sends no edits
 * anywhere itself. Currency options come from a list fetched and cached the first time the price
 * rows render. The withholding code list is fetched on a background task started in OnInitialized
 * and applied on the renderer's context, after which the parent page's loader is closed. Hizmet
 * and HizmetPage are dereferenced without null checks, so both must be set before rendering and
 * before that load finishes.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Linq.Expressions;
using System.Net;
using Microsoft.Extensions.Localization;


namespace Client.Pages.Stok.AbonelikTanimi;

/// <summary>
/// Built with RenderTreeBuilder calls instead of Razor markup, so every frame carries a hard-coded
/// sequence number. Each literal must stay the same for its call site on every render, because the
/// renderer diffs frames by these numbers; computing them at run time would break that matching.
/// </summary>
public class AbonelikTanimi_FiyatBilgisi : ComponentBase
{

    [Parameter]
    public StokModel Hizmet { get; set; }

    [Parameter]
    public AbonelikTanimi HizmetPage { get; set; }

    [Inject] IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
    [Inject] PermissionManager permissionManager { get; set; }
    [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
    [Inject] MessageBoxManager messageBoxManager { get; set; }
    [Inject] AuthenticationStateProvider authProvider { get; set; }
    [Inject] HttpClient HttpClient { get; set; }
    [Inject] TabLayoutManager TabPageManager { get; set; }
    [Inject] EnumService EnumService { get; set; }
    [Inject] DateTimeService DateTimeService { get; set; }
    [Inject] IJSRuntime JsRuntime { get; set; }
    [Inject] AuthStateMonitorService AuthMonitor { get; set; }
    [Inject] ParametreService parametreler { get; set; }
    [Inject] NavigationManager Navigation { get; set; }
    [Inject] ShortcutManager ShortcutManager { get; set; }
    [Inject] ApiService Api { get; set; }
    [Inject] LoadingManager LoadingManager { get; set; }
    [Inject] IKTTheme KTTheme { get; set; }

    /// <summary>
    /// Both combos bound to this map use "Value" as the value field and as the text field. The
    /// model therefore stores the letter itself ("D" or "H") in a_kdvdh or a_akdvdh, and the
    /// integer keys are never written to the model.
    /// </summary>
    private Dictionary<int, string> kdvDH = new Dictionary<int, string>()
    {
        {0, "D"}, {1, "H"}
    };

    /// <summary>
    /// Rate choices held as strings. As with kdvDH, the bound field is "Value", so picking the
    /// entry with key 5 writes the string "18" into _saKdvOran or _alKdvOran, not the number 5. A
    /// new rate needs its own unique key.
    /// </summary>
    private Dictionary<int, string> kdvOran = new Dictionary<int, string>()
    {
        { 0, "0" }, { 1, "1" }, { 2, "5" }, { 3, "8" }, { 4, "10" }, { 5, "18" }, {6, "20"}
    };

    /// <summary>
    /// Cache behind Dovizler. It stays null until the first read, and after that it is never null
    /// again.
    /// </summary>
    private List<DovizResultModel> dovizler;

    private List<string> ComboData { get; set; }

    /// <summary>
    /// Loads the currency list lazily on first read. Both currency combos read it while rendering,
    /// so the first render waits until Api.Send returns, and the second combo reuses the cached
    /// list. The list is stored only when the HTTP status is OK and DURUM equals the success
    /// message, and a null ICERIK becomes an empty list. In every other case the final line caches
    /// an empty list, so a failed load is not retried for this component instance and the currency
    /// combos stay empty.
    /// </summary>
    protected virtual List<DovizResultModel> Dovizler
    {
        get
        {
            if (dovizler != null) return dovizler;

            var response = Api.Send<List<DovizResultModel>>(EndPoints.DovizGetInfos, null);

            if (response.Status == HttpStatusCode.OK)
            {
                if (response.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                {
                    dovizler = response.Response?.ICERIK ?? new();
                }
            }

            return dovizler ??= new();
        }
    }

    /// <summary>
    /// Starts empty, so the withholding combo can render before the background load in
    /// OnInitialized replaces this list.
    /// </summary>
    protected List<TevkifatModel> TevkifatList { get; set; } = new();

    /// <summary>
    /// Nests five wrapper divs. Inside them, one row holds the price-info and price-policy sections
    /// and a second row holds the withholding section. Each section is a QuavinexTreeContent opened
    /// expanded, with a localized title. The CloseElement calls at the end pair one to one with the
    /// OpenElement calls (two rows plus five wrappers), and removing or reordering any of them
    /// would misplace every later frame.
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

        // ChildContent is given as a method group cast to RenderFragment. The section body is then
        // built into this component's own frames when QuavinexTreeContent renders it.
        builder.OpenComponent<QuavinexTreeContent>(13);
        builder.AddComponentParameter(14, "Title", Localizer["fiyatbilgisi"].Value);
        builder.AddComponentParameter(15, "TreeViewOpened", true);
        builder.AddAttribute(16, "ChildContent", (RenderFragment)FiyatBilgisiContent);
        builder.CloseComponent();

        // The sequence number jumps to 131 so it continues past the range used inside
        // FiyatBilgisiContent (17 to 129). This keeps every literal in the class distinct.
        builder.OpenComponent<QuavinexTreeContent>(131);
        builder.AddComponentParameter(132, "Title", Localizer["fiyatpolitikasi"].Value);
        builder.AddComponentParameter(133, "TreeViewOpened", true);
        builder.AddAttribute(134, "ChildContent", (RenderFragment)FiyatPolitikasiContent);
        builder.CloseComponent();

        builder.CloseElement();

        // The second row sits inside the same flex container, so on medium and wider screens it
        // appears beside the first row, and it stacks below the first row on narrow screens.
        builder.OpenElement(155, "div");
        builder.AddAttribute(156, "class", "row w-100");

        builder.OpenComponent<QuavinexTreeContent>(157);
        builder.AddComponentParameter(158, "Title", Localizer["tevkifatoranlari"].Value);
        builder.AddComponentParameter(159, "TreeViewOpened", true);
        builder.AddAttribute(160, "ChildContent", (RenderFragment)TevkifatContent);
        builder.CloseComponent();

        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Builds three lines: a header of column titles, then a sales row and a purchase row. Each
    /// data row has a price, a VAT included/excluded flag, a VAT rate and a currency, in the same
    /// order as the header titles above them.
    /// </summary>
    private void FiyatBilgisiContent(RenderTreeBuilder builder)
    {
        // Column headers
        builder.OpenElement(17, "div");
        builder.AddAttribute(18, "class", "align-items-center d-flex p-2");
        // This empty label carries the same col-2 class as the title label that starts each data
        // row below. It takes up that width, so the four column titles start where the inputs
        // start.
        builder.OpenComponent<TooltipLabel>(19);
        builder.AddComponentParameter(20, "Label", "");
        builder.AddComponentParameter(21, "LabelCssClass", "quavinex-default-input-text col-2");
        builder.CloseComponent();
        builder.OpenElement(23, "div");
        builder.AddAttribute(24, "class", "w-100 d-flex p-0 d-flex justify-content-around");
        builder.OpenComponent<TooltipLabel>(25);
        builder.AddComponentParameter(26, "Label", Localizer["fiyat"].Value);
        builder.AddComponentParameter(27, "LabelCssClass", "quavinex-default-input-text");
        builder.CloseComponent();
        builder.OpenComponent<TooltipLabel>(29);
        builder.AddComponentParameter(30, "Label", Localizer["kdvdahilharic"].Value);
        builder.AddComponentParameter(31, "LabelCssClass", "quavinex-default-input-text");
        builder.CloseComponent();
        builder.OpenComponent<TooltipLabel>(33);
        builder.AddComponentParameter(34, "Label", Localizer["kdvorani"].Value);
        builder.AddComponentParameter(35, "LabelCssClass", "quavinex-default-input-text");
        builder.CloseComponent();
        builder.OpenComponent<TooltipLabel>(37);
        builder.AddComponentParameter(38, "Label", Localizer["doviz"].Value);
        builder.AddComponentParameter(39, "LabelCssClass", "quavinex-default-input-text");
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        // Sales row
        builder.OpenElement(41, "div");
        builder.AddAttribute(42, "class", "align-items-center d-flex p-2");
        builder.OpenComponent<TooltipLabel>(43);
        builder.AddComponentParameter(44, "Label", Localizer["satisbilgileri"].Value);
        builder.AddComponentParameter(45, "LabelCssClass", "quavinex-default-input-text col-2");
        builder.CloseComponent();
        builder.OpenElement(47, "div");
        builder.AddAttribute(48, "class", "w-100 d-flex p-0");

        // The price is a nullable double, so a cleared field can be stored as null in a_sfiyat.
        // The value 15 is passed as MaxLength to the input.
        builder.OpenComponent<QUAVINEXInput<double?>>(49);
        builder.AddComponentParameter(50, "Label", "");
        builder.AddComponentParameter(51, "InputType", InputGroupType.Decimal);
        builder.AddComponentParameter(52, "MaxLength", (int?)15);
        builder.AddComponentParameter(53, "Value", Hizmet.a_sfiyat);
        builder.AddComponentParameter(54, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => Hizmet.a_sfiyat = value));
        // ValueExpression points at the same member that ValueChanged assigns. This lets the input
        // identify its bound field the way Blazor form inputs do, so the two must be kept in step
        // when the target member changes.
        builder.AddComponentParameter(55, "ValueExpression", (Expression<Func<double?>>)(() => Hizmet.a_sfiyat));
        builder.CloseComponent();

        builder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, string>>(57);
        builder.AddComponentParameter(58, "Label", "");
        builder.AddComponentParameter(59, "TextFieldName", "Value");
        builder.AddComponentParameter(60, "ValueFieldName", "Value");
        builder.AddComponentParameter(61, "Data", (IEnumerable<KeyValuePair<int, string>>)kdvDH);
        builder.AddComponentParameter(62, "Value", Hizmet.a_kdvdh);
        builder.AddComponentParameter(63, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Hizmet.a_kdvdh = value));
        builder.AddComponentParameter(64, "ValueExpression", (Expression<Func<string>>)(() => Hizmet.a_kdvdh));
        builder.CloseComponent();

        builder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, string>>(66);
        builder.AddComponentParameter(67, "Label", "");
        builder.AddComponentParameter(68, "TextFieldName", "Value");
        builder.AddComponentParameter(69, "ValueFieldName", "Value");
        builder.AddComponentParameter(70, "Data", (IEnumerable<KeyValuePair<int, string>>)kdvOran);
        builder.AddComponentParameter(71, "Value", Hizmet._saKdvOran);
        builder.AddComponentParameter(72, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Hizmet._saKdvOran = value));
        builder.AddComponentParameter(73, "ValueExpression", (Expression<Func<string>>)(() => Hizmet._saKdvOran));
        builder.CloseComponent();

        // The currency combo shows each item's kod but stores its integer id in _sfkurid. The
        // field is a non-nullable int, so no null selection can be written back.
        builder.OpenComponent<ComboBoxInput<DovizResultModel, int>>(75);
        builder.AddComponentParameter(76, "Label", "");
        builder.AddComponentParameter(77, "ValueFieldName", "id");
        builder.AddComponentParameter(78, "TextFieldName", "kod");
        // The first read of Dovizler during a render triggers the fetch. The purchase-row combo
        // below reads the cached list instead.
        builder.AddComponentParameter(79, "Data", (IEnumerable<DovizResultModel>)Dovizler);
        builder.AddComponentParameter(80, "Value", Hizmet._sfkurid);
        builder.AddComponentParameter(81, "ValueChanged", EventCallback.Factory.Create<int>(this, value => Hizmet._sfkurid = value));
        builder.AddComponentParameter(82, "ValueExpression", (Expression<Func<int>>)(() => Hizmet._sfkurid));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();

        // Purchase row
        builder.OpenElement(84, "div");
        builder.AddAttribute(85, "class", "align-items-center d-flex p-2");
        builder.OpenComponent<TooltipLabel>(86);
        builder.AddComponentParameter(87, "Label", Localizer["alisbilgileri"].Value);
        builder.AddComponentParameter(88, "LabelCssClass", "quavinex-default-input-text col-2");
        builder.CloseComponent();
        builder.OpenElement(90, "div");
        builder.AddAttribute(91, "class", "w-100 d-flex p-0");

        // The purchase row mirrors the sales row but writes to a_afiyat, a_akdvdh, _alKdvOran and
        // _afkurid. Each of its inputs also passes d-none as LabelCssClass.
        builder.OpenComponent<QUAVINEXInput<double?>>(92);
        builder.AddComponentParameter(93, "Label", "");
        builder.AddComponentParameter(94, "LabelCssClass", "d-none");
        builder.AddComponentParameter(95, "InputType", InputGroupType.Decimal);
        builder.AddComponentParameter(96, "MaxLength", (int?)15);
        builder.AddComponentParameter(97, "Value", Hizmet.a_afiyat);
        builder.AddComponentParameter(98, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => Hizmet.a_afiyat = value));
        builder.AddComponentParameter(99, "ValueExpression", (Expression<Func<double?>>)(() => Hizmet.a_afiyat));
        builder.CloseComponent();

        builder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, string>>(101);
        builder.AddComponentParameter(102, "Label", "");
        builder.AddComponentParameter(103, "LabelCssClass", "d-none");
        builder.AddComponentParameter(104, "TextFieldName", "Value");
        builder.AddComponentParameter(105, "ValueFieldName", "Value");
        builder.AddComponentParameter(106, "Data", (IEnumerable<KeyValuePair<int, string>>)kdvDH);
        builder.AddComponentParameter(107, "Value", Hizmet.a_akdvdh);
        builder.AddComponentParameter(108, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Hizmet.a_akdvdh = value));
        builder.AddComponentParameter(109, "ValueExpression", (Expression<Func<string>>)(() => Hizmet.a_akdvdh));
        builder.CloseComponent();

        builder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, string>>(111);
        builder.AddComponentParameter(112, "Label", "");
        builder.AddComponentParameter(113, "LabelCssClass", "d-none");
        builder.AddComponentParameter(114, "TextFieldName", "Value");
        builder.AddComponentParameter(115, "ValueFieldName", "Value");
        builder.AddComponentParameter(116, "Data", (IEnumerable<KeyValuePair<int, string>>)kdvOran);
        builder.AddComponentParameter(117, "Value", Hizmet._alKdvOran);
        builder.AddComponentParameter(118, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Hizmet._alKdvOran = value));
        builder.AddComponentParameter(119, "ValueExpression", (Expression<Func<string>>)(() => Hizmet._alKdvOran));
        builder.CloseComponent();

        builder.OpenComponent<ComboBoxInput<DovizResultModel, int>>(121);
        builder.AddComponentParameter(122, "Label", "");
        builder.AddComponentParameter(123, "LabelCssClass", "d-none");
        builder.AddComponentParameter(124, "ValueFieldName", "id");
        builder.AddComponentParameter(125, "TextFieldName", "kod");
        builder.AddComponentParameter(126, "Data", (IEnumerable<DovizResultModel>)Dovizler);
        builder.AddComponentParameter(127, "Value", Hizmet._afkurid);
        builder.AddComponentParameter(128, "ValueChanged", EventCallback.Factory.Create<int>(this, value => Hizmet._afkurid = value));
        builder.AddComponentParameter(129, "ValueExpression", (Expression<Func<int>>)(() => Hizmet._afkurid));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Two combos share Constants.FiyatPolitikasiList. They use "Key" as the value field, so unlike
    /// the VAT combos the model stores the integer key as an int?: a_son for sales and a_aon for
    /// purchase.
    /// </summary>
    private void FiyatPolitikasiContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int?>>(135);
        builder.AddComponentParameter(136, "InfoTooltip", Localizer["tooltip_hizmet_fiyatbilgisi_satis"].Value);
        builder.AddComponentParameter(137, "Label", Localizer["satis"].Value);
        builder.AddComponentParameter(138, "ValueFieldName", "Key");
        builder.AddComponentParameter(139, "TextFieldName", "Value");
        builder.AddComponentParameter(140, "Data", ((IEnumerable<KeyValuePair<int, string>>)Constants.FiyatPolitikasiList).AsEnumerable());
        builder.AddComponentParameter(141, "Value", Hizmet.a_son);
        builder.AddComponentParameter(142, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Hizmet.a_son = value));
        builder.AddComponentParameter(143, "ValueExpression", (Expression<Func<int?>>)(() => Hizmet.a_son));
        builder.CloseComponent();

        builder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int?>>(145);
        builder.AddComponentParameter(146, "InfoTooltip", Localizer["tooltip_hizmet_fiyatbilgisi_alis"].Value);
        builder.AddComponentParameter(147, "Label", Localizer["alis"].Value);
        builder.AddComponentParameter(148, "ValueFieldName", "Key");
        builder.AddComponentParameter(149, "TextFieldName", "Value");
        builder.AddComponentParameter(150, "Data", ((IEnumerable<KeyValuePair<int, string>>)Constants.FiyatPolitikasiList).AsEnumerable());
        builder.AddComponentParameter(151, "Value", Hizmet.a_aon);
        builder.AddComponentParameter(152, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Hizmet.a_aon = value));
        builder.AddComponentParameter(153, "ValueExpression", (Expression<Func<int?>>)(() => Hizmet.a_aon));
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders four controls. A text input of type Tevkifat, with 5 passed as MaxLength, stores the
    /// rate as a string in a_tevora. A combo over TevkifatList shows aciklama and stores id in
    /// _tevtur. Two checkboxes bind the byte? flags a_tevsataktif and a_tevalaktif through their
    /// CheckboxValueByte pairs, with no ValueExpression.
    /// </summary>
    private void TevkifatContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<QUAVINEXInput<string>>(161);
        builder.AddComponentParameter(162, "InfoTooltip", Localizer["tooltip_hizmet_fiyatbilgisi_satistevkiatorani"].Value);
        builder.AddComponentParameter(163, "Label", Localizer["satistevkifatorani"].Value);
        builder.AddComponentParameter(164, "InputType", InputGroupType.Tevkifat);
        builder.AddComponentParameter(165, "MaxLength", (int?)5);
        builder.AddComponentParameter(166, "Value", Hizmet.a_tevora);
        builder.AddComponentParameter(167, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Hizmet.a_tevora = value));
        builder.AddComponentParameter(168, "ValueExpression", (Expression<Func<string>>)(() => Hizmet.a_tevora));
        builder.CloseComponent();

        builder.OpenComponent<ComboBoxInput<TevkifatModel, int?>>(170);
        builder.AddComponentParameter(171, "InfoTooltip", Localizer["tooltip_hizmet_fiyatbilgisi_tevkifatkodlarilistesi"].Value);
        builder.AddComponentParameter(172, "Label", Localizer["tevkifatoranlari"].Value);
        builder.AddComponentParameter(173, "TextFieldName", "aciklama");
        builder.AddComponentParameter(174, "ValueFieldName", "id");
        // TevkifatList is read at render time. Until the background load finishes, the list is
        // empty, and the StateHasChanged call after the load re-renders this combo with the
        // fetched items.
        builder.AddComponentParameter(175, "Data", (IEnumerable<TevkifatModel>)TevkifatList);
        builder.AddComponentParameter(176, "Value", Hizmet._tevtur);
        builder.AddComponentParameter(177, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Hizmet._tevtur = value));
        builder.AddComponentParameter(178, "ValueExpression", (Expression<Func<int?>>)(() => Hizmet._tevtur));
        builder.CloseComponent();

        builder.OpenComponent<QUAVINEXCheckboxInput>(180);
        builder.AddComponentParameter(181, "InfoTooltip", Localizer["tooltip_hizmet_fiyatbilgisi_tevkifatsatisgecerli"].Value);
        builder.AddComponentParameter(182, "Label", Localizer["tevkifatsatistagecerli"].Value);
        builder.AddComponentParameter(183, "CheckboxValueByte", Hizmet.a_tevsataktif);
        builder.AddComponentParameter(184, "CheckboxValueByteChanged", EventCallback.Factory.Create<byte?>(this, value => Hizmet.a_tevsataktif = value));
        builder.CloseComponent();

        builder.OpenComponent<QUAVINEXCheckboxInput>(186);
        builder.AddComponentParameter(187, "InfoTooltip", Localizer["tooltip_hizmet_fiyatbilgisi_tevkifatalisgecerli"].Value);
        builder.AddComponentParameter(188, "Label", Localizer["tevkifatalistagecerli"].Value);
        builder.AddComponentParameter(189, "CheckboxValueByte", Hizmet.a_tevalaktif);
        builder.AddComponentParameter(190, "CheckboxValueByteChanged", EventCallback.Factory.Create<byte?>(this, value => Hizmet.a_tevalaktif = value));
        builder.CloseComponent();
    }

    /// <summary>
    /// Starts the withholding list load on the thread pool without awaiting it. Initialization and
    /// the first render therefore go ahead at once with the empty list.
    /// </summary>
    protected override void OnInitialized()
    {
        _ = Task.Run(() =>
        {
            var tevkifatResult = Api.Send<List<TevkifatModel>>(EndPoints.AzureTevkifatGetList, null);

            // Moves back onto the renderer's synchronization context. Component state and
            // StateHasChanged are touched only there, never from the pool thread that ran the
            // request.
            InvokeAsync(() =>
            {
                if (tevkifatResult.Status == HttpStatusCode.OK)
                {
                    // Uses the same success rule as Dovizler: HTTP OK, DURUM equal to the success
                    // message, and a null ICERIK replaced by an empty list. On any other outcome
                    // the list keeps its current value.
                    if (tevkifatResult.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                    {
                        TevkifatList = tevkifatResult.Response?.ICERIK ?? new();
                    }
                }

                TevkifatList ??= new();

                // Re-renders so the withholding combo shows the new items. CloseLoader runs after
                // this whether or not the status checks passed, so the parent's loader closes even
                // when the list stays empty.
                StateHasChanged();
                HizmetPage.CloseLoader();

            });


        });


        base.OnInitialized();
    }

    /// <summary>
    /// Only delegates to the base class; no work is done after rendering.
    /// </summary>
    protected override Task OnAfterRenderAsync(bool firstRender)
    {

        return base.OnAfterRenderAsync(firstRender);
    }
}
