namespace QUAVINEXModels.Models.Rapor;

public class KasaEkstreGunlukRaporuModel
{
}
