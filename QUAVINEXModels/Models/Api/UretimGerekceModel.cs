/*
 * Holds a list of UretimGerekceSecimlerModel choices in secimler, along with kayit_ and degistir_
 * values. Those dates and times are strings, not DateTime, and Edited reads false unless set.
 */
namespace QUAVINEXModels.Models.Api;

public class UretimGerekceModel
{
    public bool Edited { get; set; }
    public int? kayit_kullanici { get; set; }
    public List<UretimGerekceSecimlerModel> secimler { get; set; }
    public string degistiren_kullanici { get; set; }
    public string degistirilme_saati { get; set; }
    public string degistirilme_tarihi { get; set; }
    public string kayit_saati { get; set; }
    public string kayit_tarihi { get; set; }
}
