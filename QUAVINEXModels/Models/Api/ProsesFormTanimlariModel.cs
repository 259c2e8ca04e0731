namespace QUAVINEXModels.Models.Api;

public class ProsesFormTanimlariModel
{
    public string alanlar { get; set; }
    public int id { get; set; }
    public int tur { get; set; }
    public string tur_adi { get; set; }
}
