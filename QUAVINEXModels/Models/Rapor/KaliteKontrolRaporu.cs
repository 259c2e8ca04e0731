using QUAVINEXModels.Attributes;
using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Rapor;

/// <summary>
/// The fixed fields of a quality form's report: the form's own fields are added to a type built on this
/// one, and these names are kept for the work order's values (order number, account, product, quantity,
/// operation dates and operators).
/// </summary>
[ReportName(7)]
public class KaliteKontrolRaporu : IReportModel
{
    public string siparis_no { get; set; }
    public int? firma { get; set; }
    public string satis_temsilcisi { get; set; }
    public string grafiker { get; set; }
    public string malzeme { get; set; }
    public string malzeme_kod { get; set; }
    public double? malzeme_adet { get; set; }
    public string bolum { get; set; }
    public DateTime? proses_baslangic_tarih { get; set; }
    public DateTime? proses_bitis_tarih { get; set; }
    public string operator_ { get; set; }
}
