/*
 * Builds, in code rather than markup, the grid that lists this cari's irsaliye rows from
 * CariİrsaliyeData. BuildIrsaliyeGrid opens the GridView and passes BuildIrsaliyeKolonlari as its
 * Columns fragment. That fragment adds an icon command column, two hidden id columns and one data
 * column per IrsaliyeKolonu from IrsaliyeKolonlari. The gridİrsaliye field is shared state: it is
 * set by reference capture after the grid renders, and both the row double-click handler and the
 * icon's click handler read it only when a user event fires.
 */
using Client.Components.General;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Client.Pages.FinansYonetimi.Cari.CariKart
{
    public partial class Cari_HareketBilgileri
    {
        // Irsaliye gridindeki bir kolonun tanımı
        private sealed record IrsaliyeKolonu(string Caption, string FieldName, bool Visible, bool SagaYasla = false, string? DisplayFormat = null, int MinWidth = 120);

        // Carinin irsaliye hareketlerini listeleyen grid
        private void BuildIrsaliyeGrid(RenderTreeBuilder builder)
        {
            // The fixed sequence numbers let Blazor's diff match each parameter across renders, so
            // they must stay constant and increasing if parameters are added or reordered.
            builder.OpenComponent<GridView>(0);
            builder.AddComponentParameter(1, "Data", CariİrsaliyeData);
            builder.AddComponentParameter(2, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(3, "VirtualScrollingEnabled", true);
            builder.AddComponentParameter(4, "FocusedRowEnabled", false);
            builder.AddComponentParameter(5, "ShowFilterRow", true);
            builder.AddComponentParameter(6, "ShowRowContextMenu", true);
            // The lambda reads the gridİrsaliye field when the event fires, not when this line
            // runs, so it sees the reference captured at the end of this component.
            builder.AddComponentParameter(7, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, e => HareketRowDoubleClick(e, gridİrsaliye)));
            builder.AddComponentParameter(8, "TextWrapEnabled", false);
            builder.AddComponentParameter(9, "Pager", false);
            // The method group runs whenever the grid renders its columns, so IrsaliyeKolonlari
            // and every Localizer lookup in it are evaluated again on each of those renders.
            builder.AddComponentParameter(10, "Columns", (RenderFragment)BuildIrsaliyeKolonlari);
            // Reference capture runs after the component is rendered, so gridİrsaliye stays unset
            // during the first render and is only usable from event handlers.
            builder.AddComponentReferenceCapture(11, value => gridİrsaliye = (GridView)value);
            builder.CloseComponent();
        }

        private void BuildIrsaliyeKolonlari(RenderTreeBuilder builder)
        {
            // Declared before every data column, so this 20px command column comes first, and it
            // is hidden from the column chooser.
            builder.OpenComponent<DxGridCommandColumn>(0);
            builder.AddComponentParameter(1, "Width", "20px");
            builder.AddComponentParameter(2, "ShowInColumnChooser", false);
            // This fragment and the header fragment below render nothing, leaving the filter-row
            // cell and header of the command column blank.
            builder.AddComponentParameter(3, "FilterRowCellTemplate", (RenderFragment<GridCommandColumnFilterRowCellTemplateContext>)(context => _ => { }));
            builder.AddComponentParameter(4, "HeaderTemplate", (RenderFragment<GridCommandColumnHeaderTemplateContext>)(context => _ => { }));
            // Each row's cell shows a link icon; the show-on-row-hover class suggests CSS reveals
            // it only while the row is hovered.
            builder.AddComponentParameter(5, "CellDisplayTemplate", (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)(context => cell =>
            {
                cell.OpenElement(0, "a");
                cell.AddAttribute(1, "style", "text-decoration: none;");
                cell.AddAttribute(2, "class", "cursor-pointer show-on-row-hover");
                cell.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                {
                    // Hands the clicked row's VisibleIndex and this command column to the captured
                    // grid instance, so the icon is routed through the grid instead of being
                    // handled here; the two false flags and default are passed as they stand.
                    gridİrsaliye.InvokeRowDoubleClick(context.VisibleIndex, context.CommandColumn, false, false, default);
                }));
                // Markup content is inserted as raw HTML, so this string must remain a constant
                // and never carry user data.
                cell.AddMarkupContent(4, "<i class=\"fa-link fas fs-3 text-primary user-select-none\"></i>");
                cell.CloseElement();
            }));
            builder.CloseComponent();

            // Each region starts a new sequence space, so the helper can reuse sequence numbers
            // from 0 without clashing with the command column or with the other id column.
            builder.OpenRegion(6);
            KimlikKolonuEkle(builder, "Cari ID");
            builder.CloseRegion();

            builder.OpenRegion(7);
            KimlikKolonuEkle(builder, Localizer["id"]);
            builder.CloseRegion();

            // The same region sequence 8 is used for every iteration; Blazor then matches columns
            // by their order in the list, so column identity depends on list position.
            foreach (var kolon in IrsaliyeKolonlari())
            {
                builder.OpenRegion(8);
                KolonEkle(builder, kolon);
                builder.CloseRegion();
            }
        }

        // Gizli id kolonları, değer span içinde gösterilir
        private static void KimlikKolonuEkle(RenderTreeBuilder builder, string caption)
        {
            // Both id columns are bound to a_id, hidden and 50 wide; they differ only in caption,
            // one literal and one localized.
            builder.OpenComponent<DxGridDataColumn>(0);
            builder.AddComponentParameter(1, "Caption", caption);
            builder.AddComponentParameter(2, "FieldName", "a_id");
            builder.AddComponentParameter(3, "Width", "50");
            builder.AddComponentParameter(4, "Visible", false);
            builder.AddComponentParameter(5, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cell =>
            {
                cell.OpenElement(0, "span");
                cell.AddAttribute(1, "class", "fs-6 ps-1");
                // The raw cell value is written as text content inside the span, with no
                // formatting applied.
                cell.AddContent(2, context.Value);
                cell.CloseElement();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Adds one data column from a record: caption, field, MinWidth (default 120) and auto
        /// width are always set, and the remaining parameters are set only when the record asks for
        /// them.
        /// </summary>
        private static void KolonEkle(RenderTreeBuilder builder, IrsaliyeKolonu kolon)
        {
            builder.OpenComponent<DxGridDataColumn>(0);
            builder.AddComponentParameter(1, "Caption", kolon.Caption);
            builder.AddComponentParameter(2, "FieldName", kolon.FieldName);
            builder.AddComponentParameter(3, "MinWidth", kolon.MinWidth);
            builder.AddComponentParameter(4, "Width", "auto");
            // A parameter that is skipped keeps the column's own default. Skipping sequence
            // numbers is allowed because they only need to increase. For example, the kdvtutari
            // entry sets all three: right alignment, Visible left at its default, and "N2".
            if (kolon.SagaYasla)
            {
                builder.AddComponentParameter(5, "TextAlignment", GridTextAlignment.Right);
            }
            // Only a false Visible is passed explicitly; visible columns rely on the column's
            // default.
            if (!kolon.Visible)
            {
                builder.AddComponentParameter(6, "Visible", false);
            }
            // "N2" is the standard .NET numeric format: two decimals with group separators per
            // culture, so 1234.5 shows as 1,234.50 under an en-US culture.
            if (kolon.DisplayFormat != null)
            {
                builder.AddComponentParameter(7, "DisplayFormat", kolon.DisplayFormat);
            }
            builder.CloseComponent();
        }

        /// <summary>
        /// List order is column order after the command and id columns. Thirteen entries are
        /// visible: the first twelve and the final tur entry. The rest start hidden and can be
        /// shown by the user. Entries with multiple records on one field, such as skdvo, a_irsaliye
        /// and a_kdvtevtut, produce separate columns bound to the same field.
        /// </summary>
        private List<IrsaliyeKolonu> IrsaliyeKolonlari()
        {
            return new List<IrsaliyeKolonu>
            {
                new IrsaliyeKolonu(Localizer["tarih"], "a_tarih", true),
                new IrsaliyeKolonu(Localizer["belgeno"], "a_bno", true),
                new IrsaliyeKolonu(Localizer["islemno"], "b_islemno", true),
                new IrsaliyeKolonu(Localizer["belgeaciklamasi"], "b_ack", true, MinWidth: 170),
                new IrsaliyeKolonu(Localizer["stokkod"], "skod", true),
                new IrsaliyeKolonu(Localizer["imiktar"], "sbrmmik", true),
                new IrsaliyeKolonu(Localizer["birim"], "sabirim", true),
                new IrsaliyeKolonu(Localizer["ibirimfiyat"], "sbrmfiy", true, SagaYasla: true),
                new IrsaliyeKolonu(Localizer["kdv"], "skdvo", true),
                new IrsaliyeKolonu(Localizer["kdvtutari"], "a_kdvtevtut", true, SagaYasla: true, DisplayFormat: "N2"),
                new IrsaliyeKolonu(Localizer["depoadi"], "a_ambar_adi", true),
                new IrsaliyeKolonu(Localizer["depokodu"], "a_ambar_kod", true),
                new IrsaliyeKolonu(Localizer["iskonto"], "sisko", false, SagaYasla: true),
                new IrsaliyeKolonu(Localizer["tutar"], "tut_top", false, DisplayFormat: "N2"),
                new IrsaliyeKolonu(Localizer["barkod"], "a_barkod", false),
                new IrsaliyeKolonu(Localizer["birimfiyatkdv"], "skdvo", false, SagaYasla: true),
                new IrsaliyeKolonu(Localizer["carpan"], "a_fcarp", false),
                new IrsaliyeKolonu(Localizer["depoid"], "a_ambar_id", false),
                new IrsaliyeKolonu(Localizer["dovizid"], "sdovtur", false),
                new IrsaliyeKolonu(Localizer["satistutari"], "stutar", false, SagaYasla: true, DisplayFormat: "N2"),
                new IrsaliyeKolonu(Localizer["dovizkuru"], "sdovkur", false, SagaYasla: true),
                new IrsaliyeKolonu(Localizer["doviztutar"], "sdovtut", false, SagaYasla: true, DisplayFormat: "N2"),
                new IrsaliyeKolonu(Localizer["dovizturu"], "Dov_Cins", false),
                new IrsaliyeKolonu(Localizer["gisk"], "a_gsisko", false, SagaYasla: true),
                new IrsaliyeKolonu(Localizer["gonderilmedetayi"], "a_gndetay", false),
                new IrsaliyeKolonu(Localizer["gonderimsekli"], "a_gnsekil", false),
                new IrsaliyeKolonu(Localizer["gtip"], "a_gtip", false),
                new IrsaliyeKolonu(Localizer["gumruktakipno"], "a_gtno", false),
                new IrsaliyeKolonu(Localizer["indirim"], "a_indirim", false),
                new IrsaliyeKolonu(Localizer["irsaliyeno"], "a_irsaliye", false),
                new IrsaliyeKolonu(Localizer["irsaliyeturu"], "a_irsaliye", false),
                new IrsaliyeKolonu(Localizer["isk"] + " 1", "sisko1", false),
                new IrsaliyeKolonu(Localizer["isk"] + " 2", "sisko2", false),
                new IrsaliyeKolonu(Localizer["isk"] + " 3", "sisko3", false),
                new IrsaliyeKolonu(Localizer["isk"] + " 4", "sisko4", false),
                new IrsaliyeKolonu(Localizer["isk"] + " 5", "sisko5", false),
                new IrsaliyeKolonu(Localizer["iskontotutari"], "a_isktop", false, SagaYasla: true, DisplayFormat: "N2"),
                new IrsaliyeKolonu(Localizer["islemid"], "a_id", false),
                new IrsaliyeKolonu(Localizer["islemturu"], "", false),
                new IrsaliyeKolonu(Localizer["kdvgrubu"], "a_kdvgrp", false),
                new IrsaliyeKolonu(Localizer["kdvtutari"], "a_kdvtevtut", false, SagaYasla: true, DisplayFormat: "N2"),
                new IrsaliyeKolonu(Localizer["masraf"], "a_masraf", false),
                new IrsaliyeKolonu(Localizer["anabirim"], "a_birim", false),
                new IrsaliyeKolonu(Localizer["anabirimfiyat"], "sfiyat", false, SagaYasla: true),
                new IrsaliyeKolonu(Localizer["anamiktar"], "miktar", false),
                new IrsaliyeKolonu(Localizer["asortiid"], "a_asorti_id", false),
                new IrsaliyeKolonu(Localizer["asortimiktari"], "a_asorti_mik", false),
                new IrsaliyeKolonu(Localizer["otvtutari"], "a_otvtut", false, SagaYasla: true, DisplayFormat: "N2"),
                new IrsaliyeKolonu(Localizer["otvturu"], "a_otv", false),
                new IrsaliyeKolonu(Localizer["otv"], "", false),
                new IrsaliyeKolonu(Localizer["personeladi"], "", false),
                new IrsaliyeKolonu(Localizer["personelid"], "a_personel_id", false),
                new IrsaliyeKolonu(Localizer["satiraciklamasi"], "sack", false),
                new IrsaliyeKolonu(Localizer["satirindirimi"], "", false, SagaYasla: true, DisplayFormat: "N2"),
                new IrsaliyeKolonu(Localizer["sayisalnot"], "", false),
                new IrsaliyeKolonu(Localizer["serino"], "", false),
                new IrsaliyeKolonu(Localizer["serilot"], "", false),
                new IrsaliyeKolonu(Localizer["sira"], "a_sira", false),
                new IrsaliyeKolonu(Localizer["sirano"], "a_sirano", false),
                new IrsaliyeKolonu(Localizer["stokgrup"] + " 1", "a_grup1", false),
                new IrsaliyeKolonu(Localizer["stokgrup"] + " 2", "a_grup2", false),
                new IrsaliyeKolonu(Localizer["stokgrup"] + " 3", "a_grup3", false),
                new IrsaliyeKolonu(Localizer["stokgrup"] + " 4", "a_grup4", false),
                new IrsaliyeKolonu(Localizer["stokgrup"] + " 5", "a_grup5", false),
                new IrsaliyeKolonu(Localizer["stoktipi"], "", false),
                new IrsaliyeKolonu(Localizer["stokturu"], "sstur", false),
                new IrsaliyeKolonu(Localizer["stokid"], "a_stok_id", false),
                new IrsaliyeKolonu(Localizer["teslimyeri"], "a_tesyer", false),
                new IrsaliyeKolonu(Localizer["tevkifatorani"], "", false),
                new IrsaliyeKolonu(Localizer["tevkifattutari"], "", false, SagaYasla: true, DisplayFormat: "N2"),
                new IrsaliyeKolonu(Localizer["tur"], "a_tur", true),
            };
        }
    }
}
