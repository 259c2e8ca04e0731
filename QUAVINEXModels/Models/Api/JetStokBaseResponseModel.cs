namespace QUAVINEXModels.Models.Api;

public class JetStokBaseResponseModel<T>
{
}
