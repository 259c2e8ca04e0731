namespace QUAVINEXModels.Models.Api;

public class CariOzelgunModel
{
}
