/*
 * Internal factories that hand out client wrappers for the service's WCF contracts. The first
 * covers the main service, connector proxy, configuration, password and connection-cache channels,
 * plus the history, monitoring and rollback managers. The second covers remote connectors.
 */
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel.Internal
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
    internal interface IQcClientManagersFactory
    {
        ClientWrapper<IQcService> CreateQcServiceClient();
        ClientWrapper<IConnectorProxy> CreateConnectorProxyClient();

        IQcSyncHistoryManager GetQCSyncHistoryManager();

        IQcExecutionMonitor CreateExecutionMonitor();

        IQcRollbackManager CreateRollbackManager();

        ClientWrapper<IQcServiceConfiguration> CreateQcServiceConfigurationClient();

        ClientWrapper<IQcPasswordService> CreateQcPasswordServiceClient();

        ClientWrapper<IConnectionCache> CreateQcConnectionCacheClient();
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
    internal interface IQcRemoteConnectorsClientFactory
    {
        ClientWrapper<IQcConnectorsEnumeratorService> CreateQcConnectorsEnumeratorServiceClient();
        /// <summary>
        /// The InstanceContext holds the client object that a duplex channel routes service
        /// callbacks to.
        /// </summary>
        ClientWrapper<IRemoteConnectorProxy> CreateRemoteConnectorProxyClient(InstanceContext instanceContext);
    }
}
