/*
 * Describes one line of UretimEmriModel's uretimemri_mamul list. A line holds stok_ identity
 * fields, miktar with its metrekare, metrekup and oran variants, eni, boyu and yukseklik, prices
 * in local and doviz terms, and a maliyet_dagilim_orani. Every number is nullable, so a line can
 * omit any of them.
 */
namespace QUAVINEXModels.Models.Api;

public class UretimEmriMamulModel
{
    public int? ambar_id { get; set; }
    public double? birim_fiyati { get; set; }
    public double? boyu { get; set; }
    public string doviz_adi { get; set; }
    public double? doviz_birim_fiyati { get; set; }
    public int? doviz_id { get; set; }
    public double? doviz_kur { get; set; }
    public double? doviz_tutar { get; set; }
    public double? ek_fiyat { get; set; }
    public double? eni { get; set; }
    public double? fiyat { get; set; }
    /// <summary>
    /// islem_sirasi and sira_no are separate nullable ints, and nothing here keeps them in step.
    /// </summary>
    public int? islem_sirasi { get; set; }
    public double? maliyet_dagilim_orani { get; set; }
    public double? miktar { get; set; }
    public double? miktar_metrekare { get; set; }
    public double? miktar_metrekup { get; set; }
    public double? miktar_oran { get; set; }
    public int? sira_no { get; set; }
    public string stok_adi { get; set; }
    public string stok_birim { get; set; }
    public double? stok_birim_carpani { get; set; }
    public double? stok_birim_fiyati { get; set; }
    public double? stok_birim_miktari { get; set; }
    public int? stok_id { get; set; }
    public string stok_kod { get; set; }
    /// <summary>
    /// A nullable short, the same type as tur in UretimEmriDetayModel.
    /// </summary>
    public short? tur { get; set; }
    public double? tutar { get; set; }
    public double? yukseklik { get; set; }
}
