namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Check record: id is required, while cari_id is nullable.
/// </summary>
public class CariIslemKontrolModel
{
    public int id { get; set; }
    public int? cari_id { get; set; }
    public string aciklama { get; set; }
}
