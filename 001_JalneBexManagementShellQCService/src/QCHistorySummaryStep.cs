/*
 * Read-only view of one workflow step run from sync history. It exposes fields of the wrapped
 * IWorkflowStepSyncHistoryRun and turns its RunStatus into text or a success flag. Values are read
 * from the wrapped object on every access.
 */
using System;

using JalneBex.ServiceModel.Internal;


namespace JalneBex.ManagementShell.QCServiceClient
{
    public class QCHistorySummaryStep
    {
        private IWorkflowStepSyncHistoryRun StepRunSummary
        {
            get;
            set;
        }

        /// <summary>
        /// Internal, so only this assembly can wrap a step run.
        /// </summary>
        internal QCHistorySummaryStep(IWorkflowStepSyncHistoryRun inputObject)
        {
            StepRunSummary = inputObject;
        }

        public string WorkflowName
        {
            get { return StepRunSummary.WorkflowName; }
        }

        public long RunId
        {
            get { return StepRunSummary.WorkflowRunId; }
        }

        public DateTime Started
        {
            get { return StepRunSummary.StartTime; }
        }

        public DateTime Completed
        {
            get { return StepRunSummary.EndTime; }
        }

        /// <summary>
        /// Taken from the step's configured position in its workflow.
        /// </summary>
        public int StepNumber
        {
            get { return StepRunSummary.StepConfig.OrderInWorkflow; }
        }

        public string Name
        {
            get { return  StepRunSummary.RunName; }
        }

        public bool Succeeded
        {
            get 
            {
                // A PartialSuccess status also counts as success, so a step that finished with warnings
                // reports true.
                return (StepRunSummary.Status == RunStatus.Success || StepRunSummary.Status == RunStatus.PartialSuccess);
            }
        }

        /// <summary>
        /// Enum.GetName returns the member name, for example RunStatus.PartialSuccess gives
        /// PartialSuccess, and returns null for a value that has no named member.
        /// </summary>
        public string Status
        {
            get { return Enum.GetName(typeof(RunStatus),  StepRunSummary.Status); }
        }

        public string ErrorMessage
        {
            get { return StepRunSummary.ErrorMessage; }
        }
    }
}
