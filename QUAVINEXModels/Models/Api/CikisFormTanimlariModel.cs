/*
 * Holds a long key, text, and moduller, a list of ints that starts null until assigned.
 */
namespace QUAVINEXModels.Models.Api;

public class CikisFormTanimlariModel
{
    public long id { get; set; }
    public string aciklama { get; set; }
    public List<int> moduller { get; set; }
    public int? tur { get; set; }
    public string tur_adi { get; set; }
}
