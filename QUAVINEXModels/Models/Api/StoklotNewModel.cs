/*
 * a_1brmcar is a string, a_afiyat is nullable, and a_sfiyat is a non-nullable double.
 */
namespace QUAVINEXModels.Models.Api;

public class StoklotNewModel
{
    public string a_1birim { get; set; }
    public string a_1brmcar { get; set; }
    public double? a_afiyat { get; set; }
    public double a_sfiyat { get; set; }
}
