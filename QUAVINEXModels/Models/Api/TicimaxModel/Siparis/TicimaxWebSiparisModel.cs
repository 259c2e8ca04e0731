/*
 * IndirimTutari, SiparisToplamTutari, ToplamKdv and SiparisTarihi are strings and need parsing
 * before any arithmetic. Only Tutar is a nullable double, and ErpAktarildi is a string, not a
 * bool.
 */
namespace QUAVINEXModels.Models.Api.TicimaxModel.Siparis;

public class TicimaxWebSiparisModel
{
    public string ErpAktarildi { get; set; }
    public string AdiSoyadi { get; set; }
    public string ID { get; set; }
    public string IndirimTutari { get; set; }
    public string SiparisNo { get; set; }
    public string SiparisTarihi { get; set; }
    public string SiparisToplamTutari { get; set; }
    public string ToplamKdv { get; set; }
    public double? Tutar { get; set; }
    public string UyeAdi { get; set; }
}
