// Stand-in for .NET's System.ServiceModel.Web.WebFaultException and WebFaultException<T>, which
// Mono's runtime System.ServiceModel.Web.dll lacks: a fault that carries the HTTP status code of
// the answer (and a detail). The reason is the status code's description, e.g. "Internal Server Error".
using System.Net;
using System.Web;

namespace System.ServiceModel.Web
{
	public class WebFaultException : FaultException
	{
		public WebFaultException(HttpStatusCode statusCode)
			: base(WebFaultReason.Describe(statusCode))
		{
			StatusCode = statusCode;
		}

		public HttpStatusCode StatusCode { get; }
	}

	public class WebFaultException<T> : FaultException<T>
	{
		public WebFaultException(T detail, HttpStatusCode statusCode)
			: base(detail, WebFaultReason.Describe(statusCode))
		{
			StatusCode = statusCode;
		}

		public HttpStatusCode StatusCode { get; }
	}

	internal static class WebFaultReason
	{
		internal static string Describe(HttpStatusCode statusCode)
		{
			string description = HttpWorkerRequest.GetStatusDescription((int)statusCode);
			return string.IsNullOrEmpty(description) ? statusCode.ToString() : description;
		}
	}
}
