/*
 * A single key and value pair of strings.
 */
namespace QUAVINEXModels.Models.Api;

public class TranslationModel
{
    public string key { get; set; }
    public string value { get; set; }
}
