using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Rapor;

/// <summary>The daily statement of the asked boxes (rapor/kasa/ekstregunlukrapor): the dates and one row a box.</summary>
public class KasaEkstreGunlukRaporuModel : IReportModel
{
    public DateTime? Baslangic_Tarihi { get; set; }
    public DateTime? Bitis_Tarihi { get; set; }
    public List<KasaRaporuModel> Kasalar { get; set; }
}
