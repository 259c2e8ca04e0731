using Newtonsoft.Json;

namespace BYMModels.Utilities;

/// <summary>
/// Copies a record into the same-named record of the other models library, field by field through
/// its JSON, the way the server would send it to either. Fields the target lacks are dropped.
/// </summary>
internal static class ModelCopy
{
    private static readonly JsonSerializerSettings settings = new()
    {
        Error = (sender, args) => args.ErrorContext.Handled = true,
    };

    public static T To<T>(object source) where T : class
        => source is null ? null : JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(source), settings);
}
