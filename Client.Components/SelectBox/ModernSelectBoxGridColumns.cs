/*
 * Builds the column lists for the selection-box drop-down grids. Each public method makes a fresh
 * GridColumnsBuilder, adds read-only columns with a header, a bound field and a position, and
 * returns the built list. Most model types share a two-column code-and-name layout through KodAdi
 * and differ only in which fields are bound.
 */
using Client.Components.General.Y_Grid;

namespace Client.Components.Utilities
{
    // Seçim kutularının açılır listelerindeki sütunlar.
    public static class ModernSelectBoxGridColumns
    {
        public static IServiceProvider ServiceProvider { get; set; }

        /// <summary>
        /// This is the shared layout: a 120px code column at position 0 and a name column at
        /// position 1 that is at least 150 wide. The defaults bind kod and adi, so Proje passes kod
        /// and aciklama instead.
        /// </summary>
        private static List<GridColumnConfig> KodAdi(string kod = "kod", string adi = "adi")
        {
            var b = new GridColumnsBuilder();
            b.AddReadOnlyColumn("Kodu", kod, 0).Width("120px");
            b.AddReadOnlyColumn("Adı", adi, 1).MinWidth(150);
            return b.Build();
        }

        public static List<GridColumnConfig> Cari()
        {
            var b = new GridColumnsBuilder();
            b.AddReadOnlyColumn("Kodu", "cari_kod", 0).Width("120px");
            b.AddReadOnlyColumn("Ünvanı", "cari_adi", 1).MinWidth(180);
            // The balance column is right-aligned and uses N2, two decimal places, so 1234.5 shows
            // as 1,234.50 under an en-US culture.
            b.AddReadOnlyColumn("Bakiye", "bakiye", 2).AlignRight().Format("N2").Width("110px");
            return b.Build();
        }

        public static List<GridColumnConfig> Stok()
        {
            var b = new GridColumnsBuilder();
            b.AddReadOnlyColumn("Kodu", "kod", 0).Width("120px");
            b.AddReadOnlyColumn("Adı", "adi", 1).MinWidth(180);
            b.AddReadOnlyColumn("Birim", "a_birim", 2).Width("80px");
            return b.Build();
        }

        public static List<GridColumnConfig> Sube() => KodAdi();
        public static List<GridColumnConfig> Ambar() => KodAdi();
        public static List<GridColumnConfig> Proje() => KodAdi("kod", "aciklama");
        public static List<GridColumnConfig> Doviz() => KodAdi();
        public static List<GridColumnConfig> CariAdres() => KodAdi("a_sira", "a_adi");
        public static List<GridColumnConfig> Personel() => KodAdi("a_kod", "a_adi");
        public static List<GridColumnConfig> OzelKod() => KodAdi();
        public static List<GridColumnConfig> Kasa() => KodAdi();
        public static List<GridColumnConfig> FiyatListesi() => KodAdi();
        public static List<GridColumnConfig> FaturaTur() => KodAdi();
        public static List<GridColumnConfig> TeklifDurum() => KodAdi();
    }
}
