using System;

namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// Represents mapping synchronization history run, which results can be analyzed after execution.
    /// </summary>
    public interface IMappingSyncHistoryRun : ISyncHistoryRun
    {
        /// <summary>
        /// Gets mapping execution identifier.
        /// </summary>
        Int64 RunId { get; }

        /// <summary>
        /// Gets value indicating whether run was performed in unmapping mode.
        /// </summary>
        bool IsUnmappingRun { get; }

        /// <summary>
        /// Gets value indicating whether run was performed in quick mode.
        /// </summary>
        bool IsQuickRun { get; }

        /// <summary>
        /// Gets value indicating whether run was performed according to schedule.
        /// </summary>
        bool IsScheduled { get; }

        /// <summary>
        /// Gets linked connection pair identifier.
        /// </summary>
        Guid LinkedConnectionsPairId { get; }

        /// <summary>
        /// Gets linked object types pair identifier.
        /// </summary>
        Guid LinkedObjectTypesPairId { get; }

        /// <summary>
        /// Gets identifier of the first connection in the pair.
        /// </summary>
        Guid Connection1Id { get; }

        /// <summary>
        /// Gets identifier of the second connection in the pair.
        /// </summary>
        Guid Connection2Id { get; }

        /// <summary>
        /// Gets name of the connection.
        /// </summary>
        /// <param name="connectionId">Connection identifier.</param>
        /// <returns>Connection name.</returns>
        string ConnectionName(Guid connectionId);

        /// <summary>
        /// Gets object type.
        /// </summary>
        /// <param name="connectionId">Connection identifier.</param>
        /// <returns>Object type.</returns>
        string ObjectType(Guid connectionId);

        /// <summary>
        /// Gets mapping counter collection.
        /// </summary>
        QcCounterCollection Counters { get; }
    }
}
