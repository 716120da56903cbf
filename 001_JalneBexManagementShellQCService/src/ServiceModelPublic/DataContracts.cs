using System;
using System.Collections;
using System.Runtime.Serialization;
using JalneBex.ServiceModel.Internal;
using JalneBex.UnifiedConnectorModel;

namespace JalneBex.ServiceModelPublic
{
    /// <summary>
    /// An object of a connection, as the public object services give it and take it back.
    /// </summary>
    [DataContract]
    public class QCObjectEntry
    {
        [DataMember]
        public string ConnectionName { get; set; }

        [DataMember]
        public Guid ConnectionId { get; set; }

        [DataMember]
        public SystemEntry ObjectEntry { get; set; }
    }

    /// <summary>
    /// One counter of a workflow step run, with the run and step it belongs to.
    /// </summary>
    [DataContract]
    public class QCSyncHistoryStepCounter
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int Value { get; set; }

        [DataMember]
        public DateTime StartTime { get; set; }

        [DataMember]
        public DateTime EndTime { get; set; }

        [DataMember]
        public long RunId { get; set; }

        [DataMember]
        public long StepRunId { get; set; }

        [DataMember]
        public string StepName { get; set; }

        [DataMember]
        public int StepNumber { get; set; }

        [DataMember]
        public SyncSettingsType StepType { get; set; }

        [DataMember]
        public string WorkflowName { get; set; }

        [DataMember]
        public string ConnectionName { get; set; }

        /// <summary>
        /// Whether the operations behind the counter can be read.
        /// </summary>
        [DataMember]
        public bool IsCounterResultsAvailable { get; set; }
    }

    /// <summary>
    /// One operation of a workflow step run: the source and target objects, the request made and
    /// the counter it was counted under.
    /// </summary>
    [DataContract]
    public class QCSyncHistoryOperation
    {
        [DataMember]
        public string SrcConnectionName { get; set; }

        [DataMember]
        public SystemEntry SrcObject { get; set; }

        [DataMember]
        public string DstConnectionName { get; set; }

        [DataMember]
        public SystemEntry DstObject { get; set; }

        [DataMember]
        public Request Request { get; set; }

        [DataMember]
        public string CounterName { get; set; }

        [DataMember]
        public SyncSettingsType StepType { get; set; }

        [DataMember]
        public string StepName { get; set; }

        [DataMember]
        public int StepNumber { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// Selects objects by attribute values: attribute name to value.
    /// </summary>
    [DataContract]
    public class FilterForObjects
    {
        public FilterForObjects(Hashtable entryFilter)
        {
            EntryFilter = entryFilter;
        }

        [DataMember]
        public Hashtable EntryFilter { get; set; }
    }

    /// <summary>
    /// Selects the last runs within start and end date bounds.
    /// </summary>
    [DataContract]
    public class FilterForRuns
    {
        public FilterForRuns(int numberOfRuns, DateTime maxStartDate, DateTime minStartDate, DateTime maxEndDate, DateTime minEndDate)
        {
            NumberOfRuns = numberOfRuns;
            MaxStartDate = maxStartDate;
            MinStartDate = minStartDate;
            MaxEndDate = maxEndDate;
            MinEndDate = minEndDate;
        }

        [DataMember]
        public int NumberOfRuns { get; set; }

        [DataMember]
        public DateTime MaxStartDate { get; set; }

        [DataMember]
        public DateTime MinStartDate { get; set; }

        [DataMember]
        public DateTime MaxEndDate { get; set; }

        [DataMember]
        public DateTime MinEndDate { get; set; }
    }

    /// <summary>
    /// Selects up to a number of operations by the attribute values of their source and target
    /// objects and of their request.
    /// </summary>
    [DataContract]
    public class FilterForOperations
    {
        public FilterForOperations(int numberOfObjects, Hashtable srcFilter, Hashtable dstFilter, Hashtable requestFilter)
        {
            NumberOfObjects = numberOfObjects;
            SrcFilter = srcFilter;
            DstFilter = dstFilter;
            RequestFilter = requestFilter;
        }

        [DataMember]
        public int NumberOfObjects { get; set; }

        [DataMember]
        public Hashtable SrcFilter { get; set; }

        [DataMember]
        public Hashtable DstFilter { get; set; }

        [DataMember]
        public Hashtable RequestFilter { get; set; }
    }
}
