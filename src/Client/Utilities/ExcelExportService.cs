/*
 * Builds an .xlsx workbook from in-memory rows and returns its bytes. Each overload makes one
 * sheet named "Sheet1", writes headers in row 1 and one list item per row from row 2, stores every
 * cell as the value's ToString() text with null written as an empty string, then saves to a
 * MemoryStream and returns the copied bytes. The generic overloads take their columns from T's
 * public properties by reflection. The dictionary overload takes its columns from
 * ExcelHeaderColumns entries, which the third overload also uses to rename and hide properties.
 */
using ClosedXML.Excel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Client.Utilities
{
    public static class ExcelExportService
    {
        /// <summary>
        /// Header text is each property's own name. Column order is whatever GetProperties returns,
        /// which reflection does not promise to match declaration order. An empty list yields a
        /// sheet holding only the header row.
        /// </summary>
        public static byte[] ExportToExcel<T>(List<T> data)
        {
            using (var workbook = new XLWorkbook())
            {
                var worksheet = workbook.Worksheets.Add("Sheet1");

                // Başlıkları al
                var properties = typeof(T).GetProperties();
                for (int i = 0; i < properties.Length; i++)
                {
                    worksheet.Cell(1, i + 1).Value = properties[i].Name;
                }

                // Verileri ekle
                for (int i = 0; i < data.Count; i++)
                {
                    var row = data[i];
                    for (int j = 0; j < properties.Length; j++)
                    {
                        var value = properties[j].GetValue(row);
                        // List item i goes to sheet row i + 2 because row 1 holds headers; values
                        // are written as text, so numbers and dates keep no cell type.
                        worksheet.Cell(i + 2, j + 1).Value = value?.ToString() ?? "";
                    }
                }
                using var stream = new MemoryStream();
                workbook.SaveAs(stream);
                // Excel dosyasını MemoryStream olarak oluştur
                return stream.ToArray();
            }
        }
        /// <summary>
        /// Same as the first overload, except a property whose name is a key in headers gets the
        /// mapped text as its header; matching uses the dictionary's own comparer, and keys naming
        /// no property are ignored.
        /// </summary>
        public static byte[] ExportToExcel<T>(List<T> data, Dictionary<string, string> headers)
        {
            using (var workbook = new XLWorkbook())
            {
                var worksheet = workbook.Worksheets.Add("Sheet1");

                // Başlıkları al
                var properties = typeof(T).GetProperties();
                for (int i = 0; i < properties.Length; i++)
                {
                    var column = properties[i].Name;
                    if (headers.ContainsKey(column))
                        column = headers[column];

                    worksheet.Cell(1, i + 1).Value = column;
                }

                // Verileri ekle
                for (int i = 0; i < data.Count; i++)
                {
                    var row = data[i];
                    for (int j = 0; j < properties.Length; j++)
                    {
                        var value = properties[j].GetValue(row);
                        worksheet.Cell(i + 2, j + 1).Value = value?.ToString() ?? "";
                    }
                }
                using var stream = new MemoryStream();
                workbook.SaveAs(stream);
                // Excel dosyasını MemoryStream olarak oluştur
                return stream.ToArray();
            }
        }
        /// <summary>
        /// Properties with no matching entry keep their name and stay visible. Column order follows
        /// T's properties, not the order of headers.
        /// </summary>
        public static byte[] ExportToExcel<T>(List<T> data, IEnumerable<ExcelHeaderColumns> headers)
        {
            using (var workbook = new XLWorkbook())
            {
                var worksheet = workbook.Worksheets.Add("Sheet1");

                // Başlıkları al
                var properties = typeof(T).GetProperties();
                var writedControl = new List<PropertyInfo>();

                // Counts written header columns, so visible headers pack to the left with no gaps
                // where hidden ones were skipped.
                var coll = 0;
                // Başlıkları yaz
                for (int i = 0; i < properties.Length; i++)
                {
                    var column = properties[i].Name;
                    // If several entries share a column_name, the display name comes from the
                    // first of them, while any one of them marked not visible hides the property.
                    if (headers.Any(l => l.column_name == properties[i].Name))
                        column = headers.First(l => l.column_name == column).display_name;

                    if (headers.Any(l => l.column_name == properties[i].Name && l.visible == false))
                    {
                        //görünür olmayanlar excele yazılmıyor.
                        writedControl.Add(properties[i]);
                        continue;
                    }

                    worksheet.Cell(1, coll + 1).Value = column;
                    coll++;
                }

                // Verileri ekle
                for (int i = 0; i < data.Count; i++)
                {
                    // Counts the hidden properties met so far in this row; subtracting it from j
                    // keeps data under the packed headers. Example: with properties A, B, C and B
                    // hidden, C has j = 2 and skip 1, so it goes to column 2 + 1 - 1 = 2.
                    var skipProperties = 0;

                    var row = data[i];
                    for (int j = 0; j < properties.Length; j++)
                    {
                        // Görünür olmayanları atla
                        if (writedControl.Contains(properties[j]))
                        {
                            skipProperties++;
                            continue;
                        }

                        var value = properties[j].GetValue(row);
                        worksheet.Cell(i + 2, j + 1 - skipProperties).Value = value?.ToString() ?? "";
                    }
                }
                using var stream = new MemoryStream();
                workbook.SaveAs(stream);
                // Excel dosyasını MemoryStream olarak oluştur
                return stream.ToArray();
            }
        }
        /// <summary>
        /// Exports rows held as dictionaries, taking both the column set and the column order from
        /// the visible headers rather than from a type.
        /// </summary>
        public static byte[] ExportToExcel(List<Dictionary<string, object>> data, List<ExcelHeaderColumns> headers)
        {
            using (var workbook = new XLWorkbook())
            {
                var worksheet = workbook.Worksheets.Add("Sheet1");

                // Sadece visible olanlar
                var visibleHeaders = headers.Where(h => h.visible).ToList();

                // 1) Ekran görünen isimlerle başlıklar
                for (int i = 0; i < visibleHeaders.Count; i++)
                {
                    // A null display_name falls back to column_name as the header text.
                    worksheet.Cell(1, i + 1).Value =
                        visibleHeaders[i].display_name ?? visibleHeaders[i].column_name;
                    worksheet.Cell(1, i + 1).Style.Font.Bold = true;
                }

                // 2) Verileri yaz
                for (int i = 0; i < data.Count; i++)
                {
                    var rowData = data[i];

                    for (int j = 0; j < visibleHeaders.Count; j++)
                    {
                        var colName = visibleHeaders[j].column_name;

                        // A row missing a key gets an empty cell, so every row has one cell per
                        // visible header; dictionary keys with no header are not exported.
                        if (rowData.TryGetValue(colName, out object value))
                        {
                            worksheet.Cell(i + 2, j + 1).Value = value?.ToString() ?? "";
                        }
                        else
                        {
                            worksheet.Cell(i + 2, j + 1).Value = "";
                        }
                    }
                }

                // 3) Kolonları otomatik genişlet
                worksheet.Columns().AdjustToContents();

                using var ms = new MemoryStream();
                workbook.SaveAs(ms);
                return ms.ToArray();
            }
        }
    }

    /// <summary>
    /// Describes one export column: column_name is matched against property names or dictionary
    /// keys, and display_name is the header text. Because visible defaults to true, only entries
    /// that set it to false are hidden.
    /// </summary>
    public class ExcelHeaderColumns
    {
        public string column_name { get; set; }
        public string display_name { get; set; }

        public bool visible { get; set; } = true;
    }
}
