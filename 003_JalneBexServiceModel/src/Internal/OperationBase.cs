/*
 * Data contract for one synchronization operation between two connections. It carries the
 * operation type, the source and target connection ids, the system entries on each side, the
 * operation request and a back-sync request.
 */
using System;
using System.Runtime.Serialization;
using JalneBex.UnifiedConnectorModel;
using JalneBex.UnifiedConnectorModel.Internal;
using System.Security.Principal;
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel.Internal
{
	/// <summary>
	/// DataMember sits on the private fields, so DataContractSerializer transfers the fields
	/// directly and the properties are plain accessors.
	/// </summary>
	[DataContract]
	public class OperationBase : IOperation
    {
        [DataMember]
        private OperationType type;
		[DataMember]
		private Guid sourceConnectionId;
		[DataMember]
		private Guid targetConnectionId;
		[DataMember]
		private SystemEntry sourceSystemEntry;
		[DataMember]
		private SystemEntry targetSystemEntry;
		[DataMember]
		private Request operationRequest;
		[DataMember]
		private Request backSyncRequest;

		public OperationType Type
		{
			get { return type; }
			set { type = value; }
		}

		public Guid SourceConnectionId
		{
			get { return sourceConnectionId; }
			set { sourceConnectionId = value; }
		}

		public Guid TargetConnectionId
		{
			get { return targetConnectionId; }
			set { targetConnectionId = value; }
		}
		public SystemEntry SourceObject
		{
			get { return sourceSystemEntry; }
			set { sourceSystemEntry = value; }
		}

		public SystemEntry TargetObject
		{
			get { return targetSystemEntry; }
			set { targetSystemEntry = value; }
		}

		public Request OperationRequest
		{
			get { return operationRequest; }
			set { operationRequest = value; }
		}

		public Request BackSyncRequest
		{
			get { return backSyncRequest; }
			set { backSyncRequest = value; }
		}
	}
}
