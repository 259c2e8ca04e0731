namespace QUAVINEXModels.Models.Api;

public class UretimEmriListModel
{
    public string aciklama { get; set; }
    public int? durum { get; set; }
    public string gerceklesenmiktar { get; set; }
    public int? id { get; set; }
    public string istenentarih { get; set; }
    public string makinedurumu { get; set; }
    public string makinegrubu { get; set; }
    public string miktar { get; set; }
    public string olcubirimi { get; set; }
    public int? rota_id { get; set; }
    public DateTimeOffset? siparistarihi { get; set; }
    public string statu { get; set; }
    public string stokadi { get; set; }
    public string stokkodu { get; set; }
    public int? uretim_sure { get; set; }
    public string uretimemri_id { get; set; }
    public string uretimemritipadi { get; set; }
    public string uretimemritipid { get; set; }
    public string uretimtarihi { get; set; }
    public Guid CheckSession { get; set; }
    public bool IsProcesing { get; set; }
}
