// Stand-in for the steps of full WCF hosting that Mono's WCF skips, added to every ServiceHost the
// host program opens: before each operation call the host's ServiceAuthorizationManager.CheckAccess,
// Thread.CurrentPrincipal from the authorization context's "Principal" (PrincipalPermissionMode.Custom),
// HttpContext.Current for the call (ASP.NET compatibility), kept for the error handlers as well, and the
// caller's address (RemoteEndpointMessageProperty), which Mono gives POST requests only.
// The order in which full WCF matches UriTemplates is TemplateSelection.cs's, the reading of wrapped request
// bodies WrappedRequest.cs's.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IdentityModel.Policy;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Security;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace DorviFen.Host
{
	public class AuthorizationBehavior : IServiceBehavior
	{
		public void Validate(ServiceDescription description, ServiceHostBase serviceHostBase)
		{
		}

		public void AddBindingParameters(ServiceDescription description, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection parameters)
		{
		}

		public void ApplyDispatchBehavior(ServiceDescription description, ServiceHostBase serviceHostBase)
		{
			// Mono applies the endpoint behaviors after the service behaviors: this one runs after WebHttpBehavior.
			foreach (ServiceEndpoint endpoint in description.Endpoints)
			{
				endpoint.Behaviors.Add(new TemplateSelectionBehavior());
				endpoint.Behaviors.Add(new WrappedRequestBehavior());
			}
			foreach (ChannelDispatcherBase channelDispatcherBase in serviceHostBase.ChannelDispatchers)
			{
				var channelDispatcher = (ChannelDispatcher)channelDispatcherBase;
				for (int i = 0; i < channelDispatcher.ErrorHandlers.Count; i++)
				{
					channelDispatcher.ErrorHandlers[i] = new CallErrorHandler(channelDispatcher.ErrorHandlers[i]);
				}
				foreach (EndpointDispatcher endpoint in channelDispatcher.Endpoints)
				{
					foreach (DispatchOperation operation in endpoint.DispatchRuntime.Operations)
					{
						operation.Invoker = new AuthorizingInvoker(operation.Invoker, serviceHostBase.Authorization);
					}
				}
			}
		}
	}

	/// <summary>
	/// The HttpContext of one call, kept with its OperationContext for the error handlers.
	/// </summary>
	internal class CallHttpContext : IExtension<OperationContext>
	{
		public HttpContext Context;

		public void Attach(OperationContext owner)
		{
		}

		public void Detach(OperationContext owner)
		{
		}
	}

	internal class AuthorizingInvoker : IOperationInvoker
	{
		private readonly IOperationInvoker m_inner;
		private readonly ServiceAuthorizationBehavior m_authorization;

		public AuthorizingInvoker(IOperationInvoker inner, ServiceAuthorizationBehavior authorization)
		{
			m_inner = inner;
			m_authorization = authorization;
		}

		public bool IsSynchronous
		{
			get { return m_inner.IsSynchronous; }
		}

		public object[] AllocateInputs()
		{
			return m_inner.AllocateInputs();
		}

		/// <summary>
		/// Checks access, sets the principal and HttpContext.Current, and calls the operation. Mono hands an
		/// exception to the service's error handlers only as a TargetInvocationException: failures are thrown so.
		/// </summary>
		public object Invoke(object instance, object[] inputs, out object[] outputs)
		{
			OperationContext operationContext = OperationContext.Current;
			AddRemoteEndpoint(operationContext);
			IPrincipal principal = Thread.CurrentPrincipal;
			var call = new CallHttpContext { Context = CreateHttpContext(operationContext) };
			operationContext.Extensions.Add(call);
			HttpContext.Current = call.Context;
			try
			{
				Authorize(operationContext);
				return m_inner.Invoke(instance, inputs, out outputs);
			}
			catch (TargetInvocationException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new TargetInvocationException(ex);
			}
			finally
			{
				HttpContext.Current = null;
				Thread.CurrentPrincipal = principal;
			}
		}

		// The contracts have synchronous operations only; none is called around the authorization.
		public IAsyncResult InvokeBegin(object instance, object[] inputs, AsyncCallback callback, object state)
		{
			throw new NotSupportedException("Asynchronous operations are not hosted.");
		}

		public object InvokeEnd(object instance, out object[] outputs, IAsyncResult result)
		{
			throw new NotSupportedException("Asynchronous operations are not hosted.");
		}

		private void Authorize(OperationContext operationContext)
		{
			ServiceAuthorizationManager manager = m_authorization.ServiceAuthorizationManager;
			if (manager == null)
			{
				return;
			}

			// Mono's SecurityMessageProperty starts with the one ServiceSecurityContext.Anonymous shared by all
			// calls: each call gets its own context, so that what the manager puts into it stays with the call.
			operationContext.IncomingMessageProperties.Security = new SecurityMessageProperty
			{
				ServiceSecurityContext = new ServiceSecurityContext(new ReadOnlyCollection<IAuthorizationPolicy>(new List<IAuthorizationPolicy>()))
			};
			if (!manager.CheckAccess(operationContext))
			{
				throw new SecurityAccessDeniedException("Access is denied.");
			}

			if (m_authorization.PrincipalPermissionMode == PrincipalPermissionMode.Custom)
			{
				object principal;
				if (!operationContext.ServiceSecurityContext.AuthorizationContext.Properties.TryGetValue("Principal", out principal) || !(principal is IPrincipal))
				{
					throw new InvalidOperationException("The authorization context holds no Principal.");
				}
				Thread.CurrentPrincipal = (IPrincipal)principal;
			}
		}

		private static void AddRemoteEndpoint(OperationContext operationContext)
		{
			if (operationContext.IncomingMessageProperties.ContainsKey(RemoteEndpointMessageProperty.Name))
			{
				return;
			}

			// Mono's HTTP request context keeps the HttpListenerContext of the call (Context.Source).
			object context = operationContext.RequestContext.GetType().GetProperty("Context").GetValue(operationContext.RequestContext, null);
			var listenerContext = (HttpListenerContext)context.GetType().GetProperty("Source").GetValue(context, null);
			IPEndPoint remote = listenerContext.Request.RemoteEndPoint;
			operationContext.IncomingMessageProperties.Add(RemoteEndpointMessageProperty.Name, new RemoteEndpointMessageProperty(remote.Address.ToString(), remote.Port));
		}

		private static HttpContext CreateHttpContext(OperationContext operationContext)
		{
			Uri to = operationContext.IncomingMessageHeaders.To;
			return new HttpContext(new SimpleWorkerRequest(to.AbsolutePath.TrimStart('/'), to.Query.TrimStart('?'), new StringWriter()));
		}
	}

	/// <summary>
	/// Calls the service's error handler with the call's HttpContext.Current.
	/// </summary>
	internal class CallErrorHandler : IErrorHandler
	{
		private readonly IErrorHandler m_inner;

		public CallErrorHandler(IErrorHandler inner)
		{
			m_inner = inner;
		}

		public bool HandleError(Exception error)
		{
			return m_inner.HandleError(error);
		}

		public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
		{
			OperationContext operationContext = OperationContext.Current;
			CallHttpContext call = operationContext == null ? null : operationContext.Extensions.Find<CallHttpContext>();
			HttpContext.Current = call == null ? null : call.Context;
			try
			{
				m_inner.ProvideFault(error, version, ref fault);
			}
			catch (Exception ex)
			{
				// As in full WCF, a failing error handler does not end the service. Mono also calls the handlers
				// outside any operation (no OperationContext, e.g. an address no endpoint matches), and a fault
				// it cannot write there ends the process.
				Console.Error.WriteLine("Error handler failed on {0}: {1}", error.GetType().FullName, ex.Message);
				fault = null;
			}
			finally
			{
				HttpContext.Current = null;
			}

			if (fault == null)
			{
				fault = Message.CreateMessage(version, string.Empty, error.Message);
				fault.Properties.Add(HttpResponseMessageProperty.Name, new HttpResponseMessageProperty
				{
					StatusCode = error is EndpointNotFoundException ? HttpStatusCode.NotFound : HttpStatusCode.InternalServerError
				});
			}
		}
	}
}
