/*
 * Copies a SecureString's contents into an ordinary managed string through an unmanaged BSTR,
 * which is zeroed and freed afterwards even when the copy throws.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace JalneBex.ServiceModel
{
    internal static class ConvertationManager 
    {
        public static string ConvertToString(this SecureString secureString)
        {
            var ptr = Marshal.SecureStringToBSTR(secureString);
            try
            {
                return Marshal.PtrToStringBSTR(ptr);
            }
            finally
            {
                Marshal.ZeroFreeBSTR(ptr);
            }
        }
    }
}
