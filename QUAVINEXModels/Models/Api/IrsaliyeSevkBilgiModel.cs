/*
 * Section held by FaturaModel.irsaliyeDetay, with nullable a_gontar and a_gonsaat dates, a
 * nullable a_arac id and free-text strings.
 */
namespace QUAVINEXModels.Models.Api;

public class IrsaliyeSevkBilgiModel
{
    /// <summary>
    /// a_sevktur is the only non-nullable member and reads 0 when absent.
    /// </summary>
    public int a_sevktur { get; set; }
    public DateTime? a_gontar { get; set; }
    public DateTime? a_gonsaat { get; set; }
    public int? a_arac { get; set; }
    public string a_suradi { get; set; }
    public string a_surkimlik { get; set; }
    public string a_surtel { get; set; }
    public string a_cari { get; set; }
    public string a_tasiyicivkn { get; set; }
    public string a_gonno { get; set; }
    public string a_tasiyici { get; set; }
    public string a_pplaka { get; set; }
}
