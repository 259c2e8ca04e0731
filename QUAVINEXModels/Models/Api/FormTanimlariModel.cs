/*
 * Lookup entry with an integer id and adi and aciklama strings.
 */
namespace QUAVINEXModels.Models.Api;

public class FormTanimlariModel
{
    public int id { get; set; }
    public string adi { get; set; }
    public string aciklama { get; set; }
}
