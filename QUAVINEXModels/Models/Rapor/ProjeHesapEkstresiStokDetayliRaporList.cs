namespace QUAVINEXModels.Models.Rapor;

public class ProjeHesapEkstresiStokDetayliRaporList
{
}
