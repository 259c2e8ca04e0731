namespace QUAVINEXModels.Models.Api;

public class FirsatVm
{
}
