/*
 * A header with cikis and giris depo ids and names plus its detail lines. detaylar starts as an
 * empty list, so a new instance can take lines without a null check.
 */
namespace QUAVINEXModels.Models.Api;

public class DepoTransferFisiModel
{
    public int id { get; set; }
    public int tur { get; set; }
    public string kod { get; set; }
    public string belge_no { get; set; }
    public DateTime? tarih { get; set; }
    public string aciklama { get; set; }
    public int? cikis_depo_id { get; set; }
    public string cikis_depo { get; set; }
    public int? giris_depo_id { get; set; }
    public string giris_depo { get; set; }
    /// <summary>
    /// miktar and tutar_toplam are stored as given, and nothing here sums them from detaylar.
    /// </summary>
    public double? miktar { get; set; }
    public double? tutar_toplam { get; set; }
    public List<DepoTransferFisiDetayModel> detaylar { get; set; } = new();
}
