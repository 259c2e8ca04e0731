/*
 * A list row whose fields match StokGirisIslemListModel in name and type, only in another order.
 * depo_id and sube_id are strings, while id and tur are nullable ints.
 */
namespace QUAVINEXModels.Models.Api;

public class StokGirisCikisListModel
{
    public int? id { get; set; }
    public int? tur { get; set; }
    public string aciklama { get; set; }
    public string belge_no { get; set; }
    public string depo_adi { get; set; }
    public string depo_id { get; set; }
    public string kod { get; set; }
    public string sube_adi { get; set; }
    public string sube_id { get; set; }
    public DateTime? tarih { get; set; }
    public double? tutar_toplam { get; set; }
}
