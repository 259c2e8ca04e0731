namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Request for a stock-detailed cari statement: a required date range and a cari id, with doviz,
/// islem_subesi and satis_personeli as int filter lists that stay null until assigned. The irsaliye
/// and siparis flags default to false.
/// </summary>
public class CariHesapEkstresiStokDetayliRequestModel
{
    public DateTime baslangic_tarih { get; set; }
    public DateTime bitis_tarih { get; set; }
    public int cari { get; set; }
    public List<int> doviz { get; set; }
    public bool irsaliye { get; set; }
    public List<int> islem_subesi { get; set; }
    public List<int> satis_personeli { get; set; }
    public bool siparis { get; set; }
}
