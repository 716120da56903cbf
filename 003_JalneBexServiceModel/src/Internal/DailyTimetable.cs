/*
 * Timetable that repeats every whole number of days from a start time, using day-sized units in
 * the shared remainder calculation.
 */
using System;

namespace JalneBex.ServiceModel.Internal
{
    /// <summary>
    /// Represents dayly timetable type.
    /// </summary>
    [Serializable]
    public class DailyTimetable : BaseTimetable
    {
        /// <summary>
        /// Default constructor is necessary for serialization.
        /// </summary>
        public DailyTimetable()
            : base(DateTime.Now, TimeSpan.FromDays(1), ScheduleType.Daily)
        {
        }

        /// <summary>
        /// Constructs new daily timetable instance.
        /// </summary>
        public DailyTimetable(DateTime startDateTime, int periodDays)
            : base(startDateTime, new TimeSpan(periodDays, 0, 0, 0), ScheduleType.Daily)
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
        /// Before the start, the start itself is the next run; otherwise the elapsed time and the
        /// period are truncated to whole days. Example: start at 08:00, period 1 day, now 3 days 2
        /// hours later. That leaves 2 hours into the period and a 22-hour wait, so the next run is
        /// 08:00 the following day.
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
