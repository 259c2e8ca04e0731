/*
 * Holds FaturaCevirDetayModel lines in detay, which starts null. tutar_toplam is stored as given,
 * not summed from those lines.
 */
namespace QUAVINEXModels.Models.Api;

public class FaturaCevirMasterModel
{
    public string aciklama { get; set; }
    public string belge_no { get; set; }
    public List<FaturaCevirDetayModel> detay { get; set; }
    public string id { get; set; }
    public string islem_no { get; set; }
    public DateTime? tarih { get; set; }
    public double tutar_toplam { get; set; }
}
