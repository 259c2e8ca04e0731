/*
 * Supplies the cell templates for the mamul grid of IsEmriKayit. MamulGridColumnDisplayTemplate
 * renders each cell as read-only content, and a click on any cell calls ChangeEditRowMamul, which
 * opens that row for editing and shows the editor for the clicked column.
 * MamulGridColumnEditTemplate then renders the editor whose field name matches the column and
 * binds it two-way to the row's UretimEmriMamulModel edit model. Most editors call
 * MamulKalemHesapla with the model and the changed field's name while the user types. Every
 * editor's wrapper calls ChangeClosedMamul when focus leaves it. Both templates rely on the
 * component's grid field and shared state such as _amountPrecisionValue.
 */
using BlazorDownloadFile;
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Utilities;
using ClosedXML.Excel;
using DevExpress.Blazor;
using DevExpress.Data;
using DevExpress.XtraPrinting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using static Client.Managers.QuavinexSecurityManager;
using static Client.Utilities.ExtensionFunctions.QuavinexDecimalHelpers;
using FlexDirection = DevExpress.Blazor.FlexDirection;

namespace Client.Pages.Uretim.IsEmri;

public partial class IsEmriKayit : ComponentBase, ITabLayoutPage
{
    #region Mamul grid Templates

    /// <summary>
    /// Returns the display-mode fragment for one mamul grid cell. Every branch renders the same two
    /// nested spans, and the outer span's click handler switches the row into edit mode on this
    /// column. Only the inner content changes per field: the currency name, a text-only ambar
    /// select box, the mamul type label, or the grid's own formatted DisplayText.
    /// </summary>
    private RenderFragment MamulGridColumnDisplayTemplate(
        GridDataColumnCellDisplayTemplateContext context)
    {
        // The body runs each time the grid renders the cell, so the model and the alignment class
        // are re-read on every render instead of being captured once.
        RenderFragment _renderFragment = __builder2 =>
        {
            // The field name is captured here so the click lambdas below pass the column that was
            // clicked, not a value that could change before the click happens.
            string fieldName = context.DataColumn.FieldName;
            // Right-aligned columns, such as numeric ones, get justify-content-end so that the
            // flex inner span pushes their text to the right edge. When grid is null the
            // comparison is against null and fails, so the class stays empty. Only the doviz_id
            // and default branches append this class.
            string marginClass = grid?.GetRenderHelper().GetTextAlignmentCssClass(context.DataColumn) ==
                                 "dxbl-align-right"
                ? "justify-content-end"
                : "";
            // While the row is being edited, the unsaved edit-context model is shown, so the
            // display cells reflect values typed into the editors before the row is committed.
            // Otherwise the grid's data item is used.
            UretimEmriMamulModel? model = null;
            // The edit-context model is cast directly, so it must be an UretimEmriMamulModel. The
            // data-item path uses as, which gives null for any other type.
            if (context.Grid.IsEditingRow(context.VisibleIndex))
                model = (UretimEmriMamulModel)context.Grid.GetEditContext().Model;
            else
                model = context.DataItem as UretimEmriMamulModel;

            // Selects the content by field name. Any column not listed here falls to the default
            // branch, which shows the grid's formatted text.
            switch (fieldName)
            {
                // For the currency column the name stored on the model (doviz_adi) is shown, not
                // the numeric doviz_id the column is bound to.
                case nameof(UretimEmriMamulModel.doviz_id):
                    // The integer arguments are render-tree sequence numbers, which Blazor uses to
                    // diff renders. Each branch keeps its own fixed range, so any frame added to
                    // this method needs a number not already used in it.
                    __builder2.OpenElement(513, "span");
                    __builder2.AddAttribute(514, "class", "d-block fs-6 h-100 ps-1 w-100");
                    __builder2.AddAttribute(515, "tabindex", "-1");
                    // Clicking the cell opens the current row for editing and shows the editor for
                    // this same field. The outer span takes tabindex -1 so it can receive focus
                    // from a click but stays out of the Tab order.
                    __builder2.AddAttribute(516, "onclick",
                        EventCallback.Factory.Create<MouseEventArgs>(this,
                            async () => await ChangeEditRowMamul(context.VisibleIndex, fieldName)));
                    __builder2.OpenElement(517, "span");
                    __builder2.AddAttribute(518, "class", "align-items-center d-flex h-100 w-100 " + marginClass);
                    // AddContent with the display name shows an empty cell when doviz_adi is null.
                    __builder2.AddContent(519, model.doviz_adi);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    break;

                // The ambar column reuses the lookup component in text-only mode, so it shows the
                // ambar's name for the stored ambar_id. Unlike the doviz_id branch, the alignment
                // class is not applied here.
                case nameof(UretimEmriMamulModel.ambar_id):
                    __builder2.OpenElement(520, "span");
                    __builder2.AddAttribute(521, "class", "d-block fs-6 h-100 ps-1 w-100");
                    __builder2.AddAttribute(522, "tabindex", "-1");
                    __builder2.AddAttribute(523, "onclick",
                        EventCallback.Factory.Create<MouseEventArgs>(this,
                            async () => await ChangeEditRowMamul(context.VisibleIndex, fieldName)));
                    __builder2.OpenElement(524, "span");
                    __builder2.AddAttribute(525, "class", "align-items-center d-flex h-100 w-100");
                    // QuavinexSelectBox<AmbarModel> is the same component the edit template uses
                    // for this column, so the display text comes from the same data source as the
                    // editor.
                    __builder2.OpenComponent<QuavinexSelectBox<AmbarModel>>(526);
                    __builder2.AddComponentParameter(527, "CssClass", "d-flex p-0");
                    // TextOnly is passed so the box renders as plain text inside the read-only
                    // cell.
                    __builder2.AddComponentParameter(528, "TextOnly", true);
                    __builder2.AddComponentParameter(529, "Value", model.ambar_id);
                    // A value raised by the display box is written straight onto the model, with
                    // no recalculation step.
                    __builder2.AddComponentParameter(530, "ValueChanged",
                        EventCallback.Factory.Create<int?>(this, (int? __value) => model.ambar_id = __value));
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    break;

                // The tur column shows a label looked up from Constants.MamulTurleri instead of
                // the stored short code.
                case nameof(UretimEmriMamulModel.tur):
                    __builder2.OpenElement(531, "span");
                    __builder2.AddAttribute(532, "class", "d-block fs-6 h-100 ps-1 w-100");
                    __builder2.AddAttribute(533, "tabindex", "-1");
                    __builder2.AddAttribute(534, "onclick",
                        EventCallback.Factory.Create<MouseEventArgs>(this,
                            async () => await ChangeEditRowMamul(context.VisibleIndex, fieldName)));
                    __builder2.OpenElement(535, "span");
                    __builder2.AddAttribute(536, "class", "align-items-center d-flex h-100 w-100");
                    // deger is pre-set to an empty string, but TryGetValue sets its out argument
                    // to null when the key is missing. An unknown code therefore renders as an
                    // empty cell.
                    string deger = "";
                    // A null tur is looked up as 1. For example, a row with tur = null shows the
                    // same label as a row with tur = 1.
                    Constants.MamulTurleri.TryGetValue(model.tur ?? (short)1, out deger);
                    __builder2.AddContent(537, deger);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    break;

                // Every other column, numeric fields included, shows context.DisplayText, which
                // the grid has already formatted for that column. The alignment class keeps
                // right-aligned numbers flush right.
                default:
                    __builder2.OpenElement(538, "span");
                    __builder2.AddAttribute(539, "class", "d-block fs-6 h-100 ps-1 w-100");
                    __builder2.AddAttribute(540, "tabindex", "-1");
                    __builder2.AddAttribute(541, "onclick",
                        EventCallback.Factory.Create<MouseEventArgs>(this,
                            async () => await ChangeEditRowMamul(context.VisibleIndex, fieldName)));
                    __builder2.OpenElement(542, "span");
                    __builder2.AddAttribute(543, "class", "align-items-center d-flex h-100 w-100 " + marginClass);
                    __builder2.AddContent(544, context.DisplayText);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    break;
            }
        };
        // The fragment is only built here. It runs when the grid renders the cell, so the switch
        // above executes on every render of every mamul cell.
        return (_renderFragment);
    }

    /// <summary>
    /// Returns the edit-mode fragment for one mamul grid cell. The checks below are separate ifs on
    /// the column's field name, and each field name matches at most one block. A column that
    /// matches none renders an empty cell.
    /// </summary>
    private RenderFragment MamulGridColumnEditTemplate(
        GridDataColumnCellEditTemplateContext context)
    {
        // Every block wraps its editor in a div whose focusout handler calls ChangeClosedMamul
        // with the grid and this context. Because focusout bubbles in the DOM, the div sees focus
        // leaving any element inside the editor.
        RenderFragment _renderFragment = __builder2 =>
        {
            // The edit model is cast directly, so the grid's edit model for this grid must be an
            // UretimEmriMamulModel. Every ValueChanged lambda below writes into this same
            // instance.
            var model = (UretimEmriMamulModel)context.EditModel;
            // Currency editor. It cannot be cleared with a button, and a chosen row is handed to
            // SelectedRowDoviz together with the model, so code outside this template can react to
            // the full DovizResultModel and not only its id.
            if (context.Column.FieldName == nameof(UretimEmriMamulModel.doviz_id))
            {
                __builder2.OpenElement(600, "div");
                // The lambda awaits ChangeClosedMamul. Some later blocks return its task directly
                // instead, which EventCallback awaits in the same way.
                __builder2.AddAttribute(601, "onfocusout",
                    EventCallback.Factory.Create<FocusEventArgs>(this,
                        async e => await ChangeClosedMamul(context.Grid, context)));
                __builder2.OpenComponent<QuavinexSelectBox<DovizResultModel>>(602);
                __builder2.AddComponentParameter(603, "CssClass", "p-0");
                __builder2.AddComponentParameter(604, "Value", model.doviz_id);
                // With the clear button hidden, the user can change the currency but cannot empty
                // it from this editor.
                __builder2.AddComponentParameter(605, "ShowClearButton", false);
                // ValueChanged only stores the id. Any effect of choosing a currency depends on
                // the SelectedRow callback below.
                __builder2.AddComponentParameter(606, "ValueChanged",
                    EventCallback.Factory.Create<int?>(this, (int? __value) => model.doviz_id = __value));
                // AutoOpen false keeps the dropdown closed when the editor appears. FilteringMode
                // Contains matches the typed text anywhere in an item, so "ro" would match "Euro".
                __builder2.AddComponentParameter(607, "AutoOpen", false);
                __builder2.AddComponentParameter(608, "FilteringMode", LocalFilteringMode.Contains);
                __builder2.AddComponentParameter(609, "ListenChangedField", "doviz_id");
                // SelectedRowDoviz receives both the chosen row and the edit model, so it can copy
                // more than the id onto the row.
                __builder2.AddComponentParameter(610, "SelectedRow",
                    EventCallback.Factory.Create<DovizResultModel>(this,
                        (DovizResultModel val) => SelectedRowDoviz(val, model)));
                // The child content adds a single button to the box, shown with the grid lookup
                // button icon so it looks like the other lookup editors in the grid.
                __builder2.AddComponentParameter(611, "ChildContent", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenComponent<DxButtonEditButton>(612);
                    __builder3.AddComponentParameter(613, "IconCssClass",
                        "dxbl-icon-download dxbl-grid-lookup-button-icon");
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }

            // Ambar editor. It stores only ambar_id and has no SelectedRow handler, so choosing an
            // ambar writes the id and nothing else from here.
            if (context.Column.FieldName == nameof(UretimEmriMamulModel.ambar_id))
            {
                __builder2.OpenElement(614, "div");
                __builder2.AddAttribute(615, "onfocusout",
                    EventCallback.Factory.Create<FocusEventArgs>(this,
                        async e => await ChangeClosedMamul(context.Grid, context)));
                __builder2.OpenComponent<QuavinexSelectBox<AmbarModel>>(616);
                __builder2.AddComponentParameter(617, "CssClass", "p-0");
                __builder2.AddComponentParameter(618, "ShowClearButton", false);
                __builder2.AddComponentParameter(619, "Value", model.ambar_id);
                __builder2.AddComponentParameter(620, "ValueChanged",
                    EventCallback.Factory.Create<int?>(this, (int? __value) => model.ambar_id = __value));
                __builder2.AddComponentParameter(621, "AutoOpen", false);
                __builder2.AddComponentParameter(622, "FilteringMode", LocalFilteringMode.Contains);
                // ListenChangedField names the model field this editor is tied to. The component
                // uses it with the same string as the property name.
                __builder2.AddComponentParameter(623, "ListenChangedField", "ambar_id");
                __builder2.AddComponentParameter(624, "ChildContent", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenComponent<DxButtonEditButton>(625);
                    __builder3.AddComponentParameter(626, "IconCssClass",
                        "dxbl-icon-download dxbl-grid-lookup-button-icon");
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }

            // Stock editor, a searchable lookup box. Its column layout comes from
            // QuavinexLookupHelper.CreateStokMamulSearchBox and its search from
            // StokModel.StokMamulSearchService.
            if (context.Column.FieldName == nameof(UretimEmriMamulModel.stok_id))
            {
                __builder2.OpenElement(627, "div");
                __builder2.AddAttribute(628, "onfocusout",
                    EventCallback.Factory.Create<FocusEventArgs>(this,
                        async e => await ChangeClosedMamul(context.Grid, context)));
                // QuavinexLookUpBox takes the result row type and the filter type used by the
                // search service.
                __builder2.OpenComponent<QuavinexLookUpBox<StokMamulResultModel, StokListFilter>>(629);
                __builder2.AddComponentParameter(630, "AddBackgroundWhite", false);
                __builder2.AddComponentParameter(631, "CssClass", "p-0");
                __builder2.AddComponentParameter(632, "Value", model.stok_id);
                __builder2.AddComponentParameter(633, "ValueChanged",
                    EventCallback.Factory.Create<int?>(this, (int? __value) => model.stok_id = __value));
                __builder2.AddComponentParameter(634, "BWMColumnCreating",
                    QuavinexLookupHelper<StokMamulResultModel, StokListFilter>.CreateStokMamulSearchBox());
                __builder2.AddComponentParameter(635, "Onln", StokModel.StokMamulSearchService);
                // When the event carries no model, a new empty StokMamulResultModel is passed
                // instead, so MamulSelectboxSelected always receives a non-null result.
                __builder2.AddComponentParameter(636, "SelectedRow",
                    EventCallback.Factory.Create<SelectBoxSelectingEventArgs<StokMamulResultModel>>(this,
                        (SelectBoxSelectingEventArgs<StokMamulResultModel> e) =>
                            MamulSelectboxSelected(model, e.Model ?? new StokMamulResultModel())));
                // A list of chosen results goes to MamulSelectboxListSelected with the same edit
                // model, which covers choosing more than one stock item from the lookup.
                __builder2.AddComponentParameter(637, "OnlnList",
                    EventCallback.Factory.Create<List<StokMamulResultModel>>(this,
                        (List<StokMamulResultModel> e) => MamulSelectboxListSelected(e, model)));
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }

            // Unit editor. It is a free-text box, not a lookup, and it triggers MamulKalemHesapla
            // on every value change.
            if (context.Column.FieldName == nameof(UretimEmriMamulModel.stok_birim))
            {
                __builder2.OpenElement(638, "div");
                __builder2.AddAttribute(639, "onfocusout",
                    EventCallback.Factory.Create<FocusEventArgs>(this,
                        async e => await ChangeClosedMamul(context.Grid, context)));
                __builder2.OpenComponent<DxTextBox>(640);
                __builder2.AddComponentParameter(641, "NullText", " ");
                // With OnInput binding, ValueChanged fires on each keystroke, so the recalculation
                // below runs while typing and not only when the box loses focus.
                __builder2.AddComponentParameter(642, "BindValueMode", BindValueMode.OnInput);
                __builder2.AddComponentParameter(643, "ShowValidationIcon", true);
                // The single-space NullText and DisplayFormat show an empty-looking box when there
                // is no value.
                __builder2.AddComponentParameter(644, "DisplayFormat", " ");
                __builder2.AddComponentParameter(645, "Value", model.stok_birim);
                __builder2.AddComponentParameter(646, "ValueChanged",
                    EventCallback.Factory.Create<string>(this, async (string val) =>
                    {
                        // The field is assigned before the recalculation is awaited, so
                        // MamulKalemHesapla reads the new unit and not the previous one.
                        model.stok_birim = val;
                        await MamulKalemHesapla(model, nameof(UretimEmriMamulModel.stok_birim));
                    }));
                // Stores this text box in UretimAmbarEndeksBirimiEditorRef. The capture runs on
                // each render of the editor, so the field always holds the latest instance.
                __builder2.AddComponentReferenceCapture(647,
                    __value => UretimAmbarEndeksBirimiEditorRef = (DxTextBox)__value);
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }

            // Unit-price editor. The spin edit writes the value on input, and TextInput runs
            // MamulKalemHesapla with this field's name. The same method is also passed as
            // ChangedListElement.
            if (context.Column.FieldName == nameof(UretimEmriMamulModel.stok_birim_fiyati))
            {
                __builder2.OpenElement(648, "div");
                __builder2.AddAttribute(649, "onfocusout",
                    EventCallback.Factory.Create<FocusEventArgs>(this,
                        async e => await ChangeClosedMamul(context.Grid, context)));
                __builder2.OpenComponent<DxSpinEdit<double?>>(650);
                // OnInput binding updates model.stok_birim_fiyati on each keystroke, so the value
                // is already set when the TextInput handler recalculates.
                __builder2.AddComponentParameter(651, "BindValueMode", BindValueMode.OnInput);
                __builder2.AddComponentParameter(652, "ShowValidationIcon", true);
                __builder2.AddComponentParameter(653, "Value", model.stok_birim_fiyati);
                __builder2.AddComponentParameter(654, "ValueChanged",
                    EventCallback.Factory.Create<double?>(this,
                        (double? __value) => model.stok_birim_fiyati = __value));
                // N2 shows two decimal places using the current culture. For example, 1234.5 shows
                // as 1,234.50 under en-US.
                __builder2.AddComponentParameter(655, "DisplayFormat", "N2");
                // The spin buttons step by _amountPrecisionValue, a component field shared by
                // every double editor in this template.
                __builder2.AddComponentParameter(656, "ValueIncrement", _amountPrecisionValue);
                __builder2.AddComponentParameter(657, "decimals", "2");
                // TextInput starts the recalculation for this field as the user types, independent
                // of the focusout handler on the wrapper.
                __builder2.AddComponentParameter(658, "TextInput",
                    EventCallback.Factory.Create(this,
                        async () => await MamulKalemHesapla(model, nameof(UretimEmriMamulModel.stok_birim_fiyati))));
                __builder2.AddComponentParameter(659, "NullText", " ");
                __builder2.AddComponentParameter(660, "ListenChangedField", "stok_birim_fiyati");
                // MamulKalemHesapla is also handed over as a Func<UretimEmriMamulModel, string,
                // Task>, so the component can call it with a model and a field name of its own
                // choosing.
                __builder2.AddComponentParameter(661, "ChangedListElement",
                    new Func<UretimEmriMamulModel, string, Task>(MamulKalemHesapla));
                // Stores this spin edit in FiyatEditorRef. The capture overwrites the field on
                // each render.
                __builder2.AddComponentReferenceCapture(662,
                    __value => FiyatEditorRef = (DxSpinEdit<double?>)__value);
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }

            // Extra-price editor, wired the same way as the unit-price editor but with no
            // reference capture.
            if (context.Column.FieldName == nameof(UretimEmriMamulModel.ek_fiyat))
            {
                __builder2.OpenElement(663, "div");
                __builder2.AddAttribute(664, "onfocusout",
                    EventCallback.Factory.Create<FocusEventArgs>(this,
                        async e => await ChangeClosedMamul(context.Grid, context)));
                __builder2.OpenComponent<DxSpinEdit<double?>>(665);
                __builder2.AddComponentParameter(666, "BindValueMode", BindValueMode.OnInput);
                __builder2.AddComponentParameter(667, "ShowValidationIcon", true);
                __builder2.AddComponentParameter(668, "Value", model.ek_fiyat);
                __builder2.AddComponentParameter(669, "ValueChanged",
                    EventCallback.Factory.Create<double?>(this, (double? __value) => model.ek_fiyat = __value));
                __builder2.AddComponentParameter(670, "DisplayFormat", "N2");
                __builder2.AddComponentParameter(671, "ValueIncrement", _amountPrecisionValue);
                __builder2.AddComponentParameter(672, "decimals", "2");
                __builder2.AddComponentParameter(673, "NullText", " ");
                // Recalculates with the ek_fiyat field name on each text input.
                __builder2.AddComponentParameter(674, "TextInput",
                    EventCallback.Factory.Create(this,
                        async () => await MamulKalemHesapla(model, nameof(UretimEmriMamulModel.ek_fiyat))));
                __builder2.AddComponentParameter(675, "ListenChangedField", "ek_fiyat");
                __builder2.AddComponentParameter(676, "ChangedListElement",
                    new Func<UretimEmriMamulModel, string, Task>(MamulKalemHesapla));
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }

            // Stock-unit quantity editor, wired like the price editors and recalculating under the
            // stok_birim_miktari field name.
            if (context.Column.FieldName == nameof(UretimEmriMamulModel.stok_birim_miktari))
            {
                __builder2.OpenElement(677, "div");
                __builder2.AddAttribute(678, "onfocusout",
                    EventCallback.Factory.Create<FocusEventArgs>(this,
                        async e => await ChangeClosedMamul(context.Grid, context)));
                __builder2.OpenComponent<DxSpinEdit<double?>>(679);
                __builder2.AddComponentParameter(680, "BindValueMode", BindValueMode.OnInput);
                __builder2.AddComponentParameter(681, "ShowValidationIcon", true);
                __builder2.AddComponentParameter(682, "Value", model.stok_birim_miktari);
                __builder2.AddComponentParameter(683, "ValueChanged",
                    EventCallback.Factory.Create<double?>(this,
                        (double? __value) => model.stok_birim_miktari = __value));
                __builder2.AddComponentParameter(684, "DisplayFormat", "N2");
                __builder2.AddComponentParameter(685, "decimals", "2");
                __builder2.AddComponentParameter(686, "ValueIncrement", _amountPrecisionValue);
                __builder2.AddComponentParameter(687, "NullText", " ");
                // Every keystroke in the quantity box reruns MamulKalemHesapla for
                // stok_birim_miktari.
                __builder2.AddComponentParameter(688, "TextInput",
                    EventCallback.Factory.Create(this,
                        async () => await MamulKalemHesapla(model, nameof(UretimEmriMamulModel.stok_birim_miktari))));
                __builder2.AddComponentParameter(689, "ListenChangedField", "stok_birim_miktari");
                __builder2.AddComponentParameter(690, "ChangedListElement",
                    new Func<UretimEmriMamulModel, string, Task>(MamulKalemHesapla));
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }

            // Width editor. The field name is held in a local here and captured by the TextInput
            // lambda. It is the same string the nameof calls give in the other blocks.
            if (context.Column.FieldName == nameof(UretimEmriMamulModel.eni))
            {
                // This local shadows nothing: the display template's fieldName belongs to a
                // different lambda.
                string fieldName = nameof(UretimEmriMamulModel.eni);

                __builder2.OpenElement(691, "div");
                __builder2.AddAttribute(692, "onfocusout",
                    EventCallback.Factory.Create<FocusEventArgs>(this,
                        async e => await ChangeClosedMamul(context.Grid, context)));
                __builder2.OpenComponent<DxSpinEdit<double?>>(693);
                __builder2.AddComponentParameter(694, "BindValueMode", BindValueMode.OnInput);
                __builder2.AddComponentParameter(695, "ShowValidationIcon", true);
                __builder2.AddComponentParameter(696, "Value", model.eni);
                __builder2.AddComponentParameter(697, "ValueChanged",
                    EventCallback.Factory.Create<double?>(this, (double? __value) => model.eni = __value));
                __builder2.AddComponentParameter(698, "DisplayFormat", "N2");
                __builder2.AddComponentParameter(699, "ValueIncrement", _amountPrecisionValue);
                __builder2.AddComponentParameter(700, "decimals", "2");
                __builder2.AddComponentParameter(701, "NullText", " ");
                __builder2.AddComponentParameter(702, "TextInput",
                    EventCallback.Factory.Create(this, async () => await MamulKalemHesapla(model, fieldName)));
                __builder2.AddComponentParameter(703, "ListenChangedField", "eni");
                __builder2.AddComponentParameter(704, "ChangedListElement",
                    new Func<UretimEmriMamulModel, string, Task>(MamulKalemHesapla));
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }

            // Length editor, same wiring as the width editor, recalculating under boyu.
            if (context.Column.FieldName == nameof(UretimEmriMamulModel.boyu))
            {
                string fieldName = nameof(UretimEmriMamulModel.boyu);

                __builder2.OpenElement(705, "div");
                __builder2.AddAttribute(706, "onfocusout",
                    EventCallback.Factory.Create<FocusEventArgs>(this,
                        async e => await ChangeClosedMamul(context.Grid, context)));
                __builder2.OpenComponent<DxSpinEdit<double?>>(707);
                __builder2.AddComponentParameter(708, "BindValueMode", BindValueMode.OnInput);
                __builder2.AddComponentParameter(709, "ShowValidationIcon", true);
                __builder2.AddComponentParameter(710, "Value", model.boyu);
                __builder2.AddComponentParameter(711, "ValueChanged",
                    EventCallback.Factory.Create<double?>(this, (double? __value) => model.boyu = __value));
                __builder2.AddComponentParameter(712, "DisplayFormat", "N2");
                __builder2.AddComponentParameter(713, "ValueIncrement", _amountPrecisionValue);
                __builder2.AddComponentParameter(714, "decimals", "2");
                __builder2.AddComponentParameter(715, "NullText", " ");
                __builder2.AddComponentParameter(716, "TextInput",
                    EventCallback.Factory.Create(this, async () => await MamulKalemHesapla(model, fieldName)));
                __builder2.AddComponentParameter(717, "ListenChangedField", "boyu");
                __builder2.AddComponentParameter(718, "ChangedListElement",
                    new Func<UretimEmriMamulModel, string, Task>(MamulKalemHesapla));
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }

            // Height editor, same wiring, recalculating under yukseklik.
            if (context.Column.FieldName == nameof(UretimEmriMamulModel.yukseklik))
            {
                string fieldName = nameof(UretimEmriMamulModel.yukseklik);

                __builder2.OpenElement(719, "div");
                __builder2.AddAttribute(720, "onfocusout",
                    EventCallback.Factory.Create<FocusEventArgs>(this,
                        async e => await ChangeClosedMamul(context.Grid, context)));
                __builder2.OpenComponent<DxSpinEdit<double?>>(721);
                __builder2.AddComponentParameter(722, "BindValueMode", BindValueMode.OnInput);
                __builder2.AddComponentParameter(723, "ShowValidationIcon", true);
                __builder2.AddComponentParameter(724, "Value", model.yukseklik);
                __builder2.AddComponentParameter(725, "ValueChanged",
                    EventCallback.Factory.Create<double?>(this, (double? __value) => model.yukseklik = __value));
                __builder2.AddComponentParameter(726, "DisplayFormat", "N2");
                __builder2.AddComponentParameter(727, "ValueIncrement", _amountPrecisionValue);
                __builder2.AddComponentParameter(728, "decimals", "2");
                __builder2.AddComponentParameter(729, "NullText", " ");
                __builder2.AddComponentParameter(730, "TextInput",
                    EventCallback.Factory.Create(this, async () => await MamulKalemHesapla(model, fieldName)));
                __builder2.AddComponentParameter(731, "ListenChangedField", "yukseklik");
                __builder2.AddComponentParameter(732, "ChangedListElement",
                    new Func<UretimEmriMamulModel, string, Task>(MamulKalemHesapla));
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }

            // Quantity-ratio editor. From here on, the focusout handlers return
            // ChangeClosedMamul's task directly instead of awaiting it inside an async lambda, and
            // EventCallback awaits it either way.
            if (context.Column.FieldName == nameof(UretimEmriMamulModel.miktar_oran))
            {
                __builder2.OpenElement(733, "div");
                // Returning the task means any exception from ChangeClosedMamul reaches the
                // EventCallback's await, just as in the async form.
                __builder2.AddAttribute(734, "onfocusout",
                    EventCallback.Factory.Create<FocusEventArgs>(this,
                        e => ChangeClosedMamul(context.Grid, context)));
                __builder2.OpenComponent<DxSpinEdit<double?>>(735);
                __builder2.AddComponentParameter(736, "BindValueMode", BindValueMode.OnInput);
                __builder2.AddComponentParameter(737, "ShowValidationIcon", true);
                __builder2.AddComponentParameter(738, "Value", model.miktar_oran);
                __builder2.AddComponentParameter(739, "ValueChanged",
                    EventCallback.Factory.Create<double?>(this, (double? __value) => model.miktar_oran = __value));
                __builder2.AddComponentParameter(740, "DisplayFormat", "N2");
                __builder2.AddComponentParameter(741, "ValueIncrement", _amountPrecisionValue);
                __builder2.AddComponentParameter(742, "decimals", "2");
                __builder2.AddComponentParameter(743, "NullText", " ");
                __builder2.AddComponentParameter(744, "TextInput",
                    EventCallback.Factory.Create(this,
                        async () => await MamulKalemHesapla(model, nameof(UretimEmriMamulModel.miktar_oran))));
                __builder2.AddComponentParameter(745, "ListenChangedField", "miktar_oran");
                __builder2.AddComponentParameter(746, "ChangedListElement",
                    new Func<UretimEmriMamulModel, string, Task>(MamulKalemHesapla));
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }

            // Unit-price editor for birim_fiyati, separate from stok_birim_fiyati. It recalculates
            // under its own field name.
            if (context.Column.FieldName == nameof(UretimEmriMamulModel.birim_fiyati))
            {
                __builder2.OpenElement(747, "div");
                __builder2.AddAttribute(748, "onfocusout",
                    EventCallback.Factory.Create<FocusEventArgs>(this,
                        e => ChangeClosedMamul(context.Grid, context)));
                __builder2.OpenComponent<DxSpinEdit<double?>>(749);
                __builder2.AddComponentParameter(750, "BindValueMode", BindValueMode.OnInput);
                __builder2.AddComponentParameter(751, "ShowValidationIcon", true);
                __builder2.AddComponentParameter(752, "Value", model.birim_fiyati);
                __builder2.AddComponentParameter(753, "ValueChanged",
                    EventCallback.Factory.Create<double?>(this, (double? __value) => model.birim_fiyati = __value));
                __builder2.AddComponentParameter(754, "DisplayFormat", "N2");
                __builder2.AddComponentParameter(755, "ValueIncrement", _amountPrecisionValue);
                __builder2.AddComponentParameter(756, "decimals", "2");
                __builder2.AddComponentParameter(757, "NullText", " ");
                __builder2.AddComponentParameter(758, "TextInput",
                    EventCallback.Factory.Create(this,
                        async () => await MamulKalemHesapla(model, nameof(UretimEmriMamulModel.birim_fiyati))));
                __builder2.AddComponentParameter(759, "ListenChangedField", "birim_fiyati");
                __builder2.AddComponentParameter(760, "ChangedListElement",
                    new Func<UretimEmriMamulModel, string, Task>(MamulKalemHesapla));
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }

            // Currency-amount editor, recalculating under doviz_tutar as the user types.
            if (context.Column.FieldName == nameof(UretimEmriMamulModel.doviz_tutar))
            {
                string fieldName = nameof(UretimEmriMamulModel.doviz_tutar);

                __builder2.OpenElement(761, "div");
                __builder2.AddAttribute(762, "onfocusout",
                    EventCallback.Factory.Create<FocusEventArgs>(this,
                        e => ChangeClosedMamul(context.Grid, context)));
                __builder2.OpenComponent<DxSpinEdit<double?>>(763);
                __builder2.AddComponentParameter(764, "BindValueMode", BindValueMode.OnInput);
                __builder2.AddComponentParameter(765, "ShowValidationIcon", true);
                __builder2.AddComponentParameter(766, "Value", model.doviz_tutar);
                __builder2.AddComponentParameter(767, "ValueChanged",
                    EventCallback.Factory.Create<double?>(this, (double? __value) => model.doviz_tutar = __value));
                __builder2.AddComponentParameter(768, "DisplayFormat", "N2");
                __builder2.AddComponentParameter(769, "ValueIncrement", _amountPrecisionValue);
                __builder2.AddComponentParameter(770, "decimals", "2");
                __builder2.AddComponentParameter(771, "NullText", " ");
                __builder2.AddComponentParameter(772, "TextInput",
                    EventCallback.Factory.Create(this, async () => await MamulKalemHesapla(model, fieldName)));
                __builder2.AddComponentParameter(773, "ListenChangedField", "doviz_tutar");
                __builder2.AddComponentParameter(774, "ChangedListElement",
                    new Func<UretimEmriMamulModel, string, Task>(MamulKalemHesapla));
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }

            // Cost-distribution ratio editor. It recalculates on text input but passes no
            // ListenChangedField or ChangedListElement, unlike the other numeric editors here.
            if (context.Column.FieldName == nameof(UretimEmriMamulModel.maliyet_dagilim_orani))
            {
                string fieldName = nameof(UretimEmriMamulModel.maliyet_dagilim_orani);

                __builder2.OpenElement(775, "div");
                __builder2.AddAttribute(776, "onfocusout",
                    EventCallback.Factory.Create<FocusEventArgs>(this,
                        e => ChangeClosedMamul(context.Grid, context)));
                __builder2.OpenComponent<DxSpinEdit<double?>>(777);
                __builder2.AddComponentParameter(778, "BindValueMode", BindValueMode.OnInput);
                __builder2.AddComponentParameter(779, "ShowValidationIcon", true);
                __builder2.AddComponentParameter(780, "Value", model.maliyet_dagilim_orani);
                __builder2.AddComponentParameter(781, "ValueChanged",
                    EventCallback.Factory.Create<double?>(this,
                        (double? __value) => model.maliyet_dagilim_orani = __value));
                __builder2.AddComponentParameter(782, "DisplayFormat", "N2");
                __builder2.AddComponentParameter(783, "ValueIncrement", _amountPrecisionValue);
                __builder2.AddComponentParameter(784, "decimals", "2");
                __builder2.AddComponentParameter(785, "NullText", " ");
                // Recalculation here comes only from typing in this box, through TextInput.
                __builder2.AddComponentParameter(786, "TextInput",
                    EventCallback.Factory.Create(this, async () => await MamulKalemHesapla(model, fieldName)));
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }

            // Sequence editor for islem_sirasi. It is an integer spin edit with no TextInput
            // handler, so editing it updates the model without calling MamulKalemHesapla.
            if (context.Column.FieldName == nameof(UretimEmriMamulModel.islem_sirasi))
            {
                __builder2.OpenElement(787, "div");
                __builder2.AddAttribute(788, "onfocusout",
                    EventCallback.Factory.Create<FocusEventArgs>(this,
                        e => ChangeClosedMamul(context.Grid, context)));
                // The int? type means a cleared box stores null, which NullText shows as blank.
                __builder2.OpenComponent<DxSpinEdit<int?>>(789);
                __builder2.AddComponentParameter(790, "BindValueMode", BindValueMode.OnInput);
                __builder2.AddComponentParameter(791, "ShowValidationIcon", true);
                __builder2.AddComponentParameter(792, "Value", model.islem_sirasi);
                __builder2.AddComponentParameter(793, "ValueChanged",
                    EventCallback.Factory.Create<int?>(this, (int? __value) => model.islem_sirasi = __value));
                // N0 shows whole numbers with group separators, so 1200 shows as 1,200 under
                // en-US.
                __builder2.AddComponentParameter(794, "DisplayFormat", "N0");
                // The spin buttons step this field by exactly 1, not by _amountPrecisionValue.
                __builder2.AddComponentParameter(795, "Increment", 1);
                __builder2.AddComponentParameter(796, "decimals", "0");
                __builder2.AddComponentParameter(797, "NullText", " ");
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }

            // Exchange-rate editor, wired like the other double editors and recalculating under
            // doviz_kur.
            if (context.Column.FieldName == nameof(UretimEmriMamulModel.doviz_kur))
            {
                string fieldName = nameof(UretimEmriMamulModel.doviz_kur);

                __builder2.OpenElement(798, "div");
                __builder2.AddAttribute(799, "onfocusout",
                    EventCallback.Factory.Create<FocusEventArgs>(this,
                        e => ChangeClosedMamul(context.Grid, context)));
                __builder2.OpenComponent<DxSpinEdit<double?>>(800);
                __builder2.AddComponentParameter(801, "BindValueMode", BindValueMode.OnInput);
                __builder2.AddComponentParameter(802, "ShowValidationIcon", true);
                __builder2.AddComponentParameter(803, "Value", model.doviz_kur);
                __builder2.AddComponentParameter(804, "ValueChanged",
                    EventCallback.Factory.Create<double?>(this, (double? __value) => model.doviz_kur = __value));
                __builder2.AddComponentParameter(805, "DisplayFormat", "N2");
                __builder2.AddComponentParameter(806, "ValueIncrement", _amountPrecisionValue);
                __builder2.AddComponentParameter(807, "decimals", "2");
                __builder2.AddComponentParameter(808, "NullText", " ");
                // Each keystroke in the rate box reruns MamulKalemHesapla for doviz_kur.
                __builder2.AddComponentParameter(809, "TextInput",
                    EventCallback.Factory.Create(this, async () => await MamulKalemHesapla(model, fieldName)));
                __builder2.AddComponentParameter(810, "ListenChangedField", "doviz_kur");
                __builder2.AddComponentParameter(811, "ChangedListElement",
                    new Func<UretimEmriMamulModel, string, Task>(MamulKalemHesapla));
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }
        };
        // As with the display template, the fragment runs on every render of the edited cell, so
        // the field-name checks and the reference captures repeat each time.
        return (_renderFragment);
    }

    /// <summary>
    /// Runs when a display cell is clicked. It opens the clicked row for editing and then shows the
    /// editor for the clicked field.
    /// </summary>
    private async Task ChangeEditRowMamul(int visibleIndex, string fieldName)
    {
        // The row must be in edit mode first, because the field's editor exists only in an edited
        // row. Calling ShowEditorAsync before this would have no editor row to act on.
        await grid.StartEditRowAsync(visibleIndex);
        // Shows the editor for the clicked column, which is the fragment
        // MamulGridColumnEditTemplate renders for that field.
        await grid.ShowEditorAsync(fieldName);
        // Re-renders the page so the display cells, which read from the edit-context model while a
        // row is edited, pick up the new editing state.
        StateHasChanged();
    }

    #endregion
}
