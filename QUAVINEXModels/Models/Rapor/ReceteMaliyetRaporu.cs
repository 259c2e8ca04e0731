/*
 * IReportModel whose rapor rows are string-to-object dictionaries with no fixed columns.
 */
using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Rapor;

public class ReceteMaliyetRaporu : IReportModel
{
    public List<Dictionary<string, object>> rapor { get; set; }
}
