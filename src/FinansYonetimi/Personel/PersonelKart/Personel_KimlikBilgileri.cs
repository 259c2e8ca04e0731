/*
 * Renders a personnel identity form as two expanded tree sections, each holding nine input
 * components bound two-way to properties of the PersonelModel parameter. BuildRenderTree opens
 * five nested layout divs, hands one fragment per section to AddTreeContent, then closes the divs.
 * Each fragment calls AddInput once per field. AddInput passes a localized placeholder and
 * tooltip, the current value, a callback that writes back into the model, and an expression naming
 * the property. Every helper wraps its output in a render region, so its own sequence numbers can
 * restart at zero without clashing with the caller's.
 */
using QUAVINEXModels.Models.Api;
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
using System;
using System.Linq.Expressions;
using System.Net.Http;

namespace Client.Pages.FinansYonetimi.Personel.PersonelKart
{
    // Personel Kimlik Bilgileri Bileşeni
    public class Personel_KimlikBilgileri : ComponentBase
    {
        private const string InputClass = "quavinex-default-input-text col-2 pe-2";
        private const string DivClass = "align-items-center d-flex mb-2";
        /// <summary>
        /// Joined with a field key to build the tooltip resource name, for example this prefix plus
        /// "serino"; the bare key is used for the placeholder.
        /// </summary>
        private const string TooltipPrefix = "tooltip_finans_personel_kimlikbilgiler_";

        /// <summary>
        /// Must be set before the first render, since every value read and setter lambda
        /// dereferences it. Edits are assigned straight into this object's properties.
        /// </summary>
        [Parameter] public PersonelModel PersonelModel { get; set; }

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

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The five elements opened here and below are matched by the five CloseElement calls
            // at the end of the method, so adding or removing a wrapper needs a matching close.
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

            // The two sections take the fixed sequences 11 and 12. The nine inputs inside use 0 to
            // 8, each in its own region.
            AddTreeContent(builder, 11, content =>
            {
                AddInput(content, 0, "tckimlikno", InputGroupType.WithoutLeftLabel, PersonelModel.a_tckimlik, value => PersonelModel.a_tckimlik = value, () => PersonelModel.a_tckimlik);
                AddInput(content, 1, "serino", InputGroupType.WithoutLeftLabel, PersonelModel.a_serino, value => PersonelModel.a_serino = value, () => PersonelModel.a_serino);
                AddInput(content, 2, "babaadi", InputGroupType.WithoutLeftLabel, PersonelModel.a_baba, value => PersonelModel.a_baba = value, () => PersonelModel.a_baba);
                AddInput(content, 3, "anaadi", InputGroupType.WithoutLeftLabel, PersonelModel.a_ana, value => PersonelModel.a_ana = value, () => PersonelModel.a_ana);

                // Doğum
                AddInput(content, 4, "dogumyeri", InputGroupType.WithoutLeftLabel, PersonelModel.a_dogyer, value => PersonelModel.a_dogyer = value, () => PersonelModel.a_dogyer);
                // Unlike its neighbours this field uses WithoutLabel. The type of a_dogtar, not a
                // string, becomes the generic type of the rendered input.
                AddInput(content, 5, "dogumtarihi", InputGroupType.WithoutLabel, PersonelModel.a_dogtar, value => PersonelModel.a_dogtar = value, () => PersonelModel.a_dogtar);

                AddInput(content, 6, "kangrubu", InputGroupType.WithoutLeftLabel, PersonelModel.a_kangr, value => PersonelModel.a_kangr = value, () => PersonelModel.a_kangr);
                AddInput(content, 7, "dini", InputGroupType.WithoutLeftLabel, PersonelModel.a_dini, value => PersonelModel.a_dini = value, () => PersonelModel.a_dini);
                AddInput(content, 8, "uyrugu", InputGroupType.WithoutLeftLabel, PersonelModel.a_uyruk, value => PersonelModel.a_uyruk = value, () => PersonelModel.a_uyruk);
            });

            // The title is fixed inside AddTreeContent, so this section shows the same localized
            // heading as the first one.
            AddTreeContent(builder, 12, content =>
            {
                AddInput(content, 0, "ili", InputGroupType.WithoutLeftLabel, PersonelModel.a_ili, value => PersonelModel.a_ili = value, () => PersonelModel.a_ili);
                AddInput(content, 1, "ilcesi", InputGroupType.WithoutLeftLabel, PersonelModel.a_ilce, value => PersonelModel.a_ilce = value, () => PersonelModel.a_ilce);
                AddInput(content, 2, "mahallekoy", InputGroupType.WithoutLeftLabel, PersonelModel.a_mahalle, value => PersonelModel.a_mahalle = value, () => PersonelModel.a_mahalle);
                AddInput(content, 3, "ciltsayfano", InputGroupType.WithoutLeftLabel, PersonelModel.a_cilt, value => PersonelModel.a_cilt = value, () => PersonelModel.a_cilt);
                AddInput(content, 4, "ailesirano", InputGroupType.WithoutLeftLabel, PersonelModel.a_aile, value => PersonelModel.a_aile = value, () => PersonelModel.a_aile);
                AddInput(content, 5, "cuzdanno", InputGroupType.WithoutLeftLabel, PersonelModel.a_cuzdan, value => PersonelModel.a_cuzdan = value, () => PersonelModel.a_cuzdan);

                // Cüzdan Bilgileri
                AddInput(content, 6, "verildigiyer", InputGroupType.WithoutLeftLabel, PersonelModel.a_veryer, value => PersonelModel.a_veryer = value, () => PersonelModel.a_veryer);
                AddInput(content, 7, "verilissebebi", InputGroupType.WithoutLeftLabel, PersonelModel.a_versebeb, value => PersonelModel.a_versebeb = value, () => PersonelModel.a_versebeb);
                // Like the birth date, this field's property type picks the input type, and it
                // uses WithoutLabel.
                AddInput(content, 8, "verilistarihi", InputGroupType.WithoutLabel, PersonelModel.a_vertar, value => PersonelModel.a_vertar = value, () => PersonelModel.a_vertar);
            });

            // Closes, innermost first, the flex row, the two row divs, the overflow wrapper and
            // the outer bordered div.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        private void AddTreeContent(RenderTreeBuilder builder, int sequence, RenderFragment childContent)
        {
            // The region keeps the wrapper's sequence numbers 0 to 5 separate from the caller's
            // numbering, so both sections can reuse them.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row w-100");
            builder.OpenComponent<QuavinexTreeContent>(2);
            builder.AddComponentParameter(3, "Title", (string)Localizer["kimlikbilgileri"]);
            // Always true here, so both sections render expanded.
            builder.AddComponentParameter(4, "TreeViewOpened", true);
            // The fragment is passed on as a parameter rather than rendered here, so the tree
            // component decides where the inputs appear.
            builder.AddComponentParameter(5, "ChildContent", childContent);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Binds one model property to a typed input. TValue is inferred from the property, so date
        /// fields get a QUAVINEXInput of their own type rather than a string box.
        /// </summary>
        private void AddInput<TValue>(RenderTreeBuilder builder, int sequence, string key, InputGroupType groupType, TValue value, Action<TValue> setValue, Expression<Func<TValue>> valueExpression)
        {
            // One region per input lets each call number its parameters 1 to 9 no matter how many
            // inputs come before it.
            builder.OpenRegion(sequence);
            builder.OpenComponent<QUAVINEXInput<TValue>>(0);
            builder.AddComponentParameter(1, "afterlabeltooltipcontent", (string)Localizer[TooltipPrefix + key]);
            builder.AddComponentParameter(2, "grouptype", groupType);
            // Every field gets the same 99 limit, the date fields included.
            builder.AddComponentParameter(3, "maxlength", (int?)99);
            // The bare key is looked up here, while the tooltip above uses the prefixed key, so
            // each field needs two resource entries.
            builder.AddComponentParameter(4, "placeholder", (string)Localizer[key]);
            builder.AddComponentParameter(5, "inputclass", InputClass);
            builder.AddComponentParameter(6, "divclass", DivClass);
            builder.AddComponentParameter(7, "Value", value);
            // Using this component as the callback receiver makes it re-render after each change.
            // The next BuildRenderTree then passes the updated model value back in as Value.
            builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<TValue>(this, setValue));
            // The expression reads the same property the setter writes. Value, ValueChanged and
            // ValueExpression are the three parameters a Razor @bind-Value would supply.
            builder.AddComponentParameter(9, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
