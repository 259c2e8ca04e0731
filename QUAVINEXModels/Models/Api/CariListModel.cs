namespace QUAVINEXModels.Models.Api;

public class CariListModel
{
    public double? bakiye { get; set; }
    public string bakiye_tur { get; set; }
    public string cari_adi { get; set; }
    public string CepTel { get; set; }
    public string Email { get; set; }
    public string id { get; set; }
    public string Tel1 { get; set; }
}
