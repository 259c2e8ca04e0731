namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Employee row for a cari, keyed by sira, with two phone fields.
/// </summary>
public class CariCalisanModel
{
    public string adi { get; set; }
    public string email { get; set; }
    public string gorev { get; set; }
    public int sira { get; set; }
    public string telefon1 { get; set; }
    public string telefon2 { get; set; }
}
