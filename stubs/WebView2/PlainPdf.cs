// Part of the stand-in for Microsoft.Web.WebView2 (see Core.cs): the shown text written as the
// plainest valid PDF: A4 pages of Courier lines (long lines wrapped), characters outside Latin-1
// written as '?'.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.Web.WebView2.Core
{
    internal static class PlainPdf
    {
        private const int LinesPerPage = 64;
        private const int CharsPerLine = 90;

        public static void Write(string path, IEnumerable<string> lines)
        {
            var wrapped = new List<string>();
            foreach (string line in lines)
            {
                string rest = line.Replace("\t", "    ").TrimEnd('\r');
                do
                {
                    wrapped.Add(rest.Length > CharsPerLine ? rest.Substring(0, CharsPerLine) : rest);
                    rest = rest.Length > CharsPerLine ? rest.Substring(CharsPerLine) : string.Empty;
                }
                while (rest.Length > 0);
            }

            var pages = new List<string>();
            for (int first = 0; first == 0 || first < wrapped.Count; first += LinesPerPage)
            {
                var content = new StringBuilder("BT /F1 9 Tf 12 TL 40 800 Td\n");
                for (int i = first; i < first + LinesPerPage && i < wrapped.Count; i++)
                {
                    content.Append('(').Append(Escape(wrapped[i])).Append(") Tj T*\n");
                }
                content.Append("ET");
                pages.Add(content.ToString());
            }

            // Objects: 1 catalog, 2 page tree, 3 font, then a page and its content stream per page.
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                null,
                "<< /Type /Font /Subtype /Type1 /BaseFont /Courier /Encoding /WinAnsiEncoding >>"
            };
            var kids = new StringBuilder();
            foreach (string content in pages)
            {
                int pageNumber = objects.Count + 1;
                kids.Append(pageNumber).Append(" 0 R ");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (pageNumber + 1) + " 0 R >>");
                objects.Add("<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream");
            }
            objects[1] = "<< /Type /Pages /Kids [" + kids.ToString().Trim() + "] /Count " + pages.Count + " >>";

            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets)
            {
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            }
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");

            // Every character is one byte (Escape keeps Latin-1 only), so lengths and offsets count bytes.
            byte[] bytes = new byte[pdf.Length];
            for (int i = 0; i < pdf.Length; i++)
            {
                bytes[i] = (byte)pdf[i];
            }
            File.WriteAllBytes(path, bytes);
        }

        private static string Escape(string line)
        {
            var escaped = new StringBuilder();
            foreach (char ch in line)
            {
                if (ch == '\\' || ch == '(' || ch == ')')
                {
                    escaped.Append('\\').Append(ch);
                }
                else
                {
                    escaped.Append(ch < ' ' || ch > '\xff' ? '?' : ch);
                }
            }
            return escaped.ToString();
        }
    }
}
