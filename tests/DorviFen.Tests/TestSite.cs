using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Web.Hosting;
using DorviFen.Common.DTO.Candidate;
using Xunit;

namespace DorviFen.Tests
{
    /// <summary>
    /// The program as it runs: the service folder laid out by stubs/Host/layout-site.sh, started by the
    /// host's classes in an ASP.NET application domain of this process, on a free port of 127.0.0.1.
    /// Tokens are issued behind the licence check, in that domain (TestSiteRunner.CreateTokenHeader).
    /// </summary>
    public class TestSite : IDisposable
    {
        public TestSite()
        {
            RepositoryRoot = FindRepositoryRoot();
            SiteFolder = Path.Combine(Path.GetTempPath(), "dorvifen-test-site-" + Guid.NewGuid().ToString("N"));
            Run("bash", Quote(Path.Combine(RepositoryRoot, "stubs/Host/layout-site.sh")) + " " + Quote(SiteFolder));

            // The application domain loads the test's runner class and what it uses from the site's bin.
            string testBin = Path.GetDirectoryName(typeof(TestSite).Assembly.Location);
            foreach (string file in Directory.GetFiles(testBin, "*.dll"))
            {
                string target = Path.Combine(SiteFolder, "bin", Path.GetFileName(file));
                if (!File.Exists(target))
                {
                    File.Copy(file, target);
                }
            }

            Port = FreePort();
            Runner = (TestSiteRunner)ApplicationHost.CreateApplicationHost(typeof(TestSiteRunner), "/", SiteFolder);
            Runner.Start(Port);
            BaseAddress = "http://127.0.0.1:" + Port + "/";
            Admin = new Api(BaseAddress, Runner.CreateTokenHeader("ADMIN", "admin", "dbo", "DORVIFEN-API-TEST"));
        }

        public string RepositoryRoot { get; private set; }

        public string SiteFolder { get; private set; }

        public int Port { get; private set; }

        public string BaseAddress { get; private set; }

        public TestSiteRunner Runner { get; private set; }

        /// <summary>
        /// Calls with a token of the seeded administrator.
        /// </summary>
        public Api Admin { get; private set; }

        /// <summary>
        /// A candidate (first name Sam) made by the administrator; answers its id.
        /// </summary>
        public int NewCandidate(string lastname)
        {
            return Admin.Post<int>("Candidate/", new CandidateExtendedDTO { Firstname = "Sam", Lastname = lastname });
        }

        /// <summary>
        /// Calls with a token of another seeded user.
        /// </summary>
        public Api As(string user, string password)
        {
            return new Api(BaseAddress, Runner.CreateTokenHeader(user, password, "dbo", "DORVIFEN-API-TEST"));
        }

        /// <summary>
        /// Calls with the given Authorization header (or none).
        /// </summary>
        public Api WithHeader(string authorization)
        {
            return new Api(BaseAddress, authorization);
        }

        public void Dispose()
        {
            Directory.Delete(SiteFolder, true);
        }

        private static string FindRepositoryRoot()
        {
            string folder = Path.GetDirectoryName(typeof(TestSite).Assembly.Location);
            while (folder != null && !File.Exists(Path.Combine(folder, "DorviFen.slnx")))
            {
                folder = Path.GetDirectoryName(folder);
            }
            if (folder == null)
            {
                throw new InvalidOperationException("The tests run from inside the repository's build output.");
            }
            return folder;
        }

        public static string Run(string program, string arguments)
        {
            var start = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException(program + " " + arguments + " failed: " + output);
                }
                return output;
            }
        }

        private static string Quote(string path)
        {
            return "'" + path + "'";
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<TestSite>
    {
    }
}
