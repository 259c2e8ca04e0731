using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Rapor;

/// <summary>A row of the production detail report (rapor/uretim/detayraporu): a work order's product and one of its materials, the columns its Excel export names.</summary>
public class UretimDetayRaporuModel : IReportModel
{
    public DateTime? baslangic_tarih { get; set; }
    public DateTime? bitis_tarih { get; set; }
    public string uretim_no { get; set; }
    public string mamul_kod { get; set; }
    public string mamul_aciklamasi { get; set; }
    public double? mamul_miktar { get; set; }
    public string mamul_birim { get; set; }
    public double? mamul_birim_maliyet { get; set; }
    public double? mamul_maliyet_toplam { get; set; }
    public string mamul_giris_depo { get; set; }
    public string mamul_giris_depo_kod { get; set; }
    public string sarf_kodu { get; set; }
    public string sarf_aciklamasi { get; set; }
    public double? sarf_miktar { get; set; }
    public string sarf_birim { get; set; }
    public double? sarf_birim_maliyet { get; set; }
    public double? sarf_maliyet_toplam { get; set; }
    public string sarf_cikis_depo { get; set; }
    public string sarf_cikis_depo_kod { get; set; }
}
