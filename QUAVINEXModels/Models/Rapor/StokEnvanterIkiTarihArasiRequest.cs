/*
 * Filter input for the two-date inventory report that comes with usable defaults: the range covers
 * the current year up to today, envanter_fiyati starts at 1, and every list starts empty rather
 * than null.
 */
namespace QUAVINEXModels.Models.Rapor;

public class StokEnvanterIkiTarihArasiRequest
{
    /// <summary>
    /// Both defaults read DateTime.Today when the object is built; for an instance made during year
    /// Y, baslangic_tarih is midnight of 1 January Y and bitis_tarih is midnight of that day, so
    /// neither carries a time of day.
    /// </summary>
    public DateTime baslangic_tarih { get; set; } = new DateTime(DateTime.Today.Year, 1, 1);
    public DateTime bitis_tarih { get; set; } = DateTime.Today;
    /// <summary>
    /// envanter_fiyati, stok_turu and aktif_pasif are all nullable, but only envanter_fiyati gets
    /// an initial value, 1; the other two stay null.
    /// </summary>
    public int? envanter_fiyati { get; set; } = 1;
    public int? stok_turu { get; set; }
    public int? aktif_pasif { get; set; }
    public List<int> depo { get; set; } = new();
    public List<int> islem_subesi { get; set; } = new();
    /// <summary>
    /// The twenty ozelkod lists are declared out of numeric order but are independent of each
    /// other, and each is initialized empty.
    /// </summary>
    public List<int> ozelkod1 { get; set; } = new();
    public List<int> ozelkod10 { get; set; } = new();
    public List<int> ozelkod11 { get; set; } = new();
    public List<int> ozelkod12 { get; set; } = new();
    public List<int> ozelkod13 { get; set; } = new();
    public List<int> ozelkod14 { get; set; } = new();
    public List<int> ozelkod15 { get; set; } = new();
    public List<int> ozelkod16 { get; set; } = new();
    public List<int> ozelkod17 { get; set; } = new();
    public List<int> ozelkod18 { get; set; } = new();
    public List<int> ozelkod19 { get; set; } = new();
    public List<int> ozelkod2 { get; set; } = new();
    public List<int> ozelkod20 { get; set; } = new();
    public List<int> ozelkod3 { get; set; } = new();
    public List<int> ozelkod4 { get; set; } = new();
    public List<int> ozelkod5 { get; set; } = new();
    public List<int> ozelkod6 { get; set; } = new();
    public List<int> ozelkod7 { get; set; } = new();
    public List<int> ozelkod8 { get; set; } = new();
    public List<int> ozelkod9 { get; set; } = new();
}
