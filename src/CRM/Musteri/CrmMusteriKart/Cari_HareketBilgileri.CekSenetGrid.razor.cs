/*
 * Builds the render tree for the CekSenet grid of Cari_HareketBilgileri from a static column table
 * instead of markup. BuildCekSenetGrid wraps a GridView bound to CariCekSenetData in a
 * LoadingPanelComponent. It then emits one command column followed by one data column per
 * CekSenetKolonlari entry, in array order. The grid instance is captured into gridCekSenet, which
 * the command column's click handler relies on.
 */
using Client.Components.General;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Client.Pages.CRM.Musteri.CrmMusteriKart
{
    public partial class Cari_HareketBilgileri
    {
        /// <summary>
        /// One column definition. The defaults give a hidden, left-aligned, unsorted column with a
        /// minimum width of 100 and no caption suffix.
        /// </summary>
        private sealed record CekSenetKolon(
            string CaptionKey,
            string FieldName,
            int MinWidth = 100,
            bool Visible = false,
            bool Numeric = false,
            string CaptionEk = "",
            bool SortDescending = false);

        /// <summary>
        /// Array order is column order. The first ten entries are visible and the rest start
        /// hidden. Both "kefil" entries share one localization key and are told apart only by
        /// CaptionEk, giving captions such as "&lt;kefil&gt; 1" and "&lt;kefil&gt; 2".
        /// </summary>
        private static readonly CekSenetKolon[] CekSenetKolonlari =
        {
            new("vadetarihi", "vade_tarihi", MinWidth: 90, Visible: true),
            new("tanzimtarihi", "tanzim_tarihi", MinWidth: 90, Visible: true),
            new("portfoyno", "portfoy_numarasi", Visible: true),
            new("serinosu", "seri_numarasi", Visible: true),
            new("cariadi", "cari_adi", Visible: true),
            new("borclusu", "borclusu", Visible: true),
            new("tutari", "tutar", Visible: true, Numeric: true),
            new("bankasi", "bankasi", Visible: true),
            new("subesi", "subesi", Visible: true),
            new("durumu", "durum", Visible: true),
            new("dovizkodu", "doviz_kodu"),
            new("doviztutar", "doviz_tutari", Numeric: true),
            new("dovizkuru", "doviz_kur", Numeric: true),
            new("kefil", "kefil1", CaptionEk: " 1"),
            new("kefil", "kefil2", CaptionEk: " 2"),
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

        /// <summary>
        /// Sequence numbers must stay constant literals per frame so that Blazor's diff can match
        /// frames between renders. Each nested RenderFragment starts its own numbering.
        /// </summary>
        private void BuildCekSenetGrid(RenderTreeBuilder __builder2)
        {
            __builder2.OpenComponent<LoadingPanelComponent>(0);
            __builder2.AddComponentParameter(1, "Visible", LoadingPanelVisible);
            // Writes the panel's visibility changes back to LoadingPanelVisible, making Visible a
            // two-way binding.
            __builder2.AddComponentParameter(2, "VisibleChanged",
                EventCallback.Factory.Create<bool>(this, __value => LoadingPanelVisible = __value));
            __builder2.AddAttribute(3, "ChildContent", (RenderFragment)(__builder3 =>
            {
                __builder3.OpenComponent<GridView>(4);
                __builder3.AddComponentParameter(5, "Data", (object)CariCekSenetData);
                __builder3.AddComponentParameter(6, "style", "height: 50vh;");
                // Virtual scrolling with the pager off means rows are scrolled rather than paged.
                // PageSize 500 is still passed alongside them.
                __builder3.AddComponentParameter(7, "VirtualScrollingEnabled", true);
                __builder3.AddComponentParameter(8, "Pager", false);
                __builder3.AddComponentParameter(9, "AllowSelectRowByClick", true);
                __builder3.AddComponentParameter(10, "PageSize", 500);
                __builder3.AddComponentParameter(11, "FocusedRowEnabled", false);
                __builder3.AddComponentParameter(12, "ShowFilterRow", true);
                __builder3.AddComponentParameter(13, "HighlightRowOnHover", true);
                __builder3.AddComponentParameter(14, "ShowRowContextMenu", true);
                __builder3.AddComponentParameter(15, "TextWrapEnabled", false);
                __builder3.AddAttribute(16, "Columns", (RenderFragment)(__builder4 =>
                {
                    BuildCekSenetCommandColumn(__builder4);

                    // Every data column reuses sequence numbers 20–29 from
                    // BuildCekSenetDataColumn. This is valid inside a loop because Blazor matches
                    // repeated sequences by their order.
                    foreach (var kolon in CekSenetKolonlari)
                    {
                        BuildCekSenetDataColumn(__builder4, kolon);
                    }
                }));
                // gridCekSenet is assigned only after the GridView renders, so code reading it
                // before the first render sees no instance.
                __builder3.AddComponentReferenceCapture(17, __value =>
                {
                    gridCekSenet = (GridView)__value;
                });
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
        }

        /// <summary>
        /// Adds a 20px command column that is excluded from the column chooser. Its empty header
        /// and filter-row templates leave those cells blank.
        /// </summary>
        private void BuildCekSenetCommandColumn(RenderTreeBuilder __builder4)
        {
            __builder4.OpenComponent<DxGridCommandColumn>(0);
            __builder4.AddComponentParameter(1, "Width", "20px");
            __builder4.AddComponentParameter(2, "ShowInColumnChooser", false);
            __builder4.AddAttribute(3, "FilterRowCellTemplate",
                (RenderFragment<GridCommandColumnFilterRowCellTemplateContext>)(context => __builder5 => { }));
            __builder4.AddAttribute(4, "HeaderTemplate",
                (RenderFragment<GridCommandColumnHeaderTemplateContext>)(context => __builder5 => { }));
            __builder4.AddAttribute(5, "CellDisplayTemplate",
                (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)(context => __builder5 =>
                {
                    __builder5.OpenElement(6, "a");
                    __builder5.AddAttribute(7, "style", "text-decoration: none;");
                    __builder5.AddAttribute(8, "class", "cursor-pointer show-on-row-hover");
                    // Passes the clicked row's VisibleIndex and the command column to
                    // gridCekSenet.InvokeRowDoubleClick, so this link reuses the grid's row
                    // double-click path instead of its own handler.
                    __builder5.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this,
                        () => gridCekSenet.InvokeRowDoubleClick(context.VisibleIndex, context.CommandColumn)));
                    __builder5.AddMarkupContent(10, "<i class=\"fa-link fas fs-3 text-primary user-select-none\"></i>");
                    __builder5.CloseElement();
                }));
            __builder4.CloseComponent();
        }

        /// <summary>
        /// Translates one CekSenetKolon into a DxGridDataColumn. Optional parameters are added only
        /// when the entry sets them; otherwise the component defaults apply.
        /// </summary>
        private void BuildCekSenetDataColumn(RenderTreeBuilder __builder4, CekSenetKolon kolon)
        {
            __builder4.OpenComponent<DxGridDataColumn>(20);
            // The caption is the localized CaptionKey text plus CaptionEk, for example
            // Localizer["kefil"] + " 1".
            __builder4.AddComponentParameter(21, "Caption", (string)Localizer[kolon.CaptionKey] + kolon.CaptionEk);
            __builder4.AddComponentParameter(22, "FieldName", kolon.FieldName);
            __builder4.AddComponentParameter(23, "Width", "auto");
            // Numeric columns get right alignment here and the N2 format below. For example,
            // 1234.5 displays as 1,234.50 under an en-US culture, with separators following the
            // current culture.
            if (kolon.Numeric)
            {
                __builder4.AddComponentParameter(24, "TextAlignment", GridTextAlignment.Right);
            }
            __builder4.AddComponentParameter(25, "MinWidth", kolon.MinWidth);
            // Visible is emitted only as false, so visible columns keep the grid's default.
            if (!kolon.Visible)
            {
                __builder4.AddComponentParameter(26, "Visible", false);
            }
            if (kolon.Numeric)
            {
                __builder4.AddComponentParameter(27, "DisplayFormat", "N2");
            }
            // SortIndex 0 makes this column the primary sort. Only the kayit_tarihi entry sets
            // SortDescending, so rows initially appear in descending kayit_tarihi order.
            if (kolon.SortDescending)
            {
                __builder4.AddComponentParameter(28, "SortOrder", GridColumnSortOrder.Descending);
                __builder4.AddComponentParameter(29, "SortIndex", 0);
            }
            __builder4.CloseComponent();
        }
    }
}
