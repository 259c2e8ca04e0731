/*
 * IReportModel carrying two lists, AcikHesapSatislar and SatisOrtalamalarList, both null until
 * assigned.
 */
using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Rapor;

public class FaturaGrafikSatisRaporuModel : IReportModel
{
    public List<AcikHesapSatislarList> AcikHesapSatislar { get; set; }
    public List<SatisOrtalamalariList> SatisOrtalamalarList { get; set; }
}
