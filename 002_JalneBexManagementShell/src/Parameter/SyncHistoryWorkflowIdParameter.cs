using System;
using JalneBex.ManagementShell.Commandlets.BusinessLogic;
using JalneBex.ManagementShell.Generic;

namespace JalneBex.ManagementShell.Parameter
{
    /// <summary>
    /// Identifies a workflow run of the sync history: by its run id (a number, typed or as text)
    /// or as a run that Get-QCSyncHistoryWorkflow wrote. Value hands on the run id as a long, or
    /// the run, which SyncHistroryManager reads.
    /// </summary>
    public class SyncHistoryWorkflowIdParameter : IParameterType
    {
        private readonly object value;

        public SyncHistoryWorkflowIdParameter(long runId)
        {
            value = runId;
        }

        public SyncHistoryWorkflowIdParameter(string runId)
        {
            value = long.Parse(runId);
        }

        public SyncHistoryWorkflowIdParameter(QCSyncHistoryWorkflow run)
        {
            value = run;
        }

        public object Value
        {
            get { return value; }
        }

        public override string ToString()
        {
            return value == null ? string.Empty : value.ToString();
        }
    }
}
