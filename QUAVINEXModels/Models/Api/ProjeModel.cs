/*
 * Holds three text fields, including an id kept as a string rather than a number.
 */
namespace QUAVINEXModels.Models.Api;

public class ProjeModel
{
    public string aciklama { get; set; }
    public string id { get; set; }
    public string kod { get; set; }
}
