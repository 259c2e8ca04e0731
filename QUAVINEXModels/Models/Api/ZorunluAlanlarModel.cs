/*
 * Holds one entry with a bool deger plus ilkleme, metin and obje strings.
 */
namespace QUAVINEXModels.Models.Api;

public class ZorunluAlanlarModel
{
    public bool deger { get; set; }
    public string ilkleme { get; set; }
    public string metin { get; set; }
    public string obje { get; set; }
}
