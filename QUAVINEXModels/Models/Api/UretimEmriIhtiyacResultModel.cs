/*
 * Combines stok_ fields with depo_, musteri_cari_ and tedarikci_cari_ groups and several
 * quantities and prices in one result row. Quantities and prices are non-nullable doubles, so a
 * missing value reads as 0. depo_id, stok_id and tedarikci_cari_id are nullable ints, but
 * musteri_cari_id is not, so it reads 0 when unset.
 */
namespace QUAVINEXModels.Models.Api;

public class UretimEmriIhtiyacResultModel
{
    public string depo { get; set; }
    public int? depo_id { get; set; }
    /// <summary>
    /// Non-nullable like the other quantities here, so a missing amount cannot be told apart from
    /// 0.
    /// </summary>
    public double depo_miktari { get; set; }
    public int? depo_sube_id { get; set; }
    public double ihtiyac_miktari { get; set; }
    public double miktar { get; set; }
    public double mrp_miktari { get; set; }
    public string musteri_cari_adi { get; set; }
    public int musteri_cari_id { get; set; }
    public string musteri_cari_kod { get; set; }
    public string stok_adi { get; set; }
    public double stok_alis_fiyat { get; set; }
    public string stok_birim { get; set; }
    public int? stok_id { get; set; }
    public string stok_kod { get; set; }
    public double tedarik_miktari { get; set; }
    public string tedarikci_cari_adi { get; set; }
    public int? tedarikci_cari_id { get; set; }
    public string tedarikci_cari_kod { get; set; }
    public string uretim_aciklama { get; set; }
    public string uretim_no { get; set; }
    public double stok_alis_kdv { get; set; }
}
