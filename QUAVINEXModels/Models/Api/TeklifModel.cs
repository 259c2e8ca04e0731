namespace QUAVINEXModels.Models.Api;

public class TeklifModel
{
}
