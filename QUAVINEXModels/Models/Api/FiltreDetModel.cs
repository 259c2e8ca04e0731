/*
 * Detail row of a FiltreModel: a name, one string value and an integer filtre_tur.
 */
namespace QUAVINEXModels.Models.Api;

public class FiltreDetModel
{
    public string adi { get; set; }
    public string deger1 { get; set; }
    public int filtre_tur { get; set; }
}
