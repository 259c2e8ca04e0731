/*
 * Abone plan record. id and akpas are non-nullable ints that default to 0; the period and day
 * values islemgun, perdeger and pertip are nullable ints.
 */
namespace QUAVINEXModels.Models.Api;

public class AbonePlanModel
{
    public string ack { get; set; }
    public string adi { get; set; }
    public int akpas { get; set; }
    public string genack { get; set; }
    public int id { get; set; }
    public int? islemgun { get; set; }
    public string kod { get; set; }
    public int? perdeger { get; set; }
    public int? pertip { get; set; }
}
