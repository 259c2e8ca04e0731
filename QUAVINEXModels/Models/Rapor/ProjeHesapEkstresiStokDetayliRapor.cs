using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Rapor;

public class ProjeHesapEkstresiStokDetayliRapor : IReportModel
{
    public string rapor { get; set; }
}
