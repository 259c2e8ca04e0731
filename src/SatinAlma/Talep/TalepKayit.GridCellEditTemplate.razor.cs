/*
 * Builds the in-place editors for the cells of the request-detail grid, with one fragment per
 * column chosen by the column's field name. Stock code and name columns get a stock select box,
 * the unit column gets a combo box, and the project column gets a project select box. The numeric
 * and text columns go through one generic input helper, which reruns KalemHesapla on each change.
 * Any other column is shown as a clickable span. Key-up events are passed to the shared grid
 * keyboard handlers. Editors wrapped in a cell must call OpenGridCell and CloseGridCell as a pair,
 * because the wrapper's elements stay open between the two calls.
 */
using QUAVINEXModels;
using QUAVINEXModels.Models.Api;
using Client.Components;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Pages.ProjeYonetimi;
using Client.Pages.Stok;
using DevExpress.Blazor;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.DataAccess.EntityFramework;
using DevExpress.DataAccess.Sql;
using DevExpress.Pdf.Native;
using DevExpress.Xpo;
using DevExpress.XtraReports.UI;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Microsoft.VisualBasic;
using Client.Models;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using DevExpress.Blazor.Internal.TextProcessing;
using Client.Pages.Uretim;

namespace Client.Pages.SatinAlma.Talep
{
    public partial class TalepKayit : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Grid Kalem Template
        public RenderFragment GridCellEditTemplate(GridDataColumnCellEditTemplateContext context) => builder =>
        {
            string fieldName = context.DataColumn.FieldName;
            // The `as` cast gives null for any other edit-model type, so every case except the
            // default one expects a TalepDetayModel row.
            TalepDetayModel model = context.EditModel as TalepDetayModel;

            switch (fieldName)
            {
                case "skod":
                    StokSelectBox(builder, model, "kod");
                    break;
                case "sadi":
                    StokSelectBox(builder, model, "adi");
                    break;
                case "sbrmmik":
                    KalemInput(builder, model, InputGroupType.Numeric, model.sbrmmik, v => model.sbrmmik = v, () => model.sbrmmik, KalemKeyUp);
                    break;
                case "sabirim":
                    BirimComboBox(builder, model);
                    break;
                case "sbrmfiy":
                    // The format string has one required integer digit and BASAMAK optional
                    // decimal places. For example, if BASAMAK were 4, the result would be
                    // "0.####", so 12.5 shows as 12.5 and 12.123456 is cut to four decimals. Unit
                    // price uses its own key-up handler instead of KalemKeyUp.
                    KalemInput(builder, model, InputGroupType.Numeric, model.sbrmfiy, v => model.sbrmfiy = v, () => model.sbrmfiy, Grid_BrFiyat_OnKeyUp, format: "0." + new string('#', BASAMAK));
                    break;
                case "skdvo":
                    KalemInput(builder, model, InputGroupType.Numeric, model.skdvo, v => model.skdvo = v, () => model.skdvo, KalemKeyUp);
                    break;
                case "sisko":
                    KalemInput(builder, model, InputGroupType.Numeric, model.sisko, v => model.sisko = v, () => model.sisko, KalemKeyUp);
                    break;
                case "sisko1":
                    KalemInput(builder, model, InputGroupType.Numeric, model.sisko1, v => model.sisko1 = v, () => model.sisko1, KalemKeyUp);
                    break;
                case "sisko2":
                    KalemInput(builder, model, InputGroupType.Numeric, model.sisko2, v => model.sisko2 = v, () => model.sisko2, KalemKeyUp);
                    break;
                case "sisko3":
                    KalemInput(builder, model, InputGroupType.Numeric, model.sisko3, v => model.sisko3 = v, () => model.sisko3, KalemKeyUp);
                    break;
                case "sisko4":
                    KalemInput(builder, model, InputGroupType.Numeric, model.sisko4, v => model.sisko4 = v, () => model.sisko4, KalemKeyUp);
                    break;
                case "sisko5":
                    KalemInput(builder, model, InputGroupType.Numeric, model.sisko5, v => model.sisko5 = v, () => model.sisko5, KalemKeyUp);
                    break;
                case "a_acik":
                    // Free-text columns are limited to 99 characters and take no format; the
                    // numeric parsing settings do not apply to them.
                    KalemInput(builder, model, InputGroupType.Text, model.a_acik, v => model.a_acik = v, () => model.a_acik, KalemKeyUp, maxLength: 99);
                    break;
                case "a_indirim":
                    KalemInput(builder, model, InputGroupType.Numeric, model.a_indirim, v => model.a_indirim = v, () => model.a_indirim, KalemKeyUp);
                    break;
                case "sdovadi":
                    KalemInput(builder, model, InputGroupType.Text, model.sdovadi, v => model.sdovadi = v, () => model.sdovadi, KalemKeyUp, maxLength: 99);
                    break;
                case "sdovkur":
                    KalemInput(builder, model, InputGroupType.Numeric, model.sdovkur, v => model.sdovkur = v, () => model.sdovkur, KalemKeyUp, format: "0." + new string('#', BASAMAK));
                    break;
                case "sdovtutharic":
                    KalemInput(builder, model, InputGroupType.Numeric, model.sdovtutharic, v => model.sdovtutharic = v, () => model.sdovtutharic, KalemKeyUp, format: "0." + new string('#', BASAMAK));
                    break;
                case "a_kdvtevora":
                    KalemInput(builder, model, InputGroupType.Numeric, model.a_kdvtevora, v => model.a_kdvtevora = v, () => model.a_kdvtevora, KalemKeyUp, format: "0." + new string('#', BASAMAK));
                    break;
                case "proje_kod":
                    ProjeSelectBox(builder, model);
                    break;
                default:
                    // Columns the grid aligns right get justify-content-end, so the flex span
                    // keeps the text on the right. If TalepGrid is null, the comparison is false
                    // and no extra class is added.
                    string alignClass = TalepGrid?.GetRenderHelper().GetTextAlignmentCssClass(context.DataColumn) == "dxbl-align-right" ? "justify-content-end" : "";
                    builder.OpenElement(0, "span");
                    builder.AddAttribute(1, "class", "d-block fs-6 h-100 ps-1 w-100");
                    builder.AddAttribute(2, "tabindex", "-1");
                    // A click on a non-editable cell passes this row's visible index and field
                    // name to Grid_OnClickItem, together with the detail source, the grid and the
                    // "sid" key of type int?.
                    builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Grid_OnClickItem<TalepDetayModel>(TalepDetDataSource, TalepGrid, "sid", typeof(int?), context.VisibleIndex, fieldName)));
                    builder.OpenElement(4, "span");
                    builder.AddAttribute(5, "class", "align-items-center d-flex h-100 w-100 " + alignClass);
                    // DisplayText is the grid's formatted text, so this cell shows the value
                    // without letting it be edited.
                    builder.AddContent(6, context.DisplayText);
                    builder.CloseElement();
                    builder.CloseElement();
                    break;
            }
        };

        /// <summary>
        /// Shared key-up handler for most editors. It routes the key to Grid_KeyUp with the same
        /// data source, grid and "sid" key settings as the click handler.
        /// </summary>
        private Task KalemKeyUp(KeyboardEventArgs key)
        {
            return Grid_KeyUp<TalepDetayModel>(key, TalepDetDataSource, TalepGrid, "sid", typeof(int?));
        }

        /// <summary>
        /// Returns the "StokModel_Search" page parameter. Returns null when PageParameters is null
        /// or the key is missing. Because it is passed as a delegate, the value is read each time
        /// the select box calls it, not when the cell renders.
        /// </summary>
        private object StokAramaYontemi()
        {
            if (PageParameters != null && PageParameters.TryGetValue("StokModel_Search", out object deger))
            {
                return deger;
            }
            return null;
        }

        /// <summary>
        /// Opens the same two nested spans as the default cell, using sequence numbers 0 to 4, and
        /// leaves both open. Callers continue from sequence 5 and must finish with CloseGridCell.
        /// </summary>
        private static void OpenGridCell(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "class", "d-block fs-6 h-100 ps-1 w-100");
            builder.AddAttribute(2, "tabindex", "-1");
            builder.OpenElement(3, "span");
            builder.AddAttribute(4, "class", "align-items-center d-flex h-100 w-100");
        }

        /// <summary>
        /// Closes the inner span and then the outer span opened by OpenGridCell. It must run after
        /// the caller's component is closed.
        /// </summary>
        private static void CloseGridCell(RenderTreeBuilder builder)
        {
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Generic input for one row field. Value, ValueChanged and ValueExpression together give
        /// two-way binding: the setter lambda writes the property, and the expression names it for
        /// validation.
        /// </summary>
        private void KalemInput<TValue>(RenderTreeBuilder builder, TalepDetayModel model, InputGroupType inputType, TValue value, Action<TValue> valueChanged, System.Linq.Expressions.Expression<Func<TValue>> valueExpression, Func<KeyboardEventArgs, Task> onKeyUp, string format = null, int? maxLength = null)
        {
            builder.OpenComponent<QUAVINEXInput<TValue>>(0);
            builder.AddComponentParameter(1, "InGrid", true);
            builder.AddComponentParameter(2, "InputType", inputType);
            // Format and MaxLength are added only when a caller supplies them, so otherwise the
            // input's own defaults apply.
            if (format != null)
            {
                builder.AddComponentParameter(3, "Format", format);
            }
            if (maxLength != null)
            {
                builder.AddComponentParameter(4, "MaxLength", maxLength);
            }
            // Any committed change recalculates the whole row through KalemHesapla, whatever the
            // changed text is.
            builder.AddComponentParameter(5, "OnChange", EventCallback.Factory.Create<string>(this, (string e) => KalemHesapla(model)));
            builder.AddComponentParameter(6, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, onKeyUp));
            builder.AddComponentParameter(7, "Value", value);
            builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<TValue>(this, valueChanged));
            builder.AddComponentParameter(9, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// textFieldName decides whether the box shows the stock "kod" or "adi" field. The
        /// stock-code and stock-name columns share this builder and the same binding to model.sid.
        /// </summary>
        private void StokSelectBox(RenderTreeBuilder builder, TalepDetayModel model, string textFieldName)
        {
            OpenGridCell(builder);
            builder.OpenComponent<QuavinexPageSelectBox<StokModel, StokAra>>(5);
            builder.AddComponentParameter(6, "TextFieldName", textFieldName);
            builder.AddComponentParameter(7, "InGrid", true);
            builder.AddComponentParameter(8, "ReadOnly", false);
            builder.AddComponentParameter(9, "ShowValidationIcon", (bool?)false);
            builder.AddComponentParameter(10, "CssClass", "d-flex p-0 fs-6 btn-group-focus-visible bg-none-input-grid");
            builder.AddComponentParameter(11, "IsMultipleSelect", true);
            // A single pick adds the item through KalemEkle, using the row's quantity if it is
            // positive and 1 otherwise. For example, a quantity of 3 gives 3, while a null or 0
            // quantity gives 1.
            builder.AddComponentParameter(12, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<StokModel>>(this, (SelectBoxSelectingEventArgs<StokModel> e) =>
                KalemEkle(model, e.Model, model.sbrmmik > 0 ? model.sbrmmik.Value : 1d)));
            // A multi-selection is passed as a list to StokSelected together with the current row.
            builder.AddComponentParameter(13, "MultipleSelected", new Action<List<StokModel>>(e => StokSelected(e, model)));
            builder.AddComponentParameter(14, "CurrentPage", (ITabLayoutPage)this);
            builder.AddComponentParameter(15, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(16, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, key => Grid_Stok_OnKeyUp(key)));
            builder.AddComponentParameter(17, "PageParameters", new (string, object)[] { ("SearchFieldMethod", new Func<object>(StokAramaYontemi)) });
            builder.AddComponentParameter(18, "Value", model.sid);
            builder.AddComponentParameter(19, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? v) => model.sid = v));
            // Both stock columns write to the same stokSecimi field, so it holds whichever stock
            // box rendered last.
            builder.AddComponentReferenceCapture(20, r => stokSecimi = (QuavinexPageSelectBox<StokModel, StokAra>)r);
            builder.CloseComponent();
            CloseGridCell(builder);
        }

        /// <summary>
        /// The unit combo box is not wrapped in the cell spans, so its sequence numbers start at 0.
        /// </summary>
        private void BirimComboBox(RenderTreeBuilder builder, TalepDetayModel model)
        {
            builder.OpenComponent<DxComboBox<string, string>>(0);
            // The unit list comes from GetBirimler for the row's stock id, projected to a_1birim
            // and wrapped in a finished task. The cancellation token is not used.
            builder.AddComponentParameter(1, "DataAsync", new Func<CancellationToken, Task<IEnumerable<string>>>(ct =>
                Task.FromResult<IEnumerable<string>>(GetBirimler(model.sid).Select(l => l.a_1birim))));
            builder.AddComponentParameter(2, "Value", model.sabirim);
            builder.AddComponentParameter(3, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => model.sabirim));
            // The new unit is stored on the model before ChangeRowField runs, so that call sees
            // the updated value.
            builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<string>(this, async (string val) =>
            {
                model.sabirim = val;
                await ChangeRowField(model, "sabirim");
            }));
            builder.AddComponentParameter(5, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, KalemKeyUp));
            builder.CloseComponent();
        }

        /// <summary>
        /// Project picker for the row. It binds the project id to model.proje and copies the
        /// project's code and description when one is selected.
        /// </summary>
        private void ProjeSelectBox(RenderTreeBuilder builder, TalepDetayModel model)
        {
            OpenGridCell(builder);
            builder.OpenComponent<QuavinexPageSelectBox<ProjeModel, ProjeYonetimi.List>>(5);
            builder.AddComponentParameter(6, "InGrid", true);
            builder.AddComponentParameter(7, "ReadOnly", false);
            builder.AddComponentParameter(8, "ShowValidationIcon", (bool?)false);
            builder.AddComponentParameter(9, "CssClass", "d-flex p-0 fs-6 btn-group-focus-visible bg-none-input-grid");
            // If the selection carries no model, both proje_aciklama and proje_kod become null,
            // which clears the row's project text.
            builder.AddComponentParameter(10, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<ProjeModel>>(this, (SelectBoxSelectingEventArgs<ProjeModel> e) =>
            {
                model.proje_aciklama = e.Model?.aciklama;
                model.proje_kod = e.Model?.kod;
            }));
            builder.AddComponentParameter(11, "CurrentPage", (ITabLayoutPage)this);
            builder.AddComponentParameter(12, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(13, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, KalemKeyUp));
            builder.AddComponentParameter(14, "Value", model.proje);
            builder.AddComponentParameter(15, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? v) => model.proje = v));
            builder.CloseComponent();
            CloseGridCell(builder);
        }
        #endregion
    }
}
