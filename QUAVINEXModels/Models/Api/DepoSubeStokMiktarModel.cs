/*
 * Two names and a non-nullable double miktar that reads 0 when absent.
 */
namespace QUAVINEXModels.Models.Api;

public class DepoSubeStokMiktarModel
{
    public string sube_adi { get; set; }
    public string depo_adi { get; set; }
    public double miktar { get; set; }
}
