/*
 * A send request whose fatid and fattur are non-nullable ints, with apiSeri, guncelleme and
 * onizleme bools that default to false.
 */
namespace QUAVINEXModels.Models.Api;

public class EfaturaGonderRequestModel
{
    public string aliciAdresi { get; set; }
    public string aliciTcVkn { get; set; }
    public bool apiSeri { get; set; }
    public string documentType { get; set; }
    public int fatid { get; set; }
    public int fattur { get; set; }
    public string gonderimSekli { get; set; }
    public bool guncelleme { get; set; }
    public bool onizleme { get; set; }
    /// <summary>
    /// Unlike EIrsaliyeGonderRequestModel, this request has no taslak flag and adds apiSeri.
    /// </summary>
    public string senaryo { get; set; }
    public string seriKodu { get; set; }
    public string seriNumarasi { get; set; }
    public string tip { get; set; }
    public int uygulama { get; set; }
    public string xslt { get; set; }
}
