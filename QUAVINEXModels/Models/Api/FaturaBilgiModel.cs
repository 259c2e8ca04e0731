namespace QUAVINEXModels.Models.Api;

public class FaturaBilgiModel
{
}
