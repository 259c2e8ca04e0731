namespace QUAVINEXModels.Models.Rapor.Bi.BiModel;

public class CekSenetDurumuModel
{
    public string Tutar { get; set; }
}
