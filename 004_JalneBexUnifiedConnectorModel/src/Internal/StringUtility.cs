namespace JalneBex.UnifiedConnectorModel.Internal
{
    using System;
    using System.Text;

    /// <summary>
    /// Base64 over a string's UTF-8 bytes, for values that XML cannot carry verbatim.
    /// </summary>
    public static class StringUtility
    {
        public static string Base64EncodeString(string value)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
        }

        public static string Base64DecodeString(string encodedValue)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(encodedValue));
        }
    }
}
