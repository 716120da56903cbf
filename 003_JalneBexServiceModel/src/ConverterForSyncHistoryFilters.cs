/*
 * Converts public sync-history query filters into internal ones, and turns an internal workflow
 * sync-history run into its public summary. Each Convert returns null for null input and copies
 * only the fields it names. For mapping filters, ConnectionName1 and ConnectionName2 become
 * Connection1 and Connection2.
 */
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
    public class ConverterForSyncHistoryFilters :
        IConverter<WorkflowSyncHistoryQueryFilter, QcWorkflowSyncHistoryQueryFilter>, IConverter<MappingSyncHistoryQueryFilter, QcMappingSyncHistoryQueryFilter>
    {
        public QcWorkflowRunSummary Convert(IWorkflowSyncHistoryRun syncHistoryRun)
        {
            if (syncHistoryRun == null)
            {
                return null;
            }

            // The summary wraps the run object and is not a field-by-field copy.
            var result = new QcWorkflowSyncHistoryRunSummary(syncHistoryRun);
            return result;
        }

        public MappingSyncHistoryQueryFilter Convert(QcMappingSyncHistoryQueryFilter inputObject)
        {
            if (inputObject == null)
            {
                return null;
            }

            // ObjectType1 and ObjectType2 keep their names, while the two connection names move
            // into fields called Connection1 and Connection2.
            return new MappingSyncHistoryQueryFilter()
            {
                FromDate = inputObject.FromDate,
                ServiceNameFilter = inputObject.ServiceNameFilter,
                ToDate = inputObject.ToDate,
                Connection1 = inputObject.ConnectionName1,
                Connection2 = inputObject.ConnectionName2,
                ObjectType1 = inputObject.ObjectType1,
                ObjectType2 = inputObject.ObjectType2
            };
        }

        public WorkflowSyncHistoryQueryFilter Convert(QcWorkflowSyncHistoryQueryFilter inputObject)
        {
            if (inputObject == null)
            {
                return null;
            }

            // Only the dates, the service name filter and the workflow name filter are carried
            // over.
            return new WorkflowSyncHistoryQueryFilter
            {
                FromDate = inputObject.FromDate,
                ServiceNameFilter = inputObject.ServiceNameFilter,
                ToDate = inputObject.ToDate,
                WorkflowNameFilter = inputObject.WorkflowNameFilter
            };
        }
    }
}
