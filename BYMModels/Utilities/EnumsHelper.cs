/*
 * Two forwards to QUAVINEXModels.Utilities.EnumsHelper.GetMessage: a static call and an extension
 * form. The extension form lets any enum value call value.GetMessage() directly.
 * BYMModels.Enums.LogsEnumsHelper forwards to the same method.
 */
namespace BYMModels.Utilities;

public static class EnumsHelper
{
    public static string GetMessage<TEnum>(TEnum value) where TEnum : System.Enum
        => QUAVINEXModels.Utilities.EnumsHelper.GetMessage(value);
}

public static class EnumsHelperExtensions
{
    public static string GetMessage<TEnum>(this TEnum value) where TEnum : System.Enum
        => QUAVINEXModels.Utilities.EnumsHelper.GetMessage(value);
}
