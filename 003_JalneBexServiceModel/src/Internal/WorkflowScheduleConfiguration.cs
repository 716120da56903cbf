/*
 * Data contract linking a workflow identifier to its schedule settings; both are set by the
 * constructor or by deserialization through the private setters.
 */
using System;
using System.Runtime.Serialization;

namespace JalneBex.ServiceModel.Internal
{
    [DataContract]
    public class WorkflowScheduleConfiguration
    {
        public WorkflowScheduleConfiguration(Guid workflowId, ScheduleSettings scheduleSettings)
        {
            WorkflowId = workflowId;
            Settings = scheduleSettings;
        }

        [DataMember]
        public Guid WorkflowId { get; private set; }

        [DataMember]
        public ScheduleSettings Settings { get; private set; }
    }
}
