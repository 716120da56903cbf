using System;
using System.Security.Cryptography;
using JalneBex.UnifiedConnectorModel.Md5HashGenerator;
using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// Collection of methods for creating algorithms.
    /// </summary>
    public static class AlgorithmFactory
    {
        /// <summary>
        /// Creates an AES-256 algorithm wrapper.
        /// </summary>
        /// <returns>A new AES-256 algorithm wrapper.</returns>
        public static AlgorithmWrapper CreateAes256Algorithm()
        {
            return new AlgorithmWrapper(new AesCryptoServiceProvider
            {
                KeySize = 256
            });
        }

        /// <summary>
        /// Creates RSA-1024 algorithm wrapper.
        /// </summary>
        /// <returns>A new RSA-1024 algorithm wrapper.</returns>
        public static AlgorithmWrapper CreateRSA1024Algorithm()
        {
            return new AlgorithmWrapper(new RSACryptoServiceProvider
            {
                KeySize = 1024
            });
        }

        /// <summary>
        /// Creates a Rijndael-256 algorithm wrapper.
        /// </summary>
        /// <returns>A new Rijndael-256 algorithm wrapper.</returns>
        public static AlgorithmWrapper CreateRijndael256Algorithm()
        {
            // Rijndael is used here with a 256-bit block, which the Aes class does not allow. The
            // feedback size is kept equal to the block size.
            return new AlgorithmWrapper(new RijndaelManaged
                {
                    KeySize = 256,
                    BlockSize = 256,
                    FeedbackSize = 256
                });
        }

        /// <summary>
        /// Creates a password-based <see cref="AesCryptoServiceProvider">AES-256</see> algorithm wrapper.
        /// </summary>
        /// <param name="pwd">Raw password.</param>
        /// <returns>A new password-based <see cref="AesCryptoServiceProvider">AES-256</see> algorithm wrapper.</returns>
        public static AlgorithmWrapper CreatePasswordBasedAes256Algorithm(string pwd)
        {
            // MD5 yields 16 bytes, so two hashes fill the 32-byte key. Bytes 0-15 come from
            // password then constant, and bytes 16-31 from constant then password. Changing either
            // string or their order makes files saved earlier undecryptable.
            var key = new byte[32];
            Array.Copy(Md5HashGenerator.GetHashBytes(pwd + "{AD8FB1E5-7F09-4BE2-A9A2-777B81642842}"), 0, key, 0, 16);
            Array.Copy(Md5HashGenerator.GetHashBytes("{AD8FB1E5-7F09-4BE2-A9A2-777B81642842}" + pwd), 0, key, 16, 16);

            // The IV depends only on the constant, so every password shares it. It must stay fixed
            // for existing files to be read.
            var iv = new byte[16];
            Array.Copy(Md5HashGenerator.GetHashBytes("{5C65C9AE-3D34-49DD-AED0-3D47749F9A31}"), iv, 16);

            // KeySize comes before Key in the initializer because setting KeySize discards any key
            // already set. BlockSize must be 128 for AES.
            return new AlgorithmWrapper(new AesCryptoServiceProvider
            {
                KeySize = 256,
                BlockSize = 128,
                IV = iv,
                Key = key
            });
        }

        /// <summary>
        /// Creates an algorithm instance from its XML representation.
        /// </summary>
        /// <param name="xmlString">XML representation of the algorithm.</param>
        /// <returns>A new algorithm instance.</returns>
        public static AlgorithmWrapper CreateFromString(string xmlString)
        {
            return XmlTools.ReadInOuterScope(xmlString, new AlgorithmWrapper(), (r, w) => w.ReadXml(r));
        }

    }
}
