/*
 * Settable activity flag and service Guid, plus a read-only Frequency.
 */
using System;

namespace JalneBex.ServiceModel
{
	public interface IQcScheduleSettings
	{
		bool IsActive { get; set; }

		Guid ServiceIdToRun { get; set; }

		IQcScheduleFrequency Frequency { get; }
	}
}
