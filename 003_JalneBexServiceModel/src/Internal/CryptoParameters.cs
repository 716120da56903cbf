using System;
using System.Security.Cryptography;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// Contains crypto parameters and pseudo-random constants.
    /// </summary>
    internal static class CryptoParameters
    {
        /// <summary>
        /// Session key.
        /// </summary>
        public static readonly byte[] SKey1 = Convert.FromBase64String("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA=");

        /// <summary>
        /// Initialization vector.
        /// </summary>
        public static readonly byte[] IV1 = Convert.FromBase64String("AAAAAAAAAAAAAAAAAAAAAA==");

        /// <summary>
        /// Session key.
        /// </summary>
        private static readonly byte[] SKey2 = Convert.FromBase64String("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA=");

        /// <summary>
        /// Initialization vector.
        /// </summary>
        private static readonly byte[] IV2 = Convert.FromBase64String("AAAAAAAAAAAAAAAAAAAAAA==");
    }
}
