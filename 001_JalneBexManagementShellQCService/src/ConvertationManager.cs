using System;
using System.Runtime.InteropServices;
using System.Security;

namespace JalneBex.ManagementShell.QCServiceClient
{
    static class ConvertationManager
    {
        /// <summary>
        /// Converter from SecureString to String object.
        /// </summary>
        /// <param name = "secureString">SecureString argument.</param>
        /// <returns>String object with the characters from the secureString.</returns>
        public static String ConvertToString(SecureString secureString)
        {
            // The BSTR holds the password in plain text, so it is zeroed and freed in finally even
            // if the copy fails.
            IntPtr p = Marshal.SecureStringToBSTR(secureString);
            try
            {
                return Marshal.PtrToStringBSTR(p);
            }
            finally
            {
                Marshal.ZeroFreeBSTR(p);
            }
        }
    }
}
