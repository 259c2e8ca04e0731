namespace QUAVINEXModels.Utilities;

public class String
{
}
