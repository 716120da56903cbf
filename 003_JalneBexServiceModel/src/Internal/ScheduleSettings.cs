/*
 * Data contract holding a schedule's active flag, timetable and service to run. The KnownType list
 * lets the serializer handle the interface-typed Timetable when it holds a weekly, hourly or daily
 * timetable.
 */
using System;
using System.Runtime.Serialization;

namespace JalneBex.ServiceModel.Internal
{
    [DataContract, KnownType(typeof(WeeklyTimetable)), KnownType(typeof(HourlyTimetable)), KnownType(typeof(DailyTimetable))]
    public class ScheduleSettings
    {
        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public ITimetable Timetable { get; set; }

        [DataMember]
        public Guid ServiceIdToRun { get; set; }
    }
}
