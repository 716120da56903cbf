using System;
using System.Runtime.InteropServices;
using System.Security;
using JalneBex.ManagementShell.Interfaces;

namespace JalneBex.ManagementShell.Commandlets.BusinessLogic
{
    /// <summary>
    /// The parameters of a service connection that Connect-QCService saves for the other commands.
    /// A user given as "domain\user" or "user@domain" is split into User and Domain; with no user
    /// the connection runs under the caller's own identity, and with no server it goes to this
    /// machine.
    /// </summary>
    internal class ConnectionParameters : IConnectionParameters
    {
        public ConnectionParameters()
        {
        }

        public ConnectionParameters(string serverName, int? port, string userName, SecureString password)
        {
            ServerName = serverName;
            Port = port;
            Password = password;
            if (userName == null)
            {
                return;
            }
            int slash = userName.IndexOf('\\');
            int at = userName.LastIndexOf('@');
            if (slash >= 0)
            {
                Domain = userName.Substring(0, slash);
                User = userName.Substring(slash + 1);
            }
            else if (at >= 0)
            {
                User = userName.Substring(0, at);
                Domain = userName.Substring(at + 1);
            }
            else
            {
                User = userName;
            }
        }

        public string ServerName { get; private set; }

        public int? Port { get; private set; }

        public string User { get; private set; }

        public string Domain { get; private set; }

        public SecureString Password { get; private set; }

        /// <summary>
        /// The password as the logon API takes it; a missing password is an empty one.
        /// </summary>
        public static string ToPlainString(SecureString secureString)
        {
            if (secureString == null)
            {
                return string.Empty;
            }
            IntPtr bstr = Marshal.SecureStringToBSTR(secureString);
            try
            {
                return Marshal.PtrToStringBSTR(bstr);
            }
            finally
            {
                Marshal.ZeroFreeBSTR(bstr);
            }
        }
    }
}
