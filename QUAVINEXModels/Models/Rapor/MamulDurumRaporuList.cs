namespace QUAVINEXModels.Models.Rapor;

/// <summary>A product of the product status report (rapor/uretim/mamuldurumraporu): the quantity made and its cost, the columns its Excel export names.</summary>
public class MamulDurumRaporuList
{
    public int? stok_id { get; set; }
    public string stok_kod { get; set; }
    public string stok_adi { get; set; }
    public double? miktar { get; set; }
    public string birim { get; set; }
    public double? tutar { get; set; }
}
