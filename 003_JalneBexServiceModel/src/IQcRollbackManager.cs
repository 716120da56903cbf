/*
 * Rolls back using a given QcOperationResult and returns nothing.
 */
namespace JalneBex.ServiceModel
{
	public interface IQcRollbackManager
	{
		void Rollback(QcOperationResult operationResult);
	}
}
