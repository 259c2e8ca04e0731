/*
 * Entry in which parametre_id, parametre_adi and deger are all strings.
 */
namespace QUAVINEXModels.Models.Api;

public class ParametreModel
{
    public string deger { get; set; }
    public string parametre_id { get; set; }
    public string parametre_adi { get; set; }
}
