namespace QUAVINEXModels.Models.Api;

public class DurumModel<T>
{
}
