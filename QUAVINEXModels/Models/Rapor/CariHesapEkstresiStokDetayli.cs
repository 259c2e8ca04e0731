using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Rapor;

public class CariHesapEkstresiStokDetayli : IReportModel
{
    public string ekstre { get; set; }
}
