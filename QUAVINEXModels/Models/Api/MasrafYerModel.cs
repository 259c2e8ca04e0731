namespace QUAVINEXModels.Models.Api;

public class MasrafYerModel
{
}
