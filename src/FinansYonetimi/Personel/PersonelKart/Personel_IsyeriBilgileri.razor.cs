/*
 * Builds, by hand-written render-tree calls, a two-section form for an employee model: workplace
 * details and an accounting integration code. BuildRenderTree opens five nested layout divs and
 * calls AddSection once per section. AddSection wraps each section builder in a tree-content
 * component that starts opened. The section builders then call AddInput for text and date fields
 * and AddDurumCombo for a status dropdown. Each input takes its label and tooltip from the same
 * resource key and writes edits straight into the PersonelModel parameter's properties.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Net.Http;
using Client.Components;
using Client.Components.General;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;

namespace Client.Pages.FinansYonetimi.Personel.PersonelKart;

public class Personel_IsyeriBilgileri : ComponentBase
{
    /// <summary>
    /// Put in front of each field key to form its tooltip resource key; for example, "verginosu"
    /// becomes "tooltip_finans_personel_isyeribilgiler_verginosu".
    /// </summary>
    private const string TooltipPrefix = "tooltip_finans_personel_isyeribilgiler_";

    /// <summary>
    /// Not checked for null; the section builders read its properties while rendering, so it must
    /// be set before the first render.
    /// </summary>
    [Parameter]
    public QUAVINEXModels.Models.Api.PersonelModel PersonelModel { get; set; }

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
    /// Sequence numbers are fixed literals so that Blazor's diffing pairs the same frames across
    /// renders; the five OpenElement calls here are matched by the five CloseElement calls at the
    /// end.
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

        AddSection(builder, 11, "isyeribilgileri", BuildIsyeriBilgileri);
        builder.AddMarkupContent(12, "\r\n");
        AddSection(builder, 13, "muhasbeentegrasyonkodu", BuildMuhasebeEntegrasyonu);

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// OpenRegion gives the frames inside their own sequence numbering starting at 0, so a caller
    /// reserves only one sequence number per section, as with 11 and 13 above. The section method
    /// group arrives as a RenderFragment and is passed on as ChildContent.
    /// </summary>
    private void AddSection(RenderTreeBuilder builder, int sequence, string titleKey, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row w-100");
        builder.OpenComponent<QuavinexTreeContent>(2);
        builder.AddComponentParameter(3, "Title", (string)Localizer[titleKey]);
        builder.AddComponentParameter(4, "TreeViewOpened", true);
        builder.AddComponentParameter(5, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Inputs take even sequence numbers and the whitespace separators take odd ones. Each call
    /// passes the property's current value, a setter lambda and an expression pointing at that same
    /// property: the Value/ValueChanged/ValueExpression triple used for two-way binding.
    /// </summary>
    private void BuildIsyeriBilgileri(RenderTreeBuilder builder)
    {
        AddInput(builder, 0, "isegiriscikisbilgileri", InputGroupType.Date,
            PersonelModel.a_igtar, value => PersonelModel.a_igtar = value, () => PersonelModel.a_igtar);
        builder.AddMarkupContent(1, "\r\n");
        AddInput(builder, 2, "istencikistarihi", InputGroupType.Date,
            PersonelModel.a_ictar, value => PersonelModel.a_ictar = value, () => PersonelModel.a_ictar);
        builder.AddMarkupContent(3, "\r\n");
        AddInput(builder, 4, "verginosu", InputGroupType.Default,
            PersonelModel.a_verno, value => PersonelModel.a_verno = value, () => PersonelModel.a_verno);
        builder.AddMarkupContent(5, "\r\n");
        AddInput(builder, 6, "sigortasicilnumarasi", InputGroupType.Default,
            PersonelModel.a_signo, value => PersonelModel.a_signo = value, () => PersonelModel.a_signo);
        builder.AddMarkupContent(7, "\r\n");
        AddInput(builder, 8, "aylikucret", InputGroupType.Default,
            PersonelModel.a_maas, value => PersonelModel.a_maas = value, () => PersonelModel.a_maas);
        builder.AddMarkupContent(9, "\r\n");
        // The status dropdown sits between the monthly salary field and the PDKS code field.
        AddDurumCombo(builder, 10);
        builder.AddMarkupContent(11, "\r\n");
        AddInput(builder, 12, "pdkskodu", InputGroupType.Default,
            PersonelModel.a_pdks, value => PersonelModel.a_pdks = value, () => PersonelModel.a_pdks);
    }

    private void BuildMuhasebeEntegrasyonu(RenderTreeBuilder builder)
    {
        AddInput(builder, 0, "hesapkodu", InputGroupType.Default,
            PersonelModel.a_muhid, value => PersonelModel.a_muhid = value, () => PersonelModel.a_muhid);
    }

    /// <summary>
    /// T is inferred from the property passed in, so QUAVINEXInput&lt;T&gt; is closed over that
    /// property's type. MaxLength is 99 for every field this method renders, date fields included.
    /// </summary>
    private void AddInput<T>(RenderTreeBuilder builder, int sequence, string key, InputGroupType inputGroupType,
        T value, Action<T> setValue, Expression<Func<T>> valueExpression)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<QUAVINEXInput<T>>(0);
        builder.AddComponentParameter(1, "InfoTooltip", (string)Localizer[TooltipPrefix + key]);
        builder.AddComponentParameter(2, "InputGroupType", inputGroupType);
        builder.AddComponentParameter(3, "MaxLength", (int?)99);
        builder.AddComponentParameter(4, "Label", (string)Localizer[key]);
        builder.AddComponentParameter(5, "Value", value);
        // Passing this as the receiver makes Blazor re-render this component after the setter
        // runs, so the new value shows on the next render.
        builder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<T>(this, setValue));
        builder.AddComponentParameter(7, "ValueExpression", valueExpression);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Builds a new two-entry list on every render. The keys "1" and "0" are the strings stored in
    /// a_statu, while the localized texts are only displayed. For example, picking the "pasif"
    /// entry sets a_statu to "0".
    /// </summary>
    private void AddDurumCombo(RenderTreeBuilder builder, int sequence)
    {
        IEnumerable<KeyValuePair<string, string>> durumlar = new Dictionary<string, string>
        {
            { "1", (string)Localizer["aktif"] },
            { "0", (string)Localizer["pasif"] }
        };

        builder.OpenRegion(sequence);
        builder.OpenComponent<ComboBoxInput<KeyValuePair<string, string>, string>>(0);
        builder.AddComponentParameter(1, "InfoTooltip", (string)Localizer[TooltipPrefix + "durumu"]);
        builder.AddComponentParameter(2, "Label", (string)Localizer["durumu"]);
        builder.AddComponentParameter(3, "AllowNull", false);
        // The combo shows each pair's Value, the localized text, and binds its Key; AllowNull
        // false keeps the choice to one of the two keys.
        builder.AddComponentParameter(4, "TextFieldName", "Value");
        builder.AddComponentParameter(5, "ValueFieldName", "Key");
        builder.AddComponentParameter(6, "Data", durumlar);
        builder.AddComponentParameter(7, "Value", PersonelModel.a_statu);
        builder.AddComponentParameter(8, "ValueChanged",
            EventCallback.Factory.Create<string>(this, (string value) => PersonelModel.a_statu = value));
        // The explicit cast gives the lambda a type and makes it an expression tree rather than a
        // delegate, because the parameter takes an object.
        builder.AddComponentParameter(9, "ValueExpression", (Expression<Func<string>>)(() => PersonelModel.a_statu));
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
