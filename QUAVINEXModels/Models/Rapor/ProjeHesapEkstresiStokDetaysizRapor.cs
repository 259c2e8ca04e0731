using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Rapor;

public class ProjeHesapEkstresiStokDetaysizRapor : IReportModel
{
    public string rapor { get; set; }
}
