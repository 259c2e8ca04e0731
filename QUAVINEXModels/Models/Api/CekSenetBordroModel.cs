namespace QUAVINEXModels.Models.Api;

/// <summary>
/// A cheque/note slip: its header and the cards it carries.
/// </summary>
public class CekSenetBordroModel
{
    public string aciklama { get; set; }
    public int? cari_id { get; set; }
    public int? id { get; set; }
    public List<CekSenetKartModel> kartlar { get; set; } = new();
    public string kod { get; set; }
    public DateTime? tarih { get; set; }
    public int tur_id { get; set; }
    public double? tutar { get; set; }
}
