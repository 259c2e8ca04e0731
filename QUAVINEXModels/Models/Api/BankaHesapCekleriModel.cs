/*
 * Bank account cheque row. The maturity date and the amount are nullable, and cek_tur is text.
 */
namespace QUAVINEXModels.Models.Api;

public class BankaHesapCekleriModel
{
    public string cari_adi { get; set; }
    public DateTime? vade_tarihi { get; set; }
    public string seri_no { get; set; }
    public double? tutar { get; set; }
    public string cek_tur { get; set; }
    public string portfoy_no { get; set; }
}
