namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// The result of a mapping operation, as the sync history gives it back.
    /// </summary>
    public interface IMappingOperationResult : IOperationResult<IMappingOperation>
    {
    }
}
