namespace QUAVINEXModels.Models.Rapor;

public class UretimFisiRaporu
{
}
