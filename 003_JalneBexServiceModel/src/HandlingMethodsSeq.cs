/*
 * Pre, Post or Override; zero is Pre, so an unset field reads as Pre.
 */
namespace JalneBex.ServiceModel
{
	public enum HandlingMethodsSeq
	{
		Pre,
		Post,
		Override
	}
}
