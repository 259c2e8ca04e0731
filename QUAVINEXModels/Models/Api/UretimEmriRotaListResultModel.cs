namespace QUAVINEXModels.Models.Api;

public class UretimEmriRotaListResultModel
{
    public string aktif_sure { get; set; }
    public int? durum { get; set; }
    public short? islem { get; set; }
    public int? istasyon_id { get; set; }
    public string makineler { get; set; }
    public int? operasyon_sira { get; set; }
    public string operatorler { get; set; }
    public string pasif_sure { get; set; }
    public string rota_id { get; set; }
    public DateTime? secilen_sure { get; set; }
    public string son_detay_tarihi { get; set; }
    public string statu { get; set; }
    public string sure { get; set; }
    public string sure_kasilastirma { get; set; }
}
