/*
 * Contract for reading sync history: run summaries, per-step summaries and per-step counters, each
 * looked up either by a run id or by workflow name plus a run filter, and also the detail records
 * behind a counter. Queries that can return many results give a sequence of lists.
 */
using System.Collections.Generic;

using JalneBex.ManagementShell.QCServiceClient.Filters;

namespace JalneBex.ManagementShell.QCServiceClient
{
    public interface IQCSyncHistoryManager
    {
        QCHystorySummaryRun GetQCSyncHistorySummary(long runId);

        IEnumerable<IList<QCHystorySummaryRun>> GetQCSyncHistorySummary(string workflowName, FilterForSyncHistoryRuns filter);

        IEnumerable<IList<QCHistorySummaryStep>> GetQCSyncHistorySummarySteps(long workflowRunId);

        IEnumerable<IList<QCHistorySummaryStep>> GetQCSyncHistorySummarySteps(string workflowName, FilterForSyncHistoryRuns filter);

        IEnumerable<IList<QCObjectCategory>> GetQCSyncHistoryStepCounters(long workflowRunId);

        IEnumerable<IList<QCObjectCategory>> GetQCSyncHistoryStepCounters(string workflowName, FilterForSyncHistoryRuns filter);

        /// <summary>
        /// The counter argument is a QCObjectCategory, the type that the step-counter queries
        /// return, and an operations filter narrows it further.
        /// </summary>
        IEnumerable<IList<QCSyncHistoryDetailsRecord>> GetQCSyncHistoryDetails(QCObjectCategory counter, FilterForSyncHistoryOperations filter);

        QCSyncHistoryDetailsRecord[] GetQCSyncHistoryErrorDetails();
        
    }
}
