/*
 * Describes one paketleme master row with stok_ fields and nullable counts. Its id is a
 * non-nullable int that reads 0 when unset.
 */
namespace QUAVINEXModels.Models.Api;

public class UretimPaketlemeMasterModel
{
    public int? duzenlenecek_paket_miktari { get; set; }
    public int id { get; set; }
    public int? paketleme_turu { get; set; }
    public int? parca_miktari { get; set; }
    public string stok_aciklamasi { get; set; }
    public string stok_adi { get; set; }
    public int? stok_id { get; set; }
    public string stok_kod { get; set; }
    public int? toplam_parca_miktari { get; set; }
    public int? miktar { get; set; }
}
