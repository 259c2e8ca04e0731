namespace QUAVINEXModels.Models.Api;

public class FaturaMasterModel
{
}
