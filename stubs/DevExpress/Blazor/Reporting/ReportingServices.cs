// Stand-in for DevExpress, written from the callers: service registration and the viewer's toolbar and tab models.
using DevExpress.Blazor;
using DevExpress.XtraReports.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace DevExpress.Blazor.Reporting
{
    public static class ReportingServiceCollectionExtensions
    {
        /// <summary>
        /// Registers only a report provider and a notification service, and only where no earlier
        /// registration exists; the DevExpress method sets up the whole reporting and viewer
        /// service set.
        /// </summary>
        public static IServiceCollection AddDevExpressBlazorReporting(this IServiceCollection services)
        {
            services.TryAddScoped<IReportProvider, StorageReportProvider>();
            services.TryAddScoped<INotificationService, NotificationService>();
            return services;
        }

        public static IServiceCollection AddDevExpressServerSideBlazorReportViewer(this IServiceCollection services)
        {
            services.TryAddScoped<IReportProvider, StorageReportProvider>();
            return services;
        }
    }
}

namespace DevExpress.Blazor.Reporting.Models
{
    public enum TabContentKind { Search, DocumentMap, ExportOptions }

    public class ToolbarItem
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public Func<Task> Click { get; set; }
    }

    public class ToolbarModel
    {
        public List<ToolbarItem> AllItems { get; set; } = new();
    }

    public class TabModel
    {
        public TabContentKind Kind { get; init; }
        public bool Visible { get; set; } = true;
    }

    public class TabPanelModel
    {
        readonly Dictionary<TabContentKind, TabModel> tabs = Enum.GetValues<TabContentKind>().ToDictionary(k => k, k => new TabModel { Kind = k });

        public TabModel this[TabContentKind kind] => tabs[kind];

        internal IEnumerable<TabModel> VisibleTabs => tabs.Values.Where(t => t.Visible);
    }
}
