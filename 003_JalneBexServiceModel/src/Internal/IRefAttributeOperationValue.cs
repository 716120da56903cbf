using System.ServiceModel;
using System.ServiceModel.Channels;

namespace JalneBex.ServiceModel.Internal
{
using JalneBex.UnifiedConnectorModel;

/// <summary>
/// RefAttribute PerformOperation's value interface
/// </summary>
public interface IRefAttributeOperationValue
{
    /// <summary>
    /// Value from source or target object 
    /// </summary>
    SystemEntry ValueSystemEntry { get; }

    /// <summary>
    /// Value from object replaced after reference changing
    /// </summary>
    SystemEntry ReplacedValueSystemEntry { get; }

    /// <summary>
    /// Operation performed on the reference attribute
    /// </summary>
    QcAttributeOperation AttributeOperation { get; }
}
}
