/*
 * Wraps an IMappingOperationResult and exposes its time, service ID and name, failure flag and
 * error message as read-only properties that read the wrapped object on each access. The internal
 * members hand out the wrapped result and its history ID.
 */
using System;
using System.ServiceModel;
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
    public class QcMappingOperationResult
    {
        private readonly IMappingOperationResult internalOperationResult;

        internal QcMappingOperationResult(IMappingOperationResult operationResult)
        {
            internalOperationResult = operationResult;
        }


        public QcMappedObjectsPair Operation
        {
            // The factory is called on every read, converting the current internal operation
            // instead of caching a result.
            get { return QcOperationFactory.CreateMappedObjectsPair(internalOperationResult.Operation); }
        }

        public DateTime OperationTime
        {
            get { return internalOperationResult.OperationTime; }
        }

        public Guid QcServiceId
        {
            get { return internalOperationResult.ServiceId; }
        }

        public string QcServiceName
        {
            get { return internalOperationResult.ServiceName; }
        }

        public bool IsFailed
        {
            get { return internalOperationResult.IsFailed; }
        }

        public string ErrorMessage
        {
            get { return internalOperationResult.ErrorMessage; }
        }


        internal IMappingOperationResult InternalOperationResult
        {
            get { return internalOperationResult; }
        }

        internal long? ResultId
        {
            get
            {
                // ResultId is null unless the wrapped result is a SyncHistoryMappingOperation, in
                // which case that object's Id is returned.
                var res = InternalOperationResult as SyncHistoryMappingOperation;
                return res != null ? (long?) res.Id : null;
            }
        }
    }
}
