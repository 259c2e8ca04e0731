namespace QUAVINEXModels.Models.Api;

public class AzureMuafiyetModel
{
}
