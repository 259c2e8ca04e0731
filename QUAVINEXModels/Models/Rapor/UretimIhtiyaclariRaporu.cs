using QUAVINEXModels.Attributes;
using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Rapor;

/// <summary>A material need of the asked work orders as rapor/uretim/ihtiyaclistesiraporu answers it.</summary>
[ReportName(32)]
public class UretimIhtiyaclariRaporu : IReportModel
{
    public string stok_kod { get; set; }
    public string stok_adi { get; set; }
    public string stok_birim { get; set; }
    public double? ihtiyac_miktari { get; set; }
    public string uretim_no { get; set; }
    public string uretim_aciklama { get; set; }
}
