/*
 * Data contract linking schedule settings to the identifier of a set of sync-history clearing
 * settings. Because the setters are private, the values come from the constructor or from
 * deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace JalneBex.ServiceModel.Internal
{
    [DataContract]
    public class ClearSyncHistoryScheduleConfiguration
    {
        public ClearSyncHistoryScheduleConfiguration(Guid clearSyncHistorySettingsId, ScheduleSettings scheduleSettings)
        {
            ClearSyncHistorySettingsId = clearSyncHistorySettingsId;
            Settings = scheduleSettings;
        }

        [DataMember]
        public Guid ClearSyncHistorySettingsId { get; private set; }

        [DataMember]
        public ScheduleSettings Settings { get; private set; }
    }
}
