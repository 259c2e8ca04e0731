namespace QUAVINEXModels.Models.Api;

public class CariHesapEkstresiStokDetayliRequestModel
{
    public DateTime baslangic_tarih { get; set; }
    public DateTime bitis_tarih { get; set; }
    public int? cari { get; set; }
    public string doviz { get; set; }
    public bool irsaliye { get; set; }
    public string islem_subesi { get; set; }
    public string satis_personeli { get; set; }
    public bool siparis { get; set; }
}
