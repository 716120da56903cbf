using System;
using JalneBex.ServiceModelPublic;
using JalneBex.ManagementShell.QCServiceClient.Utils;
using System.ServiceModel;
using NLog;
using System.ServiceModel.Channels;

namespace JalneBex.ManagementShell.QCServiceClient.Managers
{
    public class QCServiceConnectionManager : IQCServiceConnectionManager
    {
        /// <summary>
        /// Opens and then disposes a sync history reader only to check that the endpoint answers.
        /// If Open fails, the exception goes to the caller and no connection object is made.
        /// </summary>
        public QCServiceConnection ConnectQCService(ConnectionParameters connectionParameters)
        {
            using (QCSyncHistoryReaderClient reader = this.CreateQCSyncHistoryReader(connectionParameters))
            {
                reader.Open();
            }

            // The returned object holds only the parameters and a name. A null ConnectionName
            // becomes "DefaultConnection".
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
            qcServiceConnection = null;
            try
            {
                qcServiceConnection = ConnectQCService(connectionParameters);
                resultMessage = null;
                return true;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                // The format string has no placeholder, so ex.Message is not part of the resulting
                // text.
                resultMessage = string.Format("Communication error (probably Quick Connect service is unavailable).", ex.Message);
                return false;
            }
            catch (Exception ex)
            {
                resultMessage = string.Format("Communication error.", ex.Message);
                return false;
            }
        }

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
