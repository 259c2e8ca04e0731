/*
 * Builds the edit-mode cell content for the production-order detail grid, one editor per column,
 * each bound straight to the row's UretimEmriDetayModel. UretimDetayGridCellEditTemplate picks the
 * editor by the column's field name. Most numeric columns go through RenderDetayGridInput, which
 * builds a numeric GridInput and then calls ChangedRowField once the value changes. Columns
 * without their own case get a plain text span, and clicking it calls ChangeEditRowDetay to move
 * editing to that cell. Each editor reads from and writes back to the same edit model, so an edit
 * is visible to later renders and handlers with no separate copy step.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Common;
using Client.Comps;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Blazor.Internal.CodeWriter;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace Client.Pages.Uretim.IsEmri
{
    public partial class IsEmriKayit : ITabLayoutPage
    {
        /// <summary>
        /// Returns a fragment that the grid renders once for each cell in edit mode. The sequence
        /// numbers used across the cases do not repeat from one case to the next, which keeps each
        /// editor's render-tree positions fixed between renders.
        /// </summary>
        RenderFragment? UretimDetayGridCellEditTemplate(GridDataColumnCellEditTemplateContext context)
        {
            return __builder2 =>
            {
                var fieldName = context.DataColumn.FieldName;
                // The edit model is cast with as, and every case then reads and writes this
                // reference directly, so the row being edited must be an UretimEmriDetayModel.
                var model = context.EditModel as UretimEmriDetayModel;

                switch (fieldName)
                {

                    // Consumption-type picker over Constants.SarfTurleri, storing the short key in
                    // model.tur and showing the text value. Because user input is off, only listed
                    // types can be chosen.
                    case "tur":
                        __builder2.OpenComponent<DxComboBox<KeyValuePair<short, string>, short?>>(768);
                        __builder2.AddComponentParameter(769, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, (KeyboardEventArgs key) => KeyUpDetayInputs(key)));
                        __builder2.AddComponentParameter(770, "TextFieldName", "Value");
                        __builder2.AddComponentParameter(771, "ValueFieldName", "Key");
                        __builder2.AddComponentParameter(772, "AllowUserInput", false);
                        __builder2.AddComponentParameter(773, "Data", Constants.SarfTurleri);
                        // While model.tur is null, the first type's text is shown as a
                        // placeholder. First() throws if SarfTurleri is empty, so the list must
                        // have at least one entry.
                        __builder2.AddComponentParameter(774, "NullText", Constants.SarfTurleri.First().Value);
                        __builder2.AddComponentParameter(775, "Value", model.tur);
                        __builder2.AddComponentParameter(776, "ValueChanged", EventCallback.Factory.Create<short?>(this, __value => model.tur = __value));
                        // ValueExpression lets the editor find model.tur for validation, next to
                        // the Value/ValueChanged pair that does the two-way binding.
                        __builder2.AddComponentParameter(777, "ValueExpression", (Expression<Func<short?>>)(() => model.tur));
                        __builder2.CloseComponent();
                        break;
                    // The stock-code column edits stok_id but shows the item's kod. Multi-select
                    // is on, so one pick goes to SarfSelectboxSelected and a list of picks goes to
                    // SarfSelectboxListSelected, both with this row's model.
                    case "stok_kod":
                        __builder2.OpenComponent<QuavinexPageSelectBox<StokYariMamulResultModel, MultipleMamulSelectBoxPage<StokYariMamulResultModel>>>(778);
                        __builder2.AddComponentParameter(779, "TextFieldName", "kod");
                        __builder2.AddComponentParameter(780, "InGrid", true);
                        __builder2.AddComponentParameter(781, "ReadOnly", false);
                        __builder2.AddComponentParameter(782, "ShowValidationIcon", (bool?)false);
                        __builder2.AddComponentParameter(783, "CssClass", "d-flex p-0 fs-6 btn-group-focus-visible bg-none-input-grid");
                        __builder2.AddComponentParameter(784, "IsMultipleSelect", true);
                        // If the event carries no item, a fresh empty StokYariMamulResultModel is
                        // passed instead, so SarfSelectboxSelected never gets null.
                        __builder2.AddComponentParameter(785, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<StokYariMamulResultModel>>(this, e => SarfSelectboxSelected(model, e.Model ?? new ())));
                        // MultipleSelected is a plain Action, so this async lambda is not awaited
                        // by its caller. The render does not wait for SarfSelectboxListSelected to
                        // finish.
                        __builder2.AddComponentParameter(786, "MultipleSelected", new Action<List<StokYariMamulResultModel>>(async e => await SarfSelectboxListSelected(e, model)));
                        // CustomListAction is passed as a function rather than a list, so
                        // GetYariMamulList(model) runs only when the picker page asks for its
                        // data, using the row's state at that moment.
                        __builder2.AddComponentParameter(787, "PageParameters", new (string, object)[] { ("CustomListAction", new Func<List<StokYariMamulResultModel>>(() => GetYariMamulList(model))) });
                        __builder2.AddComponentParameter(788, "CurrentPage", (ITabLayoutPage)this);
                        __builder2.AddComponentParameter(789, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                        __builder2.AddComponentParameter(790, "Value", model.stok_id);
                        __builder2.AddComponentParameter(791, "ValueChanged", EventCallback.Factory.Create<int?>(this, __value => model.stok_id = __value));
                        __builder2.CloseComponent();
                        break;
                    // Unit picker for the row. Its choices are the a_1birim values from
                    // GetBirimler for the row's current stok_id.
                    case "stok_birim":
                        __builder2.OpenComponent<DxComboBox<string, string>>(792);
                        // The unit list is rebuilt on every render from model.stok_id, so after
                        // the stock item changes, the next render offers that item's units.
                        __builder2.AddComponentParameter(793, "Data", GetBirimler(model.stok_id).Select(p1 => p1.a_1birim));
                        __builder2.AddComponentParameter(794, "Value", model.stok_birim);
                        __builder2.AddComponentParameter(795, "ValueExpression", (Expression<Func<string>>)(() => model.stok_birim));
                        // The unit is written to the model before ChangedRowField runs, so the
                        // handler sees the new unit when it gets only the field name.
                        __builder2.AddComponentParameter(796, "ValueChanged", EventCallback.Factory.Create<string>(this, async (string val) =>
                        {
                            model.stok_birim = val;
                            await ChangedRowField(model, nameof(model.stok_birim));
                        }));
                        __builder2.AddComponentParameter(797, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, key => KeyUpDetayInputs(key)));
                        __builder2.CloseComponent();
                        break;

                    // Each numeric column passes its own start number to the helper, which uses
                    // that number and the next nine. For example, stok_birim_fiyati starts at 798,
                    // so its GridInput is at 798 and its ValueExpression at 807.
                    case "stok_birim_fiyati":
                        RenderDetayGridInput(__builder2, 798, model, nameof(UretimEmriDetayModel.stok_birim_fiyati), model.stok_birim_fiyati, __value => model.stok_birim_fiyati = __value, () => model.stok_birim_fiyati);
                        break;
                    case "stok_birim_miktari":
                        RenderDetayGridInput(__builder2, 807, model, nameof(UretimEmriDetayModel.stok_birim_miktari), model.stok_birim_miktari, __value => model.stok_birim_miktari = __value, () => model.stok_birim_miktari);
                        break;
                    // Free-text note. It only writes aciklama and does not call ChangedRowField,
                    // unlike the unit and numeric editors.
                    case "aciklama":
                        __builder2.OpenComponent<DxTextBox>(816);
                        __builder2.AddComponentParameter(817, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, key => KeyUpDetayInputs(key)));
                        __builder2.AddComponentParameter(818, "Text", model.aciklama);
                        __builder2.AddComponentParameter(819, "TextChanged", EventCallback.Factory.Create<string>(this, __value => model.aciklama = __value));
                        __builder2.AddComponentParameter(820, "TextExpression", (Expression<Func<string>>)(() => model.aciklama));
                        __builder2.CloseComponent();
                        break;
                    case "birim_fiyati":
                        RenderDetayGridInput(__builder2, 821, model, nameof(UretimEmriDetayModel.birim_fiyati), model.birim_fiyati, __value => model.birim_fiyati = __value, () => model.birim_fiyati);
                        break;
                    case "fire_orani":
                        RenderDetayGridInput(__builder2, 830, model, nameof(UretimEmriDetayModel.fire_orani), model.fire_orani, __value => model.fire_orani = __value, () => model.fire_orani);
                        break;
                    case "fire_miktar":
                        RenderDetayGridInput(__builder2, 839, model, nameof(UretimEmriDetayModel.fire_miktar), model.fire_miktar, __value => model.fire_miktar = __value, () => model.fire_miktar);
                        break;
                    // Warehouse picker bound to ambar_id. Its list comes from GetAmbarList, passed
                    // as a method group so it is called on demand. Like the numeric inputs, it
                    // sends key-up events to KeyUpMamulInputs, while type, unit and note use
                    // KeyUpDetayInputs.
                    case "ambar_id":
                        __builder2.OpenComponent<QuavinexPageSelectBox<AmbarModel, MamulSelectBoxPage<AmbarModel>>>(848);
                        __builder2.AddComponentParameter(849, "InGrid", true);
                        __builder2.AddComponentParameter(850, "ShowValidationIcon", (bool?)false);
                        __builder2.AddComponentParameter(851, "CssClass", "d-flex p-0 fs-6 btn-group-focus-visible bg-none-input-grid");
                        __builder2.AddComponentParameter(852, "CurrentPage", (ITabLayoutPage)this);
                        __builder2.AddComponentParameter(853, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                        __builder2.AddComponentParameter(854, "PageParameters", new (string, object)[] { ("CustomListAction", new Func<List<AmbarModel>>(GetAmbarList)) });
                        __builder2.AddComponentParameter(855, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, key => KeyUpMamulInputs(key)));
                        __builder2.AddComponentParameter(856, "Value", model.ambar_id);
                        __builder2.AddComponentParameter(857, "ValueChanged", EventCallback.Factory.Create<int?>(this, __value => model.ambar_id = __value));
                        __builder2.CloseComponent();
                        break;
                    // Currency picker bound to doviz_id. Besides the ValueChanged write, the
                    // chosen DovizResultModel object is also passed to SelectedRowDoviz with this
                    // row.
                    case "doviz_id":
                        __builder2.OpenComponent<QuavinexPageSelectBox<DovizResultModel, MamulSelectBoxPage<DovizResultModel>>>(858);
                        __builder2.AddComponentParameter(859, "InGrid", true);
                        __builder2.AddComponentParameter(860, "ShowValidationIcon", (bool?)false);
                        __builder2.AddComponentParameter(861, "CssClass", "d-flex p-0 fs-6 btn-group-focus-visible bg-none-input-grid");
                        __builder2.AddComponentParameter(862, "Selected", EventCallback.Factory.Create<DovizResultModel>(this, new Action<DovizResultModel>(val => SelectedRowDoviz(val, model))));
                        __builder2.AddComponentParameter(863, "CurrentPage", (ITabLayoutPage)this);
                        __builder2.AddComponentParameter(864, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                        __builder2.AddComponentParameter(865, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, key => KeyUpMamulInputs(key)));
                        __builder2.AddComponentParameter(866, "Value", model.doviz_id);
                        __builder2.AddComponentParameter(867, "ValueChanged", EventCallback.Factory.Create<int?>(this, __value => model.doviz_id = __value));
                        __builder2.CloseComponent();
                        break;
                    case "doviz_kur":
                        RenderDetayGridInput(__builder2, 868, model, nameof(UretimEmriDetayModel.doviz_kur), model.doviz_kur, __value => model.doviz_kur = __value, () => model.doviz_kur);
                        break;

                    case "doviz_birim_fiyati":
                        // Only the foreign-currency unit price passes a display format, so it
                        // shows as N2 (two decimals). The other numeric columns keep the input's
                        // default format.
                        RenderDetayGridInput(__builder2, 877, model, nameof(UretimEmriDetayModel.doviz_birim_fiyati), model.doviz_birim_fiyati, __value => model.doviz_birim_fiyati = __value, () => model.doviz_birim_fiyati, "N2");
                        break;

                    case "_operasyon_list":
                        // A missing operation list is replaced by an empty one for display only.
                        // model.operasyon_list stays null until the user changes the selection.
                        var originalValue = model.operasyon_list ?? new ();
                        __builder2.OpenComponent<DxTagBox<UretimEmriRotaYonetimiModel, int>>(887);
                        __builder2.AddComponentParameter(888, "Data", RotaYonetimiDataSource);
                        __builder2.AddComponentParameter(889, "Values", originalValue);
                        __builder2.AddComponentParameter(890, "ValueFieldName", "operasyon_id");
                        __builder2.AddComponentParameter(891, "TextFieldName", "operasyon_adi");
                        // The selected operation ids are copied into a new List with ToList and
                        // stored on the model, replacing the previous list.
                        __builder2.AddComponentParameter(892, "ValuesChanged", EventCallback.Factory.Create<IEnumerable<int>>(this, (IEnumerable<int> newValues) =>
                        {
                            model.operasyon_list = newValues.ToList();
                        }));
                        __builder2.AddComponentParameter(893, "ClearButtonDisplayMode", DataEditorClearButtonDisplayMode.Auto);
                        __builder2.CloseComponent();
                        break;

                    // Columns without an editor show their display text in a focusable span.
                    // Clicking it moves editing to the clicked cell.
                    default:
                        // If the grid's render helper reports right alignment for this column, the
                        // inner span gets justify-content-end so the text lines up as in view
                        // mode. If grid2 is null, the comparison fails and no extra class is
                        // added.
                        var alignClass = grid2?.GetRenderHelper().GetTextAlignmentCssClass(context.DataColumn) == "dxbl-align-right" ? "justify-content-end" : "";

                        __builder2.OpenElement(894, "span");
                        __builder2.AddAttribute(895, "class", "d-block fs-6 h-100 ps-1 w-100");
                        __builder2.AddAttribute(896, "tabindex", "-1");
                        // VisibleIndex and fieldName are captured for this cell, so
                        // ChangeEditRowDetay gets the row position and column of the span that was
                        // clicked.
                        __builder2.AddAttribute(897, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangeEditRowDetay(context.VisibleIndex, fieldName)));
                        __builder2.OpenElement(898, "span");
                        __builder2.AddAttribute(899, "class", $"align-items-center d-flex h-100 w-100 {alignClass}");
                        __builder2.AddContent(900, context.DisplayText);
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        break;
                }
            };
        }

        /// <summary>
        /// Builds a numeric GridInput for one double? field of the row. The caller's value, setter
        /// and expression do the two-way binding. The field name is passed to ChangedRowField,
        /// which reads the new value from model.
        /// </summary>
        private void RenderDetayGridInput(RenderTreeBuilder builder, int sequence, UretimEmriDetayModel model, string fieldName, double? value, Action<double?> setValue, Expression<Func<double?>> valueExpression, string? displayFormat = null)
        {
            builder.OpenComponent<GridInput<double?>>(sequence);
            builder.AddComponentParameter(sequence + 1, "CssClass", "fs-6");
            builder.AddComponentParameter(sequence + 2, "InputCssClass", "text-end");
            // The DisplayFormat slot uses offset 3 even when it is skipped, so the later
            // parameters keep the same sequence numbers whether or not a format is given.
            if (displayFormat != null)
                builder.AddComponentParameter(sequence + 3, "DisplayFormat", displayFormat);
            builder.AddComponentParameter(sequence + 4, "MaskMode", MaskMode.Numeric);
            // Changed fires with a string, but the handler ignores it, because the bound value
            // reaches the model through ValueChanged.
            builder.AddComponentParameter(sequence + 5, "Changed", EventCallback.Factory.Create<string>(this, async () =>
            {
                // ChangedRowField runs only after this 10 ms pause, not within the synchronous
                // part of the Changed callback.
                await Task.Delay(10);

                await ChangedRowField(model, fieldName);
            }));
            builder.AddComponentParameter(sequence + 6, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, key => KeyUpMamulInputs(key)));
            builder.AddComponentParameter(sequence + 7, "Value", value);
            // The caller's setter is the only place the edited number is written to the model.
            // This callback is the link between the input and the row's field.
            builder.AddComponentParameter(sequence + 8, "ValueChanged", EventCallback.Factory.Create<double?>(this, setValue));
            builder.AddComponentParameter(sequence + 9, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }
    }
}
