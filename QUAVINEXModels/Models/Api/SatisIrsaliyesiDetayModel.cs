namespace QUAVINEXModels.Models.Api;

public class SatisIrsaliyesiDetayModel
{
}
