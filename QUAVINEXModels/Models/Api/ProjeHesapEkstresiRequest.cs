/*
 * Carries a date range, a start and end cari code, and lists of branch ids and project codes.
 */
namespace QUAVINEXModels.Models.Api;

public class ProjeHesapEkstresiRequest
{
    /// <summary>
    /// Both dates are non-nullable, so an omitted date becomes DateTime.MinValue rather than null.
    /// </summary>
    public DateTime baslangic_tarih { get; set; }
    public DateTime bitis_tarih { get; set; }
    public string cari_baslangic_kod { get; set; }
    public string cari_bitis_kod { get; set; }
    /// <summary>
    /// Both lists stay null unless assigned.
    /// </summary>
    public List<int> islem_subesi { get; set; }
    public List<string> proje { get; set; }
}
