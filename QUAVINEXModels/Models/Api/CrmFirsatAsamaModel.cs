/*
 * kazanma_yuzdesi is a nullable double with no range check, and sira and tur read 0 when unset.
 */
namespace QUAVINEXModels.Models.Api;

public class CrmFirsatAsamaModel
{
    public string adi { get; set; }
    public int id { get; set; }
    public double? kazanma_yuzdesi { get; set; }
    public string kod { get; set; }
    public string renk { get; set; }
    public int sira { get; set; }
    public int tur { get; set; }
}
