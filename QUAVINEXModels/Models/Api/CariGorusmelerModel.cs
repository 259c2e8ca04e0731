namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Cari meeting row with two nullable dates and a required int id.
/// </summary>
public class CariGorusmelerModel
{
    public string adi { get; set; }
    public DateTime? hatirlatma_tarihi { get; set; }
    public int id { get; set; }
    public string not { get; set; }
    public DateTime? tarih { get; set; }
}
