/*
 * Two letter-case choices; the default value, zero, is Uppercase.
 */
namespace JalneBex.ServiceModel
{
	public enum Case
	{
		Uppercase,
		Lowercase
	}
}
