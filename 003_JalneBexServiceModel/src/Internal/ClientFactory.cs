/*
 * Builds WCF client proxies, each bound to a named endpoint configuration, so the binding, address
 * and security come from configuration rather than from code. One-way clients take only the
 * endpoint name. The two duplex clients wrap a caller-supplied callback object in an
 * InstanceContext so the service can call back into it. The host-configuration client is the one
 * that uses a named-pipe endpoint.
 */
using System.ServiceModel;
using System.ServiceModel.Security;
using System.IdentityModel.Policy;
using System.Security.Authentication;

namespace JalneBex.ServiceModel.Internal
{
	/// <summary>
	/// A Helper class to ensure all connections are correctly set.
	/// </summary>
	public static class ClientFactory
	{
		public static QcServiceClient CreateQcServiceClient()
		{
			return new QcServiceClient("OneWayBinding_QcService.IQcService");
		}

		public static QcServiceMonitorClient CreateQcServiceMonitorMonitorClient(IQcServiceMonitorCallback callback)
		{
			// The InstanceContext routes the service's callback messages to the given callback
			// object, which the two-way endpoint needs for duplex calls.
			return new QcServiceMonitorClient(new InstanceContext(callback), "TwoWayBinding_QcService.IQcServiceMonitor");
		}

		public static QcSyncHistoryClient CreateQcSyncHistoryClient()
		{
			return new QcSyncHistoryClient("OneWayBinding_QcSyncHistory.IQcSyncHistory");
		}

		public static QcConnectorsEnumeratorServiceClient CreateQcConnectorsEnumeratorServiceClient()
		{
			return new QcConnectorsEnumeratorServiceClient("OneWayBinding_QcConnectorsEnumerator.IQcConnectorsEnumeratorService");
		}

		public static ConnectorProxyClient CreateConnectorProxyClient()
		{
			return new ConnectorProxyClient("OneWayBinding_QcService.IConnectorProxy");
		}

		public static RemoteConnectorProxyClient CreateRemoteConnectorProxyClient(IConnectorProxyReferenceAttributesCallback callback)
		{
			// Same duplex pattern as the monitor client: callbacks from the remote connector proxy
			// are dispatched to the supplied callback.
			return new RemoteConnectorProxyClient(new InstanceContext(callback), "TwoWayBinding_RemoteConnectors.IRemoteConnectorProxy");
		}

		public static QcServiceConfigurationClient CreateQcServiceConfigurationClient()
		{
			return new QcServiceConfigurationClient("OneWayBinding_QcService.IQcServiceConfiguration");
		}

		public static QcServiceHostConfigurationClient CreateQcServiceHostConfigurationClient()
		{
			// A named-pipe endpoint reaches only a service on the same machine.
			return new QcServiceHostConfigurationClient("NetNamedPipeBinding_QcService.IQcServiceHostConfiguration");
		}
	}
}
