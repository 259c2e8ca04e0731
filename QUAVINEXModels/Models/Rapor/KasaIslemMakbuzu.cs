using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Rapor;

public class KasaIslemMakbuzu : IReportModel
{
}
