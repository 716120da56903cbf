namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// The configuration a mapping run used: the linked object types pair and, per connection, the
    /// connection, connector and attributes.
    /// </summary>
    public interface IMappingRunConfiguration : ISyncRunConfiguration
    {
    }
}
