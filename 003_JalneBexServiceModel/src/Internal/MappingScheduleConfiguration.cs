/*
 * Data contract tying schedule settings to a linked pair of connections and a linked pair of
 * object types, both given as identifiers. The values are set in the constructor or by
 * deserialization through the private setters.
 */
using System;
using System.Runtime.Serialization;

namespace JalneBex.ServiceModel.Internal
{
    [DataContract]
    public class MappingScheduleConfiguration
    {
        public MappingScheduleConfiguration(Guid connectionsPairId, Guid typesPairId, ScheduleSettings scheduleSettings)
        {
            LinkedConnectionsPairId = connectionsPairId;
            LinkedObjectTypesPairId = typesPairId;
            Settings = scheduleSettings;
        }

        [DataMember]
        public Guid LinkedConnectionsPairId { get; private set; }

        [DataMember]
        public Guid LinkedObjectTypesPairId { get; private set; }

        [DataMember]
        public ScheduleSettings Settings { get; private set; }
    }
}
