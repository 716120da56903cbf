/*
 * Exposes read-only source and target entries together with their QcConnection objects.
 */
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel
{
	public interface IQcCommonVars
	{
		SystemEntry SourceObject { get; }

		SystemEntry TargetObject { get; }

		QcConnection SourceConnection { get; }

		QcConnection TargetConnection { get; }
	}
}
