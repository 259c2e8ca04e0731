/*
 * Builds the materials and labour panel of the service operations popup in code rather than
 * markup. On the left is a DevExpress grid bound to KullanilanMalzemelerIscilikDataSource; on the
 * right is a column with a grand-total input, which sums a_tutar, and three buttons. The grid's
 * columns, cell display templates and edit templates are render fragments produced by the other
 * methods here. Editable cells are plain input elements whose change events send the row's visible
 * index, field name and new text to OnTextChanged. The command column calls Grid_KeyUp to add a
 * row and DeleteIscilikData to remove one.
 */
using BYMModels.Models.Api;
using Client.Components.General;
using Client.Components.Models;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Client.Pages.ServisYonetimi
{
    public partial class ServisIslemleriPopup
    {
        /// <summary>
        /// Filled by the reference capture after the grid first renders, so it is null before then;
        /// the header add link and the edit-row cancel both read it.
        /// </summary>
        protected GridView KullanilanMalzemelerIscilikGrid;

        /// <summary>
        /// Sequence numbers are fixed literals because Blazor's diffing matches frames between
        /// renders by sequence, so they must not be computed or reordered at run time.
        /// </summary>
        private void BuildMalzemelerIscilikPanel(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-10");
            builder.OpenComponent<GridView>(2);
            builder.AddComponentParameter(3, "Data", KullanilanMalzemelerIscilikDataSource);
            builder.AddComponentParameter(4, "style", "height: 40vh;");
            builder.AddComponentParameter(5, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(6, "FocusedRowEnabled", true);
            builder.AddComponentParameter(7, "ShowFilterRow", true);
            builder.AddComponentParameter(8, "ShowRowContextMenu", true);
            builder.AddComponentParameter(9, "TextWrapEnabled", false);
            builder.AddComponentParameter(10, "Pager", false);
            builder.AddComponentParameter(11, "CustomCellColumns", true);
            builder.AddComponentParameter(12, "ValidationEnabled", false);
            builder.AddComponentParameter(13, "EditNewRowPosition", GridEditNewRowPosition.Bottom);
            // Row saves from the grid's edit row are routed to Grid_EditModelSaving as an awaited
            // callback bound to this component.
            builder.AddComponentParameter(14, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, new Func<GridEditModelSavingEventArgs, Task>(Grid_EditModelSaving)));
            builder.AddComponentParameter(15, "EditMode", GridEditMode.EditRow);
            builder.AddAttribute(16, "Columns", new RenderFragment(BuildMalzemelerIscilikColumns));
            builder.AddAttribute(17, "DataColumnCellDisplayTemplate", new RenderFragment<GridDataColumnCellDisplayTemplateContext>(BuildMalzemelerIscilikCellDisplay));
            builder.AddAttribute(18, "DataColumnCellEditTemplate", new RenderFragment<GridDataColumnCellEditTemplateContext>(BuildMalzemelerIscilikCellEdit));
            // The capture callback runs when the component instance is attached, which stores the
            // live grid in the field used by the command-column handlers.
            builder.AddComponentReferenceCapture(19, value => KullanilanMalzemelerIscilikGrid = (GridView)value);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "col-2 d-flex flex-column");
            builder.OpenComponent<BYMInput<double>>(22);
            builder.AddComponentParameter(23, "title", (string)Localizer["tooltip_servisyonetimi_servisislemlerikayit_geneltoplam"]);
            builder.AddComponentParameter(24, "Type", InputGroupType.number);
            builder.AddComponentParameter(25, "maxLength", (int?)50);
            builder.AddComponentParameter(26, "Label", "Genel Toplam");
            builder.AddComponentParameter(27, "Focus", true);
            // The total is recomputed from the data source on every render, for example rows with
            // a_tutar 10 and 15.5 give 25.5. An empty list gives 0.
            builder.AddComponentParameter(28, "Value", KullanilanMalzemelerIscilikDataSource.Sum(x => x.a_tutar));
            builder.AddComponentParameter(29, "ColClass", "align-items-center col-4 d-flex flex-column mb-3 p-2 w-100");
            builder.CloseComponent();
            AddPanelButton(builder, 30, "Fatura İptal Et", "btn btn-light-primary form-control hover-elevate-up m-4 w-auto");
            AddPanelButton(builder, 31, "Fatura Kapat", "btn btn-light-danger form-control hover-elevate-up m-4 w-auto");
            AddPanelButton(builder, 32, "Yazdır", "btn btn-light-info form-control hover-elevate-up m-4 w-auto");
            builder.CloseElement();
        }

        /// <summary>
        /// OpenRegion gives each button its own sequence space, so the inner numbers 0 to 2 can
        /// repeat across the calls made with 30, 31 and 32.
        /// </summary>
        private static void AddPanelButton(RenderTreeBuilder builder, int sequence, string text, string cssClass)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<DxButton>(0);
            builder.AddComponentParameter(1, "Text", text);
            builder.AddComponentParameter(2, "CssClass", cssClass);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private void BuildMalzemelerIscilikColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxGridCommandColumn>(0);
            builder.AddComponentParameter(1, "Width", "65px");
            // The header shows a plus icon instead of the default command buttons.
            builder.AddAttribute(2, "HeaderTemplate", (RenderFragment<GridCommandColumnHeaderTemplateContext>)(context => header =>
            {
                header.OpenElement(0, "a");
                header.AddAttribute(1, "style", "text-decoration: none;");
                header.AddAttribute(2, "class", "cursor-pointer");
                // Clicking the plus passes Grid_KeyUp a made-up KeyboardEventArgs whose Key is
                // "Insert", reusing the keyboard path. It also passes the data source, the grid,
                // the key field a_id and its type int?.
                header.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Grid_KeyUp(new KeyboardEventArgs { Key = "Insert" }, KullanilanMalzemelerIscilikDataSource, KullanilanMalzemelerIscilikGrid, nameof(Servisparca.a_id), typeof(int?))));
                header.AddMarkupContent(4, "<i class=\"fas fa-plus user-select-none fs-2 text-primary\"></i>");
                header.CloseElement();
            }));
            builder.AddAttribute(3, "CellDisplayTemplate", (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)(context => cell =>
            {
                cell.OpenElement(0, "a");
                cell.AddAttribute(1, "style", "text-decoration: none;");
                cell.AddAttribute(2, "class", "cursor-pointer");
                // The delete handler receives the row's VisibleIndex as it was when the cell
                // rendered, which is its position among the currently shown rows.
                cell.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteIscilikData(context.VisibleIndex)));
                cell.AddMarkupContent(4, "<i class=\"fas fa-trash-alt user-select-none fs-2 text-primary\"></i>");
                cell.CloseElement();
            }));
            builder.AddAttribute(4, "CellEditTemplate", (RenderFragment<GridCommandColumnCellEditTemplateContext>)(context => cell =>
            {
                cell.OpenElement(0, "a");
                cell.AddAttribute(1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // A null DataItem marks a new row that is not yet in the data, so the click
                    // discards the edit. Otherwise the row being edited is deleted like a
                    // displayed row.
                    if (context.DataItem == null)
                        await KullanilanMalzemelerIscilikGrid?.CancelEditAsync();
                    else
                        DeleteIscilikData(context.VisibleIndex);
                }));
                cell.AddAttribute(2, "style", "text-decoration: none;");
                cell.AddAttribute(3, "class", "cursor-pointer");
                cell.AddMarkupContent(4, "<i class=\"fas fa-trash-alt user-select-none fs-2 text-primary\"></i>");
                cell.CloseElement();
            }));
            builder.CloseComponent();

            // Each column gets its own region sequence, from 10 to 23.
            AddMalzemelerIscilikColumn(builder, 10, "Stok Kodu", "a_kod");
            AddMalzemelerIscilikColumn(builder, 11, "Stok Adı", "a_adi");
            AddMalzemelerIscilikColumn(builder, 12, "Miktar", "a_miktar");
            AddMalzemelerIscilikColumn(builder, 13, "Birim", "a_birim");
            AddMalzemelerIscilikColumn(builder, 14, "İskonto", "a_iskonto");
            AddMalzemelerIscilikColumn(builder, 15, "Birim Fiyat", "a_fiyat");
            AddMalzemelerIscilikColumn(builder, 16, "KDV", "a_kdv");
            AddMalzemelerIscilikColumn(builder, 17, "Tutarı", "a_tutar");
            AddMalzemelerIscilikColumn(builder, 18, "KDV Tutarı", "kdv_tutar");
            AddMalzemelerIscilikColumn(builder, 19, "Satır Tutarı", "satir_tutar");
            AddMalzemelerIscilikColumn(builder, 20, "Stok Açıklama", "a_aciklama");
            // S, a_satir and a_id are added as hidden columns, so their values stay bound to the
            // grid without being shown.
            AddMalzemelerIscilikColumn(builder, 21, "S", "S", false);
            AddMalzemelerIscilikColumn(builder, 22, "SatirNo", "a_satir", false);
            AddMalzemelerIscilikColumn(builder, 23, "StokId", "a_id", false);
        }

        private static void AddMalzemelerIscilikColumn(RenderTreeBuilder builder, int sequence, string caption, string fieldName, bool visible = true)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<DxGridDataColumn>(0);
            builder.AddComponentParameter(1, "Caption", caption);
            builder.AddComponentParameter(2, "FieldName", fieldName);
            builder.AddComponentParameter(3, "Width", "auto");
            builder.AddComponentParameter(4, "MinWidth", 90);
            // Visible is only set when it is false, so visible columns keep the grid's default.
            if (!visible)
                builder.AddComponentParameter(5, "Visible", false);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Four fields (a_aciklama, a_iskonto, a_miktar and a_fiyat) are rendered as inputs. Every
        /// other field shows the grid's formatted DisplayText. Each branch uses a different
        /// sequence number, so a cell switching branches is rebuilt rather than patched.
        /// </summary>
        private RenderFragment BuildMalzemelerIscilikCellDisplay(GridDataColumnCellDisplayTemplateContext context) => builder =>
        {
            var fieldName = context.DataColumn?.FieldName;
            var rowItem = context.DataItem as Servisparca;

            if (fieldName == nameof(Servisparca.a_aciklama))
            {
                AddCellInput(builder, 0, "text", rowItem?.a_aciklama, context.VisibleIndex, nameof(Servisparca.a_aciklama));
            }
            else if (fieldName == nameof(Servisparca.a_iskonto))
            {
                // The cast to object lets ?? combine a numeric value with the string "-". The dash
                // appears when the row is not a Servisparca or the value is null.
                AddCellInput(builder, 1, "number", (object)rowItem?.a_iskonto ?? "-", context.VisibleIndex, nameof(Servisparca.a_iskonto));
            }
            else if (fieldName == nameof(Servisparca.a_miktar))
            {
                AddCellInput(builder, 2, "number", (object)rowItem?.a_miktar ?? "-", context.VisibleIndex, nameof(Servisparca.a_miktar));
            }
            else if (fieldName == nameof(Servisparca.a_fiyat))
            {
                AddCellInput(builder, 3, "number", (object)rowItem?.a_fiyat ?? "-", context.VisibleIndex, nameof(Servisparca.a_fiyat));
            }
            else
            {
                builder.AddContent(4, context.DisplayText);
            }
        };

        /// <summary>
        /// Builds a bare input rather than a bound editor, so the grid's row model is not changed
        /// here. Changes go out only through OnTextChanged.
        /// </summary>
        private void AddCellInput(RenderTreeBuilder builder, int sequence, string type, object value, int visibleIndex, string fieldName)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "input");
            builder.AddAttribute(1, "type", type);
            // A step of 0.01 lets number inputs accept two decimal places, such as 1.25.
            if (type == "number")
                builder.AddAttribute(2, "step", "0.01");
            builder.AddAttribute(3, "class", "form-control");
            builder.AddAttribute(4, "value", value);
            // The change event fires when the input loses focus after an edit, not on every
            // keystroke. The new value arrives as a string or null. Nothing happens if
            // OnTextChanged has no handler.
            builder.AddAttribute(5, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, args => OnTextChanged?.Invoke(visibleIndex, fieldName, args.Value?.ToString())));
            builder.CloseElement();
            builder.CloseRegion();
        }
    }
}
