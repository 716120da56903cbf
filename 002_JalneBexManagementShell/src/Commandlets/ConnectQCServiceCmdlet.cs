/*
 * Connects the shell to a QuickConnect service and stores the session for the other QC cmdlets.
 * Credentials come from either a PSCredential or an account and password pair. They are used for
 * two connections in turn: first a service client connection that must succeed, then a
 * business-logic connection saved under the key "DefaultQCConnection", which the Get, New, Set and
 * Remove cmdlets read back. The client connection is saved and written to the pipeline only when
 * both steps succeed.
 */
using System;
using System.Management.Automation;
using System.Security;
using JalneBex.ManagementShell.Commandlets.BusinessLogic;
using JalneBex.ManagementShell.QCServiceClient;
using ConnectionParameters = JalneBex.ManagementShell.QCServiceClient.ConnectionParameters;

namespace JalneBex.ManagementShell.Commandlets
{
    [Cmdlet(VerbsCommunications.Connect, "QCService")]
    public class ConnectQCServiceCmdlet : QCServiceCmdlet
    {
        /// <summary>
        /// Specifies a QuickConnect for Active Directory service
        /// </summary>
        [Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [Alias("Server")]
        public string ServerName { get; set; }

        /// <summary>
        /// Specifies a used QuickConnect for Active Directory service port
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 1, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        public int? Port { get; set; }

        /// <summary>
        /// Specifies a user account with privileges needed to access service
        /// </summary>
        [Parameter(ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [Alias("User", "ca")]
        public string ConnectionAccount { get; set; }

        /// <summary>
        /// Specifies password of user account with privileges needed to access service
        /// </summary>
        [Parameter(ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [Alias("Pwd", "cp")]
        public SecureString ConnectionPassword { get; set; }

        /// <summary>
        /// When supplied, this takes precedence over ConnectionAccount and ConnectionPassword in
        /// GetCredentials.
        /// </summary>
        [Alias("Cred")]
        [Credential()]
        [ValidateNotNullOrEmpty]
        [Parameter]
        public PSCredential Credential { get; set; }

        protected override void ProcessRecord()
        {
            base.ProcessRecord();

            // A failed attempt is reported as a warning rather than an error, and the cmdlet
            // returns with no output and nothing saved.
            IQCServiceConnectionManager connectionManager = QCManagersFactory.GetQCServiceConnectionManager();
            ConnectionParameters connectionParameters = CreateConnectionParameters();
            QCServiceConnection serviceConnection;
            string message;

            if (!connectionManager.TryConnectQCService(connectionParameters, out serviceConnection, out message))
            {
                this.WriteWarning(message);
                return;
            }

            try
            {
                string userName;
                SecureString userPassword;

                // Credentials are read a second time here with the same precedence as in
                // CreateConnectionParameters, so both connections use the same account.
                GetCredentials(out userName, out userPassword);

                Interfaces.IConnectionParameters connectionParams =
                    new BusinessLogic.ConnectionParameters(ServerName, Port, userName, userPassword);

                // Any exception from creating or saving this second connection is caught below.
                ManagersFactory.CreateServiceConnection(connectionParams);

                // Other cmdlets look the connection up by this exact key, so changing it here
                // means they no longer find it.
                SaveConnection(connectionParams, "DefaultQCConnection");
            }
            catch (Exception ex)
            {
                // Reported as an OpenError with an empty error id. The return skips saving the
                // client connection, even though TryConnectQCService already succeeded.
                WriteError(new ErrorRecord(ex, "", ErrorCategory.OpenError, null));
                return;
            }

            // Runs only after the business-logic connection was saved, so both connections end up
            // stored together.
            SaveConnection(serviceConnection);

            WriteObject(serviceConnection);
        }

        /// <summary>
        /// Uses the PSCredential when it is non-null and otherwise the separate account and
        /// password. Neither of those is mandatory, so both outputs can be null.
        /// </summary>
        private void GetCredentials(out string userName, out SecureString userPassword)
        {
            if (Credential != null)
            {
                userName = Credential.UserName;
                userPassword = Credential.Password;
                return;
            }

            userName = this.ConnectionAccount;
            userPassword = this.ConnectionPassword;
        }

        private ConnectionParameters CreateConnectionParameters()
        {
            string userName;
            SecureString userPassword;

            GetCredentials(out userName, out userPassword);

            // Null is passed in the third and sixth constructor positions; only the server, port
            // and credentials come from the cmdlet's parameters. Port stays null when it is not
            // given.
            ConnectionParameters connectionParameters =
                new ConnectionParameters(ServerName, Port, null, userName, userPassword, null);

            return connectionParameters;
        }
    }
}
