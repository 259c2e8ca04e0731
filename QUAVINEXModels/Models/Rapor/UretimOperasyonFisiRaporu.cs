using QUAVINEXModels.Attributes;
using QUAVINEXModels.Interfaces;
using QUAVINEXModels.Models.Api;

namespace QUAVINEXModels.Models.Rapor;

/// <summary>A work order's operation slip as rapor/uretim/operasyonfisraporu answers it: the order, its recipe, its products and operations.</summary>
[ReportName(31)]
public class UretimOperasyonFisiRaporu : IReportModel
{
    public string uretim_no { get; set; }
    public DateTime? tarih { get; set; }
    public DateTime? termin_tarih { get; set; }
    public string aciklama { get; set; }
    public string recete_kodu { get; set; }
    public string recete_aciklamasi { get; set; }
    public List<UretimEmriMamulModel> uretimemri_mamul { get; set; }
    public List<UretimEmriRotaYonetimiModel> uretimemri_operasyon { get; set; }
}
