using QUAVINEXModels.Interfaces;
using QUAVINEXModels.Models.Rapor;

namespace QUAVINEXModels.Models.Raporlar;

/// <summary>The totals of the asked boxes (rapor/kasa/kasatoplamlarirapor): the dates and one row a box.</summary>
public class KasaToplamRaporuModel : IReportModel
{
    public DateTime? Baslangic_Tarihi { get; set; }
    public DateTime? Bitis_Tarihi { get; set; }
    public List<KasaRaporuModel> Kasalar { get; set; }
}
