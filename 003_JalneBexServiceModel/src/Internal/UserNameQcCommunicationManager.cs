/*
 * A communication manager for user-name authentication. It switches the TCP binding to message
 * security with user-name credentials, and moves the endpoint to a "UserName" path that carries
 * the service certificate as its identity.
 */
using System;
using System.Linq;
using System.ServiceModel;
using JalneBex.ServiceModel.Internal.Cert;

namespace JalneBex.ServiceModel.Internal
{
    internal class UserNameQcCommunicationManager : QcCommunicationManager
    {
        public UserNameQcCommunicationManager(QcServiceConnectionParameters connectionParameters)
            : base(connectionParameters)
        {
        }

        protected override NetTcpBinding CreateNetTcpBinding()
        {
            // Starts from the base binding so its other settings stay, then overrides only the
            // security mode and credential type.
            var result = base.CreateNetTcpBinding();
            result.Security.Mode = SecurityMode.Message;
            result.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
            return result;
        }

        protected override EndpointAddress CreateEndpointAddress(string serverName, int? port, string upn, string wcfServiceName, string servicePathLocal)
        {
            var sourceEndpointAddress = base.CreateEndpointAddress(serverName, port, upn, wcfServiceName, servicePathLocal);

            // The relative path is resolved against the base URI by System.Uri rules. Unless the
            // base path ends with a slash, its last segment is replaced rather than extended.
            var newEndpointAddressUri = new Uri(sourceEndpointAddress.Uri, string.Format("{0}/UserName", wcfServiceName));
            // The client expects the service to identify itself with the certificate from
            // CertificateFactory. The base address's headers are copied over unchanged.
            var newEndpointAddress = new EndpointAddress(
                newEndpointAddressUri,
                new X509CertificateEndpointIdentity(CertificateFactory.CreateServiceSertificate()),
                sourceEndpointAddress.Headers.ToArray());

            return newEndpointAddress;
        }
    }
}
