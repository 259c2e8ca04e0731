using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Api;

public class IstasyonModel : IBYMApiModel
{
}
