namespace QUAVINEXModels.Models.Api;

public class UretimEmriUrunAgaciModel
{
    public string master_uretim_no { get; set; }
    public int? recete_id { get; set; }
    public string recete_kodu { get; set; }
    public int tur { get; set; }
    public string uretim_no { get; set; }
    public int? mamul_id { get; set; }
    public double? uretilecek_sarf_miktari { get; set; }
}
