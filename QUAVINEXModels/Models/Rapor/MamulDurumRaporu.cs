namespace QUAVINEXModels.Models.Rapor;

public class MamulDurumRaporu
{
    public List<QUAVINEXModels.Models.Rapor.MamulDurumRaporuList> rapor { get; set; }
}
