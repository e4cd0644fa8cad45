// Stand-in for how full WCF reads a wrapped request body (WebMessageBodyStyle.WrappedRequest) with more than
// one parameter in it: Mono's WebMessageFormatter reads the whole body once per parameter, with the serializer
// of the first. For such an operation the formatter here takes the UriTemplate's variables from the address and
// each other parameter from the member of the body's wrapper (JSON object or XML element) that bears its name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using System.Xml;

namespace DorviFen.Host
{
	internal class WrappedRequestBehavior : IEndpointBehavior
	{
		public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection parameters)
		{
		}

		public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
		{
		}

		public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
		{
			foreach (OperationDescription operation in endpoint.Contract.Operations)
			{
				var invoke = operation.Behaviors.Find<WebInvokeAttribute>();
				if (invoke == null || (invoke.BodyStyle != WebMessageBodyStyle.WrappedRequest && invoke.BodyStyle != WebMessageBodyStyle.Wrapped))
				{
					continue;
				}
				var template = new UriTemplate(invoke.UriTemplate ?? operation.Name);
				DispatchOperation dispatch = endpointDispatcher.DispatchRuntime.Operations[operation.Name];
				dispatch.Formatter = new WrappedRequestFormatter(dispatch.Formatter, operation, template, endpoint.Address.Uri);
			}
		}

		public void Validate(ServiceEndpoint endpoint)
		{
		}
	}

	internal class WrappedRequestFormatter : IDispatchMessageFormatter
	{
		private readonly IDispatchMessageFormatter m_inner;
		private readonly MessagePartDescriptionCollection m_parts;
		private readonly UriTemplate m_template;
		private readonly Uri m_baseAddress;

		public WrappedRequestFormatter(IDispatchMessageFormatter inner, OperationDescription operation, UriTemplate template, Uri baseAddress)
		{
			m_inner = inner;
			m_parts = operation.Messages[0].Body.Parts;
			m_template = template;
			m_baseAddress = baseAddress;
		}

		public void DeserializeRequest(Message message, object[] parameters)
		{
			UriTemplateMatch match = m_template.Match(m_baseAddress, message.Headers.To);
			var format = message.Properties[WebBodyFormatMessageProperty.Name] as WebBodyFormatMessageProperty;
			bool json = format != null && format.Format == WebContentFormat.Json;
			var body = new Dictionary<string, object>();
			if (!message.IsEmpty)
			{
				using (XmlDictionaryReader reader = message.GetReaderAtBodyContents())
				{
					reader.ReadStartElement();
					while (reader.IsStartElement())
					{
						// Parts are matched by local name alone, and each is read in whatever
						// namespace its element has. Full WCF's operation formatter also requires
						// the part's namespace to match before it reads a wrapped XML part.
						MessagePartDescription part = m_parts.FirstOrDefault(p => p.Name == reader.LocalName);
						if (part == null)
						{
							reader.Skip();
							continue;
						}
						XmlObjectSerializer serializer = json
							? (XmlObjectSerializer)new DataContractJsonSerializer(part.Type, part.Name)
							: new DataContractSerializer(part.Type, part.Name, reader.NamespaceURI);
						body[part.Name] = serializer.ReadObject(reader, false);
					}
				}
			}
			var converter = new QueryStringConverter();
			for (int i = 0; i < m_parts.Count; i++)
			{
				string bound = match == null ? null : match.BoundVariables[m_parts[i].Name];
				object value;
				parameters[i] = bound != null ? converter.ConvertStringToValue(bound, m_parts[i].Type)
					: body.TryGetValue(m_parts[i].Name, out value) ? value : null;
			}
		}

		public Message SerializeReply(MessageVersion messageVersion, object[] parameters, object result)
		{
			return m_inner.SerializeReply(messageVersion, parameters, result);
		}
	}
}
