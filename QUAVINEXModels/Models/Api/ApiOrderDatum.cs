namespace QUAVINEXModels.Models.Api;

public class ApiOrderDatum
{
}
