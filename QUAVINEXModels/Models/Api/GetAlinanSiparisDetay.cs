/*
 * Request key of id and sip_tur; the empty constructor leaves both at 0, and the two-argument one
 * sets both at once.
 */
namespace QUAVINEXModels.Models.Api;

public class GetAlinanSiparisDetay
{
    public GetAlinanSiparisDetay()
    {
    }

    public GetAlinanSiparisDetay(int id, int sip_tur)
    {
        this.id = id;
        this.sip_tur = sip_tur;
    }

    public int id { get; set; }
    public int sip_tur { get; set; }
}
