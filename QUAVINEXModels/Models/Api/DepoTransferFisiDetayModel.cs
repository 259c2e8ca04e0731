/*
 * One detail line of DepoTransferFisiModel. tutar is stored as given, not computed from miktar and
 * fiyat, and all three read 0 when unset.
 */
namespace QUAVINEXModels.Models.Api;

public class DepoTransferFisiDetayModel
{
    public int? stok_id { get; set; }
    public string stok_kodu { get; set; }
    public string stok_adi { get; set; }
    public string birim { get; set; }
    public double miktar { get; set; }
    public double fiyat { get; set; }
    public double tutar { get; set; }
}
