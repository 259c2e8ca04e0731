/*
 * One rule record with text match fields, nullable aktif, oncelik and sube values, and a list of
 * EBANKARULE.DetailData entries.
 */
namespace QUAVINEXModels.Models.Api;

public class EBankaKuralModel
{
    public string aciklama { get; set; }
    public string aciklamada_gecen1 { get; set; }
    public string aciklamada_gecen2 { get; set; }
    public int? aktif { get; set; }
    public string alici_iban { get; set; }
    public string alici_tc_vkn { get; set; }
    public int? fis_tur { get; set; }
    public string gonderen_iban { get; set; }
    public string gonderen_tc_vkn { get; set; }
    /// <summary>
    /// hesap_data starts as an empty list rather than null, so code can iterate or append on a new
    /// instance without a null check.
    /// </summary>
    public List<QUAVINEXModels.Enums.EBANKARULE.DetailData> hesap_data { get; set; } = new();
    public string islem_tur { get; set; }
    public string kod { get; set; }
    public int? oncelik { get; set; }
    public int? sube { get; set; }
}
