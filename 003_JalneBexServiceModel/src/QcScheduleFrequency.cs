using System;
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
    /// <summary>
    /// Schedule frequency
    /// </summary>
    public class QcScheduleFrequency : IQcScheduleFrequency
    {
        /// <summary>
        /// Service object
        /// </summary>
        private BaseTimetable timetable;

        /// <summary>
        /// Gets the start date time.
        /// </summary>
        /// <value>
        /// The start date time.
        /// </value>
        public DateTime StartDateTime { get { return this.timetable.StartDateTime; } }
        /// <summary>
        /// Gets the period.
        /// </summary>
        /// <value>
        /// The period.
        /// </value>
        public TimeSpan Period { get { return this.timetable.Period; } }
        /// <summary>
        /// Gets the type of the schedule.
        /// </summary>
        /// <value>
        /// The type of the schedule.
        /// </value>
        public ScheduleType ScheduleType { get { return this.timetable.ScheduleType; } }
        /// <summary>
        /// Gets the timetable.
        /// </summary>
        /// <value>
        /// The timetable.
        /// </value>
        internal BaseTimetable Timetable { get { return this.timetable; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="QcScheduleFrequency"/> class.
        /// </summary>
        private QcScheduleFrequency()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QcScheduleFrequency"/> class.
        /// </summary>
        /// <param name="timetable">The timetable.</param>
        internal QcScheduleFrequency(BaseTimetable timetable)
        {
            // A null timetable is replaced by a default, so the Timetable property is never null
            // after this constructor.
            this.timetable = timetable;
            if (timetable == null)
            {
                // Creating default timetable for default
                DateTime now = DateTime.Now;
                // Seconds and smaller parts are dropped, so the default start is the current local
                // time rounded down to the minute.
                DateTime startTime = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);
                // The one-day span becomes a period of 1 day, so the default schedule runs daily
                // from that start.
                TimeSpan daily = TimeSpan.FromDays(1);
                this.timetable = new DailyTimetable(startTime, (Int32)daily.TotalDays);
            }
        }

        /// <summary>
        /// Frequency schedule constructor.
        /// </summary>
        /// <param name="startDateTime">Start date and time.</param>
        /// <param name="periodHoursPart">Hours part of time.</param>
        /// <param name="periodMinutesPart">Minutes part of time.</param>
        /// <returns></returns>
        public static QcScheduleFrequency Hourly(DateTime startDateTime, Int32 periodHoursPart, Int32 periodMinutesPart)
        {
            // Hours and minutes are passed separately; a period of 2 and 30 means every two and a
            // half hours, as HourlyTimetable reads it.
            return new QcScheduleFrequency { timetable = new HourlyTimetable(startDateTime, periodHoursPart, periodMinutesPart) };
        }

        /// <summary>
        /// Daily schedule constructor.
        /// </summary>
        /// <param name="startDateTime">Start date and time.</param>
        /// <param name="periodDays">Period in days.</param>
        /// <returns></returns>
        public static QcScheduleFrequency Daily(DateTime startDateTime, Int32 periodDays)
        {
            return new QcScheduleFrequency { timetable = new DailyTimetable(startDateTime, periodDays) };
        }

        /// <summary>
        /// Weekly schedule constructor.
        /// </summary>
        /// <param name="startDateTime">Start date and time.</param>
        /// <param name="periodWeeks">Period in Weeks.</param>
        /// <returns></returns>
        public static QcScheduleFrequency Weekly(DateTime startDateTime, Int32 periodWeeks)
        {
            return new QcScheduleFrequency { timetable = new WeeklyTimetable(startDateTime, periodWeeks) };
        }
    }
}
