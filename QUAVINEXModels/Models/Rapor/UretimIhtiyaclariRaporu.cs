namespace QUAVINEXModels.Models.Rapor;

public class UretimIhtiyaclariRaporu
{
}
