/*
 * Ordered value entry: an integer sira with a string deger.
 */
namespace QUAVINEXModels.Models.Api;

public class HareketKodu6Model
{
    public int sira { get; set; }
    public string deger { get; set; }
}
