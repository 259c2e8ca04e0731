/*
 * Lookup result for one line: RET_Fiyat with a currency id and rate, six parallel RET_Isk values,
 * and unit, barcode and type strings.
 */
namespace QUAVINEXModels.Models.Api;

public class FaturaKalemFiyatGetirModel
{
    public int opsgun { get; set; }
    public int RET_DovizID { get; set; }
    public double RET_DovizKur { get; set; }
    public double RET_Fiyat { get; set; }
    /// <summary>
    /// RET_Isk1 to RET_Isk6 are plain doubles, so any one the source omits reads 0 rather than
    /// null.
    /// </summary>
    public double RET_Isk1 { get; set; }
    public double RET_Isk2 { get; set; }
    public double RET_Isk3 { get; set; }
    public double RET_Isk4 { get; set; }
    public double RET_Isk5 { get; set; }
    public double RET_Isk6 { get; set; }
    public string sabirim { get; set; }
    public string sbarkod { get; set; }
    public double sbrmcarp { get; set; }
    public int selo { get; set; }
    public string sgtipno { get; set; }
    public string stur { get; set; }
}
