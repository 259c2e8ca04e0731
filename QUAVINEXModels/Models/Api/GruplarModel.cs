/*
 * Entry with id, kod, adi and a nullable grup_tur reference.
 */
namespace QUAVINEXModels.Models.Api;

public class GruplarModel
{
    public string adi { get; set; }
    public int? grup_tur { get; set; }
    public int id { get; set; }
    public string kod { get; set; }
}
