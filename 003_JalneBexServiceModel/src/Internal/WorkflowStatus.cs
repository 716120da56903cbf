/*
 * Read-only status snapshots of a workflow run and of its steps, sent as data contracts. A
 * WorkflowStatus holds its step statuses as the sequence it was given and derives an overall
 * RunStatus from its own error message and the steps' statuses. Each WorkflowStepStatus derives
 * its status from its error message and its counters. WorkflowStepStatusCollection indexes steps
 * by StepId and backs the run's StepStatuses property.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using JalneBex.UnifiedConnectorModel;
using JalneBex.ServiceModel.Internal;
using System.Xml.Serialization;

namespace JalneBex.ServiceModel.Internal
{
	/// <summary>
	/// The fields are readonly yet marked DataMember, so DataContractSerializer fills them without
	/// running the constructor.
	/// </summary>
	[DataContract]
	public class WorkflowStatus
	{
		#region Private fields
		
		[DataMember]
		private readonly long runId;
		[DataMember]
		private readonly Guid workflowId;
		[DataMember]
		private readonly string workflowName;
		[DataMember]
		private readonly ExecutionStage stage;
		[DataMember]
		private readonly ExecutionMode mode;
		[DataMember]
		private readonly WorkflowStepStatus currentStepStatus;
		[DataMember]
		private readonly IEnumerable<WorkflowStepStatus> stepStatusesOriginal;
		[DataMember]
		private readonly string errorMessage;
		[DataMember]
		private readonly Guid serviceId;
		[DataMember]
		private readonly string serviceName;
		[DataMember]
		private bool isScheduled;
		[DataMember]
		private readonly DateTime startTime;
		[DataMember]
		private readonly DateTime endTime;

		/// <summary>
		/// Not a DataMember, so it is null after deserialization and after construction.
		/// StepStatuses rebuilds it from stepStatusesOriginal on first use.
		/// </summary>
		private WorkflowStepStatusCollection stepStatuses;

		#endregion

		#region ctors

		public WorkflowStatus(long runId, Guid workflowId, string workflowName, ExecutionMode mode, ExecutionStage stage, WorkflowStepStatus currentStepStatus, IEnumerable<WorkflowStepStatus> stepStatuses, string errorMessage, Guid serviceId, string serviceName, bool isScheduled, DateTime startTime, DateTime endTime)
		{
			this.runId = runId;
			this.workflowId = workflowId;
			this.workflowName = workflowName;
			this.mode = mode;
			this.stage = stage;
			this.currentStepStatus = currentStepStatus;
			this.stepStatusesOriginal = stepStatuses;
			this.errorMessage = errorMessage;
			this.serviceId = serviceId;
			this.serviceName = serviceName;
			this.isScheduled = isScheduled;
			this.startTime = startTime;
			this.endTime = endTime;
		}

		#endregion

		#region Properties

		public long RunId
		{
			get { return runId; }
		}

		public Guid WorkflowId
		{
			get { return workflowId; }
		}

		public string WorkflowName
		{
			get { return workflowName; }
		}

		public ExecutionStage Stage
		{
			get { return stage; }
		}

		public ExecutionMode Mode
		{
			get { return mode; }
		}

		public WorkflowStepStatus CurrentStepStatus
		{
			get { return currentStepStatus; }
		}

		/// <summary>
		/// Builds the keyed collection once and caches it. Later changes to the original sequence
		/// are not reflected. Two steps sharing a StepId make the first call throw
		/// ArgumentException from KeyedCollection.Add.
		/// </summary>
		public WorkflowStepStatusCollection StepStatuses
		{
			get
			{
				if (stepStatuses == null)
				{
					var tmp = new WorkflowStepStatusCollection();
					if (stepStatusesOriginal != null)
						tmp.AddRange(stepStatusesOriginal);
					stepStatuses = tmp;
				}
				return stepStatuses;
			}
		}

		public string ErrorMessage
		{
			get { return errorMessage; }
		}

		public Guid ServiceId
		{
			get { return serviceId; }
		}

		public string ServiceName
		{
			get { return serviceName; }
		}

		public bool IsScheduled
		{
			get { return isScheduled; }
		}

		public DateTime StartTime
		{
			get { return startTime; }
		}

		public DateTime EndTime
		{
			get { return endTime; }
		}

		/// <summary>
		/// DateTime.MinValue, the default value, marks a run with no end time yet.
		/// </summary>
		public bool IsFinished
		{
			get { return endTime != DateTime.MinValue; }
		}

		/// <summary>
		/// An error message on the run wins over everything. Otherwise one partially successful
		/// step makes the whole run partial. A step reporting Failed makes the whole run failed,
		/// ahead of any partial result.
		/// </summary>
		public RunStatus Status
		{
			get
			{
				if (!string.IsNullOrEmpty(ErrorMessage))
					return RunStatus.Failed;
				// Works on the original sequence, not the cached collection, so the status is
				// available without building it. The sequence may be enumerated twice per call. A
				// null or empty sequence with no error message gives Success.
				if (stepStatusesOriginal != null)
				{
					if (stepStatusesOriginal.Any(stepStatus => stepStatus.Status == RunStatus.Failed))
						return RunStatus.Failed;
					if (stepStatusesOriginal.Any(stepStatus => stepStatus.Status == RunStatus.PartialSuccess))
						return RunStatus.PartialSuccess;
				}
				return RunStatus.Success;
			}
		}

		#endregion
	}

	/// <summary>
	/// Status snapshot of one workflow step. It is identified by StepId within its run and is
	/// immutable once constructed.
	/// </summary>
	[DataContract]
	public class WorkflowStepStatus
	{
		#region Private fields

		[DataMember]
		private readonly long stepRunId;
		[DataMember]
		private readonly Guid stepId;
		[DataMember]
		private readonly string stepName;
		[DataMember]
		private readonly SyncSettingsType stepType;
		[DataMember]
		private readonly Guid sourceConnectionId;
		[DataMember]
		private readonly string sourceConnectionName;
		[DataMember]
		private readonly Guid targetConnectionId;
		[DataMember]
		private readonly string targetConnectionName;
		[DataMember]
		private readonly ExecutionStage stage;
		[DataMember]
		private readonly QcCounterCollection counters;
		[DataMember]
		private readonly string errorMessage;
		[DataMember]
		private readonly DateTime startTime;
		[DataMember]
		private readonly DateTime endTime;

		#endregion

		#region ctors

		/// <summary>
		/// The message parameter becomes the step's ErrorMessage, which Status treats as a failure
		/// whenever it is non-empty.
		/// </summary>
		public WorkflowStepStatus(long stepRunId, Guid stepId, string stepName, SyncSettingsType stepType, Guid sourceConnectionId, string sourceConnectionName, Guid targetConnectionId, string targetConnectionName, ExecutionStage stage, QcCounterCollection counters, string message, DateTime startTime, DateTime endTime)
		{
			this.stepRunId = stepRunId;
			this.stepId = stepId;
			this.stepName = stepName;
			this.stepType = stepType;
			this.sourceConnectionId = sourceConnectionId;
			this.sourceConnectionName = sourceConnectionName;
			this.targetConnectionId = targetConnectionId;
			this.targetConnectionName = targetConnectionName;
			this.stage = stage;
			this.counters = counters;
			this.errorMessage = message;
			this.startTime = startTime;
			this.endTime = endTime;
		}

		#endregion

		#region Properties

		public long StepRunId
		{
			get { return stepRunId; }
		}

		public Guid StepId
		{
			get { return stepId; }
		}

		public string StepName
		{
			get { return stepName; }
		}

		public SyncSettingsType StepType
		{
			get { return stepType; }
		}

		public Guid SourceConnectionId
		{
			get { return sourceConnectionId; }
		}

		public string SourceConnectionName
		{
			get { return sourceConnectionName; }
		}

		public Guid TargetConnectionId
		{
			get { return targetConnectionId; }
		}

		public string TargetConnectionName
		{
			get { return targetConnectionName; }
		}

		public ExecutionStage Stage
		{
			get { return stage; }
		}

		public QcCounterCollection Counters
		{
			get { return counters; }
		}

		public string ErrorMessage
		{
			get { return errorMessage; }
		}

		public DateTime StartTime
		{
			get { return startTime; }
		}

		public DateTime EndTime
		{
			get { return endTime; }
		}

		/// <summary>
		/// Same convention as the run: MinValue means the step has not ended.
		/// </summary>
		public bool IsFinished
		{
			get { return endTime != DateTime.MinValue; }
		}

		/// <summary>
		/// Returns Failed for a non-empty error message, PartialSuccess when HasErrorCounters
		/// reports error counters, and Success otherwise. WorkflowStatus.Status combines these
		/// results across steps.
		/// </summary>
		public RunStatus Status
		{
			get
			{
				if (!string.IsNullOrEmpty(ErrorMessage))
					return RunStatus.Failed;
				if (QcCounterCollectionUtils.HasErrorCounters(counters))
					return RunStatus.PartialSuccess;
				return RunStatus.Success;
			}
		}

		#endregion
	}

	/// <summary>
	/// Keyed by StepId, so each step appears at most once and can be looked up by id.
	/// </summary>
	public class WorkflowStepStatusCollection : KeyedCollection<Guid, WorkflowStepStatus>
	{
		#region ctors

		public WorkflowStepStatusCollection()
			: base()
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// KeyedCollection creates its lookup dictionary on the first Add, so an empty collection
		/// has none. This returns false instead of reading a null dictionary.
		/// </summary>
		public bool TryGetValue(Guid key, out WorkflowStepStatus value)
		{
			var dict = Dictionary;
			if (dict == null)
			{
				value = null;
				return false;
			}
			return dict.TryGetValue(key, out value);
		}

		/// <summary>
		/// Adds items one at a time. A duplicate StepId throws partway through and leaves the items
		/// before it in the collection.
		/// </summary>
		public void AddRange(IEnumerable<WorkflowStepStatus> source)
		{
			foreach (var item in source)
				Add(item);
		}

		protected override Guid GetKeyForItem(WorkflowStepStatus item)
		{
			return item.StepId;
		}

		#endregion
	}
}
