using System.Linq;
using System.IO;

namespace DorviFen.Server.Service.License.Files
{
    /// <summary>
    /// Represents a module describing the DorviFen File
    /// The DorviFen (SIP_xxxxxx.SIP) files are plain text files.
    /// </summary>
    class SIPFiles
    {
        /// <summary>
        /// Writes plain text to the file
        /// </summary>
        /// <param name="aFileName">System path to the SIP file.</param>
        /// <param name="aText">text of file</param>
        public static void WriteTextToFile(string aFileName, string aText)
        {
            TextWriter writer = new StreamWriter(aFileName);
            try
            {
                writer.WriteLine(aText);
            }
            finally
            {
                writer.Close();
            }
        }

        /// <summary>
        /// Reads text from existing file
        /// </summary>
        /// <param name="aFileName">System path to the SIP file.</param>
        public static string ReadTextFromFile(string aFileName)
        {
            string text = "";

            TextReader reader = new StreamReader(aFileName);
            try
            {
                text = reader.ReadToEnd();
            }
            finally
            {
                reader.Close();
            }

            return text;
        }
    }
}
