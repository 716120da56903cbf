using System.Security;

namespace JalneBex.ServiceModel
{
    /// <summary>
    /// <para>
    /// Represents the required connection parameters for a service based connection
    /// to a QuickConnect Server.
    /// </para>
    /// </summary>
    public class QcServiceConnectionParameters
    {
        /// <summary>
        /// <para>
        /// Gets or sets the server to connect to.
        /// </para>
        /// </summary>
        public string ServerName { get; private set; }

        /// <summary>
        /// <para>
        /// Gets or sets the port to connect to.
        /// </para>
        /// </summary>
        public int? Port { get; private set; }

        /// <summary>
        /// <para>
        /// Gets or sets the User Principal Name to use when authenticating.
        /// </para>
        /// </summary>
        public string Upn { get; private set; }

        /// <summary>
        /// <para>
        /// Gets or sets the user name to use when authenticating.
        /// </para>
        /// </summary>
        public string UserName { get; private set; }

        /// <summary>
        /// <para>
        /// Gets or sets the password to use when authenticating.
        /// </para>
        /// </summary>
        public SecureString UserPassword { get; private set; }

        /// <summary>
        /// <para>
        /// Gets or sets the name of the project to connect to.
        /// </para>
        /// </summary>
        public string ConnectionName { get; private set; }

        /// <summary>
        /// <para>
        /// Default Constructor.
        /// </para>
        /// </summary>
        public QcServiceConnectionParameters()
        {}

        /// <summary>
        /// <para>
        /// Constructor.
        /// </para>
        /// </summary>
        /// <param name="serverName">The name of the server to connect to.</param>
        /// <param name="port">The port to connect to.</param>
        /// <param name="upn">The UPN identifying the account to use when connecting.</param>
        /// <param name="userName">The account name of the credentials to use when connecting.</param>
        /// <param name="userPassword">The password of the credentials to use when connecting.</param>
        /// <param name="connectionName">The name of the project to connect to.</param>
        public QcServiceConnectionParameters( string serverName, int? port, string upn, string userName, SecureString userPassword, string connectionName )
        {
            // Values are stored as given with no validation; null server or user name passes
            // through unchanged.
            ServerName = serverName;
            // A null port leaves the choice of port to whoever builds the connection.
            Port = port;
            Upn = upn;
            UserName = userName;
            // The SecureString reference is kept, not copied, so disposing it elsewhere also
            // clears it here.
            UserPassword = userPassword;
            ConnectionName = connectionName;
        }
    }
}
