/*
 * Extends the client factory so that every service client it creates is set up for user-name
 * authentication. After the base factory builds a client, SetOptions attaches the client
 * certificate, switches server certificate checks to CustomCertificateValidator, and fills in the
 * user name and password from the shared ConnectionParameters. CommunicationProvider uses this
 * type only when a user name is given, and pairs it with CommunicationManagerEx, whose binding
 * asks for user-name message credentials.
 */
using System.ServiceModel.Channels;
using JalneBex.ManagementShell.QCServiceClient.Cert;
using JalneBex.ManagementShell.QCServiceClient.Managers;
using JalneBex.ServiceModelPublic;

namespace JalneBex.ManagementShell.QCServiceClient
{
    public class ClientFactoryEx : ClientFactory
    {
        /// <summary>
        /// Must be non-null: the constructor does not check it, and SetUserName reads UserName from
        /// it for every client created.
        /// </summary>
        private ConnectionParameters ConnectionParameters { get; set; }

        public ClientFactoryEx(ConnectionParameters connectionParameters)
        {
            ConnectionParameters = connectionParameters;
        }

        public override QCWorkflowServiceClient CreateQCWorkflowService(Binding binding, System.ServiceModel.EndpointAddress endpointAddress)
        {
            var obj = base.CreateQCWorkflowService(binding, endpointAddress);
            // Every override below repeats these two steps: the base builds the client, then its
            // ClientCredentials are configured before the client is handed back to the caller.
            SetOptions(obj.ClientCredentials);
            return obj;
        }

        public override QCSyncHistoryReaderClient CreateQCSyncHistoryReader(Binding binding, System.ServiceModel.EndpointAddress endpointAddress)
        {
            var obj = base.CreateQCSyncHistoryReader(binding, endpointAddress);
            SetOptions(obj.ClientCredentials);
            return obj;
        }

        public override QCObjectsReaderClient CreateQCObjectsReader(Binding binding, System.ServiceModel.EndpointAddress endpointAddress)
        {
            var obj = base.CreateQCObjectsReader(binding, endpointAddress);
            SetOptions(obj.ClientCredentials);
            return obj;
        }

        public override QCConfigurationServiceClient CreateQCConfigurationService(Binding binding, System.ServiceModel.EndpointAddress endpointAddress)
        {
            var obj = base.CreateQCConfigurationService(binding, endpointAddress);
            SetOptions(obj.ClientCredentials);
            return obj;
        }

        public override QCPasswordSyncServiceClient CreateQCPasswordSyncServiceClient(Binding binding, System.ServiceModel.EndpointAddress endpointAddress)
        {
            var obj = base.CreateQCPasswordSyncServiceClient(binding, endpointAddress);
            SetOptions(obj.ClientCredentials);
            return obj;
        }

        private void SetOptions(System.ServiceModel.Description.ClientCredentials clientCredentials)
        {
            // Each call builds a fresh client certificate through CertificateFactory and a fresh
            // CustomCertificateValidator, so clients share no credential objects.
            SetSertificate(clientCredentials);
            SetBehavior(clientCredentials);
            SetValidator(clientCredentials);

            SetUserName(clientCredentials);
        }

        private void SetUserName(System.ServiceModel.Description.ClientCredentials clientCredentials)
        {
            // Each helper returns without change on null credentials, so SetOptions tolerates a
            // client that has none.
            if (clientCredentials == null)
                return;

            // A null or empty user name leaves the credentials without a user name; otherwise the
            // SecureString password is passed through ConvertTools.ConvertToString to fill the
            // plain string Password property.
            if (!string.IsNullOrEmpty(ConnectionParameters.UserName))
            {
                clientCredentials.UserName.UserName = ConnectionParameters.UserName;
                clientCredentials.UserName.Password = ConvertTools.ConvertToString(ConnectionParameters.UserPassword);
            }
        }

        private static void SetBehavior(System.ServiceModel.Description.ClientCredentials clientCredentials)
        {
            if (clientCredentials == null)
                return;

            // Custom mode makes WCF call the validator set in SetValidator for the server's
            // certificate; revocation checking is also turned off here, matching the chain policy
            // inside CustomCertificateValidator.
            clientCredentials.ServiceCertificate.Authentication.CertificateValidationMode =
                            System.ServiceModel.Security.X509CertificateValidationMode.Custom;
            clientCredentials.ServiceCertificate.Authentication.RevocationMode = System.Security.Cryptography.X509Certificates.X509RevocationMode.NoCheck;
        }

        private static void SetValidator(System.ServiceModel.Description.ClientCredentials clientCredentials)
        {
            if (clientCredentials == null)
                return;

            clientCredentials.ServiceCertificate.Authentication.CustomCertificateValidator = new CustomCertificateValidator();
        }

        private static void SetSertificate(System.ServiceModel.Description.ClientCredentials clientCredentials)
        {
            if (clientCredentials == null)
                return;

            clientCredentials.ClientCertificate.Certificate = CertificateFactory.CreateClientSertificate();
        }
    }
}
