using System.ServiceModel;
using JalneBex.UnifiedConnectorModel;
using System.ServiceModel.Description;

namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// Types of algorithms that can be used for encryption and decryption
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
    public enum AlgorithmTypes
    {
        /// <summary>
        /// AES
        /// </summary>
        Aes,
        /// <summary>
        /// RSA
        /// </summary>
        RSA,
        /// <summary>
        /// Rijndael
        /// </summary>
        Rijndael
    }
}
