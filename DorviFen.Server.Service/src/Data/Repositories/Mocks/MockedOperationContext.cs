/*
 * Wraps the WCF OperationContext behind IOperationContext, so callers read the incoming message
 * properties of the current call through an interface.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace DorviFen.Server.Service.Data.Repositories.Mocks
{
    public interface IOperationContext
    {
        MessageProperties IncomingMessageProperties { get; }
    }

    /// <summary>
    /// The operation context of the current call behind IOperationContext.
    /// </summary>
    public class MockedOperationContext : IOperationContext
    {
        private readonly OperationContext m_context;

        private MockedOperationContext(OperationContext context)
        {
            m_context = context;
        }

        public static IOperationContext Current
        {
            // Each read wraps OperationContext.Current as it is at that moment, so a stored
            // instance keeps the context of the call during which it was taken.
            get { return new MockedOperationContext(OperationContext.Current); }
        }

        public MessageProperties IncomingMessageProperties
        {
            // Outside a WCF operation OperationContext.Current is null, so reading this property
            // then throws NullReferenceException.
            get { return m_context.IncomingMessageProperties; }
        }
    }
}
