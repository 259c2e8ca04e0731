namespace QUAVINEXModels.Models.Api;

public class FirsatAsamaMetadata
{
}
