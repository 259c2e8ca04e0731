namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Insert payload that bundles one CariModel with lists of bank accounts, employees, meetings and
/// special days. Each list stays null until assigned.
/// </summary>
public class CariInsertModel
{
    public List<BankaHesaplarıModel> banka_hesaplari { get; set; }
    public List<CariCalisanModel> calisanlar { get; set; }
    public CariModel cari { get; set; }
    public List<CariGorusmelerModel> gorusmeler { get; set; }
    public List<CariOzelgunModel> ozel_gunler { get; set; }
}
