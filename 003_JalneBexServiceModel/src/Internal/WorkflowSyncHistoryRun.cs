/*
 * Records one whole workflow run as a data contract: the run id, the workflow id and name, the
 * scheduled and quick-run flags, and a stored flag for error counters. Unlike the step and mapping
 * run records, it keeps no counter collection. Its status therefore depends on a HasErrorCounters
 * value that a caller must set.
 */
using System;
using System.Runtime.Serialization;
using JalneBex.ServiceModel.Internal;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel.Internal
{
    [DataContractAttribute]
    public class WorkflowSyncHistoryRun : SyncHistoryRunBase, IWorkflowSyncHistoryRun
    {
        [DataMemberAttribute]
        private long runId;
        [DataMemberAttribute]
        private Guid workflowId;
        [DataMemberAttribute]
        private string workflowName;
        [DataMemberAttribute]
        private bool isScheduled;
        [DataMemberAttribute]
        private bool isQuickRun;
        [DataMemberAttribute]
        private bool hasErrorCounters;

        /// <summary>
        /// Returns the workflow name as stored, which is null until set.
        /// </summary>
        public override string RunName
        {
            get { return workflowName; }
        }

        public override SyncHistoryRunType RunType
        {
            get { return SyncHistoryRunType.WorkflowRun; }
        }

        /// <summary>
        /// A non-empty ErrorMessage gives Failed. Otherwise the stored flag alone decides between
        /// PartialSuccess and Success, so a run whose flag was never set reports Success.
        /// </summary>
        public override RunStatus Status
        {
            get
            {
                if (!string.IsNullOrEmpty(ErrorMessage))
                {
                    return RunStatus.Failed;
                }
                else if (hasErrorCounters)
                {
                    return RunStatus.PartialSuccess;
                }
                else
                {
                    return RunStatus.Success;
                }
            }
        }

        public long RunId
        {
            get { return runId; }
            set { runId = value; }
        }

        public Guid WorkflowId
        {
            get { return workflowId; }
            set { workflowId = value; }
        }

        public bool IsScheduled
        {
            get { return isScheduled; }
            set { isScheduled = value; }
        }

        public bool IsQuickRun
        {
            get { return isQuickRun; }
            set { isQuickRun = value; }
        }


        public string WorkflowName
        {
            get { return workflowName; }
            set { workflowName = value; }
        }

        /// <summary>
        /// Set by the code that builds the record; nothing in this class computes it from counters.
        /// </summary>
        public bool HasErrorCounters
        {
            get { return hasErrorCounters; }
            set { hasErrorCounters = value; }
        }
    }
}
