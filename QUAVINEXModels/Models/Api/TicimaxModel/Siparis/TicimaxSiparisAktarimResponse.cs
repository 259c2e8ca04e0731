namespace QUAVINEXModels.Models.Api.TicimaxModel.Siparis;

public class TicimaxSiparisAktarimResponse
{
}
