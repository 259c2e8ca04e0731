namespace QUAVINEXModels.Models.Rapor;

public class ProjeHesapEkstresiStokDetaysizRaporList
{
}
