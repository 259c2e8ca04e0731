/*
 * A bool aktarim with an ack string beside it.
 */
namespace QUAVINEXModels.Models.Api.TicimaxModel.Siparis;

public class TicimaxSiparisAktarimResponse
{
    public bool aktarim { get; set; }
    public string ack { get; set; }
}
