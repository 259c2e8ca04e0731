/*
 * Pairs one FiltreMasModel header with its FiltreDetModel rows; neither has an initializer.
 */
namespace QUAVINEXModels.Models.Api;

public class FiltreModel
{
    public List<FiltreDetModel> detayList { get; set; }
    public FiltreMasModel master { get; set; }
}
