using QUAVINEXModels.Interfaces;
using QUAVINEXModels.Models.Api;

namespace QUAVINEXModels.Models.Rapor;

/// <summary>A quote as rapor/teklif/yazdir answers it for its print: the list row (customer, total) and the lines.</summary>
public class TeklifYazdirModel : IReportModel
{
    public int id { get; set; }
    public int tur { get; set; }
    public string kod { get; set; }
    public string belge_no { get; set; }
    public DateTime? tarih { get; set; }
    public string cari_kod { get; set; }
    public string cari_adi { get; set; }
    public double? tutar_toplam { get; set; }
    public string aciklama { get; set; }
    public List<TeklifDetayMasterModel> satirlar { get; set; }
}
