using QUAVINEXModels.Interfaces;
using QUAVINEXModels.Models.Api;

namespace QUAVINEXModels.Models.Rapor;

/// <summary>An order as rapor/siparis/yazdir answers it for its print: the list row (customer, totals) and the lines.</summary>
public class SiparisYazdirModel : IReportModel
{
    public int Id { get; set; }
    public int Tur { get; set; }
    public string Kod { get; set; }
    public string BelgeNo { get; set; }
    public DateTime? Tarih { get; set; }
    public string CariKodu { get; set; }
    public string CariAdi { get; set; }
    public double ToplamTutar { get; set; }
    public double KdvHaricTutar { get; set; }
    public List<AlinanSiparisDetayResultModel> satirlar { get; set; }
}
