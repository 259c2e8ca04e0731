namespace QUAVINEXModels.Models.Rapor;

public class ProjeHesapEkstresiStokDetaysizRapor
{
    public string rapor { get; set; }
}
