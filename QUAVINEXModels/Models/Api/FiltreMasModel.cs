/*
 * Header row of a FiltreModel, tying kod and tur to a sayfaadi string.
 */
namespace QUAVINEXModels.Models.Api;

public class FiltreMasModel
{
    public int id { get; set; }
    public string kod { get; set; }
    public string sayfaadi { get; set; }
    public int tur { get; set; }
}
