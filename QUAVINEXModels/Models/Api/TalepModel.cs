/*
 * A header plus lines. talepSatir starts empty, but talepBaslik starts null.
 */
namespace QUAVINEXModels.Models.Api;

public class TalepModel
{
    public int numarator_id { get; set; }
    public bool onaylı { get; set; }
    public TalepBilgiMasterModel talepBaslik { get; set; }
    public List<TalepDetayModel> talepSatir { get; set; } = new();
}
