/*
 * Configures a WCF client's credentials for certificate-based calls. It sets the client
 * certificate from CertificateFactory, switches service certificate validation to custom mode with
 * no revocation check, and installs a CustomCertificateValidator. Each step returns at once when
 * the credentials object is null, so SetOptions with a null argument changes nothing.
 */
using System.IdentityModel.Selectors;
using System.ServiceModel.Description;
using System.ServiceModel.Security;
using System.Security.Cryptography.X509Certificates;
using JalneBex.ServiceModel.Internal.Cert;

namespace JalneBex.ServiceModel.Internal
{
    internal class ClientCertificateOptions : CommunicationOptions
    {
        public ClientCertificateOptions(QcServiceConnectionParameters connectionParameters) : base(connectionParameters)
        {}

        public override void SetOptions(ClientCredentials clientCredentials)
        {
            SetSertificate(clientCredentials);
            SetBehavior(clientCredentials);
            SetValidator(clientCredentials);
        }

        /// <summary>
        /// Custom mode makes WCF check the service certificate with the validator assigned in
        /// SetValidator, so both settings are needed together; NoCheck skips revocation lookups for
        /// that certificate.
        /// </summary>
        private static void SetBehavior(ClientCredentials clientCredentials)
        {
            if (clientCredentials == null) return;
            clientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.Custom;
            clientCredentials.ServiceCertificate.Authentication.RevocationMode = X509RevocationMode.NoCheck;
        }

        private static void SetValidator(ClientCredentials clientCredentials)
        {
            if (clientCredentials == null) return;
            clientCredentials.ServiceCertificate.Authentication.CustomCertificateValidator = new CustomCertificateValidator();
        }

        private static void SetSertificate(ClientCredentials clientCredentials)
        {
            if (clientCredentials == null) return;
            clientCredentials.ClientCertificate.Certificate = CertificateFactory.CreateClientSertificate();
        }
    }
}
