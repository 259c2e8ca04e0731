namespace QUAVINEXModels.Models.Api;

public class Stoktur1Model
{
}
