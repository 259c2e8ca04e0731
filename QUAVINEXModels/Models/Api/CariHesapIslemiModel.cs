namespace QUAVINEXModels.Models.Api;

public class CariHesapIslemiModel
{
    public string belge_no { get; set; }
    /// <summary>The voucher's record id: read with the voucher and sent back with its update.</summary>
    public int? id { get; set; }
    public string cka { get; set; }
    public int? ckasa_id { get; set; }
    public string islem_no { get; set; }
    public double mebla { get; set; }
    public int? muhasebe_id { get; set; }
    public int? sube_id { get; set; }
    public DateTime tarih { get; set; }
    public string tip { get; set; }
    public int tur { get; set; }
    public DateTime vade_tarihi { get; set; }
    public string aciklama { get; set; }
    public int? cari_id { get; set; }
    public int? proje { get; set; }
}
