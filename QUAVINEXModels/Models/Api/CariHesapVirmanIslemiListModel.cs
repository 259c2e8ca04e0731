namespace QUAVINEXModels.Models.Api;

public class CariHesapVirmanIslemiListModel
{
}
