using System;

namespace JalneBex.ServiceModel
{
    /// <summary>
    /// Represents class which hold settings that allow map two mapping pairs together.
    /// </summary>
    public interface IQcSharedMappingSettings
    {
        /// <summary>
        /// Gets main mapping pair.
        /// </summary>
        IQcMappingPair MappingPair { get; }

        /// <summary>
        /// Gets shared mapping pair.
        /// </summary>
        IQcMappingPair SharedMappingPair { get; }

        /// <summary>
        /// Gets the identifier of connection shared with the specified connection.
        /// </summary>
        /// <param name="connectionId">Identifier of connection to be shared with other connection.</param>
        /// <returns>Identifier of shared connection.</returns>
        Guid GetAssociatedConnection(Guid connectionId);

        /// <summary>
        /// Sets shared connection identifier for the specified connection.
        /// </summary>
        /// <param name="connectionId">Connection identifier.</param>
        /// <param name="sharedConnectionId">Shared connection identifier.</param>
        void SetAssociatedConnection(Guid connectionId, Guid sharedConnectionId);
    }
}
