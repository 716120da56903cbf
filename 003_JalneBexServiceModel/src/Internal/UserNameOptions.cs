/*
 * Applies the same certificate setup as ClientCertificateOptions and then also puts a user name
 * and password on the client credentials. SetOptions runs four null-guarded steps in turn: client
 * certificate, custom validation mode with no revocation check, custom validator, and finally the
 * user name. The password comes from the connection parameters through
 * ConvertationManager.ConvertToString.
 */
using System.IdentityModel.Selectors;
using System.ServiceModel.Description;
using System.ServiceModel.Security;
using System.Security.Cryptography.X509Certificates;
using JalneBex.ServiceModel.Internal.Cert;

namespace JalneBex.ServiceModel.Internal
{
    internal class UserNameOptions : CommunicationOptions
    {
        public UserNameOptions(QcServiceConnectionParameters connectionParameters) : base(connectionParameters) {}

        public override void SetOptions(ClientCredentials clientCredentials)
        {
            SetSertificate(clientCredentials);
            SetBehavior(clientCredentials);
            SetValidator(clientCredentials);
            SetUserName(clientCredentials);
        }

        /// <summary>
        /// Unlike the other steps this is an instance method, because it reads ConnectionParameters
        /// from the base class.
        /// </summary>
        private void SetUserName(ClientCredentials clientCredentials)
        {
            if (clientCredentials == null) return;
            // Credentials are written only when a user name is set; with a null or empty UserName
            // both UserName and Password stay untouched, whatever UserPassword holds.
            if (!string.IsNullOrEmpty(ConnectionParameters.UserName))
            {
                clientCredentials.UserName.UserName = ConnectionParameters.UserName;
                clientCredentials.UserName.Password = ConvertationManager.ConvertToString(ConnectionParameters.UserPassword);
            }
        }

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
