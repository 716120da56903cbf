/*
 * Read-only view of one workflow run from sync history that passes through fields of the wrapped
 * IWorkflowSyncHistoryRun and gives its status as text.
 */
using System;

using JalneBex.ServiceModel.Internal;


namespace JalneBex.ManagementShell.QCServiceClient
{
    public class QCHystorySummaryRun
    {
        private IWorkflowSyncHistoryRun RunSummary
        {
            get;
            set;
        }

        internal QCHystorySummaryRun(IWorkflowSyncHistoryRun shRun)
        {
            RunSummary = shRun;
        }

        /// <summary>
        /// Comes from the run's RunName, not from a separate workflow name field.
        /// </summary>
        public string WorkflowName
        {
            get { return RunSummary.RunName; }
        }

        public long RunId
        {
            get { return RunSummary.RunId; }
        }

        public DateTime Started
        {
            get { return RunSummary.StartTime; }
        }

        public DateTime Completed
        {
            get { return RunSummary.EndTime; }
        }

        public string Service
        {
            get { return RunSummary.ServiceName; }
        }

        /// <summary>
        /// The RunStatus member name, or null when the value has no named member.
        /// </summary>
        public string Status
        {
            get { return Enum.GetName(typeof(RunStatus), RunSummary.Status); }
        }

        public string ErrorMessage
        {
            get { return RunSummary.ErrorMessage; }
        }
    }
}
