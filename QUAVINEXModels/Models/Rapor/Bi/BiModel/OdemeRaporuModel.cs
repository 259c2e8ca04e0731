/*
 * Plain data row splitting one payment total into Cek, Nakit and Pos doubles.
 */
namespace QUAVINEXModels.Models.Rapor.Bi.BiModel;

public class OdemeRaporuModel
{
    public double Cek { get; set; }
    public double Nakit { get; set; }
    public double Pos { get; set; }
}
