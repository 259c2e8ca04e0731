namespace QUAVINEXModels.Models.Api;

public class Stoktur3Model
{
}
