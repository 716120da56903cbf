using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace JalneBex.ManagementShell.Commandlets.BusinessLogic
{
    /// <summary>
    /// Logs on with the given user, domain and password and impersonates that user on the current
    /// thread until disposed, through the Windows logon API. Where that API is missing or refuses
    /// the logon, the constructor throws its error.
    /// </summary>
    internal class Impersonator : IDisposable
    {
        private const int LOGON32_LOGON_NEW_CREDENTIALS = 9;
        private const int LOGON32_PROVIDER_WINNT50 = 3;

        private IntPtr token = IntPtr.Zero;

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string userName, string domain, string password, int logonType, int logonProvider, out IntPtr token);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool ImpersonateLoggedOnUser(IntPtr token);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool RevertToSelf();

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// The new-credentials logon keeps the caller's local identity and uses the given
        /// credentials for the connections to other machines, such as the service's.
        /// </summary>
        public Impersonator(string userName, string domain, string password)
        {
            if (!LogonUser(userName, domain, password, LOGON32_LOGON_NEW_CREDENTIALS, LOGON32_PROVIDER_WINNT50, out token))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            if (!ImpersonateLoggedOnUser(token))
            {
                int error = Marshal.GetLastWin32Error();
                CloseHandle(token);
                token = IntPtr.Zero;
                throw new Win32Exception(error);
            }
        }

        public void Dispose()
        {
            if (token != IntPtr.Zero)
            {
                RevertToSelf();
                CloseHandle(token);
                token = IntPtr.Zero;
            }
        }
    }
}
