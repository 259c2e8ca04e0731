namespace QUAVINEXModels.Models.Api;

public class CekSenetBordroListModel
{
    public int? id { get; set; }
    public int? kesin { get; set; }
    public string kod { get; set; }
    public DateTime? tarih { get; set; }
    public string tur_adi { get; set; }
    public string tur_id { get; set; }
    public double? tutar { get; set; }
}
