/*
 * Chooses the communication manager and client factory for one connection: when
 * ConnectionParameters carries a non-empty user name it returns the user-name variants, otherwise
 * the plain base types.
 */
using System;
using JalneBex.ManagementShell.QCServiceClient.Communication;
using JalneBex.ManagementShell.QCServiceClient.Managers;
using JalneBex.ServiceModelPublic;

namespace JalneBex.ManagementShell.QCServiceClient
{
    class CommunicationProvider
    {
        private ConnectionParameters ConnectionParameters { get; set; }
        /// <summary>
        /// Both getters use this same test, so a caller gets a matching manager and factory for the
        /// same parameters.
        /// </summary>
        private bool IsUserNameAuthentication { get { return !string.IsNullOrEmpty(ConnectionParameters.UserName); } }

        public CommunicationProvider(ConnectionParameters connectionParameters)
        {
            // Checked here because IsUserNameAuthentication reads UserName from it.
            if (connectionParameters == null)
                throw new ArgumentNullException("connectionParameters");

            ConnectionParameters = connectionParameters;
        }

        public CommunicationManager GetCommunicationManager()
        {
            var res = IsUserNameAuthentication ? new CommunicationManagerEx() : new CommunicationManager();
            return res;
        }
        public ClientFactory GetClientFactory()
        {
            ClientFactory res = IsUserNameAuthentication ? new ClientFactoryEx(ConnectionParameters) : new ClientFactory();
            return res;
        }
    }
}
