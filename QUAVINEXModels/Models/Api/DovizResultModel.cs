/*
 * A record that implements IBYMApiModel, so it can be used wherever that interface is expected.
 * mkar and mzarar are strings, while mbsatis is a nullable double.
 */
using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Api;

public class DovizResultModel : IBYMApiModel
{
    public string abrm { get; set; }
    public string adi { get; set; }
    public int? bsay { get; set; }
    public int did { get; set; }
    public int id { get; set; }
    public string kod { get; set; }
    public double? mbsatis { get; set; }
    public string mkar { get; set; }
    public string mzarar { get; set; }
    public string sd { get; set; }
    public string simge { get; set; }
    public string kisaAdi { get; set; }
}
