namespace BYMModels.Utilities;

public static class EnumsHelper
{
    public static string GetMessage<TEnum>(this TEnum value) where TEnum : System.Enum
        => QUAVINEXModels.Utilities.EnumsHelper.GetMessage(value);
}
