/*
 * A request record of mostly string fields. It also has three bools, guncelleme, onizleme and
 * taslak, which default to false, and a non-nullable int uygulama that reads 0 when unset.
 */
namespace QUAVINEXModels.Models.Api;

public class EIrsaliyeGonderRequestModel
{
    public string aliciAdresi { get; set; }
    public string aliciTcVkn { get; set; }
    public string documentType { get; set; }
    public string DorsePlaka { get; set; }
    /// <summary>
    /// fatid and fattur are strings here, while EfaturaGonderRequestModel types them as int, so
    /// values copied between the two requests need conversion.
    /// </summary>
    public string fatid { get; set; }
    public string fattur { get; set; }
    public string gonderimSekli { get; set; }
    public bool guncelleme { get; set; }
    public bool onizleme { get; set; }
    public string Senaryo { get; set; }
    public string seriKodu { get; set; }
    public string seriNumarasi { get; set; }
    /// <summary>
    /// SevkTarihi is a string, not a DateTime, so its format is whatever the caller writes.
    /// </summary>
    public string SevkTarihi { get; set; }
    public string SoforAd { get; set; }
    public string SoforTCKN { get; set; }
    public string TasimaTipi { get; set; }
    public string Tasiyici_Unvan { get; set; }
    public string Tasiyici_Vkn { get; set; }
    public bool taslak { get; set; }
    public string tip { get; set; }
    public int uygulama { get; set; }
    public string xslt { get; set; }
}
