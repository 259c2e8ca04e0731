// Stand-in for the DevExpress grid, written from the callers: the paged data source of the grid.
// It loads one page at a time as {data, totalCount} from a URL, through the loader the code hands it.
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DevExpress.Blazor
{
    internal interface IGridRemoteSource
    {
        Type ItemType { get; }
        Task<GridRemoteResult> LoadAsync(GridRemoteLoadOptions options, CancellationToken cancellationToken);
        bool HandleException(Exception exception);
    }

    internal sealed record GridRemoteSort(string Selector, bool Descending);
    internal sealed record GridRemoteFilter(string Selector, string Value);
    internal sealed record GridRemoteLoadOptions(int Skip, int Take, IReadOnlyList<GridRemoteSort> Sort, IReadOnlyList<GridRemoteFilter> Filter);
    internal sealed record GridRemoteResult(List<object> Items, int TotalCount);

    public class GridDevExtremeDataSource<T> : IGridRemoteSource
    {
        private static readonly JsonSerializerOptions JsonOptions = new()
        {
            PropertyNameCaseInsensitive = true,
            NumberHandling = JsonNumberHandling.AllowReadingFromString,
            Converters = { new JsonStringEnumConverter() }
        };

        // A model with two members that differ only in case (id, Id) cannot be read case-insensitively; it is read by exact names.
        private static readonly JsonSerializerOptions TamAdlar = new(JsonOptions) { PropertyNameCaseInsensitive = false };

        private readonly Func<string, CancellationToken, Task<Stream>> loader;
        private readonly Uri url;

        /// <summary>
        /// Only the loader constructor is declared here; the library's class also has a constructor
        /// that takes an HttpClient and a Uri.
        /// </summary>
        public GridDevExtremeDataSource(Func<string, CancellationToken, Task<Stream>> loader, Uri url)
        {
            this.loader = loader ?? throw new ArgumentNullException(nameof(loader));
            this.url = url ?? throw new ArgumentNullException(nameof(url));
        }

        public Action<GridCustomDataSourceExceptionHandlerArgs> ExceptionHandler { get; set; }

        Type IGridRemoteSource.ItemType => typeof(T);

        // The page is asked for with the load options in the query string:
        // skip, take, requireTotalCount, and sort / filter as JSON when the grid has them.
        internal string BuildUrl(GridRemoteLoadOptions options)
        {
            var query = new StringBuilder();
            void Add(string name, string value)
            {
                query.Append(query.Length == 0 ? "" : "&").Append(name).Append('=').Append(Uri.EscapeDataString(value));
            }
            Add("skip", options.Skip.ToString());
            if (options.Take > 0) Add("take", options.Take.ToString());
            Add("requireTotalCount", "true");
            if (options.Sort.Count > 0)
                Add("sort", JsonSerializer.Serialize(options.Sort.Select(s => new { selector = s.Selector, desc = s.Descending })));
            if (options.Filter.Count > 0)
            {
                var parts = options.Filter.Select(f => (object)new object[] { f.Selector, "contains", f.Value }).ToList();
                var filter = new List<object>();
                for (int i = 0; i < parts.Count; i++) { if (i > 0) filter.Add("and"); filter.Add(parts[i]); }
                Add("filter", JsonSerializer.Serialize(parts.Count == 1 ? parts[0] : filter));
            }
            var text = url.ToString();
            return text + (text.Contains('?') ? "&" : "?") + query;
        }

        async Task<GridRemoteResult> IGridRemoteSource.LoadAsync(GridRemoteLoadOptions options, CancellationToken cancellationToken)
        {
            await using var stream = await loader(BuildUrl(options), cancellationToken);
            if (stream == null) return new GridRemoteResult(new List<object>(), 0);
            using var doc = await JsonDocument.ParseAsync(stream, cancellationToken: cancellationToken);
            var root = doc.RootElement;
            var items = new List<object>();
            int total = -1;
            JsonElement data = default;
            if (root.ValueKind == JsonValueKind.Array) data = root;
            else if (root.ValueKind == JsonValueKind.Object)
            {
                foreach (var p in root.EnumerateObject())
                {
                    if (string.Equals(p.Name, "data", StringComparison.OrdinalIgnoreCase)) data = p.Value;
                    else if (string.Equals(p.Name, "totalCount", StringComparison.OrdinalIgnoreCase) && p.Value.ValueKind == JsonValueKind.Number) total = p.Value.GetInt32();
                }
            }
            if (data.ValueKind == JsonValueKind.Array)
                foreach (var e in data.EnumerateArray())
                    items.Add(ReadItem(e));
            return new GridRemoteResult(items, total);
        }

        // A row whose field types differ from the model's (a number for a text field and the like)
        // is read field by field, so one odd field does not lose the page.
        private static object ReadItem(JsonElement element)
        {
            try
            {
                return element.Deserialize<T>(JsonOptions);
            }
            catch (InvalidOperationException)
            {
                return element.Deserialize<T>(TamAdlar);
            }
            catch (JsonException) when (element.ValueKind == JsonValueKind.Object)
            {
                var item = GridData.NewItem(typeof(T));
                if (item == null) throw;
                foreach (var p in element.EnumerateObject())
                {
                    var type = GridData.MemberType(item, p.Name);
                    if (type == null) continue;
                    object value;
                    try { value = p.Value.Deserialize(type, JsonOptions); }
                    catch (JsonException)
                    {
                        value = p.Value.ValueKind switch
                        {
                            JsonValueKind.String => GridData.Convert(p.Value.GetString(), type),
                            JsonValueKind.Number or JsonValueKind.True or JsonValueKind.False => GridData.Convert(p.Value.GetRawText(), type),
                            _ => null
                        };
                    }
                    GridData.WriteValue(item, p.Name, value);
                }
                return item;
            }
        }

        bool IGridRemoteSource.HandleException(Exception exception)
        {
            if (ExceptionHandler == null) return false;
            ExceptionHandler(new GridCustomDataSourceExceptionHandlerArgs(exception));
            return true;
        }
    }
}
