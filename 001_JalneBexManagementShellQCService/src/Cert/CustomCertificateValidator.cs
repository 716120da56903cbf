using System;
using System.IdentityModel.Selectors;
using System.IdentityModel.Tokens;
using System.Security.Cryptography.X509Certificates;

namespace JalneBex.ManagementShell.QCServiceClient.Cert
{
    /// <summary>
    /// Accepts a server certificate only when its built chain ends at the bundled authority,
    /// whatever the machine's own trust store says.
    /// </summary>
    class CustomCertificateValidator : X509CertificateValidator
    {
        public override void Validate(X509Certificate2 certificate)
        {
            var certificateChain = new X509Chain();
            certificateChain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
            certificateChain.ChainPolicy.VerificationFlags = X509VerificationFlags.AllowUnknownCertificateAuthority;

            var caCertificate = CertificateFactory.CreateCASertificate();
            certificateChain.ChainPolicy.ExtraStore.Add(caCertificate);
            // An untrusted root does not fail here, since the thumbprint test below decides the
            // authority; any other chain error, such as expiry or a bad signature, fails here.
            if (!certificateChain.Build(certificate))
                throw new SecurityTokenValidationException("Certificate was not issued by a trusted issuer");
            // At least two elements means the certificate did not end its own chain. The last
            // element must be the bundled authority, compared by thumbprint without regard to
            // case.
            if (certificateChain.ChainElements.Count < 2
                || !string.Equals(certificateChain.ChainElements[certificateChain.ChainElements.Count - 1].Certificate.Thumbprint,
                    caCertificate.Thumbprint, StringComparison.OrdinalIgnoreCase))
                throw new SecurityTokenValidationException("Certificate was not issued by a trusted issuer");
        }
    }
}
