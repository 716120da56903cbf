/*
 * Public view of one operation result: when it happened, which service ran it, and whether it
 * failed with which message. The underlying operation is wrapped through QcOperationFactory.
 */
using System;
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
    public class QcOperationResult
    {
        private readonly IOperationResult internalOperationResult;

        internal QcOperationResult(IOperationResult operationResult)
        {
            this.internalOperationResult = operationResult;
        }

        public QcOperation Operation
        {
            get
            {
                // Builds a new wrapper on every read, so two reads return different objects. The
                // value is null when the internal operation is null or has a type the factory does
                // not recognize.
                return QcOperationFactory.CreateOperation(this.internalOperationResult.Operation);
            }
        }

        public DateTime OperationTime
        {
            get
            {
                return this.internalOperationResult.OperationTime;
            }
        }

        public Guid QcServiceId
        {
            get
            {
                return this.internalOperationResult.ServiceId;
            }
        }

        public string QcServiceName
        {
            get
            {
                return this.internalOperationResult.ServiceName;
            }
        }

        public bool IsFailed
        {
            get
            {
                return this.internalOperationResult.IsFailed;
            }
        }

        public string ErrorMessage
        {
            get
            {
                return this.internalOperationResult.ErrorMessage;
            }
        }

        internal IOperationResult InternalOperationResult
        {
            get
            {
                return this.internalOperationResult;
            }
        }

        /// <summary>
        /// Has a value only when the internal result is a sync-history operation, whose Id is
        /// returned. Any other result gives null.
        /// </summary>
        internal long? ResultId
        {
            get
            {
                var osh = this.InternalOperationResult as SyncHistoryOperation;
                if (osh != null)
                {
                    return osh.Id;
                }

                return null;
            }
        }
    }
}
