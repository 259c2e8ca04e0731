namespace QUAVINEXModels.Models.Api;

public class StokMamulResultModel
{
    public string adi { get; set; }
    public double? alis_fiyat { get; set; }
    public double? alis_fiyat_kur_id { get; set; }
    public string birim { get; set; }
    public int? id { get; set; }
    public string kod { get; set; }
}
