namespace DorviFen.Common.Converters
{
    using System;
    using System.IO;
    using System.IO.Compression;
    using System.Text;
    using System.Xml;
    using DorviFen.Common.Converters.Resources;
    using DorviFen.Common.DTO.Universal;

    /// <summary>
    /// Extracts the plain text of a document: plain text files and Word documents (.docx).
    /// </summary>
    public class FileExtractor
    {
        /// <summary>
        /// The WordprocessingML namespace of the .docx body.
        /// </summary>
        private const string WordNamespace = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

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
                    return reader.ReadToEnd();
                }
            }

            if (extension == ".docx")
            {
                return this.ExtractWordText(content);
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
                            text.Append(reader.ReadElementContentAsString());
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
    }
}
