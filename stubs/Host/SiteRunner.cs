// Stand-in for IIS/WCF hosting: runs inside the ASP.NET application domain of the service folder.
// It starts the application as ASP.NET does (Global.Application_Start) and opens each ServiceRoute
// that Global registered as the ServiceHost made by the route's own factory.
extern alias stubs;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Description;
using System.Web;
using System.Web.Hosting;
using System.Web.Routing;
using ServiceRoute = stubs::System.ServiceModel.Activation.ServiceRoute;

namespace DorviFen.Host
{
	public class SiteRunner : MarshalByRefObject
	{
		private readonly List<ServiceHost> m_hosts = new List<ServiceHost>();

		public override object InitializeLifetimeService()
		{
			return null;
		}

		/// <summary>
		/// Runs Application_Start and opens every ServiceRoute at http://127.0.0.1:port/Route/; returns one line per route.
		/// </summary>
		public string[] Start(int port)
		{
			try
			{
				RunApplicationStart();
				return RouteTable.Routes.OfType<ServiceRoute>().Select(route => Open(route, port)).ToArray();
			}
			catch (Exception ex)
			{
				// Written here, in the application domain: the exception itself may not cross to the caller's domain.
				Console.Error.WriteLine(ex);
				throw new InvalidOperationException("The site did not start: " + ex.Message);
			}
		}

		private string Open(ServiceRoute route, int port)
		{
			var address = new Uri(string.Format("http://127.0.0.1:{0}/{1}/", port, route.RoutePrefix));

			// Mono's public CreateServiceHost(string, Uri[]) is not implemented: the protected one is called.
			MethodInfo create = typeof(ServiceHostFactory).GetMethod("CreateServiceHost",
				BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(Type), typeof(Uri[]) }, null);
			var host = (ServiceHost)Invoke(create, route.ServiceHostFactory, route.ServiceType, new[] { address });

			// Full WCF adds the behavior attributes of the service class to its description; Mono adds only
			// ServiceBehaviorAttribute. Mono's own AspNetCompatibilityRequirementsAttribute is not implemented
			// (it throws), so only attributes from outside System.ServiceModel are added.
			foreach (IServiceBehavior behavior in route.ServiceType.GetCustomAttributes(typeof(IServiceBehavior), true))
			{
				if (behavior.GetType().Assembly != typeof(ServiceHost).Assembly && !host.Description.Behaviors.Contains(behavior.GetType()))
				{
					host.Description.Behaviors.Add(behavior);
				}
			}
			host.Description.Behaviors.Add(new AuthorizationBehavior());
			host.Description.Behaviors.Add(new RequestEncodingBehavior());

			host.Open();
			m_hosts.Add(host);
			return string.Format("{0} -> {1}", address, route.ServiceType.FullName);
		}

		/// <summary>
		/// Finds the application class (the HttpApplication in bin/) and calls its Application_Start as ASP.NET does.
		/// </summary>
		private static void RunApplicationStart()
		{
			string bin = Path.Combine(HostingEnvironment.ApplicationPhysicalPath, "bin");
			Type global = null;
			foreach (string file in Directory.GetFiles(bin, "*.dll").OrderBy(f => f, StringComparer.Ordinal))
			{
				Type[] types;
				try
				{
					types = Assembly.Load(AssemblyName.GetAssemblyName(file)).GetTypes();
				}
				catch (Exception)
				{
					continue;
				}
				global = global ?? types.FirstOrDefault(t => typeof(HttpApplication).IsAssignableFrom(t) && !t.IsAbstract);
			}
			if (global == null)
			{
				throw new InvalidOperationException("No HttpApplication class in " + bin);
			}

			MethodInfo start = global.GetMethod("Application_Start", BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
			if (start == null)
			{
				return;
			}
			object application = Activator.CreateInstance(global);
			Invoke(start, start.IsStatic ? null : application, start.GetParameters().Length == 0 ? null : new object[] { application, EventArgs.Empty });
		}

		private static object Invoke(MethodInfo method, object target, params object[] arguments)
		{
			try
			{
				return method.Invoke(target, arguments);
			}
			catch (TargetInvocationException ex)
			{
				ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
				throw;
			}
		}
	}
}
