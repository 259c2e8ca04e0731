namespace QUAVINEXModels.Models.Rapor;

public class UretimDetayRaporuModel
{
}
