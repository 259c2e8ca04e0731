/*
 * Lets the DevExpress web report designer load and save report layouts through a remote API.
 * GetData fetches a base64 layout by url, stamps it with its rapor_id in Tag and hands back the
 * layout XML. SetData sends an edited layout back as an update, and SetNewData inserts it as a new
 * record whose id becomes its url. Urls that begin with REPORT-DEFAULT- address default layouts by
 * their numeric suffix, and any other url is a record id. A failed or unsuccessful API response
 * becomes a FaultException.
 */
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.XtraReports.UI;
using BYMModels.Models.Api;
using BYMModels.Models.Results;
using System.Net;
using System.ServiceModel;
using System.Text;
using BYMModels.Enums;
using BYMModels.Utilities;
using DevExpress.XtraReports.Web.Extensions;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraPrinting;
using DevExpress.Drawing;
using RaporModel = QUAVINEXModels.Models.Api.RaporModel;

namespace Client.Reports
{
    public class CustomReportStorageWebExtension : ReportStorageWebExtension
    {
        private readonly ApiService Api;
        private const string FileExtension = ".repx";
        private readonly string reportDirectory = "Reports";
        public CustomReportStorageWebExtension(ApiService api)
        {
            Api = api;
            // Creates the Reports folder relative to the current working directory when it does
            // not exist yet.
            if (!Directory.Exists(reportDirectory))
            {
                Directory.CreateDirectory(reportDirectory);
            }
        }
        public override bool CanSetData(string url)
        {
            return true;
        }

        public override bool IsValidUrl(string url)
        {
            // Accepts only bare names with no directory part: "15" or "REPORT-DEFAULT-3" pass, and
            // "x/15" fails.
            return Path.GetFileName(url) == url;
        }

        public override byte[] GetData(string url)
        {
            try
            {
                byte[] bytes;
                string? rapor_id = null;
                // A default url such as REPORT-DEFAULT-7 fetches default layout 7, and that suffix
                // becomes rapor_id. Other urls go to RaporGet as the record id, and rapor_id comes
                // from the returned record.
                if (url.StartsWith("REPORT-DEFAULT-"))
                {
                    rapor_id = url.Replace("REPORT-DEFAULT-", "");
                    RequestResultModel<string> reqOut = Api.Send<string>(EndPoints.RaporDefaultGet, ("raporid", rapor_id));
                    if (reqOut.Status == HttpStatusCode.OK)
                    {
                        if (reqOut.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                        {
                            // The layout arrives base64-encoded in ICERIK.
                            bytes = Convert.FromBase64String(reqOut.Response.ICERIK ?? "");
                        }
                        else
                        {
                            throw new Exception("Rapor bulunamadı.");
                        }
                    }
                    else
                    {
                        throw new Exception("Rapor bulunamadı.");
                    }
                }
                else
                {
                    RequestResultModel<RaporModel> reqOut = Api.Send<RaporModel>(EndPoints.RaporGet, ("id", url));
                    if (reqOut.Status == HttpStatusCode.OK)
                    {
                        if (reqOut.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                        {
                            rapor_id = reqOut.Response?.ICERIK?.rapor_id.ToString() ?? "";
                            bytes = Convert.FromBase64String(reqOut.Response.ICERIK?.dosya ?? "");
                        }
                        else
                        {
                            throw new Exception("Rapor bulunamadı.");
                        }
                    }
                    else
                    {
                        throw new Exception("Rapor bulunamadı.");
                    }
                }

                using (var ms = new MemoryStream(bytes))
                {
                    // The layout is loaded and saved again so that the rapor_id set on Tag goes
                    // with the layout the designer receives. SetNewData later reads it back from
                    // report.Tag.
                    var report = XtraReport.FromStream(ms, true) ?? new XtraReport();

                    report.Tag = rapor_id;
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        report.SaveLayoutToXml(memoryStream);
                        return memoryStream.ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure, including the not-found cases above and bad base64, is rethrown
                // as a FaultException that carries the original message.
                throw new FaultException(new FaultReason("Could not get report data: " + ex.Message), new FaultCode("Server"), "GetData");
            }
        }

        public override Dictionary<string, string> GetUrls()
        {
            // Returning an empty dictionary gives the designer no list of stored reports to choose
            // from.
            return new Dictionary<string, string>();
        }

        public override void SetData(XtraReport report, string url)
        {
            // A url of -1 is refused before anything is sent.
            if (url == "-1")
            {
                throw new FaultException(new FaultReason("Default rapor kaydedilemez."), new FaultCode("Server"), "SetData");
            }
            string filePath = Path.GetFullPath(Path.Combine(reportDirectory, url + FileExtension));
            // Only reports bound to an ObjectDataSource are saved; any other report returns
            // without a call or an error.
            if (report.DataSource is ObjectDataSource dataSource)
            {
                using (var memoryStream = new MemoryStream())
                {
                    report.SaveLayoutToXml(memoryStream);
                    RaporModel item;
                    RequestResultModel<bool> reqOut;
                    if (url.StartsWith("REPORT-DEFAULT"))
                    {
                        item = new RaporModel();
                        // The numeric suffix is the default layout's id, so REPORT-DEFAULT-7
                        // updates id 7. dosya_ad records the bound type's full name, or null when
                        // the data source is not a Type.
                        item.id = Convert.ToInt32(url.Replace("REPORT-DEFAULT-", ""));
                        item.dosya = Encoding.UTF8.GetString(memoryStream.ToArray());
                        item.dosya_ad = (dataSource.DataSource as Type)?.FullName ?? null;
                        reqOut = Api.Send<bool>(EndPoints.DefaultRaporUpdate, item);
                        if (reqOut.Status != HttpStatusCode.OK || reqOut.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                        {
                            throw new FaultException(new FaultReason("Default rapor kaydedilemez."), new FaultCode("Server"), "SetData");
                        }
                    }
                    else
                    {
                        item = new RaporModel();
                        // Here the url itself must be an integer id. A non-numeric url makes
                        // Convert.ToInt32 throw a FormatException, which is not wrapped.
                        item.id = Convert.ToInt32(url);
                        item.dosya = Encoding.UTF8.GetString(memoryStream.ToArray());
                        item.dosya_ad = (dataSource.DataSource as Type)?.FullName ?? null;
                        reqOut = Api.Send<bool>(EndPoints.RaporUpdate, item);
                        if (reqOut.Status != HttpStatusCode.OK || reqOut.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                        {
                            throw new FaultException(new FaultReason(reqOut.Response?.MESAJ ?? "Bir hata oluştu!"), new FaultCode("Server"), "SetData");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The new layout is inserted under the name defaultUrl, and the id the service assigns is
        /// returned as its url.
        /// </summary>
        public override string SetNewData(XtraReport report, string defaultUrl)
        {
            string newUrl = defaultUrl;
            if (report.DataSource is ObjectDataSource dataSource)
            {
                using (var memoryStream = new MemoryStream())
                {
                    report.SaveLayoutToXml(memoryStream);
                    RaporModel item = new RaporModel();
                    // Tag holds the rapor_id set by GetData, and a null Tag converts to 0.
                    item.rapor_id = Convert.ToInt32(report.Tag);
                    item.adi = defaultUrl;
                    item.dosya = Encoding.UTF8.GetString(memoryStream.ToArray());
                    item.dosya_ad = (dataSource.DataSource as Type)?.FullName ?? null;
                    RequestResultModel<int> reqOut = Api.Send<int>(EndPoints.RaporInsert, item);
                    if (reqOut.Status != HttpStatusCode.OK || reqOut.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                    {
                        throw new FaultException(new FaultReason(reqOut.Response?.MESAJ ?? "Bir hata oluştu!"), new FaultCode("Server"), "SetData");
                    }
                    // For example, if the service assigns id 42, the designer now knows the report
                    // as "42". A report without an ObjectDataSource is not inserted and keeps
                    // defaultUrl.
                    newUrl = reqOut.Response?.ICERIK.ToString() ?? defaultUrl;
                }
            }
            return newUrl;
        }
    }
}
