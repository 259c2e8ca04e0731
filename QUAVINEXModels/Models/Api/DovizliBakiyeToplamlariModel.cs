namespace QUAVINEXModels.Models.Api;

public class DovizliBakiyeToplamlariModel
{
}
