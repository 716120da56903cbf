/*
 * Read-only start time, TimeSpan period and ScheduleType describing a schedule.
 */
using System;
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
	public interface IQcScheduleFrequency
	{
		DateTime StartDateTime { get; }

		TimeSpan Period { get; }

		ScheduleType ScheduleType { get; }
	}
}
