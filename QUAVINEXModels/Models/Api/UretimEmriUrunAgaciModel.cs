/*
 * Describes one row of an urun agaci, linking recete_ and mamul_ fields to master_uretim_no and
 * uretim_no, with maliyet and three nullable sarf quantities.
 */
namespace QUAVINEXModels.Models.Api;

public class UretimEmriUrunAgaciModel
{
    public string birim { get; set; }
    public double? maliyet { get; set; }
    public string mamul_adi { get; set; }
    public string mamul_kodu { get; set; }
    public string master_uretim_no { get; set; }
    public string recete_aciklamasi { get; set; }
    public int? recete_id { get; set; }
    public string recete_kodu { get; set; }
    public double? stok_sarf_miktari { get; set; }
    /// <summary>
    /// tur is the only non-nullable number here, so an unset row reads tur 0.
    /// </summary>
    public int tur { get; set; }
    public string uretim_no { get; set; }
    public double? uretim_sarf_miktari { get; set; }
    public int? mamul_id { get; set; }
    public double? uretilecek_sarf_miktari { get; set; }
}
