/*
 * Builds the NetTcpBinding and net.tcp endpoint address that clients use to reach the server, from
 * the stored connection parameters. The public CreateBinding and two-argument
 * CreateEndpointAddress delegate to protected virtual methods, so a subclass such as
 * ClientCertQcCommunicationManager can change security or identity while keeping the base
 * settings.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace JalneBex.ServiceModel
{
    internal class QcCommunicationManager
    {
        /// <summary>
        /// Private, so subclasses get the server name, port and UPN only as arguments to the
        /// virtual CreateEndpointAddress.
        /// </summary>
        private QcServiceConnectionParameters ConnectionParameters { get;  set; }

        public QcCommunicationManager(QcServiceConnectionParameters connectionParameters)
        {
            ConnectionParameters = connectionParameters;
        }

        public Binding CreateBinding()
        {
            Binding binding = CreateNetTcpBinding();
            return binding;
        }

        public EndpointAddress CreateEndpointAddress(string wcfServiceName, string servicePathLocal)
        {
            var connectionParameters = ConnectionParameters;
            var serverName = connectionParameters.ServerName;
            var port       = connectionParameters.Port;
            var upn        = connectionParameters.Upn;
            EndpointAddress endpointAddress = CreateEndpointAddress(serverName, port, upn, wcfServiceName, servicePathLocal);
            return endpointAddress;
        }

        /// <summary>
        /// Both timeouts are 24 hours; MaxBufferPoolSize is 512*1024 = 524,288 bytes, and message
        /// size, bytes per read and string content length are each capped at 20*1024*1024 =
        /// 20,971,520 bytes.
        /// </summary>
        protected virtual NetTcpBinding CreateNetTcpBinding()
        {
            return new NetTcpBinding
            {
                ReceiveTimeout = new TimeSpan(24, 0, 0),
                SendTimeout = new TimeSpan(24, 0, 0),
                MaxBufferPoolSize = 512 * 1024,
                MaxReceivedMessageSize = 20 * 1024 * 1024,
                ReaderQuotas =
                {
                    MaxBytesPerRead = 20 * 1024 * 1024,
                    MaxStringContentLength = 20 * 1024 * 1024
                }
            };
        }

        protected virtual EndpointAddress CreateEndpointAddress(string serverName, int? port, string upn, string wcfServiceName, string servicePathLocal)
        {
            string host = string.IsNullOrEmpty(serverName) ? "localhost" : serverName;
            var serverAddress = port.HasValue ? $"{host}:{port}" : host;
            var uri = $"net.tcp://{serverAddress}/{servicePathLocal}";
            if (!string.IsNullOrEmpty(wcfServiceName))
                uri = uri + "/" + wcfServiceName;
            var address      = new Uri(uri);
            // Only a null upn selects the SPN identity; an empty upn string still produces a
            // UpnEndpointIdentity.
            EndpointIdentity identity = upn != null
                                                   ? new UpnEndpointIdentity(upn)
                                                   : new SpnEndpointIdentity(string.Empty);
            var endpointAddress = new EndpointAddress(address, identity);
            return endpointAddress;
        }
    }
}
