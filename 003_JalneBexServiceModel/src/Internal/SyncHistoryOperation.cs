/*
 * Stores one sync operation in sync history. It extends OperationBase with ids tying it to a
 * workflow run and step run, a timestamp, the service that ran it, an error message, and the
 * result entries of the sync and of the back sync. The object is its own operation result, and
 * failure is derived from the stored error message.
 */
using System;
using System.Runtime.Serialization;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel.Internal
{
	[DataContractAttribute]
	public class SyncHistoryOperation : OperationBase, IOperation, IOperationResult, IOperationResult<IOperation>
	{
		[DataMemberAttribute]
		private long id;
		[DataMemberAttribute]
		private long workflowRunId;
		[DataMemberAttribute]
		private long workflowStepRunId;
		[DataMemberAttribute]
		private DateTime operationTime;
		[DataMemberAttribute]
		private Guid serviceId;
		[DataMemberAttribute]
		private string serviceName;
		[DataMemberAttribute]
		private string errorMessage;
		[DataMemberAttribute]
		private SystemEntry resultObject;
		[DataMemberAttribute]
		private SystemEntry backSyncResultObject;
		[DataMemberAttribute]
		private long originalOperationId = 0;

		/// <summary>
		/// Returns this instance, so the result and the operation are the same object.
		/// </summary>
		public IOperation Operation
		{
			get
			{
				return this;
			}
		}

		public DateTime OperationTime
		{
			get
			{
				return operationTime;
			}
			set
			{
				operationTime = value;
			}
		}

		public Guid ServiceId
		{
			get
			{
				return serviceId;
			}
			set
			{
				serviceId = value;
			}
		}

		public string ServiceName
		{
			get
			{
				return serviceName;
			}
			set
			{
				serviceName = value;
			}
		}

		/// <summary>
		/// True only for a non-null, non-empty message; an empty string counts as success.
		/// </summary>
		public bool IsFailed
		{
			get
			{
				return !string.IsNullOrEmpty(errorMessage);
			}
		}

		public string ErrorMessage
		{
			get
			{
				return errorMessage;
			}
			set
			{
				errorMessage = value;
			}
		}

		public SystemEntry ResultObject
		{
			get
			{
				return resultObject;
			}
			set
			{
				resultObject = value;
			}
		}

		public SystemEntry BackSyncResultObject
		{
			get
			{
				return backSyncResultObject;
			}
			set
			{
				backSyncResultObject = value;
			}
		}

		public long Id
		{
			get { return id; }
			set { id = value; }
		}

		public long WorkflowRunId
		{
			get { return workflowRunId; }
			set { workflowRunId = value; }
		}

		public long WorkflowStepRunId
		{
			get { return workflowStepRunId; }
			set { workflowStepRunId = value; }
		}

		/// <summary>
		/// Zero is the default step run id, so an operation whose WorkflowStepRunId was never set
		/// reports false here.
		/// </summary>
		public bool IsWorkflowStepOperation
		{
			get { return workflowStepRunId != 0; }
		}

		public long OriginalOperationId
		{
			get { return originalOperationId; }
			set { originalOperationId = value; }
		}
	}
}
