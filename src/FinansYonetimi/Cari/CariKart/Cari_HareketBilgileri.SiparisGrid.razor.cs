/*
 * Builds the order grid for the account's transaction view in code with RenderTreeBuilder rather
 * than Razor markup. RenderSiparisGrid opens a GridView bound to CariSiparisDataSource and hands
 * it RenderSiparisKolonlari as its Columns fragment. That fragment emits a link command column,
 * two hidden id columns and then one data column per entry of the static SiparisKolonlari table,
 * in table order. The grid instance is captured into gridSiparis, which both the row double-click
 * handler and the link column's click handler read when they fire.
 */
using Client.Components.General;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using static System.Net.Mime.MediaTypeNames;

namespace Client.Pages.FinansYonetimi.Cari.CariKart;

public partial class Cari_HareketBilgileri : ComponentBase
{
    /// <summary>
    /// Describes one data column: a localizer key for the caption, the bound field, and layout
    /// options. Defaults are hidden, left aligned, no display format, 120 px minimum width and no
    /// caption suffix. For example, new("isk", "sisko2", Gorunur: true, Ek: " 2") yields a visible
    /// column captioned Localizer["isk"] plus " 2", bound to sisko2.
    /// </summary>
    private sealed record SiparisKolonu(
        string Baslik,
        string Alan,
        bool Gorunur = false,
        bool SagaYasli = false,
        string? Bicim = null,
        int MinGenislik = 120,
        string Ek = "");

    /// <summary>
    /// Array order is the on-screen order of the data columns. Only the first fourteen entries set
    /// Gorunur, so every later entry starts hidden. Baslik values are localizer keys, not display
    /// text.
    /// </summary>
    private static readonly SiparisKolonu[] SiparisKolonlari =
    {
        new("tarih", "a_tarih", Gorunur: true),
        new("tutar", "stutar", Gorunur: true, Bicim: "N2"),
        new("belgeaciklamasi", "b_ack", Gorunur: true),
        new("stokadi", "sadi", Gorunur: true, MinGenislik: 170),
        new("ibirim", "sbrm", Gorunur: true),
        new("ibirimfiyat", "sbrmfiy", Gorunur: true, SagaYasli: true),
        new("kdv", "skdvo", Gorunur: true),
        new("isk", "sisko1", Gorunur: true, Ek: " 1"),
        new("isk", "sisko2", Gorunur: true, Ek: " 2"),
        new("isk", "sisko3", Gorunur: true, Ek: " 3"),
        new("isk", "sisko4", Gorunur: true, Ek: " 4"),
        new("isk", "sisko5", Gorunur: true, Ek: " 5"),
        new("satirtutari", "sataratop", Gorunur: true, SagaYasli: true, Bicim: "N2"),
        new("kdvtutari", "skdvtut", Gorunur: true, SagaYasli: true, Bicim: "N2"),
        new("iskontotutari", "sisktut", SagaYasli: true, Bicim: "N2"),
        new("indirim", "indirim", SagaYasli: true),
        new("masraf", "masraf"),
        new("anamiktar", "smik"),
        new("anabirim", "sabirim"),
        new("anabirimfiyat", "sfiyat"),
        new("carpan", "sbrmcarp", SagaYasli: true),
        new("gisk", "a_gsisko"),
        new("gisktutari", "a_gsiskt", SagaYasli: true, Bicim: "N2"),
        new("dovizid", "sdovtur"),
        new("doviztutar", "sfiyat", SagaYasli: true, Bicim: "N2"),
        new("receteadi", "S"),
        new("dovizbirimfiyat", "sdovkur", SagaYasli: true),
        new("tevkifattutari", "a_kdvtevtut", SagaYasli: true, Bicim: "N2"),
        new("aratoplam", "stutar", SagaYasli: true, Bicim: "N2"),
        new("barkod", "sbarkod"),
        new("belgeno", "a_bno"),
        new("belgeturu", "belgeturu"),
        new("depoid", "depoid"),
        new("dovizkuru", "sdovkur", SagaYasli: true),
        new("dovizturu", "sdovtur"),
        new("gonderilmedetayi", "a_gndetay"),
        new("gonderimsekli", "a_gnsekil"),
        new("gtip", "a_gtip"),
        new("gumruktakipno", "a_gtno"),
        new("imiktar", "smik"),
        new("islemdurumu", "a_durum"),
        new("islemno", "b_ıslemno"),
        new("islemtarihi", "a_atar"),
        new("islemturu", "a_tur"),
        new("kalan", "skalan", SagaYasli: true),
        new("kapanan", "skapamik", SagaYasli: true),
        new("kdvtutari", "tut_kdv", SagaYasli: true, Bicim: "N2"),
        new("personeladi", "perid"),
        new("receteid", "rid"),
        new("recetekodu", ""),
        new("satiraciklamasi", "sack"),
        new("satirindirimi", "a_indirim", SagaYasli: true, Bicim: "N2"),
        new("sira", "sira"),
        new("sirano", "sirano"),
        new("siparisid", "sid"),
        new("siparistur", "a_tur"),
        new("stokgrup", "a_grup1", Ek: " 1"),
        new("stokgrup", "a_grup2", Ek: " 2"),
        new("stokgrup", "a_grup3", Ek: " 3"),
        new("stokgrup", "a_grup4", Ek: " 4"),
        new("stokgrup", "a_grup5", Ek: " 5"),
        new("stokgrup", "a_grup6", Ek: " 6"),
        new("stokkodu", "skod"),
        new("stokid", "sid"),
        new("teklif", "tekdur"),
        new("telefon", "stel"),
        new("teslimyeri", "a_tesyer"),
        new("tevkifatorani", "a_kdvtevora"),
        new("topsipkal", "siptopkal"),
        new("topsipkap", "siptopkap"),
        new("topsipmik", "siptopmik"),
    };

    /// <summary>
    /// Parameters are passed by name string, so a misspelled name is not caught at compile time.
    /// </summary>
    private void RenderSiparisGrid(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GridView>(0);
        builder.AddComponentParameter(1, "Data", (object)CariSiparisDataSource);
        builder.AddComponentParameter(2, "AllowSelectRowByClick", true);
        builder.AddComponentParameter(3, "VirtualScrollingEnabled", true);
        builder.AddComponentParameter(4, "FocusedRowEnabled", false);
        builder.AddComponentParameter(5, "ShowFilterRow", true);
        builder.AddComponentParameter(6, "ShowRowContextMenu", true);
        builder.AddComponentParameter(7, "RowDoubleClick",
            EventCallback.Factory.Create<GridRowClickEventArgs>(this, e => HareketRowDoubleClick(e, gridSiparis)));
        builder.AddComponentParameter(8, "TextWrapEnabled", false);
        builder.AddComponentParameter(9, "Pager", false);
        builder.AddAttribute(10, "Columns", (RenderFragment)RenderSiparisKolonlari);
        // Stores the rendered GridView instance, which the command column's link needs to raise a
        // row double-click on this grid.
        builder.AddComponentReferenceCapture(11, value => gridSiparis = (GridView)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Sequence numbers are fixed literals per call site so Blazor's diffing can match frames
    /// across renders.
    /// </summary>
    private void RenderSiparisKolonlari(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DxGridCommandColumn>(0);
        builder.AddComponentParameter(1, "Width", "20px");
        builder.AddComponentParameter(2, "ShowInColumnChooser", false);
        // Empty fragments render nothing, keeping this column's filter cell and header blank.
        builder.AddAttribute(3, "FilterRowCellTemplate",
            (RenderFragment<GridCommandColumnFilterRowCellTemplateContext>)(context => _ => { }));
        builder.AddAttribute(4, "HeaderTemplate",
            (RenderFragment<GridCommandColumnHeaderTemplateContext>)(context => _ => { }));
        // Each row gets a link icon, styled by its classes to appear on row hover, that behaves
        // like double-clicking that row.
        builder.AddAttribute(5, "CellDisplayTemplate",
            (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)(context => link =>
            {
                link.OpenElement(0, "a");
                link.AddAttribute(1, "style", "text-decoration: none;");
                link.AddAttribute(2, "class", "cursor-pointer show-on-row-hover");
                link.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this,
                    () => gridSiparis.InvokeRowDoubleClick(context.VisibleIndex, context.CommandColumn, false, false, default)));
                link.AddMarkupContent(4, "<i class=\"fa-link fas fs-3 text-primary user-select-none\"></i>");
                link.CloseElement();
            }));
        builder.CloseComponent();

        // Shared by both id columns; it renders the raw cell value inside a padded span.
        RenderFragment<GridDataColumnCellDisplayTemplateContext> idSablonu = context => span =>
        {
            span.OpenElement(0, "span");
            span.AddAttribute(1, "class", "fs-6 ps-1");
            span.AddContent(2, context.Value);
            span.CloseElement();
        };

        // The two id columns both bind a_id and differ only in caption: one is fixed text, the
        // other is localized. Both start hidden.
        builder.OpenComponent<DxGridDataColumn>(10);
        builder.AddComponentParameter(11, "Caption", "Cari ID");
        builder.AddComponentParameter(12, "FieldName", "a_id");
        builder.AddComponentParameter(13, "Width", "50");
        builder.AddComponentParameter(14, "Visible", false);
        builder.AddAttribute(15, "CellDisplayTemplate", idSablonu);
        builder.CloseComponent();

        builder.OpenComponent<DxGridDataColumn>(20);
        builder.AddComponentParameter(21, "Caption", Localizer["islemid"].Value);
        builder.AddComponentParameter(22, "FieldName", "a_id");
        builder.AddComponentParameter(23, "Width", "50");
        builder.AddComponentParameter(24, "Visible", false);
        builder.AddAttribute(25, "CellDisplayTemplate", idSablonu);
        builder.CloseComponent();

        // Every iteration reuses the same sequence numbers 30 to 37. This follows Blazor's rule of
        // constant sequence numbers inside loops, so each column is diffed by position.
        foreach (var kolon in SiparisKolonlari)
        {
            builder.OpenComponent<DxGridDataColumn>(30);
            // The suffix tells apart columns that share a localizer key. For example, "stokgrup"
            // with Ek " 3" becomes the translated text followed by " 3".
            builder.AddComponentParameter(31, "Caption", Localizer[kolon.Baslik].Value + kolon.Ek);
            builder.AddComponentParameter(32, "FieldName", kolon.Alan);
            // Width "auto" lets the grid size the column, while MinWidth keeps it at least
            // MinGenislik pixels, which is 120 unless the entry overrides it, as stokadi does with
            // 170.
            builder.AddComponentParameter(33, "MinWidth", kolon.MinGenislik);
            builder.AddComponentParameter(34, "Width", "auto");
            // Optional parameters keep their own sequence numbers, so skipping one does not shift
            // the frames of the others.
            if (kolon.SagaYasli)
                builder.AddComponentParameter(35, "TextAlignment", GridTextAlignment.Right);
            if (!kolon.Gorunur)
                builder.AddComponentParameter(36, "Visible", false);
            // Bicim values such as "N2" are .NET numeric format strings; "N2" shows two decimals
            // with group separators.
            if (kolon.Bicim != null)
                builder.AddComponentParameter(37, "DisplayFormat", kolon.Bicim);
            builder.CloseComponent();
        }
    }
}
