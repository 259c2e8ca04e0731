/*
 * Builds the in-cell editor for one row of the mamul grid on the IsEmriKayit page, choosing a
 * control from the column's field name. Each editor binds two-way to one property of the row's
 * UretimEmriMamulModel and sends key presses to the page's shared KeyUpMamulInputs handler. The
 * unit combo box and the numeric inputs also call MamulKalemHesapla with the field name after a
 * change, while the type, warehouse and order-number editors only store the value. Every callback
 * is created against the outer page, so that page re-renders after handling it. Columns with no
 * editor show their display text and pass a click to ChangeEditRowMamul.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using QUAVINEXModels.Models.Api;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Client.Pages.Uretim.IsEmri
{
    public partial class IsEmriKayit : ComponentBase, Components.Interface.ITabLayoutPage, IDisposable
    {
        private sealed partial class MamulCellEditTemplate
        {
            /// <summary>
            /// Writes the frames for a single cell into the builder it is given. The integer passed
            /// with each call is a render-tree sequence number, and each one is used at only one
            /// place. Blazor matches frames between renders by these numbers, so an edited call
            /// should keep its number and a new call needs a number not used elsewhere in this
            /// method.
            /// </summary>
            internal void BuildMamulCellEditor(RenderTreeBuilder __builder2)
            {
                // All handlers, data sources and helper methods live on the outer page. Using it
                // as the EventCallback receiver means the page, not this template, is notified and
                // re-rendered after each event.
                IsEmriKayit @this = Outer.Page;
                // The switch compares this name exactly, so a column whose name matches no case
                // falls through to the read-only display in the default branch.
                string fieldName = context.DataColumn.FieldName;
                // The `as` cast gives null for any other model type. Every editor case reads or
                // writes model, so a column that gets an editor must have a UretimEmriMamulModel
                // as its edit model; only the default case works without one.
                QUAVINEXModels.Models.Api.UretimEmriMamulModel model = context.EditModel as QUAVINEXModels.Models.Api.UretimEmriMamulModel;
                // Assigned only in the default branch, where it holds an extra flex class for
                // right-aligned columns.
                string b;
                switch (fieldName)
                {
                    // Type column: a combo box over the MamulTurleri pairs, displaying each Value
                    // and storing its short Key in model.tur.
                    case "tur":
                        __builder2.OpenComponent<DevExpress.Blazor.DxComboBox<KeyValuePair<short, string>, short?>>(347);
                        // The same KeyUpMamulInputs handler is attached to nearly every editor
                        // below, so keyboard handling for the whole row sits in one method on the
                        // page.
                        __builder2.AddComponentParameter(348, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(@this, @this.KeyUpMamulInputs));
                        __builder2.AddComponentParameter(349, "TextFieldName", "Value");
                        __builder2.AddComponentParameter(350, "ValueFieldName", "Key");
                        // With user input off, the combo only accepts an entry from the list, so
                        // tur is always null or one of the listed keys.
                        __builder2.AddComponentParameter(351, "AllowUserInput", false);
                        __builder2.AddComponentParameter(352, "Data", (IEnumerable<KeyValuePair<short, string>>)Client.Utilities.Constants.MamulTurleri);
                        // The placeholder depends on how many rows the grid already has. With
                        // UretimMamulDataSource empty it shows the text of the first MamulTurleri
                        // entry; with one or more rows it shows the text of the last entry.
                        __builder2.AddComponentParameter(353, "NullText", @this.UretimMamulDataSource.Count == 0 ? Client.Utilities.Constants.MamulTurleri.First().Value : Client.Utilities.Constants.MamulTurleri.Last().Value);
                        __builder2.AddComponentParameter(354, "Value", model.tur);
                        __builder2.AddComponentParameter(355, "ValueChanged", EventCallback.Factory.Create<short?>(@this, __value => model.tur = __value));
                        // ValueExpression names the bound property, so validation messages can be
                        // tied to model.tur.
                        __builder2.AddComponentParameter(356, "ValueExpression", (Expression<Func<short?>>)(() => model.tur));
                        __builder2.CloseComponent();
                        break;
                    // Stock code column: a multi-select page select box wrapped in two spans so it
                    // fills the cell like the default display.
                    case "stok_kod":
                        __builder2.OpenElement(357, "span");
                        __builder2.AddAttribute(358, "class", "d-block fs-6 h-100 ps-1 w-100");
                        // tabindex -1 lets the wrapper receive focus from script or a click while
                        // keeping it out of the Tab order.
                        __builder2.AddAttribute(359, "tabindex", "-1");
                        __builder2.OpenElement(360, "span");
                        __builder2.AddAttribute(361, "class", "align-items-center d-flex h-100 w-100");
                        __builder2.OpenComponent<Client.Components.General.QuavinexPageSelectBox<QUAVINEXModels.Models.Api.StokMamulResultModel, Client.Comps.MultipleMamulSelectBoxPage<QUAVINEXModels.Models.Api.StokMamulResultModel>>>(362);
                        __builder2.AddComponentParameter(363, "TextFieldName", "kod");
                        __builder2.AddComponentParameter(364, "InGrid", true);
                        __builder2.AddComponentParameter(365, "ReadOnly", false);
                        __builder2.AddComponentParameter(366, "ShowValidationIcon", (bool?)false);
                        __builder2.AddComponentParameter(367, "CssClass", "d-flex p-0 fs-6 btn-group-focus-visible bg-none-input-grid");
                        __builder2.AddComponentParameter(368, "IsMultipleSelect", true);
                        // If the selecting event carries no model, an empty StokMamulResultModel
                        // is passed rather than null, so MamulSelectboxSelected always gets an
                        // instance. For example, a cleared selection reaches it as a model with
                        // default field values.
                        __builder2.AddComponentParameter(369, "Selecting", EventCallback.Factory.Create<Client.Components.Models.SelectBoxSelectingEventArgs<QUAVINEXModels.Models.Api.StokMamulResultModel>>(@this, e => @this.MamulSelectboxSelected(model, e.Model ?? new QUAVINEXModels.Models.Api.StokMamulResultModel())));
                        // Used when several stock rows are picked at once; the whole list goes to
                        // MamulSelectboxListSelected. Note that the argument order here (list,
                        // model) differs from MamulSelectboxSelected (model, row).
                        __builder2.AddComponentParameter(370, "MultipleSelected", new Action<List<QUAVINEXModels.Models.Api.StokMamulResultModel>>(e =>
                        {
                            @this.MamulSelectboxListSelected(e, model);
                        }));
                        // The page passes itself as its ITabLayoutPage, along with its popup
                        // functions on the next line.
                        __builder2.AddComponentParameter(371, "CurrentPage", (Client.Components.Interface.ITabLayoutPage)@this);
                        __builder2.AddComponentParameter(372, "PageFunctions", @this.PageSelectBox_PopupSelectFunctions);
                        // The box is bound to stok_id, not to the code text; TextFieldName "kod"
                        // only decides what is displayed.
                        __builder2.AddComponentParameter(373, "Value", model.stok_id);
                        __builder2.AddComponentParameter(374, "ValueChanged", EventCallback.Factory.Create<int?>(@this, __value => model.stok_id = __value));
                        __builder2.CloseComponent();
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        break;
                    // Unit column: the choices are recomputed on each render from GetBirimler for
                    // the row's current stok_id, so choosing another stock item changes the list
                    // the next time the cell is drawn.
                    case "stok_birim":
                        __Blazor.Client.Pages.Uretim.IsEmri.IsEmriKayit.TypeInference.CreateDxComboBox_7<string, string>(__builder2, 375, 376,
                            @this.GetBirimler(model.stok_id).Select(p1 => p1.a_1birim),
                            377, model.stok_birim,
                            378, () => model.stok_birim,
                            379, EventCallback.Factory.Create<string>(@this, async val =>
                            {
                                // The unit is stored before the recalculation is awaited, so
                                // MamulKalemHesapla sees the new unit on the model.
                                model.stok_birim = val;
                                await @this.MamulKalemHesapla(model, "stok_birim");
                            }),
                            380, EventCallback.Factory.Create<KeyboardEventArgs>(@this, @this.KeyUpMamulInputs));
                        break;
                    // Each numeric column below follows one pattern: the value is bound through
                    // ValueChanged, and a separate string callback runs MamulKalemHesapla for that
                    // column. Some cases pass the field name as a literal and others pass
                    // fieldName; inside a case the two strings are equal, because the case label
                    // matched fieldName.
                    case "stok_birim_fiyati":
                        __Blazor.Client.Pages.Uretim.IsEmri.IsEmriKayit.TypeInference.CreateGridInput_8<double?>(__builder2, 381,
                            382, "fs-6",
                            383, "text-end",
                            384, (DevExpress.Blazor.MaskMode)1,
                            385, EventCallback.Factory.Create<string>(@this, async () => await @this.MamulKalemHesapla(model, "stok_birim_fiyati")),
                            386, EventCallback.Factory.Create<KeyboardEventArgs>(@this, @this.KeyUpMamulInputs),
                            387, model.stok_birim_fiyati,
                            388, EventCallback.Factory.Create<double?>(@this, __value => model.stok_birim_fiyati = __value),
                            389, () => model.stok_birim_fiyati);
                        break;
                    case "ek_fiyat":
                        __Blazor.Client.Pages.Uretim.IsEmri.IsEmriKayit.TypeInference.CreateGridInput_9<double?>(__builder2, 390,
                            391, "fs-6",
                            392, "text-end",
                            393, (DevExpress.Blazor.MaskMode)1,
                            394, EventCallback.Factory.Create<string>(@this, async () => await @this.MamulKalemHesapla(model, "ek_fiyat")),
                            395, EventCallback.Factory.Create<KeyboardEventArgs>(@this, @this.KeyUpMamulInputs),
                            396, model.ek_fiyat,
                            397, EventCallback.Factory.Create<double?>(@this, __value => model.ek_fiyat = __value),
                            398, () => model.ek_fiyat);
                        break;
                    case "stok_birim_miktari":
                        __Blazor.Client.Pages.Uretim.IsEmri.IsEmriKayit.TypeInference.CreateGridInput_10<double?>(__builder2, 399,
                            400, "fs-6",
                            401, "text-end",
                            402, (DevExpress.Blazor.MaskMode)1,
                            403, EventCallback.Factory.Create<string>(@this, async () => await @this.MamulKalemHesapla(model, "stok_birim_miktari")),
                            404, EventCallback.Factory.Create<KeyboardEventArgs>(@this, @this.KeyUpMamulInputs),
                            405, model.stok_birim_miktari,
                            406, EventCallback.Factory.Create<double?>(@this, __value => model.stok_birim_miktari = __value),
                            407, () => model.stok_birim_miktari);
                        break;
                    // Eni, boyu and yukseklik use the same input and recalculation path as the
                    // price fields, each keyed by its own field name.
                    case "eni":
                        __Blazor.Client.Pages.Uretim.IsEmri.IsEmriKayit.TypeInference.CreateGridInput_11<double?>(__builder2, 408,
                            409, "fs-6",
                            410, "text-end",
                            411, (DevExpress.Blazor.MaskMode)1,
                            412, EventCallback.Factory.Create<string>(@this, async () => await @this.MamulKalemHesapla(model, fieldName)),
                            413, EventCallback.Factory.Create<KeyboardEventArgs>(@this, @this.KeyUpMamulInputs),
                            414, model.eni,
                            415, EventCallback.Factory.Create<double?>(@this, __value => model.eni = __value),
                            416, () => model.eni);
                        break;
                    case "boyu":
                        __Blazor.Client.Pages.Uretim.IsEmri.IsEmriKayit.TypeInference.CreateGridInput_12<double?>(__builder2, 417,
                            418, "fs-6",
                            419, "text-end",
                            420, (DevExpress.Blazor.MaskMode)1,
                            421, EventCallback.Factory.Create<string>(@this, async () => await @this.MamulKalemHesapla(model, fieldName)),
                            422, EventCallback.Factory.Create<KeyboardEventArgs>(@this, @this.KeyUpMamulInputs),
                            423, model.boyu,
                            424, EventCallback.Factory.Create<double?>(@this, __value => model.boyu = __value),
                            425, () => model.boyu);
                        break;
                    case "yukseklik":
                        __Blazor.Client.Pages.Uretim.IsEmri.IsEmriKayit.TypeInference.CreateGridInput_13<double?>(__builder2, 426,
                            427, "fs-6",
                            428, "text-end",
                            429, (DevExpress.Blazor.MaskMode)1,
                            430, EventCallback.Factory.Create<string>(@this, async () => await @this.MamulKalemHesapla(model, fieldName)),
                            431, EventCallback.Factory.Create<KeyboardEventArgs>(@this, @this.KeyUpMamulInputs),
                            432, model.yukseklik,
                            433, EventCallback.Factory.Create<double?>(@this, __value => model.yukseklik = __value),
                            434, () => model.yukseklik);
                        break;
                    // Like the other numeric columns, miktar_oran starts MamulKalemHesapla only
                    // through the string callback.
                    case "miktar_oran":
                        __Blazor.Client.Pages.Uretim.IsEmri.IsEmriKayit.TypeInference.CreateGridInput_14<double?>(__builder2, 435,
                            436, "fs-6",
                            437, "text-end",
                            438, (DevExpress.Blazor.MaskMode)1,
                            439, EventCallback.Factory.Create<string>(@this, async () => await @this.MamulKalemHesapla(model, fieldName)),
                            440, EventCallback.Factory.Create<KeyboardEventArgs>(@this, @this.KeyUpMamulInputs),
                            441, model.miktar_oran,
                            442, EventCallback.Factory.Create<double?>(@this, __value => model.miktar_oran = __value),
                            443, () => model.miktar_oran);
                        break;
                    case "birim_fiyati":
                        __Blazor.Client.Pages.Uretim.IsEmri.IsEmriKayit.TypeInference.CreateGridInput_15<double?>(__builder2, 444,
                            445, "fs-6",
                            446, "text-end",
                            447, (DevExpress.Blazor.MaskMode)1,
                            448, EventCallback.Factory.Create<string>(@this, async () => await @this.MamulKalemHesapla(model, "birim_fiyati")),
                            449, EventCallback.Factory.Create<KeyboardEventArgs>(@this, @this.KeyUpMamulInputs),
                            450, model.birim_fiyati,
                            451, EventCallback.Factory.Create<double?>(@this, __value => model.birim_fiyati = __value),
                            452, () => model.birim_fiyati);
                        break;
                    // doviz_tutar is both editable here and passed by name to MamulKalemHesapla,
                    // which receives the field name and can treat this column differently.
                    case "doviz_tutar":
                        __Blazor.Client.Pages.Uretim.IsEmri.IsEmriKayit.TypeInference.CreateGridInput_16<double?>(__builder2, 453,
                            454, "fs-6",
                            455, "text-end",
                            456, (DevExpress.Blazor.MaskMode)1,
                            457, EventCallback.Factory.Create<string>(@this, async () => await @this.MamulKalemHesapla(model, fieldName)),
                            458, EventCallback.Factory.Create<KeyboardEventArgs>(@this, @this.KeyUpMamulInputs),
                            459, model.doviz_tutar,
                            460, EventCallback.Factory.Create<double?>(@this, __value => model.doviz_tutar = __value),
                            461, () => model.doviz_tutar);
                        break;
                    // maliyet_dagilim_orani follows the same input and recalculation pattern as
                    // the fields above.
                    case "maliyet_dagilim_orani":
                        __Blazor.Client.Pages.Uretim.IsEmri.IsEmriKayit.TypeInference.CreateGridInput_17<double?>(__builder2, 462,
                            463, "fs-6",
                            464, "text-end",
                            465, (DevExpress.Blazor.MaskMode)1,
                            466, EventCallback.Factory.Create<string>(@this, async () => await @this.MamulKalemHesapla(model, fieldName)),
                            467, EventCallback.Factory.Create<KeyboardEventArgs>(@this, @this.KeyUpMamulInputs),
                            468, model.maliyet_dagilim_orani,
                            469, EventCallback.Factory.Create<double?>(@this, __value => model.maliyet_dagilim_orani = __value),
                            470, () => model.maliyet_dagilim_orani);
                        break;
                    // Warehouse column: a page select box bound to ambar_id. It calls no
                    // recalculation, so changing the warehouse only stores the id.
                    case "ambar_id":
                        __builder2.OpenComponent<Client.Components.General.QuavinexPageSelectBox<QUAVINEXModels.Models.Api.AmbarModel, Client.Comps.MamulSelectBoxPage<QUAVINEXModels.Models.Api.AmbarModel>>>(471);
                        __builder2.AddComponentParameter(472, "InGrid", true);
                        __builder2.AddComponentParameter(473, "ShowValidationIcon", (bool?)false);
                        __builder2.AddComponentParameter(474, "CssClass", "d-flex p-0 fs-6 btn-group-focus-visible bg-none-input-grid");
                        __builder2.AddComponentParameter(475, "CurrentPage", (Client.Components.Interface.ITabLayoutPage)@this);
                        __builder2.AddComponentParameter(476, "PageFunctions", @this.PageSelectBox_PopupSelectFunctions);
                        // The list source is handed over as the GetAmbarList method wrapped in a
                        // Func under the key "CustomListAction", not as a ready-made list.
                        __builder2.AddComponentParameter(477, "PageParameters", new (string, object)[] { ("CustomListAction", new Func<List<QUAVINEXModels.Models.Api.AmbarModel>>(@this.GetAmbarList)) });
                        __builder2.AddComponentParameter(478, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(@this, @this.KeyUpMamulInputs));
                        __builder2.AddComponentParameter(479, "Value", model.ambar_id);
                        __builder2.AddComponentParameter(480, "ValueChanged", EventCallback.Factory.Create<int?>(@this, __value => model.ambar_id = __value));
                        __builder2.CloseComponent();
                        break;
                    // Order number column: a spin editor bound to islem_sirasi, with no
                    // recalculation after a change.
                    case "islem_sirasi":
                        __builder2.OpenComponent<DevExpress.Blazor.DxSpinEdit<int?>>(481);
                        __builder2.AddComponentParameter(482, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(@this, @this.KeyUpMamulInputs));
                        __builder2.AddComponentParameter(483, "Value", model.islem_sirasi);
                        __builder2.AddComponentParameter(484, "ValueChanged", EventCallback.Factory.Create<int?>(@this, __value => model.islem_sirasi = __value));
                        __builder2.AddComponentParameter(485, "ValueExpression", (Expression<Func<int?>>)(() => model.islem_sirasi));
                        __builder2.CloseComponent();
                        break;
                    // Currency column: the Selected callback sends the picked row and this row's
                    // model to SelectedRowDoviz, while ValueChanged separately writes the id into
                    // model.doviz_id.
                    case "doviz_id":
                        __builder2.OpenComponent<Client.Components.General.QuavinexPageSelectBox<QUAVINEXModels.Models.Api.DovizResultModel, Client.Comps.MamulSelectBoxPage<QUAVINEXModels.Models.Api.DovizResultModel>>>(486);
                        __builder2.AddComponentParameter(487, "InGrid", true);
                        __builder2.AddComponentParameter(488, "ShowValidationIcon", (bool?)false);
                        __builder2.AddComponentParameter(489, "CssClass", "d-flex p-0 fs-6 btn-group-focus-visible bg-none-input-grid");
                        __builder2.AddComponentParameter(490, "Selected", EventCallback.Factory.Create<QUAVINEXModels.Models.Api.DovizResultModel>(@this, new Action<QUAVINEXModels.Models.Api.DovizResultModel>(row =>
                        {
                            @this.SelectedRowDoviz(row, model);
                        })));
                        __builder2.AddComponentParameter(491, "CurrentPage", (Client.Components.Interface.ITabLayoutPage)@this);
                        __builder2.AddComponentParameter(492, "PageFunctions", @this.PageSelectBox_PopupSelectFunctions);
                        __builder2.AddComponentParameter(493, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(@this, @this.KeyUpMamulInputs));
                        __builder2.AddComponentParameter(494, "Value", model.doviz_id);
                        __builder2.AddComponentParameter(495, "ValueChanged", EventCallback.Factory.Create<int?>(@this, __value => model.doviz_id = __value));
                        __builder2.CloseComponent();
                        break;
                    // doviz_kur uses the same numeric pattern and passes fieldName, which equals
                    // "doviz_kur" here, to MamulKalemHesapla.
                    case "doviz_kur":
                        __Blazor.Client.Pages.Uretim.IsEmri.IsEmriKayit.TypeInference.CreateGridInput_18<double?>(__builder2, 496,
                            497, "fs-6",
                            498, "text-end",
                            499, (DevExpress.Blazor.MaskMode)1,
                            500, EventCallback.Factory.Create<string>(@this, async () => await @this.MamulKalemHesapla(model, fieldName)),
                            501, EventCallback.Factory.Create<KeyboardEventArgs>(@this, @this.KeyUpMamulInputs),
                            502, model.doviz_kur,
                            503, EventCallback.Factory.Create<double?>(@this, __value => model.doviz_kur = __value),
                            504, () => model.doviz_kur);
                        break;
                    // Columns without an editor show their formatted text and act as a click
                    // target for moving the edit.
                    default:
                        // If grid is null, the null-conditional call gives null, the comparison
                        // fails and b stays empty, so the text is left-aligned. Only a column
                        // whose alignment class is exactly "dxbl-align-right" gets
                        // justify-content-end.
                        b = @this.grid?.GetRenderHelper().GetTextAlignmentCssClass((global::DevExpress.Blazor.IGridColumn)context.DataColumn) == "dxbl-align-right" ? "justify-content-end" : "";
                        __builder2.OpenElement(505, "span");
                        __builder2.AddAttribute(506, "class", "d-block fs-6 h-100 ps-1 w-100");
                        __builder2.AddAttribute(507, "tabindex", "-1");
                        // A click passes the row's visible index and this column's name to
                        // ChangeEditRowMamul, which is awaited through the returned Task.
                        __builder2.AddAttribute(508, "onclick", EventCallback.Factory.Create<MouseEventArgs>(@this, new Func<Task>(() =>
                        {
                            return @this.ChangeEditRowMamul(context.VisibleIndex, fieldName);
                        })));
                        __builder2.OpenElement(509, "span");
                        // b is appended after a trailing space, so an empty b leaves the base
                        // classes unchanged.
                        __builder2.AddAttribute(510, "class", "align-items-center d-flex h-100 w-100 " + b);
                        // DisplayText is the grid's formatted text for the cell, so it can differ
                        // from the raw value on the model.
                        __builder2.AddContent(511, context.DisplayText);
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        break;
                }
            }
        }
    }
}
