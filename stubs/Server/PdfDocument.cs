// Stand-in for the app's web service: the order documents R.ashx writes, as a one-page PDF of
// plain text lines.
namespace Server
{
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Writes a minimal one-page PDF.
    /// </summary>
    public static class PdfDocument
    {
        public static byte[] Write(IEnumerable<string> lines)
        {
            var content = new StringBuilder("BT /F1 11 Tf 50 800 Td 14 TL\n");
            foreach (string line in lines)
            {
                content.Append("(" + line.Replace("\\", "/").Replace("(", "[").Replace(")", "]") + ") Tj T*\n");
            }
            content.Append("ET");
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                "<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>"
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 " + (objects.Length + 1) + "\n0000000000 65535 f \n");
            foreach (int offset in offsets)
            {
                pdf.Append(offset.ToString("D10") + " 00000 n \n");
            }
            pdf.Append("trailer\n<< /Size " + (objects.Length + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            return Encoding.GetEncoding("ISO-8859-1").GetBytes(pdf.ToString());
        }
    }
}
