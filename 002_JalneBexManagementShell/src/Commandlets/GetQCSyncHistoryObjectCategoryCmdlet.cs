/*
 * Lists the object-category step counters of sync-history runs, selected through one of four
 * parameter sets: a run id, a summary step, a summary run or a workflow name. The first three each
 * resolve to a single run id. Only the workflow route applies the time-window and LastN filter,
 * whose parameters write into one FilterForSyncHistoryRuns instance and belong to every set.
 * Whatever the route, the manager's lists are flattened into individual QCObjectCategory outputs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using JalneBex.ManagementShell.QCServiceClient;

namespace JalneBex.ManagementShell.Commandlets
{
    /// <summary>
    /// When the bound arguments do not settle which set applies, DefaultParameterSetName makes
    /// PowerShell fall back to the RunId set.
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "QCSyncHistoryObjectCategory", DefaultParameterSetName = "RunId")]
    public class GetQCSyncHistoryObjectCategoryCmdlet : QCServiceCmdlet
    {
        #region *** Parameters ***
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ParameterSetName = "Step")]
        [ValidateNotNullOrEmpty]
        [Alias("Step")]
        public QCHistorySummaryStep SummaryStep { get; set; }

        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ParameterSetName = "Summary")]
        [ValidateNotNullOrEmpty]
        [Alias("Summary")]
        public QCHystorySummaryRun SummaryRun { get; set; }

        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ParameterSetName = "RunId")]
        [ValidateNotNullOrEmpty]
        [Alias("Run")]
        public long? RunId { get; set; }

        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ParameterSetName = "Workflow")]
        [ValidateNotNullOrEmpty]
        [Alias("Workflow")]
        public string WorkflowName { get; set; }

        [Parameter(Position = 1, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [Alias("N")]
        public int? LastN { get { return Filter.LastN; } set { Filter.LastN = value; } }

        [Parameter(Position = 2, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [Alias("StartedB")]
        public DateTime? StartedBefore { get { return Filter.StartedBefore; } set { Filter.StartedBefore = value; } }

        [Parameter(Position = 3, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [Alias("StartedA")]
        public DateTime? StartedAfter { get { return Filter.StartedAfter; } set { Filter.StartedAfter = value; } }

        [Parameter(Position = 4, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [Alias("EndedB")]
        public DateTime? EndedBefore { get { return Filter.EndedBefore; } set { Filter.EndedBefore = value; } }

        [Parameter(Position = 5, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [Alias("EndedA")]
        public DateTime? EndedAfter { get { return Filter.EndedAfter; } set { Filter.EndedAfter = value; } }
        #endregion

        private readonly QCServiceClient.Filters.FilterForSyncHistoryRuns Filter = new QCServiceClient.Filters.FilterForSyncHistoryRuns();

        protected override void ProcessRecord()
        {
            base.ProcessRecord();
            var connection = GetConnection("DefaultConnection");
            var manager = QCManagersFactory.GetQCSyncHistoryManager(connection);

            IEnumerable<IList<QCObjectCategory>> objects;
            // The inputs are tested in a fixed order: run id, then summary step, then summary run.
            // The workflow branch is reached only when all three are null.
            if (RunId != null)
                objects = manager.GetQCSyncHistoryStepCounters(RunId.Value);
            else if (SummaryStep != null)
                objects = manager.GetQCSyncHistoryStepCounters(SummaryStep.RunId);
            else if (SummaryRun != null)
                objects = manager.GetQCSyncHistoryStepCounters(SummaryRun.RunId);
            else
            {
                // Only the workflow name gets wildcard adjustment; the other branches pass exact
                // run ids.
                var workflowName = Tools.CorrectWildcards(WorkflowName);
                objects = manager.GetQCSyncHistoryStepCounters(workflowName, Filter);
            }

            var indexedObjects = objects.SelectMany(list => list);
            indexedObjects.ToList().ForEach(WriteObject);
        }
    }
}
