// Stand-in for how IIS/WCF answers a request whose body Mono's WCF can't read: Mono reads the body on its
// listener thread, where a POST or PUT without Content-Type (ArgumentNullException) or with an empty body
// (InvalidOperationException) ends the process. The encoder of every endpoint the host program opens is
// wrapped: a request without a content type gets Mono's own answer to an unsupported one (415), and an
// empty body reaches the operation as an empty message, whose error handler answers it.
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace DorviFen.Host
{
	public class RequestEncodingBehavior : IServiceBehavior
	{
		/// <summary>
		/// Mono validates the description before it builds the channel listeners from the endpoints' bindings.
		/// </summary>
		public void Validate(ServiceDescription description, ServiceHostBase serviceHostBase)
		{
			foreach (ServiceEndpoint endpoint in description.Endpoints)
			{
				BindingElementCollection elements = endpoint.Binding.CreateBindingElements();
				var encoding = elements.Find<MessageEncodingBindingElement>();
				elements[elements.IndexOf(encoding)] = new RequestEncodingBindingElement(encoding);
				endpoint.Binding = new CustomBinding(elements);
			}
		}

		public void AddBindingParameters(ServiceDescription description, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection parameters)
		{
		}

		public void ApplyDispatchBehavior(ServiceDescription description, ServiceHostBase serviceHostBase)
		{
		}
	}

	internal class RequestEncodingBindingElement : MessageEncodingBindingElement
	{
		private readonly MessageEncodingBindingElement m_inner;

		public RequestEncodingBindingElement(MessageEncodingBindingElement inner)
		{
			m_inner = inner;
		}

		public override MessageVersion MessageVersion
		{
			get { return m_inner.MessageVersion; }
			set { m_inner.MessageVersion = value; }
		}

		public override MessageEncoderFactory CreateMessageEncoderFactory()
		{
			return new RequestEncoderFactory(m_inner.CreateMessageEncoderFactory().Encoder);
		}

		public override BindingElement Clone()
		{
			return new RequestEncodingBindingElement((MessageEncodingBindingElement)m_inner.Clone());
		}

		public override T GetProperty<T>(BindingContext context)
		{
			return m_inner.GetProperty<T>(context);
		}
	}

	internal class RequestEncoderFactory : MessageEncoderFactory
	{
		private readonly MessageEncoder m_encoder;

		public RequestEncoderFactory(MessageEncoder inner)
		{
			m_encoder = new RequestEncoder(inner);
		}

		public override MessageEncoder Encoder
		{
			get { return m_encoder; }
		}

		public override MessageVersion MessageVersion
		{
			get { return m_encoder.MessageVersion; }
		}
	}

	internal class RequestEncoder : MessageEncoder
	{
		private readonly MessageEncoder m_inner;

		public RequestEncoder(MessageEncoder inner)
		{
			m_inner = inner;
		}

		public override string ContentType
		{
			get { return m_inner.ContentType; }
		}

		public override string MediaType
		{
			get { return m_inner.MediaType; }
		}

		public override MessageVersion MessageVersion
		{
			get { return m_inner.MessageVersion; }
		}

		public override bool IsContentTypeSupported(string contentType)
		{
			return contentType != null && m_inner.IsContentTypeSupported(contentType);
		}

		public override T GetProperty<T>()
		{
			return m_inner.GetProperty<T>();
		}

		public override Message ReadMessage(ArraySegment<byte> buffer, BufferManager bufferManager, string contentType)
		{
			return buffer.Count == 0 ? Message.CreateMessage(MessageVersion, (string)null) : m_inner.ReadMessage(buffer, bufferManager, contentType);
		}

		public override Message ReadMessage(Stream stream, int maxSizeOfHeaders, string contentType)
		{
			var body = new MemoryStream();
			stream.CopyTo(body);
			body.Position = 0;
			return body.Length == 0 ? Message.CreateMessage(MessageVersion, (string)null) : m_inner.ReadMessage(body, maxSizeOfHeaders, contentType);
		}

		public override ArraySegment<byte> WriteMessage(Message message, int maxMessageSize, BufferManager bufferManager, int messageOffset)
		{
			return m_inner.WriteMessage(message, maxMessageSize, bufferManager, messageOffset);
		}

		public override void WriteMessage(Message message, Stream stream)
		{
			m_inner.WriteMessage(message, stream);
		}
	}
}
