using QUAVINEXModels.Interfaces;
using QUAVINEXModels.Models.Api;

namespace QUAVINEXModels.Models.Rapor;

/// <summary>An invoice as rapor/fatura/yazdir answers it for its print: the header, the customer, the grand total and the lines.</summary>
public class FaturaYazdirModel : IReportModel
{
    public int a_id { get; set; }
    public int a_tur { get; set; }
    public string a_bno { get; set; }
    public DateTime? a_tarih { get; set; }
    public string cari_kod { get; set; }
    public string cari_adi { get; set; }
    public double? a_tuttop { get; set; }
    public List<SatisFaturasiDetayModel> satirlar { get; set; }
}
