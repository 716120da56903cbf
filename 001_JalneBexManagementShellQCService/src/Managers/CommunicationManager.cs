/*
 * Builds the NetTcpBinding and net.tcp endpoint address used to reach a server service. The public
 * CreateBinding and CreateEndpointAddress(ConnectionParameters, ...) are non-virtual entry points
 * that call protected virtual methods, so a subclass such as CommunicationManagerEx changes the
 * binding or address by overriding those alone.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace JalneBex.ManagementShell.QCServiceClient.Managers
{
    class CommunicationManager
    {
        public Binding CreateBinding()
        {
            var binding = CreateNetTcpBinding();
            return binding;
        }
        public EndpointAddress CreateEndpointAddress(ConnectionParameters connectionParameters, string wcfServiceName)
        {
            string serverName = connectionParameters.ServerName;
            int? port = connectionParameters.Port;
            string upn = connectionParameters.Upn;
            EndpointAddress res = CreateEndpointAddress(serverName, port, upn, wcfServiceName);
            return res;
        }

        protected virtual NetTcpBinding CreateNetTcpBinding()
        {
            // Timeouts are 24 hours to receive and 1 minute to send; messages, reads and string
            // content are each capped at 20971520 bytes (20 MiB), and the buffer pool at 524288
            // bytes (512 KiB).
            var retNetTcpBinding = new NetTcpBinding
            {
                ReceiveTimeout = new System.TimeSpan(24, 0, 0),
                SendTimeout = new System.TimeSpan(0, 1, 0),

                MaxBufferPoolSize = 524288,
                MaxReceivedMessageSize = 20971520,
                ReaderQuotas =
                {
                    MaxBytesPerRead = 20971520,
                    MaxStringContentLength = 20971520
                }
            };

            return retNetTcpBinding;
        }
        protected virtual EndpointAddress CreateEndpointAddress(string serverName, int? port, string upn, string wcfServiceName)
        {
            string server = string.IsNullOrEmpty(serverName) ? "localhost" : serverName;
            string serverWithPort = port.HasValue ? string.Format("{0}:{1}", server, port) : server;
            string uriAddress = string.Format("net.tcp://{0}/JalneBex.Server/{1}", serverWithPort, wcfServiceName ?? string.Empty);
            var endpointAddress = new System.Uri(uriAddress);

            // Any non-null upn, even an empty one, yields a UPN identity; only null falls back to
            // an SPN identity with an empty name.
            var endpointIdentity =
                            (upn != null)
                                ? (EndpointIdentity)new UpnEndpointIdentity(upn)
                                : new SpnEndpointIdentity(string.Empty);

            var retEndpointAddress = new EndpointAddress(endpointAddress, endpointIdentity);

            return retEndpointAddress;
        }
    }
}
