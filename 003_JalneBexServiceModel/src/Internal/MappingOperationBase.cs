/*
 * Data contract for one mapping between a source and a target connection. It keeps both connection
 * identifiers and the system entry chosen on each side, and Object lets callers fetch an entry by
 * connection identifier. The accessor behind Object reads the parent's fields on every lookup, so
 * entries assigned later through SourceObject or TargetObject are seen at once.
 */
using System;
using System.ServiceModel;
using System.Xml.Serialization;
using JalneBex.ServiceModel;
using System.Runtime.Serialization;

namespace JalneBex.ServiceModel.Internal
{
	[DataContract]
	public class MappingOperationBase : IMappingOperation
	{
        public MappingOperationBase(Guid asSourceConnectionId, Guid asTargetConnectionId)
        {
            this.sourceConnectionId = asSourceConnectionId;
            this.targetConnectionId = asTargetConnectionId;
        }

        /// <summary>
        /// This stays at the enum default unless something sets MappingType, as
        /// ManualMappingOperation does in its constructor.
        /// </summary>
        [DataMember]
        private QcMappingType mappingType;

		[DataMember]
		private UnifiedConnectorModel.SystemEntry sourceSystemEntry;

		[DataMember]
		private UnifiedConnectorModel.SystemEntry targetSystemEntry;

		/// <summary>
		/// The field is readonly but marked as a data member, so only the constructor or the data
		/// contract serializer fills it.
		/// </summary>
		[DataMember]
		private readonly Guid sourceConnectionId; // "connection1"

		[DataMember]
		private readonly Guid targetConnectionId; // "connection2"

		public Guid Connection1Id => sourceConnectionId;

	    public Guid Connection2Id => targetConnectionId;

	    public ISystemEntryAccessor Object
		{
            get
            {
                // The accessor is created on first use and is not a data member, so a deserialized
                // instance builds a fresh one on first access.
                if (this.systemEntryAccessor == null)
                {
                    this.systemEntryAccessor = new SystemEntryAccessor(this);
                }
                return this.systemEntryAccessor;
            }
		}

        public QcMappingType MappingType
        {
            get
            {
                return this.mappingType;
            }

            set
            {
                this.mappingType = value;
            }
        }

        public UnifiedConnectorModel.SystemEntry SourceObject
        {
            get
            {
                return this.sourceSystemEntry;
            }

            set
            {
                this.sourceSystemEntry = value;
            }
        }

        public UnifiedConnectorModel.SystemEntry TargetObject
        {
            get
            {
                return this.targetSystemEntry;
            }

            set
            {
                this.targetSystemEntry = value;
            }
        }

        private ISystemEntryAccessor systemEntryAccessor;

        private class SystemEntryAccessor : ISystemEntryAccessor
        {
            private readonly MappingOperationBase parent;

            public SystemEntryAccessor(MappingOperationBase parent)
            {
                this.parent = parent;
            }

            public UnifiedConnectorModel.SystemEntry this[Guid connectionId]
            {
                get
                {
                    // Source is checked first, so when both identifiers are equal the source entry
                    // is returned. An identifier matching neither side throws
                    // ArgumentOutOfRangeException.
                    if (object.Equals(parent.sourceConnectionId, connectionId))
                    {
                        return parent.sourceSystemEntry;
                    }
                    if (object.Equals(parent.targetConnectionId, connectionId))
                    {
                        return parent.targetSystemEntry;
                    }
                    throw new ArgumentOutOfRangeException("connectionId");
                }
            }
        }
	}
}
