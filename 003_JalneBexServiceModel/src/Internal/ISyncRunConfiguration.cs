using System;
using System.Collections.Generic;

namespace JalneBex.ServiceModel.Internal
{
using JalneBex.UnifiedConnectorModel;

/// <summary>
/// Common configuration contract interface
/// </summary>
public interface ISyncRunConfiguration
{
    /// <summary>
    /// Linked connections pair configuration
    /// </summary>
    LinkedObjectTypesPair LinkedTypesPairConfiguration { get; }
    
    /// <summary>
    /// Get connection with input identifier
    /// </summary>
    /// <param name="connectionId">Connection identifier</param>
    /// <returns>Connection</returns>
    Connection Connection(Guid connectionId);

    /// <summary>
    /// Get connector configuration of connection with input identifier
    /// </summary>
    /// <param name="connectionId">Connection identifier</param>
    /// <returns>Connector configuration</returns>
    QcConnectorInfo ConnectorConfig(Guid connectionId);

    /// <summary>
    /// Property as dictionary of object type and attributes which are used in service logic.
    /// </summary>
    IDictionary<string, AttributeSchemaCollection> UsedAttributes(Guid connectionId);

    /// <summary>
    /// Get attributes which should be loaded from source and target connection entries
    /// </summary>
    /// <param name="connectionId">Connection identifier</param>
    IDictionary<string, QcAttributeNameCollection> AttributesForImport(Guid connectionId);
}
}
