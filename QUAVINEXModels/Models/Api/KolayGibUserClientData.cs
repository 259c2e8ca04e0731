namespace QUAVINEXModels.Models.Api;

public class KolayGibUserClientData
{
}
