/*
 * Builds the in-cell editors for a DevExpress grid that edits recipe product rows
 * (ReceteMamulModel). RenderItem switches on the edited column's field name and emits a matching
 * editor: a combo box, a page-backed select box, a numeric or text-area input, or a clickable
 * read-only span. Each editor binds two ways to a property of the row's edit model. Some editors
 * also call ChangedRowField after a change so the page can react to that field. Key-up events from
 * every editor are routed to KeyUpDetInputs.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Uretim.Recete;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Linq.Expressions;

namespace Client.Pages.Uretim.Recete
{
	public partial class ReceteKayit : ComponentBase, ITabLayoutPage, IDisposable
	{
		/// <summary>
		/// Returns a fresh fragment for each cell render. Every lambda inside captures that
		/// render's context and model, so callbacks always write to the row that was being edited
		/// when the cell was drawn. The grid's edit model must be a ReceteMamulModel: `as` yields
		/// null for any other type, and the `model!` accesses below would then throw.
		/// </summary>
		RenderFragment RenderItem(GridDataColumnCellEditTemplateContext context) => builder =>
		{
			string fieldName = context.DataColumn.FieldName;
			var model = context.EditModel as ReceteMamulModel;
			// nameof is evaluated at compile time and never reads model, so the case labels work
			// even when model is null. A column whose field name matches no case falls through to
			// the read-only default.
			switch (fieldName)
			{
				case nameof(model.tur): 
					// The sequence numbers 365 to 587 are literal, distinct and ascending through
					// the switch. RenderTreeBuilder diffs by sequence, so any new parameter or
					// element needs its own unused constant rather than a computed or reused
					// value.
					builder.OpenComponent<DxComboBox<KeyValuePair<short,string>, short?>>(365);
					builder.AddComponentParameter(366, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, key => KeyUpDetInputs(key)));
					// Each item is a KeyValuePair: the text shown is its Value, and the bound
					// short? is its Key.
					builder.AddComponentParameter(367, "TextFieldName", "Value");
					builder.AddComponentParameter(368, "ValueFieldName", "Key");
					builder.AddComponentParameter(369, "AllowUserInput", false);
					builder.AddComponentParameter(370, "Data", Constants.MamulTurleri);
					// The placeholder depends on whether the grid already has rows. With
					// ReceteMamulDataSource empty it shows the first entry of
					// Constants.MamulTurleri; with one or more rows it shows the last entry. Both
					// First() and Last() throw if MamulTurleri is empty.
					builder.AddComponentParameter(371, "NullText", ReceteMamulDataSource.Count == 0 ? Constants.MamulTurleri.First().Value : Constants.MamulTurleri.Last().Value);
					builder.AddComponentParameter(372, "Value", model!.tur);
					builder.AddComponentParameter(373, "ValueChanged", EventCallback.Factory.Create<short?>(this, __value => model.tur = __value));
					// ValueExpression names model.tur as the bound field, so form validation can
					// relate messages to that property. The same pattern repeats in the cases
					// below.
					builder.AddComponentParameter(374, "ValueExpression", (Expression<Func<short?>>)(() => model!.tur));
					builder.CloseComponent();
					break;
				// The product column displays the selected item's "kod" text but binds the row's
				// stok_id. Two nested spans give it the same full-size, non-tab-focusable layout
				// as the read-only default cell.
				case nameof(model.stok_kod):
					builder.OpenElement(375, "span");
					builder.AddAttribute(376, "class", "d-block fs-6 h-100 ps-1 w-100");
					builder.AddAttribute(377, "tabindex", "-1");
					builder.OpenElement(378, "span");
					builder.AddAttribute(379, "class", "align-items-center d-flex h-100 w-100");
					builder.OpenComponent<Client.Components.General.QuavinexPageSelectBox<StokMamulResultModel, global::Client.Comps.MultipleMamulSelectBoxPage<StokMamulResultModel>>>(380);
					builder.AddComponentParameter(381, "TextFieldName", "kod");
					builder.AddComponentParameter(382, "InGrid", true);
					builder.AddComponentParameter(383, "ReadOnly", false);
					builder.AddComponentParameter(384, "ShowValidationIcon", false);
					builder.AddComponentParameter(385, "CssClass", "d-flex p-0 fs-6 btn-group-focus-visible bg-none-input-grid");
					builder.AddComponentParameter(386, "IsMultipleSelect", true);
					// A single pick goes to MamulSelectboxSelected with the row. If the event
					// carries no model, an empty StokMamulResultModel is passed instead, so the
					// handler never gets null.
					builder.AddComponentParameter(387, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<StokMamulResultModel>>(this, async e => await MamulSelectboxSelected(model!, e.Model ?? new StokMamulResultModel())));
					// With IsMultipleSelect on, a multi-pick arrives as a plain Action carrying
					// the whole list, together with the current row. It is handled separately from
					// the single-item Selecting path.
					builder.AddComponentParameter(388, "MultipleSelected", (Action<List<StokMamulResultModel>>)(e => MamulSelectboxListSelected(e, model!)));
					// The select box receives this page as ITabLayoutPage together with
					// PageSelectBox_PopupSelectFunctions. The same two values are passed to every
					// page-backed select box below.
					builder.AddComponentParameter(389, "CurrentPage", (ITabLayoutPage)this);
					builder.AddComponentParameter(390, "PageFunctions", PageSelectBox_PopupSelectFunctions);
					builder.AddComponentParameter(391, "Value", model!.stok_id);
					builder.AddComponentParameter(392, "ValueChanged", EventCallback.Factory.Create<int?>(this, __value => model.stok_id = __value));
					builder.CloseComponent();
					builder.CloseElement();
					builder.CloseElement();
					break;
				case nameof(model.stok_birim):
					// The unit list comes from GetBirimler for the row's current stok_id. It is
					// rebuilt on every render, so after the product changes the next render offers
					// the new product's units.
					builder.CreateDxComboBox<string, string>(393, 394,
						GetBirimler(model!.stok_id).Select(p => p.birim),
						395, model!.stok_birim, 396,
						(Expression<Func<string>>)(() => model!.stok_birim),
						397, EventCallback.Factory.Create<string>(this, async val =>
						{
							// The new unit is written to the model before ChangedRowField is
							// awaited, so the handler reads the updated stok_birim.
							model.stok_birim = val;
							await ChangedRowField(model, nameof(model.stok_birim));
						}), 398, EventCallback.Factory.Create<KeyboardEventArgs>(this, key => KeyUpDetInputs(key)));
					break;
				case nameof(model.stok_birim_fiyati):
					// Numeric input for unit price. The value of parametreler.GetKurusHane() is
					// passed as an extra argument, as it also is for doviz_tutari and
					// doviz_birim_fiyati.
					builder.CreateQUAVINEXInput(399, 400, true, 401, Client.Components.Models.InputGroupType.Numeric, 402,parametreler.GetKurusHane(), 403,
						EventCallback.Factory.Create<string>(this, async e =>
						{
							// The 10 ms delay yields control before ChangedRowField runs, so the
							// handler runs after the current event dispatch rather than inside it.
							// The same delay precedes every ChangedRowField call made from a
							// numeric input.
							await Task.Delay(10);
							await ChangedRowField(model!, nameof(model.stok_birim_fiyati));
						}), 404, EventCallback.Factory.Create<KeyboardEventArgs>(this, key => KeyUpDetInputs(key)), 405, model!.stok_birim_fiyati, 406, EventCallback.Factory.Create<double?>(this, __value => model.stok_birim_fiyati = __value), 407, (Expression<Func<double?>>)(() => model!.stok_birim_fiyati));
					break;
				case nameof(model.stok_birim_miktari):
					// Quantity input, shaped like the price input. Its extra argument comes from
					// parametreler.GetMamulMiktarHane(), and its changes also trigger
					// ChangedRowField.
					builder.CreateQUAVINEXInput(408, 409, true, 410, Client.Components.Models.InputGroupType.Numeric, 411, parametreler.GetMamulMiktarHane(), 412,
						EventCallback.Factory.Create<string>(this, async e =>
						{
							await Task.Delay(10);
							await ChangedRowField(model!, nameof(model.stok_birim_miktari));
						}), 413, EventCallback.Factory.Create<KeyboardEventArgs>(this, key => KeyUpDetInputs(key)), 414, model!.stok_birim_miktari, 415, EventCallback.Factory.Create<double?>(this, __value => model.stok_birim_miktari = __value), 416, (Expression<Func<double?>>)(() => model!.stok_birim_miktari));
					break;
				case nameof(model.eni):
					// The width, length, height, area, volume and ratio inputs only bind their
					// double? value and forward key-ups. None of them calls ChangedRowField, so
					// editing them starts no row update from this template.
					builder.CreateQUAVINEXInput(417, 418, true, 419, Client.Components.Models.InputGroupType.Numeric, 420, EventCallback.Factory.Create<KeyboardEventArgs>(this, key => KeyUpDetInputs(key)), 421, model!.eni, 422, EventCallback.Factory.Create<double?>(this, __value => model.eni = __value), 423, (Expression<Func<double?>>)(() => model!.eni));
					break;
				case nameof(model.boyu):
					builder.CreateQUAVINEXInput(424, 425, true, 426, Client.Components.Models.InputGroupType.Numeric, 427, EventCallback.Factory.Create<KeyboardEventArgs>(this, key => KeyUpDetInputs(key)), 428, model!.boyu, 429, EventCallback.Factory.Create<double?>(this, __value => model.boyu = __value), 430, (Expression<Func<double?>>)(() => model!.boyu));
					break;
				case nameof(model.yukseklik):
					builder.CreateQUAVINEXInput(431, 432, true, 433, Client.Components.Models.InputGroupType.Numeric, 434, EventCallback.Factory.Create<KeyboardEventArgs>(this, key => KeyUpDetInputs(key)), 435, model!.yukseklik, 436, EventCallback.Factory.Create<double?>(this, __value => model.yukseklik = __value), 437, (Expression<Func<double?>>)(() => model!.yukseklik));
					break;
				case nameof(model.miktar_metrekare):
					builder.CreateQUAVINEXInput(438, 439, true, 440, Client.Components.Models.InputGroupType.Numeric, 441, EventCallback.Factory.Create<KeyboardEventArgs>(this, key => KeyUpDetInputs(key)), 442, model!.miktar_metrekare, 443, EventCallback.Factory.Create<double?>(this, __value => model.miktar_metrekare = __value), 444, (Expression<Func<double?>>)(() => model!.miktar_metrekare));
					break;
				case nameof(model.miktar_metrekup):
					builder.CreateQUAVINEXInput(445, 446, true, 447, Client.Components.Models.InputGroupType.Numeric, 448, EventCallback.Factory.Create<KeyboardEventArgs>(this, key => KeyUpDetInputs(key)), 449, model!.miktar_metrekup, 450, EventCallback.Factory.Create<double?>(this, __value => model.miktar_metrekup = __value), 451, (Expression<Func<double?>>)(() => model!.miktar_metrekup));
					break;
				case nameof(model.miktar_orani):
					builder.CreateQUAVINEXInput(452, 453, true, 454, Client.Components.Models.InputGroupType.Numeric, 455, EventCallback.Factory.Create<KeyboardEventArgs>(this, key => KeyUpDetInputs(key)), 456, model!.miktar_orani, 457, EventCallback.Factory.Create<double?>(this, __value => model.miktar_orani = __value), 458, (Expression<Func<double?>>)(() => model!.miktar_orani));
					break;
				case nameof(model.birim_maliyeti):
					// Unit cost and its currency counterpart pass their string-change callback
					// after the key-up callback, not before it. This is the reverse of the price
					// and quantity inputs, and each value then lands in its matching argument slot
					// of CreateQUAVINEXInput.
					builder.CreateQUAVINEXInput(459, 460, true, 461, Client.Components.Models.InputGroupType.Numeric, 462, EventCallback.Factory.Create<KeyboardEventArgs>(this, key => KeyUpDetInputs(key)), 463, EventCallback.Factory.Create<string>(this, async e =>
					{
						await Task.Delay(10);
						await ChangedRowField(model!, nameof(model.birim_maliyeti));
					}), 464, model!.birim_maliyeti, 465, EventCallback.Factory.Create<double?>(this, __value => model.birim_maliyeti = __value), 466, (Expression<Func<double?>>)(() => model!.birim_maliyeti));
					break;
				case nameof(model.doviz_birim_maliyeti):
					builder.CreateQUAVINEXInput(467, 468, true, 469, Client.Components.Models.InputGroupType.Numeric, 470, EventCallback.Factory.Create<KeyboardEventArgs>(this, key => KeyUpDetInputs(key)), 471, EventCallback.Factory.Create<string>(this, async e =>
					{
						await Task.Delay(10);
						await ChangedRowField(model!, nameof(model.doviz_birim_maliyeti));
					}), 472, model!.doviz_birim_maliyeti, 473, EventCallback.Factory.Create<double?>(this, __value => model.doviz_birim_maliyeti = __value), 474, (Expression<Func<double?>>)(() => model!.doviz_birim_maliyeti));
					break;
				case nameof(model.paketler):
					// Packages, extra notes and the two variant fields render as text areas bound
					// to string properties. Their changes are stored on the model only.
					builder.CreateQUAVINEXInput(475, 476, true, 477, Client.Components.Models.InputGroupType.TextArea, 478, EventCallback.Factory.Create<KeyboardEventArgs>(this, key => KeyUpDetInputs(key)), 479, model!.paketler, 480, EventCallback.Factory.Create<string>(this, __value => model.paketler = __value), 481, (Expression<Func<string>>)(() => model!.paketler));
					break;
				case nameof(model.maliyet):
					// Cost, currency cost and cost distribution ratio are plain bound numerics
					// with no change notification, unlike birim_maliyeti above.
					builder.CreateQUAVINEXInput(482, 483, true, 484, Client.Components.Models.InputGroupType.Numeric, 485, EventCallback.Factory.Create<KeyboardEventArgs>(this, key => KeyUpDetInputs(key)), 486, model!.maliyet, 487, EventCallback.Factory.Create<double?>(this, __value => model.maliyet = __value), 488, (Expression<Func<double?>>)(() => model!.maliyet));
					break;
				case nameof(model.doviz_maliyet):
					builder.CreateQUAVINEXInput(489, 490, true, 491, Client.Components.Models.InputGroupType.Numeric, 492, EventCallback.Factory.Create<KeyboardEventArgs>(this, key => KeyUpDetInputs(key)), 493, model!.doviz_maliyet, 494, EventCallback.Factory.Create<double?>(this, __value => model.doviz_maliyet = __value), 495, (Expression<Func<double?>>)(() => model!.doviz_maliyet));
					break;
				case nameof(model.maliyet_dagilim_orani):
					builder.CreateQUAVINEXInput(496, 497, true, 498, Client.Components.Models.InputGroupType.Numeric, 499, EventCallback.Factory.Create<KeyboardEventArgs>(this, key => KeyUpDetInputs(key)), 500, model!.maliyet_dagilim_orani, 501, EventCallback.Factory.Create<double?>(this, __value => model.maliyet_dagilim_orani = __value), 502, (Expression<Func<double?>>)(() => model!.maliyet_dagilim_orani));
					break;
				case nameof(model.ambar):
					// Warehouse select box bound to the row's ambar id.
					builder.OpenComponent<Client.Components.General.QuavinexPageSelectBox<AmbarModel, global::Client.Comps.MamulSelectBoxPage<AmbarModel>>>(503);
					builder.AddComponentParameter(504, "InGrid", true);
					builder.AddComponentParameter(505, "ShowValidationIcon", false);
					builder.AddComponentParameter(506, "CssClass", "d-flex p-0 fs-6 btn-group-focus-visible bg-none-input-grid");
					builder.AddComponentParameter(507, "CurrentPage", (ITabLayoutPage)this);
					builder.AddComponentParameter(508, "PageFunctions", PageSelectBox_PopupSelectFunctions);
					// PageParameters is an array of name/value tuples. Here it passes GetAmbarList
					// as a Func under the name CustomListAction, so the popup page receives a
					// delegate rather than a precomputed list.
					builder.AddComponentParameter(509, "PageParameters", new (string, object)[] { ("CustomListAction", (Func<List<AmbarModel>>)GetAmbarList) });
					builder.AddComponentParameter(510, "Value", model!.ambar);
					builder.AddComponentParameter(511, "ValueChanged", EventCallback.Factory.Create<int?>(this, __value => model.ambar = __value));
					builder.CloseComponent();
					break;
				case nameof(model.istasyon):
					// Station select box bound to istasyon. It takes no PageParameters, so the
					// popup page gets no CustomListAction from this template.
					builder.OpenComponent<Client.Components.General.QuavinexPageSelectBox<IstasyonModel, global::Client.Comps.MamulSelectBoxPage<IstasyonModel>>>(512);
					builder.AddComponentParameter(513, "InGrid", true);
					builder.AddComponentParameter(514, "ShowValidationIcon", false);
					builder.AddComponentParameter(515, "CssClass", "d-flex p-0 fs-6 btn-group-focus-visible bg-none-input-grid");
					builder.AddComponentParameter(516, "CurrentPage", (ITabLayoutPage)this);
					builder.AddComponentParameter(517, "PageFunctions", PageSelectBox_PopupSelectFunctions);
					builder.AddComponentParameter(518, "Value", model!.istasyon);
					builder.AddComponentParameter(519, "ValueChanged", EventCallback.Factory.Create<int?>(this, __value => model.istasyon = __value));
					builder.CloseComponent();
					break;
				case nameof(model.islem_sirasi):
					// The operation order is the only integer-typed editor here, bound through
					// int? callbacks and an int? expression.
					builder.CreateQUAVINEXInput(520, 521, true, 522, Client.Components.Models.InputGroupType.Numeric, 523, EventCallback.Factory.Create<KeyboardEventArgs>(this, key => KeyUpDetInputs(key)), 524, model!.islem_sirasi, 525, EventCallback.Factory.Create<int?>(this, __value => model.islem_sirasi = __value), 526, (Expression<Func<int?>>)(() => model!.islem_sirasi));
					break;
				case nameof(model.ek_aciklamalar):
					builder.CreateQUAVINEXInput(527, 528, true, 529, Client.Components.Models.InputGroupType.TextArea, 530, EventCallback.Factory.Create<KeyboardEventArgs>(this, key => KeyUpDetInputs(key)), 531, model!.ek_aciklamalar, 532, EventCallback.Factory.Create<string>(this, __value => model.ek_aciklamalar = __value), 533, (Expression<Func<string>>)(() => model!.ek_aciklamalar));
					break;
				case nameof(model.varyant_kodu):
					builder.CreateQUAVINEXInput(534, 535, true, 536, Client.Components.Models.InputGroupType.TextArea, 537, EventCallback.Factory.Create<KeyboardEventArgs>(this, key => KeyUpDetInputs(key)), 538, model!.varyant_kodu, 539, EventCallback.Factory.Create<string>(this, __value => model.varyant_kodu = __value), 540, (Expression<Func<string>>)(() => model!.varyant_kodu));
					break;
				case nameof(model.varyant_adi):
					builder.CreateQUAVINEXInput(541, 542, true, 543, Client.Components.Models.InputGroupType.TextArea, 544, EventCallback.Factory.Create<KeyboardEventArgs>(this, key => KeyUpDetInputs(key)), 545, model!.varyant_adi, 546, EventCallback.Factory.Create<string>(this, __value => model.varyant_adi = __value), 547, (Expression<Func<string>>)(() => model!.varyant_adi));
					break;
				case nameof(model.doviz_id):
					// Currency select box bound to doviz_id.
					builder.OpenComponent<Client.Components.General.QuavinexPageSelectBox<DovizResultModel, global::Client.Comps.MamulSelectBoxPage<DovizResultModel>>>(548);
					builder.AddComponentParameter(549, "InGrid", true);
					builder.AddComponentParameter(550, "ShowValidationIcon", false);
					builder.AddComponentParameter(551, "CssClass", "d-flex p-0 fs-6 btn-group-focus-visible bg-none-input-grid");
					// Besides updating doviz_id through ValueChanged, a selection also passes the
					// full DovizResultModel and the row to SelectedRowDoviz.
					builder.AddComponentParameter(552, "Selected", EventCallback.Factory.Create<DovizResultModel>(this, val => SelectedRowDoviz(val, model!)));
					builder.AddComponentParameter(553, "CurrentPage", (ITabLayoutPage)this);
					builder.AddComponentParameter(554, "PageFunctions", PageSelectBox_PopupSelectFunctions);
					builder.AddComponentParameter(555, "Value", model!.doviz_id);
					builder.AddComponentParameter(556, "ValueChanged", EventCallback.Factory.Create<int?>(this, __value => model.doviz_id = __value));
					builder.CloseComponent();
					break;
				case nameof(model.doviz_tutari):
					builder.CreateQUAVINEXInput(557, 558, true, 559, Client.Components.Models.InputGroupType.Numeric, 560, parametreler.GetKurusHane(), 561, EventCallback.Factory.Create<KeyboardEventArgs>(this, key => KeyUpDetInputs(key)), 562, model!.doviz_tutari, 563, EventCallback.Factory.Create<double?>(this, __value => model.doviz_tutari = __value), 564, (Expression<Func<double?>>)(() => model!.doviz_tutari));
					break;
				case nameof(model.doviz_kuru):
					// Exchange rate input; a rate change triggers ChangedRowField for doviz_kuru
					// after the usual short delay.
					builder.CreateQUAVINEXInput(565, 566, true, 567, Client.Components.Models.InputGroupType.Numeric, 568, EventCallback.Factory.Create<KeyboardEventArgs>(this, key => KeyUpDetInputs(key)), 569, EventCallback.Factory.Create<string>(this, async e =>
					{
						await Task.Delay(10);
						await ChangedRowField(model!, nameof(model.doviz_kuru));
					}), 570, model!.doviz_kuru, 571, EventCallback.Factory.Create<double?>(this, __value => model.doviz_kuru = __value), 572, (Expression<Func<double?>>)(() => model!.doviz_kuru));
					break;
				case nameof(model.doviz_birim_fiyati):
					// This is the only editor bound to a non-nullable decimal, so its callback and
					// expression use decimal while the other numeric fields use double? or int?.
					builder.CreateQUAVINEXInput(573, 574, true, 575, Client.Components.Models.InputGroupType.Numeric, 576,parametreler.GetKurusHane(), 577, EventCallback.Factory.Create<KeyboardEventArgs>(this, key => KeyUpDetInputs(key)),578, model!.doviz_birim_fiyati, 579, EventCallback.Factory.Create<decimal>(this, __value => model.doviz_birim_fiyati = __value), 580, (Expression<Func<decimal>>)(() => model!.doviz_birim_fiyati));
					break;
				default:
					// Right-aligned columns (the helper returns "dxbl-align-right") get
					// justify-content-end, so the flex content sits on the right. If grid is null,
					// or the column has any other alignment, the comparison is false and no class
					// is added.
					var textalignclass = grid?.GetRenderHelper().GetTextAlignmentCssClass(context.DataColumn) == "dxbl-align-right" ? "justify-content-end" : "";
					builder.OpenElement(581, "span");
					builder.AddAttribute(582, "class", "d-block fs-6 h-100 ps-1 w-100");
					builder.AddAttribute(583, "tabindex", "-1");
					// Clicking the read-only cell passes its visible row index and field name to
					// ChangeEditRowDet. The default case has no editor of its own, so this click
					// is its only interaction.
					builder.AddAttribute(584, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangeEditRowDet(context.VisibleIndex, fieldName)));
					builder.OpenElement(585, "span");
					builder.AddAttribute(586, "class", $"align-items-center d-flex h-100 w-100 {textalignclass}");
					// Shows the grid's formatted DisplayText rather than a raw model value, so
					// column formatting is kept.
					builder.AddContent(587, context.DisplayText);
					builder.CloseElement();
					builder.CloseElement();
					break;
			}
		};
	}
}
