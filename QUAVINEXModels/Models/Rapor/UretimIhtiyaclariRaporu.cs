using QUAVINEXModels.Attributes;
using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Rapor;

[ReportName(32)]
public class UretimIhtiyaclariRaporu : IReportModel
{
}
