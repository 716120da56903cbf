using System;

namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// Defines the interface of an encryption manager to encrypt/decrypt a string/password
    /// </summary>
    internal interface IEncryptionManager : IDisposable
    {
        /// <summary>
        /// Encrypts a string into bytes; DecryptToString is the matching inverse for the same
        /// manager instance's key material.
        /// </summary>
        byte[] EncryptString(String str);

        String DecryptToString(Byte[] bytes);
    }
}
