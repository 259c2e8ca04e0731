/*
 * IReportModel holding rapor rows of ProjeHesapEkstresiStokDetaysizRaporList.
 */
using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Rapor;

public class ProjeHesapEkstresiStokDetaysizRapor : IReportModel
{
    public List<ProjeHesapEkstresiStokDetaysizRaporList> rapor { get; set; }
}
