namespace QUAVINEXModels.Models.Rapor;

public class MamulDurumRaporuRequestModel
{
    public DateTime baslangic_tarih { get; set; }
    public DateTime bitis_tarih { get; set; }
    public List<string> mamul_birimi { get; set; }
    public List<int> stok { get; set; }
    public List<int> stok_tur { get; set; }
    public List<int> uretim_durumu { get; set; }
}
