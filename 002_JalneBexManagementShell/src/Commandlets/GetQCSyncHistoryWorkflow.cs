/*
 * Lists sync history at the workflow level. The optional workflow, run id and count are stored in
 * the parameter collection, with the count under the Last id. Each record prints every workflow
 * run the history manager returns, one object each. Errors are written as non-terminating, so
 * piped workflows keep flowing.
 */
using System;
using System.Management.Automation;

using JalneBex.ManagementShell.Commandlets.BusinessLogic;
using JalneBex.ManagementShell.Generic;
using JalneBex.ManagementShell.Parameter;

namespace JalneBex.ManagementShell.Commandlets
{
    [Cmdlet(VerbsCommon.Get, "QCSyncHistoryWorkflow")]
    public class GetQCSyncHistoryWorkflow : QCCmdletBase
    {
        [Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        public WorkflowIdParameter Workflow
        {
            set
            {
                Parameters.Set(ParameterId.Workflow, value);
            }

            get
            {
                return Parameters.Get<WorkflowIdParameter>(ParameterId.Workflow);
            }
        }

        [Parameter]
		[ValidateNotNullOrEmpty]
		public long RunId
        {
            set
            {
                // This setter is only called when RunId is bound, so an omitted RunId stores
                // nothing under its id rather than storing 0.
                Parameters.Set(ParameterId.RunId, value);
            }
        }

        [Parameter]
		[ValidateNotNullOrEmpty]
		public int Count
        {
            set
            {
                Parameters.Set(ParameterId.Last, value);
            }
        }

        protected override void ProcessRecord()
        {
            base.ProcessRecord();
            try
            {
                this.PrintList<QCSyncHistoryWorkflow>(ManagersFactory.CreateSyncHistroryManager(GetConnection(), Parameters).GetSyncHistoryWorkflow());
            }
            catch (Exception ex)
            {
                WriteErrorToConsole(ex);
            }
        }
    }
}
