using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Rapor;

/// <summary>A cash voucher's receipt as rapor/kasa/makbuz answers it: the voucher, its box and its counterparty (kod, adi).</summary>
public class KasaIslemMakbuzu : IReportModel
{
    public string belge_no { get; set; }
    public DateTime? tarih { get; set; }
    public string islem_turu { get; set; }
    public string kasa_kodu { get; set; }
    public string kasa_adi { get; set; }
    public string kod { get; set; }
    public string adi { get; set; }
    public double? mebla { get; set; }
    public string aciklama { get; set; }
}
