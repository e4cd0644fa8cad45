// Stand-in for ELMAH's Elmah.ErrorSignal (error logging modules for ASP.NET), which is not served
// here. Raise writes the error, with the URL of the current request, to the trace log
// (System.Diagnostics.Trace).
using System;
using System.Diagnostics;
using System.Web;

namespace Elmah
{
	public sealed class ErrorSignal
	{
		private readonly HttpContext m_context;

		private ErrorSignal(HttpContext context)
		{
			m_context = context;
		}

		/// <summary>
		/// The signal for the current HTTP context (there may be none).
		/// </summary>
		public static ErrorSignal FromCurrentContext()
		{
			return new ErrorSignal(HttpContext.Current);
		}

		public void Raise(Exception e)
		{
			string url = m_context == null ? null : m_context.Request.RawUrl;
			Trace.TraceError("{0:yyyy-MM-dd HH:mm:ss.fff} {1}{2}",
				DateTime.Now, url == null ? string.Empty : url + ": ", e);
		}
	}
}
