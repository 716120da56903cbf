/*
 * Writes debug, error, verbose and warning text, writes objects, and exposes well-known variables.
 */
namespace JalneBex.ServiceModel
{
	public interface IQcExtensionServices
	{
		void WriteDebug(string text);

		void WriteError(string text);

		void WriteObject(object item);

		void WriteVerbose(string text);

		void WriteWarning(string text);

		IQcWellKnownVars WellKnownVars { get; }
	}
}
