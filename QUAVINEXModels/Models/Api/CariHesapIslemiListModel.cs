namespace QUAVINEXModels.Models.Api;

public class CariHesapIslemiListModel
{
}
