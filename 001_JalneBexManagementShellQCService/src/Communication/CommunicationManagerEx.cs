/*
 * Adapts the base communication settings for user-name authentication. The binding keeps the base
 * timeouts and size limits but uses message-level security with user-name credentials, and each
 * endpoint address gets a UserName path segment and a certificate identity.
 */
using System;
using System.Linq;
using System.ServiceModel;
using JalneBex.ManagementShell.QCServiceClient.Cert;
using JalneBex.ManagementShell.QCServiceClient.Managers;

namespace JalneBex.ManagementShell.QCServiceClient.Communication
{
    class CommunicationManagerEx : CommunicationManager
    {

        protected override NetTcpBinding CreateNetTcpBinding()
        {
            var binding = base.CreateNetTcpBinding();
            binding.Security.Mode = SecurityMode.Message;
            binding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
            return binding;
        }

        protected override EndpointAddress CreateEndpointAddress(string serverName, int? port, string upn, string wcfServiceName)
        {
            EndpointAddress baseEndpointAddress = base.CreateEndpointAddress(serverName, port, upn, wcfServiceName);
            // The base URI has no trailing slash, so its last segment (the service name) is
            // replaced. Example: .../JalneBex.Server/Svc becomes
            // .../JalneBex.Server/Svc/UserName.
            var baseUri = new Uri(baseEndpointAddress.Uri, string.Format("{0}/UserName", wcfServiceName));
            // The UPN or SPN identity from the base is replaced by an X509 identity of the
            // embedded service certificate, so the client expects the server to present that
            // certificate; the base headers are carried over.
            var endpointAddress = new EndpointAddress(baseUri,
                new X509CertificateEndpointIdentity(CertificateFactory.CreateServiceSertificate()), baseEndpointAddress.Headers.ToArray());
            return endpointAddress;
        }
    }
}
