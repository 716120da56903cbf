using System;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel
{
	/// <summary>
	/// Links two connections. Run and TestRun return a run id that StopRun and CommitRun later
	/// take.
	/// </summary>
	public interface IQcMappingPair
	{
		Guid ConnectionId1 { get; }

		Guid ConnectionId2 { get; }

		MappingRuleCollection MappingRules { get; }

		QcSharedMappingSettingsCollection SharedMappingSettings { get; }

		IQcScheduleSettings ScheduleSettings { get; }

		/// <summary>
		/// The CreateNew* methods build rule objects for this pair. Add them to the collections and
		/// call SaveConfiguration to persist.
		/// </summary>
		MappingRule CreateNewMappingRule();

		MappingCondition CreateNewMappingCondition();

		IQcSharedMappingSettings CreateNewSharedMappingSettings(IQcMappingPair sharedMappingPair);

		string GetObjectType(Guid connectionId);

		SystemEntry GetMappedObject(SystemEntry sourceObject, Guid sourceConnectionId);

		// Runs the sync on this pair
		long Run();

		// Performs a test sync run on this pair
		long TestRun();

		// cancels the given run on this pair
		void StopRun(long runId);

		// commits the sync results of the given run on this pair
		void CommitRun(long runId);

		void SaveConfiguration();
	}
}
