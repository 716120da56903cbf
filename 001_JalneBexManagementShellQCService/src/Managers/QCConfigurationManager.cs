/*
 * Reads QC workflows that match a name filter from the configuration service, in pages of ten.
 * GetQCWorkflows builds a fresh service client, opens a workflows channel and hands the client's
 * page method to ObjectsListsInvoker, which converts each page with the shared configuration
 * converter. Because the method is an iterator, the client is created only when enumeration
 * starts. It is disposed when enumeration finishes or when the enumerator is disposed.
 */
using System;
using System.Collections.Generic;
using JalneBex.ManagementShell.QCServiceClient.Converters;
using JalneBex.ServiceModel.Internal;
using JalneBex.ServiceModelPublic;
using Workflow = JalneBex.ServiceModel.Internal.Workflow;

namespace JalneBex.ManagementShell.QCServiceClient.Managers
{
    public class QCConfigurationManager : IQCConfigurationManager
    {
        /// <summary>
        /// Page size passed to the channel; a page shorter than this ends the enumeration.
        /// </summary>
        private const Int32 pageSize = 10;

        private QCServiceConnection ServiceConnection { get; set; }

        /// <summary>
        /// Create QC Configuration manager
        /// </summary>
        /// <param name="connection">QC Service connection</param>
        public QCConfigurationManager(QCServiceConnection connection)
        {
            ServiceConnection = connection;
        }

        /// <summary>
        /// Get all QC workflows
        /// </summary>
        /// <param name="workflowNameFilter">type of QC workflow</param> 
        public IEnumerable<IList<QCWorkflow>> GetQCWorkflows(String workflowNameFilter)
        {
            // The using block stays open across yields, so the client lives for as long as the
            // caller keeps enumerating.
            using (QCConfigurationServiceClient serviceClient = CreateQCConfigurationService())
            {
                Guid channelId = serviceClient.CreateWorkflowsChannel(workflowNameFilter);
                IEnumerable<IList<QCWorkflow>> pagedWorkflowsList = ObjectsListsInvoker.GetObjectsLists<QCWorkflow, Workflow>(
                    serviceClient.GetWorkflowsPage, channelId, pageSize, SharedConverters.ConverterForQCConfigurationObjects);
                foreach (IList<QCWorkflow> result in pagedWorkflowsList)
                {
                    yield return result;
                }
            }
        }

        /// <summary>
        /// Builds a client for the "QCConfigurationService" endpoint from the stored connection
        /// parameters; the caller owns and must dispose the returned client.
        /// </summary>
        private QCConfigurationServiceClient CreateQCConfigurationService()
        {
            ConnectionParameters connectionParameters = ServiceConnection.ConnectionParameters;
            CommunicationProvider communicationProvider = new CommunicationProvider(connectionParameters);
            CommunicationManager communicationManager = communicationProvider.GetCommunicationManager();
            System.ServiceModel.Channels.Binding httpBinding = communicationManager.CreateBinding();
            System.ServiceModel.EndpointAddress bindingEndpointAddress = communicationManager.CreateEndpointAddress(
                connectionParameters, "QCConfigurationService");
            ClientFactory clientFactory = communicationProvider.GetClientFactory();
            QCConfigurationServiceClient clientReader = clientFactory.CreateQCConfigurationService(
                httpBinding, bindingEndpointAddress);
            return clientReader;
        }
    }
}
