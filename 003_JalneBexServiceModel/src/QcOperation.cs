/*
 * Base for the public operation wrappers. It holds the internal operation and exposes the source
 * and target connection IDs and objects. Subclasses supply Type.
 */
using System;
using JalneBex.ServiceModel.Internal;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel
{
    public abstract class QcOperation
    {
        private readonly IOperation internalOperation;

        public abstract QcOperationType Type { get; }

        internal QcOperation(IOperation operation)
        {
            this.internalOperation = operation;
        }

        public Guid SourceConnectionId
        {
            get
            {
                return this.internalOperation.SourceConnectionId;
            }
        }

        public SystemEntry SourceObject
        {
            get
            {
                return this.internalOperation.SourceObject;
            }
        }

        public Guid TargetConnectionId
        {
            get
            {
                return this.internalOperation.TargetConnectionId;
            }
        }

        public SystemEntry TargetObject
        {
            get
            {
                return this.internalOperation.TargetObject;
            }
        }

        /// <summary>
        /// Only a sync-history operation can be a rollback, and only when OriginalOperationId is
        /// non-zero. For example, a value of 42 gives true and 0 gives false. Any other IOperation
        /// implementation always gives false.
        /// </summary>
        public bool IsRollback
        {
            get
            {
                var osh = this.internalOperation as SyncHistoryOperation;
                if (osh != null)
                {
                    if (osh.OriginalOperationId != 0)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        internal IOperation InternalOperation
        {
            get
            {
                return this.internalOperation;
            }
        }
    }
}
