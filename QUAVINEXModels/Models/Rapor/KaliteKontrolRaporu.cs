using QUAVINEXModels.Attributes;
using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Rapor;

[ReportName(7)]
public class KaliteKontrolRaporu : IReportModel
{
}
