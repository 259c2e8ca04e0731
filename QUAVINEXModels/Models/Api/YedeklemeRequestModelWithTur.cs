namespace QUAVINEXModels.Models.Api;

public class YedeklemeRequestModelWithTur
{
}
