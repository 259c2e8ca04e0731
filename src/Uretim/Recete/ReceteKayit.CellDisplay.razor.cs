/*
 * Builds the cell display templates for two DevExpress grids on the recipe page, one for product
 * rows (ReceteMamulModel) and one for route rows (ReceteRotaYonetimiModel). Each template picks
 * its markup from the column's field name and wraps the content in a clickable span whose click
 * calls ChangeEditRowDet with the row's visible index and the field. The content is plain model
 * text, a lookup in Constants.MamulTurleri, or a text-only QuavinexSelectBox whose ValueChanged
 * writes back into the row model. Any other column shows the grid's own display text,
 * right-aligned when the grid's render helper reports right alignment for that column.
 */
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.Interface;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Blazor.Reporting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using DevExpress.Blazor.Internal;

namespace Client.Pages.Uretim.Recete
{
    public partial class ReceteKayit : IDisposable, ITabLayoutPage
    {
        /// <summary>
        /// Template for the product grid; the nested lambdas give a RenderFragment per cell
        /// context, so this body runs each time a cell renders.
        /// </summary>
        private RenderFragment<GridDataColumnCellDisplayTemplateContext> CellDisplayTemplate => context => builder =>
        {
            string fieldName = context.DataColumn.FieldName;
            string colName = context.DataColumn.Name;

            // Columns without a FieldName are identified by their Name instead, and that name is
            // what the branches below and ChangeEditRowDet receive.
            if (string.IsNullOrEmpty(fieldName))
                fieldName = colName;

            ReceteMamulModel model = null;

            // A row in edit mode reads from the edit context's model, so the cell shows unsaved
            // edits and select box changes land in that edit; other rows use the bound item, which
            // "as" turns into null if it is another type.
            if (context.Grid.IsEditingRow(context.VisibleIndex))
            {
                model = (ReceteMamulModel)context.Grid.GetEditContext().Model;
            }
            else
            {
                model = context.DataItem as ReceteMamulModel;
            }

            if (fieldName == "doviz_id")
            {
                // Each branch uses its own block of sequence numbers (0–6, 10–16, 20–26, 30–40,
                // 50–56), so the renderer's diff never matches frames from one branch against
                // another.
                builder.OpenElement(0, "span");
                builder.AddAttribute(1, "class", "d-block fs-6 h-100 ps-1 w-100");
                // Tabindex -1 lets the span take focus from a click or script while keeping it out
                // of the Tab order.
                builder.AddAttribute(2, "tabindex", "-1");
                // The closure captures fieldName after the Name fallback, so unbound columns
                // report their Name to ChangeEditRowDet.
                builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangeEditRowDet(context.VisibleIndex, fieldName)));
                builder.OpenElement(4, "span");
                builder.AddAttribute(5, "class", "align-items-center d-flex h-100 w-100");
                // The currency column shows the name held in doviz_adi rather than the doviz_id
                // value the column is bound to.
                builder.AddContent(6, model.doviz_adi);
                builder.CloseElement();
                builder.CloseElement();
            }
            else if (fieldName == "tur")
            {
                builder.OpenElement(10, "span");
                builder.AddAttribute(11, "class", "d-block fs-6 h-100 ps-1 w-100");
                builder.AddAttribute(12, "tabindex", "-1");
                builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangeEditRowDet(context.VisibleIndex, fieldName)));
                builder.OpenElement(14, "span");
                builder.AddAttribute(15, "class", "align-items-center d-flex h-100 w-100");

                string mamulTuru;
                // A null tur is looked up as key 1; if the key is absent, TryGetValue leaves
                // mamulTuru null and the cell renders no text.
                Constants.MamulTurleri.TryGetValue(model.tur ?? 1, out mamulTuru);

                builder.AddContent(16, mamulTuru);
                builder.CloseElement();
                builder.CloseElement();
            }
            else if (fieldName == "stok_kod")
            {
                builder.OpenElement(20, "span");
                builder.AddAttribute(21, "class", "d-block fs-6 h-100 ps-1 w-100");
                builder.AddAttribute(22, "tabindex", "-1");
                builder.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangeEditRowDet(context.VisibleIndex, fieldName)));
                builder.OpenElement(24, "span");
                builder.AddAttribute(25, "class", "align-items-center d-flex h-100 w-100");
                builder.AddContent(26, model.stok_kod);
                builder.CloseElement();
                builder.CloseElement();
            }
            else if (fieldName == "ambar")
            {
                builder.OpenElement(30, "span");
                builder.AddAttribute(31, "class", "d-block fs-6 h-100 ps-1 w-100");
                builder.AddAttribute(32, "tabindex", "-1");
                builder.AddAttribute(33, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangeEditRowDet(context.VisibleIndex, fieldName)));
                builder.OpenElement(34, "span");
                builder.AddAttribute(35, "class", "align-items-center d-flex h-100 w-100");
                // The select box runs in TextOnly mode to show the warehouse for model.ambar; its
                // ValueChanged assigns straight to the model picked above.
                builder.OpenComponent<QuavinexSelectBox<AmbarModel>>(36);
                builder.AddComponentParameter(37, "CssClass", "d-flex p-0");
                builder.AddComponentParameter(38, "TextOnly", true);
                builder.AddComponentParameter(39, "Value", model.ambar);
                builder.AddComponentParameter(40, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? value) => { model.ambar = value; }));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                // If grid is null the comparison is against null and the extra class stays empty;
                // for a right-aligned column, say a numeric one, "justify-content-end" is appended
                // so the flex span pushes its text to the right edge.
                string rightAlignmentCss = grid?.GetRenderHelper().GetTextAlignmentCssClass(context.DataColumn) == "dxbl-align-right" ? "justify-content-end" : "";

                builder.OpenElement(50, "span");
                builder.AddAttribute(51, "class", "d-block fs-6 h-100 ps-1 w-100");
                builder.AddAttribute(52, "tabindex", "-1");
                builder.AddAttribute(53, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangeEditRowDet(context.VisibleIndex, fieldName)));
                builder.OpenElement(54, "span");
                builder.AddAttribute(55, "class", $"align-items-center d-flex h-100 w-100 {rightAlignmentCss}");
                // DisplayText is the value as the grid formats it for this column.
                builder.AddContent(56, context.DisplayText);
                builder.CloseElement();
                builder.CloseElement();
            }
        };

        /// <summary>
        /// Template for the route grid; when the item is not a ReceteRotaYonetimiModel, a new empty
        /// one is used so the branches can read fields without a null check.
        /// </summary>
        private RenderFragment<GridDataColumnCellDisplayTemplateContext> CellDisplayRota => context => builder =>
        {
            string fieldName = context.DataColumn.FieldName;
            string colName = context.DataColumn.Name;

            ReceteRotaYonetimiModel model = context.DataItem as ReceteRotaYonetimiModel ?? new ReceteRotaYonetimiModel();

            // Both the field and the column name must match, so another column bound to
            // operasyon_id under a different name falls through to the default text branch.
            if (fieldName == "operasyon_id" && colName == "oprs")
            {
                builder.OpenElement(0, "span");
                builder.AddAttribute(1, "class", "d-block fs-6 h-100 ps-1 w-100");
                builder.AddAttribute(2, "tabindex", "-1");
                builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangeEditRowDet(context.VisibleIndex, fieldName)));
                builder.OpenElement(4, "span");
                builder.AddAttribute(5, "class", "align-items-center d-flex h-100 w-100");
                builder.OpenComponent<QuavinexSelectBox<OperasyonModel>>(6);
                builder.AddComponentParameter(7, "CssClass", "d-flex p-0");
                builder.AddComponentParameter(8, "TextOnly", true);
                // When an operation is picked, its aciklama is copied into operasyon_adi, or an
                // empty string if the selection is null; the id itself is stored by the
                // ValueChanged callback below.
                builder.AddComponentParameter(9, "Selected", EventCallback.Factory.Create<OperasyonModel>(this, (OperasyonModel val) => { model.operasyon_adi = val?.aciklama ?? ""; }));
                builder.AddComponentParameter(10, "Value", model.operasyon_id);
                builder.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? value) => { model.operasyon_id = value; }));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
            else if (fieldName == "istasyon_id" && colName == "ist")
            {
                builder.OpenElement(20, "span");
                builder.AddAttribute(21, "class", "d-block fs-6 h-100 ps-1 w-100");
                builder.AddAttribute(22, "tabindex", "-1");
                builder.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangeEditRowDet(context.VisibleIndex, fieldName)));
                builder.OpenElement(24, "span");
                builder.AddAttribute(25, "class", "align-items-center d-flex h-100 w-100");
                builder.OpenComponent<QuavinexSelectBox<IstasyonModel>>(26);
                // Unlike the other select boxes, this one adds w-100 so the station text fills the
                // cell's width.
                builder.AddComponentParameter(27, "CssClass", "d-flex p-0 w-100");
                builder.AddComponentParameter(28, "TextOnly", true);
                builder.AddComponentParameter(29, "Value", model.istasyon_id);
                builder.AddComponentParameter(30, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? value) => { model.istasyon_id = value; }));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                // Same alignment check as the product template, but through grid2, the route
                // grid's reference.
                string rightAlignmentCss = grid2?.GetRenderHelper().GetTextAlignmentCssClass(context.DataColumn) == "dxbl-align-right" ? "justify-content-end" : "";

                builder.OpenElement(40, "span");
                builder.AddAttribute(41, "class", "d-block fs-6 h-100 ps-1 w-100");
                builder.AddAttribute(42, "tabindex", "-1");
                builder.AddAttribute(43, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangeEditRowDet(context.VisibleIndex, fieldName)));
                builder.OpenElement(44, "span");
                builder.AddAttribute(45, "class", $"align-items-center d-flex h-100 w-100 {rightAlignmentCss}");
                builder.AddContent(46, context.DisplayText);
                builder.CloseElement();
                builder.CloseElement();
            }
        };
    }
}
