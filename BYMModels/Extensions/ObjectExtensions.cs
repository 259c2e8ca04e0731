using System.Text.Json;

namespace BYMModels.Extensions
{
    public static class ObjectExtensions
    {
        /// <summary>A deep copy of source through JSON, as T; null stays null.</summary>
        public static T CloneObject<T>(this object source)
        {
            if (source == null)
                return default;
            return JsonSerializer.Deserialize<T>(JsonSerializer.Serialize(source, source.GetType()));
        }
    }
}
