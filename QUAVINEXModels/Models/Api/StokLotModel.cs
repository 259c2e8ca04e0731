/*
 * A birim string with an optional ek_birim int.
 */
namespace QUAVINEXModels.Models.Api;

public class StokLotModel
{
    public string birim { get; set; }
    public int? ek_birim { get; set; }
}
