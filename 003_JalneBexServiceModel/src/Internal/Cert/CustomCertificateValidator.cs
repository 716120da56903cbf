/*
 * Accepts a presented certificate only if a chain can be built for it and the CA certificate from
 * CertificateFactory appears above the leaf in that chain; otherwise it throws
 * SecurityTokenValidationException.
 */
using System.IdentityModel.Selectors;
using System.IdentityModel.Tokens;
using System.Security.Cryptography.X509Certificates;
using JalneBex.ServiceModel.Internal.Cert;

namespace JalneBex.ServiceModel.Internal.Cert
{
    internal class CustomCertificateValidator : X509CertificateValidator
    {
        public override void Validate(X509Certificate2 certificate)
        {
            var chain = new X509Chain();
            chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
            var caCertificate = CertificateFactory.CreateCASertificate();
            // The CA is given through ExtraStore and AllowUnknownCertificateAuthority, so Build
            // can succeed when that CA is not in the machine's trusted root store.
            chain.ChainPolicy.ExtraStore.Add(caCertificate);
            chain.ChainPolicy.VerificationFlags = X509VerificationFlags.AllowUnknownCertificateAuthority;
            var chainValid = chain.Build(certificate);

            var issuedByCa = false;
            // The loop starts at index 1 because element 0 is the presented certificate itself, so
            // a CA certificate presented on its own does not pass.
            for (var i = 1; i < chain.ChainElements.Count; i++)
            {
                if (chain.ChainElements[i].Certificate.Thumbprint == caCertificate.Thumbprint)
                {
                    issuedByCa = true;
                    break;
                }
            }

            // The Count check rejects a chain that holds only the leaf, meaning no issuer was
            // found.
            if (!chainValid || chain.ChainElements.Count < 2 || !issuedByCa)
            {
                throw new SecurityTokenValidationException("Certificate was not issued by a trusted issuer");
            }
        }
    }
}
