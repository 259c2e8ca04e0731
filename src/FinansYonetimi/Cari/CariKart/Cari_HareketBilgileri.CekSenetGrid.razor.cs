/*
 * Builds a grid in code from CariCekSenetData and captures it into gridCekSenet. BuildCekSenetGrid
 * sets the grid's fixed options and hands BuildCekSenetColumns over as the Columns fragment. That
 * fragment first adds a command column whose link icon replays a row double click, then adds one
 * data column per entry of the static CekSenetColumns table. The click handler uses gridCekSenet,
 * which is assigned only after the grid has rendered.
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
        /// <summary>
        /// The defaults describe a hidden, left-aligned, unformatted and unsorted column with a 100
        /// pixel minimum width, so each entry states only what differs.
        /// </summary>
        private sealed record CekSenetColumn(
            string CaptionKey,
            string FieldName,
            bool Visible = false,
            int MinWidth = 100,
            bool AlignRight = false,
            string DisplayFormat = null,
            string CaptionSuffix = null,
            bool SortDescending = false);

        /// <summary>
        /// Array order is the column order in the grid, and the first ten entries are the ones
        /// shown at first. The two "kefil" entries share a localized caption and differ only by
        /// their suffix. eklemetarihi is the only sorted entry, so rows start ordered by
        /// kayit_tarihi, newest first.
        /// </summary>
        private static readonly CekSenetColumn[] CekSenetColumns =
        {
            new("vadetarihi", "vade_tarihi", Visible: true, MinWidth: 90),
            new("tanzimtarihi", "tanzim_tarihi", Visible: true, MinWidth: 90),
            new("portfoyno", "portfoy_numarasi", Visible: true),
            new("serinosu", "seri_numarasi", Visible: true),
            new("cariadi", "cari_adi", Visible: true),
            new("borclusu", "borclusu", Visible: true),
            new("tutari", "tutar", Visible: true, AlignRight: true, DisplayFormat: "N2"),
            new("bankasi", "bankasi", Visible: true),
            new("subesi", "subesi", Visible: true),
            new("durumu", "durum", Visible: true),
            new("dovizkodu", "doviz_kodu"),
            new("doviztutar", "doviz_tutari", AlignRight: true, DisplayFormat: "N2"),
            new("dovizkuru", "doviz_kur", AlignRight: true, DisplayFormat: "N2"),
            new("kefil", "kefil1", CaptionSuffix: " 1"),
            new("kefil", "kefil2", CaptionSuffix: " 2"),
            new("bankaadi", "banka_adi"),
            new("bankaid", "banka_id"),
            new("cariid", "cari_id"),
            new("carikodu", "cari_kod"),
            new("cirocariadi", "ciro_cari_adi"),
            new("cirocarikodu", "ciro_cari_kodu"),
            new("devir", "devir"),
            new("dovizcinsi", "doviz_id"),
            new("durumid", "durum"),
            new("eklemetarihi", "kayit_tarihi", SortDescending: true),
            new("ekleyenid", "kayit_kullanici"),
            new("guncellemetarihi", "degistirilme_tarihi"),
            new("guncelleyenid", "degistiren_kullanici"),
            new("hesapnosu", "hesap_numarasi"),
            new("ibannosu", "iban"),
            new("ilsube", "il_sube"),
            new("kartgrpadi", "kart_grup_adi"),
            new("kartgrpid", "kart_grup_id"),
            new("odemeyeri", "odeme_yeri"),
            new("parcalitahsilat", "parcali_tahsilat"),
            new("puladeti", "pul_adeti"),
            new("takasbankaadi", "takas_banka_adi"),
            new("takasbankaadi", "takas_banka_kodu"),
            new("tcnosu", "tc_no"),
            new("turu", "tur"),
            new("vergidairesi", "vergi_dairesi"),
            new("verginosu", "vergi_numarasi"),
        };

        private void BuildCekSenetGrid(RenderTreeBuilder builder)
        {
            // The sequence numbers are fixed per source position so Blazor's diff can match frames
            // between renders; they must not be computed.
            builder.OpenComponent<GridView>(0);
            builder.AddComponentParameter(1, "Data", CariCekSenetData);
            builder.AddComponentParameter(2, "VirtualScrollingEnabled", true);
            builder.AddComponentParameter(3, "Pager", false);
            builder.AddComponentParameter(4, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(5, "PageSize", 500);
            builder.AddComponentParameter(6, "FocusedRowEnabled", false);
            builder.AddComponentParameter(7, "ShowFilterRow", true);
            builder.AddComponentParameter(8, "HighlightRowOnHover", true);
            builder.AddComponentParameter(9, "ShowRowContextMenu", true);
            builder.AddComponentParameter(10, "TextWrapEnabled", false);
            // The columns are passed as a fragment, so they are built when the grid renders its
            // content and not when this method runs.
            builder.AddAttribute(11, "Columns", (RenderFragment)BuildCekSenetColumns);
            // The capture runs after rendering, so gridCekSenet is null during the first render.
            builder.AddComponentReferenceCapture(12, value => gridCekSenet = (GridView)value);
            builder.CloseComponent();
        }

        private void BuildCekSenetColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxGridCommandColumn>(0);
            builder.AddComponentParameter(1, "Width", "20px");
            builder.AddComponentParameter(2, "ShowInColumnChooser", false);
            // The empty filter-row and header templates leave those cells of the command column
            // blank.
            builder.AddAttribute(3, "FilterRowCellTemplate",
                (RenderFragment<GridCommandColumnFilterRowCellTemplateContext>)(context => _ => { }));
            builder.AddAttribute(4, "HeaderTemplate",
                (RenderFragment<GridCommandColumnHeaderTemplateContext>)(context => _ => { }));
            builder.AddAttribute(5, "CellDisplayTemplate",
                (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)(context => cell =>
                {
                    cell.OpenElement(0, "a");
                    cell.AddAttribute(1, "style", "text-decoration: none;");
                    cell.AddAttribute(2, "class", "cursor-pointer show-on-row-hover");
                    // The handler is created with this component as receiver, so the component
                    // rerenders after each click.
                    cell.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                    {
                        // The link passes the row's visible index to the grid's double-click
                        // handling, so a click on the icon acts like a double click on that row.
                        gridCekSenet.InvokeRowDoubleClick(context.VisibleIndex, context.CommandColumn, false, false, default(InputDevice));
                    }));
                    cell.AddMarkupContent(4, "<i class=\"fa-link fas fs-3 text-primary user-select-none\"></i>");
                    cell.CloseElement();
                }));
            builder.CloseComponent();

            // Every loop pass reuses sequence numbers 10 to 19 because they come from the same
            // code position, and Blazor tells the columns apart by their order.
            foreach (var column in CekSenetColumns)
            {
                string caption = Localizer[column.CaptionKey];

                builder.OpenComponent<DxGridDataColumn>(10);
                // A null suffix appends nothing, while "kefil" with " 1" gives the localized
                // caption followed by " 1".
                builder.AddComponentParameter(11, "Caption", caption + column.CaptionSuffix);
                builder.AddComponentParameter(12, "FieldName", column.FieldName);
                builder.AddComponentParameter(13, "Width", "auto");
                if (column.AlignRight)
                    builder.AddComponentParameter(14, "TextAlignment", GridTextAlignment.Right);
                builder.AddComponentParameter(15, "MinWidth", column.MinWidth);
                // Visible is written only for hidden columns, so columns marked Visible keep the
                // grid's default.
                if (!column.Visible)
                    builder.AddComponentParameter(16, "Visible", false);
                if (column.DisplayFormat != null)
                    builder.AddComponentParameter(17, "DisplayFormat", column.DisplayFormat);
                if (column.SortDescending)
                {
                    builder.AddComponentParameter(18, "SortOrder", GridColumnSortOrder.Descending);
                    // SortIndex 0 makes this column the primary sort key.
                    builder.AddComponentParameter(19, "SortIndex", 0);
                }
                builder.CloseComponent();
            }
        }
    }
}
