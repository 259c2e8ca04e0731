/*
 * bakiye is a nullable double, and bakiye_tur is separate free text, not an enum.
 */
namespace QUAVINEXModels.Models.Api;

public class DovizliBakiyeToplamlariModel
{
    public int? id { get; set; }
    public string kod { get; set; }
    public double? bakiye { get; set; }
    public string bakiye_tur { get; set; }
}
