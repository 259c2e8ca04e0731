namespace QUAVINEXModels.Interfaces;

public interface IBYMApiModel
{
}
