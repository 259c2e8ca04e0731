namespace QUAVINEXModels.Models.Api;

public class NumaratorMasterModel
{
}
