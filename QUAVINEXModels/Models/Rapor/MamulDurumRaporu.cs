/*
 * IReportModel holding one rapor list of MamulDurumRaporuList rows.
 */
using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Rapor;

public class MamulDurumRaporu : IReportModel
{
    public List<MamulDurumRaporuList> rapor { get; set; }
}
