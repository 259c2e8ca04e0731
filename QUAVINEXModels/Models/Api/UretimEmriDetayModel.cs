/*
 * Describes one line of UretimEmriModel's uretimemri_detay list. Each line carries stok_ identity
 * fields, miktar and fire_ figures, birim_fiyati and tutar alongside their doviz_ counterparts
 * with doviz_kur, and an operasyon_list of int ids. All numbers are nullable, so arithmetic on
 * them must handle null first.
 */
namespace QUAVINEXModels.Models.Api;

public class UretimEmriDetayModel
{
    public string aciklama { get; set; }
    public int? ambar_id { get; set; }
    public double? birim_fiyati { get; set; }
    public string doviz_adi { get; set; }
    public double? doviz_birim_fiyati { get; set; }
    public int? doviz_id { get; set; }
    public double? doviz_kur { get; set; }
    public double? doviz_tutari { get; set; }
    public double? fire_miktar { get; set; }
    public double? fire_orani { get; set; }
    public double? miktar { get; set; }
    /// <summary>
    /// Null until assigned, unlike the list properties of UretimEmriModel, which start empty.
    /// </summary>
    public List<int> operasyon_list { get; set; }
    public int? sira_no { get; set; }
    public string stok_adi { get; set; }
    public string stok_birim { get; set; }
    public double? stok_birim_carpani { get; set; }
    public double? stok_birim_fiyati { get; set; }
    public double? stok_birim_miktari { get; set; }
    public int? stok_id { get; set; }
    public string stok_kod { get; set; }
    /// <summary>
    /// A nullable short, so any value stored here must fit the short range.
    /// </summary>
    public short? tur { get; set; }
    public double? tutar { get; set; }
}
