/*
 * Six operation kinds; values count from zero in declared order.
 */
namespace JalneBex.ServiceModel
{
	public enum HandlingMethods
	{
		Create,
		Modify,
		Move,
		Rename,
		Delete,
		PasswordSync
	}
}
