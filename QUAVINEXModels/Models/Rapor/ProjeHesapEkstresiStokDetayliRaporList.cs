/*
 * Extends ProjeHesapEkstresiStokDetaysizRaporList with stock code, name, quantity, unit price,
 * VAT, amount and group, so each detailed row also carries every base field.
 */
namespace QUAVINEXModels.Models.Rapor;

public class ProjeHesapEkstresiStokDetayliRaporList : ProjeHesapEkstresiStokDetaysizRaporList
{
    public string stok_kod { get; set; }
    public string stok_adi { get; set; }
    public double miktar { get; set; }
    public double birim_fiyat { get; set; }
    public double kdv_tutari { get; set; }
    public double tutar { get; set; }
    public string grup { get; set; }
}
