/*
 * Reads sync history at the step level. Three parameter sets choose the source: a workflow run id,
 * a workflow or a step run id. The setters for the two run-id sets raise private flags, which both
 * validation and the post-output warning read. Validation in BeginProcessing refuses some
 * combinations with Count or Name that the sets would otherwise allow. Each record then prints the
 * steps the history manager returns.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;

using JalneBex.ManagementShell.Commandlets.BusinessLogic;
using JalneBex.ManagementShell.Generic;
    using JalneBex.ManagementShell.Parameter;

namespace JalneBex.ManagementShell.Commandlets
{
    [Cmdlet(VerbsCommon.Get, "QCSyncHistoryStep", DefaultParameterSetName = "WorkflowRunId")]
    public class GetQCSyncHistoryStep : QCCmdletBase
    {
        [Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ParameterSetName = "WorkflowRunId")]
		[ValidateNotNullOrEmpty]
		public SyncHistoryWorkflowIdParameter WorkflowRunId
        {
            set
            {
                Parameters.Set(ParameterId.WorkflowHistory, value);
                isWorkflowRunId = true;
            }

			get
			{
				return Parameters.Get<SyncHistoryWorkflowIdParameter>(ParameterId.WorkflowHistory);
			}
        }
		/// <summary>
		/// Stays false unless PowerShell bound WorkflowRunId and so ran its setter.
		/// </summary>
		private bool isWorkflowRunId = false;

		[Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ParameterSetName = "Workflow")]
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

        [Parameter(Position = 0, ParameterSetName = "StepRunId")]
		[ValidateNotNullOrEmpty]
		public long StepRunId
        {
            set
            {
                Parameters.Set(ParameterId.StepRunId, value);
                isStepRunId = true;
            }

            get
            {
                // Returns -1 when no step run id was stored.
                return Parameters.GetLong(ParameterId.StepRunId, -1);
            }
        }
		private bool isStepRunId = false;

		[Parameter(Position = 1)]
		[ValidateNotNullOrEmpty]
		public string Name
		{
			set
			{
                Parameters.Set(ParameterId.FilterName, value);
			}
		}

		[Parameter(Position = 2)]
		[ValidateNotNullOrEmpty]
		public int Count
		{
			set
			{
                // Count is stored under the Last id, which is the same key the warning check and
                // validation look for.
                Parameters.Set(ParameterId.Last, value);
			}
		}

        protected override void ProcessRecord()
        {
            base.ProcessRecord();
			try
			{
                List<QCSyncHistoryStep> ret = ManagersFactory.CreateSyncHistroryManager(GetConnection(), Parameters).GetSyncHistoryStep();

				this.PrintList<QCSyncHistoryStep>(ret);
				// The warning fires only when nothing selects the runs and the result has exactly
				// 10 entries, the default the message names. A result of 9 entries, or any
				// explicit Count, prints no warning.
				if (!isWorkflowRunId && !isStepRunId && Parameters.Get(ParameterId.Workflow).IsEmpty 
					&& Parameters.Get(ParameterId.Last).IsEmpty && ret.Count == 10)
				{
					WriteWarning("By default, the Get-QCSyncHistoryStep cmdlet gets information about steps in the last 10 workflow runs. To specify more workflow runs, use the Count parameter.");
				}
			}
			catch (Exception ex)
			{
				WriteErrorToConsole(ex);
			}
        }

		protected override void ValidateParameters()
		{
			// Count is refused with a workflow run id, and Count or Name is refused with a step
			// run id. This runs once from BeginProcessing, so it sees the flags set by parameters
			// bound before the pipeline starts.
			if (isWorkflowRunId && !Parameters.Get(ParameterId.Last).IsEmpty)
			{
				throw new Exception("Parameter set cannot be resolved using the specified named parameters.");
			}
			if (isStepRunId && !Parameters.Get(ParameterId.Last).IsEmpty)
			{
				throw new Exception("Parameter set cannot be resolved using the specified named parameters.");
			}
			if (isStepRunId && !Parameters.Get(ParameterId.FilterName).IsEmpty)
			{
				throw new Exception("Parameter set cannot be resolved using the specified named parameters.");
			}
		}
    }
}
