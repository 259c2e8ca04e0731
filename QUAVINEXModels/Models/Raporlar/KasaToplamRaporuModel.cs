namespace QUAVINEXModels.Models.Raporlar;

public class KasaToplamRaporuModel
{
}
