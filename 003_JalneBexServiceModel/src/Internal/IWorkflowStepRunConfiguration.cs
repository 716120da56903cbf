using System.Collections.Generic;

namespace JalneBex.ServiceModel.Internal
{
using JalneBex.UnifiedConnectorModel;

/// <summary>
/// Workflow step run configuration object interface
/// </summary>
public interface IWorkflowStepRunConfiguration : ISyncRunConfiguration
{
    /// <summary>
    /// Configuration of workflow step
    /// </summary>
    WorkflowStep StepConfig { get; }

    /// <summary>
    /// linked connections pair configuration
    /// </summary>
    LinkedConnectionsPair ConnectionsPairConfiguration { get; }
    /// <summary>
    /// Source connection according to perform config
    /// </summary>
    Connection SourceConnection { get; }
    /// <summary>
    /// Target connection according to perform config
    /// </summary>
    Connection TargetConnection { get; }
    /// <summary>
    /// Source connector configuration according to perform config
    /// </summary>
    QcConnectorInfo SourceConnectorConfig { get; }
    /// <summary>
    /// Target connector configuration according to perform config
    /// </summary>
    QcConnectorInfo TargetConnectorConfig { get; }

    /// <summary>
    /// Property as dictionary of source object types and attributes which are used in service logic.
    /// </summary>
    IDictionary<string,AttributeSchemaCollection> SourceUsedAttributes { get; }
    /// <summary>
    /// Property as dictionary of target object types and attributes which are used in service logic.
    /// </summary>
    IDictionary<string, AttributeSchemaCollection> TargetUsedAttributes { get; }
    
    /// <summary>
    /// Source attributes which should be load
    /// </summary>
    IDictionary<string, QcAttributeNameCollection> SourceAttributesForImport { get; }
    /// <summary>
    /// Target attributes which should be load
    /// </summary>
    IDictionary<string, QcAttributeNameCollection> TargetAttributesForImport { get; }
}
}
