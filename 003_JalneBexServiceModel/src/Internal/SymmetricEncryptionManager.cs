/*
 * Encrypts strings with a symmetric algorithm supplied by the caller, through crypto streams,
 * using the algorithm's current Key and IV on every call. Encryption writes the text through a
 * StreamWriter, which by default uses UTF-8 without a byte-order mark, and decryption reads it
 * back with a StreamReader. Both sides must share the same key, IV, mode and padding.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace JalneBex.ServiceModel.Internal
{
    internal class SymmetricEncryptionManager : IEncryptionManager, IDisposable
    {
        private SymmetricAlgorithm algorithm;

        public SymmetricEncryptionManager(SymmetricAlgorithm algorithm)
        {
            this.algorithm = algorithm;
        }

        public byte[] EncryptString(string str)
        {
            if (str == null)
            {
                return null;
            }
            // A fresh encryptor per call starts every ciphertext from the configured IV, so equal
            // strings produce equal bytes.
            using (ICryptoTransform cryptoTransform = this.algorithm.CreateEncryptor())
            {
                byte[] result;
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write))
                    {
                        using (StreamWriter streamWriter = new StreamWriter(cryptoStream))
                        {
                            streamWriter.Write(str);
                        }
                    }
                    // Read only after the writer and the CryptoStream have been disposed, because
                    // disposing flushes them and writes the final padded block; ToArray still
                    // works on the MemoryStream they closed. With PKCS7 padding, for example,
                    // "abc" (3 UTF-8 bytes) becomes one 16-byte AES block.
                    result = memoryStream.ToArray();
                }
                return result;
            }
        }

        public string DecryptToString(byte[] bytes)
        {
            if (bytes == null)
            {
                return null;
            }
            string result;
            using (ICryptoTransform cryptoTransform = this.algorithm.CreateDecryptor())
            {
                using (MemoryStream memoryStream = new MemoryStream(bytes))
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Read))
                    {
                        using (StreamReader streamReader = new StreamReader(cryptoStream))
                        {
                            // A wrong key or corrupted bytes typically surface here as a
                            // CryptographicException when the padding is checked.
                            result = streamReader.ReadToEnd();
                        }
                    }
                }
            }
            return result;
        }

        public void Dispose()
        {
            if (this.algorithm != null)
            {
                // Clears the algorithm passed to the constructor, which the caller may still be
                // holding.
                this.algorithm.Clear();
            }
        }
    }
}
