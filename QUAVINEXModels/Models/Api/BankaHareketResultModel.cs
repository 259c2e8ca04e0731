namespace QUAVINEXModels.Models.Api;

public class BankaHareketResultModel
{
}
