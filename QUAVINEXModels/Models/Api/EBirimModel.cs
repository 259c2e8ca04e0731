/*
 * Two strings, adi and aciklama, with no other fields or logic.
 */
namespace QUAVINEXModels.Models.Api;

public class EBirimModel
{
    public string adi { get; set; }
    public string aciklama { get; set; }
}
