/*
 * Defines a read-only summary of a workflow run and two adapters that fill it. One reads a
 * WorkflowStatus carried by a notification; the other reads an IWorkflowSyncHistoryRun record. The
 * file also holds the status conversion that all the run summaries use. Each adapter keeps its
 * source and reads through to it on every property access. Both hide EndTime until the run is
 * finished and route Status through ConvertationUtils.ConvertRunStatus.
 */
using System;

using JalneBex.ServiceModel.Internal;
namespace JalneBex.ServiceModel
{
    /// <summary>
    /// Unlike the mapping and step summaries, this base has no counters, so subclass constructors
    /// only need to store their source.
    /// </summary>
    public abstract class QcWorkflowRunSummary
    {
        /// <summary> Indicates run id </summary>
        public abstract long RunId
        {
            get;
        }
            
        public abstract Guid WorkflowId
        {
            get;
        }

        /// <summary> Indicates error or warning message that was caught during execution </summary>
        public abstract string ErrorMessage
        {
            get;
        }

        /// <summary> Indicates whether current run was started by schedule or manually </summary>
        public abstract bool IsScheduled
        {
            get;
        }

        public abstract string WorkflowName
        {
            get;
        }

        public abstract Guid ServiceId
        {
            get;
        }
        public abstract string ServiceName
        {
            get;
        }
        public abstract QcRunStatus Status
        {
            get;
        }
        public abstract DateTime? StartTime
        {
            get;
        }
        public abstract DateTime? EndTime
        {
            get;
        }

        public abstract bool IsFinished
        {
            get;
        }
    }

    /// <summary>
    /// Created by QcWorkflowEventArgs with the notification's status and time, both of which it
    /// stores.
    /// </summary>
    internal class QcWorkflowNotificationRunSummary : QcWorkflowRunSummary
    {
        private WorkflowStatus WorkflowStatus { get; set; }
        private DateTime DateTime { get; set; }

        internal QcWorkflowNotificationRunSummary(WorkflowStatus workflowStatus, DateTime dateTime)
        {
            this.WorkflowStatus = workflowStatus;
            this.DateTime = dateTime;
        }

        public override long RunId
        {
            get
            {
                return this.WorkflowStatus.RunId;
            }
        }

        public override Guid WorkflowId
        {
            get
            {
                return this.WorkflowStatus.WorkflowId;
            }
        }

        public override string ErrorMessage
        {
            get
            {
                return this.WorkflowStatus.ErrorMessage;
            }
        }

        public override bool IsScheduled
        {
            get
            {
                return this.WorkflowStatus.IsScheduled;
            }
        }

        public override string WorkflowName
        {
            get
            {
                return this.WorkflowStatus.WorkflowName;
            }
        }

        public override Guid ServiceId
        {
            get
            {
                return this.WorkflowStatus.ServiceId;
            }
        }
        public override string ServiceName
        {
            get
            {
                return this.WorkflowStatus.ServiceName;
            }
        }
        public override QcRunStatus Status
        {
            get
            {
                return ConvertationUtils.ConvertRunStatus(this.WorkflowStatus.Status);
            }
        }
        public override DateTime? StartTime
        {
            get
            {
                return this.WorkflowStatus.StartTime;
            }
        }
        public override DateTime? EndTime
        {
            get
            {
                // A run in progress reports null here, for example when IsFinished is false but
                // WorkflowStatus.EndTime is already set.
                if (!this.IsFinished)
                {
                    return null;
                }
                return this.WorkflowStatus.EndTime;
            }
        }

        public override bool IsFinished
        {
            get
            {
                return this.WorkflowStatus.IsFinished;
            }
        }
    }

    /// <summary>
    /// History-record adapter; its constructor, at the end of the class, only stores the record.
    /// </summary>
    internal class QcWorkflowSyncHistoryRunSummary : QcWorkflowRunSummary
    {
        private IWorkflowSyncHistoryRun WorkflowSyncHistoryRun 
        { 
            get; 
            set; 
        }
        
        public override long RunId
        {
            get
            {
                return this.WorkflowSyncHistoryRun.RunId;
            }
        }

        public override Guid WorkflowId
        {
            get
            {
                return this.WorkflowSyncHistoryRun.WorkflowId;
            }
        }

        public override string ErrorMessage
        {
            get
            {
                return this.WorkflowSyncHistoryRun.ErrorMessage;
            }
        }

        public override bool IsScheduled
        {
            get
            {
                return this.WorkflowSyncHistoryRun.IsScheduled;
            }
        }

        public override string WorkflowName
        {
            get
            {
                // The workflow name comes from the record's RunName, whereas the notification
                // adapter reads WorkflowName.
                return this.WorkflowSyncHistoryRun.RunName;
            }
        }

        public override Guid ServiceId
        {
            get
            {
                return this.WorkflowSyncHistoryRun.ServiceId;
            }
        }
        public override string ServiceName
        {
            get
            {
                return this.WorkflowSyncHistoryRun.ServiceName;
            }
        }
        public override QcRunStatus Status
        {
            get
            {
                return ConvertationUtils.ConvertRunStatus(this.WorkflowSyncHistoryRun.Status);
            }
        }
        public override DateTime? StartTime
        {
            get
            {
                return this.WorkflowSyncHistoryRun.StartTime;
            }
        }
        public override DateTime? EndTime
        {
            get
            {
                // As in the notification adapter, an unfinished run reports null regardless of the
                // record's EndTime.
                if (!this.IsFinished)
                {
                    return null;
                }
                return this.WorkflowSyncHistoryRun.EndTime;
            }
        }

        public override bool IsFinished
        {
            get
            {
                return this.WorkflowSyncHistoryRun.IsFinished;
            }
        }

        internal QcWorkflowSyncHistoryRunSummary(IWorkflowSyncHistoryRun workflowSyncHistoryRun)
        {
            this.WorkflowSyncHistoryRun = workflowSyncHistoryRun;
        }
    }

    /// <summary>
    /// Status conversion used by all the run summaries shown, either as a static call or, because
    /// of this, as an extension method on RunStatus.
    /// </summary>
    internal static class ConvertationUtils
    {
        public static QcRunStatus ConvertRunStatus(this RunStatus runStatus)
        {
            switch (runStatus)
            {
                case RunStatus.Failed:
                    return QcRunStatus.Failed;
               
                case RunStatus.PartialSuccess:
                    return QcRunStatus.PartialSuccess;
                
                case RunStatus.Success:
                     return QcRunStatus.Success;

                // Any RunStatus other than the three mapped values throws ArgumentException, so a
                // Status getter fails rather than returning a default. A new RunStatus member must
                // be mapped here before any summary can report it.
                default:
                    throw new ArgumentException("'runStatus' value is not found!");
            }
        }
    }
}
