// Stand-in for DevExpress, written from the callers: where report layouts are kept, and the provider that loads a report by its url.
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web.Extensions;
using Microsoft.Extensions.DependencyInjection;

namespace DevExpress.XtraReports.Web.Extensions
{
    /// <summary>
    /// All six methods are abstract here, so a subclass must override each one; in DevExpress they
    /// are virtual and have default bodies.
    /// </summary>
    public abstract class ReportStorageWebExtension
    {
        public abstract bool CanSetData(string url);
        public abstract bool IsValidUrl(string url);
        public abstract byte[] GetData(string url);
        public abstract Dictionary<string, string> GetUrls();
        public abstract void SetData(XtraReport report, string url);
        public abstract string SetNewData(XtraReport report, string defaultUrl);
    }
}

namespace DevExpress.XtraReports.Services
{
    public interface IReportProvider
    {
        XtraReport GetReport(string id, object context);
    }

    internal sealed class StorageReportProvider : IReportProvider
    {
        readonly IServiceProvider services;

        public StorageReportProvider(IServiceProvider services) => this.services = services;

        public XtraReport GetReport(string id, object context)
        {
            var storage = services.GetService<ReportStorageWebExtension>();
            if (storage == null || !storage.IsValidUrl(id)) return null;
            using var ms = new MemoryStream(storage.GetData(id) ?? Array.Empty<byte>());
            var report = XtraReport.FromStream(ms, true) ?? new XtraReport();
            report.Name ??= id;
            return report;
        }
    }
}
