/*
 * Builds public wrappers from internal operations, results and mapping operations. Null input
 * gives a null result instead of an exception. The operation type chooses the wrapper subclass,
 * and each subclass constructor checks that type again.
 */
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
    internal static class QcOperationFactory
    {
        public static QcOperation CreateOperation(IOperation internalOperation)
        {
            if (internalOperation == null)
            {
                return null;
            }

            // Provisioning, updating, deprovisioning and password synchronization each get their
            // own wrapper. Any other type returns null, the same as a null input, so callers
            // cannot tell the two cases apart.
            switch (internalOperation.Type) 
            {
                case OperationType.Provisioning:
                    return new QcProvisionOperation(internalOperation);

                case OperationType.Updating:
                    return new QcUpdateOperation(internalOperation);

                case OperationType.Deprovisioning:
                    return new QcDeprovisionOperation(internalOperation);

                 case OperationType.PasswordSynchronization:
                    return new QcPasswordSyncOperation(internalOperation);

                default:
                    return null;
            }
        }

        public static QcOperationResult CreateOperationResult(IOperationResult internalOperationResult)
        {
            if (internalOperationResult == null)
            {
                return null;
            }

            return new QcOperationResult(internalOperationResult);
        }

        public static QcMappedObjectsPair CreateMappedObjectsPair(IMappingOperation mappingOperation)
        {
            if (mappingOperation == null)
            {
                return null;
            }

            return new QcMappedObjectsPair(mappingOperation);
        }

        public static QcMappedObjectsPair CreateMappedObjectsPair(IMappingOperationResult mappingOperationResult)
        {
            // A result without an operation is treated like a missing result, because the pair
            // wraps only the operation.
            if ((mappingOperationResult == null) || (mappingOperationResult.Operation == null))
            {
                return null;
            }

            return new QcMappedObjectsPair(mappingOperationResult.Operation);
        }

        public static QcMappingOperationResult CreateMappingOperationResult(IMappingOperationResult mappingOperationResult)
        {
            // The same rule applies here: a null Operation gives null, even though the wrapper is
            // built from the result.
            if ((mappingOperationResult == null) || (mappingOperationResult.Operation == null))
            {
                return null;
            }

            return new QcMappingOperationResult(mappingOperationResult);
        }
    }
}
