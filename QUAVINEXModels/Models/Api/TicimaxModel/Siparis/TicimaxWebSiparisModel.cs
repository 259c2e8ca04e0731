namespace QUAVINEXModels.Models.Api.TicimaxModel.Siparis;

public class TicimaxWebSiparisModel
{
    public string ErpAktarildi { get; set; }
}
