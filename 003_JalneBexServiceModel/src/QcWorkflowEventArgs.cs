/*
 * Turns a workflow status notification into event data. It exposes the workflow id, the time, a
 * simplified execution status, and run summaries for the workflow, its current step and all its
 * steps. The summaries are built on first read and cached in fields, so once built, later reads
 * return the same objects.
 */
using System;
using System.Collections.Generic;

using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
    /// <summary> Provides basic information about workflow status change </summary>
    public class QcWorkflowEventArgs : EventArgs
    {
        private readonly WorkflowStatusEventArgs workflowStatusEventArgs;
        private QcWorkflowRunSummary qcWorkflowRunSummary;
        private QcWorkflowStepRunSummary qcWorkflowStepRunSummary;
        private QcWorkflowStepRunSummaryCollection stepStatuses;

        internal QcWorkflowEventArgs(WorkflowStatusEventArgs workflowStatusEventArgs)
        {
            // Rejecting null here lets every getter below dereference the wrapped arguments
            // without further checks.
            if (workflowStatusEventArgs == null)
            {
                throw new ArgumentNullException("workflowStatusEventArgs");
            }

            this.workflowStatusEventArgs = workflowStatusEventArgs;
        }

        /// <summary> Indicates workflow ID </summary>
        public Guid WorkflowId
        {
            get
            {
                return this.workflowStatusEventArgs.WorkflowId;
            }
        }

        /// <summary> Indicates time </summary>
        public DateTime ExecutionTime
        {
            get
            {
                return this.workflowStatusEventArgs.Time;
            }
        }

        public QcExecutionStatus ExecutionStatus
        {
            get
            {
                ExecutionStage stage = workflowStatusEventArgs.Status.Stage;
                ExecutionMode mode = workflowStatusEventArgs.Status.Mode;

                // This is checked before the switch, which would otherwise report a finished test
                // run as Finished. For example, stage Finished with mode TestMode gives
                // ReadyToCommitChanges, while Failed in TestMode still gives Finished.
                if ((stage == ExecutionStage.Finished) && (mode == ExecutionMode.TestMode))
                {
                    return QcExecutionStatus.ReadyToCommitChanges;
                }

                switch (stage)
                {
                    case ExecutionStage.Stopped:
                    case ExecutionStage.Finished:
                    case ExecutionStage.Failed:
                        return QcExecutionStatus.Finished;

                    case ExecutionStage.Started:
                    case ExecutionStage.Initialized:
                    case ExecutionStage.InProgress:
                    // Any stage not listed above counts as in progress, just like the three listed
                    // here.
                    default:
                        return QcExecutionStatus.InProgress;
                }
            }
        }

        public QcWorkflowRunSummary QCWorkflowRunSummary
        {
            get
            {
                if (this.qcWorkflowRunSummary == null)
                {
                    // Passes ExecutionTime, which is the notification's Time, together with the
                    // status.
                    this.qcWorkflowRunSummary = new QcWorkflowNotificationRunSummary(this.workflowStatusEventArgs.Status, this.ExecutionTime);
                }

                return this.qcWorkflowRunSummary;
            }
        }

        public QcWorkflowStepRunSummary QCWorkflowStepRunSummary
        {
            get
            {
                // Stays null when the status has no current step. Because null is not cached, a
                // later read checks again.
                if (this.qcWorkflowStepRunSummary == null && this.workflowStatusEventArgs.Status.CurrentStepStatus != null)
                {
                    this.qcWorkflowStepRunSummary = new QcWorkflowNotificationStepRunSummary(
                        this.workflowStatusEventArgs.Status.CurrentStepStatus,
                        this.workflowStatusEventArgs.Status);
                }

                return this.qcWorkflowStepRunSummary;
            }
        }

        public IEnumerable<QcWorkflowStepRunSummary> QCWorkflowStepRunSummaries
        {
            get
            {
                WorkflowStatus workflowStatus = this.workflowStatusEventArgs.Status;
                // Returns null, not an empty sequence, when the status has no step list. Each
                // element pairs one step status with the shared workflow status.
                if (this.stepStatuses == null && workflowStatus.StepStatuses != null)
                {
                    QcWorkflowStepRunSummaryCollection list = new QcWorkflowStepRunSummaryCollection();
                    foreach (WorkflowStepStatus status in this.workflowStatusEventArgs.Status.StepStatuses)
                    {
                        list.Add(new QcWorkflowNotificationStepRunSummary(status, workflowStatus));
                    }
                    this.stepStatuses = list;
                }

                return this.stepStatuses;
            }
        }
    }
}
