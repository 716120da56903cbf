using System.Security.Cryptography.X509Certificates;
using NLog;
using Resources = JalneBex.ManagementShell.QCServiceClient.Properties.Resources;

namespace JalneBex.ManagementShell.QCServiceClient.Cert
{
    /// <summary>
    /// Builds the certificates this client uses from bundled resources: the service identity, the
    /// client sign-in certificate and the authority that server certificates must chain to.
    /// </summary>
    class CertificateFactory
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();

        public static X509Certificate2 CreateServiceSertificate()
        {
            var rootCertificate = new X509Certificate2(Resources.qcService);
            return rootCertificate;
        }
        /// <summary>
        /// To create client certificate on client machine, export its private key from it on the server machine and 
        /// import it on the client machine.
        /// </summary>
        public static X509Certificate2 CreateClientSertificate()
        {
            // PersistKeySet keeps the imported private key in the key store after this object is
            // released, so the client can still sign with it.
            return new X509Certificate2(Resources.managementShell, "<client-certificate-password>", X509KeyStorageFlags.PersistKeySet);
        }
        public static X509Certificate2 CreateCASertificate()
        {
            return new X509Certificate2(Resources.rootCA);
        }
    }
}
