/*
 * Creates a sync-history client for a given binding and endpoint, with a virtual method that
 * subclasses can override.
 */
using System.ServiceModel.Channels;

namespace JalneBex.ServiceModel.Internal
{
    internal class QcServiceClientFactory
    {
        public virtual QcSyncHistoryClient CreateQcSyncHistoryClient(Binding binding, System.ServiceModel.EndpointAddress endpointAddress)
        {
            return new QcSyncHistoryClient(binding, endpointAddress);
        }
    }
}
