/*
 * A result row that implements IBYMApiModel. satilabilir is a plain bool, so an absent value reads
 * as false, while id and the prices may be null.
 */
using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Api;

public class StokMamulResultModel : IBYMApiModel
{
    public string adi { get; set; }
    public double? alis_fiyat { get; set; }
    public int? alis_fiyat_kur_id { get; set; }
    public string birim { get; set; }
    public int? id { get; set; }
    public string kod { get; set; }
    public int? olcu_br1 { get; set; }
    public bool satilabilir { get; set; }
}
