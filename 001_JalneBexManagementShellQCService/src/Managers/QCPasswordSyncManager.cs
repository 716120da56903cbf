using System;
using System.Security;
using System.Text;
using JalneBex.ManagementShell.QCServiceClient.Converters;
using JalneBex.ManagementShell.QCServiceClient.Interfaces;
using JalneBex.ServiceModelPublic;

namespace JalneBex.ManagementShell.QCServiceClient.Managers
{
    public class QCPasswordSyncManager : IQCPasswordSyncManager
    {
        private QCServiceConnection ServiceConnection { get; set; }

        /// <summary>
        /// Creates QC Password Sync Manager connected to specified QC Server
        /// </summary>
        /// <param name="qcServiceConnection">An object that stores a connection to Quick Connect Service.</param>
        public QCPasswordSyncManager(QCServiceConnection qcServiceConnection)
        {
            this.ServiceConnection = qcServiceConnection;
        }

        /// <summary>
        /// Sets the user's password.
        /// </summary>
        /// <param name="qcObject">Specifies account to update password.</param>
        /// <param name="oldPassword">The current password.</param>
        /// <param name="newPassword">The new password.</param>
        /// <param name="errorMessage">Specifies the cause of setting operation failure.</param>
        /// <returns><b>true</b> if password was set successfully; otherwise, <b>false</b>.</returns>
        public bool SetObjectPassword(QCObject qcObject, SecureString oldPassword, SecureString newPassword, out string errorMessage)
        {
            if (qcObject == null)
            {
                throw new ArgumentNullException("qcObject");
            }
            // Each call opens its own password sync client and disposes it when the call returns.
            using (QCPasswordSyncServiceClient psWebService = this.CreateQCPasswordSyncServiceClient())
            {
                QCObjectEntry o1 = SharedConverters.ConverterForQCObjects.Convert(qcObject);
                // Both passwords are turned into plain strings only for the service call.
                // errorMessage and the result come from the service unchanged.
                return psWebService.SetObjectPassword(o1, ConvertTools.ConvertToString(oldPassword), ConvertTools.ConvertToString(newPassword), out errorMessage);
            }
        }

        /// <summary>
        /// Reset user's password.
        /// </summary>
        /// <param name="qcObject">Specifies account to reset password.</param>
        /// <param name="newPassword">The new password for account.</param>
        /// <param name="errorMessage">Specifies the cause of resetting operation failure.</param>
        /// <returns><b>true</b> if account password was successfully reset; otherwise, <b>false</b>.</returns>
        public bool ResetObjectPassword(QCObject qcObject, SecureString newPassword, out string errorMessage)
        {
            if (qcObject == null)
            {
                throw new ArgumentNullException("qcObject");
            }
            using (QCPasswordSyncServiceClient psWebService = this.CreateQCPasswordSyncServiceClient())
            {
                QCObjectEntry o1 = SharedConverters.ConverterForQCObjects.Convert(qcObject);
                return psWebService.ResetObjectPassword(o1, ConvertTools.ConvertToString(newPassword), out errorMessage);
            }
        }

        private QCPasswordSyncServiceClient CreateQCPasswordSyncServiceClient()
        {
            ConnectionParameters connectionParameters = ServiceConnection.ConnectionParameters;
            CommunicationProvider communicationProvider = new CommunicationProvider(connectionParameters);
            CommunicationManager communicationManager = communicationProvider.GetCommunicationManager();
            System.ServiceModel.Channels.Binding httpBinding = communicationManager.CreateBinding();
            System.ServiceModel.EndpointAddress bindingEndpointAddress = communicationManager.CreateEndpointAddress(
                connectionParameters, "QCPasswordSyncService");
            ClientFactory clientFactory = communicationProvider.GetClientFactory();
            QCPasswordSyncServiceClient clientReader = clientFactory.CreateQCPasswordSyncServiceClient(httpBinding, bindingEndpointAddress);
            return clientReader;
        }
    }
}
