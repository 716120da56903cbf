/*
 * Extends the sync-history client factory for user-name authentication by configuring a channel's
 * client credentials. It sets the client certificate from CertificateFactory and custom
 * service-certificate validation without revocation checks. It also sets the validator that
 * requires the expected CA, and the user name and password from the connection parameters. Each
 * step does nothing when given null credentials.
 */
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Security;
using JalneBex.ServiceModel.Internal;
using JalneBex.ServiceModel.Internal.Cert;
using CustomCertificateValidator = JalneBex.ServiceModel.Internal.Cert.CustomCertificateValidator;

namespace JalneBex.ServiceModel
{
    internal class QcServiceClientFactoryEx : QcServiceClientFactory
    {
        private QcServiceConnectionParameters ConnectionParameters { get; set; }

        public QcServiceClientFactoryEx(QcServiceConnectionParameters connectionParameters)
        {
            ConnectionParameters = connectionParameters;
        }

        /// <summary>
        /// The four steps set separate credential properties. Behavior sets the Custom mode, and
        /// the validator set here is what that mode uses.
        /// </summary>
        private void SetOptions(ClientCredentials clientCredentials)
        {
            SetSertificate(clientCredentials);
            SetBehavior(clientCredentials);
            SetValidator(clientCredentials);
            SetUserName(clientCredentials);
        }

        private void SetUserName(ClientCredentials clientCredentials)
        {
            if (clientCredentials == null)
            {
                return;
            }

            // Credentials are left untouched when UserName is empty. The password is converted to
            // a plain string through ConvertationManager.
            if (!string.IsNullOrEmpty(ConnectionParameters.UserName))
            {
                clientCredentials.UserName.UserName = ConnectionParameters.UserName;
                clientCredentials.UserName.Password = ConvertationManager.ConvertToString(ConnectionParameters.UserPassword);
            }
        }

        private static void SetBehavior(ClientCredentials clientCredentials)
        {
            if (clientCredentials == null)
            {
                return;
            }

            // Custom mode sends service-certificate checks to the validator assigned in
            // SetValidator, and that validator does not check revocation either.
            clientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.Custom;
            clientCredentials.ServiceCertificate.Authentication.RevocationMode = System.Security.Cryptography.X509Certificates.X509RevocationMode.NoCheck;
        }

        private static void SetValidator(ClientCredentials clientCredentials)
        {
            if (clientCredentials == null)
            {
                return;
            }

            clientCredentials.ServiceCertificate.Authentication.CustomCertificateValidator = new CustomCertificateValidator();
        }

        private static void SetSertificate(ClientCredentials clientCredentials)
        {
            if (clientCredentials == null)
            {
                return;
            }

            clientCredentials.ClientCertificate.Certificate = CertificateFactory.CreateClientSertificate();
        }
    }
}
