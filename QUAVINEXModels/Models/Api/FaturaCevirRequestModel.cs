namespace QUAVINEXModels.Models.Api;

public class FaturaCevirRequestModel
{
}
