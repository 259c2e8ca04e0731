/*
 * Builds by hand the render tree for two side-by-side grids and a save popup. The left grid shows
 * model.detay, the fields in use, with editable name, default value, a mandatory checkbox and a
 * colour picked from a palette. The right grid shows model.kolonlar, the available fields, with a
 * hidden computed column that marks which ones are in use. Rows move between the grids by drag and
 * drop, handled by the ItemsDropped methods in the partial class, and the mandatory checkbox
 * writes its state into both lists. The popup edits the model's name and description, and its
 * button calls Kaydet; its reference is captured into SavePopup.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.Models;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace Client.Pages.TestPages;

public partial class ExcelImportSablon
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Display template for zorunlu: a stored 1 shows ticked, while 0 or null shows unticked.
        // Ticking writes 1 (unticking writes 0) to the row, then to the first kolonlar entry with
        // the same alan so both lists agree; First throws if kolonlar has no such entry.
        RenderFragment<GridDataColumnCellDisplayTemplateContext> zorunluTemplate = context => cellBuilder =>
        {
            var isEditable = (int?)context.Value == 1;
            cellBuilder.OpenComponent<DxCheckBox<bool>>(0);
            cellBuilder.AddComponentParameter(1, "Checked", isEditable);
            cellBuilder.AddComponentParameter(2, "CheckedChanged", EventCallback.Factory.Create<bool>(this, (bool checkedValue) =>
            {
                isEditable = checkedValue;
                if (context.DataItem is ExcelImportDetayModel item)
                {
                    item.zorunlu = isEditable ? 1 : 0;
                    model.kolonlar.Where(l => l.alan == item.alan).First().zorunlu = item.zorunlu;
                }
            }));
            cellBuilder.AddComponentParameter(3, "CheckedExpression", (Expression<Func<bool>>)(() => isEditable));
            cellBuilder.CloseComponent();
        };

        // Edit template for renk: a dropdown whose body is a colour palette. A null renk is first
        // set to the fixed default colour string, and the chosen colour is written straight into
        // the edited model, which ActiveColumns_EditModelSaving later puts into model.detay.
        RenderFragment<GridDataColumnCellEditTemplateContext> renkEditTemplate = context => cellBuilder =>
        {
            // If the edit model is not an ExcelImportDetayModel, a throwaway instance is used so
            // the template still renders, and the picked colour is kept nowhere.
            var item = context.EditContext.Model as ExcelImportDetayModel ?? new();
            if (item.renk == null)
            {
                item.renk = "#FFFF01";
            }
            object Value = item.renk;
            cellBuilder.OpenComponent<DxDropDownBox>(0);
            // The closed box shows its value as text when that value is a string, and nothing
            // otherwise.
            cellBuilder.AddComponentParameter(1, "QueryDisplayText", (Func<DropDownBoxQueryDisplayTextContext, string>)(arg => arg.Value as string));
            cellBuilder.AddComponentParameter(2, "NullText", "Renk seçiniz...");
            cellBuilder.AddComponentParameter(3, "Value", Value);
            cellBuilder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<object>(this, (object newValue) =>
            {
                Value = newValue;
            }));
            cellBuilder.AddComponentParameter(5, "ValueExpression", (Expression<Func<object>>)(() => Value));
            cellBuilder.AddComponentParameter(6, "DropDownBodyTemplate", (RenderFragment<DropDownBoxTemplateContext>)(dropDownContext => bodyBuilder =>
            {
                bodyBuilder.OpenComponent<DxColorPalette>(0);
                // The palette reads and writes item.renk directly rather than the dropdown's
                // Value, so item.renk is the value that changes.
                bodyBuilder.AddComponentParameter(1, "Value", item.renk);
                bodyBuilder.AddComponentParameter(2, "ValueChanged", EventCallback.Factory.Create<string>(this, (string color) =>
                {
                    item.renk = color;
                }));
                bodyBuilder.CloseComponent();
            }));
            cellBuilder.CloseComponent();
        };

        // Display template for renk: a small square filled with the colour, next to the colour
        // text. A null renk is replaced with the default on the data item itself, so just showing
        // a row fills in the value that is saved later.
        RenderFragment<GridDataColumnCellDisplayTemplateContext> renkDisplayTemplate = context => cellBuilder =>
        {
            var item = context.DataItem as ExcelImportDetayModel ?? new();
            if (item.renk == null)
            {
                item.renk = "#FFFF01";
            }
            cellBuilder.OpenElement(0, "div");
            cellBuilder.AddAttribute(1, "class", "align-items-center d-flex gap-2 w-100");
            cellBuilder.OpenElement(2, "div");
            cellBuilder.AddAttribute(3, "class", "dxbl-image dropdown-icon-color w-15px h-15px border-1 border border-black");
            // The raw renk string goes into the inline style; for example, #00FF00 gives
            // background-color:#00FF00.
            cellBuilder.AddAttribute(4, "style", "background-color:" + item.renk);
            cellBuilder.CloseElement();
            cellBuilder.OpenElement(5, "span");
            cellBuilder.AddContent(6, item.renk);
            cellBuilder.CloseElement();
            cellBuilder.CloseElement();
        };

        // Columns of the left grid over model.detay. alan is read-only, adi and deger edit in the
        // cell, zorunlu uses its checkbox template instead of the row editor, regex and bilgi are
        // bound but hidden, and renk uses the colour templates.
        RenderFragment activeColumns = columns =>
        {
            // Sequence numbers restart at 0 inside each fragment because each fragment is built by
            // its own builder; they must stay fixed literals so rendering can match frames between
            // renders.
            columns.OpenComponent<DxGridDataColumn>(0);
            columns.AddComponentParameter(1, "FieldName", "alan");
            columns.AddComponentParameter(2, "Caption", "Alan Adı");
            columns.AddComponentParameter(3, "DataRowEditorVisible", false);
            columns.CloseComponent();

            columns.OpenComponent<DxGridDataColumn>(4);
            columns.AddComponentParameter(5, "FieldName", "adi");
            columns.AddComponentParameter(6, "Caption", "Kolon Adı");
            columns.CloseComponent();

            columns.OpenComponent<DxGridDataColumn>(7);
            columns.AddComponentParameter(8, "FieldName", "zorunlu");
            columns.AddComponentParameter(9, "Caption", "Zorunlu");
            columns.AddComponentParameter(10, "DataRowEditorVisible", false);
            columns.AddComponentParameter(11, "TextAlignment", GridTextAlignment.Center);
            columns.AddComponentParameter(12, "CellDisplayTemplate", zorunluTemplate);
            columns.CloseComponent();

            columns.OpenComponent<DxGridDataColumn>(13);
            columns.AddComponentParameter(14, "FieldName", "deger");
            columns.AddComponentParameter(15, "Caption", "Varsayılan Değer");
            columns.AddComponentParameter(16, "Width", "auto");
            columns.CloseComponent();

            columns.OpenComponent<DxGridDataColumn>(17);
            columns.AddComponentParameter(18, "FieldName", "regex");
            columns.AddComponentParameter(19, "Caption", "Regex");
            columns.AddComponentParameter(20, "Width", "auto");
            columns.AddComponentParameter(21, "Visible", false);
            columns.CloseComponent();

            columns.OpenComponent<DxGridDataColumn>(22);
            columns.AddComponentParameter(23, "FieldName", "bilgi");
            columns.AddComponentParameter(24, "Caption", "Bilgi");
            columns.AddComponentParameter(25, "Width", "auto");
            columns.AddComponentParameter(26, "Visible", false);
            columns.CloseComponent();

            columns.OpenComponent<DxGridDataColumn>(27);
            columns.AddComponentParameter(28, "FieldName", "renk");
            columns.AddComponentParameter(29, "Caption", "Renk");
            columns.AddComponentParameter(30, "CellEditTemplate", renkEditTemplate);
            columns.AddComponentParameter(31, "CellDisplayTemplate", renkDisplayTemplate);
            columns.CloseComponent();
        };

        // Columns of the right grid over model.kolonlar. kullaniliyor_mu has no data field: as an
        // unbound Boolean column, its values come from PassiveColumns_UnboundColumnData, which
        // returns true when the row's alan is in model.detay. The column is hidden, and rows show
        // the same state through the colouring in PassiveColumns_CustomizeElement.
        RenderFragment passiveColumns = columns =>
        {
            columns.OpenComponent<DxGridDataColumn>(0);
            columns.AddComponentParameter(1, "FieldName", "adi");
            columns.AddComponentParameter(2, "Caption", "Kolon Adı");
            columns.CloseComponent();

            columns.OpenComponent<DxGridDataColumn>(3);
            columns.AddComponentParameter(4, "FieldName", "alan");
            columns.AddComponentParameter(5, "Caption", "Alan Adı");
            columns.AddComponentParameter(6, "DataRowEditorVisible", false);
            columns.CloseComponent();

            columns.OpenComponent<DxGridDataColumn>(7);
            columns.AddComponentParameter(8, "FieldName", "kullaniliyor_mu");
            columns.AddComponentParameter(9, "UnboundType", GridUnboundColumnType.Boolean);
            columns.AddComponentParameter(10, "Caption", "Kullanılıyor mu");
            columns.AddComponentParameter(11, "Width", "10%");
            columns.AddComponentParameter(12, "Visible", false);
            columns.CloseComponent();
        };

        // Popup body with two text inputs, each capped at 50 characters and bound to model.adi and
        // model.aciklama; each committed value goes straight into the model, which Kaydet sends
        // whole.
        RenderFragment<IPopupElementInfo> popupBody = context => bodyBuilder =>
        {
            bodyBuilder.OpenComponent<QUAVINEXInput<string>>(0);
            bodyBuilder.AddComponentParameter(1, "InputType", InputGroupType.Text);
            bodyBuilder.AddComponentParameter(2, "MaxLength", (int?)50);
            bodyBuilder.AddComponentParameter(3, "ChildContent", (RenderFragment)(labelBuilder => labelBuilder.AddContent(0, "Adı")));
            bodyBuilder.AddComponentParameter(4, "Value", model.adi);
            bodyBuilder.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<string>(this, (string text) =>
            {
                model.adi = text;
            }));
            bodyBuilder.AddComponentParameter(6, "ValueExpression", (Expression<Func<string>>)(() => model.adi));
            bodyBuilder.CloseComponent();

            bodyBuilder.OpenComponent<QUAVINEXInput<string>>(7);
            bodyBuilder.AddComponentParameter(8, "InputType", InputGroupType.Text);
            bodyBuilder.AddComponentParameter(9, "MaxLength", (int?)50);
            bodyBuilder.AddComponentParameter(10, "ChildContent", (RenderFragment)(labelBuilder => labelBuilder.AddContent(0, "Açıklama")));
            bodyBuilder.AddComponentParameter(11, "Value", model.aciklama);
            bodyBuilder.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<string>(this, (string text) =>
            {
                model.aciklama = text;
            }));
            bodyBuilder.AddComponentParameter(13, "ValueExpression", (Expression<Func<string>>)(() => model.aciklama));
            bodyBuilder.CloseComponent();
        };

        RenderFragment<IPopupElementInfo> popupFooter = context => footerBuilder =>
        {
            // The footer button runs Kaydet, which closes the popup before sending.
            footerBuilder.OpenComponent<DxButton>(0);
            footerBuilder.AddComponentParameter(1, "RenderStyle", ButtonRenderStyle.Primary);
            footerBuilder.AddComponentParameter(2, "Text", "Kaydet");
            footerBuilder.AddComponentParameter(3, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Kaydet));
            footerBuilder.CloseComponent();
        };

        // Both grids sit in one flex row 20px apart. Each is sized to the window height minus
        // 100px and has no pager, so all rows scroll in place.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "grid-container");
        builder.AddAttribute(2, "style", "display: flex; gap: 20px;");

        // Left grid: rows dropped onto it from either grid go to ActiveColumns_ItemsDropped, which
        // adds or reorders entries in model.detay. EditCell mode edits one cell at a time and
        // commits through ActiveColumns_EditModelSaving.
        builder.OpenComponent<GridView>(3);
        builder.AddComponentParameter(4, "Data", model.detay);
        builder.AddComponentParameter(5, "AllowDragRows", true);
        builder.AddComponentParameter(6, "ShowFilterRow", true);
        builder.AddComponentParameter(7, "AllowedDropTarget", GridAllowedDropTarget.All);
        builder.AddComponentParameter(8, "ItemsDropped", EventCallback.Factory.Create<GridItemsDroppedEventArgs>(this, ActiveColumns_ItemsDropped));
        builder.AddComponentParameter(9, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, ActiveColumns_EditModelSaving));
        builder.AddComponentParameter(10, "EditMode", GridEditMode.EditCell);
        builder.AddComponentParameter(11, "style", "height:calc(100vh - 100px)");
        builder.AddComponentParameter(12, "Pager", false);
        builder.AddComponentParameter(13, "Columns", activeColumns);
        builder.CloseComponent();

        // Right grid over model.kolonlar: dropping a row here removes that object from model.detay
        // and copies its adi onto the kolonlar entry with the same alan; kolonlar never grows or
        // shrinks.
        builder.OpenComponent<GridView>(14);
        builder.AddComponentParameter(15, "Data", model.kolonlar);
        builder.AddComponentParameter(16, "AllowDragRows", true);
        builder.AddComponentParameter(17, "ShowFilterRow", true);
        builder.AddComponentParameter(18, "AllowedDropTarget", GridAllowedDropTarget.All);
        builder.AddComponentParameter(19, "ItemsDropped", EventCallback.Factory.Create<GridItemsDroppedEventArgs>(this, PassiveColumns_ItemsDropped));
        builder.AddComponentParameter(20, "UnboundColumnData", (Action<GridUnboundColumnDataEventArgs>)PassiveColumns_UnboundColumnData);
        builder.AddComponentParameter(21, "CustomizeElement", (Action<GridCustomizeElementEventArgs>)PassiveColumns_CustomizeElement);
        builder.AddComponentParameter(22, "style", "height:calc(100vh - 100px)");
        builder.AddComponentParameter(23, "Pager", false);
        builder.AddComponentParameter(24, "Columns", passiveColumns);
        builder.CloseComponent();

        builder.CloseElement();

        // The popup renders outside the grid container, and its component reference is stored in
        // SavePopup so Kaydet can close it.
        builder.OpenComponent<Popup>(25);
        builder.AddComponentParameter(26, "Width", "700px");
        builder.AddComponentParameter(27, "Body", popupBody);
        builder.AddComponentParameter(28, "FooterTemplate", popupFooter);
        builder.AddComponentReferenceCapture(29, popup => SavePopup = (Popup)popup);
        builder.CloseComponent();
    }
}
