/*
 * Update record for one stok_kod and stok_adi: cost figures such as fifo, lifo and
 * ortalama_maliyet, two alis prices, and seven price fields (satis_fiyat and ozel_fiyat1 to
 * ozel_fiyat6), each beside a matching _kar double.
 */
namespace QUAVINEXModels.Models.Api;

public class FiyatGuncelleModel
{
    /// <summary>
    /// barkod_list holds FiyatGuncellemeBarkodList items, a type with no members, and has no
    /// initializer, so it is null unless set.
    /// </summary>
    public List<FiyatGuncellemeBarkodList> barkod_list { get; set; }
    public double fatura_alis_fiyat { get; set; }
    public double fatura_alis_net_fiyat { get; set; }
    public double fifo { get; set; }
    public double kart_alis_fiyat { get; set; }
    public double lifo { get; set; }
    public double ortalama_maliyet { get; set; }
    /// <summary>
    /// Each price and its _kar double are stored independently; nothing in this type derives one
    /// from the other.
    /// </summary>
    public double ozel_fiyat1 { get; set; }
    public double ozel_fiyat1_kar { get; set; }
    public double ozel_fiyat2 { get; set; }
    public double ozel_fiyat2_kar { get; set; }
    public double ozel_fiyat3 { get; set; }
    public double ozel_fiyat3_kar { get; set; }
    public double ozel_fiyat4 { get; set; }
    public double ozel_fiyat4_kar { get; set; }
    public double ozel_fiyat5 { get; set; }
    public double ozel_fiyat5_kar { get; set; }
    public double ozel_fiyat6 { get; set; }
    public double ozel_fiyat6_kar { get; set; }
    public double satis_fiyat { get; set; }
    public double satis_fiyat_kar { get; set; }
    public string stok_adi { get; set; }
    public string stok_kod { get; set; }
    public double uretim_maliyet { get; set; }
}
