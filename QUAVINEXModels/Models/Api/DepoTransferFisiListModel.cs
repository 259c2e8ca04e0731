/*
 * A flat list row mirroring DepoTransferFisiModel without its depo ids or detail lines. miktar is
 * a string here but a double? there, so moving values between them needs parsing.
 */
namespace QUAVINEXModels.Models.Api;

public class DepoTransferFisiListModel
{
    public string belge_no { get; set; }
    public string giris_depo { get; set; }
    public int? id { get; set; }
    public string kod { get; set; }
    public DateTime? tarih { get; set; }
    public int tur { get; set; }
    public double? tutar_toplam { get; set; }
    public string aciklama { get; set; }
    public string cikis_depo { get; set; }
    public string miktar { get; set; }
}
