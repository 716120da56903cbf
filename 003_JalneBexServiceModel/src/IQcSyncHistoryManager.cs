using System.Collections.Generic;

namespace JalneBex.ServiceModel
{
    /// <summary>
    /// Manages sync history records.
    /// </summary>
    public interface IQcSyncHistoryManager
    {
        /// <summary>
        /// Gets workflow run summary.
        /// </summary>
        /// <param name="workflowRunId">Workflow execution identifier.</param>
        /// <returns>Workflow run summary.</returns>
        QcWorkflowRunSummary GetWorkflowRunSummary(long workflowRunId);

        /// <summary>
        /// Gets mapping run summary.
        /// </summary>
        /// <param name="mappingRunId">Mapping execution identifier.</param>
        /// <returns>Mapping run summary.</returns>
        QcMappingRunSummary GetMappingRunSummary(long mappingRunId);

        /// <summary>
        /// Gets workflow run summaries for the specified filter.
        /// </summary>
        /// <param name="filters">Workflow history query filter.</param>
        /// <returns>Workflow run summaries.</returns>
        IEnumerable<QcWorkflowRunSummary> GetWorkflowRunSummaries(QcWorkflowSyncHistoryQueryFilter filters);

        /// <summary>
        /// Gets mapping run summaries for the specified filter.
        /// </summary>
        /// <param name="filters">Mapping history query filter.</param>
        /// <returns>Mapping run summaries.</returns>
        IEnumerable<QcMappingRunSummary> GetMappingRunSummaries(QcMappingSyncHistoryQueryFilter filters);

        /// <summary>
        /// Gets workflow step run summaries for the specified worfklow run.
        /// </summary>
        /// <param name="workflowRunId">Workflow execution identifier.</param>
        /// <returns>Summaries of steps for the specific workflow run.</returns>
        IEnumerable<QcWorkflowStepRunSummary> GetWorkflowStepRunSummaries(long workflowRunId);

        /// <summary>
        /// Gets details for the specific workflow step run.
        /// </summary>
        /// <param name="runSummary">Workflow step run summary.</param>
        /// <returns>Workflow step run details.</returns>
        QcWorkflowStepRunDetailsProvider GetWorkflowStepRunDetails(QcWorkflowStepRunSummary runSummary);

        /// <summary>
        /// Gets details for the specific mapping run.
        /// </summary>
        /// <param name="runSummary">Mapping run summary.</param>
        /// <returns>Mapping run details.</returns>
        QcMappingRunDetailsProvider GetMappingRunDetails(QcMappingRunSummary runSummary);

        /// <summary>
        /// Gets workflow step run summaries for the specific job.
        /// </summary>
        /// <param name="runSummary">Workflow run summary.</param>
        IEnumerable<QcWorkflowStepRunSummary> GetWorkflowStepRunSummaries(QcWorkflowRunSummary runSummary);

        /// <summary>
        /// Gets operation results that match the specified filter.
        /// </summary>
        /// <param name="qcOperationResultsFilter">Operation results filter.</param>
        /// <returns>Operation results list that match the specified filter.</returns>
        IEnumerable<QcOperationResult> GetOperationResults(QcOperationResultsFilter qcOperationResultsFilter);

        /// <summary>
        /// Gets list of operations performed for the reference attribute.
        /// </summary>
        /// <param name="rootOperation">Root operation to start</param>
        /// <param name="attributeName">One of the following: 1) the name of the source reference attribute with values to resolve to operations;
        /// 2) the name of the target reference attribute; 3) empty.
        /// If a reference attribute name is passed then the method returns reference attribute operations for the specified reference attribute,
        /// otherwise all reference attribute operations recursively for all dependencies.</param>
        /// <param name="filter">Optional object filter against which topmost operations are matched.
        /// If not passed or null then there is no object filtering.</param>
        IEnumerable<QcReferenceAttributeOperation> GetOperationsForTgtReferenceAttributeValues(QcOperation rootOperation, string attributeName, QcEntryFilter filter = null);
    }
}
