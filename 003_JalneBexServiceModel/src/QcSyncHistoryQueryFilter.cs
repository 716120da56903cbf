/*
 * Filter criteria for sync-history queries: a date range and a service name, plus
 * workflow-specific or mapping-specific fields in the two subclasses.
 * ConverterForSyncHistoryFilters copies these fields into the internal filters.
 */
using System;

namespace JalneBex.ServiceModel
{
    public class QcSyncHistoryQueryFilter
    {
        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public string ServiceNameFilter { get; set; }
    }

    public class QcWorkflowSyncHistoryQueryFilter : QcSyncHistoryQueryFilter
    {
        public string WorkflowNameFilter { get; set; }
    }

    public class QcMappingSyncHistoryQueryFilter : QcSyncHistoryQueryFilter
    {
        /// <summary>
        /// These four fields are copied by the converter into the internal filter's Connection1,
        /// Connection2, ObjectType1 and ObjectType2.
        /// </summary>
        public string ConnectionName1 { get; set; }

        public string ConnectionName2 { get; set; }

        public string ObjectType1 { get; set; }

        public string ObjectType2 { get; set; }
    }
}
