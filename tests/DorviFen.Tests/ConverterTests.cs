/*
 * Runs the parser executable from the test site's App_Data/Parser folder under mono and checks its
 * contract from the outside. A serialized DocumentDTO goes in as an XML file, and a CandidateDTO
 * comes out as an XML file. Failures show in the exit code, in standard output or in the output
 * file. The constructor makes a private temporary folder, Convert starts the process and waits for
 * it, and Dispose removes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using DorviFen.Common.DTO.Candidate;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Universal;
using Xunit;

namespace DorviFen.Tests
{
    /// <summary>
    /// The converter program 002 as the service runs it: mono DorviFen.Common.Parser.exe in.xml out.xml language,
    /// from the laid-out site's App_Data/Parser.
    /// </summary>
    [Collection("site")]
    public class ConverterTests : IDisposable
    {
        private readonly TestSite m_site;
        /// <summary>
        /// A fresh folder name per instance. xUnit builds a new instance for each test, so one
        /// test's in.xml and out.xml never meet another's.
        /// </summary>
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "dorvifen-converter-" + Guid.NewGuid().ToString("N"));

        public ConverterTests(TestSite site)
        {
            m_site = site;
            Directory.CreateDirectory(m_folder);
        }

        public void Dispose()
        {
            Directory.Delete(m_folder, true);
        }

        private int Convert(string arguments, out string output)
        {
            string exe = Path.Combine(m_site.SiteFolder, "App_Data", "Parser", "DorviFen.Common.Parser.exe");
            var start = new ProcessStartInfo("mono", "'" + exe + "' " + arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(start))
            {
                // Standard output is read to its end before waiting, so a full pipe buffer cannot
                // stall the child while the test waits on it.
                output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        private string PathOf(string name)
        {
            return Path.Combine(m_folder, name);
        }

        [Fact]
        public void ConvertsADocumentToACandidate()
        {
            // Both file types reuse the same in.xml and out.xml paths; each pass overwrites them.
            foreach (string fileName in new[] { "cv.txt", "cv.pdf" })
            {
                var document = new DocumentDTO { Module = DorviFenModule.Candidate, FileName = fileName,
                    File = TestFiles.Make(fileName, "Mr. Dennis Ritchie", "600 Mountain Avenue", "Murray Hill, NJ 07974", "dmr@example.com", "Phone: +1 908 582 3000") };
                using (var writer = new StreamWriter(PathOf("in.xml")))
                {
                    new XmlSerializer(typeof(DocumentDTO)).Serialize(writer, document);
                }

                string output;
                // Three arguments: input path, output path and language. Exit code 0 means the
                // document was parsed and the candidate was written.
                Assert.Equal(0, Convert(PathOf("in.xml") + " " + PathOf("out.xml") + " US", out output));
                CandidateDTO candidate;
                using (var reader = new StreamReader(PathOf("out.xml")))
                {
                    candidate = (CandidateDTO)new XmlSerializer(typeof(CandidateDTO)).Deserialize(reader);
                }
                // The salutation is dropped from the first name. The 'city, state zip' line is
                // split so that the state code ends up in neither City nor Zip.
                Assert.Equal("Dennis", candidate.Firstname);
                Assert.Equal("Ritchie", candidate.Lastname);
                Assert.Equal("Murray Hill", candidate.City);
                Assert.Equal("07974", candidate.Zip);
                Assert.Equal("dmr@example.com", candidate.EmailOne);
            }
        }

        [Fact]
        public void BadInputWritesTheErrorAndExitsMinusOne()
        {
            File.WriteAllText(PathOf("in.xml"), "not xml");
            string output;
            // The converter's -1 reads as 255 because exit codes are taken as one unsigned byte on
            // Unix-like systems. The error text goes into the output file and starts with the
            // message XmlSerializer raises for unreadable input.
            Assert.Equal(255, Convert(PathOf("in.xml") + " " + PathOf("out.xml") + " US", out output));
            Assert.StartsWith("There is an error in XML document", File.ReadAllText(PathOf("out.xml")));
        }

        [Fact]
        public void WrongArgumentCountAnswersTheMessageAndMinusOne()
        {
            string output;
            // Only two arguments, so the usage message goes to standard output. Because the folder
            // is new for this test, a missing out.xml proves nothing was written.
            Assert.Equal(255, Convert(PathOf("in.xml") + " " + PathOf("out.xml"), out output));
            Assert.Equal("Wrong number of arguments. You need to specify input, output path and language.", output.Trim());
            Assert.False(File.Exists(PathOf("out.xml")));
        }
    }
}
