using QUAVINEXModels.Attributes;
using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Rapor;

[ReportName(31)]
public class UretimOperasyonFisiRaporu : IReportModel
{
}
