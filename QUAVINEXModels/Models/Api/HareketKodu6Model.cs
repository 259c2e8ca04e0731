namespace QUAVINEXModels.Models.Api;

public class HareketKodu6Model
{
}
