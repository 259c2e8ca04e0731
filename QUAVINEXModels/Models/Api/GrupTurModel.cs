/*
 * Lookup entry whose id is a double, not an int like most of its siblings.
 */
namespace QUAVINEXModels.Models.Api;

public class GrupTurModel
{
    public double id { get; set; }
    public string adi { get; set; }
}
