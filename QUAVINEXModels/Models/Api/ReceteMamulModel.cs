namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Describes one finished-product row of a ReceteModel, held in its recete_mamul list: stock
/// identity, dimensions, quantities in several forms, cost shares and currency values.
/// </summary>
public class ReceteMamulModel
{
    public int? ambar { get; set; }
    public double? birim_maliyeti { get; set; }
    public double? boyu { get; set; }
    public string doviz_adi { get; set; }
    /// <summary>
    /// doviz_birim_fiyati is a decimal while every other amount is a double. C# has no implicit
    /// conversion between them, so combining the two needs an explicit cast.
    /// </summary>
    public decimal doviz_birim_fiyati { get; set; }
    public double? doviz_birim_maliyeti { get; set; }
    public int? doviz_id { get; set; }
    public double? doviz_kuru { get; set; }
    public double? doviz_maliyet { get; set; }
    public double? doviz_tutari { get; set; }
    public string ek_aciklamalar { get; set; }
    /// <summary>
    /// eni, boyu and yukseklik are nullable doubles, and nothing here derives the area and volume
    /// quantities from them; all of these are stored exactly as supplied.
    /// </summary>
    public double? eni { get; set; }
    public double? fiyat { get; set; }
    /// <summary>
    /// id is a nullable int, so a row can exist before it has one.
    /// </summary>
    public int? id { get; set; }
    public int? islem_sirasi { get; set; }
    public int? istasyon { get; set; }
    public double? maliyet { get; set; }
    /// <summary>
    /// maliyet_dagilim_orani and miktar_orani are plain nullable doubles, and nothing here checks
    /// their range or that they add up across rows.
    /// </summary>
    public double? maliyet_dagilim_orani { get; set; }
    public double? miktar { get; set; }
    public double? miktar_metrekare { get; set; }
    public double? miktar_metrekup { get; set; }
    public double? miktar_orani { get; set; }
    public string paketler { get; set; }
    public string recete_key { get; set; }
    /// <summary>
    /// sira_no and vade_miktar are non-nullable and read as 0 when they are missing.
    /// </summary>
    public int sira_no { get; set; }
    public string stok_adi { get; set; }
    public string stok_birim { get; set; }
    public double? stok_birim_carpani { get; set; }
    public double? stok_birim_fiyati { get; set; }
    public double? stok_birim_miktari { get; set; }
    public int? stok_id { get; set; }
    public string stok_kod { get; set; }
    public short? tur { get; set; }
    public double? tutar { get; set; }
    public double vade_miktar { get; set; }
    public string varyant_adi { get; set; }
    public string varyant_kodu { get; set; }
    public double? yukseklik { get; set; }
}
