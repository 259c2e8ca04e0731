using System.Collections.Concurrent;

namespace Client.Controllers
{
    /// <summary>
    /// One-time upload grants for the Excel import endpoints: a page registers the request under a
    /// new id before the browser posts the file to excel/import/.../{id}.
    /// </summary>
    public static class RequestAccessManager
    {
        public static ConcurrentDictionary<Guid, object> ExcelRequestAccesses { get; } = new();
        public static ConcurrentDictionary<Guid, object> StokExcelRequestAccesses { get; } = new();
    }
}
