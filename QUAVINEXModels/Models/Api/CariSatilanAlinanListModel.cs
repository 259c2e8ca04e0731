namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Per-stock row of sold and bought quantities. Each of the four movement kinds has a nullable
/// amount and date pair (satis, satis_iade, alis, alis_iade), so any pair can be empty on its own.
/// grup1 to grup6 together with yayinevi and yazar are text.
/// </summary>
public class CariSatilanAlinanListModel
{
    public string stok_adi { get; set; }
    public double? satis_miktar { get; set; }
    public DateTime? satis_tarihi { get; set; }
    public double? satis_iade_miktar { get; set; }
    public DateTime? satis_iade_tarihi { get; set; }
    public double? alis_miktar { get; set; }
    public DateTime? alis_tarihi { get; set; }
    public double? alis_iade_miktar { get; set; }
    public DateTime? alis_iade_tarihi { get; set; }
    public string grup1 { get; set; }
    public string grup2 { get; set; }
    public string grup3 { get; set; }
    public string grup4 { get; set; }
    public string grup5 { get; set; }
    public string grup6 { get; set; }
    public string yayinevi { get; set; }
    public string yazar { get; set; }
}
