namespace QUAVINEXModels.Models.Api;

public class UretimEmriIhtiyacResultModel
{
    public string depo { get; set; }
    public string depo_id { get; set; }
    public decimal depo_miktari { get; set; }
    public string depo_sube_id { get; set; }
    public decimal ihtiyac_miktari { get; set; }
    public decimal miktar { get; set; }
    public decimal mrp_miktari { get; set; }
    public string musteri_cari_adi { get; set; }
    public string musteri_cari_id { get; set; }
    public string musteri_cari_kod { get; set; }
    public string stok_adi { get; set; }
    public string stok_alis_fiyat { get; set; }
    public string stok_birim { get; set; }
    public string stok_id { get; set; }
    public string stok_kod { get; set; }
    public decimal tedarik_miktari { get; set; }
    public string tedarikci_cari_adi { get; set; }
    public string tedarikci_cari_id { get; set; }
    public string tedarikci_cari_kod { get; set; }
    public string uretim_aciklama { get; set; }
    public string uretim_no { get; set; }
}
