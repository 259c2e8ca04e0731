namespace QUAVINEXModels.Models.Api;

public class ExcelImportDetayModel
{
    public string adi { get; set; }
    public string alan { get; set; }
    public int zorunlu { get; set; }
}
