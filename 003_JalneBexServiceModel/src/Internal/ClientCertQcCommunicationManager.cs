/*
 * Switches the base NetTcp client setup to message-level security with certificate client
 * credentials. The binding keeps every base setting and changes only its security, while the
 * endpoint keeps the base URI and headers but takes an identity built from
 * CertificateFactory.CreateServiceSertificate in place of the base UPN or SPN identity.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using JalneBex.ServiceModel.Internal.Cert;

namespace JalneBex.ServiceModel.Internal
{
    internal class ClientCertQcCommunicationManager : QcCommunicationManager
    {
        public ClientCertQcCommunicationManager(QcServiceConnectionParameters connectionParameters) : base(connectionParameters)
        {
        }

        protected override NetTcpBinding CreateNetTcpBinding()
        {
            var result = base.CreateNetTcpBinding();
            result.Security.Mode = SecurityMode.Message;
            result.Security.Message.ClientCredentialType = MessageCredentialType.Certificate;
            return result;
        }

        protected override EndpointAddress CreateEndpointAddress(string serverName, int? port, string upn, string wcfServiceName, string servicePathLocal)
        {
            var endPointAddress = base.CreateEndpointAddress(serverName, port, upn, wcfServiceName, servicePathLocal);
            var identity        = new X509CertificateEndpointIdentity(CertificateFactory.CreateServiceSertificate());
            // EndpointAddress cannot be changed after creation, so a new one is built from the
            // base Uri and headers together with the certificate identity.
            var newEndPont = new EndpointAddress(endPointAddress.Uri, identity, endPointAddress.Headers.ToArray());
            return newEndPont;
        }
    }
}
