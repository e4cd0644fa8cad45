/*
 * Attaches an error handler to every channel dispatcher of a WCF service. Applied as an attribute
 * with the handler type, it creates one instance of that type when the host applies dispatch
 * behaviors and adds it to each dispatcher's ErrorHandlers.
 */
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace DorviFen.Server.Service
{
    public class ServiceErrorBehaviorAttribute : Attribute, IServiceBehavior
    {
        Type m_errorHandlerType;
        public ServiceErrorBehaviorAttribute(Type errorHandlerType)
        {
            m_errorHandlerType = errorHandlerType;
        }
        #region IServiceBehavior Members

        public void Validate(ServiceDescription description, ServiceHostBase serviceHostBase)
        {
			
        }

        public void AddBindingParameters(ServiceDescription description, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection parameters)
        {
			
        }

        public void ApplyDispatchBehavior(ServiceDescription description, ServiceHostBase serviceHostBase)
        {
            IErrorHandler errorHandler;
            // The type needs a public parameterless constructor and must implement IErrorHandler,
            // or opening the host throws. The single instance is shared by all dispatchers and
            // therefore by all concurrent calls.
            errorHandler = (IErrorHandler)Activator.CreateInstance(this.m_errorHandlerType);

            foreach (ChannelDispatcherBase channelDispatcherBase in serviceHostBase.ChannelDispatchers)
            {
                ChannelDispatcher channelDispatcher = channelDispatcherBase as ChannelDispatcher;
                channelDispatcher.ErrorHandlers.Add(errorHandler);
            }
        }
        #endregion
    }
}
