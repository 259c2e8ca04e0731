namespace QUAVINEXModels.Models.Api;

public class UretimEmriRotaYonetimiModel
{
}
