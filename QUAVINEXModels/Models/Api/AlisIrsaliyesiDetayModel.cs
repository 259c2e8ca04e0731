namespace QUAVINEXModels.Models.Api;

public class AlisIrsaliyesiDetayModel
{
}
