/*
 * Forwards any enum value to QUAVINEXModels.Utilities.EnumsHelper.GetMessage and returns its
 * result.
 */
namespace BYMModels.Enums;

public static class LogsEnumsHelper
{
    public static string GetMessage<TEnum>(TEnum value) where TEnum : System.Enum
        => QUAVINEXModels.Utilities.EnumsHelper.GetMessage(value);
}
