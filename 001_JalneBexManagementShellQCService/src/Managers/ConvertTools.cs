/*
 * Copies a SecureString into an ordinary managed string through an unmanaged BSTR, which is zeroed
 * and freed in the finally block whether or not the copy succeeds.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace JalneBex.ManagementShell.QCServiceClient.Managers
{
    internal static class ConvertTools
    {
        public static String ConvertToString(this SecureString secureString)
        {
            IntPtr valuePtr = Marshal.SecureStringToBSTR(secureString);
            try
            {
                String result = Marshal.PtrToStringBSTR(valuePtr);
                return result;
            }
            finally
            {
                Marshal.ZeroFreeBSTR(valuePtr);
            }
        }
    }
}
