/*
 * Named value list whose degerleri entries are untyped objects, unlike FiltreStringDegerListesi.
 */
namespace QUAVINEXModels.Models.Api;

public class FiltreDegerListesi
{
    public string adi { get; set; }
    public List<object> degerleri { get; set; }
}
