/*
 * Defines a read-only summary of one step of a workflow run, and a notification adapter that fills
 * it from two sources. The step's own WorkflowStepStatus supplies the step fields; the enclosing
 * WorkflowStatus supplies the run id, workflow name and service fields. The constructor requires
 * and stores both sources, then builds the step counters once. All other properties read through
 * to the sources on each access.
 */
using System;

using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
    /// <summary>
    /// Subclasses must set WorkflowStepRunCounters in their constructor; the base leaves it null.
    /// </summary>
    public abstract class QcWorkflowStepRunSummary
    {
        /// <summary>
        /// Indicates the amount of processed objects.
        /// </summary>
        public QcWorkflowStepRunCounters WorkflowStepRunCounters
        {
            get;
            protected set;
        }

        /// <summary> Indicates the unique step id </summary>
        public abstract long StepRunId
        {
            get;
        }

        /// <summary> Indicates the source connection name </summary>
        public abstract string SourceConnectionName
        {
            get;
        }

        /// <summary> Indicates the target connection name </summary>
        public abstract string TargetConnectionName
        {
            get;
        }

        public abstract Guid TargetConnectionId
        {
            get;
        }
        
        public abstract Guid SourceConnectionId
        {
            get;
        }

        /// <summary> Indicates error or warning message that was caught during execution </summary>
        public abstract string ErrorMessage
        {
            get;
        }

        public abstract Guid StepId
        {
            get;
        }

        public abstract string StepName
        {
            get;
        }
        /// <summary>
        /// The id of the enclosing workflow run, as distinct from StepRunId.
        /// </summary>
        public abstract long WorkflowRunId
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
    internal class QcWorkflowNotificationStepRunSummary : QcWorkflowStepRunSummary
    {
        /// <summary>
        /// Workflow-level status. QcWorkflowEventArgs passes the same instance to every step
        /// summary it creates.
        /// </summary>
        private WorkflowStatus WorkflowStatus { get; set; }
        private WorkflowStepStatus WorkflowStepStatus { get; set; }

        public override long StepRunId
        {
            get
            {
                return this.WorkflowStepStatus.StepRunId;
            }
        }

        public override string SourceConnectionName
        {
            get
            {
                return this.WorkflowStepStatus.SourceConnectionName;
            }
        }

        public override string TargetConnectionName
        {
            get
            {
                return this.WorkflowStepStatus.TargetConnectionName;
            }
        }

        public override Guid TargetConnectionId
        {
            get
            {
                return this.WorkflowStepStatus.TargetConnectionId;
            }
        }
        
        public override Guid SourceConnectionId
        {
            get
            {
                return this.WorkflowStepStatus.SourceConnectionId;
            }
        }

        public override string ErrorMessage
        {
            get
            {
                return this.WorkflowStepStatus.ErrorMessage;
            }
        }

        public override Guid StepId
        {
            get
            {
                return this.WorkflowStepStatus.StepId;
            }
        }

        public override string StepName
        {
            get
            {
                return this.WorkflowStepStatus.StepName;
            }
        }
        /// <summary>
        /// Read from the workflow status, not the step status, as are WorkflowName, ServiceId and
        /// ServiceName below.
        /// </summary>
        public override long WorkflowRunId
        {
            get
            {
                return this.WorkflowStatus.RunId;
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
                // Converts the step's own status rather than the workflow's; values outside the
                // three mapped ones throw.
                return ConvertationUtils.ConvertRunStatus(this.WorkflowStepStatus.Status);
            }
        }
        public override DateTime? StartTime
        {
            get
            {
                return this.WorkflowStepStatus.StartTime;
            }
        }
        public override DateTime? EndTime
        {
            get
            {
                // While the step is not finished this returns null, even if
                // WorkflowStepStatus.EndTime is set.
                if (!this.IsFinished)
                {
                    return null;
                }
                return this.WorkflowStepStatus.EndTime;
            }
        }

        public override bool IsFinished
        {
            get
            {
                return this.WorkflowStepStatus.IsFinished;
            }
        }

        internal QcWorkflowNotificationStepRunSummary(WorkflowStepStatus workflowStepStatus, WorkflowStatus workflowStatus)
        {
            // Both arguments are checked first because every property, and the counter
            // construction below, dereferences them.
            if (workflowStepStatus == null)
            {
                throw new ArgumentNullException("workflowStepStatus");
            }
            if (workflowStatus == null)
            {
                throw new ArgumentNullException("workflowStatus");
            }
            // The fields must be assigned before the counters, because the SourceConnectionId and
            // TargetConnectionId properties used below read WorkflowStepStatus. Reversing the
            // order would throw NullReferenceException.
            this.WorkflowStatus = workflowStatus;
            this.WorkflowStepStatus = workflowStepStatus;
            this.WorkflowStepRunCounters = new QcWorkflowStepRunCounters(
                workflowStepStatus.Counters,
                this.SourceConnectionId, 
                this.TargetConnectionId,
                workflowStepStatus.StepType);
        }
    }
}
