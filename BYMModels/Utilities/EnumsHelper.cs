namespace BYMModels.Utilities;

public static class EnumsHelper
{
    public static string GetMessage<TEnum>(this TEnum value) where TEnum : Enum
        => QUAVINEXModels.Utilities.EnumsHelper.GetMessage(value);
}
