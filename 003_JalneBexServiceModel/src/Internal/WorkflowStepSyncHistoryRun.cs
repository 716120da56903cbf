/*
 * Records the run of one workflow step as a data contract. It holds the workflow run and step run
 * ids, the workflow name, the step configuration, both connection names and a counter collection.
 * The run name comes from the step configuration, and the status combines the base error message
 * with the counters, in the same way as the mapping run record.
 */
using System.Runtime.Serialization;
using JalneBex.ServiceModel.Internal;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel.Internal
{
    [DataContractAttribute]
    public class WorkflowStepSyncHistoryRun : SyncHistoryRunBase, IWorkflowStepSyncHistoryRun
    {
        [DataMemberAttribute]
        private long workflowRunId;
        [DataMemberAttribute]
        private long stepRunId;
        [DataMemberAttribute]
        private string workflowName;
        [DataMemberAttribute]
        private WorkflowStep stepConfig;
        [DataMemberAttribute]
        private string sourceConnectionName;
        [DataMemberAttribute]
        private string targetConnectionName;
        /// <summary>
        /// Readonly, so Counters returns this one instance for callers to fill; deserialization
        /// sets it from the stored value.
        /// </summary>
        [DataMemberAttribute]
        private readonly QcCounterCollection counters = new QcCounterCollection();

        /// <summary>
        /// Reads DisplayName from stepConfig, so it throws NullReferenceException until StepConfig
        /// has been set.
        /// </summary>
        public override string RunName
        {
            get
            {
                return stepConfig.DisplayName;
            }
        }

        public override SyncHistoryRunType RunType
        {
            get { return SyncHistoryRunType.WorkflowStepRun; }
        }

        /// <summary>
        /// A non-empty ErrorMessage gives Failed, whatever the counters hold. Otherwise, error
        /// counters give PartialSuccess, and anything else gives Success.
        /// </summary>
        public override RunStatus Status
        {
            get
            {
                if (!string.IsNullOrEmpty(ErrorMessage))
                {
                    return RunStatus.Failed;
                }
                else if (QcCounterCollectionUtils.HasErrorCounters(counters))
                {
                    return RunStatus.PartialSuccess;
                }
                else
                {
                    return RunStatus.Success;
                }
            }
        }
        public long WorkflowRunId
        {
            get { return workflowRunId; }
            set { workflowRunId = value; }
        }

        public long StepRunId
        {
            get { return stepRunId; }
            set { stepRunId = value; }
        }

        public string WorkflowName
        {
            get { return workflowName; }
            set { workflowName = value; }
        }

        public WorkflowStep StepConfig
        {
            get { return stepConfig; }
            set { stepConfig = value; }
        }

        public string SourceConnectionName
        {
            get { return sourceConnectionName; }
            set { sourceConnectionName = value; }
        }

        public string TargetConnectionName
        {
            get { return targetConnectionName; }
            set { targetConnectionName = value; }
        }

        public QcCounterCollection Counters
        {
            get { return counters; }
        }
    }
}
