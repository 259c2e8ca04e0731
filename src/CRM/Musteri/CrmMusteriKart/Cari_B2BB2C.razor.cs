/*
 * Renders a panel for a customer record (Cari) with two expandable sections, one for B2B and one
 * for B2C. Each section has a yes/no combo box and a user-name and password input, and every edit
 * is written straight back into the bound CariModel. OnInitializedAsync builds the localized
 * option dictionaries before the first render, and OnAfterRenderAsync tells the parent page to
 * close its loader once the panel has been drawn. The SevkUlkeler, SevkIl and SevkIlce properties
 * fetch country, province and district lists through ApiService and cache the last good result in
 * private fields.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using Client.Components;
using Client.Components.General;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.CompilerServices;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using System.Net;

namespace Client.Pages.CRM.Musteri.CrmMusteriKart;
public class Cari_B2BB2C : ComponentBase
{
    private List<UlkeModel> sevkulkeler;

    private List<IlModel> sevkiller;

    private List<IlceModel> sevkilceler;

    /// <summary>
    /// The numeric arguments are Blazor sequence numbers, which the renderer uses to match frames
    /// between renders, so each call site must keep a constant, unique number. Every OpenElement
    /// and OpenComponent must be paired with a matching Close call in the same nesting order.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "border-light flex-row h-100 mx-0 p-3");
        __builder.AddAttribute(2, "style", "border-start-start-radius: 0px;");
        __builder.OpenElement(3, "div");
        __builder.AddAttribute(4, "class", "w-100 overflow-hidden");
        __builder.OpenElement(5, "div");
        __builder.AddAttribute(6, "class", "row mx-0");
        __builder.OpenElement(7, "div");
        __builder.AddAttribute(8, "class", "row mt-4 mx-2");
        __builder.OpenElement(9, "div");
        __builder.AddAttribute(10, "class", "d-flex flex-column flex-md-row gap-10");
        __builder.OpenElement(11, "div");
        __builder.AddAttribute(12, "class", "row w-100");
        // TreeViewOpened is passed as true, so the B2B section starts expanded.
        __builder.OpenComponent<Client.Components.General.QuavinexTreeContent>(13);
        __builder.AddComponentParameter(14, "Title", (object)RuntimeHelpers.TypeCheck<string>(Localizer["b2b"]));
        __builder.AddComponentParameter(15, "TreeViewOpened", (object)RuntimeHelpers.TypeCheck<bool>(true));
        __builder.AddAttribute(16, "ChildContent", (RenderFragment)((__builder2) => {
            // int.Parse turns a null b2b into 0 through the "0" fallback, but it throws
            // FormatException on non-numeric text. The snapshot is taken once each time this
            // fragment renders.
            var b2bUye = new ParameterView<int>(int.Parse(Cari.b2b ?? "0"));
            __builder2.OpenComponent<Client.Components.ComboBoxInput<KeyValuePair<int, string>, int>>(17);
            __builder2.AddComponentParameter(18, "InfoTooltip", (object)RuntimeHelpers.TypeCheck<string>(Localizer["tooltip_finans_cari_b2bb2c_b2buyesi"]));
            __builder2.AddComponentParameter(19, "Label", (object)RuntimeHelpers.TypeCheck<string>(Localizer["b2buyesi"]));
            __builder2.AddComponentParameter(20, "Data", (object)RuntimeHelpers.TypeCheck<IEnumerable<KeyValuePair<int, string>>>(kararDict));
            // Value is parsed from the same string as the snapshot. For example, b2b "1" selects
            // key 1, which kararDict labels with Localizer["evet"].
            __builder2.AddComponentParameter(21, "Value", (object)RuntimeHelpers.TypeCheck<int>(int.Parse(Cari.b2b ?? "0")));
            // Choosing an option writes the key back as text, so picking 0 stores "0" in Cari.b2b
            // and the next render parses it again.
            __builder2.AddComponentParameter(22, "ValueChanged", (object)RuntimeHelpers.TypeCheck<EventCallback<int>>(EventCallback.Factory.Create<int>(this, (int val) => { Cari.b2b = val.ToString(); })));
            // ValueExpression points at the readonly snapshot rather than at Cari.b2b, because b2b
            // is a string while the combo box works with int.
            __builder2.AddComponentParameter(23, "ValueExpression", (object)RuntimeHelpers.TypeCheck<Expression<Func<int>>>(() => b2bUye.val));
            // Search and free typing are both off, so only the keys in kararDict can be chosen.
            __builder2.AddComponentParameter(24, "AllowSearch", (object)RuntimeHelpers.TypeCheck<bool>(false));
            __builder2.AddComponentParameter(25, "AllowUserInput", (object)RuntimeHelpers.TypeCheck<bool>(false));
            // These field names pick the KeyValuePair members: Value is shown as text and Key is
            // bound as the value.
            __builder2.AddComponentParameter(26, "TextFieldName", (object)"Value");
            __builder2.AddComponentParameter(27, "ValueFieldName", (object)"Key");
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(28, "\r\n                            ");
            // Builds the B2B user-name input with its tooltip, a text input type, the label and
            // two CSS class strings. The change callback writes each edit directly into
            // Cari.b2bkadi, and the lambda tells the input which field it binds.
            global::__Blazor.Client.Pages.CRM.Musteri.CrmMusteriKart.Cari_B2BB2C.TypeInference.CreateQUAVINEXInput_0<string>(__builder2, 29, 30, Localizer["tooltip_finans_cari_b2bb2c_kullaniciadi"], 31, InputGroupType.text, 32, 99, 33, Localizer["kullaniciadi"], 34, "quavinex-default-input-text col-2 pe-2", 35, "align-items-center d-flex mb-2", 36, Cari.b2bkadi, 37, EventCallback.Factory.Create<string>(this, __value => Cari.b2bkadi = __value), 38, () => Cari.b2bkadi);
            __builder2.AddMarkupContent(39, "\r\n                            ");
            // Same pattern as the user-name input, bound to Cari.b2bsifre.
            global::__Blazor.Client.Pages.CRM.Musteri.CrmMusteriKart.Cari_B2BB2C.TypeInference.CreateQUAVINEXInput_1<string>(__builder2, 40, 41, Localizer["tooltip_finans_cari_b2bb2c_sifre"], 42, InputGroupType.text, 43, 99, 44, Localizer["sifre"], 45, "quavinex-default-input-text col-2 pe-2", 46, "align-items-center d-flex mb-2", 47, Cari.b2bsifre, 48, EventCallback.Factory.Create<string>(this, __value => Cari.b2bsifre = __value), 49, () => Cari.b2bsifre);
        }
        ));
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.AddMarkupContent(50, "\r\n                    ");
        __builder.OpenElement(51, "div");
        __builder.AddAttribute(52, "class", "row w-100");
        __builder.OpenComponent<Client.Components.General.QuavinexTreeContent>(53);
        __builder.AddComponentParameter(54, "Title", (object)RuntimeHelpers.TypeCheck<string>(Localizer["b2c"]));
        __builder.AddComponentParameter(55, "TreeViewOpened", (object)RuntimeHelpers.TypeCheck<bool>(true));
        __builder.AddAttribute(56, "ChildContent", (RenderFragment)((__builder2) => {
            // Mirrors the B2B snapshot for Cari.b2c, with the same null-to-0 fallback and the same
            // FormatException on non-numeric text.
            var b2cUye = new ParameterView<int>(int.Parse(Cari.b2c ?? "0"));
            __builder2.OpenComponent<Client.Components.ComboBoxInput<KeyValuePair<int, string>, int>>(57);
            __builder2.AddComponentParameter(58, "InfoTooltip", (object)RuntimeHelpers.TypeCheck<string>(Localizer["tooltip_finans_cari_b2bb2c_b2cuyesi"]));
            __builder2.AddComponentParameter(59, "Label", (object)RuntimeHelpers.TypeCheck<string>(Localizer["b2cuyesi"]));
            __builder2.AddComponentParameter(60, "Data", (object)RuntimeHelpers.TypeCheck<IEnumerable<KeyValuePair<int, string>>>(kararDict));
            __builder2.AddComponentParameter(61, "Value", (object)RuntimeHelpers.TypeCheck<int>(int.Parse(Cari.b2c ?? "0")));
            // Stores the chosen key back into Cari.b2c as a string.
            __builder2.AddComponentParameter(62, "ValueChanged", (object)RuntimeHelpers.TypeCheck<EventCallback<int>>(EventCallback.Factory.Create<int>(this, (int val) => { Cari.b2c = val.ToString(); })));
            __builder2.AddComponentParameter(63, "ValueExpression", (object)RuntimeHelpers.TypeCheck<Expression<Func<int>>>(() => b2cUye.val));
            __builder2.AddComponentParameter(64, "AllowSearch", (object)RuntimeHelpers.TypeCheck<bool>(false));
            __builder2.AddComponentParameter(65, "AllowUserInput", (object)RuntimeHelpers.TypeCheck<bool>(false));
            __builder2.AddComponentParameter(66, "TextFieldName", (object)"Value");
            __builder2.AddComponentParameter(67, "ValueFieldName", (object)"Key");
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(68, "\r\n                            ");
            // Unlike the B2B inputs, no CSS class arguments are passed here. Edits go to
            // Cari.b2ckadi.
            global::__Blazor.Client.Pages.CRM.Musteri.CrmMusteriKart.Cari_B2BB2C.TypeInference.CreateQUAVINEXInput_2<string>(__builder2, 69, 70, Localizer["tooltip_finans_cari_b2bb2c_kullaniciadi"], 71, InputGroupType.text, 72, 99, 73, Localizer["kullaniciadi"], 74, Cari.b2ckadi, 75, EventCallback.Factory.Create<string>(this, __value => Cari.b2ckadi = __value), 76, () => Cari.b2ckadi);
            __builder2.AddMarkupContent(77, "\r\n                            ");
            // Binds the B2C password field to Cari.b2csifre through the same
            // callback-and-expression pairing.
            global::__Blazor.Client.Pages.CRM.Musteri.CrmMusteriKart.Cari_B2BB2C.TypeInference.CreateQUAVINEXInput_3<string>(__builder2, 78, 79, Localizer["tooltip_finans_cari_b2bb2c_sifre"], 80, InputGroupType.text, 81, 99, 82, Localizer["sifre"], 83, Cari.b2csifre, 84, EventCallback.Factory.Create<string>(this, __value => Cari.b2csifre = __value), 85, () => Cari.b2csifre);
        }
        ));
        __builder.CloseComponent();
        __builder.CloseElement();
        // Closes the five wrapper divs opened before the first section, from the innermost
        // outward.
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
    }

    #region Properties
    /// <summary>
    /// Must be set by the parent before rendering, because the render code dereferences Cari
    /// without a null check.
    /// </summary>
    [Parameter]
    public CariModel Cari { get; set; }

    /// <summary>
    /// Used only after the first render, to close the parent's loader, so it must be non-null by
    /// then.
    /// </summary>
    [Parameter]
    public CrmMusteriKart Page { get; set; }

    /// <summary>
    /// Each read sends a request. The cache is replaced only when the HTTP status is OK and DURUM
    /// equals the success message, so a failed call returns the last good list. If no list has been
    /// cached yet, a new empty list is created, stored and returned.
    /// </summary>
    protected virtual List<UlkeModel> SevkUlkeler
    {
        get
        {
            RequestResultModel<List<UlkeModel>> requestResultModel = Api.Send<List<UlkeModel>>(EndPoints.AzureUlkeGetList, (object)null);
            if (requestResultModel.Status == HttpStatusCode.OK)
            {
                if (requestResultModel.Response?.DURUM == global::QUAVINEXModels.Utilities.EnumsHelper.GetMessage(NUMARATOR.successfull))
                {
                    sevkulkeler = requestResultModel.Response?.ICERIK ?? new List<UlkeModel>();
                }
            }
            return sevkulkeler ?? (sevkulkeler = new List<UlkeModel>());
        }
    }

    protected virtual List<IlModel> SevkIl
    {
        get
        {
            // A null sulke is sent as ulke_id "0". The result is cached in sevkiller, which
            // SevkIlce depends on.
            RequestResultModel<List<IlModel>> requestResultModel = Api.Send<List<IlModel>>(EndPoints.AzureIlGetList, new (string, string)[] { ("ulke_id", Cari.sulke?.ToString() ?? "0") });
            if (requestResultModel.Status == HttpStatusCode.OK)
            {
                if (requestResultModel.Response?.DURUM == global::QUAVINEXModels.Utilities.EnumsHelper.GetMessage(NUMARATOR.successfull))
                {
                    sevkiller = requestResultModel.Response?.ICERIK ?? new List<IlModel>();
                }
            }
            return sevkiller ?? (sevkiller = new List<IlModel>());
        }
    }

    protected virtual List<IlceModel> SevkIlce
    {
        get
        {
            // The province is matched by name (a_adi against Cari.ssehir) in the sevkiller cache,
            // so SevkIl must have been read first. For example, a match with a_id 34 sends
            // plaka_kod "34". If there is no match or no cache, plakaKod is null.
            string plakaKod = sevkiller?.FirstOrDefault((IlModel p) => p.a_adi == Cari.ssehir)?.a_id.ToString();
            RequestResultModel<List<IlceModel>> requestResultModel = Api.Send<List<IlceModel>>(EndPoints.AzureIlceGetList, new (string, string)[] { ("plaka_kod", plakaKod) });
            if (requestResultModel.Status == HttpStatusCode.OK)
            {
                if (requestResultModel.Response?.DURUM == global::QUAVINEXModels.Utilities.EnumsHelper.GetMessage(NUMARATOR.successfull))
                {
                    sevkilceler = requestResultModel.Response?.ICERIK ?? new List<IlceModel>();
                }
            }
            // Same fallback as the other lists: the last good result, otherwise a cached empty
            // list.
            return sevkilceler ?? (sevkilceler = new List<IlceModel>());
        }
    }

    /// <summary>
    /// Supplies every label, tooltip and option text in this component.
    /// </summary>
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
    private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

    /// <summary>
    /// Starts empty and is filled in OnInitializedAsync. Injected services such as Localizer are
    /// not yet available when field initializers run.
    /// </summary>
    private Dictionary<int, string> kararDict = new Dictionary<int, string>();

    private Dictionary<int, string> eFaturaDict = new Dictionary<int, string>();

    protected override Task OnInitializedAsync()
    {
        // Keys 0 and 1 are the integer values that the combo boxes write back as "0" and "1" into
        // b2b and b2c.
        kararDict = new Dictionary<int, string> {
            { 0, Localizer["hayir"] },
            { 1, Localizer["evet"] }
        };
        // Maps three integer codes, 0 to 2, to localized labels in the same way as kararDict.
        eFaturaDict = new Dictionary<int, string> {
            { 0, Localizer["hicbiri"] },
            { 1, Localizer["temelfatura"] },
            { 2, Localizer["ticarifatura"] }
        };
        return base.OnInitializedAsync();
    }

    protected override Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // Runs only once, after the first render, so the parent's loader stays up until this
            // panel has rendered.
            Page.CloseLoader();
        }
        return base.OnAfterRenderAsync(firstRender);
    }
    #endregion

    #region Value Holder
    /// <summary>
    /// An immutable holder that gives ValueExpression a field to point at. Its value is fixed when
    /// it is constructed and never follows later edits.
    /// </summary>
    public sealed class ParameterView<T>
    {
        public readonly T val;
        public ParameterView(T val) => this.val = val;
    }
    #endregion
}
