/*
 * Data contracts for filtering synchronization history queries. The base class holds an optional
 * date range and a service name filter, and the two subclasses add either a workflow name or a
 * mapping type with two connections and their object types.
 */
using System;
using System.Runtime.Serialization;

namespace JalneBex.ServiceModel.Internal
{
    [DataContract]
    public class SyncHistoryQueryFilter
    {
        [DataMember]
        public Nullable<System.DateTime> FromDate
        {
            get;
            set;
        }
        [DataMember]
        public Nullable<System.DateTime> ToDate
        {
            get;
            set;
        }
        [DataMember]
        public string ServiceNameFilter
        {
            get;
            set;
        }
    }

    [DataContract]
    public class WorkflowSyncHistoryQueryFilter : SyncHistoryQueryFilter
    {
        [DataMember]
        public string WorkflowNameFilter
        {
            get;
            set;
        }
    }

    [DataContract]
    public class MappingSyncHistoryQueryFilter : SyncHistoryQueryFilter
    {
        [DataMember]
        public string MappingType
        {
            get;
            set;
        }
        [DataMember]
        public string Connection1
        {
            get;
            set;
        }
        [DataMember]
        public string Connection2
        {
            get;
            set;
        }
        [DataMember]
        public string ObjectType1
        {
            get;
            set;
        }
        [DataMember]
        public string ObjectType2
        {
            get;
            set;
        }
    }
}
