namespace QUAVINEXModels.Models.Api;

public class CekSenetKartListModel
{
    public string cari_adi { get; set; }
    public int? id { get; set; }
    public string portfoy_numarasi { get; set; }
    public double? tutar { get; set; }
    public DateTime? vade_tarihi { get; set; }
}
