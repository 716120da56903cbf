/*
 * Establishes connections to the service by probing it before handing out a connection object.
 * ConnectQCService opens and disposes a sync history reader client and, only if that succeeds,
 * wraps the parameters in a named QCServiceConnection. TryConnectQCService turns its exceptions
 * into a false result with a message. ConnectQCServiceGroup first builds parameters from plain
 * strings.
 */
using System;
using JalneBex.ServiceModelPublic;
using System.ServiceModel;
using NLog;
using System.Security;
using System.ServiceModel.Channels;

namespace JalneBex.ManagementShell.QCServiceClient.Managers
{
    public class QCServiceConnectionManager : IQCServiceConnectionManager
    {
        public QCServiceConnection ConnectQCService(ConnectionParameters connectionParameters)
        {
            // Opening the client is only a reachability check: no data is read, and a failure here
            // propagates before any connection object is created.
            using (QCSyncHistoryReaderClient reader = this.CreateQCSyncHistoryReader(connectionParameters))
            {
                reader.Open();
            }

            // The returned object keeps the parameters, which the other managers read back to
            // build their own clients.
            QCServiceConnection qcServiceConnection = new QCServiceConnection(connectionParameters)
            {
                Name = connectionParameters.ConnectionName ?? "DefaultConnection"
            };
            return qcServiceConnection;
        }

        /// <summary>
        /// Tries to connect to Quick Connect Service using specified connection parameters.
        /// </summary>
        /// <param name="connectionParameters">Connection parameters.</param>
        /// <param name="qcServiceConnection">An object that stores a connection to Quick Connect Service.</param>
        /// <param name="resultMessage">The cause of connection failure. <see langword="null"/> in case of success.</param>
        public bool TryConnectQCService(ConnectionParameters connectionParameters, out QCServiceConnection qcServiceConnection, out string resultMessage)
        {
            // Set first so that the out parameter is null on every failure path.
            qcServiceConnection = null;
            try
            {
                qcServiceConnection = ConnectQCService(connectionParameters);
                resultMessage = null;
                return true;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                resultMessage = string.Format("Communication error (probably Quick Connect service is unavailable). {0}", ex.Message);
                return false;
            }
            catch (Exception ex)
            {
                resultMessage = string.Format("Communication error. {0}", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Connects to the service group behind the server name with user-name sign-in, as
        /// ConnectQCService does for one set of connection parameters.
        /// </summary>
        public QCServiceConnection ConnectQCServiceGroup(string serverName, string userName, string userPassword)
        {
            var password = new SecureString();
            // A null password becomes an empty SecureString rather than an exception; the string
            // is copied character by character and then made read-only.
            foreach (char c in userPassword ?? string.Empty)
            {
                password.AppendChar(c);
            }
            password.MakeReadOnly();
            // Goes through ConnectQCService, so an unreachable server throws here rather than
            // returning false.
            return ConnectQCService(new ConnectionParameters(serverName, null, null, userName, password, null));
        }

        /// <summary>
        /// Uses the passed parameters directly, unlike the other managers' factories, because no
        /// connection object exists yet when it is called.
        /// </summary>
        private QCSyncHistoryReaderClient CreateQCSyncHistoryReader(ConnectionParameters connectionParameters)
        {
            CommunicationProvider communicationProvider = new CommunicationProvider(connectionParameters);
            CommunicationManager communicationManager = communicationProvider.GetCommunicationManager();
            Binding httpBinding = communicationManager.CreateBinding();
            System.ServiceModel.EndpointAddress bindingEndpointAddress = communicationManager.CreateEndpointAddress(
                connectionParameters, "QCSyncHistoryReaderService");
            ClientFactory clientFactory = communicationProvider.GetClientFactory();
            QCSyncHistoryReaderClient clientReader = clientFactory.CreateQCSyncHistoryReader(
                httpBinding, bindingEndpointAddress);
            return clientReader;
        }
    }
}
