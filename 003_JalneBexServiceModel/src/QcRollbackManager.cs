/*
 * Rolls back a recorded operation on the server. Rollback checks its argument, opens a new
 * QcRollbackClient for that single call and disposes it afterwards, building the client from the
 * stored connection parameters.
 */
using System;
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
    public class QcRollbackManager : IQcRollbackManager
    {
        readonly QcServiceConnectionParameters connectionParameters;

        internal QcRollbackManager(QcServiceConnectionParameters parameters)
        {
            connectionParameters = parameters;
        }

        public void Rollback(QcOperationResult operationResult)
        {
            if (operationResult == null)
                throw new ArgumentNullException("operationResult");


            // Checks run in order: a null argument, a result that is not a SyncHistoryOperation,
            // and then a failed operation each throw before any connection is made.
            var opRes = operationResult.InternalOperationResult as SyncHistoryOperation;
            if (opRes == null)
                throw new InvalidOperationException("operationResult");

            if (opRes.IsFailed)
                throw new ArgumentException("Could not roll back the failed operation.", "operationResult");


            using (var client = CreateQcRollbackClient())
            {
                client.Rollback(opRes);
            }
        }

        private QcRollbackClient CreateQcRollbackClient()
        {
            var connectionParameters = this.connectionParameters;
            var provider             = new QcCommunicationProvider(connectionParameters);
            var communicationManager = provider.GetCommunicationManager();
            var binding              = communicationManager.CreateBinding();
            var endPointAddress      = communicationManager.CreateEndpointAddress("QcRollback", "JalneBex.Server");
            var client               = new QcRollbackClient(binding, endPointAddress);
            return client;
        }
    }
}
