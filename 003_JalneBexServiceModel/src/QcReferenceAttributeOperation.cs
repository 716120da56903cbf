/*
 * Read-only wrapper over an IRefAttributeOperationValue that exposes its entry value and attribute
 * operation, each getter reading the wrapped object on every access.
 */
using JalneBex.ServiceModel.Internal;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel
{
    public class QcReferenceAttributeOperation
    {
        readonly IRefAttributeOperationValue internalOperation;
        internal QcReferenceAttributeOperation(IRefAttributeOperationValue operation)
        {
            internalOperation = operation;
        }

        public SystemEntry Value
        {
            get { return internalOperation.ValueSystemEntry; }
        }

        public QcAttributeOperation Operation
        {
            get { return internalOperation.AttributeOperation; }
        }
    }
}
