namespace QUAVINEXModels.Enums;

public class EBANKARULE
{
}
