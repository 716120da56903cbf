/*
 * Holds the outcome of one operation: the operation, its time, the service's id and name, and the
 * resulting and back-sync entries. Failure is not stored as a separate flag; it is derived from
 * the error message, so callers mark a result failed by setting ErrorMessage.
 */
using System;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel.Internal
{
    public class OperationResult : IOperationResult
    {
        private IOperation operation;
        private DateTime operationTime;
        private Guid serviceId;
        private string serviceName;
        private string errorMessage;
        private SystemEntry resultObject;
        private SystemEntry backSyncResultObject;

        public IOperation Operation
        {
            get { return operation; }
            set { operation = value; }
        }

        public DateTime OperationTime
        {
            get { return operationTime; }
            set { operationTime = value; }
        }

        public Guid ServiceId
        {
            get { return serviceId; }
            set { serviceId = value; }
        }

        public string ServiceName
        {
            get { return serviceName; }
            set { serviceName = value; }
        }

        public bool IsFailed
        {
            // A null or empty message means success, and any other text, such as "timeout", sets
            // IsFailed to true; setting ErrorMessage back to empty clears the failure.
            get { return !string.IsNullOrEmpty(errorMessage); }
        }

        public string ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; }
        }

        public SystemEntry ResultObject
        {
            get { return resultObject; }
            set { resultObject = value; }
        }

        public SystemEntry BackSyncResultObject
        {
            get { return backSyncResultObject; }
            set { backSyncResultObject = value; }
        }
    }
}
