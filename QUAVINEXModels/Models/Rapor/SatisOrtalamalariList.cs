namespace QUAVINEXModels.Models.Rapor;

/// <summary>
/// Sales averages of a branch for one document type.
/// </summary>
public class SatisOrtalamalariList
{
    public string sube_adi { get; set; }
    public string fis_adi { get; set; }
    public double adet { get; set; }
    public double satis_tutari { get; set; }
    public double iade_tutari { get; set; }
    public double poset_ortalama { get; set; }
}
