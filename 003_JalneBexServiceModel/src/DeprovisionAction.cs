/*
 * Three deprovision actions; the default value, zero, is Delete.
 */
namespace JalneBex.ServiceModel
{
	public enum DeprovisionAction
	{
		Delete,
		Deprovision,
		Modify
	}
}
