/*
 * A line of non-nullable doubles and two strings. tutar is stored as given, not computed from
 * miktar, birim_fiyat, iskonto_tutar, kdv_tutar or otv_tutar.
 */
namespace QUAVINEXModels.Models.Api;

public class FaturaCevirDetayModel
{
    public double birim_fiyat { get; set; }
    public double iskonto_tutar { get; set; }
    public double kdv_tutar { get; set; }
    public double miktar { get; set; }
    public double otv_tutar { get; set; }
    public string stok_adi { get; set; }
    public string stok_kod { get; set; }
    public double tutar { get; set; }
}
