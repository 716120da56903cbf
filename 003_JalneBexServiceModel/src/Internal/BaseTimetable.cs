/*
 * Shared base for recurring schedules. It stores a start time, a period and a schedule type, works
 * out the wait until the next run from the elapsed time, and reads and writes these values as XML.
 * Subclasses give the unit size through TicksPerUnit and implement GetNextTime by passing the
 * elapsed and period lengths, counted in that unit, to GetRemainder. The private setters let
 * ReadXml fill the values after the parameterless constructor has run.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JalneBex.UnifiedConnectorModel.Internal;

namespace JalneBex.ServiceModel.Internal
{
    [Serializable]
    public abstract class BaseTimetable : ITimetable, IXmlSerializable
    {
        /// <summary>
        /// Default constructor is necessary for serialization.
        /// </summary>
        public BaseTimetable()
        {
        }

        public BaseTimetable(DateTime startDateTime, TimeSpan period, ScheduleType scheduleType)
        {
            this.startDateTime = startDateTime;
            this.period = period;
            this.scheduleType = scheduleType;
        }

        private ScheduleType scheduleType;
        private DateTime startDateTime;
        private TimeSpan period;

        public DateTime StartDateTime
        {
            get => startDateTime;
            private set => startDateTime = value;
        }

        public TimeSpan Period
        {
            get => period;
            private set => period = value;
        }

        public ScheduleType ScheduleType
        {
            get => scheduleType;
            private set => scheduleType = value;
        }

        /// <summary>
        /// Number of ticks to be used as a divisor in the GetRemainder function.
        /// </summary>
        protected abstract long TicksPerUnit { get; }

        /// <summary>
        /// Get remainder value as defined in the algorithm which calculates the next timetable.
        /// </summary>
        protected TimeSpan GetRemainder(TimeSpan interval, int intervalUnits, int periodUnits)
        {
            // A period shorter than one unit truncates to zero units and is rejected here, before
            // the division. For example, a 12-hour period on a day-based timetable has zero whole
            // days.
            if (periodUnits <= 0)
            {
                throw new ArgumentOutOfRangeException("periodUnits", "Period can't be 0!");
            }
            // Integer division gives the number of whole periods already elapsed. The interval
            // minus that many periods is the time into the current period, and the period minus
            // that is the wait. Example in days: with a period of 2 days and an interval of 3 days
            // 6 hours, 3 / 2 = 1 whole period, 3d6h − 2d = 1d6h, and 2d − 1d6h = 18 hours.
            var intervalParts = intervalUnits / periodUnits;
            var result = Period - (interval - new TimeSpan(TicksPerUnit * intervalParts * periodUnits));
            return result;
        }

        public override bool Equals(object obj)
        {
            BaseTimetable bt = obj as BaseTimetable;
            if (bt == null)
            {
                return false;
            }
            // ScheduleType is not compared, but the runtime type is, so timetables of different
            // subclasses are never equal even when start and period match.
            bool result = StartDateTime == bt.StartDateTime && Period == bt.Period;
            return result && GetType() == bt.GetType();
        }

        public override int GetHashCode()
        {
            // The hash is built only from fields that Equals compares, so equal timetables hash
            // alike.
            return (StartDateTime + Period).GetHashCode();
        }

        /// <summary>
        /// Calculates next timetable according to its type and algorithm.
        /// </summary>
        public abstract DateTime GetNextTime(DateTime currentTime);

        #region Implementation of IXmlSerializable

        public virtual XmlSchema GetSchema()
        {
            return null;
        }

        public virtual void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (reader.Name)
                        {
                            case "timetable":

                                // Enum.Parse throws if the attribute holds a name that is not a
                                // ScheduleType member.
                                if (reader.MoveToAttribute("scheduleType"))
                                {
                                    var scheduleTypeStr = reader.ReadContentAsString();
                                    ScheduleType = (ScheduleType)Enum.Parse(typeof(ScheduleType), scheduleTypeStr);
                                }
                                break;

                            case "startTime":
                                if (reader.MoveToAttribute("value"))
                                {
                                    // backward-compatibility
                                    if (StartDateTime == DateTime.MinValue)
                                    {
                                        // The value is parsed with the current culture and taken
                                        // only while StartDateTime is still DateTime.MinValue. The
                                        // daily and weekly parameterless constructors set the
                                        // current time, so for them this element is never used.
                                        var startDateTimeStr = reader.ReadContentAsString();
                                        StartDateTime = Convert.ToDateTime(startDateTimeStr);
                                    }
                                }
                                break;

                            case "startTimeInvariantCulture":
                                if (reader.MoveToAttribute("value"))
                                {
                                    // WriteXml emits this culture-independent element before
                                    // "startTime". On reading, it therefore sets StartDateTime
                                    // first, and the following culture-dependent value is ignored
                                    // unless the value just set equals DateTime.MinValue.
                                    var startDateTimeStr = reader.ReadContentAsString();
                                    StartDateTime = Convert.ToDateTime(startDateTimeStr, System.Globalization.CultureInfo.InvariantCulture);
                                }
                                break;

                            case "period":
                                int days = 0;
                                if (reader.MoveToAttribute("days"))
                                {
                                    days = reader.ReadContentAsInt();
                                }

                                int hours = 0;
                                if (reader.MoveToAttribute("hours"))
                                {
                                    hours = reader.ReadContentAsInt();
                                }

                                int minutes = 0;
                                if (reader.MoveToAttribute("minutes"))
                                {
                                    minutes = reader.ReadContentAsInt();
                                }

                                // Missing attributes count as zero and seconds are never read, so
                                // a period element holding only hours="2" gives two hours.
                                Period = new TimeSpan(days, hours, minutes, 0);
                                break;
                        }
                        break;

                    case XmlNodeType.EndElement:
                        break;
                }
            }
        }

        public virtual void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("timetable");

            writer.WriteAttributeString("scheduleType", Enum.GetName(typeof(ScheduleType), this.ScheduleType));

            writer.WriteStartElement("startTimeInvariantCulture");
            writer.WriteAttributeString("value", this.StartDateTime.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteEndElement();

            writer.WriteStartElement("startTime");
            // This culture-dependent copy of the start time is written after the invariant one and
            // is read back only under the condition in ReadXml.
            writer.WriteAttributeString("value", this.StartDateTime.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("period");
            int days = this.Period.Days;
            // Only positive parts are written and anything below a minute is dropped. A period of
            // 1 day 2 hours 30 seconds is written as days="1" hours="2".
            if (days > 0)
            {
                writer.WriteAttributeString("days", days.ToString());
            }

            int hours = this.Period.Hours;
            if (hours > 0)
            {
                writer.WriteAttributeString("hours", hours.ToString());
            }

            int minutes = this.Period.Minutes;
            if (minutes > 0)
            {
                writer.WriteAttributeString("minutes", minutes.ToString());
            }

            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        #endregion
    }
}
