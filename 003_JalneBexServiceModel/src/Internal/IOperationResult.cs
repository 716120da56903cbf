using System;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// Represents generic operation result.
    /// </summary>
    public interface IOperationResult<TOperation>
    {
        /// <summary>
        /// Gets operation.
        /// </summary>
        TOperation Operation { get; }

        /// <summary>
        /// Gets time when operation was performed.
        /// </summary>
        DateTime OperationTime { get; }

        /// <summary>
        /// Gest service identifier.
        /// </summary>
        Guid ServiceId { get; }

        /// <summary>
        /// Gets service name.
        /// </summary>
        String ServiceName { get; }

        /// <summary>
        /// Gets value indicating whether operation was failed.
        /// </summary>
        bool IsFailed { get; }

        /// <summary>
        /// Gets error message if operation was failed.
        /// </summary>
        String ErrorMessage { get; }
    }

    /// <summary>
    /// Represents operation result.
    /// </summary>
    public interface IOperationResult : IOperationResult<IOperation>
    {
        /// <summary>
        /// Gets operation result object.
        /// </summary>
        SystemEntry ResultObject { get; }

        /// <summary>
        /// Gets back sync operation result object.
        /// </summary>
        SystemEntry BackSyncResultObject { get; }
    }
}
