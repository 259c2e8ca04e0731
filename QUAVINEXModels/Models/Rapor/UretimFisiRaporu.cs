using QUAVINEXModels.Attributes;
using QUAVINEXModels.Interfaces;
using QUAVINEXModels.Models.Api;

namespace QUAVINEXModels.Models.Rapor;

/// <summary>A work order's slip as rapor/uretim/fisraporu answers it: the order, its recipe, its products and materials.</summary>
[ReportName(30)]
public class UretimFisiRaporu : IReportModel
{
    public string uretim_no { get; set; }
    public DateTime? tarih { get; set; }
    public DateTime? termin_tarih { get; set; }
    public string aciklama { get; set; }
    public string siparis_no { get; set; }
    public string recete_kodu { get; set; }
    public string recete_aciklamasi { get; set; }
    public List<UretimEmriMamulModel> uretimemri_mamul { get; set; }
    public List<UretimEmriDetayModel> uretimemri_detay { get; set; }
}
