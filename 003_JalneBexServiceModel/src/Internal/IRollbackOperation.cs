namespace JalneBex.ServiceModel.Internal
{
/// <summary>
/// 2-way sync rollback operation interface.
/// </summary>
public interface IRollbackOperation : IOperation
{
    /// <summary>
    /// Returns original operation
    /// </summary>
    IOperation OriginalOperation { get; }
}
}
