/*
 * Holds a named entry with an optional start and end date plus two integer fields; both dates are
 * nullable, so either end can be left open.
 */
namespace QUAVINEXModels.Models.Api;

public class PeryotModel
{
    public string adi { get; set; }
    public DateTime? baslangic_tarih { get; set; }
    public DateTime? bitis_tarih { get; set; }
    /// <summary>
    /// sira and firma are non-nullable ints, so a missing value reads as 0 and cannot be told apart
    /// from an explicit 0.
    /// </summary>
    public int sira { get; set; }
    public int firma { get; set; }
}
