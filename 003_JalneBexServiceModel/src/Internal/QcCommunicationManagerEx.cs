using System;
using System.Linq;
using System.ServiceModel;
using System.Security.Cryptography.X509Certificates;
using JalneBex.ServiceModel.Internal.Cert;
using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// Class QcCommunicationManagerEx
    /// </summary>
    internal class QcCommunicationManagerEx : QcCommunicationManager
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QcCommunicationManagerEx" /> class.
        /// </summary>
        /// <param name="connectionParameters">The connection parameters.</param>
        public QcCommunicationManagerEx(QcServiceConnectionParameters connectionParameters)
            : base(connectionParameters)
        {
        }

        /// <summary>
        /// Creates the net TCP binding.
        /// </summary>
        protected override NetTcpBinding CreateNetTcpBinding()
        {
            // The base binding is taken as is and only its security settings are replaced, so
            // other transport settings from the base class still apply.
            NetTcpBinding result = base.CreateNetTcpBinding();
            // Message security with user-name credentials: the client sends a user name and
            // password inside the message, and the service proves its identity with the
            // certificate given in the endpoint identity.
            result.Security.Mode = SecurityMode.Message;
            result.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
            return result;
        }

        /// <summary>
        /// Creates the endpoint address.
        /// </summary>
        /// <param name="serverName">Name of the server.</param>
        /// <param name="port">The port.</param>
        /// <param name="upn">The upn.</param>
        /// <param name="wcfServiceName">Name of the WCF service.</param>
        /// <param name="servicePathLocal">The service path on the server.</param>
        protected override EndpointAddress CreateEndpointAddress(string serverName, int? port, string upn, string wcfServiceName, string servicePathLocal)
        {
            EndpointAddress endpointAddress = base.CreateEndpointAddress(serverName, port, upn, wcfServiceName, servicePathLocal);
            // Appends the service name followed by "/UserName" to the base address, so this client
            // targets the user-name endpoint rather than the base endpoint.
            Uri uri = new Uri(endpointAddress.Uri, String.Format("{0}/UserName", wcfServiceName));
            // The expected service identity is the certificate from CertificateFactory, and the
            // headers of the base address are carried over unchanged.
            EndpointAddress resultEndpointAddress = new EndpointAddress(uri, new X509CertificateEndpointIdentity(CertificateFactory.CreateServiceSertificate()), endpointAddress.Headers.ToArray());
            return resultEndpointAddress;
        }
    }
}
