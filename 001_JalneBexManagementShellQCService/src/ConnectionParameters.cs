using System.Security;

namespace JalneBex.ManagementShell.QCServiceClient
{
    /// <summary>
    /// Holds server name, port number, upn, user name and password (in case of using user name authentication on the server).
    /// </summary>
    public class ConnectionParameters
    {
        /// <summary>
        /// All values are set once, through the constructor. With the parameterless constructor
        /// every value stays null, which means localhost, no port, an SPN identity and no user-name
        /// sign-in.
        /// </summary>
        public string ServerName { get; private set; }
        public int? Port { get; private set; }
        public string Upn { get; private set; }
        public string UserName { get; private set; }
        public SecureString UserPassword { get; private set; }
        public string ConnectionName { get; private set; }

        public ConnectionParameters()
        {
        }

        public ConnectionParameters(string serverName, int? port, string upn, string userName, SecureString userPassword, string connectionName)
        {
            ServerName = serverName;
            Port = port;
            Upn = upn;
            UserName = userName;
            UserPassword = userPassword;
            ConnectionName = connectionName;
        }
    }
}
