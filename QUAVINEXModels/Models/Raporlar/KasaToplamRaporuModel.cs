using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Raporlar;

public class KasaToplamRaporuModel : IReportModel
{
}
