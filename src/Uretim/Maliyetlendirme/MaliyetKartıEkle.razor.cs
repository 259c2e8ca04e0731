/*
 * Builds a cost card entry form directly in code instead of markup. The form is one card div
 * holding a status combo box filled from a fixed dictionary, a group select box, three labelled
 * text boxes and a save button. BuildRenderTree lays out the outer structure and hands the
 * repeated label and text-row markup to AddLabel and AddTextRow. Those helpers wrap their output
 * in regions, so their inner sequence numbers can restart at zero without clashing with the
 * caller's numbers.
 */
using Client.Services;
using Client.Utilities;
using Client.Components.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Text.Json;
using DevExpress.Blazor;
using QUAVINEXModels.Models.Api;
using DevExpress.Utils;
using System.ComponentModel.DataAnnotations;
using QUAVINEXModels.Models.UserInfo;
using System.ComponentModel.Design;
using Client.Components.General;

namespace Client.Pages.Uretim.Maliyetlendirme
{
    public class MaliyetKartıEkle : ComponentBase
    {
        #region [VALIDATIONS]

        #region [INJECT]
        [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; } = default!;
        [Inject] private PermissionManager permissionManager { get; set; } = default!;
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = default!;
        [Inject] private MessageBoxManager messageBoxManager { get; set; } = default!;
        [Inject] private AuthenticationStateProvider authProvider { get; set; } = default!;
        [Inject] private HttpClient HttpClient { get; set; } = default!;
        [Inject] private TabLayoutManager TabPageManager { get; set; } = default!;
        [Inject] private EnumService EnumService { get; set; } = default!;
        [Inject] private DateTimeService DateTimeService { get; set; } = default!;
        [Inject] private IJSRuntime JsRuntime { get; set; } = default!;
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; } = default!;
        [Inject] private ParametreService parametreler { get; set; } = default!;
        [Inject] private NavigationManager Navigation { get; set; } = default!;
        [Inject] private ShortcutManager ShortcutManager { get; set; } = default!;
        [Inject] private ApiService Api { get; set; } = default!;
        [Inject] private LoadingManager LoadingManager { get; set; } = default!;
        [Inject] private IKTTheme KTTheme { get; set; } = default!;
        #endregion [INJECT]

        /// <summary>
        /// Status choices for the combo box. Each entry becomes one item: the int key is the value
        /// the box holds and the string is the text shown, so selecting the second entry gives the
        /// value 2.
        /// </summary>
        Dictionary<int, string> maliyetDurum = new Dictionary<int, string>{
        { 1, "Kullanımda"},
        { 2, "Kullanım Dışı" }
    };

        #endregion [VALIDATIONS]

        /// <summary>
        /// Every sequence number here is a fixed literal, so Blazor's diffing matches the same
        /// frame on each render. Numbers computed at run time, or reused for different frames in
        /// one scope, would make the diff pair up the wrong frames.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card ms-0 row w-100");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row col-md-12 col-sm-12 align-items-start mt-2");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "align-items-center d-flex mb-2");
            // The label takes sequence 6 as its region number, and its own frames are numbered
            // from 0 inside that region.
            AddLabel(builder, 6, "col-2 fw-bold text-end pe-2 me-1", "durumu");
            builder.OpenComponent<DxComboBox<KeyValuePair<int, string>, int>>(7);
            builder.AddComponentParameter(8, "ValueFieldName", "Key");
            builder.AddComponentParameter(9, "TextFieldName", "Value");
            // Placeholder text shown while no status is selected.
            builder.AddComponentParameter(10, "NullText", Localizer["barkodturu"].Value);
            // Because ValueFieldName is "Key" and TextFieldName is "Value", the dictionary entries
            // map to the value and display text of each combo item.
            builder.AddComponentParameter(11, "Data", (IEnumerable<KeyValuePair<int, string>>)maliyetDurum);
            builder.AddComponentParameter(12, "CssClass", "form-control p-0 d-flex w-25");
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "col-md-12 col-sm-12 align-items-start mt-2");
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "align-items-center d-flex mb-2");
            AddLabel(builder, 17, "col-2 fw-bold text-end pe-2", "grubu");
            builder.OpenComponent<QuavinexSelectBox<IstasyonModel>>(18);
            builder.AddComponentParameter(19, "CssClass", "d-flex p-0 w-75");
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            // Each text row gets its own region number (20, 21, 22), so the three calls, which all
            // use the same inner numbers, stay separate during diffing.
            AddTextRow(builder, 20, "kodu");
            AddTextRow(builder, 21, "aciklama");
            AddTextRow(builder, 22, "detayaciklama");

            builder.OpenComponent<DxButton>(23);
            builder.AddComponentParameter(24, "CssClass", "btn btn-success col-1 d-flex dxbl-btn dxbl-btn-primary mx-1 py-3 mb-2 mt-2");
            builder.AddComponentParameter(25, "style", "min-width: 80px;");
            // The button content is a separate render fragment with its own builder, so its
            // sequence numbers start again at 0 without affecting the outer numbering.
            builder.AddComponentParameter(26, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(0, "span");
                content.AddAttribute(1, "class", "m-0");
                content.AddContent(2, Localizer["kaydet"].Value);
                content.CloseElement();
            }));
            builder.CloseComponent();

            // Closes the card div opened at sequence 0. The button therefore sits inside the card,
            // after the last text row.
            builder.CloseElement();
        }

        /// <summary>
        /// Renders a label whose text is the localized resource followed by " :", so the key "kodu"
        /// produces its localized text plus " :". The region lets callers pass any sequence number
        /// while the inner frames keep fixed numbers 0 to 3.
        /// </summary>
        private void AddLabel(RenderTreeBuilder builder, int sequence, string cssClass, string resourceKey)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "label");
            builder.AddAttribute(1, "class", cssClass);
            builder.AddContent(2, Localizer[resourceKey].Value);
            builder.AddContent(3, " :");
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders one form row as two nested divs holding a label and a text box, all inside a
        /// region numbered by the caller, so the helper can be called any number of times.
        /// </summary>
        private void AddTextRow(RenderTreeBuilder builder, int sequence, string resourceKey)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md-12 col-sm-12 align-items-start mt-2");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "align-items-center d-flex mb-2");
            // Calling AddLabel here opens a region nested inside this one at sequence 4; regions
            // nest, so the numbering stays separate.
            AddLabel(builder, 4, "col-2 fw-bold text-end pe-2", resourceKey);
            builder.OpenComponent<DxTextBox>(5);
            builder.AddComponentParameter(6, "CssClass", "form-control p-0 w-75");
            builder.AddComponentParameter(7, "InputCssClass", "");
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }
    }
}
