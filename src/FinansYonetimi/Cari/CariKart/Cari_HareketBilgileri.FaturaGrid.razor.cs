/*
 * Builds, in code rather than Razor markup, the grid of invoice lines for this account-movement
 * page. RenderFaturaGrid opens a GridView bound to CariFaturaData, passes RenderFaturaColumns as
 * its Columns fragment and captures the component into gridFatura. RenderFaturaColumns first emits
 * a command column whose link icon replays a row double-click through gridFatura. It then adds two
 * hidden id columns and one data column per entry of the static FaturaColumns table. The link
 * handler relies on gridFatura, which is only assigned once the grid has rendered and its
 * reference capture has run.
 */
using QUAVINEXModels.Model;
using DevExpress.Blazor;
using DevExpress.Data.Filtering;
using DevExpress.Pdf;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Client.Pages.FinansYonetimi.Cari.CariKart
{
    public partial class Cari_HareketBilgileri
    {
        /// <summary>
        /// Each entry is one data column: localizer key for the caption, text appended to that
        /// caption, bound field name, minimum width, initial visibility, right alignment, and
        /// display format (null for none). Entries sharing a Key, like the isk and stokgrup groups,
        /// differ only by Suffix. For example ("isk", " 2", "sisko2", ...) becomes a hidden column
        /// captioned Localizer["isk"] + " 2" on sisko2. Each entry produces its own column even
        /// where a Key or Field repeats.
        /// </summary>
        private static readonly (string Key, string Suffix, string Field, int MinWidth, bool Visible, bool AlignRight, string Format)[] FaturaColumns =
        {
            ("tarih", "", "a_tarih", 70, true, false, null),
            ("belgeaciklamasi", "", "b_ack", 170, true, false, null),
            ("islemno", "", "b_islemno", 120, true, false, null),
            ("belgeno", "", "a_bno", 120, true, false, null),
            ("stokkodu", "", "skod", 70, true, false, null),
            ("imiktar", "", "sbrmmik", 20, true, false, "N2"),
            ("ibirim", "", "sabirim", 120, true, false, null),
            ("ibirimfiyat", "", "sbrmfiy", 120, true, true, "N2"),
            ("kdv", "", "skdvo", 20, true, false, null),
            ("iskonto", "", "sisko", 20, false, true, "N2"),
            ("kdvtutari", "", "tut_kdv", 120, true, true, "N2"),
            ("tutar", "", "tut_top", 120, true, true, "N2"),
            ("depoadi", "", "a_ambar_adi", 120, false, false, null),
            ("depokodu", "", "a_ambar_kod", 120, false, false, null),
            ("barkod", "", "a_barkod", 120, false, false, null),
            ("birimfiyatkdv", "", "skdvo", 120, false, true, null),
            ("carpan", "", "a_fcarp", 120, false, false, null),
            ("depoid", "", "a_ambar_id", 120, false, false, null),
            ("dovizid", "", "sdovtur", 120, false, false, null),
            ("satirtutari", "", "stutar", 120, false, true, "N2"),
            ("dovizkuru", "", "sdovkur", 120, false, false, null),
            ("doviztutar", "", "sdovtut", 120, false, true, "N2"),
            ("dovizkuru", "", "Dov_Cins", 120, false, true, null),
            ("gisk", "", "a_gsisko", 120, false, true, null),
            ("gonderilmedetayi", "", "a_gndetay", 120, false, false, null),
            ("gonderimsekli", "", "a_gnsekil", 120, false, false, null),
            ("gtip", "", "a_gtip", 120, false, false, null),
            ("gumruktakipno", "", "a_gtno", 120, false, false, null),
            ("indirimi", "", "a_indirim", 120, false, false, null),
            ("irsaliyeno", "", "a_irsaliye", 120, false, false, null),
            ("irsaliyeturu", "", "a_irsaliye", 120, false, false, null),
            ("isk", " 1", "sisko1", 120, false, false, null),
            ("isk", " 2", "sisko2", 120, false, false, null),
            ("isk", " 3", "sisko3", 120, false, false, null),
            ("isk", " 4", "sisko4", 120, false, false, null),
            ("isk", " 5", "sisko5", 120, false, false, null),
            ("iskontotutari", "", "a_isktop", 120, false, true, "N2"),
            ("islemid", "", "a_id", 120, false, false, null),
            ("kdvgrubu", "", "a_kdvgrp", 120, false, false, null),
            ("kdvtutari", "", "a_kdvtevtut", 120, false, true, "N2"),
            ("masraf", "", "a_masraf", 120, false, true, null),
            ("anabirim", "", "a_birim", 120, false, true, null),
            ("anabirimfiyat", "", "a_afiyat", 120, false, false, null),
            ("anamiktar", "", "miktar", 120, false, false, null),
            ("asortiid", "", "a_asorti_id", 120, false, false, null),
            ("asortimiktari", "", "a_asorti_mik", 120, false, false, null),
            ("otvtutari", "", "a_otvtut", 120, false, true, "N2"),
            ("otvturu", "", "a_otv", 120, false, false, null),
            ("personelid", "", "a_personel_id", 120, false, false, null),
            ("satiraciklamasi", "", "sack", 120, false, false, null),
            ("sira", "", "a_sira", 120, false, false, null),
            ("sirano", "", "a_sirano", 120, false, false, null),
            ("stokgrup", " 1", "a_grup1", 120, false, false, null),
            ("stokgrup", " 2", "a_grup2", 120, false, false, null),
            ("stokgrup", " 3", "a_grup3", 120, false, false, null),
            ("stokgrup", " 4", "a_grup4", 120, false, false, null),
            ("stokgrup", " 5", "a_grup5", 120, false, false, null),
            ("stokturu", "", "sstur", 120, false, false, null),
            ("stokid", "", "a_stok_id", 120, false, false, null),
            ("teslimyeri", "", "a_tesyer", 120, false, false, null),
            ("tur", "", "a_tur", 120, false, false, "N"),
        };

        private void RenderFaturaGrid(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed literals so Blazor's diff can match this call site across
            // renders.
            builder.OpenComponent<Client.Components.General.GridView>(0);
            builder.AddComponentParameter(1, "Data", CariFaturaData);
            builder.AddComponentParameter(2, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(3, "VirtualScrollingEnabled", true);
            builder.AddComponentParameter(4, "FocusedRowEnabled", false);
            // The grid reference is passed along so the shared HareketRowDoubleClick handler can
            // tell which grid raised the event.
            builder.AddComponentParameter(5, "RowDoubleClick",
                EventCallback.Factory.Create<GridRowClickEventArgs>(this, e => HareketRowDoubleClick(e, gridFatura)));
            builder.AddComponentParameter(6, "ShowFilterRow", true);
            builder.AddComponentParameter(7, "ShowRowContextMenu", true);
            builder.AddComponentParameter(8, "TextWrapEnabled", false);
            builder.AddComponentParameter(9, "Pager", false);
            // The method group becomes a RenderFragment, which GridView invokes when it builds its
            // column set.
            builder.AddAttribute(10, "Columns", (RenderFragment)RenderFaturaColumns);
            // gridFatura is assigned only after the GridView is created, so it is unset until this
            // component has rendered once.
            builder.AddComponentReferenceCapture(11, value => gridFatura = (Client.Components.General.GridView)value);
            builder.CloseComponent();
        }

        private void RenderFaturaColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxGridCommandColumn>(0);
            builder.AddComponentParameter(1, "Width", "20px");
            builder.AddComponentParameter(2, "ShowInColumnChooser", false);
            // Empty fragments make the command column's filter-row cell and header render nothing.
            builder.AddAttribute(3, "FilterRowCellTemplate", (RenderFragment<GridCommandColumnFilterRowCellTemplateContext>)(context => cell => { }));
            builder.AddAttribute(4, "HeaderTemplate", (RenderFragment<GridCommandColumnHeaderTemplateContext>)(context => header => { }));
            builder.AddAttribute(5, "CellDisplayTemplate", (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)(context => cell =>
            {
                cell.OpenElement(0, "a");
                cell.AddAttribute(1, "style", "text-decoration: none;");
                cell.AddAttribute(2, "class", "cursor-pointer show-on-row-hover");
                cell.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                {
                    // Clicking the icon forwards the row's visible index and this command column
                    // to the grid's double-click path, so it acts the same as double-clicking the
                    // row.
                    gridFatura.InvokeRowDoubleClick(context.VisibleIndex, context.CommandColumn, false, false, default(InputDevice));
                }));
                cell.AddMarkupContent(4, "<i class=\"fa-link fas fs-3 text-primary user-select-none\"></i>");
                cell.CloseElement();
            }));
            builder.CloseComponent();

            // Regions give AddIdColumn's literal sequence numbers 0 to 5 their own scope, so the
            // two calls and the surrounding column code do not share sequence numbers.
            builder.OpenRegion(10);
            AddIdColumn(builder, "Cari ID");
            builder.CloseRegion();

            builder.OpenRegion(11);
            AddIdColumn(builder, Localizer["id"].Value);
            builder.CloseRegion();

            // Every iteration reuses sequence numbers 20 to 27, and Blazor matches the repeated
            // frames by their order within the loop.
            foreach (var column in FaturaColumns)
            {
                builder.OpenComponent<DxGridDataColumn>(20);
                builder.AddComponentParameter(21, "Caption", Localizer[column.Key].Value + column.Suffix);
                builder.AddComponentParameter(22, "FieldName", column.Field);
                builder.AddComponentParameter(23, "MinWidth", column.MinWidth);
                builder.AddComponentParameter(24, "Width", "auto");
                // Optional parameters are added only when they differ from the grid's defaults, so
                // an unaligned column gets no TextAlignment parameter at all.
                if (column.AlignRight)
                {
                    builder.AddComponentParameter(25, "TextAlignment", GridTextAlignment.Right);
                }
                // Visible columns rely on the default, and only hidden ones receive an explicit
                // false.
                if (!column.Visible)
                {
                    builder.AddComponentParameter(26, "Visible", false);
                }
                // Formats such as "N2" show two decimals with group separators from the current
                // culture, so 1234.5 might display as 1,234.50. A null Format leaves the value
                // unformatted.
                if (column.Format != null)
                {
                    builder.AddComponentParameter(27, "DisplayFormat", column.Format);
                }
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Adds a hidden, 50-wide column bound to a_id under the given caption, whose cell renders
        /// the raw value in a styled span. It is called twice, so both columns read the same field
        /// and differ only by caption.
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
                // AddContent with an object renders its string form, so a null value leaves the
                // span empty.
                cell.AddContent(2, context.Value);
                cell.CloseElement();
            }));
            builder.CloseComponent();
        }
    }
}
