/*
 * View-side models for the opportunity pool: a card (FirsatVm) with its activities, a stage column
 * descriptor, and static color helpers. Display fields default to "—" or a gray hex color, so
 * cards and columns still render when the API leaves them empty. FirsatFakeData passes initials
 * and avatar color generation through to FirsatUiHelper, and it keeps a personnel name list that
 * starts empty.
 */
using QUAVINEXModels.Models.Api;
using Client.Utilities;

namespace Client.Pages.CRM.Firsat
{
    /// <summary>
    /// Fırsat havuzundaki bir kart; CrmFirsatModel ile MapToVm / MapToApiModel arasında çevrilir.
    /// </summary>
    public class FirsatVm
    {
        public int Id { get; set; }
        public string? Kod { get; set; }
        public string Baslik { get; set; } = "—";
        public int? CariId { get; set; }
        public string MusteriAdi { get; set; } = "—";
        public string? IletisimEmail { get; set; }
        public string? IletisimTelefon { get; set; }
        public double Tutar { get; set; }
        /// <summary>
        /// Formats with no decimals, rounding, and Turkish digit grouping. For example, 1234567.6
        /// becomes "1.234.568 ₺". A new CultureInfo is created on every read.
        /// </summary>
        public string TutarFormatli => $"{Tutar.ToString("N0", new System.Globalization.CultureInfo("tr-TR"))} ₺";
        public int Oncelik { get; set; }
        public int AsamaId { get; set; }
        public int Sira { get; set; }
        public int? ParaBirimiId { get; set; }
        public string? ParaBirimi { get; set; }
        public DateTime? BeklenenKapanis { get; set; }
        public DateTime? SonucKapanis { get; set; }
        public int? KaynakId { get; set; }
        public string? Kaynak { get; set; }
        public int? SorumluPersonelId { get; set; }
        public string SorumluPersonel { get; set; } = "—";
        public string SorumluKisaltma { get; set; } = string.Empty;
        public string AvatarRenk { get; set; } = "#94a3b8";
        public int? KartRenkId { get; set; }
        public string? KartRenk { get; set; }
        public string? Aciklama { get; set; }
        public int? SonucTur { get; set; }
        public string? KazanmaNedeni { get; set; }
        public string? KaybetmeNedeni { get; set; }
        public int Silindi { get; set; }
        /// <summary>
        /// Set to the local time when the object is constructed, unless the mapping overwrites it.
        /// </summary>
        public DateTime KayitTarihi { get; set; } = DateTime.Now;
        public List<FirsatAktiviteVm> Aktiviteler { get; set; } = [];
    }

    public class FirsatAktiviteVm
    {
        public int Id { get; set; }
        public string Baslik { get; set; } = string.Empty;
        public string? Aciklama { get; set; }
        public string? Sorumlu { get; set; }
        public DateTime Tarih { get; set; }
        public bool Planli { get; set; }
        public int Sira { get; set; }
        public FirsatAktiviteTipi Tip { get; set; }
    }

    /// <summary>
    /// Bir aşama kolonunun görünümü (CrmFirsatAsamaModel'den MapStageToMeta ile).
    /// </summary>
    public class FirsatAsamaMetadata
    {
        public int Id { get; set; }
        public string Ad { get; set; } = "—";
        public int Sira { get; set; }
        public FirsatAsamaTipi Tip { get; set; } = FirsatAsamaTipi.Acik;
        public string Renk { get; set; } = "#94a3b8";
        /// <summary>
        /// Built from the same gray as Renk when the object is created. Changing Renk later does
        /// not update Gradient.
        /// </summary>
        public string Gradient { get; set; } = FirsatAsamaMeta.CustomGradient("#94a3b8");
        public bool Custom { get; set; }
        public double KazanmaYuzdesi { get; set; }
    }

    /// <summary>
    /// Kolon ve kart renkleri: palet indeksi 1'den başlar (0 = renksiz).
    /// </summary>
    public static class FirsatAsamaMeta
    {
        /// <summary>
        /// readonly stops the field from being reassigned, but the array elements can still be
        /// changed.
        /// </summary>
        public static readonly string[] CustomPalette =
        {
            "#1b84ff", "#17c653", "#f6b100", "#f8285a", "#7239ea", "#00a3ff", "#e4572e", "#0bb783"
        };

        /// <summary>
        /// Appends b3 as the alpha pair of an 8-digit hex color, so renk must be a 6-digit #rrggbb
        /// value. For example, "#1b84ff" gives "#1b84ffb3" as the second stop.
        /// </summary>
        public static string CustomGradient(string renk) => $"linear-gradient(90deg, {renk}, {renk}b3)";
    }

    /// <summary>
    /// Hızlı eklemede sorumlu atanacak personel adları (boşsa kart "Atanmadı" olur).
    /// </summary>
    public static class FirsatFakeData
    {
        /// <summary>
        /// The property has no setter, but the list itself is mutable and starts empty.
        /// </summary>
        public static List<string> Personeller { get; } = new();

        public static string Kisalt(string adSoyad) => FirsatUiHelper.Kisalt(adSoyad);

        public static string AvatarRenkUret(string adSoyad) => FirsatUiHelper.AvatarRenkUret(adSoyad);
    }
}
