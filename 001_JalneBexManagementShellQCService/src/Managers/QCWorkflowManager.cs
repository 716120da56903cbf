/*
 * Implements IQCWorkflowManager by calling a remote workflow service through a client that is
 * built new for every call. The stored QCServiceConnection supplies the connection parameters.
 * CreateQCWorkflowServiceClient turns them into a binding, an endpoint address and a client, and
 * each public method disposes that client when its call returns or throws.
 */
using System;
using System.ServiceModel.Channels;

using JalneBex.ServiceModelPublic;


namespace JalneBex.ManagementShell.QCServiceClient.Managers
{
    public class QCWorkflowManager : IQCWorkflowManager
    {
        /// <summary>
        /// The constructor sets this once. It must be non-null, because every client creation reads
        /// its ConnectionParameters and a null connection would throw NullReferenceException there.
        /// </summary>
        private QCServiceConnection ServiceConnection
        {
            get;
            set;
        }

        public QCWorkflowManager(QCServiceConnection qcServiceConnection)
        {
            ServiceConnection = qcServiceConnection;
        }

        public string GetQCWorkflowStatus(string workflowName)
        {
            using (QCWorkflowServiceClient client = CreateQCWorkflowServiceClient())
            {
                string status = client.GetWorkflowStatus(workflowName);

                return status;
            }
        }
           
        public long StartQCWorkflow(string workflowName)
        {
            // This check runs before any client is built, so a null name fails without contacting
            // the service.
            if (workflowName == null)
            {
                throw new ArgumentNullException("workflowName");
            }

            using (QCWorkflowServiceClient service = CreateQCWorkflowServiceClient())
            {
                long workflowRunId = service.StartWorkflowRun(workflowName);

                return workflowRunId;
            }
        }

        /// <summary>
        /// The steps run in this order: the provider wraps the parameters, its communication
        /// manager makes the binding and the address for the endpoint named QCWorkflowService, and
        /// its client factory combines the two into a client that the caller must dispose.
        /// </summary>
        private QCWorkflowServiceClient CreateQCWorkflowServiceClient()
        {
            ConnectionParameters connectionParams = ServiceConnection.ConnectionParameters;

            CommunicationProvider communicationProvider = new CommunicationProvider(connectionParams);

            CommunicationManager communicationManager = communicationProvider.GetCommunicationManager();

            Binding binding = communicationManager.CreateBinding();

            var address = communicationManager.CreateEndpointAddress(connectionParams, "QCWorkflowService");

            ClientFactory clientFactory = communicationProvider.GetClientFactory();

            QCWorkflowServiceClient client = clientFactory.CreateQCWorkflowService(binding, address);

            return client;
        }
    }
}
