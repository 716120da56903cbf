using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Collections;

using JalneBex.ManagementShell.QCServiceClient;
using JalneBex.ManagementShell.QCServiceClient.Filters;

namespace JalneBex.ManagementShell.Commandlets
{
  /// <summary>
  /// <para type="synopsis">Returns the collection of summary steps for the specified run.</para>
  /// <para type="description">
  ///  This command is used to obtain summary information for the specified sync operation.  Each summary object contains the workflow ID, run ID, object category name, operation type (Create, Modify, Move, Delete, Restore), and the total number of each operation type across all object categories.
  /// </para>
  /// </summary>
  [Cmdlet(VerbsCommon.Get, GlobalConstants.QCCmdletsPrefix + NamesQCCommandlets.SyncHistorySummaryStep, DefaultParameterSetName = "RunId")]
  public class GetQCSyncHistorySummaryStepCmdlet : QCServiceCmdlet
  {
    /// <summary>
    /// The date and count parameters read and write this object directly, so it holds exactly what
    /// the caller bound and is passed to the manager unchanged.
    /// </summary>
    private readonly FilterForSyncHistoryRuns Filter = new FilterForSyncHistoryRuns();

    /// <summary>
    /// <para type="description">Specifies the <see cref="QCHystorySummaryRun"/> object obtained with the Get-QCSyncHistoryRun cmdlet.  In this case, information for the steps that correspond to the specified sync operation will be returned.</para>
    /// </summary>
    [Parameter(
      ParameterSetName = "Summary",
      Position = 0,
      Mandatory = true,
      ValueFromPipeline = true,
      ValueFromPipelineByPropertyName = true
      )]
    [Alias("Summary")]
    [ValidateNotNullOrEmpty]
    public QCHystorySummaryRun SummaryRun { get; set; }

    /// <summary>
    /// <para type="description">Specifies the run ID. If run ID is specified, information for the steps that correspond to the specified sync operation will be returned.</para>
    /// </summary>
    [Parameter(
      ParameterSetName = "RunId",
      Position = 0,
      Mandatory = true,
      ValueFromPipeline = true,
      ValueFromPipelineByPropertyName = true
      )]
    [ValidateNotNullOrEmpty]
    [Alias("Run")]
    public long? RunId { get; set; }

    /// <summary>
    /// <para type="description">Specifies the workflow name. Wildcard characters can be used. </para>
    /// </summary>
    [Parameter(
      ParameterSetName = "Workflow",
      Position = 0,
      Mandatory = true,
      ValueFromPipeline = true,
      ValueFromPipelineByPropertyName = true
      )]
    [ValidateNotNullOrEmpty]
    [Alias("Workflow")]
    public string WorkflowName { get; set; }

    #region Filter's params

    /// <summary>
    /// <para type="description">Returns not more than N rows of the summary run information.</para>
    /// </summary>
    [Parameter(
      Position = 1,
      ValueFromPipeline = true,
      ValueFromPipelineByPropertyName = true
      )]
    [Alias("N")]
    [ValidateNotNullOrEmpty]
    public int? LastN { get { return Filter.LastN; } set { Filter.LastN = value; } }
    
    /// <summary>
    /// <para type="description">If specified, returns only summary information for operations that started before the specified date.</para>
    /// <para type="description">The settings should be specified as a string in YYYY-MM-DDThh:mm:ss format; YYYY-MM-DDThh:mm format; YYYY-MM-DD format; Thh:mm:ss format; or Thh:mm format.</para>
    /// </summary>
    [Parameter(
      Position = 2,
      ValueFromPipeline = true,
      ValueFromPipelineByPropertyName = true
      )]
    [Alias("StartedB")]
    [ValidateNotNullOrEmpty]
    public DateTime? StartedBefore { get { return Filter.StartedBefore; } set { Filter.StartedBefore = value; } }
    
    /// <summary>
    /// <para type="description">If specified, returns only summary information for operations that started after the specified date.</para>
    /// <para type="description">The settings should be specified as a string in YYYY-MM-DDThh:mm:ss format; YYYY-MM-DDThh:mm format; YYYY-MM-DD format; Thh:mm:ss format; or Thh:mm format.</para>
    /// </summary>
    [Parameter(
      Position = 3,
      ValueFromPipeline = true,
      ValueFromPipelineByPropertyName = true
      )]
    [Alias("StartedA")]
    [ValidateNotNullOrEmpty]
    public DateTime? StartedAfter { get { return Filter.StartedAfter; } set { Filter.StartedAfter = value; } }
    
    /// <summary>
    /// <para type="description">If specified, returns only summary information for operations that ended before the specified date.</para>
    /// <para type="description">The settings should be specified as a string in YYYY-MM-DDThh:mm:ss format; YYYY-MM-DDThh:mm format; YYYY-MM-DD format; Thh:mm:ss format; or Thh:mm format.</para>
    /// </summary>
    [Parameter(
      Position = 4,
      ValueFromPipeline = true,
      ValueFromPipelineByPropertyName = true
      )]
    [Alias("EndedB")]
    [ValidateNotNullOrEmpty]
    public DateTime? EndedBefore { get { return Filter.EndedBefore; } set { Filter.EndedBefore = value; } }
    
    /// <summary>
    /// <para type="description">If specified, returns only summary information for operations that ended after the specified date.</para>
    /// <para type="description">The settings should be specified as a string in YYYY-MM-DDThh:mm:ss format; YYYY-MM-DDThh:mm format; YYYY-MM-DD format; Thh:mm:ss format; or Thh:mm format.</para>
    /// </summary>
    [Parameter(
      Position = 5,
      ValueFromPipeline = true,
      ValueFromPipelineByPropertyName = true
      )]
    [Alias("EndedA")]
    [ValidateNotNullOrEmpty]
    public DateTime? EndedAfter { get { return Filter.EndedAfter; } set { Filter.EndedAfter = value; } }

    #endregion

    /// <summary>
    /// Writes each summary step either for one run (by run ID or a piped run summary) or for every
    /// run of the workflows that match a name and the filter.
    /// </summary>
    protected override void ProcessRecord()
    {
      base.ProcessRecord();

      // Looks up the connection stored under this name, so a connection must already have been
      // saved under it.
      var connection = GetConnection("DefaultConnection");

      var manager = QCManagersFactory.GetQCSyncHistoryManager(connection);

      // The manager returns the steps in groups of lists, which are merged into one output stream
      // below.
      IEnumerable<IList<QCHistorySummaryStep>> operations;

      // RunId and SummaryRun are in different parameter sets, so at most one of them is set. In
      // the Workflow set both are null and the name branch runs.
      if (RunId != null || SummaryRun != null)
      {
        // RunId is checked first, so a bound run ID is used even if a summary object is also
        // present.
        long runId = RunId != null ? RunId.Value : SummaryRun.RunId;
        // The date and count filter applies only to the workflow-name branch and is not passed
        // with a single run ID.
        operations = manager.GetQCSyncHistorySummarySteps(runId);
      }
      else
      {
        // PowerShell wildcards are turned into SQL LIKE wildcards before the query. For example,
        // "Sync*?" becomes "Sync%_".
        var correctWorkflowName = Tools.CorrectWildcards(WorkflowName);
        operations = manager.GetQCSyncHistorySummarySteps(correctWorkflowName, Filter);
      }

      // Merges the groups into one sequence, so each step is written as its own pipeline object
      // rather than as a list.
      var summarySteps = operations.SelectMany(list => list);
    
      foreach (var step in summarySteps)
        WriteObject(step);
    }
  }
}
