namespace QUAVINEXModels.Enums;

public enum EnumPrintType
{
}
