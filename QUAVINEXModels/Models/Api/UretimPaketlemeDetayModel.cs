/*
 * Describes one paketleme detail line with barkod, birim, stok_ fields, package and part counts,
 * and a master_id of the same non-nullable int type as UretimPaketlemeMasterModel.id. The icerik
 * list is null until assigned.
 */
namespace QUAVINEXModels.Models.Api;

public class UretimPaketlemeDetayModel
{
    public string barkod { get; set; }
    public string birim { get; set; }
    public List<UretimPaketlemeDetayIcerikModel> icerik { get; set; }
    public int kontrol { get; set; }
    /// <summary>
    /// kontrol_miktari is a double while the other counts are ints, so it alone can hold a
    /// fractional amount.
    /// </summary>
    public double kontrol_miktari { get; set; }
    public int? malzeme_miktari { get; set; }
    public int master_id { get; set; }
    public int? paket { get; set; }
    public string paket_adi { get; set; }
    public int? parca_miktari { get; set; }
    public int sira { get; set; }
    public string stok_aciklamasi { get; set; }
    public string stok_adi { get; set; }
    public int? stok_id { get; set; }
    public string stok_kod { get; set; }
}
