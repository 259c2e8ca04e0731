namespace QUAVINEXModels.Models.Api;

public class FaturaCevirListRequestModel
{
}
