namespace QUAVINEXModels.Models.Rapor;

public class UretimOperasyonFisiRaporu
{
}
