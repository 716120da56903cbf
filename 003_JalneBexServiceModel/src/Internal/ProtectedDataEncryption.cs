/*
 * Encrypts strings with Windows DPAPI at machine scope, so the data can be decrypted on the same
 * computer, by any account there, but not on another. Text is encoded as UTF-16, and
 * CryptoParameters.IV1 is passed as optional entropy, which must be the same for Protect and
 * Unprotect.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace JalneBex.ServiceModel.Internal
{
    internal class ProtectedDataEncryption : IEncryptionManager, IDisposable
    {
        public byte[] EncryptString(string str)
        {
            if (str == null)
            {
                // A null input gives a null result rather than an exception.
                return null;
            }
            byte[] bytes = Encoding.Unicode.GetBytes(str);
            byte[] result = ProtectedData.Protect(bytes, CryptoParameters.IV1, DataProtectionScope.LocalMachine);
            return result;
        }

        public string DecryptToString(byte[] bytes)
        {
            if (bytes == null)
            {
                return null;
            }
            byte[] data = ProtectedData.Unprotect(bytes, CryptoParameters.IV1, DataProtectionScope.LocalMachine);
            string result = Encoding.Unicode.GetString(data);
            return result;
        }

        /// <summary>
        /// Holds no resources, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
