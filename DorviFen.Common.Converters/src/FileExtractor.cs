namespace DorviFen.Common.Converters
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Compression;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Xml;
    using DorviFen.Common.Converters.Resources;
    using DorviFen.Common.DTO.Universal;
    using HtmlAgilityPack;
    using RtfPipe;
    using UglyToad.PdfPig;
    using UglyToad.PdfPig.Content;
    using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;

    /// <summary>
    /// Extracts the plain text of a document: plain text files, Word documents (.docx), PDF, HTML and RTF.
    /// Lines end with "\r\n".
    /// </summary>
    public class FileExtractor
    {
        /// <summary>
        /// The WordprocessingML namespace of the .docx body.
        /// </summary>
        private const string WordNamespace = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

        /// <summary>
        /// The HTML elements whose end ends a line of the text.
        /// </summary>
        private static readonly HashSet<string> HtmlLineElements = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "br", "p", "div", "li", "tr", "h1", "h2", "h3", "h4", "h5", "h6", "address", "blockquote", "pre", "dt", "dd", "table", "ul", "ol"
        };

        /// <summary>
        /// Extracts the text of the specified file.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <returns>The text of the file.</returns>
        /// <exception cref="NotSupportedException">Is thrown when the file's format is not supported.</exception>
        public string ExtractText(DocumentDTO file)
        {
            string extension = Path.GetExtension(file.FileName ?? string.Empty).ToLowerInvariant();
            byte[] content = file.File ?? new byte[0];

            if (extension == ".txt" || extension == ".text")
            {
                using (var reader = new StreamReader(new MemoryStream(content), Encoding.UTF8, true))
                {
                    return EndLines(reader.ReadToEnd());
                }
            }

            if (extension == ".docx")
            {
                return this.ExtractWordText(content);
            }

            if (extension == ".pdf")
            {
                var text = new StringBuilder();
                using (PdfDocument document = PdfDocument.Open(content))
                {
                    foreach (Page page in document.GetPages())
                    {
                        text.Append(EndLines(ContentOrderTextExtractor.GetText(page))).Append("\r\n");
                    }
                }

                return text.ToString();
            }

            if (extension == ".html" || extension == ".htm")
            {
                var document = new HtmlDocument();
                document.Load(new MemoryStream(content), true);
                return ExtractHtmlText(document);
            }

            if (extension == ".rtf")
            {
                var document = new HtmlDocument();
                document.LoadHtml(Rtf.ToHtml(new MemoryStream(content)));
                return ExtractHtmlText(document);
            }

            throw new NotSupportedException(Messages.SIPDocExtractionFailedMessage);
        }

        /// <summary>
        /// Reads the text runs of word/document.xml: a paragraph or a break ends a line, a tab stays a tab.
        /// </summary>
        /// <param name="content">The .docx file.</param>
        /// <returns>The text of the document.</returns>
        private string ExtractWordText(byte[] content)
        {
            var text = new StringBuilder();
            using (var archive = new ZipArchive(new MemoryStream(content), ZipArchiveMode.Read))
            {
                ZipArchiveEntry body = archive.GetEntry("word/document.xml");
                if (body == null)
                {
                    throw new NotSupportedException(Messages.SIPDocExtractionFailedMessage);
                }

                using (XmlReader reader = XmlReader.Create(body.Open()))
                {
                    while (reader.Read())
                    {
                        if (reader.NamespaceURI != WordNamespace)
                        {
                            continue;
                        }

                        if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "t")
                        {
                            // ReadString stops on the end tag, so that the loop's Read() reaches the node after it.
                            text.Append(reader.ReadString());
                        }
                        else if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "tab")
                        {
                            text.Append('\t');
                        }
                        else if ((reader.NodeType == XmlNodeType.Element && reader.LocalName == "br") || (reader.NodeType == XmlNodeType.EndElement && reader.LocalName == "p"))
                        {
                            text.Append("\r\n");
                        }
                    }
                }
            }

            return text.ToString();
        }

        /// <summary>
        /// Ends every line of the text with "\r\n" instead of a lone "\n".
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>The text with "\r\n" line ends.</returns>
        private static string EndLines(string text)
        {
            return Regex.Replace(text, "\r?\n", "\r\n");
        }

        /// <summary>
        /// The text of an HTML document: white space as the browser shows it, the end of a block element ends a line.
        /// </summary>
        /// <param name="document">The HTML document.</param>
        /// <returns>The text of the document.</returns>
        private static string ExtractHtmlText(HtmlDocument document)
        {
            var text = new StringBuilder();
            AppendHtmlText(document.DocumentNode, text);
            return EndLines(Regex.Replace(text.ToString(), " *\n *", "\n").Trim('\n', ' '));
        }

        /// <summary>
        /// Appends the text of the node and its children; the head, a script or a style element shows none.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="text">The text so far.</param>
        private static void AppendHtmlText(HtmlNode node, StringBuilder text)
        {
            if (node.NodeType == HtmlNodeType.Text)
            {
                text.Append(Regex.Replace(HtmlEntity.DeEntitize(((HtmlTextNode)node).Text), "\\s+", " "));
                return;
            }

            if (node.Name == "head" || node.Name == "script" || node.Name == "style")
            {
                return;
            }

            foreach (HtmlNode child in node.ChildNodes)
            {
                AppendHtmlText(child, text);
            }

            if (HtmlLineElements.Contains(node.Name))
            {
                text.Append('\n');
            }
        }
    }
}
