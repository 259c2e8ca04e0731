using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Api;

public class MakineModel : IBYMApiModel
{
}
