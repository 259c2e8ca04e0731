/*
 * Definition with kod, aciklama and tur, a baslangic and bitis date window and number range, and
 * genislik; every numeric and date member is nullable.
 */
namespace QUAVINEXModels.Models.Api;

public class NumaratorMasterModel
{
    public string firma_peryot { get; set; }
    public int? id { get; set; }
    public int? tur { get; set; }
    public string kod { get; set; }
    public string aciklama { get; set; }
    public DateTime? baslangic_tarih { get; set; }
    public DateTime? bitis_tarih { get; set; }
    public int? baslangic_numara { get; set; }
    public int? bitis_numara { get; set; }
    public int? genislik { get; set; }
}
