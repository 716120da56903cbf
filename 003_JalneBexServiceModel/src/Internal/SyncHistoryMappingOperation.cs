/*
 * Stores one mapping operation in sync history. It extends MappingOperationBase with its own id,
 * the ids of the workflow run, step run and mapping run it belongs to, a timestamp, and the
 * service that ran it. It also serves as its own operation result.
 */
using JalneBex.UnifiedConnectorModel;
using System;
using System.Runtime.Serialization;

namespace JalneBex.ServiceModel.Internal
{
	[DataContractAttribute]
	public class SyncHistoryMappingOperation : MappingOperationBase, IMappingOperation, IMappingOperationResult, IOperationResult<IMappingOperation>
	{
		[DataMemberAttribute]
		private long id;
		[DataMemberAttribute]
		private long workflowRunId;
		[DataMemberAttribute]
		private long workflowStepRunId;
		[DataMemberAttribute]
		private long mappingRunId;
		[DataMemberAttribute]
		private DateTime operationTime;
		[DataMemberAttribute]
		private Guid serviceId;
		[DataMemberAttribute]
		private string serviceName;

		/// <summary>
		/// Passes the source and target connection ids straight to MappingOperationBase; every
		/// history field keeps its default until a setter is called.
		/// </summary>
		public SyncHistoryMappingOperation(Guid asSourceConnectionId, Guid asTargetConnectionId)
			: base(asSourceConnectionId, asTargetConnectionId)
		{ }

		/// <summary>
		/// Returns this instance, so the result and the operation it describes are the same object.
		/// </summary>
		public IMappingOperation Operation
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
		/// Always false, and ErrorMessage always returns null, so a stored mapping operation never
		/// reports a failure through these members.
		/// </summary>
		public bool IsFailed
		{
			get
			{
				return false;
			}
		}

		public string ErrorMessage
		{
			get
			{
				return null;
			}
		}

		public long Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		public long WorkflowRunId
		{
			get
			{
				return workflowRunId;
			}
			set
			{
				workflowRunId = value;
			}
		}

		public long WorkflowStepRunId
		{
			get
			{
				return workflowStepRunId;
			}
			set
			{
				workflowStepRunId = value;
			}
		}

		public long MappingRunId
		{
			get
			{
				return mappingRunId;
			}
			set
			{
				mappingRunId = value;
			}
		}
	}
}
