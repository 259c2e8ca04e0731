/*
 * A pair of strings, adi and ebirim, with nothing else.
 */
namespace QUAVINEXModels.Models.Api;

public class StokBirimModel
{
    public string adi { get; set; }
    public string ebirim { get; set; }
}
