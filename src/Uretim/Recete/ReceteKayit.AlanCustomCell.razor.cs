/*
 * Builds the edit-mode cell for one column of a DevExpress grid row bound to a ReceteDetModel,
 * picking the editor from the column's field name. Every editor reads its value from the row's
 * edit model and writes changes straight back to it through a Value/ValueChanged (or
 * Text/TextChanged) pair. Several editors also call ChangedRowField after the user edits, so the
 * page can react to the new value. Most editors share one keyup callback that goes to
 * KeyUpMamulInputs. Columns without their own case get a read-only span, and clicking it calls
 * ChangeEditRowMamul.
 */
using System.Linq.Expressions;
using QUAVINEXModels.Models.Muhasebe;
using QUAVINEXModels.Models.Stok;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Client.Components.General;
using Client.Comps;
using Client.Components.Models;
using DevExpress.Blazor;
using QUAVINEXModels.Models.Api;
using Client.Utilities;


namespace Client.Pages.Uretim.Recete
{
    public partial class ReceteKayit
    {
	    /// <summary>
	    /// Returns a RenderFragment written with direct RenderTreeBuilder calls. Each sequence
	    /// number is used once across all cases and must stay fixed between renders, because
	    /// Blazor's diffing matches frames by these numbers; a new case needs numbers not used
	    /// anywhere else.
	    /// </summary>
	    private RenderFragment alanCustomCell(GridDataColumnCellEditTemplateContext context) => __builder2 =>
	    {
		    var alan = context.DataColumn.FieldName;
		    // The as-cast gives null if the edit model is some other type; every case except
		    // default reads model's members, so they would throw a NullReferenceException in that
		    // situation.
		    var model = context.EditModel as ReceteDetModel;
		    // One callback instance is created per render and handed to most editors, so all their
		    // key-up events reach the same KeyUpMamulInputs handler.
		    var keyUp = EventCallback.Factory.Create<KeyboardEventArgs>(this, KeyUpMamulInputs);
		    // Case labels must match the grid columns' FieldName strings exactly; a field with no
		    // match falls to the default display span.
		    switch (alan)
		    {
			    case "tur":

				    // The combo lists key/value pairs, shows the Value text, and binds the short
				    // Key to the nullable tur field.
				    __builder2.OpenComponent<DxComboBox<KeyValuePair<short, string>, short?>>(0);
				    __builder2.AddComponentParameter(1, "onkeyup", keyUp);
				    __builder2.AddComponentParameter(2, "TextFieldName", "Value");
				    __builder2.AddComponentParameter(3, "ValueFieldName", "Key");
				    __builder2.AddComponentParameter(4, "AllowUserInput", false);
				    __builder2.AddComponentParameter(5, "Data", Constants.SarfTurleri);
				    // While tur is null the box shows the first entry's text as placeholder;
				    // First() throws if SarfTurleri is empty.
				    __builder2.AddComponentParameter(6, "NullText", Constants.SarfTurleri.First().Value);
				    __builder2.AddComponentParameter(7, "Value", model.tur);
				    // Only stores the value; this editor does not call ChangedRowField.
				    __builder2.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<short?>(this, value => { model.tur = value; }));
				    // ValueExpression names model.tur as the bound field, which Blazor uses to
				    // link the editor to that field's validation state.
				    __builder2.AddComponentParameter(9, "ValueExpression", (Expression<Func<short?>>)(() => model.tur));
				    __builder2.CloseComponent();

				    break;
			    case "stok_kod":
				    // The box displays the kod text but its value is the row's stok_id, and it
				    // allows selecting several records at once.
				    __builder2.OpenComponent<QuavinexPageSelectBox<StokYariMamulResultModel, MultipleMamulSelectBoxPage<StokYariMamulResultModel>>>(10);
				    __builder2.AddComponentParameter(11, "TextFieldName", "kod");
				    __builder2.AddComponentParameter(12, "InGrid", true);
				    __builder2.AddComponentParameter(13, "ReadOnly", false);
				    __builder2.AddComponentParameter(14, "ShowValidationIcon", (bool?)false);
				    __builder2.AddComponentParameter(15, "CssClass", "d-flex p-0 fs-6 btn-group-focus-visible bg-none-input-grid");
				    __builder2.AddComponentParameter(16, "IsMultipleSelect", true);
				    // A null selection is replaced by a new empty StokYariMamulResultModel, so
				    // SarfSelectboxSelected never receives null.
				    __builder2.AddComponentParameter(17, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<StokYariMamulResultModel>>(this,
					    e => SarfSelectboxSelected(model, e.Model ?? new StokYariMamulResultModel())));
				    // MultipleSelected is a plain Action, so the async lambda runs as async void
				    // and the select box does not wait for SarfSelectboxListSelected to finish.
				    __builder2.AddComponentParameter(18, "MultipleSelected", new Action<List<StokYariMamulResultModel>>(async e => await SarfSelectboxListSelected(e, model)));
				    // The popup page gets a CustomListAction delegate, and each time that delegate
				    // runs it calls GetYariMamulList with this row.
				    __builder2.AddComponentParameter(19, "PageParameters", new (string, dynamic?)[] {
					    ("CustomListAction", new Func<List<StokYariMamulResultModel>?>(() => GetYariMamulList(model)))
				    });
				    __builder2.AddComponentParameter(20, "CurrentPage", this);
				    __builder2.AddComponentParameter(21, "PageFunctions", PageSelectBox_PopupSelectFunctions);
				    __builder2.AddComponentParameter(22, "Value", model.stok_id);
				    __builder2.AddComponentParameter(23, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { model.stok_id = value; }));
				    __builder2.CloseComponent();

				    break;

			    case "stok_birim":
				    __builder2.OpenComponent<DxComboBox<string, string>>(24);
				    // Unit choices come from GetBirimler for the row's current stok_id and are
				    // reduced to their birim strings; they are recomputed on every render, so a
				    // new stok_id shows new units next time.
				    __builder2.AddComponentParameter(25, "Data", GetBirimler(model.stok_id).Select(p => p.birim));
				    __builder2.AddComponentParameter(26, "Value", model.stok_birim);
				    __builder2.AddComponentParameter(27, "ValueExpression", (Expression<Func<string>>)(() => model.stok_birim));
				    // Stores the unit first and then awaits ChangedRowField, so ChangedRowField
				    // sees the new unit.
				    __builder2.AddComponentParameter(28, "ValueChanged", EventCallback.Factory.Create<string>(this, async (string val) =>
				    {
					    model.stok_birim = val;
					    await ChangedRowField(model, nameof(model.stok_birim));
				    }));
				    __builder2.AddComponentParameter(29, "onkeyup", keyUp);
				    __builder2.CloseComponent();

				    break;
			    case "stok_birim_fiyati":
				    __builder2.OpenComponent<DxMaskedInput<double?>>(30);
				    // The decimal mask comes from parametreler.GetKurusHane, which this price
				    // field shares with stok_birim_miktari and birim_maliyet.
				    __builder2.AddComponentParameter(31, "Mask", parametreler.GetKurusHane());
				    // Task.Delay(10) yields before ChangedRowField runs, which gives the
				    // ValueChanged handler a chance to store the new number on the model first;
				    // without the wait ChangedRowField could read the old value.
				    __builder2.AddComponentParameter(32, "TextChanged", EventCallback.Factory.Create<string>(this, async () =>
				    {
					    await Task.Delay(10);
					    await ChangedRowField(model, nameof(model.stok_birim_fiyati));
				    }));
				    __builder2.AddComponentParameter(33, "onkeyup", keyUp);
				    __builder2.AddComponentParameter(34, "Value", model.stok_birim_fiyati);
				    __builder2.AddComponentParameter(35, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => { model.stok_birim_fiyati = value; }));
				    __builder2.AddComponentParameter(36, "ValueExpression", (Expression<Func<double?>>)(() => model.stok_birim_fiyati));
				    __builder2.CloseComponent();
				    break;
			    // Same pattern as the price cell: masked number, delayed ChangedRowField, two-way
			    // binding to stok_birim_miktari.
			    case "stok_birim_miktari":
				    __builder2.OpenComponent<DxMaskedInput<double?>>(37);
				    __builder2.AddComponentParameter(38, "Mask", parametreler.GetKurusHane());
				    __builder2.AddComponentParameter(39, "TextChanged", EventCallback.Factory.Create<string>(this, async () =>
				    {
					    await Task.Delay(10);
					    await ChangedRowField(model, nameof(model.stok_birim_miktari));
				    }));
				    __builder2.AddComponentParameter(40, "onkeyup", keyUp);
				    __builder2.AddComponentParameter(41, "Value", model.stok_birim_miktari);
				    __builder2.AddComponentParameter(42, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => { model.stok_birim_miktari = value; }));
				    __builder2.AddComponentParameter(43, "ValueExpression", (Expression<Func<double?>>)(() => model.stok_birim_miktari));
				    __builder2.CloseComponent();
				    break;
			    case "aciklama":
				    // Free-text cells like this one only copy the text back to the model and never
				    // call ChangedRowField.
				    __builder2.OpenComponent<DxTextBox>(44);
				    __builder2.AddComponentParameter(45, "onkeyup", keyUp);
				    __builder2.AddComponentParameter(46, "Text", model.aciklama);
				    __builder2.AddComponentParameter(47, "TextChanged", EventCallback.Factory.Create<string>(this, value => { model.aciklama = value; }));
				    __builder2.AddComponentParameter(48, "TextExpression", (Expression<Func<string>>)(() => model.aciklama));
				    __builder2.CloseComponent();
				    break;
			    case "birim_maliyet":

				    // Same masked-input pattern, applied to birim_maliyet.
				    __builder2.OpenComponent<DxMaskedInput<double?>>(49);
				    __builder2.AddComponentParameter(50, "Mask", parametreler.GetKurusHane());
				    __builder2.AddComponentParameter(51, "TextChanged", EventCallback.Factory.Create<string>(this, async () =>
				    {
					    await Task.Delay(10);
					    await ChangedRowField(model, nameof(model.birim_maliyet));
				    }));
				    __builder2.AddComponentParameter(52, "onkeyup", keyUp);
				    __builder2.AddComponentParameter(53, "Value", model.birim_maliyet);
				    __builder2.AddComponentParameter(54, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => { model.birim_maliyet = value; }));
				    __builder2.AddComponentParameter(55, "ValueExpression", (Expression<Func<double?>>)(() => model.birim_maliyet));
				    __builder2.CloseComponent();
				    break;
			    // Plain text binding for haraket_ozel_kod, with no further processing.
			    case "haraket_ozel_kod":
				    __builder2.OpenComponent<DxTextBox>(56);
				    __builder2.AddComponentParameter(57, "onkeyup", keyUp);
				    __builder2.AddComponentParameter(58, "Text", model.haraket_ozel_kod);
				    __builder2.AddComponentParameter(59, "TextChanged", EventCallback.Factory.Create<string>(this, value => { model.haraket_ozel_kod = value; }));
				    __builder2.AddComponentParameter(60, "TextExpression", (Expression<Func<string>>)(() => model.haraket_ozel_kod));
				    __builder2.CloseComponent();
				    break;
			    case "fire_yuzde":
				    __builder2.OpenComponent<DxMaskedInput<double?>>(61);
				    // Uses the fixed "P3" mask instead of a value from parametreler.
				    __builder2.AddComponentParameter(62, "Mask", "P3");
				    // OnInput updates the bound value on every keystroke instead of when the
				    // editor commits, so ValueChanged fires for each keystroke while the user
				    // types the percentage.
				    __builder2.AddComponentParameter(63, "BindValueMode", BindValueMode.OnInput);
				    __builder2.AddComponentParameter(64, "TextChanged", EventCallback.Factory.Create<string>(this, async () =>
				    {
					    await Task.Delay(10);
					    await ChangedRowField(model, nameof(model.fire_yuzde));
				    }));
				    __builder2.AddComponentParameter(65, "onkeyup", keyUp);
				    __builder2.AddComponentParameter(66, "Value", model.fire_yuzde);
				    __builder2.AddComponentParameter(67, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => { model.fire_yuzde = value; }));
				    __builder2.AddComponentParameter(68, "ValueExpression", (Expression<Func<double?>>)(() => model.fire_yuzde));
				    __builder2.CloseComponent();

				    break;

			    case "fire_miktar":
				    __builder2.OpenComponent<DxMaskedInput<double?>>(69);
				    // The quantity mask comes from GetSarfMiktarHane, the same source used for
				    // doviz_birim_maliyeti.
				    __builder2.AddComponentParameter(70, "Mask", parametreler.GetSarfMiktarHane());
				    __builder2.AddComponentParameter(71, "TextChanged", EventCallback.Factory.Create<string>(this, async () =>
				    {
					    await Task.Delay(10);
					    await ChangedRowField(model, nameof(model.fire_miktar));
				    }));
				    __builder2.AddComponentParameter(72, "onkeyup", keyUp);
				    __builder2.AddComponentParameter(73, "Value", model.fire_miktar);
				    __builder2.AddComponentParameter(74, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => { model.fire_miktar = value; }));
				    __builder2.AddComponentParameter(75, "ValueExpression", (Expression<Func<double?>>)(() => model.fire_miktar));
				    __builder2.CloseComponent();

				    break;

			    case "ambar":
				    // Select box whose value is the row's ambar id.
				    __builder2.OpenComponent<QuavinexPageSelectBox<AmbarModel, MamulSelectBoxPage<AmbarModel>>>(76);
				    __builder2.AddComponentParameter(77, "InGrid", true);
				    __builder2.AddComponentParameter(78, "CssClass", "d-flex p-0 fs-6 btn-group-focus-visible bg-none-input-grid");
				    __builder2.AddComponentParameter(79, "CurrentPage", this);
				    __builder2.AddComponentParameter(80, "PageFunctions", PageSelectBox_PopupSelectFunctions);
				    // The parameter key is taken with nameof from the page's CustomListAction
				    // member, so it keeps matching if that member is renamed; the stok_kod case
				    // uses a string literal for the same key.
				    __builder2.AddComponentParameter(81, "PageParameters", new (string, dynamic?)[] {
					    (nameof(MamulSelectBoxPage<AmbarModel>.CustomListAction), new Func<List<AmbarModel>>(GetAmbarList))
				    });
				    __builder2.AddComponentParameter(82, "onkeyup", keyUp);
				    // Only ValueChanged writes back; no recalculation follows a change here.
				    __builder2.AddComponentParameter(83, "Value", model.ambar);
				    __builder2.AddComponentParameter(84, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { model.ambar = value; }));
				    __builder2.CloseComponent();

				    break;

			    case "ek_aciklama":
				    __builder2.OpenComponent<DxTextBox>(85);
				    __builder2.AddComponentParameter(86, "onkeyup", keyUp);
				    __builder2.AddComponentParameter(87, "Text", model.ek_aciklama);
				    __builder2.AddComponentParameter(88, "TextChanged", EventCallback.Factory.Create<string>(this, value => { model.ek_aciklama = value; }));
				    __builder2.AddComponentParameter(89, "TextExpression", (Expression<Func<string>>)(() => model.ek_aciklama));
				    __builder2.CloseComponent();
				    break;

			    case "varyant_kodu":
				    __builder2.OpenComponent<DxTextBox>(90);
				    __builder2.AddComponentParameter(91, "onkeyup", keyUp);
				    __builder2.AddComponentParameter(92, "Text", model.varyant_kodu);
				    __builder2.AddComponentParameter(93, "TextChanged", EventCallback.Factory.Create<string>(this, value => { model.varyant_kodu = value; }));
				    __builder2.AddComponentParameter(94, "TextExpression", (Expression<Func<string>>)(() => model.varyant_kodu));
				    __builder2.CloseComponent();
				    break;

			    case "varyant_adi":
				    __builder2.OpenComponent<DxTextBox>(95);
				    __builder2.AddComponentParameter(96, "onkeyup", keyUp);
				    __builder2.AddComponentParameter(97, "Text", model.varyant_adi);
				    __builder2.AddComponentParameter(98, "TextChanged", EventCallback.Factory.Create<string>(this, value => { model.varyant_adi = value; }));
				    __builder2.AddComponentParameter(99, "TextExpression", (Expression<Func<string>>)(() => model.varyant_adi));
				    __builder2.CloseComponent();
				    break;

			    case "doviz_id":

				    // Select box whose value is the row's doviz_id.
				    __builder2.OpenComponent<QuavinexPageSelectBox<DovizResultModel, MamulSelectBoxPage<DovizResultModel>>>(100);
				    __builder2.AddComponentParameter(101, "InGrid", true);
				    __builder2.AddComponentParameter(102, "CssClass", "d-flex p-0 fs-6 btn-group-focus-visible bg-none-input-grid");
				    // Besides ValueChanged storing the id, Selected gives SelectedRowDoviz the
				    // full picked record together with the row.
				    __builder2.AddComponentParameter(103, "Selected", EventCallback.Factory.Create<DovizResultModel>(this, val => { SelectedRowDoviz(val, model); }));
				    __builder2.AddComponentParameter(104, "CurrentPage", this);
				    __builder2.AddComponentParameter(105, "PageFunctions", PageSelectBox_PopupSelectFunctions);
				    __builder2.AddComponentParameter(106, "onkeyup", keyUp);
				    __builder2.AddComponentParameter(107, "Value", model.doviz_id);
				    __builder2.AddComponentParameter(108, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { model.doviz_id = value; }));
				    __builder2.CloseComponent();

				    break;

			    case "doviz_kur":

				    __builder2.OpenComponent<DxMaskedInput<double?>>(109);
				    // Fixed "N4" mask for the exchange rate.
				    __builder2.AddComponentParameter(110, "Mask", "N4");
				    // The rate stays read-only until a currency is chosen: a null doviz_id becomes
				    // 0, and 0 == 0 makes it read-only, while an id of 5 makes it editable. The
				    // check runs on each render, so choosing a currency unlocks the field on the
				    // next render.
				    __builder2.AddComponentParameter(111, "ReadOnly", (model.doviz_id ?? 0) == 0);
				    __builder2.AddComponentParameter(112, "TextChanged", EventCallback.Factory.Create<string>(this, async () =>
				    {
					    await Task.Delay(10);
					    await ChangedRowField(model, nameof(model.doviz_kur));
				    }));
				    __builder2.AddComponentParameter(113, "onkeyup", keyUp);
				    __builder2.AddComponentParameter(114, "Value", model.doviz_kur);
				    __builder2.AddComponentParameter(115, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => { model.doviz_kur = value; }));
				    __builder2.AddComponentParameter(116, "ValueExpression", (Expression<Func<double?>>)(() => model.doviz_kur));
				    __builder2.CloseComponent();

				    break;

			    case "doviz_birim_maliyeti":

				    __builder2.OpenComponent<DxMaskedInput<double?>>(117);
				    __builder2.AddComponentParameter(118, "Mask", parametreler.GetSarfMiktarHane());
				    // Same currency rule as doviz_kur: editable only when doviz_id is set and not
				    // 0.
				    __builder2.AddComponentParameter(119, "ReadOnly", (model.doviz_id ?? 0) == 0);
				    __builder2.AddComponentParameter(120, "TextChanged", EventCallback.Factory.Create<string>(this, async () =>
				    {
					    await Task.Delay(10);
					    await ChangedRowField(model, nameof(model.doviz_birim_maliyeti));
				    }));
				    __builder2.AddComponentParameter(121, "onkeyup", keyUp);
				    __builder2.AddComponentParameter(122, "Value", model.doviz_birim_maliyeti);
				    __builder2.AddComponentParameter(123, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => { model.doviz_birim_maliyeti = value; }));
				    __builder2.AddComponentParameter(124, "ValueExpression", (Expression<Func<double?>>)(() => model.doviz_birim_maliyeti));
				    __builder2.CloseComponent();

				    break;

			    // The case key has a leading underscore but binds model.operasyon_list, so the
			    // grid column's FieldName has to be this exact string.
			    case "_operasyon_list":

				    // A null list is shown as an empty selection, but the model stays null until
				    // the user changes the tags.
				    var ops = model.operasyon_list ?? new List<int>();
				    // Multi-select tag box over RotaYonetimiDataSource that stores operasyon_id
				    // values and shows operasyon_adi.
				    __builder2.OpenComponent<DxTagBox<ReceteRotaYonetimiModel, int>>(125);
				    __builder2.AddComponentParameter(126, "Data", this.RotaYonetimiDataSource);
				    __builder2.AddComponentParameter(127, "Values", ops);
				    __builder2.AddComponentParameter(128, "ValueFieldName", "operasyon_id");
				    __builder2.AddComponentParameter(129, "TextFieldName", "operasyon_adi");
				    // Each change replaces operasyon_list with a new list made from the selected
				    // ids.
				    __builder2.AddComponentParameter(130, "ValuesChanged", EventCallback.Factory.Create<IEnumerable<int>>(this, newValues => { model.operasyon_list = newValues.ToList(); }));
				    __builder2.AddComponentParameter(131, "ClearButtonDisplayMode", DataEditorClearButtonDisplayMode.Auto);
				    __builder2.CloseComponent();

				    break;


			    case "maliyet_turu":
				    // Unlike tur, this combo binds a non-nullable int, maliyet_turu_id, taken from
				    // the pairs' Key.
				    __builder2.OpenComponent<DxComboBox<KeyValuePair<int, string>, int>>(132);
				    __builder2.AddComponentParameter(133, "onkeyup", keyUp);
				    __builder2.AddComponentParameter(134, "TextFieldName", "Value");
				    __builder2.AddComponentParameter(135, "ValueFieldName", "Key");
				    __builder2.AddComponentParameter(136, "AllowUserInput", false);
				    __builder2.AddComponentParameter(137, "Data", Constants.MaliyetTurleri);
				    // Placeholder text is the first MaliyetTurleri entry, and First() throws if
				    // that collection is empty.
				    __builder2.AddComponentParameter(138, "NullText", Constants.MaliyetTurleri.First().Value);
				    __builder2.AddComponentParameter(139, "Value", model.maliyet_turu_id);
				    __builder2.AddComponentParameter(140, "ValueChanged", EventCallback.Factory.Create<int>(this, value => { model.maliyet_turu_id = value; }));
				    __builder2.AddComponentParameter(141, "ValueExpression", (Expression<Func<int>>)(() => model.maliyet_turu_id));
				    __builder2.CloseComponent();

				    break;
			    default:

				    // Matches the column's own alignment: when the grid's render helper reports
				    // "dxbl-align-right", the inner span gets justify-content-end. If grid2 is
				    // null, the null-conditional yields null and no extra class is added.
				    var className = grid2?.GetRenderHelper().GetTextAlignmentCssClass(context.DataColumn) ==
				                    "dxbl-align-right"
					    ? "justify-content-end"
					    : "";
				    __builder2.OpenElement(142, "span");
				    __builder2.AddAttribute(143, "class", "d-block fs-6 h-100 ps-1 w-100");
				    // tabindex -1 lets the span take focus from a click while leaving it out of
				    // keyboard tab order.
				    __builder2.AddAttribute(144, "tabindex", "-1");
				    // Clicking sends the row's visible index and this field name to
				    // ChangeEditRowMamul.
				    __builder2.AddAttribute(145, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangeEditRowMamul(context.VisibleIndex, alan)));
				    __builder2.OpenElement(146, "span");
				    __builder2.AddAttribute(147, "class", "align-items-center d-flex h-100 w-100 " + className);
				    // Shows the grid's formatted display text for the cell, not the raw model
				    // value.
				    __builder2.AddContent(148, context.DisplayText);
				    __builder2.CloseElement();
				    __builder2.CloseElement();
				    break;
		    }
	    };
    }
}
