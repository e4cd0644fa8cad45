// Stand-in for the template precedence of full WCF's UriTemplateTable, which Mono's
// WebHttpDispatchOperationSelector lacks (it takes the first declared template that matches): of the
// templates of the request's method that match, a literal path segment goes before a variable one
// ("Project?sortField=..." before "{id}"), and of templates with the same path the one whose query
// variables the request gives goes first ("X/{id}?sortField=..." for a list, "X/{id}" for one record).
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using System.Web;

namespace DorviFen.Host
{
	internal class TemplateSelectionBehavior : IEndpointBehavior
	{
		public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection parameters)
		{
		}

		public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
		{
		}

		public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
		{
			DispatchRuntime runtime = endpointDispatcher.DispatchRuntime;
			runtime.OperationSelector = new TemplateOperationSelector(endpoint, runtime.OperationSelector);
		}

		public void Validate(ServiceEndpoint endpoint)
		{
		}
	}

	internal class TemplateOperationSelector : IDispatchOperationSelector
	{
		private readonly IDispatchOperationSelector m_inner;
		private readonly Uri m_baseAddress;
		private readonly List<Tuple<string, UriTemplate, string>> m_templates = new List<Tuple<string, UriTemplate, string>>();

		public TemplateOperationSelector(ServiceEndpoint endpoint, IDispatchOperationSelector inner)
		{
			m_inner = inner;
			m_baseAddress = endpoint.Address.Uri;
			foreach (OperationDescription operation in endpoint.Contract.Operations)
			{
				var get = operation.Behaviors.Find<WebGetAttribute>();
				var invoke = operation.Behaviors.Find<WebInvokeAttribute>();
				if (get != null || invoke != null)
				{
					string method = get != null ? "GET" : invoke.Method ?? "POST";
					string template = (get != null ? get.UriTemplate : invoke.UriTemplate) ?? operation.Name;
					m_templates.Add(Tuple.Create(method, new UriTemplate(template), operation.Name));
				}
			}
		}

		public string SelectOperation(ref Message message)
		{
			string selected = m_inner.SelectOperation(ref message);
			var request = message.Properties[HttpRequestMessageProperty.Name] as HttpRequestMessageProperty;
			Uri to = message.Headers.To;
			if (request == null || to == null)
			{
				return selected;
			}
			var query = HttpUtility.ParseQueryString(to.Query);
			Tuple<string, UriTemplate, string> best = m_templates
				.Where(t => t.Item1 == request.Method && t.Item2.Match(m_baseAddress, to) != null)
				.OrderBy(t => Rank(t.Item2, query), StringComparer.Ordinal)
				.FirstOrDefault();
			return best != null ? best.Item3 : selected;
		}

		/// <summary>
		/// Per path segment 0 (literal) or 1 (variable), then a (query variables given), b (none), c (not given).
		/// </summary>
		private static string Rank(UriTemplate template, System.Collections.Specialized.NameValueCollection query)
		{
			string path = template.ToString().Split('?')[0].Trim('/');
			string rank = string.Concat(path.Split('/').Select(segment => segment.Contains("{") ? "1" : "0"));
			if (template.QueryValueVariableNames.Count == 0)
			{
				return rank + "b";
			}
			return rank + (template.QueryValueVariableNames.Any(name => query[name] != null) ? "a" : "c");
		}
	}
}
