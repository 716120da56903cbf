using System;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// Represents operation for mapping connections.
    /// </summary>
    public interface IMappingOperation
    {
        /// <summary>
        /// Gets the identifier of the first connection.
        /// </summary>
        Guid Connection1Id { get; }

        /// <summary>
        /// Gets the identifier of the second connection.
        /// </summary>
        Guid Connection2Id { get; }

        /// <summary>
        /// Gets the object to be mapped.
        /// </summary>
        ISystemEntryAccessor Object { get; }

        /// <summary>
        /// Gets the operation type.
        /// </summary>
        QcMappingType MappingType { get; }
    }
}
