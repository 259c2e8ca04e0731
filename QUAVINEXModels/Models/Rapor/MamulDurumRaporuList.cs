namespace QUAVINEXModels.Models.Rapor;

public class MamulDurumRaporuList
{
}
