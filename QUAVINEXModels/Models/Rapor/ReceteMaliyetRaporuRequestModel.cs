/*
 * Filter input: a seviye int, plus a mamul_birimi string list and stok and stok_tur int lists, all
 * starting empty.
 */
namespace QUAVINEXModels.Models.Rapor;

public class ReceteMaliyetRaporuRequestModel
{
    public List<string> mamul_birimi { get; set; } = new();
    public int seviye { get; set; }
    public List<int> stok { get; set; } = new();
    public List<int> stok_tur { get; set; } = new();
}
