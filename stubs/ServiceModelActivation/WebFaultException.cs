// Stand-in for .NET's System.ServiceModel.Web.WebFaultException<T>, which Mono's runtime
// System.ServiceModel.Web.dll lacks: a fault with a detail, whose reason is the description of the
// HTTP status code of the answer, e.g. "Internal Server Error".
using System.Net;
using System.Web;

namespace System.ServiceModel.Web
{
	public class WebFaultException<T> : FaultException<T>
	{
		public WebFaultException(T detail, HttpStatusCode statusCode)
			: base(detail, Describe(statusCode))
		{
		}

		private static string Describe(HttpStatusCode statusCode)
		{
			string description = HttpWorkerRequest.GetStatusDescription((int)statusCode);
			return string.IsNullOrEmpty(description) ? statusCode.ToString() : description;
		}
	}
}
