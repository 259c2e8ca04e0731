namespace QUAVINEXModels.Models.Api;

public class TalepStkModel
{
}
