/*
 * Records one mapping or unmapping run between two connections as a data contract. For each side
 * it keeps a connection id, a connection name and an object type, together with the run id, the
 * ids of the linked connections pair and object types pair, the quick and scheduled flags, and a
 * counter collection. The run name is built from both sides, and the status is derived from the
 * base class error message and the counters. ConnectionName and ObjectType resolve a side by
 * comparing a connection id against side 1 first and then side 2. Service identity, times and the
 * error message come from SyncHistoryRunBase.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModel.Internal
{
    [DataContractAttribute]
    public class MappingSyncHistoryRun : SyncHistoryRunBase, IMappingSyncHistoryRun
    {
        [DataMemberAttribute]
        private long runId;
        [DataMemberAttribute]
        private bool isUnmappingRun;
        [DataMemberAttribute]
        private bool isQuickRun;
        [DataMemberAttribute]
        private Guid connectionsPairId;
        [DataMemberAttribute]
        private Guid typesPairId;
        [DataMemberAttribute]
        private Guid connection1Id;
        [DataMemberAttribute]
        private Guid connection2Id;
        [DataMemberAttribute]
        private string connection1Name;
        [DataMemberAttribute]
        private string connection2Name;
        /// <summary>
        /// Readonly, so Counters always hands out this same instance and callers fill it in place.
        /// The initializer applies when the object is constructed; data contract deserialization
        /// instead sets the field from the stored value.
        /// </summary>
        [DataMemberAttribute]
        private readonly QcCounterCollection counters = new QcCounterCollection();
        [DataMemberAttribute]
        private string objectType1;
        [DataMemberAttribute]
        private string objectType2;
        [DataMemberAttribute]
        private bool isScheduled;

        /// <summary>
        /// Built from the unmapping flag and both sides. For example, a mapping run with
        /// objectType1 "Contact", connection1Name "A", objectType2 "Person" and connection2Name "B"
        /// gives "Map: Contact(A) &lt;=&gt; Person(B)". A null object type adds nothing, and a null
        /// connection name leaves empty parentheses "()".
        /// </summary>
        public override string RunName
        {
            get
            {
                StringBuilder builder = new StringBuilder();
                if (isUnmappingRun)
                {
                    builder.Append("Unmap: ");
                }
                else
                {
                    builder.Append("Map: ");
                }
                builder.Append(objectType1);
                builder.AppendFormat("({0})", connection1Name);
                builder.Append(" <=> ");
                builder.Append(objectType2);
                builder.AppendFormat("({0})", connection2Name);
                return builder.ToString();
            }
        }

        public override SyncHistoryRunType RunType
        {
            get { return SyncHistoryRunType.MappingRun; }
        }

        /// <summary>
        /// A non-empty ErrorMessage wins over the counters and gives Failed. An empty string counts
        /// as no error. Otherwise, error counters in the collection give PartialSuccess, and
        /// anything else gives Success.
        /// </summary>
        public override RunStatus Status
        {
            get
            {
                if (!string.IsNullOrEmpty(ErrorMessage))
                {
                    return RunStatus.Failed;
                }
                else if (QcCounterCollectionUtils.HasErrorCounters(counters))
                {
                    return RunStatus.PartialSuccess;
                }
                else
                {
                    return RunStatus.Success;
                }
            }
        }

        public long RunId
        {
            get { return runId; }
            set { runId = value; }
        }

        public bool IsUnmappingRun
        {
            get { return isUnmappingRun; }
            set { isUnmappingRun = value; }
        }
        
        public bool IsQuickRun
        {
            get { return isQuickRun; }
            set { isQuickRun = value; }
        }

        /// <summary>
        /// Backed by the field connectionsPairId; the property name and the field name differ.
        /// </summary>
        public Guid LinkedConnectionsPairId
        {
            get { return connectionsPairId; }
            set { connectionsPairId = value; }
        }

        public Guid LinkedObjectTypesPairId
        {
            get { return typesPairId; }
            set { typesPairId = value; }
        }

        public Guid Connection1Id
        {
            get { return connection1Id; }
            set { connection1Id = value; }
        }

        public Guid Connection2Id
        {
            get { return connection2Id; }
            set { connection2Id = value; }
        }

        /// <summary>
        /// Side 1 is checked first, so if both connection ids are equal (for example both still
        /// Guid.Empty), the side 1 name is returned. An id matching neither side throws
        /// ArgumentOutOfRangeException instead of returning null.
        /// </summary>
        public string ConnectionName(Guid connectionId)
        {
            if (connection1Id == connectionId)
            {
                return connection1Name;
            }
            if (connection2Id == connectionId)
            {
                return connection2Name;
            }
            throw new ArgumentOutOfRangeException("connectionId");
        }
        /// <summary>
        /// Resolves the object type with the same side rule as ConnectionName, including the
        /// exception for an unknown id.
        /// </summary>
        public string ObjectType(Guid connectionId)
        {
            if (connection1Id == connectionId)
            {
                return objectType1;
            }
            if (connection2Id == connectionId)
            {
                return objectType2;
            }
            throw new ArgumentOutOfRangeException("connectionId");
        }

        public bool IsScheduled
        {
            get { return isScheduled; }
            set { isScheduled = value; }
        }

        /// <summary>
        /// Counter collection for operation items.
        /// </summary>
        public QcCounterCollection Counters
        {
            get { return counters; }
        }


        public string ObjectType1
        {
            get { return objectType1; }
            set { objectType1 = value; }
        }

        public string ObjectType2
        {
            get { return objectType2; }
            set { objectType2 = value; }
        }

        public string Connection1Name
        {
            get { return connection1Name; }
            set { connection1Name = value; }
        }

        public string Connection2Name
        {
            get { return connection2Name; }
            set { connection2Name = value; }
        }
    }
}
