/*
 * Period row with nullable baslangic_tarih and bitis_tarih and an aciklama.
 */
namespace QUAVINEXModels.Models.Api;

public class PersonelIzinModel
{
    public DateTime? baslangic_tarih { get; set; }
    public DateTime? bitis_tarih { get; set; }
    public string aciklama { get; set; }
}
