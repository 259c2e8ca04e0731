namespace QUAVINEXModels.Models.Rapor;

public class FaturaGrafikSatisRaporuModel
{
    public List<AcikHesapSatislarList> AcikHesapSatislar { get; set; }
    public List<SatisOrtalamalariList> SatisOrtalamalarList { get; set; }
}
