/*
 * Creates X509Certificate2 objects from three embedded resources. The service and CA certificates
 * load without a password. The client certificate opens with a password and PersistKeySet, so its
 * private key is kept in the key store. Each call returns a new instance.
 */
using System.Security.Cryptography.X509Certificates;

namespace JalneBex.ServiceModel.Internal.Cert
{
    internal class CertificateFactory
    {
        public static X509Certificate2 CreateServiceSertificate()
        {
            var certificate = new X509Certificate2(JalneBex.ServiceModel.Properties.Resources.qcService);
            return certificate;
        }

        public static X509Certificate2 CreateClientSertificate()
        {
            return new X509Certificate2(JalneBex.ServiceModel.Properties.Resources.captureAgentService,
                "<client-certificate-password>",
                X509KeyStorageFlags.PersistKeySet);
        }

        public static X509Certificate2 CreateCASertificate()
        {
            return new X509Certificate2(JalneBex.ServiceModel.Properties.Resources.rootCA);
        }
    }
}
