/*
 * Builds the customer's invoice-lines grid directly on the Blazor render tree for the partial
 * Cari_HareketBilgileri component. RenderFaturaGrid wraps everything in a LoadingPanelComponent
 * whose visibility is two-way bound to LoadingPanelVisible. Its child content,
 * RenderFaturaGridContent, feeds CariFaturaData to a GridView, stores the rendered grid in
 * gridFatura and supplies RenderFaturaColumns as the column set. That column method adds a
 * clickable command column, then emits every data column through the static helpers AddIdColumn
 * and AddDataColumn. The command-column link and the row double-click handler both depend on
 * gridFatura, which is assigned only after the grid has rendered.
 */
using ClosedXML.Excel;
using Client.Components.General;
using DevExpress.Blazor;
using DevExpress.Printing.PdfExport;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Web;

namespace Client.Pages.CRM.Musteri.CrmMusteriKart;

public partial class Cari_HareketBilgileri : ComponentBase
{
    private void RenderFaturaGrid(RenderTreeBuilder builder)
    {
        builder.OpenComponent<LoadingPanelComponent>(0);
        builder.AddComponentParameter(1, "Visible", LoadingPanelVisible);
        // Writing the new value back lets the panel hide or show itself; without this callback,
        // the next parent render would push the old LoadingPanelVisible value back in.
        builder.AddComponentParameter(2, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => LoadingPanelVisible = value));
        builder.AddAttribute(3, "ChildContent", (RenderFragment)RenderFaturaGridContent);
        builder.CloseComponent();
    }

    private void RenderFaturaGridContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GridView>(0);
        builder.AddComponentParameter(1, "Data", (object)CariFaturaData);
        builder.AddComponentParameter(2, "style", "height: 50vh;");
        builder.AddComponentParameter(3, "AllowSelectRowByClick", true);
        builder.AddComponentParameter(4, "VirtualScrollingEnabled", true);
        builder.AddComponentParameter(5, "FocusedRowEnabled", false);
        // The lambda reads gridFatura when the click happens, not when the grid is built. By then
        // the reference capture below has assigned it, although it is still null during the first
        // render pass.
        builder.AddComponentParameter(6, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, e => HareketRowDoubleClick(e, gridFatura)));
        builder.AddComponentParameter(7, "ShowFilterRow", true);
        builder.AddComponentParameter(8, "ShowRowContextMenu", true);
        builder.AddComponentParameter(9, "TextWrapEnabled", false);
        builder.AddComponentParameter(10, "Pager", false);
        builder.AddAttribute(11, "Columns", (RenderFragment)RenderFaturaColumns);
        // Runs after the GridView instance exists and stores it in gridFatura. The double-click
        // handler and the command-column link call methods on this field.
        builder.AddComponentReferenceCapture(12, component => gridFatura = (GridView)component);
        builder.CloseComponent();
    }

    private void RenderFaturaColumns(RenderTreeBuilder builder)
    {
        // A narrow leading column that holds only a link icon. It is left out of the column
        // chooser so it cannot be hidden like the data columns.
        builder.OpenComponent<DxGridCommandColumn>(0);
        builder.AddComponentParameter(1, "Width", "20px");
        builder.AddComponentParameter(2, "ShowInColumnChooser", false);
        // Empty fragments render nothing, so the filter-row cell and the header of this column
        // stay blank instead of showing the grid's default command content.
        builder.AddAttribute(3, "FilterRowCellTemplate", (RenderFragment<GridCommandColumnFilterRowCellTemplateContext>)(context => _ => { }));
        builder.AddAttribute(4, "HeaderTemplate", (RenderFragment<GridCommandColumnHeaderTemplateContext>)(context => _ => { }));
        builder.AddAttribute(5, "CellDisplayTemplate", (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)(context => cell =>
        {
            cell.OpenElement(0, "a");
            cell.AddAttribute(1, "style", "text-decoration: none;");
            cell.AddAttribute(2, "class", "cursor-pointer show-on-row-hover");
            // Clicking the icon calls InvokeRowDoubleClick on gridFatura with this row's
            // VisibleIndex, two false flags and a default InputDevice. A single click on the icon
            // therefore takes the same path as double-clicking the row.
            cell.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                gridFatura.InvokeRowDoubleClick(context.VisibleIndex, context.CommandColumn, false, false, default(InputDevice));
            }));
            // The icon is fixed markup added raw, with no per-row data, so nothing in it needs
            // encoding.
            cell.AddMarkupContent(4, "<i class=\"fa-link fas fs-3 text-primary user-select-none\"></i>");
            cell.CloseElement();
        }));
        builder.CloseComponent();

        // Two hidden columns both bind to a_id and differ only in caption: one literal, one
        // localized.
        AddIdColumn(builder, "Cari ID");
        AddIdColumn(builder, Localizer["id"]);

        // The number is a minimum width only. AddDataColumn always sets Width to "auto", so wider
        // content still grows the column.
        AddDataColumn(builder, Localizer["tarih"], "a_tarih", 70);
        AddDataColumn(builder, Localizer["belgeaciklamasi"], "b_ack", 170);
        AddDataColumn(builder, Localizer["islemno"], "b_islemno", 120);
        AddDataColumn(builder, Localizer["belgeno"], "a_bno", 120);
        AddDataColumn(builder, Localizer["stokkodu"], "skod", 70);
        // N2 shows two decimals with the current culture's grouping, for example 1234.5 becomes
        // "1,234.50" in an English culture.
        AddDataColumn(builder, Localizer["imiktar"], "sbrmmik", 20, displayFormat: "N2");
        AddDataColumn(builder, Localizer["ibirim"], "sabirim", 120);
        AddDataColumn(builder, Localizer["ibirimfiyat"], "sbrmfiy", 120, alignRight: true, displayFormat: "N2");
        AddDataColumn(builder, Localizer["kdv"], "skdvo", 20);
        AddDataColumn(builder, Localizer["iskonto"], "sisko", 20, visible: false, alignRight: true, displayFormat: "N2");
        AddDataColumn(builder, Localizer["kdvtutari"], "tut_kdv", 120, alignRight: true, displayFormat: "N2");
        AddDataColumn(builder, Localizer["tutar"], "tut_top", 120, alignRight: true, displayFormat: "N2");
        // From here on, most columns pass visible: false. They are still declared on the grid, but
        // they are hidden when it first renders.
        AddDataColumn(builder, Localizer["depoadi"], "a_ambar_adi", 120, visible: false);
        AddDataColumn(builder, Localizer["depokodu"], "a_ambar_kod", 120, visible: false);
        AddDataColumn(builder, Localizer["barkod"], "a_barkod", 120, visible: false);
        AddDataColumn(builder, Localizer["birimfiyatkdv"], "skdvo", 120, visible: false, alignRight: true);
        AddDataColumn(builder, Localizer["carpan"], "a_fcarp", 120, visible: false);
        AddDataColumn(builder, Localizer["depoid"], "a_ambar_id", 120, visible: false);
        AddDataColumn(builder, Localizer["dovizid"], "sdovtur", 120, visible: false);
        AddDataColumn(builder, Localizer["satirtutari"], "stutar", 120, visible: false, alignRight: true, displayFormat: "N2");
        AddDataColumn(builder, Localizer["dovizkuru"], "sdovkur", 120, visible: false);
        AddDataColumn(builder, Localizer["doviztutar"], "sdovtut", 120, visible: false, alignRight: true, displayFormat: "N2");
        AddDataColumn(builder, Localizer["dovizkuru"], "Dov_Cins", 120, visible: false, alignRight: true);
        AddDataColumn(builder, Localizer["gisk"], "a_gsisko", 120, visible: false, alignRight: true);
        AddDataColumn(builder, Localizer["gonderilmedetayi"], "a_gndetay", 120, visible: false);
        AddDataColumn(builder, Localizer["gonderimsekli"], "a_gnsekil", 120, visible: false);
        AddDataColumn(builder, Localizer["gtip"], "a_gtip", 120, visible: false);
        AddDataColumn(builder, Localizer["gumruktakipno"], "a_gtno", 120, visible: false);
        AddDataColumn(builder, Localizer["indirimi"], "a_indirim", 120, visible: false);
        AddDataColumn(builder, Localizer["irsaliyeno"], "a_irsaliye", 120, visible: false);
        AddDataColumn(builder, Localizer["irsaliyeturu"], "a_irsaliye", 120, visible: false);
        // Adds five hidden discount columns: i = 1 yields the caption "<isk text> 1" bound to
        // sisko1, up to sisko5.
        for (var i = 1; i <= 5; i++)
        {
            AddDataColumn(builder, $"{Localizer["isk"]} {i}", $"sisko{i}", 120, visible: false);
        }
        AddDataColumn(builder, Localizer["iskontotutari"], "a_isktop", 120, visible: false, alignRight: true, displayFormat: "N2");
        AddDataColumn(builder, Localizer["islemid"], "a_id", 120, visible: false);
        AddDataColumn(builder, Localizer["kdvgrubu"], "a_kdvgrp", 120, visible: false);
        AddDataColumn(builder, Localizer["kdvtutari"], "a_kdvtevtut", 120, visible: false, alignRight: true, displayFormat: "N2");
        AddDataColumn(builder, Localizer["masraf"], "a_masraf", 120, visible: false, alignRight: true);
        AddDataColumn(builder, Localizer["anabirim"], "a_birim", 120, visible: false, alignRight: true);
        AddDataColumn(builder, Localizer["anabirimfiyat"], "a_afiyat", 120, visible: false);
        AddDataColumn(builder, Localizer["anamiktar"], "miktar", 120, visible: false);
        AddDataColumn(builder, Localizer["asortiid"], "a_asorti_id", 120, visible: false);
        AddDataColumn(builder, Localizer["asortimiktari"], "a_asorti_mik", 120, visible: false);
        AddDataColumn(builder, Localizer["otvtutari"], "a_otvtut", 120, visible: false, alignRight: true, displayFormat: "N2");
        AddDataColumn(builder, Localizer["otvturu"], "a_otv", 120, visible: false);
        AddDataColumn(builder, Localizer["personelid"], "a_personel_id", 120, visible: false);
        AddDataColumn(builder, Localizer["satiraciklamasi"], "sack", 120, visible: false);
        AddDataColumn(builder, Localizer["sira"], "a_sira", 120, visible: false);
        AddDataColumn(builder, Localizer["sirano"], "a_sirano", 120, visible: false);
        // The same pattern produces five hidden stock-group columns, bound to a_grup1 through
        // a_grup5.
        for (var i = 1; i <= 5; i++)
        {
            AddDataColumn(builder, $"{Localizer["stokgrup"]} {i}", $"a_grup{i}", 120, visible: false);
        }
        AddDataColumn(builder, Localizer["stokturu"], "sstur", 120, visible: false);
        AddDataColumn(builder, Localizer["stokid"], "a_stok_id", 120, visible: false);
        AddDataColumn(builder, Localizer["teslimyeri"], "a_tesyer", 120, visible: false);
        // Plain "N" uses the culture's default number of decimals instead of a fixed two.
        AddDataColumn(builder, Localizer["tur"], "a_tur", 120, visible: false, displayFormat: "N");
    }

    /// <summary>
    /// Static and stateless: emits one hidden, 50-wide column bound to a_id with the given caption,
    /// and renders its cells through a custom template.
    /// </summary>
    private static void AddIdColumn(RenderTreeBuilder builder, string caption)
    {
        builder.OpenComponent<DxGridDataColumn>(0);
        builder.AddComponentParameter(1, "Caption", caption);
        builder.AddComponentParameter(2, "FieldName", "a_id");
        builder.AddComponentParameter(3, "Width", "50");
        builder.AddComponentParameter(4, "Visible", false);
        builder.AddAttribute(5, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cell =>
        {
            cell.OpenElement(0, "span");
            cell.AddAttribute(1, "class", "fs-6 ps-1");
            // AddContent writes the value as text, so anything in it is HTML-encoded rather than
            // interpreted as markup.
            cell.AddContent(2, context.Value);
            cell.CloseElement();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Emits one DxGridDataColumn. MinWidth comes from the caller and Width is always "auto", while
    /// alignment, visibility and format are sent only when they differ from the defaults.
    /// </summary>
    private static void AddDataColumn(RenderTreeBuilder builder, string caption, string fieldName, int minWidth,
        bool visible = true, bool alignRight = false, string? displayFormat = null)
    {
        builder.OpenComponent<DxGridDataColumn>(0);
        builder.AddComponentParameter(1, "Caption", caption);
        builder.AddComponentParameter(2, "FieldName", fieldName);
        builder.AddComponentParameter(3, "MinWidth", minWidth);
        builder.AddComponentParameter(4, "Width", "auto");
        // Each optional parameter keeps a fixed sequence number (5, 6 and 7) whether or not it is
        // emitted. Parameters that are left out keep the grid's own defaults.
        if (alignRight)
        {
            builder.AddComponentParameter(5, "TextAlignment", GridTextAlignment.Right);
        }
        // Visible is sent only when it is false, so a visible column relies on the grid's default
        // instead of an explicit true.
        if (!visible)
        {
            builder.AddComponentParameter(6, "Visible", false);
        }
        // A null format leaves value formatting entirely to the grid, as it does for the text and
        // code columns.
        if (displayFormat != null)
        {
            builder.AddComponentParameter(7, "DisplayFormat", displayFormat);
        }
        builder.CloseComponent();
    }
}
