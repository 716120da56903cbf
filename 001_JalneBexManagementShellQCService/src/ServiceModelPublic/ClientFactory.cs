using System.ServiceModel;
using System.ServiceModel.Channels;

namespace JalneBex.ServiceModelPublic
{
    /// <summary>
    /// Builds the clients of the service's public endpoints on the binding and address it is given.
    /// ClientFactoryEx overrides each method to add the user-name sign-in options.
    /// </summary>
    public class ClientFactory
    {
        public virtual QCWorkflowServiceClient CreateQCWorkflowService(Binding binding, EndpointAddress endpointAddress)
        {
            return new QCWorkflowServiceClient(binding, endpointAddress);
        }

        public virtual QCSyncHistoryReaderClient CreateQCSyncHistoryReader(Binding binding, EndpointAddress endpointAddress)
        {
            return new QCSyncHistoryReaderClient(binding, endpointAddress);
        }

        public virtual QCObjectsReaderClient CreateQCObjectsReader(Binding binding, EndpointAddress endpointAddress)
        {
            return new QCObjectsReaderClient(binding, endpointAddress);
        }

        public virtual QCConfigurationServiceClient CreateQCConfigurationService(Binding binding, EndpointAddress endpointAddress)
        {
            return new QCConfigurationServiceClient(binding, endpointAddress);
        }

        public virtual QCPasswordSyncServiceClient CreateQCPasswordSyncServiceClient(Binding binding, EndpointAddress endpointAddress)
        {
            return new QCPasswordSyncServiceClient(binding, endpointAddress);
        }
    }
}
