/*
 * Describes one detail row of a ReceteModel, held in its recete_detay list: stock identity,
 * quantities, loss figures, currency values and costs.
 */
namespace QUAVINEXModels.Models.Api;

public class ReceteDetModel
{
    public string aciklama { get; set; }
    public int? ambar { get; set; }
    /// <summary>
    /// Most numbers here are nullable doubles that can be absent. miktar, maliyet_turu_id and
    /// sira_no are non-nullable, so a missing value reads as 0.
    /// </summary>
    public double? birim_maliyet { get; set; }
    public string doviz_adi { get; set; }
    /// <summary>
    /// doviz_birim_fiyati is a decimal while every other amount is a double. C# has no implicit
    /// conversion between the two, so any mixed arithmetic needs an explicit cast.
    /// </summary>
    public decimal doviz_birim_fiyati { get; set; }
    public double? doviz_birim_maliyeti { get; set; }
    public int? doviz_id { get; set; }
    public double? doviz_kur { get; set; }
    public double? doviz_toplami { get; set; }
    public string ek_aciklama { get; set; }
    public double? fire_miktar { get; set; }
    public double? fire_yuzde { get; set; }
    public string haraket_ozel_kod { get; set; }
    public int maliyet_turu_id { get; set; }
    public double miktar { get; set; }
    /// <summary>
    /// operasyon_list is not initialized and stays null until it is set.
    /// </summary>
    public List<int> operasyon_list { get; set; }
    public string recete_key { get; set; }
    public int sira_no { get; set; }
    public string stok_adi { get; set; }
    public string stok_birim { get; set; }
    public double? stok_birim_fiyati { get; set; }
    public double? stok_birim_miktari { get; set; }
    public int? stok_id { get; set; }
    public string stok_kod { get; set; }
    public short? tur { get; set; }
    public double? tutar { get; set; }
    public string varyant_adi { get; set; }
    public string varyant_kodu { get; set; }
}
