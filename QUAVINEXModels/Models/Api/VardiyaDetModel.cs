/*
 * Holds one vardiya row with nullable baslangic and bitis and an int katsayi that reads 0 unless
 * set.
 */
namespace QUAVINEXModels.Models.Api;

public class VardiyaDetModel
{
    public DateTime? baslangic { get; set; }
    public DateTime? bitis { get; set; }
    public int katsayi { get; set; }
}
