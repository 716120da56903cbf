/*
 * Read-only access to the source password as a plain string.
 */
namespace JalneBex.ServiceModel
{
    public interface IQcPasswordServiceOperationVars
	{
		string SourcePassword { get; }
	}
}
