namespace QUAVINEXModels.Models.Api;

public class FaturaCevirResponseModel
{
}
