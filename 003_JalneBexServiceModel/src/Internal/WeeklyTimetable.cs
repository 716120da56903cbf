/*
 * Timetable that repeats every whole number of weeks from a start time, counting in days in the
 * shared remainder calculation.
 */
using System;

namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// Represents weekly timetable type.
    /// </summary>
    [Serializable]
    public class WeeklyTimetable : BaseTimetable
    {
        /// <summary>
        /// Default constructor is necessary for serialization.
        /// </summary>
        public WeeklyTimetable()
            : base(DateTime.Now, TimeSpan.FromDays(7), ScheduleType.Weekly)
        {
        }

        /// <summary>
        /// Constructs new weekly timetable instance.
        /// </summary>
        public WeeklyTimetable(DateTime startDateTime, int periodWeeks)
            : base(startDateTime, TimeSpan.FromDays(periodWeeks * 7), ScheduleType.Weekly)
        {
        }

        protected override long TicksPerUnit
        {
            get
            {
                var ticksPerDay = TimeSpan.TicksPerDay;
                return ticksPerDay;
            }
        }

        /// <summary>
        /// Example: with a period of 1 week and now 10 days after the start, 1 whole period has
        /// passed and 3 days are used, so the wait is 4 days and the next run falls 14 days after
        /// the start. Because the period is counted in days, a periodWeeks of 0 makes this throw.
        /// </summary>
        public override DateTime GetNextTime(DateTime currentTime)
        {
            if (StartDateTime > currentTime)
            {
                return StartDateTime;
            }

            var intervalFromStart = currentTime - StartDateTime;
            var remainder = GetRemainder(intervalFromStart, (int)intervalFromStart.TotalDays, (int)Period.TotalDays);
            var nextRun = currentTime + remainder;
            return nextRun;
        }
    }
}
