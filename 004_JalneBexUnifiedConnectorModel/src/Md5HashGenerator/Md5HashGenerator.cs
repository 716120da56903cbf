namespace JalneBex.UnifiedConnectorModel.Md5HashGenerator
{
    using System;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// MD5 hashes of strings, taken over the string's UTF-8 bytes.
    /// </summary>
    public static class Md5HashGenerator
    {
        /// <summary>
        /// The 16 bytes of the hash.
        /// </summary>
        public static byte[] GetHashBytes(string value)
        {
            using (MD5 md5 = MD5.Create())
            {
                return md5.ComputeHash(Encoding.UTF8.GetBytes(value));
            }
        }

        /// <summary>
        /// The hash as 32 lower-case hex digits.
        /// </summary>
        public static string GetHashString(string value)
        {
            return Convert.ToHexString(GetHashBytes(value)).ToLowerInvariant();
        }
    }
}
