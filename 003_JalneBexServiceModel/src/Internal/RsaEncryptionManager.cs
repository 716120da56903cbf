/*
 * Performs one RSA operation per call with no chunking, so one call can only hold what a single
 * key-sized block allows. With a 2048-bit key, PKCS#1 v1.5 allows 256 − 11 = 245 bytes, which is
 * 122 UTF-16 characters. Decryption needs the private key.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// Uses RSA with PKCS#1 v1.5 padding, and the plaintext is encoded as
    /// UTF-16.
    /// </summary>
    internal class RsaEncryptionManager : IEncryptionManager, IDisposable
    {
        private RSA algorithm;

        public RsaEncryptionManager(RSA algorithm)
        {
            this.algorithm = algorithm;
        }

        public byte[] EncryptString(string str)
        {
            if (str == null)
            {
                // A null input gives a null result rather than an exception.
                return null;
            }
            byte[] bytes = Encoding.Unicode.GetBytes(str);
            byte[] result = this.algorithm.Encrypt(bytes, RSAEncryptionPadding.Pkcs1);
            return result;
        }

        public string DecryptToString(byte[] bytes)
        {
            if (bytes == null)
            {
                return null;
            }
            byte[] bytes2 = this.algorithm.Decrypt(bytes, RSAEncryptionPadding.Pkcs1);
            string result = Encoding.Unicode.GetString(bytes2);
            return result;
        }

        public void Dispose()
        {
            if (this.algorithm != null)
            {
                // Clears the RSA object that was handed to the constructor, so the caller must not
                // reuse it afterwards.
                this.algorithm.Clear();
            }
        }
    }
}
