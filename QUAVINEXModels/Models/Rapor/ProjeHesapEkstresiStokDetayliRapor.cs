namespace QUAVINEXModels.Models.Rapor;

public class ProjeHesapEkstresiStokDetayliRapor
{
    public string rapor { get; set; }
}
