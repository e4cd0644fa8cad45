using System.IO;
using System.IO.Compression;
using System.Text;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;

namespace DorviFen.Tests
{
    /// <summary>
    /// Documents of each kind the text extraction reads, made from lines of text.
    /// </summary>
    public static class TestFiles
    {
        /// <summary>
        /// The file of the kind the name's extension says (.txt with "\n" line ends, .pdf, .docx, .html, .rtf), holding the lines.
        /// </summary>
        public static byte[] Make(string fileName, params string[] lines)
        {
            switch (Path.GetExtension(fileName))
            {
                case ".pdf":
                    return Pdf(lines);
                case ".docx":
                    // Each line after a break in one run: the text of a run goes on after its <w:br/>.
                    return Docx("<w:p><w:r><w:t>" + string.Join("</w:t><w:br/><w:t>", lines) + "</w:t></w:r></w:p>");
                case ".html":
                    return Encoding.UTF8.GetBytes("<html><head><title>CV</title><style>p { color: red; }</style></head><body><p>" +
                        string.Join("</p>\n  <div>", lines) + "</div></body></html>");
                case ".rtf":
                    return Encoding.ASCII.GetBytes(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs24 " + string.Join(@"\par ", lines) + @"\par}");
                default:
                    return Encoding.UTF8.GetBytes(string.Join("\n", lines));
            }
        }

        private static byte[] Pdf(string[] lines)
        {
            var builder = new PdfDocumentBuilder();
            PdfPageBuilder page = builder.AddPage(PageSize.A4);
            PdfDocumentBuilder.AddedFont font = builder.AddStandard14Font(Standard14Font.Helvetica);
            for (int i = 0; i < lines.Length; i++)
            {
                page.AddText(lines[i], 12, new PdfPoint(50, 780 - 20 * i), font);
            }
            return builder.Build();
        }

        private static byte[] Docx(string body)
        {
            var file = new MemoryStream();
            using (var archive = new ZipArchive(file, ZipArchiveMode.Create))
            using (var writer = new StreamWriter(archive.CreateEntry("word/document.xml").Open()))
            {
                writer.Write("<w:document xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><w:body>" + body + "</w:body></w:document>");
            }
            return file.ToArray();
        }
    }
}
