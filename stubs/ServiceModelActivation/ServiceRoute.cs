// Stand-in for .NET's System.ServiceModel.Activation.ServiceRoute, which Mono's runtime
// System.ServiceModel.Activation.dll lacks. It only keeps the route prefix, the host factory and
// the service type, for the host program that opens a ServiceHost per route; it takes part in no
// ASP.NET URL routing (GetRouteData and GetVirtualPath answer null).
using System;
using System.ServiceModel.Activation;
using System.Web;
using System.Web.Routing;

namespace System.ServiceModel.Activation
{
	public class ServiceRoute : RouteBase
	{
		public ServiceRoute(string routePrefix, ServiceHostFactoryBase serviceHostFactory, Type serviceType)
		{
			RoutePrefix = routePrefix;
			ServiceHostFactory = serviceHostFactory;
			ServiceType = serviceType;
		}

		public string RoutePrefix { get; }

		public ServiceHostFactoryBase ServiceHostFactory { get; }

		public Type ServiceType { get; }

		public override RouteData GetRouteData(HttpContextBase httpContext)
		{
			return null;
		}

		public override VirtualPathData GetVirtualPath(RequestContext requestContext, RouteValueDictionary values)
		{
			return null;
		}
	}
}
