namespace QUAVINEXModels.Models.Api;

public class ReceteRotaYonetimiModel
{
}
