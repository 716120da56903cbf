/*
 * Timetable that repeats every given number of hours and minutes from a start time, using
 * minute-sized units in the shared remainder calculation.
 */
using System;

namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// Represents hourly timetable type.
    /// </summary>
    [Serializable]
    public class HourlyTimetable : BaseTimetable
    {
        /// <summary>
        /// Default constructor is necessary for serialization.
        /// </summary>
		public HourlyTimetable()
        {
        }

        /// <summary>
        /// Constructs new hourly timetable instance.
        /// </summary>
        public HourlyTimetable(DateTime startDateTime, int periodHoursPart, int periodMinutesPart)
            : base(startDateTime, new TimeSpan(periodHoursPart, periodMinutesPart, 0), ScheduleType.Hourly)
        {
        }

        protected override long TicksPerUnit
        {
            get
            {
                var ticksPerMinute = TimeSpan.TicksPerMinute;
                return ticksPerMinute;
            }
        }

        /// <summary>
        /// Example: start 10:00, period 1 hour 30 minutes, now 13:10. The 190 elapsed minutes hold
        /// 2 whole periods of 90, leaving 10 minutes in, so the wait is 80 minutes and the next run
        /// is 14:30. After the parameterless constructor the period is zero, so this throws until
        /// ReadXml supplies a period.
        /// </summary>
        public override DateTime GetNextTime(DateTime currentTime)
        {
            if (StartDateTime > currentTime)
            {
                return StartDateTime;
            }

            var intervalFromStart = currentTime - StartDateTime;
            var remainder = GetRemainder(intervalFromStart, (int)intervalFromStart.TotalMinutes, (int)Period.TotalMinutes);
            var nextRun = currentTime + remainder;
            return nextRun;
        }
    }
}
