/*
 * Values for IQcConnection.DuplicatesProcessing; the default value, zero, is ReturnError.
 */
namespace JalneBex.ServiceModel
{
	public enum DuplicatesAction
	{
		ReturnError,
		Merge,
		UseMostRecent
	}
}
