namespace QUAVINEXModels.Models.Api;

public class RotaYonetimiModel
{
}
