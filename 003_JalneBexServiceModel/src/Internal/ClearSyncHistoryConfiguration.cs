/*
 * Data contract pairing schedule settings with sync-history clearing settings. Both members have
 * private setters and are set only by the constructor or by the data contract serializer.
 */
using System.Runtime.Serialization;

namespace JalneBex.ServiceModel.Internal
{
    [DataContract]
    public class ClearSyncHistoryConfiguration
    {
        public ClearSyncHistoryConfiguration(ScheduleSettings scheduleSettings, ClearSyncHistorySettings clearSettings)
        {
            ScheduleSettings = scheduleSettings;
            ClearSettings = clearSettings;
        }

        [DataMember]
        public ScheduleSettings ScheduleSettings { get; private set; }

        [DataMember]
        public ClearSyncHistorySettings ClearSettings { get; private set; }
    }
}
