/*
 * Arac record; id is a string, not a number.
 */
namespace QUAVINEXModels.Models.Api;

public class AraclarModel
{
    public string adi { get; set; }
    public string id { get; set; }
    public string kod { get; set; }
    public string plaka { get; set; }
}
