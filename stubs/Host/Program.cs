// Stand-in for IIS/WCF hosting: starts the web services of a service folder (Web.config and bin/)
// in an ASP.NET application domain and serves each ServiceRoute at http://127.0.0.1:<port>/<Route>/
// until the process is ended.
//   mono DorviFen.Host.exe <siteFolder> [port]      (port 8080 unless given)
// The folder's bin/ must hold DorviFen.Host.exe as well (layout-site.sh puts it there), so that the
// application domain finds the SiteRunner class.
using System;
using System.IO;
using System.Threading;
using System.Web.Hosting;

namespace DorviFen.Host
{
	public static class Program
	{
		private const int DefaultPort = 8080;

		public static int Main(string[] args)
		{
			int port = DefaultPort;
			if (args.Length < 1 || args.Length > 2 || (args.Length == 2 && !int.TryParse(args[1], out port)))
			{
				Console.Error.WriteLine("usage: mono DorviFen.Host.exe <siteFolder> [port]");
				return 1;
			}

			string site = Path.GetFullPath(args[0]);
			var runner = (SiteRunner)ApplicationHost.CreateApplicationHost(typeof(SiteRunner), "/", site);
			foreach (string line in runner.Start(port))
			{
				Console.WriteLine(line);
			}

			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}
}
