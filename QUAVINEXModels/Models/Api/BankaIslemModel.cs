/*
 * Bank transaction record. tur is required and defaults to 0; id, hesap_id, ref_id, the amount and
 * the date are nullable.
 */
namespace QUAVINEXModels.Models.Api;

public class BankaIslemModel
{
    public string aciklama { get; set; }
    public string belge_no { get; set; }
    public int? hesap_id { get; set; }
    public int? id { get; set; }
    public string islem_no { get; set; }
    public double? mebla { get; set; }
    public int? ref_id { get; set; }
    public DateTime? tarih { get; set; }
    public int tur { get; set; }
}
