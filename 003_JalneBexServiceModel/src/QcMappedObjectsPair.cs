/*
 * Public wrapper for a mapping between two objects held under two connections. It exposes both
 * connection IDs and looks up the object by connection ID through the internal mapping operation.
 */
using System;
using JalneBex.ServiceModel.Internal;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel
{
    public class QcMappedObjectsPair
    {
        private readonly IMappingOperation internalMappingOperation;

        internal QcMappedObjectsPair(IMappingOperation mappingOperation)
        {
            this.internalMappingOperation = mappingOperation;
        }

        public Guid Connection1Id
        {
            get
            {
                return this.internalMappingOperation.Connection1Id;
            }
        }

        public Guid Connection2Id
        {
            get
            {
                return this.internalMappingOperation.Connection2Id;
            }
        }

        /// <summary>
        /// Pass Connection1Id or Connection2Id to get that side's object. The lookup goes straight
        /// to the internal Object indexer.
        /// </summary>
        public SystemEntry GetObject(Guid connectionId)
        {
            return this.internalMappingOperation.Object[connectionId];
        }

        internal IMappingOperation InternalMappingOperation
        {
            get
            {
                return this.internalMappingOperation;
            }
        }
    }
}
