namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Teklif movement row. Besides the two ids and TeklifTipi, every field, TLTutar included, is a
/// string.
/// </summary>
public class CariHareketTeklifModel
{
    public int a_id { get; set; }
    public int a_tur { get; set; }
    public string CariTeklifEvrakToken { get; set; }
    public string DigerTeklifTipi { get; set; }
    public string EFaturaCevap { get; set; }
    public string EvrakTipAciklama { get; set; }
    public int TeklifTipi { get; set; }
    public string TLTutar { get; set; }
}
