namespace QUAVINEXModels.Models.Api;

public class SatisFaturasiListModel
{
}
