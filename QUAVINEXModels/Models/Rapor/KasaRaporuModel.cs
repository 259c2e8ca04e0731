namespace QUAVINEXModels.Models.Rapor;

public class KasaRaporuModel
{
}
