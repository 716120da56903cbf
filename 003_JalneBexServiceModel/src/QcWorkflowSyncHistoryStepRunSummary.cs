/*
 * Adapts a workflow step sync-history run to the step-run summary shape by reading each value from
 * the wrapped run on every access. Step identity, name, type and connection IDs come from the
 * run's StepConfig, while names, times and errors come from the run itself. Status is translated
 * by ConvertationUtils on each read. The constructor rejects a null run and builds the counters
 * once.
 */
using System;

using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
	class QcWorkflowSyncHistoryStepRunSummary : QcWorkflowStepRunSummary
	{
		private IWorkflowStepSyncHistoryRun WorkflowStepSyncHistoryRun { get; set; }

		public override long StepRunId
		{
			get { return WorkflowStepSyncHistoryRun.StepRunId; }
		}

		public override string SourceConnectionName
		{
			get { return WorkflowStepSyncHistoryRun.SourceConnectionName; }
		}

		public override string TargetConnectionName
		{
			get { return WorkflowStepSyncHistoryRun.TargetConnectionName; }
		}

		public override Guid TargetConnectionId
		{
			// Both connection IDs are read from the step configuration rather than from the run
			// record.
			get { return WorkflowStepSyncHistoryRun.StepConfig.TargetConnectionId; }
		}

		public override Guid SourceConnectionId
		{
			get { return WorkflowStepSyncHistoryRun.StepConfig.SourceConnectionId; }
		}

		public override string ErrorMessage
		{
			get { return WorkflowStepSyncHistoryRun.ErrorMessage; }
		}

		/// <summary>
		/// Used only by the constructor to build the counters.
		/// </summary>
		private SyncSettingsType StepType
		{
			get { return WorkflowStepSyncHistoryRun.StepConfig.StepSyncSettings.Type; }
		}

		public override Guid StepId
		{
			get { return WorkflowStepSyncHistoryRun.StepConfig.Id; }
		}

		public override string StepName
		{
			get { return WorkflowStepSyncHistoryRun.StepConfig.Name; }
		}

		public override long WorkflowRunId
		{
			get { return WorkflowStepSyncHistoryRun.WorkflowRunId; }
		}

		public override string WorkflowName
		{
			get { return WorkflowStepSyncHistoryRun.WorkflowName; }
		}

		public override Guid ServiceId
		{
			get { return WorkflowStepSyncHistoryRun.ServiceId; }
		}

		public override string ServiceName
		{
			get { return WorkflowStepSyncHistoryRun.ServiceName; }
		}

		public override QcRunStatus Status
		{
			get { return ConvertationUtils.ConvertRunStatus(WorkflowStepSyncHistoryRun.Status); }
		}

		public override DateTime? StartTime
		{
			get { return WorkflowStepSyncHistoryRun.StartTime; }
		}

		public override DateTime? EndTime
		{
			// An unfinished run reports no end time, even if the wrapped run holds one.
			get { return IsFinished ? WorkflowStepSyncHistoryRun.EndTime : (DateTime?)null; }
		}

		public override bool IsFinished
		{
			get { return WorkflowStepSyncHistoryRun.IsFinished; }
		}

		internal QcWorkflowSyncHistoryStepRunSummary(IWorkflowStepSyncHistoryRun workflowStepSyncHistoryRun)
		{
			if (workflowStepSyncHistoryRun == null)
				throw new ArgumentNullException("workflowStepSyncHistoryRun");

			WorkflowStepSyncHistoryRun = workflowStepSyncHistoryRun;
			// SourceConnectionId, TargetConnectionId and StepType all read through
			// WorkflowStepSyncHistoryRun, so the assignment above must come first. The counters
			// are built once here rather than on each read.
			WorkflowStepRunCounters = new QcWorkflowStepRunCounters(workflowStepSyncHistoryRun.Counters, SourceConnectionId, TargetConnectionId, StepType);
		}
	}
}
