using QUAVINEXModels.Attributes;
using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Rapor;

[ReportName(30)]
public class UretimFisiRaporu : IReportModel
{
}
