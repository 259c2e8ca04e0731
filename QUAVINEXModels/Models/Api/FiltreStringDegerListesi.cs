/*
 * Same shape as FiltreDegerListesi, except that degerleri holds strings instead of objects.
 */
namespace QUAVINEXModels.Models.Api;

public class FiltreStringDegerListesi
{
    public string adi { get; set; }
    public List<string> degerleri { get; set; }
}
