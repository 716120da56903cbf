/*
 * Settable filter criteria: a nested QcOperationsFilter, an optional time window, a service name,
 * optional source and target connection IDs, and source and target object type names.
 */
using System;
using System.ServiceModel;

namespace JalneBex.ServiceModel
{
    public class QcOperationResultsFilter
    {
        public QcOperationsFilter QcOperationsFilter { get; set; }

        public DateTime? TimeFrom { get; set; }

        public DateTime? TimeUpto { get; set; }
        public string    ServiceName { get; set; }
        public Guid?     SourceConnectionId { get; set; }
        public Guid?     TargetConnectionId { get; set; }
        public string    SourceObjectType { get; set; }
        public string    TargetObjectType { get; set; }
    }
}
