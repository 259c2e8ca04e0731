/*
 * IReportModel holding rapor rows of ProjeHesapEkstresiStokDetayliRaporList.
 */
using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Rapor;

public class ProjeHesapEkstresiStokDetayliRapor : IReportModel
{
    public List<ProjeHesapEkstresiStokDetayliRaporList> rapor { get; set; }
}
