namespace BYMModels.Utilities;

/// <summary>
/// A list of values kept in one text field, separated by commas ("kırmızı,mavi").
/// </summary>
public static class StringValuesExtensions
{
    public static List<string> StringValuesToList(this string values)
        => string.IsNullOrWhiteSpace(values)
            ? []
            : values.Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries).ToList();

    public static string ListToStringValues(this IEnumerable<string> values)
        => values is null ? null : string.Join(",", values);
}
