// Stand-in for DevExpress, written from the callers: a report is its name, its data source and the rows drawn from it.
using System.Collections;
using System.Reflection;
using System.Xml.Linq;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.Utils;

namespace DevExpress.XtraReports
{
    public interface IReport
    {
    }
}

namespace DevExpress.XtraReports.UI
{
    public class XtraReport : IReport
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public object Tag { get; set; }
        public object DataSource { get; set; }

        internal Type DataSourceType { get; private set; }
        internal IReadOnlyList<string> Columns { get; private set; } = Array.Empty<string>();
        internal IReadOnlyList<IReadOnlyList<string>> Rows { get; private set; }
        // A list member of the rows (a document's lines, a summary's boxes) is a detail report of its own.
        internal IReadOnlyList<XtraReport> Details { get; private set; } = Array.Empty<XtraReport>();

        /// <summary>
        /// Only the name, display name, tag and data source type are restored, from the root
        /// element's attributes, where DevExpress restores the whole saved layout; a stream that is
        /// not XML gives null here.
        /// </summary>
        public static XtraReport FromStream(Stream stream, bool loadState)
        {
            try
            {
                var root = XDocument.Load(stream).Root;
                if (root == null || root.Name.LocalName != nameof(XtraReport)) return null;
                var report = new XtraReport
                {
                    Name = (string)root.Attribute(nameof(Name)),
                    DisplayName = (string)root.Attribute(nameof(DisplayName)),
                    Tag = (string)root.Attribute(nameof(Tag)),
                };
                report.DataSourceType = DeserializationSettings.ResolveTrustedType((string)root.Attribute("DataSourceType"));
                return report;
            }
            catch (System.Xml.XmlException)
            {
                return null;
            }
        }

        /// <summary>
        /// Saves only those same four attributes, while DevExpress also saves the report's bands
        /// and controls.
        /// </summary>
        public void SaveLayoutToXml(Stream stream)
        {
            var type = DataSource is ObjectDataSource ods ? ods.DataSource as Type ?? ObjectDataSource.ItemType(ods.DataSource)
                : DataSource is Type t ? t : ObjectDataSource.ItemType(DataSource) ?? DataSourceType;
            var root = new XElement(nameof(XtraReport));
            if (Name != null) root.SetAttributeValue(nameof(Name), Name);
            if (DisplayName != null) root.SetAttributeValue(nameof(DisplayName), DisplayName);
            if (Tag != null) root.SetAttributeValue(nameof(Tag), Tag.ToString());
            if (type != null) root.SetAttributeValue("DataSourceType", type.FullName);
            new XDocument(root).Save(stream);
        }

        public Task CreateDocumentAsync()
        {
            var data = DataSource is ObjectDataSource ods ? ods.DataSource : DataSource;
            var items = data is IEnumerable list && data is not string ? list.Cast<object>().ToList()
                : data == null || data is Type ? new List<object>() : new List<object> { data };
            var type = (ObjectDataSource.ItemType(data) is { } t && t != typeof(object) ? t : null) ?? DataSourceType;
            var all = type == null || data is Type
                ? Array.Empty<PropertyInfo>()
                : type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0).ToArray();
            bool Liste(PropertyInfo p) => p.PropertyType != typeof(string) && typeof(IEnumerable).IsAssignableFrom(p.PropertyType);
            var props = all.Where(p => !Liste(p)).ToArray();
            Columns = props.Select(p => p.Name).ToList();
            Rows = items.Select(i => (IReadOnlyList<string>)props.Select(p => Convert.ToString(p.GetValue(i))).ToList()).ToList();
            if (type != null && typeof(IDictionary).IsAssignableFrom(type))
            {
                // Rows of named values (a dictionary a row): a column a name.
                Columns = items.OfType<IDictionary>().SelectMany(d => d.Keys.Cast<object>().Select(Convert.ToString)).Distinct().ToList();
                Rows = items.OfType<IDictionary>().Select(d => (IReadOnlyList<string>)Columns.Select(c => d.Contains(c) ? Convert.ToString(d[c]) : "").ToList()).ToList();
                all = Array.Empty<PropertyInfo>();
            }
            var details = new List<XtraReport>();
            foreach (var p in all.Where(Liste).Where(p => ObjectDataSource.ListItemType(p.PropertyType) is { IsPrimitive: false } e && e != typeof(string)))
            {
                var detail = new XtraReport { Name = p.Name, DataSourceType = ObjectDataSource.ListItemType(p.PropertyType) };
                detail.DataSource = items.SelectMany(i => (p.GetValue(i) as IEnumerable)?.Cast<object>() ?? Enumerable.Empty<object>()).ToList();
                detail.CreateDocumentAsync();
                details.Add(detail);
            }
            Details = details;
            return Task.CompletedTask;
        }

        private IEnumerable<string> Lines()
        {
            var lines = new List<string>();
            if (Columns.Count > 0) lines.Add(string.Join(" | ", Columns));
            lines.AddRange(Rows.Select(r => string.Join(" | ", r)));
            foreach (var d in Details) lines.AddRange(d.Lines().Prepend(d.Name));
            return lines;
        }

        /// <summary>
        /// The PDF written here holds the name, the column names and the row values as lines of
        /// text, not the designed layout DevExpress renders.
        /// </summary>
        public async Task ExportToPdfAsync(string path)
        {
            if (Rows == null) await CreateDocumentAsync();
            var lines = Lines().Prepend(DisplayName ?? Name ?? "").ToList();
            await File.WriteAllBytesAsync(path, PlainPdf.Write(lines));
        }
    }
}
