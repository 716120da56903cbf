using System;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// Represents operation in source/target system.
    /// </summary>
    public interface IOperation
    {
        /// <summary>
        /// Gets type of the operation.
        /// </summary>
        OperationType Type { get; }

        /// <summary>
        /// Gets source connection identifier.
        /// </summary>
        Guid SourceConnectionId { get; }

        /// <summary>
        /// Gets source object.
        /// </summary>
        SystemEntry SourceObject { get; }

        /// <summary>
        /// Gets target connection identifier.
        /// </summary>
        Guid TargetConnectionId { get; }

        /// <summary>
        /// Gets target object.
        /// </summary>
        SystemEntry TargetObject { get; }

        /// <summary>
        /// Gets operation request.
        /// </summary>
        Request OperationRequest { get; }

        /// <summary>
        /// Gets back sync operation request.
        /// </summary>
        Request BackSyncRequest { get; }
    }
}
