namespace QUAVINEXModels.Models.Api;

public class ZorunluAlanlarModel
{
}
