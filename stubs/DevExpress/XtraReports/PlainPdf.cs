// Stand-in for DevExpress, written from the callers: writes text lines as a plain PDF (Helvetica, A4 pages).
using System.Text;

namespace DevExpress.XtraReports.UI
{
    /// <summary>
    /// Draws no report layout, unlike the XtraReports PDF export: each string becomes one 9-point
    /// Helvetica line, 60 lines to an A4 page, and characters beyond Latin-1 print as '?', with six
    /// Turkish letters turned into plain ASCII.
    /// </summary>
    internal static class PlainPdf
    {
        const int LinesPerPage = 60;

        public static byte[] Write(IReadOnlyList<string> lines)
        {
            var pages = lines.Chunk(LinesPerPage).ToList();
            if (pages.Count == 0) pages.Add(Array.Empty<string>());
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                null,
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
            };
            var kids = new List<int>();
            foreach (var page in pages)
            {
                var content = new StringBuilder("BT /F1 9 Tf 36 806 Td 12 TL\n");
                foreach (var line in page) content.Append('(').Append(Escape(line)).Append(") Tj T*\n");
                content.Append("ET");
                objects.Add($"<< /Length {Encoding.Latin1.GetByteCount(content.ToString())} >>\nstream\n{content}\nendstream");
                var contentId = objects.Count;
                objects.Add($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents {contentId} 0 R >>");
                kids.Add(objects.Count);
            }
            objects[1] = $"<< /Type /Pages /Kids [{string.Join(" ", kids.Select(k => k + " 0 R"))}] /Count {kids.Count} >>";

            using var ms = new MemoryStream();
            void Put(string s) { var b = Encoding.Latin1.GetBytes(s); ms.Write(b, 0, b.Length); }
            Put("%PDF-1.4\n");
            var offsets = new List<long>();
            for (var i = 0; i < objects.Count; i++)
            {
                offsets.Add(ms.Position);
                Put($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            }
            var xref = ms.Position;
            Put($"xref\n0 {objects.Count + 1}\n0000000000 65535 f \n");
            foreach (var o in offsets) Put($"{o:D10} 00000 n \n");
            Put($"trailer\n<< /Size {objects.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            return ms.ToArray();
        }

        static string Escape(string text)
        {
            var sb = new StringBuilder();
            foreach (var c in text ?? "")
            {
                var ch = c switch { 'ı' => 'i', 'İ' => 'I', 'ş' => 's', 'Ş' => 'S', 'ğ' => 'g', 'Ğ' => 'G', _ => c };
                if (ch is '(' or ')' or '\\') sb.Append('\\');
                sb.Append(ch > 255 ? '?' : ch);
            }
            return sb.ToString();
        }
    }
}
