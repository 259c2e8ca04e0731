using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Rapor;

public class MamulDurumRaporu : IReportModel
{
    public List<QUAVINEXModels.Models.Rapor.MamulDurumRaporuList> rapor { get; set; }
}
