/*
 * Reads a JSON object from the stream. It takes a "data" array as List<T> and an integer
 * "totalCount", matching both names and the items' property names in any case. Other properties
 * are ignored, and a missing one leaves an empty list or 0.
 */
using System.Text.Json;

namespace Client.Components.General.Y_Grid.Services
{
    public static class GridDataService
    {
        public static async Task<(List<T> data, int totalCount)> ReadLoadResult<T>(Stream stream)
        {
            using var doc = await JsonDocument.ParseAsync(stream);
            var root = doc.RootElement;
            var data = new List<T>();
            int total = 0;
            // If a name repeats, the last matching entry wins.
            foreach (var p in root.EnumerateObject())
            {
                if (string.Equals(p.Name, "data", StringComparison.OrdinalIgnoreCase) && p.Value.ValueKind == JsonValueKind.Array)
                    data = p.Value.Deserialize<List<T>>(new JsonSerializerOptions { PropertyNameCaseInsensitive = true }) ?? new();
                else if (string.Equals(p.Name, "totalCount", StringComparison.OrdinalIgnoreCase) && p.Value.TryGetInt32(out var n))
                    total = n;
            }
            return (data, total);
        }
    }
}
