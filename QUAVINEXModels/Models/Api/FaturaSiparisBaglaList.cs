namespace QUAVINEXModels.Models.Api;

public class FaturaSiparisBaglaList
{
}
