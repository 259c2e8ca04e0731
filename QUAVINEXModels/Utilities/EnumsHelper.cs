using System.ComponentModel;
using System.Reflection;

namespace QUAVINEXModels.Utilities;

public static class EnumsHelper
{
    /// <summary>
    /// The text a member stands for: its Description, else its name. Members that share a value
    /// share the text, so every success name of NUMARATOR gives the same DURUM.
    /// </summary>
    public static string GetMessage<TEnum>(TEnum value) where TEnum : System.Enum
    {
        if (value is null)
            return string.Empty;
        var type = value.GetType();
        var name = System.Enum.GetName(type, value);
        if (name is null)
            return value.ToString();
        var description = type.GetField(name)?.GetCustomAttribute<DescriptionAttribute>();
        return description?.Description ?? name;
    }
}

public static class EnumsHelperExtensions
{
    public static string GetMessage<TEnum>(this TEnum value) where TEnum : System.Enum
        => EnumsHelper.GetMessage(value);
}
