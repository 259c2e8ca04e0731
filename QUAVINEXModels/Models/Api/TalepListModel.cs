/*
 * A list row where onay is a non-nullable bool and tur comes with a tur_adi string. The three
 * totals are nullable doubles.
 */
namespace QUAVINEXModels.Models.Api;

public class TalepListModel
{
    public int id { get; set; }
    public string islem_no { get; set; }
    public bool onay { get; set; }
    public int tur { get; set; }
    public string tur_adi { get; set; }
    public DateTime? tarih { get; set; }
    public string belge_no { get; set; }
    public double? iskonto_toplam { get; set; }
    public double? kdv_toplam { get; set; }
    public double? tutar_toplam { get; set; }
    public string aciklama { get; set; }
}
