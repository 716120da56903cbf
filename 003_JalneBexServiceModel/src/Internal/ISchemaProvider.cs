namespace JalneBex.ServiceModel.Internal
{

using JalneBex.UnifiedConnectorModel;

/// <summary>
/// Contract for an object that is able to retrieve attributes.
/// </summary>
public interface ISchemaProvider
{
    /// <summary>
    /// Get attributes collection for an object type.
    /// </summary>
    /// <param name="objectType">Object type.</param>
    /// <returns>Attributes collection.</returns>
    AttributeSchemaCollection GetAttributes(string objectType);
}
}
