/*
 * HTTP endpoints for spreadsheet import. One stores an uploaded workbook on disk for a pending
 * request, one forwards an upload to the backend API, and one builds an empty template workbook
 * from a scheme fetched from the API. Both upload endpoints accept only a request ID that parses
 * as a Guid and is already registered in RequestAccessManager, and that entry supplies the folder,
 * token or scheme. Every failure, including any exception, returns 400 Bad Request.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Results;
using Client.Components.Utilities;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Client.Controllers
{
    [Route("excel/import")]
    [ApiController]
    public class ExcelImportController : ControllerBase
    {
        [HttpPost("uretim/{requestID}")]
        public ActionResult ImportUretim(string requestID, IFormFile file)
        {
            try
            {
                // A non-Guid string, an unknown ID or an entry of another type falls through to
                // BadRequest.
                if (Guid.TryParse(requestID, out Guid id) && RequestAccessManager.ExcelRequestAccesses.TryGetValue(id, out var exprqaccess))
                {
                    if (exprqaccess is Components.Models.Objects.ExcelImportRequestAccessModel excelRequestAccess)
                    {
                        string folderPath = excelRequestAccess.GetExcelFolderPath();

                        // A missing folder is created. For an existing one, every file in the
                        // folder for excelRequestAccess.UserID is deleted first, so earlier
                        // uploads do not pile up.
                        if (!Directory.Exists(folderPath))
                            Directory.CreateDirectory(folderPath);
                        else
                        {
                            string[] currentFiles = Directory.GetFiles(Components.Models.Objects.ExcelImportRequestAccessModel.GetExcelFolderPath(excelRequestAccess.UserID));
                            foreach (var currentFile in currentFiles)
                            {
                                if (System.IO.File.Exists(currentFile))
                                    System.IO.File.Delete(currentFile);
                            }
                        }

                        // The name is the local time to seven fractional-second digits, a hyphen,
                        // the uploaded name reduced by Path.GetFileName, then a further ".xlsx".
                        string fileName = Path.Combine(folderPath, $"{DateTime.Now:dd-MM-yyyy HH-mm-ss-fffffff}-{Path.GetFileName(file.FileName)}.xlsx");

                        using (var fileStream = new FileStream(fileName, FileMode.OpenOrCreate))
                        {
                            file.CopyTo(fileStream);
                            fileStream.Flush();
                        }

                        return Ok();
                    }
                }

                return BadRequest();
            }
            catch
            {
                return BadRequest();
            }
        }

        /// <summary>
        /// Forwards the upload to excelimport/import as multipart field "file", using the
        /// requester's token. It stores the ICERIK of the API's result as the entry's jobId.
        /// </summary>
        [HttpPost("fromScheme/{requestID}")]
        public async Task<ActionResult> ImportStok(string requestID, IFormFile file)
        {
            try
            {
                if (Guid.TryParse(requestID, out Guid id) && RequestAccessManager.StokExcelRequestAccesses.TryGetValue(id, out var exprqaccess))
                {
                    if (exprqaccess is Components.Models.StokExcelImportRequestAccessModel excelRequestAccess && excelRequestAccess != null)
                    {
                        string tokenY = excelRequestAccess.UserToken;
                        var http = Utilities.ApiHelper.GetHttpClient(tokenY);
                        // A missing type becomes an empty query value and a missing scheme becomes
                        // 0, giving excelimport/import?type=&scheme=0.
                        string type = excelRequestAccess.type ?? string.Empty;
                        int scheme = excelRequestAccess.scheme ?? 0;
                        string url = $"excelimport/import?type={type}&scheme={scheme}";

                        using var form = new MultipartFormDataContent();
                        using var stream = file.OpenReadStream();

                        var fileContent = new StreamContent(stream);
                        fileContent.Headers.ContentType = new MediaTypeHeaderValue(file.ContentType);
                        form.Add(fileContent, "file", file.FileName);

                        var response = await http.PostAsync(url, form);
                        var content = await response.Content.ReadAsStringAsync();

                        // On success the API's raw body is returned unchanged, and jobId is null
                        // when that body holds no result. On failure the body is passed back
                        // inside the 400.
                        if (response.IsSuccessStatusCode)
                        {
                            var result = JsonConvert.DeserializeObject<ResultsModel<string>>(content);
                            excelRequestAccess.jobId = result?.ICERIK;
                            return Ok(content);
                        }
                        return BadRequest(content);
                    }
                }

                return BadRequest();
            }
            catch
            {
                return BadRequest();
            }
        }

        /// <summary>
        /// Builds a one-sheet template named after the scheme. Each detail with akpas 1, in sira
        /// order, becomes a bold, centred, bordered header "#"+adi in row 1, 20 wide.
        /// </summary>
        [HttpGet("sablon/{type}/{id}")]
        public async Task<ActionResult> GetSablon(string type, int id)
        {
            try
            {
                var http = Utilities.ApiHelper.GetHttpClient();
                var url = $"excelimport?type={type}&id={id}";

                var response = await http.GetAsync(url);
                var content = await response.Content.ReadAsStringAsync();

                if (response.IsSuccessStatusCode)
                {
                    var model = JsonConvert.DeserializeObject<ResultsModel<ExcelImportMasterModel>>(content)?.ICERIK;
                    if (model == null)
                        return BadRequest();


                    using var package = new ExcelPackage();
                    var ws = package.Workbook.Worksheets.Add(model.adi);

                    int columnIndex = 1;
                    // For example, active details "B" (sira 2) and "A" (sira 1) give "#A" in
                    // column A and "#B" in column B.
                    foreach (var detay in model.detay.Where(c => c.akpas == 1).OrderBy(c => c.sira))
                    {
                        var cell = ws.Cells[1, columnIndex];
                        cell.Value = "#" + detay.adi;
                        cell.Style.Font.Bold = true;
                        cell.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                        cell.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                        cell.Style.Border.BorderAround(OfficeOpenXml.Style.ExcelBorderStyle.Thin);

                        if (!string.IsNullOrEmpty(detay.renk))
                        {
                            // ColorTranslator.FromHtml takes forms such as "#FF0000" or a known
                            // colour name; anything it cannot parse is ignored and the header
                            // stays unfilled.
                            try
                            {
                                var color = ColorTranslator.FromHtml(detay.renk);
                                cell.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                                cell.Style.Fill.BackgroundColor.SetColor(color);
                            }
                            catch { }
                        }

                        ws.Column(columnIndex).Width = 20;
                        columnIndex++;
                    }

                    // After the loop columnIndex is one past the last header, so the filter spans
                    // exactly the header cells.
                    ws.Cells[1, 1, 1, columnIndex - 1].AutoFilter = true;

                    var stream = new MemoryStream(package.GetAsByteArray());
                    return File(stream, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", model.adi + "_Sablon.xlsx");
                }

                return BadRequest(content);
            }
            catch (Exception ex)
            {
                // Unlike the upload endpoints, this one returns the exception's message in the 400
                // body.
                return BadRequest(ex.Message);
            }
        }
    }
}
