/*
 * Hands out the service clients and managers of one service connection, all built from the
 * connection parameters given to the constructor. Each client method asks a new
 * QcCommunicationProvider for a configured client of one contract, passing a lambda that builds
 * the concrete client from binding and address, plus the service name and the shared path segment;
 * the caller owns and disposes the returned wrapper. The sync history manager is created on first
 * request and then reused, while every other call yields a new object.
 */
namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// The clients and managers of one service connection. Every client is built on the binding and
    /// the address net.tcp://&lt;server&gt;[:port]/JalneBex.Server/&lt;service&gt; that the
    /// connection parameters select, the service named after its contract.
    /// </summary>
    internal class QcClientManagersFactory : IQcClientManagersFactory
    {
        /// <summary>
        /// Path segment placed between host and service name in every address; the tests expect it
        /// in each endpoint's error message.
        /// </summary>
        private const string servicePathLocal = "JalneBex.Server";

        private readonly QcServiceConnectionParameters connectionParameters;
        /// <summary>
        /// Null until GetQCSyncHistoryManager is first called.
        /// </summary>
        private QcSyncHistoryManager syncHistoryManager;

        public QcClientManagersFactory(QcServiceConnectionParameters connectionParameters)
        {
            this.connectionParameters = connectionParameters;
        }

        /// <summary>
        /// A new provider is built on each access, so the clients made here share no provider
        /// state.
        /// </summary>
        private QcCommunicationProvider Provider
        {
            get { return new QcCommunicationProvider(connectionParameters); }
        }

        public ClientWrapper<IQcService> CreateQcServiceClient()
        {
            return Provider.CreateConfiguredClient<IQcService, QcServiceClient>(
                (binding, address) => new QcServiceClient(binding, address), "QcService", servicePathLocal);
        }

        public ClientWrapper<IConnectorProxy> CreateConnectorProxyClient()
        {
            return Provider.CreateConfiguredClient<IConnectorProxy, ConnectorProxyClient>(
                (binding, address) => new ConnectorProxyClient(binding, address), "ConnectorProxy", servicePathLocal);
        }

        /// <summary>
        /// The manager builds its own clients for each call, so one instance serves the connection.
        /// </summary>
        public IQcSyncHistoryManager GetQCSyncHistoryManager()
        {
            return syncHistoryManager ?? (syncHistoryManager = new QcSyncHistoryManager(connectionParameters));
        }

        public IQcExecutionMonitor CreateExecutionMonitor()
        {
            // Constructing the monitor opens its duplex client and starts monitoring at once;
            // callbacks arrive until the caller disposes it.
            return new QcExecutionMonitor(Provider, "QcServiceMonitor", servicePathLocal);
        }

        public IQcRollbackManager CreateRollbackManager()
        {
            return new QcRollbackManager(connectionParameters);
        }

        public ClientWrapper<IQcServiceConfiguration> CreateQcServiceConfigurationClient()
        {
            return Provider.CreateConfiguredClient<IQcServiceConfiguration, QcServiceConfigurationClient>(
                (binding, address) => new QcServiceConfigurationClient(binding, address), "QcServiceConfiguration", servicePathLocal);
        }

        public ClientWrapper<IQcPasswordService> CreateQcPasswordServiceClient()
        {
            return Provider.CreateConfiguredClient<IQcPasswordService, QcPasswordServiceClient>(
                (binding, address) => new QcPasswordServiceClient(binding, address), "QcPasswordService", servicePathLocal);
        }

        public ClientWrapper<IConnectionCache> CreateQcConnectionCacheClient()
        {
            return Provider.CreateConfiguredClient<IConnectionCache, QcConnectionCacheClient>(
                (binding, address) => new QcConnectionCacheClient(binding, address), "ConnectionCache", servicePathLocal);
        }
    }
}
