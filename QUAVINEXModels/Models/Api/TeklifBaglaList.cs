/*
 * The line shape carried in TeklifBaglaRequest.list. Every numeric field is non-nullable, so a
 * missing value becomes zero rather than null.
 */
namespace QUAVINEXModels.Models.Api;

/// <summary>An open quote line as the quote-link popup's grid names its columns.</summary>
public class TeklifBaglaList
{
    public int id { get; set; }
    public int tur { get; set; }
    public int sira { get; set; }
    public int sira_no { get; set; }
    public int stok_id { get; set; }
    public string stok_kod { get; set; }
    public string stok_adi { get; set; }
    /// <summary>
    /// The islem_birim group (miktar, birim, fiyat, carpan) sits beside a separate miktar,
    /// stok_birim and birim_fiyat group. This class does no conversion between them; any relation
    /// between them comes from the code that fills the row.
    /// </summary>
    public double islem_birim_miktar { get; set; }
    public string islem_birim { get; set; }
    public double islem_birim_fiyat { get; set; }
    public double islem_birim_carpan { get; set; }
    public double kdv_orani { get; set; }
    /// <summary>
    /// iskonto and iskonto1 to iskonto5 are six separate doubles, held apart from iskonto_tutari
    /// and the genel_iskonto pair.
    /// </summary>
    public double iskonto { get; set; }
    public double iskonto1 { get; set; }
    public double iskonto2 { get; set; }
    public double iskonto3 { get; set; }
    public double iskonto4 { get; set; }
    public double iskonto5 { get; set; }
    public double satir_tutari { get; set; }
    public double iskonto_tutari { get; set; }
    public double kdv_tutari { get; set; }
    public double kdv_haric_tutar { get; set; }
    public string satir_aciklama { get; set; }
    public double miktar { get; set; }
    public string stok_birim { get; set; }
    public double birim_fiyat { get; set; }
    public double indirim { get; set; }
    public double genel_iskonto_orani { get; set; }
    public double genel_iskonto_tutari { get; set; }
    public string stok_reftip { get; set; }
    /// <summary>
    /// kapanan_miktar and kalan_miktar are stored independently. Nothing here keeps them consistent
    /// with miktar.
    /// </summary>
    public double kapanan_miktar { get; set; }
    public double kalan_miktar { get; set; }
    public int doviz_id { get; set; }
    public string doviz_adi { get; set; }
    public double doviz_kur { get; set; }
    public double doviz_tutari { get; set; }
    public int grup_id { get; set; }
    public string grup_adi { get; set; }
    public string pozkod { get; set; }
    public int personel_id { get; set; }
}
