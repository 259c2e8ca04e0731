namespace QUAVINEXModels.Models.Api;

public class JetStokBaseResponseModel<T>
{
    public CreateProductRequestModel result { get; set; }
}
