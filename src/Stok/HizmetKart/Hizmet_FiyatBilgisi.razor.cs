/*
 * Shows the editable pricing section of a Hizmet record as a hand-built Blazor render tree, bound
 * two-way to the Hizmet parameter. BuildRenderTree lays out three QuavinexTreeContent sections and
 * passes each a Render* method as its content. Those methods use the Add* helpers, which each take
 * a base sequence number and add fixed offsets to it. The Dovizler list is fetched on first use
 * during rendering and then cached. TevkifatList is loaded on a background task started in
 * OnInitialized, and the result is marshalled back through InvokeAsync, which rerenders and closes
 * the loader on HizmetPage.
 */
using System.Linq.Expressions;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;

namespace Client.Pages.Stok.HizmetKart
{
    public class Hizmet_FiyatBilgisi : ComponentBase
    {

        /// <summary>
        /// AddTextCombo uses "Value" as both text and value field, so picking an entry writes the
        /// string "D" or "H" to the model. The int keys are never stored.
        /// </summary>
        private Dictionary<int, string> kdvDH = new Dictionary<int, string> { { 0, "D" }, { 1, "H" } };
        /// <summary>
        /// Stores the rate text, not the key. For example, choosing the entry with key 5 writes
        /// "18" into _saKdvOran or _alKdvOran.
        /// </summary>
        private Dictionary<int, string> kdvOran = new Dictionary<int, string>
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
        /// Every Render* method reads and writes members of this model directly, so it must be set
        /// before the first render or BuildRenderTree throws.
        /// </summary>
        [Parameter] public StokModel Hizmet { get; set; }
        /// <summary>
        /// Used only to call CloseLoader once the TevkifatList request finishes. It must be set by
        /// then, because that call runs inside the InvokeAsync callback.
        /// </summary>
        [Parameter] public Hizmet HizmetPage { get; set; }
        /// <summary>
        /// Starts as an empty list so the tevkifat combo can render before the background load in
        /// OnInitialized completes.
        /// </summary>
        protected List<TevkifatModel> TevkifatList { get; set; } = new List<TevkifatModel>();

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
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private IKTTheme KTTheme { get; set; }


        private List<DovizResultModel>? dovizler;
        /// <summary>
        /// First read happens inside AddDovizCombo during the first render. Api.Send returns its
        /// result directly, so that render waits for the request. Being virtual, a derived
        /// component can supply the list without the call.
        /// </summary>
        protected virtual List<DovizResultModel> Dovizler
        {
            get
            {
                if (dovizler != null)
                {
                    return dovizler;
                }
                // The request only counts as successful if the HTTP status is OK and the
                // response's DURUM also matches the QUAVINEX_OK message. An HTTP 200 with any
                // other DURUM is treated as a failure.
                RequestResultModel<List<DovizResultModel>> apiresult = Api.Send<List<DovizResultModel>>(EndPoints.DovizGetInfos);
                if (apiresult.Status == System.Net.HttpStatusCode.OK)
                {
                    if (apiresult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.QUAVINEX_OK))
                    {
                        // A successful response with a null ICERIK still caches an empty list
                        // rather than null.
                        dovizler = apiresult.Response?.ICERIK ?? new List<DovizResultModel>();
                    }
                }

                // A non-OK status or a DURUM other than QUAVINEX_OK leaves an empty list cached.
                // Later renders never resend the request, and the currency combos stay empty for
                // the life of this component.
                return dovizler ?? (dovizler = new List<DovizResultModel>());
            }
        }

        private List<string> ComboData { get; set; }

        /// <summary>
        /// Sequence numbers are fixed literals. Each AddTreeContent call uses its base plus three
        /// more (13–16, 20–23), so the next literal must leave that gap. The five CloseElement
        /// calls at the end close the five outer divs opened first, so adding a wrapper means
        /// adding a matching close.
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
            // The Render* methods are passed as RenderFragment delegates and run inside
            // QuavinexTreeContent's own render, so their sequence numbers start again from 0.
            AddTreeContent(builder, 13, Localizer["fiyatbilgisi"], RenderFiyatBilgisi);
            AddTreeContent(builder, 20, Localizer["fiyatpolitikasi"], RenderFiyatPolitikasi);
            builder.CloseElement();

            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "row w-100");
            AddTreeContent(builder, 32, Localizer["tevkifatoranlari"], RenderTevkifat);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds a header row of column labels, then the sale row, then the purchase row. Each row
        /// has a price input, two text combos and a currency combo. Helper calls are spaced so that
        /// no offsets overlap: labels use three numbers, price inputs eight and combos nine.
        /// </summary>
        private void RenderFiyatBilgisi(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "align-items-center d-flex p-2");
            // The empty label takes the same col-2 width as the row labels below, so the header
            // columns line up with the inputs.
            AddTooltipLabel(builder, 2, "", "quavinex-default-input-text col-2");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "w-100 d-flex p-0 d-flex justify-content-around");
            AddTooltipLabel(builder, 7, Localizer["fiyat"], "quavinex-default-input-text");
            AddTooltipLabel(builder, 10, Localizer["kdvdahilharic"], "quavinex-default-input-text");
            AddTooltipLabel(builder, 13, Localizer["kdvorani"], "quavinex-default-input-text");
            AddTooltipLabel(builder, 16, Localizer["doviz"], "quavinex-default-input-text");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "align-items-center d-flex p-2");
            AddTooltipLabel(builder, 22, Localizer["satisbilgileri"], "quavinex-default-input-text col-2");
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "w-100 d-flex p-0");
            // Inputs get an empty Label because the header row supplies the column titles.
            AddPriceInput(builder, 27, null, Hizmet.a_sfiyat, value => Hizmet.a_sfiyat = value, () => Hizmet.a_sfiyat);
            AddTextCombo(builder, 40, null, kdvDH, Hizmet.a_kdvdh, value => Hizmet.a_kdvdh = value, () => Hizmet.a_kdvdh);
            AddTextCombo(builder, 50, null, kdvOran, Hizmet._saKdvOran, value => Hizmet._saKdvOran = value, () => Hizmet._saKdvOran);
            // The sale row passes null as the CSS class, so the helpers skip the LabelCssClass
            // parameter entirely and the component keeps its own value.
            AddDovizCombo(builder, 60, null, Hizmet._sfkurid, value => Hizmet._sfkurid = value, () => Hizmet._sfkurid);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(70, "div");
            builder.AddAttribute(71, "class", "align-items-center d-flex p-2");
            AddTooltipLabel(builder, 72, Localizer["alisbilgileri"], "quavinex-default-input-text col-2");
            builder.OpenElement(75, "div");
            builder.AddAttribute(76, "class", "w-100 d-flex p-0");
            // The purchase row differs from the sale row only in passing "d-none" as LabelCssClass
            // to each of its four inputs.
            AddPriceInput(builder, 77, "d-none", Hizmet.a_afiyat, value => Hizmet.a_afiyat = value, () => Hizmet.a_afiyat);
            AddTextCombo(builder, 90, "d-none", kdvDH, Hizmet.a_akdvdh, value => Hizmet.a_akdvdh = value, () => Hizmet.a_akdvdh);
            AddTextCombo(builder, 100, "d-none", kdvOran, Hizmet._alKdvOran, value => Hizmet._alKdvOran = value, () => Hizmet._alKdvOran);
            AddDovizCombo(builder, 110, "d-none", Hizmet._afkurid, value => Hizmet._afkurid = value, () => Hizmet._afkurid);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Both combos bind an int? key from Constants.FiyatPolitikasiList. The bases are 0 and 10
        /// because AddPolicyCombo uses offsets up to +8.
        /// </summary>
        private void RenderFiyatPolitikasi(RenderTreeBuilder builder)
        {
            AddPolicyCombo(builder, 0, Localizer["tooltip_hizmet_fiyatbilgisi_satis"], Localizer["satis"], Hizmet.a_son, value => Hizmet.a_son = value, () => Hizmet.a_son);
            AddPolicyCombo(builder, 10, Localizer["tooltip_hizmet_fiyatbilgisi_alis"], Localizer["alis"], Hizmet.a_aon, value => Hizmet.a_aon = value, () => Hizmet.a_aon);
        }

        /// <summary>
        /// TevkifatList is read at render time. Once OnInitialized replaces it and calls
        /// StateHasChanged, the combo receives the loaded list.
        /// </summary>
        private void RenderTevkifat(RenderTreeBuilder builder)
        {
            builder.OpenComponent<QUAVINEXInput<string>>(0);
            builder.AddComponentParameter(1, "InfoTooltip", (string)Localizer["tooltip_hizmet_fiyatbilgisi_satistevkiatorani"]);
            builder.AddComponentParameter(2, "Label", (string)Localizer["satistevkifatorani"]);
            builder.AddComponentParameter(3, "InputType", InputGroupType.Ratio);
            builder.AddComponentParameter(4, "MaxLength", (int?)5);
            // a_tevora is kept as a string, and the input limits it to 5 characters.
            builder.AddComponentParameter(5, "Value", Hizmet.a_tevora);
            // Each callback is created with this as its receiver, so the component rerenders after
            // the value is written into Hizmet.
            builder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Hizmet.a_tevora = value));
            builder.AddComponentParameter(7, "ValueExpression", (Expression<Func<string>>)(() => Hizmet.a_tevora));
            builder.CloseComponent();

            builder.OpenComponent<ComboBoxInput<TevkifatModel, int?>>(10);
            builder.AddComponentParameter(11, "InfoTooltip", (string)Localizer["tooltip_hizmet_fiyatbilgisi_tevkifatkodlarilistesi"]);
            builder.AddComponentParameter(12, "Label", (string)Localizer["tevkifatoranlari"]);
            builder.AddComponentParameter(13, "TextFieldName", "aciklama");
            builder.AddComponentParameter(14, "ValueFieldName", "id");
            // The combo stores the item's "id" into _tevtur and shows its "aciklama".
            builder.AddComponentParameter(15, "Data", (IEnumerable<TevkifatModel>)TevkifatList);
            builder.AddComponentParameter(16, "Value", Hizmet._tevtur);
            builder.AddComponentParameter(17, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Hizmet._tevtur = value));
            builder.AddComponentParameter(18, "ValueExpression", (Expression<Func<int?>>)(() => Hizmet._tevtur));
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXCheckboxInput>(20);
            builder.AddComponentParameter(21, "InfoTooltip", (string)Localizer["tooltip_hizmet_fiyatbilgisi_tevkifatsatisgecerli"]);
            builder.AddComponentParameter(22, "Label", (string)Localizer["tevkifatsatistagecerli"]);
            // Both checkboxes bind byte? members through the CheckboxValueByte parameters rather
            // than a bool value.
            builder.AddComponentParameter(23, "CheckboxValueByte", Hizmet.a_tevsataktif);
            builder.AddComponentParameter(24, "CheckboxValueByteChanged", EventCallback.Factory.Create<byte?>(this, value => Hizmet.a_tevsataktif = value));
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXCheckboxInput>(30);
            builder.AddComponentParameter(31, "InfoTooltip", (string)Localizer["tooltip_hizmet_fiyatbilgisi_tevkifatalisgecerli"]);
            builder.AddComponentParameter(32, "Label", (string)Localizer["tevkifatalistagecerli"]);
            builder.AddComponentParameter(33, "CheckboxValueByte", Hizmet.a_tevalaktif);
            builder.AddComponentParameter(34, "CheckboxValueByteChanged", EventCallback.Factory.Create<byte?>(this, value => Hizmet.a_tevalaktif = value));
            builder.CloseComponent();
        }

        /// <summary>
        /// Uses sequence through sequence+3. ChildContent is added with AddAttribute because it
        /// carries the RenderFragment the section renders. TreeViewOpened is always passed as true.
        /// </summary>
        private static void AddTreeContent(RenderTreeBuilder builder, int sequence, string title, RenderFragment content)
        {
            builder.OpenComponent<QuavinexTreeContent>(sequence);
            builder.AddComponentParameter(sequence + 1, "Title", title);
            builder.AddComponentParameter(sequence + 2, "TreeViewOpened", true);
            builder.AddAttribute(sequence + 3, "ChildContent", content);
            builder.CloseComponent();
        }

        /// <summary>
        /// Uses sequence through sequence+2, so callers space calls at least three apart.
        /// </summary>
        private static void AddTooltipLabel(RenderTreeBuilder builder, int sequence, string label, string labelCssClass)
        {
            builder.OpenComponent<TooltipLabel>(sequence);
            builder.AddComponentParameter(sequence + 1, "Label", label);
            builder.AddComponentParameter(sequence + 2, "LabelCssClass", labelCssClass);
            builder.CloseComponent();
        }

        /// <summary>
        /// Uses offsets +1 to +7, with +2 used only when a class is given. Leaving that number
        /// unused keeps the other offsets the same in both cases, since sequence numbers only need
        /// to be increasing and stable. The value stays nullable, so an empty input writes null.
        /// </summary>
        private void AddPriceInput(RenderTreeBuilder builder, int sequence, string? labelCssClass, double? value, Action<double?> setValue, Expression<Func<double?>> valueExpression)
        {
            builder.OpenComponent<QUAVINEXInput<double?>>(sequence);
            builder.AddComponentParameter(sequence + 1, "Label", "");
            if (labelCssClass != null)
            {
                builder.AddComponentParameter(sequence + 2, "LabelCssClass", labelCssClass);
            }
            builder.AddComponentParameter(sequence + 3, "InputType", InputGroupType.Number);
            builder.AddComponentParameter(sequence + 4, "MaxLength", (int?)15);
            builder.AddComponentParameter(sequence + 5, "Value", value);
            builder.AddComponentParameter(sequence + 6, "ValueChanged", EventCallback.Factory.Create<double?>(this, setValue));
            builder.AddComponentParameter(sequence + 7, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// Works for any int-to-string dictionary whose string is the value to store. The selected
        /// entry's string is passed to setValue. Offsets run up to +8, so callers space calls by at
        /// least 9.
        /// </summary>
        private void AddTextCombo(RenderTreeBuilder builder, int sequence, string? labelCssClass, Dictionary<int, string> data, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            builder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, string>>(sequence);
            builder.AddComponentParameter(sequence + 1, "Label", "");
            if (labelCssClass != null)
            {
                builder.AddComponentParameter(sequence + 2, "LabelCssClass", labelCssClass);
            }
            builder.AddComponentParameter(sequence + 3, "TextFieldName", "Value");
            builder.AddComponentParameter(sequence + 4, "ValueFieldName", "Value");
            builder.AddComponentParameter(sequence + 5, "Data", (IEnumerable<KeyValuePair<int, string>>)data);
            builder.AddComponentParameter(sequence + 6, "Value", value);
            builder.AddComponentParameter(sequence + 7, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddComponentParameter(sequence + 8, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// Reading Dovizler here is what triggers its first fetch. The currency is bound as a
        /// non-nullable int id, shown by its "kod", so when nothing is selected the model keeps its
        /// existing number.
        /// </summary>
        private void AddDovizCombo(RenderTreeBuilder builder, int sequence, string? labelCssClass, int value, Action<int> setValue, Expression<Func<int>> valueExpression)
        {
            builder.OpenComponent<ComboBoxInput<DovizResultModel, int>>(sequence);
            builder.AddComponentParameter(sequence + 1, "Label", "");
            if (labelCssClass != null)
            {
                builder.AddComponentParameter(sequence + 2, "LabelCssClass", labelCssClass);
            }
            builder.AddComponentParameter(sequence + 3, "ValueFieldName", "id");
            builder.AddComponentParameter(sequence + 4, "TextFieldName", "kod");
            builder.AddComponentParameter(sequence + 5, "Data", (IEnumerable<DovizResultModel>)Dovizler);
            builder.AddComponentParameter(sequence + 6, "Value", value);
            builder.AddComponentParameter(sequence + 7, "ValueChanged", EventCallback.Factory.Create<int>(this, setValue));
            builder.AddComponentParameter(sequence + 8, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// Shows each entry's Value and stores its Key as int?. The same list is used for both
        /// policy combos.
        /// </summary>
        private void AddPolicyCombo(RenderTreeBuilder builder, int sequence, string infoTooltip, string label, int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression)
        {
            builder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int?>>(sequence);
            builder.AddComponentParameter(sequence + 1, "InfoTooltip", infoTooltip);
            builder.AddComponentParameter(sequence + 2, "Label", label);
            builder.AddComponentParameter(sequence + 3, "ValueFieldName", "Key");
            builder.AddComponentParameter(sequence + 4, "TextFieldName", "Value");
            builder.AddComponentParameter(sequence + 5, "Data", Constants.FiyatPolitikasiList.AsEnumerable());
            builder.AddComponentParameter(sequence + 6, "Value", value);
            builder.AddComponentParameter(sequence + 7, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
            builder.AddComponentParameter(sequence + 8, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// Api.Send runs on a thread-pool task so initialization returns without waiting for it.
        /// InvokeAsync brings the result back onto the renderer's context before TevkifatList is
        /// changed or StateHasChanged is called.
        /// </summary>
        protected override void OnInitialized()
        {
            _ = Task.Run(() =>
            {
                var tevkifatResult = Api.Send<List<TevkifatModel>>(EndPoints.AzureTevkifatGetList);
                InvokeAsync(() =>
                {
                    // On a non-OK status or a DURUM other than QUAVINEX_OK, TevkifatList keeps its
                    // current contents, which is the initial empty list unless it was replaced.
                    if (tevkifatResult.Status == System.Net.HttpStatusCode.OK)
                    {
                        if (tevkifatResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.QUAVINEX_OK))
                        {
                            TevkifatList = tevkifatResult.Response?.ICERIK ?? new List<TevkifatModel>();
                        }
                    }
                    // TevkifatList has a protected setter, so this restores an empty list if it
                    // was set to null, keeping the combo's Data non-null.
                    if (TevkifatList == null) TevkifatList = new List<TevkifatModel>();
                    StateHasChanged();
                    // Runs after every attempt, successful or not, so the parent page's loader is
                    // closed either way.
                    HizmetPage.CloseLoader();
                });
            });
            base.OnInitialized();
        }



        protected override Task OnAfterRenderAsync(bool firstRender)
        {
            return base.OnAfterRenderAsync(firstRender);
        }
    }
}
