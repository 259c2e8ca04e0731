/*
 * Filter input of two ints, SiparisTur and Yil, both zero when omitted.
 */
namespace QUAVINEXModels.Models.Rapor.Bi.BiRequest;

public class AylaraGoreSiparisRaporuRequestModel
{
    public int SiparisTur { get; set; }
    public int Yil { get; set; }
}
