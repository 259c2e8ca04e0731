/*
 * Returns a render fragment that supplies the in-place editor for a route management grid row,
 * choosing the editor from the column being edited. Each editor is a QuavinexPageSelectBox inside
 * two nested spans. The station column gets a single-select box, and the machine and operator
 * columns get multi-select boxes. Selections are written back to the row's
 * UretimEmriRotaYonetimiModel through callbacks. The machine and operator boxes get their list
 * source from the row's current station id.
 */
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using Client.Comps;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using DevExpress.Blazor;
using DevExpress.Drawing;
using DevExpress.XtraPrinting.Native;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.IdentityModel.Tokens;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Client.Pages.Uretim.IsEmri
{
    public partial class IsEmriKayit : ComponentBase, ITabLayoutPage, System.IDisposable
    {
        /// <summary>
        /// The grid calls this for every cell it puts into edit mode. If a column matches none of
        /// the three checks below, the fragment renders nothing and that cell gets no editor.
        /// </summary>
        private RenderFragment RotaYonetimiGridCellEditTemplate(GridDataColumnCellEditTemplateContext context)
        {
            return builder =>
            {
                // The EditModel must be a UretimEmriRotaYonetimiModel. The branches below read
                // model without a null check.
                UretimEmriRotaYonetimiModel model = context.EditModel as UretimEmriRotaYonetimiModel;

                // Both the bound field and the column Name must match. A different column bound to
                // istasyon_id gets no station editor here.
                if (context.DataColumn.FieldName == "istasyon_id" && ((IGridColumn)context.DataColumn).Name == "ist")
                {
                    builder.OpenElement(1, "span");
                    builder.AddAttribute(1, "class", "d-block fs-6 h-100 ps-1 w-100");
                    builder.AddAttribute(1, "tabindex", "-1");
                    builder.OpenElement(1, "span");
                    builder.AddAttribute(1, "class", "align-items-center d-flex h-100 w-100");

                    builder.OpenComponent<QuavinexPageSelectBox<IstasyonModel, MamulSelectBoxPage<IstasyonModel>>>(0);
                    builder.AddComponentParameter(0, "InGrid", true);
                    builder.AddComponentParameter(0, "ReadOnly", false);
                    builder.AddComponentParameter(0, "CssClass", "d-flex p-0 fs-6 btn-group-focus-visible bg-none-input-grid");
                    builder.AddComponentParameter(0, "Value", model.istasyon_id);
                    builder.AddComponentParameter(0, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<IstasyonModel>>(this, async val =>
                    {
                        // If the selection is cleared (val.Model is null), the row falls back to
                        // id 0 and an empty code and name. These fields are assigned before
                        // IstasyonSelected runs, so that method sees the updated row.
                        model.istasyon_id = val.Model?.id ?? 0;
                        model.istasyon_kod = val.Model?.ozel_kod ?? "";
                        model.istasyon_adi = val.Model?.aciklama ?? "";

                        IstasyonSelected(val, model);
                    }));
                    builder.AddComponentParameter(0, "CurrentPage", (ITabLayoutPage)this);
                    builder.AddComponentParameter(0, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                    builder.CloseComponent();

                    builder.CloseElement();
                    builder.CloseElement();
                }

                // This column is bound to the aciklama field, but its editor edits the row's
                // makineler collection rather than any text.
                if (context.DataColumn.FieldName == "aciklama" && ((IGridColumn)context.DataColumn).Name == "makineler")
                {
                    builder.OpenElement(1, "span");
                    builder.AddAttribute(1, "class", "d-block fs-6 h-100 ps-1 w-100");
                    builder.AddAttribute(1, "tabindex", "-1");
                    builder.OpenElement(1, "span");
                    builder.AddAttribute(1, "class", "align-items-center d-flex h-100 w-100");

                    builder.OpenComponent<QuavinexPageSelectBox<MakineModel, MultipleMamulSelectBoxPage<MakineModel>>>(0);
                    builder.AddComponentParameter(0, "InGrid", true);
                    builder.AddComponentParameter(0, "CssClass", "d-flex p-0 fs-6 btn-group-focus-visible bg-none-input-grid");
                    // The current selection is passed as machine ids, with a null makine_id mapped
                    // to 0. For example, entries with ids 5 and null give [5, 0].
                    builder.AddComponentParameter(0, "MultipleValues", model.makineler.Select(p => p.makine_id ?? 0).ToList());
                    // The box reports the whole chosen list at once, and MakineSelected applies it
                    // to the row.
                    builder.AddComponentParameter(0, "MultipleSelected", (Action<List<MakineModel>>)(val =>
                    {
                        MakineSelected(model, val);
                    }));
                    builder.AddComponentParameter(0, "IsMultipleSelect", true);
                    builder.AddComponentParameter(0, "CurrentPage", (ITabLayoutPage)this);
                    builder.AddComponentParameter(0, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                    // GetMakineListFromIstasyon is called while the fragment renders, using the
                    // station id the row holds at that moment. The box receives the result under
                    // the name CustomListAction.
                    builder.AddComponentParameter(0, "PageParameters",
                        new (string name, object value)[]
                    {
                        ( name: "CustomListAction", value: GetMakineListFromIstasyon(model.istasyon_id)),
                    });

                    builder.CloseComponent();

                    builder.CloseElement();
                    builder.CloseElement();
                }

                // Unlike the two branches above, this one checks only the field name. Any column
                // bound to operator_id gets the operator editor.
                if (context.DataColumn.FieldName == "operator_id")
                {
                    builder.OpenElement(1, "span");
                    builder.AddAttribute(1, "class", "d-block fs-6 h-100 ps-1 w-100");
                    builder.AddAttribute(1, "tabindex", "-1");
                    builder.OpenElement(1, "span");
                    builder.AddAttribute(1, "class", "align-items-center d-flex h-100 w-100");

                    builder.OpenComponent<QuavinexPageSelectBox<OperatorModel, MultipleMamulSelectBoxPage<OperatorModel>>>(0);
                    builder.AddComponentParameter(0, "InGrid", true);
                    builder.AddComponentParameter(0, "CssClass", "d-flex p-0 fs-6 btn-group-focus-visible bg-none-input-grid");
                    // The selected operators come from model.operatorler, with a null operator_id
                    // sent as 0, the same as the machine ids.
                    builder.AddComponentParameter(0, "MultipleValues", model.operatorler.Select(p => p.operator_id ?? 0).ToList());
                    builder.AddComponentParameter(0, "MultipleSelected", (Action<List<OperatorModel>>)(val =>
                    {
                        // OperatorSelected receives the full list chosen in the box, together with
                        // the row being edited.
                        OperatorSelected(model, val);
                    }));
                    builder.AddComponentParameter(0, "IsMultipleSelect", true);
                    builder.AddComponentParameter(0, "CurrentPage", (ITabLayoutPage)this);
                    builder.AddComponentParameter(0, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                    builder.AddComponentParameter(0, "PageParameters",
                        new (string name, object value)[]
                    {
                        ( name: "CustomListAction", value: GetOperatorListFromIstasyon(model.istasyon_id)),
                    });

                    builder.CloseComponent();

                    builder.CloseElement();
                    builder.CloseElement();
                }

            };
        }
    }
}
